/*
 * Scores a word-search activity in which each accepted QSO claims one letter of a phrase for
 * either a QRP or an Open section. The constructor reduces the phrase to its upper-cased letters,
 * and each section gets its own copy as a letter map. Convert first scans the log to decide
 * whether letters are chosen automatically, which happens when no comment names a letter, or taken
 * from the comments. It then passes each row in time order to ConvertRecord, which runs a chain of
 * checks and, on success, marks the letter used in the chosen section. Afterwards Convert stores
 * each section's letter count and final QSO time and appends per-letter summaries to the report.
 */
#define DEBUG

using System;

using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Data;
using ControlLibrary;
using System.Diagnostics;

namespace QuavaVan.FistsActivities
{
	class WordSearchConverter_2019 : WordSearchConverter
	{
        /// <summary>
        /// Keeps only letters, in order and with repeats, so each occurrence is a separate slot.
        /// For example, "Ab c a" gives A, B, C, A, and the two A slots let A be claimed twice per
        /// section.
        /// </summary>
        public WordSearchConverter_2019(string phrase)
        {
            phraseWithSpacesAsString = phrase.ToUpper();
            List<char> tmpList = new List<char>(phraseWithSpacesAsString.Length);
            foreach (char ch in phraseWithSpacesAsString)
            {
                if (char.IsLetter(ch))
                {
                    tmpList.Add(ch);
                }
            }
            phraseAsChars = tmpList.ToArray();
            // Both sections start from the same letters; SectionDetails copies them, so claiming a
            // letter in one section leaves the other untouched.
            qrpSection = new SectionDetails(SectionDetails.TypeOfSection.Qrp, phraseAsChars);
            openSection = new SectionDetails(SectionDetails.TypeOfSection.Open, phraseAsChars);     

        }

		public override void Convert(Callsign entrantCallsign, LogbookDataSet.LOGBOOKDataTable tbl, FISTSLogConv.SourceDetails sourceDetails, MessageReporting reporter, int monthNumber, int monthNumberNext,string monthName, int yearNumber, int yearNumberNext, bool includeYearInDates, FistsActivity activity,out FistsActivityResultSet results)
		{
            // Only the callsign list is reset per call; qsoList, section state and
            // autoChooseLetters persist for the instance.
            myCalls = new ActivityCore.TransmittedCallsignList(entrantCallsign);

            DateTime lastEntryDate = activity.Sessions[0].GetLastEntryDate();

            DateTime startTime = activity.Sessions[0].Start;
            DateTime endTime = activity.Sessions[0].End;

			reporter.Title = "Report on " + activity.Title;

            // The Exchange to use for this activity

            this.exchange = activity.Exchange;
            
            // Convert the data

            if (tbl != null)
            {
				// Single session. Time order matters because letters, daily limits and section
				// limits go to the earliest QSO that passes.
				string filter = activity.GetRowFilter2016(startTime, endTime);
				string sort = "COL_TIME_ON ASC";

				DataView dv = new DataView(tbl, filter, sort, DataViewRowState.CurrentRows);

                // decide if letters to be allocated automatically

                foreach (DataRowView drv in dv)
                {
                    LogbookDataSet.LOGBOOKRow row = (LogbookDataSet.LOGBOOKRow)drv.Row;

                    // If any of the columns are DBNull then change them to something reasonable

                    Utilities.RemoveNulls(row);

                    string comment = Utilities.CombineCommentFields(row);

                    QsoCommentValues qcv = new QsoCommentValues(comment, false);

                    // One comment naming a letter switches the whole log to manual letters.
                    // Otherwise every QSO is assigned a letter automatically in the Open section.
                    if (qcv.WordSearchLetter.Length > 0)
                    {
                        autoChooseLetters = false;
                        break;
                    }
                }

                // The same view is walked again, this time converting each row.
                foreach (DataRowView drv in dv)
				{
                    LogbookDataSet.LOGBOOKRow row = (LogbookDataSet.LOGBOOKRow)drv.Row;

                    // If any of the columns are DBNull then change them to something reasonable

					Utilities.RemoveNulls(row);

                    DateTime dtm = row.COL_TIME_ON;
                    Callsign workedCallsign = Callsign.GetCallsign(row.COL_CALL);
                    string band = row.COL_BAND;

                    double freq = row.COL_FREQ;
                    double txPwr = row.COL_TX_PWR;
                    bool qsoComplete = Utilities.GetQsoComplete(row.COL_QSO_COMPLETE);
                    string _operator = row.COL_OPERATOR;
                    string stationCallsign = row.COL_STATION_CALLSIGN;
                    string ownerCallsign = row.COL_OWNER_CALLSIGN;
                    int fistsMemberNo = row.COL_FISTS;
					string comment = Utilities.CombineCommentFields(row);

                    // txPwr is passed through for the QRP power checks.
                    ConvertRecord(dtm, workedCallsign, band, freq, txPwr, qsoComplete, _operator, ownerCallsign, stationCallsign, fistsMemberNo, comment, reporter);
				}
			}
			else
			{
				results = null;
				throw new ApplicationException("WordSearchConverter.Convert: No data table supplied");
			}

            // Present the results

            results = new FistsActivityResultSet(ActivityClass.FistsActivity, activity.Title, string.Format("{0} {1}", monthName, yearNumber.ToString())
                                                , activity.EntryUrl, activity.SubstituteEntryFileName(yearNumber.ToString(), monthName)
                                                , new DateTime(yearNumber, monthNumber, 1), this.myCalls, sourceDetails);
            results.LastEntryDate = lastEntryDate;
            results.Results.Add(new FistsActivityResult(this.qsoList));

            // Letter counts are the slots claimed. A section with no accepted QSOs reports the
            // Year1900 default as its final time.
            results.SetDetail(Details.OpenNumberOfLetters, this.openSection.NumberOfLetters);
            results.SetDetail(Details.OpenFinalQsoStartTime, this.openSection.FinalQsoStartTime);
            results.SetDetail(Details.QrpNumberOfLetters, this.qrpSection.NumberOfLetters);
            results.SetDetail(Details.QrpFinalQsoStartTime, this.qrpSection.FinalQsoStartTime);

            reporter.CombineMessages(false);

            if (reporter.Messages.Length > 0)
            {
                reporter.ReportMessage(string.Empty); // for clarity we need a blank line after qso details
            }

            // Each section's Report lists every slot with its claiming callsign or a dash.
            reporter.ReportMessage(string.Format("{0}\r\n{1}\r\n", this.openSection.Report, this.qrpSection.Report)); // puts summary at the end of activity .txt file
		}
        /// <summary>
        /// Checks run in a fixed order: section and letter choice, frequency, member number, QRP
        /// power, letter format, letter in phrase, letter in suffix, letter availability, daily
        /// limit, then section limit. Only the first failure is reported. An accepted QSO scores 1
        /// point and claims its letter's slot.
        /// </summary>
        public void ConvertRecord(DateTime startTime, Callsign callsign, string band, double freq, double txPwr, bool qsoComplete, string _operator, string ownerCallsign
                                , string stationCallsign, int fistsMemberNo, string comment, MessageReporting reporter)
        {
            int validatedMemberNo;
            bool guidedName;

            QsoCommentValues qcv = new QsoCommentValues(comment, false);

            Utilities.ExtractFistsFromComment2016(qcv, fistsMemberNo, out validatedMemberNo, out guidedName);

            // Incomplete or guided-name QSOs are dropped without a message.
            bool bad = guidedName || !qsoComplete;

            if (!bad)
            {
                SectionDetails sectionDetails = null;
                bool qrp, open;
                string workedLetter;

                // default is qrp section takes priority over open section

                if (this.autoChooseLetters)
                {
                    // ignore user entered letters
                    open = false;
                    qrp = false;
                    workedLetter = string.Empty;

                    // In auto mode only the Open section is used, taking the first suffix letter
                    // still free there. For example, suffix ABC with A used up claims B. If no
                    // letter is free, open stays false and the QSO is dropped silently.
                    string callsignSuffixLetters = callsign.BaseLetters;

                    foreach (char ch in callsignSuffixLetters)
                    {
                        // find first available letter
                        if (openSection.IsLetterAvailable(ch))
                        {
                            open = true;
                            workedLetter = ch.ToString();
                            break;
                        }
                    }
                }
                else
                {
                    // use user entered letters
                    qrp = qcv.WordSearchQrp;
                    // The comment flags choose the section, and the letter is taken as written.
                    open = qcv.WordSearchOpen;
                    workedLetter = qcv.WordSearchLetter;
                }

                // see if that was OK and make one section the default but allow it to be changed
                bad = (!qrp && !open);
                // When both flags are set QRP wins; when neither is set, the QSO is dropped
                // without a message.
                sectionDetails = qrp ? this.qrpSection : this.openSection;

                if (!bad)
                {
                    string validateFreqMessage;
                    if (!Utilities.ValidateFreqWithMessage(band, ref freq, out validateFreqMessage))
                    {
                        reporter.AddGeneral(startTime, callsign, validateFreqMessage);
                        bad = true;
                    }
                }

                if (!bad)
                {

                    // Check full member number is correct
                    ActivityCore.ValidateMemberNo_2016(startTime, callsign, validatedMemberNo, reporter, out bad);

                    if (!bad)
                    {
                        // A member number is required, so a QSO that passed ValidateMemberNo_2016
                        // with zero or a negative number is still refused here.
                        if (! (validatedMemberNo > 0) )
                        {
                            reporter.AddGeneral(startTime, callsign, $"QSO Ignored: Section '{ sectionDetails.ToString()}': No FISTS member number logged");
                            bad = true;
                        }
                    }
                }

                if (!bad)
                {
                    // Power checks apply only to the QRP section. For example, 5 W passes, 5.1 W
                    // fails, and 0 (the default when power is not logged) or -1 fails.
                    if (sectionDetails == qrpSection)
                    {

                        // MyPower not logged - reject QSO
                        if (txPwr == -1)
                        {
                            reporter.AddGeneral(startTime, callsign, $"QSO Ignored: Section '{sectionDetails.ToString()}': My Power level of '{txPwr.ToString()}' is invalid");
                            bad = true;
                        }
                        // value greater than 5 - should be logged as QRO
                        else if (txPwr > 5)
                        {
                            reporter.AddGeneral(startTime, callsign, $"QSO Ignored: Section '{sectionDetails.ToString()}': My Power level of '{txPwr.ToString()}' is greater than 5 Watts");
                            bad = true;
                        }
                        // value gets defaulted to zero if not logged
                        else if (txPwr == 0)
                        {
                            reporter.AddGeneral(startTime, callsign, $"QSO Ignored: Section '{sectionDetails.ToString()}': My Power level must be logged for QRP QSOs");
                            bad = true;
                        }
                    }
                }

                // if something went wrong up to now then better to not produce error report that haven't used WS and letter (very confusing
                if (!bad)
                {
                    // Only manual entries can fail this check, because an auto-chosen letter that
                    // reaches here is always one character.
                    if (workedLetter.Length != 1)
                    {
                        reporter.AddGeneral(startTime, callsign, $"QSO ignored: Section '{sectionDetails.ToString()}': 'WS{sectionDetails.ToString().ToUpper()}' must be followed by a single letter");
                        bad = true;
                    }
                    else
                    {
                        // The single letter must match one of the upper-cased phrase letters; the
                        // char comparison is case-sensitive.
                        if (workedLetter.IndexOfAny(phraseAsChars) < 0)
                        {
                            reporter.AddGeneral(startTime, callsign, $"QSO ignored: Section '{sectionDetails.ToString()}': Letter '{workedLetter}' is not in '{phraseWithSpacesAsString}'");
                            bad = true;
                        }
                    }
                }
                if (!bad)
                {
                    string callsignSuffixLetters = callsign.BaseLetters;
                    if (callsignSuffixLetters.Length == 0)
                    {
                        reporter.AddGeneral(startTime, callsign, $"QSO ignored: Section '{sectionDetails.ToString()}': Callsign '{ callsign.BaseCallsign}' has an invalid format");
                        bad = true;
                    }
                    else
                    {
                        // The letter must appear in the callsign's suffix letters, and an empty
                        // suffix is rejected first as a bad format.
                        if (callsignSuffixLetters.IndexOf(workedLetter) < 0)
                        {
                            reporter.AddGeneral(startTime, callsign, $"QSO ignored: Section '{sectionDetails.ToString()}': Letter '{workedLetter}' is not in the callsign's suffix letters '{callsignSuffixLetters}'");
                            bad = true;
                        }
                    }
                }
                if (!bad)
                {
                    // Available means some slot for this letter is still upper case, since claimed
                    // slots are lower-cased.
                    if (!sectionDetails.IsLetterAvailable(workedLetter[0]))
                    {
                        reporter.AddGeneral(startTime, callsign, $"QSO ignored: Section '{ sectionDetails.ToString()}': Letter '{workedLetter}' has already been used up in '{phraseWithSpacesAsString}'");
                        bad = true;
                    }
                }

                if (!bad)
                {
                    // Runs before the section check, so a station already used today is reported
                    // for that reason.
                    if (utils.WorkedCallsignOrMemberMaxOncePerDay(callsign, validatedMemberNo, startTime))
                    {
                        reporter.AddGeneral(startTime, callsign, $"QSO ignored: Section '{sectionDetails.ToString()}': Callsign '{callsign.BaseCallsign}' has already been used today");
                        bad = true;
                    }
                }

                if (!bad)
                {
                    // This call counts the callsign, and possibly the member number, each time it
                    // runs. Running it last means only QSOs that passed every other check are
                    // counted.
                    if (sectionDetails.WorkedCallsignOrMemberMaxOncePerSection(callsign, validatedMemberNo))
                    {
                        reporter.AddGeneral(startTime, callsign, $"QSO ignored: Section '{ sectionDetails.ToString()}': Callsign '{callsign.BaseCallsign}' has already been used in this section");
                        bad = true;
                    }
                }


                if (!bad)
                {
                    // The earlier checks guarantee a positive member number here.
                    Debug.Assert(validatedMemberNo > 0);

                    FistsAwardQso qso = new FistsAwardQso(callsign, startTime, startTime, TimeSpan.Zero, band, freq, callsign
                                                        , string.Empty, string.Empty, txPwr, 0, string.Empty, string.Empty, -1, string.Empty
                                                        , string.Empty, validatedMemberNo, 0, string.Empty, string.Empty,stationCallsign, _operator, ownerCallsign, string.Empty, string.Empty, 0, null);

                    // For example, Explain becomes "QRP: K" and Comment becomes "WSQRP K".
                    qso.Explain = $"{ sectionDetails.ToString()}: {workedLetter}";
                    qso.Comment = $"WS{sectionDetails.ToString().ToUpper()} {workedLetter}";

                    // Claims the first free slot for the letter, which also records the QSO and
                    // updates the section's final QSO time.
                    sectionDetails.AddLetter(workedLetter[0],qso);

                    qso.Points = 1;
                    this.myCalls.AddCallsign(qso);

                    qsoList.Add(qso);
                }
            }
        }

        private Utilities utils = new Utilities();
        private FistsActivity.ExchangeDetails exchange;
        private List<FistsAwardQso> qsoList = new List<FistsAwardQso>(64);
        private ActivityCore.TransmittedCallsignList myCalls;

        private SectionDetails qrpSection;
        private SectionDetails openSection;
        /// <summary>
        /// The upper-cased phrase with its spaces, used in messages.
        /// </summary>
        private string phraseWithSpacesAsString;
        /// <summary>
        /// The phrase's letters only, used for the in-phrase check.
        /// </summary>
        private char[] phraseAsChars;
        /// <summary>
        /// Convert sets this to false when any comment names a letter; nothing sets it back to
        /// true.
        /// </summary>
        private bool autoChooseLetters = true;

        /// <summary>
        /// Tracks one section's claims. LetterMap holds one slot per phrase letter, upper case
        /// while free and lower case once claimed; Qsos is keyed by slot index and the latest claim
        /// time is kept.
        /// </summary>
        public class SectionDetails
        {
            public SectionDetails(SectionDetails.TypeOfSection sectionType, char[] phraseAsChars)
            {
                this.phraseAsChars = phraseAsChars;
                this.SectionType = sectionType;
                // Keeps a separate copy so claims do not alter the shared phrase array or the
                // other section.
                this.LetterMap = new char[phraseAsChars.Length];
                Array.Copy(phraseAsChars, this.LetterMap, phraseAsChars.Length);
                this.Qsos = new Dictionary<int, FistsAwardQso>(phraseAsChars.Length);
            }
            /// <summary>
            /// A claimed slot is lower-cased and no longer matches an upper-case letter, so this
            /// finds only free copies.
            /// </summary>
            public bool IsLetterAvailable(char letter)
            {
                bool available = false;
                for (int n = 0; n < this.LetterMap.Length; n++)
                {
                    if (this.LetterMap[n] == letter)
                    {
                        available = true;
                        break;
                    }
                }
                return available;
            }
            /// <summary>
            /// Returns false when no free slot matches; otherwise it lower-cases the first matching
            /// free slot.
            /// </summary>
            public bool AddLetter(char letter, FistsAwardQso qso)
            {
                bool added = false;
                int index = -1;
                for (int n = 0; n < this.LetterMap.Length; n++)
                {
                    if (this.LetterMap[n] == letter)
                    {
                        index = n;
                        break;
                    }
                }
                if (index >= 0)
                {
                    this.LetterMap[index] = char.ToLower(letter);
                    // The index cannot be added twice, because the lower-cased slot never matches
                    // again.
                    this.Qsos.Add(index, qso);
                    // Keeps the latest start time; it starts at Utilities.Year1900.
                    if (qso.StartTime > this.finalQsoStartTime)
                    {
                        this.finalQsoStartTime = qso.StartTime;
                    }
                    added = true;
                }
                return added;
            }
            public override string ToString()
            {
                // Section name used in messages and, upper-cased, in the WS comment prefix.
                return ((this.SectionType == SectionDetails.TypeOfSection.Open) ? "Open" : "QRP");
            }
            /// <summary>
            /// Counts lower-case slots, which are the claimed letters.
            /// </summary>
            public int NumberOfLetters
            {
                get 
                {
                    int count = 0;
                    for (int n = 0; n < this.LetterMap.Length; n++)
                    {
                        if (char.IsLower(this.LetterMap[n]))
                        {
                            count++;
                        }
                    }
                    return count;
                }
            }
            public DateTime FinalQsoStartTime
            {
                get { return this.finalQsoStartTime; }
            }
            public string Report
            {
                get
                {
                    // The header is inserted after the loop because the count is known only then.
                    // For example, a six-letter phrase with two claims starts with "QRP Section
                    // Summary: 2 out of 6 letters:" followed by one line per slot.
                    StringBuilder sb = new StringBuilder(10000);
                    int count = 0;
                    for (int n = 0; n < this.LetterMap.Length; n++)
                    {
                        // Letters are shown upper-cased whether claimed or not.
                        sb.Append(string.Format("    {0}: {1}\r\n",
                                                    this.LetterMap[n].ToString().ToUpper(),
                                                    this.Qsos.ContainsKey(n) ? this.Qsos[n].Callsign.ToString() : "-"));
                        if (this.Qsos.ContainsKey(n))
                        {
                            count++;
                        }
                    }
                    sb.Insert(0, $"{this.ToString()} Section Summary: {count.ToString()} out of {this.LetterMap.Length.ToString()} letters:\r\n\r\n");
                    return sb.ToString();
                }
            }

            /// <summary>
            /// Callsigns and member numbers, as decimal strings, share this one dictionary.
            /// </summary>
            private Dictionary<string, int> workedMaxOnceCounts = new Dictionary<string,int>(100);

            /// <summary> Keeps a count of each key worked and returns true if it has been seen more than once.</summary>
            private bool GetWorkedMaxOnce(string key)
            {
                if (workedMaxOnceCounts.ContainsKey(key))
                {
                    workedMaxOnceCounts[key]++;
                }
                else
                {
                    this.workedMaxOnceCounts.Add(key, 1);
                }
                return workedMaxOnceCounts[key] > 1;
            }

            /// <summary>Returns true if the callsign, or else the member number, has already been used in this section.
            /// </summary>
            public bool WorkedCallsignOrMemberMaxOncePerSection(Callsign callsign, int fistsMemberNo)
            {
                bool workedMaxOnce = GetWorkedMaxOnce(callsign.BaseCallsign);

                // The member number is counted only when the callsign is new in this section, and
                // numbers of 0 or less are never counted.
                if (!workedMaxOnce && fistsMemberNo > 0)
                {
                    workedMaxOnce = GetWorkedMaxOnce(fistsMemberNo.ToString());
                }
                return workedMaxOnce;
            }

            char[] phraseAsChars;
            public char[] LetterMap;
            public Dictionary<int, FistsAwardQso> Qsos;
            public SectionDetails.TypeOfSection SectionType;
            /// <summary>
            /// Stays at Year1900 until a QSO is added.
            /// </summary>
            private DateTime finalQsoStartTime = Utilities.Year1900;

            public enum TypeOfSection
            {
                Qrp,
                Open
            }
        }
    }
}

/*
 * Scores a word-search activity in which each accepted QSO fills one letter slot of a phrase, with
 * separate QRP and Open boards. The constructor reduces the phrase to its upper-case letters and
 * gives each section its own copy as a letter map. Convert first scans the whole log to decide
 * whether letters were chosen in comments or must be picked automatically. It then feeds each row,
 * in start-time order, to ConvertRecord, which checks section, power, letter and repeats before
 * filling a slot. Finally Convert publishes each section's filled count and latest QSO time and
 * appends both section reports to the messages.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using static QuavaVan.ActivityCore;
using static QuavaVan.FISTSLogConv;

namespace QuavaVan.FistsActivities
{
    class WordSearchConverter_2021 : WordSearchConverter
    {
        #region public types
        /// <summary>
        /// One board. LetterMap holds the phrase letters, upper case for an open slot and lower
        /// case once filled, and Qsos maps each filled slot index to its QSO. Repeated phrase
        /// letters give repeated slots, so HELLOWORLD lets three QSOs use L.
        /// </summary>
        public class SectionDetails
        {
            #region private members
            private char[] phraseAsChars;
            private DateTime finalQsoStartTime = Utilities.Year1900;
            /// <summary>
            /// Counts, per base callsign, how often this section has been asked about that
            /// callsign.
            /// </summary>
            private Dictionary<string, int> workedMaxOnceCounts = new Dictionary<string, int>(100);
            #endregion private members

            #region constructors
            public SectionDetails(TypeOfSection sectionType, char[] phraseAsChars)
            {
                this.phraseAsChars = phraseAsChars;
                SectionType = sectionType;

                // LetterMap is a copy, so filling slots in one section never touches the other
                // section or the converter's phrase array.
                LetterMap = new char[phraseAsChars.Length];
                Array.Copy(phraseAsChars, LetterMap, phraseAsChars.Length);

                Qsos = new Dictionary<int, FistsAwardQso>(phraseAsChars.Length);
            }
            #endregion constructors

            #region public types
            public enum TypeOfSection
            {
                Qrp,
                Open
            }
            #endregion public types

            #region public methods
            /// <summary>
            /// Matches only slots that still hold the letter exactly as given. Filled slots are
            /// lower case, so an upper-case letter stops matching once all of its slots are taken.
            /// </summary>
            public bool IsLetterAvailable(char letter)
            {
                bool available = false;

                for (int i = 0; i < LetterMap.Length; i++)
                {
                    if (LetterMap[i] == letter)
                    {
                        available = true;
                        break;
                    }
                }

                return available;
            }

            /// <summary>
            /// Fills the first open slot for the letter by lowering its case, records the QSO at
            /// that index and keeps the latest start time seen. If no open slot holds the letter,
            /// it returns false and changes nothing.
            /// </summary>
            public bool AddLetter(char letter, FistsAwardQso qso)
            {
                bool success = false;

                int index = -1;
                for (int i = 0; i < LetterMap.Length; i++)
                {
                    if (LetterMap[i] == letter)
                    {
                        index = i;
                        break;
                    }
                }
                if (index >= 0)
                {
                    LetterMap[index] = char.ToLower(letter);
                    Qsos.Add(index, qso);

                    if (qso.StartTime > finalQsoStartTime)
                    {
                        finalQsoStartTime = qso.StartTime;
                    }

                    success = true;
                }

                return success;
            }

            public override string ToString()
            {
                return (SectionType == TypeOfSection.Open) ? "Open" : "QRP";
            }
            #endregion public methods

            #region public properties
            /// <summary>
            /// Counts the lower-case slots, which are the filled ones.
            /// </summary>
            public int NumberOfLetters
            {
                get
                {
                    var count = 0;
                    for (int i = 0; i < LetterMap.Length; i++)
                    {
                        if (char.IsLower(LetterMap[i]))
                        {
                            count++;
                        }
                    }
                    return count;
                }
            }

            /// <summary>
            /// Stays at Utilities.Year1900 until a letter is added.
            /// </summary>
            public DateTime FinalQsoStartTime
            {
                get
                {
                    return finalQsoStartTime;
                }
            }

            /// <summary>
            /// Lists every slot in phrase order with its letter and either the callsign that filled
            /// it or a dash. It then puts a header with the filled count in front, such as "QRP
            /// Section Summary: 3 out of 10 letters:".
            /// </summary>
            public string Report
            {
                get
                {
                    var sb = new StringBuilder(10000);
                    var count = 0;
                    for (int i = 0; i < LetterMap.Length; i++)
                    {
                        sb.Append("    " + char.ToUpper(LetterMap[i]) + ": " + (Qsos.ContainsKey(i) ? Qsos[i].Callsign.ToString() : "-") + "\r\n");

                        if (Qsos.ContainsKey(i))
                        {
                            count++;
                        }
                    }

                    sb.Insert(0, ToString() + " Section Summary: " + count.ToString() + " out of " + LetterMap.Length.ToString() + " letters:" + "\r\n\r\n");

                    return sb.ToString();
                }
            }
            #endregion public properties

            #region public fields
            public char[] LetterMap;
            public Dictionary<int, FistsAwardQso> Qsos;
            #endregion public fields

            public TypeOfSection SectionType;

            #region private methods
            /// <summary>
            /// The count goes up on every call, including the first, so this returns false for the
            /// first request about a key and true for the second and later ones.
            /// </summary>
            private bool GetWorkedMaxOnce(string key)
            {
                if (workedMaxOnceCounts.ContainsKey(key))
                {
                    workedMaxOnceCounts[key]++;
                }
                else
                {
                    workedMaxOnceCounts.Add(key, 1);
                }

                bool result = workedMaxOnceCounts[key] > 1;

                return result;
            }

            /// <summary>
            /// True when this base callsign has already been checked in this section; the call
            /// itself records the callsign whether or not it returns true.
            /// </summary>
            public bool WorkedCallsignMaxOncePerSection(Callsign callsign)
            {
                bool result = GetWorkedMaxOnce(callsign.BaseCallsign);

                return result;
            }
            #endregion private methods
        }
        #endregion public types

        #region constructors
        /// <summary>
        /// Upper-cases the phrase and keeps only its letters, so "Hello World" becomes HELLOWORLD
        /// with ten slots per section. The spaced form is kept for messages.
        /// </summary>
        public WordSearchConverter_2021(string phrase)
        {
            phraseWithSpacesAsString = phrase.ToUpper();

            var phraseAsChars1 = new List<char>(phraseWithSpacesAsString.Length);
            foreach (var c in phraseWithSpacesAsString)
            {
                if (char.IsLetter(c))
                {
                    phraseAsChars1.Add(c);
                }
            }

            phraseAsChars = phraseAsChars1.ToArray();

            qrpSection = new SectionDetails(SectionDetails.TypeOfSection.Qrp, phraseAsChars);
            openSection = new SectionDetails(SectionDetails.TypeOfSection.Open, phraseAsChars);
        }
        #endregion constructors

        #region public methods
        /// <summary>
        /// Relies on autoChooseLetters starting true; it is only ever turned off, and only here.
        /// </summary>
        public override void Convert(Callsign entrantCallsign, LogbookDataSet.LOGBOOKDataTable tbl,
            SourceDetails sourceDetails,
            MessageReporting reporter, int monthNumber, int monthNumberNext, string monthName, int yearNumber, int yearNumberNext,
            bool includeYearInDates, FistsActivity activity, out FistsActivityResultSet results)
        {
            myCalls = new TransmittedCallsignList(entrantCallsign);

            var lastEntryDate = activity.Sessions[0].GetLastEntryDate();
            var startDate = activity.Sessions[0].Start;
            var expiryDate = activity.Sessions[0].End;

            reporter.Title = "Report on " + activity.Title;

            exchange = activity.Exchange;

            if (tbl != null)
            {
                var ff = activity.GetRowFilter2016(startDate, expiryDate);
                var cc = "COL_TIME_ON ASC";
                var dv = new DataView(tbl, ff, cc, DataViewRowState.CurrentRows);

                // Find out what letter selection method is being used
                foreach (DataRowView drv in dv)
                {
                    var rv = (LogbookDataSet.LOGBOOKRow)drv.Row;
                    Utilities.RemoveNulls(rv);

                    var comment = Utilities.CombineCommentFields(rv);

                    var cv = new QsoCommentValues(comment, false);
                    // A single comment naming a letter anywhere in the activity window switches
                    // the whole log to manual selection. Rows without section flags in their
                    // comment then fall out of both sections.
                    if (cv.WordSearchLetter.Length > 0)
                    {
                        autoChooseLetters = false;
                        break;
                    }
                }

                // A second pass over the same view, again in start-time order, so the per-day and
                // per-section repeat checks and the letter slots follow the order in which the
                // QSOs were made.
                foreach (DataRowView drv in dv)
                {
                    var rv = (LogbookDataSet.LOGBOOKRow)drv.Row;
                    Utilities.RemoveNulls(rv);

                    var startTime = rv.COL_TIME_ON;
                    var callsign = Callsign.GetCallsign(rv.COL_CALL);
                    var band = rv.COL_BAND;
                    var freq = rv.COL_FREQ;
                    var txPwr = rv.COL_TX_PWR;
                    var qsoComplete = Utilities.GetQsoComplete(rv.COL_QSO_COMPLETE);
                    var _operator = rv.COL_OPERATOR;
                    var stationCallsign = rv.COL_STATION_CALLSIGN;
                    var ownerCallsign = rv.COL_OWNER_CALLSIGN;
                    var comment = Utilities.CombineCommentFields(rv);

                    ConvertRecord(startTime, callsign, band, freq, txPwr, qsoComplete, _operator, ownerCallsign, stationCallsign, comment, reporter);
                }
            }
            else
            {
                results = null;
                throw new ApplicationException("WordSearchConverter.Convert: No data table supplied");
            }

            results = new FistsActivityResultSet(ActivityClass.FistsActivity, activity.Title, string.Format("{0} {1}", monthName, yearNumber.ToString()), activity.EntryUrl,
                                
                                activity.SubstituteEntryFileName(yearNumber.ToString(), monthName), new DateTime(yearNumber, monthNumber, 1), myCalls, sourceDetails)
            {
                LastEntryDate = lastEntryDate
            };

            results.Results.Add(new FistsActivityResult(qsoList));

            // Each section's filled count and latest QSO time go into the result set's details.
            results.SetDetail(Details.OpenNumberOfLetters, openSection.NumberOfLetters);
            results.SetDetail(Details.OpenFinalQsoStartTime, openSection.FinalQsoStartTime);
            results.SetDetail(Details.QrpNumberOfLetters, qrpSection.NumberOfLetters);
            results.SetDetail(Details.QrpFinalQsoStartTime, qrpSection.FinalQsoStartTime);

            reporter.CombineMessages(false);

            // A blank line separates any collected messages from the section reports that follow.
            if (reporter.Messages.Length > 0)
            {
                reporter.ReportMessage(string.Empty);
            }

            reporter.ReportMessage(string.Format("{0}\r\n{1}\r\n", openSection.Report, qrpSection.Report));
        }

        /// <summary>
        /// Each check runs only while the QSO is still accepted. The daily-repeat check spans both
        /// sections, whereas the per-section check only counts QSOs that reached it in the same
        /// section.
        /// </summary>
        public void ConvertRecord(DateTime startTime, Callsign callsign, string band, double freq, double txPwr, bool qsoComplete, string _operator, string ownerCallsign, string stationCallsign, string comment,
            MessageReporting reporter)
        {
            bool ignoreQso;

            // QSO is not logged if marked non-acceptable
            var qsoCommentValues = new QsoCommentValues(comment, false);
            // ignoreQso comes out of the comment parsing; the FISTS number it also yields is not
            // used here.
            Utilities.ExtractFistsFromComment2016(qsoCommentValues, -1, out var fistsNumber, out ignoreQso);

            ignoreQso |= (qsoComplete == false);

            if (!ignoreQso)
            {
                SectionDetails section = null;
                bool qrp;
                bool open;
                string word_search_letter;

                // Automatic mode only ever targets the Open section. It takes the first suffix
                // letter of the callsign that is still open there, and if none is, the QSO is
                // dropped without a message.
                if (autoChooseLetters)
                {
                    open = false;
                    qrp = false;
                    word_search_letter = string.Empty;

                    var wscLetters = callsign.BaseLetters;
                    foreach (var cc in wscLetters)
                    {
                        if (openSection.IsLetterAvailable(cc))
                        {
                            open = true;
                            word_search_letter = cc.ToString();
                            break;
                        }
                    }
                }
                else
                {
                    // Manual mode takes the section flags and the letter from the comment.
                    qrp = qsoCommentValues.WordSearchQrp;
                    open = qsoCommentValues.WordSearchOpen;
                    word_search_letter = qsoCommentValues.WordSearchLetter;
                }

                // A QSO with neither flag is dropped silently; with both flags, QRP wins.
                ignoreQso = !qrp && !open;
                section = qrp ? qrpSection : openSection;

                if (!ignoreQso)
                {
                    bool freqIsValid = Utilities.ValidateFreqWithMessage(band, ref freq, out var validate);

                    if (!freqIsValid)
                    {
                        reporter.AddGeneral(startTime, callsign, validate);
                        ignoreQso = true;
                    }
                }

                if (!ignoreQso)
                {
                    // QRP needs a logged power above zero and at most 5 W: 5 passes, while 5.1 and
                    // 0 fail, and -1 is reported as invalid.
                    if (section == qrpSection)
                    {
                        if (txPwr == -1d)
                        {
                            reporter.AddGeneral(startTime, callsign, string.Format("QSO Ignored: Section '{0}': My Power level of '{1}' is invalid", section.ToString(), txPwr.ToString()));
                            ignoreQso = true;
                        }
                        else if (txPwr > 5d)
                        {
                            reporter.AddGeneral(startTime, callsign, string.Format("QSO Ignored: Section '{0}': My Power level of '{1}' is greater than 5 Watts", section.ToString(), txPwr.ToString()));
                            ignoreQso = true;
                        }
                        else if (txPwr == 0d)
                        {
                            reporter.AddGeneral(startTime, callsign, string.Format("QSO Ignored: Section '{0}': My Power level must be logged for QRP QSOs", section.ToString(), txPwr.ToString()));
                            ignoreQso = true;
                        }
                    }
                }

                if (!ignoreQso)
                {
                    // The letter must be exactly one character and occur in the reduced phrase;
                    // with one character, IndexOfAny is simply a membership test.
                    if (word_search_letter.Length != 1)
                    {
                        reporter.AddGeneral(startTime, callsign, string.Format("QSO ignored: Section '{0}': 'WS{1}' must be followed by a single letter", section.ToString(), section.ToString().ToUpper()));
                        ignoreQso = true;
                    }
                    else if (word_search_letter.IndexOfAny(phraseAsChars) < 0)
                    {
                        reporter.AddGeneral(startTime, callsign, string.Format("QSO ignored: Section '{0}': Letter '{1}' is not in '{2}'", section.ToString(), word_search_letter, phraseWithSpacesAsString));
                        ignoreQso = true;
                    }
                }

                if (!ignoreQso)
                {
                    // The letter must also appear among the callsign's suffix letters; an empty
                    // suffix is reported as an invalid callsign format.
                    var wscLetters = callsign.BaseLetters;
                    if (wscLetters.Length == 0)
                    {
                        reporter.AddGeneral(startTime, callsign, string.Format("QSO ignored: Section '{0}': Callsign '{1}' has an invalid format", section.ToString(), callsign.BaseCallsign));
                        ignoreQso = true;
                    }
                    else if (wscLetters.IndexOf(word_search_letter) < 0)
                    {
                        reporter.AddGeneral(startTime, callsign, string.Format("QSO ignored: Section '{0}': Letter '{1}' is not in the callsign's suffix letters '{2}'", section.ToString(), word_search_letter, wscLetters));
                        ignoreQso = true;
                    }
                }

                if (!ignoreQso)
                {
                    // Rejected when every slot for this letter in the chosen section is already
                    // filled.
                    if (!section.IsLetterAvailable(word_search_letter[0]))
                    {
                        reporter.AddGeneral(startTime, callsign, string.Format("QSO ignored: Section '{0}': Letter '{1}' has already been used up in '{2}'", section.ToString(), word_search_letter, phraseWithSpacesAsString));
                        ignoreQso = true;
                    }
                }

                // don't worry about cross-section duplicates

                if (!ignoreQso)
                {
                    // utils is shared by both sections, so a callsign can fill at most one slot
                    // per day across QRP and Open together.
                    if (utils.WorkedCallsignOrMemberMaxOncePerDay(callsign, -1, startTime))
                    {
                        reporter.AddGeneral(startTime, callsign, string.Format("QSO ignored: Section '{0}': Callsign '{1}' has already been used today", section.ToString(), callsign.BaseCallsign));
                        ignoreQso = true;
                    }
                }

                if (!ignoreQso)
                {
                    // Placed after all the other checks, so only QSOs that reach it are recorded
                    // against the section; the call records the callsign whether or not it rejects
                    // the QSO.
                    if (section.WorkedCallsignMaxOncePerSection(callsign))
                    {
                        reporter.AddGeneral(startTime, callsign, string.Format("QSO ignored: Section '{0}': Callsign '{1}' has already been used in this section", section.ToString(), callsign.BaseCallsign));
                        ignoreQso = true;
                    }
                }

                if (!ignoreQso)
                {
                    var qso = new FistsAwardQso(callsign, startTime, startTime, TimeSpan.Zero, band, freq, callsign, string.Empty, string.Empty, txPwr, 0d, string.Empty, 
                        string.Empty, -1, string.Empty,  // no RST, Name or address is needed
                        string.Empty, -1, 0, string.Empty, string.Empty, stationCallsign, _operator, ownerCallsign, 
                        string.Empty, string.Empty,
                        0, null)
                    {
                        Explain = string.Format("{0}: {1}", section.ToString(), word_search_letter),
                        Comment = string.Format("WS{0} {1}", section.ToString().ToUpper(), word_search_letter)
                    };

                    // Cannot fail here, because the same section reported the letter available
                    // just above and nothing has changed since; it stores the QSO in that slot.
                    section.AddLetter(word_search_letter[0], qso);

                    // Each accepted QSO scores one point.
                    qso.Points = 1;

                    myCalls.AddCallsign(qso);
                    qsoList.Add(qso);
                }
            }
        }
        #endregion public methods

        #region private fields
        private FistsActivity.ExchangeDetails exchange;
        private TransmittedCallsignList myCalls;
        private Utilities utils = new Utilities();
        private List<FistsAwardQso> qsoList = new List<FistsAwardQso>(64);
        private SectionDetails qrpSection;
        private SectionDetails openSection;
        private string phraseWithSpacesAsString;
        private char[] phraseAsChars;
        /// <summary>
        /// Starts true, is cleared only by Convert's first pass, and is never reset.
        /// </summary>
        private bool autoChooseLetters = true;
        #endregion private fields
    }
}

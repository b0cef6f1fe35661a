/*
 * Scores one entrant's log for a two-session accuracy challenge. Convert filters the logbook table
 * to both session windows in time order and passes each row's fields to ConvertRecord.
 * ConvertRecord drops incomplete, guided-name, bad-frequency, bad-member-number, repeat-per-day
 * and bad-exchange QSOs, and scores the rest. It also looks in each comment for a code derived
 * from the worked base callsign and QSO date, which earns 15 bonus points. Accepted QSOs collect
 * in qsoList and their bonus flags in bonusQsos, in the same order, and Convert then packs them
 * into the result set with a flag string from bonusQsoList.
 */
#define DEBUG

using System;
using System.IO;

using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Data;
using ControlLibrary;

namespace QuavaVan.FistsActivities
{
	class AccuracyChallengeConverter_2016 : AccuracyChallengeConverter
	{
        public override void Convert(Callsign entrantCallsign, LogbookDataSet.LOGBOOKDataTable tbl, FISTSLogConv.SourceDetails sourceDetails, MessageReporting reporter, int monthNumber, int monthNumberNext,string monthName, int yearNumber, int yearNumberNext, bool includeYearInDates, FistsActivity activity,out FistsActivityResultSet results)
		{
            // Only the callsign list is recreated here. qsoList, bonusPoints and bonusQsos are
            // initialised only with the instance, so a second Convert on the same instance also
            // includes the first call's QSOs.
            myCalls = new ActivityCore.TransmittedCallsignList(entrantCallsign);

            // At least two sessions are needed because index 1 is read below; the last entry date
            // comes from the first session only.
            DateTime lastEntryDate = activity.Sessions[0].GetLastEntryDate();

            DateTime startTime = activity.Sessions[0].Start;
            DateTime endTime = activity.Sessions[0].End;

            DateTime startTime2 = activity.Sessions[1].Start;
            DateTime endTime2 = activity.Sessions[1].End;

			reporter.Title = "Report on " + activity.Title;

            // The Exchange to use for this activity

            this.exchange = activity.Exchange;

            // Convert the data

            if (tbl != null)
            {
				// The filter covers both session windows. Ascending time order matters because the
				// once-per-day check keeps the earliest QSO with a station and rejects later ones.
				string filter = activity.GetRowFilter2016(startTime, endTime, startTime2, endTime2);
				string sort = "COL_TIME_ON ASC";

				DataView dv = new DataView(tbl, filter, sort, DataViewRowState.CurrentRows);

				foreach (DataRowView drv in dv)
				{
                    LogbookDataSet.LOGBOOKRow row = (LogbookDataSet.LOGBOOKRow)drv.Row;

                    // If any of the columns are DBNull then change them to something reasonable

					Utilities.RemoveNulls(row);

                    DateTime dtm = row.COL_TIME_ON;
                    Callsign workedCallsign = Callsign.GetCallsign(row.COL_CALL);
                    string name = row.COL_NAME.Trim(); // some operators have error in log
                    string qth = row.COL_QTH;
                    string state = row.COL_STATE;
                    string band = row.COL_BAND;

                    double freq = row.COL_FREQ;
                    string rstRcvd = row.COL_RST_RCVD;
                    string rstSent = row.COL_RST_SENT;
                    bool qsoComplete = Utilities.GetQsoComplete(row.COL_QSO_COMPLETE);
                    string opName = row.COL_OPERATOR;
                    string stationCallsign = row.COL_STATION_CALLSIGN;
					string ownerCallsign = row.COL_OWNER_CALLSIGN;
					int fistsMemberNo = row.COL_FISTS;
					string comment = Utilities.CombineCommentFields(row);

					ConvertRecord(dtm, workedCallsign, name, qth, state, band, freq, rstRcvd, rstSent, qsoComplete, opName, ownerCallsign, stationCallsign, fistsMemberNo, comment,reporter);
				}
			}
			else
			{
				// A null table is an error rather than an empty result.
				results = null;
				throw new ApplicationException("AccuracyChallengeConverter.Convert: No data table supplied");
			}

            // Present the results

            results = new FistsActivityResultSet(ActivityClass.FistsActivity, activity.Title, string.Format("{0} {1}", monthName, yearNumber.ToString())
                                                , activity.EntryUrl, activity.SubstituteEntryFileName(yearNumber.ToString(), monthName)
                                                , new DateTime(yearNumber, monthNumber, 1), this.myCalls, sourceDetails);
            // The result set holds one result containing every accepted QSO, and stores the bonus
            // total and the bonus flag string as extra details.
            results.LastEntryDate = lastEntryDate;
            results.Results.Add(new FistsActivityResult(this.qsoList));
            results.SetDetail(Details.BonusPoints, this.bonusPoints);
            results.SetDetail(Details.BonusQsos, this.bonusQsoList());

            reporter.ReportMessage("Bonus points: " + this.bonusPoints.ToString());

            reporter.CombineMessages(false);

		}
        /// <summary>
        /// Valid only after calling Convert
        /// </summary>
        private string bonusQsoList()
        {
            // The flag string encodes each accepted QSO as one letter: a to m for a QSO that
            // earned the bonus, n to z for one that did not.
            const int bChars = 'a';
            const int bCharl = 'm';
            const int cChars = 'n';
            const int cCharl = 'z';

            // All three generators use seed 1, so the same sequence of flags always yields the
            // same string. rndf picks letters, rndu picks case and rndc picks the filler mix.
            Random rndf = new Random(1);
            Random rndc = new Random(1);
            Random rndu = new Random(1);

            StringBuilder sb = new StringBuilder(128);

            for (int i = 0; i < this.bonusQsos.Count; i++)
            {
                // For example, flags true,false give a letter from a to m and then one from n to
                // z. A coin flip upper-cases each letter, so case carries no meaning.
                char chlo = this.bonusQsos[i] ?
                            System.Convert.ToChar(rndf.Next(bChars, bCharl + 1))
                          : System.Convert.ToChar(rndf.Next(cChars, cCharl + 1));

                sb.Append(rndu.Next(0, 2) == 1 ? chlo : char.ToUpper(chlo));

            }

            // Logs with fewer than 64 accepted QSOs are padded to 64 characters. rndc.Next(1,6)
            // returns 1 to 5, so about four in five filler letters come from a to m. Longer logs
            // get one letter per QSO and no padding.
            if (sb.Length < 64)
            {
                for (int j = sb.Length; j < 64; j++)
                {
                    char chlo = rndc.Next(1, 6) > 1 ?
                                System.Convert.ToChar(rndf.Next(bChars, bCharl + 1))
                              : System.Convert.ToChar(rndf.Next(cChars, cCharl + 1));

                    sb.Append(rndu.Next(0, 2) == 1 ? chlo : char.ToUpper(chlo));
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Validates one QSO and scores it only if every check passes. Most failures add a reporter
        /// message, but a guided name or an incomplete QSO is dropped with none.
        /// </summary>
        public void ConvertRecord(DateTime startTime, Callsign callsign, string name, string qth, string state, string band, double freq, string rstRcvd, string rstSent, bool qsoComplete, string operater, string ownerCallsign
                                , string stationCallsign, int fistsMemberNo, string comment, MessageReporting reporter)
        {
            int validatedMemberNo;
            bool guidedName;

            QsoCommentValues qcv = new QsoCommentValues(comment, false);

            // Takes the member number from the comment or the logged column, and reports whether
            // the name was guided.
            Utilities.ExtractFistsFromComment2016(qcv, fistsMemberNo, out validatedMemberNo, out guidedName);

            bool bad = guidedName || !qsoComplete;

            if (!bad)
            {
                string validateFreqMessage;
                // freq is passed by ref, so the value stored on the QSO is whatever the validator
                // leaves there.
                if (!Utilities.ValidateFreqWithMessage(band, ref freq, out validateFreqMessage))
                {
                    reporter.AddGeneral(startTime, callsign, validateFreqMessage);
                    bad = true;
                }

                if (!bad)
                {
                    // Check full member number is correct
                    ActivityCore.ValidateMemberNo_2016(startTime, callsign, validatedMemberNo, reporter, out bad);
                }

                if (!bad)
                {
                    // True means this station or member number has already been worked that day;
                    // the message tells the entrant how to exclude the unwanted QSO.
                    if (utils.WorkedCallsignOrMemberMaxOncePerDay(callsign, validatedMemberNo, startTime))
                    {
                        reporter.AddGeneral(startTime, callsign, "QSO ignored: Only one QSO per day is allowed.  Put \"FISTSACTIVITIES EXCLUDE\" in your logbook Comment field for the one you don't want");
                        bad = true;
                    }
                }

                if (!bad)
                {
                    // Missing name and QTH are filled from the comment, and a still-empty QTH
                    // falls back to the state column. For example, an empty QTH with no QTH in the
                    // comment and state "TX" gives QTH "TX".
                    if (name.Length == 0)
                    {
                        name = qcv.Name;
                    }

                    if (qth.Length == 0)
                    {
                        qth = qcv.Qth;
                    }

                    if (qth.Length == 0 && state.Length != 0)
                    {
                        qth = state;
                    }

                    // Validate exchange
                    string exchangeError = ActivityCore.ValidateExchange(this.exchange, name, qth, rstRcvd, rstSent, -1, string.Empty, string.Empty);
                    // An empty string means the exchange passed; the -1 and empty arguments are
                    // fields not checked here.
                    if (exchangeError.Length != 0)
                    {
                        bad = true;
                        reporter.AddGeneral(startTime, callsign, "QSO ignored: " + exchangeError);
                    }

                }
                if (!bad)
                {
                    // Base points depend only on the validated member number.
                    int points = Utilities.FistsPoints_1_2_2_2(validatedMemberNo);

                    string qoteCallsign;
                    int scale;
                    bool wordMatch = false;

                    // Create yields a code and a scale for this base callsign and QSO date; the
                    // code is upper-cased before it is looked up in the comment.
                    FistsAdmin.ACCode.Create(callsign.BaseCallsign, startTime.Date, out qoteCallsign, out scale);

                    qoteCallsign = qoteCallsign.ToUpper();

                    // A match is either a key equal to the code whose value parses to scale, or a
                    // key made of the code followed by scale's digits (code X with scale 7 matches
                    // key X7). An unparsable value becomes 0, so it matches only a scale of 0.
                    if (qcv.ContainsKey(qoteCallsign))
                    {
                        int val;

                        Int32.TryParse(qcv.GetValue(qoteCallsign), out val);
                        wordMatch = (val == scale);
                    }
                    else
                    {
                        wordMatch = qcv.ContainsKey(qoteCallsign + scale.ToString());
                    }

                    // Each matching QSO adds 15. The flag is recorded for every accepted QSO so
                    // that bonusQsos stays aligned with qsoList.
                    bonusPoints += wordMatch ? 15 : 0;

                    bonusQsos.Add(wordMatch);

                    FistsAwardQso qso = new FistsAwardQso(callsign, startTime, startTime, TimeSpan.Zero, band, freq, callsign
                                                        , rstRcvd, rstSent, 0, 0, name, qth, -1, string.Empty
                                                        , state, validatedMemberNo, 0, string.Empty, string.Empty,stationCallsign, operater, ownerCallsign, string.Empty, string.Empty, 0, null);

                    qso.Points = points;
                    // The explanation is the raw combined comment.
                    qso.Explain = comment;
                    this.myCalls.AddCallsign(qso);

                    qsoList.Add(qso);

                }
            }
        }

        /// <summary>
        /// Carries the per-day worked record across ConvertRecord calls.
        /// </summary>
        private Utilities utils = new Utilities();
        private FistsActivity.ExchangeDetails exchange;

        private List<FistsAwardQso> qsoList = new List<FistsAwardQso>(100);
        private ActivityCore.TransmittedCallsignList myCalls;
        private int bonusPoints = 0;

        private List<bool> bonusQsos = new List<bool>(128);
	}
}

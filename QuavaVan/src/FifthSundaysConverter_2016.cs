/*
 * Scores a logbook for a single-day activity held on a month's fifth Sunday. Convert takes the
 * month's first session and sets the activity day, exchange rules and transmitted callsign list.
 * It then feeds the rows in that session's window to ConvertRecord in time order. ConvertRecord
 * keeps only complete, non-excluded QRS QSOs that pass the frequency, once-per-day and exchange
 * checks, and appends each at one point to the shared QSO list, which Convert places in the result
 * set.
 */
using System;
using System.Collections.Generic;
using System.Data;

using AdifUtilities;
using ControlLibrary;


namespace QuavaVan
{
	class FifthSundaysConverter_2016 : FistsActivities.FifthSundaysConverter
	{
		private Utilities utils = new Utilities();

		FistsActivity.ExchangeDetails exchange;

		private ActivityCore.TransmittedCallsignList myCalls;

		/// <summary>
		/// Accepted QSOs, filled by ConvertRecord and handed to the result set by Convert.
		/// </summary>
		List<FistsAwardQso> qsoList = new List<FistsAwardQso>(100);

		/// <summary>
		/// Date of the activity, set by Convert and used by ConvertRecord for the once-per-day
		/// check.
		/// </summary>
		DateTime activityDay = DateTime.MinValue;

        public override void Convert(Callsign entrantCallsign, LogbookDataSet.LOGBOOKDataTable tbl, FISTSLogConv.SourceDetails sourceDetails, MessageReporting reporter, int monthNumber, int monthNumberNext, string monthName, int yearNumber, int yearNumberNext, bool includeYearInDates, FistsActivity activity, out FistsActivityResultSet results)
		{
			myCalls = new ActivityCore.TransmittedCallsignList(entrantCallsign);
			DateTime lastEntryDate;
			DateTime activityStart = DateTime.MinValue;
			DateTime activityEnd = DateTime.MinValue;
			List<ActivitySession> sessions = activity.GetActivitySessionsForMonth(monthNumber);

			// A month without a session returns an empty result set with a message; otherwise only
			// the first session's window is used.
			if (sessions.Count == 0)
			{
				string message = "There is no Fifth Sunday in " + monthName + " " + yearNumber.ToString();
				results = new FistsActivityResultSet(ActivityClass.FistsActivity, activity.Title, string.Empty, message, 0, 0);
				reporter.ReportMessage(message);
				return;
			}
			else
			{
				activityStart = sessions[0].Start;
				activityEnd = sessions[0].End;
				// The last entry date comes from the activity's first defined session, worked out
				// for the given year and month.
				lastEntryDate = activity.Sessions[0].GetLastEntryDateForRepeatingActivity(yearNumber, monthNumber);
			}

			activityDay = activityStart.Date;
			reporter.Title = "Report on " + activity.Title;

            exchange = activity.Exchange;

			if (tbl != null)
			{
                    string filter = activity.GetRowFilter2016(activityStart, activityEnd);
                    string sortExpresion = "COL_TIME_ON ASC";
                    DataView dv = new DataView((DataTable)tbl, filter, sortExpresion, DataViewRowState.CurrentRows);

                    // Rows come in COL_TIME_ON order, so the once-per-day check sees the day's
                    // QSOs in time order.
                    foreach (DataRowView drv in dv)
				{
					LogbookDataSet.LOGBOOKRow qsoRow = (LogbookDataSet.LOGBOOKRow)drv.Row;
					Utilities.RemoveNulls(qsoRow);						// Sets nulls to ""

					DateTime timeOn = qsoRow.COL_TIME_ON;
					Callsign callsign = Callsign.GetCallsign(qsoRow.COL_CALL);
					string name = qsoRow.COL_NAME.Trim();
					string qth = qsoRow.COL_QTH;
					string state = qsoRow.COL_STATE;
					string band = qsoRow.COL_BAND;
					double freq = qsoRow.COL_FREQ;
					string rstRcvd = qsoRow.COL_RST_RCVD;
					string rstSent = qsoRow.COL_RST_SENT;
					bool qsoComplete = Utilities.GetQsoComplete(qsoRow.COL_QSO_COMPLETE);
					string operater = qsoRow.COL_OPERATOR;
					string ownerCallsign = qsoRow.COL_OWNER_CALLSIGN;
					string stationCallsign = qsoRow.COL_STATION_CALLSIGN;
					string comment = Utilities.CombineCommentFields(qsoRow);

					ConvertRecord(
						timeOn,
						callsign,
						name,
						qth,
						state,
						band,
						freq,
						rstRcvd,
                        rstSent,
						qsoComplete,
						operater,
                        ownerCallsign,
						stationCallsign,
						comment,
						reporter);
				}
			}
			else
			{
				results = null;
				throw new ApplicationException("FifthSundaysConverter.Convert: No data table supplied");
			}

			// Build the result set (QSOs table)...

			results = new FistsActivityResultSet(
				ActivityClass.FistsActivity,
				activity.Title + " " + monthName,
                string.Format("{0} {1}", monthName, yearNumber.ToString()), 
				activity.EntryUrl,
                activity.SubstituteEntryFileName(yearNumber.ToString(), monthName),
                new DateTime(yearNumber, monthNumber, 1),
				myCalls,
				sourceDetails);

            results.LastEntryDate = lastEntryDate;

            results.Results.Add(new FistsActivityResult(qsoList));

			reporter.CombineMessages(false);
		}

		#region Conversion

		/// <summary>
		/// Runs the checks in order, each only while the QSO is still accepted: exclusion flag or
		/// incomplete, QRS mark in the comment, frequency, once per day, then exchange. The
		/// activity date, exchange rules and QSO list it uses are fields set by Convert, so it must
		/// run after Convert has set them.
		/// </summary>
		public void ConvertRecord(
			DateTime /*(ADIF) TIME_ON*/ startTime,
            Callsign callsign,
            string name,
			string qth,								// used for active allies
			string state,							// for US operators may need to change to zone for on-line check :(
			string band,
			double freq,
			string rstRcvd,
            string rstSent,
			bool qsoComplete,
			string operater,
            string ownerCallsign,
			string stationCallsign,
			string comment,
			MessageReporting reporter)
		{
			bool ignore = false;
			QsoCommentValues commentValues = new QsoCommentValues(comment, false);

			ignore = commentValues.FistsActivitiesExclude;
			ignore |= !qsoComplete;

			if (!ignore)
			{
				// Ignore unless the QSO was QRS...

				ignore = !commentValues.Qrs;

				if (ignore)
				{
					reporter.AddGeneral(startTime,
						callsign,
						"QSO ignored: Not QRS");
				}
			}

			if (!ignore)
			{
				int points = 0;
			
				string message;
				if (!Utilities.ValidateFreqWithMessage(band, ref freq, out message))
				{
					reporter.AddGeneral(startTime, callsign, message);
					ignore = true;
				}

				// -1 is passed in place of a member number, so no logged member number takes part
				// in this check.
				if (!ignore && utils.WorkedCallsignOrMemberMaxOncePerDay(callsign, -1, activityDay))
				{
					reporter.AddGeneral(startTime,
						callsign,
						"QSO ignored: Already worked today");
					ignore = true;
				}

				if (!ignore)
				{
					// A blank name and QTH are taken from the comment, then a still blank QTH
					// falls back to the state.
					if (name.Length == 0)
					{
						name = commentValues.Name;
					}

					if (qth.Length == 0)
					{
						qth = commentValues.Qth;
					}

					if (qth.Length == 0 && state.Length != 0)
					{
						qth = state;
					}
						
					string exchangeWarning = ActivityCore.ValidateExchange(exchange, name, qth, rstRcvd, rstSent, -1, string.Empty, string.Empty);
					if (exchangeWarning.Length != 0)
					{
						ignore = true;
						reporter.AddGeneral(startTime, callsign, "QSO ignored: " + exchangeWarning);
					}
				}

				if (!ignore)
				{
					// Each accepted QSO scores 1 point; the start time also serves as the end
					// time, since no time off is read for this activity.
					points = 1;

                    FistsAwardQso qsoRecord = new FistsAwardQso(callsign, startTime, startTime, TimeSpan.Zero, band, freq, callsign, rstRcvd, rstSent, 0,
                                0, name, qth, -1, string.Empty, state, -1, 0, string.Empty, string.Empty, stationCallsign, operater, ownerCallsign, string.Empty, string.Empty, 0, null);
                    qsoRecord.Points = points;
                    myCalls.AddCallsign(qsoRecord);
                    qsoList.Add( qsoRecord);
				}
			}
		}
		#endregion
	}
}

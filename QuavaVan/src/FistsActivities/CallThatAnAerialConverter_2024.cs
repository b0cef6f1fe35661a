/*
 * Turns the logbook rows inside the activity's first session into a scored result set. Convert
 * filters and time-sorts the table, reads each row's fields and passes them to ConvertRecord.
 * ConvertRecord accepts a QSO only when the comment carries the Cta flag and every later check
 * passes, reporting rejections through the reporter. Accepted QSOs are worth one point each and go
 * into qsoList and myCalls. Convert then wraps the list in the result set and either combines the
 * messages or reports the activity's no-QSOs text.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using AdifUtilities;
using QuavaVan.PublicService;

namespace QuavaVan.FistsActivities
{
	class CallThatAnAerialConverter_2024 : CallThatAnAerialConverter
	{
		private FistsActivity.ExchangeDetails exchange;
		private ActivityCore.TransmittedCallsignList myCalls;
		/// <summary>
		/// Both fields keep their contents across the ConvertRecord calls of a Convert run.
		/// </summary>
		private readonly Utilities utils = new Utilities();
		private readonly List<FistsAwardQso> qsoList = new List<FistsAwardQso>(100);

		public override void Convert(
			Callsign entrantCallsign,
			LogbookDataSet.LOGBOOKDataTable tbl, FISTSLogConv.SourceDetails sourceDetails, 
			MessageReporting reporter,
				int monthNumber, int monthNumberNext, string monthName,
				int yearNumber, int yearNumberNext, bool includeYearInDates,
				FistsActivity activity,
				out FistsActivityResultSet results)
		{
			// Switched off here because this converter extracts no member numbers.
			reporter.DisplayMissingMemberNumberList = false;
			myCalls = new ActivityCore.TransmittedCallsignList(entrantCallsign);

			// Only the first session is read, so Sessions must not be empty.
			DateTime entrantLastEntryDate = activity.Sessions[0].GetLastEntryDate();
			DateTime logFirst = activity.Sessions[0].Start;
			DateTime logLast = activity.Sessions[0].End;

			reporter.Title = "Report on " + activity.Title;

			exchange = activity.Exchange;

			if (tbl != null)
			{
				string filter = activity.GetRowFilter2016(logFirst, logLast);
				// Sorting by start time gives the once-per-day check its rows earliest first.
				string sortExpression = "COL_TIME_ON ASC"; // Explicit sort just in case datetimes are all on one continuous incrementing timeline (which is unlikely). 
				var dataView = new DataView(tbl, filter, sortExpression, DataViewRowState.CurrentRows);
				foreach (DataRowView drv in dataView)
				{
					LogbookDataSet.LOGBOOKRow row = (LogbookDataSet.LOGBOOKRow)drv.Row;
					Utilities.RemoveNulls(row);
					DateTime startTime = row.COL_TIME_ON;
					Callsign callsign = Callsign.GetCallsign(row.COL_CALL);
					string name = row.COL_NAME.Trim();
					string qth = row.COL_QTH;
					string state = row.COL_STATE;
					string band = row.COL_BAND;
					double freq = row.COL_FREQ;
					string rstRcvd = row.COL_RST_RCVD;
					string rstSent = row.COL_RST_SENT;
					bool qsoComplete = Utilities.GetQsoComplete(row.COL_QSO_COMPLETE);
					string operater = row.COL_OPERATOR;
					string stationCallsign = row.COL_STATION_CALLSIGN;
					string ownerCallsign = row.COL_OWNER_CALLSIGN;
					string propMode = row.COL_PROP_MODE;
					string comment = Utilities.CombineCommentFields(row);

					ConvertRecord(startTime, callsign, name, qth, state, band, freq, rstRcvd, rstSent, qsoComplete,
						operater, ownerCallsign, stationCallsign,
						propMode, comment, reporter);
				}
			}
			else
			{
				throw new ApplicationException("EuropeanTourConverter.Convert: No data table supplied");
			}

			// The period label is month name plus year, e.g. "June 2024"; the entry date is the
			// first of that month.
			results = new FistsActivityResultSet
				(ActivityClass.FistsActivity, 
					activity.Title,
					string.Format("{0} {1}", monthName, yearNumber),
					activity.EntryUrl,
					activity.SubstituteEntryFileName(yearNumber.ToString(), monthName),
					new DateTime(yearNumber, monthNumber, 1),
					myCalls, sourceDetails);

			results.LastEntryDate = entrantLastEntryDate;

			results.Results.Add(new FistsActivityResult(qsoList));

			// If nothing was accepted and nothing reported, the activity's no-QSOs text is shown
			// instead, when it supplies one.
			if (qsoList.Count > 0 || reporter.HasMessages)
			{
				reporter.CombineMessages(false);
			}
			else
			{
				var message = activity.NoQsosFoundText(yearNumber, monthNumber);
				if(!string.IsNullOrEmpty(message))
				{
				    reporter.ReportMessage(message);
				}
			}
		}

		public void ConvertRecord(DateTime startTime, Callsign callsign, string name, string qth, string state, string band, double freq,
			string rstRcvd, string rstSent, bool qsoComplete, string operater, string ownerCallsign,
			string stationCallsign, string propMode, string comment, MessageReporting reporter)
		{
			// Cta, FistsActivitiesExclude, name and QTH are all read from this parse.
			QsoCommentValues qsoCommentValues = new QsoCommentValues(comment, true);

			// Receives the comment's exclude flag, completion status, propagation mode and
			// callsign; true drops the QSO without a message.
			bool extractedCQ = Utilities.IsQsoToIgnore(qsoCommentValues.FistsActivitiesExclude, 
				qsoComplete, propMode, callsign);

			if (!extractedCQ)
			{
				// A QSO without the Cta comment flag is dropped silently, so only QSOs marked in
				// the comment take part.
				extractedCQ = !qsoCommentValues.Cta;

				if (!extractedCQ)
				{
					string message = "";
							
					// freq is passed by ref and the value left here is the one stored on the QSO.
					if (!Utilities.ValidateFreqWithMessage(band, ref freq, out message))
					{
						reporter.AddGeneral(startTime, callsign, message);
						extractedCQ = true;
					}
				}

				if (!extractedCQ)
				{
					// Rule: Should this extract the name in the comment field if (name == string.Empty)
					if (name.Length == 0) name = qsoCommentValues.Name;

					// Rule: Should this extract the qth in the comment field if (qth == string.Empty)
					if (qth.Length == 0) qth = qsoCommentValues.Qth;

					// Empty logged and comment QTH fall back to the state, e.g. state "OH" gives
					// qth "OH".
					if (qth.Length == 0 && state.Length != 0)
						qth = state;

					// An empty result means the exchange passed; any other text is reported as the
					// reason.
					string invalidReason = ActivityCore.ValidateExchange(exchange, name, qth, rstRcvd, rstSent, -1, string.Empty, string.Empty);
					if (invalidReason.Length != 0)
					{
						extractedCQ = true;
						reporter.AddGeneral(startTime, callsign, "QSO ignored: " + invalidReason);
					}
				}

				// Only a warning: the QSO stays accepted.
				if (!extractedCQ && ActivityCore.IsMultipartName(name))
				{
					reporter.AddMultipartNameWarningOnce(startTime, callsign, name);
				}

				if (!extractedCQ)
				{
					// In this event two callsigns in the same month but different days gets one point each.
					bool worked = utils.WorkedCallsignOrMemberMaxOncePerDay2024
						(callsign, startTime, -1);
					if (worked)
					{
						reporter.AddGeneral(startTime, callsign, "QSO ignored: Only one QSO per day is allowed.");
						extractedCQ = true;
					}
				}

				if (!extractedCQ)
				{
					int points = 1;	// Other members & non-members each count 1 point.

					const double partnerLat = 0, partnerLong = 0;

					// The member number position holds -1 because none is extracted here, and the
					// literal "CTA" fills a later string field.
					FistsAwardQso qso = new FistsAwardQso
						(callsign, startTime, startTime, TimeSpan.Zero, band, freq, callsign, rstRcvd, rstSent,
							partnerLat, partnerLong,
							name, qth, -1, string.Empty, string.Empty, -1, 0, string.Empty, "CTA", 
							stationCallsign, operater, ownerCallsign, string.Empty, string.Empty, 0, null);
					qso.Points = points;
					myCalls.AddCallsign(qso);
					qsoList.Add(qso);
				}
			} // valid QSO must be in same log in correct range and pass validation
		}
	}
}

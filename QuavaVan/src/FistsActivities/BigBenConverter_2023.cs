/*
 * Converts one logbook table into a scored activity result set. Convert filters the table to the
 * first session's date range, sorts it by start time and passes each row's fields to
 * ConvertRecord. ConvertRecord runs a chain of checks, each able to set extractedCQ and stop the
 * rest, and reports reasons through the reporter. Accepted QSOs are appended to qsoList and
 * myCalls, and their base callsigns are recorded in uniqueCallsigns. These instance fields build
 * up across rows, and Convert then packs the list and the unique callsign count into the results.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using AdifUtilities;
using QuavaVan.PublicService;

namespace QuavaVan.FistsActivities
{
	class BigBenConverter_2023 : BigBenConverter
	{
		/// <summary>
		/// Exchange rules taken from the activity by Convert so ConvertRecord can pass them to
		/// ActivityCore.ValidateExchange for every row.
		/// </summary>
		private FistsActivity.ExchangeDetails exchange;
		/// <summary>
		/// Rebuilt from the entrant's callsign on each Convert; every accepted QSO is added to it
		/// and it is handed to the result set.
		/// </summary>
		private ActivityCore.TransmittedCallsignList myCalls;

		public override void Convert(
			Callsign entrantCallsign,
			LogbookDataSet.LOGBOOKDataTable tbl, FISTSLogConv.SourceDetails sourceDetails, 
			MessageReporting reporter,
				int monthNumber, int monthNumberNext, string monthName,
				int yearNumber, int yearNumberNext, bool includeYearInDates,
				FistsActivity activity,
				out FistsActivityResultSet results)
		{
			myCalls = new ActivityCore.TransmittedCallsignList(entrantCallsign);

			// Only the first session is read, so Sessions must hold at least one entry or this
			// index throws.
			DateTime entrantLastEntryDate = activity.Sessions[0].GetLastEntryDate();
			DateTime logFirst = activity.Sessions[0].Start;
			DateTime logLast = activity.Sessions[0].End;
			// Compared in ConvertRecord with each member's chapter to decide whether points are
			// doubled.
			entrantChapter = entrantCallsign.FistsChapter;

			reporter.Title = "Report on " + activity.Title;

			exchange = activity.Exchange;

			if (tbl != null)
			{
				string filter = activity.GetRowFilter2016(logFirst, logLast);
				// Time order matters: the once-per-day check in ConvertRecord sees rows earliest
				// first, so a repeat it flags is later than the QSO it repeats.
				string sortExpression = "COL_TIME_ON ASC"; // Explicit sort just in case datetimes are all on one continuous incrementing timeline (which is unlikely). 
				var dataView = new DataView(tbl, filter, sortExpression, DataViewRowState.CurrentRows);
				foreach (DataRowView drv in dataView)
				{
					LogbookDataSet.LOGBOOKRow row = (LogbookDataSet.LOGBOOKRow)drv.Row;
					// Typed row properties throw on DBNull, so the row goes through RemoveNulls
					// before any column is read.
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
					int fistsMemberNo = row.COL_FISTS;
					string gridSquare = row.COL_GRIDSQUARE;
					string propMode = row.COL_PROP_MODE;
					string comment = Utilities.CombineCommentFields(row);

					ConvertRecord(startTime, callsign, name, qth, state, band, freq, rstRcvd, rstSent, qsoComplete,
						operater, ownerCallsign, stationCallsign, fistsMemberNo, 
						propMode, comment, reporter);
				}
			}
			else
			{
				results = null;
				throw new ApplicationException("BigBenConverter_2023.Convert: No data table supplied");
			}

			// The period label joins month name and year, e.g. "May" and 2023 give "May 2023"; the
			// entry date is the first day of that month.
			results = new FistsActivityResultSet
				(ActivityClass.FistsActivity, 
					activity.Title,
					string.Format("{0} {1}", monthName, yearNumber.ToString()),
					activity.EntryUrl,
					activity.SubstituteEntryFileName(yearNumber.ToString(), monthName),
					new DateTime(yearNumber, monthNumber, 1),
					myCalls, sourceDetails);

			results.LastEntryDate = entrantLastEntryDate;

			// All accepted QSOs form a single result, and UniqueCallsignCount is the number of
			// distinct base callsigns among them.
			results.Results.Add(new FistsActivityResult(qsoList));
			results.SetDetail(BigBenConverter.Details.UniqueCallsignCount, uniqueCallsigns.Count);

			reporter.CombineMessages(false);
		}

		public void ConvertRecord(DateTime startTime, Callsign callsign, string name, string qth, string state, string band, double freq,
			string rstRcvd, string rstSent, bool qsoComplete, string operater, string ownerCallsign,
			string stationCallsign, int fistsMemberNo, string propMode, string comment, MessageReporting reporter)
		{
			int extractedFistsMemberNo;
			bool extractedCQ;
			// The parsed comment supplies the fallback name and QTH used below.
			QsoCommentValues qsoCommentValues = new QsoCommentValues(comment, false);
			// The member number comes from the comment or the logged member column, and the out
			// flag marks the QSO for exclusion.
			Utilities.ExtractFistsFromComment2016(qsoCommentValues,
				fistsMemberNo, out extractedFistsMemberNo, out extractedCQ);
			// Any of these drops the QSO without a reporter message: a comment flag, an incomplete
			// QSO, an unacceptable propagation mode, or a callsign flagged as CQ.
			extractedCQ = 
				extractedCQ ||
				(!qsoComplete) ||
				(!Utilities.IsAcceptablePropMode(propMode)) ||
				callsign.IsCallsignCQ;

			// Each later check runs only while extractedCQ is still false, so only the first
			// failing check is reported for a QSO.
			if (!extractedCQ)
			{
				string message = "";
				
				// freq is passed by ref, so the value stored on the QSO is the one left by this
				// check.
				if (!Utilities.ValidateFreqWithMessage(band, ref freq, out message))
				{
					reporter.AddGeneral(startTime, callsign, message);
					extractedCQ = true;
				}

				if (!extractedCQ)
				{
					// The member number check receives the reporter, and its out value replaces
					// extractedCQ.
					ActivityCore.ValidateMemberNo_2016(startTime, callsign, extractedFistsMemberNo, reporter, out extractedCQ);
				}

				if (!extractedCQ)
				{
					// Rule: Should this extract the name in the comment field if (name == string.Empty)
					if (name.Length == 0) name = qsoCommentValues.Name;

					// Rule: Should this extract the qth in the comment field if (qth == string.Empty)
					if (qth.Length == 0) qth = qsoCommentValues.Qth;

					// When both the logged and comment QTH are empty, the state stands in, e.g.
					// empty QTH and state "TX" give qth "TX".
					if (qth.Length == 0 && state.Length != 0)
						qth = state;

					// An empty string means the exchange passed; any other text is the reason
					// reported.
					string invalidReason = ActivityCore.ValidateExchange(exchange, name, qth, rstRcvd, rstSent, -1, string.Empty, string.Empty);
					if (invalidReason.Length != 0)
					{
						extractedCQ = true;
						reporter.AddGeneral(startTime, callsign, "QSO ignored: " + invalidReason);
					}
				}

				if (!extractedCQ)
				{
					// Reached only by QSOs that passed every earlier check.
					bool worked = utils.WorkedCallsignOrMemberMaxOncePerDay
						(callsign, extractedFistsMemberNo, startTime);
					if (worked)
					{
						reporter.AddGeneral(startTime, callsign, "QSO ignored: Only one QSO per day is allowed.");
						extractedCQ = true;
					}
				}

				if (!extractedCQ)
				{
					// Base points come from FistsPoints_1_3_5_8 and are doubled for a member whose
					// known chapter differs from the entrant's, e.g. 3 becomes 6; if either
					// chapter is None there is no doubling.
					int points = Utilities.FistsPoints_1_3_5_8(callsign, extractedFistsMemberNo);
					var ch = callsign.FistsChapter;
					string explain = string.Empty;

					// Keys are base callsigns, so only the first accepted QSO with each one adds
					// an entry.
					if (!uniqueCallsigns.ContainsKey(callsign.BaseCallsign))
						uniqueCallsigns.Add(callsign.BaseCallsign, 0);

					// Doubling and the chapter label apply only when a member number above zero
					// was found; other QSOs keep base points and an empty Explain.
					if (extractedFistsMemberNo > 0)
					{
						if (entrantChapter != FistsLookup.Chapter.None && ch != FistsLookup.Chapter.None && ch != entrantChapter)
						{
							points *= 2;
						}

						switch (ch)
						{
							case FistsLookup.Chapter.EU: explain = "Europe"; break;
							case FistsLookup.Chapter.NA: explain = "Americas"; break;
							case FistsLookup.Chapter.DU: explain = "Down Under"; break;
							case FistsLookup.Chapter.EA: explain = "East Asia"; break;
							default: explain = string.Empty; break;
						}
					}

					const double partnerLat = 0, partnerLong = 0;

					// Start and end are both startTime with zero duration, and partner coordinates
					// are zero.
					FistsAwardQso qso = new FistsAwardQso
						(callsign, startTime, startTime, TimeSpan.Zero, band, freq, callsign, rstRcvd, rstSent,
							partnerLat, partnerLong,
							name, qth, -1, string.Empty,
							state,
							extractedFistsMemberNo, 0, string.Empty, string.Empty,
							stationCallsign, operater, ownerCallsign, string.Empty, string.Empty, 0, null);
					qso.Explain = explain;
					qso.Points = points;
					myCalls.AddCallsign(qso);
					qsoList.Add(qso);
				}
			} // valid QSO must be in same log in correct range and pass validation
		}

		private Utilities utils = new Utilities();
		/// <summary>
		/// Its key count becomes the UniqueCallsignCount detail.
		/// </summary>
		private Dictionary<string, int> uniqueCallsigns = new Dictionary<string, int>(256);
		private FistsLookup.Chapter entrantChapter = FistsLookup.Chapter.None;

		/// <summary>
		/// Accepted QSOs in processing order, wrapped into the single result by Convert.
		/// </summary>
		private List<FistsAwardQso> qsoList = new List<FistsAwardQso>(100);

	} // class BigBenConverter_2023
}

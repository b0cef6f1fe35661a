/*
 * Scores one QRS week log. Convert filters the table to the first session's dates, sorts by start
 * time and hands each row to ConvertRecord. ConvertRecord drops QSOs that are flagged, incomplete,
 * carry a serial number, fail validation or repeat on a band and day, and reports the reasons.
 * Accepted QSOs go to qsoList and myCalls, and their callsigns collect in a sorted set that
 * becomes a detail list with a leading blank entry. The results carry club and member number only
 * for a current member. A no-QSOs message is given when nothing was accepted or reported.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using AdifUtilities;
using QuavaVan.PublicService;

namespace QuavaVan.FistsActivities
{
	class EucwQrsWeekConverter_2025 : EucwQrsWeekConverter
	{
		/// <summary>
		/// Minimum QSO length, compared after seconds are dropped from both times.
		/// </summary>
		private readonly TimeSpan FiveMinutes = new TimeSpan(0, 5, 0);

		private FistsActivity.ExchangeDetails exchange;
		private ActivityCore.TransmittedCallsignList myCalls;

		public override void Convert(
			Callsign entrantCallsign, LogbookDataSet.LOGBOOKDataTable tbl, 
			MessageReporting reporter, FistsActivity activity, out FistsActivityResultSet results)
		{
			myCalls = new ActivityCore.TransmittedCallsignList(entrantCallsign);

			DateTime logFirst = activity.Sessions[0].Start;
			DateTime logLast = activity.Sessions[0].End;
			DateTime entrantLastEntryDate = activity.Sessions[0].GetLastEntryDate();

			// Debug-only checks that the session runs Monday to Friday; release builds skip them.
			System.Diagnostics.Debug.Assert(logFirst.DayOfWeek == DayOfWeek.Monday, "Invalid EuCW QRS Week first day");
			System.Diagnostics.Debug.Assert(logLast.DayOfWeek  == DayOfWeek.Friday, "Invalid EuCW QRS Week last day");

			reporter.Title = "Report on " + activity.Title;

			exchange = activity.Exchange;

			if (tbl != null)
			{
				string filter = activity.GetRowFilter2015(logFirst, logLast, false);
				string sortExpression = "COL_TIME_ON ASC"; // Explicit sort just in case datetimes are all on one continuous incrementing timeline (which is unlikely). 
				// Start-time order means the per-band, per-day duplicate check sees the earliest
				// QSO first.
				var dataView = new DataView(tbl, filter, sortExpression, DataViewRowState.CurrentRows);
				foreach (DataRowView drv in dataView)
				{
					LogbookDataSet.LOGBOOKRow row = (LogbookDataSet.LOGBOOKRow)drv.Row;
					Utilities.RemoveNulls(row);
					DateTime startTime = row.COL_TIME_ON;
					// The end time is read only for the duration rule in ConvertRecord.
					DateTime endTime = row.COL_TIME_OFF;
					Callsign callsign = Callsign.GetCallsign(row.COL_CALL);
					string rstSent = row.COL_RST_SENT.Trim();
					string rstRcvd = row.COL_RST_RCVD.Trim();
					string band = row.COL_BAND;
					string name = row.COL_NAME.Trim();
					string qth = row.COL_QTH;
					string state = row.COL_STATE;
					double freq = row.COL_FREQ;
					bool qsoComplete = Utilities.GetQsoComplete(row.COL_QSO_COMPLETE);
					string operater = row.COL_OPERATOR;
					string stationCallsign = row.COL_STATION_CALLSIGN;
					string ownerCallsign = row.COL_OWNER_CALLSIGN;
					int fistsMemberNo = row.COL_FISTS;
					string mode = row.COL_MODE;
					// Serial numbers are read so ConvertRecord can exclude any QSO that logged
					// one.
					int srx = row.COL_SRX;
					int stx = row.COL_STX;
					string propMode = row.COL_PROP_MODE;
					string comment = Utilities.CombineCommentFields(row);

					ConvertRecord(startTime, endTime, callsign, rstSent, rstRcvd, band,
						name, qth, state, freq, qsoComplete,
						operater, ownerCallsign, stationCallsign, fistsMemberNo, mode,
						srx, stx,
						propMode, comment, reporter);
				}
			}
			else
			{
				results = null;
				throw new ApplicationException("EucwQrsPartyConverter.Convert: No data table supplied");
			}

			// Month and year come from the session start, e.g. a session starting in March 2025
			// gives the label "2025" and the entry date 1 March 2025.
			string monthName = Utilities.MonthNameEnglishLocal(activity.Sessions[0].Start);
			int monthNumber = activity.Sessions[0].Start.Month;
			int nYear = activity.Sessions[0].Start.Year;
			string sYear = nYear.ToString();

			results = new FistsActivityResultSet
				(ActivityClass.FistsActivity, 
					activity.Title,
					sYear,
					activity.EntryUrl,
					activity.SubstituteEntryFileName(sYear, monthName),
					new DateTime(nYear, monthNumber, 1),
					myCalls);

			// Club and member number are filled only for a current member; others get empty
			// strings.
			results.SetDetail(EucwQrsWeekConverter.Details.Club, entrantCallsign.IsCurrentFistsMember ? "FISTS CW Club" : string.Empty);
			results.SetDetail(EucwQrsWeekConverter.Details.MemberNo, entrantCallsign.IsCurrentFistsMember ? entrantCallsign.FistsMemberNo.ToString() : string.Empty);
			// The array has one slot more than the accepted callsigns; slot 0 stays empty and the
			// sorted callsigns follow, e.g. G3AAA and F5BBB give "", "F5BBB", "G3AAA".
			string[] readableWords = new string[mostReadableMorseCallsigns == null ? 1 : mostReadableMorseCallsigns.Keys.Count + 1];
			int index = 0;
			readableWords[index++] = "";
			foreach (string key in mostReadableMorseCallsigns.Keys)
			{
				readableWords[index++] = key;
			}
			results.SetDetail(EucwQrsWeekConverter.Details.MostReadAbleMorseCallsigns, readableWords);

			results.LastEntryDate = entrantLastEntryDate;

			results.Results.Add(new FistsActivityResult(qsoList));

			// If nothing was accepted and nothing reported, the activity's no-QSOs text is
			// reported instead, when it has one.
			if (qsoList.Count > 0 || reporter.HasMessages)
			{
				reporter.CombineMessages(false);
			}
			else
			{
				string message = activity.NoQsosFoundText(nYear, monthNumber);
				if (!string.IsNullOrEmpty(message))
				{
				    reporter.ReportMessage(message);
				}
			}
		}

		public void ConvertRecord(DateTime startTime, DateTime endTime,
			Callsign callsign, string rstSent, string rstRcvd, string band,
			string name, string qth, string state, double freq, bool qsoComplete,
			string operater, string ownerCallsign, string stationCallsign, int fistsMemberNo, string mode,
			int srx, int stx,
			string propMode, string comment, MessageReporting reporter)
		{

			bool extractedCQ = false; 

			QsoCommentValues qsoCommentValues = new QsoCommentValues(comment, false);

			// The out value from the comment's exclude flag overwrites the initial false.
			Utilities.ExtractEucwQrsWeekExcludeFromComment(comment, out extractedCQ);

			// Any serial number, sent or received, drops the QSO without a message, as do a
			// comment flag, an incomplete QSO, an unacceptable propagation mode and a CQ callsign.
			extractedCQ =
				extractedCQ ||
				(!qsoComplete) ||
				(!Utilities.IsAcceptablePropMode(propMode)) ||
				callsign.IsCallsignCQ ||
				(srx > 0 || stx > 0);

			if (!extractedCQ)
			{
				string message = "";

				// Checks the band against the frequency, and band is passed by ref, so the band
				// used by the duplicate check is the one left here.
				if (!Utilities.ValidateBandWithMessage(freq, ref band, out message))
				{
					reporter.AddGeneral(startTime, callsign, message);
					extractedCQ = true;
				}

				if (!extractedCQ)
				{
					// Empty logged name or QTH falls back to the comment, and then QTH falls back
					// to the state.
					if (name.Length == 0) name = qsoCommentValues.Name;
					if (qth.Length == 0) qth = qsoCommentValues.Qth;

					if (qth.Length == 0 && state.Length != 0)
						qth = state;

					string invalidReason = ActivityCore.ValidateExchange(exchange, name, qth,
						rstRcvd, rstSent, -1, string.Empty, string.Empty);
					if (invalidReason.Length != 0)
					{
						extractedCQ = true;
						reporter.AddGeneral(startTime, callsign, "QSO ignored: " + invalidReason);
					}
				}

				if (!extractedCQ)
				{
					// Seconds and smaller parts are dropped, e.g. 10:00:50 to 10:04:10 becomes
					// 10:00 to 10:04, four minutes, which is rejected.
					startTime = new DateTime(startTime.Year, startTime.Month, startTime.Day, startTime.Hour, startTime.Minute, 0);
					endTime = new DateTime(endTime.Year, endTime.Month, endTime.Day, endTime.Hour, endTime.Minute, 0);

					// Equal truncated times pass, so start and end in the same minute are kept; an
					// end before the start gives a negative span and is rejected.
					if (startTime != endTime && endTime - startTime < FiveMinutes)
					{
						reporter.AddGeneral(startTime, callsign, "QSO ignored: duration is less than 5 minutes");
						extractedCQ = true;
					} 
				}

				if (!extractedCQ)
				{
					// Names over 12 characters after trimming only produce a warning; the QSO is
					// still accepted.
					if (name.Trim().Length > 12)
					{
						reporter.AddGeneral(startTime, callsign,
							string.Format("Name '{0}' is very long - the adjudicator may reject the QSO", name.Trim()));
					}
				}

				if (!extractedCQ)
				{
					// The limit is per callsign, band and day, so a station may be worked once on
					// each band on each day.
					bool worked = utils.WorkedMaxOncePerBandPerDay2022(callsign, band, startTime);
					if (worked)
					{
						reporter.AddGeneral(startTime, callsign, "QSO ignored: Already worked once on " + band + " on " + startTime.ToString("yyyy/MM/dd"));
						extractedCQ = true;
					}
				}

				if (!extractedCQ)
				{
					// Keyed on the full callsign text, so each accepted callsign appears once in
					// the detail list.
					if (!mostReadableMorseCallsigns.ContainsKey(callsign.ToString()))
						mostReadableMorseCallsigns[callsign.ToString()] = callsign.ToString();

					const double partnerLat = 0, partnerLong = 0;

					// The truncated start time is stored as both times, with zero duration,
					// frequency 0 and the logged mode.
					FistsAwardQso qso = new FistsAwardQso
						(callsign, startTime, startTime, TimeSpan.Zero, band, 0, callsign, rstRcvd, rstSent,
						partnerLat, partnerLong,
						name, qth, 0, string.Empty, state, 0, 0, string.Empty, string.Empty, 
						stationCallsign, operater, ownerCallsign, string.Empty, mode, 0, null);
					myCalls.AddCallsign(qso);
					qsoList.Add(qso);
				}
			} // valid QSO must be in same log in correct range and pass validation
		}

		private Utilities utils = new Utilities();
		private List<FistsAwardQso> qsoList = new List<FistsAwardQso>(100);
		/// <summary>
		/// Sorted by callsign text, with the same string as key and value.
		/// </summary>
		private SortedDictionary<string, string> mostReadableMorseCallsigns = new SortedDictionary<string, string>();
	}
}

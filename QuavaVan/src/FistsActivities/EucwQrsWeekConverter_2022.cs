using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Windows.Forms;

namespace QuavaVan.FistsActivities
{
	/// <summary>
	/// This class contains the code to convert a QSO log file 
	/// to the form required for the EUCW QRS Week activity.
	/// </summary>
	internal class EucwQrsWeekConverter_2022 : EucwQrsWeekConverter
	{
		/// <summary>
		/// Minimum accepted QSO length, compared after seconds are dropped from both times.
		/// </summary>
		readonly TimeSpan                 FiveMinutes              = new TimeSpan(0, 5, 0);
		private FistsActivity.ExchangeDetails exchange;
		private ActivityCore.TransmittedCallsignList   myCalls;
		private Utilities utils            = new Utilities();
		int                               yearNumber               = 0;
		readonly List<FistsAwardQso>      qsoList                  = new List<FistsAwardQso>(100);
		/// <summary>
		/// Distinct worked callsigns, kept in sorted key order for the results detail.
		/// </summary>
		readonly SortedDictionary<string, string>   mostReadableMorseCallsigns = new SortedDictionary<string, string>();

		/// <summary>
		/// Uses only activity.Sessions[0], so the activity must have at least one session. The
		/// session is expected to run Monday to Friday.
		/// </summary>
		public override void Convert(Callsign entrantCallsign, LogbookDataSet.LOGBOOKDataTable tbl,
			MessageReporting reporter, int monthNumber, int monthNumberNext, string monthName, int yearNumber,
			int yearNumberNext, bool includeYearInDates,
			FistsActivity activity, 
			out FistsActivityResultSet results)
		{
			myCalls = new ActivityCore.TransmittedCallsignList(entrantCallsign);

			// Get the sessions

			DateTime  start = activity.Sessions[0].Start;
			DateTime  end   = activity.Sessions[0].End;
			DateTime lastEntryDate = activity.Sessions[0].GetLastEntryDate();

			// These asserts only act in debug builds. A release build processes sessions starting
			// or ending on any day.
			Debug.Assert(start.DayOfWeek == DayOfWeek.Monday, "Invalid EuCW QRS Week first day");
			Debug.Assert(end.DayOfWeek == DayOfWeek.Friday,   "Invalid EuCW QRS Week last day");

            reporter.Title = "Report on " + activity.Title;

			exchange = activity.Exchange;
			this.yearNumber = yearNumber;

			// Process all the records in the logbook

			if (tbl != null)
			{
				string filter = activity.GetRowFilter2015(start, end, false);

				// The order by is important so that the get of the first sent serial
				// number always returns the newst value

				string orderby = "COL_TIME_ON ASC";
				// Ascending start time keeps the first QSO per band and day and reports the later
				// ones.
				DataView view = new DataView(tbl, filter, orderby, DataViewRowState.CurrentRows);
				foreach (DataRowView rowView in view)
				{
					LogbookDataSet.LOGBOOKRow record = (LogbookDataSet.LOGBOOKRow) rowView.Row;
					Utilities.RemoveNulls(record);

					DateTime startTime     = record.COL_TIME_ON;
					DateTime endTime       = record.COL_TIME_OFF;
					var     callsign       = Callsign.GetCallsign(record.COL_CALL);
					string  rstSent        = record.COL_RST_SENT.Trim();
					string  rstRcvd        = record.COL_RST_RCVD.Trim();
					string  band           = record.COL_BAND;
                    string  name           = record.COL_NAME.Trim();
                    string  qth            = record.COL_QTH;
                    string  state          = record.COL_STATE;
                    double  freq           = record.COL_FREQ;
                    bool    qsoComplete    = Utilities.GetQsoComplete(record.COL_QSO_COMPLETE);
                    string  operater       = record.COL_OPERATOR;
                    string  stationCallsign = record.COL_STATION_CALLSIGN;
                    string  ownerCallsign   = record.COL_OWNER_CALLSIGN;
                    int     fistsMemberNo   = record.COL_FISTS;
                    string  mode           = record.COL_MODE;
                    int     srx          = record.COL_SRX;
                    int     stx          = record.COL_STX;
                    string  propMode       = record.COL_PROP_MODE;

					string comment    =
                        Utilities.CombineCommentFields(record);

					ConvertRecord(startTime, endTime, callsign, rstSent, rstRcvd, band, name, qth, state, freq, qsoComplete, operater, ownerCallsign, stationCallsign, fistsMemberNo, mode, srx, stx, propMode, comment, reporter);
				}
			}
			else
			{
				results = null;
                throw new ApplicationException("EucwQrsPartyConverter.Convert: No data table supplied");
			}

			// Create the data structure to return the results

			results = new FistsActivityResultSet(ActivityClass.FistsActivity, activity.Title, yearNumber.ToString(), activity.EntryUrl, activity.SubstituteEntryFileName(yearNumber.ToString(), monthName), new DateTime(yearNumber, monthNumber, 1), myCalls);
			// Club and member number are filled only for a current FISTS member, otherwise left
			// empty.
			results.SetDetail(Details.Club,     entrantCallsign.IsCurrentFistsMember ? "FISTS CW Club" : string.Empty);
			results.SetDetail(Details.MemberNo, entrantCallsign.IsCurrentFistsMember ? entrantCallsign.FistsMemberNo.ToString() : string.Empty);
			// The array is one longer than the callsign count, and element 0 stays empty. For
			// example, 3 callsigns give ["", A, B, C] in sorted order.
			var output = new string[(mostReadableMorseCallsigns == null ? 0 : mostReadableMorseCallsigns.Keys.Count) + 1];
			var outIndex = 0;
			output[outIndex++] = "";

			foreach(var kvp in mostReadableMorseCallsigns)
				output[outIndex++] = kvp.Key;

			results.SetDetail(Details.MostReadAbleMorseCallsigns,  output);

			// Return the QSO records

			results.LastEntryDate = lastEntryDate;
			results.Results.Add(new FistsActivityResult(qsoList));
			reporter.CombineMessages(false);

		}


		/// <summary>
		/// This method is called for each QSO record. 
		/// Use the data in the record to create an instance of
		/// FistsAwardQso to hold the data
		/// </summary>
		/// <param name="startTime"></param>
		/// <param name="endTime"></param>
		/// <param name="callsign"></param>
		/// <param name="rstSent"></param>
		/// <param name="rstRcvd"></param>
		/// <param name="band"></param>
		/// <param name="comment"></param>
		/// <param name="freq"></param>
		/// <param name="qsoComplete"></param>
		/// <param name="operater"></param>
		/// <param name="ownerCallsign"></param>
		/// <param name="stationCallsign"></param>
		/// <param name="fistsMemberNo"></param>
		/// <param name="propMode"></param>
		/// <param name="reporter"></param>
		public void ConvertRecord(DateTime startTime, DateTime endTime, Callsign callsign, string rstSent, string rstRcvd,
        string band, string name, string qth, string state, double freq, bool qsoComplete, string operater, string ownerCallsign, string stationCallsign, int fistsMemberNo,
        string mode, int srx, int stx, string propMode, string comment, MessageReporting reporter)
		{
			bool prop_ignore = false;

            var commentValues = new QsoCommentValues(comment);

            // This out assignment replaces prop_ignore, so it must run before the checks combined
            // below.
            Utilities.ExtractEucwQrsWeekExcludeFromComment(comment, out prop_ignore);

			// CQ entries, incomplete QSOs and unacceptable propagation modes are dropped without a
			// message.
			prop_ignore = prop_ignore  ||
                          callsign.IsCallsignCQ ||
                          !qsoComplete ||
						  !Utilities.IsAcceptablePropMode(propMode);

            // A QSO with a serial number in either direction is dropped silently.
            if (srx > 0 || stx > 0)
            {
                prop_ignore = true;
            }

			// Band as logged, before ValidateBandWithMessage may change it.
			string loggedBand = band;

            if (!prop_ignore)
            {
                string errorMessage;
                // band is passed by ref and may be replaced from freq; the record stores the
                // returned band.
                if (!Utilities.ValidateBandWithMessage(freq, ref band, out errorMessage))
                {
                    reporter.AddGeneral(startTime, callsign, errorMessage);
                    prop_ignore = true;
                }

                // Name and QTH must agree with log program setting

                if (!prop_ignore)
                {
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
                    string err = ActivityCore.ValidateExchange(exchange, name, qth, rstRcvd, rstSent, -1, string.Empty, string.Empty);
                    if (err.Length != 0)
                    {
                        prop_ignore = true;
                        reporter.AddGeneral(startTime, callsign, @"QSO ignored: " + err);
                    }
                }

                // Flatten the times - AFTER the above checks

 				if (!prop_ignore)
				{
					// Seconds are dropped from both times before the duration test. For example,
					// 10:00:50 to 10:05:10 becomes 10:00 to 10:05 and passes, while 10:00:10 to
					// 10:04:59 becomes 4 minutes and fails.
					startTime = new DateTime(startTime.Year, startTime.Month, startTime.Day, startTime.Hour, startTime.Minute, 0);
					endTime   = new DateTime(endTime.Year, endTime.Month, endTime.Day, endTime.Hour, endTime.Minute, 0);

					// A zero duration after truncation is accepted. An end time before the start
					// gives a negative span, which is under five minutes and is rejected.
					if (startTime != endTime && endTime - startTime < FiveMinutes)
					{
						reporter.AddGeneral(startTime, callsign, @"QSO ignored: duration is less than 5 minutes");
						prop_ignore = true;
					}
				}
			}

            if (!prop_ignore)
			{
				// This check runs on the band as logged, before ValidateBandWithMessage may change
				// it, and after the other checks, so a rejected QSO is not recorded as worked.
				if (utils.WorkedMaxOncePerBandPerDay2022(callsign, loggedBand, startTime))
				{
					reporter.AddGeneral(startTime, callsign, @"QSO ignored: Already worked once on " + loggedBand + @" on " + startTime.ToString("yyyy/MM/dd"));
					prop_ignore = true;
				}
			}

            if (!prop_ignore)
            {
                // Add to the day/band dictionary of more-easily-read calls
                // Just the first send is enough for that
                if (!mostReadableMorseCallsigns.ContainsKey(callsign.ToString()))
                    mostReadableMorseCallsigns[callsign.ToString()] = callsign.ToString();

                // Create the output record

                FistsAwardQso fistsQso
                    = new FistsAwardQso(callsign, startTime, startTime, TimeSpan.Zero, band, 0, callsign,
                        rstRcvd, rstSent, 0, 0,
                        name, qth, 0, string.Empty, state, 0, 0, string.Empty, string.Empty,
                        stationCallsign, operater, ownerCallsign, string.Empty, mode, 0, null);

                myCalls.AddCallsign(fistsQso);
                qsoList.Add(fistsQso);
            }
		}
	}
}

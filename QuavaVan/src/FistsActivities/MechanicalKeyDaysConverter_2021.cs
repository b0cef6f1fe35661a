using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Windows.Forms;
using static QuavaVan.FISTSLogConv;

namespace QuavaVan.FistsActivities
{
/// <summary>
/// This class contains the code to convert a QSO log file 
/// to the form required for the fists Mechanical Key Days activity.
/// The code handles the format of the FISTS logging program,
/// Logger 32.
/// </summary>
internal class MechanicalKeyDaysConverter_2021 : MechanicalKeyDaysConverter
{
	/// <summary>
	/// These fields accumulate state across every ConvertRecord call and are never reset, so each
	/// converter instance serves a single Convert.
	/// </summary>
	private FistsActivity.ExchangeDetails exchange;
	private ActivityCore.TransmittedCallsignList myCalls;
	private Utilities utils = new Utilities();
	List<FistsAwardQso> qsoList = new List<FistsAwardQso>(100);

	/// <summary>
	/// Converts the QSOs inside the first session of the given month. If the month has no session,
	/// it returns an explanatory result set without reading the table. A null table throws.
	/// </summary>
	public override void Convert(Callsign entrantCallsign, LogbookDataSet.LOGBOOKDataTable tbl, SourceDetails sourceDetails, MessageReporting reporter, int monthNumber, int monthNumberNext, string monthName, int yearNumber, int yearNumberNext, bool includeYearInDates, FistsActivity activity, out FistsActivityResultSet results)
	{
		myCalls = new ActivityCore.TransmittedCallsignList(entrantCallsign);

		DateTime start, end, lastEntryDate;
        var s_list1 = activity.GetActivitySessionsForMonth(monthNumber);

		// Returning here assigns results and reports once, so the caller still gets a result set
		// when there is nothing to score.
		if (s_list1.Count == 0)
		{
			results = new FistsActivityResultSet(ActivityClass.FistsActivity, activity.Title, string.Empty, "There is no " + activity.Title + " in " + monthName + " " + yearNumber, 0, 0);
			reporter.ReportMessage("There are no details available for " + activity.Title + " in " + monthName + " " + yearNumber);
			return;
		}

        // Only the first session of the month is used. Any further sessions in that month are not
        // searched.
        start = s_list1[0].Start;
        end = s_list1[0].End;
        lastEntryDate = s_list1[0].LastEntryDate;

        reporter.Title                              = "Report on " + activity.Title;

		exchange = activity.Exchange;

		// Process all the records in the logbook

		if (tbl != null)
		{
			string filter = activity.GetRowFilter2016(start, end);

			// The order by is important so that the get of the first sent serial
			// number always returns the newst value

			string orderby = "COL_TIME_ON ASC";
			// Ascending start time means the once-per-day check sees the earliest QSO of a day
			// first. That one is kept and later ones are reported.
			DataView view = new DataView(tbl, filter, orderby, DataViewRowState.CurrentRows);
			foreach (DataRowView rowView in view)
			{
				LogbookDataSet.LOGBOOKRow record = (LogbookDataSet.LOGBOOKRow) rowView.Row;
				// Typed row properties throw on DBNull, so nulls must be replaced before any
				// column is read below.
				Utilities.RemoveNulls(record);

				DateTime startTime = record.COL_TIME_ON;
				var     callsign   = Callsign.GetCallsign(record.COL_CALL);
                string  name       = record.COL_NAME.Trim();
                string  qth        = record.COL_QTH;
                string  state      = record.COL_STATE;
                string  band       = record.COL_BAND;
                double  freq       = record.COL_FREQ;
                string  rstRcvd    = record.COL_RST_RCVD;
                string  rstSent    = record.COL_RST_SENT;
                bool    qsoComplete = Utilities.GetQsoComplete(record.COL_QSO_COMPLETE);
                string  operater   = record.COL_OPERATOR;
                string  stationCallsign = record.COL_STATION_CALLSIGN;
                string ownerCallsign    = record.COL_OWNER_CALLSIGN;
                int     fistsMemberNo   = record.COL_FISTS;
				string comment    =
                    Utilities.CombineCommentFields(record);


                ConvertRecord(startTime, callsign, name, qth, state, band, freq, rstRcvd, rstSent, qsoComplete, operater, ownerCallsign, stationCallsign, fistsMemberNo, comment, reporter);

			}
		}
		else
		{
			results = null;
			throw new ApplicationException("MechanicalKeyDaysConverter.Convert: No data table supplied");
		}

		// Create the data structure to return the results

		results = new FistsActivityResultSet(ActivityClass.FistsActivity, activity.Title + " " + monthName, string.Format("{0} {1}", monthName, yearNumber), activity.EntryUrl, activity.SubstituteEntryFileName(yearNumber.ToString(), monthName), new DateTime(yearNumber, monthNumber, 1), myCalls, sourceDetails);
		results.LastEntryDate = lastEntryDate;

		// Return the QSO records

		results.Results.Add(new FistsActivityResult(qsoList));

		// Called only after every record is processed, so it sees the messages from all QSOs.
		reporter.CombineMessages(false);

	}


	/// <summary>
	/// This method is called for each QSO record. 
	/// Use the data in the record to create an instance of
	/// FistsAwardQso to hold the data
	/// </summary>
	/// <param name="startTime"></param>
	/// <param name="callsign"></param>
	/// <param name="rstSent"></param>
	/// <param name="rstRcvd"></param>
	/// <param name="band"></param>
	/// <param name="name"></param>
	/// <param name="qth"></param>
	/// <param name="state"></param>
	/// <param name="freq"></param>
	/// <param name="qsoComplete"></param>
	/// <param name="operater"></param>
	/// <param name="ownerCallsign"></param>
	/// <param name="stationCallsign"></param>
	/// <param name="fistsMemberNo"></param>
	/// <param name="comment"></param>
	/// <param name="reporter"></param>
	public void ConvertRecord(DateTime startTime, Callsign callsign, string name, string qth, string state, string band, double freq, string rstRcvd, string rstSent, bool qsoComplete, string operater, string ownerCallsign, string stationCallsign, int fistsMemberNo, string comment, MessageReporting reporter)
    {
        int prop_fists_id;
        bool prop_ignore;

        var commentValues = new QsoCommentValues(comment);

        // Sets the member number used for validation and scoring, and the starting value of the
        // ignore flag.
        Utilities.ExtractFistsFromComment2016(commentValues, fistsMemberNo, out prop_fists_id, out prop_ignore);

        // Incomplete QSOs are dropped without any report message.
        prop_ignore |= !qsoComplete;

        // Only QSOs marked for the Mechanical Key Days count

        if (!prop_ignore)
        {
            // Unmarked QSOs are also dropped silently, so ordinary log entries produce no
            // messages.
            prop_ignore = !commentValues.Mkd;
        }

        if (!prop_ignore)
        {
            string errorMessage;

            // freq is passed by ref and may be changed; the record below stores the returned
            // value.
            if (!Utilities.ValidateFreqWithMessage(band, ref freq, out errorMessage))
            {
                reporter.AddGeneral(startTime, callsign, errorMessage);
                prop_ignore = true;
            }

            // Member number must agree with log program setting

            if (!prop_ignore)
            {
                // This out parameter overwrites prop_ignore. That loses nothing, because it only
                // runs while prop_ignore is false.
                ActivityCore.ValidateMemberNo_2016(startTime, callsign, prop_fists_id, reporter, out prop_ignore);					// Various sensible messages reported here
            }

            // Name and QTH must agree with log program setting

            if (!prop_ignore)
            {
                // Blank log fields fall back to the comment values, and QTH then falls back to the
                // state. This happens before validation, so a filled-in value can pass.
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
                    reporter.AddGeneral(startTime, callsign, "QSO ignored: " + err);
                }
            }

			// The per-day check comes last, so only QSOs that passed every other check reach it.
			if (!prop_ignore && utils.WorkedCallsignOrMemberMaxOncePerDay(callsign, prop_fists_id, startTime))
			{
				reporter.AddGeneral(startTime, callsign, "QSO ignored: Only one QSO per day is allowed.  Put \"FISTSACTIVITIES EXCLUDE\" in your logbook Comment field for the one you don't want");
				prop_ignore = true;
			}

            if (!prop_ignore)
            {
                int points = Utilities.FistsPoints_1_3_5_8(callsign, prop_fists_id);

                // Create the record

                FistsAwardQso fistsQso
                    = new FistsAwardQso(callsign, startTime, startTime, TimeSpan.Zero, band, freq,
                                        callsign, rstRcvd, rstSent, 0, 0,
                                        name, qth, -1, string.Empty,
                                        state, prop_fists_id, 0,
                                        string.Empty, string.Empty,
                                        stationCallsign, operater, ownerCallsign, string.Empty, string.Empty, 0, null);

                fistsQso.Points  = points;

                // Each accepted QSO goes to both the transmitted-callsign list and the returned
                // QSO list.
                myCalls.AddCallsign(fistsQso);
                qsoList.Add(fistsQso);
            }
        }
    }
}
}

/*
 * Builds a text checklist with one line per distinct callsign and band from logbook rows, and
 * reports membership inconsistencies through the reporter along the way. Convert chooses a time
 * filter from the period and walks the matching rows in ascending time order. It hands each row to
 * ConvertRecord, which checks band against frequency, drops unwanted bands and excluded or
 * incomplete QSOs, and stores a tab-separated line in a sorted dictionary. Convert then lays those
 * lines out in pages and wraps the text in a FistsActivityResultSet. ConvertRecord reads the bands
 * field, so Convert must assign it first.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Text;

namespace QuavaVan
{
    class CallsignChecklistConverter
    {
        public enum Period
        {
            AnyTime,
            Last12Months,
            ThisYear
        };

        /// <summary>
        /// Assigned at the start of each Convert call and read by ConvertRecord to drop QSOs on
        /// unwanted bands, so ConvertRecord needs a prior Convert.
        /// </summary>
        StringDictionary bands = null;
        /// <summary>
        /// Keyed by "callsign|band", so each pair yields one line, and the sorted keys give the
        /// checklist its order; a later QSO for the same pair replaces the earlier line.
        /// </summary>
        readonly SortedDictionary<string, string> callsignList = new SortedDictionary<string, string>();
        readonly SkccLookup sl = new SkccLookup();

        /// <summary>
        /// Builds the checklist of the callsigns worked in the period on the wanted bands, laid out
        /// in pages of rows by columns (down the first column, then the next).
        /// </summary>
        public void Convert(Callsign entrantCallsign, LogbookDataSet.LOGBOOKDataTable tbl, MessageReporting reporter,
            int monthFrom, int monthTo, string monthName, int yearFrom, int yearTo, int rows, int columns,
            StringDictionary bands, Period period, out FistsActivityResultSet entry)
        {
            this.bands = bands;
            string filter = null;
            string periodTitle = "";
            DateTime from, to;
            // AnyTime matches no case, so filter stays null and the DataView keeps every current
            // row; from and to are only used inside the cases.
            switch (period)
            {
                case Period.Last12Months:
                    // With monthTo 3, to is the 1st of month 3 of yearTo and from is twelve months
                    // earlier; the upper bound is exclusive, so the title ends at month 2 of
                    // yearTo.
                    to = new DateTime(yearTo, monthTo, 1);
                    from = to.AddMonths(-12);
                    periodTitle = string.Format(" from {0:MMMM yyyy} to {1:MMMM yyyy}", from, to.AddMonths(-1));
                    filter = "COL_TIME_ON >= '" + Utilities.DateTimeToDbDateTime(from) + "' AND COL_TIME_ON < '" + Utilities.DateTimeToDbDateTime(to) + "'";
                    break;
                case Period.ThisYear:
                    from = new DateTime(yearFrom, 1, 1);
                    to = from.AddYears(1);
                    periodTitle = " for " + yearFrom.ToString();
                    filter = "COL_TIME_ON >= '" + Utilities.DateTimeToDbDateTime(from) + "' AND COL_TIME_ON < '" + Utilities.DateTimeToDbDateTime(to) + "'";
                    break;
            }
            // The ascending time order matters because ConvertRecord overwrites by key, so each
            // line keeps the date and name of the latest QSO for that callsign and band.
            DataView dv = new DataView(tbl, filter, "COL_TIME_ON ASC", DataViewRowState.CurrentRows);
            foreach (DataRowView drv in dv)
            {
                LogbookDataSet.LOGBOOKRow row = (LogbookDataSet.LOGBOOKRow)drv.Row;
                Utilities.RemoveNulls(row);
                ConvertRecord(row.COL_TIME_ON, Callsign.GetCallsign(row.COL_CALL), row.COL_NAME, row.COL_BAND, row.COL_FREQ, row.COL_MODE,
                    Utilities.GetQsoComplete(row.COL_QSO_COMPLETE), row.COL_FISTS, row.COL_FISTS_CC, Utilities.CombineCommentFields(row), reporter);
            }

            string title = "Callsign Checklist for " + entrantCallsign + periodTitle;
            List<string> lines = new List<string>(callsignList.Values);
            // Rows and columns below 1 count as 1, so a page holds at least one entry; rows 3 and
            // columns 2 give 6 entries per page.
            int perPage = Math.Max(1, rows) * Math.Max(1, columns);
            rows = Math.Max(1, rows);
            StringBuilder text = new StringBuilder(lines.Count * 40 + 100);
            text.Append(title + "\r\n\r\n");
            for (int page = 0; page * perPage < lines.Count; page++)
            {
                if (page > 0)
                {
                    text.Append("\r\n");
                }
                // Entries run down each column before moving right: with rows 3 and columns 2, the
                // first page prints indices 0 and 3 on its first line, 1 and 4 on the second, and
                // 2 and 5 on the third. The row condition ends a short last page after its last
                // entry.
                for (int r = 0; r < rows && page * perPage + r < lines.Count; r++)
                {
                    for (int c = 0; c * rows < perPage; c++)
                    {
                        int i = page * perPage + c * rows + r;
                        if (i < lines.Count)
                        {
                            // Each stored line already ends in a tab, so entries on one output
                            // line come out tab-separated.
                            text.Append(lines[i]);
                        }
                    }
                    text.Append("\r\n");
                }
            }
            reporter.CombineMessages(false);
            // lines.Count is the number of distinct callsign/band pairs.
            entry = new FistsActivityResultSet(ActivityClass.CallsignChecklist, title, string.Empty, text.ToString(), lines.Count, 0);
        }

        public void ConvertRecord(DateTime startTime, Callsign callsign,
            string name, string band, double freq, string mode, bool qsoComplete,
            int fistsMemberNo, int fistsCcNo, string comment, MessageReporting reporter)
        {
            // -1 stands for "no number"; the later checks treat -1 as absent.
            int memberNo = -1;
            int ccNo = -1;
            string leSkcc = "";
            char lePower = '_';
            bool exclude = false;

            // Band is compared in lower case
            band = band.ToLower();

            // Have a stab at filling in the band if it's missing
            if (band.Length == 0)
            {
                // With no band and no usable frequency, band stays empty, and the bands lookup
                // below decides whether the QSO is kept.
                if (freq <= 0)
                {
                    reporter.AddGeneral(startTime, callsign, "No band provided and unable to determine band from frequency");
                }
                else
                {
                    band = Utilities.AdifFrequencyToBand(freq);
                }
            }
            else if (freq > 0)
            {
                // A mismatch is only reported; the logged band is still the one used.
                if (!Utilities.ValidateFreqBand(band, freq))
                {
                    reporter.AddGeneral(startTime, callsign, $"Band '{band}' and frequency '{freq.ToString()} MHz' don't agree");
                }
            }

            // StringDictionary keys are case-insensitive, so the lowered band matches however the
            // caller keyed bands.
            if (bands.ContainsKey(band))
            {
                // Default values for logging
                leSkcc = "NM";

                TimeSpan timeOff;

                // For backwards compatibility we check both FISTS and FIST
                Utilities.ExtractFistsAwardsDetailsFromComment(comment, fistsMemberNo, fistsCcNo, false, out memberNo, out ccNo, out _, out timeOff, out exclude);

                // An incomplete QSO is treated like an excluded one and adds nothing to the list
                // or the reports.
                exclude |= !qsoComplete;

                if (!exclude)
                {
                    // Member-number checks run only for CW QSOs with current members; any other
                    // QSO that carries a number goes to the log-only report instead.
                    if (mode == "CW" && callsign.IsCurrentFistsMember)
                    {
                        if (memberNo == -1)
                        {
                            // No member no in log
                            // Don't do list only for uncertains if the date the member number was issued is known and is before the QSO date
                            if (callsign.HasKnownEarliestDate && startTime >= callsign.FistsEarliestDate)
                            {
                                reporter.AddMemberNoListOnly(startTime, callsign);
                            }
                        }
                        else if (memberNo != callsign.FistsMemberNo)
                        {
                            // Inconsistent member nos between log and members
                            reporter.AddMemberNoMismatch(startTime, callsign, memberNo);
                        }
                        else if (startTime < callsign.FistsEarliestDate)
                        {
                            // Known date and QSO date is before it
                            reporter.AddMemberNoTooEarly(startTime, callsign);
                        }
                    }
                    else if (memberNo != -1)
                    {
                        // There is a member no yet the callsign is not a FISTS member

						reporter.AddMemberNoLogOnly(startTime, callsign, memberNo);

                    }

                    // SKCC lookup
                    if (sl.LookUp(callsign.ToString(), out _, out var memberSkcc, out var memberPower))
                    {
                        // SKCC member in log
                        if (leSkcc == "NM")
                        {
                            reporter.ReportMessage(startTime, "Skcc member " + callsign + " is in the members list but not in the log");
                        }
                        else if (leSkcc != memberSkcc)
                        {
                            reporter.ReportMessage(startTime, "Skcc member " + callsign + " has different numbers in the members list (" + memberSkcc + ") and log (" + leSkcc + ")");
                        }
                        else if (lePower != memberPower)
                        {
                            reporter.ReportMessage(startTime, "Skcc member " + callsign + " has different qualifications in the members list (" + memberPower.ToString() + ") and log (" + lePower.ToString() + ")");
                        }
                    }
                    else
                    {
                        // SKCC member not in log
                        if (leSkcc != "NM")
                        {
                            reporter.ReportMessage(startTime, "Skcc member " + callsign + " is in the log but not in the members list");
                        }
                    }

                    string prefix = "";

                    // "!" marks a CC number and "*" a member number; CC wins when both are
                    // present, so ccNo 12 with memberNo 345 gives "!".
                    if (ccNo > 0)
                    {
                        prefix = "!";
                    }
                    else if (memberNo > 0)
                    {
                        prefix = "*";
                    }
                    // A call on 20m with memberNo 345 and no CC number gets key "call|20m" and a
                    // value starting "*\t". The escaped slashes in the format keep '/' literal
                    // instead of using the culture's date separator.
                    callsignList[callsign + "|" + band] = prefix + "\t" + callsign + "\t" + band + "\t" + startTime.ToString("yyyy\\/MM\\/dd") + "\t" + name + "\t";
                }
            }
        }
    }
}

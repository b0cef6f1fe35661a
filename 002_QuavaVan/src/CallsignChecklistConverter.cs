using System;
using System.Collections.Generic;
using System.Collections.Specialized;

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

        StringDictionary bands = null;
        /// <summary>
        /// Holds one row per callsign and band, keyed "callsign|band" and kept sorted by that key.
        /// A later record for the same pair replaces the earlier row.
        /// </summary>
        readonly SortedDictionary<string, string> callsignList = new SortedDictionary<string, string>();
        readonly SkccLookup sl = new SkccLookup();

        /// <summary>
        /// Records whose band is not listed in bands, and excluded or incomplete QSOs, are left out
        /// of both the checklist and the member checks.
        /// </summary>
        public void ConvertRecord(DateTime startTime, Callsign callsign,
            string name, string band, double freq, string mode, bool qsoComplete,
            int fistsMemberNo, int fistsCcNo, string comment, MessageReporting reporter)
        {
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
                // With no band and no frequency, the band stays empty, so the record fails the
                // bands check below unless an empty band is listed.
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
                // A band and frequency that disagree are only reported; the logged band is still
                // used.
                if (!Utilities.ValidateFreqBand(band, freq))
                {
                    reporter.AddGeneral(startTime, callsign, $"Band '{band}' and frequency '{freq.ToString()} MHz' don't agree");
                }
            }

            // bands must have been assigned before this call; as declared, it is null.
            if (bands.ContainsKey(band))
            {
                // Default values for logging
                leSkcc = "NM";

                TimeSpan timeOff;

                // For backwards compatibility we check both FISTS and FIST
                Utilities.ExtractFistsAwardsDetailsFromComment(comment, fistsMemberNo, fistsCcNo, false, out memberNo, out ccNo, out _, out timeOff, out exclude);

                // An incomplete QSO is treated as excluded.
                exclude |= !qsoComplete;

                if (!exclude)
                {
                    // Member-number checks apply only to CW QSOs with current members. Any other
                    // QSO that carries a number is reported as log-only, including a non-CW QSO
                    // with a current member.
                    if (mode == "CW" && callsign.IsCurrentFistsMember)
                    {
                        if (memberNo == -1)
                        {
                            // No member no in log
                            // Don't do list only for uncertains if the date the member number was issued is known and is before the QSO date
                            if (callsign.HasKnownEarliestDate && startTime >= callsign.FistsEarliestDate)
                            {
                                // The callsign is listed only when the member's earliest date is
                                // known and the QSO is on or after it.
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

                    // A CC number takes precedence over a member number; values of 0 or -1 give no
                    // marker.
                    if (ccNo > 0)
                    {
                        prefix = "!";
                    }
                    else if (memberNo > 0)
                    {
                        prefix = "*";
                    }
                    // Escaping the slashes keeps them as a literal '/' whatever the culture's date
                    // separator is.
                    callsignList[callsign + "|" + band] = prefix + "\t" + callsign + "\t" + band + "\t" + startTime.ToString("yyyy\\/MM\\/dd") + "\t" + name + "\t";
                }
            }
        }
    }
}

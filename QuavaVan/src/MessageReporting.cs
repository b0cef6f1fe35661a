/*
 * Collects validation findings about logged contacts, each tagged with a time and callsign, into
 * separate lists by kind, then renders them as CRLF-separated text in one shared StringBuilder and
 * shows that text in a MessageReport window. Callers first add findings with the Add methods, then
 * call CombineMessages once to write the grouped sections, then read Messages or call Show or
 * ShowDialog. The public ReportMessage and StartCategory methods write straight into the same
 * buffer, so text written before or after CombineMessages sits in that order in the output. The
 * ReportType chosen at construction changes the wording of the 2016 member-number messages.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace QuavaVan
{
    public class MessageReporting
    {
        public enum ReportType { Activity, Award }

        private readonly List<RptMessage> reportMemberNoLogOnly = new List<RptMessage>(100);
        private readonly List<RptMessage> reportMemberNoListOnly = new List<RptMessage>(100);
        private readonly List<RptMessage> reportMemberNoMismatch = new List<RptMessage> (10);
        private readonly List<RptMessage> reportMemberNoTooEarly = new List<RptMessage>(10);
        private readonly List<RptMessage> reportMemberNoIncorrect2016 = new List<RptMessage>(10);
        private readonly List<RptMessage> reportOther = new List<RptMessage>(10);
        private bool issuedMultipartNameWarning = false;

        public bool Categorized;
        public bool DisplayMissingMemberNumberList { get; set; } = true;
        public string Title;
        readonly StringBuilder sb = new StringBuilder();
        private readonly ReportType reportType;

        public MessageReporting(string title, bool categorized, ReportType reportType)
        {
            Title = title;
            Categorized = categorized;
            this.reportType = reportType;
        }

        public MessageReporting(ReportType reportType)
            : this("Report", false, reportType)
        {
        }

        /// <summary>
        /// Records a log member number with its leading hash, e.g. 1234 becomes "#1234"; the
        /// message still counts toward HasMessages.
        /// </summary>
        public void AddMemberNoLogOnly(DateTime startTime, Callsign callsign, int logMemberNo)
        {
            reportMemberNoLogOnly.Add(new RptMessage(startTime, callsign, '#' + logMemberNo.ToString()));
        }

        public void AddMemberNoListOnly(DateTime startTime, Callsign callsign)
        {
            reportMemberNoListOnly.Add(new RptMessage(startTime, callsign, '#' + callsign.FistsMemberNo.ToString()));
        }

        /// <summary>
        /// For Activity reports the message is empty, so ReportMessage prints only the date and
        /// callsign with no trailing colon.
        /// </summary>
        public void AddMemberNoListOnly2016(DateTime startTime, Callsign callsign)
        {
            reportMemberNoListOnly.Add(new RptMessage(startTime, callsign, reportType == ReportType.Activity ? string.Empty : '#' + callsign.FistsMemberNo.ToString()));
        }

        public void AddMemberNoMismatch(DateTime startTime, Callsign callsign, int logMemberNo)
        {
            reportMemberNoMismatch.Add(new RptMessage(startTime, callsign, "Member list #" + callsign.FistsMemberNo.ToString() + ", log #" + logMemberNo.ToString()));
        }

        public void AddMemberNoTooEarly(DateTime startTime, Callsign callsign)
        {
            reportMemberNoTooEarly.Add(new RptMessage(startTime, callsign, '#' + callsign.FistsMemberNo.ToString()));
        }

        public void AddMemberNoNotIssuedYet(DateTime startTime, Callsign callsign, int logMemberNo)
        {
            reportOther.Add(new RptMessage(startTime, callsign, string.Format("FISTS member number #{0} is incorrect - it has not been issued yet", logMemberNo.ToString())));
        }

        /// <summary>
        /// The Activity wording pads the log number to five characters, e.g. 123 prints as "  123";
        /// the Award wording shows the logged number and then the number from the callsign's member
        /// data.
        /// </summary>
        public void AddMemberNoIncorrect2016(DateTime startTime, Callsign callsign, int logMemberNo)
        {
            reportMemberNoIncorrect2016.Add(new RptMessage(startTime, callsign, string.Format(reportType == ReportType.Activity ? "QSO ignored: FISTS member number {0,5} is incorrect" : "FISTS member number #{0} should be #{1}", logMemberNo.ToString(), callsign.FistsMemberNo.ToString())));
        }

        /// <summary>
        /// Unlike the other Add methods, this stores the looked-up number as MemberNo, so
        /// CombineReportMessages merges entries only when both callsign and that number match.
        /// </summary>
        public void AddMemberNoIncorrect2016(DateTime startTime, Callsign callsign, int logMemberNo, int lookupFistsMemberNo)
        {
            reportMemberNoIncorrect2016.Add(new RptMessage(startTime, callsign, lookupFistsMemberNo, string.Format(reportType == ReportType.Activity ? "QSO ignored: FISTS member number {0} is incorrect" : "FISTS member number #{0} should be #{1}", logMemberNo.ToString(), lookupFistsMemberNo.ToString())));
        }

        public void AddGeneral(DateTime startTime, Callsign callsign, string message)
        {
            reportOther.Add(new RptMessage(startTime, callsign, message));
        }

        /// <summary>
        /// The flag is kept per instance, so only the first name passed in ever appears in the
        /// report.
        /// </summary>
        public void AddMultipartNameWarningOnce(DateTime startTime, Callsign callsign, string name)
        {
            if (!issuedMultipartNameWarning)
            {
                AddGeneral(startTime, callsign, "Name \"" + name + "\": Reminder: logs should include received Names and QTHs rather than downloaded ones.");
                issuedMultipartNameWarning = true;
            }
        }

        /// <summary>
        /// Writes one section for a list: the heading, then one line per distinct key in first-seen
        /// order. Every later entry with the same key only adds its long date-time string to the
        /// first entry's message, so the line shows the first entry's time followed by ", date,
        /// date".
        /// </summary>
        private void CombineReportMessages(string category, List<RptMessage> reportMessages, bool sort)
        {
            if (reportMessages.Count > 0)
            {
                if (sort)
                {
                    // Orders entries by StartTime only, so which duplicate becomes the first entry
                    // can depend on sorting. List.Sort is unstable, so entries with equal times
                    // may swap places.
                    reportMessages.Sort();
                }
                StartCategory(category);
                List<string> callsignNo = new List<string>(100);
                Dictionary<string, RptMessage> rpts = new Dictionary<string, RptMessage>(reportMessages.Count);
                foreach (RptMessage rpt in reportMessages)
                {
                    RptMessage rpt1 = rpt;
                    // MemberNo is -1 for every entry except those from the four-argument
                    // AddMemberNoIncorrect2016, so in most lists entries merge by callsign alone.
                    string key = string.Format("{0}/t{1}", rpt1.Callsign, rpt1.MemberNo);
                    if (rpts.ContainsKey(key))
                    {
                        // Changes the message of the stored first entry, not a copy.
                        rpts[key].Message += ", " + Utilities.ToLongDateTimeString(rpt.StartTime);
                    }
                    else
                    {
                        callsignNo.Add(key);
                        rpts.Add(key, rpt1);
                    }
                }
                foreach (string callsignAndNo in callsignNo)
                {
                    ReportMessage(rpts[callsignAndNo].StartTime, rpts[callsignAndNo].Callsign.ToString(), rpts[callsignAndNo].Message);
                }
            }
        }

        /// <summary>
        /// Includes the log-only list in the count.
        /// </summary>
        internal bool HasMessages
        {
            get
            {
                return reportMemberNoLogOnly.Count + reportMemberNoListOnly.Count + reportMemberNoMismatch.Count + reportMemberNoTooEarly.Count + reportMemberNoIncorrect2016.Count + reportOther.Count > 0;
            }
        }

        /// <summary>
        /// Writes the general comments first, one line each with no merging, then the grouped
        /// sections in a fixed order. Empty lists produce no heading.
        /// </summary>
        public void CombineMessages(bool sort)
        {
            if (sort)
            {
                reportOther.Sort();
            }
            if (reportOther.Count > 0)
            {
                StartCategory("General comments");
                foreach (RptMessage msg in reportOther)
                {
                    ReportMessage(msg.StartTime, msg.Callsign.ToString(), msg.Message);
                }
            }
            CombineReportMessages("FISTS members who have the wrong member numbers in the log", reportMemberNoMismatch, sort);
            // When this is false, the list-only findings are still counted by HasMessages but no
            // section is written for them.
            if (DisplayMissingMemberNumberList)
            {
                CombineReportMessages("RECOMMENDED: Add FISTS member numbers to your log entries for these QSOs", reportMemberNoListOnly, sort);
            }
            CombineReportMessages("FISTS members who have incorrect member numbers in the log", reportMemberNoIncorrect2016, sort);
            CombineReportMessages("FISTS members who didn't join FISTS until after the QSO date", reportMemberNoTooEarly, sort);
        }

        public string Messages
        {
            get
            {
                return sb.ToString();
            }
        }

        /// <summary>
        /// Indents by four spaces in categorized mode and leaves out the ": " separator when the
        /// message is empty.
        /// </summary>
        private void ReportMessage(DateTime theDate, string callsign, string message)
        {
            sb.Append((Categorized ? "    " : string.Empty) + Utilities.ToLongDateTimeString(theDate) + " " + callsign + (message.Length > 0 ? ": " + message : string.Empty) + "\r\n");
        }

        public void ReportMessage(DateTime theDate, string message)
        {
            sb.Append((Categorized ? "    " : string.Empty) + Utilities.ToLongDateTimeString(theDate) + ": " + message + "\r\n");
        }

        public void ReportMessage(string message)
        {
            sb.Append(message + "\r\n");
        }

        /// <summary>
        /// A blank line separates this heading from any earlier text. No blank line is added when
        /// the buffer is still empty.
        /// </summary>
        public void StartCategory(string message)
        {
            if (sb.Length > 0)
            {
                sb.Append("\r\n");
            }
            sb.Append(message + ":\r\n\r\n");
        }

        /// <summary>
        /// Opens a modeless window and returns at once; nothing is shown if no text has been
        /// written.
        /// </summary>
        public void Show()
        {
            string reportMessage = sb.ToString();
            if (reportMessage.Length > 0)
            {
                MessageReport messageReportForm = new MessageReport(reportMessage)
                {
                    Text = Title
                };
                messageReportForm.Show();
            }
        }

        public void ShowDialog()
        {
            string reportMessage = sb.ToString();
            if (reportMessage.Length > 0)
            {
                MessageReport messageReportForm = new MessageReport(reportMessage)
                {
                    Text = Title
                };
                // Blocks until the user closes the window, so it can be disposed straight
                // afterwards.
                messageReportForm.ShowDialog();
                messageReportForm.Dispose();
            }
        }

        /// <summary>
        /// Sorts by StartTime only; the callsign and message play no part in the order.
        /// </summary>
        private class RptMessage : IComparable<RptMessage>
        {
            public DateTime StartTime;
            public Callsign Callsign;
            public int MemberNo;
            public string Message;

            public RptMessage(DateTime startTime, Callsign callsign, string message)
            {
                StartTime = startTime;
                Callsign = callsign;
                MemberNo = -1;
                Message = message;
            }

            public RptMessage(DateTime startTime, Callsign callsign, int memberNo, string message)
            {
                StartTime = startTime;
                Callsign = callsign;
                MemberNo = memberNo;
                Message = message;
            }

            public int CompareTo(RptMessage obj)
            {
                return StartTime.CompareTo(obj.StartTime);
            }
        }
    }
}

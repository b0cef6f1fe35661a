using System;
using System.Diagnostics;

namespace QuavaVan
{
    /// <summary>
    /// Opens a new message in the user's e-mail program, addressed to ToRecipients with Subject.
    /// </summary>
    public class SendEmail
    {
        public IntPtr Handle { get; set; }
        public string Subject { get; set; } = string.Empty;
        public string ToRecipients { get; set; } = string.Empty;

        /// <summary>
        /// showDialog is accepted for the callers; the e-mail program always shows the message.
        /// </summary>
        public void Send(bool showDialog)
        {
            string url = "mailto:" + ToRecipients + (Subject.Length > 0 ? "?subject=" + Uri.EscapeDataString(Subject) : "");
            Process.Start(new ProcessStartInfo(url) { UseShellExecute = true });
        }
    }
}

/*
 * Window that lets the user rerun the member list download and watch its progress. Download Now
 * creates a Download, routes its progress events into a timestamped log in the text box, and tells
 * the main form after a successful import. The button stays disabled until the run ends.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using QuavaVan.Properties;
using AdifUtilities;

using ManifestAttributes = System.Collections.Generic.Dictionary<string, string>;
using ArrayManifestAttributes = System.Collections.Generic.List<System.Collections.Generic.Dictionary<string, string>>;

namespace QuavaVan
{
    public partial class Downloader : Form
    {

#region Private Member Data

        private Settings settings;
        private FISTSLogConv mainForm;

#endregion

#region Constructors

        private Downloader()
        {
            InitializeComponent();
        }

        internal Downloader(Settings settings, FISTSLogConv mainForm)
            : this()
        {
            // btnDownloadNow_Click uses settings for the callsign, and mainForm to report a
            // successful import.
            this.settings = settings;
            this.mainForm = mainForm;
        }

#endregion

#region Form events

        private void Downloader_Load(object sender, EventArgs e)
        {
        }

#endregion

#region Control events

        private void btnClose_Click(object sender, EventArgs e)
        {
            try
            {
                Close();
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        /// <summary>
        /// The progress value is ignored, and each message becomes one line prefixed with local
        /// time as yyyyMMdd HH:mm:ss. Moving the caret to the end and refreshing keeps the newest
        /// line visible while the synchronous download holds the UI thread.
        /// </summary>
        void download_NotifyProgress(int progress, string message)
        {
            txtProgress.Text += (txtProgress.Text.Length > 0 ? "\r\n" : string.Empty ) + DateTime.Now.ToString("yyyyMMdd HH:mm:ss ") + message;
            txtProgress.SelectionStart = txtProgress.Text.Length;
            txtProgress.ScrollToCaret();
            txtProgress.Refresh();
        }

        private void btnDownloadNow_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;

                enableControls(false);

                txtProgress.Clear();

                Refresh();

                Download download = new Download();

                Text = "Download Member List from " + new Uri(Utilities.WebServiceHost).Host;

                download.NotifyProgress += new Download.NotifyDelegate(download_NotifyProgress);

                string message;
                // Only the base form of the trimmed configured callsign is passed as the user
                // name.
                if (download.DownloadFile(Callsign.GetBaseCallsign(settings.callsign.Trim()), out message))
                {
                    mainForm.MemberListUpdated();
                }
                else
                {
                    // On failure, the returned message is appended as the final line.
                    download_NotifyProgress(100, message);
                }
                // Removing a new delegate for the same method and target detaches the earlier
                // handler, because delegates compare by target and method.
                download.NotifyProgress -= new Download.NotifyDelegate(download_NotifyProgress);
            }
            catch (Exception ex)
            {
                download_NotifyProgress(100, "Exception: " + ex.Message);
            }
            finally
            {
                // Runs after success, failure or exception, so the button and cursor are restored
                // in every case.
                enableControls(true);
                Cursor = Cursors.Default;
            }
        }

        private void enableControls(bool enable)
        {
            if (btnDownloadNow.Enabled != enable)
            {
                btnDownloadNow.Enabled = enable;
            }
        }

#endregion
    }
}

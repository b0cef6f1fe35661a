/*
 * Progress window for the upgrade: its title names the product and the version being upgraded to,
 * and each SetStage call logs the stage with the seconds since startTime before showing it.
 */
using System;
using System.Windows.Forms;

namespace QuavaVan
{
    /// <summary>
    /// Progress window shown while settings and files are brought forward to this version.
    /// </summary>
    public partial class Upgrading : Form
    {
        private DateTime startTime = DateTime.UtcNow;

        public Upgrading()
        {
            InitializeComponent();
            Text = Application.ProductName + ": Upgrading to " + Application.ProductVersion;
        }

        public void SetStage(string stage)
        {
            // F1 gives one decimal place, so 2.34 seconds after startTime logs as "2.3s: "
            // followed by the stage.
            Logger.Log(FISTSLogConv.UpgradeMethodName, string.Format("{0:F1}s: {1}", (DateTime.UtcNow - startTime).TotalSeconds, stage));
            lblStage.Text = stage;
            // Refresh repaints the label now instead of waiting for the message loop, so the new
            // stage shows even while the caller keeps the thread busy.
            lblStage.Refresh();
        }

        public void SetStartTime()
        {
            // Restarts the clock for later SetStage times; without this call they count from when
            // the form was built.
            startTime = DateTime.UtcNow;
        }
    }
}

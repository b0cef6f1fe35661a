using System;
using System.Drawing;
using System.Windows.Forms;

namespace QuavaVan
{
    /// <summary>
    /// Progress window shown while settings and files are brought forward to this version.
    /// </summary>
    public class Upgrading : Form
    {
        private readonly Label lblStage = new Label();
        private DateTime startTime = DateTime.UtcNow;

        public Upgrading()
        {
            Text = Application.ProductName + ": Upgrading to " + Application.ProductVersion;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(400, 60);
            lblStage.SetBounds(12, 20, 376, 20);
            Controls.Add(lblStage);
        }

        public void SetStage(string stage)
        {
            Logger.Log(FISTSLogConv.UpgradeMethodName, string.Format("{0:F1}s: {1}", (DateTime.UtcNow - startTime).TotalSeconds, stage));
            lblStage.Text = stage;
            lblStage.Refresh();
        }

        public void SetStartTime()
        {
            startTime = DateTime.UtcNow;
        }
    }
}

using System;
using System.Drawing;
using System.Windows.Forms;

namespace QuavaVan
{
    /// <summary>
    /// Details of a newer program version offered by the club web service. fromSettings is true
    /// when the user asked for the check in the Settings dialog.
    /// </summary>
    public class NewVersionDetails : Form
    {
        public NewVersionDetails(Utilities.ProgramVersionInfo info, bool fromSettings)
        {
            Text = Application.ProductName + ": New Version " + info.Version + (fromSettings ? "" : " Available");
            StartPosition = FormStartPosition.Manual;
            ClientSize = new Size(460, 280);
            Label lblVersion = new Label
            {
                Text = string.Format("Version {0} of {1}, released {2:yyyy/MM/dd}, is available. You have version {3}.",
                    info.Version, Application.ProductName, info.ReleaseDate, Application.ProductVersion),
                Bounds = new Rectangle(12, 12, 436, 36)
            };
            TextBox txtDetails = new TextBox
            {
                Text = (info.Description ?? "") + (string.IsNullOrEmpty(info.UpdatedFeatures) ? "" : "\r\n\r\n" + info.UpdatedFeatures),
                Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, Bounds = new Rectangle(12, 52, 436, 185),
                Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right
            };
            Button btnClose = new Button { Text = "Close", Bounds = new Rectangle(373, 247, 75, 23), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            btnClose.Click += (s, e) => Close();
            Controls.AddRange(new Control[] { lblVersion, txtDetails, btnClose });
            CancelButton = btnClose;
        }
    }
}

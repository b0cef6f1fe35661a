using System;
using System.Windows.Forms;

namespace QuavaVan
{
    /// <summary>
    /// Details of a newer program version offered by the club web service. fromSettings is true
    /// when the user asked for the check in the Settings dialog.
    /// </summary>
    public partial class NewVersionDetails : Form
    {
        public NewVersionDetails(Utilities.ProgramVersionInfo info, bool fromSettings)
        {
            InitializeComponent();
            Text = Application.ProductName + ": New Version " + info.Version + (fromSettings ? "" : " Available");
            lblVersion.Text = string.Format("Version {0} of {1}, released {2:yyyy/MM/dd}, is available. You have version {3}.",
                info.Version, Application.ProductName, info.ReleaseDate, Application.ProductVersion);
            txtDetails.Text = (info.Description ?? "") + (string.IsNullOrEmpty(info.UpdatedFeatures) ? "" : "\r\n\r\n" + info.UpdatedFeatures);
        }

        private void BtnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}

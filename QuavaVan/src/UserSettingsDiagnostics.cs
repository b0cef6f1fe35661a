/*
 * Settings page showing the Secure Networking choice and where the log file is. OnLoad copies the
 * stored value into the check box while loading is true, so that copy does not count as a user
 * edit. A real edit sets Dirty, flags the parent UserSettings form and raises SettingChanged.
 * SaveSettings writes the box back and clears Dirty.
 */
using System;
using System.Windows.Forms;

namespace QuavaVan
{
    /// <summary>
    /// Settings dialog's Diagnostics tab: "Always use Secure Networking" for the club web services,
    /// and where the log file is.
    /// </summary>
    public partial class UserSettingsDiagnostics : UserControl
    {
        private bool loading;

        public event EventHandler SettingChanged;

        public bool Dirty { get; private set; }

        public UserSettingsDiagnostics()
        {
            InitializeComponent();
            lblLog.Text = "Log file: " + Utilities.ProductNameAppPath + "\\" + Application.ProductName + ".log";
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            loading = true;
            chkUseHttpsWebServices.Checked = Utilities.UseHttpsWebServices;
            loading = false;
        }

        private void ChkUseHttpsWebServices_CheckedChanged(object sender, EventArgs e)
        {
            if (loading)
                return;
            Dirty = true;
            // FindForm gives null when the control is on no form, and the pattern fails for a form
            // of any other type; in those cases only Dirty and the event record the change.
            if (FindForm() is UserSettings userSettings)
                userSettings.UseHttpsWebServicesDirty = true;
            SettingChanged?.Invoke(this, EventArgs.Empty);
        }

        public void SaveSettings()
        {
            Utilities.UseHttpsWebServices = chkUseHttpsWebServices.Checked;
            Dirty = false;
        }
    }
}

using System;
using System.Drawing;
using System.Windows.Forms;

namespace QuavaVan
{
    /// <summary>
    /// Settings dialog's Diagnostics tab: "Always use Secure Networking" for the club web services,
    /// and where the log file is.
    /// </summary>
    public class UserSettingsDiagnostics : UserControl
    {
        private readonly CheckBox chkUseHttpsWebServices = new CheckBox();
        private bool loading;

        public event EventHandler SettingChanged;

        public bool Dirty { get; private set; }

        public UserSettingsDiagnostics()
        {
            chkUseHttpsWebServices.Text = "Always use Secure Networking";
            chkUseHttpsWebServices.SetBounds(12, 12, 400, 24);
            chkUseHttpsWebServices.CheckedChanged += ChkUseHttpsWebServices_CheckedChanged;
            Label lblLog = new Label { Text = "Log file: " + Utilities.ProductNameAppPath + "\\" + Application.ProductName + ".log", Bounds = new Rectangle(12, 48, 500, 40) };
            Controls.AddRange(new Control[] { chkUseHttpsWebServices, lblLog });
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

/*
 * Shows a dialog in which the user picks either the country logged on an earlier QSO with the same
 * call or the country given by the callsign lookup. Each button records its choice in Option and
 * closes the dialog with OK. If the checkbox is ticked, the choice is also written to
 * Utilities.DxccConflictAction.
 */
using System;
using System.Windows.Forms;

namespace QuavaVan.QsoLogging
{
    /// <summary>
    /// Asks which country to use when a repeat QSO's country differs from the callsign lookup.
    /// </summary>
    public partial class ChooseDxccForRepeatQso : Form
    {
        public Utilities.DxccConflictOption Option { get; private set; }

        public ChooseDxccForRepeatQso(string call, DateTime previousQsoTime, DateTime qsoTime, string countryFromQso, string countryFromCall)
        {
            // Option starts as UsePreviousQso, so a dialog closed without either button still
            // reports that value.
            this.Option = Utilities.DxccConflictOption.UsePreviousQso;
            InitializeComponent();
            this.lblText.Text = string.Format("The previous QSO with {0} on {1:yyyy-MM-dd HH:mm} was logged as {2}.\r\nFor this QSO on {3:yyyy-MM-dd HH:mm} the callsign lookup gives {4}.",
                call, previousQsoTime, countryFromQso, qsoTime, countryFromCall);
            this.btnPrevious.Text = countryFromQso;
            this.btnLookup.Text = countryFromCall;
        }

        private void btnPrevious_Click(object sender, EventArgs e)
        {
            this.Choose(Utilities.DxccConflictOption.UsePreviousQso);
        }

        private void btnLookup_Click(object sender, EventArgs e)
        {
            this.Choose(Utilities.DxccConflictOption.UseCallsignLookup);
        }

        private void Choose(Utilities.DxccConflictOption option)
        {
            this.Option = option;
            if (this.cbRemember.Checked)
            {
                Utilities.DxccConflictAction = option;
            }
            // Setting DialogResult closes a dialog shown modally.
            this.DialogResult = DialogResult.OK;
        }
    }
}

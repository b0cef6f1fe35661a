using System;
using System.Windows.Forms;

namespace QuavaVan
{
    /// <summary>
    /// First-run dialog: the user's callsign and which logbook to use. Success is true once the
    /// details are saved; cancelling leaves it false.
    /// </summary>
    public partial class NewUserDetails : Form
    {
        public bool Success { get; private set; }

        public NewUserDetails()
        {
            InitializeComponent();
            Text = Application.ProductName + ": New User Details";
            lblWelcome.Text = "Welcome to " + Application.ProductName + ". Please enter your details.";
        }

        private void TxtCallsign_TextChanged(object sender, EventArgs e)
        {
            Utilities.RemoveNonCallsignCharacters(txtCallsign);
            btnOK.Enabled = txtCallsign.Text.Trim().Length > 0;
        }

        private void BtnOK_Click(object sender, EventArgs e)
        {
            Properties.Settings settings = Properties.Settings.Default;
            settings.callsign = txtCallsign.Text.Trim();
            settings.logbookInternal = rbLogbookInternal.Checked;
            settings.Save();
            Success = true;
            DialogResult = DialogResult.OK;
        }
    }
}

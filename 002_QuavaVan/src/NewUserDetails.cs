using System;
using System.Drawing;
using System.Windows.Forms;

namespace QuavaVan
{
    /// <summary>
    /// First-run dialog: the user's callsign and which logbook to use. Success is true once the
    /// details are saved; cancelling leaves it false.
    /// </summary>
    public class NewUserDetails : Form
    {
        private readonly TextBox txtCallsign = new TextBox();
        private readonly RadioButton rbLogbookInternal = new RadioButton();
        private readonly RadioButton rbLogbookExternal = new RadioButton();
        private readonly Button btnOK = new Button();

        public bool Success { get; private set; }

        public NewUserDetails()
        {
            Text = Application.ProductName + ": New User Details";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(400, 170);
            Label lblWelcome = new Label { Text = "Welcome to " + Application.ProductName + ". Please enter your details.", Bounds = new Rectangle(12, 12, 376, 20) };
            Label lblCallsign = new Label { Text = "Your callsign:", Bounds = new Rectangle(12, 45, 100, 20) };
            txtCallsign.SetBounds(120, 42, 150, 20);
            txtCallsign.Name = "txtCallsign";
            txtCallsign.CharacterCasing = CharacterCasing.Upper;
            txtCallsign.TextChanged += (s, e) =>
            {
                Utilities.RemoveNonCallsignCharacters(txtCallsign);
                btnOK.Enabled = txtCallsign.Text.Trim().Length > 0;
            };
            rbLogbookInternal.Text = "Keep my log in this program's logbook";
            rbLogbookInternal.SetBounds(12, 75, 376, 22);
            rbLogbookExternal.Text = "Use my log from another program (ADIF file or database)";
            rbLogbookExternal.SetBounds(12, 100, 376, 22);
            rbLogbookExternal.Checked = true;
            btnOK.Text = "OK";
            btnOK.Name = "btnOK";
            btnOK.Enabled = false;
            btnOK.SetBounds(232, 135, 75, 23);
            btnOK.Click += BtnOK_Click;
            Button btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Bounds = new Rectangle(313, 135, 75, 23) };
            Controls.AddRange(new Control[] { lblWelcome, lblCallsign, txtCallsign, rbLogbookInternal, rbLogbookExternal, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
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

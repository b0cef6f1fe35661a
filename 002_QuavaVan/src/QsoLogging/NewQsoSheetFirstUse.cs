using System.Drawing;
using System.Windows.Forms;

namespace QuavaVan.QsoLogging
{
    /// <summary>
    /// Shown once, the first time the log sheet (NewQsoSheet) opens: says how the sheet is used.
    /// </summary>
    internal class NewQsoSheetFirstUse : Form
    {
        public NewQsoSheetFirstUse()
        {
            Label lblText = new Label();
            Button btnOk = new Button();
            lblText.Location = new Point(12, 12);
            lblText.Size = new Size(456, 150);
            lblText.Text =
                "The log sheet lets you log several QSOs at once, one QSO per row." + "\r\n\r\n" +
                "- Type a field and press Tab to move to the next field; Enter moves to the start of the next row." + "\r\n" +
                "- Fields such as the date, frequency and mode are copied from the row above into a new row." + "\r\n" +
                "- Any problems with a field are listed below the sheet." + "\r\n" +
                "- Click Save to store the QSOs in your logbook.  QSOs not yet saved are kept until the next time the sheet is opened." + "\r\n" +
                "- To show or hide columns, right-click on the column titles.";
            btnOk.Text = "OK";
            btnOk.DialogResult = DialogResult.OK;
            btnOk.Location = new Point(393, 170);
            btnOk.Size = new Size(75, 23);
            this.Text = "Log Sheet";
            this.ClientSize = new Size(480, 205);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.AcceptButton = btnOk;
            this.Controls.Add(lblText);
            this.Controls.Add(btnOk);
        }
    }
}

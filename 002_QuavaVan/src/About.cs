using System.Drawing;
using System.Windows.Forms;

namespace QuavaVan
{
    /// <summary>
    /// Program name, version and copyright.
    /// </summary>
    public class About : Form
    {
        public About()
        {
            Text = "About " + Application.ProductName;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(360, 130);
            Label label = new Label { Text = Utilities.ShortProductNameVersion + "\r\n\r\n" + Application.CompanyName, Bounds = new Rectangle(12, 12, 336, 70) };
            Button btnOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Bounds = new Rectangle(273, 95, 75, 23) };
            Controls.AddRange(new Control[] { label, btnOK });
            AcceptButton = CancelButton = btnOK;
        }
    }
}

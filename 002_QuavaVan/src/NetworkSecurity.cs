using System.Drawing;
using System.Windows.Forms;

namespace QuavaVan
{
    /// <summary>
    /// Asked once when secure networking (TLS 1.2) is not available: Yes uses the club web services
    /// without encryption (http), No keeps https.
    /// </summary>
    public class NetworkSecurity : Form
    {
        public NetworkSecurity()
        {
            Text = Application.ProductName + ": Network Security";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(420, 130);
            Label label = new Label
            {
                Text = "Secure networking (TLS 1.2) is not available on this computer, so the club web services cannot be reached securely.\r\n\r\nUse the web services without secure networking?",
                Bounds = new Rectangle(12, 12, 396, 75)
            };
            Button btnYes = new Button { Text = "Yes", DialogResult = DialogResult.Yes, Bounds = new Rectangle(252, 95, 75, 23) };
            Button btnNo = new Button { Text = "No", DialogResult = DialogResult.No, Bounds = new Rectangle(333, 95, 75, 23) };
            Controls.AddRange(new Control[] { label, btnYes, btnNo });
            CancelButton = btnNo;
        }
    }
}

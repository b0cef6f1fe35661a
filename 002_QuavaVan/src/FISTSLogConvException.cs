using System.Drawing;
using System.Windows.Forms;

namespace QuavaVan
{
    /// <summary>
    /// Shows why the program could not start, with the details selectable for copying.
    /// </summary>
    public class FISTSLogConvException : Form
    {
        public FISTSLogConvException(string title, string heading, string details)
        {
            Text = title;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(520, 320);
            Label lblHeading = new Label { Text = heading, Bounds = new Rectangle(12, 12, 496, 20) };
            TextBox txtDetails = new TextBox
            {
                Text = details, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both,
                Bounds = new Rectangle(12, 38, 496, 240), Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right
            };
            Button btnClose = new Button { Text = "Close", DialogResult = DialogResult.OK, Bounds = new Rectangle(433, 287, 75, 23), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            Controls.AddRange(new Control[] { lblHeading, txtDetails, btnClose });
            AcceptButton = CancelButton = btnClose;
        }
    }
}

using System.Windows.Forms;

namespace QuavaVan
{
    /// <summary>
    /// Shows why the program could not start, with the details selectable for copying.
    /// </summary>
    public partial class FISTSLogConvException : Form
    {
        public FISTSLogConvException(string title, string heading, string details)
        {
            InitializeComponent();
            Text = title;
            lblHeading.Text = heading;
            txtDetails.Text = details;
        }
    }
}

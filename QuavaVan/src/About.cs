/*
 * Sets the dialog title to the product name and fills its label with the short version text and
 * the company name.
 */
using System.Windows.Forms;

namespace QuavaVan
{
    /// <summary>
    /// Program name, version and copyright.
    /// </summary>
    public partial class About : Form
    {
        public About()
        {
            InitializeComponent();
            Text = "About " + Application.ProductName;
            lblProductNameVersion.Text = Utilities.ShortProductNameVersion + "\r\n\r\n" + Application.CompanyName;
        }
    }
}

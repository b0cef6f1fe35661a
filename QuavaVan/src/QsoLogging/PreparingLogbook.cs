using System.Windows.Forms;

namespace QuavaVan.QsoLogging
{
    /// <summary>
    /// Progress window shown while the logbook database is backed up and upgraded.
    /// </summary>
    public partial class PreparingLogbook : Form
    {
        public PreparingLogbook()
        {
            InitializeComponent();
        }

        public string Status
        {
            get { return this.lblStatus.Text; }
            set
            {
                this.lblStatus.Text = value;
                this.lblStatus.Refresh();
            }
        }
    }
}

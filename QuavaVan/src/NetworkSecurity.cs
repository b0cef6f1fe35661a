using System.Windows.Forms;

namespace QuavaVan
{
    /// <summary>
    /// Asked once when secure networking (TLS 1.2) is not available: Yes uses the club web services
    /// without encryption (http), No keeps https.
    /// </summary>
    public partial class NetworkSecurity : Form
    {
        public NetworkSecurity()
        {
            InitializeComponent();
            Text = Application.ProductName + ": Network Security";
        }
    }
}

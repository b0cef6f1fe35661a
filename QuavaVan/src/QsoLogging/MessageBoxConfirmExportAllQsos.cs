using System.Windows.Forms;

namespace QuavaVan.QsoLogging
{
    /// <summary>
    /// Confirms an export of every QSO; the prompt can be switched off here or in Settings.
    /// </summary>
    public partial class MessageBoxConfirmExportAllQsos : Form
    {
        public MessageBoxConfirmExportAllQsos()
        {
            InitializeComponent();
        }

        private void MessageBoxConfirmExportAllQsos_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (this.cbDontAsk.Checked)
            {
                LoggingSettings.Default.PromptIfExportingAllQsos = false;
                LoggingSettings.Default.Save();
            }
        }
    }
}

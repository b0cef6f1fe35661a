using System.Windows.Forms;

namespace QuavaVan.QsoLogging
{
    /// <summary>
    /// Shown once, the first time the log sheet (NewQsoSheet) opens: says how the sheet is used.
    /// </summary>
    internal partial class NewQsoSheetFirstUse : Form
    {
        public NewQsoSheetFirstUse()
        {
            InitializeComponent();
        }
    }
}

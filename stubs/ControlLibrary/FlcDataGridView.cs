// Stand-in for the outside control library's FlcDataGridView (not available): a DataGridView whose
// Enter key can move to the next cell on the right instead of the row below. Its caller names it
// without a namespace, from within QuavaVan.
using System.Windows.Forms;

namespace QuavaVan
{
    public class FlcDataGridView : DataGridView
    {
        public bool EnterKeyMovesRight { get; set; }

        protected override bool ProcessDialogKey(Keys keyData)
        {
            if (EnterKeyMovesRight && keyData == Keys.Enter)
                return ProcessTabKey(Keys.Tab);
            return base.ProcessDialogKey(keyData);
        }

        protected override bool ProcessDataGridViewKey(KeyEventArgs e)
        {
            if (EnterKeyMovesRight && e.KeyData == Keys.Enter)
                return ProcessTabKey(Keys.Tab);
            return base.ProcessDataGridViewKey(e);
        }
    }
}

/*
 * Drives searching in the logbook's QSO list. The text box and the buttons write the search string
 * into the QsoLogbook and call its FindNextInLvwQsos or FindPreviousInLvwQsos, so the search
 * position lives in the logbook, not here. Editing the text resets that position, and a close by
 * the user becomes a hide through the logbook.
 */
using System;
using System.Windows.Forms;

namespace QuavaVan.QsoLogging
{
    /// <summary>
    /// Modeless Find dialog of the logbook's QSO list. It is hidden rather than closed, so the
    /// logbook can show it again.
    /// </summary>
    public partial class QsoLogbookFind : Form
    {
        private readonly QsoLogbook qsoLogbook;

        public QsoLogbookFind(QsoLogbook qsoLogbook, string searchString)
        {
            InitializeComponent();
            this.qsoLogbook = qsoLogbook;
            this.txtSearch.Text = searchString;
            // Wired after the start text is set, so opening the dialog keeps the search position.
            this.txtSearch.TextChanged += new System.EventHandler(this.txtSearch_TextChanged);
        }

        private void txtSearch_TextChanged(object sender, EventArgs e)
        {
            // Any edit starts the search over, so the next Find begins from the logbook's start
            // position instead of continuing after the last match for the old text.
            this.qsoLogbook.searchString = this.txtSearch.Text;
            this.qsoLogbook.ResetSearchPosition();
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            this.Find(true);
        }

        private void btnPrevious_Click(object sender, EventArgs e)
        {
            this.Find(false);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.qsoLogbook.HideFindQsosDialog();
        }

        private void QsoLogbookFind_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F3)
            {
                // KeyPreview is set on the form, so F3 works whichever control has focus: F3
                // searches forward and Shift+F3 searches backward.
                this.Find(!e.Shift);
                e.Handled = true;
            }
        }

        private void QsoLogbookFind_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only a close by the user is turned into a hide; other close reasons, such as the
            // owner or the application closing, let the form really close.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                this.qsoLogbook.HideFindQsosDialog();
            }
        }

        private void Find(bool next)
        {
            // The text is copied again before each search, so the logbook searches for what the
            // box holds now.
            this.qsoLogbook.searchString = this.txtSearch.Text;
            FistsLoggingQsosListViewItem item = next ? this.qsoLogbook.FindNextInLvwQsos() : this.qsoLogbook.FindPreviousInLvwQsos();
            // A null item means nothing more was found in that direction, and a hit clears any
            // earlier message.
            this.lblResult.Text = item == null ? "No more QSOs found." : string.Empty;
        }
    }
}

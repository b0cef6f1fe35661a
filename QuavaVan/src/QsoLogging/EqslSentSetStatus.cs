using System;
using System.Windows.Forms;

namespace QuavaVan.QsoLogging
{
    /// <summary>
    /// Asks for the eQSL sent status and date to give the selected QSOs.
    /// </summary>
    public partial class EqslSentSetStatus : Form
    {
        public EqslSentSetStatus()
        {
            InitializeComponent();
            this.cboStatus.Items.AddRange(AdifQsl<AdifEqslSent>.GetComboItems());
            this.dtpDate.Value = DateTime.UtcNow.Date;

            int index = this.cboStatus.Items.IndexOf(AdifQsl<AdifEqslSent>.GetDisplayValue("Y"));
            this.cboStatus.SelectedIndex = index >= 0 ? index : 0;
        }

        public int QsoCount
        {
            set { this.lblQsos.Text = string.Format("Set the eQSL sent status of {0} selected QSO{1}.", value, value == 1 ? string.Empty : "s"); }
        }

        public string EqslSentStatus
        {
            get { return AdifQsl<AdifEqslSent>.GetAdifValue((string)this.cboStatus.SelectedItem); }
        }

        /// <summary>
        /// The chosen date for a status that takes one, otherwise the logbook's "no date" value.
        /// </summary>
        public DateTime EqslSentDateUtc
        {
            get { return AdifQsl<AdifEqslSent>.NeedsDate(this.EqslSentStatus) ? this.dtpDate.Value.Date : Utilities.Year1900; }
        }

        private void cboStatus_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.dtpDate.Enabled = AdifQsl<AdifEqslSent>.NeedsDate(this.EqslSentStatus);
        }
    }
}

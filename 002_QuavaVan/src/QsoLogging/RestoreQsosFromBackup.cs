using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using QuavaVan.LogbookDataSetTableAdapters;

namespace QuavaVan.QsoLogging
{
    /// <summary>
    /// Progress window shown while the logbook database is backed up and upgraded.
    /// </summary>
    public class PreparingLogbook : Form
    {
        private readonly Label lblStatus = new Label();

        public PreparingLogbook()
        {
            this.Text = "Preparing Logbook";
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.ControlBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ClientSize = new Size(360, 60);
            this.lblStatus.Dock = DockStyle.Fill;
            this.lblStatus.TextAlign = ContentAlignment.MiddleCenter;
            this.lblStatus.Text = "Preparing logbook...";
            this.Controls.Add(this.lblStatus);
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

    /// <summary>
    /// Modeless Find dialog of the logbook's QSO list. It is hidden rather than closed, so the
    /// logbook can show it again.
    /// </summary>
    public class QsoLogbookFind : Form
    {
        private readonly QsoLogbook qsoLogbook;
        private readonly TextBox txtSearch = new TextBox();
        private readonly Label lblResult = new Label();

        public QsoLogbookFind(QsoLogbook qsoLogbook, string searchString)
        {
            this.qsoLogbook = qsoLogbook;
            this.Text = "Find QSOs";
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.ShowInTaskbar = false;
            this.KeyPreview = true;
            this.ClientSize = new Size(380, 94);

            Label lblFind = new Label { Text = "Find what:", Location = new Point(8, 12), AutoSize = true };
            this.txtSearch.Location = new Point(76, 9);
            this.txtSearch.Width = 200;
            this.txtSearch.Text = searchString;
            this.txtSearch.TextChanged += (s, e) =>
            {
                this.qsoLogbook.searchString = this.txtSearch.Text;
                this.qsoLogbook.ResetSearchPosition();
            };
            this.lblResult.Location = new Point(8, 52);
            this.lblResult.AutoSize = true;

            Button btnNext = new Button { Text = "Find &Next", Location = new Point(290, 7), Width = 82 };
            Button btnPrevious = new Button { Text = "Find &Previous", Location = new Point(290, 34), Width = 82 };
            Button btnClose = new Button { Text = "Close", Location = new Point(290, 61), Width = 82 };
            btnNext.Click += (s, e) => this.Find(true);
            btnPrevious.Click += (s, e) => this.Find(false);
            btnClose.Click += (s, e) => this.qsoLogbook.HideFindQsosDialog();
            this.AcceptButton = btnNext;
            this.CancelButton = btnClose;
            this.Controls.AddRange(new Control[] { lblFind, this.txtSearch, this.lblResult, btnNext, btnPrevious, btnClose });

            this.KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.F3)
                {
                    this.Find(!e.Shift);
                    e.Handled = true;
                }
            };
            this.FormClosing += (s, e) =>
            {
                if (e.CloseReason == CloseReason.UserClosing)
                {
                    e.Cancel = true;
                    this.qsoLogbook.HideFindQsosDialog();
                }
            };
        }

        private void Find(bool next)
        {
            this.qsoLogbook.searchString = this.txtSearch.Text;
            FistsLoggingQsosListViewItem item = next ? this.qsoLogbook.FindNextInLvwQsos() : this.qsoLogbook.FindPreviousInLvwQsos();
            this.lblResult.Text = item == null ? "No more QSOs found." : string.Empty;
        }
    }

    /// <summary>
    /// Asks for the eQSL sent status and date to give the selected QSOs.
    /// </summary>
    public class EqslSentSetStatus : Form
    {
        private readonly Label lblQsos = new Label();
        private readonly ComboBox cboStatus = new ComboBox();
        private readonly DateTimePicker dtpDate = new DateTimePicker();

        public EqslSentSetStatus()
        {
            this.Text = "Change eQSL Sent Status";
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ClientSize = new Size(380, 130);

            this.lblQsos.Location = new Point(8, 10);
            this.lblQsos.AutoSize = true;
            Label lblStatus = new Label { Text = "eQSL sent:", Location = new Point(8, 40), AutoSize = true };
            this.cboStatus.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboStatus.Location = new Point(100, 37);
            this.cboStatus.Width = 270;
            this.cboStatus.Items.AddRange(AdifQsl<AdifEqslSent>.GetComboItems());
            this.cboStatus.SelectedIndexChanged += (s, e) => this.dtpDate.Enabled = AdifQsl<AdifEqslSent>.NeedsDate(this.EqslSentStatus);
            Label lblDate = new Label { Text = "Date (UTC):", Location = new Point(8, 70), AutoSize = true };
            this.dtpDate.Format = DateTimePickerFormat.Short;
            this.dtpDate.Location = new Point(100, 67);
            this.dtpDate.Value = DateTime.UtcNow.Date;

            Button btnOk = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(214, 98) };
            Button btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(295, 98) };
            this.AcceptButton = btnOk;
            this.CancelButton = btnCancel;
            this.Controls.AddRange(new Control[] { this.lblQsos, lblStatus, this.cboStatus, lblDate, this.dtpDate, btnOk, btnCancel });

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
    }

    /// <summary>
    /// Reads an ADIF backup of the logbook and adds its QSOs that the logbook does not hold yet
    /// (same start time, callsign and mode).
    /// </summary>
    public class RestoreQsosFromBackup : Form
    {
        private readonly TextBox txtFile = new TextBox();
        private readonly Label lblStatus = new Label();

        public bool RestoredQsos { get; private set; }

        public RestoreQsosFromBackup()
        {
            this.Text = "Restore QSOs from Backup";
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ClientSize = new Size(480, 120);

            Label lblFile = new Label { Text = "Backup file:", Location = new Point(8, 14), AutoSize = true };
            this.txtFile.Location = new Point(90, 11);
            this.txtFile.Width = 300;
            Button btnBrowse = new Button { Text = "Browse...", Location = new Point(396, 9) };
            btnBrowse.Click += (s, e) =>
            {
                using (OpenFileDialog ofd = new OpenFileDialog())
                {
                    ofd.Filter = "Logbook backups (*.adi)|*.adi|All files (*.*)|*.*";
                    ofd.InitialDirectory = LoggingSettings.Default.backupDirectory;
                    if (ofd.ShowDialog(this) == DialogResult.OK)
                    {
                        this.txtFile.Text = ofd.FileName;
                    }
                }
            };
            this.lblStatus.Location = new Point(8, 46);
            this.lblStatus.Size = new Size(464, 34);
            Button btnRestore = new Button { Text = "Restore", Location = new Point(314, 88) };
            btnRestore.Click += (s, e) => this.Restore(this.txtFile.Text);
            Button btnClose = new Button { Text = "Close", DialogResult = DialogResult.Cancel, Location = new Point(396, 88) };
            this.CancelButton = btnClose;
            this.Controls.AddRange(new Control[] { lblFile, this.txtFile, btnBrowse, this.lblStatus, btnRestore, btnClose });
        }

        /// <summary>
        /// Returns the number of QSOs added to the logbook, or -1 when the file cannot be read.
        /// </summary>
        internal int Restore(string fileName)
        {
            if (!File.Exists(fileName))
            {
                this.lblStatus.Text = "The backup file does not exist.";
                return -1;
            }

            this.Cursor = Cursors.WaitCursor;
            try
            {
                LogbookDataSet.LOGBOOKDataTable backup;
                string errorDetails;
                AdifLoader loader = new AdifLoader(null);
                if (loader.Fill(fileName, Path.Combine(Path.GetTempPath(), "restore_report.txt"), false, string.Empty, out backup, out errorDetails) == AdifLoader.ResultValue.Failed)
                {
                    this.lblStatus.Text = "The backup file could not be read: " + errorDetails;
                    return -1;
                }

                LogbookDataSet.LOGBOOKDataTable table = QsoLogbook.DbTable.Table;
                LOGBOOKTableAdapter adapter = QsoLogbook.DbTable.Adapter;
                int added = 0, duplicates = 0;
                adapter.Connection.Open();
                try
                {
                    foreach (LogbookDataSet.LOGBOOKRow qso in backup.Rows)
                    {
                        Utilities.RemoveNulls(qso);
                        string filter = string.Format("COL_CALL = '{0}' AND COL_MODE = '{1}'", qso.COL_CALL.Replace("'", "''"), qso.COL_MODE.Replace("'", "''"));
                        bool duplicate = false;
                        foreach (DataRow found in table.Select(filter))
                        {
                            duplicate |= ((LogbookDataSet.LOGBOOKRow)found).COL_TIME_ON == qso.COL_TIME_ON;
                        }
                        if (duplicate)
                        {
                            duplicates++;
                            continue;
                        }

                        LogbookDataSet.LOGBOOKRow row = table.NewLOGBOOKRow();
                        row.ItemArray = qso.ItemArray;
                        row.COL_PRIMARY_KEY = 0;
                        table.Rows.Add(row);
                        adapter.Update(row);
                        row.COL_PRIMARY_KEY = adapter.GetIdentity().Value;
                        row.AcceptChanges();
                        added++;
                    }
                }
                finally
                {
                    adapter.Connection.Close();
                }

                this.RestoredQsos |= added > 0;
                this.lblStatus.Text = string.Format("{0} QSOs restored, {1} already in the logbook.", added, duplicates);
                return added;
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }
    }

    /// <summary>
    /// Asks which country to use when a repeat QSO's country differs from the callsign lookup.
    /// </summary>
    public class ChooseDxccForRepeatQso : Form
    {
        private readonly CheckBox cbRemember = new CheckBox();

        public Utilities.DxccConflictOption Option { get; private set; }

        public ChooseDxccForRepeatQso(string call, DateTime previousQsoTime, DateTime qsoTime, string countryFromQso, string countryFromCall)
        {
            this.Option = Utilities.DxccConflictOption.UsePreviousQso;
            this.Text = "Choose DXCC Country";
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ClientSize = new Size(440, 150);

            Label lblText = new Label
            {
                Location = new Point(8, 8),
                Size = new Size(424, 60),
                Text = string.Format("The previous QSO with {0} on {1:yyyy-MM-dd HH:mm} was logged as {2}.\r\nFor this QSO on {3:yyyy-MM-dd HH:mm} the callsign lookup gives {4}.",
                    call, previousQsoTime, countryFromQso, qsoTime, countryFromCall)
            };
            Button btnPrevious = new Button { Text = countryFromQso, Location = new Point(8, 74), Size = new Size(208, 26) };
            Button btnLookup = new Button { Text = countryFromCall, Location = new Point(224, 74), Size = new Size(208, 26) };
            btnPrevious.Click += (s, e) => this.Choose(Utilities.DxccConflictOption.UsePreviousQso);
            btnLookup.Click += (s, e) => this.Choose(Utilities.DxccConflictOption.UseCallsignLookup);
            this.cbRemember.Text = "Always use this choice (can be changed in Settings)";
            this.cbRemember.Location = new Point(8, 114);
            this.cbRemember.AutoSize = true;
            this.Controls.AddRange(new Control[] { lblText, btnPrevious, btnLookup, this.cbRemember });
        }

        private void Choose(Utilities.DxccConflictOption option)
        {
            this.Option = option;
            if (this.cbRemember.Checked)
            {
                Utilities.DxccConflictAction = option;
            }
            this.DialogResult = DialogResult.OK;
        }
    }

    /// <summary>
    /// Confirms an export of every QSO; the prompt can be switched off here or in Settings.
    /// </summary>
    public class MessageBoxConfirmExportAllQsos : Form
    {
        public MessageBoxConfirmExportAllQsos()
        {
            this.Text = "Export All QSOs";
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ClientSize = new Size(380, 110);

            Label lblText = new Label { Text = "All QSOs in the logbook will be exported.\r\n\r\nDo you want to continue?", Location = new Point(8, 8), Size = new Size(364, 50) };
            CheckBox cbDontAsk = new CheckBox { Text = "Don't ask again", Location = new Point(8, 78), AutoSize = true };
            Button btnYes = new Button { Text = "&Yes", DialogResult = DialogResult.Yes, Location = new Point(214, 76) };
            Button btnNo = new Button { Text = "&No", DialogResult = DialogResult.No, Location = new Point(295, 76) };
            this.AcceptButton = btnYes;
            this.CancelButton = btnNo;
            this.Controls.AddRange(new Control[] { lblText, cbDontAsk, btnYes, btnNo });
            this.FormClosed += (s, e) =>
            {
                if (cbDontAsk.Checked)
                {
                    LoggingSettings.Default.PromptIfExportingAllQsos = false;
                    LoggingSettings.Default.Save();
                }
            };
        }
    }
}

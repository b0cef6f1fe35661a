/*
 * Restores QSOs from an ADIF backup into the logbook. The user picks a file, AdifLoader parses it
 * into a separate LOGBOOK table, and each parsed row whose callsign, mode and start time match no
 * row in QsoLogbook.DbTable is copied into that table and written to the database one row at a
 * time. The dialog stays open between runs, and RestoredQsos tells the caller whether any run
 * added rows.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using QuavaVan.LogbookDataSetTableAdapters;

namespace QuavaVan.QsoLogging
{
    /// <summary>
    /// Reads an ADIF backup of the logbook and adds its QSOs that the logbook does not hold yet
    /// (same start time, callsign and mode).
    /// </summary>
    public partial class RestoreQsosFromBackup : Form
    {
        public bool RestoredQsos { get; private set; }

        public RestoreQsosFromBackup()
        {
            InitializeComponent();
        }

        private void btnBrowse_Click(object sender, EventArgs e)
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
        }

        private void btnRestore_Click(object sender, EventArgs e)
        {
            this.Restore(this.txtFile.Text);
        }

        /// <summary>
        /// Returns the number of QSOs added to the logbook, or -1 when the file cannot be read.
        /// </summary>
        internal int Restore(string fileName)
        {
            // A missing file is reported before the wait cursor is set, so nothing needs to be
            // undone here.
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
                // Only a Failed result stops the restore. Any other result goes on with the parsed
                // rows, and the loader's report goes to restore_report.txt in the temp folder.
                if (loader.Fill(fileName, Path.Combine(Path.GetTempPath(), "restore_report.txt"), false, string.Empty, out backup, out errorDetails) == AdifLoader.ResultValue.Failed)
                {
                    this.lblStatus.Text = "The backup file could not be read: " + errorDetails;
                    return -1;
                }

                LogbookDataSet.LOGBOOKDataTable table = QsoLogbook.DbTable.Table;
                LOGBOOKTableAdapter adapter = QsoLogbook.DbTable.Adapter;
                int added = 0, duplicates = 0;
                // The connection is opened once for the whole loop, so each insert and the
                // identity read that follows it run on the same open connection.
                adapter.Connection.Open();
                try
                {
                    foreach (LogbookDataSet.LOGBOOKRow qso in backup.Rows)
                    {
                        Utilities.RemoveNulls(qso);
                        // Single quotes are doubled so they stay literal in the DataTable filter,
                        // for example a call of AB'C becomes 'AB''C'.
                        string filter = string.Format("COL_CALL = '{0}' AND COL_MODE = '{1}'", qso.COL_CALL.Replace("'", "''"), qso.COL_MODE.Replace("'", "''"));
                        bool duplicate = false;
                        foreach (DataRow found in table.Select(filter))
                        {
                            // The filter narrows the rows by call and mode, and the start time is
                            // compared here. Any one matching row among several makes the QSO a
                            // duplicate. Rows added earlier in this loop are already in the table,
                            // so a QSO repeated inside the backup is added once and then counted
                            // as a duplicate.
                            duplicate |= ((LogbookDataSet.LOGBOOKRow)found).COL_TIME_ON == qso.COL_TIME_ON;
                        }
                        if (duplicate)
                        {
                            duplicates++;
                            continue;
                        }

                        LogbookDataSet.LOGBOOKRow row = table.NewLOGBOOKRow();
                        row.ItemArray = qso.ItemArray;
                        // The backup's key is dropped so the database assigns a new identity
                        // rather than clashing with an existing key.
                        row.COL_PRIMARY_KEY = 0;
                        table.Rows.Add(row);
                        adapter.Update(row);
                        // GetIdentity returns the key the insert just created, and AcceptChanges
                        // stops the key change from counting as a pending edit on the next Update.
                        row.COL_PRIMARY_KEY = adapter.GetIdentity().Value;
                        row.AcceptChanges();
                        added++;
                    }
                }
                finally
                {
                    // The connection is closed even when an insert throws. The exception then
                    // propagates, and the status text is not updated.
                    adapter.Connection.Close();
                }

                // The flag uses |=, so it stays true once any run has added a QSO.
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
}

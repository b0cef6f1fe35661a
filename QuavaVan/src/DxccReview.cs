/*
 * Lists the logbook rows whose stored DXCC differs from the one the Cl2b country list gives for
 * the callsign at the QSO time, and lets the user overwrite the selected rows with the looked-up
 * values. LoadQSOs fills the list when the form loads. Each list item carries a ListViewItemTag
 * holding its row and the looked-up number and name. The update handler and ListViewColumnSorter
 * both read that tag. The sort column and order are restored on load and saved on close, and the
 * order is stored inverted because loading re-applies it through the column-click handler, which
 * toggles it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace QuavaVan
{
    public class DxccReview : Form
    {
        #region Private Variables

        /// <summary>
        /// Default settings instance, used to read the sort column and order in LoadQSOs and to
        /// write and save them in DxccReview_FormClosed.
        /// </summary>
        private readonly Properties.Settings Settings = Properties.Settings.Default;

        /// <summary>
        /// Assigned only in LoadQSOs, just before the first sort; the column-click and close
        /// handlers read it.
        /// </summary>
        private ListViewColumnSorter lvwColumnSorter;
        /// <summary>
        /// May be null, in which case edited rows are changed in memory but not written back,
        /// because the update uses a null-conditional call.
        /// </summary>
        private readonly LogbookDataSetTableAdapters.LOGBOOKTableAdapter dataAdapter;
        /// <summary>
        /// The caller's table; rows are edited in place, so the caller sees every update even when
        /// the adapter is null.
        /// </summary>
        private readonly LogbookDataSet.LOGBOOKDataTable dataTable;

        /// <summary>
        /// Read once when the form is built; chooses whether the Date column shows the QSO time as
        /// stored or converted with ToLocalTime.
        /// </summary>
        private readonly bool DisplayUtc = Utilities.DisplayUtc;

        #endregion

        #region Constructor

        /// <summary>
        /// Only stores the table and adapter; nothing is read from them until the Load event runs
        /// LoadQSOs.
        /// </summary>
        public DxccReview(LogbookDataSet.LOGBOOKDataTable table, LogbookDataSetTableAdapters.LOGBOOKTableAdapter adapter)
        {
            InitializeComponent();
            dataTable = table;
            dataAdapter = adapter;
        }

        #endregion

        #region Private Enums & Classes

        /// <summary>
        /// List of columns displayed in ListView as SubItems.
        /// Used to access the appropriate column.
        /// </summary>
        internal enum SubItemColumnId
        {
            /// <summary>
            /// Date in ListView
            /// </summary>
            Date,
            /// <summary>
            /// Time in ListView
            /// </summary>
            Time,
            /// <summary>
            /// Callsign in ListView
            /// </summary>
            Callsign,
            /// <summary>
            /// Band in ListView
            /// </summary>
            Band,
            /// <summary>
            /// Freq in ListView
            /// </summary>
            Freq,
            /// <summary>
            /// Country from Logbook in ListView
            /// </summary>
            Country,
            /// <summary>
            /// DXCC value from Logbook in ListView
            /// </summary>
            Dxcc,
            /// <summary>
            /// Country value from Club Log in ListView
            /// </summary>
            Country2,
            /// <summary>
            /// DXCC value from Club Log in ListView
            /// </summary>
            Dxcc2,
            /// <summary>
            /// The total number of columns in ListView
            /// </summary>
            Count
        }
        /// <summary>
        /// Links a list item to its logbook row and to the looked-up DXCC number and country name;
        /// the update copies ClDxcc and ClCountry into Row, and the sorter reads Row for the typed
        /// columns.
        /// </summary>
        internal class ListViewItemTag
        {
            internal LogbookDataSet.LOGBOOKRow Row;
            /// <summary>
            /// Always 0 or more for a listed item, since LoadQSOs logs negative lookups instead of
            /// listing them.
            /// </summary>
            internal int ClDxcc;
            internal string ClCountry;

            internal ListViewItemTag(LogbookDataSet.LOGBOOKRow row, int clDxcc, string clCountry)
            {
                Row = row;
                ClDxcc = clDxcc;
                ClCountry = clCountry;
            }
        }


        #endregion

        #region Startup

        /// <summary>
        /// Shows the form, fills the list and closes the dialog straight away when no rows differ;
        /// a -1 from a failed load leaves it open with whatever was listed.
        /// </summary>
        private void DxccReview_Load(object sender, EventArgs e)
        {
            try
            {
                UseWaitCursor = true;

                Visible = true;                         // Needed for ListView BeginUpdate & EndUpdate to appear smooth

                // An exception inside LoadQSOs is reported there and -1 is returned, so a
                // failure does not reach this branch.
                if (LoadQSOs() == 0)
                {
                    MessageBox.Show(this, @"No differences were found between the logbook DXCC / Country values and those indicated by Club Log data.", @"No DXCC Country Differences Found", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    // Closing from within Load still raises FormClosed, which saves the sort
                    // settings restored by LoadQSOs.
                    Close();
                }
            }
            catch (Exception ex)
            {
                Logger.Log2(ex);
            }
            finally
            {
                UseWaitCursor = false;
            }
        }

        /// <summary>
        /// Update needs at least one selected item and Select All needs at least one item; called
        /// after loading, on every selection change and after an update.
        /// </summary>
        private void EnableControls()
        {
            try
            {
                // Update QSOs button.
                btnUpdate.Enabled = LvwResults.SelectedItems.Count > 0;

                // Select All button.
                btnSelectAll.Enabled = LvwResults.Items.Count > 0;
            }
            catch (Exception ex)
            {
                Logger.Log2(ex);
            }
        }

        /// <summary>
        /// Load the logbook and identify QSOs that have differences between the stored DXCC Country and the one in Club Log
        /// </summary>
        private int LoadQSOs()
        {
            try
            {
                // Prefix for log messages, so entries show which method wrote them.
                const string METHOD_NAME = nameof(DxccReview) + "." + nameof(LoadQSOs);

                // Lets pending paint messages run so the visible form and wait cursor appear
                // before the possibly long row loop.
                Application.DoEvents();

                LvwResults.Items.Clear();

                // Paired with ResumeLayout in the finally block, so layout resumes even if a
                // lookup throws.
                LvwResults.SuspendLayout();

                foreach (LogbookDataSet.LOGBOOKRow row in dataTable.Rows)
                {
                    // Stored DXCC, compared below with the looked-up number and shown in the Dxcc
                    // column.
                    int logDxcc = row.COL_DXCC;

                    // Look up callsign DXCC
                    int clDxcc = CountryList.GetCountryList(CountryList.ListType.Cl2b, true).GetDxccCountryByCallsign(row.COL_CALL, row.COL_TIME_ON, out _);
                    // Converts the looked-up number to a country name; a negative number still
                    // reaches this call before the check below.
                    string clCountry = CountryList.GetCountryList(CountryList.ListType.Cl2b, true).GetDxccCountryByNumber(clDxcc);

                    // A negative result means the lookup found no match; the row is logged and
                    // never listed, so it can never be offered for update.
                    if (clDxcc <= -1)
                    {
                        // Unknown callsign, maybe an error.
                        Logger.Log(METHOD_NAME, $"Club Log DXCC <= -1: Date {row.COL_TIME_ON:yyyy/MM/dd HH:mm:ss}, Callsign '{row.COL_CALL}', Country '{row.COL_COUNTRY}', DXCC {row.COL_DXCC}, CL Country '{clCountry}', CL DXCC {clDxcc}");
                    }
                    else if(logDxcc != clDxcc)                  
                    {
                        // Reached only when both numbers differ; for example, a stored 5 against a
                        // looked-up 7 is listed, while 7 against 7 is skipped.
                        ListViewItem item = new ListViewItem();
                        // First column, date only, with dashes escaped so they print literally in
                        // any culture.
                        item.Text = (DisplayUtc ? row.COL_TIME_ON : row.COL_TIME_ON.ToLocalTime()).ToString(@"yyyy\-MM\-dd");
                        // Subitems must stay in SubItemColumnId order, because the sorter indexes
                        // SubItems by SortColumn and parses index Dxcc2 as a number. Freq is blank
                        // when 0 or less, and a negative stored DXCC is shown blank.
                        item.SubItems.AddRange(new ListViewItem.ListViewSubItem[] {
                            new ListViewItem.ListViewSubItem(item, Utilities.ToQsoListTimeString(row.COL_TIME_ON)),
                            new ListViewItem.ListViewSubItem(item, row.COL_CALL.ToString()),
                            new ListViewItem.ListViewSubItem(item, row.COL_BAND.ToString()),
                            new ListViewItem.ListViewSubItem(item, row.COL_FREQ > 0d ? row.COL_FREQ.ToString() : string.Empty),
                            new ListViewItem.ListViewSubItem(item, row.COL_COUNTRY),
                            new ListViewItem.ListViewSubItem(item, logDxcc >= 0 ? logDxcc.ToString() : string.Empty),
                            new ListViewItem.ListViewSubItem(item, clCountry),
                            new ListViewItem.ListViewSubItem(item, clDxcc >= 0 ? clDxcc.ToString() : string.Empty),
                        });
                        // The tag keeps the row and both looked-up values, so the update never
                        // re-parses the displayed text.
                        item.Tag = new ListViewItemTag(row, clDxcc, clCountry);

                        LvwResults.Items.Add(item);
                    }
                }

                // Start with the sort order that was being used when the dialog was last closed.
                int lastSortColumn = Settings.DxccReviewSortColumn;
                // Saved values are the inverse of the order last shown; see the close handler.
                SortOrder lastSortOrder = Settings.DxccReviewSortOrder;

                // Accepts columns 0 to 8 (Date to Dxcc2) and only Ascending or Descending;
                // anything else, such as None, falls back to Date ascending.
                if (lastSortColumn < 0
                    || lastSortColumn > (int)SubItemColumnId.Dxcc2
                    || (lastSortOrder != SortOrder.Ascending && lastSortOrder != SortOrder.Descending))
                {
                    Logger.Log2($"Unexpected DxccReviewSortColumn or DxccReviewSortOrder: {lastSortColumn}, {lastSortOrder}");

                    lastSortColumn = (int)SubItemColumnId.Date;
                    lastSortOrder = SortOrder.Ascending;
                }
                // The sorter starts on the saved column, so the click below toggles the saved
                // order: a saved Descending is displayed as Ascending.
                lvwColumnSorter = new ListViewColumnSorter(lastSortColumn, lastSortOrder);
                LvwResults.ListViewItemSorter = lvwColumnSorter;
                // Calls the click handler directly so the list is sorted once through the same
                // toggle path a header click uses.
                LvwResults_ColumnClick(LvwResults, new ColumnClickEventArgs(lastSortColumn));
            }
            catch (Exception ex)
            {
                // Shows and logs the error; returning -1 keeps the Load handler from treating the
                // failure as "no differences".
                Logger.Log2Box(ex);
                return -1;
            }
            finally
            {
                // Runs on success and failure, so the list's layout and the button states always
                // match what was added.
                LvwResults.ResumeLayout();
                EnableControls();
            }

            // Number of differing rows listed; 0 makes the Load handler close the dialog.
            return LvwResults.Items.Count;
        }

        #endregion

        #region Events

        /// <summary>
        /// Keeps Update enabled only while something is selected.
        /// </summary>
        private void LvwResults_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                EnableControls();
            }
            catch (Exception ex)
            {
                Logger.Log2(ex);
            }
        }

        /// <summary>
        /// Writes the looked-up DXCC and country into every selected row after confirmation, saves
        /// the table once, then drops those rows from the list.
        /// </summary>
        private void BtnUpdate_Click(object sender, EventArgs e)
        {
            try
            {
                // Guards the menu path, which can reach here even when the button itself is
                // disabled.
                if (LvwResults.SelectedItems.Count <= 0)
                {
                    return;
                }

                // Answering anything but Yes leaves every row unchanged.
                if (MessageBox.Show($@"Are you sure you want to update the DXCC / Country for {LvwResults.SelectedItems.Count} QSO(s)?", $@"Confirm Update DXCC / Country for {LvwResults.SelectedItems.Count} QSO(s)", MessageBoxButtons.YesNo) != DialogResult.Yes)
                {
                    return;
                }

                // Items are collected first and removed later, because removing them while
                // iterating SelectedItems would change that collection mid-loop.
                var itemsToRemove = new List<ListViewItem>(LvwResults.SelectedItems.Count);

                // Disabling the list and button stops the selection or a second click changing
                // things mid-update; DoEvents lets this state paint.
                LvwResults.Enabled = false;
                btnUpdate.Enabled = false;
                UseWaitCursor = true;
                Application.DoEvents();

                // Update DxccCountry
                foreach (ListViewItem item in LvwResults.SelectedItems)
                {
                    ListViewItemTag tag = (ListViewItemTag)item.Tag;
                    // Overwrites the row's stored values with the looked-up ones held in the tag.
                    tag.Row.COL_DXCC = tag.ClDxcc;
                    tag.Row.COL_COUNTRY = tag.ClCountry;

                    itemsToRemove.Add(item);
                }

                // One Update call writes every modified row in the table; if it throws, the rows
                // stay edited in memory and their items stay listed.
                dataAdapter?.Update(dataTable);

                LvwResults.BeginUpdate();
                foreach (ListViewItem item in itemsToRemove)
                {
                    // Updated items leave the list because their stored and looked-up values now
                    // match.
                    LvwResults.Items.Remove(item);
                }
                LvwResults.EndUpdate();

                // Set only when every step above succeeded, so the caller can tell whether
                // anything was saved.
                UpdatedQsos = true;
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
            finally
            {
                UseWaitCursor = false;
                // Re-enables the list whether the update finished, failed or was never started.
                if (!LvwResults.Enabled)
                {
                    LvwResults.Enabled = true;
                }
                EnableControls();
            }
        }

        // Open the QSO context menu
        private void CmsQsos_Opening(object sender, CancelEventArgs e)
        {
            try
            {
                // Update and Copy need a selection; Select All is offered only while some item is
                // still unselected.
                TsmiUpdateSelectedQsos.Enabled = TsmiCopy.Enabled = LvwResults.SelectedItems.Count > 0;

                // Select all.
                TsmiSelectAll.Enabled = LvwResults.Items.Count != LvwResults.SelectedItems.Count;
            }
            catch (Exception ex)
            {
                Logger.Log2(ex);
            }
        }

        /// <summary>
        /// Shares the button handler, including its selection check and confirmation.
        /// </summary>
        private void TsmiUpdateSelectedQsos_Click(object sender, EventArgs e)
        {
            try
            {
                BtnUpdate_Click(sender, e);
            }
            catch (Exception ex)
            {
                Logger.Log2(ex);
            }
        }

        /// <summary>
        /// Selects every list item, skipping those already selected; each change raises
        /// SelectedIndexChanged, which re-runs EnableControls.
        /// </summary>
        private void TsmiSelectAll_Click(object sender, EventArgs e)
        {
            try
            {
                foreach (ListViewItem item in LvwResults.Items)
                {
                    if (!item.Selected)
                    {
                        item.Selected = true;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Log2(ex);
            }
        }

        private void TsmiCopy_Click(object sender, EventArgs e)
        {
            try
            {
                CopyToClipboard(LvwResults);
            }
            catch (Exception ex)
            {
                Logger.Log2(ex);
            }
        }

        /// <summary>
        /// After selecting all, focus returns to the list so the selection shows and keyboard
        /// shortcuts work.
        /// </summary>
        private void BtnSelectAll_Click(object sender, EventArgs e)
        {
            try
            {
                TsmiSelectAll_Click(sender, e);
                LvwResults.Focus();
            }
            catch (Exception ex)
            {
                Logger.Log2(ex);
            }
        }

        /// <summary>
        /// Handles Ctrl+A (select all) and Ctrl+C (copy); setting Handled keeps the key from
        /// further default processing.
        /// </summary>
        private void LvwResults_KeyDown(object sender, KeyEventArgs e)
        {
            // Look for Control+A (Select All)
            if (e.Control)
            {
                // Look for specific key code.
                switch (e.KeyCode)
                {
                    case Keys.A:
                        // Select all keys
                        try
                        {
                            ListView listView = (ListView)sender;
                            foreach (ListViewItem item in LvwResults.Items)
                            {
                                if (!item.Selected)
                                {
                                    item.Selected = true;
                                }
                            }
                            e.Handled = true;
                        }
                        catch (Exception ex)
                        {
                            Logger.Log2(ex);
                        }
                        break;

                    case Keys.C:
                        // Copy to clipboard
                        try
                        {
                            CopyToClipboard(LvwResults);
                            e.Handled = true;
                        }
                        catch (Exception ex)
                        {
                            Logger.Log2(ex);
                        }
                        break;
                }
            }

        }

        /// <summary>
        /// Builds tab-separated text: a header line from the column texts, then one line per
        /// selected item with its subitem texts, every line ending in CRLF. Nothing is copied when
        /// no item is selected.
        /// </summary>
        private void CopyToClipboard(ListView listView)
        {
            if (listView.SelectedItems.Count > 0)
            {
                // Initial capacity only; the builder grows if the selection needs more.
                StringBuilder sb = new StringBuilder(200000);

                // Copy each selected line, in the order the entries were added, to the clipboard using the clipboard copy format (TSV not CSV).
                foreach (ListViewItem li in LvwResults.SelectedItems)
                {
                    if (li.Selected)
                    {
                        foreach (ListViewItem.ListViewSubItem subItem in li.SubItems)
                        {
                            sb.Append(subItem.Text + "\t");
                        }
                        // Drops the trailing tab; for an item with 9 subitems this leaves 8 tabs
                        // between the 9 values.
                        sb.Length -= 1;                                                 // Remove the last tab
                        sb.Append("\r\n");                                              // Add a line feed
                    }
                }

                // Add the headers
                StringBuilder sbHeaders = new StringBuilder(512);
                foreach (ColumnHeader cHeader in LvwResults.Columns)
                {
                    sbHeaders.Append(cHeader.Text + "\t");                              // Add tab after each header
                }
                sbHeaders.Length -= 1;                                                  // Remove the last tab
                sbHeaders.Append("\r\n");                                               // Add a line feed
                // Headers are built separately and inserted at position 0 so they come before the
                // item lines.
                sb.Insert(0, sbHeaders.ToString());

                // Copy to clipboard, retrying if the clipboard is busy.
                Clipboard.Clear();
                // Keeps the data on the clipboard after the application exits and retries twice,
                // 100 ms apart, if the clipboard is busy.
                Clipboard.SetDataObject(sb.ToString(), true, 2, 100);
            }
        }

        /// <summary>
        /// Clicking the current column toggles its order, and clicking another column switches to
        /// it in ascending order; the list is then re-sorted through lvwColumnSorter.
        /// </summary>
        private void LvwResults_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            try
            {
                if (e.Column == lvwColumnSorter.SortColumn)
                {
                    switch (lvwColumnSorter.SortOrder)
                    {
                        case SortOrder.Ascending:
                            lvwColumnSorter.SortOrder = SortOrder.Descending;
                            break;
                        // Covers Descending and None, so an unsorted column becomes Ascending on
                        // first click.
                        default:
                            lvwColumnSorter.SortOrder = SortOrder.Ascending;
                            break;
                    }
                }
                else
                {
                    lvwColumnSorter.SortColumn = e.Column;
                    lvwColumnSorter.SortOrder = SortOrder.Ascending;
                }
                LvwResults.Sort();
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        /// <summary>
        /// Persists the sort column and order so the next opening of the dialog shows the same
        /// ordering.
        /// </summary>
        private void DxccReview_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                // The order is stored inverted, because loading toggles it when re-applying the column.
                Settings.DxccReviewSortColumn = lvwColumnSorter.SortColumn;
                // For example, a list shown Ascending is saved as Descending; on the next load the
                // click in LoadQSOs toggles it back to Ascending.
                Settings.DxccReviewSortOrder = lvwColumnSorter.SortOrder == SortOrder.Ascending ? SortOrder.Descending : SortOrder.Ascending;
                Settings.Save();
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        #endregion

        #region Designer Generated Code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components holds the context menu and tooltip, which are created with the container
            // and disposed with it.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DxccReview));
            this.LvwResults = new System.Windows.Forms.ListView();
            this.qsoDate = new System.Windows.Forms.ColumnHeader();
            this.qsoTime = new System.Windows.Forms.ColumnHeader();
            this.logCall = new System.Windows.Forms.ColumnHeader();
            this.logBand = new System.Windows.Forms.ColumnHeader();
            this.logFreq = new System.Windows.Forms.ColumnHeader();
            this.logCountry = new System.Windows.Forms.ColumnHeader();
            this.logDxcc = new System.Windows.Forms.ColumnHeader();
            this.clCountry = new System.Windows.Forms.ColumnHeader();
            this.clDxcc = new System.Windows.Forms.ColumnHeader();
            this.cmsQsos = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.TsmiUpdateSelectedQsos = new System.Windows.Forms.ToolStripMenuItem();
            this.TsmiSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.TsmiCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.TsmiSelectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.btnUpdate = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.lblDescription = new System.Windows.Forms.Label();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.btnSelectAll = new System.Windows.Forms.Button();
            this.cmsQsos.SuspendLayout();
            this.SuspendLayout();
            // 
            // LvwResults
            // 
            this.LvwResults.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.LvwResults.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.qsoDate,
            this.qsoTime,
            this.logCall,
            this.logBand,
            this.logFreq,
            this.logCountry,
            this.logDxcc,
            this.clCountry,
            this.clDxcc});
            this.LvwResults.ContextMenuStrip = this.cmsQsos;
            this.LvwResults.FullRowSelect = true;
            this.LvwResults.HideSelection = false;
            this.LvwResults.Location = new System.Drawing.Point(0, 62);
            this.LvwResults.Name = "LvwResults";
            this.LvwResults.ShowItemToolTips = true;
            this.LvwResults.Size = new System.Drawing.Size(687, 309);
            this.LvwResults.TabIndex = 1;
            this.LvwResults.UseCompatibleStateImageBehavior = false;
            this.LvwResults.View = System.Windows.Forms.View.Details;
            this.LvwResults.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.LvwResults_ColumnClick);
            this.LvwResults.SelectedIndexChanged += new System.EventHandler(this.LvwResults_SelectedIndexChanged);
            this.LvwResults.KeyDown += new System.Windows.Forms.KeyEventHandler(this.LvwResults_KeyDown);
            // 
            // qsoDate
            // 
            this.qsoDate.Text = "Date";
            this.qsoDate.Width = 80;
            // 
            // qsoTime
            // 
            this.qsoTime.Text = "Time";
            this.qsoTime.Width = 50;
            // 
            // logCall
            // 
            this.logCall.Text = "Callsign";
            this.logCall.Width = 84;
            // 
            // logBand
            // 
            this.logBand.Text = "Band";
            this.logBand.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // logFreq
            // 
            this.logFreq.Text = "Freq";
            this.logFreq.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // logCountry
            // 
            this.logCountry.Text = "Country";
            this.logCountry.Width = 115;
            // 
            // logDxcc
            // 
            this.logDxcc.Text = "DXCC";
            this.logDxcc.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.logDxcc.Width = 45;
            // 
            // clCountry
            // 
            this.clCountry.Text = "Country-2";
            this.clCountry.Width = 118;
            // 
            // clDxcc
            // 
            this.clDxcc.Text = "DXCC-2";
            this.clDxcc.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.clDxcc.Width = 50;
            // 
            // cmsQsos
            // 
            this.cmsQsos.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TsmiUpdateSelectedQsos,
            this.TsmiSeparator,
            this.TsmiCopy,
            this.TsmiSelectAll});
            this.cmsQsos.Name = "cmsQsos";
            this.cmsQsos.Size = new System.Drawing.Size(192, 98);
            this.cmsQsos.Opening += new System.ComponentModel.CancelEventHandler(this.CmsQsos_Opening);
            // 
            // TsmiUpdateSelectedQsos
            // 
            this.TsmiUpdateSelectedQsos.Enabled = false;
            this.TsmiUpdateSelectedQsos.Name = "TsmiUpdateSelectedQsos";
            this.TsmiUpdateSelectedQsos.Size = new System.Drawing.Size(191, 22);
            this.TsmiUpdateSelectedQsos.Text = "Update Selected QSOs";
            this.TsmiUpdateSelectedQsos.Click += new System.EventHandler(this.TsmiUpdateSelectedQsos_Click);
            // 
            // TsmiSeparator
            // 
            this.TsmiSeparator.Name = "TsmiSeparator";
            this.TsmiSeparator.Size = new System.Drawing.Size(188, 6);
            // 
            // TsmiCopy
            // 
            this.TsmiCopy.Name = "TsmiCopy";
            this.TsmiCopy.Size = new System.Drawing.Size(191, 22);
            this.TsmiCopy.Text = "Copy";
            this.TsmiCopy.Click += new System.EventHandler(this.TsmiCopy_Click);
            // 
            // TsmiSelectAll
            // 
            this.TsmiSelectAll.Enabled = false;
            this.TsmiSelectAll.Name = "TsmiSelectAll";
            this.TsmiSelectAll.Size = new System.Drawing.Size(191, 22);
            this.TsmiSelectAll.Text = "Select All";
            this.TsmiSelectAll.Click += new System.EventHandler(this.TsmiSelectAll_Click);
            // 
            // btnUpdate
            // 
            this.btnUpdate.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnUpdate.Enabled = false;
            this.btnUpdate.Location = new System.Drawing.Point(210, 380);
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.Size = new System.Drawing.Size(75, 23);
            this.btnUpdate.TabIndex = 2;
            this.btnUpdate.Text = "Update";
            this.toolTip.SetToolTip(this.btnUpdate, "For the highlighted QSOs, change the values of Country and DXCC to the values show" +
        "n in Country-2 and DXCC-2.");
            this.btnUpdate.UseVisualStyleBackColor = true;
            this.btnUpdate.Click += new System.EventHandler(this.BtnUpdate_Click);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(401, 380);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 4;
            this.btnClose.Text = "Close";
            this.toolTip.SetToolTip(this.btnClose, "Close this window.");
            this.btnClose.UseVisualStyleBackColor = true;
            // 
            // lblDescription
            // 
            this.lblDescription.Location = new System.Drawing.Point(106, 2);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(486, 57);
            this.lblDescription.TabIndex = 0;
            this.lblDescription.Text = resources.GetString("lblDescription.Text");
            // 
            // btnSelectAll
            // 
            this.btnSelectAll.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnSelectAll.Enabled = false;
            this.btnSelectAll.Location = new System.Drawing.Point(291, 380);
            this.btnSelectAll.Name = "btnSelectAll";
            this.btnSelectAll.Size = new System.Drawing.Size(75, 23);
            this.btnSelectAll.TabIndex = 3;
            this.btnSelectAll.Text = "Select All";
            this.toolTip.SetToolTip(this.btnSelectAll, "For the highlighted QSOs, change the values of Country and DXCC to the values show" +
        "n in Country-2 and DXCC-2.");
            this.btnSelectAll.UseVisualStyleBackColor = true;
            this.btnSelectAll.Click += new System.EventHandler(this.BtnSelectAll_Click);
            // 
            // DxccReview
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(687, 412);
            this.Controls.Add(this.btnSelectAll);
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnUpdate);
            this.Controls.Add(this.LvwResults);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "DxccReview";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Review QSO DXCC Countries";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.DxccReview_FormClosed);
            this.Load += new System.EventHandler(this.DxccReview_Load);
            this.cmsQsos.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        #region Private Variables

        /// <summary>
        /// Indicates whether Qsos were updated in this dialog.
        /// </summary>
        internal bool UpdatedQsos { get; set; } = false;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Columns are added to LvwResults in SubItemColumnId order, which the sorter and LoadQSOs
        /// rely on.
        /// </summary>
        private ListView LvwResults;
        private ColumnHeader qsoDate;
        private ColumnHeader qsoTime;
        private ColumnHeader logBand;
        private ColumnHeader logFreq;
        private ColumnHeader logDxcc;
        private ColumnHeader logCountry;
        private ColumnHeader clDxcc;
        private ColumnHeader clCountry;
        private ColumnHeader logCall;
        private Button btnUpdate;
        private Button btnClose;
        private ContextMenuStrip cmsQsos;
        private ToolStripMenuItem TsmiUpdateSelectedQsos;
        private ToolStripMenuItem TsmiSelectAll;
        private Label lblDescription;
        private ToolTip toolTip;
        private Button btnSelectAll;
        private ToolStripSeparator TsmiSeparator;
        private ToolStripMenuItem TsmiCopy;

        #endregion
    }

    #region Class ListViewColumnSorter

    /// <summary>
    /// Orders ListView items for LvwResults. Date, Time, Band, Freq and Dxcc are compared from the
    /// tagged row's typed values, Dxcc2 by parsing the shown text, and the remaining columns as
    /// strings. The sign of the result is then set by SortOrder.
    /// </summary>
    public class ListViewColumnSorter : System.Collections.IComparer
    {
        public int SortColumn { get; set; }

        public SortOrder SortOrder { get; set; }

        public ListViewColumnSorter(int sortColumn, SortOrder sortOrder)
        {
            SortColumn = sortColumn;
            SortOrder = sortOrder;
        }
        /// <summary>
        /// With SortOrder None, Compare returns 0 for every pair, leaving the order to the list.
        /// </summary>
        public ListViewColumnSorter() : this(0, SortOrder.None) { }

        /// <summary>Compares two fields</summary>
        /// <param name="x">First Object</param>
        /// <param name="y">Second Object</param>
        /// <returns></returns>
        public int Compare(object x, object y)
        {
            int result = 0;
            var itemX = (ListViewItem)x;                                            // This is a ListViewItem, with item.SubItems e.g. [0], [1]
            var itemY = (ListViewItem)y;                                            // This is a ListViewItem, with item.SubItems e.g. [0], [1]

            // Every item compared must carry a ListViewItemTag, or the cast throws.
            LogbookDataSet.LOGBOOKRow logEntryX = ((DxccReview.ListViewItemTag)itemX.Tag).Row;
            LogbookDataSet.LOGBOOKRow logEntryY = ((DxccReview.ListViewItemTag)itemY.Tag).Row;

            // Compare based on type.
            switch ((DxccReview.SubItemColumnId)SortColumn)
            {
                // Compares the full timestamp, whereas Time below compares only the time of day,
                // so 23:00 on one day sorts after 01:00 on a later day.
                case DxccReview.SubItemColumnId.Date:
                    DateTime dateTimeX = logEntryX.COL_TIME_ON;
                    DateTime dateTimeY = logEntryY.COL_TIME_ON;
                    if (dateTimeX < dateTimeY)
                    {
                        result = -1;
                    }
                    else if (dateTimeX > dateTimeY)
                    {
                        result = 1;
                    }
                    break;
                case DxccReview.SubItemColumnId.Time:
                    TimeSpan tsX = logEntryX.COL_TIME_ON.TimeOfDay;
                    TimeSpan tsY = logEntryY.COL_TIME_ON.TimeOfDay;
                    if (tsX < tsY)
                    {
                        result = -1;
                    }
                    else if (tsX > tsY)
                    {
                        result = 1;
                    }
                    break;
                case DxccReview.SubItemColumnId.Band:
                    // Bands are converted to a frequency so they sort numerically instead of by
                    // their text.
                    double bandX = Utilities.AdifBandToFrequency(logEntryX.COL_BAND);
                    double bandY = Utilities.AdifBandToFrequency(logEntryY.COL_BAND);
                    if (bandX < bandY)
                    {
                        result = -1;
                    }
                    else if (bandX > bandY)
                    {
                        result = 1;
                    }
                    break;
                case DxccReview.SubItemColumnId.Freq:
                    double freqX = logEntryX.COL_FREQ;
                    double freqY = logEntryY.COL_FREQ;
                    if (freqX < freqY)
                    {
                        result = -1;
                    }
                    else if (freqX > freqY)
                    {
                        result = 1;
                    }
                    break;
                case DxccReview.SubItemColumnId.Dxcc:
                    int dxccX = logEntryX.COL_DXCC;
                    int dxccY = logEntryY.COL_DXCC;
                    if (dxccX < dxccY)
                    {
                        result = -1;
                    }
                    else if (dxccX > dxccY)
                    {
                        result = 1;
                    }
                    break;
                case DxccReview.SubItemColumnId.Dxcc2:
                    // Parses the displayed text; listed items always have a non-negative looked-up
                    // DXCC, so this text is never blank.
                    int dxccX2 = int.Parse(itemX.SubItems[SortColumn].Text);
                    int dxccY2 = int.Parse(itemY.SubItems[SortColumn].Text);
                    if (dxccX2 < dxccY2)
                    {
                        result = -1;
                    }
                    else if (dxccX2 > dxccY2)
                    {
                        result = 1;
                    }
                    break;
                default:
                    // Callsign, Country and Country2 use string.Compare on the displayed text,
                    // which is culture-sensitive and case-sensitive.
                    result = string.Compare(itemX.SubItems[SortColumn].Text, itemY.SubItems[SortColumn].Text);
                    break;
            }

            // Ascending keeps the comparison result and Descending negates it, for example 1
            // becomes -1.
            if (SortOrder == SortOrder.Ascending)
            {
                return result;
            }

            if (SortOrder == SortOrder.Descending)
            {
                return -result;
            }

            // Any other SortOrder value treats every pair as equal.
            return 0;
        }
    }

    #endregion
}

/*
 * Shows one award's QSOs in a list view above a ten-column matrix of prefixes, one column per
 * leading digit, and keeps the selections of the two in step. On Load the list is filled from
 * award.QsoList, the matrix rows are built from award.PrefixLists, column headers are marked for
 * completeness and member presence, and a text of what is still missing is assembled for the QSOs
 * Needed button. Selecting a QSO selects its prefix cell, and selecting a filled cell selects the
 * list items with that prefix; two flags stop each handler from re-entering the other. Window
 * bounds, state, column widths, sort and splitter distance are restored by loadLayout during Load
 * and written back by SaveLayout on close, and the change handlers record layout only after the
 * initialized flag is set at the end of Load.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.ComponentModel;

namespace QuavaVan
{
    public partial class FistsAwardDetailsPrefix : Form
    {
        // Object required to output details to ADIF file.
        private readonly FistsAward award;

        // Details of the callsign that contacted the awards.
        private readonly Callsign callsign;

        // Source data for the log or ADIF file that has been chosen for checking for awards.
        private readonly FISTSLogConv.SourceDetails sourceDetails;

        /// <summary>
        /// Assigned in Load from FistsAwardDetailsPrefixSettings.Default before loadLayout runs;
        /// loadLayout and SaveLayout both read or write through it, so neither may be reached
        /// before that assignment.
        /// </summary>
        private QuavaVan.FistsAwards.FistsAwardDetailsPrefixSettings settings;

        // The following are declared here as they are displayed in the Properties window for setting native language display.
        private ColumnHeader colQsosEndTme;
        private Button btnClose;
        private Button btnCreateApplication;
        private SplitContainer scoPrefixes;
        private ListView lvwQsos;
        private ColumnHeader colQsosDate;
        private ColumnHeader colQsosStartTime;
        private ColumnHeader colQsosCallsign;
        private ColumnHeader colQsosBand;
        private ColumnHeader colQsosMemberNo;
        private ColumnHeader colQsosQth;
        private ColumnHeader colQsosName;
        private ColumnHeader colQsosPrefix;
        private ColumnHeader colQsosPoints;
        private Label lblQsoCount;
        private ColumnHeader colAlphaNumeric;
        /// <summary>
        /// Grid bound through prefixesBindingSource to the Prefixes table; columns 0 to 9 hold
        /// QsoDisplayWrapper objects for the prefixes worked under that digit, and slots with no
        /// QSO are empty cells whose value is DBNull.
        /// </summary>
        private DataGridView dgvPrefixes;
        private ToolTip toolTip;
        private HelpProvider helpProvider;
        private Button btnHelp;

        // Report on details of the items on the award, Percentage Complete & Number of QSOs
        private Label lblPercentageCompleteNumber;
        private Label lblNumberOfQsosNumber;
        private LinkLabel lblAwardRules;
        private Label lblPercentageComplete;
        /// <summary>
        /// Built in Load with one line per digit column that is still short of its row count, then
        /// given a heading and a footer; if it stays empty the award needs nothing more and
        /// btnQsosNeeded stays disabled.
        /// </summary>
        private string wantedSummary = string.Empty;

        /// <summary>
        /// False until the last step of Load, so the resize, move, column width, splitter and close
        /// handlers ignore the changes made while loadLayout and the data fill run; if Load throws
        /// before the end, the layout is not saved on close.
        /// </summary>
        private bool initialized = false;

        // Contextmenu for menu items that are applicable to the list of QSOs.
        private ContextMenuStrip cmsList;
        private ToolStripMenuItem tsmiCreateApplication;
        private ToolStripSeparator toolStripMenuItem1;
        private ToolStripMenuItem tsmiCopy;
        private ToolStripMenuItem tsmiSelectAll;

        // Contextmenu for menu items that are applicable to the prefix list.
        private ContextMenuStrip cmsListAlphaNumerics;
        private ToolStripMenuItem tsmiCreateApplicationPrefixes;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem toolStripMenuItem3;
        private ToolStripMenuItem toolStripMenuItem4;

        // Maintains the last sort parameters for the QSO list view.
        private bool lvwQsosLastSortColumnAscending = true;
        /// <summary>
        /// Last applied sort column and direction; ColumnClick and loadLayout update them and
        /// SaveLayout stores them so the same sort is reapplied next time.
        /// </summary>
        private FistsAwardQsosListColumnId lvwQsosLastSortColumnId = FistsAwardQsosListColumnId.Date;

        // Maintains the current state of column sorting for the QSO list view.
        private readonly bool[] lvwQsosColumnAscending =
        {
            true, false, false, false, false, false, false, false, false, false, false
        };

        // Set to true to indicate that chaning the selction of list view (lvwQsos) has been initiated by (dgvPrefixes)
        // to avoid infinite recursion.
        private bool lvwQsos_SelectedIndexChanging = false;

        // Set to true to indicate that dgvPrefixes has been initiated by (lvwQsos) to avoid
        // infinite recusion.
        private bool dgvPrefixes_SelectionChanging = false;

        // QSO selected from dgvPrefixes
        private FistsAwardQso dgvPrefixesSelectedQso = null;

        private ToolStripMenuItem tsmiViewQsoDetails;
        private ToolStripMenuItem tsmiViewQsoDetailsPrefixes;
        private Button btnViewQsoDetails;
        /// <summary>
        /// Bounds of the window in its Normal state, kept apart from Size and Location so that
        /// closing a maximized window still saves the restored size and position rather than the
        /// maximized ones.
        /// </summary>
        private System.Drawing.Size normalSize = new System.Drawing.Size(0,0);
        private System.Drawing.Point normalLocation = new System.Drawing.Point(0,0);
        /// <summary>
        /// Stays null until loadLayout restores saved widths or a column width changes after Load;
        /// SaveLayout writes whatever it holds.
        /// </summary>
        private int[] normalLvwQsosColumnWidths = null;
        private int[] initialLvwQsosColumnWidths = null;
        /// <summary>
        /// -1 means no distance is known yet, the same marker the settings use for a splitter
        /// distance that was never saved.
        /// </summary>
        private int normalScoPrefixesSplitterDistance = -1;
        private int[] initialDgvPrefixesColumnWidths = null;
        private int[] normalDgvPrefixesColumnWidths = null;
        private PrefixesDataSet prefixesDataSet;
        private DataGridViewTextBoxColumn number0DataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn number1DataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn number2DataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn number3DataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn number4DataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn number5DataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn number6DataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn number7DataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn number8DataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn number9DataGridViewTextBoxColumn;
        private BindingSource prefixesBindingSource;
        /// <summary>
        /// Set by the Enter handlers of the two lists; it selects which list btnViewQsoDetails acts
        /// on and how enableControls decides whether that button is enabled, and while it is null
        /// the button stays off.
        /// </summary>
        private Control lastList = null;  // Refers to either lvwQsos or dgvPrefixes.
        private Button btnQsosNeeded;

        /// <summary>
        /// Used by the public constructor so InitializeComponent builds every control before the
        /// award, callsign and source details are stored.
        /// </summary>
        private FistsAwardDetailsPrefix()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Only stores the three objects; no data is read until Load, which dereferences award
        /// throughout, so award must not be null.
        /// </summary>
        public FistsAwardDetailsPrefix(
            FistsAward award,
            Callsign callsign,
            FISTSLogConv.SourceDetails sourceDetails)
            : this()
        {
            this.award = award;
            this.callsign = callsign;
            this.sourceDetails = sourceDetails;
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            try
            {
                // Closing raises FormClosed, which saves the layout if Load completed.
                Close();
            }
            catch(Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        /// <summary>
        /// Sets title and help, loads settings and layout, fills the QSO list, then builds the
        /// prefix matrix column by column, adds its rows, sets tooltips and the summary labels, and
        /// finally sets initialized.
        /// </summary>
        private void FistsAwardQsoList_Load(object sender, EventArgs e)
        {
            try
            {
                // Get the Award Title depending upon whether an OSO, OTO or OBO has been selected.
                Text = "FISTS Award QSO List : " + award.Title;

                // Set up for help.  Help is specified in the properties of this dialogue.
                helpProvider.HelpNamespace = Utilities.HelpPath;

                settings = QuavaVan.FistsAwards.FistsAwardDetailsPrefixSettings.Default;

                // All ten column flags are combined so each list item fills a sub-item for every
                // column the designer created.
                FistsAwardQsosListColumnId listViewColumns =
                    FistsAwardQsosListColumnId.Date
                    | FistsAwardQsosListColumnId.Start
                    | FistsAwardQsosListColumnId.End
                    | FistsAwardQsosListColumnId.Callsign
                    | FistsAwardQsosListColumnId.Band
                    | FistsAwardQsosListColumnId.Member
                    | FistsAwardQsosListColumnId.Name
                    | FistsAwardQsosListColumnId.Qth
                    | FistsAwardQsosListColumnId.Prefix
                    | FistsAwardQsosListColumnId.Points;

                // Removes the sample row the designer placed in the list before the real QSOs are
                // added.
                lvwQsos.Items.Clear();

                {
                    // Tag each list view column with its corresponding id.
                    int i = 0;
                    // The tag order must match the column order set in the designer; ColumnClick
                    // and CopyLvwQsosToClipboard cast each Tag back to its id to choose the sort
                    // key and the clipboard formatting.
                    lvwQsos.Columns[i++].Tag = FistsAwardQsosListColumnId.Date;
                    lvwQsos.Columns[i++].Tag = FistsAwardQsosListColumnId.Start;
                    lvwQsos.Columns[i++].Tag = FistsAwardQsosListColumnId.End;
                    lvwQsos.Columns[i++].Tag = FistsAwardQsosListColumnId.Callsign;
                    lvwQsos.Columns[i++].Tag = FistsAwardQsosListColumnId.Band;
                    lvwQsos.Columns[i++].Tag = FistsAwardQsosListColumnId.Member;
                    lvwQsos.Columns[i++].Tag = FistsAwardQsosListColumnId.Name;
                    lvwQsos.Columns[i++].Tag = FistsAwardQsosListColumnId.Qth;
                    lvwQsos.Columns[i++].Tag = FistsAwardQsosListColumnId.Prefix;
                    lvwQsos.Columns[i++].Tag = FistsAwardQsosListColumnId.Points;
                }

                // Remember initial column widths in case user does not want to save layout
                initialLvwQsosColumnWidths = new int[lvwQsos.Columns.Count];
                for (int i = 0; i < lvwQsos.Columns.Count; i++)
                {
                    // Captures the designer widths before loadLayout may overwrite them with saved
                    // ones.
                    initialLvwQsosColumnWidths[i] = lvwQsos.Columns[i].Width;
                }

                // Run before the items are added so that any saved sorter is already assigned to
                // the list when the QSOs are inserted.
                loadLayout();
                foreach(FistsAwardQso qso in award.QsoList)
                {
                    // One list item per QSO, in the order of award.QsoList.
                    lvwQsos.Items.Add(new FistsAwardQsosListViewItem(qso, listViewColumns));
                }

                // Since new items have been added to the list, need to ensure the correct sort is applied.
                lvwQsos.Focus();

                // Set up data grid of Prefixes.

                // Determine the maximum number of rows required.

                int rows = award.PointsRequired / 10;

                // Create an array into which all the prefix objects will be referenced.
                object[][] data = new object[rows][];

                // Set member arrays to be of length 10.
                for (int i = 0; i < rows; i++)
                {
                    // Rows come from award.PointsRequired / 10 with integer division, so 100 gives
                    // 10 rows and 95 gives 9; each row has one slot per digit 0 to 9, and a slot
                    // stays null until a QSO is placed in it.
                    data[i] = new object[10];
                }

                // For column headers where all prefixes have been worked to completion, set the font to bold.
                DataGridViewCellStyle headerFonts = dgvPrefixes.DefaultCellStyle.Clone();
                // The default cell style is cloned so that making the font bold affects only the
                // headers of completed columns, not every cell in the grid.
                headerFonts.Font = new System.Drawing.Font(headerFonts.Font, System.Drawing.FontStyle.Bold);

                // For column headers where all prefixes have been worked to completion, set the background color
                // of the column to light blue.
                DataGridViewCellStyle columnStyle = dgvPrefixes.DefaultCellStyle.Clone();
                // One cloned style is shared by every completed column, so changing it later
                // changes all of them together.
                columnStyle.BackColor = System.Drawing.Color.LightBlue;

                // Assumes award.PrefixLists has an entry for each digit 0 to 9, matching the ten
                // grid columns.
                for (int i = 0; i < 10; i++)
                {
                    // Obtain the sorted list of prefixes for the number.
                    SortedDictionary<string, FistsAwardQso> numberQsos =
                        award.PrefixLists[i].PrefixChars;

                    // Column index i stands for digit i because the designer added number0 to
                    // number9 in that order.
                    DataGridViewColumn column = dgvPrefixes.Columns[i];

                    if (award.PrefixLists[i].IncludesFistsQso)
                    {
                        // Marks a digit whose list includes a FISTS QSO, so header "3" becomes
                        // "*3"; the null-conditional call keeps a missing header value from
                        // throwing.
                        column.HeaderCell.Value = "*" + column.HeaderCell.Value?.ToString();
                    }

                    // If cou t matches total number required then is complete, set column to bold and highlight
                    if (numberQsos.Count == rows)
                    {
                        // A column counts as complete when its prefix count equals the row count,
                        // for example 10 prefixes against 10 rows; with 0 rows every column
                        // qualifies.
                        column.HeaderCell.Style = headerFonts;
                        column.DefaultCellStyle = columnStyle;
                    }

                    // Counts QSOs in this digit's list with a positive member number, but only
                    // when the list is flagged as including a FISTS QSO; otherwise the count stays
                    // 0.
                    int memberCount = 0;
                    if (award.PrefixLists[i].IncludesFistsQso)
                    {
                        foreach (FistsAwardQso qso2 in award.PrefixLists[i].PrefixChars.Values)
                        {
                            if (qso2.MemberNo > 0)
                            {
                                memberCount++;
                            }
                        }
                    }

                    // For example 7 prefixes out of 10 rows with one member gives "7 out of 10
                    // prefixes.  1 is a FISTS member".
                    column.HeaderCell.ToolTipText = string.Format(
                        "{0} out of {1} prefixes.  {2} {3}",
                        numberQsos.Count.ToString(),
                        rows.ToString(),
                        memberCount,
                        memberCount == 1 ? "is a FISTS member" : "are FISTS members");

                    // Set up text of wanted results for all endorsements to be completed.
                    if (numberQsos.Count < rows)
                    {
                        // With 10 rows and 7 prefixes for digit 4 this adds a line asking for 3
                        // more prefixes with "4" as the first number, and when memberCount is 0 it
                        // adds the clause requiring at least one FISTS member.
                        wantedSummary +=
                            string.Format("- {0} more unique prefixes with a \"{1}\" as the first number " +
                                "in the prefix{2}.\r\n",
                                (rows - numberQsos.Count).ToString(),
                                i.ToString(),
                                memberCount == 0 ? " of which at least one must be a FISTS member" : string.Empty);
                    }
                    // Row index for this column; entries are placed top-down in the sorted key
                    // order of PrefixChars, so row j holds the j-th prefix in that order and rows
                    // past the count stay null.
                    int j = 0;
                    foreach (FistsAwardQso qso in numberQsos.Values)
                    {
                        // The wrapper lets the grid show the marker and prefix through its
                        // ToString while the QSO itself stays reachable from the cell.
                        QsoDisplayWrapper displayWrapper =
                            new QsoDisplayWrapper
                            {
                                Qso = qso
                            };
                        data[j++][i] = displayWrapper;
                    }
                }

                if (wantedSummary.Length > 0)
                {
                    // The award's own start date is used unless it is DateTime.MinValue, in which
                    // case the group's ValidFrom is used instead.
                    DateTime validFromDate = award.ValidFrom;
                    if (validFromDate == DateTime.MinValue)
                    {
                         validFromDate = award.Group.ValidFrom;
                    }
                    wantedSummary += "\r\nQSOs on or after " + validFromDate.ToLongDateString() + " that include Name and QTH";
                    // The heading is prepended only after all digit lines are gathered, so the
                    // per-digit lines keep their order beneath it.
                    wantedSummary = "What you need to complete the " + award.Title + " is:\r\n\r\n" + wantedSummary;
                    // Enabled only here, so the button becomes usable only when at least one
                    // column is incomplete.
                    btnQsosNeeded.Enabled = true;
                }

                // Load the fields for each number into the data grid view.
                for (int i = 0; i < rows; i++)
                {
                    // Each row array becomes one table row; null slots give empty cells, which the
                    // selection handler meets as DBNull.
                    prefixesDataSet.Prefixes.Rows.Add(data[i]);
                }

                // Remember initial column widths in case user does not want to save layout
                initialDgvPrefixesColumnWidths = new int[dgvPrefixes.Columns.Count];
                for (int i = 0; i < dgvPrefixes.Columns.Count; i++)
                {
                    // Taken after the rows are bound, so these are the widths in force before the
                    // user changes anything.
                    initialDgvPrefixesColumnWidths[i] = dgvPrefixes.Columns[i].Width;
                }

                // Assign tooltips to each cell that has a valid value.
                for (int i = 0; i < rows; i++)
                {
                    for (int k = 0; k < 10; k++)
                    {
                        // Only filled slots get a tooltip; grid row i lines up with data[i]
                        // because rows were added in order to an empty table.
                        if (data[i][k] != null)
                        {
                            DataGridViewCell cell = dgvPrefixes.Rows[i].Cells[k];
                            // The tooltip shows the full callsign, while the cell itself shows
                            // only the marker and prefix.
                            cell.ToolTipText = ((QsoDisplayWrapper)data[i][k]).Qso.Callsign.ToString();
                        }
                    }
                }

                // Report number of QSOs on the form and percentage complete.
                lblNumberOfQsosNumber.Text = award.QsoList.Count.ToString();
                // The cast truncates, so a progress of 87.9 is shown as "87%".
                lblPercentageCompleteNumber.Text = ((int)award.Progress).ToString() + "%";

                // The tooltip is built from the group's URL.
                toolTip.SetToolTip(lblAwardRules, "Go to the Award's rules at " + award.Group.WebUrl);

                // Sets the initial enabled state of the list and the action buttons from the award
                // and the current selection.
                enableControls(true);

                // Must be the last operation to prewent update of column widths during form set-up
                initialized = true;
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        /// <summary>
        /// Each column keeps its own direction flag, toggled before sorting; Date starts true and
        /// the rest false, so a first click on Date sorts descending and a first click on any other
        /// column sorts ascending.
        /// </summary>
        private void lvwQsos_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            try
            {
                ColumnHeader column = lvwQsos.Columns[e.Column];
                FistsAwardQsosListColumnId id = (FistsAwardQsosListColumnId)column.Tag;

                // Toggle the sorting of the values in the selected column.
                lvwQsosColumnAscending[e.Column] = !lvwQsosColumnAscending[e.Column];

                // Assigning a new comparer makes the list view re-sort its items at once.
                lvwQsos.ListViewItemSorter =
                    new FistsAwardQsosListViewItemComparer(
                        id,
                        lvwQsosColumnAscending[e.Column]);

                // Recorded so SaveLayout can store the sort that is actually in effect.
                lvwQsosLastSortColumnAscending = lvwQsosColumnAscending[e.Column];

                lvwQsosLastSortColumnId = id;
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        /// <summary>
        /// Opens the application dialog modally for this award, callsign and source; the finally
        /// block restores the controls and cursor even if the dialog throws.
        /// </summary>
        private void btnCreateApplication_Click(object sender, EventArgs e)
        {
            try
            {
                // Disable controls whilst processing.
                enableControls(false);
                Cursor = Cursors.WaitCursor;

                using (FistsAwardCreateApplication dlg =
                    new FistsAwardCreateApplication(
                        award,
                        callsign,
                        sourceDetails))
                {
                    dlg.ShowDialog();
                }
            }
            catch(Exception ex)
            {
                Logger.Log2Box(ex);
            }
            finally
            {
                enableControls(true);
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// With false it switches the list and both action buttons off; with true it recomputes
        /// them from the award and the current selection.
        /// </summary>
        private void enableControls(bool enable)
        {
            if (enable)
            {
                lvwQsos.Enabled = true;
                // Applying is allowed when the award is achieved, or for any award when the global
                // override in Utilities is on.
                btnCreateApplication.Enabled = (award != null && (award.Achieved || Utilities.AlwaysEnableFistsAwardCreateApplicationButtons));
                // For the grid the single selected cell must also have text; an empty cell holds
                // DBNull, whose ToString is empty, so the button stays off for it.
                btnViewQsoDetails.Enabled =
                    (lastList == lvwQsos && lvwQsos.SelectedItems.Count == 1)
                    || (lastList == dgvPrefixes && dgvPrefixes.SelectedCells.Count == 1 && dgvPrefixes.SelectedCells[0].Value.ToString().Length > 0);
            }
            else
            {
                lvwQsos.Enabled = false;
                btnCreateApplication.Enabled = false;
                btnViewQsoDetails.Enabled = false;
            }
        }

        /// <summary>
        /// Mirrors a single list selection onto the grid by finding the first cell whose text
        /// equals the QSO's marker and prefix.
        /// </summary>
        private void lvwQsos_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Stop infinite recursion.
                if (!dgvPrefixes_SelectionChanging)
                {
                    // Set while this handler changes the grid so that
                    // dgvPrefixes_SelectionChanged, fired by those changes, skips its own work.
                    lvwQsos_SelectedIndexChanging = true;

                    if (lvwQsos.SelectedItems.Count == 1)
                    {
                        FistsAwardQso qso = ((FistsAwardQsosListViewItem)lvwQsos.SelectedItems[0]).Qso;
                        // Builds the same text QsoDisplayWrapper.ToString produces, so a member
                        // QSO with prefix "AB1" is matched as "*AB1" and a non-member one as "
                        // AB1".
                        string prefix = ((qso.MemberNo > 0) ? "*" : " ") + qso.Callsign.Prefix;
                        bool cellIsSelected = false;
                        foreach (DataGridViewRow row in dgvPrefixes.Rows)
                        {
                            // Each row is deselected as the scan reaches it, so the earlier grid
                            // selection is replaced.
                            row.Selected = false;
                            foreach (DataGridViewCell cell in row.Cells)
                            {
                                // Once one cell matches, cellIsSelected stops any further match;
                                // empty cells give empty text and cannot match.
                                if (!cellIsSelected && cell.Value.ToString() == prefix)
                                {
                                    cell.Selected = true;
                                    if (!cell.Displayed)
                                    {
                                        // Scrolls the grid so the matched cell comes into view
                                        // when it was outside the visible area.
                                        dgvPrefixes.FirstDisplayedScrollingRowIndex = cell.RowIndex;
                                        dgvPrefixes.FirstDisplayedScrollingColumnIndex = cell.ColumnIndex;
                                    }
                                    cellIsSelected = true;
                                    // Kept for the grid's View QSO Details actions.
                                    dgvPrefixesSelectedQso = qso;
                                }
                            }
                        }
                    }
                    // Refreshes the button states after the list and grid selections have changed.
                    enableControls(true);
                    lvwQsos_SelectedIndexChanging = false;
                }
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        /// <summary>
        /// Mirrors a single filled grid cell onto the list by selecting every QSO whose prefix
        /// equals the cell's prefix.
        /// </summary>
        private void dgvPrefixes_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                // Stop infinite recursion.
                if (!lvwQsos_SelectedIndexChanging)
                {
                    // Set while this handler changes the list so lvwQsos_SelectedIndexChanged
                    // skips its work.
                    dgvPrefixes_SelectionChanging = true;
                    // Cleared first, so any selection other than one filled cell leaves no QSO for
                    // the grid's View QSO Details.
                    dgvPrefixesSelectedQso = null;

                    if (dgvPrefixes.SelectedCells.Count == 1)
                    {
                        // Determine the prefix associated with the selected cell.
                        object o1 = dgvPrefixes.SelectedCells[0].Value;
                        // Empty cells hold DBNull and are skipped, leaving the list selection as
                        // it was.
                        if (o1.GetType() != typeof(System.DBNull))
                        {
                            // Drops the leading star or space marker added by QsoDisplayWrapper,
                            // so "*AB1" becomes "AB1".
                            string prefix = o1.ToString().Substring(1);
                            // Redrawing is suspended while every item is checked and selected or
                            // deselected.
                            lvwQsos.BeginUpdate();
                            for (int i = 0; i < lvwQsos.Items.Count; i++)
                            {
                                FistsAwardQsosListViewItem item = (FistsAwardQsosListViewItem)lvwQsos.Items[i];
                                // Every item with the prefix is selected and all others
                                // deselected; when several match, the stored QSO ends up being the
                                // last match in list order.
                                if (item.Qso.Callsign.Prefix == prefix)
                                {
                                    item.EnsureVisible();
                                    item.Selected = true;
                                    dgvPrefixesSelectedQso = item.Qso;
                                }
                                else
                                {
                                    item.Selected = false;
                                }
                            }
                            lvwQsos.EndUpdate();
                        }
                    }
                    enableControls(true);
                    dgvPrefixes_SelectionChanging = false;
                }
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            try
            {
                // Uses the help file path set in Load and the topic navigator and keyword set on
                // this form in the designer.
                Help.ShowHelp(this, helpProvider.HelpNamespace, helpProvider.GetHelpNavigator(this), helpProvider.GetHelpKeyword(this));
            }
            catch(Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        /// <summary>
        /// Open the web page for the award's rules.
        /// </summary>
        private void lblAwardRules_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Opens the rules page from award.WebUrl in a browser window.
            Utilities.OpenBrowserWindow(award.WebUrl);
        }

        /// <summary>
        /// KeyPreview is on, so the form sees these keys before the focused control does.
        /// </summary>
        private void FistsAwardDetailsPrefix_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Control)
                {
                    if (e.KeyCode == Keys.A)
                    {
                        // Ctrl+A and Ctrl+C act on the grid only when it has focus; otherwise they
                        // act on the QSO list and move focus to it.
                        if (dgvPrefixes.Focused)
                        {
                            SelectAllDgvPrefixes();
                        }
                        else
                        {
                            SelectAllLvwQsos();
                            lvwQsos.Focus();
                        }
                    }
                    else if (e.KeyCode == Keys.C)
                    {
                        if (dgvPrefixes.Focused)
                        {
                            copyDgvPrefixesToClipboard();
                        }
                        else
                        {
                            CopyLvwQsosToClipboard();
                            lvwQsos.Focus();
                        }
                    }
                }
                else if (e.KeyCode == Keys.F4)
                {
                    // F4 opens QSO details only when the button is enabled, so it follows the same
                    // selection rules as the button.
                    if (btnViewQsoDetails.Enabled)
                    {
                        btnViewQsoDetails.PerformClick();
                    }
                }
            }
            catch(Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        /// <summary>
        /// Both context menus use this handler, so each opening refreshes the items of both menus.
        /// </summary>
        private void cmsList_Opening(object sender, CancelEventArgs e)
        {
            try
            {
                tsmiCreateApplication.Enabled = btnCreateApplication.Enabled;
                // Viewing needs exactly one selected QSO, while copying needs at least one.
                tsmiViewQsoDetails.Enabled = (lvwQsos.SelectedItems.Count == 1);
                tsmiCopy.Enabled = (lvwQsos.SelectedItems.Count > 0);
                tsmiCreateApplicationPrefixes.Enabled = btnCreateApplication.Enabled;
                // The grid's view item depends on a QSO having been found by one of the selection
                // handlers.
                tsmiViewQsoDetailsPrefixes.Enabled = (dgvPrefixesSelectedQso != null);
            }
            catch(Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        private void tsmiCreateApplication_Click(object sender, EventArgs e)
        {
            try
            {
                // Going through the button keeps one enable rule and one handler for applying.
                if (btnCreateApplication.Enabled)
                {
                    btnCreateApplication.PerformClick();
                }
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        private void tsmiCopy_Click(object sender, EventArgs e)
        {
            try
            {
                // Determine which component's context menu has called this code.
                ToolStripMenuItem tsmi = (ToolStripMenuItem)sender;
                // Both Copy items share this handler; the owning menu tells which list the copy is
                // for.
                if (tsmi.Owner == cmsList)
                {
                    CopyLvwQsosToClipboard();
                }
                else
                {
                    copyDgvPrefixesToClipboard();
                }
            }
            catch(Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        private void tsmiSelectAll_Click(object sender, EventArgs e)
        {
            try
            {
                // Determine which component's context menu has called this code.
                ToolStripMenuItem tsmi = (ToolStripMenuItem)sender;
                // Both Select All items share this handler; the owning menu decides which list is
                // selected.
                if (tsmi.Owner == cmsList)
                {
                    SelectAllLvwQsos();
                }
                else
                {
                    SelectAllDgvPrefixes();
                }
            }
            catch(Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        /// <summary>
        /// Selects all the items in the QSO list view.
        /// </summary>
        private void SelectAllLvwQsos()
        {
            // Redrawing is suspended so that selecting many items is not drawn item by item.
            lvwQsos.BeginUpdate();
            foreach (ListViewItem i in lvwQsos.Items)
            {
                if (!i.Selected)
                {
                    i.Selected = true;
                }
            }
            lvwQsos.EndUpdate();
        }

        /// <summary>
        /// Writes a header line of column titles and then one tab-separated line per selected item
        /// in list order, placing the text on the clipboard.
        /// </summary>
        private void CopyLvwQsosToClipboard()
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                // Initial capacity assumes about 256 characters per selected row.
                StringBuilder sb = new StringBuilder(lvwQsos.SelectedItems.Count * 256);

                bool utc = Utilities.DisplayUtc;

                // First output a list of all the columns selected.
                bool firstColumn = true;
                // Column ids are collected in display order so each sub-item in the row loop can
                // be matched to its column by position.
                FistsAwardQsosListColumnId[] selectedColumnIds = new FistsAwardQsosListColumnId[lvwQsos.Columns.Count];
                int m = 0;
                foreach (ColumnHeader column in lvwQsos.Columns)
                {
                    if (!firstColumn)
                    {
                        sb.Append('\t');
                    }
                    else
                    {
                        firstColumn = false;
                    }
                    sb.Append(column.Text);
                    selectedColumnIds[m++] = (FistsAwardQsosListColumnId)column.Tag;
                }

                sb.Append("\r\n");

                foreach (FistsAwardQsosListViewItem item in lvwQsos.Items)
                {
                    if (item.Selected)
                    {
                        // Output each row of data to the clipboard.
                        m = 0;
                        firstColumn = true;
                        foreach (ListViewItem.ListViewSubItem subItem in item.SubItems)
                        {
                            if (!firstColumn)
                            {
                                sb.Append('\t');
                            }
                            else
                            {
                                firstColumn = false;
                            }
                            string value;
                            // Date, start and end are rebuilt from the QSO timestamps in a fixed
                            // format, in UTC or local time according to Utilities.DisplayUtc;
                            // other columns take their display text.
                            switch (selectedColumnIds[m])
                            {
                            case FistsAwardQsosListColumnId.Date:
                                // Formatted as year/month/day with four-digit year.
                                value = utc ? item.Qso.StartTime.ToString("yyyy/MM/dd")
                                        : item.Qso.StartTime.ToLocalTime().ToString("yyyy/MM/dd");
                                break;
                            case FistsAwardQsosListColumnId.Start:
                                value = utc ? item.Qso.StartTime.ToString("HH:mm:ss")
                                        : item.Qso.StartTime.ToLocalTime().ToString("HH:mm:ss");
                                break;
                            case FistsAwardQsosListColumnId.End:
                                value = utc ? item.Qso.EndTime.ToString("HH:mm:ss")
                                        : item.Qso.EndTime.ToLocalTime().ToString("HH:mm:ss");
                                break;
                            default:
                                value = subItem.Text;
                                break;
                            }

                            // Tabs and line breaks are removed from values so they cannot break
                            // the tab-separated columns or the row lines.
                            sb.Append(value.Replace("\t", "").Replace("\r", "").Replace("\n", ""));
                            m++;
                        }
                        sb.Append("\r\n");
                    }
                }
                Clipboard.Clear();
                // The copy flag keeps the text on the clipboard after the form closes, and the
                // call retries twice at 100 ms intervals if the clipboard is busy.
                Clipboard.SetDataObject(sb.ToString(), true, 2, 100);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Selects all the items in the prefixe matrix.
        /// </summary>
        private void SelectAllDgvPrefixes()
        {
            // Selecting whole rows selects every cell in the matrix.
            foreach (DataGridViewRow row in dgvPrefixes.Rows)
            {
                if (!row.Selected)
                {
                    row.Selected = true;
                }
            }
        }

        /// <summary>
        /// Writes the header texts, including any "*" marker, and then every row that has at least
        /// one selected cell, in full with all ten cells and tab separators.
        /// </summary>
        private void copyDgvPrefixesToClipboard()
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                StringBuilder sb = new StringBuilder(dgvPrefixes.Rows.Count * 256);

                // First output a list of all the columns selected.
                bool firstColumn = true;
                foreach (DataGridViewColumn column in dgvPrefixes.Columns)
                {
                    if (!firstColumn)
                    {
                        sb.Append('\t');
                    }
                    else
                    {
                        firstColumn = false;
                    }
                    sb.Append(column.HeaderText);
                }
                sb.Append("\r\n");

                // Each row is built in sb2 first and appended only if one of its cells was
                // selected.
                StringBuilder sb2 = new StringBuilder(256);

                // Now output each selected row to the clipboard.
                foreach (DataGridViewRow row in dgvPrefixes.Rows)
                {
                    bool cellOutput = false;
                    firstColumn = true;
                    // Resetting the length reuses the same buffer for every row.
                    sb2.Length = 0;
                    foreach (DataGridViewCell cell in row.Cells)
                    {
                        if (cell.Selected)
                        {
                            cellOutput = true;
                        }

                        if (!firstColumn)
                        {
                            sb2.Append('\t');
                        }
                        else
                        {
                            firstColumn = false;
                        }
                        // Empty cells hold DBNull, whose text is empty, so an empty slot leaves an
                        // empty field between tabs.
                        sb2.Append(cell.Value.ToString().Replace("\t", "").Replace("\r", "").Replace("\n", ""));
                    }

                    sb2.Append("\r\n");

                    // If any of the cells in the column were output, add to the clipboard.
                    if (cellOutput)
                    {
                        sb.Append(sb2);
                    }
                }
                Clipboard.Clear();
                Clipboard.SetDataObject(sb.ToString(), true, 2, 100);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Writes the Normal-state bounds, column widths, sort and splitter distance rather than
        /// the current ones, while the window state itself is saved as it is.
        /// </summary>
        private void SaveLayout()
        {
            settings.FistsAwardDetailsPrefixSize = normalSize;
            settings.FistsAwardDetailsPrefixLocation = normalLocation;
            settings.FistsAwardDetailsPrefixWindowState = WindowState;
            settings.LvwQsosColumnWidths = normalLvwQsosColumnWidths;
            settings.LvwQsosSortColumnAscending = lvwQsosLastSortColumnAscending;
            settings.LvwQsosSortColumnId = (int)lvwQsosLastSortColumnId;
            settings.ScoPrefixesSplitterDistance = normalScoPrefixesSplitterDistance;
            settings.DgvPrefixesColumnWidths = normalDgvPrefixesColumnWidths;
            settings.Save();
        }

        /// <summary>
        /// Restores the saved layout; a saved size of -1 by -1 means nothing was stored, and then
        /// only the current bounds are captured as normal values.
        /// </summary>
        private void loadLayout()
        {
            System.Drawing.Size initSize = settings.FistsAwardDetailsPrefixSize;
            System.Drawing.Point initLocation = settings.FistsAwardDetailsPrefixLocation;

            ///////////////////////////////////////////////////////////////////////////////////////////////
            // Restore the layout of the window.
            FormWindowState windowState = settings.FistsAwardDetailsPrefixWindowState;    // Need to save state if restoring size and location else maximized mode is lost
            // In this case column widths, sort, grid widths and window state are not restored, and
            // the designer values stay in effect.
            if (initSize.Height == -1 && initSize.Width == -1)
            {
                normalSize = Size;
                normalLocation = Location;
            }
            else
            {
                // Size and location are set before the window state so a restored maximized window
                // remembers these bounds for when it is restored.
                Size = initSize;
                Location = initLocation;

                // Now the columns of the list view
                if (settings.LvwQsosColumnWidths != null)
                {
                    lvwQsos.BeginUpdate();
                    // Stops at the shorter of the saved array and the real column list, so a saved
                    // array of 12 widths sets only the 10 existing columns.
                    for (int i = 0; i < settings.LvwQsosColumnWidths.Length && i < lvwQsos.Columns.Count; i++)
                    {
                        lvwQsos.Columns[i].Width = settings.LvwQsosColumnWidths[i];
                    }
                    lvwQsos.EndUpdate();
                }

                try
                {
                    // And the sort order - but only if previously saved.
                    if (settings.LvwQsosSortColumnId >= 0)
                    {
                        lvwQsosLastSortColumnAscending = settings.LvwQsosSortColumnAscending;
                        lvwQsosLastSortColumnId = (FistsAwardQsosListColumnId)settings.LvwQsosSortColumnId;
                        lvwQsos.ListViewItemSorter =
                            new FistsAwardQsosListViewItemComparer(lvwQsosLastSortColumnId, lvwQsosLastSortColumnAscending);
                    }
                }
                catch( Exception ex) 
                {
                    Logger.Log2(ex);
                }

                // Now the prefixes matrix
                if (settings.DgvPrefixesColumnWidths != null)
                {
                    for (int i = 0; i < settings.DgvPrefixesColumnWidths.Length && i < dgvPrefixes.Columns.Count; i++)
                    {
                        // Also limited to the smaller of the saved and actual column counts.
                        dgvPrefixes.Columns[i].Width = settings.DgvPrefixesColumnWidths[i];
                    }
                }

                // Force normal form size so that normal position and size are correct when window is maximized.
                normalSize = Size;
                normalLocation = Location;

                // Captured now so SaveLayout has widths to write even if the user changes none.
                normalLvwQsosColumnWidths = new int[lvwQsos.Columns.Count];
                for (int i = 0; i < lvwQsos.Columns.Count; i++)
                {
                    normalLvwQsosColumnWidths[i] = lvwQsos.Columns[i].Width;
                }

                normalDgvPrefixesColumnWidths = new int[dgvPrefixes.Columns.Count];
                for (int i = 0; i < dgvPrefixes.Columns.Count; i++)
                {
                    normalDgvPrefixesColumnWidths[i] = dgvPrefixes.Columns[i].Width;
                }

                // Moved here to ensure swindow size and location are loaded before attempting
                // to restore maximized state.
                if (windowState != FormWindowState.Minimized)
                {
                    // A saved minimized state is not applied, so the form opens in the Normal or
                    // Maximized state.
                    WindowState = windowState;
                }
            }

            // Note that splitter distance cannot be set earlier as it affects the upper limit for
            // Form.Size, Panel1.Size & Panel2.Size.
            if (settings.ScoPrefixesSplitterDistance == -1)
            {
                // No saved distance, so the designer value of the splitter becomes the normal one.
                normalScoPrefixesSplitterDistance = scoPrefixes.SplitterDistance;
            }
            else
            {
                // A saved value of 200 sets the splitter to 200, and the value read back is stored
                // in case the control adjusted it.
                scoPrefixes.SplitterDistance = settings.ScoPrefixesSplitterDistance;
                normalScoPrefixesSplitterDistance = scoPrefixes.SplitterDistance;
            }
        }

        /// <summary>
        /// The bounds are recorded only in the Normal state, so maximizing does not replace the
        /// restored size and position.
        /// </summary>
        private void FistsAwardDetailsPrefix_ResizeEnd(object sender, EventArgs e)
        {
            try
            {
                if (initialized)
                {
                    if (WindowState == FormWindowState.Normal)
                    {
                        // Record the new position as normal position.
                        normalSize = Size;
                        normalLocation = Location;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Log2(ex);
            }
        }

        private void FistsAwardDetailsPrefix_LocationChanged(object sender, EventArgs e)
        {
            try
            {
                // Location changes during Load or while maximized or minimized are ignored for the
                // same reason as in ResizeEnd.
                if (initialized)
                {
                    if (WindowState == FormWindowState.Normal)
                    {
                        // Record the new position as normal position.
                        normalSize = Size;
                        normalLocation = Location;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Log2(ex);
            }
        }

        private void lvwQsos_ColumnWidthChanged(object sender, ColumnWidthChangedEventArgs e)
        {
            try
            {
                if (initialized)
                {
                    // Widths are recorded in the Normal and Maximized states but not while
                    // minimized.
                    if (WindowState == FormWindowState.Normal || WindowState == FormWindowState.Maximized)
                    {
                        // A new array is made in the Normal state or when none exists; while
                        // maximized the existing array is reused and overwritten.
                        if (WindowState == FormWindowState.Normal || normalLvwQsosColumnWidths == null)
                        {
                            normalLvwQsosColumnWidths = new int[lvwQsos.Columns.Count];
                        }

                        for (int i = 0; i < lvwQsos.Columns.Count; i++)
                        {
                            normalLvwQsosColumnWidths[i] = lvwQsos.Columns[i].Width;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Log2(ex);
            }
        }

        private void FistsAwardDetailsPrefix_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                // Layout is saved only if Load reached its last step.
                if (initialized)
                {
                    SaveLayout();
                }
            }
            catch (Exception ex)
            {
                Logger.Log2(ex);
            }
        }

        private void scoPrefixes_SplitterMoved(object sender, SplitterEventArgs e)
        {
            try
            {
                if (initialized)
                {
                    if (WindowState == FormWindowState.Normal || WindowState == FormWindowState.Maximized)
                    {
                        // The splitter is horizontal, so its position is the Y coordinate of the
                        // split.
                        normalScoPrefixesSplitterDistance = e.SplitY;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Log2(ex);
            }
        }

        private void dgvPrefixes_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            try
            {
                if (initialized)
                {
                    if (WindowState == FormWindowState.Normal || WindowState == FormWindowState.Maximized)
                    {
                        // Every column width is recopied, not just the one that changed.
                        normalDgvPrefixesColumnWidths = new int[dgvPrefixes.Columns.Count];

                        for (int i = 0; i < dgvPrefixes.Columns.Count; i++)
                        {
                            normalDgvPrefixesColumnWidths[i] = dgvPrefixes.Columns[i].Width;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Log2(ex);
            }
        }

        private void lvwQsos_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                DisplayQsoDetails();
            }
            catch(Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        private void tsmiViewQsoDetails_Click(object sender, EventArgs e)
        {
            try
            {
                DisplayQsoDetails();
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        /// <summary>
        /// Opens a modeless details window for the single selected QSO, so several windows can be
        /// open while this form stays usable.
        /// </summary>
        private void DisplayQsoDetails()
        {
            if (lvwQsos.SelectedItems.Count == 1)
            {
                try
                {
                    Cursor = Cursors.WaitCursor;
                    // Controls are disabled only while the window is created and are re-enabled in
                    // the finally block even if creation fails.
                    enableControls(false);
                    FistsAwardQsosListViewItem item = (FistsAwardQsosListViewItem)lvwQsos.SelectedItems[0];
                    FistsAwardQsoDetails details = new FistsAwardQsoDetails(callsign, award, item.Qso);
                    details.Show();
                }
                finally
                {
                    Cursor = Cursors.Default;
                    enableControls(true);
                }
            }
        }

        private void dgvPrefixes_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // Header clicks report an index of -1 and are skipped.
                if (e.RowIndex >= 0 & e.ColumnIndex >= 0)
                {
                    DisplayDgvPrefixesQsoDetails();
                }
            }
            catch(Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        private void tsmiViewQsoDetailsPrefix_Click(object sender, EventArgs e)
        {
            try
            {
                DisplayDgvPrefixesQsoDetails();
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        // A a new details object to enable multiple details objects to be open and allow parent objects of this form to remain
        // active whilst details are being inspected.
        private void DisplayDgvPrefixesQsoDetails()
        {
            // Requires one selected cell and a QSO stored by a selection handler; otherwise
            // nothing opens.
            if (dgvPrefixes.SelectedCells.Count == 1)
            {
                try
                {
                    Cursor = Cursors.WaitCursor;
                    enableControls(false);
                    if (dgvPrefixesSelectedQso != null)
                    {
                        FistsAwardQsoDetails details =
                            new FistsAwardQsoDetails(callsign, award, dgvPrefixesSelectedQso);
                        details.Show();
                    }
                }
                finally
                {
                    Cursor = Cursors.Default;
                    enableControls(true);
                }
            }
        }

        private void btnViewQsoDetails_Click(object sender, EventArgs e)
        {
            try
            {
                // The list that last received focus decides which details are shown; with neither
                // entered, nothing happens.
                if (lastList == lvwQsos)
                {
                    DisplayQsoDetails();
                }
                else if (lastList == dgvPrefixes)
                {
                    DisplayDgvPrefixesQsoDetails();
                }
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        private void lvwQsos_Enter(object sender, EventArgs e)
        {
            // Records this list as the target of the View QSO Details button.
            lastList = lvwQsos;
        }

        private void dgvPrefixes_Enter(object sender, EventArgs e)
        {
            // Records the grid as the target of the View QSO Details button.
            lastList = dgvPrefixes;
        }

        private void btnQsosNeeded_Click(object sender, EventArgs e)
        {
            try
            {
                // Shows the summary text built in Load.
                MessageBox.Show(wantedSummary, "QSOs needed to complete the " + award.Title, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        // Wrapper code for displaying prefix matrix that is a star

        public class QsoDisplayWrapper
        {
            /// <summary>
            /// QSO whose prefix this cell shows; the sync handlers, tooltips and detail windows
            /// reach the QSO through this field.
            /// </summary>
            public FistsAwardQso Qso;

            /// <summary>
            /// The first character is a marker, star or space, followed by the prefix, so "AB1"
            /// becomes "*AB1" or " AB1"; both selection handlers depend on that one-character
            /// marker.
            /// </summary>
            public override string ToString()
            {
                // Show star before Prefix when the prefix is a FISTS member.
                string str = Qso.Callsign.Prefix;
                if (Qso.MemberNo > 0)
                {
                    str = "*" + str;
                }
                else
                {
                    str = " " + str;
                }
                return str;
            }
        }
    }
}

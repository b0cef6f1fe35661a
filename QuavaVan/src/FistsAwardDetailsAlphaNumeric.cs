/*
 * Shows the QSOs counted toward one alphanumeric FISTS award. A list shows every QSO and a grid
 * has one row per letter A–Z and one column per digit 1–9 and 0. The Load handler fills both
 * views, highlights digit columns worked for all 26 letters and, when points are short, builds a
 * summary of the codes still missing. Selecting in either view selects the matching entry in the
 * other; two flags stop the handlers from calling each other in a loop. The window size, position,
 * list sort, column widths and splitter distance are restored from settings on load and saved when
 * the form closes, but only after Load has finished.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using AdifUtilities;
using QuavaVan.FistsAwards;
using ControlLibrary;

namespace QuavaVan
{
    public partial class FistsAwardDetailsAlphaNumeric : Form
    {
        /// <summary>
        /// The award, callsign and source details come in through the public constructor and are
        /// passed on to the application and QSO-details dialogs.
        /// </summary>
        private FistsAward award;
        private Callsign callsign;
        private FISTSLogConv.SourceDetails sourceDetails;
        private FistsAwardDetailsAlphaNumericSettings settings;
        /// <summary>
        /// Built by the Load handler only when the award's points are short; the QSOs Needed button
        /// shows it in a message box.
        /// </summary>
        private String wantedSummary = String.Empty;

        /// <summary>
        /// Set to true as the last step of the Load handler. The handlers that track layout, and
        /// the FormClosed handler, ignore events until then, so changes made during loading are not
        /// recorded and a failed load saves nothing.
        /// </summary>
        private bool initialized = false;

        /// <summary>
        /// The sort last used on the QSO list, written back to settings by saveLayout and restored
        /// by loadLayout.
        /// </summary>
        bool lvwQsosLastSortColumnAscending = true;
        FistsAwardQsosListColumnId lvwQsosLastSortColumnId = FistsAwardQsosListColumnId.Date;
        /// <summary>
        /// Per-column sort direction, flipped before each use. Date starts true, so its first click
        /// sorts descending; the other columns start false, so their first click sorts ascending.
        /// </summary>
        private bool[] lvwQsosColumnAscending = new bool[] { true, false, false, false, false, false, false, false, false, false, false };
        /// <summary>
        /// Re-entrancy guards: each selection handler sets its own flag while it changes the other
        /// view's selection, and each handler returns early while the other handler's flag is set.
        /// </summary>
        private bool lvwQsos_SelectedIndexChanging = false;
        private bool dgvAlphaNumerics_SelectionChanging = false;
        /// <summary>
        /// The QSO that matches the current grid cell, or null if none matches. Set by both
        /// selection handlers; read when the grid's context menu opens and when grid QSO details
        /// are shown.
        /// </summary>
        private FistsAwardQso dgvAlphaNumericsSelectedQso = null;

        /// <summary>
        /// The normal* fields hold the layout last seen in the Normal (or, for some, Maximized)
        /// window state. saveLayout writes them out, so a minimized or maximized size is not stored
        /// as the window's size.
        /// </summary>
        System.Drawing.Size normalSize = new System.Drawing.Size(0, 0);
        System.Drawing.Point normalLocation = new System.Drawing.Point(0, 0);
        int[] normalLvwQsosColumnWidths = null;
        /// <summary>
        /// The initial* fields are captured in Load before loadLayout applies saved values, so they
        /// hold the widths and splitter distance set in the designer.
        /// </summary>
        int[] initialLvwQsosColumnWidths = null;
        int initialScoAlphaNumericsSplitterDistance = -1;
        int normalScoAlphaNumericsSplitterDistance = -1;
        int[] initialDgvAlphaNumericsColumnWidths = null;
        int[] normalDgvAlphaNumericsColumnWidths = null;
        /// <summary>
        /// The list (lvwQsos or dgvAlphaNumerics) that last received focus, set by their Enter
        /// handlers. It decides which view the View QSO Details button acts on; while it is null
        /// the button stays disabled and does nothing.
        /// </summary>
        Control lastList = null;

        /// <summary>
        /// Only builds the controls; the public constructor chains to it.
        /// </summary>
        private FistsAwardDetailsAlphaNumeric()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Stores the arguments only; all loading happens in the Load handler.
        /// </summary>
        public FistsAwardDetailsAlphaNumeric(FistsAward award, Callsign callsign, FISTSLogConv.SourceDetails sourceDetails)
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
                Close();
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        /// <summary>
        /// Steps run in order: set titles, tag columns, capture designer widths, restore saved
        /// layout, fill the list, fill and style the grid, build the needed-codes summary, then set
        /// labels and enable controls. Any exception is logged to a box and initialized stays
        /// false.
        /// </summary>
        private void FistsAwardQsoList_Load(object sender, EventArgs e)
        {
            try
            {
                this.Text = "FISTS Award QSO List : " + award.Title;
                helpProvider.HelpNamespace = Utilities.HelpPath;

                settings = FistsAwardDetailsAlphaNumericSettings.Default;

                // load the lvwQsos
                FistsAwardQsosListColumnId columnIds = FistsAwardQsosListColumnId.Date
                                                        | FistsAwardQsosListColumnId.Start | FistsAwardQsosListColumnId.End
                                                        | FistsAwardQsosListColumnId.Callsign
                                                        | FistsAwardQsosListColumnId.Band
                                                        | FistsAwardQsosListColumnId.Member | FistsAwardQsosListColumnId.Cc
                                                        | FistsAwardQsosListColumnId.State
                                                        | FistsAwardQsosListColumnId.AlphaNumeric
                                                        | FistsAwardQsosListColumnId.Points;

                // Clears the sample row defined in the designer before the real QSOs are added.
                lvwQsos.Items.Clear();

                // column ids
                int tagIndex = 0;
                // Each column's Tag holds its column id; the column-click sort and the clipboard
                // copy both read these tags, so the order here must match the designer's column
                // order.
                lvwQsos.Columns[tagIndex++].Tag = FistsAwardQsosListColumnId.Date;
                lvwQsos.Columns[tagIndex++].Tag = FistsAwardQsosListColumnId.Start;
                lvwQsos.Columns[tagIndex++].Tag = FistsAwardQsosListColumnId.End;
                lvwQsos.Columns[tagIndex++].Tag = FistsAwardQsosListColumnId.Callsign;
                lvwQsos.Columns[tagIndex++].Tag = FistsAwardQsosListColumnId.Band;
                lvwQsos.Columns[tagIndex++].Tag = FistsAwardQsosListColumnId.Member;
                lvwQsos.Columns[tagIndex++].Tag = FistsAwardQsosListColumnId.Cc;
                lvwQsos.Columns[tagIndex++].Tag = FistsAwardQsosListColumnId.State;
                lvwQsos.Columns[tagIndex++].Tag = FistsAwardQsosListColumnId.AlphaNumeric;
                lvwQsos.Columns[tagIndex++].Tag = FistsAwardQsosListColumnId.Points;

                // save initial column widths
                this.initialLvwQsosColumnWidths = new int[ lvwQsos.Columns.Count ];
                for ( int i = 0; i < this.lvwQsos.Columns.Count; i++ )
                {
                    this.initialLvwQsosColumnWidths[i] = this.lvwQsos.Columns[i].Width;
                }
                this.initialScoAlphaNumericsSplitterDistance = this.scoAlphaNumerics.SplitterDistance;

                // Runs after the designer widths are captured, so the initial* arrays are not
                // overwritten by saved values.
                this.loadLayout();

                foreach (FistsAwardQso qso in award.QsoList)
                {
                    lvwQsos.Items.Add(new FistsAwardQsosListViewItem(qso, columnIds));
                }
                lvwQsos.Focus();

                // load the dgvAlphaNumerics
                int[] numberCounts = new int[10];
                // Builds 26 rows, one per letter. Index 0 of values is the letter. Digits 1–9 go
                // to indexes 1–9 and digit 0 to index 10, matching the grid's column order 1…9, 0.
                // Every QSO is scanned for each letter/digit pair, so this costs 260 passes over
                // the QSO list.
                for (char c = 'A'; c <= 'Z'; c++)
                {
                    object[] values = new object[] { c, null, null, null, null, null, null, null, null, null, null };
                    for (char digit = '0'; digit <= '9'; digit++)
                    {
                        String nightmareCallsign = digit.ToString() + c.ToString();
                        foreach (FistsAwardQso qso in award.QsoList)
                        {
                            if (qso.Callsign.NightmareKey == nightmareCallsign)
                            {
                                int i = digit - '0';
                                // A code is counted once, when its cell is first filled; a later
                                // matching QSO only replaces the callsign shown. Example: key "0B"
                                // writes values[10] and increments numberCounts[9].
                                if (values[(i == 0) ? 10 : i] == null)
                                {
                                    // numberCounts uses 0-based slots in grid order: digit 1 is
                                    // slot 0 and digit 0 is slot 9, so slot i belongs to grid
                                    // column i + 1.
                                    numberCounts[(i == 0) ? 9 : ((i - 1))]++;
                                }
                                values[(i == 0) ? 10 : i] = qso.Callsign.ToString();
                            }
                        }
                    }
                    alphaNumericsDataSet.AlphaNumerics.Rows.Add(values);
                }

                // highlight needed layers
                DataGridViewCellStyle styleBoldItalic = this.dgvAlphaNumerics.DefaultCellStyle.Clone();
                styleBoldItalic.Font = new Font(styleBoldItalic.Font, FontStyle.Bold);

                DataGridViewCellStyle styleFullyWorked = this.dgvAlphaNumerics.DefaultCellStyle.Clone();
                styleFullyWorked.BackColor = Color.LightBlue;

                for (int i = 0; i < 10; i++)
                {
                    DataGridViewColumn column = dgvAlphaNumerics.Columns[i + 1];
                    column.HeaderCell.ToolTipText = String.Format("{0} out of 26 callsigns", numberCounts[i].ToString());
                    // A digit column counts as complete only when all 26 letters have a QSO. Then
                    // its header is bolded and every cell gets a light blue background.
                    if (numberCounts[i] == 26)
                    {
                        column.HeaderCell.Style = styleBoldItalic;
                        column.DefaultCellStyle = styleFullyWorked;
                    }
                }

                // The needed-codes summary is built only while the award is short of points, and
                // only then is the QSOs Needed button enabled.
                if (award.PointsAchieved < award.PointsRequired)
                {
                    DateTime filterDate = award.ValidFrom;
                    // If the award has no start date of its own (DateTime.MinValue), the group's
                    // start date is shown instead.
                    if (filterDate == DateTime.MinValue)
                    {
                        filterDate = award.Group.ValidFrom;
                    }

                    // Grid columns 1–10 are digits 1–9 and then 0. The 26-row loop relies on the
                    // A–Z rows added above.
                    for (int columnIndex = 1; columnIndex <= 10; columnIndex++)
                    {
                        List<String> wantedCallsigns = new List<string>(26);

                        for (int rowIndex = 0; rowIndex < 26; rowIndex++)
                        {
                            DataGridViewCell cell = dgvAlphaNumerics.Rows[rowIndex].Cells[columnIndex];
                            // Cells whose value was left null in the row array hold DBNull, which
                            // marks a code that has not been worked.
                            if (cell.Value == DBNull.Value)
                            {
                                // Builds a code in digit-then-letter form, e.g. column 3 and row 2
                                // give "3C"; column 10 gives digit 0.
                                wantedCallsigns.Add(((columnIndex == 10) ? 0 : columnIndex).ToString() + (char)('A' + rowIndex));
                            }
                        }
                        if (wantedCallsigns.Count > 0)
                        {
                            String wantedCallsignsString = String.Empty;
                            foreach (String call in wantedCallsigns)
                            {
                                wantedCallsignsString += call + " ";
                            }
                            // Adds one line per digit that still has gaps. Example: if only 3A and
                            // 3C are missing, the line is "- 2 codes starting with "3": 3A 3C ".
                            wantedSummary += String.Format("- {0} codes starting with \"{1}\": {2}\r\n",
                                                            wantedCallsigns.Count.ToString(),
                                                            ((columnIndex == 10) ? "0" : columnIndex.ToString()),
                                                            wantedCallsignsString);
                        }
                    }
                    // The date line is appended first and the heading is then added in front, so
                    // the heading comes first in the message.
                    wantedSummary = String.Format("{0}\r\n  QSOs on or after {1}", wantedSummary, filterDate.ToLongDateString());
                    wantedSummary = "What you need to complete the " + award.Title + " is:\r\n\r\n" + wantedSummary;
                    btnQsosNeeded.Enabled = true;
                }

                // Freezing the letter column keeps it in view when the digit columns scroll
                // sideways.
                dgvAlphaNumerics.Columns[0].Frozen = true;
                dgvAlphaNumerics.Columns[0].HeaderText = "α";

                // save initial column widths
                this.initialDgvAlphaNumericsColumnWidths = new int[this.dgvAlphaNumerics.Columns.Count];
                for ( int i = 0; i < this.dgvAlphaNumerics.Columns.Count; i++ )
                {
                    this.initialDgvAlphaNumericsColumnWidths[i] = this.dgvAlphaNumerics.Columns[i].Width;
                }


                // labels
                lblNumberOfQsosNumber.Text = award.QsoList.Count.ToString();
                // Progress is cut down to a whole number, not rounded; for example, 87.9 shows
                // "87%".
                lblPercentageCompleteNumber.Text = ((int)award.Progress).ToString() + "%";

                // tooltips
                toolTip.SetToolTip(lblAwardRules, "Go to the Award's rules at " + award.Group.WebUrl);

                // Sets the buttons' first enabled state; the View QSO Details button stays off
                // until a list has focus and a single entry is selected.
                enableControls(true);
                initialized = true;
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        /// <summary>
        /// Flips the stored direction for the clicked column and installs a new comparer; assigning
        /// ListViewItemSorter re-sorts the list. The column id and direction are kept for
        /// saveLayout.
        /// </summary>
        private void lvwQsos_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            try
            {
                ColumnHeader header = lvwQsos.Columns[e.Column];
                FistsAwardQsosListColumnId columnId = (FistsAwardQsosListColumnId)(header.Tag);

                lvwQsosColumnAscending[e.Column] = !lvwQsosColumnAscending[e.Column];
                lvwQsos.ListViewItemSorter = new FistsAwardQsosListViewItemComparer(columnId, lvwQsosColumnAscending[e.Column]);
                this.lvwQsosLastSortColumnAscending = lvwQsosColumnAscending[e.Column];
                this.lvwQsosLastSortColumnId = columnId;
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        private void btnCreateApplication_Click(object sender, EventArgs e)
        {
            try
            {
                // Controls are disabled while the modal application dialog is open. The finally
                // block turns them back on and resets the cursor, even if the dialog throws.
                enableControls(false);

                Cursor = Cursors.WaitCursor;

                using (FistsAwardCreateApplication createApplication = new FistsAwardCreateApplication(award, callsign, sourceDetails))
                {
                    createApplication.ShowDialog();
                }
            }
            catch (Exception ex)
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
        /// When enabling, the Apply button depends on the award being achieved or on an
        /// application-wide override. View QSO Details needs exactly one selected entry in the list
        /// that last had focus, or one non-empty grid cell (an empty DBNull cell gives an empty
        /// string).
        /// </summary>
        private void enableControls(Boolean enable)
        {
            if (enable)
            {
                lvwQsos.Enabled = true;
                btnCreateApplication.Enabled = (award != null && (award.Achieved || Utilities.AlwaysEnableFistsAwardCreateApplicationButtons));
                btnViewQsoDetails.Enabled = ((lastList == lvwQsos && lvwQsos.SelectedItems.Count == 1)
                                            || (lastList == dgvAlphaNumerics && dgvAlphaNumerics.SelectedCells.Count == 1 && dgvAlphaNumerics.SelectedCells[0].Value.ToString().Length != 0));
            }
            else
            {
                lvwQsos.Enabled = false;
                btnCreateApplication.Enabled = false;
                btnViewQsoDetails.Enabled = false;
            }
        }

        /// <summary>
        /// Shows the selected QSO's cell in the grid. Skipped while the grid's handler is driving
        /// the list selection, and sets its own flag so the grid's SelectionChanged, fired by the
        /// changes here, is ignored.
        /// </summary>
        private void lvwQsos_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (!dgvAlphaNumerics_SelectionChanging)
                {
                    this.lvwQsos_SelectedIndexChanging = true;
                    if (lvwQsos.SelectedItems.Count == 1)
                    {
                        FistsAwardQso qso = ((FistsAwardQsosListViewItem)lvwQsos.SelectedItems[0]).Qso;
                        // NightmareKey is read as a digit followed by a letter. Example: key "7K"
                        // gives row 10 and column 7; a key starting with 0 maps to column 10.
                        int row = qso.Callsign.NightmareKey[1] - 'A';
                        int col = qso.Callsign.NightmareKey[0] - '0';
                        col = (col == 0) ? 10 : col;
                        for (int rowIndex = 0; rowIndex < dgvAlphaNumerics.Rows.Count; rowIndex++)
                        {
                            // Clearing every row's selection first leaves just the one cell
                            // selected.
                            dgvAlphaNumerics.Rows[rowIndex].Selected = false;
                        }
                        dgvAlphaNumerics.Rows[row].Cells[col].Selected = true;
                        // Scrolls only when the cell is off screen, bringing its row and column to
                        // the top-left.
                        if (!dgvAlphaNumerics.Rows[row].Cells[col].Displayed)
                        {
                            dgvAlphaNumerics.FirstDisplayedScrollingRowIndex = row;
                            dgvAlphaNumerics.FirstDisplayedScrollingColumnIndex = col;
                        }
                        dgvAlphaNumericsSelectedQso = qso;
                    }
                    enableControls(true);
                    this.lvwQsos_SelectedIndexChanging = false;
                }
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        /// <summary>
        /// Selects every list item whose callsign text matches the selected cell and clears the
        /// rest. Skipped while the list handler is driving the grid. The last match becomes
        /// dgvAlphaNumericsSelectedQso, and it stays null when the cell is empty or matches
        /// nothing.
        /// </summary>
        private void dgvAlphaNumerics_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                if (!lvwQsos_SelectedIndexChanging)
                {
                    this.dgvAlphaNumerics_SelectionChanging = true;
                    dgvAlphaNumericsSelectedQso = null;
                    if (dgvAlphaNumerics.SelectedCells.Count == 1)
                    {
                        String selectedCall = dgvAlphaNumerics.SelectedCells[0].Value.ToString();
                        // BeginUpdate/EndUpdate hold off redrawing while each item's selection
                        // changes.
                        this.lvwQsos.BeginUpdate();
                        for (int i = 0; i < lvwQsos.Items.Count; i++)
                        {
                            FistsAwardQsosListViewItem item = (FistsAwardQsosListViewItem)lvwQsos.Items[i];
                            if (item.Qso.Callsign.ToString() == selectedCall)
                            {
                                item.EnsureVisible();
                                item.Selected = true;
                                dgvAlphaNumericsSelectedQso = item.Qso;
                            }
                            else
                            {
                                item.Selected = false;
                            }
                        }
                        this.lvwQsos.EndUpdate();
                    }
                    enableControls(true);
                    this.dgvAlphaNumerics_SelectionChanging = false;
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
                // Opens the help file at the topic keyword the designer set on this form.
                Help.ShowHelp(this, helpProvider.HelpNamespace, helpProvider.GetHelpNavigator(this), helpProvider.GetHelpKeyword(this));
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        private void lblAwardRules_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Utilities.OpenBrowserWindow(award.Group.WebUrl);
        }

        /// <summary>
        /// Runs for keys pressed anywhere on the form because KeyPreview is on. Ctrl+A and Ctrl+C
        /// act on the grid only when it has focus and on the QSO list otherwise. F4 works like the
        /// View QSO Details button, but only when that button is enabled.
        /// </summary>
        private void FistsAwardDetailsAlphaNumeric_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Control)
                {
                    if (e.KeyCode == Keys.A)
                    {
                        if (this.dgvAlphaNumerics.Focused)
                        {
                            selectAllDgvAlphaNumerics();
                        }
                        else
                        {
                            selectAllLvwQsos();
                            lvwQsos.Focus();
                        }
                    }
                    else if (e.KeyCode == Keys.C)
                    {
                        if (this.dgvAlphaNumerics.Focused)
                        {
                            copyDgvAlphaNumericsToClipboard();
                        }
                        else
                        {
                            copyLvwQsosToClipboard();
                            lvwQsos.Focus();
                        }
                    }
                }
                else if (e.KeyCode == Keys.F4)
                {
                    if (btnViewQsoDetails.Enabled)
                    {
                        btnViewQsoDetails.PerformClick();
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        /// <summary>
        /// Both context menus share this handler, so each opening refreshes the items of both
        /// menus. Copy in the grid menu is not changed here.
        /// </summary>
        private void cmsList_Opening(object sender, CancelEventArgs e)
        {
            try
            {
                tsmiCreateApplication.Enabled = btnCreateApplication.Enabled;
                tsmiViewQsoDetails.Enabled = (lvwQsos.SelectedItems.Count == 1);
                tsmiCopy.Enabled = (lvwQsos.SelectedItems.Count > 0);

                tsmiCreateApplicationAlphaNumerics.Enabled = btnCreateApplication.Enabled;
                tsmiViewQsoDetailsAlphaNumerics.Enabled = (dgvAlphaNumericsSelectedQso != null);
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        /// <summary>
        /// Goes through the button, so the menu item does nothing while the button is disabled.
        /// </summary>
        private void tsmiCreateApplication_Click(object sender, EventArgs e)
        {
            try
            {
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

        /// <summary>
        /// The list's and the grid's menus share this handler; the owning menu decides which view
        /// is copied.
        /// </summary>
        private void tsmiCopy_Click(object sender, EventArgs e)
        {
            try
            {
                ToolStripMenuItem item = (ToolStripMenuItem)sender;
                if (item.Owner == cmsList)
                {
                    copyLvwQsosToClipboard();
                }
                else
                {
                    copyDgvAlphaNumericsToClipboard();
                }
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        private void tsmiSelectAll_Click(object sender, EventArgs e)
        {
            try
            {
                ToolStripMenuItem item = (ToolStripMenuItem)sender;
                if (item.Owner == cmsList)
                {
                    selectAllLvwQsos();
                }
                else
                {
                    selectAllDgvAlphaNumerics();
                }
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        private void selectAllLvwQsos()
        {
            lvwQsos.BeginUpdate();
            foreach (ListViewItem item in lvwQsos.Items)
            {
                if (!item.Selected)
                {
                    item.Selected = true;
                }
            }
            lvwQsos.EndUpdate();
        }

        /// <summary>
        /// Copies the selected QSOs as tab-separated text with a header row. Column ids come from
        /// the header tags, so each cell's meaning follows its column. Dates and times are rebuilt
        /// from the QSO's own times, in UTC or local time depending on the setting, rather than
        /// taken from the shown text. Example row: "2010/08/10\t23:10:00\t23:15:00\t…".
        /// </summary>
        private void copyLvwQsosToClipboard()
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;

                // Sized at about 256 characters per selected QSO, to limit how often the buffer
                // grows.
                StringBuilder strData = new StringBuilder(lvwQsos.SelectedItems.Count * 256);

                bool displayUtc = Utilities.DisplayUtc;
                bool first;
                FistsAwardQsosListColumnId[] columnIds = new FistsAwardQsosListColumnId[lvwQsos.Columns.Count];

                // add the header line
                first = true;
                int i = 0;
                foreach (ColumnHeader header in lvwQsos.Columns)
                {
                    if (!first)
                    {
                        strData.Append('\t');
                    }
                    else
                    {
                        first = false;
                    }
                    strData.Append(header.Text);
                    columnIds[i++] = (FistsAwardQsosListColumnId)header.Tag;
                }
                strData.Append("\r\n");

                foreach (FistsAwardQsosListViewItem item in lvwQsos.Items)
                {
                    if (item.Selected)
                    {
                        // add the qso line
                        i = 0;
                        first = true;
                        foreach (ListViewItem.ListViewSubItem subItem in item.SubItems)
                        {
                            if (!first)
                            {
                                strData.Append('\t');
                            }
                            else
                            {
                                first = false;
                            }
                            String strValue;
                            switch (columnIds[i])
                            {
                                case FistsAwardQsosListColumnId.Date:
                                    strValue = (displayUtc) ? item.Qso.StartTime.ToString("yyyy/MM/dd") : item.Qso.StartTime.ToLocalTime().ToString("yyyy/MM/dd");
                                    break;
                                case FistsAwardQsosListColumnId.Start:
                                    strValue = (displayUtc) ? item.Qso.StartTime.ToString("HH:mm:ss") : item.Qso.StartTime.ToLocalTime().ToString("HH:mm:ss");
                                    break;
                                case FistsAwardQsosListColumnId.End:
                                    strValue = (displayUtc) ? item.Qso.EndTime.ToString("HH:mm:ss") : item.Qso.EndTime.ToLocalTime().ToString("HH:mm:ss");
                                    break;
                                default:
                                    strValue = subItem.Text;
                                    break;
                            }
                            // Tabs and line breaks are removed from each value so it cannot shift
                            // columns or start a new row in the pasted text.
                            strData.Append(strValue.Replace("\t", "").Replace("\r", "").Replace("\n", ""));

                            i++;
                        }
                        strData.Append("\r\n");
                    }
                }

                // put it on the clipboard
                Clipboard.Clear();
                // Passing true keeps the text on the clipboard after the application exits; the
                // call retries twice, 100 ms apart, if the clipboard is busy.
                Clipboard.SetDataObject(strData.ToString(), true, 2, 100);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Selects whole rows, which selects every cell in the grid.
        /// </summary>
        private void selectAllDgvAlphaNumerics()
        {
            foreach (DataGridViewRow row in this.dgvAlphaNumerics.Rows)
            {
                if (!row.Selected)
                {
                    row.Selected = true;
                }
            }
        }

        /// <summary>
        /// Copies the header row, then the complete text of every grid row that has at least one
        /// selected cell. Each row is built in strTemp and kept only if one of its cells was
        /// selected. Empty DBNull cells produce empty fields.
        /// </summary>
        private void copyDgvAlphaNumericsToClipboard()
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;

                StringBuilder strData = new StringBuilder(this.dgvAlphaNumerics.Rows.Count * 256);

                bool first = true;
                foreach (DataGridViewColumn column in this.dgvAlphaNumerics.Columns)
                {
                    if (!first)
                    {
                        strData.Append('\t');
                    }
                    else
                    {
                        first = false;
                    }
                    strData.Append(column.HeaderText);
                }
                strData.Append("\r\n");

                StringBuilder strTemp = new StringBuilder(256);
                foreach (DataGridViewRow row in this.dgvAlphaNumerics.Rows)
                {
                    first = true;
                    bool rowSelected = false;
                    strTemp.Length = 0;
                    foreach (DataGridViewCell cell in row.Cells)
                    {
                        if (cell.Selected)
                        {
                            rowSelected = true;
                        }
                        if (!first)
                        {
                            strTemp.Append('\t');
                        }
                        else
                        {
                            first = false;
                        }
                        strTemp.Append(cell.Value.ToString().Replace("\t", "").Replace("\r", "").Replace("\n", ""));
                    }
                    strTemp.Append("\r\n");
                    if (rowSelected)
                    {
                        strData.Append(strTemp);
                    }
                }

                // put it on the clipboard
                Clipboard.Clear();
                Clipboard.SetDataObject(strData.ToString(), true, 2, 100);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Stores the normal-state layout and the last sort, so a maximized window reopens with its
        /// restore size and maximized state.
        /// </summary>
        private void saveLayout()
        {
            settings.FistsAwardDetailsAlphaNumericSize = normalSize;
            settings.FistsAwardDetailsAlphaNumericLocation = normalLocation;
            settings.FistsAwardDetailsAlphaNumericWindowState = WindowState;
            settings.LvwQsosColumnWidths = normalLvwQsosColumnWidths;
            settings.LvwQsosSortColumnAscending = this.lvwQsosLastSortColumnAscending;
            settings.LvwQsosSortColumnId = (int)this.lvwQsosLastSortColumnId;
            settings.ScoAlphaNumericsSplitterDistance = this.normalScoAlphaNumericsSplitterDistance;
            settings.DgvAlphaNumericsColumnWidths = this.normalDgvAlphaNumericsColumnWidths;

            settings.Save();
        }

        /// <summary>
        /// A saved size of -1 by -1 means no layout has been saved. Then the current designer
        /// bounds become the normal ones, and the widths and sort are not restored, so
        /// normalLvwQsosColumnWidths and normalDgvAlphaNumericsColumnWidths stay null until a
        /// column is resized.
        /// </summary>
        private void loadLayout()
        {
            // window size & location & state
            Size size = settings.FistsAwardDetailsAlphaNumericSize;
            Point location = settings.FistsAwardDetailsAlphaNumericLocation;
            FormWindowState windowState = settings.FistsAwardDetailsAlphaNumericWindowState;
            if (size.Height == -1 && size.Width == -1)
            {
                this.normalSize = Size;
                this.normalLocation = Location;
            }
            else
            {
                this.Size = size;
                this.Location = location;

                // lvwQsos column widths
                if (settings.LvwQsosColumnWidths != null)
                {
                    lvwQsos.BeginUpdate();
                    // Both bounds are checked, so a saved array of a different length than the
                    // current column count is applied only as far as both reach.
                    for (int i = 0; i < settings.LvwQsosColumnWidths.Length && i < lvwQsos.Columns.Count; i++)
                    {
                        lvwQsos.Columns[i].Width = settings.LvwQsosColumnWidths[i];
                    }
                    lvwQsos.EndUpdate();
                }

                // lvwQsos sort column
                try
                {
                    // A negative stored id means no sort was saved. The try block logs a failure
                    // here without a message box, so a bad saved sort does not stop the rest of
                    // the layout from loading.
                    if (settings.LvwQsosSortColumnId >= 0)
                    {
                        lvwQsosLastSortColumnAscending = settings.LvwQsosSortColumnAscending;
                        lvwQsosLastSortColumnId = (FistsAwardQsosListColumnId)settings.LvwQsosSortColumnId;

                        lvwQsos.ListViewItemSorter = new FistsAwardQsosListViewItemComparer(lvwQsosLastSortColumnId, lvwQsosLastSortColumnAscending);
                    }
                }
                catch (Exception ex)
                {
                    Logger.Log2(ex);
                }

                // dgvAlphaNumerics column widths
                if ( settings.DgvAlphaNumericsColumnWidths != null)
                {
                    for (int i = 0; i < this.settings.DgvAlphaNumericsColumnWidths.Length && i < this.dgvAlphaNumerics.Columns.Count; i++)
                    {
                        this.dgvAlphaNumerics.Columns[i].Width = this.settings.DgvAlphaNumericsColumnWidths[i];
                    }
                }

                // Records the bounds and widths actually applied, so they are saved again
                // unchanged if the user never touches them.
                this.normalSize = Size;
                this.normalLocation = Location;
                this.normalLvwQsosColumnWidths = new int[lvwQsos.Columns.Count];
                for (int i = 0; i < lvwQsos.Columns.Count; i++)
                {
                    this.normalLvwQsosColumnWidths[i] = lvwQsos.Columns[i].Width;
                }
                this.normalDgvAlphaNumericsColumnWidths = new int[this.dgvAlphaNumerics.Columns.Count];
                for ( int i = 0; i < this.dgvAlphaNumerics.Columns.Count; i++ )
                {
                    this.normalDgvAlphaNumericsColumnWidths[i] = this.dgvAlphaNumerics.Columns[i].Width;
                }

                // A window saved as minimized is reopened in its normal state instead.
                if (windowState != FormWindowState.Minimized)
                {
                    WindowState = windowState;
                }
            }

            // scoAlphaNumerics splitter distance
            if ( settings.ScoAlphaNumericsSplitterDistance == -1)
            {
                this.normalScoAlphaNumericsSplitterDistance = this.scoAlphaNumerics.SplitterDistance;
            }
            else
            {
                this.scoAlphaNumerics.SplitterDistance = settings.ScoAlphaNumericsSplitterDistance;
                // Reads back the distance the container actually accepted, which may differ from
                // the stored value.
                this.normalScoAlphaNumericsSplitterDistance = this.scoAlphaNumerics.SplitterDistance;
            }
        }

        /// <summary>
        /// Only Normal-state bounds are recorded, so a maximized or minimized size never replaces
        /// the restore size.
        /// </summary>
        private void FistsAwardDetailsAlphaNumeric_ResizeEnd(object sender, EventArgs e)
        {
            try
            {
                if (this.initialized)
                {
                    if (WindowState == FormWindowState.Normal)
                    {
                        this.normalSize = Size;
                        this.normalLocation = Location;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Log2(ex);
            }
        }

        private void FistsAwardDetailsAlphaNumeric_LocationChanged(object sender, EventArgs e)
        {
            try
            {
                if (this.initialized)
                {
                    if (WindowState == FormWindowState.Normal)
                    {
                        this.normalSize = Size;
                        this.normalLocation = Location;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Log2(ex);
            }
        }

        /// <summary>
        /// While maximized the existing array is reused and only allocated if null; in the Normal
        /// state it is reallocated. Widths seen while minimized are ignored.
        /// </summary>
        private void lvwQsos_ColumnWidthChanged(object sender, ColumnWidthChangedEventArgs e)
        {
            try
            {
                if (this.initialized)
                {
                    if (this.WindowState == FormWindowState.Normal || this.WindowState == FormWindowState.Maximized)
                    {
                        if (this.WindowState == FormWindowState.Normal || this.normalLvwQsosColumnWidths == null)
                        {
                            this.normalLvwQsosColumnWidths = new int[this.lvwQsos.Columns.Count];
                        }
                        for (int i = 0; i < this.lvwQsos.Columns.Count; i++)
                        {
                            this.normalLvwQsosColumnWidths[i] = this.lvwQsos.Columns[i].Width;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Log2(ex);
            }
        }

        private void FistsAwardDetailsAlphaNumeric_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                // The layout is saved only if Load completed.
                if (this.initialized)
                {
                    this.saveLayout();
                }
            }
            catch (Exception ex)
            {
                Logger.Log2(ex);
            }
        }

        private void scoAlphaNumerics_SplitterMoved(object sender, SplitterEventArgs e)
        {
            try
            {
                if (initialized)
                {
                    if (this.WindowState == FormWindowState.Normal || this.WindowState == FormWindowState.Maximized)
                    {
                        // SplitY is used because the container is split horizontally, one panel
                        // above the other.
                        this.normalScoAlphaNumericsSplitterDistance = e.SplitY;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Log2(ex);
            }
        }

        private void dgvAlphaNumerics_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            try
            {
                if (this.initialized)
                {
                    if (this.WindowState == FormWindowState.Normal || this.WindowState == FormWindowState.Maximized)
                    {
                        this.normalDgvAlphaNumericsColumnWidths = new int[this.dgvAlphaNumerics.Columns.Count];
                        for (int i = 0; i < this.dgvAlphaNumerics.Columns.Count; i++)
                        {
                            this.normalDgvAlphaNumericsColumnWidths[i] = this.dgvAlphaNumerics.Columns[i].Width;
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
                displayQsoDetails();
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        private void tsmiViewQsoDetails_Click(object sender, EventArgs e)
        {
            try
            {
                displayQsoDetails();
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        /// <summary>
        /// Acts only when exactly one QSO is selected. The details window is opened modeless with
        /// Show, so the finally block re-enables the controls as soon as it appears.
        /// </summary>
        private void displayQsoDetails()
        {
            if (lvwQsos.SelectedItems.Count == 1)
            {
                try
                {
                    Cursor = Cursors.WaitCursor;
                    enableControls(false);
                    FistsAwardQsosListViewItem item = (FistsAwardQsosListViewItem)lvwQsos.SelectedItems[0];
                    FistsAwardQsoDetails fistsAwardQsoDetails = new FistsAwardQsoDetails(callsign, award, item.Qso);
                    fistsAwardQsoDetails.Show();
                }
                finally
                {
                    Cursor = Cursors.Default;
                    enableControls(true);
                }
            }
        }

        private void dgvAlphaNumerics_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // A negative index means a header was double-clicked, which is ignored.
                if (e.RowIndex >= 0 && e.ColumnIndex >= 0)
                {
                    displayDgvAlphaNumericsQsoDetails();
                }
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        private void tsmiViewQsoDetailsAlphaNumerics_Click(object sender, EventArgs e)
        {
            try
            {
                displayDgvAlphaNumericsQsoDetails();
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        /// <summary>
        /// Needs exactly one selected cell and a matching QSO found by the grid selection handler;
        /// otherwise it only flickers the cursor and controls.
        /// </summary>
        private void displayDgvAlphaNumericsQsoDetails()
        {
            if (this.dgvAlphaNumerics.SelectedCells.Count == 1)
            {
                try
                {
                    Cursor = Cursors.WaitCursor;
                    enableControls(false);
                    if (dgvAlphaNumericsSelectedQso != null)
                    {
                        FistsAwardQsoDetails fistsAwardQsoDetails = new FistsAwardQsoDetails(callsign, award, dgvAlphaNumericsSelectedQso);
                        fistsAwardQsoDetails.Show();
                    }
                }
                finally
                {
                    Cursor = Cursors.Default;
                    enableControls(true);
                }
            }
        }

        /// <summary>
        /// Sends the request to whichever list last had focus; it does nothing if neither list has
        /// had focus yet.
        /// </summary>
        private void btnViewQsoDetails_Click(object sender, EventArgs e)
        {
            
            try
            {
                if (lastList == lvwQsos)
                {
                    displayQsoDetails();
                }
                else if (lastList == dgvAlphaNumerics)
                {
                    displayDgvAlphaNumericsQsoDetails();
                }
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        private void lvwQsos_Enter(object sender, EventArgs e)
        {
            lastList = lvwQsos;
        }

        private void dgvAlphaNumerics_Enter(object sender, EventArgs e)
        {
            lastList = dgvAlphaNumerics;
        }

        private void btnQsosNeeded_Click(object sender, EventArgs e)
        {
            try
            {
                // Shows the summary built during Load; the button is enabled only when that
                // summary was built.
                MessageBox.Show(wantedSummary, "QSOs needed to complete the " + award.Title, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }
    }
}

/*
 * Shows a Worked All States award as two lists: every QSO that counts toward it, and one row per
 * state from UsaStates.States with the earliest QSO that worked it. It also shows a completion
 * percentage and can list the states still unworked. The Load handler applies the saved layout
 * first, so a restored QSO sort order is in place before rows are added, then fills both lists and
 * sets initialized last. Resize, splitter and column-click handlers keep layout and sort state in
 * fields and settings, and FormClosed writes them back through SaveLayout only if loading
 * finished. EnableControls re-evaluates the View and Create Application buttons whenever a list
 * gains focus or its selection changes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using QuavaVan.FistsAwards;

namespace QuavaVan
{
    /// <summary>
    /// Lists the QSOs counted toward a USA Worked All States award (overall or band) and the 50
    /// states with the QSO that worked each, and remembers its layout.
    /// </summary>
    public partial class FistsAwardDetailsUsaWas : Form
    {
        private readonly FistsAward award;
        private readonly Callsign callsign;
        private readonly FISTSLogConv.SourceDetails sourceDetails;
        /// <summary>
        /// Shared settings instance: LoadLayout reads it, the splitter handler writes into it while
        /// the user drags, and SaveLayout copies the rest in and saves it.
        /// </summary>
        private FistsAwardDetailsUsaWasSettings settings;
        /// <summary>
        /// Text for the QSOs-needed message box; it stays empty unless at least one state is
        /// unworked, and only then does Load enable that button.
        /// </summary>
        private string wantedSummary = string.Empty;
        /// <summary>
        /// Set only as the last step of a successful Load; until then resize and splitter events
        /// are ignored and closing saves nothing, so a failed load cannot overwrite the stored
        /// layout.
        /// </summary>
        private bool initialized = false;

        /// <summary>
        /// Direction and column of the last QSO sort; SaveLayout stores these, not the per-column
        /// array.
        /// </summary>
        private bool lvwQsosLastSortColumnAscending = true;
        private FistsAwardQsosListColumnId lvwQsosLastSortColumnId = FistsAwardQsosListColumnId.Date;
        /// <summary>
        /// Per-column direction by column position, flipped before each use, so the first click on
        /// column 0 sorts descending and the first click on any other column sorts ascending.
        /// </summary>
        private readonly bool[] lvwQsosColumnAscending = new bool[] { true, false, false, false, false, false, false, false, false, false };
        private bool lvwStatesLastSortColumnAscending = true;
        /// <summary>
        /// -1 means the states list is unsorted; Load applies a sorter only for an index within the
        /// column count.
        /// </summary>
        private int lvwStatesLastSortColumnId = -1;
        /// <summary>
        /// Same flip-before-use scheme for the four states columns: state, callsign, date and band.
        /// </summary>
        private readonly bool[] lvwStatesColumnAscending = new bool[] { true, false, false, false };

        /// <summary>
        /// Set of columns each QSO row fills, passed to every FistsAwardQsosListViewItem in Load.
        /// </summary>
        private const FistsAwardQsosListColumnId QsoColumnIds = FistsAwardQsosListColumnId.Date | FistsAwardQsosListColumnId.Start
            | FistsAwardQsosListColumnId.End | FistsAwardQsosListColumnId.Callsign | FistsAwardQsosListColumnId.Band
            | FistsAwardQsosListColumnId.Member | FistsAwardQsosListColumnId.Cc | FistsAwardQsosListColumnId.State
            | FistsAwardQsosListColumnId.Points;

        /// <summary>
        /// The list that last received focus; SelectedQso reads the selection from this list alone,
        /// so a selection left in the other list is ignored.
        /// </summary>
        private Control lastList = null;

        public FistsAwardDetailsUsaWas(FistsAward award, Callsign callsign, FISTSLogConv.SourceDetails sourceDetails)
        {
            InitializeComponent();
            // Each QSO column carries its id in Tag, so LvwQsos_ColumnClick maps a clicked
            // position to a column id through the Tag rather than by index.
            colQsosDate.Tag = FistsAwardQsosListColumnId.Date;
            colQsosStartTime.Tag = FistsAwardQsosListColumnId.Start;
            colQsosEndTime.Tag = FistsAwardQsosListColumnId.End;
            colQsosCallsign.Tag = FistsAwardQsosListColumnId.Callsign;
            colQsosBand.Tag = FistsAwardQsosListColumnId.Band;
            colQsosMemberNo.Tag = FistsAwardQsosListColumnId.Member;
            colQsosCc.Tag = FistsAwardQsosListColumnId.Cc;
            colQsosState.Tag = FistsAwardQsosListColumnId.State;
            colQsosPoints.Tag = FistsAwardQsosListColumnId.Points;
            this.award = award;
            this.callsign = callsign;
            this.sourceDetails = sourceDetails;
        }

        /// <summary>
        /// Bounds while in the Normal state; ResizeEnd updates them only then, so closing while
        /// maximised saves the restored size rather than the maximised one.
        /// </summary>
        private Size normalSize;
        private Point normalLocation;

        /// <summary>
        /// Any exception is logged and leaves initialized false, so the partly filled form stays
        /// open but its layout is not saved on close.
        /// </summary>
        private void FistsAwardDetailsUsaWas_Load(object sender, EventArgs e)
        {
            try
            {
                Text = "FISTS Award QSO List : " + award.Title;
                settings = FistsAwardDetailsUsaWasSettings.Default;
                // Called before rows are added, so a saved QSO sorter is already set and rows take
                // that order as they arrive; the states sort is only recorded here and applied
                // after that list is filled.
                LoadLayout();

                foreach (FistsAwardQso qso in award.QsoList)
                {
                    lvwQsos.Items.Add(new FistsAwardQsosListViewItem(qso, QsoColumnIds));
                }

                // One row per state, holding the first QSO (in time order) that worked it.
                Dictionary<string, FistsAwardQso> worked = new Dictionary<string, FistsAwardQso>(50);
                // For each state, keep the QSO with the earliest StartTime; on equal times the one
                // met first stays, because the comparison is strict. QSOs with no state are
                // grouped under the empty key.
                foreach (FistsAwardQso qso in award.QsoList)
                {
                    string state = (qso.State ?? string.Empty).ToUpperInvariant();
                    if (!worked.TryGetValue(state, out FistsAwardQso first) || qso.StartTime < first.StartTime)
                    {
                        worked[state] = qso;
                    }
                }
                List<string> needed = new List<string>(50);
                // Rows follow the order of UsaStates.States and the lookup uses each entry as is,
                // so a QSO appears only if its upper-cased state equals that entry.
                foreach (string state in UsaStates.States)
                {
                    ListViewItem item = new ListViewItem(UsaStates.GetDisplayState(state));
                    if (worked.TryGetValue(state, out FistsAwardQso qso))
                    {
                        item.SubItems.Add(qso.Callsign.ToString());
                        item.SubItems.Add(Utilities.ToQsoListDateString(qso.StartTime));
                        item.SubItems.Add(qso.Band);
                        item.Tag = qso;
                    }
                    else
                    {
                        // Three empty cells keep the row at four columns so StatesComparer can
                        // index any column; Tag stays null, which SelectedQso treats as no QSO.
                        item.SubItems.AddRange(new string[] { "", "", "" });
                        needed.Add(UsaStates.GetDisplayState(state));
                    }
                    lvwStates.Items.Add(item);
                }
                // Setting the sorter here sorts the already filled list by the column and
                // direction restored by LoadLayout.
                if (lvwStatesLastSortColumnId >= 0 && lvwStatesLastSortColumnId < lvwStates.Columns.Count)
                {
                    lvwStates.ListViewItemSorter = new StatesComparer(lvwStatesLastSortColumnId, lvwStatesLastSortColumnAscending);
                }

                lblNumberOfQsos.Text = "Number of QSOs: " + award.QsoList.Count.ToString();
                // Integer division capped at 100: 37 points of 50 required gives 3700 / 50 = 74%,
                // and 60 of 50 gives 100%. A requirement of 0 or less counts as 100%.
                lblPercentageComplete.Text = "Percentage complete: " + (award.PointsRequired > 0 ? Math.Min(100, award.PointsAchieved * 100 / award.PointsRequired) : 100).ToString() + "%";
                if (needed.Count > 0)
                {
                    wantedSummary = "What you need to complete the " + award.Title + " is:\r\n\r\n- QSOs with FISTS members in:\r\n\r\n  "
                        + string.Join("\r\n  ", needed.ToArray());
                    btnQsosNeeded.Enabled = true;
                }
                // Starts with the QSO list as the active list, so View QSO Details follows its
                // selection before either list is focused.
                lastList = lvwQsos;
                EnableControls(true);
                initialized = true;
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        /// <summary>
        /// Shared by both lists; records which one took focus and refreshes the buttons for its
        /// selection.
        /// </summary>
        private void Lvw_Enter(object sender, EventArgs e)
        {
            lastList = (Control)sender;
            EnableControls(true);
        }

        private void Lvw_SelectedIndexChanged(object sender, EventArgs e)
        {
            EnableControls(true);
        }

        private void LblAwardRules_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Utilities.OpenBrowserWindow(award.Group.WebUrl);
        }

        private void BtnQsosNeeded_Click(object sender, EventArgs e)
        {
            MessageBox.Show(wantedSummary, "QSOs needed to complete the " + award.Title, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Records size and position only when a move or resize ends in the Normal state.
        /// </summary>
        private void FistsAwardDetailsUsaWas_ResizeEnd(object sender, EventArgs e)
        {
            if (initialized && WindowState == FormWindowState.Normal)
            {
                normalSize = Size;
                normalLocation = Location;
            }
        }

        private void FistsAwardDetailsUsaWas_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (initialized)
            {
                SaveLayout();
            }
        }

        private void EnableControls(bool enable)
        {
            // Create Application is allowed once the award is achieved, or for every award when
            // the Utilities override is on; passing false turns both buttons off regardless.
            btnCreateApplication.Enabled = enable && (award.Achieved || Utilities.AlwaysEnableFistsAwardCreateApplicationButtons);
            // View QSO Details needs exactly one selected row in the active list, with a QSO
            // behind it.
            btnViewQsoDetails.Enabled = enable && SelectedQso() != null;
        }

        /// <summary>
        /// Returns null for no selection, several selected rows, or a state row with no QSO.
        /// </summary>
        private FistsAwardQso SelectedQso()
        {
            if (lastList == lvwQsos && lvwQsos.SelectedItems.Count == 1)
            {
                return ((FistsAwardQsosListViewItem)lvwQsos.SelectedItems[0]).Qso;
            }
            if (lastList == lvwStates && lvwStates.SelectedItems.Count == 1)
            {
                return lvwStates.SelectedItems[0].Tag as FistsAwardQso;
            }
            return null;
        }

        private void BtnViewQsoDetails_Click(object sender, EventArgs e)
        {
            try
            {
                FistsAwardQso qso = SelectedQso();
                if (qso != null)
                {
                    // Opened modeless, so several detail windows can be open at once.
                    new FistsAwardQsoDetails(callsign, award, qso).Show();
                }
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        private void BtnCreateApplication_Click(object sender, EventArgs e)
        {
            try
            {
                // Both buttons are off while the modal dialog runs; the finally block turns them
                // back on after it closes or fails.
                EnableControls(false);
                using (FistsAwardCreateApplication dlg = new FistsAwardCreateApplication(award, callsign, sourceDetails))
                {
                    dlg.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
            finally
            {
                EnableControls(true);
            }
        }

        private void LvwQsos_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            try
            {
                FistsAwardQsosListColumnId columnId = (FistsAwardQsosListColumnId)lvwQsos.Columns[e.Column].Tag;
                // Flips this column's stored direction, builds a new comparer with it, and
                // remembers it as the last sort for SaveLayout.
                lvwQsosColumnAscending[e.Column] = !lvwQsosColumnAscending[e.Column];
                lvwQsos.ListViewItemSorter = new FistsAwardQsosListViewItemComparer(columnId, lvwQsosColumnAscending[e.Column]);
                lvwQsosLastSortColumnAscending = lvwQsosColumnAscending[e.Column];
                lvwQsosLastSortColumnId = columnId;
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        /// <summary>
        /// Works like the QSO handler, but keyed by column index, since StatesComparer works on
        /// column positions.
        /// </summary>
        private void LvwStates_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            lvwStatesColumnAscending[e.Column] = !lvwStatesColumnAscending[e.Column];
            lvwStates.ListViewItemSorter = new StatesComparer(e.Column, lvwStatesColumnAscending[e.Column]);
            lvwStatesLastSortColumnAscending = lvwStatesColumnAscending[e.Column];
            lvwStatesLastSortColumnId = e.Column;
        }

        private void ScoStates_SplitterMoved(object sender, SplitterEventArgs e)
        {
            if (initialized)
            {
                // Written straight into settings; it reaches disk only when SaveLayout calls Save
                // on close.
                settings.ScoStatesSplitterDistance = e.SplitY;
            }
        }

        private static int[] ColumnWidths(ListView lv)
        {
            int[] widths = new int[lv.Columns.Count];
            for (int i = 0; i < widths.Length; i++)
            {
                widths[i] = lv.Columns[i].Width;
            }
            return widths;
        }

        /// <summary>
        /// A null array, or one shorter or longer than the column list, is tolerated: only
        /// positions present in both are set.
        /// </summary>
        private static void SetColumnWidths(ListView lv, int[] widths)
        {
            for (int i = 0; widths != null && i < widths.Length && i < lv.Columns.Count; i++)
            {
                lv.Columns[i].Width = widths[i];
            }
        }

        private void LoadLayout()
        {
            normalSize = Size;
            normalLocation = Location;
            // A stored size of -1 by -1 means no layout was saved, so the designer size, position
            // and column widths stay.
            if (settings.FistsAwardDetailsUsaWasSize.Width != -1 || settings.FistsAwardDetailsUsaWasSize.Height != -1)
            {
                Size = normalSize = settings.FistsAwardDetailsUsaWasSize;
                Location = normalLocation = settings.FistsAwardDetailsUsaWasLocation;
                SetColumnWidths(lvwQsos, settings.LvwQsosColumnWidths);
                SetColumnWidths(lvwStates, settings.LvwStatesColumnWidths);
                // A negative stored id means no QSO sort was saved; otherwise the int is cast back
                // to the column id enum.
                if (settings.LvwQsosSortColumnId >= 0)
                {
                    lvwQsosLastSortColumnAscending = settings.LvwQsosSortColumnAscending;
                    lvwQsosLastSortColumnId = (FistsAwardQsosListColumnId)settings.LvwQsosSortColumnId;
                    lvwQsos.ListViewItemSorter = new FistsAwardQsosListViewItemComparer(lvwQsosLastSortColumnId, lvwQsosLastSortColumnAscending);
                }
                lvwStatesLastSortColumnId = settings.LvwStatesSortColumnId;
                lvwStatesLastSortColumnAscending = settings.LvwStatesSortColumnAscending;
                // A minimised state is never restored, so the form cannot reopen minimised; the
                // splitter distance below is applied even without a saved window layout.
                if (settings.FistsAwardDetailsUsaWasWindowState != FormWindowState.Minimized)
                {
                    WindowState = settings.FistsAwardDetailsUsaWasWindowState;
                }
            }
            if (settings.ScoStatesSplitterDistance != -1)
            {
                scoStates.SplitterDistance = settings.ScoStatesSplitterDistance;
            }
        }

        private void SaveLayout()
        {
            settings.FistsAwardDetailsUsaWasSize = normalSize;
            settings.FistsAwardDetailsUsaWasLocation = normalLocation;
            // The current state is stored as is, including Minimized; LoadLayout skips that value
            // on restore.
            settings.FistsAwardDetailsUsaWasWindowState = WindowState;
            settings.LvwQsosColumnWidths = ColumnWidths(lvwQsos);
            settings.LvwStatesColumnWidths = ColumnWidths(lvwStates);
            settings.LvwQsosSortColumnAscending = lvwQsosLastSortColumnAscending;
            settings.LvwQsosSortColumnId = (int)lvwQsosLastSortColumnId;
            settings.LvwStatesSortColumnAscending = lvwStatesLastSortColumnAscending;
            settings.LvwStatesSortColumnId = lvwStatesLastSortColumnId;
            settings.Save();
        }

        /// <summary>
        /// Orders the states list by the text of one column.
        /// </summary>
        private class StatesComparer : IComparer
        {
            private readonly int column;
            private readonly bool ascending;

            public StatesComparer(int column, bool ascending)
            {
                this.column = column;
                this.ascending = ascending;
            }

            /// <summary>
            /// Compares the cell text of the chosen column ordinally, ignoring case, and negates
            /// the result for descending order, so the empty cells of unworked states sort first
            /// when ascending.
            /// </summary>
            public int Compare(object x, object y)
            {
                int result = string.Compare(((ListViewItem)x).SubItems[column].Text, ((ListViewItem)y).SubItems[column].Text, StringComparison.OrdinalIgnoreCase);
                return ascending ? result : -result;
            }
        }
    }
}

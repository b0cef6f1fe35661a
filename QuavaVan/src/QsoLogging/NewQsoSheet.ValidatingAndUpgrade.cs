/*
 * Handles the QSO grid's cell editing and checking, the window's size and position tracking,
 * resetting the layout, and upgrading stored layout settings. The grid's dropdown cells let the
 * user type a value, and cell validation turns typed text into the list's display value or rejects
 * it. Selecting a single dropdown cell widens its column, and that width is undone when the
 * selection moves elsewhere. Both layout resets record the default bounds, clear the persisted
 * layout settings, then rebuild column order and visibility and store the chosen layout in the
 * logging settings. The static upgrade methods rewrite the comma-separated column-name strings
 * kept in the layout settings.
 */
using AdifUtilities;
using ControlLibrary;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;

namespace QuavaVan.QsoLogging
{
    /// <summary>
    /// This is the form that allows the user to manually log a QSO
    /// </summary>
    public partial class NewQsoSheet : Form
    {
        #region dgvQsos
        /// <summary>
        /// Removing rows changes what the form can offer, so the control states are worked out
        /// again; errors are logged rather than thrown back into the grid.
        /// </summary>
        private void dgvQsos_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
        {
            try
            {
                enableControls();
            }
            catch (Exception ex)
            {
                Logger.Log2(ex);
            }
        }

        /// <summary>
        /// When the grid shows a combo box editor, it is switched to DropDown style so the user can
        /// type free text as well as pick from the list. That typed text is later checked by
        /// dgvQsos_CellValidating.
        /// </summary>
        private void dgvQsos_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            try
            {
                DataGridViewRow Selected_Row = dgvQsos.CurrentRow;
                DataGridViewCell Selected_Cell = dgvQsos.CurrentCell;
                // This compares the exact runtime type, so only an editor of exactly this type is
                // changed, not a subclass of it.
                if (e.Control.GetType() == typeof(DataGridViewComboBoxEditingControl))
                {
                    DataGridViewComboBoxEditingControl cbo = e.Control as DataGridViewComboBoxEditingControl;
                    cbo.DropDownStyle = ComboBoxStyle.DropDown;
                    cbo.Validating += new System.ComponentModel.CancelEventHandler(cbo_Validating);
                    if (cbo.Items.Count == 0)
                    {
                        Logger.Log2("ComboBox has no list items");
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Log2(ex);
            }
        }

        private void cbo_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }

        /// <summary>
        /// Checks the edited text of a dropdown column and stores the matching display value in the
        /// cell. If no match is found, it cancels the edit and tells the user how to choose, type
        /// or escape. updatedCboValue ends up empty on rejection or when no combo editor is
        /// present, and holds the accepted cell value on success.
        /// </summary>
        private void dgvQsos_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            try
            {
                DataGridViewCell dgvCell = dgvQsos.Rows[e.RowIndex].Cells[e.ColumnIndex];

                if (dgvCell.OwningColumn == colPropMode ||
                    dgvCell.OwningColumn == colQsoComplete ||
                    dgvCell.OwningColumn == colCountry ||
                    dgvCell.OwningColumn == colMyCountry ||
                    dgvCell.OwningColumn == colQslSent ||
                    dgvCell.OwningColumn == colEqslSent ||
                    dgvCell.OwningColumn == colMorseKeyType ||
                    dgvCell.OwningColumn == colMyMorseKeyType)
                {
                    updatedCboValue = string.Empty;
                    // The cell is only inside a dropdown column here, so the editing control is
                    // expected to be a combo box; if nothing is being edited, cbo is null and the
                    // cell is left alone.
                    DataGridViewComboBoxEditingControl cbo = (DataGridViewComboBoxEditingControl)dgvQsos.EditingControl;
                    if (cbo != null)
                    {
                        string inputValue = (string)dgvCell.EditedFormattedValue;
                        switch (dgvCell.OwningColumn.Name)
                        {
                            case colIdPropMode:
                                // An empty entry is accepted here and stored as whatever
                                // GetDisplayValue returns for empty text, so the field can be
                                // cleared. QsoComplete below has no such check and needs a
                                // non-empty display value.
                                if (inputValue.Length == 0 || AdifPropMode.GetDisplayValue(inputValue).Length > 0)
                                {
                                    dgvCell.Value = AdifPropMode.GetDisplayValue(inputValue);
                                }
                                else
                                {
                                    e.Cancel = true;
                                }
                                break;
                            case colIdQsoComplete:
                                if (AdifQsoComplete.GetDisplayValue(inputValue).Length > 0)
                                {
                                    dgvCell.Value = AdifQsoComplete.GetDisplayValue(inputValue);
                                }
                                else
                                {
                                    e.Cancel = true;
                                }
                                break;
                            case colIdCountry:
                            case colIdMyCountry:
                                // "usa", "Us" and similar spellings are compared upper-cased and
                                // replaced by the name the country list gives for number 291, so
                                // they can match a list entry.
                                if (inputValue.ToUpper() == "USA" || inputValue.ToUpper() == "US")
                                {
                                    inputValue = CountryList.GetCountryList(CountryList.ListType.Cl2b, true).GetDxccCountryByNumber(291);
                                }
                                // The text is first matched exactly against the combo box items;
                                // the item itself is stored so the cell holds the list's own
                                // spelling.
                                if (cbo.FindStringExact(inputValue) >= 0)
                                {
                                    dgvCell.Value = cbo.Items[cbo.FindStringExact(inputValue)];
                                }
                                else
                                {
                                    // If that fails, the text is tried as a country number: for
                                    // example "291" looks up that number's name and matches it.
                                    // Text that is not a number leaves num at 0, so the name for 0
                                    // is looked up, and the edit is accepted only if that name is
                                    // in the list.
                                    int num;
                                    int.TryParse(inputValue, out num);
                                    string country = CountryList.GetCountryList(CountryList.ListType.Cl2b, true).GetDxccCountryByNumber(num);
                                    if (cbo.FindStringExact(country) >= 0)
                                    {
                                        dgvCell.Value = cbo.Items[cbo.FindStringExact(country)];
                                    }
                                    else
                                    {
                                        e.Cancel = true;
                                    }
                                }
                                break;
                            case colIdQslSent:
                                if (AdifQsl<AdifQslSent>.GetDisplayValue(inputValue).Length > 0)
                                {
                                    dgvCell.Value = AdifQsl<AdifQslSent>.GetDisplayValue(inputValue);
                                }
                                else
                                {
                                    e.Cancel = true;
                                }
                                break;
                            case colIdEqslSent:
                                if (AdifQsl<AdifEqslSent>.GetDisplayValue(inputValue).Length > 0)
                                {
                                    dgvCell.Value = AdifQsl<AdifEqslSent>.GetDisplayValue(inputValue);
                                }
                                else
                                {
                                    e.Cancel = true;
                                }
                                break;
                            case colIdMorseKeyType:
                            case colIdMyMorseKeyType:
                                // As with propagation mode, an empty key type is allowed and
                                // clears the field.
                                if (inputValue.Length == 0 || AdifMorseKeyType.GetDisplayValue(inputValue).Length > 0)
                                {
                                    dgvCell.Value = AdifMorseKeyType.GetDisplayValue(inputValue);
                                }
                                else
                                {
                                    e.Cancel = true;
                                }
                                break;
                            default:
                                // Every column in the check above has a case here, so this is
                                // reached only if the two lists get out of step.
                                Debug.Assert(false);
                                break;
                        }
                        if (e.Cancel)
                        {
                            // Header texts may hold line breaks for a two-line header; they are
                            // flattened so the message reads as one phrase.
                            string columnHeaderText = dgvCell.OwningColumn.HeaderText.Replace("\r\n", " ");
                            MessageBoxEx.Show(this, string.Format("Please choose a value for {0} from the dropdown list, type one in, or press the Esc (Escape) key.", columnHeaderText),
                                string.Format("No value provided for {0}", columnHeaderText), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }
                        else
                        {
                            updatedCboValue = (string)dgvCell.Value;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Log2(ex);
            }
        }
        #endregion dgvQsos

        #region Form Size And Position Handling
        /// <summary>
        /// The normal size and location are remembered only after setup and only while the window
        /// is neither maximized nor minimized, so restored bounds are never overwritten with
        /// maximized ones.
        /// </summary>
        private void NewQsoSheet_ResizeEnd(object sender, EventArgs e)
        {
            try
            {
                if (initialized)
                {
                    if (WindowState == FormWindowState.Normal)
                    {
                        this.normalSize = this.Size;
                        this.normalLocation = this.Location;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Log2(ex);
            }
        }

        /// <summary>
        /// This does the same recording as ResizeEnd, so that moves made without a resize still
        /// update the remembered location.
        /// </summary>
        private void NewQsoSheet_LocationChanged(object sender, EventArgs e)
        {
            try
            {
                if (initialized)
                {
                    if (WindowState == FormWindowState.Normal)
                    {
                        this.normalSize = this.Size;
                        this.normalLocation = this.Location;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Log2(ex);
            }
        }

        /// <summary>
        /// Reset persisted values to their defaults
        /// </summary>
        public static void ResetLayoutSettings()
        {
            // Reset returns every layout setting to its default, and Save persists that at once,
            // so a reset outlives a crash or an early exit.
            NewQsoSheetLayoutSettings s = NewQsoSheetLayoutSettings.Default;
            s.Reset();
            s.Save();
        }
        #endregion Form Size And Position Handling

        /// <summary>
        /// Fills the "more modes" submenu lazily, the first time it opens. It runs only while the
        /// submenu holds exactly one item; once filled, it has one entry per mode name, so it is
        /// not rebuilt on later openings unless there is just one mode.
        /// </summary>
        private void tsmiDgvQsosCellInsertModeMore_DropDownOpening(object sender, EventArgs e)
        {
            try
            {
                if (tsmiDgvQsosCellInsertModeMore.DropDownItems.Count == 1)
                {
                    cmsDgvQsosCell.UseWaitCursor = true;

                    tsmiDgvQsosCellInsertModeMore.DropDownItems.Clear();
                    List<string> argsModeNames = AdifMode.GetCombinedList();
                    // The SortedList is used only to sort the names alphabetically, and its values
                    // are ignored. Mode names must be unique, because Add throws on a duplicate
                    // key and that is caught and logged below.
                    SortedList<string, int> sortedModeNames = new SortedList<string, int>(argsModeNames.Count);
                    foreach (string modeName in argsModeNames)
                    {
                        sortedModeNames.Add(modeName, 0);
                    }
                    foreach (string modeName in sortedModeNames.Keys)
                    {
                        tsmiDgvQsosCellInsertModeMore.DropDownItems.Add(new ToolStripMenuItem(modeName, null,
                            new EventHandler(tsmiDgvQsosCellInsertModeName_Click)));
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Log2(ex);
            }
            finally
            {
                // The wait cursor is cleared in finally, so a failure while building the menu does
                // not leave the menu busy.
                cmsDgvQsosCell.UseWaitCursor = false;
            }
        }

        /// <summary>
        /// After the user confirms, restores the default window bounds and shows the standard
        /// columns in the order of their collection.
        /// </summary>
        private void tsmiResetLayoutStandardLogbook_Click(object sender, EventArgs e)
        {
            try
            {
                if (MessageBoxEx.Show(this,
                    "This will reset the window size, position on screen and the\r\n" +
                    "columns shown in the list back to the standard ones and put\r\n" +
                    "them in their standard order:\r\n\r\n" +
                    "Date, Start, End, Freq, Mode, Callsign, Country, RST Sent, RST Rcvd, " +
                    "Name, QTH, FISTS #, CC #, Comments\r\n\r\n\r\n" +
                    "Are you sure you want to reset?",
                    "Reset Columns to Defaults", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // Reset the location and size of the dialog
                    WindowState = FormWindowState.Normal;
                    this.Size = this.defaultSize;
                    this.Location = this.defaultLocation;
                    // Setting Size in code does not raise ResizeEnd, which fires only when the
                    // user finishes resizing, so both handlers are called directly to record the
                    // new normal bounds.
                    this.NewQsoSheet_LocationChanged(this, EventArgs.Empty);
                    this.NewQsoSheet_ResizeEnd(this, EventArgs.Empty);

                    // Now reset the column layout

                    NewQsoSheet.ResetLayoutSettings();

                    for (int i = 0; i < dgvQsos.Columns.Count; i++)
                    {
                        DataGridViewColumn dgvCol = dgvQsos.Columns[i];
                        // Display order simply follows the collection order, so the standard
                        // layout is the order in which the columns were added.
                        dgvCol.DisplayIndex = i;

                        ColumnProperties colProps = (ColumnProperties)dgvCol.Tag;

                        // A column is kept visible if any row has error text in it, so a reset
                        // never hides a cell the user still has to correct.
                        bool isError = false;
                        foreach (DataGridViewRow dgvRow in dgvQsos.Rows)
                        {
                            if (!string.IsNullOrEmpty(dgvRow.Cells[dgvCol.Index].ErrorText))
                            {
                                isError = true;
                                break;
                            }
                        }

                        // A column shows if its Tag flags include AlwaysVisible or Default; the
                        // flags are tested with a bitwise AND against zero.
                        dgvCol.Visible =
                            ((colProps & ColumnProperties.AlwaysVisible) > 0) ||
                            ((colProps & ColumnProperties.Default) > 0) ||
                            isError;
                    }

                    // Recording which layout was last applied lets later code know that the
                    // standard order is in use.
                    this.loggingSettings.DefaultQsoFieldOrder = (int)QsoLogbook.ColumnLayout.Standard;
                    this.loggingSettings.Save();
                }
            }
            catch (Exception ex)
            {
                Logger.Log2(ex);
            }
        }

        /// <summary>
        /// After the user confirms, restores the default window bounds and lays out the columns
        /// from the g4yvmDisplayIndexes map of column names to positions.
        /// </summary>
        private void tsmiResetLayoutG4yvmLogbook_Click(object sender, EventArgs e)
        {
            try
            {
                if (MessageBoxEx.Show(this,
                    "This will reset the window size, position on screen and the\r\n" +
                    "columns shown in the list to be compatible with the ones in\r\n" +
                    "the G4YVM Logbook:\r\n\r\n" +
                    "Date, Start, End, Callsign, Country, FISTS #, CC #, RST Sent, RST Rcvd, " +
                    "Freq, Mode, My Power, Name, QTH, Comments\r\n\r\n\r\n" +
                    "Are you sure you want to reset?",
                    "Reset Columns to Defaults", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // Reset the location and size of the dialog
                    WindowState = FormWindowState.Normal;
                    Size = defaultSize;
                    Location = defaultLocation;
                    NewQsoSheet_LocationChanged(this, EventArgs.Empty);
                    NewQsoSheet_ResizeEnd(this, EventArgs.Empty);

                    // Now reset the column layout

                    NewQsoSheet.ResetLayoutSettings();

                    for (int i = 0; i < dgvQsos.Columns.Count; i++)
                    {
                        DataGridViewColumn dgvCol = dgvQsos.Columns[i];
                        // A column missing from the map gets -1, which leaves it hidden unless it
                        // is always visible or holds an error. Its display position is left to the
                        // loop further down.
                        int displayIndex = g4yvmDisplayIndexes.ContainsKey(dgvCol.Name) ?
                            g4yvmDisplayIndexes[dgvCol.Name] : -1;

                        ColumnProperties colProps = (ColumnProperties)dgvCol.Tag;

                        bool isError = false;
                        foreach (DataGridViewRow dgvRow in dgvQsos.Rows)
                        {
                            if (!string.IsNullOrEmpty(dgvRow.Cells[dgvCol.Index].ErrorText))
                            {
                                isError = true;
                                break;
                            }
                        }

                        dgvCol.Visible = (colProps & ColumnProperties.AlwaysVisible) > 0 ||
                            displayIndex >= 0 ||
                            isError;
                    }

                    // Positions are applied in ascending order, so each column is placed only
                    // after every lower position has been assigned. For example, Date→0 and
                    // Callsign→3 are applied Date first, then Callsign. If two names share a
                    // position, the later name read from the map wins.
                    SortedDictionary<int, string> sortedDisplayIndex = new SortedDictionary<int, string>();
                    foreach (string colName in g4yvmDisplayIndexes.Keys)
                    {
                        sortedDisplayIndex[g4yvmDisplayIndexes[colName]] = colName;
                    }
                    foreach (int displayIndex in sortedDisplayIndex.Keys)
                    {
                        dgvQsos.Columns[sortedDisplayIndex[displayIndex]].DisplayIndex = displayIndex;
                    }

                    // Unlike the standard reset, this writes the rebuilt column layout back at
                    // once through saveColumnSettings.
                    saveColumnSettings();
                    this.loggingSettings.DefaultQsoFieldOrder = (int)QsoLogbook.ColumnLayout.G4yvm;
                    this.loggingSettings.Save();
                }
            }
            catch (Exception ex)
            {
                Logger.Log2(ex);
            }
        }

        /// <summary>
        /// Dropdown columns are given a fixed width while one of their cells is the only one
        /// selected, so the list can be read. Selecting a Country cell, for example, turns
        /// auto-size off, sets the width to 220 and remembers the cell. Then selecting a Date cell
        /// gives a width of 0, so Country goes back to AllCells auto-sizing.
        /// </summary>
        private void dgvQsos_SelectionChanged(object sender, EventArgs e)
        {
            // Enable delete key if at least one row is selected
            DataGridViewSelectedCellCollection sel = dgvQsos.SelectedCells;
            if (sel.Count > 0)
            {
                if (dgvQsos.SelectedCells.Count == 1)
                {
                    DataGridViewCell cell = sel[0];
                    int cellWidth = 0;
                    switch (cell.OwningColumn.Name)
                    {
                        case NewQsoSheet.colIdPropMode:
                            cellWidth = 250;
                            break;
                        case NewQsoSheet.colIdQsoComplete:
                            cellWidth = 80;
                            break;
                        case NewQsoSheet.colIdCountry:
                        case NewQsoSheet.colIdMyCountry:
                            cellWidth = 220;
                            break;
                        case NewQsoSheet.colIdQslSent:
                        case NewQsoSheet.colIdEqslSent:
                            cellWidth = 200;
                            break;
                        case NewQsoSheet.colIdMorseKeyType:
                        case NewQsoSheet.colIdMyMorseKeyType:
                            cellWidth = 100;
                            break;
                    }

                    // The widened column is kept while its cell is being edited, and while the
                    // same cell stays selected.
                    if (lastSelectedCell != null && lastSelectedCell != cell && !editingCell)
                    {
                        // Under Mono a cell of a row removed since (a logged QSO) has no column any more.
                        if (lastSelectedCell.OwningColumn != null)
                            lastSelectedCell.OwningColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
                        lastSelectedCell = null;
                    }

                    // A width of 0 means the column is not a dropdown, so its auto-size mode is
                    // left as it is.
                    if (cellWidth > 0)
                    {
                        cell.OwningColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                        cell.OwningColumn.Width = cellWidth;
                        lastSelectedCell = cell;
                    }
                }

                // The delete button state is refreshed only when something is selected.
                updateTsBtnDeleteQso();
            }
        }

        #region Upgrade methods from older versions

        /// <summary>
        /// Upgrade column settings for 4.6.0 because Country got appended at the end of the list,
        /// but that used to be in position 3, between Mode and Freq
        /// </summary>
        static internal void Upgrade_4_6_0()
        {
            // The settings hold column names separated by commas. This method changes the order
            // string only, moving Country to just after Callsign. An empty or null order string is
            // left as it is.
            NewQsoSheetLayoutSettings s = NewQsoSheetLayoutSettings.Default;

            string colDispIdx = s.ColumnDisplayIndexes;
            string visColIds = s.VisibleColumnIds;

            // The stored names are the column id constants without their first three characters.
            string idCountry = colIdCountry.Substring(3);
            string idCallsign = colIdCallsign.Substring(3);

            Logger.Log(FISTSLogConv.UpgradeMethodName, "ColumnDisplayIndexes before: " + (colDispIdx ?? "[null]"));
            Logger.Log(FISTSLogConv.UpgradeMethodName, "VisibleColumnIds before:     " + (visColIds ?? "[null]"));

            if (!string.IsNullOrEmpty(colDispIdx))
            {
                // Empty entries are dropped, so ",," or a trailing comma does not add blank column
                // names.
                List<string> orderedCols = new List<string>(colDispIdx.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries));

                if (!orderedCols.Remove(idCountry))
                {
                    Logger.Log("NewQsoSheet.Upgrade_4_6_0", "Column " + idCountry + " not found");
                }
                // For example, "Date,Mode,Callsign,Name,Country" becomes
                // "Date,Mode,Callsign,Country,Name". The first Country is removed, and Country is
                // then inserted after Callsign.
                int callsignPos = orderedCols.IndexOf(idCallsign);
                if (callsignPos == -1)
                {
                    Logger.Log("NewQsoSheet.Upgrade_4_6_0", "Column " + idCallsign + " not found");
                    // Without Callsign there is nowhere to anchor Country, so both order and
                    // visibility are cleared to empty, falling back to whatever an empty setting
                    // means for the form.
                    s.ColumnDisplayIndexes = string.Empty;
                    s.VisibleColumnIds = string.Empty;
                }
                else
                {
                    orderedCols.Insert(callsignPos + 1, idCountry);
                    s.ColumnDisplayIndexes = string.Join(",", orderedCols.ToArray());
                }
            }

            colDispIdx = s.ColumnDisplayIndexes;

            Logger.Log(FISTSLogConv.UpgradeMethodName, "ColumnDisplayIndexes after:  " + (colDispIdx ?? "[null]"));
            Logger.Log(FISTSLogConv.UpgradeMethodName, "VisibleColumnIds after:      " + (visColIds ?? "[null]"));
        }

        /// <summary>
        /// Overwrites both layout strings unconditionally, whatever the user had, and logs the
        /// values before and after.
        /// </summary>
        static internal void Upgrade_4_8_7_EVNENIA()
        {
            string migLogUpgrade = FISTSLogConv.UpgradeMethodName;
            NewQsoSheetLayoutSettings s = NewQsoSheetLayoutSettings.Default;

            Logger.Log(migLogUpgrade, "VisibleColumnIds before:     " + (s.VisibleColumnIds ?? "[null]"));
            // The visible set is the standard layout's columns with State added after Qth.
            s.VisibleColumnIds = @"Date,Start,End,Freq,Mode,Callsign,Country,RstSent,RstRcvd,Name,Qth,State,FistsMemberNo,FistsCcNo,Comments";
            Logger.Log(migLogUpgrade, "VisibleColumnIds after:      " + (s.VisibleColumnIds ?? "[null]"));

            Logger.Log(migLogUpgrade, "ColumnDisplayIndexes before: " + (s.ColumnDisplayIndexes ?? "[null]"));
            // The display order lists columns by name. It starts with the standard visible ones
            // and then places the rest around and after them.
            s.ColumnDisplayIndexes = @"Date,Start,End,Freq,Band,Mode,MyPower,Callsign,Country,RstSent,SerialSent,RstRcvd,SerialRcvd,ExtraRcvd,Name,Qth,State,County,Locator,PropMode,QsoComplete,FistsMemberNo,FistsCcNo,AreaCode,PowerRcvd,Sota,Age,Comments,QslMsg,QslSent,QslSentDate,EqslSent,EqslSentDate,StationCallsign,OperatorCallsign,OwnerCallsign,MyCountry,MyLocator,MySota,MyRadio,MyAntenna,MorseKeyType,MorseKeyInfo,MyMorseKeyType,MyMorseKeyInfo";
            Logger.Log(migLogUpgrade, "ColumnDisplayIndexes after:  " + (s.ColumnDisplayIndexes ?? "[null]"));
        }

        #endregion Upgrade methods from older versions
    }
}

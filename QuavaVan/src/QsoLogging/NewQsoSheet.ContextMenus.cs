/*
 * Handles the QSO grid's keyboard shortcuts, its right-click menus for cells and headers, cell
 * drag and drop, showing and hiding columns, and saving the column layout when the form closes or
 * is reset. MouseDown stores the pointer position in dgvQsosMouseX/dgvQsosMouseY, and the menu
 * Opening and Click handlers all hit-test that same stored point, so they rely on MouseDown having
 * fired for the click that opened the menu. Values typed in from menus, pasted or deleted all go
 * through insertPasteCellValue, which writes to the first selected cell, so each caller makes the
 * target cell the selection first. Column visibility and display order are stored in
 * layoutSettings as comma-joined column names with their first three characters dropped.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Data;
using System.Drawing;
using System.Threading;
using AdifUtilities;
using ControlLibrary;

namespace QuavaVan.QsoLogging
{
    public partial class NewQsoSheet : Form
    {
        /// <summary>
        /// Delete sets Handled from deleteDgvQsosCell, so the grid's own Delete handling still runs
        /// when nothing was cleared, such as for a combo box cell or a multi-cell selection. Ctrl+V
        /// is always marked handled. Ctrl+C and Ctrl+X leave Handled false, so the grid's default
        /// handling still applies to them.
        /// </summary>
        private void dgvQsos_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == System.Windows.Forms.Keys.Delete)
                {
                    e.Handled = deleteDgvQsosCell();
                }
                else if (e.Control)
                {
                    if (e.KeyCode == System.Windows.Forms.Keys.V)
                    {
                        pasteDgvQsosCell();
                        e.Handled = true;
                    }
                    else if (e.KeyCode == System.Windows.Forms.Keys.C || e.KeyCode == System.Windows.Forms.Keys.X)
                    {
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed so that a failed key action does not close the
                // form.
                Logger.Log2(ex);
            }
        }

        /// <summary>
        /// Does nothing unless the clipboard yields a non-empty first field, exactly one cell is
        /// selected and that cell is visible.
        /// </summary>
        private void pasteDgvQsosCell()
        {
            string val = getClipboardTextFirstField();
            DataGridViewSelectedCellCollection cells = dgvQsos.SelectedCells;
            if ((val.Length > 0) && (cells.Count == 1))
            {
                DataGridViewCell cell = cells[0];
                if (cell.Visible)
                {
                    // insertPasteCellValue writes to SelectedCells[0], which is the single cell
                    // checked just above.
                    insertPasteCellValue(val);
                }
            }
        }

        /// <summary>
        /// Returns true only when a cell was cleared. Combo box cells are never cleared here.
        /// Clearing writes null through insertPasteCellValue.
        /// </summary>
        private bool deleteDgvQsosCell()
        {
            bool flag = false;
            DataGridViewSelectedCellCollection cells = dgvQsos.SelectedCells;
            if ((cells.Count == 1) && (cells.Count == 1) && (cells[0].GetType() != typeof(DataGridViewComboBoxCell)))
            {
                // Making the selected cell current means the BeginEdit/EndEdit pair inside
                // insertPasteCellValue works on this cell.
                dgvQsos.CurrentCell = cells[0];
                insertPasteCellValue(null);
                flag = true;
            }
            return flag;
        }

        /// <summary>
        /// Carriage returns and line feeds become spaces, then the text is split on tabs with empty
        /// entries dropped, and the first field is trimmed. For example "K1ABC\tJohn\r\n" becomes
        /// "K1ABC\tJohn  " and yields "K1ABC". A leading tab is skipped, but a first field made
        /// only of spaces trims to an empty result. With no text on the clipboard the result is
        /// empty.
        /// </summary>
        private string getClipboardTextFirstField()
        {
            string result = string.Empty;
            if (System.Windows.Forms.Clipboard.ContainsText())
            {
                string fromClipboard = System.Windows.Forms.Clipboard.GetText();
                string[] fields = fromClipboard.Replace("\r", "\n").Replace("\n", " ").Split(new char[] { '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (fields.Length != 0)
                    result = fields[0].Trim();
            }
            return result;
        }

        /// <summary>
        /// These are client coordinates of the grid. Hit tests for the menus and the drag threshold
        /// in MouseMove use them.
        /// </summary>
        private void dgvQsos_MouseDown(object sender, MouseEventArgs e)
        {
            dgvQsosMouseX = e.X;
            dgvQsosMouseY = e.Y;
        }

        /// <summary>
        /// Cancels the menu unless the click hit a data cell. It then makes that cell the only
        /// selection, so the insert handlers write to it. Each insert item is enabled only for its
        /// matching column, and the loop at the end hides every disabled item except Copy, Paste
        /// and Delete, which stay visible but may be grayed out.
        /// </summary>
        private void cmsDgvQsosCell_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                DataGridView.HitTestInfo h;
                h = dgvQsos.HitTest(dgvQsosMouseX, dgvQsosMouseY);
                if (h.Type != DataGridViewHitTestType.Cell)
                {
                    e.Cancel = true;
                    return;
                }

                DataGridViewCell cell = dgvQsos.Rows[h.RowIndex].Cells[h.ColumnIndex];
                dgvQsos.ClearSelection();
                cell.Selected = true;

                bool show = false;
                // The band is worked out from the row's frequency when the menu opens. An empty
                // result disables the item.
                if (cell.OwningColumn == colBand)
                {
                    string band = Utilities.AdifFrequencyToBand(getFreq(cell.OwningRow));
                    show = (band.Length > 0);
                    // The caption is set only for the Band column. In other columns the item is
                    // disabled and then hidden by the loop below.
                    tsmiDgvQsosCellInsertBand.Text = string.Format("Insert Band {0} ", (show ? band : string.Empty));
                }
                tsmiDgvQsosCellInsertBand.Enabled = show;

                tsmiDgvQsosCellInsertCurrentDate.Enabled =
                    (cell.OwningColumn == colDate) || (cell.OwningColumn == colQslSentDate) || (cell.OwningColumn == colEqslSentDate);
                tsmiDgvQsosCellInsertYesterdaysDate.Enabled = tsmiDgvQsosCellInsertCurrentDate.Enabled;

                tsmiDgvQsosCellInsertCurrentTime.Enabled = (cell.OwningColumn == colStart) || (cell.OwningColumn == colEnd);
                tsmiDgvQsosCellInsertStartTime.Enabled = (cell.OwningColumn == colEnd);

                tsmiDgvQsosCellInsertFistsFrequency.Enabled = (cell.OwningColumn == colFreq);

                show = false;
                // This test compares the column Name with colIdFistsMemberNo, while the other
                // tests compare column objects.
                if (cell.OwningColumn.Name == colIdFistsMemberNo)
                {
                    DataGridViewCell numberCell = dgvQsos.Rows[h.RowIndex].Cells[h.ColumnIndex];
                    // The callsign column's index is read through its header cell, and the value
                    // is taken from the same row.
                    DataGridViewCell callsignCell = numberCell.OwningRow.Cells[colCallsign.HeaderCell.ColumnIndex];
                    string callsign = (callsignCell.Value != null ? callsignCell.Value.ToString() : string.Empty);
                    DateTime date = getDateUtc(numberCell.OwningRow);
                    // The item is enabled only when the row's date is later than
                    // Utilities.Year1900 and the callsign is a member on that date. The click
                    // handler runs the same test again before it inserts anything.
                    if ((date > Utilities.Year1900) && Callsign.GetCallsign(callsign).IsFistsMemberOnDate(date))
                        show = true;
                }
                tsmiDgvQsosCellInsertFistsMemberNumber.Enabled = show;
                tsmiDgvQsosCellInsertMode.Enabled = (cell.OwningColumn == colMode);

                show = false;
                if (cell.OwningColumn == colState)
                {
                    // The state submenu is built once, the first time the menu opens on the State
                    // column. The Count check stops items and Click handlers from being added
                    // again on later openings. Each item's Tag holds the abbreviation that gets
                    // inserted.
                    if (tsmiDgvQsosCellInsertUsaState.DropDownItems.Count == 0)
                    {
                        foreach (UsaStates.UsaStateEntry e1 in UsaStates.GetComboArray())
                        {
                            ToolStripMenuItem tsmi = new ToolStripMenuItem(string.Format("{0} - {1}", e1.Abbreviation, UsaStates.GetDisplayState(e1.Name)));
                            tsmi.Tag = e1.Abbreviation;
                            tsmiDgvQsosCellInsertUsaState.DropDownItems.Add(tsmi);
                            tsmi.Click += new EventHandler(tsmiDgvQsosCellInsertUsaStateName_Click);
                        }
                    }
                    show = true;
                }
                tsmiDgvQsosCellInsertUsaState.Enabled = show;


                // Copy and Delete are enabled only when the cell holds a non-empty string. Paste
                // depends only on the clipboard.
                bool flag = (cell.Value != null ? ((string)cell.Value).Length > 0 : false);
                tsmiDgvQsosCellCopy.Enabled = flag;
                tsmiDgvQsosCellPaste.Enabled = (getClipboardTextFirstField().Length > 0);
                tsmiDgvQsosCellDelete.Enabled = flag;

                // The as-cast skips separators and other non-menu items. The Copy, Paste and
                // Delete items are exempt from the Visible-follows-Enabled rule.
                foreach (object o in cmsDgvQsosCell.Items)
                {
                    ToolStripMenuItem tsmi = o as ToolStripMenuItem;
                    if (tsmi != null)
                    {
                        if ((tsmi != tsmiDgvQsosCellCopy) && (tsmi != tsmiDgvQsosCellPaste) && (tsmi != tsmiDgvQsosCellDelete))
                            tsmi.Visible = tsmi.Enabled;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Log2(ex);
            }
        }

        /// <summary>
        /// Allows a copy only when the drag carries text and the pointer is over a data cell.
        /// Header areas report index -1, so they are rejected. The event gives screen coordinates,
        /// which must be converted to client coordinates before the hit test.
        /// </summary>
        private void dgvQsos_DragOver(object sender, DragEventArgs e)
        {
            try
            {
                e.Effect = DragDropEffects.None;

                string data = (string)e.Data.GetData(DataFormats.Text);
                if (data != null)
                {
                    Point p = dgvQsos.PointToClient(new Point(e.X, e.Y));
                    DataGridView.HitTestInfo h = dgvQsos.HitTest(p.X, p.Y);
                    if ((h != null) && (h.RowIndex >= 0) && (h.ColumnIndex >= 0))
                    {
                        e.Effect = DragDropEffects.Copy;
                    }
                }
            }
            catch {}
        }

        /// <summary>
        /// The dropped text is assigned straight to the cell under the pointer, with
        /// BeginEdit/EndEdit around it, rather than through insertPasteCellValue.
        /// </summary>
        private void dgvQsos_DragDrop(object sender, DragEventArgs e)
        {
            try
            {
                string data = (string)e.Data.GetData(DataFormats.Text);
                if (data != null)
                {
                    Point p = dgvQsos.PointToClient(new Point(e.X, e.Y));
                    DataGridView.HitTestInfo h = dgvQsos.HitTest(p.X, p.Y);
                    if ((h != null) && (h.RowIndex >= 0) && (h.ColumnIndex >= 0))
                    {
                        DataGridViewCell cell = dgvQsos.Rows[h.RowIndex].Cells[h.ColumnIndex];
                        dgvQsos.BeginEdit(false);
                        cell.Value = data;
                        dgvQsos.EndEdit();
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Log2(ex);
            }
        }

        /// <summary>
        /// A drag starts when the left button is held and the pointer has left the MouseDown
        /// position. Both X and Y must differ, so moving along only one axis does not start a drag.
        /// The cell's text is dragged, or an empty string for a null value, and DoDragDrop returns
        /// only when the drag ends.
        /// </summary>
        private void dgvQsos_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                if ((e.Button == System.Windows.Forms.MouseButtons.Left) &&
                    (dgvQsosMouseX != e.X) && (dgvQsosMouseY != e.Y))
                {
                    DataGridView.HitTestInfo h = dgvQsos.HitTest(dgvQsosMouseX, dgvQsosMouseY);
                    if (h.Type == DataGridViewHitTestType.Cell)
                    {
                        DataGridViewCell cell = dgvQsos.Rows[h.RowIndex].Cells[h.ColumnIndex];
                        dgvQsos.DoDragDrop(cell.Value == null ? string.Empty : cell.Value.ToString(), DragDropEffects.Copy);
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// The band is computed again from the row's frequency at click time, not taken from the
        /// menu caption.
        /// </summary>
        private void tsmiDgvQsosCellInsertBand_Click(object sender, EventArgs e)
        {
            try
            {
                DataGridView.HitTestInfo h = dgvQsos.HitTest(dgvQsosMouseX, dgvQsosMouseY);
                if (h.Type == DataGridViewHitTestType.Cell)
                {
                    DataGridViewCell cell = dgvQsos.Rows[h.RowIndex].Cells[h.ColumnIndex];
                    string band = Utilities.AdifFrequencyToBand(getFreq(cell.OwningRow));
                    if (band.Length > 0)
                    {
                        // BeginEdit followed at once by EndEdit commits any pending edit on the
                        // current cell before the new value is written. Every insert handler
                        // repeats this step.
                        dgvQsos.BeginEdit(false);
                        dgvQsos.EndEdit();
                        insertPasteCellValue(band);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Log2(ex);
            }
        }

        /// <summary>
        /// When the target cell is in the grid's new-row placeholder, a real row is created first.
        /// AddCopy of the last row gives the row layout, the loop copies the placeholder's values
        /// across and clears its error texts, and the current cell moves to the same column of the
        /// added row before the row headers are renumbered. The value is then written to
        /// SelectedCells[0], which should now be the cell that CurrentCell points to. A null value
        /// clears the cell.
        /// </summary>
        private void insertPasteCellValue(string value)
        {
            DataGridViewCell cell = dgvQsos.SelectedCells[0];
            if (cell.OwningRow.IsNewRow)
            {
                // Rows.Count - 1 is the placeholder row's index, so the copy is based on it. The
                // values are copied separately in the loop.
                int idx = dgvQsos.Rows.AddCopy(dgvQsos.Rows.Count - 1);
                DataGridViewRow newRow = dgvQsos.Rows[idx];
                foreach (DataGridViewCell cell2 in cell.OwningRow.Cells)
                {
                    newRow.Cells[cell2.ColumnIndex].Value = cell2.Value;
                    cell2.ErrorText = null;
                }

                cell.OwningRow.ErrorText = null;
                dgvQsos.CurrentCell = newRow.Cells[cell.ColumnIndex];
                reNumberRowHeaderCells();
            }
            
            // Any error on the cell is cleared together with the write. The delete-QSO button
            // state is refreshed because the row set may have grown.
            dgvQsos.SelectedCells[0].Value = value;
            dgvQsos.SelectedCells[0].ErrorText = null;
            updateTsBtnDeleteQso();

            dgvQsos.BeginEdit(false);
            dgvQsos.EndEdit();
        }

        /// <summary>
        /// The cell's and the row's error texts are cleared before the insert. The date is today's,
        /// shown in the display time zone chosen by Utilities.DisplayUtc and formatted as "dd MMM
        /// yyyy", for example "07 Sep 2022", with the month name from the current culture.
        /// </summary>
        private void tsmiDgvQsosCellInsertCurrentDate_Click(object sender, EventArgs e)
        {
            try
            {
                DataGridView.HitTestInfo h = dgvQsos.HitTest(dgvQsosMouseX, dgvQsosMouseY);
                if (h.Type == DataGridViewHitTestType.Cell)
                {
                    DataGridViewCell cell = dgvQsos.Rows[h.RowIndex].Cells[h.ColumnIndex];

                    cell.ErrorText = null;
                    cell.OwningRow.ErrorText = null;

                    dgvQsos.BeginEdit(false);
                    dgvQsos.EndEdit();
                    insertPasteCellValue(GetDisplayDateFromUtcDate(DateTime.UtcNow).ToString("dd MMM yyyy"));
                }
            }
            catch (Exception ex)
            {
                Logger.Log2(ex);
            }
        }

        /// <summary>
        /// In UTC mode this is yesterday's UTC midnight. In local mode, local midnight yesterday is
        /// turned into UTC and then turned back by GetDisplayDateFromUtcDate. For example, at
        /// UTC+10 on 3 Mar, 2 Mar 00:00 local becomes 1 Mar 14:00 UTC and is shown again as "02
        /// Mar".
        /// </summary>
        private void tsmiDgvQsosCellInsertYesterdaysDate_Click(object sender, EventArgs e)
        {
            try
            {
                DataGridView.HitTestInfo h = dgvQsos.HitTest(dgvQsosMouseX, dgvQsosMouseY);
                if (h.Type == DataGridViewHitTestType.Cell)
                {
                    DataGridViewCell cell = dgvQsos.Rows[h.RowIndex].Cells[h.ColumnIndex];
                    DateTime date;
                    if (Utilities.DisplayUtc)
                        date = DateTime.UtcNow.Date.AddDays(-1);
                    else
                        date = DateTime.Now.Date.AddDays(-1).ToUniversalTime();

                    dgvQsos.BeginEdit(false);
                    dgvQsos.EndEdit();
                    date = GetDisplayDateFromUtcDate(date);
                    insertPasteCellValue(date.ToString("dd MMM yyyy"));
                }
            }
            catch (Exception ex)
            {
                Logger.Log2(ex);
            }
        }

        /// <summary>
        /// Inserts the current time in the display time zone in 24-hour "HH:mm" form, for example
        /// "14:05".
        /// </summary>
        private void tsmiDgvQsosCellInsertCurrentTime_Click(object sender, EventArgs e)
        {
            try
            {
                DataGridView.HitTestInfo h = dgvQsos.HitTest(dgvQsosMouseX, dgvQsosMouseY);
                if (h.Type == DataGridViewHitTestType.Cell)
                {
                    DataGridViewCell cell = dgvQsos.Rows[h.RowIndex].Cells[h.ColumnIndex];
                    dgvQsos.BeginEdit(false);
                    dgvQsos.EndEdit();
                    insertPasteCellValue(GetDisplayDateFromUtcDate(DateTime.UtcNow).ToString("HH:mm"));
                }
            }
            catch (Exception ex)
            {
                Logger.Log2(ex);
            }
        }

        /// <summary>
        /// Copies the Start cell's text into the clicked cell, which is the End column because only
        /// that column enables this item. It does nothing when Start is empty or has error text.
        /// </summary>
        private void tsmiDgvQsosCellInsertStartTime_Click(object sender, EventArgs e)
        {
            try
            {
                DataGridView.HitTestInfo h = dgvQsos.HitTest(dgvQsosMouseX, dgvQsosMouseY);
                if (h.Type == DataGridViewHitTestType.Cell)
                {
                    DataGridViewCell cell = dgvQsos.Rows[h.RowIndex].Cells[h.ColumnIndex];
                    DataGridViewCell startCell = cell.OwningRow.Cells[colIdStart];
                    if ((string.IsNullOrEmpty(startCell.ErrorText)) && (!string.IsNullOrEmpty((string)startCell.Value)))
                    {
                        dgvQsos.BeginEdit(false);
                        dgvQsos.EndEdit();
                        insertPasteCellValue((string)startCell.Value);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Log2(ex);
            }
        }

        /// <summary>
        /// The inserted value is the clicked item's caption with " MHz" removed, so a caption "3.5
        /// MHz" puts "3.5" in the cell.
        /// </summary>
        private void tsmiDgvQsosCellInsertFistsFrequencyMHz_Click(object sender, EventArgs e)
        {
            try
            {
                DataGridView.HitTestInfo h = dgvQsos.HitTest(dgvQsosMouseX, dgvQsosMouseY);
                if (h.Type == DataGridViewHitTestType.Cell)
                {
                    DataGridViewCell cell = dgvQsos.Rows[h.RowIndex].Cells[h.ColumnIndex];
                    dgvQsos.BeginEdit(false);
                    dgvQsos.EndEdit();
                    insertPasteCellValue(((ToolStripMenuItem)sender).Text.Replace(" MHz", ""));
                }
            }
            catch (Exception ex)
            {
                Logger.Log2(ex);
            }
        }

        /// <summary>
        /// Runs the same date and membership test as the Opening handler, because the row may have
        /// changed since the menu opened. The member number is inserted as text.
        /// </summary>
        private void tsmiDgvQsosCellInsertFistsMemberNumber_Click(object sender, EventArgs e)
        {
            try
            {
                DataGridView.HitTestInfo h = dgvQsos.HitTest(dgvQsosMouseX, dgvQsosMouseY);
                if (h.Type == DataGridViewHitTestType.Cell)
                {
                    DataGridViewCell cell = dgvQsos.Rows[h.RowIndex].Cells[h.ColumnIndex];
                    DataGridViewCell callsignCell = cell.OwningRow.Cells[colCallsign.HeaderCell.ColumnIndex];
                    string callsign = (callsignCell.Value != null ? callsignCell.Value.ToString() : string.Empty);
                    Callsign call = Callsign.GetCallsign(callsign);
                    DateTime date2 = getDateUtc(cell.OwningRow);
                    if ((date2 > Utilities.Year1900) && call.IsFistsMemberOnDate(date2))
                    {
                        dgvQsos.BeginEdit(false);
                        dgvQsos.EndEdit();
                        insertPasteCellValue(call.FistsMemberNo.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Log2(ex);
            }
        }

        /// <summary>
        /// The clicked item's caption is inserted unchanged as the mode.
        /// </summary>
        private void tsmiDgvQsosCellInsertModeName_Click(object sender, EventArgs e)
        {
            try
            {
                DataGridView.HitTestInfo h = dgvQsos.HitTest(dgvQsosMouseX, dgvQsosMouseY);
                if (h.Type == DataGridViewHitTestType.Cell)
                {
                    DataGridViewCell cell = dgvQsos.Rows[h.RowIndex].Cells[h.ColumnIndex];
                    ToolStripMenuItem tsmi = (ToolStripMenuItem)sender;
                    dgvQsos.BeginEdit(false);
                    dgvQsos.EndEdit();
                    insertPasteCellValue(tsmi.Text);
                }
            }
            catch (Exception ex)
            {
                Logger.Log2(ex);
            }
        }

        /// <summary>
        /// Inserts the abbreviation stored in the item's Tag when the state submenu was built, not
        /// the longer caption.
        /// </summary>
        private void tsmiDgvQsosCellInsertUsaStateName_Click(object sender, EventArgs e)
        {
            try
            {
                DataGridView.HitTestInfo h = dgvQsos.HitTest(dgvQsosMouseX, dgvQsosMouseY);
                if (h.Type == DataGridViewHitTestType.Cell)
                {
                    DataGridViewCell cell = dgvQsos.Rows[h.RowIndex].Cells[h.ColumnIndex];
                    ToolStripMenuItem tsmi = (ToolStripMenuItem)sender;
                    dgvQsos.BeginEdit(false);
                    dgvQsos.EndEdit();
                    insertPasteCellValue((string)tsmi.Tag);
                }
            }
            catch (Exception ex)
            {
                Logger.Log2(ex);
            }
        }

        /// <summary>
        /// With copy set to true the text stays on the clipboard after the application exits. The
        /// last two arguments retry the call twice, 100 ms apart, if the clipboard is busy.
        /// </summary>
        private void tsmiDgvQsosCellCopy_Click(object sender, EventArgs e)
        {
            try
            {
                DataGridView.HitTestInfo h = dgvQsos.HitTest(dgvQsosMouseX, dgvQsosMouseY);
                if (h.Type == DataGridViewHitTestType.Cell)
                {
                    DataGridViewCell cell = dgvQsos.Rows[h.RowIndex].Cells[h.ColumnIndex];
                    if ((cell.Value != null) && (cell.Value.ToString().Length > 0))
                    {
                        Clipboard.Clear();
                        Clipboard.SetDataObject(cell.Value.ToString(), true, 2, 100);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Log2(ex);
            }
        }

        /// <summary>
        /// Takes the same path as Ctrl+V. The Opening handler has already made the clicked cell the
        /// only selection.
        /// </summary>
        private void tsmiDgvQsosCellPaste_Click(object sender, EventArgs e)
        {
            try
            {
                DataGridView.HitTestInfo h = dgvQsos.HitTest(dgvQsosMouseX, dgvQsosMouseY);
                if (h.Type == DataGridViewHitTestType.Cell)
                {
                    pasteDgvQsosCell();
                }
            }
            catch (Exception ex)
            {
                Logger.Log2(ex);
            }
        }

        /// <summary>
        /// The result of deleteDgvQsosCell is ignored, so a combo box cell stays unchanged.
        /// </summary>
        private void tsmiDgvQsosCellDelete_Click(object sender, EventArgs e)
        {
            try
            {
                DataGridView.HitTestInfo h = dgvQsos.HitTest(dgvQsosMouseX, dgvQsosMouseY);
                if (h.Type == DataGridViewHitTestType.Cell)
                {
                    deleteDgvQsosCell();
                }
            }
            catch (Exception ex)
            {
                Logger.Log2(ex);
            }
        }

        /// <summary>
        /// A click on a row header shows only the delete-QSO item. A click on a column header or on
        /// empty grid area shows the hide and show items instead. Any other hit cancels the menu.
        /// </summary>
        private void cmsDgvQsosColumn_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                DataGridView.HitTestInfo h = dgvQsos.HitTest(dgvQsosMouseX, dgvQsosMouseY);
                if (h.Type == DataGridViewHitTestType.RowHeader)    // Occurs when a mouse button click happens over a row header cell.
                {
                    tsmiDgvQsosColumnDeleteQso.Visible = true;
                    tsmiDgvQsosColumnHide.Visible = false;
                    tsmiDgvQsosColumnShow.Visible = false;
                    tsmiDgvQsosColumnShowAll.Visible = false;

					// Selecting the row marks which QSO the delete item applies to. The new-row
					// placeholder cannot be deleted, so the item is disabled for it.
					DataGridViewRow gridRow = dgvQsos.Rows[h.RowIndex];     
                    gridRow.Selected = true;

                    tsmiDgvQsosColumnDeleteQso.Enabled =
						gridRow != null && !gridRow.IsNewRow;
                }
                else if ((h.Type == DataGridViewHitTestType.ColumnHeader) || (h.Type == DataGridViewHitTestType.None))
                {
                    tsmiDgvQsosColumnDeleteQso.Visible = false;
                    tsmiDgvQsosColumnHide.Visible = true;
                    tsmiDgvQsosColumnShow.Visible = true;
                    tsmiDgvQsosColumnShowAll.Visible = true;

                    if (h.Type == DataGridViewHitTestType.ColumnHeader)
                    {
                        DataGridViewColumn col = dgvQsos.Columns[h.ColumnIndex];
                        string columnHeaderText = getColumnHeaderText(col);
                        bool hasErrorMsg = false;
                        foreach (DataGridViewRow row in dgvQsos.Rows)
                        {
                            if (!string.IsNullOrEmpty(row.Cells[col.Index].ErrorText))
                            {
                                hasErrorMsg = true;
                                break;
                            }
                        }

                        // Hiding is allowed only when no row has error text in this column and the
                        // column's Tag, which must be a ColumnProperties value, lacks the
                        // AlwaysVisible flag.
                        tsmiDgvQsosColumnHide.Enabled =
                            ((!hasErrorMsg) &&
                             (((ColumnProperties)dgvQsos.Columns[col.Index].Tag & ColumnProperties.AlwaysVisible) != ColumnProperties.AlwaysVisible) && (h.Type == DataGridViewHitTestType.ColumnHeader));
                        tsmiDgvQsosColumnHide.Text = string.Format("Hide {0} Column", columnHeaderText);
                    }
                    else
                    {
                        tsmiDgvQsosColumnHide.Enabled = false;
                        tsmiDgvQsosColumnHide.Text = "Hide Column";
                    }

                    // Show All is enabled only when at least one column is hidden.
                    bool find = false;
                    foreach (DataGridViewColumn c2 in dgvQsos.Columns)
                    {
                        if (!c2.Visible)
                        {
                            find = true;
                            break;
                        }
                    }
                    tsmiDgvQsosColumnShowAll.Enabled = find;

                    // Handlers are detached from the old submenu items before the items are
                    // cleared, because the submenu is rebuilt each time the menu opens.
                    foreach (ToolStripMenuItem tsmi in tsmiDgvQsosColumnShow.DropDownItems)
                    {
                        tsmi.Click -= new EventHandler(tsmiDgvQsosColumnShowName_Click);
                    }
                    tsmiDgvQsosColumnShow.DropDownItems.Clear();

                    // The SortedList keyed by header text puts the submenu in alphabetical order.
                    // Hidden columns must have distinct header texts, because a duplicate key
                    // makes Add throw and the catch only logs it.
                    SortedList<string, string> l = new SortedList<string, string>(100);
                    foreach (DataGridViewColumn c in dgvQsos.Columns)
                    {
                        if (!c.Visible)
                        {
                            l.Add(getColumnHeaderText(c), c.Name);
                        }
                    }

                    foreach (string s in l.Keys)
                    {
                        ToolStripMenuItem tsmi = new ToolStripMenuItem(s);
                        // The Tag holds the column Name, which tsmiDgvQsosColumnShowName_Click
                        // uses to find the column.
                        tsmi.Tag = l[s];
                        tsmiDgvQsosColumnShow.DropDownItems.Add(tsmi);
                        tsmi.Click += new EventHandler(tsmiDgvQsosColumnShowName_Click);
                    }

                    tsmiDgvQsosColumnShow.Enabled = (tsmiDgvQsosColumnShow.DropDownItems.Count > 0);
                }
                else
                {
                    e.Cancel = true;
                }
            }
            catch (Exception ex)
            {
                Logger.Log2(ex);
            }
        }

        /// <summary>
        /// Checks AlwaysVisible again before hiding and saves the new visible set. Switching every
        /// column's AutoSizeMode to None and back to AllCells makes the widths recalculate for the
        /// remaining columns.
        /// </summary>
        private void tsmiDgvQsosColumnHide_Click(object sender, EventArgs e)
        {
            try
            {
                DataGridView.HitTestInfo h = dgvQsos.HitTest(dgvQsosMouseX, dgvQsosMouseY);
                if (h.Type == DataGridViewHitTestType.ColumnHeader)
                {
                    DataGridViewColumn col = dgvQsos.Columns[h.ColumnIndex];
                    if ((((ColumnProperties)col.Tag) & ColumnProperties.AlwaysVisible) != ColumnProperties.AlwaysVisible)
                    {
                        col.Visible = false;
                        saveColumnSettings();
                        foreach (DataGridViewColumn c in dgvQsos.Columns)
                        {
                            c.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                            c.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Log2(ex);
            }
        }

        /// <summary>
        /// The column is found by the Name stored in the item's Tag. Widths are recalculated and
        /// the visible set is saved.
        /// </summary>
        private void tsmiDgvQsosColumnShowName_Click(object sender, EventArgs e)
        {
            try
            {
                ToolStripMenuItem tsmi = (ToolStripMenuItem)sender;
                dgvQsos.Columns[(string)tsmi.Tag].Visible = true;
                foreach (DataGridViewColumn c in dgvQsos.Columns)
                {
                    c.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                    c.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
                }
                saveColumnSettings();
            }
            catch (Exception ex)
            {
                Logger.Log2(ex);
            }
        }

        /// <summary>
        /// Makes every hidden column visible, recalculates all widths, then saves the settings.
        /// </summary>
        private void tsmiDgvQsosColumnShowAll_Click(object sender, EventArgs e)
        {
            try
            {
                foreach (DataGridViewColumn col in dgvQsos.Columns)
                {
                    if (!col.Visible)
                        col.Visible = true;                    
                }
                foreach (DataGridViewColumn c in dgvQsos.Columns)
                {
                    c.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                    c.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
                }
                saveColumnSettings();
            }
            catch (Exception ex)
            {
                Logger.Log2(ex);
            }
        }

        /// <summary>
        /// The row is hit-tested again at click time. The new-row placeholder is never removed.
        /// After a removal the row headers are renumbered and the delete button state is refreshed.
        /// </summary>
        private void tsmiDgvQsosColumnDeleteQso_Click(object sender, EventArgs e)
        {
            try
            {
                DataGridView.HitTestInfo h = dgvQsos.HitTest(dgvQsosMouseX, dgvQsosMouseY);
                if (h.Type == DataGridViewHitTestType.RowHeader)
                {
					DataGridViewRow gridRow = dgvQsos.Rows[h.RowIndex];
					if (gridRow != null && !gridRow.IsNewRow)
                    {
						dgvQsos.Rows.Remove(gridRow);
                        reNumberRowHeaderCells();
                        updateTsBtnDeleteQso();
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Log2(ex);
            }
        }

        /// <summary>
        /// Visible columns are written in collection order, not display order, each Name without
        /// its first three characters, so columns named colDate and colFreq give "Date,Freq". Every
        /// column Name must be at least three characters long, or Substring throws.
        /// </summary>
        private void saveColumnSettings()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder(1000);
            foreach (DataGridViewColumn c in dgvQsos.Columns)
            {
                if (c.Visible)
                {
                    if (sb.Length > 0)
                        sb.Append(",");
                    sb.Append(c.Name.Substring(3));
                }
            }
            layoutSettings.VisibleColumnIds = sb.ToString();
            layoutSettings.Save();
        }

        private void dgvQsos_CellErrorTextChanged(object sender, DataGridViewCellEventArgs e)
        {
        }

        /// <summary>
        /// Header texts are stored with line breaks in place of spaces, so they are turned back
        /// into single-line text for menu captions.
        /// </summary>
        private string getColumnHeaderText(DataGridViewCell cell)
        {
            return getColumnHeaderText(cell.OwningColumn);
        }

        private string getColumnHeaderText(DataGridViewColumn col)
        {
            // For example, "RST\r\nSent" becomes "RST Sent".
            return col.HeaderText.Replace("\r\n", " ");
        }

        /// <summary>
        /// The reverse of getColumnHeaderText: "RST Sent" becomes "RST\r\nSent", giving a two-line
        /// header.
        /// </summary>
        private void setColumnHeaderText(DataGridViewColumn col)
        {
            if (col.HeaderText.Contains(" "))
                col.HeaderText = col.HeaderText.Replace(" ", "\r\n");
        }

        /// <summary>
        /// When Utilities.DisplayUtc is set the date is returned unchanged. Otherwise ToLocalTime
        /// is applied, which also treats a date of unspecified Kind as UTC.
        /// </summary>
        internal static DateTime GetDisplayDateFromUtcDate(DateTime utcDate)
        {
            return Utilities.DisplayUtc ? utcDate : utcDate.ToLocalTime();
        }

        private DateTime getUtcDateFromDisplayDate(DateTime displayDate)
        {
            // The inverse of GetDisplayDateFromUtcDate. ToUniversalTime treats a date of
            // unspecified Kind as local time.
            return Utilities.DisplayUtc ? displayDate : displayDate.ToUniversalTime();
        }

        private DateTime getUtcDateFromDisplayDate(string display)
        {
            DateTime date;
            // On Windows 11 the parser fails when the date has this format:

            // 2022-Sept-07
            if (display.ToLower().Contains("sept"))
            {
                string lowerCase = display.ToLower();
                // The whole string is lowercased and "sept" becomes "sep", but only under an
                // English culture and only when "september" is not spelled out, so "2022-Sept-07"
                // becomes "2022-sep-07".
                if ((!lowerCase.Contains("september")) && Thread.CurrentThread.CurrentCulture.TwoLetterISOLanguageName == "en")
                    display = lowerCase.Replace("sept", "sep");
            }
            // Text that cannot be parsed returns DateTime.MinValue instead of throwing.
            if (DateTime.TryParse(display, out date))
                return getUtcDateFromDisplayDate(date);
            else
                return DateTime.MinValue;
        }

        /// <summary>
        /// Does nothing unless the form finished initializing. It saves a backup, then writes the
        /// column order. The SortedDictionary keyed by DisplayIndex lists names in on-screen order,
        /// so colFreq at index 0 and colDate at index 1 give "Freq,Date". DisplayIndex values are
        /// unique, so Add does not collide.
        /// </summary>
        private void NewQsoSheet_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                if (initialized)
                {
					saveBackup();
                    SortedDictionary<int, string> d = new SortedDictionary<int, string>();
                    System.Text.StringBuilder sb = new System.Text.StringBuilder(1000);
                    foreach (DataGridViewColumn c in dgvQsos.Columns)
                    {
                        d.Add(c.DisplayIndex, c.Name.Substring(3));
                    }
                    foreach (int i in d.Keys)
                    {
                        if (sb.Length > 0) sb.Append(',');
                        sb.Append(d[i]);
                    }
                    layoutSettings.ColumnDisplayIndexes = sb.ToString();
                    layoutSettings.Save();
                    saveLayout();
                }
            }
            catch (Exception x)
            {
                Logger.Log2(x);
            }
        }

        /// <summary>
        /// After the user confirms, the window is restored to its default size and position, and
        /// columns go back to collection order. A column is made visible when its Tag has
        /// AlwaysVisible or Default, or when any of its cells has error text.
        /// </summary>
        private void btnResetLayout_Click(object sender, EventArgs e)
        {
            try
            {
                if (MessageBoxEx.Show(this,
                    "This will reset the window size, position on screen and the columns\r\n" +
                    "shown in the list back to the default ones and put them in their\r\n" +
                    "default order:\r\n\r\n" +
                    "Date, Start, End, Freq, Mode, Callsign, RST Sent, RST Rcvd, Name, QTH, FISTS #, CC #, Comments\r\n\r\n" +
                    "\r\nAre you sure you want to reset the Columns?", "Reset Columns to Defaults",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                {
                    // The window is set to Normal first so that Size and Location apply to the
                    // normal window bounds.
                    this.WindowState = FormWindowState.Normal;
                    this.Size = defaultSize;
                    this.Location = defaultLocation;
                    // Setting Size and Location in code does not raise ResizeEnd, so the handlers
                    // are called directly to record the new bounds.
                    NewQsoSheet_LocationChanged(this, EventArgs.Empty);
                    NewQsoSheet_ResizeEnd(this, EventArgs.Empty);
                    ResetLayoutSettings();
                    for (int i = 0; i < dgvQsos.Columns.Count; i++)
                    {
                        DataGridViewColumn col = dgvQsos.Columns[i];
                        // Setting DisplayIndex in ascending collection order puts the columns back
                        // into their defined order.
                        col.DisplayIndex = i;
                        ColumnProperties prop = (ColumnProperties)col.Tag;
                        bool find = false;
                        foreach (DataGridViewRow row in dgvQsos.Rows)
                        {
                            if (!string.IsNullOrEmpty(row.Cells[col.Index].ErrorText))
                            {
                                find = true;
                                break;
                            }
                        }
                        // A column holding any error text stays visible even when its flags would
                        // hide it.
                        bool visible = ((((int)prop & (int)ColumnProperties.AlwaysVisible) > 0) ||
                                        (((int)prop & (int)ColumnProperties.Default) > 0)) || find;
                        col.Visible = visible;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Log2(ex);
            }
        }
    }
}

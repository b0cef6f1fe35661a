/*
 * Runs a grid sheet for entering several QSOs at once. The Load handler sets which columns are
 * shown and in what order, from the saved layout or from the chosen default layout. It then fills
 * the combo columns and prefills the new row from the last logged values or from the last row
 * restored from backup. The Save, Save & Close and delete handlers disable the form, clear the
 * shared idle flag while they work, and restore the form in finally. loadLayout and saveLayout
 * keep the window size, location and state in layoutSettings through normalSize and
 * normalLocation.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using AdifUtilities;

namespace QuavaVan.QsoLogging
{
	public partial class NewQsoSheet : Form
	{
		/// <summary>
		/// Shows the loading panel and wait cursor for the whole setup. Any exception is logged and
		/// the form is closed, so a half-built sheet is never left open.
		/// </summary>
		private void NewQsoSheet_Load(object sender, EventArgs e)
		{
			try
			{
				pnlLoading.Visible = true;

				UseWaitCursor = true;
				helpProvider.HelpNamespace = Utilities.HelpPath;
				helpProvider.SetHelpKeyword(this, "logginglognewqsosheetdialog.htm");

				int column;

				// Any stored field order other than Standard gives the G4yvm layout.
				QsoLogbook.ColumnLayout colLayout = QsoLogbook.ColumnLayout.G4yvm;
				if (loggingSettings.DefaultQsoFieldOrder == (int)QsoLogbook.ColumnLayout.Standard)
					colLayout = QsoLogbook.ColumnLayout.Standard;

				// Make all always visible
				foreach (DataGridViewColumn col in dgvQsos.Columns)
				{
					// Resets visibility so only AlwaysVisible columns show; the steps below only
					// add columns. Every column's Tag must hold a ColumnProperties value, or the
					// cast throws and the catch closes the form.
					col.Visible = (((ColumnProperties)col.Tag) & ColumnProperties.AlwaysVisible) == ColumnProperties.AlwaysVisible;
				}

				string[] colNames = new string[0];

				if (!string.IsNullOrEmpty(layoutSettings.VisibleColumnIds))
				{
					// Saved ids omit the "col" prefix, so "Freq" finds colFreq. Empty entries are
					// dropped, and ids with no matching column are skipped below.
					colNames = layoutSettings.VisibleColumnIds.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
				}

				if (colNames.Length > 0)
				{
					foreach (string colName in colNames)
					{
						DataGridViewColumn col = dgvQsos.Columns["col" + colName];
						if (col != null)
						{
							if (!col.Visible)
								col.Visible = true;
						}
					}
				}
				else
				{
					// Make the default visible columns for the layout choice visible
					if (colLayout == QsoLogbook.ColumnLayout.Standard)
					{
						// must loop through all columns
						foreach (DataGridViewColumn col in dgvQsos.Columns)
						{
							ColumnProperties colProperties = (ColumnProperties)col.Tag;

							col.Visible = ((colProperties & ColumnProperties.Default) == ColumnProperties.Default)
											||
											((colProperties & ColumnProperties.AlwaysVisible) == ColumnProperties.AlwaysVisible);
						}
					}
					else
					{
						for (column = 0; column < dgvQsos.Columns.Count; column++)
						{
							DataGridViewColumn col = dgvQsos.Columns[column];

							// Here the lookup uses the full column name, prefix included; -1 marks
							// a column absent from the G4yvm set.
							int defaultColumnIndex = g4yvmDisplayIndexes.ContainsKey(col.Name)
								? g4yvmDisplayIndexes[col.Name]
								: -1;
							ColumnProperties colProperties = (ColumnProperties)col.Tag;

							// For the Torremex layout, a column is shown if it is always visible or
							// has an entry in g4yvmDisplayIndexes.
							bool isResizable = ((int)colProperties & (int)ColumnProperties.AlwaysVisible) > 0;

							// A column is shown when its AlwaysVisible bit is set or it has a
							// G4yvm display index.
							col.Visible = isResizable || (defaultColumnIndex >= 0);
						}
					}
				}

				colNames = new string[0];
				if (!string.IsNullOrEmpty(layoutSettings.ColumnDisplayIndexes))
				{
					colNames = layoutSettings.ColumnDisplayIndexes.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
				}

				int idx = 0;

				if (colNames.Length > 0)
				{
					foreach (string colName in colNames)
					{
						// Saved names with no matching column are ignored. Display indexes
						// follow the saved order, starting at 0.
						DataGridViewColumn col = dgvQsos.Columns["col" + colName];
						if (col != null)
							col.DisplayIndex = idx++;
					}
				}
				else
				{
					if (colLayout == QsoLogbook.ColumnLayout.G4yvm)
					{
						// Sorting by index assigns DisplayIndex in ascending order, because each
						// assignment shifts the other columns. If two names share an index, only
						// the later one is kept. The Standard layout with no saved order keeps the
						// designer order.
						SortedDictionary<int, string> sortedColumns = new SortedDictionary<int, string>();

						foreach (string colName in g4yvmDisplayIndexes.Keys)
						{
							sortedColumns[g4yvmDisplayIndexes[colName]] = colName;
						}

						foreach (int colIdx in sortedColumns.Keys)
						{
							// The indexer needs every dictionary key to be a real column name, or
							// it throws into the catch.
							dgvQsos.Columns[sortedColumns[colIdx]].DisplayIndex = colIdx;
						}
					}
				}

				foreach (DataGridViewColumn col in dgvQsos.Columns)
				{
					setColumnHeaderText(col);
				}

				DateTime utcStart;

				// LastLogged uses the last saved end time when it is after Year1900; any other
				// source uses the current UTC time in whole seconds.
				switch ((UserSettingsLogging.QsoStartDateTimeSource)loggingSettings.DefaultQsoStartDateTimeSource)
				{
					case UserSettingsLogging.QsoStartDateTimeSource.LastLogged:
						utcStart = (loggingSettings.lastEndTime > Utilities.Year1900)
							? loggingSettings.lastEndTime
							: getUtcNowWholeSeconds();
						break;
					default:
						utcStart = getUtcNowWholeSeconds();
						break;
				}

				string date = GetDisplayDateFromUtcDate(utcStart).ToString("dd MMM yyyy");
				string time = GetDisplayDateFromUtcDate(utcStart).ToString("HH:mm");

				string mode = string.IsNullOrEmpty(loggingSettings.lastMode)
					? LoggingDefaults.DefaultMode
					: loggingSettings.lastMode;
				string band = string.IsNullOrEmpty(loggingSettings.lastBand)
					? LoggingDefaults.DefaultBand
					: loggingSettings.lastBand;
				// An empty station, owner or operator callsign takes the entrant callsign, as on New QSO.
				string cs = string.IsNullOrEmpty(loggingSettings.lastStationCallsign)
					? entrantCallsign.ToString() : loggingSettings.lastStationCallsign;
				string ownerCs = string.IsNullOrEmpty(loggingSettings.lastOwnerCallsign)
					? entrantCallsign.ToString() : loggingSettings.lastOwnerCallsign;
				string who = string.IsNullOrEmpty(loggingSettings.lastOperator)
					? entrantCallsign.ToString() : loggingSettings.lastOperator;
				// A power of zero or less stays empty and is not written to the row.
				string power = (loggingSettings.lastTxPwr > 0)
					? loggingSettings.lastTxPwr.ToString() : string.Empty;
				string myCountry = CountryList.GetCountryList(CountryList.ListType.Cl2b, true)
									.GetDxccCountryByNumber(loggingSettings.lastMyDxcc);
				string frequency;

				// The last frequency shows 3 to 6 decimals, so 14.07 gives "14.070" and 7.0281234
				// gives "7.028123". Without one, the last band's frequency is used, and otherwise
				// the fixed "7.028".
				if (loggingSettings.lastFreq > 0.0)
					frequency = loggingSettings.lastFreq.ToString("0.000###");
				else if (loggingSettings.lastBand.Length > 0)
					frequency = Utilities.AdifBandToFrequency(loggingSettings.lastBand).ToString("0.0##");
				else
					frequency = "7.028";

				string myGridSquare = loggingSettings.lastMyGridSquare;
				string sta = (loggingSettings.lastStx > 0)
					? loggingSettings.lastStx.ToString() : string.Empty;
				string qslMsg = loggingSettings.defaultQslMsg;
				string myRadio = loggingSettings.lastMyRadio;
				string myAntenna = loggingSettings.lastMyAntenna;
				string mySotaRef = loggingSettings.lastMySotaRef;
				string myKeyInfo = loggingSettings.lastMyMorseKeyInfo;
				string myKeyType = loggingSettings.lastMyMorseKeyType;

				// Restores the window size and position before the grid is filled.
				loadLayout();

				// The grid stays hidden and unlaid-out during the fill below, and is shown again
				// after the prefill.
				dgvQsos.SuspendLayout();
				dgvQsos.Visible = false;

				colCountry.Items.AddRange(CountryList.GetCountryList(CountryList.ListType.Cl2b, true).GetComboArrayNewLogSheet());

				// Propagation mode and key type get a leading empty item so a blank value is a
				// valid choice.
				colPropMode.Items.Add(string.Empty);
				colPropMode.Items.AddRange(AdifPropMode.GetComboItems());

				colQsoComplete.Items.AddRange(AdifQsoComplete.GetComboItems());

				colQslSent.Items.AddRange(AdifQsl<AdifQslSent>.GetComboItems());
				colEqslSent.Items.AddRange(AdifQsl<AdifEqslSent>.GetComboItems());

				colMyCountry.Items.AddRange(CountryList.GetCountryList(CountryList.ListType.Cl2b, true).GetComboArrayNewLogSheet());

				colMorseKeyType.Items.Add(string.Empty);
				colMorseKeyType.Items.AddRange(AdifMorseKeyType.GetComboItems());

				colMyMorseKeyType.Items.Add(string.Empty);
				colMyMorseKeyType.Items.AddRange(AdifMorseKeyType.GetComboItems());

				// loadBackup returns the number of restored rows. The last filled row is
				// Rows.Count - 2, because the final row is the grid's new row. A value is copied
				// only when its cell has no ErrorText, so invalid backup values are not carried
				// forward.
				if (loadBackup() > 0)
				{
					DataGridViewCellCollection cells = dgvQsos.Rows[dgvQsos.Rows.Count - 2].Cells;

					if (string.IsNullOrEmpty(cells[colIdDate].ErrorText))
						date = (string)cells[colIdDate].Value;

					// The new QSO starts at the previous row's end time.
					if (string.IsNullOrEmpty(cells[colIdEnd].ErrorText))
						time = (string)cells[colIdEnd].Value;

					if (string.IsNullOrEmpty(cells[colIdFreq].ErrorText))
						frequency = (string)cells[colIdFreq].Value;

					if (string.IsNullOrEmpty(cells[colIdBand].ErrorText))
						band = (string)cells[colIdBand].Value;

					if (string.IsNullOrEmpty(cells[colIdMode].ErrorText))
						mode = (string)cells[colIdMode].Value;

					if (string.IsNullOrEmpty(cells[colIdMyPower].ErrorText))
						power = (string)cells[colIdMyPower].Value;

					if (string.IsNullOrEmpty(cells[colIdSerialSent].ErrorText))
					{
						string backupSerialSent = (string)cells[colIdSerialSent].Value;

						if (!string.IsNullOrEmpty(backupSerialSent))
						{
							int n;

							// The next serial is one more than the backed-up one, padded to three
							// digits: "41" gives "042" and "999" gives "1000". A non-numeric or
							// negative value keeps the serial from settings.
							if (int.TryParse(backupSerialSent, out n) && (n >= 0))
							{
								sta = (n + 1).ToString("000");
							}
						}
					}

					if (string.IsNullOrEmpty(cells[colIdStationCallsign].ErrorText))
						cs = (string)cells[colIdStationCallsign].Value;

					if (string.IsNullOrEmpty(cells[colIdOperatorCallsign].ErrorText))
						who = (string)cells[colIdOperatorCallsign].Value;

					if (string.IsNullOrEmpty(cells[colIdOwnerCallsign].ErrorText))
						ownerCs = (string)cells[colIdOwnerCallsign].Value;

					if (string.IsNullOrEmpty(cells[colIdMyCountry].ErrorText))
						myCountry = (string)cells[colIdMyCountry].Value;

					if (string.IsNullOrEmpty(cells[colIdMyLocator].ErrorText))
						myGridSquare = (string)cells[colIdMyLocator].Value;

					if (string.IsNullOrEmpty(cells[colIdMySota].ErrorText))
						mySotaRef = (string)cells[colIdMySota].Value;

					if (string.IsNullOrEmpty(cells[colIdMyRadio].ErrorText))
						myRadio = (string)cells[colIdMyRadio].Value;

					if (string.IsNullOrEmpty(cells[colIdMyAntenna].ErrorText))
						myAntenna = (string)cells[colIdMyAntenna].Value;

					if (string.IsNullOrEmpty(cells[colIdMyMorseKeyInfo].ErrorText))
						myKeyInfo = (string)cells[colIdMyMorseKeyInfo].Value;

					if (string.IsNullOrEmpty(cells[colIdMyMorseKeyType].ErrorText))
						myKeyType = (string)cells[colIdMyMorseKeyType].Value;

					// Restored rows are not yet saved, so the sheet is marked dirty.
					newRow = dgvQsos.Rows[dgvQsos.Rows.Count - 1];
					dirty = true;
				}

				// Only non-empty values are written; the other cells keep their grid defaults.
				DataGridViewCellCollection newCells = dgvQsos.Rows[dgvQsos.Rows.Count - 1].Cells;
				if (!string.IsNullOrEmpty(date))
					newCells[colIdDate].Value = date;
				if (!string.IsNullOrEmpty(time))
					newCells[colIdStart].Value = time;
				if (!string.IsNullOrEmpty(frequency))
					newCells[colIdFreq].Value = frequency;
				if (!string.IsNullOrEmpty(band))
					newCells[colIdBand].Value = band;
				if (!string.IsNullOrEmpty(mode))
					newCells[colIdMode].Value = mode;
				if (!string.IsNullOrEmpty(power))
					newCells[colIdMyPower].Value = power;
				if (!string.IsNullOrEmpty(sta))
					newCells[colIdSerialSent].Value = sta;
				if (!string.IsNullOrEmpty(qslMsg))
					newCells[colIdQslMsg].Value = qslMsg;
				if (!string.IsNullOrEmpty(cs))
					newCells[colIdStationCallsign].Value = cs;
				if (!string.IsNullOrEmpty(who))
					newCells[colIdOperatorCallsign].Value = who;
				if (!string.IsNullOrEmpty(ownerCs))
					newCells[colIdOwnerCallsign].Value = ownerCs;
				if (!string.IsNullOrEmpty(myCountry))
					newCells[colIdMyCountry].Value = myCountry;
				if (!string.IsNullOrEmpty(myGridSquare))
					newCells[colIdMyLocator].Value = myGridSquare;
				if (!string.IsNullOrEmpty(mySotaRef))
					newCells[colIdMySota].Value = mySotaRef;
				if (!string.IsNullOrEmpty(myRadio))
					newCells[colIdMyRadio].Value = myRadio;
				if (!string.IsNullOrEmpty(myAntenna))
					newCells[colIdMyAntenna].Value = myAntenna;
				if (!string.IsNullOrEmpty(myKeyInfo))
					newCells[colIdMyMorseKeyInfo].Value = myKeyInfo;
				// The stored key type is turned into its display value so it matches the combo
				// items.
				if (!string.IsNullOrEmpty(myKeyType))
					newCells[colIdMyMorseKeyType].Value = AdifMorseKeyType.GetDisplayValue(myKeyType);

				initializeEnums(newCells[0].OwningRow);

				dgvQsos.Visible = true;
				dgvQsos.ResumeLayout();

				// Scrolls so the current cell is visible when the grid opens.
				if ((dgvQsos.CurrentCell != null) && !dgvQsos.CurrentCell.Displayed)
				{
					dgvQsos.FirstDisplayedScrollingRowIndex = dgvQsos.CurrentCell.RowIndex;
					dgvQsos.FirstDisplayedScrollingColumnIndex = dgvQsos.CurrentCell.ColumnIndex;
				}

				dgvQsos.Focus();

				txtErrors.Text = InitialText;

				// The initialized, loading and backupEnabled flags change only after setup and the
				// first-use dialog, and backups start last.
				initialized = true;

				UseWaitCursor = false;
				pnlLoading.Visible = false;

				enableControls();

				// The first-use dialog shows once; the setting is saved straight away so it does
				// not appear again.
				if (LoggingSettings.Default.NewQsoSheetFirstUse)
				{
					NewQsoSheetFirstUse f = new NewQsoSheetFirstUse();
					f.ShowDialog();
					LoggingSettings.Default.NewQsoSheetFirstUse = false;
					LoggingSettings.Default.Save();
				}
				loading = false;

				backupEnabled = true;
			}
			catch (Exception ex)
			{
				Logger.Log2Box(ex);
				Close();
			}
		}

		/// <summary>
		/// Stores the tracked normal size and location rather than the current bounds, together
		/// with the window state.
		/// </summary>
		private void saveLayout()
		{
			layoutSettings.Size = normalSize;
			layoutSettings.Location = normalLocation;
			layoutSettings.WindowState = WindowState;
			layoutSettings.Save();
		}

		private void loadLayout()
		{
			// Keeps the designer size and position as defaults before any saved values are
			// applied.
			defaultSize = Size;

			// device context dependent (screen units in pixels)
			defaultLocation = Location;

			Size size = layoutSettings.Size;

			// device context dependent (screen units in pixels)
			Point location = layoutSettings.Location;

			FormWindowState windowState = layoutSettings.WindowState;

			// A size of -1 by -1 means nothing is saved, so the current bounds become the normal
			// ones.
			if ((size.Height == -1) && (size.Width == -1))
			{
				normalSize = Size;

				// device context dependent (screen units in pixels)
				normalLocation = Location;
			}
			else
			{
				Size = size;

				// device context dependent (screen units in pixels)
				Location = location;

				normalSize = Size;

				// device context dependent (screen units in pixels)
				normalLocation = Location;

				// A saved minimized state is not restored, so the sheet never opens minimized.
				if (windowState != FormWindowState.Minimized)
				{
					WindowState = windowState;
				}
			}
		}

		/// <summary>
		/// Disables the form and calls Refresh so the wait state is painted before Save runs. dirty
		/// is cleared only when Save returns true. finally re-enables the form even after an
		/// exception.
		/// </summary>
		private void btnSave_Click(object sender, EventArgs e)
		{
			try
			{
				Cursor = Cursors.WaitCursor;

				Enabled = false;

				idle = false;

				Refresh();

				if (Save())
				{
					dirty = false;
				}

				idle = true;

				enableControls();
			}
			catch (Exception ex)
			{
				Logger.Log2Box(ex);
			}
			finally
			{
				Cursor = Cursors.Default;

				Enabled = true;

				dgvQsos.Focus();

				idle = true;
			}
		}

		private void reNumberRowHeaderCells()
		{
			// Row headers are numbered from 1, and the new row is numbered too.
			foreach (DataGridViewRow row in dgvQsos.Rows)
				row.HeaderCell.Value = (row.Index + 1).ToString();
		}

		/// <summary>
		/// The button names the selected row's number. On the new row it shows a blank number and
		/// is disabled, since that row holds no QSO.
		/// </summary>
		private void updateTsBtnDeleteQso()
		{
			DataGridViewSelectedCellCollection cells = dgvQsos.SelectedCells;
			if (cells.Count > 0)
			{
				DataGridViewRow row = cells[0].OwningRow;
				bool isFilledRow = !row.IsNewRow;
				string text = string.Format("Delete QSO {0}", isFilledRow ? (row.Index + 1).ToString() : " ");
				if (tsBtnDeleteQso.Text != text)
				{
					tsBtnDeleteQso.Text = text;
				}
				tsBtnDeleteQso.Enabled = isFilledRow;
			}
		}

		private void tsBtnDeleteQso_Click(object sender, EventArgs e)
		{
			try
			{
				Cursor = Cursors.WaitCursor;

				Enabled = false;

				idle = false;

				Refresh();

				DataGridViewSelectedCellCollection cells = dgvQsos.SelectedCells;
				if (cells.Count > 0)
				{
					// Removes the row owning the first selected cell, then selects the first cell
					// of the row that now holds the selection.
					dgvQsos.Rows.Remove(cells[0].OwningRow);
					cells = dgvQsos.SelectedCells;
					if (cells.Count > 0)
					{
						cells[0].OwningRow.Cells[0].Selected = true;
					}
				}

				// Removing a row shifts the later indexes, so the headers and the button text are
				// refreshed.
				reNumberRowHeaderCells();
				updateTsBtnDeleteQso();

				idle = true;

				enableControls();
			}
			catch (Exception ex)
			{
				Logger.Log2Box(ex);
			}
			finally
			{
				Cursor = Cursors.Default;

				Enabled = true;

				dgvQsos.Focus();

				idle = true;
			}
		}

		private void btnSaveClose_Click(object sender, EventArgs e)
		{
			try
			{
				Cursor = Cursors.WaitCursor;

				Enabled = false;

				idle = false;

				Refresh();

				// The form closes only when Save succeeds; otherwise it stays open with controls
				// re-enabled.
				if (Save())
				{
					dirty = false;

					Enabled = true; // Mono ignores Close() on a disabled form
					Close();
				}
				else
				{
					idle = true;

					enableControls();
				}
			}
			catch (Exception ex)
			{
				Logger.Log2Box(ex);
			}
			finally
			{
				// This runs even after Close, restoring the cursor and the enabled state.
				Cursor = Cursors.Default;

				Enabled = true;

				dgvQsos.Focus();

				idle = true;
			}
		}
	}
}

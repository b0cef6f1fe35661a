/*
 * Edits eQSL upload settings: a combo box picks when uploads happen, and a grid holds one account
 * per row (callsign, password, nickname, start and end date), each row carrying a RowTag with the
 * station callsigns that use that account. Load copies the stored accounts into the grid and only
 * then sets initialized, so every later edit goes through setDirty and raises SettingChanged. Cell
 * edits are normalised in CellEndEdit by the get* parsers, which also write cell ErrorText, and
 * RowValidating reruns them over the whole row and keeps focus on a row that has errors.
 * SaveSettings rebuilds the account list from the grid rows and writes it, with the upload mode,
 * back to EqslAccount. Context menu handlers hit-test the last mouse-down position to find the
 * cell or row they act on.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace QuavaVan.QsoUploading {
	public partial class UserSettingsEqsl : UserControl {

		public const int initialNumberOfAccounts = 20;
		/// <summary>
		/// Filled in Load from EqslAccount.CopyEqslAccounts; SaveSettings clears and refills this
		/// same list from the grid, and the test button iterates it, so between those calls it does
		/// not reflect unsaved grid edits.
		/// </summary>
		List<EqslAccount> eqslAccounts;
		/// <summary>
		/// Offered as the callsign column's drop-down items and passed to the station callsign
		/// chooser dialog.
		/// </summary>
		string[] consolidatedStationCallsigns;

		/// <summary>
		/// Raised only through setDirty, so nothing fires while Load is still filling the controls.
		/// </summary>
		public event EventHandler SettingChanged;
		/// <summary>
		/// Stays false until Load has filled the grid and combo; setDirty, enableControls,
		/// RowsRemoved, RowValidating and the combo handler all check it.
		/// </summary>
		bool initialized = false;
		bool dirty = false;
		public bool Dirty { get { return dirty; } }
		bool canSaveSettings = true;
		/// <summary>
		/// With no unsaved changes this is true whatever canSaveSettings holds; otherwise it
		/// returns that flag.
		/// </summary>
		public bool CanSaveSettings { get { return !dirty || canSaveSettings; } }

		/// <summary>
		/// These must equal the designer column Name values, because CellEndEdit switches on
		/// OwningColumn.Name and the row handlers index row.Cells by these names.
		/// </summary>
		const string colIdEqslCallsign = "colEqslCallsign";
		const string colIdEqslPassword = "colEqslPassword";
		const string colIdNickname = "colNickname";
		const string colIdStartDate = "colStartDate";
		const string colIdEndDate = "colEndDate";

		/// <summary>
		/// Captured in CellBeginEdit for the callsign column; CellEndEdit adds the callsign to the
		/// row's station callsigns only when the cell was blank before the edit, so changing an
		/// existing callsign adds nothing.
		/// </summary>
		bool previousEqslCallsignCellValueBlank = true;

		/// <summary>
		/// Taken once, on the first enableControls call, from the callsign column style, and used
		/// to restore the colour of all five columns after they were greyed out.
		/// </summary>
		Color? initialDgvAccountsBackground = null;

		/// <summary>
		/// Grid client coordinates of the last mouse-down; every context menu handler hit-tests
		/// these to find the cell or row header the menu was opened on.
		/// </summary>
		int dgvAccountsMouseX = 0;
		int dgvAccountsMouseY = 0;
		
		/// <summary>
		/// Per-row tag; Load, RowsAdded and btnStationCallsigns_Click make sure each row has one
		/// before CellEndEdit or SaveSettings cast Tag to it.
		/// </summary>
		private class RowTag {
			public List<string> StationCallsigns = new List<string>(10);
		}

		public UserSettingsEqsl() {
			InitializeComponent();
		}

		/// <summary>
		/// Before initialization this does nothing, so the programmatic selections and row adds in
		/// Load do not mark the control dirty.
		/// </summary>
		private void setDirty() {
			if(initialized) {
				dirty = true;
				if(SettingChanged != null) {
					SettingChanged(this, EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Runs only at run time, not in the designer; the wait cursor is set on the grandparent
		/// control and DoEvents lets it appear before the account loading.
		/// </summary>
		private void UserSettingsEqsl_Load(object sender, EventArgs e) {
			try {
				if(!this.DesignMode) {
					this.Parent.Parent.UseWaitCursor = true;
					Application.DoEvents();
					this.lblEqsl.Links[0].LinkData = @"http://eqsl.cc";
					// Selecting index 0 here fires SelectedIndexChanged, but initialized is still
					// false so nothing is marked dirty.
					this.cboUpload.SelectedIndex = 0;
					eqslAccounts = EqslAccount.CopyEqslAccounts();
					this.consolidatedStationCallsigns = EqslAccount.GetConsolidatedStationCallsigns();
					foreach(EqslAccount acc in eqslAccounts) {
						// Dates at or before Year1900 mean unset and show as blank; others use the
						// same yyyy/MM/dd HH:mm format CellEndEdit writes back, e.g. 2010/12/24
						// 00:00.
						int rowIndex = this.dgvAccounts.Rows.Add(acc.Callsign,
							acc.Password,
							acc.Nickname,
							acc.Start <= Utilities.Year1900 ? string.Empty : acc.Start.ToString("yyyy/MM/dd HH:mm"),
							acc.End <= Utilities.Year1900 ? string.Empty : acc.End.ToString("yyyy/MM/dd HH:mm"));
						// Rows.Add has already raised RowsAdded, which gave the row an empty
						// RowTag; this replaces it with one holding the account's list.
						RowTag rt = new RowTag();
						// The list reference is assigned, so callsigns later added in CellEndEdit
						// go into the same list object the account holds.
						rt.StationCallsigns = acc.StationCallsigns;
						this.dgvAccounts.Rows[rowIndex].Tag = rt;
					}
					this.colEqslCallsign.Items.AddRange(consolidatedStationCallsigns);
					// The first account's station callsigns are shown. With an empty list none are shown.
					if(eqslAccounts.Count > 0) {
						EqslAccount acc1 = eqslAccounts[0];
						foreach(string callsign in acc1.StationCallsigns) {
							// Each callsign gets a leading space, so two callsigns display as "
							// G9ABC G9XYZ".
							this.txtStationCallsigns.Text += ' ' + callsign;
						}
					}
					// The stored enum is used as the combo index, so the enum order must match the
					// four items from Never (0) to after being logged (3); this is still before
					// initialized is set, so it is not a change.
					this.cboUpload.SelectedIndex = (int)EqslAccount.UploadToEqsl;
					initialized = true;
					// Called after initialized is true, because the grid is enabled only when
					// initialized and the mode is not Never.
					this.enableControls();
					// Set focus automatically to first field
					if(this.cboUpload.SelectedIndex == 0) {
						this.cboUpload.Focus();
					} else {
						this.dgvAccounts.Focus();
					}
				}
			} catch(Exception ex) {
				Logger.Log2Box(ex);
			} finally {
				this.Parent.Parent.UseWaitCursor = false;
			}
		}
		
		private void dgvAccounts_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e) {
		}
	  
		private void dgvAccounts_SelectionChanged(object sender, EventArgs e) {
		}
	  
		/// <summary>
		/// Any edit start counts as a change, even when the value ends up the same.
		/// </summary>
		private void dgvAccounts_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e) {
			try {
				this.setDirty();
				this.enableControls();
				DataGridView dgv = (DataGridView)sender;
				DataGridViewCell cell = dgv.Rows[e.RowIndex].Cells[e.ColumnIndex];
				if (cell.OwningColumn == this.colEqslCallsign) {
					previousEqslCallsignCellValueBlank = string.IsNullOrEmpty((string)cell.Value);
				}
			} catch (Exception ex) {
				Logger.Log2(ex);
			}
		}

		/// <summary>
		/// A null value becomes an empty string, old cell errors are cleared, and the column's
		/// parser may set a new ErrorText; the normalised value is written back only when there is
		/// no error, so bad input stays visible next to its error.
		/// </summary>
		private void dgvAccounts_CellEndEdit(object sender, DataGridViewCellEventArgs e) {
			try {
				DataGridViewCell cell    = dgvAccounts.Rows[e.RowIndex].Cells[e.ColumnIndex];
				DataGridViewColumn column = dgvAccounts.Columns[e.ColumnIndex];
				// Standardise
				if(cell.Value == null) {
					cell.Value = string.Empty;
				}
				string text = cell.Value.ToString().Trim();
				if(!string.IsNullOrEmpty(cell.ErrorText)){ cell.ErrorText = string.Empty; }
				switch(cell.OwningColumn.Name) {
					case colIdEqslCallsign:
						string csin = getEqslCallsign(cell);
						if(string.IsNullOrEmpty(cell.ErrorText)) {
							// Only a first entry of the callsign adds it to the row's station
							// callsigns and to the text box, so a new account's own callsign is
							// linked to it by default.
							if(previousEqslCallsignCellValueBlank) {
								RowTag rt = (RowTag)cell.OwningRow.Tag;
								rt.StationCallsigns.Add(csin);
								this.txtStationCallsigns.Text += ' ' + csin;
								this.pnlStationCallsigns.Enabled = true;
							}
							cell.Value = csin;
						}
						break;
					case colIdEqslPassword:
						string pw = getEqslPassword(cell);
						if(string.IsNullOrEmpty(cell.ErrorText)) {
							cell.Value = pw;
						}
						break;
					case colIdNickname:
						string nn = getNickname(cell);
						if(string.IsNullOrEmpty(cell.ErrorText)) {
							cell.Value = nn;
						}
						break;
					case colIdStartDate:
						DateTime start = getStartDate(cell);
						// A blank date parses to Year1900 without an error, so the cell is left
						// blank rather than formatted.
						if(string.IsNullOrEmpty(cell.ErrorText) && start > Utilities.Year1900) {
							cell.Value = start.ToString("yyyy/MM/dd HH:mm");
						}
						break;
					case colIdEndDate:
						DateTime end = getEndDate(cell);
						if(string.IsNullOrEmpty(cell.ErrorText) && end > Utilities.Year1900) {
							cell.Value = end.ToString("yyyy/MM/dd HH:mm");
						}
						break;
					default:
						Logger.Log2("Unexpected column name " + cell.OwningColumn.Name);
						break;
				}
				// Rebuilds the row error from every cell's ErrorText after this cell's was
				// updated.
				this.setDgvAccountsRowError(cell.OwningRow);
				this.pnlStationCallsigns.Enabled = true;
			}
			catch(Exception ex) {
				Logger.Log2Box(ex);
			} finally {
				this.enableControls();
			}
		}

		/// <summary>
		/// Trims and upper-cases the value; an empty result or one rejected by
		/// Utilities.IsValidCallsign sets the cell error, quoting the untrimmed-case input. The
		/// upper-cased text is returned either way, and a valid value never clears an existing
		/// error, so callers clear it first.
		/// </summary>
		private string getEqslCallsign(DataGridViewCell cell) {
			// Callsign
			string text = cell.Value == null ? string.Empty : cell.Value.ToString().Trim();
			string eqslCallsign = text.ToUpper();
			if(eqslCallsign.Length < 1 || !Utilities.IsValidCallsign(eqslCallsign)) {
				cell.ErrorText = string.Format("'{0}' is invalid: '{1}'", getColumnHeaderText(cell), text);
			}
			return eqslCallsign;
		}

		/// <summary>
		/// Only an empty password after trimming is an error; leading and trailing spaces are
		/// removed from what is returned.
		/// </summary>
		private string getEqslPassword(DataGridViewCell cell) {
			// Password
			string text = cell.Value == null ? string.Empty : cell.Value.ToString().Trim();
			string eqslPassword = text;
			if(eqslPassword.Length == 0) {
				cell.ErrorText = string.Format("'{0}' no password supplied: '{1}'", getColumnHeaderText(cell), text);
			}
			return eqslPassword;
		}
		
		/// <summary>
		/// Nickname is optional, so it is only trimmed and never sets an error.
		/// </summary>
		private string getNickname(DataGridViewCell cell) {
			// Nickname
			return cell.Value == null ? string.Empty : cell.Value.ToString().Trim();
		}
		
		/// <summary>
		/// Blank returns Year1900 with no error. A failed TryParse yields DateTime.MinValue and
		/// falls into the out-of-range branch, whose limits are Year1900 up to year 2100. Seconds
		/// are dropped, so "2010/12/24 13:45:30" becomes 13:45:00.
		/// </summary>
		private DateTime getStartDate(DataGridViewCell cell) {
			// Start Date
			string text = cell.Value == null ? string.Empty : cell.Value.ToString().Trim();
			DateTime start = Utilities.Year1900;
			if(text.Length > 0) {
				DateTime.TryParse(text, out start);
				if(start < Utilities.Year1900 || start.Year > 2100) {
					cell.ErrorText = string.Format("'{0}' is invalid: '{1}'", getColumnHeaderText(cell), text);
					start = Utilities.Year1900;
				} else {
					start = new DateTime(start.Year, start.Month, start.Day, start.Hour, start.Minute, 0);
				}
			}
			return start;
		}
		
		/// <summary>
		/// Like getStartDate, but a time of exactly midnight is taken as the whole day:
		/// "2020/12/31" and "2020/12/31 00:00" both become 23:59:59, which CellEndEdit then shows
		/// as 2020/12/31 23:59.
		/// </summary>
		private DateTime getEndDate(DataGridViewCell cell) {
			// End Date
			string text = cell.Value == null ? string.Empty : cell.Value.ToString().Trim();
			DateTime end = Utilities.Year1900;
			if(text.Length > 0) {
				DateTime.TryParse(text, out end);
				if(end < Utilities.Year1900 || end.Year > 2100) {
					cell.ErrorText = string.Format("'{0}' is invalid: '{1}'", getColumnHeaderText(cell), text);
					end = Utilities.Year1900;
				} else {
					if(end.Hour == 0 && end.Minute == 0) {
						end = new DateTime(end.Year, end.Month, end.Day, 23, 59, 59);
					} else {
						end = new DateTime(end.Year, end.Month, end.Day, end.Hour, end.Minute, 0);
					}
				}
			}
			return end;
		}
		
		/// <summary>
		/// Choosing index 0 (Never) greys out and disables the account grid through enableControls.
		/// </summary>
		private void cboUpload_SelectedIndexChanged(object sender, EventArgs e) {
			if(initialized) {
				this.setDirty();
				this.enableControls();
			}
		}

		/// <summary>
		/// Mode index 0 disables the grid and account panel and paints all five columns
		/// InactiveBorder; any other mode enables them and restores the captured colour.
		/// </summary>
		private void enableControls() {
			if (!initialDgvAccountsBackground.HasValue) {
				initialDgvAccountsBackground = this.colEqslCallsign.DefaultCellStyle.BackColor;
			}
			this.dgvAccounts.Enabled = initialized && this.cboUpload.SelectedIndex != 0;
			if (this.cboUpload.SelectedIndex != 0) {
				this.colEqslCallsign.DefaultCellStyle.BackColor = initialDgvAccountsBackground.Value;
				this.colEqslPassword.DefaultCellStyle.BackColor = initialDgvAccountsBackground.Value;
				this.colNickname.DefaultCellStyle.BackColor     = initialDgvAccountsBackground.Value;
				this.colStartDate.DefaultCellStyle.BackColor    = initialDgvAccountsBackground.Value;
				this.colEndDate.DefaultCellStyle.BackColor      = initialDgvAccountsBackground.Value;
				this.pnlEqslAccounts.Enabled = true;
			} else {
				this.colEqslCallsign.DefaultCellStyle.BackColor = SystemColors.InactiveBorder;
				this.colEqslPassword.DefaultCellStyle.BackColor = SystemColors.InactiveBorder;
				this.colNickname.DefaultCellStyle.BackColor     = SystemColors.InactiveBorder;
				this.colStartDate.DefaultCellStyle.BackColor    = SystemColors.InactiveBorder;
				this.colEndDate.DefaultCellStyle.BackColor      = SystemColors.InactiveBorder;
				this.pnlEqslAccounts.Enabled = false;
			}
		}
		
		/// <summary>
		/// The confirmation defaults to No and answering No cancels the delete. The remove menu
		/// item also calls this directly with args it builds.
		/// </summary>
		private void dgvAccounts_UserDeletingRow(object sender, DataGridViewRowCancelEventArgs e) {
			try {
				DataGridViewRow row = e.Row;
				e.Cancel = MessageBox.Show("Are you sure you want to remove the eQSL account details?\r\n\r\nCallsign: " + row.Cells[colEqslCallsign.Index].Value +
					"\r\nNickname: " + row.Cells[colNickname.Index].Value,
				"Confirm Delete eQSL Account Details",
				MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No;
				if(!e.Cancel) {
					this.setDirty();
				}
			} catch(Exception ex) {
				Logger.Log2Box(ex);
			}
		}
		
		private void dgvAccounts_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e) {
			try {
				if(initialized) {
					setDirty();
				}
			} catch(Exception ex) {
				Logger.Log2Box(ex);
			}
		}
		
		/// <summary>
		/// Each non-new row is parsed again with the same get* methods, which may set cell errors
		/// here; the account is built from whatever they return, with blank dates stored as
		/// Year1900 and the row's station callsigns copied into the new account.
		/// </summary>
		public void SaveSettings() {
			// The assert fires only in debug builds; release builds continue with the rest of the
			// save.
			if(!initialized) { Debug.Assert(false); }
			eqslAccounts.Clear();
			foreach(DataGridViewRow row in dgvAccounts.Rows) {
				if(row.IsNewRow == false) {
					string callsign = getEqslCallsign(row.Cells[colIdEqslCallsign]);
					string password = getEqslPassword(row.Cells[colIdEqslPassword]);
					string nickname = getNickname(   row.Cells[colIdNickname]);
					DateTime start  = getStartDate(  row.Cells[colIdStartDate]);
					DateTime end    = getEndDate(    row.Cells[colIdEndDate]);
					// Add to account list
					EqslAccount acc = new EqslAccount(callsign, password, nickname, start, end);
					RowTag rt = (RowTag)row.Tag;
					foreach(string sc in rt.StationCallsigns) {
						acc.StationCallsigns.Add(sc);
					}
					eqslAccounts.Add(acc);
				}
			}
			EqslAccount.EqslAccounts = eqslAccounts;
			// Inverse of the cast in Load, relying on the same item and enum order.
			EqslAccount.UploadToEqsl = (EqslAccount.EqslUploadStates) cboUpload.SelectedIndex;
			EqslAccount.Save();
			dirty = false;
		}

		/// <summary>
		/// The designer creates this button hidden. For each account in eqslAccounts it uploads a
		/// test QSO from G9ZZZ/T on 40m at 7.028, timed at the account start if set or else now. A
		/// BadMode result is reported as Okay and any other result as a failure followed by the
		/// uploader's messages. The whole control is disabled while the uploads run.
		/// </summary>
		private void btnCheckAccounts_Click(object sender, EventArgs e) {
			try {
				this.UseWaitCursor = true;
				this.Enabled = false;
				StringBuilder sb = new StringBuilder(1000);
				foreach(EqslAccount acc in eqslAccounts) {
					DateTime time = DateTime.UtcNow;
					if(acc.Start > Utilities.Year1900) {
						time = acc.Start;
					}
					FistsAwardQso qso = new FistsAwardQso(
						Callsign.GetCallsign("G9ZZZ/T"),
						time,
						"40m",
						7.028,
						"599",
						acc.Callsign,
						"XXX",
						"Testing account");
					EqslUploader eqsl = new EqslUploader();
					EqslUploader.EqslResult result = eqsl.UploadQso(acc.Callsign, acc.Password, acc.Nickname, qso);
					sb.AppendFormat("Account: {0}{1}\r\nResult:  {2}\r\n",
						acc.Callsign,
						string.IsNullOrEmpty(acc.Nickname) ? string.Empty : " (" + acc.Nickname + ')',
						(result == EqslUploader.EqslResult.BadMode) ? "Okay" : ("Fail: " + result.ToString()));
					if (result != EqslUploader.EqslResult.BadMode) {
						foreach(string msg in eqsl.EqslMessages) {
							sb.AppendFormat("    {0}\r\n", msg);
						}
						sb.Append("\r\n");
					}
				}
				MessageBox.Show("eQSL Account Test Results:\r\n\r\n" + sb.ToString(), "eQSL Account Test Results", MessageBoxButtons.OK, MessageBoxIcon.Information);
			} catch(Exception ex) {
				Logger.Log2Box(ex);
			} finally {
				this.UseWaitCursor = false;
				this.Enabled = true;
			}
		}
		
		private void dgvAccounts_DataError(object sender, DataGridViewDataErrorEventArgs e) {
		}
		
		#region Helper Functions
		/// <summary>
		/// Header line breaks become spaces so the header reads on one line inside error messages.
		/// </summary>
		private string getColumnHeaderText(DataGridViewCell cell) {
			return getColumnHeaderText(cell.OwningColumn);
		}

		private string getColumnHeaderText(DataGridViewColumn col) {
			return col.HeaderText.Replace("\r\n", " ");
		}
		#endregion

		#region Hyperlinks
		private void lblEqsl_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
			try {
				Utilities.OpenBrowserWindow(e.Link.LinkData.ToString());
			} catch(Exception ex) {
				Logger.Log2Box("Unable to open URL", ex);
			}
		}
		#endregion
		
		private void dgvAccounts_RowLeave(object sender, DataGridViewCellEventArgs e) {
			try {
				if(initialized) {
					System.Diagnostics.Debug.WriteLine("zqz RowLeave");
				}
			} catch(Exception ex) {
				Logger.Log2Box(ex);
			}
		}
		
		/// <summary>
		/// Joins all cell errors with ".  " into the row error, e.g. a bad callsign and an empty
		/// password give two sentences. It returns whether any cell had an error, and null clears
		/// the row's error icon.
		/// </summary>
		private bool setDgvAccountsRowError(DataGridViewRow row) {
			bool invalid = false;
			StringBuilder sb = new StringBuilder(1000);
			foreach(DataGridViewCell cell in row.Cells) {
				if(!string.IsNullOrEmpty(cell.ErrorText)) {
					if(sb.Length > 0) sb.Append(".  ");
					sb.Append(cell.ErrorText);
					invalid = true;
				}
			}
			if(invalid) {
				row.ErrorText = sb.ToString();
			} else {
				row.ErrorText = null;
			}
			return invalid;
		}
		
		/// <summary>
		/// Delete clears one non-combo cell and Ctrl+V pastes; Ctrl+C and Ctrl+X are left
		/// unhandled, leaving them to the grid's own key handling.
		/// </summary>
		private void dgvAccounts_KeyDown(object sender, KeyEventArgs e) {
			try {
				if (e.KeyCode == Keys.Delete) {
					e.Handled = deleteDgvQsosCell();
				} else if(e.Control) {
					if(e.KeyCode == Keys.V) {
						this.pasteDgvAccountsCell();
						e.Handled = true;
					} else if(e.KeyCode == Keys.C || e.KeyCode == Keys.X) {
					}
				}
			} catch(Exception ex) {
				Logger.Log2(ex);
			}
		}

		/// <summary>
		/// Pastes only when the clipboard's first field is non-empty and exactly one visible cell
		/// is selected.
		/// </summary>
		private void pasteDgvAccountsCell() {
			string text = getClipboardTextFirstField();
			DataGridViewSelectedCellCollection selectedCells = this.dgvAccounts.SelectedCells;
			if (text.Length > 0 && selectedCells.Count == 1) {
				DataGridViewCell cell = selectedCells[0];
				if (cell.Visible) {
					if (cell.OwningRow.IsNewRow) {
						// Pasting on the new row first turns it into a real row: a copy is added,
						// the current values are carried over, the pasted text is put in the same
						// column and the header numbers are swapped.
						int rowIndex = this.dgvAccounts.Rows.AddCopy(this.dgvAccounts.Rows.Count - 1);
						DataGridViewRow copiedRow = this.dgvAccounts.Rows[rowIndex];
						foreach (DataGridViewCell c in cell.OwningRow.Cells) {
							copiedRow.Cells[c.ColumnIndex].Value = c.Value;
							c.ErrorText = null;
						}
						copiedRow.Cells[cell.ColumnIndex].Value = text;
						this.dgvAccounts.CurrentCell = copiedRow.Cells[cell.ColumnIndex];
						copiedRow.HeaderCell.Value = cell.OwningRow.HeaderCell.Value; 
						cell.OwningRow.HeaderCell.Value = this.dgvAccounts.Rows.Count.ToString();
					} else {
						cell.Value = text;
					}
					// BeginEdit followed by EndEdit raises CellBeginEdit and CellEndEdit, so
					// pasted text is normalised, validated and marked dirty like typed input.
					dgvAccounts.BeginEdit(false);
					dgvAccounts.EndEdit();
				}
			}
		}

		/// <summary>
		/// Clears only when exactly one cell is selected and it is not a combo box cell, so the
		/// callsign cannot be cleared this way; it returns true when it cleared something so
		/// KeyDown can mark the key handled.
		/// </summary>
		private bool deleteDgvQsosCell() {
			bool handled = false;
			DataGridViewSelectedCellCollection selectedCells = this.dgvAccounts.SelectedCells;
			if (selectedCells.Count == 1 && selectedCells.Count == 1 && selectedCells[0].GetType() != typeof(DataGridViewComboBoxCell)) {
				selectedCells[0].Value = null;
				this.dgvAccounts.CurrentCell = selectedCells[0];
				// Have to call these two lines retrieve the newly updated value from the cell
				// Otherwise the dgvQsos_CellEndEdit() values don't match the displayed value
				dgvAccounts.BeginEdit(false);
				dgvAccounts.EndEdit();
				handled = true;
			}
			return handled;
		}

		/// <summary>
		/// CR and LF become spaces, then the text is split on tabs and the first non-empty field is
		/// trimmed, so "G9ABC\tHome\r\n" gives "G9ABC"; with no text on the clipboard it returns an
		/// empty string.
		/// </summary>
		private string getClipboardTextFirstField() {
			string text = string.Empty;
			if (Clipboard.ContainsText()) {
				string[] lines = new string[0];
				lines = Clipboard.GetText().Replace("\r", "\n").Replace("\n", " ").Split(new char[] { '\t' }, StringSplitOptions.RemoveEmptyEntries);
				if (lines.Length > 0) {
					text = lines[0].Trim();
				}
			}
			return text;
		}
		
		private void dgvAccounts_MouseDown(object sender, MouseEventArgs e) {
			dgvAccountsMouseX = e.X;
			dgvAccountsMouseY = e.Y;
		}
		
		private void dgvAccounts_DefaultValuesNeeded(object sender, DataGridViewRowEventArgs e) {
		}
		
		/// <summary>
		/// The menu is cancelled unless it opens over a cell. That cell becomes the only selection
		/// because paste and delete act on SelectedCells. Copy needs a value, Paste needs clipboard
		/// text, and Delete is never offered for the callsign column.
		/// </summary>
		private void cmsDgvAccountsCell_Opening(object sender, System.ComponentModel.CancelEventArgs e) {
			try {
				DataGridView.HitTestInfo hti = dgvAccounts.HitTest(dgvAccountsMouseX, dgvAccountsMouseY);
				if (hti.Type != DataGridViewHitTestType.Cell) {
					e.Cancel = true;
				} else {
					DataGridViewCell cell = dgvAccounts.Rows[hti.RowIndex].Cells[hti.ColumnIndex];
					this.dgvAccounts.ClearSelection();
					cell.Selected = true;
					bool cellValuePresent = cell.Value != null && ((string)cell.Value).Length > 0;
					tsmiDgvAccountsCellCopy.Enabled = cellValuePresent;
					this.tsmiDgvAccountsCellPaste.Enabled = this.getClipboardTextFirstField().Length > 0;
					this.tsmiDgvAccountsCellDelete.Enabled = cellValuePresent && cell.OwningColumn.Name != colIdEqslCallsign;
				}
			} catch (Exception ex) {
				Logger.Log2(ex);
			}
		}

		private void tsmiDgvAccountsCellCopy_Click(object sender, EventArgs e) {
			try {
				DataGridView.HitTestInfo hti = dgvAccounts.HitTest(dgvAccountsMouseX, dgvAccountsMouseY);
				if (hti.Type == DataGridViewHitTestType.Cell) {
					DataGridViewCell cell = dgvAccounts.Rows[hti.RowIndex].Cells[hti.ColumnIndex];
					if (cell.Value != null && cell.Value.ToString().Length > 0) {
						Clipboard.Clear();
						// SetDataObject keeps the text on the clipboard after the program exits
						// and tries up to 2 times, 100 ms apart, if the clipboard is busy.
						Clipboard.SetDataObject(cell.Value.ToString(), true, 2, 100);
					}
				}
			} catch (Exception ex) {
				Logger.Log2(ex);
			}
		}
		
		private void tsmiDgvAccountsCellPaste_Click(object sender, EventArgs e) {
			try {
				DataGridView.HitTestInfo hti = dgvAccounts.HitTest(dgvAccountsMouseX, dgvAccountsMouseY);
				if(hti.Type == DataGridViewHitTestType.Cell) {
					this.pasteDgvAccountsCell();
				}
			}
			catch(Exception ex) {
				Logger.Log2(ex);
			}
		}

		private void tsmiDgvAccountsCellDelete_Click(object sender, EventArgs e) {
			try {
				DataGridView.HitTestInfo hti = dgvAccounts.HitTest(dgvAccountsMouseX, dgvAccountsMouseY);
				if(hti.Type == DataGridViewHitTestType.Cell) {
					this.deleteDgvQsosCell();
				}
			} catch(Exception ex) {
				Logger.Log2(ex);
			}
		}

		/// <summary>
		/// Opens only over a row header, selects that row, and disables removal for the new row.
		/// </summary>
		private void cmsDgvAccountsColumn_Opening(object sender, System.ComponentModel.CancelEventArgs e) {
			try {
				DataGridView.HitTestInfo hti = dgvAccounts.HitTest(dgvAccountsMouseX, dgvAccountsMouseY);
				if (hti.Type == DataGridViewHitTestType.RowHeader) {
					DataGridViewRow row = dgvAccounts.Rows[hti.RowIndex];
					row.Selected = true;
					this.tsmiDgvAccountsColumnRemoveEqslAccount.Enabled = row != null && !row.IsNewRow;
				} else {
					e.Cancel = true;
				}
			} catch (Exception ex) {
				Logger.Log2(ex);
			}
		}

		private void tsmiDgvAccountsColumnRemoveEqslAccount_Click(object sender, EventArgs e) {
			try {
				DataGridView.HitTestInfo hti = dgvAccounts.HitTest(dgvAccountsMouseX, dgvAccountsMouseY);
				if (hti.Type == DataGridViewHitTestType.RowHeader) {
					DataGridViewRow row = dgvAccounts.Rows[hti.RowIndex];
					if (row != null && !row.IsNewRow) {
						DataGridViewRowCancelEventArgs rcea = new DataGridViewRowCancelEventArgs(row);
						// Reuses the confirmation prompt; Rows.Remove then raises RowsRemoved,
						// which sets dirty as well.
						dgvAccounts_UserDeletingRow(dgvAccounts, rcea);
						if (!rcea.Cancel) {
							dgvAccounts.Rows.Remove(row);
							this.setDirty();
						}
					}
				}
			} catch (Exception ex) {
				Logger.Log2(ex);
			}
		}

		private void dgvAccounts_CellValidating(object sender, DataGridViewCellValidatingEventArgs e) {
		}
		
		private void dgvAccounts_CellErrorTextChanged(object sender, DataGridViewCellEventArgs e) {
		}
		
		/// <summary>
		/// Every cell error and the error provider are cleared, then all five parsers run again, so
		/// each cell's error matches its current value.
		/// </summary>
		private void dgvAccounts_RowValidating(object sender, DataGridViewCellCancelEventArgs e) {
			try {
				if(initialized) {
					bool invalid = false;
					DataGridView dgv = (DataGridView)sender;
					DataGridViewRow row = dgv.Rows[e.RowIndex];
					if (!row.IsNewRow) {
						// To cause the row to revalidate next time, need to make sure cell error text gets revalidated
						foreach (DataGridViewCell cell in row.Cells) {
							if (cell.ErrorText != null) {
								cell.ErrorText = null;
							}
						}
						errorProvider.Clear();
	
						// Callsign
						string eqslCallsign = getEqslCallsign(row.Cells[colIdEqslCallsign]);

						// Password
						string eqslPassword = getEqslPassword(row.Cells[colIdEqslPassword]);
						
						// Nickname
						string nickname = getNickname(row.Cells[colIdNickname]);

						// Start Date
						DateTime start = getStartDate(row.Cells[colIdStartDate]);

						// End Date
						DateTime end = getEndDate(row.Cells[colIdEndDate]);

						// Cross-checks dates only when both are set. For example, a start of
						// 2020/01/01 10:00 with the same end gets the "exactly the same" error,
						// and an end of 2019/12/31 gets the "after End Date" error. Both errors
						// are placed on the start cell.
						if (start.Year > Utilities.Year1900.Year && end.Year > Utilities.Year1900.Year) {
							if (end < start) {
								DataGridViewCell cell = row.Cells[colIdStartDate];
								cell.ErrorText = string.Format("'{0}' cannot be after End Date: '{1}'", getColumnHeaderText(cell), (string)cell.Value);
							} else if (end == start) {
								DataGridViewCell cell = row.Cells[colIdStartDate];
								cell.ErrorText = string.Format("'{0}' cannot be exactly the same as End Date: '{1}'", getColumnHeaderText(cell), (string)cell.Value);
							}
						}
	
						if (setDgvAccountsRowError(row)) {
							invalid = true;
						}
					}
					// Cancelling keeps the user in the row while any cell has an error; the new
					// row is never blocked.
					e.Cancel = invalid;
				}
			} catch(Exception ex) {
				Logger.Log2Box(ex);
			}
		}
		
		private void dgvAccounts_RowValidated(object sender, DataGridViewCellEventArgs e) {
			try {
				if(initialized) {
					System.Diagnostics.Debug.WriteLine("zqz RowValidated");
				}
			} catch(Exception ex) {
				Logger.Log2Box(ex);
			}
		}
		
		// This event is raised when you move to a different row but NOT when you are just moving to a different cell.  
		// Used here to show the station callsigns of the account in the entered row.
		private void dgvAccounts_RowEnter(object sender, DataGridViewCellEventArgs e) {
			try {
				DataGridViewRow row = dgvAccounts.Rows[e.RowIndex];
				this.txtStationCallsigns.Clear();
				if (!row.IsNewRow) {
					RowTag rt = (RowTag)row.Tag;
					if (rt != null) {
						foreach (string sc in rt.StationCallsigns) {
							this.txtStationCallsigns.Text += ' ' + sc;
						}
					}
				}
				// The new row shows no station callsigns and disables their panel, so the Change
				// button cannot act on it.
				this.pnlStationCallsigns.Enabled = !row.IsNewRow;
			} catch (Exception ex) {
				Logger.Log2Box(ex);
			}
		}

		/// <summary>
		/// Does nothing when the mode is Never. A missing RowTag is created first. On OK, the
		/// dialog's list replaces the tag's list, the text box is rebuilt and the change is marked
		/// dirty.
		/// </summary>
		private void btnStationCallsigns_Click(object sender, EventArgs e) {
			try {
				if (this.cboUpload.SelectedIndex != 0) {
					DataGridViewRow row = dgvAccounts.CurrentRow;
					RowTag rt;
					if (row.Tag == null) {
						rt = new RowTag();
						row.Tag = rt;
					} else {
						rt = (RowTag)row.Tag;
					}
					var sc = new ChooseStationCallsigns(this.consolidatedStationCallsigns);
					sc.StationCallsigns = rt.StationCallsigns;
					if (sc.ShowDialog() == DialogResult.OK) {
						rt.StationCallsigns = sc.StationCallsigns;
						txtStationCallsigns.Clear();
						foreach (string s in rt.StationCallsigns) {
							this.txtStationCallsigns.Text += ' ' + s;
						}
						this.setDirty();
					}
				}
			} catch (Exception ex) {
				Logger.Log2Box(ex);
			}
		}
		
		/// <summary>
		/// Scans every row, not just the added range, and gives any row without a tag an empty
		/// RowTag, so rows made by typing or pasting have a list for CellEndEdit and SaveSettings.
		/// </summary>
		private void dgvAccounts_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e) {
			try {
				DataGridView dgv = (DataGridView)sender;
				foreach (DataGridViewRow row in dgv.Rows) {
					if (row.Tag == null) {
						RowTag rt = new RowTag();
						row.Tag = rt;
					}
				}
			} catch (Exception ex) {
				Logger.Log2Box(ex);
			}
		}
	}
}

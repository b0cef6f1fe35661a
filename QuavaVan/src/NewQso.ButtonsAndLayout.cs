/*
 * Backs the QSO entry form: it checks upload and confirmation dates against the QSO start, fills
 * contact details when the callsign field is left, sets date pickers to the current UTC date, and
 * saves and restores the window layout. Several members share form fields: row, which is null for
 * a new entry, the idle and dirty flags, previousTxtCallText, and the remembered normalSize and
 * normalLocation. LoadLayout seeds those bounds, the resize and move handlers refresh them once
 * initialized is set, and closing the form writes them back through SaveLayout.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using QuavaVan.QsoLogging;

namespace QuavaVan
{
	public partial class NewQso : Form
	{
		/// <summary>
		/// Cancels the focus change when the selected LoTW received status takes a date and that
		/// date is before the start day; the start time is cut to its date, so a start at 23:50
		/// still accepts a received date on that same day.
		/// </summary>
		private void dtpLotwRDate_Validating(object sender, CancelEventArgs e)
		{
			try
			{
				ComboBox cboLotwRcvd = this.cboLotwRcvd;
				DateTimePicker dtpLotwRDate = (DateTimePicker) sender;
				QslRcvdValue lotwRcvd = new QslRcvdValue(cboLotwRcvd.SelectedIndex);
				if (lotwRcvd.IsDateApplicable() && GetDtpDateUtc(dtpLotwRDate) < GetDtpStartTimeUtc().Date)
				{
					errorProvider.SetError(dtpLotwRDate, @"LoTW Received Date cannot be earlier than the QSO start date");
					// Setting Cancel keeps focus on the picker until the date is fixed; a passing
					// value clears the error so no earlier message lingers.
					e.Cancel = true;
					return;
				}
				errorProvider.SetError(dtpLotwRDate, string.Empty);
			}
			catch (Exception ex)
			{
				// An exception here is only logged and Cancel stays false, so the focus change
				// goes ahead.
				Logger.Log2Box(ex);
			}
		}

		/// <summary>
		/// Same rule as the LoTW received check, driven by the sent status combo.
		/// </summary>
		private void dtpLotwSDate_Validating(object sender, CancelEventArgs e)
		{
			try
			{
				ComboBox cboLotwSent = this.cboLotwSent;
				DateTimePicker dtpLotwSDate = (DateTimePicker) sender;
				QslSentValue lotwSent = new QslSentValue(cboLotwSent.SelectedIndex);
				if (lotwSent.IsDateApplicable() && GetDtpDateUtc(dtpLotwSDate) < GetDtpStartTimeUtc().Date)
				{
					errorProvider.SetError(dtpLotwSDate, @"LoTW Sent Date cannot be earlier than the QSO start date");
					e.Cancel = true;
					return;
				}
				errorProvider.SetError(dtpLotwSDate, string.Empty);
			}
			catch (Exception ex)
			{
				Logger.Log2Box(ex);
			}
		}

		/// <summary>
		/// Same rule for the Club Log upload date, driven by the upload status combo.
		/// </summary>
		private void dtpClubLogUploadDate_Validating(object sender, CancelEventArgs e)
		{
			try
			{
				ComboBox cboClubLogUpload = this.cboClubLogUpload;
				DateTimePicker dtpClubLogUploadDate = (DateTimePicker) sender;
				ClubLogUploadValue clubLogUpload = new ClubLogUploadValue(cboClubLogUpload.SelectedIndex);
				if (clubLogUpload.IsDateApplicable() && GetDtpDateUtc(dtpClubLogUploadDate) < GetDtpStartTimeUtc().Date)
				{
					errorProvider.SetError(dtpClubLogUploadDate, @"Club Log Uploaded Date cannot be earlier than the QSO start date");
					e.Cancel = true;
					return;
				}
				errorProvider.SetError(dtpClubLogUploadDate, string.Empty);
			}
			catch (Exception ex)
			{
				Logger.Log2Box(ex);
			}
		}

		private void cboRsgbVhfContestsInclusion_Validating(object sender, CancelEventArgs e)
		{
			try
			{
				throw new NotSupportedException();
			}
			catch (Exception ex)
			{
				Logger.Log2Box(ex);
			}
		}

		/// <summary>
		/// Save is offered only while row is null, but Save and Close needs only idle and dirty;
		/// the FISTS lookup also needs a non-empty callsign.
		/// </summary>
		private void EnableControls()
		{
			tsBtnSave.Enabled = (idle && dirty && (row == null));
			tsBtnSaveClose.Enabled = (idle && dirty);
			btnLookupFistsMemberNo.Enabled = (idle && (txtCall.Text.Length != 0));
		}

		private void cboMyCountry_DropDown(object sender, EventArgs e)
		{
		}

		private void btnSetEndToStartTime_Click(object sender, EventArgs e)
		{
			try
			{
				// Keeps the end's own date and takes the start's time of day: end 10:00 on one day
				// with start 14:30 gives 14:30 on the end's day.
				SetDtpEndTimeUtc(GetDtpEndTimeUtc().Date + GetDtpStartTimeUtc().TimeOfDay);
			}
			catch (Exception ex)
			{
				Logger.Log2Box(ex);
			}
		}

		private void btnSetStartToEndTime_Click(object sender, EventArgs e)
		{
			try
			{
				// Mirror of the button above: the start keeps its date and takes the end's time of
				// day.
				SetDtpStartTimeUtc(GetDtpStartTimeUtc().Date + GetDtpEndTimeUtc().TimeOfDay);
			}
			catch (Exception ex)
			{
				Logger.Log2Box(ex);
			}
		}

		private void txtCall_Leave(object sender, EventArgs e)
		{
			try
			{
				if (txtCall.Text.Length > 0)
				{
					// Callsign.GetCallsign normalises the typed text; the string from ToString is
					// what gets matched against the logbook and the country list.
					Callsign callsign = Callsign.GetCallsign(txtCall.Text);
					string call = callsign.ToString();
					
					if (callsign.IsFistsMemberOnDate(GetDtpStartTimeUtc()))
					{
						txtFistsMemberNo.Text = callsign.FistsMemberNo.ToString();
					}
					else
					{
						txtFistsMemberNo.Clear();
					}

					// The club number is cleared on every pass, so it comes back only from a
					// previous QSO further down.
					txtFistsCcNo.Clear();

					// Prefilling runs only for a new entry; an existing row is never overwritten
					// from other QSOs.
					if (row == null)
					{
						// update details based on previous entries
						LogbookDataSet.LOGBOOKRow lastQso = null;
						// Single quotes are doubled to escape them in the filter expression, so
						// O'X becomes 'O''X'; sorting by start time descending makes matches[0]
						// the most recent QSO.
						DataView matches = new DataView(QsoLogbook.DbTable.Table, string.Format("COL_CALL = '{0}'", call.Replace("'", "''")), "COL_TIME_ON DESC", DataViewRowState.CurrentRows);
						// Country and DXCC are reset only when the call differs, ignoring case,
						// from the last one left, so leaving the field again keeps hand edits.
						if (!call.Equals(previousTxtCallText, StringComparison.OrdinalIgnoreCase))
						{
							cboCountry.SelectedIndex = -1;
							txtDxcc.Text = string.Empty;
						}
						if (matches.Count == 0)
						{
							string strCountry;
							CountryList entityCodesFile = CountryList.GetCountryList(CountryList.ListType.Cl2b, true);
							// With no earlier QSO, the country comes from the callsign and start
							// date; a negative number leaves the fields empty.
							int dxccNumber = entityCodesFile.GetDxccCountryByCallsign(call, GetDtpStartTimeUtc(), out strCountry);
							if (dxccNumber >= 0)
							{
								cboCountry.Text = strCountry;
								txtDxcc.Text = dxccNumber.ToString();
							}
						}
						else
						{
							lastQso = (LogbookDataSet.LOGBOOKRow) matches[0].Row;
							int currentDxcc = lastQso.COL_DXCC;
							// The previous QSO's entity is used only when the country box is empty
							// and that QSO has a non-negative DXCC.
							if (string.IsNullOrEmpty(cboCountry.Text) && (currentDxcc >= 0))
							{
								string country;
								CountryList.GetCountryList(CountryList.ListType.Cl2b, true).GetDxccCountryByNumber(currentDxcc, out country);
								cboCountry.Text = country;
								txtDxcc.Text = currentDxcc.ToString();
								// Confirm DXCC for both current & prev QSOs are the same
								string thatDxcc = cboCountry.Text;
								string thisDxcc = null;
								int thisDxccNumber = CountryList.GetCountryList(CountryList.ListType.Cl2b, true).GetDxccCountryByCallsign(call, GetDtpStartTimeUtc(), out thisDxcc);
								// We'll only prompt if the prev QSO dxcc and current calculated dxcc are different
								if (!string.IsNullOrEmpty(thatDxcc) && !string.IsNullOrEmpty(thisDxcc) && (thatDxcc != thisDxcc))
								{
									// The stored setting decides; with Ask, the choice made in the
									// dialog replaces it.
									Utilities.DxccConflictOption dxccConflictAction = Utilities.DxccConflictAction;
									if (dxccConflictAction == Utilities.DxccConflictOption.Ask)
									{
										// Prompt for resolution                           
										using (ChooseDxccForRepeatQso crd = new ChooseDxccForRepeatQso(call, lastQso.COL_TIME_ON, GetDtpStartTimeUtc(), thatDxcc, thisDxcc))
										{
											crd.ShowDialog();
											dxccConflictAction = crd.Option;
										}
									}
									// Any option other than the callsign lookup keeps the previous
									// QSO's country.
									switch (dxccConflictAction)
									{
										case Utilities.DxccConflictOption.UseCallsignLookup:
											cboCountry.Text = thisDxcc;
											txtDxcc.Text = thisDxccNumber.ToString();
											break;
										case Utilities.DxccConflictOption.UsePreviousQso:
										default:
											break;
									}
								}
							}
							// Map fields from prev QSO to fields where there is no value for this one
							if ((txtSrxString.Text.Length == 0) && (lastQso.COL_SRX_STRING.Length > 0))
							{
								txtSrxString.Text = lastQso.COL_SRX_STRING;
							}
							if ((txtName.Text.Length == 0) && (lastQso.COL_NAME.Length > 0))
							{
								txtName.Text = lastQso.COL_NAME;
							}
							if ((txtQth.Text.Length == 0) && (lastQso.COL_QTH.Length > 0))
							{
								txtQth.Text = lastQso.COL_QTH;
							}
							if ((txtCnty.Text.Length == 0) && (lastQso.COL_CNTY.Length > 0))
							{
								txtCnty.Text = lastQso.COL_CNTY;
							}
							if ((txtGridSquare.Text.Length == 0) && (lastQso.COL_GRIDSQUARE.Length > 0))
							{
								txtGridSquare.Text = lastQso.COL_GRIDSQUARE;
							}
							if ((cboState.Text.Length == 0) && (lastQso.COL_STATE.Length > 0))
							{
								cboState.Text = lastQso.COL_STATE;
							}
							if ((txtFistsCcNo.Text.Length == 0) && (lastQso.COL_FISTS_CC > 0))
							{
								txtFistsCcNo.Text = lastQso.COL_FISTS_CC.ToString();
							}
							if ((txtComment.Text.Length == 0) && (lastQso.COL_COMMENT.Length > 0))
							{
								int fistsNumber, fistsCcNumber;
								double rxPwr;
								string areaCode, eucwClubName, eucwClubMemberNo;
								int age;
								Utilities.QsoInclusion qsrInclusion, snInclusion, multiplierInclusion;
								// Parameters held inside the previous comment are split out into
								// their own fields, and only the leftover text fills the comment
								// box; positive parsed FISTS numbers override the values set
								// above.
								string comment = Utilities.ExtractAndRemoveParametersFromComment(lastQso.COL_COMMENT,
									lastQso.COL_FISTS, lastQso.COL_FISTS_CC, lastQso.COL_RX_PWR, lastQso.COL_AGE,
									out fistsNumber, out fistsCcNumber, out rxPwr, out areaCode,
									out eucwClubName, out eucwClubMemberNo, out age,
									out qsrInclusion, out snInclusion, out multiplierInclusion);
								if (fistsNumber > 0)
								{
									txtFistsMemberNo.Text = fistsNumber.ToString();
								}
								if (fistsCcNumber > 0)
								{
									txtFistsCcNo.Text = fistsCcNumber.ToString();
								}
								if (rxPwr > 0)
								{
									txtRxPwr.Text = rxPwr.ToString();
								}
								if (areaCode.Length > 0)
								{
									txtAreaCode.Text = areaCode;
								}
								if (eucwClubName.Length > 0)
								{
									txtEucwClubName.Text = eucwClubName;
								}
								if (eucwClubMemberNo.Length > 0)
								{
									txtEucwClubMemberNo.Text = eucwClubMemberNo;
								}
								if (comment.Length > 0)
								{
									txtComment.Text = comment;
								}
							}
							if ((txtAge.Text.Length == 0) && (lastQso.COL_AGE > 0))
							{
								DateTime now = DateTime.UtcNow;
								// Age is carried over only when both the current UTC date and the
								// previous QSO fall in May of the same year.
								if ((now.Month == 5) && (lastQso.COL_TIME_ON.Month == 5) && (lastQso.COL_TIME_ON.Year == now.Year))
								{
									txtAge.Text = lastQso.COL_AGE.ToString();
								}
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				Logger.Log2Box(ex);
			}
			// Runs after the try, so it is updated even after an exception or when the call is
			// empty.
			previousTxtCallText = txtCall.Text;
		}

		
		/// <summary>
		/// Unlike leaving the call field, this keeps the existing number when no membership holds
		/// on the start date.
		/// </summary>
		private void btnLookupFistsMemberNo_Click(object sender, EventArgs e)
		{
			try
			{
				if (txtCall.Text.Length > 0)
				{
					Callsign callsign = Callsign.GetCallsign(txtCall.Text);
					if (callsign.IsFistsMemberOnDate(GetDtpStartTimeUtc()))
					{
						txtFistsMemberNo.Text = callsign.FistsMemberNo.ToString();
					}
				}
			}
			catch (Exception ex)
			{
				Logger.Log2Box(ex);
			}
		}

		private void btnSetQslRDate_Click(object sender, EventArgs e)
		{
			// Each of these buttons sets its picker to the current UTC date.
			SetDtpDateUtc(dtpQslRDate, DateTime.UtcNow);
		}

		private void btnSetQslSDate_Click(object sender, EventArgs e)
		{
			SetDtpDateUtc(dtpQslSDate, DateTime.UtcNow);
		}

		private void btnSetEqslRDate_Click(object sender, EventArgs e)
		{
			SetDtpDateUtc(dtpEqslRDate, DateTime.UtcNow);
		}

		private void btnSetEqslSDate_Click(object sender, EventArgs e)
		{
			SetDtpDateUtc(dtpEqslSDate, DateTime.UtcNow);
		}

		private void btnSetLotwRDate_Click(object sender, EventArgs e)
		{
			SetDtpDateUtc(dtpLotwRDate, DateTime.UtcNow);
		}

		private void btnSetLotwSDate_Click(object sender, EventArgs e)
		{
			SetDtpDateUtc(dtpLotwSDate, DateTime.UtcNow);
		}

		private void btnSetClubLogUploadDate_Click(object sender, EventArgs e)
		{
			SetDtpDateUtc(dtpClubLogUploadDate, DateTime.UtcNow);
		}

		private void NewQso_FormClosed(object sender, FormClosedEventArgs e)
		{
			try
			{
				// Layout is saved on close; a failure is logged and does not stop the close.
				SaveLayout();
			}
			catch (Exception ex)
			{
				Logger.Log2Box(ex);
			}
		}

		private void NewQso_ResizeEnd(object sender, EventArgs e)
		{
			try
			{
				// Bounds are recorded only after setup and only in the Normal state, so maximised
				// or minimised bounds never replace the restorable ones.
				if (initialized)
				{
					if (this.WindowState == FormWindowState.Normal)
					{
						normalSize = this.Size;
						normalLocation = this.Location;
					}
				}
			}
			catch (Exception ex)
			{
				Logger.Log2(ex);
			}
		}

		private void NewQso_LocationChanged(object sender, EventArgs e)
		{
			try
			{
				if (initialized)
				{
					if (this.WindowState == FormWindowState.Normal)
					{
						normalSize = this.Size;
						normalLocation = this.Location;
					}
				}
			}
			catch (Exception ex)
			{
				Logger.Log2(ex);
			}
		}

		private void SaveLayout()
		{
			// The remembered normal bounds are saved, not the current ones, so a form closed while
			// maximised reopens at its last normal size.
			loggingSettings.NewQsoSize = normalSize;
			loggingSettings.NewQsoLocation = normalLocation;
			loggingSettings.NewQsoWindowState = this.WindowState;
			loggingSettings.Save();
		}

		private void LoadLayout()
		{
			Size size = loggingSettings.NewQsoSize;
			Point location = loggingSettings.NewQsoLocation;
			FormWindowState formState = loggingSettings.NewQsoWindowState;
			// Width and height of -1 are the marker written by ResetLayoutSettings; the form then
			// keeps its designed bounds.
			if ((size.Height == -1) && (size.Width == -1))
			{
				normalSize = this.Size;
				normalLocation = this.Location;
				return;
			}
			this.Size = size;
			this.Location = location;
			normalSize = this.Size;
			normalLocation = this.Location;
			// A saved Minimized state is not restored, so the form opens in the Normal state.
			if (formState == FormWindowState.Minimized)
				return;
			this.WindowState = formState;
		}

		public static void ResetLayoutSettings()
		{
			LoggingSettings loggingSettings = LoggingSettings.Default;
			// Writes the -1 marker that LoadLayout treats as no saved layout.
			loggingSettings.NewQsoSize = new Size(-1, -1);
			loggingSettings.NewQsoLocation = new Point(-1, -1);
			loggingSettings.NewQsoWindowState = FormWindowState.Normal;
			loggingSettings.Save();
		}

		protected override void Dispose(bool disposing)
		{
			// Disposes the designer's component container only on an explicit dispose, then the
			// base form.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}

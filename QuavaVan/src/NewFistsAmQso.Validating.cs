/*
 * Handlers for the QSO entry form that track edits, switch which group of fields is on show, and
 * check field values. Change events call setDirty, and the LoTW-sent and Club Log upload combos
 * also show or hide their date pickers. validateControls runs a fixed table of per-field
 * validators, passing each a shared CancelEventArgs. Each validator writes its message into
 * errorProvider or clears it, and sets Cancel on failure. validateControls then brings the first
 * failing field's group box into view and shows one summary message.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using AdifUtilities;

namespace QuavaVan
{
	public partial class NewFistsAmQso : System.Windows.Forms.Form
	{
		#region Event handlers

		/// <summary>
		/// Only marks the form dirty. Exceptions go to Logger.Log2Box rather than out of the event,
		/// the same as in every handler here.
		/// </summary>
		private void dtpLotwRDate_ValueChanged(object sender, System.EventArgs e)
		{
			try
			{
				setDirty();
			}
			catch (Exception ex)
			{
				Logger.Log2Box(ex);
			}
		}

		/// <summary>
		/// Marks the form dirty, then shows the LoTW sent-date picker and enables its set-date
		/// button only when the chosen status takes a date.
		/// </summary>
		private void cboLotwSent_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				// setDirty runs before the initialized test, so even a change made while
				// initialized is false marks the form dirty.
				setDirty();

				// Set button and date to invisible/visible/enabled depending on the entry
				if (initialized)
				{
					// sender is cast to ComboBox, so this handler only suits combo boxes.
					ComboBox cboTemp = (ComboBox)sender;
					DateTimePicker dtpTemp = dtpLotwSDate;
					Button bTemp = btnSetLotwSDate;
					// The status is built from the combo's SelectedIndex. Its IsDateApplicable
					// result drives both the picker's visibility and the button's enabled state.
					bool visible = new QslSentValue(cboTemp.SelectedIndex).IsDateApplicable();
					dtpTemp.Visible = visible;
					bTemp.Enabled = visible;
					
					// A date at or before Utilities.Year1900 counts as blank, so a newly shown
					// picker gets the current UTC date instead of that placeholder. A date already
					// set after it is left unchanged.
					if (visible && getDtpDateUtc(dtpTemp) <= Utilities.Year1900)
					{
						// The date is blank, so put in today's date
						setDtpDateUtc(dtpTemp, DateTime.UtcNow);
					}
				}
			}
			catch (Exception ex)
			{
				Logger.Log2Box(ex);
			}
		}

		private void dtpLotwSDate_ValueChanged(object sender, System.EventArgs e)
		{
			try
			{
				setDirty();
			}
			catch (Exception ex)
			{
				Logger.Log2Box(ex);
			}
		}

		/// <summary>
		/// Follows the LoTW-sent handler step by step, but acts on the Club Log upload date picker
		/// and its set-date button.
		/// </summary>
		private void cboClubLogUpload_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				setDirty();

				// Set button and date to invisible/visible/enabled depending on the entry
				if (initialized)
				{
					ComboBox cboTemp = (ComboBox)sender;
					DateTimePicker dtpTemp = dtpClubLogUploadDate;
					Button bTemp = btnSetClubLogUploadDate;
					bool visible = new QslSentValue(cboTemp.SelectedIndex).IsDateApplicable();
					dtpTemp.Visible = visible;
					bTemp.Enabled = visible;
					
					if (visible && getDtpDateUtc(dtpTemp) <= Utilities.Year1900)
					{
						// The date is blank, so put in today's date
						setDtpDateUtc(dtpTemp, DateTime.UtcNow);
					}
				}
			}
			catch (Exception ex)
			{
				Logger.Log2Box(ex);
			}
		}

		/// <summary>
		/// Only marks the form dirty.
		/// </summary>
		private void dtpClubLogUploadDate_ValueChanged(object sender, System.EventArgs e)
		{
			try
			{
				setDirty();
			}
			catch (Exception ex)
			{
				Logger.Log2Box(ex);
			}
		}

		/// <summary>
		/// Only marks the form dirty. No visibility or validation work depends on this combo.
		/// </summary>
		private void cboRsgbVhfContestsInclusion_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				setDirty();
			}
			catch (Exception ex)
			{
				Logger.Log2Box(ex);
			}
		}

		/// <summary>
		/// Maps the sending radio button to its group box and makes that box the only visible one
		/// in allGroupBoxes.
		/// </summary>
		private void rbShowFields_CheckedChanged(object sender, System.EventArgs e)
		{
			try
			{
				RadioButton rb = (RadioButton)sender;

				// If the sender matches none of the listed radio buttons, gbSelected stays null
				// and the loop hides every group box.
				GroupBox gbSelected = null;
				if (rb == rbShowFieldsFists)
					gbSelected = grpFieldsFists;
				else if (rb == rbShowFieldsMyStation)
					gbSelected = grpFieldsMyStation;
				else if (rb == rbShowFieldsQsl)
					gbSelected = grpFieldsQsl;
				else if (rb == rbShowFieldsSOTA)
					gbSelected = grpFieldsSOTA;
				else if (rb == rbShowFieldsEqsl)
					gbSelected = grpFieldsEqsl;
				else if (rb == rbShowFieldsClubLog)
					gbSelected = grpFieldsClubLog;
				else if (rb == rbShowFieldsLotw)
					gbSelected = grpFieldsLotw;
				else if (rb == rbShowFieldsRsgbVhfContest)
					gbSelected = grpFieldsRsgbVhfContest;

				foreach (GroupBox gb in allGroupBoxes)
				{
					bool show = gb == gbSelected;
					// Visible is written only when it differs, so unchanged boxes are not touched.
					if (gb.Visible != show) gb.Visible = show;
				}
			}
			catch (Exception ex)
			{
				Logger.Log2Box(ex);
			}
		}

		#endregion Event handlers


		#region Validating event handlers

		/// <summary>
		/// Runs every field validator in table order and returns true only when none set Cancel. On
		/// failure it shows a message box and may switch the displayed group box.
		/// </summary>
		private bool validateControls()
		{
			// The table is built on the first call and kept in validatingEvents, so later calls
			// reuse the same delegates.
			if (validatingEvents == null)
			{
				// The order of this array decides which error counts as first. That is the field
				// whose text goes in the message and whose group box is brought into view.
				validatingEvents = new validatingEvent[] 
			{
				new validatingEvent(this.dtpStartTime, new validating(this.dtpStartTime_Validating)),
				new validatingEvent(this.dtpEndTime, new validating(this.dtpEndTime_Validating)),
				new validatingEvent(this.txtCall, new validating(this.txtCall_Validating)),
				new validatingEvent(this.cboCountry, new validating(this.cboCountry_Validating)),
				new validatingEvent(this.txtSrx, new validating(this.txtSrx_Validating)),
				new validatingEvent(this.txtStx, new validating(this.txtStx_Validating)),
				new validatingEvent(this.cboState, new validating(this.cboState_Validating)),
				new validatingEvent(this.txtGridSquare, new validating(this.txtGridSquare_Validating)),
				new validatingEvent(this.txtRxPwr, new validating(this.txtRxPwr_Validating)),
				new validatingEvent(this.txtAge, new validating(this.txtAge_Validating)),
				new validatingEvent(this.cboMode, new validating(this.cboMode_Validating)),
				new validatingEvent(this.cboBand, new validating(this.cboBand_Validating)),
				new validatingEvent(this.txtFreq, new validating(this.txtFreq_Validating)),
				new validatingEvent(this.txtFistsMemberNo, new validating(this.txtFistsMemberNo_Validating)),
				new validatingEvent(this.txtFistsCcNo, new validating(this.txtFistsCcNo_Validating)),
				new validatingEvent(this.txtAreaCode, new validating(this.txtAreaCode_Validating)),
				new validatingEvent(this.txtStationCallsign, new validating(this.txtStationCallsign_Validating)),
				new validatingEvent(this.txtOwnerCallsign, new validating(this.txtOwnerCallsign_Validating)),
				new validatingEvent(this.txtOperator, new validating(this.txtOperator_Validating)),
				new validatingEvent(this.txtMyGridSquare, new validating(this.txtMyGridSquare_Validating)),
				new validatingEvent(this.txtTxPwr, new validating(this.txtTxPwr_Validating)),
				new validatingEvent(this.txtSOTARef, new validating(this.txtSOTARef_Validating)),
				new validatingEvent(this.txtMySOTARef, new validating(this.txtMySOTARef_Validating)),
				new validatingEvent(this.dtpQslRDate, new validating(this.dtpQslRDate_Validating)),
				new validatingEvent(this.dtpQslSDate, new validating(this.dtpQslSDate_Validating)),
				new validatingEvent(this.dtpEqslRDate, new validating(this.dtpEqslRDate_Validating)),
				new validatingEvent(this.dtpEqslSDate, new validating(this.dtpEqslSDate_Validating)),
				new validatingEvent(this.dtpLotwRDate, new validating(this.dtpLotwRDate_Validating)),
				new validatingEvent(this.dtpLotwSDate, new validating(this.dtpLotwSDate_Validating)),
				new validatingEvent(this.dtpClubLogUploadDate, new validating(this.dtpClubLogUploadDate_Validating))
				};
			}

			// One CancelEventArgs is shared by all validators. Cancel is reset to false before
			// each call so one field's failure does not carry over to the next.
			CancelEventArgs ce = new CancelEventArgs(false);
			Control firstErrorField = null;
			string firstErrorString = null;
			bool visibleErrorFound = false;
			foreach (validatingEvent ve in validatingEvents)
			{
				// Call the validating routine
				ce.Cancel = false;
				// Handlers are called directly with the control as sender. Any that prompt the
				// user, such as the end-time check, will prompt again on every call.
				ve.Handler(ve.Control, ce);
				if (ce.Cancel)
				{
					if (firstErrorField == null)
					{
						firstErrorField = ve.Control;
						// The message is read back from errorProvider, so it is whatever text the
						// failing validator just set.
						firstErrorString = errorProvider.GetError(ve.Control);
					}
					// Some validators check a radio button themselves on failure, and they do so
					// before this Visible test runs.
					if (ve.Control.Visible)
						visibleErrorFound = true;
				}
			}
			if (firstErrorField != null)
			{
				// If the bad field isn't visible we need to switch to the right groupbox display
				if (!visibleErrorFound)
				{
					// Find the groupbox of the first error field
					GroupBox gb = firstErrorField.Parent as GroupBox;
					// Fields nested one container deep are looked up through their grandparent.
					// Deeper nesting leaves gb null and no radio button is checked.
					if (gb == null)
						gb = firstErrorField.Parent.Parent as GroupBox;
					// allGroupBoxes and allGroupBoxRadioButtons are matched by index. The radio
					// button at the group box's index is the one rbShowFields_CheckedChanged maps
					// to that box.
					for (int i = 0; i < allGroupBoxes.Length; i++)
					{
						if (gb == allGroupBoxes[i])
						{
							allGroupBoxRadioButtons[i].Checked = true;
							break;
						}
					}
				}

				// The first error's text is appended only when it is non-empty.
				MessageBoxEx.Show(this, "One or more fields contain invalid values.\r\n\r\nPlease hover your mouse pointer over the red dots for more information." +
						(string.IsNullOrEmpty(firstErrorString) ? string.Empty : "\r\n\r\n(First error: \"" + firstErrorString + "\")"),
						"Invalid logbook fields",
						MessageBoxButtons.OK,
						MessageBoxIcon.Exclamation);
			}

			// True means every validator left Cancel false.
			return firstErrorField == null;
		}

		/// <summary>
		/// Rejects a start time more than t10Minutes after the current UTC time, with the current
		/// time cut to whole seconds. Anything at or before that limit clears the error.
		/// </summary>
		private void dtpStartTime_Validating(object sender, CancelEventArgs e)
		{
			try
			{
				DateTime startUtc = getDtpStartTimeUtc();

				// Be somewhat forgiving, but no QSOs from the future
				if (startUtc > getUtcNowWholeSeconds().Add(t10Minutes))
				{
					errorProvider.SetError((Control)sender, "Start time cannot be in the future");
					e.Cancel = true;
				}
				else
					errorProvider.SetError((Control)sender, string.Empty);
			}
			catch (Exception ex)
			{
				Logger.Log2Box(ex);
			}
		}

		/// <summary>
		/// Prompts only when the QSO lasts more than 4 hours. For example, 10:00 to 14:30 is 4.5
		/// hours and asks, while exactly 4.0 hours does not. Answering No marks the field invalid,
		/// and answering Yes clears the error.
		/// </summary>
		private void dtpEndTime_Validating(object sender, CancelEventArgs e)
		{
			try
			{
				// Only pop up the question if it really is unusually long
				if ((getDtpAbsoluteEndTimeUtc() - getDtpStartTimeUtc()).TotalHours > 4.0)
				{
					// Button2 (No) is the default, so pressing Enter rejects the long duration.
					if (MessageBoxEx.Show(this, "The QSO is longer than 4 hours.  Is this correct?", "Very long QSO",
						MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2)
						== DialogResult.No)
					{
						errorProvider.SetError((Control)sender, "QSO is longer than 4 hours");
						e.Cancel = true;
					}
					else
						errorProvider.SetError((Control)sender, string.Empty);
				}
				else
					errorProvider.SetError((Control)sender, string.Empty);
			}
			catch (Exception ex)
			{
				Logger.Log2Box(ex);
			}
		}

		/// <summary>
		/// An empty callsign is tested before IsValidCallsign so the user gets a separate message
		/// for a missing value.
		/// </summary>
		private void txtCall_Validating(object sender, CancelEventArgs e)
		{
			try
			{
				if (txtCall.Text.Length == 0)
				{
					errorProvider.SetError((Control)sender, "Callsign must be supplied");
					e.Cancel = true;
				}
				else if (!Utilities.IsValidCallsign(txtCall.Text))
				{
					errorProvider.SetError((Control)sender, "Callsign contains invalid characters");
					e.Cancel = true;
				}
				else
					errorProvider.SetError((Control)sender, string.Empty);
			}
			catch (Exception ex)
			{
				Logger.Log2Box(ex);
			}
		}

		private void txtRstRcvd_Validating(object sender, CancelEventArgs e)
		{
			try
			{
				// Not supported
				throw new NotSupportedException();
			}
			catch (Exception ex)
			{
				Logger.Log2Box(ex);
			}
		}

		/// <summary>
		/// An empty received serial is allowed. Otherwise the text must parse as a 32-bit int, so
		/// "12.5" or a value beyond Int32 range fails, while "007" passes.
		/// </summary>
		private void txtSrx_Validating(object sender, CancelEventArgs e)
		{
			try
			{
				int i;
				if (txtSrx.Text.Length > 0 && !int.TryParse(txtSrx.Text, out i))
				{
					errorProvider.SetError((Control)sender, "Received serial number must be digits with no decimal point");
					e.Cancel = true;
				}
				else
					errorProvider.SetError((Control)sender, string.Empty);
			}
			catch (Exception ex)
			{
				Logger.Log2Box(ex);
			}
		}

		private void txtSrxString_Validating(object sender, CancelEventArgs e)
		{
			try
			{
				// Not supported
				throw new NotSupportedException();
			}
			catch (Exception ex)
			{
				Logger.Log2Box(ex);
			}
		}

		private void txtRstSent_Validating(object sender, CancelEventArgs e)
		{
			try
			{
				// Not used
				throw new NotSupportedException();
			}
			catch (Exception ex)
			{
				Logger.Log2Box(ex);
			}
		}

		/// <summary>
		/// Same rule as the received serial: empty passes, otherwise the text must parse as an int.
		/// </summary>
		private void txtStx_Validating(object sender, CancelEventArgs e)
		{
			try
			{
				int i;
				if (txtStx.Text.Length > 0 && !int.TryParse(txtStx.Text, out i))
				{
					errorProvider.SetError((Control)sender, "Transmitted serial number must be digits with no decimal point");
					e.Cancel = true;
				}
				else
					errorProvider.SetError((Control)sender, string.Empty);
			}
			catch (Exception ex)
			{
				Logger.Log2Box(ex);
			}
		}
		
		private void txtName_Validating(object sender, CancelEventArgs e)
		{
			try
			{
				// Not supported
				throw new NotSupportedException();
			}
			catch (Exception ex)
			{
				Logger.Log2Box(ex);
			}
		}

		private void txtQth_Validating(object sender, CancelEventArgs e)
		{
			try
			{
				// Not supported
				throw new NotSupportedException();
			}
			catch (Exception ex)
			{
				Logger.Log2Box(ex);
			}
		}

		private void txtCnty_Validating(object sender, CancelEventArgs e)
		{
			try
			{
				// Not supported
				throw new NotSupportedException();
			}
			catch (Exception ex)
			{
				Logger.Log2Box(ex);
			}
		}
		
		/// <summary>
		/// An empty locator is allowed. Any other text must pass Utilities.IsValidLocator.
		/// </summary>
		private void txtGridSquare_Validating(object sender, CancelEventArgs e)
		{
			try
			{
				if (txtGridSquare.Text.Length > 0 && !Utilities.IsValidLocator(txtGridSquare.Text))
				{
					errorProvider.SetError((Control)sender, "Locator must be between 2 to 8 characters, with alternating pairs of letters and numbers");
					e.Cancel = true;
				}
				else
					errorProvider.SetError((Control)sender, string.Empty);
			}
			catch (Exception ex)
			{
				Logger.Log2Box(ex);
			}
		}
		
		private void cboState_Validating(object sender, CancelEventArgs e)
		{
			try
			{
			}
			catch (Exception ex)
			{
				Logger.Log2Box(ex);
			}
		}

		/// <summary>
		/// SelectedIndex is below zero when nothing is chosen or the typed text matches no list
		/// item, and both cases are errors.
		/// </summary>
		private void cboCountry_Validating(object sender, CancelEventArgs e)
		{
			try
			{
				if (cboCountry.SelectedIndex < 0)
				{
					errorProvider.SetError((Control)sender, "Country must be set to one of the items in the list");
					e.Cancel = true;
				}
				else
					errorProvider.SetError((Control)sender, string.Empty);
			}
			catch (Exception ex)
			{
				Logger.Log2Box(ex);
			}
		}

		private void txtComment_Validating(object sender, CancelEventArgs e)
		{
			try
			{
				// Not supported
				throw new NotSupportedException();
			}
			catch (Exception ex)
			{
				Logger.Log2Box(ex);
			}
		}
		
		/// <summary>
		/// Only the mode combo's SelectedIndex is checked: below zero is an error.
		/// </summary>
		private void cboMode_Validating(object sender, CancelEventArgs e)
		{
			try
			{
				if (cboMode.SelectedIndex < 0)
				{
					errorProvider.SetError((Control)sender, "Mode must be set to one of the items in the list");
					e.Cancel = true;
				}
				else
					errorProvider.SetError((Control)sender, string.Empty);
			}
			catch (Exception ex)
			{
				Logger.Log2Box(ex);
			}
		}
		
		/// <summary>
		/// The band is required. Its selection is also read by txtFreq_Validating.
		/// </summary>
		private void cboBand_Validating(object sender, CancelEventArgs e)
		{
			try
			{
				if (cboBand.SelectedIndex < 0)
				{
					errorProvider.SetError((Control)sender, "Band must be set to one of the items in the list");
					e.Cancel = true;
				}
				else
					errorProvider.SetError((Control)sender, string.Empty);
			}
			catch (Exception ex)
			{
				Logger.Log2Box(ex);
			}
		}

		/// <summary>
		/// An empty frequency passes. Otherwise it must parse as a double in the current culture
		/// and fit the selected band according to Utilities.ValidateFreqBand.
		/// </summary>
		private void txtFreq_Validating(object sender, CancelEventArgs e)
		{
			try
			{
				double d;
				bool bOk = true;
				// Each failing branch sets its own error text and clears bOk. The single test
				// below then sets Cancel, or clears the error when both checks passed.
				if (txtFreq.Text.Length > 0)
				{
					if (!double.TryParse(txtFreq.Text, out d))
					{
						errorProvider.SetError((Control)sender, "Frequency must be a valid positive number");
						bOk = false;
					}
					else
					{
						// With no band selected, an empty band name is passed, and
						// ValidateFreqBand decides whether any frequency fits it.
						string sBand = (cboBand.SelectedIndex >= 0 ? cboBand.SelectedItem.ToString() : string.Empty);
						if (!Utilities.ValidateFreqBand(sBand, d))
						{
							errorProvider.SetError((Control)sender, "Frequency must be valid for the Band selected above");
							bOk = false;
						}
					}
				}
				if (!bOk)
					e.Cancel = true;
				else
					errorProvider.SetError((Control)sender, string.Empty);
			}
			catch (Exception ex)
			{
				Logger.Log2Box(ex);
			}
		}

		/// <summary>
		/// An empty value passes. Otherwise Utilities.IsValidPowerCurrentLocale decides, parsing
		/// with the current locale's number format.
		/// </summary>
		private void txtRxPwr_Validating(object sender, CancelEventArgs e)
		{
			try
			{
				if (txtRxPwr.Text.Length > 0 && !Utilities.IsValidPowerCurrentLocale(txtRxPwr.Text))
				{
					errorProvider.SetError((Control)sender, "Power Rcvd must be a number greater than 0 and no more than " + 10000);
					e.Cancel = true;
				}
				else
					errorProvider.SetError((Control)sender, string.Empty);
			}
			catch (Exception ex)
			{
				Logger.Log2Box(ex);
			}
		}

		/// <summary>
		/// An empty age passes. Otherwise Utilities.IsValidAge decides whether the value is
		/// accepted.
		/// </summary>
		private void txtAge_Validating(object sender, CancelEventArgs e)
		{
			try
			{
				if (txtAge.Text.Length > 0 && !Utilities.IsValidAge(txtAge.Text))
				{
					errorProvider.SetError((Control)sender, string.Format("Age must be greater than {0} and less than {1}", 1, 120));
					e.Cancel = true;
				}
				else
					errorProvider.SetError((Control)sender, string.Empty);
			}
			catch (Exception ex)
			{
				Logger.Log2Box(ex);
			}
		}
		
		/// <summary>
		/// On failure this also selects the FISTS radio button, so the field's group can be shown
		/// even when the field is checked from validateControls.
		/// </summary>
		private void txtFistsMemberNo_Validating(object sender, CancelEventArgs e)
		{
			try
			{
				if (txtFistsMemberNo.Text.Length > 0 && !Utilities.IsValidFistsMemberNo(txtFistsMemberNo.Text))
				{
					errorProvider.SetError((Control)sender, "FISTS member number is not valid");
					// The radio button is set only when not already checked, so it is not set
					// again needlessly.
					if (!rbShowFieldsFists.Checked)
						rbShowFieldsFists.Checked = true;
					e.Cancel = true;
				}
				else
					errorProvider.SetError((Control)sender, string.Empty);
			}
			catch (Exception ex)
			{
				Logger.Log2Box(ex);
			}
		}
		
		/// <summary>
		/// Same pattern as the member number: empty passes, and failure brings up the FISTS group.
		/// </summary>
		private void txtFistsCcNo_Validating(object sender, CancelEventArgs e)
		{
			try
			{
				if (txtFistsCcNo.Text.Length > 0 && !Utilities.IsValidFistsCcNo(txtFistsCcNo.Text))
				{
					errorProvider.SetError((Control)sender, "FISTS CC (Century Certificate) number is not valid");
					if (!rbShowFieldsFists.Checked)
						rbShowFieldsFists.Checked = true;
					e.Cancel = true;
				}
				else
					errorProvider.SetError((Control)sender, string.Empty);
			}
			catch (Exception ex)
			{
				Logger.Log2Box(ex);
			}
		}
		
		
		/// <summary>
		/// Same pattern: an empty area code passes, and an invalid one selects the FISTS radio
		/// button.
		/// </summary>
		private void txtAreaCode_Validating(object sender, CancelEventArgs e)
		{
			try
			{
				if (txtAreaCode.Text.Length > 0 && !Utilities.IsValidAreaCode(txtAreaCode.Text))
				{
					errorProvider.SetError((Control)sender, "Telephone area code is not valid");
					if (!rbShowFieldsFists.Checked)
						rbShowFieldsFists.Checked = true;
					e.Cancel = true;
				}
				else
					errorProvider.SetError((Control)sender, string.Empty);
			}
			catch (Exception ex)
			{
				Logger.Log2Box(ex);
			}
		}
		
		private void txtEucwClubName_Validating(object sender, CancelEventArgs e)
		{
			try
			{
				// Not supported
				throw new NotSupportedException();
			}
			catch (Exception ex)
			{
				Logger.Log2Box(ex);
			}
		}

		private void txtEucwClubMemberNo_Validating(object sender, CancelEventArgs e)
		{
			try
			{
				// Not supported
				throw new NotSupportedException();
			}
			catch (Exception ex)
			{
				Logger.Log2Box(ex);
			}
		}

		private void cboFistsAwardsInclusion_Validating(object sender, CancelEventArgs e)
		{
			try
			{
				// Not supported
				throw new NotSupportedException();
			}
			catch (Exception ex)
			{
				Logger.Log2Box(ex);
			}
		}

		private void cboFistsActivitiesInclusion_Validating(object sender, CancelEventArgs e)
		{
			try
			{
				// Not supported
				throw new NotSupportedException();
			}
			catch (Exception ex)
			{
				Logger.Log2Box(ex);
			}
		}

		/// <summary>
		/// Empty passes. A callsign that fails Utilities.IsValidCallsign sets the error and selects
		/// the My Station radio button.
		/// </summary>
		private void txtStationCallsign_Validating(object sender, CancelEventArgs e)
		{
			try
			{
				if (txtStationCallsign.Text.Length > 0 && !Utilities.IsValidCallsign(txtStationCallsign.Text))
				{
					errorProvider.SetError((Control)sender, "Station Callsign contains invalid characters");
					if (!rbShowFieldsMyStation.Checked)
						rbShowFieldsMyStation.Checked = true;
					e.Cancel = true;
				}
				else
					errorProvider.SetError((Control)sender, string.Empty);
			}
			catch (Exception ex)
			{
				Logger.Log2Box(ex);
			}
		}

		/// <summary>
		/// Same check and group switch as the station callsign, applied to the owner callsign.
		/// </summary>
		private void txtOwnerCallsign_Validating(object sender, CancelEventArgs e)
		{
			try
			{
				if (txtOwnerCallsign.Text.Length > 0 && !Utilities.IsValidCallsign(txtOwnerCallsign.Text))
				{
					errorProvider.SetError((Control)sender, "Owner Callsign contains invalid characters");
					if (!rbShowFieldsMyStation.Checked)
						rbShowFieldsMyStation.Checked = true;
					e.Cancel = true;
				}
				else
					errorProvider.SetError((Control)sender, string.Empty);
			}
			catch (Exception ex)
			{
				Logger.Log2Box(ex);
			}
		}

		/// <summary>
		/// Same check and group switch as the station callsign, applied to the operator field.
		/// </summary>
		private void txtOperator_Validating(object sender, CancelEventArgs e)
		{
			try
			{
				if (txtOperator.Text.Length > 0 && !Utilities.IsValidCallsign(txtOperator.Text))
				{
					errorProvider.SetError((Control)sender, "Operator Callsign contains invalid characters");
					if (!rbShowFieldsMyStation.Checked)
						rbShowFieldsMyStation.Checked = true;
					e.Cancel = true;
				}
				else
					errorProvider.SetError((Control)sender, string.Empty);
			}
			catch (Exception ex)
			{
				Logger.Log2Box(ex);
			}
		}

		private void cboMyCountry_Validating(object sender, CancelEventArgs e)
		{
			try
			{
				// Not supported
				throw new NotSupportedException();
			}
			catch (Exception ex)
			{
				Logger.Log2Box(ex);
			}
		}
		
		/// <summary>
		/// Same locator rule as the other station's grid square. On failure it also selects the My
		/// Station radio button.
		/// </summary>
		private void txtMyGridSquare_Validating(object sender, CancelEventArgs e)
		{
			try
			{
				if (txtMyGridSquare.Text.Length > 0 && !Utilities.IsValidLocator(txtMyGridSquare.Text))
				{
					errorProvider.SetError((Control)sender, "My Locator must be between 2 to 8 characters, with alternating pairs of letters and numbers");
					if (!rbShowFieldsMyStation.Checked)
						rbShowFieldsMyStation.Checked = true;
					e.Cancel = true;
				}
				else
					errorProvider.SetError((Control)sender, string.Empty);
			}
			catch (Exception ex)
			{
				Logger.Log2Box(ex);
			}
		}
		
		/// <summary>
		/// Same power check as Power Rcvd. On failure it also switches to the My Station group.
		/// </summary>
		private void txtTxPwr_Validating(object sender, CancelEventArgs e)
		{
			try
			{
				if (txtTxPwr.Text.Length > 0 && !Utilities.IsValidPowerCurrentLocale(txtTxPwr.Text))
				{
					errorProvider.SetError((Control)sender, "My Power must be a number greater than 0 and no more than " + 10000);
					if (!rbShowFieldsMyStation.Checked)
						rbShowFieldsMyStation.Checked = true;
					e.Cancel = true;
				}
				else
					errorProvider.SetError((Control)sender, string.Empty);
			}
			catch (Exception ex)
			{
				Logger.Log2Box(ex);
			}
		}

		/// <summary>
		/// A reference is rejected when AdifSotaRef.StringToDb returns an empty string for
		/// non-empty input. On failure the SOTA radio button is selected.
		/// </summary>
		private void txtSOTARef_Validating(object sender, CancelEventArgs e)
		{
			try
			{
				if (txtSOTARef.Text.Length > 0 && AdifSotaRef.StringToDb(txtSOTARef.Text).Length == 0)
				{
					errorProvider.SetError((Control)sender, "SOTA must have a prefix followed by followed by a SOTA reference, e.g. W2/WE-003 or G/LD-003");
					if (!rbShowFieldsSOTA.Checked)
						rbShowFieldsSOTA.Checked = true;
					e.Cancel = true;
				}
				else
					errorProvider.SetError((Control)sender, string.Empty);
			}
			catch (Exception ex)
			{
				Logger.Log2Box(ex);
			}
		}

		/// <summary>
		/// Same rule as the other station's SOTA reference, applied to this station's reference.
		/// </summary>
		private void txtMySOTARef_Validating(object sender, CancelEventArgs e)
		{
			try
			{
				if (txtMySOTARef.Text.Length > 0 && AdifSotaRef.StringToDb(txtMySOTARef.Text).Length == 0)
				{
					errorProvider.SetError((Control)sender, "My SOTA must have a prefix followed by followed by a SOTA reference, e.g. W2/WE-003 or G/LD-003");
					if (!rbShowFieldsSOTA.Checked)
						rbShowFieldsSOTA.Checked = true;
					e.Cancel = true;
				}
				else
					errorProvider.SetError((Control)sender, string.Empty);
			}
			catch (Exception ex)
			{
				Logger.Log2Box(ex);
			}
		}

		/// <summary>
		/// Checked only when the paper QSL received status takes a date. The picker date must not
		/// be before the QSO start's calendar day.
		/// </summary>
		private void dtpQslRDate_Validating(object sender, CancelEventArgs e)
		{
			try
			{
				ComboBox cboTemp = cboQslRcvd;
				DateTimePicker dtpTemp = (DateTimePicker)sender;
				// Comparing against .Date (midnight of the start day) lets a date on the QSO's own
				// day pass, whatever its time of day.
				if (new QslRcvdValue(cboTemp.SelectedIndex).IsDateApplicable()
					&& getDtpDateUtc(dtpTemp) < getDtpStartTimeUtc().Date)
				{
					// Can't have received the QSL card before the QSO took place!
					errorProvider.SetError((Control)dtpTemp, "QSL Received Date cannot be earlier than the QSO start date");
					e.Cancel = true;
				}
				else
					errorProvider.SetError((Control)dtpTemp, string.Empty);
			}
			catch (Exception ex)
			{
				Logger.Log2Box(ex);
			}
		}

		/// <summary>
		/// Same rule as the received date, but the date is applicable according to the sent status,
		/// QslSentValue.
		/// </summary>
		private void dtpQslSDate_Validating(object sender, CancelEventArgs e)
		{
			try
			{
				ComboBox cboTemp = cboQslSent;
				DateTimePicker dtpTemp = (DateTimePicker)sender;
				if (new QslSentValue(cboTemp.SelectedIndex).IsDateApplicable()
					&& getDtpDateUtc(dtpTemp) < getDtpStartTimeUtc().Date)
				{
					// Can't have sent the QSL card before the QSO took place!
					errorProvider.SetError((Control)dtpTemp, "QSL Sent Date cannot be earlier than the QSO start date");
					e.Cancel = true;
				}
				else
					errorProvider.SetError((Control)dtpTemp, string.Empty);
			}
			catch (Exception ex)
			{
				Logger.Log2Box(ex);
			}
		}
		
		/// <summary>
		/// eQSL received date: applicable per QslRcvdValue of cboEqslRcvd, and it must be on or
		/// after the QSO start day.
		/// </summary>
		private void dtpEqslRDate_Validating(object sender, CancelEventArgs e)
		{
			try
			{
				ComboBox cboTemp = cboEqslRcvd;
				DateTimePicker dtpTemp = (DateTimePicker)sender;
				if (new QslRcvdValue(cboTemp.SelectedIndex).IsDateApplicable()
					&& getDtpDateUtc(dtpTemp) < getDtpStartTimeUtc().Date)
				{
					// Can't have received the QSL card before the QSO took place!
					errorProvider.SetError((Control)dtpTemp, "eQSL Received Date cannot be earlier than the QSO start date");
					e.Cancel = true;
				}
				else
					errorProvider.SetError((Control)dtpTemp, string.Empty);
			}
			catch (Exception ex)
			{
				Logger.Log2Box(ex);
			}
		}
		
		/// <summary>
		/// eQSL sent date: applicable per QslSentValue of cboEqslSent, and it must be on or after
		/// the QSO start day.
		/// </summary>
		private void dtpEqslSDate_Validating(object sender, CancelEventArgs e)
		{
			try
			{
				ComboBox cboTemp = cboEqslSent;
				DateTimePicker dtpTemp = (DateTimePicker)sender;
				if (new QslSentValue(cboTemp.SelectedIndex).IsDateApplicable()
					&& getDtpDateUtc(dtpTemp) < getDtpStartTimeUtc().Date)
				{
					// Can't have sent the QSL card before the QSO took place!
					errorProvider.SetError((Control)dtpTemp, "eQSL Sent Date cannot be earlier than the QSO start date");
					e.Cancel = true;
				}
				else
					errorProvider.SetError((Control)dtpTemp, string.Empty);
			}
			catch (Exception ex)
			{
				Logger.Log2Box(ex);
			}
		}
		
		/// <summary>
		/// LoTW received date: applicable per QslRcvdValue of cboLotwRcvd, and it must be on or
		/// after the QSO start day.
		/// </summary>
		private void dtpLotwRDate_Validating(object sender, CancelEventArgs e)
		{
			try
			{
				ComboBox cboTemp = cboLotwRcvd;
				DateTimePicker dtpTemp = (DateTimePicker)sender;
				if (new QslRcvdValue(cboTemp.SelectedIndex).IsDateApplicable() 
					&& getDtpDateUtc(dtpTemp) < getDtpStartTimeUtc().Date)
				{
					// Can't have received the QSL card before the QSO took place!
					errorProvider.SetError((Control)dtpTemp, "LoTW Received Date cannot be earlier than the QSO start date");
					e.Cancel = true;
				}
				else
					errorProvider.SetError((Control)dtpTemp, string.Empty);
			}
			catch (Exception ex)
			{
				Logger.Log2Box(ex);
			}
		}
		
		/// <summary>
		/// LoTW sent date: applicable per cboLotwSent, the same combo whose change handler shows or
		/// hides this picker.
		/// </summary>
		private void dtpLotwSDate_Validating(object sender, CancelEventArgs e)
		{
			try
			{
				ComboBox cboTemp = cboLotwSent;
				DateTimePicker dtpTemp = (DateTimePicker)sender;
				if (new QslSentValue(cboTemp.SelectedIndex).IsDateApplicable()
					&& getDtpDateUtc(dtpTemp) < getDtpStartTimeUtc().Date)
				{
					// Can't have sent the QSL card before the QSO took place!
					errorProvider.SetError((Control)dtpTemp, "LoTW Sent Date cannot be earlier than the QSO start date");
					e.Cancel = true;
				}
				else
					errorProvider.SetError((Control)dtpTemp, string.Empty);
			}
			catch (Exception ex)
			{
				Logger.Log2Box(ex);
			}
		}
		
		#endregion Validating event handlers
	}
}

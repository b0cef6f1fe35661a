/*
 * Handles the new-QSO form's status, field-group and validation events. Changing a QSL, eQSL, LoTW
 * or Club Log status combo box marks the form dirty. Once initialized is set, it also shows or
 * hides the matching date picker and set-date button, depending on whether the chosen status
 * carries a date. The field-group radio buttons show only the group box that matches the sender.
 * validateControls runs a cached table of Validating handlers in a fixed order against one shared
 * CancelEventArgs. When any handler fails, it brings the first failing control's group into view
 * and reports that control's error text.
 */
using AdifUtilities;
using ControlLibrary;
using System;
using System.Windows.Forms;

namespace QuavaVan
{
    public partial class NewQso : Form
    {
        #region Combo Box Events

        /// <summary>
        /// Reacts to a new eQSL received status. SetDirty runs before the initialized test, so
        /// selection changes made while the form is still being set up also reach it. The date
        /// controls are only adjusted once initialized is true. QslRcvdValue decides from the
        /// selected index whether the status carries a date. If it does, the picker is shown, its
        /// button is enabled, and a picker still at or before Utilities.Year1900 is moved to the
        /// current UTC time.
        /// </summary>
        private void cboEqslRcvd_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                SetDirty();
                if (initialized)
                {
                    var comboBox = (ComboBox) sender;
                    DateTimePicker dateTimePicker = dtpEqslRDate;
                    Button button = btnSetEqslRDate;
                    // One flag drives both the picker's visibility and the set-date button, so the
                    // two never disagree after a status change.
                    bool visible = new QslRcvdValue(comboBox.SelectedIndex).IsDateApplicable();
                    dateTimePicker.Visible = visible;
                    button.Enabled = visible;
                    // The comparison uses <=, so a picker holding exactly Utilities.Year1900
                    // counts as unset and gets today. A picker already holding any later date
                    // keeps it, so switching statuses back and forth does not overwrite a date the
                    // user entered.
                    if (visible && GetDtpDateUtc(dateTimePicker) <= Utilities.Year1900)
                        SetDtpDateUtc(dateTimePicker, DateTime.UtcNow);
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and swallowed, so a failure here never stops the combo box
                // change from taking effect.
                Logger.Log2Box(ex);
            }
        }

        /// <summary>
        /// Any change to the eQSL received date marks the form dirty. This includes the automatic
        /// seeding done by the status handler above.
        /// </summary>
        private void dtpEqslRDate_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                SetDirty();
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        /// <summary>
        /// Reacts to a new eQSL sent status in the same way, using QslSentValue instead of
        /// QslRcvdValue to decide whether a date applies. The sent date picker and its button
        /// follow that decision. An unset picker (at or before Utilities.Year1900) is filled with
        /// the current UTC time when it becomes visible.
        /// </summary>
        private void cboEqslSent_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                SetDirty();
                if (initialized)
                {
                    var comboBox = (ComboBox) sender;
                    DateTimePicker dateTimePicker = dtpEqslSDate;
                    Button button = btnSetEqslSDate;
                    bool visible = new QslSentValue(comboBox.SelectedIndex).IsDateApplicable();
                    dateTimePicker.Visible = visible;
                    button.Enabled = visible;
                    // A hidden picker keeps whatever value it had. It is only replaced when it
                    // becomes visible while still unset.
                    if (visible && GetDtpDateUtc(dateTimePicker) <= Utilities.Year1900)
                        SetDtpDateUtc(dateTimePicker, DateTime.UtcNow);
                }
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        /// <summary>
        /// Marks the form dirty whenever the eQSL sent date changes, whether by the user or by the
        /// seeding in cboEqslSent_SelectedIndexChanged.
        /// </summary>
        private void dtpEqslSDate_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                SetDirty();
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        /// <summary>
        /// Handles the LoTW received status with the same rules as the eQSL received status.
        /// QslRcvdValue decides whether a date applies, and the LoTW received picker and button are
        /// shown or hidden to match. An unset picker is filled with now.
        /// </summary>
        private void cboLotwRcvd_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                SetDirty();
                if (initialized)
                {
                    var comboBox = (ComboBox) sender;
                    DateTimePicker dateTimePicker = dtpLotwRDate;
                    Button button = btnSetLotwRDate;
                    bool visible = new QslRcvdValue(comboBox.SelectedIndex).IsDateApplicable();
                    dateTimePicker.Visible = visible;
                    button.Enabled = visible;
                    if (visible && GetDtpDateUtc(dateTimePicker) <= Utilities.Year1900)
                        SetDtpDateUtc(dateTimePicker, DateTime.UtcNow);
                }
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        /// <summary>
        /// Marks the form dirty when the LoTW received date changes.
        /// </summary>
        private void dtpLotwRDate_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                SetDirty();
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        /// <summary>
        /// Handles the LoTW sent status. QslSentValue decides whether a date applies, and an unset
        /// LoTW sent picker is seeded with the current UTC time on becoming visible.
        /// </summary>
        private void cboLotwSent_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                SetDirty();
                if (initialized)
                {
                    var comboBox = (ComboBox) sender;
                    DateTimePicker dateTimePicker = dtpLotwSDate;
                    Button button = btnSetLotwSDate;
                    bool visible = new QslSentValue(comboBox.SelectedIndex).IsDateApplicable();
                    dateTimePicker.Visible = visible;
                    button.Enabled = visible;
                    if (visible && GetDtpDateUtc(dateTimePicker) <= Utilities.Year1900)
                        SetDtpDateUtc(dateTimePicker, DateTime.UtcNow);
                }
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        /// <summary>
        /// Marks the form dirty when the LoTW sent date changes.
        /// </summary>
        private void dtpLotwSDate_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                SetDirty();
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        /// <summary>
        /// Handles the Club Log upload status. It follows the same show, enable and seed pattern as
        /// the QSL status handlers, but with ClubLogUploadValue deciding whether the date applies.
        /// </summary>
        private void cboClubLogUpload_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                SetDirty();
                if (initialized)
                {
                    var comboBox = (ComboBox) sender;
                    DateTimePicker dateTimePicker = dtpClubLogUploadDate;
                    Button button = btnSetClubLogUploadDate;
                    // The Club Log upload status uses its own value set (N, Y, M).
                    bool visible = new ClubLogUploadValue(comboBox.SelectedIndex).IsDateApplicable();
                    dateTimePicker.Visible = visible;
                    button.Enabled = visible;
                    if (visible && GetDtpDateUtc(dateTimePicker) <= Utilities.Year1900)
                        SetDtpDateUtc(dateTimePicker, DateTime.UtcNow);
                }
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        /// <summary>
        /// Marks the form dirty when the Club Log upload date changes.
        /// </summary>
        private void dtpClubLogUploadDate_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                SetDirty();
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        /// <summary>
        /// This status has no date picker attached, so a change only marks the form dirty.
        /// </summary>
        private void cboRsgbVhfContestsInclusion_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                SetDirty();
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        #endregion Combo Box Events

        #region Menu Tab Events

        /// <summary>
        /// Switches the visible field group. The sender is matched by reference against each
        /// show-fields radio button to find its group box. Every group in allGroupBoxes is then
        /// hidden except that one. A sender that matches none of the buttons leaves
        /// selectedGroupBox null, which hides every group. Validation handlers and validateControls
        /// also drive this method, by setting a radio button's Checked to bring a failing field
        /// into view.
        /// </summary>
        private void rbShowFields_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                var radioButton = (RadioButton) sender;
                GroupBox selectedGroupBox = null;
                if (ReferenceEquals(radioButton, rbShowFieldsFists))
                    selectedGroupBox = grpFieldsFists;
                else if (ReferenceEquals(radioButton, rbShowFieldsMyStation))
                    selectedGroupBox = grpFieldsMyStation;
                else if (ReferenceEquals(radioButton, rbShowFieldsQsl))
                    selectedGroupBox = grpFieldsQsl;
                else if (ReferenceEquals(radioButton, rbShowFieldsSOTA))
                    selectedGroupBox = grpFieldsSOTA;
                else if (ReferenceEquals(radioButton, rbShowFieldsEqsl))
                    selectedGroupBox = grpFieldsEqsl;
                else if (ReferenceEquals(radioButton, rbShowFieldsClubLog))
                    selectedGroupBox = grpFieldsClubLog;
                else if (ReferenceEquals(radioButton, rbShowFieldsLotw))
                    selectedGroupBox = grpFieldsLotw;
                else if (ReferenceEquals(radioButton, rbShowFieldsRsgbVhfContest))
                    selectedGroupBox = grpFieldsRsgbVhfContest;

                foreach (GroupBox groupBox in allGroupBoxes)
                {
                    bool makeVisible = ReferenceEquals(groupBox, selectedGroupBox);
                    // Visible is only assigned when it differs from the wanted state, so groups
                    // already shown or hidden are left untouched.
                    if (groupBox.Visible != makeVisible)
                        groupBox.Visible = makeVisible;
                }
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        #endregion Menu Tab Events

        #region Validation Events

        /// <summary>
        /// Validate all the controls on the form by raising the Validating event on each.
        /// The return value is an indication of whether all validations passed.
        /// </summary>
        /// <returns>True if the controel validation events all passed OK, false if any of them signalled a problem</returns>
        private bool validateControls()
        {
            // First time through, build the series of items to be validated
            if (validatingEvents == null)
            {
                // The table is built once and reused on later calls. Its order is the order in
                // which handlers run. It therefore decides which failure counts as first and is
                // quoted in the message box. For example, if both txtCall and txtFreq fail, the
                // quoted error is the callsign one. It also decides when the long-QSO question
                // from dtpEndTime_Validating appears: second, before any other field is checked.
                validatingEvents = new[]
                {
                    new validatingEvent(dtpStartTime,       dtpStartTime_Validating),
                    new validatingEvent(dtpEndTime,         dtpEndTime_Validating),
                    new validatingEvent(txtCall,            txtCall_Validating),
                    new validatingEvent(cboCountry,         cboCountry_Validating),
                    new validatingEvent(txtSrx,             txtSrx_Validating),
                    new validatingEvent(txtStx,             txtStx_Validating),
                    new validatingEvent(cboState,           cboState_Validating),
                    new validatingEvent(txtGridSquare,      txtGridSquare_Validating),
                    new validatingEvent(txtRxPwr,           txtRxPwr_Validating),
                    new validatingEvent(txtAge,             txtAge_Validating),

                    new validatingEvent(cboMode,            cboMode_Validating),
                    new validatingEvent(cboBand,            cboBand_Validating),
                    new validatingEvent(txtFreq,            txtFreq_Validating),

                    new validatingEvent(txtFistsMemberNo,   txtFistsMemberNo_Validating),
                    new validatingEvent(txtFistsCcNo,       txtFistsCcNo_Validating),
                    new validatingEvent(txtAreaCode,             txtAreaCode_Validating),

                    new validatingEvent(txtStationCallsign, txtStationCallsign_Validating),
                    new validatingEvent(txtOwnerCallsign,   txtOwnerCallsign_Validating),
                    new validatingEvent(txtOperator,        txtOperator_Validating),
                    new validatingEvent(txtMyGridSquare,    txtMyGridSquare_Validating),
                    new validatingEvent(txtTxPwr,           txtTxPwr_Validating),

                    new validatingEvent(txtSOTARef,         txtSOTARef_Validating),
                    new validatingEvent(txtMySOTARef,       txtMySOTARef_Validating),

                    new validatingEvent(dtpQslRDate,        dtpQslRDate_Validating),
                    new validatingEvent(dtpQslSDate,        dtpQslSDate_Validating),

                    new validatingEvent(dtpEqslRDate,       dtpEqslRDate_Validating),
                    new validatingEvent(dtpEqslSDate,       dtpEqslSDate_Validating),

                    new validatingEvent(dtpLotwRDate,       dtpLotwRDate_Validating),
                    new validatingEvent(dtpLotwSDate,       dtpLotwSDate_Validating),

                    new validatingEvent(dtpClubLogUploadDate,  dtpClubLogUploadDate_Validating)
                };
            }

            // One CancelEventArgs is shared by every handler in the loop; Cancel is cleared before each.
            var cancelEventArgs = new System.ComponentModel.CancelEventArgs(false);
            // Only the first failing control is recorded. Later failures still get their own
            // errorProvider marks from their handlers, so every bad field shows a marker, but only
            // the first one's text reaches the summary message.
            Control firstControlWithProblem = null;
            string firstErrorMessage = null;
            bool problemControlIsVisible = false;

            // Run through all the controls on the form and raise the Validating event for each
            foreach (validatingEvent val in validatingEvents)
            {
                // Handlers only ever set Cancel to true on failure and never reset it. Without
                // clearing it here, one failure would make every later control in the table look
                // failed too.
                cancelEventArgs.Cancel = false;
                // The handler is called directly with the table's control as sender. The (Control)
                // sender casts inside each handler therefore target that control, and its error
                // text lands on the right field.
                val.Handler(val.Control, cancelEventArgs);
                if (cancelEventArgs.Cancel)
                {
                    if (firstControlWithProblem == null)
                    {
                        firstControlWithProblem = val.Control;
                        // Reads back the message the handler has just stored for this control. A
                        // handler that set Cancel without setting a message yields null or empty
                        // here, which drops the quoted-error suffix below.
                        firstErrorMessage = errorProvider.GetError(val.Control);
                    }
                    if (val.Control.Visible)
                        problemControlIsVisible = true;
                }
            }

            if (firstControlWithProblem != null)
            {
                // Control.Visible is false when the control or any of its parents is hidden. A
                // failing field inside a hidden group box, or a date picker hidden by its status,
                // therefore counts as not visible.
                problemControlIsVisible = firstControlWithProblem.Visible;
                if (!problemControlIsVisible)
                {
                    // Finds the group box holding the first failing control, either as its direct
                    // parent or one level further up for controls nested in an intermediate
                    // container.
                    var gb = firstControlWithProblem.Parent as GroupBox;
                    if (gb == null)
                        gb = firstControlWithProblem.Parent.Parent as GroupBox;

                    // allGroupBoxes and allGroupBoxRadioButtons are paired by index, so entry i of
                    // one must belong to entry i of the other. If the group box is not in the
                    // list, the loop ends without switching groups.
                    for (int i = 0; i < allGroupBoxes.Length; ++i)
                    {
                        if (ReferenceEquals(gb, allGroupBoxes[i]))
                        {
                            // Checking the radio button raises rbShowFields_CheckedChanged, which
                            // shows this group and hides the rest. This can undo a group switch
                            // made by a later failing handler: if a FISTS field failed first and a
                            // My Station field failed afterwards, the view ends on the FISTS
                            // group.
                            allGroupBoxRadioButtons[i].Checked = true;
                            break;
                        }
                    }
                }
                // The first error is appended in quotes when there is one. For example, an empty
                // callsign produces an extra paragraph reading (First error: "Callsign must be
                // supplied"). An empty message leaves just the two fixed sentences.
                MessageBoxEx.Show(this,
                                  "One or more fields contain invalid values." +
                                  "\r\n\r\nPlease hover your mouse pointer over the red dots for more information." +
                                  (String.IsNullOrEmpty(firstErrorMessage) ? String.Empty : ("\r\n\r\n(First error: \"" + firstErrorMessage + "\")")),
                                  "Invalid logbook fields",
                                  MessageBoxButtons.OK,
                                  MessageBoxIcon.Warning);
            }

            // Returns true only when no handler in the table set Cancel.
            return firstControlWithProblem == null;
        }

        /// <summary>
        /// Rejects a start time later than the current UTC time, rounded to whole seconds, plus the
        /// t10Minutes margin. A start within that margin of now still passes; anything further
        /// ahead fails.
        /// </summary>
        private void dtpStartTime_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                DateTime dateTimeUtc = GetDtpStartTimeUtc();
                if (dateTimeUtc > GetUtcNowWholeSeconds().Add(t10Minutes))
                {
                    errorProvider.SetError((Control) sender, "Start time cannot be in the future");
                    e.Cancel = true;
                }
                else
                    errorProvider.SetError((Control) sender, String.Empty);
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        /// <summary>
        /// Measures the QSO from the start time to the absolute end time. A length of more than 4
        /// hours asks the user to confirm, with No as the default button. Answering Yes clears the
        /// error; answering No fails the field. For example, 10:00 to 14:00 is exactly 4.0 hours
        /// and passes silently, while 10:00 to 14:30 is 4.5 hours and prompts. The question is
        /// asked again on every validateControls call while the length stays over 4 hours.
        /// </summary>
        private void dtpEndTime_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                if ((GetDtpAbsoluteEndTimeUtc() - GetDtpStartTimeUtc()).TotalHours > 4)
                {
                    if (MessageBoxEx.Show(this, "The QSO is longer than 4 hours.  Is this correct?", "Very long QSO",
                                          MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                                          MessageBoxDefaultButton.Button2) == DialogResult.No)
                    {
                        errorProvider.SetError((Control) sender, "QSO is longer than 4 hours");
                        e.Cancel = true;
                    }
                    else
                        errorProvider.SetError((Control) sender, String.Empty);
                }
                else
                    errorProvider.SetError((Control) sender, String.Empty);
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        /// <summary>
        /// An empty callsign is tested before the character check, so the user sees the more
        /// specific reason. The character rules themselves are in Utilities.IsValidCallsign.
        /// </summary>
        private void txtCall_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                if (txtCall.Text.Length == 0)
                {
                    errorProvider.SetError((Control) sender, "Callsign must be supplied");
                    e.Cancel = true;
                }
                else if (!Utilities.IsValidCallsign(txtCall.Text))
                {
                    errorProvider.SetError((Control) sender, "Callsign contains invalid characters");
                    e.Cancel = true;
                }
                else
                    errorProvider.SetError((Control) sender, String.Empty);
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        /// <summary>
        /// Raises NotSupportedException and catches it straight away, so each call only reaches
        /// Logger.Log2Box and leaves e.Cancel and the error text untouched.
        /// </summary>
        private void txtRstRcvd_Validating(object sender, System.ComponentModel.CancelEventArgs e)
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
        /// An empty received serial is accepted. Otherwise Int32.TryParse with its default integer
        /// style decides. Surrounding white space and a leading sign pass, so "-5" is accepted.
        /// "12.0" fails, as does any value outside the Int32 range such as "3000000000".
        /// </summary>
        private void txtSrx_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                int i;
                if (txtSrx.Text.Length > 0 && !Int32.TryParse(txtSrx.Text, out i))
                {
                    errorProvider.SetError((Control) sender,
                                           "Received serial number must be digits with no decimal point");
                    e.Cancel = true;
                }
                else
                    errorProvider.SetError((Control) sender, String.Empty);
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        /// <summary>
        /// Like the other handlers of this shape, it throws and catches NotSupportedException, so
        /// it only logs and never sets Cancel.
        /// </summary>
        private void txtSrxString_Validating(object sender, System.ComponentModel.CancelEventArgs e)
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

        private void txtRstSent_Validating(object sender, System.ComponentModel.CancelEventArgs e)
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
        /// Applies the same rule as txtSrx_Validating to the transmitted serial: empty is allowed,
        /// otherwise the text must parse as an Int32.
        /// </summary>
        private void txtStx_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                int i;
                if (txtStx.Text.Length > 0 && !Int32.TryParse(txtStx.Text, out i))
                {
                    errorProvider.SetError((Control) sender,
                                           "Transmitted serial number must be digits with no decimal point");
                    e.Cancel = true;
                }
                else
                    errorProvider.SetError((Control) sender, String.Empty);
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        private void txtName_Validating(object sender, System.ComponentModel.CancelEventArgs e)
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

        private void txtQth_Validating(object sender, System.ComponentModel.CancelEventArgs e)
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

        private void txtCnty_Validating(object sender, System.ComponentModel.CancelEventArgs e)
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
        /// An empty locator is allowed. Any other text must pass Utilities.IsValidLocator, and the
        /// message describes the pairs format that method is expected to enforce.
        /// </summary>
        private void txtGridSquare_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                if (txtGridSquare.Text.Length > 0 && !Utilities.IsValidLocator(txtGridSquare.Text))
                {
                    errorProvider.SetError((Control) sender,
                                           "Locator must be between 2 to 12 characters, with alternating pairs of letters and numbers");
                    e.Cancel = true;
                }
                else
                    errorProvider.SetError((Control) sender, String.Empty);
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        /// <summary>
        /// The try block is empty, so this handler sets no error text and never cancels. Its entry
        /// in the validation table therefore always passes.
        /// </summary>
        private void cboState_Validating(object sender, System.ComponentModel.CancelEventArgs e)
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
        /// SelectedIndex is below zero when nothing in the list is selected, for example when typed
        /// text matches no item. That fails the field.
        /// </summary>
        private void cboCountry_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                if (cboCountry.SelectedIndex < 0)
                {
                    errorProvider.SetError((Control) sender, "Country must be set to one of the items in the list");
                    e.Cancel = true;
                }
                else
                    errorProvider.SetError((Control) sender, String.Empty);
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        private void txtComment_Validating(object sender, System.ComponentModel.CancelEventArgs e)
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
        /// Like the country check, the mode must be an actual list selection. A negative
        /// SelectedIndex fails.
        /// </summary>
        private void cboMode_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                if (cboMode.SelectedIndex < 0)
                {
                    errorProvider.SetError((Control) sender, "Mode must be set to one of the items in the list");
                    e.Cancel = true;
                }
                else
                    errorProvider.SetError((Control) sender, String.Empty);
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        /// <summary>
        /// The band must be a list selection. It is checked before txtFreq in the validation table,
        /// but txtFreq_Validating reads the band regardless of whether this check passed.
        /// </summary>
        private void cboBand_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                if (cboBand.SelectedIndex < 0)
                {
                    errorProvider.SetError((Control) sender, "Band must be set to one of the items in the list");
                    e.Cancel = true;
                }
                else
                    errorProvider.SetError((Control) sender, String.Empty);
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        /// <summary>
        /// An empty frequency is accepted. Otherwise the text must parse with double.TryParse in
        /// the current culture and then agree with the selected band through
        /// Utilities.ValidateFreqBand. The local cancel flag makes the error text clear only when
        /// every check passes. If parsing fails, the band check is skipped, so the message names
        /// the parse problem.
        /// </summary>
        private void txtFreq_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                bool cancel = false;
                if (txtFreq.Text.Length > 0)
                {
                    double frequency;
                    if (!double.TryParse(txtFreq.Text, out frequency))
                    {
                        errorProvider.SetError((Control) sender, "Frequency must be a valid positive number");
                        cancel = true;
                    }
                    else
                    {
                        // With no band selected, an empty string is passed as the band, and
                        // whether that passes is left to Utilities.ValidateFreqBand.
                        string band = cboBand.SelectedIndex >= 0 ? cboBand.SelectedItem.ToString() : String.Empty;
                        if (!Utilities.ValidateFreqBand(band, frequency))
                        {
                            errorProvider.SetError((Control) sender, "Frequency must be valid for the Band selected above");
                            cancel = true;
                        }
                    }
                }
                if (cancel)
                    e.Cancel = true;
                else
                    errorProvider.SetError((Control) sender, String.Empty);
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }


        /// <summary>
        /// An empty received power is accepted. The range test itself is inside
        /// Utilities.IsValidPowerCurrentLocale. The 10000 in the message is written out here, so a
        /// change to that method's limit has to be mirrored in this text by hand.
        /// </summary>
        private void txtRxPwr_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                if (txtRxPwr.Text.Length > 0 && !Utilities.IsValidPowerCurrentLocale(txtRxPwr.Text))
                {
                    errorProvider.SetError((Control) sender,
                                           "Power Rcvd must be a number greater than 0 and no more than " +
                                           10000.ToString());
                    e.Cancel = true;
                }
                else
                    errorProvider.SetError((Control) sender, String.Empty);
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        /// <summary>
        /// An empty age is accepted. Utilities.IsValidAge does the range check. The bounds 1 and
        /// 120 appear only in the message text and are not used in the test.
        /// </summary>
        private void txtAge_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                if (txtAge.Text.Length > 0 && !Utilities.IsValidAge(txtAge.Text))
                {
                    errorProvider.SetError((Control) sender,
                                           String.Format("Age must be greater than {0} and less than {1}",
                                                         1,
                                                         120));
                    e.Cancel = true;
                }
                else
                    errorProvider.SetError((Control) sender, String.Empty);
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }


        /// <summary>
        /// On failure this also checks rbShowFieldsFists, which shows the FISTS group so the marked
        /// field can be seen. The Checked test avoids raising CheckedChanged when that group is
        /// already selected. A later failing handler from another group may switch the view again,
        /// and validateControls afterwards restores the group of the first failure.
        /// </summary>
        private void txtFistsMemberNo_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                if (txtFistsMemberNo.Text.Length > 0 && !Utilities.IsValidFistsMemberNo(txtFistsMemberNo.Text))
                {
                    errorProvider.SetError((Control) sender, "FISTS member number is not valid");
                    if (!rbShowFieldsFists.Checked) rbShowFieldsFists.Checked = true;
                    e.Cancel = true;
                }
                else
                    errorProvider.SetError((Control) sender, String.Empty);
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        /// <summary>
        /// Same pattern for the FISTS CC number: empty is allowed, Utilities.IsValidFistsCcNo
        /// decides otherwise, and a failure brings the FISTS group into view.
        /// </summary>
        private void txtFistsCcNo_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                if (txtFistsCcNo.Text.Length > 0 && !Utilities.IsValidFistsCcNo(txtFistsCcNo.Text))
                {
                    errorProvider.SetError((Control) sender, "FISTS CC (Century Certificate) number is not valid");
                    if (!rbShowFieldsFists.Checked) rbShowFieldsFists.Checked = true;
                    e.Cancel = true;
                }
                else
                    errorProvider.SetError((Control) sender, String.Empty);
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        /// <summary>
        /// The area code also lives on the FISTS group, so a failure selects rbShowFieldsFists. An
        /// empty value is accepted.
        /// </summary>
        private void txtAreaCode_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                if (txtAreaCode.Text.Length > 0 && !Utilities.IsValidAreaCode(txtAreaCode.Text))
                {
                    errorProvider.SetError((Control) sender, "Telephone area code is not valid");
                    if (!rbShowFieldsFists.Checked) rbShowFieldsFists.Checked = true;
                    e.Cancel = true;
                }
                else
                    errorProvider.SetError((Control) sender, String.Empty);
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        /// <summary>
        /// Throws NotSupportedException and catches it immediately, so the only effect of a call is
        /// a log entry.
        /// </summary>
        private void txtEucwClubName_Validating(object sender, System.ComponentModel.CancelEventArgs e)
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

        private void txtEucwClubMemberNo_Validating(object sender, System.ComponentModel.CancelEventArgs e)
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

        private void cboFistsAwardsInclusion_Validating(object sender, System.ComponentModel.CancelEventArgs e)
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

        private void cboFistsActivitiesInclusion_Validating(object sender, System.ComponentModel.CancelEventArgs e)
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
        /// The station callsign is optional, unlike the contacted callsign. When present, it must
        /// pass Utilities.IsValidCallsign. A failure selects the My Station group.
        /// </summary>
        private void txtStationCallsign_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                if (txtStationCallsign.Text.Length > 0 && !Utilities.IsValidCallsign(txtStationCallsign.Text))
                {
                    errorProvider.SetError((Control) sender, "Station Callsign contains invalid characters");
                    if (!rbShowFieldsMyStation.Checked) rbShowFieldsMyStation.Checked = true;
                    e.Cancel = true;
                }
                else
                    errorProvider.SetError((Control) sender, String.Empty);
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        /// <summary>
        /// The owner callsign is optional. When present, it is checked with the same callsign
        /// rules, and a failure shows the My Station group.
        /// </summary>
        private void txtOwnerCallsign_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                if (txtOwnerCallsign.Text.Length > 0 && !Utilities.IsValidCallsign(txtOwnerCallsign.Text))
                {
                    errorProvider.SetError((Control) sender, "Owner Callsign contains invalid characters");
                    if (!rbShowFieldsMyStation.Checked) rbShowFieldsMyStation.Checked = true;
                    e.Cancel = true;
                }
                else
                    errorProvider.SetError((Control) sender, String.Empty);
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        /// <summary>
        /// The operator field takes a callsign, so it uses the callsign rules. It is optional, and
        /// a failure shows the My Station group.
        /// </summary>
        private void txtOperator_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                if (txtOperator.Text.Length > 0 && !Utilities.IsValidCallsign(txtOperator.Text))
                {
                    errorProvider.SetError((Control) sender, "Operator Callsign contains invalid characters");
                    if (!rbShowFieldsMyStation.Checked) rbShowFieldsMyStation.Checked = true;
                    e.Cancel = true;
                }
                else
                    errorProvider.SetError((Control) sender, String.Empty);
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        /// <summary>
        /// Throws and catches NotSupportedException, so each call only logs and the field is never
        /// marked.
        /// </summary>
        private void cboMyCountry_Validating(object sender, System.ComponentModel.CancelEventArgs e)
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
        /// Applies the same locator rule as txtGridSquare_Validating to the user's own locator, and
        /// shows the My Station group on failure.
        /// </summary>
        private void txtMyGridSquare_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                if (txtMyGridSquare.Text.Length > 0 && !Utilities.IsValidLocator(txtMyGridSquare.Text))
                {
                    errorProvider.SetError((Control) sender,
                                           "My Locator must be between 2 to 12 characters, with alternating pairs of letters and numbers");
                    if (!rbShowFieldsMyStation.Checked) rbShowFieldsMyStation.Checked = true;
                    e.Cancel = true;
                }
                else
                    errorProvider.SetError((Control) sender, String.Empty);
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        /// <summary>
        /// Applies the same power test as txtRxPwr_Validating to the user's transmit power. Its
        /// message also quotes 10000 as written text, and a failure selects the My Station group.
        /// </summary>
        private void txtTxPwr_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                if (txtTxPwr.Text.Length > 0 && !Utilities.IsValidPowerCurrentLocale(txtTxPwr.Text))
                {
                    errorProvider.SetError((Control) sender,
                                           "My Power must be a number greater than 0 and no more than " +
                                           10000.ToString());
                    if (!rbShowFieldsMyStation.Checked) rbShowFieldsMyStation.Checked = true;
                    e.Cancel = true;
                }
                else
                    errorProvider.SetError((Control) sender, String.Empty);
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }


        /// <summary>
        /// A SOTA reference counts as invalid when AdifSotaRef.StringToDb turns non-empty text into
        /// an empty string. An empty field is accepted without calling it. A failure shows the SOTA
        /// group.
        /// </summary>
        private void txtSOTARef_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                if (txtSOTARef.Text.Length > 0 && AdifSotaRef.StringToDb(txtSOTARef.Text).Length == 0)
                {
                    errorProvider.SetError((Control) sender,
                                           "SOTA must have a prefix followed by followed by a SOTA reference, e.g. W2/WE-003 or G/LD-003");
                    if (!rbShowFieldsSOTA.Checked) rbShowFieldsSOTA.Checked = true;
                    e.Cancel = true;
                }
                else
                    errorProvider.SetError((Control) sender, String.Empty);
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        /// <summary>
        /// Applies the same StringToDb test to the user's own SOTA reference, showing the SOTA
        /// group on failure.
        /// </summary>
        private void txtMySOTARef_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                if (txtMySOTARef.Text.Length > 0 && AdifSotaRef.StringToDb(txtMySOTARef.Text).Length == 0)
                {
                    errorProvider.SetError((Control) sender,
                                           "My SOTA must have a prefix followed by followed by a SOTA reference, e.g. W2/WE-003 or G/LD-003");
                    if (!rbShowFieldsSOTA.Checked) rbShowFieldsSOTA.Checked = true;
                    e.Cancel = true;
                }
                else
                    errorProvider.SetError((Control) sender, String.Empty);
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }


        /// <summary>
        /// The paper QSL received date is only checked when the cboQslRcvd status carries a date,
        /// so pickers hidden by their status never fail. The picker's date is compared with the
        /// midnight that starts the QSO's start day. For example, a QSO starting at 23:30 UTC
        /// accepts a received date on that same day but rejects one from the day before.
        /// </summary>
        private void dtpQslRDate_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                ComboBox comboBox = cboQslRcvd;
                var dateTimePicker = (DateTimePicker) sender;
                if (new QslRcvdValue(comboBox.SelectedIndex).IsDateApplicable() &&
                    GetDtpDateUtc(dateTimePicker) < GetDtpStartTimeUtc().Date)
                {
                    errorProvider.SetError(dateTimePicker, "QSL Received Date cannot be earlier than the QSO start date");
                    e.Cancel = true;
                }
                else
                    errorProvider.SetError(dateTimePicker, String.Empty);
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        /// <summary>
        /// Checks the QSL sent date the same way, using QslSentValue on cboQslSent to decide
        /// whether the date matters before comparing it with the QSO start date.
        /// </summary>
        private void dtpQslSDate_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                ComboBox comboBox = cboQslSent;
                var dateTimePicker = (DateTimePicker) sender;
                if (new QslSentValue(comboBox.SelectedIndex).IsDateApplicable() &&
                    GetDtpDateUtc(dateTimePicker) < GetDtpStartTimeUtc().Date)
                {
                    errorProvider.SetError(dateTimePicker, "QSL Sent Date cannot be earlier than the QSO start date");
                    e.Cancel = true;
                }
                else
                    errorProvider.SetError(dateTimePicker, String.Empty);
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        /// <summary>
        /// Checks the eQSL received date against the QSO start date, but only when cboEqslRcvd
        /// holds a status that carries a date. This is the same status the change handler above
        /// uses to show the picker.
        /// </summary>
        private void dtpEqslRDate_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                ComboBox comboBox = cboEqslRcvd;
                var dateTimePicker = (DateTimePicker) sender;
                if (new QslRcvdValue(comboBox.SelectedIndex).IsDateApplicable() &&
                    GetDtpDateUtc(dateTimePicker) < GetDtpStartTimeUtc().Date)
                {
                    errorProvider.SetError(dateTimePicker, "eQSL Received Date cannot be earlier than the QSO start date");
                    e.Cancel = true;
                }
                else
                    errorProvider.SetError(dateTimePicker, String.Empty);
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        /// <summary>
        /// Checks the eQSL sent date against the start date when cboEqslSent's status carries a
        /// date. A sent date on the QSO's own day passes whatever its time.
        /// </summary>
        private void dtpEqslSDate_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                ComboBox comboBox = cboEqslSent;
                var dateTimePicker = (DateTimePicker) sender;
                if (new QslSentValue(comboBox.SelectedIndex).IsDateApplicable() &&
                    GetDtpDateUtc(dateTimePicker) < GetDtpStartTimeUtc().Date)
                {
                    errorProvider.SetError(dateTimePicker, "eQSL Sent Date cannot be earlier than the QSO start date");
                    e.Cancel = true;
                }
                else
                    errorProvider.SetError(dateTimePicker, String.Empty);
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        #endregion Validation Events
    }
}

/*
 * Event handlers and helpers for a QSO entry form: checking the Club Log upload date, enabling the
 * save buttons, copying times between the start and end pickers, and filling empty fields from the
 * latest earlier QSO with the same call when the call box loses focus. Several buttons set a
 * picker to the current UTC date. The form's normal-state size and location are tracked in fields
 * while it moves or resizes, written to the logging settings when it closes, and read back in
 * loadLayout. A size of (-1, -1), written by ResetLayoutSettings, marks that no layout is saved.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace QuavaVan
{
	public partial class NewFistsAmQso : Form
	{
        #region Events
        /// <summary>
        /// Rejects an upload date earlier than the QSO start date, but only when the selected
        /// upload option says a date applies. Only the calendar date of the start time counts: a
        /// start at 23:50 on a given day still allows an upload date on that same day. Setting
        /// e.Cancel keeps focus on the picker until the error is cleared.
        /// </summary>
        private void dtpClubLogUploadDate_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                ComboBox cboClubLogUpload = this.cboClubLogUpload;
                DateTimePicker dtpClubLogUploadDate = (DateTimePicker)sender;

                // The option is built from the combo's selected index, so the date check follows
                // whichever item is currently chosen.
                ClubLogUploadValue clubLogUploadValue = new ClubLogUploadValue(cboClubLogUpload.SelectedIndex);
                if (clubLogUploadValue.IsDateApplicable()
                    && getDtpDateUtc(dtpClubLogUploadDate).CompareTo(getDtpStartTimeUtc().Date) < 0)
                {
                    errorProvider.SetError(dtpClubLogUploadDate,
                        "Club Log Uploaded Date cannot be earlier than the QSO start date");
                    e.Cancel = true;
                }
                else
                {
                    // An empty string clears any earlier error icon on the picker.
                    errorProvider.SetError(dtpClubLogUploadDate, string.Empty);
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and not rethrown, so a failure here neither cancels nor
                // allows validation on its own.
                Logger.Log2Box(ex);
            }
        }       

        private void cboRsgbVhfContestsInclusion_Validating(object sender, System.ComponentModel.CancelEventArgs e)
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
        /// Each button's state is worked out from the idle and dirty flags, so this must be called
        /// again whenever either flag, the row or the call text changes. Save also needs row to be
        /// null, while Save and Close works in both cases. The lookup button needs a non-empty
        /// call.
        /// </summary>
        private void enableControls()
        {
            btnSave.Enabled = idle && dirty && row == null;
            tsBtnSave.Enabled = idle && dirty && row == null;

            btnSaveClose.Enabled = idle && dirty;
            tsBtnSaveClose.Enabled = idle && dirty;

            btnLookupFistsMemberNo.Enabled = idle && this.txtCall.Text.Length > 0;
        }

        private void cboMyCountry_DropDown(object sender, System.EventArgs e)
        {

        }

        /// <summary>
        /// Keeps the end picker's date and takes the start picker's time of day: an end of 14:30
        /// and a start of 09:15 give an end of 09:15 on the end's own date.
        /// </summary>
        private void btnSetEndToStartTime_Click(object sender, EventArgs e)
        {
            try
            {
                setDtpEndTimeUtc(getDtpEndTimeUtc().Date + getDtpStartTimeUtc().TimeOfDay);
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        /// <summary>
        /// Works the same way in reverse: the start keeps its date and takes the end's time of day.
        /// </summary>
        private void btnSetStartToEndTime_Click(object sender, System.EventArgs e)
        {
            try
            {
                setDtpStartTimeUtc(getDtpStartTimeUtc().Date + getDtpEndTimeUtc().TimeOfDay);
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        /// <summary>
        /// Fills in fields when the call box loses focus. Nothing happens when focus has moved to
        /// either save button, when the call is empty, or when a member number is already entered,
        /// so the lookup does not run in the middle of a save.
        /// </summary>
        private void txtCall_Leave(object sender, System.EventArgs e)
        {
            try
            {
                if ((!this.btnSave.Focused) && (!this.btnSaveClose.Focused) && txtCall.Text.Length > 0
                        && txtFistsMemberNo.Text.Length == 0)
                {
                    // The member number is filled only when the callsign lookup reports a current
                    // member.
                    Callsign callsign = Callsign.GetCallsign(txtCall.Text);
                    if (callsign.IsCurrentFistsMember)
                        txtFistsMemberNo.Text = callsign.FistsMemberNo.ToString();

                    // Earlier QSOs are copied from only when row is null, the same case in which
                    // enableControls allows Save.
                    if (row == null)
                    {
                        LogbookDataSet.LOGBOOKRow rowPrevQso = null;
                        // Single quotes in the call are doubled so the call can sit inside the
                        // quoted filter literal. Sorting by COL_TIME_ON descending puts the most
                        // recent QSO at index 0.
                        DataView dvQso = new DataView(QsoLogbook.DbTable.Table,
                            "COL_CALL = '" + txtCall.Text.Replace("'", "''") + "'",
                            "COL_TIME_ON DESC",
                            DataViewRowState.CurrentRows);
                        if (dvQso.Count > 0)
                        {
                            rowPrevQso = (LogbookDataSet.LOGBOOKRow)dvQso[0].Row;
                            // Most fields are copied only when the form's box is empty and the
                            // earlier value is not empty, so anything already typed is kept.
                            if (txtSrxString.Text.Length == 0
                                && rowPrevQso.COL_SRX_STRING.Length > 0)
                                txtSrxString.Text = rowPrevQso.COL_SRX_STRING;
                            if (txtName.Text.Length == 0
                                && rowPrevQso.COL_NAME.Length > 0)
                                txtName.Text = rowPrevQso.COL_NAME;
                            if (txtQth.Text.Length == 0
                                && rowPrevQso.COL_QTH.Length > 0)
                                txtQth.Text = rowPrevQso.COL_QTH;
                            if (txtCnty.Text.Length == 0
                                && rowPrevQso.COL_CNTY.Length > 0)
                                txtCnty.Text = rowPrevQso.COL_CNTY;
                            if (txtGridSquare.Text.Length == 0
                                && rowPrevQso.COL_GRIDSQUARE.Length > 0)
                                txtGridSquare.Text = rowPrevQso.COL_GRIDSQUARE;
                            if (cboState.Text.Length == 0
                                && rowPrevQso.COL_STATE.Length > 0)
                                cboState.Text = rowPrevQso.COL_STATE;
                            // The country is set from any DXCC number of zero or more, whatever
                            // the country box already holds; the number is turned into text
                            // through the country list.
                            if (rowPrevQso.COL_DXCC >= 0)
                            {
                                string ctrytxt = string.Empty;
                                CountryList.GetCountryList(CountryList.ListType.Cl2b, true).GetDxccCountryByNumber(rowPrevQso.COL_DXCC, out ctrytxt);
                                cboCountry.Text = ctrytxt;
                            }
                            // The earlier comment is split into embedded parameters and the text
                            // left over. The parsed numbers and club fields overwrite their boxes
                            // whenever they are positive or non-empty, and the remaining text goes
                            // into the comment box only if some is left.
                            if (txtComment.Text.Length == 0
                                && rowPrevQso.COL_COMMENT.Length > 0)
                            {
                                string remainingComment = Utilities.ExtractAndRemoveParametersFromComment(rowPrevQso.COL_COMMENT,
                                    rowPrevQso.COL_FISTS, rowPrevQso.COL_FISTS_CC, rowPrevQso.COL_RX_PWR,
                                    rowPrevQso.COL_AGE, out int fistsMemberNo, out int fistsCcNo, out double rxPwr,
                                    out string areaCode,
                                    out string eucwClubName, out string eucwClubMemberNo,
                                    out int power, out Utilities.QsoInclusion eucwFdInclusion,
                                    out Utilities.QsoInclusion fistsSprintInclusion, out Utilities.QsoInclusion rsgbVhfContestInclusion);
                                if (fistsMemberNo > 0)
                                    txtFistsMemberNo.Text = fistsMemberNo.ToString();
                                if (fistsCcNo > 0)
                                    txtFistsCcNo.Text = fistsCcNo.ToString();
                                if (rxPwr > 0)
                                    txtRxPwr.Text = rxPwr.ToString();
                                if (areaCode.Length > 0)
                                    txtAreaCode.Text = areaCode;
                                if (eucwClubName.Length > 0)
                                    txtEucwClubName.Text = eucwClubName;
                                if (eucwClubMemberNo.Length > 0)
                                    txtEucwClubMemberNo.Text = eucwClubMemberNo;
                                if (remainingComment.Length > 0)
                                    txtComment.Text = remainingComment;
                            }
                            // Age is copied only in May, and only when the earlier QSO was also
                            // made in May of the current UTC year. A QSO from May of last year, or
                            // a lookup done in June, leaves the age box empty.
                            if (txtAge.Text.Length == 0
                                && rowPrevQso.COL_AGE > 0
                                && (DateTime.UtcNow.Month == 5
                                    && rowPrevQso.COL_TIME_ON.Month == 5
                                    && rowPrevQso.COL_TIME_ON.Year == DateTime.UtcNow.Year))
                            {
                                txtAge.Text = rowPrevQso.COL_AGE.ToString();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        /// <summary>
        /// Does the same callsign lookup as txtCall_Leave, but on demand and even when a member
        /// number is already entered.
        /// </summary>
        private void btnLookupFistsMemberNo_Click(object sender, EventArgs e)
        {
            try
            {
                if (txtCall.Text.Length > 0)
                {
                    Callsign callsign = Callsign.GetCallsign(txtCall.Text);
                    if (callsign.IsCurrentFistsMember)
                        txtFistsMemberNo.Text = callsign.FistsMemberNo.ToString();
                }
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        /// <summary>
        /// This handler and the six after it each set one picker to the current UTC date through
        /// setDtpDateUtc.
        /// </summary>
        private void btnSetQslRDate_Click(object sender, EventArgs e)
        {
            setDtpDateUtc(dtpQslRDate, DateTime.UtcNow);
        }

        private void btnSetQslSDate_Click(object sender, EventArgs e)
        {
            setDtpDateUtc(dtpQslSDate, DateTime.UtcNow);
        }

        private void btnSetEqslRDate_Click(object sender, EventArgs e)
        {
            setDtpDateUtc(dtpEqslRDate, DateTime.UtcNow);
        }

        private void btnSetEqslSDate_Click(object sender, EventArgs e)
        {
            setDtpDateUtc(dtpEqslSDate, DateTime.UtcNow);
        }

        private void btnSetLotwRDate_Click(object sender, EventArgs e)
        {
            setDtpDateUtc(dtpLotwRDate, DateTime.UtcNow);
        }

        private void btnSetLotwSDate_Click(object sender, EventArgs e)
        {
            setDtpDateUtc(dtpLotwSDate, DateTime.UtcNow);
        }

        private void btnSetClubLogUploadDate_Click(object sender, EventArgs e)
        {
            setDtpDateUtc(dtpClubLogUploadDate, DateTime.UtcNow);
        }

        #region Layout and sizing
        /// <summary>
        /// The layout is saved on close, so size and position changes made while the form is open
        /// are stored only at this point.
        /// </summary>
        private void NewQso_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                saveLayout();
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        /// <summary>
        /// Lines up the four buttons with the toolstrip's top edge after every resize.
        /// </summary>
        private void NewQso_ResizeEnd(object sender, EventArgs e)
        {
            try
            {
                btnSave.Top = toolStrip.Top;
                btnSaveClose.Top = toolStrip.Top;
                btnClose.Top = toolStrip.Top;
                btnHelp.Top = toolStrip.Top;

                // Size and location are recorded only after the form is initialized and only in
                // the normal state, so the bounds of a maximized window never replace the stored
                // restore size. Errors here go to Logger.Log2, not Log2Box.
                if (this.initialized)
                {
                    if (WindowState == FormWindowState.Normal)
                    {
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

        /// <summary>
        /// Moving the window updates the stored normal bounds under the same conditions as
        /// ResizeEnd.
        /// </summary>
        private void NewQso_LocationChanged(object sender, EventArgs e)
        {
            try
            {
                if (this.initialized)
                {
                    if (WindowState == FormWindowState.Normal)
                    {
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

        /// <summary>
        /// Stores the tracked normal bounds, not the current ones, together with the current window
        /// state. A form closed while maximized therefore reopens at its last normal size and then
        /// maximizes again.
        /// </summary>
        private void saveLayout()
        {
            loggingSettings.NewQsoSize = normalSize;
            loggingSettings.NewQsoLocation = normalLocation;
            loggingSettings.NewQsoWindowState = WindowState;

            loggingSettings.Save();
        }

        /// <summary>
        /// The designer's size and location are kept as defaults before any saved value is applied.
        /// A saved size of (-1, -1) means no layout is stored, so the form keeps its designer
        /// bounds and the window state is left as is.
        /// </summary>
        private void loadLayout()
        {
            defaultSize = this.Size;
            defaultLocation = this.Location;

            Size size = loggingSettings.NewQsoSize;
            Point location = loggingSettings.NewQsoLocation;
            FormWindowState windowState = loggingSettings.NewQsoWindowState;

            if (size.Height == -1 && size.Width == -1)
            {
                normalSize = this.Size;
                normalLocation = this.Location;
                return;
            }

            // Size and location are applied before the window state, so a restore later returns
            // the window to these bounds.
            Size = size;
            Location = location;

            normalSize = Size;
            normalLocation = Location;

            // A minimized state is never restored, so the form always opens where it can be seen.
            if (windowState != FormWindowState.Minimized)
                WindowState = windowState;
        }

        /// <summary>
        /// Static, so the saved layout can be reset without a form instance. It writes the (-1, -1)
        /// value that loadLayout treats as meaning no saved layout, and saves it at once.
        /// </summary>
        public static void ResetLayoutSettings()
        {
            QuavaVan.QsoLogging.LoggingSettings loggingSettings =
                QuavaVan.QsoLogging.LoggingSettings.Default;

            loggingSettings.NewQsoSize = new System.Drawing.Size(-1, -1);
            loggingSettings.NewQsoLocation = new System.Drawing.Point(-1, -1);
            loggingSettings.NewQsoWindowState = System.Windows.Forms.FormWindowState.Normal;

            loggingSettings.Save();
        }
        #endregion
        #endregion

        #region General
        /// <summary>
        /// Disposes the designer's component container when disposing is true, then hands the rest
        /// to the base Form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose( disposing );
        }
        #endregion
    }
}

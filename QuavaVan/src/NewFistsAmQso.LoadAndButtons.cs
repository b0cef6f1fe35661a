/*
 * Fills the QSO entry form, either from an existing log row for editing or from the remembered
 * logging settings for a new contact, and handles the save, close, help and time-setting buttons.
 * For editing, loadEditQso first pulls the parameters embedded in the row's comment and prefers
 * them, falling back to the row's own columns where the comment gives no usable value. The save
 * handlers validate the form, disable it, save, and then either reset the per-contact fields for
 * the next QSO or close the window. The methods share the row, loggingSettings, entrantCallsign
 * and the dirty and initialized flags, which setDirty sets and the closing handler checks before
 * it lets unsaved changes go.
 */
using System;
using System.Windows.Forms;
using AdifUtilities;
using ControlLibrary;
using QuavaVan.QsoLogging;

#region ReSharper warnings

// ReSharper disable LocalizableElement
// ReSharper disable EmptyGeneralCatchClause
#endregion

namespace QuavaVan
{
    public partial class NewFistsAmQso : Form
    {
        private void loadEditQso()
        {
            int iFISTSMember, iFISTSCC;
            double actualRxPwrWatts;
            string dxAreaCode;
            string sEucwClubName;
            string sEucwClubMemberNo;
            int age;

            // The UTC or local choice affects only the window title; the start and end pickers
            // below are given the stored UTC time unchanged.
            DateTime localOn = Utilities.DisplayUtc
                                       ? row.COL_TIME_ON
                                       : row.COL_TIME_ON.ToLocalTime();
            Text = "Edit QSO : " + row.COL_CALL + " " + localOn.ToString("dd MMM yyyy  HH:mm");
            // Edit mode hides the plain Save buttons, so an edited QSO is stored through the other
            // save path rather than logged and reset for a next contact.
            btnSave.Visible = false;
            tsBtnSave.Visible = false;

            String displayComment = "";

            Utilities.QsoInclusion sotaInclusion;
            Utilities.QsoInclusion achievementInclusion;
            Utilities.QsoInclusion contestInclusion;

            // Returns the comment with its embedded parameters removed, and reports each parameter
            // through an out value; the row's FISTS, CC, RX power and age columns are passed in so
            // the method has them alongside what it finds in the comment.
            displayComment = Utilities.ExtractAndRemoveParametersFromComment(row.COL_COMMENT,
                                                                             row.COL_FISTS, row.COL_FISTS_CC, row.COL_RX_PWR,
                                                                             row.COL_AGE,
                                                                             out iFISTSMember, out iFISTSCC,
                                                                             out actualRxPwrWatts, out dxAreaCode,
                                                                             out sEucwClubName, out sEucwClubMemberNo,
                                                                             out age,
                                                                             out achievementInclusion,
                                                                             out sotaInclusion,
                                                                             out contestInclusion
                );

            setDtpStartTimeUtc(row.COL_TIME_ON);
            setDtpEndTimeUtc(row.COL_TIME_OFF);
            txtCall.Text = row.COL_CALL;
            txtRstRcvd.Text = row.COL_RST_RCVD;
            // Serial numbers are shown zero-padded to three digits, so 7 becomes "007"; zero or a
            // negative number leaves the box empty.
            if (row.COL_SRX > 0)
            {
                txtSrx.Text = row.COL_SRX.ToString("000");
            }
            txtSrxString.Text = row.COL_SRX_STRING;
            txtRstSent.Text = row.COL_RST_SENT;
            if (row.COL_STX > 0)
            {
                txtStx.Text = row.COL_STX.ToString("000");
            }
            txtName.Text = row.COL_NAME;
            txtQth.Text = row.COL_QTH;
            txtCnty.Text = row.COL_CNTY;
            txtGridSquare.Text = row.COL_GRIDSQUARE;
            cboState.Text = row.COL_STATE;
            string countryFromDbValue = string.Empty;
            int dxcc = row.COL_DXCC;
            // A negative DXCC means no entity is stored, and the lookup can also return a negative
            // number, so the country and DXCC boxes are filled only when both checks pass.
            if (dxcc >= 0)
            {
                dxcc = CountryList.GetCountryList(CountryList.ListType.Cl2b, true).GetDxccCountryByNumber(dxcc, out countryFromDbValue);
                if (dxcc >= 0)
                {
                    cboCountry.Text = countryFromDbValue;
                    txtDxcc.Text = dxcc.ToString();
                }
            }
            // One Replace pass can leave double spaces, since three spaces become two, so the loop
            // repeats until none remain; two passes take three spaces down to one.
            while (displayComment.Contains("  "))
            {
                displayComment = displayComment.Replace("  ", " ");
            }
            txtComment.Text = displayComment.Trim();
            // Mode and submode are upper-cased and merged into the single combined entry the mode
            // list shows; the band is lower-cased for the band list.
            cboMode.Text = AdifMode.GetCombinedEntryFromModeSubmode(row.COL_MODE.ToUpper(), row.COL_SUBMODE.ToUpper());
            cboBand.Text = row.COL_BAND.ToLower();
            double freq = row.COL_FREQ;
            if (freq > 0)
                txtFreq.Text = freq.ToString(freqFormat);
            // A positive RX power from the comment wins; otherwise the column value is used, and
            // the box stays empty when neither is positive.
            double rxPwr = actualRxPwrWatts;
            if (rxPwr <= 0)
                rxPwr = row.COL_RX_PWR;
            if (rxPwr > 0)
                txtRxPwr.Text = rxPwr.ToString();
            if (actualRxPwrWatts > 0)
            {
                txtRxPwr.Text = actualRxPwrWatts.ToString();
            }
            // An age below 1 from the comment falls back to the column value, and the result is
            // shown only when IsValidAge accepts it.
            int useAge = age;
            if (useAge < 1)
            {
                useAge = row.COL_AGE;
            }
            if (Utilities.IsValidAge(useAge))
            {
                txtAge.Text = useAge.ToString();
            }
            QsoComplete qsoComplete;
            // Any exception while parsing the stored status gives the default QsoComplete, so a
            // malformed value still leaves a valid list selection.
            try
            {
                qsoComplete = new QsoComplete(row.COL_QSO_COMPLETE);
            }
            catch
            {
                qsoComplete = new QsoComplete();
            }
            cboQsoComplete.SelectedIndex = qsoComplete.ToListIndex();
            txtQslMsg.Text = row.COL_QSLMSG;

            // FISTS member and CC numbers are shown only when positive; zero means none was found.
            if (iFISTSMember > 0)
                txtFistsMemberNo.Text = iFISTSMember.ToString();
            if (iFISTSCC > 0)
                txtFistsCcNo.Text = iFISTSCC.ToString();
            // An area code is shown only when it is non-empty and passes IsValidAzreaCode.
            if (dxAreaCode.Length > 0)
            {
                if (Utilities.IsValidAreaCode(dxAreaCode))
                    txtAreaCode.Text = dxAreaCode.ToString();
            }

            // Any inclusion value other than Exclude, including NoPoints, appears as Include in
            // this list.
            switch (achievementInclusion)
            {
                case Utilities.QsoInclusion.Exclude:
                    cboFistsAwardsInclusion.SelectedItem = inclusionItemExclude;
                    break;
                default:
                    cboFistsAwardsInclusion.SelectedItem = inclusionItemInclude;
                    break;
            }

            switch (sotaInclusion)
            {
                case Utilities.QsoInclusion.Exclude:
                    cboFistsActivitiesInclusion.SelectedItem = inclusionItemExclude;
                    break;
                default:
                    cboFistsActivitiesInclusion.SelectedItem = inclusionItemInclude;
                    break;
            }

            txtEucwClubName.Text = sEucwClubName;
            txtEucwClubMemberNo.Text = sEucwClubMemberNo;

            // The call is parsed once for each of the two boxes, so both come from the same call
            // text.
            txtAlphaNumeric.Text = Callsign.GetCallsign(row.COL_CALL).NightmareKey;
            txtPrefix.Text = Callsign.GetCallsign(row.COL_CALL).Prefix;

            txtStationCallsign.Text = row.COL_STATION_CALLSIGN;
            txtOwnerCallsign.Text = row.COL_OWNER_CALLSIGN;
            txtOperator.Text = row.COL_OPERATOR;
            // When no owner is stored, the station call is filled from the operator, the operator
            // from entrantCallsign, and the owner from the station call, each only when empty; if
            // an owner is stored, station and operator are shown as stored, even if empty.
            if (txtOwnerCallsign.Text.Length == 0)
            {
                if (txtStationCallsign.Text.Length == 0)
                {
                    if (txtOperator.Text.Length == 0)
                    {
                        txtOperator.Text = entrantCallsign.ToString();
                    }
                    txtStationCallsign.Text = txtOperator.Text;
                }
                txtOwnerCallsign.Text = txtStationCallsign.Text;
            }
            // With a stored MY_DXCC number the country name comes from that number; without one
            // the number is looked up from the stored country name as it stood at the QSO start
            // time.
            int myDxcc = row.COL_MY_DXCC;
            string myCountryFromDbValue = row.COL_MY_COUNTRY;
            if (myDxcc >= 0)
            {
                myCountryFromDbValue = AdifCountry.StringToDb(myDxcc);
            }
            else
            {
                myDxcc = CountryList.GetCountryList(CountryList.ListType.Cl2b, true).GetDxccCountryByName(myCountryFromDbValue, row.COL_TIME_ON);
            }
            // If neither route gives a number of 0 or more, the my-country and my-DXCC boxes are
            // left as they were.
            if (myDxcc >= 0)
            {
                cboMyCountry.Text = myCountryFromDbValue;
                txtMyDxcc.Text = myDxcc.ToString();
            }

            txtMyGridSquare.Text = row.COL_MY_GRIDSQUARE;

            double txpower = row.COL_TX_PWR;
            // TX power is shown only when positive, as RX power is above.
            if (txpower > 0)
                txtTxPwr.Text = txpower.ToString();


            txtMyRadio.Text = row.COL_MY_RIG;
            txtMyAntenna.Text = row.COL_MY_ANTENNA;

            while (displayComment.Contains("  "))
            {
                displayComment = displayComment.Replace("  ", " ");
            }
            txtComment.Text = displayComment.Trim();

            txtSOTARef.Text = row.COL_SOTA_REF;
            txtMySOTARef.Text = row.COL_MY_SOTA_REF;

            // QSL_RCVD
            QslRcvdValue qsoRcvd;
            // Each QSL and upload status below follows one pattern: parse the stored value, fall
            // back to the default on any exception, select it in its list, and load its date into
            // the picker.
            try
            {
                qsoRcvd = new QslRcvdValue(row.COL_QSL_RCVD);
            }
            catch
            {
                qsoRcvd = new QslRcvdValue();
            }
            cboQslRcvd.SelectedIndex = qsoRcvd.ToListIndex();
            DateTime qrDate = row.COL_QSLRDATE;
            // Dates earlier than Utilities.Year1900, such as an unset DateTime.MinValue, are
            // raised to it before they reach the picker.
            if (qrDate < Utilities.Year1900)
                qrDate = Utilities.Year1900;
            setDtpDateUtc(dtpQslRDate, qrDate);
            // The date picker and its set button are usable only when the chosen status has a
            // date, as IsDateApplicable reports.
            bool active = qsoRcvd.IsDateApplicable();
            dtpQslRDate.Visible = active;
            btnSetQslRDate.Enabled = active;

            // QSL_SENT
            QslSentValue qsoSent;
            // Same pattern for the paper QSL sent status, reusing the active flag.
            try
            {
                qsoSent = new QslSentValue(row.COL_QSL_SENT);
            }
            catch
            {
                qsoSent = new QslSentValue();
            }
            cboQslSent.SelectedIndex = qsoSent.ToListIndex();
            DateTime qsDate = row.COL_QSLSDATE;
            if (qsDate < Utilities.Year1900)
                qsDate = Utilities.Year1900;
            setDtpDateUtc(dtpQslSDate, qsDate);
            active = qsoSent.IsDateApplicable();
            dtpQslSDate.Visible = active;
            btnSetQslSDate.Enabled = active;

            // EQSL_QSL_RCVD
            QslRcvdValue eqsoRcvd;
            // Same pattern for the eQSL received status and date.
            try
            {
                eqsoRcvd = new QslRcvdValue(row.COL_EQSL_QSL_RCVD);
            }
            catch
            {
                eqsoRcvd = new QslRcvdValue();
            }
            cboEqslRcvd.SelectedIndex = eqsoRcvd.ToListIndex();
            DateTime eqrDate = row.COL_EQSL_QSLRDATE;
            if (eqrDate < Utilities.Year1900)
                eqrDate = Utilities.Year1900;
            setDtpDateUtc(dtpEqslRDate, eqrDate);
            bool eActive = eqsoRcvd.IsDateApplicable();
            dtpEqslRDate.Visible = eActive;
            btnSetEqslRDate.Enabled = eActive;

            // EQSL_QSL_SENT
            QslSentValue eqsoSent;
            try
            {
                eqsoSent = new QslSentValue(row.COL_EQSL_QSL_SENT);
            }
            catch
            {
                eqsoSent = new QslSentValue();
            }
            cboEqslSent.SelectedIndex = eqsoSent.ToListIndex();
            DateTime eqsDate = row.COL_EQSL_QSLSDATE;
            if (eqsDate < Utilities.Year1900)
                eqsDate = Utilities.Year1900;
            setDtpDateUtc(dtpEqslSDate, eqsDate);
            eActive = eqsoSent.IsDateApplicable();
            dtpEqslSDate.Visible = eActive;
            btnSetEqslSDate.Enabled = eActive;

            // LOTW_QSL_RCVD
            QslRcvdValue lqsoRcvd;
            // Same pattern for the LoTW received and sent statuses, which share lActive.
            try
            {
                lqsoRcvd = new QslRcvdValue(row.COL_LOTW_QSL_RCVD);
            }
            catch
            {
                lqsoRcvd = new QslRcvdValue();
            }
            cboLotwRcvd.SelectedIndex = lqsoRcvd.ToListIndex();
            DateTime lqrDate = row.COL_LOTW_QSLRDATE;
            if (lqrDate < Utilities.Year1900)
                lqrDate = Utilities.Year1900;
            setDtpDateUtc(dtpLotwRDate, lqrDate);
            bool lActive = lqsoRcvd.IsDateApplicable();
            dtpLotwRDate.Visible = lActive;
            btnSetLotwRDate.Enabled = lActive;

            // LOTW_QSL_SENT
            QslSentValue lqsoSent;
            try
            {
                lqsoSent = new QslSentValue(row.COL_LOTW_QSL_SENT);
            }
            catch
            {
                lqsoSent = new QslSentValue();
            }
            cboLotwSent.SelectedIndex = lqsoSent.ToListIndex();
            DateTime lqsDate = row.COL_LOTW_QSLSDATE;
            if (lqsDate < Utilities.Year1900)
                lqsDate = Utilities.Year1900;
            setDtpDateUtc(dtpLotwSDate, lqsDate);
            lActive = lqsoSent.IsDateApplicable();
            dtpLotwSDate.Visible = lActive;
            btnSetLotwSDate.Enabled = lActive;

            // CLUBLOG_QSO_UPLOAD_STATUS
            ClubLogUploadValue cluQsoUpload;
            // Same pattern for the Club Log upload status and its upload date.
            try
            {
                cluQsoUpload = new ClubLogUploadValue(row.COL_CLUBLOG_QSO_UPLOAD_STATUS);
            }
            catch
            {
                cluQsoUpload = new ClubLogUploadValue();
            }
            cboClubLogUpload.SelectedIndex = cluQsoUpload.ToListIndex();
            DateTime cluQsoUploadDate = row.COL_CLUBLOG_QSO_UPLOAD_DATE;
            if (cluQsoUploadDate < Utilities.Year1900)
                cluQsoUploadDate = Utilities.Year1900;
            setDtpDateUtc(dtpClubLogUploadDate, cluQsoUploadDate);
            bool cluActive = cluQsoUpload.IsDateApplicable();
            dtpClubLogUploadDate.Visible = cluActive;
            btnSetClubLogUploadDate.Enabled = cluActive;

            // Unlike the two lists above, the contest list has three states, so NoPoints gets its
            // own item; any other value shows as Include.
            switch (contestInclusion)
            {
                case Utilities.QsoInclusion.NoPoints:
                    cboRsgbVhfContestsInclusion.SelectedItem = inclusionItemNoPoints;
                    break;
                case Utilities.QsoInclusion.Exclude:
                    cboRsgbVhfContestsInclusion.SelectedItem = inclusionItemExclude;
                    break;
                default:
                    cboRsgbVhfContestsInclusion.SelectedItem = inclusionItemInclude;
                    break;
            }
        }

        /// <summary>
        /// Switches the title and save buttons to logging wording and fills the fields from the
        /// values kept from the last logged contact.
        /// </summary>
        private void loadNewQso()
        {
            Text = "Log New QSO";
            btnSave.Text = "Log";
            tsBtnSave.Text = "Log";
            btnSave.Visible = true;
            tsBtnSave.Visible = true;
            // A doubled ampersand shows a literal "&" in a WinForms button, since a single one
            // marks a keyboard mnemonic.
            btnSaveClose.Text = "Log && Close";
            tsBtnSaveClose.Text = "Log && Close";

            setNewQsoTimes();

            // Numbering carries on from the last serial sent, so a lastStx of 41 gives "042"; zero
            // leaves the box empty.
            if (loggingSettings.lastStx > 0)
            {
                txtStx.Text = (loggingSettings.lastStx+1).ToString("000");
            }
            // FindStringExact returns -1 when the last mode is not in the list, and then the
            // default mode text is used; the band works the same way.
            cboMode.SelectedIndex = cboMode.FindStringExact(loggingSettings.lastMode);
            if (cboMode.SelectedIndex < 0)
            {
                cboMode.Text = LoggingDefaults.DefaultMode;
            }
            cboBand.SelectedIndex = cboBand.FindStringExact(loggingSettings.lastBand);
            if (cboBand.SelectedIndex < 0)
            {
                cboBand.Text = LoggingDefaults.DefaultBand;
            }
            double lastFreq = loggingSettings.lastFreq;
            if (lastFreq > 0)
                txtFreq.Text = lastFreq.ToString(freqFormat);
            double lastTxPwr = loggingSettings.lastTxPwr;
            if (lastTxPwr > 0)
                txtTxPwr.Text = loggingSettings.lastTxPwr.ToString();

            txtQslMsg.Text = loggingSettings.defaultQslMsg;

            // Station, owner and operator each fall back to entrantCallsign on their own when the
            // remembered value is empty.
            txtStationCallsign.Text = loggingSettings.lastStationCallsign;
            if (txtStationCallsign.Text.Length == 0)
            {
                txtStationCallsign.Text = entrantCallsign.ToString();
            }
            txtOwnerCallsign.Text = loggingSettings.lastOwnerCallsign;
            if (txtOwnerCallsign.Text.Length == 0)
            {
                txtOwnerCallsign.Text = entrantCallsign.ToString();
            }
            txtOperator.Text = loggingSettings.lastOperator;
            if (txtOperator.Text.Length == 0)
            {
                txtOperator.Text = entrantCallsign.ToString();
            }
            int myDxcc = loggingSettings.lastMyDxcc;
            string myCountry;
            // A remembered MY_DXCC is checked against the country list; without one the entity is
            // worked out from the station callsign at the current UTC time.
            if (loggingSettings.lastMyDxcc >= 0)
            {
                myDxcc = CountryList.GetCountryList(CountryList.ListType.Cl2b, true).GetDxccCountryByNumber(myDxcc, out myCountry);
            }
            else
            {
                myDxcc = CountryList.GetCountryList(CountryList.ListType.Cl2b, true).GetDxccCountryByCallsign(txtStationCallsign.Text, getUtcNowWholeSeconds(), out myCountry);
            }
            if (myDxcc >= 0)
            {
                // If the country name is not an exact list entry, FindStringExact gives -1 and the
                // list is left with no selection.
                cboMyCountry.SelectedIndex = cboMyCountry.FindStringExact(myCountry);
                txtMyDxcc.Text = myDxcc.ToString();
            }

            txtMyGridSquare.Text = loggingSettings.lastMyGridSquare;

            txtMyRadio.Text = loggingSettings.lastMyRadio;
            txtMyAntenna.Text = loggingSettings.lastMyAntenna;

            txtMySOTARef.Text = loggingSettings.lastMySotaRef;

            // EQSL_QSL_SENT
            QslSentValue eqsoSent;
            // For a new QSO, the eQSL sent status is the only status given a default, and its date
            // is today's UTC date.
            try
            {
                eqsoSent = new QslSentValue(loggingSettings.DefaultEqslSent);
            }
            catch
            {
                eqsoSent = new QslSentValue();
            }
            cboEqslSent.SelectedIndex = eqsoSent.ToListIndex();
            setDtpDateUtc(dtpEqslSDate, DateTime.UtcNow.Date);
            bool eActive = eqsoSent.IsDateApplicable();
            dtpEqslSDate.Visible = eActive;
            btnSetEqslSDate.Enabled = eActive;
        }

        /// <summary>
        /// For the listed close reasons, unsaved changes bring up a Yes/No prompt that defaults to
        /// No, and No cancels the close; other reasons close without asking.
        /// </summary>
        private void NewQso_FormClosing(object sender, FormClosingEventArgs e)
        {
            switch (e.CloseReason)
            {
                case CloseReason.None:
                case CloseReason.MdiFormClosing:
                case CloseReason.UserClosing:
                case CloseReason.FormOwnerClosing:
                case CloseReason.ApplicationExitCall:
                    if (dirty)
                    {
                        if (MessageBoxEx.Show(this, "You have unsaved changes.\r\n\r\nAre you sure you want to close the window without saving?", "Unsaved Changes", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
                        {
                            e.Cancel = true;
                        }
                    }
                    break;
            }

            // The additional-fields setting is saved even when the close was cancelled above.
            saveAdditionalFieldsSetting();
        }

        /// <summary>
        /// While initialized is false, changes neither mark the form dirty nor update the controls.
        /// </summary>
        private void setDirty()
        {
            if (initialized)
            {
                dirty = true;
                enableControls();
            }
        }

        /// <summary>
        /// Clears the per-contact fields after logging, keeping the station, band, mode, frequency,
        /// power and my-station values for the next contact.
        /// </summary>
        private void resetFieldsForNextQso()
        {
            setNewQsoTimes();
            txtCall.Clear();
            txtDxcc.Clear();
            cboCountry.SelectedIndex = -1;
            txtRstRcvd.Clear();
            txtSrx.Clear();
            txtSrxString.Clear();
            txtRstSent.Clear();
            // txtStx is re-set to the number after the one logged (e.g. 001 -> 002)
            int stx;
            // A blank, non-numeric or non-positive serial clears the box instead of going on
            // counting.
            if (int.TryParse(txtStx.Text.Trim(), out stx)
                && stx > 0)
            {
                txtStx.Text = (stx + 1).ToString("000");
            }
            else
            {
                txtStx.Clear();
            }
            txtName.Clear();
            txtQth.Clear();
            cboState.Text = string.Empty;
            txtCnty.Clear();
            txtGridSquare.Clear();
            txtDistance.Clear();
            // Index 0 is the first entry in each of these lists, the state each one starts from
            // for a new contact.
            cboQsoComplete.SelectedIndex = 0;
            txtRxPwr.Clear();
            txtAge.Clear();
            txtComment.Clear();
            txtQslMsg.Text = loggingSettings.defaultQslMsg;
            txtFistsMemberNo.Clear();
            txtFistsCcNo.Clear();
            txtAreaCode.Clear();
            txtEucwClubName.Clear();
            txtEucwClubMemberNo.Clear();
            cboFistsAwardsInclusion.SelectedIndex = 0;
            cboFistsActivitiesInclusion.SelectedIndex = 0;
            txtAlphaNumeric.Clear();
            txtSOTARef.Clear();
            cboRsgbVhfContestsInclusion.SelectedIndex = 0;
        }

        /// <summary>
        /// A failed validation saves nothing and leaves the entries in place; an exception is
        /// reported through Logger.Log2Box and not passed on.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                btnSave.Focus();
                Cursor = Cursors.WaitCursor;
                if (validateControls())
                {
                    // Because on .Net 2.0 the .Focus() and .Select method calls aren't reliable
                    // (stops working after a while - don't ask me why),
                    // I disable the form while saving - so the mouse and keyboard don't work,
                    // and hence the focus() and select() don't get upset.
                    Enabled = false;
                    Refresh();
                    save();
                    // After a save the fields are reset and dirty is cleared, so the next contact
                    // starts clean, and focus goes back to the start time.
                    resetFieldsForNextQso();
                    dirty = false;
                    enableControls();
                    dtpStartTime.Focus();
                }
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
            finally
            {
                // Runs on success, failure and exception, so the cursor and the form are always
                // restored.
                Cursor = Cursors.Default;
                Enabled = true;
            }
        }

        /// <summary>
        /// Validates and saves like btnSave_Click, but closes the window instead of resetting for
        /// another contact.
        /// </summary>
        private void btnSaveClose_Click(object sender, EventArgs e)
        {
            try
            {
                btnSaveClose.Focus();
                Cursor = Cursors.WaitCursor;
                if (validateControls())
                {
                    // Because on .Net 2.0 the .Focus() and .Select method calls aren't reliable
                    // (stops working after a while - don't ask me why),
                    // I disable the form while saving - so the mouse and keyboard don't work,
                    // and hence the focus() and select() don't get upset.
                    Enabled = false;
                    Refresh();
                    save();
                    Close();
                }
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
            finally
            {
                Cursor = Cursors.Default;
                Enabled = true;
            }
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

        private void btnHelp_Click(object sender, EventArgs e)
        {
            try
            {
                // Opens the help file named by helpProvider, at the navigator and keyword set for
                // this form.
                Help.ShowHelp(this, helpProvider.HelpNamespace, helpProvider.GetHelpNavigator(this), helpProvider.GetHelpKeyword(this));
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        private void btnSetStartTime_Click(object sender, EventArgs e)
        {
            try
            {
                // Sets the picker to the current UTC time in whole seconds and moves focus to it;
                // the end-time button does the same for the end picker.
                setDtpStartTimeUtc(getUtcNowWholeSeconds());
                dtpStartTime.Focus();
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        private void btnSetEndTime_Click(object sender, EventArgs e)
        {
            try
            {
                setDtpEndTimeUtc(getUtcNowWholeSeconds());
                dtpEndTime.Focus();
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }
    }
}

/*
 * Fills the QSO entry form, either from an existing logbook row (`row`) when editing or from the
 * remembered `loggingSettings` when logging a new contact. It also handles the close prompt for
 * unsaved changes, dirty tracking, clearing per-contact fields after a contact is logged, and the
 * toolbar button handlers. When editing, some values are parsed out of the stored comment text by
 * `ExtractAndRemoveParametersFromComment`, and several of those override the matching columns. The
 * shared state is `row`, `loggingSettings`, `entrantCallsign`, `dirty` and `initialized`.
 * `SetDirty` does nothing until `initialized` is set, and the save handlers call
 * `validateControls` before `Save`.
 */
using System;
using System.Windows.Forms;
using AdifUtilities;
using ControlLibrary;

namespace QuavaVan
{
    public partial class NewQso : Form
    {
        /// <summary>
        /// Copies the columns of `row` into the controls for editing, and hides `tsBtnSave` so that
        /// this button cannot save in edit mode. Each status field is parsed in a try block, and
        /// any value that fails to parse falls back to a default instead of stopping the load.
        /// </summary>
        private void LoadEditQso()
        {
            // When `DisplayUtc` is false, the start time is converted to local time only for the
            // window title. The start and end pickers are set from the raw `COL_TIME_ON` and
            // `COL_TIME_OFF` values below.
            var dt1 = Utilities.DisplayUtc ? row.COL_TIME_ON : row.COL_TIME_ON.ToLocalTime();
            this.Text = "Edit QSO : " + row.COL_CALL + " " +
                        dt1.ToString("dd MMM yyyy  HH:mm");

            tsBtnSave.Visible = false;

            int fcNrXtra, fccNrXtra, ageXtra;
            double rxPwrXtra;
            string areaCodeXtra, clubNameXtra, clubNrXtra, myMorseKeyType;
            Utilities.QsoInclusion fistsAwardsInclusion, fistsActivitiesInclusion, rsgbVhfContestsInclusion;
            // The returned comment text has the embedded parameters removed, and that text is what
            // appears in `txtComment`. The out values feed the RX power, age, FISTS, area code,
            // EUCW club, inclusion and own key type controls further down.
            var comment = Utilities.ExtractAndRemoveParametersFromComment(
                row.COL_COMMENT, row.COL_FISTS, row.COL_FISTS_CC, row.COL_RX_PWR, row.COL_AGE, row.COL_MY_MORSE_KEY_TYPE,
                out fcNrXtra, out fccNrXtra, out rxPwrXtra, out areaCodeXtra, out clubNameXtra, out clubNrXtra,
                out ageXtra, out fistsAwardsInclusion, out fistsActivitiesInclusion, out rsgbVhfContestsInclusion, 
                out myMorseKeyType);

            SetDtpStartTimeUtc(row.COL_TIME_ON);
            SetDtpEndTimeUtc(row.COL_TIME_OFF);

            txtCall.Text = row.COL_CALL;
            txtRstRcvd.Text = row.COL_RST_RCVD;
            // Serial numbers are zero-padded to three digits only when positive, so 7 becomes
            // "007" and 1234 stays "1234". Zero or a negative value leaves the box empty.
            if (row.COL_SRX > 0) txtSrx.Text = row.COL_SRX.ToString("000");
            txtSrxString.Text = row.COL_SRX_STRING;
            txtRstSent.Text = row.COL_RST_SENT;
            if (row.COL_STX > 0) txtStx.Text = row.COL_STX.ToString("000");
            txtName.Text = row.COL_NAME;
            txtQth.Text = row.COL_QTH;
            txtCnty.Text = row.COL_CNTY;
            txtGridSquare.Text = row.COL_GRIDSQUARE;
            cboState.Text = row.COL_STATE;
            // A non-negative DXCC number is checked against the country list, which returns a
            // number and the country name. Both controls are filled only if that lookup also gives
            // a non-negative result, so an unknown entity leaves them blank.
            var dxcc = row.COL_DXCC;
            if (dxcc >= 0)
            {
                string country;
                dxcc = CountryList.GetCountryList(CountryList.ListType.Cl2b, true).GetDxccCountryByNumber(dxcc, out country);
                if (dxcc >= 0)
                {
                    cboCountry.Text = country;
                    txtDxcc.Text = dxcc.ToString();
                }
            }
            while (comment.Contains("  ")) comment = comment.Replace("  ", " ");
            // The loop above collapses runs of spaces left in the comment, so "a   b" becomes "a
            // b", and the result is trimmed before display.
            txtComment.Text = comment.Trim();

            // Mode and submode are upper-cased and merged into the single combined entry that the
            // mode combo uses.
            cboMode.Text = AdifMode.GetCombinedEntryFromModeSubmode(row.COL_MODE.ToUpper(), row.COL_SUBMODE.ToUpper());

            cboBand.Text = row.COL_BAND.ToLower();
            var d = row.COL_FREQ;
            // Frequency is shown with the shared `freqFormat` string, and only when it is
            // positive.
            if (d > 0) txtFreq.Text = d.ToString(freqFormat);

            // The RX power taken from the comment wins. The column is used only when that extra
            // value is zero or less. For example, an extra of 0 with a column of 5 shows "5",
            // while an extra of 10 shows "10" whatever the column holds.
            var rxPwr = rxPwrXtra;
            if (rxPwr <= 0) rxPwr = row.COL_RX_PWR;
            if (rxPwr > 0) txtRxPwr.Text = rxPwr.ToString();

            if (rxPwrXtra > 0) txtRxPwr.Text = rxPwrXtra.ToString();

            // Age works the same way: an extra below 1 falls back to `COL_AGE`, and the chosen
            // value is shown only if `IsValidAge` accepts it.
            var age = ageXtra;
            if (age < 1) age = row.COL_AGE;
            if (Utilities.IsValidAge(age)) txtAge.Text = age.ToString();

            string propDisplayValue;
            // If `GetDisplayValue` throws for an unrecognised propagation mode code, the combo is
            // left empty instead.
            try
            {
                propDisplayValue = AdifPropMode.GetDisplayValue(row.COL_PROP_MODE);
            }
            catch
            {
                propDisplayValue = string.Empty;
            }
            cboPropMode.Text = propDisplayValue;

            QsoComplete qsoComplete;
            try
            {
                // An unparseable QSO_COMPLETE value becomes a default-constructed `QsoComplete`,
                // and its list index then selects the combo entry.
                qsoComplete = new QsoComplete(row.COL_QSO_COMPLETE);
            }
            catch
            {
                qsoComplete = new QsoComplete();
            }
            cboQsoComplete.SelectedIndex = qsoComplete.ToListIndex();

            txtQslMsg.Text = row.COL_QSLMSG;

            // The FISTS numbers come only from the comment extras and are shown only when
            // positive. The area code is shown only when it is non-empty and passes
            // `IsValidAreaCode`.
            if (fcNrXtra > 0) txtFistsMemberNo.Text = fcNrXtra.ToString();
            if (fccNrXtra > 0) txtFistsCcNo.Text = fccNrXtra.ToString();
            if (areaCodeXtra.Length > 0 && Utilities.IsValidAreaCode(areaCodeXtra))
                txtAreaCode.Text = areaCodeXtra.ToString();

            // For both FISTS combos, every inclusion value other than `Exclude` (including
            // `NoPoints`) is shown as Include. Only the RSGB combo further down has a No Points
            // entry.
            switch (fistsAwardsInclusion)
            {
                case Utilities.QsoInclusion.Exclude:
                    cboFistsAwardsInclusion.SelectedItem = inclusionItemExclude;
                    break;

                default:
                    cboFistsAwardsInclusion.SelectedItem = inclusionItemInclude;
                    break;
            }
            switch (fistsActivitiesInclusion)
            {
                case Utilities.QsoInclusion.Exclude:
                    cboFistsActivitiesInclusion.SelectedItem = inclusionItemExclude;
                    break;

                default:
                    cboFistsActivitiesInclusion.SelectedItem = inclusionItemInclude;
                    break;
            }

            txtEucwClubName.Text = clubNameXtra;
            txtEucwClubMemberNo.Text = clubNrXtra;

            // NightmareKey
            txtAlphaNumeric.Text = Callsign.GetCallsign(row.COL_CALL).NightmareKey;
            // The callsign is parsed once more here to fill the prefix box.
            txtPrefix.Text = Callsign.GetCallsign(row.COL_CALL).Prefix;

            // Station details
            txtStationCallsign.Text = row.COL_STATION_CALLSIGN;

            txtOwnerCallsign.Text = row.COL_OWNER_CALLSIGN;

            txtOperator.Text = row.COL_OPERATOR;

            // Fills an empty owner from a chain of fallbacks. An empty owner takes the station
            // callsign, an empty station takes the operator, and an empty operator takes
            // `entrantCallsign`. With all three empty, all become the entrant callsign. With
            // station "X" and owner empty, the owner becomes "X" and the operator stays as stored.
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

            // If the own DXCC number is set, the country text is derived from it. Otherwise the
            // number is looked up from the stored country name as of the QSO start time. Either
            // way, the controls are filled only when a non-negative number results.
            var myDxcc = row.COL_MY_DXCC;
            var myCountry = row.COL_MY_COUNTRY;
            if (myDxcc >= 0)
            {
                myCountry = AdifCountry.StringToDb(myDxcc);
            }
            else
            {
                myDxcc = CountryList.GetCountryList(CountryList.ListType.Cl2b, true)
                    .GetDxccCountryByName(myCountry, row.COL_TIME_ON);
            }
            if (myDxcc >= 0)
            {
                cboMyCountry.Text = myCountry;
                txtMyDxcc.Text = myDxcc.ToString();
            }

            txtMyGridSquare.Text = row.COL_MY_GRIDSQUARE;

            var txPwr = row.COL_TX_PWR;
            if (txPwr > 0) txtTxPwr.Text = txPwr.ToString();

            txtMyRadio.Text = row.COL_MY_RIG;
            txtMyAntenna.Text = row.COL_MY_ANTENNA;

            // The key type display text is matched exactly against the combo items. No match,
            // including an empty value, selects index 0.
            CboMorseKeyType.SelectedIndex = CboMorseKeyType.FindStringExact(AdifMorseKeyType.GetDisplayValue(row.COL_MORSE_KEY_TYPE));
            if (CboMorseKeyType.SelectedIndex < 0) CboMorseKeyType.SelectedIndex = 0;
            TxtMorseKeyInfo.Text = row.COL_MORSE_KEY_INFO;

            // The own key type taken from the comment overrides `COL_MY_MORSE_KEY_TYPE` whenever
            // it is non-empty.
            var keyType = myMorseKeyType.Length > 0 ? myMorseKeyType : row.COL_MY_MORSE_KEY_TYPE;
            CboMyMorseKeyType.SelectedIndex = CboMyMorseKeyType.FindStringExact(AdifMorseKeyType.GetDisplayValue(keyType));
            if (CboMyMorseKeyType.SelectedIndex < 0) CboMyMorseKeyType.SelectedIndex = 0;
            TxtMyMorseKeyInfo.Text = row.COL_MY_MORSE_KEY_INFO;

            while (comment.Contains("  ")) comment = comment.Replace("  ", " ");
            txtComment.Text = comment.Trim();

            txtSOTARef.Text = row.COL_SOTA_REF;
            txtMySOTARef.Text = row.COL_MY_SOTA_REF;

            // The same pattern repeats for paper QSL, eQSL, LoTW and Club Log. First the status is
            // parsed, falling back to the default value if parsing fails. Then a date earlier than
            // `Year1900` is raised to `Year1900`, so a `DateTime.MinValue` date becomes `Year1900`
            // before reaching the picker. Finally, the date picker is shown and its "set" button
            // enabled only when the status says a date applies.
            QslRcvdValue qslRcvdVal;
            try
            {
                qslRcvdVal = new QslRcvdValue(row.COL_QSL_RCVD);
            }
            catch
            {
                qslRcvdVal = new QslRcvdValue();
            }
            cboQslRcvd.SelectedIndex = qslRcvdVal.ToListIndex();
            var qsLrDate = row.COL_QSLRDATE;
            if (qsLrDate < Utilities.Year1900) qsLrDate = Utilities.Year1900;
            SetDtpDateUtc(dtpQslRDate, qsLrDate);
            var dateApplicable = qslRcvdVal.IsDateApplicable();
            dtpQslRDate.Visible = dateApplicable;
            btnSetQslRDate.Enabled = dateApplicable;

            QslSentValue qslSentVal;
            try
            {
                qslSentVal = new QslSentValue(row.COL_QSL_SENT);
            }
            catch
            {
                qslSentVal = new QslSentValue();
            }
            cboQslSent.SelectedIndex = qslSentVal.ToListIndex();
            var qslSDate = row.COL_QSLSDATE;
            if (qslSDate < Utilities.Year1900) qslSDate = Utilities.Year1900;
            SetDtpDateUtc(dtpQslSDate, qslSDate);
            dateApplicable = qslSentVal.IsDateApplicable();
            dtpQslSDate.Visible = dateApplicable;
            btnSetQslSDate.Enabled = dateApplicable;

            // eQSL and LoTW statuses reuse the same received and sent value types as paper QSL.
            QslRcvdValue eQslRcvdVal;
            try
            {
                eQslRcvdVal = new QslRcvdValue(row.COL_EQSL_QSL_RCVD);
            }
            catch
            {
                eQslRcvdVal = new QslRcvdValue();
            }
            cboEqslRcvd.SelectedIndex = eQslRcvdVal.ToListIndex();
            var eQslRDate = row.COL_EQSL_QSLRDATE;
            if (eQslRDate < Utilities.Year1900) eQslRDate = Utilities.Year1900;
            SetDtpDateUtc(dtpEqslRDate, eQslRDate);
            dateApplicable = eQslRcvdVal.IsDateApplicable();
            dtpEqslRDate.Visible = dateApplicable;
            btnSetEqslRDate.Enabled = dateApplicable;

            QslSentValue eQslSentVal;
            try
            {
                eQslSentVal = new QslSentValue(row.COL_EQSL_QSL_SENT);
            }
            catch
            {
                eQslSentVal = new QslSentValue();
            }
            cboEqslSent.SelectedIndex = eQslSentVal.ToListIndex();
            var eQslSDate = row.COL_EQSL_QSLSDATE;
            if (eQslSDate < Utilities.Year1900) eQslSDate = Utilities.Year1900;
            SetDtpDateUtc(dtpEqslSDate, eQslSDate);
            dateApplicable = eQslSentVal.IsDateApplicable();
            dtpEqslSDate.Visible = dateApplicable;
            btnSetEqslSDate.Enabled = dateApplicable;

            QslRcvdValue lotwRcvdVal;
            try
            {
                lotwRcvdVal = new QslRcvdValue(row.COL_LOTW_QSL_RCVD);
            }
            catch
            {
                lotwRcvdVal = new QslRcvdValue();
            }
            cboLotwRcvd.SelectedIndex = lotwRcvdVal.ToListIndex();
            var lotwRDate = row.COL_LOTW_QSLRDATE;
            if (lotwRDate < Utilities.Year1900) lotwRDate = Utilities.Year1900;
            SetDtpDateUtc(dtpLotwRDate, lotwRDate);
            dateApplicable = lotwRcvdVal.IsDateApplicable();
            dtpLotwRDate.Visible = dateApplicable;
            btnSetLotwRDate.Enabled = dateApplicable;

            QslSentValue lotwSentVal;
            try
            {
                lotwSentVal = new QslSentValue(row.COL_LOTW_QSL_SENT);
            }
            catch
            {
                lotwSentVal = new QslSentValue();
            }
            cboLotwSent.SelectedIndex = lotwSentVal.ToListIndex();
            var lotwSDate = row.COL_LOTW_QSLSDATE;
            if (lotwSDate < Utilities.Year1900) lotwSDate = Utilities.Year1900;
            SetDtpDateUtc(dtpLotwSDate, lotwSDate);
            dateApplicable = lotwSentVal.IsDateApplicable();
            dtpLotwSDate.Visible = dateApplicable;
            btnSetLotwSDate.Enabled = dateApplicable;

            // The Club Log upload status follows the same parse, clamp and visibility steps, using
            // its own value type.
            ClubLogUploadValue clubLogUploadVal;
            try
            {
                clubLogUploadVal = new ClubLogUploadValue(row.COL_CLUBLOG_QSO_UPLOAD_STATUS);
            }
            catch
            {
                clubLogUploadVal = new ClubLogUploadValue();
            }
            cboClubLogUpload.SelectedIndex = clubLogUploadVal.ToListIndex();
            var clubLogUploadDate = row.COL_CLUBLOG_QSO_UPLOAD_DATE;
            if (clubLogUploadDate < Utilities.Year1900) clubLogUploadDate = Utilities.Year1900;
            SetDtpDateUtc(dtpClubLogUploadDate, clubLogUploadDate);
            dateApplicable = clubLogUploadVal.IsDateApplicable();
            dtpClubLogUploadDate.Visible = dateApplicable;
            btnSetClubLogUploadDate.Enabled = dateApplicable;

            // Unlike the FISTS combos, the RSGB VHF contest combo distinguishes three states:
            // `NoPoints`, `Exclude`, and Include for anything else.
            switch (rsgbVhfContestsInclusion)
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
        /// Prepares a blank form for logging and relabels the save buttons as "Log" and "Log
        /// &amp;&amp; Close". The doubled ampersand shows a literal "&amp;" rather than a mnemonic.
        /// Band, mode, frequency, power and station details are carried over from
        /// `loggingSettings`.
        /// </summary>
        private void LoadNewQso()
        {
            this.Text = "Log New QSO";

            tsBtnSave.Text = "Log";
            tsBtnSave.Visible = true;
            tsBtnSaveClose.Text = "Log && Close";

            SetNewQsoTimes();

            // The next sent serial is the last one plus one, so 41 gives "042". A last serial of
            // zero or less leaves the box empty.
            if (loggingSettings.lastStx > 0)
            {
                txtStx.Text = (loggingSettings.lastStx + 1).ToString("000");
            }

            // The remembered mode is selected only on an exact match. Otherwise the combo text is
            // set to `LoggingDefaults.DefaultMode`. Band works the same way below.
            cboMode.SelectedIndex = cboMode.FindStringExact(loggingSettings.lastMode);
            if (cboMode.SelectedIndex < 0) cboMode.Text = LoggingDefaults.DefaultMode;

            cboBand.SelectedIndex = cboBand.FindStringExact(loggingSettings.lastBand);
            if (cboBand.SelectedIndex < 0) cboBand.Text = LoggingDefaults.DefaultBand;

            var d = loggingSettings.lastFreq;
            if (d > 0) txtFreq.Text = d.ToString(freqFormat);

            var txPwr = loggingSettings.lastTxPwr;
            if (txPwr > 0) txtTxPwr.Text = loggingSettings.lastTxPwr.ToString();

            txtQslMsg.Text = loggingSettings.defaultQslMsg;

            // Station, owner and operator each fall back to `entrantCallsign` on their own when
            // their remembered value is empty.
            txtStationCallsign.Text = loggingSettings.lastStationCallsign;
            if (txtStationCallsign.Text.Length == 0) txtStationCallsign.Text = entrantCallsign.ToString();

            txtOwnerCallsign.Text = loggingSettings.lastOwnerCallsign;
            if (txtOwnerCallsign.Text.Length == 0) txtOwnerCallsign.Text = entrantCallsign.ToString();

            txtOperator.Text = loggingSettings.lastOperator;
            if (txtOperator.Text.Length == 0) txtOperator.Text = entrantCallsign.ToString();

            var myDxcc = loggingSettings.lastMyDxcc;

            string myCountry;

            // With no remembered own DXCC number, the entity is derived from the station callsign
            // box at the current UTC time in whole seconds. This depends on the station fallback
            // above having already filled that box.
            if (loggingSettings.lastMyDxcc >= 0)
            {
                myDxcc = CountryList.GetCountryList(CountryList.ListType.Cl2b, true).GetDxccCountryByNumber(myDxcc, out myCountry);
            }
            else
            {
                myDxcc = CountryList.GetCountryList(CountryList.ListType.Cl2b, true).GetDxccCountryByCallsign(txtStationCallsign.Text, GetUtcNowWholeSeconds(), out myCountry);
            }

            if (myDxcc >= 0)
            {
                // The own country is selected by exact match. Text that is not in the list leaves
                // nothing selected, although `txtMyDxcc` is still filled.
                cboMyCountry.SelectedIndex = cboMyCountry.FindStringExact(myCountry);
                txtMyDxcc.Text = myDxcc.ToString();
            }

            txtMyGridSquare.Text = loggingSettings.lastMyGridSquare;

            txtMyRadio.Text = loggingSettings.lastMyRadio;
            txtMyAntenna.Text = loggingSettings.lastMyAntenna;

            CboMyMorseKeyType.SelectedIndex = CboMyMorseKeyType.FindStringExact(
                AdifMorseKeyType.GetDisplayValue(loggingSettings.lastMyMorseKeyType));
            if (CboMyMorseKeyType.SelectedIndex < 0) CboMyMorseKeyType.SelectedIndex = 0;
            TxtMyMorseKeyInfo.Text = loggingSettings.lastMyMorseKeyInfo;

            txtMySOTARef.Text = loggingSettings.lastMySotaRef;

            // Unlike the edit path, this call is not wrapped in a try block, so an exception from
            // `GetDisplayValue` here propagates out of `LoadNewQso`.
            cboPropMode.Text = AdifPropMode.GetDisplayValue(loggingSettings.lastPropMode);

            QslSentValue eQslSentVal;
            try
            {
                // The default eQSL sent status comes from settings and falls back to the default
                // value if it fails to parse. Its date is preset to today's UTC date and is shown
                // only when the status makes a date applicable.
                eQslSentVal = new QslSentValue(loggingSettings.DefaultEqslSent);
            }
            catch
            {
                eQslSentVal = new QslSentValue();
            }
            cboEqslSent.SelectedIndex = eQslSentVal.ToListIndex();
            SetDtpDateUtc(dtpEqslSDate, DateTime.UtcNow.Date);
            var eqslDateApplicable = eQslSentVal.IsDateApplicable();
            dtpEqslSDate.Visible = eqslDateApplicable;
            btnSetEqslSDate.Enabled = eqslDateApplicable;
        }

        #region Events

        /// <summary>
        /// For the listed close reasons, an unsaved form asks for confirmation with No as the
        /// default button, and answering No cancels the close. Other reasons, such as a Windows
        /// shutdown, close without asking. `SaveAdditionalFieldsSetting` runs on every call, even
        /// when the close is cancelled.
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
                        switch (MessageBoxEx.Show(this,
                                "You have unsaved changes.\r\n\r\nAre you sure you want to close the window without saving?",
                                "Unsaved Changes", MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                                MessageBoxDefaultButton.Button2))
                        {
                            case DialogResult.No:
                                e.Cancel = true;
                                break;
                        }
                    }
                    break;
            }

            SaveAdditionalFieldsSetting();
        }

        /// <summary>
        /// Changes that arrive while `initialized` is false do not mark the form dirty or update
        /// control states.
        /// </summary>
        private void SetDirty()
        {
            if (!initialized) return;

            dirty = true;
            EnableControls();
        }

        /// <summary>
        /// Clears only the per-contact fields. Band, mode, frequency, power, station, own location
        /// and own key type are kept for the next contact. The QSL message goes back to the default
        /// from settings.
        /// </summary>
        private void ResetFieldsForNextQso()
        {
            SetNewQsoTimes();
            txtCall.Clear();
            txtDxcc.Clear();
            cboCountry.SelectedIndex = -1;
            txtRstRcvd.Clear();
            txtSrx.Clear();
            txtSrxString.Clear();
            txtRstSent.Clear();
            int stx;
            // A positive numeric serial advances, so "042" becomes "043". Empty, non-numeric or
            // zero text is cleared instead.
            if (int.TryParse(txtStx.Text.Trim(), out stx) && stx > 0)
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
            cboQsoComplete.SelectedIndex = 0;
            txtRxPwr.Clear();
            txtAge.Clear();
            TxtMorseKeyInfo.Clear();
            CboMorseKeyType.SelectedIndex = 0;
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

        #endregion
        
        #region Buttons

        /// <summary>
        /// Validates, then disables and repaints the form while saving. After saving it resets the
        /// fields for the next contact, clears `dirty` and returns focus to the start time. A
        /// failed validation does nothing further. Exceptions are logged, and the finally block
        /// always restores the cursor and re-enables the form.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                if (validateControls())
                {
                    Enabled = false;
                    Refresh();
                    Save();
                    ResetFieldsForNextQso();
                    dirty = false;
                    EnableControls();
                    dtpStartTime.Focus();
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

        /// <summary>
        /// Validates and saves, then closes the form. Because `dirty` is not cleared here,
        /// `FormClosing` can still show the unsaved-changes prompt if it was set. The finally block
        /// restores the cursor and re-enables the form even when the save throws.
        /// </summary>
        private void btnSaveClose_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                if (validateControls())
                {
                    Enabled = false;
                    Refresh();
                    Save();
                    Enabled = true; // Mono ignores Close() on a disabled form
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
                // Closing goes through `NewQso_FormClosing`, so unsaved changes trigger the
                // confirmation prompt.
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
                // Opens help using the namespace, navigator and keyword that `helpProvider` holds
                // for this form.
                Help.ShowHelp(this, helpProvider.HelpNamespace, helpProvider.GetHelpNavigator(this),
                    helpProvider.GetHelpKeyword(this));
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
                // Sets the start time to the current UTC time truncated to whole seconds, then
                // focuses the picker. The end time button below does the same for the end picker.
                SetDtpStartTimeUtc(GetUtcNowWholeSeconds());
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
                SetDtpEndTimeUtc(GetUtcNowWholeSeconds());
                dtpEndTime.Focus();
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }
        #endregion
    }
}

/*
 * Copies the QSO entry form's controls into a logbook row, writes that row to the database, and
 * handles the change events that mark the form as edited. When no row is being edited (row is
 * null), Save first records the values just entered in loggingSettings and saves them, then builds
 * a new row. It copies each control into the row only where the value differs, adds tagged text to
 * the comment, and then inserts the row or updates the existing one. The handlers filter typed
 * characters, call SetDirty and refresh derived fields such as duration, distance, prefix, DXCC
 * and QSL date pickers. Save clears row and dirty at the end, so the next Save starts a new
 * record.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;

namespace QuavaVan
{
    public partial class NewQso : Form
    {
        private void Save()
        {
            // Recorded before a new row is created further down, because after that row is no
            // longer null and only this flag can choose insert over update.
            bool savedRowIsNew = false;
            LogbookDataSetTableAdapters.LOGBOOKTableAdapter adapt;
            // Keywords appended to the comment text in "{0} {1} {2}" form. For example, comment
            // "tnx" with area code "123" becomes "tnx AREACODE 123". An empty comment gives "
            // AREACODE 123", with a leading space.
            const string comment_FISTSAwards = "FISTSAWARDS";
            const string comment_FISTSActivities = "FISTSACTIVITIES";
            const string comment_RsgbVhfContests = "RSGBVHFCONTESTS";
            const string comment_EUCWCLUB = "EUCWCLUB";
            const string comment_EUCWMEMBER = "EUCWMEMBER";
            const string comment_EXCLUDE = "EXCLUDE";
            const string comment_NOPOINTS = "NOPOINTS";
            const string comment_AreaCode = "AREACODE";
            string comment = null;

            try
            {
                // A null row means a new QSO, so the values just entered are remembered as the
                // "last" settings. Edits to an existing row leave them alone.
                if (row == null)
                {
                    savedRowIsNew = true;

                    DateTime wrkDTP = this.GetDtpAbsoluteEndTimeUtc();
                    loggingSettings.lastEndTime = wrkDTP;

                    int wrkStoredInt;
                    // Only a positive serial is kept. "0", "" or unparseable text store -1.
                    if (int.TryParse(this.txtStx.Text.Trim(), out wrkStoredInt) && (wrkStoredInt > 0))
                        loggingSettings.lastStx = wrkStoredInt;
                    else
                        loggingSettings.lastStx = -1;

                    loggingSettings.lastMode = this.cboMode.Text;
                    loggingSettings.lastBand = this.cboBand.Text;

                    double wrkStoredDouble;
                    // On parse failure the setting gets -1, whereas the row's frequency further
                    // down falls back to 0.
                    if (double.TryParse(this.txtFreq.Text, out wrkStoredDouble))
                        loggingSettings.lastFreq = wrkStoredDouble;
                    else
                        loggingSettings.lastFreq = -1;

                    if (double.TryParse(this.txtTxPwr.Text, out wrkStoredDouble))
                        loggingSettings.lastTxPwr = wrkStoredDouble;
                    else
                        loggingSettings.lastTxPwr = -1;

                    loggingSettings.lastStationCallsign = this.txtStationCallsign.Text;
                    loggingSettings.lastOwnerCallsign = this.txtOwnerCallsign.Text;
                    loggingSettings.lastOperator = this.txtOperator.Text;

                    // With no country selected, lastMyDxcc is not assigned and keeps its previous
                    // value. The key type below follows the same rule.
                    if (this.cboMyCountry.SelectedIndex >= 0)
                        loggingSettings.lastMyDxcc = ((CountryList.DxccEntry)this.cboMyCountry.SelectedItem).Dxcc;

                    loggingSettings.lastMyGridSquare = this.txtMyGridSquare.Text;
                    loggingSettings.lastMyRadio = this.txtMyRadio.Text;
                    loggingSettings.lastMyAntenna = this.txtMyAntenna.Text;

                    if (this.CboMyMorseKeyType.SelectedIndex >= 0)
                        loggingSettings.lastMyMorseKeyType = AdifMorseKeyType.GetAdifValue(this.CboMyMorseKeyType.Text);

                    loggingSettings.lastMyMorseKeyInfo = this.TxtMyMorseKeyInfo.Text;

                    loggingSettings.lastMySotaRef = this.txtMySOTARef.Text;

                    // A failure here is ignored and lastPropMode keeps its earlier value, so the
                    // rest of the settings are still saved.
                    try
                    {
                        loggingSettings.lastPropMode = AdifPropMode.GetAdifValue(this.cboPropMode.Text);
                    }
                    catch
                    {
                    }
                }

                // Runs on every Save, including edits of an existing row, but then only values
                // from earlier saves are written.
                loggingSettings.Save();
            }
            catch (Exception)
            {
                // A settings failure is only logged and not rethrown, so writing the QSO row below
                // still goes ahead.
                Logger.Log2("Exception while saving settings failed");
            }

            // The adapter is used for both the insert and the update at the end.
            adapt = QsoLogbook.DbTable.Adapter;

            if (row == null)
            {
                // A fresh row from the form's table is passed through RemoveNulls before the
                // comparisons below read its columns.
                row = tbl.NewLOGBOOKRow();
                Utilities.RemoveNulls(row);
            }

            // Each column below is assigned only when the new value differs from the stored one,
            // so unchanged columns on an existing row are not written.
            if (row.COL_TIME_ON != this.GetDtpStartTimeUtc())
                row.COL_TIME_ON = this.GetDtpStartTimeUtc();

            // The end timestamp takes the start date plus the end picker's time of day. For
            // example, start 23:50 and end 00:10 gives 00:10 on the day after the start, because
            // the end time of day is earlier than the start's.
            DateTime dtpEndDateTime = this.GetDtpStartTimeUtc().Date.Add(this.GetDtpEndTimeUtc().TimeOfDay);
            if (this.GetDtpEndTimeUtc().TimeOfDay < this.GetDtpStartTimeUtc().TimeOfDay)
                dtpEndDateTime = dtpEndDateTime.AddDays(1);

            if (row.COL_TIME_OFF != dtpEndDateTime)
                row.COL_TIME_OFF = dtpEndDateTime;

            // Trimmed callsign text, stored in the case it was typed.
            string callUc = this.txtCall.Text.Trim();
            if (row.COL_CALL != callUc)
                row.COL_CALL = callUc;

            string wrkString = this.txtRstRcvd.Text.Trim();
            if (row.COL_RST_RCVD != wrkString)
                row.COL_RST_RCVD = wrkString;

            int wrkInt;
            // A received serial that is empty, unparseable or negative is stored as -1. For
            // example, "" gives -1 and "007" gives 7.
            if (!int.TryParse(this.txtSrx.Text.Trim(), out wrkInt) || wrkInt < 0)
                wrkInt = -1;

            if (row.COL_SRX != wrkInt)
                row.COL_SRX = wrkInt;

            wrkString = this.txtSrxString.Text.Trim();
            if (row.COL_SRX_STRING != wrkString)
                row.COL_SRX_STRING = wrkString;

            wrkString = this.txtRstSent.Text.Trim();
            if (row.COL_RST_SENT != wrkString)
                row.COL_RST_SENT = wrkString;

            // The sent serial uses the same -1 rule as the received serial.
            if (!int.TryParse(this.txtStx.Text.Trim(), out wrkInt) || wrkInt < 0)
                wrkInt = -1;

            if (row.COL_STX != wrkInt)
                row.COL_STX = wrkInt;

            wrkString = this.txtName.Text.Trim();
            if (row.COL_NAME != wrkString)
                row.COL_NAME = wrkString;

            wrkString = this.txtQth.Text.Trim();
            if (row.COL_QTH != wrkString)
                row.COL_QTH = wrkString;

            wrkString = this.txtCnty.Text.Trim();
            if (row.COL_CNTY != wrkString)
                row.COL_CNTY = wrkString;

            wrkString = this.txtGridSquare.Text.Trim();
            if (row.COL_GRIDSQUARE != wrkString)
                row.COL_GRIDSQUARE = wrkString;

            wrkString = this.cboState.Text.Trim();
            if (row.COL_STATE != wrkString)
                row.COL_STATE = wrkString;

            // DXCC and country come from the selected entry. With nothing selected, or an entry
            // with a negative DXCC, they become -1 and the empty string.
            int dxcc = -1;
            string country = null;

            if (this.cboCountry.SelectedIndex >= 0)
            {
                CountryList.DxccEntry entry = (CountryList.DxccEntry)this.cboCountry.SelectedItem;
                dxcc = entry.Dxcc;
                country = entry.Country;
            }

            if (dxcc < 0)
            {
                dxcc = -1;
                country = string.Empty;
            }

            if (row.COL_DXCC != dxcc)
                row.COL_DXCC = dxcc;

            if (row.COL_COUNTRY != country)
                row.COL_COUNTRY = country;

            // The comment starts as the trimmed text box and collects keyword tags through the
            // rest of the method. It is written to the row only near the end.
            comment = this.txtComment.Text.Trim();

            // Only a mode picked from the list counts; free text that matches no item gives an
            // empty mode. The combined entry is then split, and the mode part overwrites wrkMode.
            string wrkMode = this.cboMode.SelectedIndex >= 0 ?
                this.cboMode.Text : string.Empty;

            string submode;
            AdifMode.GetModeSubmodeFromCombinedEntry(wrkMode, out wrkMode, out submode);

            if (row.COL_MODE != wrkMode)
                row.COL_MODE = wrkMode;

            if (row.COL_SUBMODE != submode)
                row.COL_SUBMODE = submode;

            // The band follows the same rule: empty unless an item is selected.
            string wrkBand = this.cboBand.SelectedIndex >= 0 ?
                this.cboBand.Text : string.Empty;

            if (row.COL_BAND != wrkBand)
                row.COL_BAND = wrkBand;

            double wrkDouble;

            // Frequency and receive power fall back to 0 when unparseable or negative, for example
            // "-1" gives 0.
            if (!double.TryParse(this.txtFreq.Text.Trim(), out wrkDouble) || wrkDouble < 0)
                wrkDouble = 0;

            if (row.COL_FREQ != wrkDouble)
                row.COL_FREQ = wrkDouble;

            if (!double.TryParse(this.txtRxPwr.Text.Trim(), out wrkDouble) || wrkDouble < 0)
                wrkDouble = 0;

            if (row.COL_RX_PWR != wrkDouble)
                row.COL_RX_PWR = wrkDouble;

            // Age falls back to 0 on failure. Unlike the other numeric boxes, the text is parsed
            // untrimmed.
            if (!int.TryParse(this.txtAge.Text, out wrkInt) || (wrkInt < 0))
                wrkInt = 0;

            if (row.COL_AGE != wrkInt)
                row.COL_AGE = wrkInt;

            // This call is not wrapped like the settings call above, so a failure here leaves Save
            // by exception before the row is written.
            string wrkPropMode = AdifPropMode.GetAdifValue(
                this.cboPropMode.Text);

            if (row.COL_PROP_MODE != wrkPropMode)
                row.COL_PROP_MODE = wrkPropMode;

            // The completion status string is derived from the combo's index through QsoComplete.
            QsoComplete qsoComplete = new QsoComplete(this.cboQsoComplete.SelectedIndex);
            string wrkQsoComplete = qsoComplete.ToString();
            if (row.COL_QSO_COMPLETE != wrkQsoComplete)
                row.COL_QSO_COMPLETE = wrkQsoComplete;

            wrkString = this.txtQslMsg.Text.Trim();
            if (row.COL_QSLMSG != wrkString)
                row.COL_QSLMSG = wrkString;

            // An empty FISTS box stores 0. Non-empty text that fails to parse leaves the column
            // untouched. Since the handler strips non-digits, that happens only on overflow, for
            // example "99999999999".
            int fistsMemberNo;
            bool parsed;
            if (this.txtFistsMemberNo.Text.Length == 0)
            {
                fistsMemberNo = 0;
                parsed = true;
            }
            else
            {
                parsed = int.TryParse(this.txtFistsMemberNo.Text,
                    out fistsMemberNo);
            }

            if (parsed)
                if (row.COL_FISTS != fistsMemberNo)
                    row.COL_FISTS = fistsMemberNo;

            // The FISTS CC number uses the same rule: empty gives 0, and a failed parse keeps the
            // stored value.
            int fistsCCMemberNo;
            if (this.txtFistsCcNo.Text.Length == 0)
            {
                fistsCCMemberNo = 0;
                parsed = true;
            }
            else
            {
                parsed = int.TryParse(this.txtFistsCcNo.Text,
                    out fistsCCMemberNo);
            }
            if (parsed)
                if (row.COL_FISTS_CC != fistsCCMemberNo)
                    row.COL_FISTS_CC = fistsCCMemberNo;

            // The area code is added to the comment, not to a column, and only when it parses as
            // an int. Overflowing digits add nothing.
            int areaCodeInt;
            if (this.txtAreaCode.Text.Length > 0)
                if (int.TryParse(this.txtAreaCode.Text,
                    out areaCodeInt))
                    comment = string.Format("{0} {1} {2}",
                        comment, comment_AreaCode, this.txtAreaCode.Text);

            // The EUCW club name and member number are also kept as comment tags, each only when
            // its trimmed text is non-empty.
            string eucwClub = this.txtEucwClubName.Text.Trim();
            if (eucwClub.Length > 0)
                comment = string.Format("{0} {1} {2}",
                    comment, comment_EUCWCLUB, eucwClub);

            string eucwMemberNo = this.txtEucwClubMemberNo.Text.Trim();
            if (eucwMemberNo.Length > 0)
                comment = string.Format("{0} {1} {2}",
                    comment, comment_EUCWMEMBER, eucwMemberNo);

            // Reads Id from the selected InclusionItem. Only Exclude adds a FISTSAWARDS EXCLUDE
            // tag; other choices add nothing.
            Utilities.QsoInclusion fistsAwardsInclude =
                ((InclusionItem)this.cboFistsAwardsInclusion.SelectedItem).Id;

            if (fistsAwardsInclude == Utilities.QsoInclusion.Exclude)
                comment = string.Format("{0} {1} {2}",
                    comment, comment_FISTSAwards, comment_EXCLUDE);

            // The FISTS activities choice follows the same rule, tagging FISTSACTIVITIES EXCLUDE.
            Utilities.QsoInclusion fistsActivitiesInclude =
                ((InclusionItem)this.cboFistsActivitiesInclusion.SelectedItem).Id;

            if (fistsActivitiesInclude == Utilities.QsoInclusion.Exclude)
                comment = string.Format("{0} {1} {2}",
                    comment, comment_FISTSActivities, comment_EXCLUDE);

            wrkString = this.txtStationCallsign.Text.Trim();
            if (row.COL_STATION_CALLSIGN != wrkString)
                row.COL_STATION_CALLSIGN = wrkString;

            wrkString = this.txtOwnerCallsign.Text.Trim();
            if (row.COL_OWNER_CALLSIGN != wrkString)
                row.COL_OWNER_CALLSIGN = wrkString;

            wrkString = this.txtOperator.Text.Trim();
            if (row.COL_OPERATOR != wrkString)
                row.COL_OPERATOR = wrkString;

            // Reset before reusing the variables for the station's own country, which follows the
            // same -1 and empty-string rule as the worked station's.
            dxcc = -1;
            country = null;

            if (this.cboMyCountry.SelectedIndex >= 0)
            {
                CountryList.DxccEntry entry = (CountryList.DxccEntry)this.cboMyCountry.SelectedItem;
                dxcc = entry.Dxcc;
                country = entry.Country;
            }

            if (dxcc < 0)
            {
                dxcc = -1;
                country = string.Empty;
            }

            if (row.COL_MY_DXCC != dxcc)
                row.COL_MY_DXCC = dxcc;

            if (row.COL_MY_COUNTRY != country)
                row.COL_MY_COUNTRY = country;

            wrkString = this.txtMyGridSquare.Text.Trim();
            if (row.COL_MY_GRIDSQUARE != wrkString)
                row.COL_MY_GRIDSQUARE = wrkString;

            // Transmit power falls back to 0 when unparseable or negative.
            if (!double.TryParse(this.txtTxPwr.Text.Trim(), out wrkDouble) || wrkDouble < 0)
                wrkDouble = 0;

            if (row.COL_TX_PWR != wrkDouble)
                row.COL_TX_PWR = wrkDouble;

            // Rig and antenna are stored as typed, without trimming.
            wrkString = this.txtMyRadio.Text;
            if (row.COL_MY_RIG != wrkString)
                row.COL_MY_RIG = wrkString;

            wrkString = this.txtMyAntenna.Text;
            if (row.COL_MY_ANTENNA != wrkString)
                row.COL_MY_ANTENNA = wrkString;

            // Both key types, the worked station's and the operator's own, go through
            // AdifMorseKeyType to get the stored value.
            string wrkMorseKeyType = AdifMorseKeyType.GetAdifValue(
                this.CboMorseKeyType.Text);

            if (row.COL_MORSE_KEY_TYPE != wrkMorseKeyType)
                row.COL_MORSE_KEY_TYPE = wrkMorseKeyType;

            wrkString = this.TxtMorseKeyInfo.Text;
            if (row.COL_MORSE_KEY_INFO != wrkString)
                row.COL_MORSE_KEY_INFO = wrkString;

            string wrkMyMorseKeyType = AdifMorseKeyType.GetAdifValue(
                this.CboMyMorseKeyType.Text);

            if (row.COL_MY_MORSE_KEY_TYPE != wrkMyMorseKeyType)
                row.COL_MY_MORSE_KEY_TYPE = wrkMyMorseKeyType;

            wrkString = this.TxtMyMorseKeyInfo.Text;
            if (row.COL_MY_MORSE_KEY_INFO != wrkString)
                row.COL_MY_MORSE_KEY_INFO = wrkString;

            // The RSGB VHF contest choice adds RSGBVHFCONTESTS NOPOINTS or RSGBVHFCONTESTS
            // EXCLUDE. Any other choice adds no tag.
            Utilities.QsoInclusion rsgbVhfInclusion =
                ((InclusionItem)this.cboRsgbVhfContestsInclusion.SelectedItem).Id;

            if (rsgbVhfInclusion == Utilities.QsoInclusion.NoPoints)
                comment = string.Format("{0} {1} {2}",
                    comment, comment_RsgbVhfContests, comment_NOPOINTS);
            else
                if (rsgbVhfInclusion == Utilities.QsoInclusion.Exclude)
                    comment = string.Format("{0} {1} {2}",
                        comment, comment_RsgbVhfContests, comment_EXCLUDE);

            // The worked station's and the operator's own SOTA references are stored trimmed.
            string wrkRef = this.txtSOTARef.Text.Trim();
            string wrkRefMy = this.txtMySOTARef.Text.Trim();
            if (row.COL_SOTA_REF != wrkRef)
                row.COL_SOTA_REF = wrkRef;
            if (row.COL_MY_SOTA_REF != wrkRefMy)
                row.COL_MY_SOTA_REF = wrkRefMy;

            // Received dates are raised to Utilities.Year1900 when the picker holds an earlier
            // value. The sent dates below are stored as read, without that floor.
            string wrkQslRcvd = new QslRcvdValue(this.cboQslRcvd.SelectedIndex).ToString();
            DateTime wrkQslRDate = this.GetDtpDateUtc(this.dtpQslRDate);
            if (wrkQslRDate < Utilities.Year1900)
                wrkQslRDate = Utilities.Year1900;
            if (row.COL_QSL_RCVD != wrkQslRcvd)
                row.COL_QSL_RCVD = wrkQslRcvd;
            if (row.COL_QSLRDATE != wrkQslRDate)
                row.COL_QSLRDATE = wrkQslRDate;

            string wrkQslSent = new QslSentValue(this.cboQslSent.SelectedIndex).ToString();
            DateTime wrkQslSDate = this.GetDtpDateUtc(this.dtpQslSDate);
            if (row.COL_QSL_SENT != wrkQslSent)
                row.COL_QSL_SENT = wrkQslSent;
            if (row.COL_QSLSDATE != wrkQslSDate)
                row.COL_QSLSDATE = wrkQslSDate;

            // The eQSL pair follows the same pattern as paper QSL: status from the combo index,
            // and the received date floored at Year1900.
            string wrkEqslRcvd = new QslRcvdValue(this.cboEqslRcvd.SelectedIndex).ToString();
            DateTime wrkEqslRDate = this.GetDtpDateUtc(this.dtpEqslRDate);
            if (wrkEqslRDate < Utilities.Year1900)
                wrkEqslRDate = Utilities.Year1900;
            if (row.COL_EQSL_QSL_RCVD != wrkEqslRcvd)
                row.COL_EQSL_QSL_RCVD = wrkEqslRcvd;
            if (row.COL_EQSL_QSLRDATE != wrkEqslRDate)
                row.COL_EQSL_QSLRDATE = wrkEqslRDate;

            string wrkEqslSent = new QslSentValue(this.cboEqslSent.SelectedIndex).ToString();
            DateTime wrkEqslSDate = this.GetDtpDateUtc(this.dtpEqslSDate);
            if (row.COL_EQSL_QSL_SENT != wrkEqslSent)
                row.COL_EQSL_QSL_SENT = wrkEqslSent;
            if (row.COL_EQSL_QSLSDATE != wrkEqslSDate)
                row.COL_EQSL_QSLSDATE = wrkEqslSDate;

            // The LoTW pair follows the same pattern again.
            string wrkLotwRcvd = new QslRcvdValue(this.cboLotwRcvd.SelectedIndex).ToString();
            DateTime wrkLotwRDate = this.GetDtpDateUtc(this.dtpLotwRDate);
            if (wrkLotwRDate < Utilities.Year1900)
                wrkLotwRDate = Utilities.Year1900;
            if (row.COL_LOTW_QSL_RCVD != wrkLotwRcvd)
                row.COL_LOTW_QSL_RCVD = wrkLotwRcvd;
            if (row.COL_LOTW_QSLRDATE != wrkLotwRDate)
                row.COL_LOTW_QSLRDATE = wrkLotwRDate;

            string wrkLotwSent = new QslSentValue(this.cboLotwSent.SelectedIndex).ToString();
            DateTime wrkLotwSDate = this.GetDtpDateUtc(this.dtpLotwSDate);
            if (row.COL_LOTW_QSL_SENT != wrkLotwSent)
                row.COL_LOTW_QSL_SENT = wrkLotwSent;
            if (row.COL_LOTW_QSLSDATE != wrkLotwSDate)
                row.COL_LOTW_QSLSDATE = wrkLotwSDate;

            // The Club Log status comes from ClubLogUploadValue, and its date is stored as read.
            string wrkClubLogUploadStatus = new ClubLogUploadValue(this.cboClubLogUpload.SelectedIndex).ToString();
            DateTime wrkClubLogUploadDate = this.GetDtpDateUtc(this.dtpClubLogUploadDate);
            if (row.COL_CLUBLOG_QSO_UPLOAD_STATUS != wrkClubLogUploadStatus)
                row.COL_CLUBLOG_QSO_UPLOAD_STATUS = wrkClubLogUploadStatus;
            if (row.COL_CLUBLOG_QSO_UPLOAD_DATE != wrkClubLogUploadDate)
                row.COL_CLUBLOG_QSO_UPLOAD_DATE = wrkClubLogUploadDate;

            // Written last because the tags above have been added in a fixed order: area code,
            // EUCW club, EUCW member, FISTS awards, FISTS activities, RSGB. For example, "tnx"
            // with club "X" and awards Exclude becomes "tnx EUCWCLUB X FISTSAWARDS EXCLUDE".
            if (row.COL_COMMENT != comment)
                row.COL_COMMENT = comment;

            if (savedRowIsNew)
            {
                // The connection is opened explicitly and stays open across the Update and
                // GetIdentity calls, so both run on one open connection.
                adapt.Connection.Open();

                // Set to 0 before the row joins the table. It is overwritten with the identity
                // value read after the insert.
                row.COL_PRIMARY_KEY = 0;
                this.tbl.Rows.Add(row);
                adapt.Update(row);

                // Assigning the key after Update leaves the row Modified, so the AcceptChanges
                // calls below return it to Unchanged.
                row.COL_PRIMARY_KEY = adapt.GetIdentity().Value;

                adapt.Connection.Close();

                // After the insert, RemoveNulls and AcceptChanges leave the row Unchanged.
                Utilities.RemoveNulls(row);
                row.AcceptChanges();
                this.tbl.AcceptChanges();
                // Inserted rows are collected in newRows, and firstQso is cleared once the first
                // insert succeeds.
                this.newRows.Add(row);
                this.firstQso = false;

            }
            else
            {
                // Existing rows are updated through the adapter without opening the connection
                // here.
                adapt.Update(row);
                Utilities.RemoveNulls(row);
                row.AcceptChanges();
            }

            // Dropping the row reference makes the next Save treat its data as a new QSO. Clearing
            // dirty records that nothing is pending.
            row = null;
            dirty = false;
        }

        /// <summary>
        /// Shows end minus start as hours, then two-digit minutes and seconds. For example,
        /// 10:00:00 to 11:05:07 gives "1:05:07". Hours is the hour component of the TimeSpan, so
        /// whole days do not appear.
        /// </summary>
        private void SetTxtDuration()
        {
            TimeSpan duration = this.GetDtpAbsoluteEndTimeUtc() -
                this.GetDtpStartTimeUtc();

            this.txtDuration.Text = string.Format("{0}:{1}:{2}",
                duration.Hours.ToString(),
                duration.Minutes.ToString("00"),
                duration.Seconds.ToString("00"));
        }

        /// <summary>
        /// The start and end pickers both mark the form edited and recompute the duration.
        /// </summary>
        private void dtpStartTime_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                this.SetDirty();
                this.SetTxtDuration();
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        private void dtpEndTime_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                this.SetDirty();
                this.SetTxtDuration();
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        /// <summary>
        /// Strips non-callsign characters first. After initialization it also fills the derived
        /// NightmareKey and Prefix boxes from Callsign.GetCallsign.
        /// </summary>
        private void txtCall_TextChanged(object sender, EventArgs e)
        {
            try
            {
                Utilities.RemoveNonCallsignCharacters((TextBox)sender);

                if (this.initialized)
                {
                    this.SetDirty();
                    this.txtAlphaNumeric.Text = Callsign.GetCallsign(this.txtCall.Text).NightmareKey;
                    this.txtPrefix.Text = Callsign.GetCallsign(this.txtCall.Text).Prefix;
                }
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        /// <summary>
        /// Several plain text and combo handlers, like this one, only call SetDirty. They do not
        /// check initialized first.
        /// </summary>
        private void txtRstRcvd_TextChanged(object sender, EventArgs e)
        {
            try
            {
                this.SetDirty();
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        /// <summary>
        /// Keeps only digits, which is why Save's SRX parse fails only on empty or overflowing
        /// text. The form is marked edited only after initialization.
        /// </summary>
        private void txtSrx_TextChanged(object sender, EventArgs e)
        {
            try
            {
                Utilities.RemoveNonDigitCharacters((TextBox)sender);

                if (this.initialized)
                    this.SetDirty();
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        private void txtSrxString_TextChanged(object sender, EventArgs e)
        {
            try
            {
                this.SetDirty();
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        private void txtRstSent_TextChanged(object sender, EventArgs e)
        {
            try
            {
                this.SetDirty();
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        /// <summary>
        /// The sent serial box has the same digit filter and initialized check as the received
        /// serial.
        /// </summary>
        private void txtStx_TextChanged(object sender, EventArgs e)
        {
            try
            {
                Utilities.RemoveNonDigitCharacters((TextBox)sender);

                if (this.initialized)
                    this.SetDirty();
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        /// <summary>
        /// Capitalizes the first letter when the setting asks for it. Before initialization,
        /// nothing is changed or marked.
        /// </summary>
        private void txtName_TextChanged(object sender, EventArgs e)
        {
            try
            {
                if (this.initialized)
                {
                    if (loggingSettings.changeNameQTHFirstLetterToCap)
                        Utilities.CapitalizeFirstCharacter((TextBox)sender);

                    this.SetDirty();
                }
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        /// <summary>
        /// The QTH box follows the same capitalize-then-mark rule as the name.
        /// </summary>
        private void txtQth_TextChanged(object sender, EventArgs e)
        {
            try
            {
                if (this.initialized)
                {
                    if (loggingSettings.changeNameQTHFirstLetterToCap)
                        Utilities.CapitalizeFirstCharacter((TextBox)sender);

                    this.SetDirty();
                }
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        private void txtCnty_TextChanged(object sender, EventArgs e)
        {
            try
            {
                this.SetDirty();
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        /// <summary>
        /// The distance text defaults to empty. The finally block writes it in every case, so an
        /// empty locator or a failed calculation clears any earlier distance instead of leaving it
        /// shown.
        /// </summary>
        private void txtGridSquare_TextChanged(object sender, EventArgs e)
        {
            string distString = String.Empty;
            try
            {
                Utilities.RemoveNonLocatorCharacters((TextBox)sender);
                this.SetDirty();

                // Computed from both locators, in kilometres or other units according to
                // showDistancesInKilometres.
                if (((TextBox)sender).Text.Length > 0)
                    distString = MLocator.GetDistanceCeilingString(
                        this.txtMyGridSquare.Text, this.txtGridSquare.Text,
                        loggingSettings.showDistancesInKilometres);
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
            finally
            {
                this.txtDistance.Text = distString;
            }
        }

        private void cboState_TextChanged(object sender, EventArgs e)
        {
            try
            {
                this.SetDirty();
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        /// <summary>
        /// After initialization, shows the DXCC number of the selected country. A null selection
        /// leaves the DXCC box unchanged.
        /// </summary>
        private void cboCountry_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (this.initialized)
                {
                    this.SetDirty();

                    if (this.cboCountry.SelectedItem != null)
                        this.txtDxcc.Text = ((CountryList.DxccEntry)this.cboCountry.SelectedItem).Dxcc.ToString();
                }
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }

        }

        private void txtComment_TextChanged(object sender, EventArgs e)
        {
            try
            {
                this.SetDirty();
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        private void cboMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                this.SetDirty();
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        private void cboBand_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                this.SetDirty();
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        /// <summary>
        /// Only characters of a positive decimal number are kept, so Save's frequency parse fails
        /// only on empty or malformed numbers.
        /// </summary>
        private void txtFreq_TextChanged(object sender, EventArgs e)
        {
            try
            {
                Utilities.RemoveNonPositiveDecimalNumberCharacters((TextBox)sender);
                this.SetDirty();
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        private void txtRxPwr_TextChanged(object sender, EventArgs e)
        {
            try
            {
                Utilities.RemoveNonPositiveDecimalNumberCharacters((TextBox)sender);
                this.SetDirty();
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        /// <summary>
        /// The age box is limited to digits, feeding Save's fallback to 0.
        /// </summary>
        private void txtAge_TextChanged(object sender, EventArgs e)
        {
            try
            {
                Utilities.RemoveNonDigitCharacters((TextBox)sender);
                this.SetDirty();
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        private void txtQslMsg_TextChanged(object sender, EventArgs e)
        {
            try
            {
                this.SetDirty();
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        private void cboPropMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                this.SetDirty();
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        /// <summary>
        /// Enables the four FISTS inclusion controls only when the chosen completion status counts
        /// as complete. The activities label's current state stands for all four, so they are
        /// changed together only when it differs.
        /// </summary>
        private void cboQsoComplete_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                this.SetDirty();

                ComboBox cbo = (ComboBox)sender;
                bool isCompleteFlag = new QsoComplete(cbo.SelectedIndex).IsQsoComplete;
                if (this.lblFistsActivitiesInclusion.Enabled != isCompleteFlag)
                {
                    this.lblFistsActivitiesInclusion.Enabled = isCompleteFlag;
                    this.cboFistsActivitiesInclusion.Enabled = isCompleteFlag;
                    this.lblFistsAwardsInclusion.Enabled = isCompleteFlag;
                    this.cboFistsAwardsInclusion.Enabled = isCompleteFlag;
                }

            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        private void CboMorseKeyType_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                this.SetDirty();
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        private void TxtMorseKeyInfo_TextChanged(object sender, EventArgs e)
        {
            try
            {
                this.SetDirty();
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        /// <summary>
        /// Digit-only filtering here means Save's FISTS number parse fails only on overflow.
        /// </summary>
        private void txtFistsMemberNo_TextChanged(object sender, EventArgs e)
        {
            try
            {
                Utilities.RemoveNonDigitCharacters((TextBox)sender);
                this.SetDirty();
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        private void txtFistsCcNo_TextChanged(object sender, EventArgs e)
        {
            try
            {
                Utilities.RemoveNonDigitCharacters((TextBox)sender);
                this.SetDirty();
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        /// <summary>
        /// The area code is digit-filtered here. Save adds it to the comment only when it also
        /// parses as an int.
        /// </summary>
        private void txtAreaCode_TextChanged(object sender, EventArgs e)
        {
            try
            {
                Utilities.RemoveNonDigitCharacters((TextBox)sender);
                this.SetDirty();
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        /// <summary>
        /// Both EUCW boxes are filtered to letters and digits before Save copies their trimmed text
        /// into comment tags.
        /// </summary>
        private void txtEucwClubName_TextChanged(object sender, EventArgs e)
        {
            try
            {
                Utilities.RemoveNonLetterDigitCharacters(this.txtEucwClubName);
                this.SetDirty();
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        private void txtEucwClubMemberNo_TextChanged(object sender, EventArgs e)
        {
            try
            {
                Utilities.RemoveNonLetterDigitCharacters(this.txtEucwClubMemberNo);
                this.SetDirty();
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        /// <summary>
        /// The inclusion combos only mark the form edited. Their values are read as tags in Save.
        /// </summary>
        private void cboFistsAwardsInclusion_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                this.SetDirty();
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        private void cboFistsActivitiesInclusion_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                this.SetDirty();
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        /// <summary>
        /// After initialization, looks up the station callsign as of the QSO start time. A
        /// non-negative DXCC puts the returned string into the own-country combo's text and the
        /// number into txtMyDxcc; a negative result leaves both untouched.
        /// </summary>
        private void txtStationCallsign_TextChanged(object sender, EventArgs e)
        {
            try
            {
                Utilities.RemoveNonCallsignCharacters((TextBox)sender);

                if (this.initialized)
                {
                    this.SetDirty();
                    string nearbyCallsign;
                    int wdxcc = CountryList.GetCountryList(CountryList.ListType.Cl2b, true).
                        GetDxccCountryByCallsign(this.txtStationCallsign.Text.Trim(),
                        this.GetDtpStartTimeUtc(), out nearbyCallsign);

                    if (wdxcc >= 0)
                    {
                        this.cboMyCountry.Text = nearbyCallsign;
                        this.txtMyDxcc.Text = wdxcc.ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        /// <summary>
        /// The owner and operator boxes are filtered to callsign characters and always mark the
        /// form edited.
        /// </summary>
        private void txtOwnerCallsign_TextChanged(object sender, EventArgs e)
        {
            try
            {
                Utilities.RemoveNonCallsignCharacters((TextBox)sender);
                this.SetDirty();
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        private void txtOperator_TextChanged(object sender, EventArgs e)
        {
            try
            {
                Utilities.RemoveNonCallsignCharacters((TextBox)sender);
                this.SetDirty();
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        /// <summary>
        /// Unlike the worked-station country handler, this marks the form edited before checking
        /// initialized. The DXCC box is updated only after initialization.
        /// </summary>
        private void cboMyCountry_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                this.SetDirty();

                if (this.initialized)
                    if (this.cboMyCountry.SelectedItem != null)
                        this.txtMyDxcc.Text = ((CountryList.DxccEntry)this.cboMyCountry.SelectedItem).Dxcc.ToString();
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        /// <summary>
        /// This mirrors the worked-station locator handler, so editing either locator recomputes
        /// the same distance box.
        /// </summary>
        private void txtMyGridSquare_TextChanged(object sender, EventArgs e)
        {
            string distString = String.Empty;
            try
            {
                Utilities.RemoveNonLocatorCharacters((TextBox)sender);

                this.SetDirty();

                if (((TextBox)sender).Text.Length > 0)
                    distString = MLocator.GetDistanceCeilingString(
                        this.txtMyGridSquare.Text, this.txtGridSquare.Text,
                        loggingSettings.showDistancesInKilometres);
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
            finally
            {
                this.txtDistance.Text = distString;
            }
        }

        /// <summary>
        /// Transmit power is filtered like frequency and receive power, matching Save's 0 fallback.
        /// </summary>
        private void txtTxPwr_TextChanged(object sender, EventArgs e)
        {
            try
            {
                Utilities.RemoveNonPositiveDecimalNumberCharacters((TextBox)sender);
                this.SetDirty();
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        private void txtMyRadio_TextChanged(object sender, EventArgs e)
        {
            try
            {
                this.SetDirty();
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        private void txtMyAntenna_TextChanged(object sender, EventArgs e)
        {
            try
            {
                this.SetDirty();
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        private void CboMyMorseKeyType_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                this.SetDirty();
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        private void TxtMyMorseKeyInfo_TextChanged(object sender, EventArgs e)
        {
            try
            {
                this.SetDirty();
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        /// <summary>
        /// The SOTA reference boxes only mark the form edited. Save trims and stores them.
        /// </summary>
        private void txtSOTARef_TextChanged(object sender, EventArgs e)
        {
            try
            {
                this.SetDirty();
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        private void txtMySOTARef_TextChanged(object sender, EventArgs e)
        {
            try
            {
                this.SetDirty();
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        /// <summary>
        /// After initialization, shows the received-date picker and enables its button only when
        /// the status has a date. If the picker holds Year1900 or earlier, it is set to the current
        /// UTC date, so the floor Save applies is never kept for a dated status.
        /// </summary>
        private void cboQslRcvd_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                this.SetDirty();

                if (this.initialized == true)
                {
                    ComboBox cbo = (ComboBox)sender;
                    DateTimePicker dpick = this.dtpQslRDate;
                    Button b = this.btnSetQslRDate;
                    bool isEnabled = new QslRcvdValue(cbo.SelectedIndex).IsDateApplicable();
                    dpick.Visible = isEnabled;
                    b.Enabled = isEnabled;

                    if ((isEnabled) && (this.GetDtpDateUtc(dpick) <= Utilities.Year1900))
                        this.SetDtpDateUtc(dpick, DateTime.UtcNow);
                }
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        /// <summary>
        /// Picking a received date only marks the form edited.
        /// </summary>
        private void dtpQslRDate_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                this.SetDirty();
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        /// <summary>
        /// Same rule for the sent status. Here too the picker is moved to now when it is at or
        /// before Year1900.
        /// </summary>
        private void cboQslSent_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                this.SetDirty();

                if (this.initialized == true)
                {
                    ComboBox cbo = (ComboBox)sender;
                    DateTimePicker dpick = this.dtpQslSDate;
                    Button b = this.btnSetQslSDate;
                    bool isEnabled = new QslSentValue(cbo.SelectedIndex).IsDateApplicable();
                    dpick.Visible = isEnabled;
                    b.Enabled = isEnabled;

                    if ((isEnabled) && (this.GetDtpDateUtc(dpick) <= Utilities.Year1900))
                        this.SetDtpDateUtc(dpick, DateTime.UtcNow);
                }
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        /// <summary>
        /// Picking a sent date only marks the form edited.
        /// </summary>
        private void dtpQslSDate_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                this.SetDirty();
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }
    }
}

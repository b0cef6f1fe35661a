/*
 * Turns the QSO edit form's controls into a logbook row, and keeps the form's dirty flag current
 * as the user edits. save copies control values, each trimmed or reduced to a numeric fallback,
 * onto the shared row field. When that field is null it creates and inserts a fresh row and also
 * stores the entered defaults in loggingSettings; otherwise it updates the existing row. The event
 * handlers mostly filter typed characters and call setDirty. Some also refresh derived displays:
 * country and DXCC from callsigns, distance from two grid squares, duration from the time pickers,
 * and date pickers shown only for QSL statuses that take a date. After a save the row field is
 * cleared and dirty is reset, so the next save inserts a new row.
 */
using System;
using System.Windows.Forms;
using System.Xml.Serialization;
using AdifUtilities;

namespace QuavaVan
{
    public partial class NewFistsAmQso : Form
    {

        /// <summary>
        /// Writes the form to the database in two phases. First, only for a new QSO, the values to
        /// reuse next time go to loggingSettings. Then every mapped column is refreshed from the
        /// controls, and the row is inserted or updated through the table adapter. firstTime
        /// records which path was taken, because row itself is replaced before the end.
        /// </summary>
        private void save()
        {
            bool firstTime = false;
            LogbookDataSetTableAdapters.LOGBOOKTableAdapter ada;

            try
            {
                if (row == null) // if new row, store it in the settings
                {
                    firstTime = true;
                    DateTime absoluteEndTime = getDtpAbsoluteEndTimeUtc();

                    loggingSettings.lastEndTime = absoluteEndTime;
                    int stx;
                    // Only a positive serial is remembered: "12" stores 12, while blank,
                    // non-numeric or "0" text stores -1.
                    if (int.TryParse(txtStx.Text.Trim(), out stx) && stx > 0)
                    {
                        loggingSettings.lastStx = stx;
                    }
                    else
                    {
                        loggingSettings.lastStx = -1;
                    }

                    loggingSettings.lastMode = cboMode.Text;
                    loggingSettings.lastBand = cboBand.Text;
                    double freq;
                    // Frequency and power store -1 when the text does not parse, and a negative
                    // number is kept as entered, whereas the row columns further down fall back to
                    // 0.0.
                    loggingSettings.lastFreq = double.TryParse(txtFreq.Text, out freq) ? freq : -1;
                    double txPwr;
                    loggingSettings.lastTxPwr = double.TryParse(txtTxPwr.Text, out txPwr) ? txPwr : -1;
                    loggingSettings.lastStationCallsign = txtStationCallsign.Text;
                    loggingSettings.lastOwnerCallsign = txtOwnerCallsign.Text;
                    loggingSettings.lastOperator = txtOperator.Text;
                    // With no country selected, lastMyDxcc keeps its previous value, because the
                    // entry is read only from a selected item.
                    if (cboMyCountry.SelectedIndex >= 0)
                    {
                        loggingSettings.lastMyDxcc = ((CountryList.DxccEntry)cboMyCountry.SelectedItem).Dxcc;
                    }

                    loggingSettings.lastMyGridSquare = txtMyGridSquare.Text;
                    loggingSettings.lastMyRadio = txtMyRadio.Text;
                    loggingSettings.lastMyAntenna = txtMyAntenna.Text;
                    loggingSettings.lastMySotaRef = txtMySOTARef.Text;
                } // if(row == null)
                
                // The settings are saved on both paths, even when the block above did not run.
                loggingSettings.Save();
            } // try
            catch (Exception exx)
            {
                // A failure here is only logged, and control carries on to the database write, so
                // a settings problem does not stop the QSO being stored.
                Logger.Log2("Exception while saving settings failed");
            }

            // The same adapter serves both the insert and the update at the end of this method.
            ada = QsoLogbook.DbTable.Adapter;

            // Ensure no nulls in value rows!
            if (row == null)
            {
                // A new row stays detached from tbl until the insert step adds it. RemoveNulls
                // runs first because the guarded comparisons below read every column, which a
                // typed row cannot do while a column holds DBNull.
                row = tbl.NewLOGBOOKRow();
                Utilities.RemoveNulls(row);
            }

            // From here on, each column is assigned only when its value differs from the control,
            // so columns that already match are left untouched on an existing row.
            if (row.COL_TIME_ON != getDtpStartTimeUtc())
            {
                row.COL_TIME_ON = getDtpStartTimeUtc();
            }

            // Only the time of day of the end picker is used, placed on the start date, and an end
            // time earlier than the start time is taken to cross midnight. Example: start 23:50
            // and end 00:10 give an end of 00:10 on the following day, while equal times give a
            // zero duration.
            DateTime absEndTime = getDtpStartTimeUtc().Date.Add(getDtpEndTimeUtc().TimeOfDay);
            if ((getDtpEndTimeUtc().TimeOfDay) < (getDtpStartTimeUtc().TimeOfDay))
            {
                absEndTime = absEndTime.AddDays(1);
            }

            if (row.COL_TIME_OFF != absEndTime)
            {
                row.COL_TIME_OFF = absEndTime;
            }

            // Text columns are stored trimmed, and an empty box stores an empty string.
            string sVal = txtCall.Text.Trim();
            if (row.COL_CALL != sVal)
            {
                row.COL_CALL = sVal;
            }

            sVal = txtRstRcvd.Text.Trim();
            if (row.COL_RST_RCVD != sVal)
            {
                row.COL_RST_RCVD = sVal;
            }

            int iVal;
            // Serial received: blank, non-numeric or negative text becomes -1, while 0 is kept as
            // a real value.
            if (!int.TryParse(txtSrx.Text.Trim(), out iVal) || iVal < 0)
            {
                iVal = -1;
            }
            if (row.COL_SRX != iVal)
            {
                row.COL_SRX = iVal;
            }

            sVal = txtSrxString.Text.Trim();
            if (row.COL_SRX_STRING != sVal)
            {
                row.COL_SRX_STRING = sVal;
            }

            sVal = txtRstSent.Text.Trim();
            if (row.COL_RST_SENT != sVal)
            {
                row.COL_RST_SENT = sVal;
            }

            // Serial sent follows the same -1 rule, so "0" is stored as 0 here even though the
            // settings block above recorded -1 for it.
            if (!int.TryParse(txtStx.Text.Trim(), out iVal) || iVal < 0)
            {
                iVal = -1;
            }
            if (row.COL_STX != iVal)
            {
                row.COL_STX = iVal;
            }

            sVal = txtName.Text.Trim();
            if (row.COL_NAME != sVal)
            {
                row.COL_NAME = sVal;
            }

            sVal = txtQth.Text.Trim();
            if (row.COL_QTH != sVal)
            {
                row.COL_QTH = sVal;
            }

            sVal = txtCnty.Text.Trim();
            if (row.COL_CNTY != sVal)
            {
                row.COL_CNTY = sVal;
            }

            sVal = txtGridSquare.Text.Trim();
            if (row.COL_GRIDSQUARE != sVal)
            {
                row.COL_GRIDSQUARE = sVal;
            }

            sVal = cboState.Text.Trim();
            if (row.COL_STATE != sVal)
            {
                row.COL_STATE = sVal;
            }

            // A country selection supplies both the DXCC number and the name. With no selection,
            // or a negative DXCC in the chosen entry, the row gets -1 and an empty country.
            int iVal2 = -1;
            string sVal2 = null;
            if (cboCountry.SelectedIndex >= 0)
            {
                CountryList.DxccEntry de = (CountryList.DxccEntry)cboCountry.SelectedItem;
                iVal2 = de.Dxcc;
                sVal2 = de.Country;
            }

            if (iVal2 < 0)
            {
                iVal2 = -1;
                sVal2 = string.Empty;
            }

            if (row.COL_DXCC != iVal2)
            {
                row.COL_DXCC = iVal2;
            }

            if (row.COL_COUNTRY != sVal2)
            {
                row.COL_COUNTRY = sVal2;
            }

            // The comment column is built up from this text. Later steps append tagged fields for
            // values that have no column of their own, and the result is written to the row only
            // near the end.
            string strComment = txtComment.Text.Trim();

            // An unselected mode combo counts as empty even if text was typed into it. AdifMode
            // splits the combined entry into the separate mode and submode values for the two
            // columns.
            string modeStr = cboMode.SelectedIndex >= 0 ? cboMode.Text : string.Empty;
            string mode;
            string submode;
            AdifMode.GetModeSubmodeFromCombinedEntry(modeStr, out mode, out submode);
            if (row.COL_MODE != mode)
            {
                row.COL_MODE = mode;
            }

            if (row.COL_SUBMODE != submode)
            {
                row.COL_SUBMODE = submode;
            }

            // Band follows the same rule: only a selected item is stored, otherwise an empty
            // string.
            string band = cboBand.SelectedIndex >= 0 ? cboBand.Text : string.Empty;
            if (row.COL_BAND != band)
            {
                row.COL_BAND = band;
            }

            double dVal;
            // Frequency and received power fall back to 0.0 for blank, non-numeric or negative
            // text.
            if (!double.TryParse(txtFreq.Text.Trim(), out dVal) || dVal < 0)
            {
                dVal = 0.0;
            }
            if (row.COL_FREQ != dVal)
            {
                row.COL_FREQ = dVal;
            }

            if (!double.TryParse(txtRxPwr.Text.Trim(), out dVal) || dVal < 0)
            {
                dVal = 0.0;
            }
            if (row.COL_RX_PWR != dVal)
            {
                row.COL_RX_PWR = dVal;
            }

            // Age falls back to 0, not -1, when the text is blank, invalid or negative.
            if (!int.TryParse(txtAge.Text, out iVal) || iVal < 0)
            {
                iVal = 0;
            }
            if (row.COL_AGE != iVal)
            {
                row.COL_AGE = iVal;
            }

            // The QSO-complete status is stored as the string form of the combo index wrapped in
            // QsoComplete.
            QsoComplete complete = new QsoComplete(cboQsoComplete.SelectedIndex);
            string strComplete = complete.ToString();
            if (row.COL_QSO_COMPLETE != strComplete)
            {
                row.COL_QSO_COMPLETE = strComplete;
            }

            sVal = txtQslMsg.Text.Trim();
            if (row.COL_QSLMSG != sVal)
            {
                row.COL_QSLMSG = sVal;
            }

            int memberNo;
            // blankRow is never added to tbl. After RemoveNulls, its FISTS columns supply the
            // value stored when a FISTS number box is empty or does not parse; memberNo is reused
            // as the parse target for both numbers and for the area code check.
            var blankRow = tbl.NewLOGBOOKRow();
            Utilities.RemoveNulls(blankRow);
            // Example: "1234" stores 1234, while "" or a digit string too large for int stores the
            // blank row's default.
            if (txtFistsMemberNo.Text.Length > 0 && int.TryParse(txtFistsMemberNo.Text, out memberNo))
            {
                if (row.COL_FISTS != memberNo)
                {
                    row.COL_FISTS = memberNo;
                }
            }
            else if (row.COL_FISTS != blankRow.COL_FISTS)
            {
                row.COL_FISTS = blankRow.COL_FISTS;
            }

            if (txtFistsCcNo.Text.Length > 0 && int.TryParse(txtFistsCcNo.Text, out memberNo))
            {
                if (row.COL_FISTS_CC != memberNo)
                {
                    row.COL_FISTS_CC = memberNo;
                }
            }
            else if (row.COL_FISTS_CC != blankRow.COL_FISTS_CC)
            {
                row.COL_FISTS_CC = blankRow.COL_FISTS_CC;
            }

            // The area code has no column. When it parses as an integer, the raw text is appended
            // to the comment as a tag: comment "tnx" with area code "42" becomes "tnx AREACODE
            // 42", and an empty comment gives a leading space.
            if (txtAreaCode.Text.Length > 0 && int.TryParse(txtAreaCode.Text, out memberNo))
            {
                strComment = string.Format("{0} {1} {2}", strComment, "AREACODE", txtAreaCode.Text);
            }

            // The EUCW club name and member number are appended the same way whenever their
            // trimmed text is non-empty, with no numeric check.
            string eucwclub = txtEucwClubName.Text.Trim();
            if (eucwclub.Length > 0)
            {
                strComment = string.Format("{0} {1} {2}", strComment, "EUCWCLUB", eucwclub);
            }

            string eucwmemberno = txtEucwClubMemberNo.Text.Trim();
            if (eucwmemberno.Length > 0)
            {
                strComment = string.Format("{0} {1} {2}", strComment, "EUCWMEMBER", eucwmemberno);
            }

            // Both FISTS inclusion combos need a selected InclusionItem, because Id is read
            // straight from the cast item. Only Exclude adds a tag. The values are read even while
            // cboQsoComplete_SelectedIndexChanged has the combos disabled.
            Utilities.QsoInclusion fistsawardsinclusion = ((InclusionItem)cboFistsAwardsInclusion.SelectedItem).Id;
            if (fistsawardsinclusion == Utilities.QsoInclusion.Exclude)
            {
                strComment = string.Format("{0} {1} {2}", strComment, "FISTSAWARDS", "EXCLUDE");
            }

            Utilities.QsoInclusion fistsactivitiesinclusion = ((InclusionItem)cboFistsActivitiesInclusion.SelectedItem).Id;
            if (fistsactivitiesinclusion == Utilities.QsoInclusion.Exclude)
            {
                strComment = string.Format("{0} {1} {2}", strComment, "FISTSACTIVITIES", "EXCLUDE");
            }

            sVal = txtStationCallsign.Text.Trim();
            if (row.COL_STATION_CALLSIGN != sVal)
            {
                row.COL_STATION_CALLSIGN = sVal;
            }

            sVal = txtOwnerCallsign.Text.Trim();
            if (row.COL_OWNER_CALLSIGN != sVal)
            {
                row.COL_OWNER_CALLSIGN = sVal;
            }

            sVal = txtOperator.Text.Trim();
            if (row.COL_OPERATOR != sVal)
            {
                row.COL_OPERATOR = sVal;
            }

            // This is the same country rule as above, applied to the cboMyCountry selection and
            // the MY_ columns.
            iVal2 = -1;
            sVal2 = null;
            if (cboMyCountry.SelectedIndex >= 0)
            {
                CountryList.DxccEntry de = (CountryList.DxccEntry)cboMyCountry.SelectedItem;
                iVal2 = de.Dxcc;
                sVal2 = de.Country;
            }

            if (iVal2 < 0)
            {
                iVal2 = -1;
                sVal2 = string.Empty;
            }

            if (row.COL_MY_DXCC != iVal2)
            {
                row.COL_MY_DXCC = iVal2;
            }

            if (row.COL_MY_COUNTRY != sVal2)
            {
                row.COL_MY_COUNTRY = sVal2;
            }

            sVal = txtMyGridSquare.Text.Trim();
            if (row.COL_MY_GRIDSQUARE != sVal)
            {
                row.COL_MY_GRIDSQUARE = sVal;
            }

            if (!double.TryParse(txtTxPwr.Text.Trim(), out dVal) || dVal < 0)
            {
                dVal = 0.0;
            }
            if (row.COL_TX_PWR != dVal)
            {
                row.COL_TX_PWR = dVal;
            }

            // The rig text is stored exactly as typed, without the Trim used for most other text
            // columns.
            if (row.COL_MY_RIG != txtMyRadio.Text)
            {
                row.COL_MY_RIG = txtMyRadio.Text;
            }

            // The RSGB VHF contests choice has two tagged outcomes, NOPOINTS and EXCLUDE; any
            // other value adds nothing to the comment.
            Utilities.QsoInclusion ri = ((InclusionItem)cboRsgbVhfContestsInclusion.SelectedItem).Id;
            if (ri == Utilities.QsoInclusion.NoPoints)
            {
                strComment = string.Format("{0} {1} {2}", strComment, "RSGBVHFCONTESTS", "NOPOINTS");
            }
            else if (ri == Utilities.QsoInclusion.Exclude)
            {
                strComment = string.Format("{0} {1} {2}", strComment, "RSGBVHFCONTESTS", "EXCLUDE");
            }

            string sotaRef = txtSOTARef.Text.Trim();
            string mySotaRef = txtMySOTARef.Text.Trim();
            if (row.COL_SOTA_REF != sotaRef)
            {
                row.COL_SOTA_REF = sotaRef;
            }

            if (row.COL_MY_SOTA_REF != mySotaRef)
            {
                row.COL_MY_SOTA_REF = mySotaRef;
            }

            // Each QSL channel stores a status, as the string form of its combo index, plus a
            // date. Received dates below Utilities.Year1900 are raised to it, so that value is the
            // earliest one ever stored for them. Sent dates are stored exactly as the picker
            // returns them, with no floor.
            QslRcvdValue qc = new QslRcvdValue(cboQslRcvd.SelectedIndex);
            string strQsl = qc.ToString();
            DateTime qslrdate = getDtpDateUtc(dtpQslRDate);
            if (qslrdate < Utilities.Year1900)
            {
                qslrdate = Utilities.Year1900;
            }

            if (row.COL_QSL_RCVD != strQsl)
            {
                row.COL_QSL_RCVD = strQsl;
            }

            if (row.COL_QSLRDATE != qslrdate)
            {
                row.COL_QSLRDATE = qslrdate;
            }

            QslSentValue qs = new QslSentValue(cboQslSent.SelectedIndex);
            string strQsls = qs.ToString();
            DateTime qslsdate = getDtpDateUtc(dtpQslSDate);
            if (row.COL_QSL_SENT != strQsls)
            {
                row.COL_QSL_SENT = strQsls;
            }

            if (row.COL_QSLSDATE != qslsdate)
            {
                row.COL_QSLSDATE = qslsdate;
            }

            // eQSL and LoTW repeat the received and sent pattern with their own controls and
            // columns.
            QslRcvdValue qc2 = new QslRcvdValue(cboEqslRcvd.SelectedIndex);
            string strEqsl = qc2.ToString();
            DateTime eqslrdate = getDtpDateUtc(dtpEqslRDate);
            if (eqslrdate < Utilities.Year1900)
            {
                eqslrdate = Utilities.Year1900;
            }

            if (row.COL_EQSL_QSL_RCVD != strEqsl)
            {
                row.COL_EQSL_QSL_RCVD = strEqsl;
            }

            if (row.COL_EQSL_QSLRDATE != eqslrdate)
            {
                row.COL_EQSL_QSLRDATE = eqslrdate;
            }

            QslSentValue qs2 = new QslSentValue(cboEqslSent.SelectedIndex);
            string strEqsls = qs2.ToString();
            DateTime eqslsdate = getDtpDateUtc(dtpEqslSDate);
            if (row.COL_EQSL_QSL_SENT != strEqsls)
            {
                row.COL_EQSL_QSL_SENT = strEqsls;
            }

            if (row.COL_EQSL_QSLSDATE != eqslsdate)
            {
                row.COL_EQSL_QSLSDATE = eqslsdate;
            }

            QslRcvdValue qc3 = new QslRcvdValue(cboLotwRcvd.SelectedIndex);
            string strLotw = qc3.ToString();
            DateTime lotwrdate = getDtpDateUtc(dtpLotwRDate);
            if (lotwrdate < Utilities.Year1900)
            {
                lotwrdate = Utilities.Year1900;
            }

            if (row.COL_LOTW_QSL_RCVD != strLotw)
            {
                row.COL_LOTW_QSL_RCVD = strLotw;
            }

            if (row.COL_LOTW_QSLRDATE != lotwrdate)
            {
                row.COL_LOTW_QSLRDATE = lotwrdate;
            }

            QslSentValue qs3 = new QslSentValue(cboLotwSent.SelectedIndex);
            string strLotws = qs3.ToString();
            DateTime lotwsdate = getDtpDateUtc(dtpLotwSDate);
            if (row.COL_LOTW_QSL_SENT != strLotws)
            {
                row.COL_LOTW_QSL_SENT = strLotws;
            }

            if (row.COL_LOTW_QSLSDATE != lotwsdate)
            {
                row.COL_LOTW_QSLSDATE = lotwsdate;
            }

            // ClubLog keeps one upload status and one date, and this date is stored without the
            // Year1900 floor.
            ClubLogUploadValue us = new ClubLogUploadValue(cboClubLogUpload.SelectedIndex);
            string strCls = us.ToString();
            DateTime cldate = getDtpDateUtc(dtpClubLogUploadDate);
            if (row.COL_CLUBLOG_QSO_UPLOAD_STATUS != strCls)
            {
                row.COL_CLUBLOG_QSO_UPLOAD_STATUS = strCls;
            }

            if (row.COL_CLUBLOG_QSO_UPLOAD_DATE != cldate)
            {
                row.COL_CLUBLOG_QSO_UPLOAD_DATE = cldate;
            }

            // The comment is written last, so that every tag appended above is included.
            if (row.COL_COMMENT != strComment)
            {
                row.COL_COMMENT = strComment;
            }

            if (firstTime)
            {
                // The connection is opened explicitly and held across Update and GetIdentity, so
                // the identity lookup runs on the same connection as the insert. A table adapter
                // leaves an already open connection open. The finally block closes it even if the
                // insert or the lookup throws, in which case the bookkeeping after it is skipped.
                ada.Connection.Open();
                try
                {
                    // A placeholder key lets the row join tbl before the database assigns the real
                    // key. Adding it puts the row in the Added state, so Update inserts it.
                    row.COL_PRIMARY_KEY = 0;
                    tbl.Rows.Add(row);
                    ada.Update(row);
                    // The key read back replaces the placeholder, so the in-memory row carries the
                    // stored record's key.
                    row.COL_PRIMARY_KEY = ada.GetIdentity().Value;
                }
                finally
                {
                    ada.Connection.Close();
                }
                // RemoveNulls runs again so later comparisons can read every column. AcceptChanges
                // then marks the row, including the key just set, as unchanged, so a later Update
                // does not send it again.
                Utilities.RemoveNulls(row);
                row.AcceptChanges();
                tbl.AcceptChanges();

                // newRows collects each QSO inserted through this form, and firstQso is cleared
                // after the first insert.
                newRows.Add(row);
                firstQso = false;
            } // if (firstTime)
            else
            {
                // For an existing row, Update sends the row's pending changes; the adapter opens
                // and closes the connection itself here because it is closed. AcceptChanges then
                // makes the saved values the new baseline.
                ada.Update(row);
                Utilities.RemoveNulls(row);
                row.AcceptChanges();
            } // else-branch of if (firstTime)
            
            // Clearing row means the next save call creates and inserts a new row rather than
            // updating this one. dirty is reset because the form now matches what was stored.
            row = null;
            dirty = false;
        }

        #region UI callbacks

        /// <summary>
        /// Shows the span from start to absolute end as H:MM:SS, with the hours unpadded; 1 hour 5
        /// minutes 3 seconds shows as 1:05:03. Only the Hours component is used, so a span of a day
        /// or more loses its days.
        /// </summary>
        private void setTxtDuration()
        {
            TimeSpan ts = getDtpAbsoluteEndTimeUtc() - getDtpStartTimeUtc();
            txtDuration.Text = string.Format("{0}:{1}:{2}", ts.Hours.ToString(), ts.Minutes.ToString("00"), ts.Seconds.ToString("00"));
        }

        /// <summary>
        /// Each time picker marks the form dirty and refreshes the duration. As in every handler
        /// here, an exception is reported through Logger.Log2Box instead of leaving the event.
        /// </summary>
        private void dtpStartTime_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                setDirty();
                setTxtDuration();
            }
            catch (Exception xx)
            {
                Logger.Log2Box(xx);
            }
        }

        private void dtpEndTime_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                setDirty();
                setTxtDuration();
            }
            catch (Exception xx)
            {
                Logger.Log2Box(xx);
            }
        }

        /// <summary>
        /// The callsign text is filtered first. Once the form is initialized, the country is looked
        /// up from the callsign and the start time, so the start picker's date affects the result.
        /// A negative DXCC means no match, and the country fields are then left as they were.
        /// </summary>
        private void txtCall_TextChanged(object sender, EventArgs e)
        {
            try
            {
                Utilities.RemoveNonCallsignCharacters((TextBox)sender);
                // Before initialized is set, only the character filter runs: the form is not
                // marked dirty and no lookups are made.
                if (initialized)
                {
                    setDirty();
                    CountryList countries = CountryList.GetCountryList(CountryList.ListType.Cl2b, true);
                    string country;
                    int dxcc = countries.GetDxccCountryByCallsign(txtCall.Text.Trim(), getDtpStartTimeUtc(), out country);
                    if (dxcc >= 0)
                    {
                        cboCountry.Text = country;
                        txtDxcc.Text = dxcc.ToString();
                    }

                    // The two Callsign values are refreshed on every initialized change, whether
                    // or not a country was found.
                    txtAlphaNumeric.Text = Callsign.GetCallsign(txtCall.Text).NightmareKey;
                    txtPrefix.Text = Callsign.GetCallsign(txtCall.Text).Prefix;
                }
            }
            catch (Exception xx)
            {
                Logger.Log2Box(xx);
            }
        }

        private void txtRstRcvd_TextChanged(object sender, EventArgs e)
        {
            try
            {
                setDirty();
            }
            catch (Exception xx)
            {
                Logger.Log2Box(xx);
            }
        }

        /// <summary>
        /// Serial boxes are filtered to digits, and they mark the form dirty only once it is
        /// initialized. The RST and serial string boxes set dirty without that check.
        /// </summary>
        private void txtSrx_TextChanged(object sender, EventArgs e)
        {
            try
            {
                Utilities.RemoveNonDigitCharacters((TextBox)sender);
                if (initialized)
                {
                    setDirty();
                }
            }
            catch (Exception xx)
            {
                Logger.Log2Box(xx);
            }
        }

        private void txtSrxString_TextChanged(object sender, EventArgs e)
        {
            try
            {
                setDirty();
            }
            catch (Exception xx)
            {
                Logger.Log2Box(xx);
            }
        }

        private void txtRstSent_TextChanged(object sender, EventArgs e)
        {
            try
            {
                setDirty();
            }
            catch (Exception xx)
            {
                Logger.Log2Box(xx);
            }
        }

        private void txtStx_TextChanged(object sender, EventArgs e)
        {
            try
            {
                Utilities.RemoveNonDigitCharacters((TextBox)sender);
                if (initialized)
                {
                    setDirty();
                }
            }
            catch (Exception xx)
            {
                Logger.Log2Box(xx);
            }
        }

        /// <summary>
        /// Name and QTH are capitalised only after initialization and only when the settings ask
        /// for it, so text loaded before then keeps its case.
        /// </summary>
        private void txtName_TextChanged(object sender, EventArgs e)
        {
            try
            {
                if (initialized)
                {
                    if (loggingSettings.changeNameQTHFirstLetterToCap)
                    {
                        Utilities.CapitalizeFirstCharacter((TextBox)sender);
                    }

                    setDirty();
                }
            }
            catch (Exception xx)
            {
                Logger.Log2Box(xx);
            }
        }

        private void txtQth_TextChanged(object sender, EventArgs e)
        {
            try
            {
                if (initialized)
                {
                    if (loggingSettings.changeNameQTHFirstLetterToCap)
                    {
                        Utilities.CapitalizeFirstCharacter((TextBox)sender);
                    }

                    setDirty();
                }
            }
            catch (Exception xx)
            {
                Logger.Log2Box(xx);
            }
        }

        private void txtCnty_TextChanged(object sender, EventArgs e)
        {
            try
            {
                setDirty();
            }
            catch (Exception xx)
            {
                Logger.Log2Box(xx);
            }
        }

        /// <summary>
        /// Recomputes the distance between the two grid squares after filtering this box, and
        /// clears it when this box is empty. The finally block writes the result even after an
        /// exception, so a failed calculation also leaves the distance blank.
        /// </summary>
        private void txtGridSquare_TextChanged(object sender, EventArgs e)
        {
            string dist = string.Empty;
            try
            {
                Utilities.RemoveNonLocatorCharacters((TextBox)sender);
                setDirty();
                if (((TextBox)sender).Text.Length > 0)
                {
                    dist = MLocator.GetDistanceCeilingString(txtMyGridSquare.Text, txtGridSquare.Text,
                        loggingSettings.showDistancesInKilometres);
                }
            }
            catch (Exception xx)
            {
                Logger.Log2Box(xx);
            }
            finally
            {
                txtDistance.Text = dist;
            }
        }

        private void cboState_TextChanged(object sender, EventArgs e)
        {
            try
            {
                setDirty();
            }
            catch (Exception xx)
            {
                Logger.Log2Box(xx);
            }
        }

        /// <summary>
        /// Keeps the DXCC text in step with the chosen country once initialized. A null selection
        /// leaves the DXCC text as it was.
        /// </summary>
        private void cboCountry_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (initialized)
                {
                    setDirty();
                    if (cboCountry.SelectedItem != null)
                    {
                        txtDxcc.Text = ((CountryList.DxccEntry)cboCountry.SelectedItem).Dxcc.ToString();
                    } // if (cboCountry.SelectedItem != null)
                } // if (initialized)
            }
            catch (Exception xx)
            {
                Logger.Log2Box(xx);
            }
        }

        private void txtComment_TextChanged(object sender, EventArgs e)
        {
            try
            {
                setDirty();
            }
            catch (Exception xx)
            {
                Logger.Log2Box(xx);
            }
        }

        private void cboMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                setDirty();
            }
            catch (Exception xx)
            {
                Logger.Log2Box(xx);
            }
        }

        private void cboBand_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                setDirty();
            }
            catch (Exception xx)
            {
                Logger.Log2Box(xx);
            }
        }

        /// <summary>
        /// Frequency and power boxes keep only the characters
        /// RemoveNonPositiveDecimalNumberCharacters allows. save still checks that the result
        /// parses and is not negative.
        /// </summary>
        private void txtFreq_TextChanged(object sender, EventArgs e)
        {
            try
            {
                Utilities.RemoveNonPositiveDecimalNumberCharacters((TextBox)sender);
                setDirty();
            }
            catch (Exception xx)
            {
                Logger.Log2Box(xx);
            }
        }

        private void txtRxPwr_TextChanged(object sender, EventArgs e)
        {
            try
            {
                Utilities.RemoveNonPositiveDecimalNumberCharacters((TextBox)sender);
                setDirty();
            }
            catch (Exception xx)
            {
                Logger.Log2Box(xx);
            }
        }

        private void txtAge_TextChanged(object sender, EventArgs e)
        {
            try
            {
                Utilities.RemoveNonDigitCharacters((TextBox)sender);
                setDirty();
            }
            catch (Exception xx)
            {
                Logger.Log2Box(xx);
            }
        }

        private void txtQslMsg_TextChanged(object sender, EventArgs e)
        {
            try
            {
                setDirty();
            }
            catch (Exception xx)
            {
                Logger.Log2Box(xx);
            }
        }

        /// <summary>
        /// Enables the two FISTS inclusion combos and their labels only for a QSO-complete status,
        /// and this runs whether or not the form is initialized. The label's Enabled state stands
        /// for all four controls, so they are switched together only when it differs.
        /// </summary>
        private void cboQsoComplete_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                setDirty();
                ComboBox cb = (ComboBox)sender;
                QsoComplete qc = new QsoComplete(cb.SelectedIndex);
                bool b = qc.IsQsoComplete;
                if (lblFistsActivitiesInclusion.Enabled != b)
                {
                    lblFistsActivitiesInclusion.Enabled = b;
                    cboFistsActivitiesInclusion.Enabled = b;
                    lblFistsAwardsInclusion.Enabled = b;
                    cboFistsAwardsInclusion.Enabled = b;
                }
            }
            catch (Exception xx)
            {
                Logger.Log2Box(xx);
            }
        }

        /// <summary>
        /// Digit filtering here leaves save to handle only empty or oversize FISTS numbers.
        /// </summary>
        private void txtFistsMemberNo_TextChanged(object sender, EventArgs e)
        {
            try
            {
                Utilities.RemoveNonDigitCharacters((TextBox)sender);
                setDirty();
            }
            catch (Exception xx)
            {
                Logger.Log2Box(xx);
            }
        }

        private void txtFistsCcNo_TextChanged(object sender, EventArgs e)
        {
            try
            {
                Utilities.RemoveNonDigitCharacters((TextBox)sender);
                setDirty();
            }
            catch (Exception xx)
            {
                Logger.Log2Box(xx);
            }
        }

        private void txtAreaCode_TextChanged(object sender, EventArgs e)
        {
            try
            {
                Utilities.RemoveNonDigitCharacters((TextBox)sender);
                setDirty();
            }
            catch (Exception xx)
            {
                Logger.Log2Box(xx);
            }
        }

        /// <summary>
        /// The EUCW fields keep only letters and digits; the filter acts on the field directly
        /// rather than through sender.
        /// </summary>
        private void txtEucwClubName_TextChanged(object sender, EventArgs e)
        {
            try
            {
                Utilities.RemoveNonLetterDigitCharacters(txtEucwClubName);
                setDirty();
            }
            catch (Exception xx)
            {
                Logger.Log2Box(xx);
            }
        }

        private void txtEucwClubMemberNo_TextChanged(object sender, EventArgs e)
        {
            try
            {
                Utilities.RemoveNonLetterDigitCharacters(txtEucwClubMemberNo);
                setDirty();
            }
            catch (Exception xx)
            {
                Logger.Log2Box(xx);
            }
        }

        private void cboFistsAwardsInclusion_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                setDirty();
            }
            catch (Exception xx)
            {
                Logger.Log2Box(xx);
            }
        }

        private void cboFistsActivitiesInclusion_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                setDirty();
            }
            catch (Exception xx)
            {
                Logger.Log2Box(xx);
            }
        }

        /// <summary>
        /// Uses the same lookup as txtCall_TextChanged, but fills the station's own country and
        /// DXCC. The owner and operator callsigns below are only filtered.
        /// </summary>
        private void txtStationCallsign_TextChanged(object sender, EventArgs e)
        {
            try
            {
                Utilities.RemoveNonCallsignCharacters((TextBox)sender);
                if (initialized)
                {
                    setDirty();
                    CountryList countries = CountryList.GetCountryList(CountryList.ListType.Cl2b, true);
                    string country;
                    int dxcc = countries.GetDxccCountryByCallsign(txtStationCallsign.Text.Trim(), getDtpStartTimeUtc(), out country);
                    if (dxcc >= 0)
                    {
                        cboMyCountry.Text = country;
                        txtMyDxcc.Text = dxcc.ToString();
                    }
                }
            }
            catch (Exception xx)
            {
                Logger.Log2Box(xx);
            }
        }

        private void txtOwnerCallsign_TextChanged(object sender, EventArgs e)
        {
            try
            {
                Utilities.RemoveNonCallsignCharacters((TextBox)sender);
                setDirty();
            }
            catch (Exception xx)
            {
                Logger.Log2Box(xx);
            }
        }

        private void txtOperator_TextChanged(object sender, EventArgs e)
        {
            try
            {
                Utilities.RemoveNonCallsignCharacters((TextBox)sender);
                setDirty();
            }
            catch (Exception xx)
            {
                Logger.Log2Box(xx);
            }
        }

        /// <summary>
        /// Unlike cboCountry_SelectedIndexChanged, this calls setDirty before the initialized
        /// check, so a selection made earlier also reaches setDirty.
        /// </summary>
        private void cboMyCountry_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                setDirty();
                if (initialized)
                {
                    if (cboMyCountry.SelectedItem != null)
                    {
                        txtMyDxcc.Text = ((CountryList.DxccEntry)cboMyCountry.SelectedItem).Dxcc.ToString();
                    } // if (cboMyCountry.SelectedItem != null)
                } // if (initialized)
            }
            catch (Exception xx)
            {
                Logger.Log2Box(xx);
            }
        }

        /// <summary>
        /// Mirrors txtGridSquare_TextChanged, but here the distance is cleared when the station's
        /// own grid square is empty.
        /// </summary>
        private void txtMyGridSquare_TextChanged(object sender, EventArgs e)
        {
            string dist = string.Empty;
            try
            {
                Utilities.RemoveNonLocatorCharacters((TextBox)sender);
                setDirty();
                if (((TextBox)sender).Text.Length > 0)
                {
                    dist = MLocator.GetDistanceCeilingString(txtMyGridSquare.Text, txtGridSquare.Text,
                        loggingSettings.showDistancesInKilometres);
                }
            }
            catch (Exception xx)
            {
                Logger.Log2Box(xx);
            }
            finally
            {
                txtDistance.Text = dist;
            }
        }

        private void txtTxPwr_TextChanged(object sender, EventArgs e)
        {
            try
            {
                Utilities.RemoveNonPositiveDecimalNumberCharacters((TextBox)sender);
                setDirty();
            }
            catch (Exception xx)
            {
                Logger.Log2Box(xx);
            }
        }

        private void txtMyRadio_TextChanged(object sender, EventArgs e)
        {
            try
            {
                setDirty();
            }
            catch (Exception xx)
            {
                Logger.Log2Box(xx);
            }
        }

        /// <summary>
        /// Antenna changes only mark the form dirty. save copies this text into loggingSettings for
        /// a new row but sets no row column from it.
        /// </summary>
        private void txtMyAntenna_TextChanged(object sender, EventArgs e)
        {
            try
            {
                setDirty();
            }
            catch (Exception xx)
            {
                Logger.Log2Box(xx);
            }
        }

        private void txtSOTARef_TextChanged(object sender, EventArgs e)
        {
            try
            {
                setDirty();
            }
            catch (Exception xx)
            {
                Logger.Log2Box(xx);
            }
        }

        private void txtMySOTARef_TextChanged(object sender, EventArgs e)
        {
            try
            {
                setDirty();
            }
            catch (Exception xx)
            {
                Logger.Log2Box(xx);
            }
        }

        /// <summary>
        /// Shows the date picker and enables its set-date button only for statuses whose
        /// QslRcvdValue says a date applies. A picker still at or below Utilities.Year1900, the
        /// floor that save stores for received dates, is moved to the current UTC time. The later
        /// eQSL and LoTW handlers repeat this for their own controls.
        /// </summary>
        private void cboQslRcvd_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                setDirty();
                if (initialized)
                {
                    ComboBox cb = (ComboBox)sender;
                    DateTimePicker dtp = dtpQslRDate;
                    Button btn = btnSetQslRDate;
                    bool en = (new QslRcvdValue(cb.SelectedIndex)).IsDateApplicable();
                    dtp.Visible = en;
                    btn.Enabled = en;
                    if (en && (getDtpDateUtc(dtp) <= Utilities.Year1900))
                    {
                        setDtpDateUtc(dtp, DateTime.UtcNow);
                    }
                }
            }
            catch (Exception xx)
            {
                Logger.Log2Box(xx);
            }
        }

        /// <summary>
        /// Date picker changes only mark the form dirty; save reads the value itself.
        /// </summary>
        private void dtpQslRDate_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                setDirty();
            }
            catch (Exception xx)
            {
                Logger.Log2Box(xx);
            }
        }

        /// <summary>
        /// Sent status follows the same show, enable and default-to-now pattern, using QslSentValue
        /// to decide whether a date applies.
        /// </summary>
        private void cboQslSent_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                setDirty();
                if (initialized)
                {
                    ComboBox cb = (ComboBox)sender;
                    DateTimePicker dtp = dtpQslSDate;
                    Button btn = btnSetQslSDate;
                    bool en = (new QslSentValue(cb.SelectedIndex)).IsDateApplicable();
                    dtp.Visible = en;
                    btn.Enabled = en;
                    if (en && (getDtpDateUtc(dtp) <= Utilities.Year1900))
                    {
                        setDtpDateUtc(dtp, DateTime.UtcNow);
                    }
                }
            }
            catch (Exception xx)
            {
                Logger.Log2Box(xx);
            }
        }

        private void dtpQslSDate_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                setDirty();
            }
            catch (Exception xx)
            {
                Logger.Log2Box(xx);
            }
        }

        private void cboEqslRcvd_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                setDirty();
                if (initialized)
                {
                    ComboBox cb = (ComboBox)sender;
                    DateTimePicker dtp = dtpEqslRDate;
                    Button btn = btnSetEqslRDate;
                    bool en = (new QslRcvdValue(cb.SelectedIndex)).IsDateApplicable();
                    dtp.Visible = en;
                    btn.Enabled = en;
                    if (en && (getDtpDateUtc(dtp) <= Utilities.Year1900))
                    {
                        setDtpDateUtc(dtp, DateTime.UtcNow);
                    }
                }
            }
            catch (Exception xx)
            {
                Logger.Log2Box(xx);
            }
        }

        private void dtpEqslRDate_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                setDirty();
            }
            catch (Exception xx)
            {
                Logger.Log2Box(xx);
            }
        }

        private void cboEqslSent_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                setDirty();
                if (initialized)
                {
                    ComboBox cb = (ComboBox)sender;
                    DateTimePicker dtp = dtpEqslSDate;
                    Button btn = btnSetEqslSDate;
                    bool en = (new QslSentValue(cb.SelectedIndex)).IsDateApplicable();
                    dtp.Visible = en;
                    btn.Enabled = en;
                    if (en && (getDtpDateUtc(dtp) <= Utilities.Year1900))
                    {
                        setDtpDateUtc(dtp, DateTime.UtcNow);
                    }
                }
            }
            catch (Exception xx)
            {
                Logger.Log2Box(xx);
            }
        }

        private void dtpEqslSDate_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                setDirty();
            }
            catch (Exception xx)
            {
                Logger.Log2Box(xx);
            }
        }

        /// <summary>
        /// The LoTW received status uses the same rule, with its own picker and button.
        /// </summary>
        private void cboLotwRcvd_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                setDirty();
                if (initialized)
                {
                    ComboBox cb = (ComboBox)sender;
                    DateTimePicker dtp = dtpLotwRDate;
                    Button btn = btnSetLotwRDate;
                    bool en = (new QslRcvdValue(cb.SelectedIndex)).IsDateApplicable();
                    dtp.Visible = en;
                    btn.Enabled = en;
                    if (en && (getDtpDateUtc(dtp) <= Utilities.Year1900))
                    {
                        setDtpDateUtc(dtp, DateTime.UtcNow);
                    }
                }
            }
            catch (Exception xx)
            {
                Logger.Log2Box(xx);
            }
        }

        #endregion
    } // class NewFistsAmQso
}

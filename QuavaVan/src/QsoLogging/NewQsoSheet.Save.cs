/*
 * Validates every typed row of the QSO entry grid, builds a logbook row for each, and, once the
 * user confirms, writes the rows that pass to the database and removes them from the grid. Save
 * makes two passes over dgvQsos. The first clears old error text, reads each column through the
 * get* helpers, marks bad cells and parks a new LOGBOOKRow in row.Tag. The second calls
 * setDgvQsosRowError, lists failing rows in txtErrors and drops their Tag, so only rows still
 * holding a Tag are inserted into tbl, added to newRows and removed from the grid, with the newest
 * row's values kept in loggingSettings.
 */
using AdifUtilities;

using ControlLibrary;

using QuavaVan.LogbookDataSetTableAdapters;

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Media;
using System.Windows.Forms;
using System.Xml.Schema;

#pragma warning disable IDE1006

namespace QuavaVan.QsoLogging
{
    public partial class NewQsoSheet : Form
    {
        /// <summary>
        /// Returns false without doing anything while a cell is being edited. Otherwise it returns
        /// true unless some row failed validation, whether or not the user agreed to the insert, so
        /// true does not by itself mean anything was written.
        /// </summary>
        private bool Save()
        {
            // The grid is left untouched and the result is false, the same value a validation
            // failure gives.
            if (dgvQsos.IsCurrentCellInEditMode)
            {
                return false;
            }

            int rowCount = 0;

            // Holds the grid rows that were actually inserted, so they can be removed after the
            // database loop instead of while dgvQsos.Rows is being enumerated.
            var newRowsDgv = new List<DataGridViewRow>(64);

            // Clears the error list from the previous attempt; the second pass rebuilds it.
            txtErrors.Clear();

            // newest tracks the typed row with the latest date plus start time, and newRow keeps
            // the grid's blank entry row, which is never validated or saved.
            DataGridViewRow newest = null;
            DataGridViewRow newRow = null;
            foreach (DataGridViewRow row in dgvQsos.Rows)
            {
                if (row.IsNewRow)
                {
                    newRow = row;
                    continue;
                }

                // Picked over all typed rows, including ones that fail the checks below. The
                // comparison is strict, so among equal dates and start times the first row in the
                // grid is kept. Its values become the defaults for the next entry.
                if (newest == null || getDateUtc(row).Date + getStart(row).TimeOfDay > getDateUtc(newest).Date + getStart(newest).TimeOfDay)
                {
                    newest = row;
                }

                // Every cell is cleared first, so any error text found below on this row was set
                // during this call, by the reads or the checks.
                foreach (DataGridViewCell cell in row.Cells)
                {
                    if (cell.ErrorText != null)
                    {
                        cell.ErrorText = null;
                    }
                }

                // Cleared so a row that failed on an earlier Save cannot keep a stale LOGBOOKRow;
                // the Debug.Assert before the new row is stored relies on this.
                row.Tag = null;

                var dateUtc = getDateUtc(row);
                var start = getStart(row);
                var end = getEnd(row);
                var freq = getFreq(row);
                var band = getBand(row);
                var mode = getMode(row);
                var txPwr = getMyPower(row);
                var call = getCall(row);
                var dxcc = getCountry(row);
                var rstSent = getRstSent(row);
                var stx = getSerialSent(row);
                var rstRcvd = getRstRcvd(row);
                var srx = getSerialRcvd(row);
                var srxString = getExtraRcvd(row);
                var name = getName(row);
                var qth = getQth(row);
                var state = getState(row);
                var cnty = getCounty(row);
                var gridsqare = getLocator(row);
                string propMode = getPropMode(row);
                string qsoComp = getQsoComplete(row);
                int fistsMember = getFistsMemberNo(row);
                int fistsCc = getFistsCcNo(row);
                string areaCode = getAreaCode(row);
                var rxPwr = getPowerRcvd(row);
                var sota = getSota(row);
                var age = getAge(row);
                var comments = getComments(row);
                var qslMsg = getQslMsg(row);
                var qslSent = getQslSent(row);
                var qslDateUtc = getQslSentDateUtc(row);
                var eqslSent = getEqslSent(row);
                var eqslDateUtc = getEqslSentDateUtc(row);
                var myRadio = getMyRadio(row);
                var myAntenna = getMyAntenna(row);
                var stationCallsign = getStationCallsign(row);
                var operatorCallsign = getOperator(row);
                var ownerCallsign = getOwnerCallsign(row);
                var myDxcc = getMyCountry(row);
                var myLocator = getMyLocator(row);
                var mySota = getMySota(row);
                var morseKeyInfo = GetMorseKeyInfo(row);
                var morseKeyType = GetMorseKeyType(row);
                var myMorseKeyInfo = GetMyMorseKeyInfo(row);
                var myMorseKeyType = GetMyMorseKeyType(row);

                // Start timestamp is the date cell's day plus the start cell's time of day.
                DateTime timestampOn = dateUtc.Date + start.TimeOfDay;
                // An end earlier than the start is taken to cross midnight: start 23:50 and end
                // 00:10 give an end on the next day, 20 minutes later. An end equal to the start
                // gives zero length.
                DateTime timestampOff = (end < start ? dateUtc.Date.AddDays(1) : dateUtc.Date) + end.TimeOfDay;

                // check for QSOs up to 8 hours length, any longer and its likely error
                if (string.IsNullOrEmpty(row.Cells[colIdDate].ErrorText) &&
                    string.IsNullOrEmpty(row.Cells[colIdStart].ErrorText) &&
                    string.IsNullOrEmpty(row.Cells[colIdEnd].ErrorText) &&
                    timestampOff - timestampOn > new TimeSpan(8, 0, 0))
                {
                    DataGridViewCell cell = row.Cells[colIdEnd];
                    cell.ErrorText = $"'{getColumnHeaderText(cell)}' is invalid: '{(string)cell.Value}' - QSO is longer than 8 hours";
                }

                // An empty band is filled from the frequency and written back to the Band cell so
                // the user sees the derived value.
                if (band.Length == 0)
                {
                    band = Utilities.AdifFrequencyToBand(freq);
                    if (band.Length > 0)
                    {
                        DataGridViewCell cell = row.Cells[colIdBand];    // Band column index
                        cell.Value = band;
                    }
                }

                // After the fill, a derived band always agrees; only a typed band that differs
                // from the frequency's band is flagged, on the Band cell.
                if (Utilities.AdifFrequencyToBand(freq) != band)
                {
                    DataGridViewCell cell = row.Cells[colIdBand];    // Band column index
                    cell.ErrorText = $"'{getColumnHeaderText(cell)}' does not agree with Freq: '{(string)cell.Value}'";
                }

                // A row without a callsign is flagged here and later excluded by the second pass.
                if (call.Length == 0)
                {
                    DataGridViewCell cell = row.Cells[colIdCallsign];
                    cell.ErrorText = $"'{getColumnHeaderText(cell)}' no callsign provided: '{(string)cell.Value}'";
                }

                DateTime qsoTimestamp = timestampOn;
                // FISTS checks need a member number above zero and a QSO date after
                // Utilities.Year1900. They only fire for a callsign that is currently a member;
                // for any other callsign the typed number is not checked.
                if (fistsMember > 0 && qsoTimestamp.Date > Utilities.Year1900)
                {
                    if (Callsign.GetCallsign(call)
                        .IsCurrentFistsMember && !Callsign.GetCallsign(call)
                        .IsFistsMemberOnDate(qsoTimestamp.Date))
                    {
                        // QSO before joining FISTS
                        DataGridViewCell cell = row.Cells[colIdFistsMemberNo];
                        // First rule: the contacted station must already have been a member on the
                        // QSO date.
                        cell.ErrorText = $"'{getColumnHeaderText(cell)}' is invalid: '{(string)cell.Value}' - QSO is before contacted station joined FISTS";
                    }
                    else if (Callsign.GetCallsign(call)
                        .IsCurrentFistsMember && fistsMember != Callsign.GetCallsign(call)
                        .FistsMemberNo)
                    {
                        // FISTS number doesn't match
                        DataGridViewCell cell = row.Cells[colIdFistsMemberNo];
                        // Second rule, checked only if the first passes: the typed number must
                        // equal the known member number, which is included in the message.
                        cell.ErrorText = $"'{getColumnHeaderText(cell)}' is invalid: '{(string)cell.Value}' - FISTS Member Number is incorrect (should be " + Callsign
                                             .GetCallsign(call)
                                             .FistsMemberNo + ")";
                    }
                }

                // A club number without a member number is an error; a member number without a
                // club number is allowed.
                if (fistsCc > 0 && fistsMember <= 0)
                {
                    DataGridViewCell cell = row.Cells[colIdFistsCcNo];
                    cell.ErrorText = $"'{getColumnHeaderText(cell)}' is invalid: '{(string)cell.Value}' - FISTS Member not provided";
                }

                // Columns the user has hidden are shown again if any of their cells carry an
                // error, so each flagged cell can be seen.
                foreach (DataGridViewCell cell in row.Cells)
                {
                    if (!string.IsNullOrEmpty(cell.ErrorText))
                    {
                        if (!cell.OwningColumn.Visible)
                        {
                            cell.OwningColumn.Visible = true;
                        }
                    }
                }

                // Reading a typed DataSet column that holds DBNull throws, and every comparison
                // below reads the row's current value, so RemoveNulls runs before them.
                LogbookDataSet.LOGBOOKRow newQso = tbl.NewLOGBOOKRow();
                Utilities.RemoveNulls(newQso);

                if (newQso.COL_TIME_ON != timestampOn)
                {
                    newQso.COL_TIME_ON = timestampOn;
                }

                if (newQso.COL_TIME_OFF != timestampOff)
                {
                    newQso.COL_TIME_OFF = timestampOff;
                }

                if (newQso.COL_CALL != call)
                {
                    newQso.COL_CALL = call;
                }

                if (newQso.COL_RST_RCVD != rstRcvd)
                {
                    newQso.COL_RST_RCVD = rstRcvd;
                }

                if (newQso.COL_SRX != srx)
                {
                    newQso.COL_SRX = srx;
                }

                if (newQso.COL_SRX_STRING != srxString)
                {
                    newQso.COL_SRX_STRING = srxString;
                }

                if (newQso.COL_RST_SENT != rstSent)
                {
                    newQso.COL_RST_SENT = rstSent;
                }

                if (newQso.COL_STX != stx)
                {
                    newQso.COL_STX = stx;
                }

                if (newQso.COL_NAME != name)
                {
                    newQso.COL_NAME = name;
                }

                if (newQso.COL_QTH != qth)
                {
                    newQso.COL_QTH = qth;
                }

                if (newQso.COL_CNTY != cnty)
                {
                    newQso.COL_CNTY = cnty;
                }

                if (newQso.COL_GRIDSQUARE != gridsqare)
                {
                    newQso.COL_GRIDSQUARE = gridsqare;
                }

                if (newQso.COL_STATE != state)
                {
                    newQso.COL_STATE = state;
                }

                // COL_COUNTRY is not typed by the user; it is looked up from the DXCC number in
                // the same country list used for my-country below.
                var countryName = CountryList.GetCountryList(CountryList.ListType.Cl2b, true)
                                      .GetDxccCountryByNumber(dxcc);

                if (newQso.COL_DXCC != dxcc)
                {
                    newQso.COL_DXCC = dxcc;
                }

                if (newQso.COL_COUNTRY != countryName)
                {
                    newQso.COL_COUNTRY = countryName;
                }

                // The Mode cell holds mode and submode as one entry; it is split so each part goes
                // to its own column.
                AdifMode.GetModeSubmodeFromCombinedEntry(mode, out string modeNoSub, out string submodeNoMode);

                if (newQso.COL_MODE != modeNoSub)
                {
                    newQso.COL_MODE = modeNoSub;
                }

                if (newQso.COL_SUBMODE != submodeNoMode)
                {
                    newQso.COL_SUBMODE = submodeNoMode;
                }

                if (newQso.COL_BAND != band)
                {
                    newQso.COL_BAND = band;
                }

                if (newQso.COL_FREQ != freq)
                {
                    newQso.COL_FREQ = freq;
                }

                if (newQso.COL_RX_PWR != rxPwr)
                {
                    newQso.COL_RX_PWR = rxPwr;
                }

                if (newQso.COL_AGE != age)
                {
                    newQso.COL_AGE = age;
                }

                if (newQso.COL_PROP_MODE != propMode)
                {
                    newQso.COL_PROP_MODE = propMode;
                }

                if (newQso.COL_QSO_COMPLETE != qsoComp)
                {
                    newQso.COL_QSO_COMPLETE = qsoComp;
                }

                if (newQso.COL_QSLMSG != qslMsg)
                {
                    newQso.COL_QSLMSG = qslMsg;
                }

                if (newQso.COL_FISTS != fistsMember)
                {
                    newQso.COL_FISTS = fistsMember;
                }

                if (newQso.COL_FISTS_CC != fistsCc)
                {
                    newQso.COL_FISTS_CC = fistsCc;
                }

                // The area code has no column of its own and is appended to the comment text.
                // Comments "nice" with area code 123 become "nice AREACODE 123"; an empty comment
                // becomes " AREACODE 123" with a leading space.
                if (areaCode.Length > 0)
                {
                    comments = $"{comments} AREACODE {areaCode}";
                }

                if (newQso.COL_STATION_CALLSIGN != stationCallsign)
                {
                    newQso.COL_STATION_CALLSIGN = stationCallsign;
                }

                if (newQso.COL_OWNER_CALLSIGN != ownerCallsign)
                {
                    newQso.COL_OWNER_CALLSIGN = ownerCallsign;
                }

                if (newQso.COL_OPERATOR != operatorCallsign)
                {
                    newQso.COL_OPERATOR = operatorCallsign;
                }

                // Own country name is derived from the own DXCC number, the same way as the
                // contacted station's.
                var myCountryName = CountryList.GetCountryList(CountryList.ListType.Cl2b, true)
                                        .GetDxccCountryByNumber(myDxcc);

                if (newQso.COL_MY_DXCC != myDxcc)
                {
                    newQso.COL_MY_DXCC = myDxcc;
                }

                if (newQso.COL_MY_COUNTRY != myCountryName)
                {
                    newQso.COL_MY_COUNTRY = myCountryName;
                }

                if (newQso.COL_MY_GRIDSQUARE != myLocator)
                {
                    newQso.COL_MY_GRIDSQUARE = myLocator;
                }

                if (newQso.COL_TX_PWR != txPwr)
                {
                    newQso.COL_TX_PWR = txPwr;
                }

                if (newQso.COL_MY_RIG != myRadio)
                {
                    newQso.COL_MY_RIG = myRadio;
                }

                if (newQso.COL_MY_ANTENNA != myAntenna)
                {
                    newQso.COL_MY_ANTENNA = myAntenna;
                }

                if (newQso.COL_MORSE_KEY_INFO != morseKeyInfo)
                {
                    newQso.COL_MORSE_KEY_INFO = morseKeyInfo;
                }

                if (newQso.COL_MORSE_KEY_TYPE != morseKeyType)
                {
                    newQso.COL_MORSE_KEY_TYPE = morseKeyType;
                }

                if (newQso.COL_MY_MORSE_KEY_INFO != myMorseKeyInfo)
                {
                    newQso.COL_MY_MORSE_KEY_INFO = myMorseKeyInfo;
                }

                if (newQso.COL_MY_MORSE_KEY_TYPE != myMorseKeyType)
                {
                    newQso.COL_MY_MORSE_KEY_TYPE = myMorseKeyType;
                }

                if (newQso.COL_QSL_SENT != qslSent)
                {
                    newQso.COL_QSL_SENT = qslSent;
                }

                if (newQso.COL_QSLSDATE != qslDateUtc)
                {
                    newQso.COL_QSLSDATE = qslDateUtc;
                }

                if (newQso.COL_EQSL_QSL_SENT != eqslSent)
                {
                    newQso.COL_EQSL_QSL_SENT = eqslSent;
                }

                if (newQso.COL_EQSL_QSLSDATE != eqslDateUtc)
                {
                    newQso.COL_EQSL_QSLSDATE = eqslDateUtc;
                }

                if (newQso.COL_SOTA_REF != sota)
                {
                    newQso.COL_SOTA_REF = sota;
                }

                if (newQso.COL_MY_SOTA_REF != mySota)
                {
                    newQso.COL_MY_SOTA_REF = mySota;
                }

                if (newQso.COL_COMMENT != comments)
                {
                    newQso.COL_COMMENT = comments;
                }

                // Run again after assignment in case a getter supplied a null value.
                Utilities.RemoveNulls(newQso);

                rowCount++;

                Debug.Assert(row.Tag == null, "row.Tag is not null");
                // The built row rides in Tag until the second pass. That pass clears it on rows
                // with errors, and the insert loop uses only rows whose Tag is still set.
                row.Tag = newQso;
            }

            bool error = false;
            bool update = false;
            // Counting restarts, so only rows that pass setDgvQsosRowError and hold a built row
            // are counted. The blank entry row never gets a Tag and is never counted.
            rowCount = 0;
            foreach (DataGridViewRow row in dgvQsos.Rows)
            {
                if (setDgvQsosRowError(row))
                {
                    // Each failing row is listed by its row header value together with the row
                    // error text.
                    txtErrors.Text += $"QSO {row.HeaderCell.Value}: {row.ErrorText}\r\n";
                    error = true;
                    // Dropping the Tag keeps this row out of the insert, while valid rows in the
                    // same grid can still be saved.
                    row.Tag = null;
                }
                else
                {
                    if (row.Tag != null)
                    {
                        rowCount++;
                    }
                }
            }

            if (rowCount != 0)
            {
                // One row gives "There is 1 QSO ... Add it"; three give "There are 3 QSOs ... Add
                // them".
                bool multipleQsos = rowCount > 1;
                var message = $"There {(multipleQsos ? "are" : "is")} {rowCount} QSO{(multipleQsos ? "s" : string.Empty)} to be added to the Logbook\r\n" + $"\r\n" +
                              $"Add {(multipleQsos ? "them" : "it")} to the logbook now?\r\n";
                var title = $"Add QSO{(multipleQsos ? "s" : string.Empty)} to Logbook now?";

                // Answering No leaves every row in the grid with its built Tag, and nothing is
                // written.
                update = MessageBoxEx.Show(this, message, title, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
            }

            if (update)
            {
                // One connection is opened for all inserts and closed in finally. If Update
                // throws, rows already written stay written, the exception leaves Save, and the
                // grid is not cleared.
                var adapter = QsoLogbook.DbTable.Adapter;

                try
                {
                    // update logbook
                    adapter.Connection.Open();

                    foreach (DataGridViewRow dataRow in dgvQsos.Rows)
                    {
                        if (dataRow.Tag != null)
                        {
                            var qso = (LogbookDataSet.LOGBOOKRow)dataRow.Tag;

                            // Before Add, the key is set to 0; after Update, the identity assigned
                            // by the database replaces it, so the in-memory row matches the stored
                            // one.
                            qso.COL_PRIMARY_KEY = 0; // needed to "reset" value in case if it was a "new" row
                            tbl.Rows.Add(qso);

                            adapter.Update(qso); // save data to db

                            qso.COL_PRIMARY_KEY = adapter.GetIdentity().Value; // load autoincrement value
                            Utilities.RemoveNulls(qso);
                            // Marking the row unchanged stops a later update of tbl from inserting
                            // it a second time.
                            qso.AcceptChanges();

                            newRows.Add(qso); // add row to to-return list

                            // we save the content and clear it after save is complete
                            newRowsDgv.Add(dataRow);
                        }
                    }

                    // Accepts changes across the whole table once every insert has finished.
                    tbl.AcceptChanges();
                }
                finally
                {
                    adapter.Connection.Close();
                }

                // clear grid
                try
                {
                    // don't "use" the time of the new line, keep it until user "touches" it
                    if (newRow != null && getEnd(newest) > Utilities.Year1900)
                    {
                        var d = getEnd(newest);
                        newRow.Cells[colIdStart].Value = GetDisplayDateFromUtcDate(d)
                            .ToString(d.Second == 0 ? "HH:mm" : "HH:mm:ss");
                    }

                    // store defaults

                    var endTime = getEnd(newest);

                    // A stored end time with seconds is rounded up to the next whole minute:
                    // 14:05:30 becomes 14:06:00, while 14:05:00 stays as it is.
                    if (endTime.Second != 0)
                    {
                        endTime = endTime.AddSeconds(-endTime.Second)
                            .AddMinutes(1);
                    }

                    // The newest row's values become the defaults for the next entries and are
                    // persisted by loggingSettings.Save.
                    loggingSettings.lastEndTime = endTime;
                    loggingSettings.lastMode = getMode(newest);
                    loggingSettings.lastBand = getBand(newest);
                    loggingSettings.lastStationCallsign = getStationCallsign(newest);
                    loggingSettings.lastOwnerCallsign = getOwnerCallsign(newest);
                    loggingSettings.lastOperator = getOperator(newest);
                    loggingSettings.lastTxPwr = getMyPower(newest);
                    loggingSettings.lastMyDxcc = getMyCountry(newest);
                    loggingSettings.lastFreq = getFreq(newest);
                    loggingSettings.lastMyGridSquare = getMyLocator(newest);
                    loggingSettings.lastStx = getSerialSent(newest);
                    loggingSettings.lastMyRadio = getMyRadio(newest);
                    loggingSettings.lastMyAntenna = getMyAntenna(newest);
                    loggingSettings.lastMySotaRef = getMySota(newest);
                    loggingSettings.lastMyMorseKeyInfo = GetMyMorseKeyInfo(newest);
                    loggingSettings.lastMyMorseKeyType = GetMyMorseKeyType(newest);
                    loggingSettings.Save();
                }
                catch (Exception e)
                {
                    // A failure while storing defaults is only logged; the grid is still cleared
                    // below.
                    Logger.Log2Box(e);
                }

                try
                {
                    // backupEnabled stays false while the saved rows are removed and is restored
                    // in finally, and saveBackup then runs once after all removals.
                    backupEnabled = false;
                    foreach (DataGridViewRow row in newRowsDgv)
                    {
                        dgvQsos.Rows.Remove(row);
                    }

                    // Selection moves to the start cell of the first remaining row, ready for the
                    // next QSO.
                    dgvQsos.Rows[0].Cells[colIdStart].Selected = true;
                    dgvQsos.Focus();
                }
                finally
                {
                    backupEnabled = true;
                }

                saveBackup();
            }

            // Reports whether every row passed validation; a declined insert with no errors still
            // returns true.
            return !error;
        }

        // invalid init of data grid
        private void dgvQsos_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
        }
    }
}

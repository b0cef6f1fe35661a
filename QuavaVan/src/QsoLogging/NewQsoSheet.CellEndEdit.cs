/*
 * Validates and normalises a cell of the QSO grid once the user finishes editing it, then fills in
 * or refreshes the cells that depend on it. dgvQsos_CellEndEdit picks a per-column getter by
 * column name, such as getDateUtc, getStart, getEnd, getFreq or getBand. Each getter parses the
 * cell text and reports bad input by setting the cell's ErrorText rather than throwing; the
 * handler writes back a formatted value only when that ErrorText stays empty. Dependent cells are
 * rechecked by calling the handler again with new event arguments for the same row, so one edit
 * can cascade, for example from date to country to state. A changed callsign pulls details from
 * the most recent logged QSO with that call, and flagged columns are carried into the grid's new
 * row so the next entry starts prefilled.
 */
using System;
using System.Data;
using System.Linq;
using System.Media;
using System.Windows.Forms;
using System.Web;
using ControlLibrary;

namespace QuavaVan.QsoLogging
    {
    public partial class NewQsoSheet : Form
        {

        /// <summary>
        /// Runs after each cell edit, and also re-entrantly from its own cases for dependent cells.
        /// Every pass that enters the try block ends in the finally block, so each nested call also
        /// resets editingCell and calls enableControls before the outer pass has finished. Any
        /// exception, including the one raised for an unknown column, is logged and not rethrown. A
        /// failed edit therefore leaves the cell with whatever value it had reached.
        /// </summary>
        private void dgvQsos_CellEndEdit(object sender, DataGridViewCellEventArgs e)
            {
            // Mono turns the new row into a real row only after CellEndEdit (until then its cells read
            // empty) and raises no RowsAdded for the next new row. So under Mono this runs once it has.
            if (dgvQsos.Rows[e.RowIndex].IsNewRow && Type.GetType("Mono.Runtime") != null)
                {
                // BeginInvoke queues the lambda on the form's message loop, so it runs after the
                // grid has finished committing the row; the captured e still holds the original
                // row and column indexes.
                BeginInvoke(new Action(() =>
                    {
                    // If the edited row now sits above NewRowIndex it has become a real row. The
                    // handler then raises the missing RowsAdded for the fresh new row and repeats
                    // this edit, which skips this branch because the row is no longer IsNewRow. If
                    // the row was not committed, nothing further happens.
                    if (e.RowIndex < dgvQsos.NewRowIndex)
                        {
                        dgvQsos_RowsAdded(dgvQsos, new DataGridViewRowsAddedEventArgs(dgvQsos.NewRowIndex, 1));
                        dgvQsos_CellEndEdit(sender, e);
                        }
                    }));
                // Returning here avoids validating cells that Mono still reports as empty; the try
                // block is not entered, so not even the finally block runs in this pass.
                return;
                }

            try
                {
                // setDirty is called on every pass, including the nested ones made for dependent
                // cells.
                setDirty();

                // The error box is cleared on each edit unless its text begins with InitialText,
                // so that text survives while any other message is dropped as soon as the user
                // edits again.
                if ((txtErrors.Text.Length > 0) && (!txtErrors.Text.StartsWith(InitialText)))
                    {
                    txtErrors.Clear();
                    }

                // Row and column come straight from the event arguments, so the synthetic
                // arguments built for nested calls must carry valid indexes for this grid.
                DataGridViewCell cell = dgvQsos.Rows[e.RowIndex].Cells[e.ColumnIndex];
                DataGridViewColumn col = dgvQsos.Columns[e.ColumnIndex];

                // A non-empty updatedCboValue overrides what the cell holds; it is reset straight
                // after so it applies to this one edit only.
                if (!String.IsNullOrEmpty(updatedCboValue))
                    {
                    cell.Value = updatedCboValue;
                    updatedCboValue = string.Empty;
                    }

                // Turning null into an empty string lets the ToString call below and the getters
                // read the cell without their own null check.
                if (cell.Value == null)
                    {
                    cell.Value = String.Empty;
                    }

                // newValue is read only by the callsign case, where it is compared with
                // previousCellValue.
                string newValue = cell.Value.ToString().Trim();

                // Old error text is cleared first because every getter below signals bad input
                // only by setting ErrorText, and each case tests for an empty ErrorText
                // afterwards; stale text would block the reformatting.
                if (!string.IsNullOrEmpty(cell.ErrorText))
                    {
                    cell.ErrorText = string.Empty;
                    }

                // Each case calls the column's getter, which parses and validates. Only if that
                // getter left ErrorText empty does the case write a canonical display form back
                // into the cell. When ErrorText is set, the user's text stays as typed so it can
                // be corrected.
                switch (col.Name)
                    {

                    case colIdDate:
                        {
                        // getDateUtc returns a value even when the text is invalid, so dateUtc is
                        // used only after the ErrorText check.
                        DateTime dateUtc = getDateUtc(cell.OwningRow);

                        if (string.IsNullOrEmpty(cell.ErrorText))
                            {
                            // The date is shown as a two-digit day, abbreviated month name and
                            // four-digit year, converted back from UTC through
                            // GetDisplayDateFromUtcDate.
                            cell.Value = GetDisplayDateFromUtcDate(dateUtc).ToString("dd MMM yyyy");

                            // FISTS membership and both country cells depend on the QSO date, so
                            // they are rechecked for this row whenever the date is accepted; each
                            // call is a full nested pass of this handler.
                            dgvQsos_CellEndEdit(dgvQsos, new DataGridViewCellEventArgs(colFistsMemberNo.Index, cell.OwningRow.Index));
                            dgvQsos_CellEndEdit(dgvQsos, new DataGridViewCellEventArgs(colCountry.Index, cell.OwningRow.Index));
							dgvQsos_CellEndEdit(dgvQsos, new DataGridViewCellEventArgs(colMyCountry.Index, cell.OwningRow.Index));
							}
                        }
                        break;

                    case colIdStart:
                        {
                        // getStart goes through getTime, which accepts bare digit forms such as
                        // 1234 and 123456 as well as colon-separated times.
                        DateTime startUtc = getStart(cell.OwningRow);

                        if (string.IsNullOrEmpty(cell.ErrorText))
                            {
                            // Whole minutes are shown as hours and minutes, otherwise seconds are
                            // kept: a start of 14:05:00 shows as 14:05, while one of 14:05:30
                            // keeps all three parts.
                            cell.Value = GetDisplayDateFromUtcDate(startUtc).ToString(startUtc.Second == 0 ? "HH:mm" : "HH:mm:ss");

                            // The end cell is rechecked because getEnd falls back to the start
                            // time when the end is empty.
                            dgvQsos_CellEndEdit(dgvQsos, new DataGridViewCellEventArgs(colEnd.Index, cell.OwningRow.Index));
							}
                        }
                        break;

                    case colIdEnd:
                        {
                        // cell.Value was turned into a string above, so the as cast yields the
                        // text typed or selected for the end time.
                        string newEndLocalTxt = cell.Value as string;

                        if (string.IsNullOrEmpty(newEndLocalTxt))
                            {
                            // An empty end leaves the case here. The finally block still runs, but
                            // the copy to the new row and setDgvQsosRowError are skipped.
                            return;
                            }

                        // With end text present, getEnd parses it through getTime, and any error
                        // lands in this cell's ErrorText.
                        DateTime endUtc = getEnd(cell.OwningRow);

                        if (string.IsNullOrEmpty(cell.ErrorText))
                            {
                            // Same display rule as the start: seconds are dropped only when they
                            // are zero.
                            cell.Value = GetDisplayDateFromUtcDate(endUtc).ToString(endUtc.Second == 0 ? "HH:mm" : "HH:mm:ss");

                            // If entering a new row, also set start to end
                            if ((newRow != null) &&
                                (newRow.IsNewRow) &&
                                (cell.OwningRow.Index == newRow.Index - 1))
                                {
                                // The edited row is the last committed row, directly above the
                                // grid's new row. With either LastLogged start source, the next
                                // QSO's start is set to this end time. Otherwise the new row gets
                                // the current UTC date and time in display form, with the time
                                // shown to the minute.
                                if ((loggingSettings.DefaultQsoStartDateTimeSource == (int)UserSettingsLogging.QsoStartDateTimeSource.CurrentThenLastLogged) ||
                                    (loggingSettings.DefaultQsoStartDateTimeSource == (int)UserSettingsLogging.QsoStartDateTimeSource.LastLogged))
                                    {
                                    // The start is copied as the text already formatted above, so
                                    // the new row holds the same display form.
                                    newRow.Cells[colIdStart].Value = cell.Value;
                                    }
                                else
                                    {
                                    // Date and start are written as display text in the same
                                    // formats the date and start cases produce.
                                    newRow.Cells[colIdDate].Value = GetDisplayDateFromUtcDate(getUtcNowWholeSeconds()).ToString("dd MMM yyyy");
                                    newRow.Cells[colIdStart].Value = GetDisplayDateFromUtcDate(getUtcNowWholeSeconds()).ToString("HH:mm");
                                    }
                                }
                            }
                        }
                        break;

                    case colIdFreq:
                        {
                        // getFreq returns megahertz after applying any kHz, MHz or GHz unit; it
                        // returns zero when the text does not parse.
                        double newFreqMHz = getFreq(cell.OwningRow);

                        if (string.IsNullOrEmpty(cell.ErrorText))
                            {
                            // Only a positive result is written back and used to set the band.
                            if (newFreqMHz > 0)
                                {
                                // The format keeps at least three and at most six decimals: 7.03
                                // shows as 7.030 and 14.0745 stays 14.0745.
                                cell.Value = newFreqMHz.ToString("0.000###");
                                // The band is derived from the frequency through
                                // Utilities.AdifFrequencyToBand, so the two cells agree after any
                                // accepted frequency edit.
                                cell.OwningRow.Cells[colIdBand].Value = Utilities.AdifFrequencyToBand(newFreqMHz);
                                }

                            // The band cell then gets its own nested pass, which validates and
                            // normalises it and carries it to the new row.
                            dgvQsos_CellEndEdit(dgvQsos, new DataGridViewCellEventArgs(colBand.Index, cell.OwningRow.Index));
							}
                        }
                        break;

                    case colIdBand:
                        {
                        // getBand lower-cases the text and flags it only when it is non-empty and
                        // not a recognised band.
                        string newBand = getBand(cell.OwningRow);

                        if (string.IsNullOrEmpty(cell.ErrorText))
                            {
                            cell.Value = newBand;

                            // If entering a new row, also set the band from the previous QSO
                            if ((newRow != null) &&
                                (newRow.IsNewRow) &&
                                (cell.OwningRow.Index == newRow.Index - 1))
                                {
                                // The band is carried into the new row so the next QSO starts on
                                // the same band.
                                newRow.Cells[cell.ColumnIndex].Value = cell.Value;
                                }
                            }
                        }
                        break;

                    case colIdMode:
                        {
                        string newMode = getMode(cell.OwningRow);

                        if (string.IsNullOrEmpty(cell.ErrorText))
                            {
                            cell.Value = newMode;
                            }
                        }
                        break;

                    case colIdMyPower:
                        {
                        // A power that is zero or less leaves the text as typed.
                        double tPwr = getMyPower(cell.OwningRow);

                        if (string.IsNullOrEmpty(cell.ErrorText))
                            {
                            if (tPwr > 0)
                                {
                                // Trailing zeros are dropped and up to six decimals kept: 100.0
                                // shows as 100 and 0.50 as 0.5.
                                cell.Value = tPwr.ToString("0.######");
                                }
                            }
                        }
                        break;

                    case colIdCallsign:
                        {
                        // Once the call passes validation, getCall's result replaces the cell
                        // text, and Callsign.GetCallsign supplies membership data for it.
                        string call = getCall(cell.OwningRow);

                        if (string.IsNullOrEmpty(cell.ErrorText))
                            {
                            cell.Value = call;

                            Callsign callsign = Callsign.GetCallsign(call);


                            // FISTS member

                            DataGridViewCell FcellFists = cell.OwningRow.Cells[colFistsMemberNo.Index];
                            // The date is read again so the membership and DXCC lookups use this
                            // QSO's date; getDateUtc may also set an error on the date cell as a
                            // side effect.
                            DateTime dateUtc = getDateUtc(cell.OwningRow);

                            // Membership is checked only when the date is after
                            // Utilities.Year1900. Otherwise, or when the call was not a member on
                            // that date, the cell is emptied, and setting ErrorText to null clears
                            // any earlier flag on it.
                            if ((dateUtc.Date > Utilities.Year1900) && callsign.IsFistsMemberOnDate(dateUtc))
                                {
                                FcellFists.Value = callsign.FistsMemberNo.ToString();
                                FcellFists.ErrorText = null;
                                }
                            else
                                {
                                FcellFists.Value = String.Empty;
                                FcellFists.ErrorText = null;
                                }


                            // FISTS C&C member

                            DataGridViewCell FcellFistsCc = cell.OwningRow.Cells[colFistsCcNo.Index];
                            // The FISTS C&C cell is emptied on every accepted call and can only be
                            // refilled from a previous QSO below.
                            FcellFistsCc.Value = String.Empty;
                            FcellFistsCc.ErrorText = null;


                            // The look-up of earlier QSOs is skipped while loading is set, so rows
                            // being loaded are not rewritten with logbook data.
                            if (!loading)
                                {
                                try
                                    {

                                    // Country

                                    LogbookDataSet.LOGBOOKRow repeatQso = null;


                                    // The filter selects logbook rows with this exact call, sorted
                                    // newest first by COL_TIME_ON, so index 0 is the most recent
                                    // earlier QSO. Doubling single quotes keeps a quote in the
                                    // call from ending the filter literal early, and a null call
                                    // becomes an empty string.
                                    DataView repeatQsoLogging = new DataView(
                                        QsoLogbook.DbTable.Table,
                                        string.Format(@"COL_CALL = '{0}'", (call ?? string.Empty).Replace("'", "''")),
                                        @"COL_TIME_ON DESC",
                                        DataViewRowState.CurrentRows);


                                    DataGridViewCell FcellCountry = cell.OwningRow.Cells[colIdCountry];

                                    // When the call differs from previousCellValue, ignoring case,
                                    // the country is cleared so it is looked up afresh. An
                                    // unchanged call keeps the current country, and a null
                                    // previous value counts as a change.
                                    if (!newValue.Equals((string)previousCellValue, StringComparison.OrdinalIgnoreCase))
                                        {
                                        FcellCountry.Value = string.Empty;
                                        }


                                    // With no earlier QSO, the country comes from the Cl2b country
                                    // list by call and date, replacing whatever the cell held.
                                    if (repeatQsoLogging.Count == 0)
                                        {
                                        // No previous QSO logged

                                        string countryName;
                                        CountryList.GetCountryList(CountryList.ListType.Cl2b, true).GetDxccCountryByCallsign(call, dateUtc, out countryName);

                                        FcellCountry.Value = countryName;
                                        }
                                    else
                                        {
                                        // Previous QSO logged

                                        repeatQso = (LogbookDataSet.LOGBOOKRow)(repeatQsoLogging[0].Row);


                                        // DXCC

                                        int qslDxccNumber = repeatQso.COL_DXCC;


                                        // The earlier QSO supplies the country only when the cell
                                        // is empty, so a country kept for an unchanged call is not
                                        // overwritten.
                                        if (string.IsNullOrEmpty(FcellCountry.Value as string))
                                            {
                                            // A negative COL_DXCC leads to the same call-and-date
                                            // lookup used when there is no earlier QSO.
                                            if (qslDxccNumber < 0)
                                                {
                                                // Call not in the previous QSO, nor in the database.  Look it up:
                                                string countryName;
                                                CountryList.GetCountryList(CountryList.ListType.Cl2b, true).GetDxccCountryByCallsign(call, dateUtc, out countryName);

                                                FcellCountry.Value = countryName;
                                                }
                                            else
                                                {
                                                // Use the previous QSO
                                                string countryNameFromQso;
                                                // The earlier QSO's DXCC number is turned back into
                                                // a name from the same Cl2b list.
                                                CountryList.GetCountryList(CountryList.ListType.Cl2b, true).GetDxccCountryByNumber(qslDxccNumber, out countryNameFromQso);

                                                FcellCountry.Value = countryNameFromQso;
                                                FcellCountry.ErrorText = null;


                                                // Check for ambiguous callsigns
                                                string countryNameFromCall;
                                                // The call is also looked up by call and date, so a
                                                // disagreement with the entity logged before can be
                                                // detected.
                                                int countryNumberFromCall = CountryList.GetCountryList(CountryList.ListType.Cl2b, true).GetDxccCountryByCallsign(call, dateUtc, out countryNameFromCall);


                                                // A conflict needs both names present and different;
                                                // if either lookup gave no name, the earlier QSO's
                                                // country stands.
                                                if (!string.IsNullOrEmpty(countryNameFromQso)
                                                    && !string.IsNullOrEmpty(countryNameFromCall)
                                                    && (countryNameFromQso != countryNameFromCall))
                                                    {
                                                    // Utilities.DxccConflictAction supplies the default
                                                    // way to settle the conflict.
                                                    Utilities.DxccConflictOption option = Utilities.DxccConflictAction;

                                                    // With the Ask setting, a modal dialog shows both
                                                    // candidate countries and both QSO times, and its
                                                    // Option replaces the setting for this edit only.
                                                    if (option == Utilities.DxccConflictOption.Ask)
                                                        {
                                                        // The using block disposes the dialog as soon as its
                                                        // choice has been read.
                                                        using (ChooseDxccForRepeatQso form = new ChooseDxccForRepeatQso(call, repeatQso.COL_TIME_ON, dateUtc, countryNameFromQso, countryNameFromCall))
                                                            {
                                                            form.ShowDialog();
                                                            option = form.Option;
                                                            }
                                                        }

                                                    // UsePreviousQso keeps the name already written and
                                                    // UseCallsignLookup swaps in the name from the call.
                                                    // Any other option value leaves the earlier QSO's
                                                    // country.
                                                    switch (option)
                                                        {
                                                        case Utilities.DxccConflictOption.UsePreviousQso:
                                                            break;

                                                        case Utilities.DxccConflictOption.UseCallsignLookup:
                                                            FcellCountry.Value = countryNameFromCall;
                                                            break;
                                                        }
                                                    }
                                                }
                                            }


                                        // Extra received
                                        DataGridViewCell FcellExtraRcvd = cell.OwningRow.Cells[colIdExtraRcvd];
                                        // Each field below is copied from the earlier QSO only
                                        // when the grid cell is empty and the stored text is
                                        // non-empty, so nothing already typed in this row is
                                        // overwritten.
                                        string FextraRcvdText = repeatQso.COL_SRX_STRING;

                                        if (string.IsNullOrEmpty(FcellExtraRcvd.Value as string) && (FextraRcvdText.Length > 0))
                                            {
                                            FcellExtraRcvd.Value = FextraRcvdText;
                                            }


                                        // Name
                                        DataGridViewCell FcellName = cell.OwningRow.Cells[colIdName];
                                        string FnameText = repeatQso.COL_NAME;

                                        if (string.IsNullOrEmpty(FcellName.Value as string) && (FnameText.Length > 0))
                                            {
                                            FcellName.Value = FnameText;
                                            }


                                        // QTH
                                        DataGridViewCell FcellQth = cell.OwningRow.Cells[colIdQth];
                                        string FqthText = repeatQso.COL_QTH;

                                        if (string.IsNullOrEmpty(FcellQth.Value as string) && (FqthText.Length > 0))
                                            {
                                            FcellQth.Value = FqthText;
                                            }


                                        // State
                                        DataGridViewCell FcellState = cell.OwningRow.Cells[colIdState];
                                        string FstateText = repeatQso.COL_STATE;

                                        if (string.IsNullOrEmpty(FcellState.Value as string) && (FstateText.Length > 0))
                                            {
                                            FcellState.Value = FstateText;
                                            }


                                        // County
                                        DataGridViewCell FcellCounty = cell.OwningRow.Cells[colIdCounty];
                                        string FcountyText = repeatQso.COL_CNTY;

                                        if (string.IsNullOrEmpty(FcellCounty.Value as string) && (FcountyText.Length > 0))
                                            {
                                            FcellCounty.Value = FcountyText;
                                            }


                                        // Locator
                                        DataGridViewCell FcellLocator = cell.OwningRow.Cells[colIdLocator];
                                        string FlocatorText = repeatQso.COL_GRIDSQUARE;

                                        if (string.IsNullOrEmpty(FcellLocator.Value as string) && (FlocatorText.Length > 0))
                                            {
                                            FcellLocator.Value = FlocatorText;
                                            }


                                        // FISTS Member #
                                        DataGridViewCell FcellFistsText = cell.OwningRow.Cells[colIdFistsMemberNo];
                                        // Numeric fields treat zero or less as absent: such values
                                        // become an empty string and so are never copied.
                                        string FfistsText = repeatQso.COL_FISTS > 0 ? repeatQso.COL_FISTS.ToString() : string.Empty;

                                        if (string.IsNullOrEmpty(FcellFistsText.Value as string) && (FfistsText.Length > 0))
                                            {
                                            FcellFistsText.Value = FfistsText;
                                            }


                                        // The C&C number reuses FcellFistsCc, which was emptied
                                        // above, so it is filled whenever the earlier QSO holds a
                                        // positive number.
                                        string FfistsCcText = repeatQso.COL_FISTS_CC > 0 ? repeatQso.COL_FISTS_CC.ToString() : string.Empty;

                                        if (string.IsNullOrEmpty(FcellFistsCc.Value as string) && (FfistsCcText.Length > 0))
                                            {
                                            FcellFistsCc.Value = FfistsCcText;
                                            }


                                        // Fields from comment

                                        int tFistsNo, tAge;
                                        double tPwr;
                                        string areaCode, origComment, countryFromComment, dxccFromComment;
                                        int ccNumber;
                                        Utilities.QsoInclusion filterCc, filterSpecial, filterDxcc;

                                        // ExtractAndRemoveParametersFromComment separates
                                        // parameters embedded in the stored comment from the
                                        // remaining text. Of its results, only areaCode and the
                                        // remaining text in origComment are read here.
                                        origComment = Utilities.ExtractAndRemoveParametersFromComment(repeatQso.COL_COMMENT, repeatQso.COL_FISTS, repeatQso.COL_FISTS_CC, repeatQso.COL_RX_PWR, repeatQso.COL_AGE, out tFistsNo, out tAge, out tPwr, out areaCode, out countryFromComment, out dxccFromComment, out ccNumber, out filterCc, out filterSpecial, out filterDxcc);


                                        // AreaCode
                                        DataGridViewCell FcellAreaCodeText = cell.OwningRow.Cells[colIdAreaCode];

                                        if (string.IsNullOrEmpty(FcellAreaCodeText.Value as string) && (areaCode.Length > 0))
                                            {
                                            FcellAreaCodeText.Value = areaCode;
                                            }


                                        // Comments
                                        DataGridViewCell FcellComentsText = cell.OwningRow.Cells[colIdComments];

                                        // The remaining comment text is what gets copied, so the
                                        // embedded parameters do not reappear as comment text in
                                        // this row.
                                        if (string.IsNullOrEmpty(FcellComentsText.Value as string) && (origComment.Length > 0))
                                            {
                                            FcellComentsText.Value = origComment;
                                            }


                                        // PowerRcvd
                                        DataGridViewCell FcellRcvdPwrText = cell.OwningRow.Cells[colIdPowerRcvd];
                                        // Received power is copied using the default ToString of
                                        // the stored number.
                                        string FrcvdPwrText = repeatQso.COL_RX_PWR > 0 ? repeatQso.COL_RX_PWR.ToString() : string.Empty;

                                        if (string.IsNullOrEmpty(FcellRcvdPwrText.Value as string) && (FrcvdPwrText.Length > 0))
                                            {
                                            FcellRcvdPwrText.Value = FrcvdPwrText;
                                            }


                                        // Age
                                        DataGridViewCell FcellAgeText = cell.OwningRow.Cells[colIdAge];
                                        string FageText = repeatQso.COL_AGE > 0 ? repeatQso.COL_AGE.ToString() : string.Empty;

                                        if (string.IsNullOrEmpty(FcellAgeText.Value as string) && (FageText.Length > 0))
                                            {
                                            // The month test uses the current UTC date and the
                                            // earlier QSO's COL_TIME_ON, not the date of the QSO
                                            // being entered.
                                            DateTime dtNow = DateTime.UtcNow;
                                            if ((dtNow.Month == 5) && (repeatQso.COL_TIME_ON.Month == 5) && (repeatQso.COL_TIME_ON.Year == dtNow.Year))
                                                {
                                                // Only use the previous age if both QSOs are in May of the current year
                                                FcellAgeText.Value = FageText;
                                                }
                                            }

                                        }
                                    }
                                catch (Exception ex)
                                    {
                                    // A failure while filling from the logbook is logged through
                                    // Logger.Log2Box and swallowed, so the accepted callsign and
                                    // the rechecks below still go ahead.
                                    Logger.Log2Box(ex);
                                    }
                                }

                            // The FISTS and country cells may have been refilled above, so both
                            // get a nested pass that validates and formats them; the country pass
                            // in turn rechecks the state.
                            dgvQsos_CellEndEdit(dgvQsos, new DataGridViewCellEventArgs(colFistsMemberNo.Index, cell.OwningRow.Index));
                            dgvQsos_CellEndEdit(dgvQsos, new DataGridViewCellEventArgs(colCountry.Index, cell.OwningRow.Index));
							}
                        }
                        break;

                    case colIdCountry:
                        {
                        // getCountry validates the country text, and the state cell is then
                        // rechecked because its formatting depends on the country.
                        int country = getCountry(cell.OwningRow);

                        if (string.IsNullOrEmpty(cell.ErrorText))
                            {
                            dgvQsos_CellEndEdit(dgvQsos, new DataGridViewCellEventArgs(colState.Index, cell.OwningRow.Index));
							}
						}
                        break;

                    case colIdRstSent:
                        {
                        string rstSent = getRstSent(cell.OwningRow);

                        if (string.IsNullOrEmpty(cell.ErrorText))
                            {
                            cell.Value = rstSent;
							}
						}
                        break;

                    case colIdSerialSent:
                        {
                        // A negative result is shown as an empty cell.
                        int serialSent = getSerialSent(cell.OwningRow);
                        string serialSentText = string.Empty;

                        if (string.IsNullOrEmpty(cell.ErrorText))
                            {
                            if (serialSent >= 0)
                                {
                                // Serials are padded to at least three digits: 7 shows as 007 and
                                // 1234 stays 1234.
                                serialSentText = serialSent.ToString("000");
                                }

                            cell.Value = serialSentText;
							}
						}
                        break;

                    case colIdRstRcvd:
                        {
                        string rstRcvd = getRstRcvd(cell.OwningRow);

                        if (string.IsNullOrEmpty(cell.ErrorText))
                            {
                            cell.Value = rstRcvd;
							}
						}
                        break;

                    case colIdSerialRcvd:
                        {
                        int serialRcvd = getSerialRcvd(cell.OwningRow);
                        string serialRcvdText = string.Empty;

                        if (string.IsNullOrEmpty(cell.ErrorText))
                            {
                            if (serialRcvd >= 0)
                                {
                                // Same padding as the sent serial: 42 shows as 042.
                                serialRcvdText = serialRcvd.ToString("000");
                                }

                            cell.Value = serialRcvdText;
							}
						}
                        break;

                    case colIdExtraRcvd:
                        {
                        string extraRcvd = getExtraRcvd(cell.OwningRow);

                        if (string.IsNullOrEmpty(cell.ErrorText))
                            {
                            cell.Value = extraRcvd;
                            }
                        }
                        break;

                    case colIdName:
                        {
                        string name = getName(cell.OwningRow);

                        if (string.IsNullOrEmpty(cell.ErrorText))
                            {
                            cell.Value = name;
                            }
                        }
                        break;

                    case colIdQth:
                        {
                        string qth = getQth(cell.OwningRow);

                        if (string.IsNullOrEmpty(cell.ErrorText))
                            {
                            cell.Value = qth;
                            }
                        }
                        break;

                    case colIdState:
                        {
                        string state = getState(cell.OwningRow);

                        if (string.IsNullOrEmpty(cell.ErrorText))
                            {
                            // 291 = United States of America
                            if (getCountry(cell.OwningRow) == 291)
                                {
                                // The state is rewritten only when the country cell itself has no
                                // error, so a flagged country does not trigger this formatting.
                                if (string.IsNullOrEmpty(cell.OwningRow.Cells[colIdCountry].ErrorText))
                                    {
                                    // The typed state goes through GetStateName and then
                                    // GetDisplayState before it is written back.
                                    state = UsaStates.GetDisplayState(UsaStates.GetStateName(state));
                                    }
                                }

                            cell.Value = state;
                            }
                        }
                        break;

                    case colIdCounty:
                        {
                        string county = getCounty(cell.OwningRow);

                        if (string.IsNullOrEmpty(cell.ErrorText))
                            {
                            cell.Value = county;
                            }
                        }
                        break;

                    case colIdLocator:
                        {
                        string locator = getLocator(cell.OwningRow);

                        if (string.IsNullOrEmpty(cell.ErrorText))
                            {
                            cell.Value = locator;
                            }
                        }
                        break;

                    case colIdPropMode:
                        {
                        string propMode = getPropMode(cell.OwningRow);

                        if (string.IsNullOrEmpty(cell.ErrorText))
                            {
                            // The value from getPropMode is written back through
                            // AdifPropMode.GetDisplayValue.
                            cell.Value = AdifPropMode.GetDisplayValue(propMode);
                            }
                        }
                        break;

                    case colIdQsoComplete:
                        {
                        string qsoComplete = getQsoComplete(cell.OwningRow);

                        if (string.IsNullOrEmpty(cell.ErrorText))
                            {
                            // The value from getQsoComplete is written back through
                            // AdifQsoComplete.GetDisplayValue.
                            cell.Value = AdifQsoComplete.GetDisplayValue(qsoComplete);
                            }
                        }
                        break;

                    case colIdFistsMemberNo:
                        {
                        int fistsNo = getFistsMemberNo(cell.OwningRow);

                        if (string.IsNullOrEmpty(cell.ErrorText))
                            {
                            // A number of zero or less keeps the typed text.
                            if (fistsNo > 0)
                                {
                                cell.Value = fistsNo.ToString();
                                }

                            // The C&C cell gets a nested pass each time the member number is
                            // accepted, whether or not the number was positive.
                            dgvQsos_CellEndEdit(dgvQsos, new DataGridViewCellEventArgs(colFistsCcNo.Index, cell.OwningRow.Index));
							}
                        }
                        break;

                    case colIdFistsCcNo:
                        {
                        int fistsCcNo = getFistsCcNo(cell.OwningRow);

                        if (string.IsNullOrEmpty(cell.ErrorText))
                            {
                            if (fistsCcNo > 0)
                                {
                                cell.Value = fistsCcNo.ToString();
                                }
                            }
                        }
                        break;

                    case colIdAreaCode:
                        {
                        string areaCode = getAreaCode(cell.OwningRow);

                        if (string.IsNullOrEmpty(cell.ErrorText))
                            {
                            cell.Value = areaCode;
                            }
                        }
                        break;

                    case colIdPowerRcvd:
                        {
                        double pwrRcvd = getPowerRcvd(cell.OwningRow);

                        if (string.IsNullOrEmpty(cell.ErrorText))
                            {
                            if (pwrRcvd > 0)
                                {
                                cell.Value = pwrRcvd.ToString("0.######");
                                }
                            }
                        }
                        break;

                    case colIdSota:
                        {
                        string sota = getSota(cell.OwningRow);

                        if (string.IsNullOrEmpty(cell.ErrorText))
                            {
                            cell.Value = sota;
                            }
                        }
                        break;

                    case colIdAge:
                        {
                        int age = getAge(cell.OwningRow);

                        if (string.IsNullOrEmpty(cell.ErrorText))
                            {
                            if (age > 0)
                                {
                                cell.Value = age.ToString();
                                }
                            }
                        }
                        break;

                    case colIdComments:
                        {
                        string comments = getComments(cell.OwningRow);

                        if (string.IsNullOrEmpty(cell.ErrorText))
                            {
                            cell.Value = comments;
                            }
                        }
                        break;

                    case colIdQslMsg:
                        {
                        string qslMessage = getQslMsg(cell.OwningRow);

                        if (string.IsNullOrEmpty(cell.ErrorText))
                            {
                            cell.Value = qslMessage;
                            }
                        }
                        break;

                    case colIdQslSent:
                        {
                        string dbStatus = getQslSent(cell.OwningRow);

                        if (string.IsNullOrEmpty(cell.ErrorText))
                            {
                            DataGridViewCell dateCell = cell.OwningRow.Cells[colIdQslSentDate];

                            // The status read by getQslSent is written back through its display
                            // value.
                            cell.Value = AdifQsl<AdifQslSent>.GetDisplayValue(dbStatus);

                            // When the status needs a date and none after Utilities.Year1900 is
                            // present, a date built from DateTime.UtcNow is filled in using the
                            // usual display format.
                            if (AdifQsl<AdifQslSent>.NeedsDate(dbStatus))
                                {
                                DateTime dateUtc = getQslSentDateUtc(cell.OwningRow);

                                if (dateUtc <= Utilities.Year1900)
                                    {
                                    dateCell.Value = GetDisplayDateFromUtcDate(DateTime.UtcNow).ToString("dd MMM yyyy");
                                    }
                                }

                            // The date cell then gets its own pass, which validates and reformats
                            // it.
                            dgvQsos_CellEndEdit(dgvQsos, new DataGridViewCellEventArgs(colQslSentDate.Index, cell.OwningRow.Index));
                            }
                        }
                        break;

                    case colIdQslSentDate:
                        {
                        DateTime sentDateUtc = getQslSentDateUtc(cell.OwningRow);

                        if (string.IsNullOrEmpty(cell.ErrorText))
                            {
                            // Dates not after Utilities.Year1900 are left as typed; whether that
                            // is an error is decided by getQslSentDateUtc.
                            if (sentDateUtc > Utilities.Year1900)
                                {
                                cell.Value = GetDisplayDateFromUtcDate(sentDateUtc).ToString("dd MMM yyyy");
                                }
                            }
                        }
                        break;

                    case colIdEqslSent:
                        {
                        string dbStatus = getEqslSent(cell.OwningRow);

                        if (string.IsNullOrEmpty(cell.ErrorText))
                            {
                            // The eQSL status follows the same rules as the paper QSL status
                            // above, using the AdifEqslSent variant.
                            cell.Value = AdifQsl<AdifEqslSent>.GetDisplayValue(dbStatus);


                            if (AdifQsl<AdifEqslSent>.NeedsDate(dbStatus))
                                {
                                DateTime dateUtc = getEqslSentDateUtc(cell.OwningRow);

                                DataGridViewCell dateCell = cell.OwningRow.Cells[colIdEqslSentDate];

                                if (dateUtc <= Utilities.Year1900)
                                    {
                                    dateCell.Value = GetDisplayDateFromUtcDate(DateTime.UtcNow).ToString("dd MMM yyyy");
                                    }
                                }

                            // As with the QSL date, the eQSL date cell is then validated and
                            // reformatted in its own pass.
                            dgvQsos_CellEndEdit(dgvQsos, new DataGridViewCellEventArgs(colEqslSentDate.Index, cell.OwningRow.Index));
                            }
                        }
                        break;

                    case colIdEqslSentDate:
                        {
                        DateTime sentDateUtc = getEqslSentDateUtc(cell.OwningRow);

                        if (string.IsNullOrEmpty(cell.ErrorText))
                            {
                            if (sentDateUtc > Utilities.Year1900)
                                {
                                cell.Value = GetDisplayDateFromUtcDate(sentDateUtc).ToString("dd MMM yyyy");
                                }
                            }
                        }
                        break;

                    case colIdStationCallsign:
                        {
                        string callsign = getStationCallsign(cell.OwningRow);

                        if (string.IsNullOrEmpty(cell.ErrorText))
                            {
                            cell.Value = callsign;

                            // Fill in the operator and owner if they're empty
                            DataGridViewCell operCell = cell.OwningRow.Cells[colIdOperatorCallsign];
                            // Operator and owner default to the station callsign only when empty,
                            // and each filled cell gets a nested pass so it is validated like a
                            // typed value.
                            if (string.IsNullOrEmpty(operCell.Value as string))
                                {
                                operCell.Value = callsign;
                                dgvQsos_CellEndEdit(dgvQsos, new DataGridViewCellEventArgs(operCell.ColumnIndex, operCell.RowIndex));
                                }
                            DataGridViewCell OwnCell = cell.OwningRow.Cells[colIdOwnerCallsign];
                            if (string.IsNullOrEmpty(OwnCell.Value as string))
                                {
                                OwnCell.Value = callsign;
                                dgvQsos_CellEndEdit(dgvQsos, new DataGridViewCellEventArgs(OwnCell.ColumnIndex, OwnCell.RowIndex));
                                }


                            // Country
                            DateTime dateUtc = getDateUtc(cell.OwningRow);
                            DataGridViewCell switchCountryCell = cell.OwningRow.Cells[colIdMyCountry];

                            // My country is looked up only when this row's date is valid. A
                            // negative result from the lookup leaves the cell unchanged.
                            if (dateUtc.Date > Utilities.Year1900)
                                {
                                string countryName;
                                int dxcc = CountryList.GetCountryList(CountryList.ListType.Cl2b, true).GetDxccCountryByCallsign(callsign, dateUtc, out countryName);

                                if (dxcc >= 0)
                                    {
                                    switchCountryCell.Value = countryName;
                                    switchCountryCell.ErrorText = null;
                                    }
                                }
                            }
                        }
                        break;

                    case colIdOperatorCallsign:
                        {
                        string operatorCallsign = getOperator(cell.OwningRow);

                        if (string.IsNullOrEmpty(cell.ErrorText))
                            {
                            cell.Value = operatorCallsign;
                            }
                        }
                        break;

                    case colIdOwnerCallsign:
                        {
                        string ownerCallsign = getOwnerCallsign(cell.OwningRow);

                        if (string.IsNullOrEmpty(cell.ErrorText))
                            {
                            cell.Value = ownerCallsign;
                            }
                        }
                        break;

                    case colIdMyCountry:
                        {
                        int switchCountryVal = getMyCountry(cell.OwningRow);

                        if (string.IsNullOrEmpty(cell.ErrorText))
                            {
                            }
                        }
                        break;

                    case colIdMyLocator:
                        {
                        string switchLocator = getMyLocator(cell.OwningRow);

                        if (string.IsNullOrEmpty(cell.ErrorText))
                            {
                            cell.Value = switchLocator;
                            }
                        }
                        break;

                    case colIdMySota:
                        {
                        string switchSota = getMySota(cell.OwningRow);

                        if (string.IsNullOrEmpty(cell.ErrorText))
                            {
                            cell.Value = switchSota;
                            }
                        }
                        break;

                    case colIdMyRadio:
                        {
                        string switchRadio = getMyRadio(cell.OwningRow);

                        if (string.IsNullOrEmpty(cell.ErrorText))
                            {
                            cell.Value = switchRadio;
                            }
                        }
                        break;

                    case colIdMyAntenna:
                        {
                        string switchAntenna = getMyAntenna(cell.OwningRow);

                        if (string.IsNullOrEmpty(cell.ErrorText))
                            {
                            cell.Value = switchAntenna;
                            }
                        }
                        break;

                    case colIdMorseKeyInfo:
                        {
                        var val = GetMorseKeyInfo(cell.OwningRow);

                        if (string.IsNullOrEmpty(cell.ErrorText))
                            {
                            cell.Value = val;
                            }
                        }
                        break;

                    case colIdMorseKeyType:
                        {
                        var val = GetMorseKeyType(cell.OwningRow);

                        if (string.IsNullOrEmpty(cell.ErrorText))
                            {
                            // Key types are written back through AdifMorseKeyType display values,
                            // as is my key type below.
                            cell.Value = AdifMorseKeyType.GetDisplayValue(val);
                            }
                        }
                        break;

                    case colIdMyMorseKeyInfo:
                        {
                        var val = GetMyMorseKeyInfo(cell.OwningRow);

                        if (string.IsNullOrEmpty(cell.ErrorText))
                            {
                            cell.Value = val;
                            }
                        }
                        break;

                    case colIdMyMorseKeyType:
                        {
                        var val = GetMyMorseKeyType(cell.OwningRow);

                        if (string.IsNullOrEmpty(cell.ErrorText))
                            {
                            cell.Value = AdifMorseKeyType.GetDisplayValue(val);
                            }
                        }
                        break;

                    default:
                        // An unknown column raises ApplicationException, which the catch below
                        // logs; the copy to the new row and the row error update are then skipped.
                        throw new ApplicationException("Unexpected column " + col.Name);
                    }


                // col.Tag is cast to int and tested for the CopyToNewRow bit. Accepted values of
                // flagged columns are copied into the new row, but only from the last committed
                // row.
                if ((((int)col.Tag & (int)ColumnProperties.CopyToNewRow) > 0) && (string.IsNullOrEmpty(cell.ErrorText)))
                    {
                    if ((newRow != null) &&
                        (newRow.IsNewRow) &&
                        (cell.OwningRow.Index == newRow.Index - 1))
                        {
                        if (col == colSerialSent)
                            {
                            int val = getSerialSent(cell.OwningRow);
                            // The sent serial is incremented for the next QSO: 007 gives 008 and
                            // 999 gives 1000. A negative value leaves the new row's cell empty.
                            newRow.Cells[cell.ColumnIndex].Value = val >= 0 ? (val + 1).ToString("000") : string.Empty;
                            }
                        else
                            {
                            // Other flagged columns are copied as their already formatted text.
                            newRow.Cells[cell.ColumnIndex].Value = cell.Value;
                            }
                        }
                    }


                // This runs after the case above, so it sees every ErrorText that case set,
                // including ones on other cells of the row.
                setDgvQsosRowError(cell.OwningRow);
                }
            catch (Exception ex)
                {
                Logger.Log2(ex);
                }
            finally
                {
                // The finally block runs on every exit from the try, including the early return
                // for an empty end time and every nested call.
                editingCell = false;
                enableControls();
                }
            }


        /// <summary>
        /// Parses the date cell into a UTC date and flags it when it is not after
        /// Utilities.Year1900 or lies after today's UTC date. The parsed value is returned either
        /// way, so callers must check ErrorText before using it.
        /// </summary>
        private DateTime getDateUtc(DataGridViewRow row)
            {
            DataGridViewCell cell = row.Cells[colIdDate];
            DateTime userDateLocalOrUtc;
            
            // A null value is parsed as empty text.
            string dateTxt = cell.Value == null ? string.Empty : cell.Value.ToString().Trim();

            userDateLocalOrUtc = getUtcDateFromDisplayDate(dateTxt);

            if (userDateLocalOrUtc.Date <= Utilities.Year1900)
                {
                // The message quotes the column header and the raw cell value, not the trimmed
                // text.
                cell.ErrorText = string.Format(@"'{0}' is invalid: '{1}'", getColumnHeaderText(cell), cell.Value);
                }
            else if (userDateLocalOrUtc.Date > DateTime.UtcNow.Date)
                {
                cell.ErrorText = string.Format(@"'{0}' is in the future: '{1}'", getColumnHeaderText(cell), cell.Value);
                }

            return userDateLocalOrUtc;
            }


        /// <summary>
        /// Start times get no handling beyond getTime, so they share its digit forms and date
        /// window.
        /// </summary>
        private DateTime getStart(DataGridViewRow row)
            {
            return getTime(row.Cells[colIdStart]);
            }


        /// <summary>
        /// Returns the end time. For an empty end it returns the start time when that is after
        /// Utilities.Year1900, otherwise DateTime.MinValue. In the empty case, any error from
        /// parsing the start lands on the start cell, not the end cell.
        /// </summary>
        private DateTime getEnd(DataGridViewRow row)
            {
            string endLocalText = row.Cells[colIdEnd].Value == null ? string.Empty : row.Cells[colIdEnd].Value.ToString().Trim();
            DateTime userEndLocal = DateTime.MinValue;

            if (string.IsNullOrEmpty(endLocalText))
                {
                // This is the new row.
                // If the date and time are valid, use that.
                DateTime userStartUtc = getStart(row);

                if (userStartUtc > Utilities.Year1900)
                    {
                    userEndLocal = userStartUtc;
                    }

                }
            else
                {
                userEndLocal = getTime(row.Cells[colIdEnd]);
                }

            return userEndLocal;
            }


        /// <summary>
        /// Parses a time-of-day cell, first rewriting bare digit groups into colon form, and flags
        /// the cell when the resulting date falls outside the allowed window around today's UTC
        /// date.
        /// </summary>
        private DateTime getTime(DataGridViewCell cell)
            {
            string timeLocal = cell.Value == null ? string.Empty : cell.Value.ToString().Trim();

            // #-#-# Hack for compatibility with other programs #-#-#

            if ((timeLocal.Length == 4) &&
                (char.IsDigit(timeLocal[0])) &&
                (char.IsDigit(timeLocal[1])) &&
                (char.IsDigit(timeLocal[2])) &&
                (char.IsDigit(timeLocal[3])))
                {
                // Four digits are split into hours and minutes: 0930 becomes 09:30.
                timeLocal = timeLocal.Substring(0, 2) + ":" + timeLocal.Substring(2, 2);
                }
            else if ((timeLocal.Length == 6) &&
                (char.IsDigit(timeLocal[0])) &&
                (char.IsDigit(timeLocal[1])) &&
                (char.IsDigit(timeLocal[2])) &&
                (char.IsDigit(timeLocal[3])) &&
                (char.IsDigit(timeLocal[4])) &&
                (char.IsDigit(timeLocal[5])))
                {
                // Six digits gain seconds as well: 093015 becomes 09:30:15. Other lengths, or text
                // with non-digits, pass through unchanged.
                timeLocal = timeLocal.Substring(0, 2) + ":" + timeLocal.Substring(2, 2) + ":" + timeLocal.Substring(4, 2);
                }

            DateTime userDateUtc = getUtcDateFromDisplayDate(timeLocal);

            // The accepted window covers three UTC dates: yesterday, today and tomorrow.
            DateTime minDate = DateTime.UtcNow.Date.AddDays(-1);
            DateTime maxDate = DateTime.UtcNow.Date.AddDays(+1);

            if ((userDateUtc.Date < minDate) || (userDateUtc.Date > maxDate))
                {
                cell.ErrorText = string.Format(@"'{0}' is invalid: '{1}'", getColumnHeaderText(cell), cell.Value);
                }

            return userDateUtc;
            }


        /// <summary>
        /// Parses the frequency cell into megahertz, accepting an optional kHz, MHz or GHz unit in
        /// any letter case: 7030 kHz gives 7.03, 1.2 GHz gives 1200, and a plain 14.074 is taken as
        /// MHz.
        /// </summary>
        private double getFreq(DataGridViewRow row)
            {
            DataGridViewCell cell = row.Cells[colIdFreq];
            string freqTextMHz = cell.Value == null ? string.Empty : cell.Value.ToString().Trim();

            double multiplier = 1;


            string kHz = @"kHz";

            int indKHz = freqTextMHz.IndexOf(kHz, StringComparison.OrdinalIgnoreCase);

            if (indKHz >= 0)
                {
                // The unit is cut out and all spaces removed. For 7030 kHz the unit starts at
                // index 5, the remainder length is 8 minus 3 minus 5, which is 0, and the text
                // becomes 7030.
                freqTextMHz = freqTextMHz.Substring(0, indKHz) + freqTextMHz.Substring(indKHz + kHz.Length, freqTextMHz.Length - kHz.Length - indKHz);
                freqTextMHz = freqTextMHz.Replace(" ", "");

                multiplier = 1.0 / 1000.0;
                }


            string MHz = @"MHz";

            int indMHz = freqTextMHz.IndexOf(MHz, StringComparison.OrdinalIgnoreCase);

            if (indMHz >= 0)
                {
                freqTextMHz = freqTextMHz.Substring(0, indMHz) + freqTextMHz.Substring(indMHz + MHz.Length, freqTextMHz.Length - MHz.Length - indMHz);
                freqTextMHz = freqTextMHz.Replace(" ", "");

                // Each unit found overrides the multiplier set before it, so if several appear,
                // GHz wins over MHz and MHz over kHz.
                multiplier = 1;
                }


            string GHz = @"GHz";

            int indGHz = freqTextMHz.IndexOf(GHz, StringComparison.OrdinalIgnoreCase);

            if (indGHz >= 0)
                {
                freqTextMHz = freqTextMHz.Substring(0, indGHz) + freqTextMHz.Substring(indGHz + GHz.Length, freqTextMHz.Length - GHz.Length - indGHz);
                freqTextMHz = freqTextMHz.Replace(" ", "");

                multiplier = 1000;
                }


            double freqMHz;

            // TryParse uses the current culture and leaves freqMHz at zero on failure, so text
            // that does not parse returns zero with an error.
            if (!double.TryParse(freqTextMHz, out freqMHz))
                {
                cell.ErrorText = string.Format(@"'{0}' must be in MHz: '{1}'", getColumnHeaderText(cell), cell.Value);
                }
            else if (!Utilities.IsValidFreq(freqMHz * multiplier))
                {
                cell.ErrorText = string.Format(@"'{0}' is not in a recognised amateur radio band: '{1}'", getColumnHeaderText(cell), cell.Value);
                }
            else
                {
                // The multiplier is applied only when the scaled value passes
                // Utilities.IsValidFreq; callers use the result only if ErrorText is empty.
                freqMHz = freqMHz * multiplier;
                }

            return freqMHz;
            }


        /// <summary>
        /// Returns the band text trimmed and lower-cased, so 20M becomes 20m. An empty band is
        /// accepted without error, while a non-empty one is flagged when Utilities.IsValidBand
        /// rejects it; the lower-cased text is returned in both cases.
        /// </summary>
        private string getBand(DataGridViewRow row)
            {
            DataGridViewCell cell = row.Cells[colIdBand];

            string bandString = cell.Value == null ? string.Empty : cell.Value.ToString().Trim().ToLower();


            string ret = bandString;


            // Check that it's valid
            if (bandString.Length > 0)
                {
                if (!Utilities.IsValidBand(bandString))
                    {
                    cell.ErrorText = string.Format(@"'{0}' is invalid: '{1}'", getColumnHeaderText(cell), cell.Value);
                    }
                }

            return ret;
            }
        }
    }

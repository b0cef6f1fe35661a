/*
 * Turns one logbook row into the texts of a list view row, with one cell for each entry in a
 * column list supplied by the caller. The constructor stores the row and the column list, then
 * calls Refresh. Refresh walks the columns in order, formats the matching row field for each, and
 * puts the first result into the item's Text and every later one into a new subitem. Each column
 * is formatted inside its own try block, so an exception gives only that cell "Error!" and is
 * logged, while the other cells still fill. Refresh can be called again at any time; the
 * displayUtc flag it takes changes only the date columns.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using QuavaVan.QsoLogging;

namespace QuavaVan
{
    /// <summary>
    /// Shows one logbook row as list text. The first configured column goes into Text, and each
    /// later column becomes a subitem in order.
    /// </summary>
    public class FistsLoggingQsosListViewItem : ListViewItem
    {
        /// <summary>
        /// Set once by the constructor and exposed read-only through Row. Every column case reads
        /// from this one row, so all cells of the item describe the same contact.
        /// </summary>
        private LogbookDataSet.LOGBOOKRow row;
        public LogbookDataSet.LOGBOOKRow Row
        { get { return this.row; } }
        /// <summary>
        /// The caller's list is stored by reference, so later changes to it take effect on the next
        /// Refresh. It must not be null.
        /// </summary>
        private List<QsoLogbook.QsosColumn> columns = null;

        /// <summary>
        /// Loaded on first use by the Distance column, then reused by later refreshes of this item.
        /// </summary>
        private LoggingSettings loggingSettings = null;

        /// <summary>
        /// The row must be set before Refresh runs, because every column case reads it. A null
        /// columns list makes this constructor throw, since the first use of columns in Refresh
        /// sits outside the per-column try.
        /// </summary>
        public FistsLoggingQsosListViewItem(LogbookDataSet.LOGBOOKRow row, List<QsoLogbook.QsosColumn> columns,
            bool displayUtc)
        {
            this.row = row;
            this.columns = columns;
            // Fill the texts now so the item is usable as soon as it is constructed.
            this.Refresh(displayUtc);
        }

        /// <summary>
        /// Rebuilds all texts, for example after the UTC or local setting changes. Subitems are
        /// cleared first so a repeat call does not append a second set.
        /// </summary>
        public void Refresh(bool displayUtc)
        {
            List<string> subItemTexts = new List<string>(this.columns.Count);
            // True only until the first column has been placed. It decides whether a result goes
            // into Text or into a new subitem.
            bool textItem = true;
            this.SubItems.Clear();
            // With an empty columns list the loop never runs, so this call does not reassign Text.
            foreach (QsoLogbook.QsosColumn column in this.columns)
            {
                // Starts empty, so any case that does not assign it leaves the cell blank.
                // Examples are a zero frequency, zero power, or a QSL date whose status needs
                // none.
                string subItemText = string.Empty;
                // A failure in one column shows "Error!" there and is logged. The remaining
                // columns are still filled.
                try
                {
                    // Each case only sets subItemText. Placing the text in Text or in a subitem
                    // happens after the try, in the same way for every case.
                    switch (column.Id)
                    {
                        // Example with displayUtc false: a contact stored at 23:30 on one day
                        // shows the next day's date for a user two hours ahead of UTC. With true,
                        // the stored value is formatted unchanged, in the current culture's short
                        // date form.
                        case FistsLoggingQsosListColumnId.Date:
                            // With displayUtc false the stored time is converted to local time. A
                            // DateTime of Unspecified kind is treated as UTC by ToLocalTime.
                            subItemText = displayUtc ? row.COL_TIME_ON.ToShortDateString()
                                : row.COL_TIME_ON.ToLocalTime().ToShortDateString();
                            break;
                        // Unlike the date columns, the time columns do not receive displayUtc, so
                        // this method applies no UTC or local choice to them.
                        case FistsLoggingQsosListColumnId.TimeOn:
                            subItemText = Utilities.ToQsoListTimeString(this.row.COL_TIME_ON);
                            break;
                        case FistsLoggingQsosListColumnId.TimeOff:
                            subItemText = Utilities.ToQsoListTimeString(this.row.COL_TIME_OFF);
                            break;
                        // Plain text fields like this one are copied straight from the row, with
                        // no trimming and no empty check.
                        case FistsLoggingQsosListColumnId.Callsign:
                            subItemText = this.row.COL_CALL;
                            break;
                        case FistsLoggingQsosListColumnId.Band:
                            subItemText = this.row.COL_BAND;
                            break;
                        case FistsLoggingQsosListColumnId.Freq:
                            {
                                double frequency = this.row.COL_FREQ;
                                // Zero or negative means no frequency, which shows blank. The
                                // format keeps 3 to 6 decimals: 14.06 gives "14.060" and 7.03025
                                // gives "7.03025".
                                if (frequency > 0)
                                {
                                    // Values are rounded to at most six decimals and printed with
                                    // the current culture's decimal separator: 7.0302549 gives
                                    // "7.030255".
                                    subItemText = frequency.ToString("0.000###");
                                }
                                break;
                            }
                        case FistsLoggingQsosListColumnId.Mode:
                            // Mode and submode share one cell, and the helper builds its text from
                            // both stored fields.
                            subItemText = AdifMode.GetCombinedEntryFromModeSubmode(row.COL_MODE, row.COL_SUBMODE);
                            break;
                        case FistsLoggingQsosListColumnId.RstSent:
                            subItemText = this.row.COL_RST_SENT;
                            break;
                        case FistsLoggingQsosListColumnId.RstRcvd:
                            subItemText = this.row.COL_RST_RCVD;
                            break;
                        case FistsLoggingQsosListColumnId.Name:
                            subItemText = this.row.COL_NAME;
                            break;
                        case FistsLoggingQsosListColumnId.Qth:
                            subItemText = this.row.COL_QTH;
                            break;
                        case FistsLoggingQsosListColumnId.GridSquare:
                            subItemText = this.row.COL_GRIDSQUARE;
                            break;
                        case FistsLoggingQsosListColumnId.TxPwr:
                            {
                                // Zero or negative power shows blank.
                                if (this.row.COL_TX_PWR > 0)
                                {
                                    subItemText = this.row.COL_TX_PWR.ToString();
                                }
                                break;
                            }
                        case FistsLoggingQsosListColumnId.Comment:
                            subItemText = this.row.COL_COMMENT;
                            break;
                        // Receive power follows the same rule as transmit power: zero or negative
                        // leaves the cell blank.
                        case FistsLoggingQsosListColumnId.RxPwr:
                            {
                                if (this.row.COL_RX_PWR > 0)
                                {
                                    subItemText = this.row.COL_RX_PWR.ToString();
                                }
                                break;
                            }
                        case FistsLoggingQsosListColumnId.State:
                            // The stored state value goes through the helper instead of being
                            // shown raw.
                            subItemText = UsaStates.GetDisplayState(this.row.COL_STATE);
                            break;
                        case FistsLoggingQsosListColumnId.StationCallsign:
                            subItemText = this.row.COL_STATION_CALLSIGN;
                            break;
                        case FistsLoggingQsosListColumnId.Srx:
                            {
                                if (this.row.COL_SRX > 0)
                                {
                                    // Pads to at least three digits: 7 gives "007", 1234 gives
                                    // "1234". Zero shows blank.
                                    subItemText = this.row.COL_SRX.ToString("000");
                                }
                                break;
                            }
                        // Sent serial numbers use the same three-digit padding as received ones:
                        // 42 gives "042". Zero or negative stays blank.
                        case FistsLoggingQsosListColumnId.Stx:
                            {
                                if (this.row.COL_STX > 0)
                                {
                                    subItemText = this.row.COL_STX.ToString("000");
                                }
                                break;
                            }
                        case FistsLoggingQsosListColumnId.SrxString:
                            subItemText = this.row.COL_SRX_STRING;
                            break;
                        // Zero or negative age leaves the cell blank, so a stored 0 cannot be told
                        // apart from no age.
                        case FistsLoggingQsosListColumnId.Age:
                            {
                                int age = this.row.COL_AGE;
                                if (age > 0)
                                {
                                    subItemText = age.ToString();
                                }
                                break;
                            }
                        case FistsLoggingQsosListColumnId.Dxcc:
                            {
                                int dxcc = this.row.COL_DXCC;
                                // Zero is shown; only negative numbers show blank. This differs
                                // from Age, where zero shows blank.
                                if (dxcc >= 0)
                                {
                                    subItemText = dxcc.ToString();
                                }
                                break;
                            }
                        case FistsLoggingQsosListColumnId.MyCountry:
                            {
                                subItemText = this.row.COL_MY_COUNTRY;
                                // When the country name is empty, it is looked up from the DXCC
                                // number. A number of -1 is skipped and leaves the text blank.
                                if (subItemText.Length == 0
                                && this.row.COL_MY_DXCC != -1)
                                {
                                    // The lookup writes its result straight into subItemText
                                    // through the out parameter, replacing the empty name. The
                                    // check above excludes only -1, so any other number, including
                                    // other negatives, reaches the lookup.
                                    CountryList.GetCountryList(CountryList.ListType.Cl2b, true)
                                        .GetDxccCountryByNumber(this.row.COL_MY_DXCC, out subItemText);
                                }
                                break;
                            }
                        case FistsLoggingQsosListColumnId.Operator:
                            subItemText = this.row.COL_OPERATOR;
                            break;
                        case FistsLoggingQsosListColumnId.OwnerCallsign:
                            subItemText = this.row.COL_OWNER_CALLSIGN;
                            break;
                        case FistsLoggingQsosListColumnId.MyGridSquare:
                            subItemText = this.row.COL_MY_GRIDSQUARE;
                            break;
                        case FistsLoggingQsosListColumnId.FistsMemberNo:
                            // Zero or negative membership numbers show blank.
                            subItemText = (this.row.COL_FISTS > 0) ? this.row.COL_FISTS.ToString() : string.Empty;
                            break;
                        // The club number follows the same positive-only rule as the membership
                        // number above.
                        case FistsLoggingQsosListColumnId.FistsCcNo:
                            subItemText = (this.row.COL_FISTS_CC > 0) ? this.row.COL_FISTS_CC.ToString() : string.Empty;
                            break;
                        case FistsLoggingQsosListColumnId.AlphaNumeric:
                            // Parses the contact's callsign and shows the NightmareKey value of
                            // the result. An exception while parsing shows "Error!" in this cell
                            // only.
                            subItemText = Callsign.GetCallsign(this.row.COL_CALL).NightmareKey;
                            break;
                        case FistsLoggingQsosListColumnId.AreaCode:
                            // The area code is taken from the free-text comment, not from a field
                            // of its own. The helper writes the cell text through its out
                            // parameter.
                            Utilities.ExtractAreaCodeFromComment(this.row.COL_COMMENT, out subItemText);
                            break;
                        // Same rule as the Dxcc column: zero is shown and negative numbers leave
                        // the cell blank.
                        case FistsLoggingQsosListColumnId.MyDxcc:
                            {
                                int myDxcc = this.row.COL_MY_DXCC;
                                if (myDxcc >= 0)
                                {
                                    subItemText = myDxcc.ToString();
                                }
                                break;
                            }
                        // Unlike the Dxcc column, the number is not range-checked here. Whatever
                        // the lookup puts into the out parameter becomes the cell text.
                        case FistsLoggingQsosListColumnId.Country:
                            CountryList.GetCountryList(CountryList.ListType.Cl2b, true)
                                .GetDxccCountryByNumber(
                                this.row.COL_DXCC, out subItemText);
                            break;
                        case FistsLoggingQsosListColumnId.Distance:
                            {
                                // A null grid square fails at the Length check below. That check
                                // sits outside the inner try, so this case reaches the outer catch
                                // and shows "Error!" instead of staying blank.
                                string gsMe = this.row.COL_MY_GRIDSQUARE;
                                string gsU = this.row.COL_GRIDSQUARE;
                                // Both grid squares are needed. If either is empty the cell stays
                                // blank.
                                if (gsMe.Length > 0
                                && gsU.Length > 0)
                                {
                                    try
                                    {
                                        // Settings are read once per item and reused for every
                                        // refresh.
                                        if (this.loggingSettings == null)
                                        {
                                            // The same settings object then supplies the kilometre
                                            // flag for every later Distance cell of this item.
                                            this.loggingSettings = LoggingSettings.Default;
                                        }
                                        // Any failure in the calculation is swallowed here. The
                                        // cell stays blank instead of showing "Error!".
                                        string distance = MLocator.GetDistanceCeilingString(
                                            gsMe, gsU, this.loggingSettings.showDistancesInKilometres);
                                        subItemText = distance;
                                    }
                                    catch
                                    {
                                    }
                                }
                                break;
                            }
                        case FistsLoggingQsosListColumnId.Prefix:
                            // The prefix comes from parsing the contact's callsign, the same parse
                            // the AlphaNumeric column uses, not from a stored field.
                            subItemText = Callsign.GetCallsign(this.row.COL_CALL).Prefix;
                            break;
                        case FistsLoggingQsosListColumnId.QslMsg:
                            subItemText = this.row.COL_QSLMSG;
                            break;
                        case FistsLoggingQsosListColumnId.Duration:
                            // Only a positive duration is shown. A time off before or equal to
                            // time on stays blank.
                            TimeSpan duration = this.row.COL_TIME_OFF - this.row.COL_TIME_ON;
                            if (duration > TimeSpan.Zero)
                            {
                                // Formatted through a DateTime on day 1, so whole days are not
                                // shown: a span of 26:05:00 prints as "02:05:00".
                                DateTime durationDt = new DateTime(
                                    DateTime.MinValue.Year,
                                    DateTime.MinValue.Month,
                                    DateTime.MinValue.Day,
                                    duration.Hours,
                                    duration.Minutes,
                                    duration.Seconds);
                                // Fractions of a second are dropped, since only the Hours, Minutes
                                // and Seconds parts are used: 00:05:30.7 prints as "00:05:30".
                                subItemText = durationDt.ToString("HH:mm:ss");
                            }
                            break;
                        // Worked case: "r" is upper-cased to 'R' and shows "Requested". "X" has no
                        // case, so it falls to the default and shows "Not received", the same as
                        // an empty value.
                        case FistsLoggingQsosListColumnId.QslRcvd:
                            string qslRcvd = this.row.COL_QSL_RCVD;
                            // Only the first letter counts, case-insensitively. Empty and unknown
                            // letters both show "Not received". Case order does not matter in C#.
                            char qslRcvdUC = (qslRcvd.Length == 0) ? 'N' : Char.ToUpper(qslRcvd[0]);
                            switch (qslRcvdUC)
                            {
                                case 'Y':
                                    subItemText = "Received";
                                    break;
                                default: // 'N'
                                    subItemText = "Not received";
                                    break;
                                case 'R':
                                    subItemText = "Requested";
                                    break;
                                case 'I':
                                    subItemText = "Ignore";
                                    break;
                                case 'V':
                                    subItemText = "DXCC credited";
                                    break;
                            }
                            break;
                        // The raw status string goes to NeedsDate. It does not get the
                        // upper-casing or the empty-to-N step that the QslRcvd column applies for
                        // its label.
                        case FistsLoggingQsosListColumnId.QslRcvdDate:
                            // The date is shown only when the status calls for one. Otherwise the
                            // cell stays blank.
                            if (AdifQsl<AdifQslRcvd>.NeedsDate(this.row.COL_QSL_RCVD))
                            {
                                subItemText = displayUtc ? this.row.COL_QSLRDATE.ToShortDateString()
                                    : this.row.COL_QSLRDATE.ToLocalTime().ToShortDateString();
                            }
                            break;
                        // Worked case: "y" shows "Sent". "V" has no case in this switch, so it
                        // shows "Not sent".
                        case FistsLoggingQsosListColumnId.QslSent:
                            string qslSent = this.row.COL_QSL_SENT;
                            // Empty or unknown letters show "Not sent". Q, meaning queued, is
                            // shown as "Send".
                            char qslSentUC = (qslSent.Length == 0) ? 'N' : Char.ToUpper(qslSent[0]);
                            switch (qslSentUC)
                            {
                                case 'Y':
                                    subItemText = "Sent";
                                    break;
                                default: // 'N'
                                    subItemText = "Not sent";
                                    break;
                                case 'R':
                                    subItemText = "Requested";
                                    break;
                                case 'Q':
                                    subItemText = "Send";
                                    break;
                                case 'I':
                                    subItemText = "Ignore";
                                    break;
                            }
                            break;
                        // As with the received date, the sent status decides whether the date
                        // appears at all, and displayUtc decides whether it is shown as UTC or
                        // local.
                        case FistsLoggingQsosListColumnId.QslSentDate:
                            if (AdifQsl<AdifQslSent>.NeedsDate(this.row.COL_QSL_SENT))
                            {
                                subItemText = displayUtc ? this.row.COL_QSLSDATE.ToShortDateString()
                                    : this.row.COL_QSLSDATE.ToLocalTime().ToShortDateString();
                            }
                            break;
                        // Unlike the paper QSL columns, the label comes from the ADIF helper
                        // instead of a fixed switch. Its wording for each letter is therefore set
                        // outside this method.
                        case FistsLoggingQsosListColumnId.EqslRcvd:
                            string eqslQslRcvd = this.row.COL_EQSL_QSL_RCVD;
                            // Empty is treated as N before the ADIF label lookup.
                            if (eqslQslRcvd.Length == 0)
                            {
                                eqslQslRcvd = "N";
                            }
                            subItemText = AdifQsl<AdifEqslRcvd>.GetDisplayValue(eqslQslRcvd);
                            break;
                        // NeedsDate sees the stored value, so an empty status is not turned into N
                        // for this check.
                        case FistsLoggingQsosListColumnId.EqslRcvdDate:
                            if (AdifQsl<AdifEqslRcvd>.NeedsDate(this.row.COL_EQSL_QSL_RCVD))
                            {
                                subItemText = displayUtc ? this.row.COL_EQSL_QSLRDATE.ToShortDateString()
                                    : this.row.COL_EQSL_QSLRDATE.ToLocalTime().ToShortDateString();
                            }
                            break;
                        // Uses the same empty-to-N step as the eQSL received column before the
                        // label lookup.
                        case FistsLoggingQsosListColumnId.EqslSent:
                            string eqslQslSent = this.row.COL_EQSL_QSL_SENT;
                            if (eqslQslSent.Length == 0)
                            {
                                eqslQslSent = "N";
                            }
                            subItemText = AdifQsl<AdifEqslSent>.GetDisplayValue(eqslQslSent);
                            break;
                        case FistsLoggingQsosListColumnId.EqslSentDate:
                            if (AdifQsl<AdifEqslSent>.NeedsDate(this.row.COL_EQSL_QSL_SENT))
                            {
                                subItemText = displayUtc ? this.row.COL_EQSL_QSLSDATE.ToShortDateString()
                                    : this.row.COL_EQSL_QSLSDATE.ToLocalTime().ToShortDateString();
                            }
                            break;
                        case FistsLoggingQsosListColumnId.MyRadio:
                            subItemText = this.row.COL_MY_RIG;
                            break;
                        case FistsLoggingQsosListColumnId.MyAntenna:
                            subItemText = this.row.COL_MY_ANTENNA;
                            break;
                        case FistsLoggingQsosListColumnId.County:
                            subItemText = this.row.COL_CNTY;
                            break;
                        case FistsLoggingQsosListColumnId.Sota:
                            subItemText = this.row.COL_SOTA_REF;
                            break;
                        case FistsLoggingQsosListColumnId.MySota:
                            subItemText = this.row.COL_MY_SOTA_REF;
                            break;
                        // The stored value goes to the helper as it is, with no substitution for
                        // an empty string, unlike the QSL and QSO complete columns.
                        case FistsLoggingQsosListColumnId.PropMode:
                            string propMode = this.row.COL_PROP_MODE;
                            subItemText = AdifPropMode.GetDisplayValue(propMode);
                            break;
                        case FistsLoggingQsosListColumnId.QsoComplete:
                            string qsoComplete = this.row.COL_QSO_COMPLETE;
                            // Empty counts as complete, the same rule the entry dialog applies.
                            if (qsoComplete.Length == 0)
                            {
                                qsoComplete = "Y";
                            }
                            // Worked case: an empty field becomes "Y" and so shows the same label
                            // as a stored "Y".
                            subItemText = AdifQsoComplete.GetDisplayValue(qsoComplete);
                            break;
                        case FistsLoggingQsosListColumnId.MorseKeyInfo:
                            subItemText = this.row.COL_MORSE_KEY_INFO;
                            break;
                        case FistsLoggingQsosListColumnId.MorseKeyType:
                            // Both key type columns share one helper, so the other station's key
                            // and the user's own key are labelled the same way.
                            subItemText = AdifMorseKeyType.GetDisplayValue(this.row.COL_MORSE_KEY_TYPE);
                            break;
                        case FistsLoggingQsosListColumnId.MyMorseKeyInfo:
                            subItemText = this.row.COL_MY_MORSE_KEY_INFO;
                            break;
                        case FistsLoggingQsosListColumnId.MyMorseKeyType:
                            subItemText = AdifMorseKeyType.GetDisplayValue(this.row.COL_MY_MORSE_KEY_TYPE);
                            break;
                        case FistsLoggingQsosListColumnId.Temperature:
                            double power, temperature;
                            // Comment and notes are searched together, joined by a space.
                            // double.MinValue means no temperature was found, which leaves the
                            // cell blank.
                            Utilities.ExtractTemperaturePowerFromComment(this.row.COL_COMMENT
                                + " " + this.row.COL_NOTES, 0, out power, out temperature);
                            if (temperature != double.MinValue)
                            {
                                // Printed with default formatting in the current culture, so 21.5
                                // shows as "21.5" and 20 shows as "20".
                                subItemText = temperature.ToString();
                            }
                            break;
                        default:
                            // A column id with no case here shows "Error!" through the catch
                            // below.
                            throw new NotSupportedException();
                    }
                }
                catch (Exception ex)
                {
                    // Any text a case set before it threw is replaced, so the cell never shows
                    // partial output.
                    subItemText = "Error!";
                    Logger.Log2(ex);
                }
                // The first column fills the item's own Text, which is the list's leftmost cell.
                // Every later column is added as a subitem.
                if (textItem)
                {
                    // When the first column fails, the item's own Text becomes "Error!", and the
                    // leftmost cell shows it.
                    this.Text = subItemText;
                    textItem = false;
                }
                else
                {
                    // Subitems are appended in column order. Each cell lines up with the list view
                    // header at the same position only when the headers follow the same order as
                    // columns.
                    this.SubItems.Add(subItemText);
                }
            }
        }
    }
}

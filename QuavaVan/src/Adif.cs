/*
 * Turns logbook rows into ADIF text. Export picks tag names for the container type, keeps them in
 * static fields, and writes a header through an AdifWriter. It then calls WriteAdifRecord for
 * every row of the data view, or for each selected list view item, and closes the writer.
 * WriteAdifRecord reads those static fields, so it relies on Export having set them first. The
 * Dialect value changes how mode, serial numbers, RST and receive power are laid out. The string
 * builders further down assemble small ADIF texts by hand through the AdifField overloads, and
 * AdifAge and AdifBand normalise single values to their stored form.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

using AdifUtilities;

namespace QuavaVan {

    // Class for writing logbook records in ADIF format.
    class Adif {

        /// <summary>
        /// Selects per-record layout in WriteAdifRecord. Eqsl writes MODE and SUBMODE merged into
        /// one MODE field. HamRadioDeluxe_5 merges serial numbers into the SRX_STRING and
        /// STX_STRING fields. HamRadioDeluxe_4 appends serials to the RST fields and puts receive
        /// power into the comment. For serials and RST, Pure and Eqsl both write the values exactly
        /// as stored.
        /// </summary>
        public enum Dialect {
            Pure,
            HamRadioDeluxe_4,
            HamRadioDeluxe_5,
            Eqsl
        };
        
        /// <summary>
        /// Application-defined field names, written like any standard field; the QuavaVan ones
        /// carry Club Log, eQSL and LoTW detail text from the row.
        /// </summary>
        public const string ADIF_APP_QUAVAVAN_CLUBLOG_QSO_UPLOAD_DETAILS = "APP_QUAVAVAN_CLUBLOG_QSO_UPLOAD_DETAILS";
        public const string ADIF_APP_QUAVAVAN_EQSL_QSL_DETAILS = "APP_QUAVAVAN_EQSL_QSL_DETAILS";
        public const string ADIF_APP_QUAVAVAN_LOTW_QSL_DETAILS = "APP_QUAVAVAN_LOTW_QSL_DETAILS";
        public const string ADIF_APP_HAMRADIODELUXE_USER_DEFINED_1 = "APP_HAMRADIODELUXE_USER_DEFINED_1";
        public const string ADIF_APP_EQSL_QTH_NICKNAME = "APP_EQSL_QTH_NICKNAME";
        public const string ADIF_APP_WL32_REMARKS = "APP_WL32_REMARKS";
 
        public const string APP_DXKeeper_USER_DEFINED_6 = "APP_DXKeeper_USER_DEFINED_6";
        public const string APP_DXKeeper_USER_DEFINED_7 = "APP_DXKeeper_USER_DEFINED_7";

        /// <summary>
        /// Standard ADIF field names in upper case. AdifWriter receives them as they are, while the
        /// hand-built AdifField helpers lower-case them, for example "&lt;call:4&gt;".
        /// </summary>
        public const string ADIF_ADDRESS = "ADDRESS";
        public const string ADIF_ADIF_VER = "ADIF_VER";
        public const string ADIF_AGE = "AGE";
        public const string ADIF_BAND = "BAND";
        public const string ADIF_CALL = "CALL";
        public const string ADIF_CLUBLOG_QSO_UPLOAD_DATE = "CLUBLOG_QSO_UPLOAD_DATE";
        public const string ADIF_CLUBLOG_QSO_UPLOAD_STATUS = "CLUBLOG_QSO_UPLOAD_STATUS";
        public const string ADIF_CNTY = "CNTY";
        public const string ADIF_COMMENT = "COMMENT";
        public const string ADIF_COMMENT_INTL = "COMMENT_INTL";
        public const string ADIF_COUNTRY = "COUNTRY";
        public const string ADIF_COUNTRY_INTL = "COUNTRY_INTL";
        public const string ADIF_CREATED_TIMESTAMP = "CREATED_TIMESTAMP";
        public const string ADIF_DISTANCE = "DISTANCE";
        public const string ADIF_DXCC = "DXCC";
        public const string ADIF_EMAIL = "EMAIL";
        public const string ADIF_EQSL_QSLRDATE = "EQSL_QSLRDATE";
        public const string ADIF_EQSL_QSLSDATE = "EQSL_QSLSDATE";
        public const string ADIF_EQSL_QSL_RCVD = "EQSL_QSL_RCVD";
        public const string ADIF_EQSL_QSL_SENT = "EQSL_QSL_SENT";
        public const string ADIF_FISTS = "FISTS";
        public const string ADIF_FISTS_CC = "FISTS_CC";
        public const string ADIF_FREQ = "FREQ";
        public const string ADIF_GRIDSQUARE = "GRIDSQUARE";
        public const string ADIF_GRIDSQUARE_EXT = "GRIDSQUARE_EXT";
        public const string ADIF_IOTA = "IOTA";
        public const string ADIF_IOTA_ISLAND_ID = "IOTA_ISLAND_ID";
        public const string ADIF_LOTW_QSLRDATE = "LOTW_QSLRDATE";
        public const string ADIF_LOTW_QSLSDATE = "LOTW_QSLSDATE";
        public const string ADIF_LOTW_QSL_RCVD = "LOTW_QSL_RCVD";
        public const string ADIF_LOTW_QSL_SENT = "LOTW_QSL_SENT";
        public const string ADIF_MODE = "MODE";
        public const string ADIF_MORSE_KEY_INFO = "MORSE_KEY_INFO";
        public const string ADIF_MORSE_KEY_TYPE = "MORSE_KEY_TYPE";
        public const string ADIF_MY_ANTENNA = "MY_ANTENNA";
        public const string ADIF_MY_ANTENNA_INTL = "MY_ANTENNA_INTL";
        public const string ADIF_MY_COUNTRY = "MY_COUNTRY";
        public const string ADIF_MY_COUNTRY_INTL = "MY_COUNTRY_INTL";
        public const string ADIF_MY_DXCC = "MY_DXCC";
        public const string ADIF_MY_FISTS = "MY_FISTS";
        public const string ADIF_MY_IOTA = "MY_IOTA";
        public const string ADIF_MY_IOTA_ISLAND_ID = "MY_IOTA_ISLAND_ID";
        public const string ADIF_MY_GRIDSQUARE = "MY_GRIDSQUARE";
        public const string ADIF_MY_GRIDSQUARE_EXT = "MY_GRIDSQUARE_EXT";
        public const string ADIF_MY_MORSE_KEY_INFO = "MY_MORSE_KEY_INFO";
        public const string ADIF_MY_MORSE_KEY_TYPE = "MY_MORSE_KEY_TYPE";
        public const string ADIF_MY_RIG = "MY_RIG";
        public const string ADIF_MY_RIG_INTL = "MY_RIG_INTL";
        public const string ADIF_MY_SOTA_REF = "MY_SOTA_REF";
        public const string ADIF_NAME = "NAME";
        public const string ADIF_NAME_INTL = "NAME_INTL";
        public const string ADIF_NOTES = "NOTES";
        public const string ADIF_NOTES_INTL = "NOTES_INTL";
        public const string ADIF_OPERATOR = "OPERATOR";
        public const string ADIF_OWNER_CALLSIGN = "OWNER_CALLSIGN";
        public const string ADIF_PROGRAMID = "PROGRAMID";
        public const string ADIF_PROGRAMVERSION = "PROGRAMVERSION";
        public const string ADIF_PROP_MODE = "PROP_MODE";
        public const string ADIF_QSLRDATE = "QSLRDATE";
        public const string ADIF_QSLMSG = "QSLMSG";
        public const string ADIF_QSLMSG_INTL = "QSLMSG_INTL";
        public const string ADIF_QSLSDATE = "QSLSDATE";
        public const string ADIF_QSL_RCVD = "QSL_RCVD";
        public const string ADIF_QSL_SENT = "QSL_SENT";
        public const string ADIF_QSO_COMPLETE = "QSO_COMPLETE";
        public const string ADIF_QSO_DATE = "QSO_DATE";
        public const string ADIF_QSO_DATE_OFF = "QSO_DATE_OFF";
        public const string ADIF_QTH = "QTH";
        public const string ADIF_QTH_INTL = "QTH_INTL";
        public const string ADIF_RIG = "RIG";
        public const string ADIF_RST_RCVD = "RST_RCVD";
        public const string ADIF_RST_SENT = "RST_SENT";
        public const string ADIF_RX_PWR = "RX_PWR";
        public const string ADIF_SKCC = "SKCC";
        public const string ADIF_SOTA_REF = "SOTA_REF";
        public const string ADIF_SRX = "SRX";
        public const string ADIF_SRX_STRING = "SRX_STRING";
        public const string ADIF_STATE = "STATE";
        public const string ADIF_STATION_CALLSIGN = "STATION_CALLSIGN";
        public const string ADIF_STX = "STX";
        public const string ADIF_STX_STRING = "STX_STRING";
        public const string ADIF_SUBMODE = "SUBMODE";
        public const string ADIF_SWL = "SWL";
        public const string ADIF_TIME_OFF = "TIME_OFF";
        public const string ADIF_TIME_ON = "TIME_ON";
        public const string ADIF_TX_PWR = "TX_PWR";

        /// <summary>
        /// Written as ADIF_VER in the Export header and in the event header.
        /// </summary>
        private const string AdifVersion = "3.1.6";

        /// <summary>
        /// Shared state set by Export and read by WriteAdifRecord. Each string holds either the
        /// plain tag or its _INTL form, chosen once per export from the container type.
        /// </summary>
        private static AdifContainerType containerType;
        private static string adifCommentOrIntl;
        private static string adifCountryOrIntl;
        private static string adifMyAntennaOrIntl;
        private static string adifMyCountryOrIntl;
        private static string adifMyRigOrIntl;
        private static string adifNameOrIntl;
        private static string adifQslMsgOrIntl;
        private static string adifQthIntl;

        /// <summary>
        /// Replaced by a new writer on each Export call and closed at its end, so it is only usable
        /// while an export runs.
        /// </summary>
        public static AdifWriter writer;

        /// <summary>
        /// The SYNETRA standard ADIF header and ADIF logbook records will be written.
        /// If dialect = HamRadioDeluxe_5, HRD report format ADIF enhancements will be added to the record.
        /// The QTH adif tag will be exported as QTH_INTL or QTH as specified by containerType.
        /// </summary>
        public static void Export(AdifContainerType containerType, System.IO.StreamWriter fileWriter, string fileName, string program, string version, Dialect dialect,
            ListView.ListViewItemCollection items, System.Data.DataView view) {

            // Stored before any record is written so that the static tag selections below match
            // the container the writer was created for.
            Adif.containerType = containerType;

            // Pre-select the ADIF fields to use for export
            if (containerType == AdifContainerType.Adx) {
                // An Adx container gets the _INTL variants of the free-text fields; every other
                // container type gets the plain names in the else branch.
                adifCommentOrIntl = Adif.ADIF_COMMENT_INTL;
                adifCountryOrIntl = Adif.ADIF_COUNTRY_INTL;
                adifMyAntennaOrIntl = Adif.ADIF_MY_ANTENNA_INTL;
                adifMyCountryOrIntl = Adif.ADIF_MY_COUNTRY_INTL;
                adifMyRigOrIntl = Adif.ADIF_MY_RIG_INTL;
                adifNameOrIntl = Adif.ADIF_NAME_INTL;
                adifQslMsgOrIntl = Adif.ADIF_QSLMSG_INTL;
                adifQthIntl = Adif.ADIF_QTH_INTL;
            } else {
                adifCommentOrIntl = Adif.ADIF_COMMENT;
                adifCountryOrIntl = Adif.ADIF_COUNTRY;
                adifMyAntennaOrIntl = Adif.ADIF_MY_ANTENNA;
                adifMyCountryOrIntl = Adif.ADIF_MY_COUNTRY;
                adifMyRigOrIntl = Adif.ADIF_MY_RIG;
                adifNameOrIntl = Adif.ADIF_NAME;

                adifQslMsgOrIntl = Adif.ADIF_QSLMSG;
                adifQthIntl = Adif.ADIF_QTH;
            }

            // The writer is created only after the tag names are chosen; the three Case.Original
            // arguments pass text through without case changes.
            writer = AdifWriter.Create(containerType, fileWriter, fileName, true, false, true, false, GeneralSettings.Case.Original, GeneralSettings.Case.Original, GeneralSettings.Case.Original, GeneralSettings.YesNo.No);
            writer.FlushAtEor = false;

            writer.WriteComment(" ");

            // Header fields: program id, program version, ADIF version and a UTC creation stamp.
            // Each is followed by a line break.
            writer.WriteField(ADIF_PROGRAMID, true, string.Empty, program, "\r\n", null);
            writer.WriteField(ADIF_PROGRAMVERSION, true, string.Empty, version, "\r\n", null);
            writer.WriteField(ADIF_ADIF_VER, true, string.Empty, Adif.AdifVersion, "\r\n", null);

            // Invariant culture fixes the digits and separators; a moment of 14:07:09 UTC gives a
            // time part of "140709" after the eight-digit date.
            writer.WriteField(ADIF_CREATED_TIMESTAMP, true, string.Empty, DateTime.UtcNow.ToString("yyyyMMdd HHmmss", System.Globalization.CultureInfo.InvariantCulture), "\r\n", null);

            // The header must be ended and the body started before the first WriteAdifRecord call,
            // since records go after the header.
            writer.WriteHeaderEnd("\r\n\r\n");
            writer.StartBody();

            // Counts rows visited. Because of the post-increment, DoEvents runs on the 1st, 101st,
            // 201st row and so on, which keeps the window responsive during long exports.
            int trap = 0;
            // With no list view items the whole data view is exported, in view order; otherwise
            // only selected items are written.
            if (items == null) {
                foreach (System.Data.DataRowView v in view) {

                    WriteAdifRecord(writer, dialect, (LogbookDataSet.LOGBOOKRow)v.Row);
                    if ((trap++ % 100) == 0) {
                        Application.DoEvents();
                    }
                }
            } else {
                // Scan the listview items.
                foreach (FistsLoggingQsosListViewItem item in items) {
                    // Unselected items are skipped but still counted by trap, so the DoEvents
                    // rhythm follows items visited, not records written.
                    if (item.Selected) {
                        WriteAdifRecord(writer, dialect, item.Row);
                    }
                    if ((trap++ % 100) == 0) {
                        Application.DoEvents();
                    }
                }
            }

            // Closing after the last record; nothing written after this call reaches the file.
            writer.Close();
        }

        /// <summary>
        /// Writes one record by calling the writer field by field, reading the tag selections
        /// Export stored. Text for the comment is gathered in notes along the way and written just
        /// before the record end, so anything appended later in the method still reaches it.
        /// </summary>
        private static void WriteAdifRecord(AdifWriter writer, Dialect dialect, LogbookDataSet.LOGBOOKRow row) {

            // Notes collects the comment plus RX power, FISTS and CC text appended further
            // down. It is written last as COMMENT or COMMENT_INTL.
            string notes = row.COL_COMMENT.Trim();

            // Date/times
            if (row.COL_TIME_ON > Utilities.Year1900) {

                DateTime dtOn = row.COL_TIME_ON;
                DateTime dtOff = row.COL_TIME_OFF;
                // An off time that is unset or earlier than the on time is replaced by the on
                // time. For example, on 10:00 and off 09:55 gives TIME_OFF 10:00 on the on date.
                if (dtOff <= Utilities.Year1900 || dtOff < dtOn) {
                    dtOff = dtOn;
                }

                // Date and time are written as separate fields; if TIME_ON is not after Year1900,
                // none of the four date or time fields are written.
                writer.WriteFieldFlc(Adif.ADIF_QSO_DATE, dtOn.Date);
                writer.WriteFieldFlc(Adif.ADIF_TIME_ON, dtOn.TimeOfDay);
                writer.WriteFieldFlc(Adif.ADIF_QSO_DATE_OFF, dtOff.Date);
                writer.WriteFieldFlc(Adif.ADIF_TIME_OFF, dtOff.TimeOfDay);
            }

            // Technical stuff
            writer.WriteField(Adif.ADIF_CALL, AdifCallsign.StringToDb(row.COL_CALL), null);
            writer.WriteField(Adif.ADIF_BAND, AdifBand.StringToDb(row.COL_BAND), null);
            // Frequency is only written when positive, so a stored zero means no FREQ field.
            if (row.COL_FREQ > 0) {
                writer.WriteField(Adif.ADIF_FREQ, AdifFreq.DbToString(row.COL_FREQ), null);
            }
            string mode;
            // An empty mode writes neither MODE nor SUBMODE in any dialect.
            if (row.COL_MODE.Length > 0) {
                // For the Eqsl dialect, mode and submode are folded by AdifMode into one value
                // written as MODE, and SUBMODE is left out.
                if (dialect == Dialect.Eqsl) {
                    mode = AdifMode.GetCombinedEntryFromModeSubmode(row.COL_MODE, row.COL_SUBMODE);
                    writer.WriteField(Adif.ADIF_MODE, mode, null);
                } else {
                    writer.WriteField(Adif.ADIF_MODE, row.COL_MODE, null);
                    writer.WriteField(Adif.ADIF_SUBMODE, row.COL_SUBMODE, null);
                }
            }

            // Name and QTH use the tags Export chose, either plain or _INTL.
            writer.WriteField(Adif.adifNameOrIntl, row.COL_NAME, null);
            writer.WriteField(Adif.adifQthIntl, row.COL_QTH, null);

            // A locator longer than eight characters is split: the first eight go to GRIDSQUARE
            // and the rest to GRIDSQUARE_EXT. For example, a ten-character locator leaves two
            // characters for the extension; eight or fewer leaves the extension empty.
            string gridsquare = AdifGridsquare.StringToDb(row.COL_GRIDSQUARE);
            string gridsquareExt;
            if (gridsquare.Length > 8) {
                gridsquareExt = gridsquare.Substring(8);
                gridsquare = gridsquare.Substring(0, 8);
            } else {
                gridsquareExt = String.Empty;
            }
            writer.WriteField(Adif.ADIF_GRIDSQUARE, gridsquare, null);
            writer.WriteField(Adif.ADIF_GRIDSQUARE_EXT, gridsquareExt, null);

            // The first non-zero power figure will be used.
            double txPwr = AdifPwr.Normalize(row.COL_TX_PWR);
            // The test uses the normalised number, but the field is written from the stored text
            // unchanged.
            if (txPwr > 0) {
                writer.WriteField(Adif.ADIF_TX_PWR, row.COL_TX_PWR, null);
            }
            double rxPwr = AdifPwr.Normalize(row.COL_RX_PWR);
            if (rxPwr > 0) {
                // The DxKeeper will use the RX_PWR field if it is present and not empty,
                // and will ignore the COMMENT field even if is present. So we are going to
                // have to save rx power in the COMMENT field for DxKeeper.
                if (dialect == Dialect.HamRadioDeluxe_4) {
                    // Adds a space only when notes already has text, so the comment never starts
                    // with a separator from this step.
                    if (notes.Length > 0) {
                        notes += " ";
                    }
                    // Up to nine decimals with trailing zeros dropped: 100 gives "RXPOWER 100" and
                    // 0.5 gives "RXPOWER 0.5".
                    notes += "RXPOWER " + rxPwr.ToString("0.#########", Utilities.AdifNumberFormatInfo);
                } else {
                    writer.WriteField(Adif.ADIF_RX_PWR, row.COL_RX_PWR, null);
                }
            }

            writer.WriteField(Adif.ADIF_STATION_CALLSIGN, AdifCallsign.StringToDb(row.COL_STATION_CALLSIGN), null);

            // Local copies so each dialect branch can rewrite serials and RST without changing the
            // row.
            int srx = row.COL_SRX;
            int stx = row.COL_STX;
            string srxString = row.COL_SRX_STRING;
            string stxString = row.COL_STX_STRING;
            string rst_rcvd = row.COL_RST_RCVD;
            string rst_sent = row.COL_RST_SENT;
            switch (dialect) {
                // Pure writes the stored serials and RST unchanged; Eqsl has no case here and
                // falls through the switch with the same result.
                case Dialect.Pure:
                    break;
                case Dialect.HamRadioDeluxe_5:
                    // Serial numbers are combined with RST in record export
                    if (srx > 0) {
                        if (srxString.Length > 0) {
                            // Serial numbers are padded to at least three digits: srx 7 with "NY"
                            // gives "007 NY", and srx 1234 gives "1234" ahead of any text.
                            srxString = srx.ToString("000") + " " + srxString;
                        } else {
                            srxString = srx.ToString("000");
                        }
                    }
                    // The sent serial replaces any stored STX_STRING rather than being added to
                    // it.
                    if (stx > 0) {
                        stxString = stx.ToString("000");
                    }
                    // Zeroing the numbers stops the SRX and STX fields below, so serials appear
                    // only in the string fields for this dialect.
                    srx = 0;
                    stx = 0;
                    break;
                case Dialect.HamRadioDeluxe_4:
                    // This next section is a massive kludge, but is essential for compatibility with the Ham Radio Deluxe V4 report format CSV file.
                    // The modified format of the RST fields must be consistent with the Synetra Contest Logger V5 program, due to bad coding
                    // in Dxkeeper that uses regular expressions to find the serial numbers in the RST fields for export to the HRD log contest log.

                    if (rst_rcvd.Length > 0) {
                        // A received serial is only kept when there is a received RST to attach it
                        // to: "599" with srx 7 and "NY" becomes "599 007 NY". With an empty RST
                        // the serial and its text are dropped.
                        if (srx > 0) {
                            rst_rcvd += " " + srx.ToString("000");
                            if (srxString.Length > 0) {
                                rst_rcvd += " " + srxString;
                            }
                        }
                    }

                    // "599" with stx 42 becomes "599 042"; stored STX_STRING text is not carried
                    // over for this dialect.
                    if (rst_sent.Length > 0) {
                        if (stx > 0) {
                            rst_sent += " " + stx.ToString("000");
                        }
                    }
                    // All four serial values are cleared so only the RST fields carry them in the
                    // output.
                    srx = 0;
                    stx = 0;
                    srxString = string.Empty;
                    stxString = string.Empty;
                    break;
            }
            // RST fields are written for every dialect, holding the appended serials only for
            // HamRadioDeluxe_4.
            writer.WriteField(Adif.ADIF_RST_RCVD, rst_rcvd, null);
            writer.WriteField(Adif.ADIF_RST_SENT, rst_sent, null);
            // Numeric serials are only written when positive, which after the switch happens only
            // for Pure and Eqsl.
            if (srx > 0) {
                writer.WriteField(Adif.ADIF_SRX, srx, null);
            }
            if (stx > 0) {
                writer.WriteField(Adif.ADIF_STX, stx, null);
            }
            // The string fields are passed even when empty; whether an empty value produces output
            // is up to the writer.
            writer.WriteField(Adif.ADIF_SRX_STRING, srxString, null);
            writer.WriteField(Adif.ADIF_STX_STRING, stxString, null);

            // Contacted person's demographics
            int age = AdifAge.Normalize(row.COL_AGE);
            // Normalize maps ages outside 1 to 120 to 0, so such ages produce no AGE field.
            if (age > 0) {
                writer.WriteField(Adif.ADIF_AGE, age, null);
            }
            int dxcc = AdifDxcc.Normalize(row.COL_DXCC);
            // An unknown DXCC writes nothing; KnownNotDxcc writes only the DXCC number; any other
            // value also writes country, state and county.
            if (dxcc != AdifDxcc.UnknownDxcc) {
                writer.WriteField(Adif.ADIF_DXCC, dxcc, null);
                if (dxcc != AdifDxcc.KnownNotDxcc) {
                    // No point exporting Country if it is not specific to the DXCC.
                    writer.WriteField(Adif.adifCountryOrIntl, AdifCountry.StringToDb(dxcc), null);

                    // State is converted first because the county conversion takes the DXCC and
                    // the converted state.
                    string state = AdifState.StringToDb(row.COL_STATE, dxcc);
                    writer.WriteField(Adif.ADIF_STATE, state, null);
                    writer.WriteField(Adif.ADIF_CNTY, AdifCnty.DbToString(row.COL_CNTY, dxcc, state), null);
                }
            }

            writer.WriteField(Adif.ADIF_OPERATOR, AdifCallsign.StringToDb(row.COL_OPERATOR), null);
            writer.WriteField(Adif.ADIF_OWNER_CALLSIGN, AdifCallsign.StringToDb(row.COL_OWNER_CALLSIGN), null);

            // Same eight-character split as the contacted station's locator above.
            string myGridsquare = AdifGridsquare.StringToDb(row.COL_MY_GRIDSQUARE);
            string myGridsquareExt;
            if (myGridsquare.Length > 8) {
                myGridsquareExt = myGridsquare.Substring(8);
                myGridsquare = myGridsquare.Substring(0, 8);
            } else {
                myGridsquareExt = String.Empty;
            }
            writer.WriteField(Adif.ADIF_MY_GRIDSQUARE, myGridsquare, null);
            writer.WriteField(Adif.ADIF_MY_GRIDSQUARE_EXT, myGridsquareExt, null);

            // QSL info
            string qslValue = AdifQslRcvd.StringToDb(row.COL_QSL_RCVD);
            // QSL_RCVD and its date are only written when the received status normalises to a
            // non-empty value, and the date only when later than Year1900.
            if (qslValue.Length > 0) {
                writer.WriteField(Adif.ADIF_QSL_RCVD, qslValue, null);
                // The status value is passed with the date, so the conversion can depend on it.
                DateTime dateTime = AdifQslRDate.StringToDb(row.COL_QSLRDATE, qslValue);
                if (dateTime > Utilities.Year1900) {
                    writer.WriteFieldFlc(Adif.ADIF_QSLRDATE, dateTime);
                }
            }
            // Sent status follows the same rules as received, reusing qslValue.
            qslValue = AdifQslSent.StringToDb(row.COL_QSL_SENT);
            if (qslValue.Length > 0) {
                writer.WriteField(Adif.ADIF_QSL_SENT, qslValue, null);
                DateTime dateTime = AdifQslSDate.StringToDb(row.COL_QSLSDATE, qslValue);
                if (dateTime > Utilities.Year1900) {
                    writer.WriteFieldFlc(Adif.ADIF_QSLSDATE, dateTime);
                }
            }

            // Clublog upload info
            if (row.COL_CLUBLOG_QSO_UPLOAD_DATE > Utilities.Year1900) {
                // The upload date is only written when later than Year1900; status and details are
                // passed every time.
                writer.WriteFieldFlc(Adif.ADIF_CLUBLOG_QSO_UPLOAD_DATE, row.COL_CLUBLOG_QSO_UPLOAD_DATE);
            }
            writer.WriteField(Adif.ADIF_CLUBLOG_QSO_UPLOAD_STATUS, AdifClublogUploadStatus.StringToDb(row.COL_CLUBLOG_QSO_UPLOAD_STATUS), null);
            writer.WriteField(Adif.ADIF_APP_QUAVAVAN_CLUBLOG_QSO_UPLOAD_DETAILS, row.COL_CLUBLOG_QSO_UPLOAD_DETAILS, null);

            // eQSL QSL Info
            qslValue = AdifQslRcvd.StringToDb(row.COL_EQSL_QSL_RCVD);
            // For eQSL the Year1900 test is made on the stored date, and the converted date is
            // written.
            if (qslValue.Length > 0) {
                writer.WriteField(Adif.ADIF_EQSL_QSL_RCVD, qslValue, null);
                if (row.COL_EQSL_QSLRDATE > Utilities.Year1900) {
                    writer.WriteFieldFlc(Adif.ADIF_EQSL_QSLRDATE, AdifQslRDate.StringToDb(row.COL_EQSL_QSLRDATE, qslValue));
                }
            }
            qslValue = AdifQslSent.StringToDb(row.COL_EQSL_QSL_SENT);
            if (qslValue.Length > 0) {
                writer.WriteField(Adif.ADIF_EQSL_QSL_SENT, qslValue, null);
                if (row.COL_EQSL_QSLSDATE > Utilities.Year1900) {
                    writer.WriteFieldFlc(Adif.ADIF_EQSL_QSLSDATE, AdifQslSDate.StringToDb(row.COL_EQSL_QSLSDATE, qslValue));
                }
            }
            writer.WriteField(Adif.ADIF_APP_QUAVAVAN_EQSL_QSL_DETAILS, row.COL_EQSL_QSL_DETAILS, null);

            // FISTS numbers are written as their own field and also appended to the comment text
            // in every dialect.
            if (row.COL_FISTS > 0) {
                writer.WriteField(Adif.ADIF_FISTS, AdifFists.DbToString(row.COL_FISTS), null);
                // The leading space is removed by the final Trim when notes was empty: FISTS 1234
                // alone gives a comment of "FISTS 1234".
                notes += string.Format(" FISTS {0}", row.COL_FISTS);
            }
            // A CC number adds " CC n" after any FISTS text, for example "FISTS 1234 CC 56".
            if (row.COL_FISTS_CC > 0) {
                writer.WriteField(Adif.ADIF_FISTS_CC, AdifFistsCc.DbToString(row.COL_FISTS_CC), null);
                notes += string.Format(" CC {0}", row.COL_FISTS_CC);
            }

            writer.WriteField(Adif.ADIF_IOTA, AdifIota.DbToString(row.COL_IOTA), null);
            // Island ids are only written when positive, while the IOTA reference is passed every
            // time.
            if (row.COL_IOTA_ISLAND_ID > 0) {
                writer.WriteField(Adif.ADIF_IOTA_ISLAND_ID, AdifIotaIslandId.DbToString(row.COL_IOTA_ISLAND_ID), null);
            }

            // LoTW QSL Info
            qslValue = AdifQslRcvd.StringToDb(row.COL_LOTW_QSL_RCVD);
            if (qslValue.Length > 0) {
                writer.WriteField(Adif.ADIF_LOTW_QSL_RCVD, qslValue, null);
                // LoTW dates follow the eQSL pattern: test on the stored date, write the converted
                // one.
                if (row.COL_LOTW_QSLRDATE > Utilities.Year1900) {
                    writer.WriteFieldFlc(Adif.ADIF_LOTW_QSLRDATE, AdifQslRDate.StringToDb(row.COL_LOTW_QSLRDATE, qslValue));
                }
            }
            qslValue = AdifQslSent.StringToDb(row.COL_LOTW_QSL_SENT);
            if (qslValue.Length > 0) {
                writer.WriteField(Adif.ADIF_LOTW_QSL_SENT, qslValue, null);
                if (row.COL_LOTW_QSLSDATE > Utilities.Year1900) {
                    writer.WriteFieldFlc(Adif.ADIF_LOTW_QSLSDATE, AdifQslSDate.StringToDb(row.COL_LOTW_QSLSDATE, qslValue));
                }
            }
            writer.WriteField(Adif.ADIF_APP_QUAVAVAN_LOTW_QSL_DETAILS, row.COL_LOTW_QSL_DETAILS, null);

            writer.WriteField(Adif.adifMyAntennaOrIntl, row.COL_MY_ANTENNA, null);
            // Exact, case-sensitive comparison; key details are written only for a mode stored as
            // "CW".
            if (row.COL_MODE == "CW") {
                writer.WriteField(Adif.ADIF_MORSE_KEY_INFO, row.COL_MORSE_KEY_INFO, null);
                writer.WriteField(Adif.ADIF_MORSE_KEY_TYPE, AdifMorseKeyType.StringToDb(row.COL_MORSE_KEY_TYPE), null);
                writer.WriteField(Adif.ADIF_MY_MORSE_KEY_INFO, row.COL_MY_MORSE_KEY_INFO, null);
                writer.WriteField(Adif.ADIF_MY_MORSE_KEY_TYPE, AdifMorseKeyType.StringToDb(row.COL_MY_MORSE_KEY_TYPE), null);
            }
            // Own DXCC follows the same unknown, not-DXCC and country rules as the contacted
            // station's, without state or county.
            int myDxcc = AdifDxcc.Normalize(row.COL_MY_DXCC);
            if (myDxcc != AdifDxcc.UnknownDxcc) {
                writer.WriteField(Adif.ADIF_MY_DXCC, myDxcc, null);
                if (myDxcc != AdifDxcc.KnownNotDxcc) {
                    // No point exporting Country if it is not specific to the DXCC.
                    writer.WriteField(Adif.adifMyCountryOrIntl, AdifCountry.StringToDb(myDxcc), null);
                }
            }
            // Unlike the contacted station's number, MY_FISTS is not added to the comment.
            if (row.COL_MY_FISTS > 0) {
                writer.WriteField(Adif.ADIF_MY_FISTS, AdifFists.DbToString(row.COL_MY_FISTS), null);
            }
            writer.WriteField(Adif.ADIF_MY_IOTA, AdifIota.DbToString(row.COL_MY_IOTA), null);
            if (row.COL_MY_IOTA_ISLAND_ID > 0) {
                writer.WriteField(Adif.ADIF_MY_IOTA_ISLAND_ID, AdifIotaIslandId.DbToString(row.COL_MY_IOTA_ISLAND_ID), null);
            }
            writer.WriteField(Adif.adifMyRigOrIntl, row.COL_MY_RIG, null);
            writer.WriteField(Adif.ADIF_MY_SOTA_REF, AdifSotaRef.DbToString(row.COL_MY_SOTA_REF), null);
            writer.WriteField(Adif.ADIF_PROP_MODE, row.COL_PROP_MODE, null);
            writer.WriteField(Adif.adifQslMsgOrIntl, row.COL_QSLMSG, null);
            writer.WriteField(Adif.ADIF_QSO_COMPLETE, AdifQsoComplete.StringToDb(row.COL_QSO_COMPLETE), null);
            writer.WriteField(Adif.ADIF_SKCC, row.COL_SKCC, null);
            writer.WriteField(Adif.ADIF_SOTA_REF, AdifSotaRef.DbToString(row.COL_SOTA_REF), null);

            // Written last so it holds the comment plus any receive power, FISTS and CC text
            // appended above; Trim removes edge spaces from those appends.
            writer.WriteField(Adif.adifCommentOrIntl, notes.Trim(), null);
            // Closes the record; each record is followed by a line break.
            writer.WriteRecordEnd("\r\n");
        }

        /// <summary>
        /// Builds a complete single-record ADIF text for an eQSL upload without AdifWriter. The QSO
        /// date and time both come from StartTime, formatted by the DateTime overload as date and
        /// as hours and minutes. String fields with empty values are left out by AdifField.
        /// </summary>
        public static string ExportEqslFile(string qthNickName, FistsAwardQso qso) {
            string lf = "\r\n";
            StringBuilder sb = new StringBuilder(1000);
            // The leading space keeps the text from starting with a tag, so the line is read as
            // header text before the first field.
            sb.Append(" ");

            sb.Append(Adif.AdifField(Adif.ADIF_PROGRAMID, "QslTestProgram")).Append(lf);
            sb.Append(Adif.AdifField(Adif.ADIF_PROGRAMVERSION, Application.ProductVersion)).Append(lf);

            // Lower-case end-of-header and end-of-record markers match the lower-case tags
            // AdifField produces.
            sb.Append("<eoh>" + lf + lf);

            // Fields follow each other on one line, each ending in a space, and the record closes
            // with "<eor>" and a line break.
            sb.Append(Adif.AdifField(Adif.ADIF_APP_EQSL_QTH_NICKNAME, qthNickName));
            sb.Append(Adif.AdifField(Adif.ADIF_QSO_DATE, qso.StartTime));
            sb.Append(Adif.AdifField(Adif.ADIF_TIME_ON, qso.StartTime));
            sb.Append(Adif.AdifField(Adif.ADIF_CALL, qso.Callsign.ToString()));
            sb.Append(Adif.AdifField(Adif.ADIF_BAND, qso.Band));
            sb.Append(Adif.AdifField(Adif.ADIF_FREQ, qso.Freq));
            sb.Append(Adif.AdifField(Adif.ADIF_MODE, qso.Mode));
            sb.Append(Adif.AdifField(Adif.ADIF_RST_SENT, qso.RstSent));
            sb.Append(Adif.AdifField(Adif.ADIF_QSLMSG, qso.QslMsg));
            sb.Append("<eor>" + lf);

            return sb.ToString();
        }

        /// <summary>
        /// Returns only the header for an event export; records come from
        /// ExportEucwSnakesAndLaddersRecord and are appended by the caller. Preamble must not be
        /// null.
        /// </summary>
        public static string EucwExportEucwSnakesAndLaddersHeader(string preamble) {
            string lf = "\r\n";
            StringBuilder sb = new StringBuilder(1000);
            // Each "<" in the free preamble becomes "[", so no text before the first real field
            // can be taken as a tag.
            sb.Append(preamble.Replace("<", "["));
            sb.Append(lf);

            sb.Append(Adif.AdifField(Adif.ADIF_PROGRAMID, Application.ProductName)).Append(lf);
            sb.Append(Adif.AdifField(Adif.ADIF_PROGRAMVERSION, Application.ProductVersion)).Append(lf);
            sb.Append(Adif.AdifField(Adif.ADIF_ADIF_VER, Adif.AdifVersion)).Append(lf);
            sb.Append(Adif.AdifField(Adif.ADIF_CREATED_TIMESTAMP, DateTime.UtcNow.ToString("yyyyMMdd HHmmss", System.Globalization.CultureInfo.InvariantCulture))).Append(lf);

            // The header closes with "<eoh>" and a blank line, ready for the first record.
            sb.Append("<eoh>" + lf + lf);

            return sb.ToString();
        }

        /// <summary>
        /// Builds one CW record as text. TIME_OFF and QSO_DATE_OFF appear only when end is strictly
        /// after start, and FREQ only when positive. Empty strings are dropped by AdifField, but
        /// null strings must not be passed.
        /// </summary>
        public static string ExportEucwSnakesAndLaddersRecord(DateTime start, DateTime end, string band, double freq, string call, string rstSent, string rstRcvd,
            string name, string qth, string locator4) {
            string lf = "\r\n";
            StringBuilder sb = new StringBuilder(10000);
            sb.Append(Adif.AdifField(Adif.ADIF_QSO_DATE, start));
            sb.Append(Adif.AdifField(Adif.ADIF_TIME_ON, start));
            if (end > start) {
                sb.Append(Adif.AdifField(Adif.ADIF_QSO_DATE_OFF, end));
                sb.Append(Adif.AdifField(Adif.ADIF_TIME_OFF, end));
            }
            sb.Append(Adif.AdifField(Adif.ADIF_BAND, band));
            if (freq > 0) {
                sb.Append(Adif.AdifField(Adif.ADIF_FREQ, freq));
            }
            sb.Append(Adif.AdifField(Adif.ADIF_CALL, call));
            sb.Append(Adif.AdifField(Adif.ADIF_RST_SENT, rstSent));
            sb.Append(Adif.AdifField(Adif.ADIF_RST_RCVD, rstRcvd));
            sb.Append(Adif.AdifField(Adif.ADIF_NAME, name));
            sb.Append(Adif.AdifField(Adif.ADIF_QTH, qth));
            sb.Append(Adif.AdifField(Adif.ADIF_GRIDSQUARE, locator4));
            // Mode is fixed for this export and does not come from the caller.
            sb.Append(Adif.AdifField(Adif.ADIF_MODE, "CW"));
            sb.Append("<eor>" + lf);
            return sb.ToString();
        }

        /// <summary>
        /// Formats one field as "&lt;name:length&gt;value " with the name lower-cased; "599" for
        /// RST_SENT gives "&lt;rst_sent:3&gt;599 ". An empty value returns an empty string, so the
        /// field is omitted. Value must not be null.
        /// </summary>
        private static string AdifField(string name, string value) {
            return value.Length > 0 ? String.Format("<{0}:{1}>{2} ", name.ToLower(), value.Length, value) : string.Empty;
        }

        private static string AdifField(string name, DateTime dateTime) {
            // QSO_DATE and QSO_DATE_OFF get eight digits as year, month, day; every other name
            // gets hours and minutes, so 14:07 gives "1407" and seconds are dropped.
            return AdifField(name, dateTime.ToString(name == Adif.ADIF_QSO_DATE || name == Adif.ADIF_QSO_DATE_OFF ? "yyyyMMdd" : "HHmm"));
        }

        private static string AdifField(string name, double number) {
            // At least one decimal and at most six: 7 gives "7.0" and 14.06 gives "14.06". The
            // string result then passes through the empty check above.
            return AdifField(name, number.ToString("0.0#####", Utilities.AdifNumberFormatInfo));
        }
    }


    /// <summary>
    /// Keeps ages in the range 1 to 120, using 0 for anything outside it.
    /// </summary>
    public class AdifAge {

        /// <summary>
        /// Parses trimmed text and truncates to a whole number: "45.7" gives 45. Values below 1,
        /// such as "0.5", or above 120, such as "120.5", give 0.
        /// </summary>
        public static int StringToDb(string value) {

            double number;

            Utilities.AdifNumberTryParse(value.Trim(), out number);
            // The range test runs before truncation, so 120.5 is rejected rather than becoming
            // 120.
            if (number < 1 || number > 120) {
                number = 0;
            }

            return (int)number;
        }

        /// <summary>
        /// Same range rule for a value already stored as a whole number; 0 and 121 both give 0.
        /// </summary>
        public static int Normalize(int value) {

            if (value < 1 || value > 120) {
                value = 0;
            }

            return value;
        }
    }


    /// <summary>
    /// Maps free band text to a band name from Utilities.BandTable, with an empty string when no
    /// entry matches.
    /// </summary>
    public class AdifBand {
        /// <summary>
        /// Built on first use by StringToDb; keys and values are both the band names from the
        /// table.
        /// </summary>
        public static Dictionary<string, string> values;

        /// <summary>
        /// Dictionary.Add throws if the table lists the same band twice; 100 is only the starting
        /// capacity, not a limit.
        /// </summary>
        private static void LoadValues() {
            // Construct the array for converting input values.
            values = new Dictionary<string, string>(100);
            foreach (Utilities.BandEntry entry in Utilities.BandTable) {
                values.Add(entry.band, entry.band);
            }
        }

        /// <summary>
        /// Loads the table on the first call, then looks up the trimmed, lower-cased input. Text
        /// that matches no key returns String.Empty, which the caller passes to the writer as the
        /// BAND value.
        /// </summary>
        public static string StringToDb(string value) {

            if (values == null) {
                AdifBand.LoadValues();
            }

            if (!values.TryGetValue(value.Trim().ToLower(), out value)) {
                value = String.Empty;
            }
            return value;
        }
    }
}

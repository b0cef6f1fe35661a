/*
 * Hosts the QSO logbook list: a WinForms user control that loads rows from the LOGBOOK table of a
 * Jet database into a ListView and lets the user add, edit, delete, copy, find, back up, export
 * and restore QSOs, keeping the chosen columns, widths and sort order in LoggingSettings.
 * PopulateQsoList must run once before most actions, because it calls LoadLayout to build
 * displayColumns and the headers and then LoadQsoList to fill the list; the initialized flag
 * guards the later redraw, reset and save paths. The nested static DbTable class holds the shared
 * LOGBOOK adapter and cached data table that the list, the delete path and the eQSL status path
 * work through, together with the versioned schema and data upgrade routines. Column identities
 * are short keys such as "colDate", and the text after the three-letter prefix is what settings
 * strings like "Date:75,Start:48" store.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using AdifUtilities;

using QuavaVan.LogbookDataSetTableAdapters;
using QuavaVan.QsoLogging;

namespace QuavaVan
{
    using HRD_LogbookDataSetTableAdapters;

    /// <summary>
    /// The control expects to sit three levels below a FISTSLogConv window: the Load handler casts
    /// Parent.Parent.Parent to that type, and the loading panel, activity entry and awards calls go
    /// through that reference.
    /// </summary>
    public class QsoLogbook : UserControl
    {
        /// <summary>
        /// The settings object is taken from LoggingSettings.Default once here and kept in the
        /// readonly loggingSettings field; some methods below still read LoggingSettings.Default
        /// directly.
        /// </summary>
        public QsoLogbook()
        {
            InitializeComponent();

            this.loggingSettings = LoggingSettings.Default;
        }

        /// <summary>
        /// Set by PopulateQsoList after the first layout and list load; RedrawQsoList,
        /// ResetColumnLayout and FormClosed do nothing while it is false, and LoadLayout does
        /// nothing once it is true.
        /// </summary>
        private bool       initialized           = false;
        /// <summary>
        /// String formats built in the Load handler and used by LvwQsos_DrawSubItem to draw the
        /// text of selected cells; both trim with an ellipsis and centre the text vertically,
        /// differing only in horizontal alignment.
        /// </summary>
        private StringFormat sfLeft              = null;
        private StringFormat sfRight             = null;
        /// <summary>
        /// Background colour for cells of selected rows drawn while the list does not have focus,
        /// as painted by LvwQsos_DrawSubItem.
        /// </summary>
        private readonly Brush orangeBrush       = new SolidBrush(Color.FromArgb(250, 194, 87));
        /// <summary>
        /// Pixel offsets added to the text rectangle in LvwQsos_DrawSubItem, chosen by text
        /// alignment; the Load handler sets them to 4 for left, -4 for right and 0 vertically.
        /// </summary>
        private int listViewItemXOffsetLeft      = 0;
        private int listViewItemXOffsetRight     = 0;
        private int listViewItemYOffset          = 0;

        /// <summary>
        /// Passed to the NewQso and NewQsoSheet dialogs, and LoadLayout reads IsCurrentFistsMember
        /// from it; it must be set before PopulateQsoList runs, because a null value makes
        /// LoadLayout throw and that exception leaves PopulateQsoList uncaught.
        /// </summary>
        private Callsign                     entrantCallsign      = null;
        /// <summary>
        /// Written into the header of ADIF backups and passed to the export dialog; the control
        /// itself never sets these values, so a caller does through the public properties.
        /// </summary>
        private string                       programName;
        private string                       programVersion;

        /// <summary>
        /// Host window reference set in the Load handler; it stays null until Load has run, which
        /// matters for LoadQsoList (it becomes the loading panel's parent), the activity menu and
        /// the awards button.
        /// </summary>
        private FISTSLogConv                 syleRen         = null;
        private readonly LoggingSettings     loggingSettings;

        /// <summary>
        /// Set by LoadLayout to "FistsLadder" or "EucwSnakesAndLadders";
        /// TsbtnEnterActivity_ButtonClick throws for any other value, including this initial empty
        /// string.
        /// </summary>
        private string tsbtnEnterActivityKey = string.Empty;

        /// <summary>
        /// LoadQsoList and the column show/hide handlers update the loading label and pump messages
        /// once per this many rows: with 250 rows the label changes when the old count is 0, 100
        /// and 200, showing "Loading QSO 1", "101" and "201".
        /// </summary>
        private const int    numberOfQsosBetweenMessages = 100;

        #region Column names
        /// <summary>
        /// Keys into AllColumns and the Name of each ColumnHeader. Each begins with "col"; settings
        /// strings store the remainder via Substring(3) and LoadLayout puts "col" back in front, so
        /// renaming a key changes what saved settings it can read.
        /// </summary>
        private const string colIdDate                  = "colDate";
        private const string colIdStart                 = "colStart";
        private const string colIdEnd                   = "colEnd";
        private const string colIdCallsign              = "colCallsign";
        private const string colIdBand                  = "colBand";
        private const string colIdFreq                  = "colFreq";
        private const string colIdMode                  = "colMode";
        private const string colIdRstSent               = "colRstSent";
        private const string colIdRstRcvd               = "colRstRcvd";
        private const string colIdName                  = "colName";
        private const string colIdQth                   = "colQth";
        private const string colIdLocator               = "colLocator";
        private const string colIdMyPower               = "colMyPower";
        private const string colIdComment               = "colComment";
        private const string colIdPowerRcvd             = "colPowerRcvd";
        private const string colIdState                 = "colState";
        private const string colIdStationCallsign       = "colStationCallsign";
        private const string colIdSerialRcvd            = "colSerialRcvd";
        private const string colIdSerialSent            = "colSerialSent";
        private const string colIdExtraRcvd             = "colExtraRcvd";
        private const string colIdAge                   = "colAge";
        private const string colIdDxcc                  = "colDxcc";
        private const string colIdMyCountry             = "colMyCountry";
        private const string colIdOperatorCallsign      = "colOperatorCallsign";
        private const string colIdOwnerCallsign         = "colOwnerCallsign";
        private const string colIdMyLocator             = "colMyLocator";
        private const string colIdFistsMemberNo         = "colFistsMemberNo";
        private const string colIdFistsCcNo             = "colFistsCcNo";
        private const string colIdAlphaNumeric          = "colAlphaNumeric";
        private const string colIdAreaCode              = "colAreaCode";
        private const string colIdMyDxcc                = "colMyDxcc";
        private const string colIdCountry               = "colCountry";
        private const string colIdDistance              = "colDistance";
        private const string colIdPrefix                = "colPrefix";
        private const string colIdQslMsg                = "colQslMsg";
        private const string colIdDuration              = "colDuration";
        private const string colIdQslRcvd               = "colQslRcvd";
        private const string colIdQslRcvdDate           = "colQslRcvdDate";
        private const string colIdQslSent               = "colQslSent";
        private const string colIdQslSentDate           = "colQslSentDate";
        private const string colIdEqslRcvd              = "colEqslRcvd";
        private const string colIdEqslRcvdDate          = "colEqslRcvdDate";
        private const string colIdEqslSent              = "colEqslSent";
        private const string colIdEqslSentDate          = "colEqslSentDate";
        private const string colIdMyRadio               = "colMyRadio";
        private const string colIdMyAntenna             = "colMyAntenna";
        private const string colIdCounty                = "colCounty";
        private const string colIdSota                  = "colSota";
        private const string colIdMySota                = "colMySota";
        private const string colIdQsoComplete           = "colQsoComplete";
        private const string colIdPropMode              = "colPropMode";
        private const string colIdMorseKeyInfo          = "colMorseKeyInfo";
        private const string colIdMorseKeyType          = "colMorseKeyType";
        private const string colIdMyMorseKeyInfo        = "colMyMorseKeyInfo";
        private const string colIdMyMorseKeyType        = "colMyMorseKeyType";
        #endregion
        #region Column management
        /// <summary>
        /// Cached default column orders, built on first use by the two properties below and then
        /// returned unchanged.
        /// </summary>
        private static string[] defaultColumnsIdsStandard = null;
        private static string[] defaultColumnsIdsG4yvm    = null;

        /// <summary>
        /// The Standard layout: fourteen column keys in display order.
        /// UpgradeDefaultColumnWidthsTo_3_0_1 pairs positional widths with this order by index, so
        /// reordering the array changes how old width arrays are read.
        /// </summary>
        private static string[] DefaultColumnsIdsStandard
        {
            get
            {
                if (defaultColumnsIdsStandard == null)
                {
                    defaultColumnsIdsStandard = new string[] {
                        colIdDate,
                        colIdStart,
                        colIdEnd,
                        colIdFreq,
                        colIdMode,
                        colIdCallsign,
                        colIdCountry,
                        colIdRstSent,
                        colIdRstRcvd,
                        colIdName,
                        colIdQth,
                        colIdFistsMemberNo,
                        colIdFistsCcNo,
                        colIdComment,
                    };
                }

                return defaultColumnsIdsStandard;
            }
        }

        /// <summary>
        /// The alternative G4yvm layout: fifteen column keys, the Standard set plus the My Pwr
        /// column, in a different order with callsign and FISTS numbers ahead of the signal
        /// reports.
        /// </summary>
        private static string[] DefaultColumnsIdsG4yvm
        {
            get
            {
                if (defaultColumnsIdsG4yvm == null)
                {
                    defaultColumnsIdsG4yvm = new string[] {
                        colIdDate,
                        colIdStart,
                        colIdEnd,
                        colIdCallsign,
                        colIdCountry,
                        colIdFistsMemberNo,
                        colIdFistsCcNo,
                        colIdRstSent,
                        colIdRstRcvd,
                        colIdFreq,
                        colIdMode,
                        colIdMyPower,
                        colIdName,
                        colIdQth,
                        colIdComment,
                    };
                }

                return defaultColumnsIdsG4yvm;
            }
        }

        /// <summary>
        /// Cached full path of the internal database file; empty until the LogbookAppPath getter
        /// first builds it.
        /// </summary>
        private static string logbookAppPath = string.Empty;

        /// <summary>
        /// Turns a positional width array into the "Name:width" settings string by pairing widths
        /// with the Standard order. For { 75, 48 } the result is "Date:75,Start:48". A null array,
        /// or one longer than fourteen entries, gives an empty string; a shorter array covers just
        /// the first columns.
        /// </summary>
        public static string UpgradeDefaultColumnWidthsTo_3_0_1(int [] widths)
        {
            StringBuilder sb = new StringBuilder(1024);

            if (widths != null && widths.Length <= DefaultColumnsIdsStandard.Length)
            {
                for (int i = 0; i < widths.Length; i++)
                {
                    // The comma goes before every entry except the first, detected by whether the
                    // builder is still empty; Substring(3) removes the "col" prefix from the key.
                    sb.AppendFormat("{0}{1}:{2}", (sb.Length > 0 ? "," : string.Empty), DefaultColumnsIdsStandard[i].Substring(3), widths[i].ToString());
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// One list column: its enum id (used by the comparer and by the clipboard copy), its key
        /// name, header title, pixel width, alignment and current sort direction. AllColumns holds
        /// shared templates and displayColumns holds Copy() clones, so width and Ascending changes
        /// on a shown column leave the template as it was.
        /// </summary>
        public class QsosColumn
        {
            internal FistsLoggingQsosListColumnId Id;
            internal string Name;
            internal string Title;
            internal int Width;
            internal HorizontalAlignment TextAlign;
            internal bool Ascending;
            internal QsosColumn(FistsLoggingQsosListColumnId id, string name, string title, int width, HorizontalAlignment textAlign, bool ascending)
            {
                Id         = id;
                Name       = name;
                Title      = title;
                Width      = width;
                TextAlign  = textAlign;
                Ascending  = ascending;
            }

            /// <summary>
            /// Field-by-field copy; every field is a value type, an enum or a string, so changes to
            /// the clone do not reach the template.
            /// </summary>
            internal QsosColumn Copy()
            {
                return new QsosColumn(Id, Name, Title, Width, TextAlign, Ascending);
            }
        }

        /// <summary>
        /// Stored in settings as its int value through DefaultQsoFieldOrder and used to choose
        /// between the two default column orders.
        /// </summary>
        public enum ColumnLayout
        {
            Standard,
            G4yvm
        }

        /// <summary>
        /// Actions a host can request through PerformKeyAction; None and any value not handled
        /// there do nothing.
        /// </summary>
        public enum KeyAction
        {
            None,
            NewQso,
            EditQso,
            DeleteQsos,
            SelectAll,
            Copy,
            Find,
            FindNext,
            FindPrevious
        }

        /// <summary>
        /// Columns in the same order as lvwQsos.Columns, which is the order they were added, not
        /// the on-screen order after the user drags headers. List items are built from this list,
        /// and LvwQsos_ColumnClick maps a Columns index straight to the entry here, so both must
        /// stay in step.
        /// </summary>
        private readonly List<QsosColumn> displayColumns     = new List<QsosColumn>(32);
        /// <summary>
        /// The column the list is sorted by, always one of the displayColumns entries once
        /// LoadLayout or ResetColumnLayout has run; its Ascending flag is the live direction that
        /// SaveLayout writes out.
        /// </summary>
        private        QsosColumn         displaySortColumn  = null;

        /// <summary>
        /// Filled on the first read of AllColumns and keyed by column key; a lookup with a key not
        /// registered there throws KeyNotFoundException.
        /// </summary>
        private static readonly SortedDictionary<string, QsosColumn> _allColumns = new SortedDictionary<string, QsosColumn>();
        /// <summary>
        /// Catalogue of every column the list can show, with default titles, widths and alignment,
        /// each starting with Ascending false (descending). A later read finds the dictionary
        /// non-empty and returns it unchanged.
        /// </summary>
        private static                 SortedDictionary<string, QsosColumn>  AllColumns
        {
            get
            {
                if (_allColumns.Count == 0)
                {
                    AddToAllColumns(FistsLoggingQsosListColumnId.Date, colIdDate, "Date", 75, HorizontalAlignment.Left, false);
                    AddToAllColumns(FistsLoggingQsosListColumnId.TimeOn, colIdStart, "Start", 48, HorizontalAlignment.Right, false);
                    AddToAllColumns(FistsLoggingQsosListColumnId.TimeOff, colIdEnd, "End", 48, HorizontalAlignment.Right, false);
                    AddToAllColumns(FistsLoggingQsosListColumnId.Callsign, colIdCallsign, "Callsign", 60, HorizontalAlignment.Left, false);
                    AddToAllColumns(FistsLoggingQsosListColumnId.Band, colIdBand, "Band", 40, HorizontalAlignment.Right, false);
                    AddToAllColumns(FistsLoggingQsosListColumnId.Freq, colIdFreq, "Freq", 55, HorizontalAlignment.Right, false);
                    AddToAllColumns(FistsLoggingQsosListColumnId.Mode, colIdMode, "Mode", 45, HorizontalAlignment.Left, false);
                    AddToAllColumns(FistsLoggingQsosListColumnId.RstSent, colIdRstSent, "Sent", 40, HorizontalAlignment.Left, false);
                    AddToAllColumns(FistsLoggingQsosListColumnId.RstRcvd, colIdRstRcvd, "Rcvd", 42, HorizontalAlignment.Left, false);
                    AddToAllColumns(FistsLoggingQsosListColumnId.Name, colIdName, "Name", 50, HorizontalAlignment.Left, false);
                    AddToAllColumns(FistsLoggingQsosListColumnId.Qth, colIdQth, "QTH", 70, HorizontalAlignment.Left, false);
                    AddToAllColumns(FistsLoggingQsosListColumnId.GridSquare, colIdLocator, "Locator", 56, HorizontalAlignment.Left, false);
                    AddToAllColumns(FistsLoggingQsosListColumnId.TxPwr, colIdMyPower, "My Pwr", 52, HorizontalAlignment.Right, false);
                    AddToAllColumns(FistsLoggingQsosListColumnId.Comment, colIdComment, "Comments", 100, HorizontalAlignment.Left, false);
                    AddToAllColumns(FistsLoggingQsosListColumnId.RxPwr, colIdPowerRcvd, "Pwr Rcvd", 63, HorizontalAlignment.Right, false);
                    AddToAllColumns(FistsLoggingQsosListColumnId.State, colIdState, "State", 61, HorizontalAlignment.Left, false);
                    AddToAllColumns(FistsLoggingQsosListColumnId.StationCallsign, colIdStationCallsign, "Station Callsign", 91, HorizontalAlignment.Left, false);
                    AddToAllColumns(FistsLoggingQsosListColumnId.Srx, colIdSerialRcvd, "Serial Rcvd", 72, HorizontalAlignment.Right, false);
                    AddToAllColumns(FistsLoggingQsosListColumnId.Stx, colIdSerialSent, "Serial Sent", 66, HorizontalAlignment.Right, false);
                    AddToAllColumns(FistsLoggingQsosListColumnId.SrxString, colIdExtraRcvd, "Extra Rcvd", 71, HorizontalAlignment.Left, false);
                    AddToAllColumns(FistsLoggingQsosListColumnId.Age, colIdAge, "Age", 35, HorizontalAlignment.Right, false);
                    AddToAllColumns(FistsLoggingQsosListColumnId.Dxcc, colIdDxcc, "DXCC #", 55, HorizontalAlignment.Right, false);
                    AddToAllColumns(FistsLoggingQsosListColumnId.MyCountry, colIdMyCountry, "My Country", 74, HorizontalAlignment.Left, false);
                    AddToAllColumns(FistsLoggingQsosListColumnId.Operator, colIdOperatorCallsign, "Operator Callsign", 104, HorizontalAlignment.Left, false);
                    AddToAllColumns(FistsLoggingQsosListColumnId.OwnerCallsign, colIdOwnerCallsign, "Owner Callsign", 89, HorizontalAlignment.Left, false);
                    AddToAllColumns(FistsLoggingQsosListColumnId.MyGridSquare, colIdMyLocator, "My Locator", 71, HorizontalAlignment.Left, false);
                    AddToAllColumns(FistsLoggingQsosListColumnId.FistsMemberNo, colIdFistsMemberNo, "FISTS #", 50, HorizontalAlignment.Right, false);
                    AddToAllColumns(FistsLoggingQsosListColumnId.FistsCcNo, colIdFistsCcNo, "CC #", 43, HorizontalAlignment.Right, false);
                    AddToAllColumns(FistsLoggingQsosListColumnId.AlphaNumeric, colIdAlphaNumeric, "Alpha Num", 74, HorizontalAlignment.Left, false);
                    AddToAllColumns(FistsLoggingQsosListColumnId.AreaCode, colIdAreaCode, "Area Code", 69, HorizontalAlignment.Left, false);
                    AddToAllColumns(FistsLoggingQsosListColumnId.MyDxcc, colIdMyDxcc, "My DXCC #", 73, HorizontalAlignment.Right, false);
                    AddToAllColumns(FistsLoggingQsosListColumnId.Country, colIdCountry, "Country", 60, HorizontalAlignment.Left, false);
                    AddToAllColumns(FistsLoggingQsosListColumnId.Distance, colIdDistance, "Distance", 57, HorizontalAlignment.Right, false);
                    AddToAllColumns(FistsLoggingQsosListColumnId.Prefix, colIdPrefix, "Prefix", 46, HorizontalAlignment.Left, false);
                    AddToAllColumns(FistsLoggingQsosListColumnId.QslMsg, colIdQslMsg, "QSL Message", 102, HorizontalAlignment.Left, false);
                    AddToAllColumns(FistsLoggingQsosListColumnId.Duration, colIdDuration, "Duration", 60, HorizontalAlignment.Left, false);
                    AddToAllColumns(FistsLoggingQsosListColumnId.QslRcvd, colIdQslRcvd, "QSL Rcvd", 90, HorizontalAlignment.Left, false);
                    AddToAllColumns(FistsLoggingQsosListColumnId.QslRcvdDate, colIdQslRcvdDate, "QSL Rcvd Date", 92, HorizontalAlignment.Left, false);
                    AddToAllColumns(FistsLoggingQsosListColumnId.QslSent, colIdQslSent, "QSL Sent", 85, HorizontalAlignment.Left, false);
                    AddToAllColumns(FistsLoggingQsosListColumnId.QslSentDate, colIdQslSentDate, "QSL Sent Date", 92, HorizontalAlignment.Left, false);
                    AddToAllColumns(FistsLoggingQsosListColumnId.EqslRcvd, colIdEqslRcvd, "eQSL Rcvd", 134, HorizontalAlignment.Left, false);
                    AddToAllColumns(FistsLoggingQsosListColumnId.EqslRcvdDate, colIdEqslRcvdDate, "eQSL Rcvd Date", 99, HorizontalAlignment.Left, false);
                    AddToAllColumns(FistsLoggingQsosListColumnId.EqslSent, colIdEqslSent, "eQSL Sent", 192, HorizontalAlignment.Left, false);
                    AddToAllColumns(FistsLoggingQsosListColumnId.EqslSentDate, colIdEqslSentDate, "eQSL Sent Date", 94, HorizontalAlignment.Left, false);
                    AddToAllColumns(FistsLoggingQsosListColumnId.MyRadio, colIdMyRadio, "My Radio", 62, HorizontalAlignment.Left, false);
                    AddToAllColumns(FistsLoggingQsosListColumnId.MyAntenna, colIdMyAntenna, "My Antenna", 82, HorizontalAlignment.Left, false);
                    AddToAllColumns(FistsLoggingQsosListColumnId.County, colIdCounty, "County", 55, HorizontalAlignment.Left, false);
                    AddToAllColumns(FistsLoggingQsosListColumnId.Sota, colIdSota, "SOTA", 82, HorizontalAlignment.Left, false);
                    AddToAllColumns(FistsLoggingQsosListColumnId.MySota, colIdMySota, "My SOTA", 82, HorizontalAlignment.Left, false);
                    AddToAllColumns(FistsLoggingQsosListColumnId.QsoComplete, colIdQsoComplete, "QSO Complete", 90, HorizontalAlignment.Left, false);
                    AddToAllColumns(FistsLoggingQsosListColumnId.PropMode, colIdPropMode, "Propagation", 250, HorizontalAlignment.Left, false);
                    AddToAllColumns(FistsLoggingQsosListColumnId.MorseKeyInfo, colIdMorseKeyInfo, "Key Info (their)", 100, HorizontalAlignment.Left, false);
                    AddToAllColumns(FistsLoggingQsosListColumnId.MorseKeyType, colIdMorseKeyType, "Key Type (their)", 100, HorizontalAlignment.Left, false);
                    AddToAllColumns(FistsLoggingQsosListColumnId.MyMorseKeyInfo, colIdMyMorseKeyInfo, "My Key Info", 100, HorizontalAlignment.Left, false);
                    AddToAllColumns(FistsLoggingQsosListColumnId.MyMorseKeyType, colIdMyMorseKeyType, "My Key Type", 100, HorizontalAlignment.Left, false);
                }

                return _allColumns;
            }
        }

        /// <summary>
        /// Dictionary.Add throws on a repeated key, so each column key can be registered once.
        /// </summary>
        private static void AddToAllColumns(FistsLoggingQsosListColumnId id, string name, string title, int width, HorizontalAlignment textAlign, bool ascending)
        {
            _allColumns.Add(name, new QsosColumn(id, name, title, width, textAlign, ascending));
        }
        #endregion

        /// <summary>
        /// Splits a combined rig string at the first '~': the part before is the radio and the rest
        /// the antenna, where later '~' become spaces and double spaces are collapsed in one pass.
        /// "Rig1~Dipole~80m" gives radio "Rig1" and antenna "Dipole 80m"; with no '~' the whole
        /// string is the radio and the antenna is empty. A null rig throws.
        /// </summary>
        public static void ExtractRadioAntennaFromRig(string rig, out string radio, out string antenna)
        {
            int separator = rig.IndexOf('~');
            if (separator == -1)
            {
                radio   = rig;
                antenna = string.Empty;
            }
            else
            {
                radio   = rig.Substring(0, separator);
                antenna = rig.Substring(separator + 1, rig.Length - separator - 1).Replace("~", " ").Replace("  ", " ");
            }

            // Trimming last removes spaces left around the separator, so "Rig1 ~ Dipole" gives
            // "Rig1" and "Dipole".
            radio   = radio.Trim();
            antenna = antenna.Trim();
        }

        #region QSO list management
        /// <summary>
        /// Mirror of the list's selection count, kept by LvwQsos_SelectedIndexChanged;
        /// EnableControls enables Edit for exactly one selected QSO and Delete for one or more.
        /// </summary>
        private int     selectedQsoCount  = 0;
        /// <summary>
        /// The last value passed to EnableControls(bool); the parameterless overload reapplies it,
        /// so a selection change while the control is busy keeps the buttons disabled.
        /// </summary>
        private bool    idle              = false;

        /// <summary>
        /// Rebuilds every list item from DbTable.Table, newest COL_TIME_ON first, with a progress
        /// panel shown over the list. The sorter is detached before items are added and set again
        /// afterwards from displaySortColumn, so LoadLayout or ResetColumnLayout must have set
        /// displayColumns and displaySortColumn first.
        /// </summary>
        private void LoadQsoList()
        {
            // The panel moves onto the top-level SyleRen window so it can appear above the list. It
            // is then centred over this control's parent using the parent and grandparent offsets.
            // If a parent is missing, the panel stays where it was.
            this.pnlLoading.Visible  = false;
            this.pnlLoading.Parent   = this.syleRen;

            try
            {
                int x = this.Parent.Parent.Location.X + this.Parent.Location.X;
                int y = this.Parent.Parent.Location.Y + this.Parent.Location.Y;

                // Centring: with a parent 600 pixels wide and the 168-pixel panel, x gains 300 -
                // 84 = 216 on top of the summed parent and grandparent locations.
                x += this.Parent.Width  / 2 - this.pnlLoading.Width  / 2;
                y += this.Parent.Height / 2 - this.pnlLoading.Height / 2;

                this.pnlLoading.Location = new System.Drawing.Point(x, y);
            }
            catch { }

            this.pnlLoading.BringToFront();

            this.lblLoading.Visible  = true;
            this.pnlLoading.Visible  = true;
            this.pnlLoading.Refresh();

            this.lvwQsos.Items.Clear();
            this.lvwQsos.ListViewItemSorter = null;
            this.selectedQsoCount = 0;

            // The view's order (newest first) is the order items are inserted; the comparer set
            // after the loop then decides what the user sees.
            DataView dv = new DataView(DbTable.Table, string.Empty, "COL_TIME_ON DESC", DataViewRowState.CurrentRows);

            // Read once so every item in this pass uses the same UTC or local display choice.
            bool displayUtc = Utilities.DisplayUtc;

            int count = 0;
            foreach (DataRowView rv in dv)
            {
                LogbookDataSet.LOGBOOKRow row = (LogbookDataSet.LOGBOOKRow)rv.Row;
                Utilities.RemoveNulls(row);

                if ((count++ % numberOfQsosBetweenMessages) == 0)
                {
                    this.lblLoading.Text = @"Loading QSO " + count.ToString() + @"...";
                    // DoEvents lets the label repaint during a long load; it also lets other
                    // queued messages run while the list is half filled.
                    Application.DoEvents();
                }

                this.lvwQsos.Items.Add(new FistsLoggingQsosListViewItem(row, this.displayColumns, displayUtc));
            }

            try
            {
                // A null displaySortColumn throws here; that is logged and shown, and the list
                // keeps the DataView order.
                this.lvwQsos.ListViewItemSorter = new FistsLoggingQsosListViewItemComparer(this.displaySortColumn.Id, this.displaySortColumn.Ascending);
            }
            catch (Exception exc)
            {
                Logger.Log2Box(exc);
            }

            try
            {
                // Errors from focusing or the count labels are swallowed; the finally still hides
                // the panel.
                this.lvwQsos.Focus();
                this.SetLblQsoCount();
            }
            catch { }
            finally
            {
                this.lblLoading.Visible = false;
                this.pnlLoading.Visible = false;
            }
        }

        /// <summary>
        /// Writes the item count to both the label and the toolbar label; called after loads,
        /// inserts and deletions so both labels stay in line with the list.
        /// </summary>
        public void SetLblQsoCount()
        {
            this.lblQsoCount.Text = @"QSOs: " + this.lvwQsos.Items.Count.ToString();
            this.tsLblQsos.Text = @"QSOs: " + this.lvwQsos.Items.Count.ToString();
        }

        /// <summary>
        /// Refreshes each item's cell text in place from its row, using the current DisplayUtc
        /// value, without going back to the database. Does nothing before PopulateQsoList has run.
        /// Controls are disabled during the pass because DoEvents runs every 50 items and would
        /// otherwise let the user act on a half-updated list.
        /// </summary>
        public void RedrawQsoList()
        {
            if (this.initialized)
            {
                try
                {
                    this.EnableControls(false);
                    this.Cursor = Cursors.WaitCursor;

                    bool displayUtc = Utilities.DisplayUtc;

                    int count = 0;
                    foreach (FistsLoggingQsosListViewItem item in this.lvwQsos.Items)
                    {
                        item.Refresh(displayUtc);
                        if ((count++ % 50) == 0) Application.DoEvents();
                    }
                }
                catch (Exception exc)
                {
                    Logger.Log2Box(exc);
                }
                finally
                {
                    this.Cursor = Cursors.Default;
                    this.EnableControls(true);
                }
            }
        }

        /// <summary>
        /// Makes the clicked column the sort column and flips its direction, so the first click on
        /// a column whose Ascending is false sorts it ascending and the next click descending. The
        /// comparer gets the column id from the header's Tag, which every header builder in this
        /// control sets to the QsosColumn Id.
        /// </summary>
        private void LvwQsos_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            try
            {
                ColumnHeader col = this.lvwQsos.Columns[e.Column];

                FistsLoggingQsosListColumnId id = (FistsLoggingQsosListColumnId)col.Tag;

                // e.Column is an index into lvwQsos.Columns, which matches displayColumns by
                // position even after the user has dragged headers to new places.
                this.displaySortColumn = this.displayColumns[e.Column];
                this.displaySortColumn.Ascending = !this.displaySortColumn.Ascending;

                this.lvwQsos.ListViewItemSorter = new FistsLoggingQsosListViewItemComparer(id, this.displayColumns[e.Column].Ascending);
            }
            catch (Exception exc)
            {
                Logger.Log2Box(exc);
            }
        }

        /// <summary>
        /// Keeps selectedQsoCount current and reapplies the Edit and Delete enable rules for the
        /// new selection.
        /// </summary>
        private void LvwQsos_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            try
            {
                this.selectedQsoCount = this.lvwQsos.SelectedItems.Count;
                this.EnableControls();
            }
            catch (Exception exc)
            {
                Logger.Log2Box(exc);
            }
        }

        /// <summary>
        /// Routes through the Edit button; ToolStripItem.PerformClick does nothing for a disabled
        /// item, so a double-click with the button disabled has no effect.
        /// </summary>
        private void LvwQsos_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                this.tsbtnEditQso.PerformClick();
            }
            catch (Exception exc)
            {
                Logger.Log2Box(exc);
            }
        }
        #endregion

        #region Qso delete code
        /// <summary>
        /// Asks for confirmation with No as the default button, then deletes each selected QSO from
        /// the database by primary key; only when exactly one row was affected does it remove the
        /// row from the cached table and the item from the list. A failed QSO gets its own message
        /// naming its callsign and stays in place. Nothing happens when no QSO is selected.
        /// </summary>
        private void DeleteQsos()
        {
            ListView.SelectedListViewItemCollection items = this.lvwQsos.SelectedItems;

            int length = items.Count;

            if (length > 0)
            {
                if (MessageBox.Show(
                        "You have selected " + length.ToString() + " QSO" + (length == 1 ? string.Empty : "s") + " for deletion.\r\n\r\n"
                        + "Are you sure you want to delete " + (length == 1 ? @"it" : @"them") + "?",
                        @"Confirm delete QSO" + (length == 1 ? string.Empty : @"s"),
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2)
                    == DialogResult.Yes)
                    {
                        // The shared adapter's connection is opened once for the whole batch and
                        // closed after the loop.
                        LOGBOOKTableAdapter adapter = DbTable.Adapter;

                        adapter.Connection.Open();

                        foreach (FistsLoggingQsosListViewItem item in items)
                        {
                            try
                            {
                                if (adapter.Delete(item.Row.COL_PRIMARY_KEY) == 1)
                                {
                                    // The cached table is updated by hand because the delete went
                                    // straight to the database through the adapter rather than
                                    // through the table.
                                    DbTable.Table.Rows.Remove(item.Row);
                                    DbTable.Table.AcceptChanges();
                                    this.lvwQsos.Items.Remove(item);
                                }
                                else
                                {
                                    MessageBox.Show(
                                        @"Failed to delete QSO with " + (item.Row.IsCOL_CALLNull() ? @"Unknown" : item.Row.COL_CALL),
                                        @"Failed to delete QSO");
                                }
                            }
                            catch (Exception exc)
                            {
                                Logger.Log2Box(exc);
                            }
                        }

                        adapter.Connection.Close();
                        this.SetLblQsoCount();
                    }
            }
        }
        #endregion Qso delete code

        #region Backup code
        /// <summary>
        /// Builds backupDirectory\logbook_backup_&lt;time&gt;.&lt;extension&gt;, with the time
        /// written as yyyy_MM_dd_HHmmss; two backups made within the same second would share a
        /// name.
        /// </summary>
        private string GetBackupPath(string extension, DateTime time)
        {
            string path = this.loggingSettings.backupDirectory + @"\logbook_backup_" + time.ToString(@"yyyy_MM_dd_HHmmss") + @"." + extension;

            return path;
        }

        /// <summary>
        /// Writes the whole cached logbook, oldest first, as an ADIF .adi file into the backup
        /// directory and reports the path. An empty directory setting falls back to the user's
        /// Documents folder and is written into loggingSettings without a Save here; a directory
        /// that does not exist stops with a message asking the user to choose one.
        /// </summary>
        private void Backup()
        {
            try
            {
                if (string.IsNullOrEmpty(this.loggingSettings.backupDirectory))
                {
                    this.loggingSettings.backupDirectory = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                }

                if (!Directory.Exists(this.loggingSettings.backupDirectory))
                {
                    MessageBox.Show("The backup folder does not exist:  " + this.loggingSettings.backupDirectory
                        + "\r\n\r\n"
                        + "Please click the Settings... button, go to the Logging tab and choose a backup directory.",
                        @"Backup directory does not exists",
                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

                DateTime time = DateTime.Now;

                string filenameAdi  = this.GetBackupPath("adi", time);
                StreamWriter adiWriter  = new StreamWriter(filenameAdi);

                // Adif.Export receives the ADI container type, the writer, the program name and
                // version, the Pure dialect and a DataView of current rows sorted by COL_TIME_ON
                // ascending.
                Adif.Export(
                    AdifContainerType.Adi,
                    adiWriter,
                    string.Empty,
                    this.programName,
                    this.ProgramVersion,
                    Adif.Dialect.Pure,
                    null,
                    new DataView(DbTable.Table, string.Empty, @"COL_TIME_ON ASC", DataViewRowState.CurrentRows)
                );

                MessageBox.Show(
                    "Backup file created successfully." + "\r\n\r\n"
                        + filenameAdi,
                    @"Backup files created successfully",
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (Exception exc)
            {
                // A failure anywhere above, including an unwritable folder, is logged and shown to
                // the user; the control stays usable.
                Logger.Log2(exc);
                MessageBox.Show("Unable to create backup file." + "\r\n\r\n" + exc.Message,
                    @"Unable to create backup file",
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }
        #endregion

        #region Internal logbook database
        /// <summary>
        /// File name shared by the template database in the installation folder and the per-user
        /// copy.
        /// </summary>
        public static string LogbookFileName
        {
            get
            {
                return @"logbook.mdb";
            }
        }

        /// <summary>
        /// Builds the per-user database path once and, on every read, creates the file from the
        /// installed template if it is missing, so the adapters built from this path find a
        /// database unless creation fails (which shows its own message).
        /// </summary>
        public static string LogbookAppPath
        {
            get
            {
                if (logbookAppPath.Length == 0)
                {
                    logbookAppPath = Utilities.ProductNameAppPath + @"\" + QsoLogbook.LogbookFileName;
                }

                if (!File.Exists(logbookAppPath))
                {
                    QsoLogbook.DbTable.CreateInternalLogbookDatabase(logbookAppPath);
                }

                return logbookAppPath;
            }
        }
        #endregion

        #region Public properties
        public Callsign EntrantCallsign
        {
            get { return this.entrantCallsign; }
            set { this.entrantCallsign = value; }
        }

        public string ProgramName
        {
            get { return this.programName; }
            set { this.programName = value; }
        }

        public string ProgramVersion
        {
            get { return this.programVersion; }
            set { this.programVersion = value; }
        }
        #endregion

        #region Enabling and disabling menu items and other controls
        /// <summary>
        /// Records the busy or idle state, then applies it to the list and toolbar.
        /// </summary>
        private void EnableControls(bool idle)
        {
            this.idle = idle;
            this.EnableControls();
        }

        /// <summary>
        /// Edit needs exactly one selected QSO and Delete at least one; the other controls depend
        /// only on idle. The context menu copies several of these states when it opens.
        /// </summary>
        private void EnableControls()
        {
            this.lvwQsos.Enabled         = this.idle;
            this.tssbNewQsos.Enabled     = this.idle;
            this.tsbtnEditQso.Enabled    = this.idle && (this.selectedQsoCount == 1);
            this.tsbtnDeleteQso.Enabled  = this.idle && (this.selectedQsoCount  > 0);
            this.tsbtnBackup.Enabled     = this.idle;
            this.tsbtnExport.Enabled     = this.idle;
            this.tsbtnRestore.Enabled    = this.idle;
            this.tsbtnFind.Enabled       = this.idle;
            this.tsbtnEnterActivity.Enabled = this.idle;

            this.tsbtnAwards.Enabled     = this.idle;
        }

        /// <summary>
        /// Public entry that puts the control into the idle state.
        /// </summary>
        public void Activate()
        {
            this.EnableControls(true);
        }
        #endregion

        #region Qso logging code
        /// <summary>
        /// Opens the one-QSO-per-page dialog on the shared cached table and, after it closes,
        /// inserts the rows it reports as new at index 0 of the list, matching the newest-first
        /// loading order, then updates the count. Errors are logged and shown and the finally
        /// re-enables the controls.
        /// </summary>
        private void NewQsoLogPage()
        {
            try
            {
                this.EnableControls(false);

                NewQso logQso = new NewQso(this.entrantCallsign, QsoLogbook.DbTable.Table);

                logQso.ShowDialog();

                foreach (LogbookDataSet.LOGBOOKRow row in logQso.NewRows)
                {
                    this.lvwQsos.Items.Insert(0, new FistsLoggingQsosListViewItem(row, this.displayColumns, Utilities.DisplayUtc));
                }

                this.SetLblQsoCount();
            }
            catch (Exception exc)
            {
                Logger.Log2Box(exc);
            }
            finally
            {
                try { this.EnableControls(true); } catch { }
            }
        }

        /// <summary>
        /// Opens the editor on the item's row and afterwards refreshes the currently selected item;
        /// through EditQso(), its caller here, that is the same item, because exactly one QSO is
        /// selected.
        /// </summary>
        private void EditQso(FistsLoggingQsosListViewItem lvwItem)
        {
            LogbookDataSet.LOGBOOKRow row = lvwItem.Row;

            NewQso logQso = new NewQso(this.entrantCallsign, QsoLogbook.DbTable.Table, row);

            logQso.ShowDialog();

            FistsLoggingQsosListViewItem item = (FistsLoggingQsosListViewItem)this.lvwQsos.SelectedItems[0];
            item.Refresh(Utilities.DisplayUtc);
        }

        /// <summary>
        /// Does nothing unless exactly one QSO is selected.
        /// </summary>
        private void EditQso()
        {
            if (this.lvwQsos.SelectedItems.Count == 1)
            {
                FistsLoggingQsosListViewItem lvwItem = (FistsLoggingQsosListViewItem)this.lvwQsos.SelectedItems[0];
                this.EditQso(lvwItem);
            }
        }
        #endregion

        #region Populate log listview
        /// <summary>
        /// One-time setup: on the first call it loads the layout and the rows and sets initialized;
        /// later calls do nothing. Exceptions are not caught here, so a failure in LoadLayout or
        /// LoadQsoList reaches the caller with initialized still false, while the finally restores
        /// the cursor and enables the controls either way.
        /// </summary>
        public void PopulateQsoList()
        {
            try
            {
                if (!initialized)
                {
                    this.Cursor = Cursors.WaitCursor;
                    this.EnableControls(false);

                    this.helpProvider.HelpNamespace = Utilities.HelpPath;

                    // On the logbook's first use the saved column string is cleared and the
                    // Standard layout chosen, so LoadLayout builds the Standard defaults.
                    if (LoggingSettings.Default.QsoLogbookFirstUse)
                    {
                        LoggingSettings.Default.QsoLogbookFirstUse         = false;
                        LoggingSettings.Default.Save();

                        LoggingSettings.Default.DefaultQsoFieldOrder = (int)ColumnLayout.Standard;
                        LoggingSettings.Default.LvwQsosColumns       = string.Empty;
                    }

                    // Painting of the list is suspended while headers and rows are built.
                    this.lvwQsos.BeginUpdate();

                    this.LoadLayout();
                    this.LoadQsoList();

                    this.lvwQsos.EndUpdate();

                    initialized = true;
                }
            }
            finally
            {
                this.Cursor = Cursors.Default;
                this.EnableControls(true);
            }
        }
        #endregion

        /// <summary>
        /// Maps a KeyAction to its handler. New QSOs, Select All, Copy and the Find actions call
        /// their code directly; Edit and Delete choose a context-menu item, which the dispatch
        /// below clicks only if it is enabled. None does nothing.
        /// </summary>
        public void PerformKeyAction(KeyAction action)
        {
            object o = null;
            switch (action)
            {
                case KeyAction.NewQso:
                    // The split button's main part goes to the log sheet through
                    // TssbNewQsos_ButtonClick.
                    if (this.tssbNewQsos.Enabled)
                    {
                        this.tssbNewQsos.PerformButtonClick();
                    }
                    break;
                case KeyAction.EditQso:
                    o = this.tsmiEditQso;
                    break;
                case KeyAction.DeleteQsos:
                    o = this.tsmiDeleteQsos;
                    break;
                case KeyAction.SelectAll:
                    this.SelectAllLvwQsos();
                    break;
                case KeyAction.Copy:
                    this.CopyLvwQsosToClipboard();
                    break;
                case KeyAction.Find:
                    this.ShowFindQsosDialog();
                    break;
                case KeyAction.FindNext:
                    this.FindNextInLvwQsos();
                    break;
                case KeyAction.FindPrevious:
                    this.FindPreviousInLvwQsos();
                    break;
            }

            // ToolStripMenuItem derives from ToolStripDropDownItem, so the last branch handles
            // both targets set above.
            Button b;
            ToolStripButton ts;
            ToolStripDropDownItem tsmi;
            if      ((b    = o as Button) != null)
            {
                if (b.Enabled)
                {
                    b.PerformClick();
                }
            }
            else if ((ts   = o as ToolStripButton) != null)
            {
                if (ts.Enabled)
                {
                    ts.PerformClick();
                }
            }
            else if ((tsmi = o as ToolStripDropDownItem) != null)
            {
                if (tsmi.Enabled)
                {
                    tsmi.PerformClick();
                }
            }
        }

        #region Context menu event handlers
        /// <summary>
        /// Copies toolbar states onto the menu items and works out which column, if any, is under
        /// the mouse so Hide Column can name it. When the list is empty, a blank temporary row with
        /// sub-items for the columns is added and the hit point moved 8 pixels down so the hit test
        /// can land on that row; the finally removes the row again.
        /// </summary>
        private void CmsLvwQSOs_Opening(object sender, CancelEventArgs e)
        {
            bool anySelected = this.lvwQsos.SelectedItems.Count > 0;

            this.tsmiNewQsoPage.Enabled            = this.tssbNewQsos.Enabled;

            this.tsmiEditQso.Enabled               = this.tsbtnEditQso.Enabled;

            this.tsmiDeleteQsos.Enabled            = this.tsbtnDeleteQso.Enabled;

            this.tsmiBackup.Enabled                = this.tsbtnBackup.Enabled;

            this.tsmiExport.Enabled                = this.tsbtnExport.Enabled;

            // Copy and the eQSL status change need at least one selected QSO.
            this.tsmiCopy.Enabled                  = anySelected;

            this.tsmiChangeEqslSentStatus.Enabled  = anySelected;

            // Review needs at least one QSO in the list.
            this.tsmiReviewDxccs.Enabled           = this.lvwQsos.Items.Count > 0;

            ColumnHeader header = null;

			bool addedItem = false;
            try
            {
                Point clientPosition = this.lvwQsos.PointToClient(System.Windows.Forms.Cursor.Position);
                if (this.lvwQsos.Items.Count == 0)
                {
                    this.lvwQsos.SuspendLayout();
                    this.lvwQsos.Items.Add("");
                    addedItem = true;

                    for (int i = 0; i < this.lvwQsos.Columns.Count; i++)
                    {
                        this.lvwQsos.Items[0].SubItems.Add(new ListViewItem.ListViewSubItem(this.lvwQsos.Items[0], ""));
                    }

                    clientPosition = new Point(clientPosition.X, clientPosition.Y + 8);
                }

                ListViewHitTestInfo info = this.lvwQsos.HitTest(clientPosition);

                if (info.Item == null)
                {
                    // No QSO
                }
                else
                {
                    int row = this.lvwQsos.Items.IndexOf(info.Item);
                    // SubItems and Columns share indexes, so col picks the header of the column
                    // under the mouse.
                    int col = info.Item.SubItems.IndexOf(info.SubItem);

                    header = this.lvwQsos.Columns[col];
                    string colName = header.Text;
                }
            }
            catch (Exception exc)
            {
                Logger.Log2(exc);
            }
            finally
            {
				try
				{
					if (addedItem)
					{
						this.lvwQsos.Items.RemoveAt(0);
						this.lvwQsos.ResumeLayout();
					}

					this.lvwQsos.ResumeLayout();
				}
				catch (Exception exc)
				{
					Logger.Log2(exc);
				}
			}

			// Hide Column keeps the header in its Tag for TsmiHideColumn_Click; with no header
			// under the mouse the item is disabled and shows a generic title.
			if (header != null)
            {
                this.tsmiHideColumn.Tag  = header;
                this.tsmiHideColumn.Text = "Hide '" + header.Text + "' Column";
                this.tsmiHideColumn.Enabled = true;
            }
            else
            {
                this.tsmiHideColumn.Text = "Hide Column";
                this.tsmiHideColumn.Enabled = false;
            }
        }

        /// <summary>
        /// Win32 imports and list-view message constants; LVM_GETHEADER asks a list view for the
        /// handle of its header control.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern IntPtr SendMessage(IntPtr hwnd, int wMsg, IntPtr wParam, IntPtr lParam);
        private const int LVM_FIRST = 4096;
        private const int LVM_GETHEADER = LVM_FIRST + 31;

        [DllImport("user32.dll")]
        static extern bool GetWindowRect(HandleRef hwnd, out RECT lpRect);

        /// <summary>
        /// Same field layout as the Win32 RECT structure: four ints in left, top, right, bottom
        /// order.
        /// </summary>
        [Serializable]
        public struct RECT
        {
            public int Left, Top, Right, Bottom;
        }
        
        /// <summary>
        /// Disables controls before opening the page dialog; NewQsoLogPage re-enables them in its
        /// own finally.
        /// </summary>
        private void TsmiNewQsoPage_Click(object sender, EventArgs e)
        {
            try
            {
                this.EnableControls(false);
                this.NewQsoLogPage();
            }
            catch (Exception exc)
            {
                Logger.Log2Box(exc);
            }
        }

        /// <summary>
        /// Forwards to the split button, which opens the log sheet.
        /// </summary>
        private void TsmiNewQsoSheet_Click(object sender, EventArgs e)
        {
            this.tssbNewQsos.PerformButtonClick();
        }

        /// <summary>
        /// Controls are disabled while the editor is open and re-enabled in the finally even if
        /// editing throws.
        /// </summary>
        private void TsmiEditQso_Click(object sender, EventArgs e)
        {
            try
            {
                this.EnableControls(false);
                this.EditQso();
            }
            catch (Exception exc)
            {
                Logger.Log2Box(exc);
            }
            finally
            {
                try { this.EnableControls(true); } catch { }
            }
        }

        /// <summary>
        /// The wait cursor and disabled controls cover the confirmation and the database deletes;
        /// both are restored even if DeleteQsos throws.
        /// </summary>
        private void TsmiDeleteQsos_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                this.EnableControls(false);
                this.DeleteQsos();
            }
            catch (Exception exc)
            {
                Logger.Log2Box(exc);
            }
            finally
            {
                try { this.EnableControls(true); this.Cursor = Cursors.Default; } catch { }
            }
        }

        /// <summary>
        /// The context-menu handlers from here on forward to a toolbar button or a helper method,
        /// so each action has one implementation.
        /// </summary>
        private void TsmiBackup_Click(object sender, EventArgs e)
        {
            this.tsbtnBackup.PerformClick();
        }

        private void TsmiExport_Click(object sender, EventArgs e)
        {
            this.tsbtnExport.PerformClick();
        }

        private void TsmiRestore_Click(object sender, EventArgs e)
        {
            this.tsbtnRestore.PerformClick();
        }

        private void TsmiReviewDxccs_Click(object sender, EventArgs e)
        {
            this.ReviewDxccs();
        }

        private void TsmiCopy_Click(object sender, EventArgs e)
        {
            this.CopyLvwQsosToClipboard();
        }

        private void TsmiSelectAll_Click(object sender, EventArgs e)
        {
            this.SelectAllLvwQsos();
        }

        private void TsmiFind_Click(object sender, EventArgs e)
        {
            tsbtnFind.PerformClick();
        }

        /// <summary>
        /// Selects each unselected item one at a time; each change raises SelectedIndexChanged,
        /// which updates selectedQsoCount and the buttons. Focus returns to the list afterwards.
        /// </summary>
        private void SelectAllLvwQsos()
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;

                foreach (ListViewItem item in this.lvwQsos.Items)
                {
                    if (!item.Selected)
                    {
                        item.Selected = true;
                    }
                }
            }
            finally
            {
                this.lvwQsos.Focus();
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Copies the selected QSOs as tab-separated text: a header line of column titles, then one
        /// line per selected item in list order, each ending in CRLF. Date and time columns are
        /// written from the row's COL_TIME_ON and COL_TIME_OFF in fixed formats, UTC or local per
        /// the display setting; other columns use the cell text.
        /// </summary>
        private void CopyLvwQsosToClipboard()
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;

                // Capacity estimate of 256 characters per selected QSO; the builder grows beyond
                // that as needed.
                StringBuilder clipboard = new StringBuilder(this.lvwQsos.SelectedItems.Count * 256);

                bool displayUtc = Utilities.DisplayUtc;
                
                bool first = true;

                // Header tags give the column id for each Columns index, so the row loop can
                // choose the date and time formatting by position.
                FistsLoggingQsosListColumnId[] lvwColumnIds = new FistsLoggingQsosListColumnId[this.lvwQsos.Columns.Count];

                int i = 0;

                // Column headings
                foreach (ColumnHeader col in this.lvwQsos.Columns)
                {
                    if (!first)
                    {
                        clipboard.Append('\t');
                    }
                    else
                    {
                        first = false;
                    }

                    clipboard.Append(col.Text);

                    // Columns are walked in collection order, not on-screen order, so a list whose
                    // headers were dragged still copies in its collection column order, matching
                    // the order of each item's SubItems.
                    lvwColumnIds[i++] = (FistsLoggingQsosListColumnId)col.Tag;
                }

                clipboard.Append("\r\n");

                // Columns
                foreach (FistsLoggingQsosListViewItem item in this.lvwQsos.Items)
                {
                    if (item.Selected)
                    {
                        i = 0;
                        first = true;
                        foreach (ListViewItem.ListViewSubItem subitem in item.SubItems)
                        {
                            if (!first)
                            {
                                clipboard.Append('\t');
                            }
                            else
                            {
                                first = false;
                            }

                            string text = string.Empty;
                            switch (lvwColumnIds[i])
                            {
                                case FistsLoggingQsosListColumnId.Date:
                                    // With local display, a QSO stored at 23:30 copies as the next
                                    // day's date in a zone two hours ahead of UTC, since
                                    // ToLocalTime treats an unspecified-kind time as UTC.
                                    text = displayUtc ? item.Row.COL_TIME_ON.ToString(@"yyyy/MM/dd") : item.Row.COL_TIME_ON.ToLocalTime().ToString(@"yyyy/MM/dd");
                                    break;

                                case FistsLoggingQsosListColumnId.TimeOn:
                                    text = displayUtc ? item.Row.COL_TIME_ON.ToString(@"HH:mm:ss") : item.Row.COL_TIME_ON.ToLocalTime().ToString(@"HH:mm:ss");
                                    break;

                                case FistsLoggingQsosListColumnId.TimeOff:
                                    text = displayUtc ? item.Row.COL_TIME_OFF.ToString(@"HH:mm:ss") : item.Row.COL_TIME_OFF.ToLocalTime().ToString(@"HH:mm:ss");
                                    break;

                                default:
                                    text = subitem.Text;
                                    break;
                            }
                            // Tabs and line breaks inside a value are removed so each QSO stays on
                            // one tab-separated line.
                            clipboard.Append(text.Replace("\t", "").Replace("\r", "").Replace("\n", ""));

                            i++;
                        }

                        clipboard.Append("\r\n");
                    }
                }

                Clipboard.Clear();
                // The text is copied with the data kept after the program exits, retrying twice at
                // 100 ms intervals if the clipboard is busy.
                Clipboard.SetDataObject(clipboard.ToString(), true, 2, 100);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }
        #endregion

        #region Tool strip event handlers
        /// <summary>
        /// Sets the protected DoubleBuffered property through reflection, since it cannot be set
        /// from outside the control's own class; the Find dialog path uses it on the list before
        /// turning owner drawing on.
        /// </summary>
        public static void DoubleBuffer(Control control, bool enable)
        {
            System.Reflection.PropertyInfo prop = control.GetType().GetProperty(@"DoubleBuffered", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            prop.SetValue(control, enable, null);
        }

        /// <summary>
        /// The text the find methods look for; the Load handler seeds it from the saved setting and
        /// the find methods copy it back into the settings object when it differs.
        /// </summary>
        public string searchString = string.Empty;
        /// <summary>
        /// The last match. Find Next starts just after it and Find Previous just before it; null
        /// means start from the first or the last item.
        /// </summary>
        private ListViewItem searchLastItem = null;

        /// <summary>
        /// Created on the first show and reused; ResetFindQsos drops it so the next show builds a
        /// new dialog.
        /// </summary>
        private QsoLogbookFind qsoLogbookFind = null;

        /// <summary>
        /// Creates the modeless Find dialog once, centred on the parent form and clamped to
        /// non-negative coordinates, then shows it. While it is open the list is owner-drawn, so
        /// the selected match stays highlighted in orange when focus is in the dialog;
        /// HideFindQsosDialog turns owner drawing off again.
        /// </summary>
        private void ShowFindQsosDialog()
        {
            if (this.qsoLogbookFind == null)
            {
                this.qsoLogbookFind = new QsoLogbookFind(this, this.searchString);
                DoubleBuffer(this.lvwQsos, true);

                this.qsoLogbookFind.Owner = this.ParentForm;
                this.qsoLogbookFind.StartPosition = FormStartPosition.Manual;

                // Example: parent at left 100 and 900 wide with a 300-wide dialog gives left = 100
                // + (450 - 150) = 400.
                int left = this.ParentForm.Left + (this.ParentForm.Width / 2 - (this.qsoLogbookFind.Width / 2));
                int top  = this.ParentForm.Top + (this.ParentForm.Height / 2 - (this.qsoLogbookFind.Height / 2));
                this.qsoLogbookFind.Left = (left >= 0 ? left : 0);
                this.qsoLogbookFind.Top  = (top >= 0 ? top : 0);
            }

            this.qsoLogbookFind.Visible = true;
            this.lvwQsos.OwnerDraw      = true;
            this.tsbtnFind.Checked      = true;
        }

        /// <summary>
        /// The toolbar Find button is unchecked even when no dialog was created, keeping
        /// TsbtnFind_Click's toggle in step.
        /// </summary>
        public void HideFindQsosDialog()
        {
            if (this.qsoLogbookFind != null)
            {
                this.qsoLogbookFind.Visible = false;
                this.lvwQsos.OwnerDraw      = false;
            }

            this.tsbtnFind.Checked      = false;
        }

        /// <summary>
        /// Makes the next Find Next start from the first item and the next Find Previous from the
        /// last.
        /// </summary>
        public void ResetSearchPosition()
        {
            this.searchLastItem   = null;
        }

        public void ResetFindQsos()
        {
            this.searchLastItem   = null;
            this.qsoLogbookFind   = null;
        }

        /// <summary>
        /// Case-insensitive search forward from the item after the last match, selecting and
        /// scrolling to the first item whose text contains searchString. Returns that item, or null
        /// when no match remains; null also clears the position so the next call starts again from
        /// the top.
        /// </summary>
        public FistsLoggingQsosListViewItem FindNextInLvwQsos()
        {
            string searchText = this.searchString.ToLower();

            if (this.loggingSettings.QsoLogbookFindSearchString != this.searchString)
            {
                this.loggingSettings.QsoLogbookFindSearchString = this.searchString;
            }

            // The selection is cleared first, so after a miss nothing is selected.
            this.lvwQsos.SelectedItems.Clear();

            int startSearch = 0;
            int endSearch   = this.lvwQsos.Items.Count - 1;

            if (this.searchLastItem != null)
            {
                startSearch = this.searchLastItem.Index + 1;
                // With ten items and the last match at index 9, the call returns null at once and
                // clears the position; the following call scans from index 0.
                if (startSearch == this.lvwQsos.Items.Count)
                {
                    this.searchLastItem = null;
                    return null;
                }
            }

            this.searchLastItem = null;
            for (int i = startSearch; i <= endSearch && this.searchLastItem == null; i++)
            {
                ListViewItem item = this.lvwQsos.Items[i];
                {
                    if (ListViewItemContainsText(item, searchText))
                    {
                        this.searchLastItem          = item;
                        this.searchLastItem.Selected = true;
                        this.searchLastItem.EnsureVisible();
                        break;
                    }
                }
            }

            return (FistsLoggingQsosListViewItem)this.searchLastItem;
        }

        /// <summary>
        /// Case-insensitive search backward from the item before the last match, selecting and
        /// scrolling to the first item found. Returns null at the top or when nothing matches,
        /// clearing the position so the next call starts from the last item; an empty list returns
        /// null.
        /// </summary>
        public FistsLoggingQsosListViewItem FindPreviousInLvwQsos()
        {
            string searchText = this.searchString.ToLower();

            if (this.loggingSettings.QsoLogbookFindSearchString != this.searchString)
            {
                this.loggingSettings.QsoLogbookFindSearchString = this.searchString;
            }

            this.lvwQsos.SelectedItems.Clear();

            int startSearch = this.lvwQsos.Items.Count - 1;

            if (this.searchLastItem != null)
            {
                startSearch = this.searchLastItem.Index - 1;
                // A last match at index 0 gives -1 here: the call returns null and the next call
                // wraps to the bottom.
                if (startSearch == -1)
                {
                    this.searchLastItem = null;
                    return null;
                }
            }

            this.searchLastItem = null;
            for (int i = startSearch; i >= 0 && this.searchLastItem == null; i--)
            {
                ListViewItem item = this.lvwQsos.Items[i];
                {
                    if (ListViewItemContainsText(item, searchText))
                    {
                        this.searchLastItem          = item;
                        this.searchLastItem.Selected = true;
                        this.searchLastItem.EnsureVisible();
                        break;
                    }
                }
            }

            return (FistsLoggingQsosListViewItem)this.searchLastItem;
        }

        /// <summary>
        /// Matches when any sub-item's lowercased text contains the search text, which the callers
        /// lowercase once; SubItems includes the item's own text as entry 0, so the first column is
        /// searched too.
        /// </summary>
        private bool ListViewItemContainsText(ListViewItem item, string lowerCaseText)
        {
            bool matched = false;

            foreach (ListViewItem.ListViewSubItem subItem in item.SubItems)
            {
                if (subItem.Text.ToLower().Contains(lowerCaseText))
                {
                    matched = true;
                    break;
                }
            }

            return matched;
        }

        /// <summary>
        /// Stores the columns in on-screen order as "Name:width" pairs without the "col" prefix,
        /// such as "Date:75,Callsign:60", and the sort column as "Name:1" for ascending or "Name:0"
        /// for descending, then saves the settings. Errors, such as a null sort column, are logged
        /// and shown.
        /// </summary>
        private void SaveLayout()
        {
            try
            {
                SortedList<int, ColumnHeader> cols = new SortedList<int, ColumnHeader>(128);
                foreach (ColumnHeader col in this.lvwQsos.Columns)
                {
                    // DisplayIndex values are distinct, so the sorted list's keys come out in
                    // left-to-right screen order and dragged columns keep their new positions.
                    cols.Add(col.DisplayIndex, col);
                }

                StringBuilder sb = new StringBuilder(1024);

                foreach (int key in cols.Keys)
                {
                    ColumnHeader col = cols[key];
                    sb.AppendFormat(@"{0}{1}:{2}", (sb.Length > 0 ? @"," : string.Empty), col.Name.Substring(3), col.Width.ToString());
                }

                this.loggingSettings.LvwQsosColumns  = sb.ToString();

                string sortString = string.Format(@"{0}:{1}", this.displaySortColumn.Name.Substring(3), (this.displaySortColumn.Ascending ? @"1" : @"0"));
                this.loggingSettings.LvwQsosSortColumn = sortString;

                this.loggingSettings.Save();
            }
            catch (Exception exc)
            {
                Logger.Log2Box(exc);
            }
        }

        #region Load layout
        /// <summary>
        /// Immutable title and width pair used by the settings-string upgrades below; Title
        /// receives the first part of a settings entry, the key text after "col".
        /// </summary>
        internal class ColumnItem
        {
            private readonly string title;
            private readonly int width;

            private ColumnItem()
            {
            }

            internal ColumnItem(string title, int width)
            {
                this.title = title;
                this.width = width;
            }

            internal string Title
            {
                get
                {
                    return this.title;
                }
            }

            internal int Width
            {
                get
                {
                    return this.width;
                }
            }
        }

        /// <summary>
        /// Builds displayColumns, the sort column and the list headers from settings, falling back
        /// to defaults at each step, and sets the activity button's default. Runs only before
        /// initialization.
        /// </summary>
        private void LoadLayout()
        {
            if (!this.initialized)
            {
                this.lvwQsos.Columns.Clear();

                string sortColName = string.Empty;
                bool sortAsc = false;
                try
                {
                    if (!string.IsNullOrEmpty(this.loggingSettings.LvwQsosSortColumn))
                    {
                        // Splits "Callsign:1" into the key and the direction flag; a value without
                        // a colon throws IndexOutOfRangeException at sortCols[1], which the catch
                        // turns into the defaults.
                        string[] sortCols  = this.loggingSettings.LvwQsosSortColumn.Split(new char[] { @":".ToCharArray()[0] }, StringSplitOptions.RemoveEmptyEntries);
                        sortColName        = @"col" + sortCols[0];
                        sortAsc            = sortCols[1] == @"1";
                    }
                }
                catch (Exception exc)
                {
                    sortColName        = string.Empty;
                    sortAsc            = false;
                    Logger.Log2Box(exc);
                }

                if (sortColName.Length == 0 
                || !AllColumns.ContainsKey(sortColName))
                {
                    // An empty or unknown sort key falls back to Date with its default direction,
                    // descending.
                    sortColName          = AllColumns[QsoLogbook.colIdDate].Name;
                    sortAsc              = AllColumns[QsoLogbook.colIdDate].Ascending;
                }

                bool columnsLoaded = false;

                if (!string.IsNullOrEmpty(this.loggingSettings.LvwQsosColumns))
                {
                    try
                    {
                        string[] cols = this.loggingSettings.LvwQsosColumns.Split(new char[] { @",".ToCharArray()[0] }, StringSplitOptions.RemoveEmptyEntries);
                        foreach (string col in cols)
                        {
                            string[]  items        = col.Split(new char[] { @":".ToCharArray()[0] }, StringSplitOptions.RemoveEmptyEntries);
                            // An entry with a width of 0 or less is skipped; an unknown key throws
                            // KeyNotFoundException from AllColumns and a bad number throws from
                            // int.Parse, both handled below.
                            string colName  = @"col" + items[0];
                            int    colWidth = int.Parse(items[1]);
                            if (colWidth > 0 && !string.IsNullOrEmpty(colName))
                            {
                                QsosColumn column = AllColumns[colName].Copy();
                                column.Width = colWidth;

                                this.displayColumns.Add(column);

                                // The saved direction is applied only when the sort column is
                                // among the columns loaded.
                                if (column.Name == sortColName)
                                {
                                    this.displaySortColumn           = column;
                                    this.displaySortColumn.Ascending = sortAsc;
                                }
                            }
                        }

                        // Set only when every entry parsed, so a single bad entry sends the whole
                        // layout to the defaults.
                        columnsLoaded = true;
                    }
                    catch (Exception exc)
                    {
                        // Partial results are cleared so the default layout below starts from an
                        // empty list.
                        this.displayColumns.Clear();
                        this.displaySortColumn = null;
                        Logger.Log2Box(exc);
                    }
                }

                if (!columnsLoaded)
                {
                    // Any stored value other than the G4yvm number selects the Standard layout.
                    ColumnLayout columnLayout = this.loggingSettings.DefaultQsoFieldOrder == (int)ColumnLayout.G4yvm ? ColumnLayout.G4yvm : ColumnLayout.Standard;
                    string[] colIds           = (columnLayout == ColumnLayout.G4yvm) ? DefaultColumnsIdsG4yvm : DefaultColumnsIdsStandard;

                    foreach (string id in colIds)
                    {
                        displayColumns.Add(AllColumns[id].Copy());
                    }
                }

                // With a default layout, or a saved sort column not among those loaded, the first
                // shown column becomes the sort column with its default direction.
                if (this.displaySortColumn == null
                || !AllColumns.ContainsKey(this.displaySortColumn.Name))
                {
                    this.displaySortColumn           = this.displayColumns[0];
                }

                foreach (QsosColumn column in this.displayColumns)
                {
                    ColumnHeader colHdr = new ColumnHeader();
                    colHdr.Name      = column.Name;
                    colHdr.Text      = column.Title;
                    colHdr.Width     = column.Width;
                    colHdr.TextAlign = column.TextAlign;
                    // The column id is kept in Tag for the comparer, the clipboard copy and
                    // LvwQsos_ColumnClick.
                    colHdr.Tag       = column.Id;

                    this.lvwQsos.Columns.Add (colHdr);
                }

                // Chooses what the activity split button's main part enters: the FISTS Ladder for
                // current members, otherwise the EuCW activity; in ToolStrip text "&&" shows as a
                // single "&".
                if (entrantCallsign.IsCurrentFistsMember)
                {
                    this.tsbtnEnterActivity.Text = @"Enter FISTS Ladder";
                    this.tsbtnEnterActivityKey = @"FistsLadder";
                }
                else
                {
                    this.tsbtnEnterActivity.Text = @"Enter EuCW Snakes && Ladders";
                    this.tsbtnEnterActivityKey = @"EucwSnakesAndLadders";
                }
            }
        }

        /// <summary>
        /// Runs the two 4.6.0 settings upgrades in order and logs the column string before and
        /// after. Each step's errors are logged on their own, so a failure in the country step does
        /// not stop the width step.
        /// </summary>
        internal void Upgrade_4_6_0()
        {
            Logger.Log(FISTSLogConv.UpgradeMethodName, @"LvwQsosColumns before: " + (this.loggingSettings.LvwQsosColumns ?? @"[null]"));

            try
            {
                this.UpgradeCountryColumn_4_6_0();
            }
            catch (Exception exc)
            {
                Logger.Log2(exc);
            }

            try
            {
                this.UpgradeStartEndColumnWidths_4_6_0();
            }
            catch (Exception exc)
            {
                Logger.Log2(exc);
            }

            Logger.Log(FISTSLogConv.UpgradeMethodName, @"LvwQsosColumns after:  " + (this.loggingSettings.LvwQsosColumns ?? @"[null]"));
        }

        /// <summary>
        /// Inserts a Country column right after Callsign in the saved column string when no Country
        /// entry is present, then widens the saved main window by the Country default width of 60
        /// so existing columns keep their room. "Date:75,Callsign:60,Name:50" becomes
        /// "Date:75,Callsign:60,Country:60,Name:50", and a saved width of 800 becomes 860.
        /// </summary>
        internal void UpgradeCountryColumn_4_6_0()
        {
            QuavaVan.Properties.Settings applicationSettings = QuavaVan.Properties.Settings.Default;
            QuavaVan.QsoLogging.LoggingSettings settings = QsoLogging.LoggingSettings.Default;

            List<ColumnItem> itemsCurrent = new List<ColumnItem>(256);
            bool countryColumnPresent = false;
            QsosColumn callsignColumn = AllColumns[colIdCallsign];
            QsosColumn countryColumn  = AllColumns[colIdCountry];

            string lvwQsosColumns = settings.LvwQsosColumns;
            if (!string.IsNullOrEmpty(lvwQsosColumns))
            {
                string[] cols = lvwQsosColumns.Split(new char[] { @",".ToCharArray()[0] }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string col in cols)
                {
                    // A malformed entry throws here and ends the step before anything is written,
                    // leaving the settings as they were; Upgrade_4_6_0 logs it.
                    string[] items    = col.Split(new char[] { @":".ToCharArray()[0] }, StringSplitOptions.RemoveEmptyEntries);
                    string title      = items[0];
                    int    colWidth   = int.Parse(items[1]);
                    if (colWidth > 0 && !string.IsNullOrEmpty(title))
                    {
                        itemsCurrent.Add(new ColumnItem(title, colWidth));

                        if (title == countryColumn.Title)
                        {
                            countryColumnPresent = true;
                        }
                    }
                    else
                    {
                        // Entries with a width of 0 or less are logged and left out of the
                        // rewritten string.
                        Logger.Log(@"QsoLogbook.UpgradeCountryColumn_4_6_0", string.Format("Invalid column: Name: {0}, Width {1}", title, colWidth));
                    }
                }
            }

            if (!countryColumnPresent)
            {
                List<ColumnItem> itemsNew = new List<ColumnItem>(256);
                ColumnItem countryColumnItem = new ColumnItem(countryColumn.Title, countryColumn.Width);
                bool countryColumnAdded   = false;
                foreach (ColumnItem itemCurrent in itemsCurrent)
                {
                    itemsNew.Add(itemCurrent);
                    if (itemCurrent.Title == callsignColumn.Title)
                    {
                        itemsNew.Add(countryColumnItem);
                        countryColumnAdded = true;
                    }
                }
                if (!countryColumnAdded)
                {
                    // Without a Callsign entry, inserting Country and then Callsign at index 0
                    // leaves Callsign first and Country second.
                    itemsNew.Insert(0, countryColumnItem);
                    itemsNew.Insert(0, new ColumnItem(callsignColumn.Title, callsignColumn.Width));
                }

                StringBuilder sb = new StringBuilder(2048);
                foreach (ColumnItem itemNew in itemsNew)
                {
                    sb.Append(string.Format("{0}:{1},", itemNew.Title, itemNew.Width));
                }
                // Drops the comma appended after the last entry; itemsNew is never empty here
                // because the Country entry was added.
                sb.Length -= 1;

                settings.LvwQsosColumns = sb.ToString();

                Size size = applicationSettings.QuavaVanSize;
                // The window size is changed only when one has been saved with both dimensions
                // positive; the host window three parents up is resized at once as well.
                if (size.Width > 0 && size.Height > 0)
                {
                    size = new Size(size.Width + countryColumn.Width, size.Height);
                    applicationSettings.QuavaVanSize = size;
                    applicationSettings.Save();
                    ((FISTSLogConv)this.Parent.Parent.Parent).Size = size;
                }

                settings.Save();
            }
        }

        /// <summary>
        /// Raises saved Start and End widths below the Start default of 48 to 48 and rewrites the
        /// column string, dropping entries with a non-positive width. "Start:40,End:52" becomes
        /// "Start:48,End:52". An empty setting is left untouched.
        /// </summary>
        internal void UpgradeStartEndColumnWidths_4_6_0()
        {
            QuavaVan.QsoLogging.LoggingSettings settings = QsoLogging.LoggingSettings.Default;

            List<ColumnItem> itemsCurrent = new List<ColumnItem>(256);
            string startColumnTitle = AllColumns[colIdStart].Title;
            string endColumnTitle   = AllColumns[colIdEnd].Title;
            int    minColWidth      = AllColumns[colIdStart].Width;

            string lvwQsosColumns = settings.LvwQsosColumns;
            if (!string.IsNullOrEmpty(lvwQsosColumns))
            {
                string[] cols = lvwQsosColumns.Split(new char[] { @",".ToCharArray()[0] }, StringSplitOptions.RemoveEmptyEntries);
                bool changed = false;
                foreach (string col in cols)
                {
                    string[] items    = col.Split(new char[] { @":".ToCharArray()[0] }, StringSplitOptions.RemoveEmptyEntries);
                    string title      = items[0];
                    int    colWidth   = int.Parse(items[1]);
                    if (colWidth > 0 && !string.IsNullOrEmpty(title))
                    { 
                        // Both columns are compared against the Start default, which equals the
                        // End default of 48.
                        if ((title == startColumnTitle || title == endColumnTitle) && colWidth < minColWidth)
                        {
                            changed = true;
                            Logger.Log(FISTSLogConv.UpgradeMethodName, string.Format(@"QsoLogBook: Increased {0} column width from {1} to {2}", title, colWidth, minColWidth));
                            colWidth = minColWidth;
                        }
                        itemsCurrent.Add(new ColumnItem(title, colWidth));
                    }
                    else
                    {
                        Logger.Log(@"QsoLogbook.UpgradeStartEndColumnWidths_4_6_0", string.Format("Invalid column: Name: {0}, Width {1}", title, colWidth));
                    }
                }
                if (!changed)
                {
                    Logger.Log(FISTSLogConv.UpgradeMethodName, @"lvwQsosColumns did not contain Start or End");
                }

                StringBuilder sb = new StringBuilder(2048);
                foreach (ColumnItem item in itemsCurrent)
                {
                    sb.Append(string.Format("{0}:{1},", item.Title, item.Width));
                }
                sb.Length -= 1;

                settings.LvwQsosColumns = sb.ToString();

                settings.Save();
            }
        }

        /// <summary>
        /// Replaces the saved column list outright with the Standard order plus a State column
        /// after QTH, all at default widths, and sets the saved window width to 890 while keeping
        /// its height. Neither settings object is saved in this method.
        /// </summary>
        internal static void UpgradeStateColumn_4_8_7_EVNENIA()
        {
            string methodName = FISTSLogConv.UpgradeMethodName;
            QuavaVan.Properties.Settings   applicationSettings = QuavaVan.Properties.Settings.Default;
            QuavaVan.QsoLogging.LoggingSettings settings       = QsoLogging.LoggingSettings.Default;

            Logger.Log(methodName, @"LvwQsosColumns before:       " + (settings.LvwQsosColumns ?? @"[null]"));
            settings.LvwQsosColumns = @"Date:75,Start:48,End:48,Freq:55,Mode:45,Callsign:60,Country:60,RstSent:40,RstRcvd:42,Name:50,Qth:70,State:61,FistsMemberNo:50,FistsCcNo:43,Comment:100";
            Logger.Log(methodName, @"LvwQsosColumns after:        " + (settings.LvwQsosColumns ?? @"[null]"));

            Logger.Log(methodName, string.Format("QuavaVanSize before:{0}", applicationSettings.QuavaVanSize));
            applicationSettings.QuavaVanSize = new Size(890, applicationSettings.QuavaVanSize.Height);
            Logger.Log(methodName, string.Format("QuavaVanSize after: {0}", applicationSettings.QuavaVanSize));
        }
        #endregion

        /// <summary>
        /// Replaces the shown columns with the chosen default set at default widths, makes the
        /// first column (Date) the sort column, descending, reloads every row so cells match the
        /// new columns, asks the host window to resize for the layout and saves the choice. The
        /// saved column string itself is rewritten on the next SaveLayout.
        /// </summary>
        public void ResetColumnLayout(ColumnLayout columnLayout)
        {
            if (this.initialized)
            {
                try
                {
                    this.lblLoading.Visible = true;
                    this.pnlLoading.Visible = true;
                    this.lvwQsos.BeginUpdate();

                    // ListView.Clear removes the headers as well as the items.
                    this.lvwQsos.Clear();
                    displayColumns.Clear();

                    string[] colIds = (columnLayout == ColumnLayout.Standard) ? DefaultColumnsIdsStandard : DefaultColumnsIdsG4yvm;
                    foreach (string id in colIds)
                    {
                        // The template from AllColumns is read for the header; displayColumns gets
                        // a copy, so later width or direction changes on the shown column do not
                        // alter the template.
                        QsosColumn column = AllColumns[id];

                        displayColumns.Add(AllColumns[column.Name].Copy());

                        ColumnHeader colHdr = new ColumnHeader();
                        colHdr.Name      = column.Name;
                        colHdr.Text      = column.Title;
                        colHdr.Width     = column.Width;
                        colHdr.TextAlign = column.TextAlign;
                        colHdr.Tag       = column.Id;

                        this.lvwQsos.Columns.Add (colHdr);
                    }

                    this.displaySortColumn = displayColumns[0];

                    this.LoadQsoList();

                    this.lvwQsos.EndUpdate();

                    try
                    {
                        // Resize errors are ignored so the layout choice is still saved.
                        this.syleRen.ResetSize(columnLayout);
                    }
                    catch { }

                    this.loggingSettings.DefaultQsoFieldOrder = (int)columnLayout;
                    this.loggingSettings.Save();
                }
                catch (Exception exc)
                {
                    Logger.Log2Box(exc);
                }
                finally
                {
                    this.lblLoading.Visible = false;
                    this.pnlLoading.Visible = false;
                    this.lvwQsos.EndUpdate();
                }
            }
        }
        #endregion

        #region Form events
        /// <summary>
        /// Load-time setup: finds the host window, hides the filter strip, restores the saved
        /// search text, builds the string formats and text offsets used for owner drawing, and may
        /// show the Morse-key notice. The notice appears on each load until the user answers No,
        /// which saves the flag that stops it.
        /// </summary>
        private void QsoLogging_Load(object sender, EventArgs e)
        {
            try
            {
                // Skipped in the designer, which has no SyleRen three levels up.
                if (!this.DesignMode)
                {
                    // The control sits three levels below FISTSLogConv. This reference is used for the
                    // loading panel and for the activity and awards calls.
                    this.syleRen = (FISTSLogConv)Parent.Parent.Parent;

                    // Index 0 is "None"; setting it raises SelectedIndexChanged, whose handler
                    // disables the callsign filter fields and also calls EnableControls(true).
                    this.tsFilterCboFilterBy.SelectedIndex = 0;

                    // ShowPnlBar(false) puts the list at the top and grows it by the strip's
                    // height, taking the space the strip occupies in the designer layout.
                    this.ShowPnlBar(false);

                    this.searchString = this.loggingSettings.QsoLogbookFindSearchString;

                    this.sfLeft   = new StringFormat();
                    this.sfLeft.Alignment     = StringAlignment.Near;
                    this.sfLeft.Trimming      = StringTrimming.EllipsisCharacter;
                    this.sfLeft.LineAlignment = StringAlignment.Center;

                    this.sfRight  = new StringFormat();
                    this.sfRight.Alignment     = StringAlignment.Far;
                    this.sfRight.Trimming      = StringTrimming.EllipsisCharacter;
                    this.sfRight.LineAlignment = StringAlignment.Center;

                    if (Utilities.WindowsVersionNumber <= Utilities.WindowsVersion.WindowsXP)
                    {
                        this.listViewItemXOffsetLeft  =  4;
                        this.listViewItemXOffsetRight = -4;
                        this.listViewItemYOffset      =  0;
                    }
                    else
                    {
                        this.listViewItemXOffsetLeft  =  4;
                        this.listViewItemXOffsetRight = -4;
                        this.listViewItemYOffset      =  0;
                    }

                    if (!this.loggingSettings.MorseKeyTypeIntroductionShown)
                    {
                        Logger.Log2(@"Showing Morse Key Introduction message box");

                        DialogResult result = MessageBox.Show(
                            "You can now log any of these items:\r\n\r\n"
                            + "    - The type of Morse key you are using.\r\n"
                            + "    - A description of your Morse key.\r\n"
                            + "    - The type of Morse key your QSO partner is using.\r\n"
                            + "    - A description of their Morse key.\r\n\r\n"
                            + "You can show or hide them on the “Logging” tab’s QSO list and\r\n"
                            + "on the “Log New QSOs” windows.\r\n\r\n"
                            + "Show this information again next time you use the program?",
                            @"Logging Morse Key Types",
                            MessageBoxButtons.YesNo);

                        if (result == DialogResult.No)
                        {
                            this.loggingSettings.MorseKeyTypeIntroductionShown = true;
                            this.loggingSettings.Save();
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                Logger.Log2Box(exc);
            }
        }

        /// <summary>
        /// Saves the layout only when the list was populated, so a logbook that was never opened
        /// does not overwrite the saved columns with an empty layout and a null sort column.
        /// </summary>
        public void FormClosed()
        {
            if (this.initialized)
            {
                SaveLayout();
            }
        }

        /// <summary>
        /// Shows the filter strip; the finally restores the cursor and enables the controls.
        /// </summary>
        private void BtnMore_Click(object sender, EventArgs e)
        {
            try
            {
                this.ShowPnlBar(true);
            }
            catch (Exception exc)
            {
                Logger.Log2Box(exc);
            }
            finally
            {
                try { this.Cursor = Cursors.Default; this.EnableControls(true); } catch { }
            }
        }

        /// <summary>
        /// Shows or hides the filter strip above the list, moving the list's top edge and changing
        /// its height by the strip's height so the bottom edge stays put. The height change is
        /// relative, so the list stays the right size only while calls alternate between true and
        /// false.
        /// </summary>
        private void ShowPnlBar(bool visible)
        {
            if (visible)
            {
                this.lvwQsos.Top = this.tsFilter.Height + 0;
                this.lvwQsos.Height -= this.tsFilter.Height + 0;
            }
            else
            {
                this.lvwQsos.Top = 0;
                this.lvwQsos.Height += this.tsFilter.Height + 0;
            }

            this.tsFilter.Visible = visible;
        }
        #endregion

        /// <summary>
        /// The split button's main part opens the log sheet; errors are logged without a message
        /// box.
        /// </summary>
        private void TssbNewQsos_ButtonClick(object sender, EventArgs e)
        {
            try
            {
                this.tsTsmiLogSheet.PerformClick();
            }
            catch (Exception exc)
            {
                Logger.Log2(exc);
            }
        }

        /// <summary>
        /// Opens the multi-QSO sheet on the shared cached table and inserts the rows it reports as
        /// new at index 0 of the list, then updates the count. Controls are disabled while the
        /// sheet is open and re-enabled in the finally.
        /// </summary>
        private void TsTsmiLogSheet_Click(object sender, EventArgs e)
        {
            try
            {
                this.EnableControls(false);

                NewQsoSheet logSheet = new NewQsoSheet(this.entrantCallsign, QsoLogbook.DbTable.Table);

                logSheet.ShowDialog();

                foreach (LogbookDataSet.LOGBOOKRow row in logSheet.NewRows)
                {
                    this.lvwQsos.Items.Insert(0, new FistsLoggingQsosListViewItem(row, this.displayColumns, Utilities.DisplayUtc));
                }

                this.SetLblQsoCount();
            }
            catch (Exception exc)
            {
                Logger.Log2Box(exc);
            }
            finally
            {
                try { this.EnableControls(true); } catch { }
            }
        }

        /// <summary>
        /// Same flow as TsmiNewQsoPage_Click, reached from the split button's drop-down.
        /// </summary>
        private void TsTsmiLogPage_Click(object sender, EventArgs e)
        {
            try
            {
                this.EnableControls(false);
                this.NewQsoLogPage();
            }
            catch (Exception exc)
            {
                Logger.Log2Box(exc);
            }
            finally
            {
                try { this.EnableControls(true); } catch { }
            }
        }

        /// <summary>
        /// Controls are disabled while the editor is open and re-enabled in the finally even if
        /// editing throws.
        /// </summary>
        private void TsbtnEditQso_Click(object sender, EventArgs e)
        {
            try
            {
                this.EnableControls(false);
                this.EditQso();
            }
            catch (Exception exc)
            {
                Logger.Log2Box(exc);
            }
            finally
            {
                try { this.EnableControls(true); } catch { }
            }
        }

        /// <summary>
        /// The wait cursor and disabled controls cover the confirmation and the deletes; both are
        /// restored even if DeleteQsos throws.
        /// </summary>
        private void TsbtnDeleteQso_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                this.EnableControls(false);
                this.DeleteQsos();
            }
            catch (Exception exc)
            {
                Logger.Log2Box(exc);
            }
            finally
            {
                try { this.EnableControls(true); this.Cursor = Cursors.Default; } catch { }
            }
        }

        /// <summary>
        /// Controls are disabled while the backup runs; Backup reports its own errors, so the outer
        /// catch sees only failures before it starts.
        /// </summary>
        private void TsbtnBackup_Click(object sender, EventArgs e)
        {
            try
            {
                this.EnableControls(false);
                this.Backup();
            }
            catch (Exception exc)
            {
                Logger.Log2Box(exc);
            }
            finally
            {
                try { this.EnableControls(true); } catch { }
            }
        }

        /// <summary>
        /// Opens the export dialog with the whole cached table oldest first; the list's items are
        /// passed only when something is selected, and null otherwise.
        /// </summary>
        private void TsbtnExport_Click(object sender, EventArgs e)
        {
            try
            {
                this.EnableControls(false);

                ExportQsos2 frmExportQsos = new ExportQsos2(
                    this.programName,
                    this.programVersion,
                    this.lvwQsos.SelectedItems.Count == 0 ? null : this.lvwQsos.Items,
                    new DataView(DbTable.Table, string.Empty, @"COL_TIME_ON ASC", DataViewRowState.CurrentRows)
                    );

                frmExportQsos.ShowDialog();
            }
            catch (Exception exc)
            {
                Logger.Log2Box(exc);
            }
            finally
            {
                try { this.EnableControls(true); } catch { }
            }
        }

        /// <summary>
        /// Reloads the list from the cached table only when the restore dialog reports that QSOs
        /// were restored.
        /// </summary>
        private void TsbtnRestore_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;

                this.EnableControls(false);

                RestoreQsosFromBackup frmRestoreQsos = new RestoreQsosFromBackup();
                frmRestoreQsos.ShowDialog();

                if (frmRestoreQsos.RestoredQsos)
                {
                    this.lvwQsos.BeginUpdate();
                    this.LoadQsoList();
                    this.lvwQsos.EndUpdate();
                }
            }
            catch (Exception exc)
            {
                Logger.Log2Box(exc);
            }
            finally
            {
                try { this.Cursor = Cursors.Default; this.EnableControls(true); } catch { }
            }
        }

        private void TsmiEqslUploadQsos_Click(object sender, EventArgs e)
        {
            try
            {
            }
            catch (Exception exc)
            {
                Logger.Log2Box(exc);
            }
        }

        /// <summary>
        /// Applies one eQSL-sent status and date to each selected QSO, writing a row to the
        /// database only when either value differs, then accepting the change and refreshing its
        /// list item. A failure is reported for that QSO and the rest continue; the connection is
        /// opened once around the loop.
        /// </summary>
        private void TsmiChangeEqslStatus_Click(object sender, EventArgs e)
        {
            try
            {
                EqslSentSetStatus frm = new EqslSentSetStatus();
                frm.QsoCount = this.lvwQsos.SelectedItems.Count;

                if (frm.ShowDialog(this) == DialogResult.OK)
                {
                    string   status   = frm.EqslSentStatus;
                    DateTime dateTime = frm.EqslSentDateUtc;

                    ListView.SelectedListViewItemCollection items = this.lvwQsos.SelectedItems;

                    LOGBOOKTableAdapter adapter = QsoLogbook.DbTable.Adapter;

                    adapter.Connection.Open();

                    foreach (FistsLoggingQsosListViewItem item in items)
                    {
                        try
                        {
                            if (item.Row.COL_EQSL_QSL_SENT != status
                            || item.Row.COL_EQSL_QSLSDATE  != dateTime)
                            {
                                item.Row.COL_EQSL_QSL_SENT = status;
                                item.Row.COL_EQSL_QSLSDATE = dateTime;

                                adapter.Update(item.Row);
                                // AcceptChanges marks the row unchanged so a later update through
                                // the shared adapter does not write it again.
                                item.Row.AcceptChanges();

                                item.Refresh(Utilities.DisplayUtc);
                            }
                        }
                        catch (Exception exc)
                        {
                            Logger.Log2Box(exc);
                        }
                    }

                    adapter.Connection.Close();
                }
            }
            catch (Exception exc)
            {
               Logger.Log2Box(exc);
            }
        }

        /// <summary>
        /// Repaints the toolbar item when its enabled state changes.
        /// </summary>
        private void TssbNewQsos_EnabledChanged(object sender, EventArgs e)
        {
            ((ToolStripItem)sender).Invalidate();
        }

        /// <summary>
        /// Repaints the toolbar item when its enabled state changes.
        /// </summary>
        private void TsbtnEditQso_EnabledChanged(object sender, EventArgs e)
        {
System.Diagnostics.Debug.WriteLine(@"Invalidate " + ((ToolStripItem)sender).Enabled.ToString());
            ((ToolStripItem)sender).Invalidate();
        }

        /// <summary>
        /// Toggles a column from the Show or Hide Columns submenu by matching the menu text against
        /// column titles: checking appends a copy of that column at the right end with its default
        /// width, and unchecking removes the shown column with that title. Every item is then
        /// refreshed so its sub-items match the new columns.
        /// </summary>
        private void TsmiLvwQsosShowColumnMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                this.lblLoading.Visible = true;
                this.pnlLoading.Visible = true;
                this.Cursor = Cursors.WaitCursor;
                this.EnableControls(false);
                this.Refresh();
                this.lvwQsos.BeginUpdate();

                ToolStripMenuItem menu = (ToolStripMenuItem)sender;
                // The new Checked value decides between adding and removing the column.
                menu.Checked = !menu.Checked;

                if (menu.Checked)
                {
                    this.lblLoading.Text = "Adding column '" + menu.Text + "'...";
                    Application.DoEvents();

                    // AllColumns is searched by title, so the menu text must equal a column's
                    // Title exactly.
                    foreach (QsosColumn column in AllColumns.Values)
                    {
                        if (column.Title == menu.Text)
                        {

                            this.displayColumns.Add(column.Copy());

                            ColumnHeader colHdr = new ColumnHeader();
                            colHdr.Name      = column.Name;
                            colHdr.Text      = column.Title;
                            colHdr.Width     = column.Width;
                            colHdr.TextAlign = column.TextAlign;
                            colHdr.Tag       = column.Id;

                            this.lvwQsos.Columns.Add (colHdr);

                            break;
                        }
                    }
                }
                else
                {
                    // The last remaining column is never removed; the check mark is recomputed the
                    // next time the submenu opens.
                    if (this.displayColumns.Count == 1)
                    {
                        return;
                    }

                    this.lblLoading.Text = "Removing column '" + menu.Text + "'...";
                    Application.DoEvents();

                    for (int i = 0; i < this.displayColumns.Count; i++)
                    {
                        QsosColumn column = this.displayColumns[i];
                        if (column.Title == menu.Text)
                        {
                            this.displayColumns.Remove(column);

                            // Columns[string] looks a header up by its Name, which is the column
                            // key.
                            ColumnHeader colHdr = this.lvwQsos.Columns[column.Name];
                            this.lvwQsos.Columns.Remove(colHdr);

                            break;
                        }
                    }
                }

                bool displayUtc = Utilities.DisplayUtc;

                int count = 0;
                this.lblLoading.Visible = true;
                this.pnlLoading.Visible = true;
                foreach (FistsLoggingQsosListViewItem item in this.lvwQsos.Items)
                {
                    // Progress is shown every numberOfQsosBetweenMessages items while the cells
                    // are rebuilt.
                    if ((count++ % numberOfQsosBetweenMessages) == 0)
                    {
                        this.lblLoading.Text = "Loading QSO " + count.ToString() + "...";
                        Application.DoEvents();
                        this.pnlLoading.Refresh();
                    }

                    item.Refresh(displayUtc);
                }
            }
            catch (Exception exc)
            {
                Logger.Log2Box(exc);
            }
            finally
            {
                try
                {
                    this.lvwQsos.EndUpdate();
                    this.lblLoading.Visible = false;
                    this.pnlLoading.Visible = false;
                    this.EnableControls(true);
                    this.Cursor = Cursors.Default;
                }
                catch { }
            }
        }

        /// <summary>
        /// Removes the column whose header the context-menu Opening handler stored in
        /// tsmiHideColumn.Tag, matching displayColumns by title, and refreshes every item. Refused
        /// when only one column is shown.
        /// </summary>
        private void TsmiHideColumn_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.displayColumns.Count == 1)
                {
                    return;
                }

                this.lblLoading.Visible = true;
                this.pnlLoading.Visible = true;
                this.Cursor = Cursors.WaitCursor;
                this.EnableControls(false);
                this.Refresh();
                this.lvwQsos.BeginUpdate();

                // The header was recorded when the menu opened, so this is the column under the
                // mouse at that moment.
                string title = ((ColumnHeader)this.tsmiHideColumn.Tag).Text;

                this.lblLoading.Text = "Removing column '" + title + "'...";
                Application.DoEvents();

                for (int i = 0; i < this.displayColumns.Count; i++)
                {
                    QsosColumn column = this.displayColumns[i];
                    if (column.Title == title)
                    {
                        this.displayColumns.Remove(column);

                        ColumnHeader colHdr = this.lvwQsos.Columns[column.Name];
                        this.lvwQsos.Columns.Remove(colHdr);

                        break;
                    }
                }

                bool displayUtc = Utilities.DisplayUtc;

                int count = 0;
                this.lblLoading.Visible = true;
                this.pnlLoading.Visible = true;
                foreach (FistsLoggingQsosListViewItem item in this.lvwQsos.Items)
                {
                    if ((count++ % numberOfQsosBetweenMessages) == 0)
                    {
                        this.lblLoading.Text = "Loading QSO " + count.ToString() + "...";
                        Application.DoEvents();
                        this.pnlLoading.Refresh();
                    }

                    item.Refresh(displayUtc);
                }
            }
            catch (Exception exc)
            {
                Logger.Log2(exc);
            }
            finally
            {
                try
                {
                    this.lvwQsos.EndUpdate();
                    this.lblLoading.Visible = false;
                    this.pnlLoading.Visible = false;
                    this.EnableControls(true);
                    this.Cursor = Cursors.Default;
                }
                catch { }
            }
        }

        /// <summary>
        /// Builds the submenu on its first opening: the designer's single placeholder item is
        /// removed and replaced by one item per column in AllColumns, sorted by title and tagged
        /// with its column key. On every opening, each item's check mark is set from whether the
        /// list has a header with that key.
        /// </summary>
        private void TsmiShowColumns_DropDownOpening(object sender, EventArgs e)
        {
            try
            {
                if (this.tsmiShowColumns.DropDownItems.Count <= 1)
                {
                    foreach (ToolStripMenuItem item in this.tsmiShowColumns.DropDownItems)
                    {
                        // Detaching the handler from the placeholder before clearing avoids a
                        // stale subscription on the removed item.
                        item.Click -= new EventHandler(this.TsmiLvwQsosShowColumnMenuItem_Click);
                    }

                    this.tsmiShowColumns.DropDownItems.Clear();

                    // Sorting by title works because no two columns share a title; SortedList.Add
                    // would throw on a repeat.
                    SortedList<string, QsosColumn> list = new SortedList<string, QsosColumn>();
                    foreach (string key in AllColumns.Keys)
                    {
                        QsosColumn item = AllColumns[key];
                        list.Add(item.Title, item);
                    }

                    foreach (string key in list.Keys)
                    {
                        QsosColumn column = list[key];

                        ToolStripMenuItem item = new ToolStripMenuItem(column.Title);
                        item.Tag = column.Name;
                        this.tsmiShowColumns.DropDownItems.Add(item);

                        item.Click += new EventHandler(this.TsmiLvwQsosShowColumnMenuItem_Click);
                    }
                }

                foreach (ToolStripMenuItem item in this.tsmiShowColumns.DropDownItems)
                {
                    item.Checked = this.lvwQsos.Columns.ContainsKey((string)item.Tag);
                }
            }
            catch (Exception exc)
            {
                Logger.Log2Box(exc);
            }
        }

        /// <summary>
        /// Lists the titles of the chosen default columns, such as "Date, Start, End, Freq, Mode,
        /// ..." for Standard, in a Yes/No prompt and resets only on Yes.
        /// </summary>
        private void PromptResetColumnLayout(ColumnLayout columnLayout)
        {
            StringBuilder sb = new StringBuilder(1024);
            string[] colIds = (columnLayout == ColumnLayout.Standard) ? DefaultColumnsIdsStandard : DefaultColumnsIdsG4yvm;
            foreach (string id in colIds)
            {
                sb.AppendFormat(@"{0}{1}", (sb.Length > 0 ? @", " : string.Empty), AllColumns[id].Title);
            }

            string text = 
                "This will sort the QSO list by date, reset the columns shown in the list\r\n"
                + "back to the default ones and put them in their default order:\r\n\r\n"
                + sb.ToString()
                + "\r\n\r\n\r\nAre you sure you want to reset the Columns?";

            if (MessageBox.Show(text, "Reset Columns to Defaults",
                MessageBoxButtons.YesNo, MessageBoxIcon.Question)
            == DialogResult.Yes)
            {
                this.ResetColumnLayout(columnLayout);
            }
        }

        /// <summary>
        /// Errors from the prompt or the reset are logged and shown.
        /// </summary>
        private void TsmiResetColumnLayoutStandardLogbook_Click(object sender, EventArgs e)
        {
            try
            {
                this.PromptResetColumnLayout(ColumnLayout.Standard);
            }
            catch (Exception exc)
            {
                Logger.Log2Box(exc);
            }
        }

        private void TsmiResetColumnLayoutG4yvmLogbook_Click(object sender, EventArgs e)
        {
            try
            {
                this.PromptResetColumnLayout(ColumnLayout.G4yvm);
            }
            catch (Exception exc)
            {
                Logger.Log2Box(exc);
            }
        }

        /// <summary>
        /// Hides the filter strip and unchecks the Filter button so the two stay in step.
        /// </summary>
        private void TsFilterBtnClose_Click(object sender, EventArgs e)
        {
            try
            {
                this.ShowPnlBar(false);
                this.tsbtnFilter.Checked = false;
            }
            catch (Exception exc)
            {
                Logger.Log2Box(exc);
            }
            finally
            {
                try { this.Cursor = Cursors.Default; this.EnableControls(true); } catch { }
            }
        }

        /// <summary>
        /// Toggles the Filter button and shows or hides the strip to match its new state.
        /// </summary>
        private void TsbtnFilter_Click(object sender, EventArgs e)
        {
            try
            {
                this.tsbtnFilter.Checked = !this.tsbtnFilter.Checked;
                this.ShowPnlBar(this.tsbtnFilter.Checked);
            }
            catch (Exception exc)
            {
                Logger.Log2Box(exc);
            }
            finally
            {
                try { this.Cursor = Cursors.Default; this.EnableControls(true); } catch { }
            }
        }

        /// <summary>
        /// Wired to SelectedIndexChanged: the callsign fields are enabled for any choice other than
        /// index 0, "None".
        /// </summary>
        private void TsFilterCboFilterBy_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.tsFilterCboFilterBy.SelectedIndex == 0)
                {
                    this.tsFilterLblCallsign.Enabled = false;
                    this.tsFilterTxtCallsign.Enabled = false;
                }
                else
                {
                    this.tsFilterLblCallsign.Enabled = true;
                    this.tsFilterTxtCallsign.Enabled = true;
                }
            }
            catch (Exception exc)
            {
                Logger.Log2Box(exc);
            }
            finally
            {
                try { this.Cursor = Cursors.Default; this.EnableControls(true); } catch { }
            }
        }

        /// <summary>
        /// The button's Checked state tracks whether the Find dialog is showing, so each click
        /// toggles it.
        /// </summary>
        private void TsbtnFind_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.tsbtnFind.Checked)
                {
                    HideFindQsosDialog();
                }
                else
                {
                    ShowFindQsosDialog();
                }
            }
            catch (Exception exc)
            {
                Logger.Log2Box(exc);
            }
        }

        /// <summary>
        /// Left empty: in Details view the cells are drawn by LvwQsos_DrawSubItem.
        /// </summary>
        private void LvwQsos_DrawItem(object sender, DrawListViewItemEventArgs e)
        {
        }

        /// <summary>
        /// Headers keep their normal appearance.
        /// </summary>
        private void LvwQsos_DrawColumnHeader(object sender, DrawListViewColumnHeaderEventArgs e)
        {
            e.DrawDefault = true;
        }

        /// <summary>
        /// Only cells of selected rows drawn while the list lacks focus, as when the Find dialog
        /// has it, get custom painting: an orange fill and the text drawn with sfLeft or sfRight by
        /// header alignment, shifted by the offsets set in Load. Everything else uses default
        /// drawing.
        /// </summary>
        private void LvwQsos_DrawSubItem(object sender, DrawListViewSubItemEventArgs e)
        {
            if (e.Item.Selected && !this.lvwQsos.Focused)
            {
                try
                {
                    e.DrawBackground();
                    e.Graphics.FillRectangle(this.orangeBrush, e.Bounds);
                    // A centred header uses sfRight, since only Left alignment selects sfLeft.
                    StringFormat sf = e.Header.TextAlign == HorizontalAlignment.Left
                        ? this.sfLeft : this.sfRight;
                    // With Bounds.X of 100 and a right-aligned header, x is 96 and the width is
                    // unchanged, so right-aligned text ends 4 pixels inside the cell's right edge.
                    RectangleF rect = new Rectangle(
                        e.Bounds.X + (sf.Alignment == StringAlignment.Far ? this.listViewItemXOffsetRight : this.listViewItemXOffsetLeft),
                        e.Bounds.Y + this.listViewItemYOffset,
                        e.Bounds.Width,
                        e.Bounds.Height);
                    using (SolidBrush textBrush = new SolidBrush(e.SubItem.ForeColor))
                    {
                        e.Graphics.DrawString(e.SubItem.Text, e.SubItem.Font, textBrush, rect, sf);
                    }
                }
                catch (Exception exc)
                {
                    Logger.Log2(exc);
                }
            }
            else
            {
                e.DrawDefault = true;
            }
        }

        /// <summary>
        /// Refreshes the activity items' enabled state and start-time tags first, then enters the
        /// activity that LoadLayout chose as the default. An unknown key throws, and that exception
        /// is not caught here.
        /// </summary>
        private void TsbtnEnterActivity_ButtonClick(object sender, EventArgs e)
        {
            this.TsbtnEnterActivity_DropDownOpening(this.tsbtnEnterActivity, EventArgs.Empty);

            switch (this.tsbtnEnterActivityKey)
            {
                case @"FistsLadder":
                    this.TsmiEnterActivity_Click(this.tsmiEnterFistsLadder, EventArgs.Empty);
                    break;

                case @"EucwSnakesAndLadders":
                    this.TsmiEnterActivity_Click(this.tsmiEnterEucwSnakesAndLadders, EventArgs.Empty);
                    break;

                default:
                    throw new ApplicationException(@"QsoLogbook.tsbtnEnterActivity_ButtonClick: Unexpected activity key: " + this.tsbtnEnterActivityKey);

            }
        }

        /// <summary>
        /// Each activity item is shown and enabled only when SyleRen allows entering it now. Its Tag
        /// holds the activity start time that EnterActivity reads.
        /// </summary>
        private void TsbtnEnterActivity_DropDownOpening(object sender, EventArgs e)
        {
            ToolStripMenuItem[] activityItems = new ToolStripMenuItem[]
            {
                this.tsmiEnterFistsLadder,
                this.tsmiEnterEucwSnakesAndLadders,
                this.tsmiEnterFistsFifthSundays,
                this.tsmiEnterFistsExchangeYourAgeWeek,
                this.tsmiEnterFistsMechanicalKeyDays,
                this.tsmiEnterFistsTwoMetre,
                this.tsmiEnterFistsAccuracyChallenge,
                this.tsmiEnterFistsStraightKeyWeek,
                this.tsmiEnterEucwQrsWeek,
                this.tsmiEnterFistsSprint,
                this.tsmiEnterFistsSprintQrs,
                this.tsmiEnterFistsG3zqsStraightKey
            };

            foreach (ToolStripMenuItem tsmi in activityItems)
            {
                DateTime activityStart;
                bool canEnter = this.syleRen.EnableEnterActivityMenuItem(tsmi, out activityStart);

                tsmi.Tag     = activityStart;
                tsmi.Enabled = canEnter;
                tsmi.Visible = canEnter;
            }
        }

        /// <summary>
        /// Both the drop-down items and the split button's main part come through here; errors are
        /// logged and shown.
        /// </summary>
        private void TsmiEnterActivity_Click(object sender, EventArgs e)
        {
            try
            {
                this.syleRen.EnterActivity(sender);
            }
            catch (Exception exc)
            {
                Logger.Log2Box(exc);
            }
        }

        /// <summary>
        /// Runs the host's awards feature; errors are logged and shown.
        /// </summary>
        private void TsbtnAwards_Click(object sender, EventArgs e)
        {
            try
            {
                this.syleRen.RunAwards();
            }
            catch (Exception exc)
            {
                Logger.Log2Box(exc);
            }
        }

        /// <summary>
        /// Opens the DXCC review on the shared table and adapter, disposes it afterwards, and
        /// reloads the whole list only if it reports updated QSOs.
        /// </summary>
        private void ReviewDxccs()
        {
            try
            {
                using (DxccReview dxccReview = new DxccReview(QsoLogbook.DbTable.Table, QsoLogbook.DbTable.Adapter))
                {
                    dxccReview.ShowDialog(this);

                    if (dxccReview.UpdatedQsos)
                    {
                        this.lvwQsos.BeginUpdate();
                        this.LoadQsoList();
                        this.lvwQsos.EndUpdate();
                    }
                }
            }
            catch (Exception exc)
            {
                Logger.Log2Box(exc);
            }
        }

        #region Database
        /// <summary>
        /// Static owner of the internal database access: one lazily created LOGBOOK adapter and
        /// cached data table shared through static properties, a TABLE_HRD_CONTACTS_V01 adapter and
        /// table used by the 2.6.0 migration, and the versioned upgrade routines. Both adapters
        /// point at LogbookAppPath through the Jet 4.0 OLE DB provider, so reading either creates
        /// the database file if it is missing.
        /// </summary>
        public static class DbTable
        {
            /// <summary>
            /// SQL state returned by ExecuteSqlStatement when ALTER TABLE ADD names a column that
            /// already exists; AddColumn and the 4.x upgrades treat it as the step already done.
            /// </summary>
            private const string fieldAlreadyExists = "3380";

            private static HRD_LogbookDataSet.TABLE_HRD_CONTACTS_V01DataTable oldTable;
            private static TABLE_HRD_CONTACTS_V01TableAdapter oldAdapter;

            private static LogbookDataSet.LOGBOOKDataTable table;
            private static LOGBOOKTableAdapter adapter;

            /// <summary>
            /// Progress window shared by the upgrade routines: each public Upgrade_* creates it,
            /// the private steps write Status to it, and the finally blocks close it and set it
            /// back to null. The private steps assume it is set.
            /// </summary>
            private static PreparingLogbook statusWindow = null;

            /// <summary>
            /// Created once; the connection string quotes the path so spaces in folder names are
            /// allowed.
            /// </summary>
            public static TABLE_HRD_CONTACTS_V01TableAdapter OldAdapter
            {
                get
                {
                    if (oldAdapter == null)
                    {
                        oldAdapter = new TABLE_HRD_CONTACTS_V01TableAdapter();
                        oldAdapter.Connection.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=\"" +  QsoLogbook.LogbookAppPath + "\"";
                    }

                    return oldAdapter;
                }
            }

            /// <summary>
            /// Loaded once from the database and cached; the catch rethrows OLE DB errors
            /// unchanged.
            /// </summary>
            public static HRD_LogbookDataSet.TABLE_HRD_CONTACTS_V01DataTable OldTable
            {
                get
                {
                    if (oldTable == null)
                    {
                        try
                        {
                            oldTable = OldAdapter.GetData();
                        }
                        catch (OleDbException)
                        {
                            throw;
                        }
                    }

                    return oldTable;
                }
            }

            /// <summary>
            /// Created once per process; every caller gets the same instance and connection, so
            /// opening or closing it in one place affects the others.
            /// </summary>
            public static LOGBOOKTableAdapter Adapter
            {
                get
                {
                    if (adapter == null)
                    {
                        adapter = new LOGBOOKTableAdapter();
                        adapter.Connection.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=\"" +  QsoLogbook.LogbookAppPath + "\"";
                    }

                    return adapter;
                }
            }

            /// <summary>
            /// Filled from the database on first read and cached; changes made through the adapter
            /// alone do not appear in it unless the caller updates the cached rows as well, as
            /// DeleteQsos does.
            /// </summary>
            public static LogbookDataSet.LOGBOOKDataTable Table
            {
                get
                {
                    if (table == null)
                    {
                        try
                        {
                            table = Adapter.GetData();
                        }
                        catch (OleDbException)
                        {
                            throw;
                        }
                    }

                    return table;
                }
            }

            /// <summary>
            /// Copies the template logbook from the installation folder to destination when nothing
            /// is there yet and clears the read-only flag on the copy. Returns false after logging
            /// and showing an error on failure; an existing file is left alone and counts as
            /// success.
            /// </summary>
            public static bool CreateInternalLogbookDatabase(string destination)
            {
                bool success = true;

                try
                {
                    if (!File.Exists(destination))
                    {
                        File.Copy(Utilities.InstallationPath + @"\" + QsoLogbook.LogbookFileName, destination);
                        Utilities.ClearReadOnlyFlag(destination);
                    }
                }
                catch (Exception exc)
                {
                    success = false;

                    string title = "Failed to create logbook database";
                    Logger.Log2Box(title, exc);
                    MessageBox.Show
                        (
                            @"Failed to create logbook database" + "\r\n\r\n" + exc.Message,
                            title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation
                        );
                }

                return success;
            }

            /// <summary>
            /// Runs one DDL statement on an already open connection with a 300-second timeout. A
            /// single error whose SQL state marks the table or index as already present is logged
            /// and ignored, so rerunning the creation is harmless; every other OLE DB error is
            /// logged and rethrown.
            /// </summary>
            private static void ExecuteCreateTableSqkStatement(string statement, LOGBOOKTableAdapter adapter)
            {
                try
                {
                    OleDbCommand command     = adapter.Connection.CreateCommand();
                    command.CommandType      = CommandType.Text;
                    command.CommandText      = statement;
                    command.CommandTimeout   = 300;

                    Logger.Log2("Execute DDL:\r\n    " + statement);
                    command.ExecuteNonQuery();
                    Logger.Log2("Execute DDL: Success");
                }
                catch (OleDbException exc)
                {
                    if (exc.Errors.Count == 1
                        && exc.Errors[0].SQLState == @"3010")
                    {
                        // Table 'sometable' already exists
                        Logger.Log2(@"Execute DDL: Table already exists : " + exc.Message);
                    }
                    else if (exc.Errors.Count == 1
                        && exc.Errors[0].SQLState == @"3375")
                    {
                        // Index 'someindex' already exists
                        Logger.Log2(@"Execute DDL: Index already exists : " + exc.Message);
                    }
                    else
                    {
                        Logger.Log2(@"Execute DDL: Error : " + exc.Message);
                        throw;
                    }
                }
            }

            /// <summary>
            /// Runs one statement and returns the SQL state of a single OLE DB error, or an empty
            /// string on success, leaving callers to decide which states are acceptable. An
            /// exception carrying several errors is logged and rethrown, and non-OLE DB exceptions
            /// pass straight through.
            /// </summary>
            private static string ExecuteSqlStatement(string statement, LOGBOOKTableAdapter adapter)
            {
                string retStatus = string.Empty;

                try
                {
                    OleDbCommand command     = adapter.Connection.CreateCommand();
                    command.CommandType      = CommandType.Text;
                    command.CommandText      = statement;
                    command.CommandTimeout   = 300;

                    Logger.Log2("Execute SQL:\r\n    " + statement);
                    int rows = command.ExecuteNonQuery();
                    Logger.Log2(string.Format("Execute SQL: Success: Rows affected {0}", rows));
                }
                catch (OleDbException exc)
                {
                    if (exc.Errors.Count == 1)
                    {
                        retStatus = exc.Errors[0].SQLState;
                    }
                    else
                    {
                        Logger.Log2(@"Execute SQL: Error: " + exc.Message);
                        throw;
                    }
                }

                return retStatus;
            }

            /// <summary>
            /// Moves QSOs from TABLE_HRD_CONTACTS_V01 to the LOGBOOK table in three ordered steps:
            /// copy the .mdb to a _pre260 backup, create LOGBOOK and its COL_TIME_ON index, then
            /// copy the rows across and empty the old table. Failures are logged and rethrown after
            /// the finally closes the status window.
            /// </summary>
            public static void Upgrade_2_6_0()
            {
                try
                {
                    statusWindow = new PreparingLogbook();
                    statusWindow.Show();

                    BackupDbFile_2_6_0();
                    CreateTable_2_6_0();
                    MigrateQsos_2_6_0();
                }
                catch (Exception exc)
                {
                    Logger.Log2(exc);
                    throw;
                }
                finally
                {
                    try
                    {
                        statusWindow.Close();
                        statusWindow = null;

                        adapter.Connection.Close();
                    }
                    catch { }
                }
            }

            /// <summary>
            /// logbook.mdb is copied to logbook_pre260.mdb; an existing backup is kept, so running
            /// this again does not overwrite the first copy.
            /// </summary>
            private static void BackupDbFile_2_6_0()
            {
                statusWindow.Status = "Creating a backup copy of the database...";
                string destFile    = QsoLogbook.LogbookAppPath;
                string backupFile  = destFile.Replace(@".mdb", "_pre260.mdb");
                if (!File.Exists(backupFile))
                {
                    File.Copy(destFile, backupFile);
                }
            }

            /// <summary>
            /// Every LOGBOOK column is NOT NULL, which is why the migration below substitutes empty
            /// strings, zeros or Utilities.Year1900 for nulls from the old table.
            /// </summary>
            private static void CreateTable_2_6_0()
            {
                try
                {
                    statusWindow.Status = "Creating table...";
                    string[] createTableStatements = new string[]
                    {
"CREATE TABLE LOGBOOK(" + Environment.NewLine +
"  COL_PRIMARY_KEY                 COUNTER CONSTRAINT PK_COL_PRIMARY_INFO PRIMARY KEY," + Environment.NewLine +
"  COL_AGE                         LONG NOT NULL," + Environment.NewLine +
"  COL_BAND                        TEXT(10) NOT NULL," + Environment.NewLine +
"  COL_CALL                        TEXT(32) NOT NULL," + Environment.NewLine +
"  COL_CNTY                        TEXT(32) NOT NULL," + Environment.NewLine +
"  COL_CLUBLOG_QSO_UPLOAD_DATE     DATETIME NOT NULL," + Environment.NewLine +
"  COL_CLUBLOG_QSO_UPLOAD_DETAILS  TEXT(255) NOT NULL," + Environment.NewLine +
"  COL_CLUBLOG_QSO_UPLOAD_STATUS   TEXT(1) NOT NULL," + Environment.NewLine +
"  COL_COMMENT                     LONGTEXT NOT NULL," + Environment.NewLine +
"  COL_COUNTRY                     TEXT(64) NOT NULL," + Environment.NewLine +
"  COL_DXCC                        LONG NOT NULL," + Environment.NewLine +
"  COL_EQSL_QSLRDATE               DATETIME NOT NULL," + Environment.NewLine +
"  COL_EQSL_QSLSDATE               DATETIME NOT NULL," + Environment.NewLine +
"  COL_EQSL_QSL_RCVD               TEXT(1) NOT NULL," + Environment.NewLine +
"  COL_EQSL_QSL_SENT               TEXT(1) NOT NULL," + Environment.NewLine +
"  COL_EQSL_QSL_DETAILS            TEXT(255) NOT NULL," + Environment.NewLine +
"  COL_FISTS                       LONG NOT NULL," + Environment.NewLine +
"  COL_FISTS_CC                    LONG NOT NULL," + Environment.NewLine +
"  COL_FREQ                        DOUBLE NOT NULL," + Environment.NewLine +
"  COL_GRIDSQUARE                  TEXT(8) NOT NULL," + Environment.NewLine +
"  COL_IOTA                        TEXT(10) NOT NULL," + Environment.NewLine +
"  COL_IOTA_ISLAND_ID              LONG NOT NULL," + Environment.NewLine +
"  COL_LOTW_QSLRDATE               DATETIME NOT NULL," + Environment.NewLine +
"  COL_LOTW_QSLSDATE               DATETIME NOT NULL," + Environment.NewLine +
"  COL_LOTW_QSL_RCVD               TEXT(1) NOT NULL," + Environment.NewLine +
"  COL_LOTW_QSL_SENT               TEXT(1) NOT NULL," + Environment.NewLine +
"  COL_LOTW_QSL_DETAILS            TEXT(255) NOT NULL," + Environment.NewLine +
"  COL_MODE                        TEXT(20) NOT NULL," + Environment.NewLine +
"  COL_MY_COUNTRY                  TEXT(64) NOT NULL," + Environment.NewLine +
"  COL_MY_DXCC                     LONG NOT NULL," + Environment.NewLine +
"  COL_MY_FISTS                    LONG NOT NULL," + Environment.NewLine +
"  COL_MY_GRIDSQUARE               TEXT(8) NOT NULL," + Environment.NewLine +
"  COL_MY_IOTA                     TEXT(10) NOT NULL," + Environment.NewLine +
"  COL_MY_IOTA_ISLAND_ID           LONG NOT NULL," + Environment.NewLine +
"  COL_MY_RIG                      TEXT(255) NOT NULL," + Environment.NewLine +
"  COL_MY_SOTA_REF                 TEXT(20) NOT NULL," + Environment.NewLine +
"  COL_NAME                        TEXT(128) NOT NULL," + Environment.NewLine +
"  COL_NOTES                       LONGTEXT NOT NULL," + Environment.NewLine +
"  COL_OPERATOR                    TEXT(32) NOT NULL," + Environment.NewLine +
"  COL_OWNER_CALLSIGN              TEXT(32) NOT NULL," + Environment.NewLine +
"  COL_QSLMSG                      TEXT(255) NOT NULL," + Environment.NewLine +
"  COL_QSLRDATE                    DATETIME NOT NULL," + Environment.NewLine +
"  COL_QSLSDATE                    DATETIME NOT NULL," + Environment.NewLine +
"  COL_QSL_RCVD                    TEXT(1) NOT NULL," + Environment.NewLine +
"  COL_QSL_SENT                    TEXT(1) NOT NULL," + Environment.NewLine +
"  COL_QSO_COMPLETE                TEXT(3) NOT NULL," + Environment.NewLine +
"  COL_QTH                         TEXT(64) NOT NULL," + Environment.NewLine +
"  COL_RST_RCVD                    TEXT(32) NOT NULL," + Environment.NewLine +
"  COL_RST_SENT                    TEXT(32) NOT NULL," + Environment.NewLine +
"  COL_RX_PWR                      DOUBLE NOT NULL," + Environment.NewLine +
"  COL_SKCC                        TEXT(16) NOT NULL," + Environment.NewLine +
"  COL_SOTA_REF                    TEXT(20) NOT NULL," + Environment.NewLine +
"  COL_SRX                         LONG NOT NULL," + Environment.NewLine +
"  COL_SRX_STRING                  TEXT(32) NOT NULL," + Environment.NewLine +
"  COL_STATE                       TEXT(32) NOT NULL," + Environment.NewLine +
"  COL_STATION_CALLSIGN            TEXT(32) NOT NULL," + Environment.NewLine +
"  COL_STX                         LONG NOT NULL," + Environment.NewLine +
"  COL_STX_STRING                  TEXT(32) NOT NULL," + Environment.NewLine +
"  COL_SUBMODE                     TEXT(20) NOT NULL," + Environment.NewLine +
"  COL_TIME_OFF                    DATETIME NOT NULL," + Environment.NewLine +
"  COL_TIME_ON                     DATETIME NOT NULL," + Environment.NewLine +
"  COL_TX_PWR                      DOUBLE NOT NULL);",

"CREATE INDEX COL_TIME_ON ON LOGBOOK (COL_TIME_ON);",
                    };

                    using (LOGBOOKTableAdapter createTableAdapter = Adapter)
                    {
                        try
                        {
                            createTableAdapter.Connection.Open();

                            foreach (string statement in createTableStatements)
                            {
                                ExecuteCreateTableSqkStatement(statement, createTableAdapter);
                            }
                        }
                        finally
                        {
                            createTableAdapter.Connection.Close();
                        }
                    }
                }
                catch
                {
                }
            }

            /// <summary>
            /// Converts each old row into a LOGBOOK row: FISTS, CC, age and power values are taken
            /// out of the comment text, the frequency is divided by one million, fields pass
            /// through the Adif*.StringToDb normalisers, and nulls become empty, zero or Year1900.
            /// Each non-duplicate row is written at once with Update, then the old table is
            /// emptied.
            /// </summary>
            private static void MigrateQsos_2_6_0()
            {
                Logger.Log2("Upgrade database table starting");
                LogbookDataSet.LOGBOOKDataTable newTable = Adapter.GetData();
                LOGBOOKTableAdapter newAdapter = Adapter;

                // The shared connection is opened here unless already open, and closed at the end
                // after the old table is emptied.
                if (newAdapter.Connection.State != System.Data.ConnectionState.Open)
                {
                    newAdapter.Connection.Open();
                }
                HRD_LogbookDataSet.TABLE_HRD_CONTACTS_V01DataTable oldTable = OldAdapter.GetData();

                statusWindow.Status = "Copying QSOs...";
                int total = oldTable.Rows.Count;
                int count = 0;
                foreach (HRD_LogbookDataSet.TABLE_HRD_CONTACTS_V01Row oldRow in oldTable.Rows)
                {
                    LogbookDataSet.LOGBOOKRow newRow = newTable.NewLOGBOOKRow();

                    if (oldRow.IsCOL_COMMENTNull())
                    {
                        newRow.COL_COMMENT = string.Empty;
                    }
                    else
                    {
                        newRow.COL_COMMENT = oldRow.COL_COMMENT;
                    }
                    int fists;
                    int fistsCc;
                    int age;
                    double power;
                    TimeSpan ignore;

                    // Zero defaults are passed in; values found in the comment come back through
                    // the out parameters, and the cleaned comment replaces the original text.
                    string comment = Utilities.ExtractAndRemoveParametersFromCommentForUpgrade(newRow.COL_COMMENT, 0, 0, 0.0D, 0,
                        false, out fists, out fistsCc, out power, out age, out ignore);
                    newRow.COL_COMMENT   = comment;

                    // Negative or zero results from the comment are stored as 0.
                    newRow.COL_FISTS      = fists  <= 0 ? 0 : fists;
                    newRow.COL_FISTS_CC   = fistsCc <= 0 ? 0 : fistsCc;
                    // A positive normalised age in the old COL_AGE overrides an age found in the
                    // comment; otherwise the comment's value stays.
                    if (!oldRow.IsCOL_AGENull()
                    && AdifAge.Normalize(oldRow.COL_AGE) > 0)
                    {
                        age = AdifAge.Normalize(oldRow.COL_AGE);
                    }
                    newRow.COL_AGE        = age   <= 0 ? 0 : age;
                    // A positive normalised receive power in the old row overrides one found in
                    // the comment, following the same rule as age.
                    if (!oldRow.IsCOL_RX_PWRNull()
                    && AdifPwr.Normalize(oldRow.COL_RX_PWR) > 0)
                    {
                        power = AdifPwr.Normalize(oldRow.COL_RX_PWR);
                    }
                    newRow.COL_RX_PWR     = (power <= 0.0f     ? 0.0F : power);

                    newRow.COL_BAND       = oldRow.IsCOL_BANDNull()       ? string.Empty : AdifBand.StringToDb(oldRow.COL_BAND);
                    newRow.COL_CALL       = oldRow.IsCOL_CALLNull()       ? string.Empty : AdifCallsign.StringToDb(oldRow.COL_CALL);
                    // An old value of 14060000 is stored as 14.06; a null becomes 0.
                    newRow.COL_FREQ       = oldRow.IsCOL_FREQNull()       ? 0.0F         : oldRow.COL_FREQ / 1000000.0D;
                    newRow.COL_GRIDSQUARE = oldRow.IsCOL_GRIDSQUARENull() ? string.Empty : AdifGridsquare.StringToDb(oldRow.COL_GRIDSQUARE);

                    // The old mode and an empty submode are passed by reference, and
                    // AdifMode.StringToDb's results are stored as COL_MODE and COL_SUBMODE.
                    string mode = oldRow.IsCOL_MODENull() ? string.Empty : oldRow.COL_MODE;
                    string submode = string.Empty;
                    AdifMode.StringToDb(ref mode, ref submode);

                    newRow.COL_MODE         = mode;
                    newRow.COL_SUBMODE      = submode;
                    newRow.COL_NAME       = oldRow.IsCOL_NAMENull()       ? string.Empty : oldRow.COL_NAME;
                    newRow.COL_QTH        = oldRow.IsCOL_QTHNull()        ? string.Empty : oldRow.COL_QTH;
                    newRow.COL_RST_RCVD   = oldRow.IsCOL_RST_RCVDNull()   ? string.Empty : oldRow.COL_RST_RCVD;
                    newRow.COL_RST_SENT   = oldRow.IsCOL_RST_SENTNull()   ? string.Empty : oldRow.COL_RST_SENT;
                    newRow.COL_SRX        = oldRow.IsCOL_SRXNull()        ? 0            : oldRow.COL_SRX;
                    newRow.COL_SRX_STRING = oldRow.IsCOL_SRX_STRINGNull() ? string.Empty : oldRow.COL_SRX_STRING;

                    newRow.COL_STATION_CALLSIGN = oldRow.IsCOL_STATION_CALLSIGNNull() ? string.Empty : AdifCallsign.StringToDb(oldRow.COL_STATION_CALLSIGN);
                    newRow.COL_STX              = oldRow.IsCOL_STXNull()              ? 0            : oldRow.COL_STX;

                    newRow.COL_TIME_OFF = oldRow.IsCOL_TIME_OFFNull() ? Utilities.Year1900 : oldRow.COL_TIME_OFF;
                    newRow.COL_TIME_ON  = oldRow.IsCOL_TIME_ONNull()  ? Utilities.Year1900 : oldRow.COL_TIME_ON;
                    newRow.COL_TX_PWR   = oldRow.IsCOL_TX_PWRNull()   ? 0.0F               : AdifPwr.Normalize(oldRow.COL_TX_PWR);
                    newRow.COL_DXCC     = oldRow.IsCOL_DXCCNull()     ? 0                  : AdifDxcc.StringToDb(oldRow.COL_DXCC);

                    string myCountry   = oldRow.IsCOL_MY_COUNTRYNull()       ? string.Empty : oldRow.COL_MY_COUNTRY;
                    // The operator's DXCC number is looked up by country name as of the QSO's
                    // start time; a non-positive result is stored as 0.
                    int    myDxccNumber = CountryList.GetCountryList(CountryList.ListType.Cl2b, true)
                        .GetDxccCountryByName(myCountry, newRow.COL_TIME_ON);

                    newRow.COL_MY_COUNTRY      = myCountry;
                    newRow.COL_MY_DXCC         = myDxccNumber <= 0 ? 0 : myDxccNumber;
                    newRow.COL_STATE           = oldRow.IsCOL_STATENull()            ? string.Empty : AdifState.StringToDb(oldRow.COL_STATE, newRow.COL_DXCC);
                    newRow.COL_OPERATOR        = oldRow.IsCOL_OPERATORNull()         ? string.Empty : AdifCallsign.StringToDb(oldRow.COL_OPERATOR);
                    newRow.COL_OWNER_CALLSIGN  = oldRow.IsCOL_OWNER_CALLSIGNNull()   ? string.Empty : AdifCallsign.StringToDb(oldRow.COL_OWNER_CALLSIGN);
                    newRow.COL_MY_GRIDSQUARE   = oldRow.IsCOL_MY_GRIDSQUARENull()    ? string.Empty : AdifGridsquare.StringToDb(oldRow.COL_MY_GRIDSQUARE);
                    newRow.COL_COUNTRY         = oldRow.IsCOL_COUNTRYNull()          ? string.Empty : oldRow.COL_COUNTRY;
                    newRow.COL_STX_STRING      = oldRow.IsCOL_STX_STRINGNull()       ? string.Empty : oldRow.COL_STX_STRING;
                    newRow.COL_QSLRDATE        = oldRow.IsCOL_QSLRDATENull()         ? Utilities.Year1900 : AdifDate.Normalize(oldRow.COL_QSLRDATE);
                    newRow.COL_QSLSDATE        = oldRow.IsCOL_QSLSDATENull()         ? Utilities.Year1900 : AdifDate.Normalize(oldRow.COL_QSLSDATE);
                    newRow.COL_QSL_RCVD        = oldRow.IsCOL_QSL_RCVDNull()         ? string.Empty : AdifQsl<AdifQslRcvd>.StringToDb(oldRow.COL_QSL_RCVD);
                    newRow.COL_QSL_SENT        = oldRow.IsCOL_QSL_SENTNull()         ? string.Empty : AdifQsl<AdifQslSent>.StringToDb(oldRow.COL_QSL_SENT);
                    newRow.COL_CNTY            = oldRow.IsCOL_CNTYNull()             ? string.Empty : oldRow.COL_CNTY;

                    // Compares against the rows already in newTable, including those added earlier
                    // in this loop, because each non-duplicate is added to newTable before the
                    // next old row is read.
                    bool duplicate = false;
                    foreach (LogbookDataSet.LOGBOOKRow tempRow in newTable)
                    {
                        if (!tempRow.IsCOL_TIME_ONNull()
                        && !tempRow.IsCOL_CALLNull()
                        && !tempRow.IsCOL_MODENull())
                        {
                            // A duplicate has the same start time, the same normalised callsign
                            // and the same mode.
                            if (newRow.COL_TIME_ON == tempRow.COL_TIME_ON
                                && newRow.COL_CALL == AdifCallsign.StringToDb(tempRow.COL_CALL)
                                && newRow.COL_MODE == tempRow.COL_MODE)
                            {
                                duplicate = true;
                                break;
                            }
                        }
                    }

                    Logger.Log2(string.Format("{0,-9} QSO: {1} {2} {3}",
                        duplicate ? "Duplicate" : "Adding",
                        newRow.COL_TIME_ON.ToString(), newRow.COL_CALL, newRow.COL_MODE));
                    count++;

                    if (!duplicate)
                    {
                        // count includes skipped duplicates, so the progress message counts old
                        // rows processed rather than rows written.
                        statusWindow.Status = string.Format("Writing QSO {0} of {1}...", count.ToString(), total.ToString());
                        newTable.Rows.Add(newRow);
                        newAdapter.Update(newRow);
                    }

                }

                // Emptying the old table after the copy leaves nothing for a later run of the
                // migration to copy again.
                OleDbCommand deleteFromHrdLogbookCommand = newAdapter.Connection.CreateCommand();
                statusWindow.Status = "Tidying logbook...";
                Logger.Log2("Deleting QSOs from old table");
                deleteFromHrdLogbookCommand.CommandText = "DELETE * FROM TABLE_HRD_CONTACTS_V01";
                deleteFromHrdLogbookCommand.CommandType = CommandType.Text;
                deleteFromHrdLogbookCommand.CommandTimeout = 300;
                int rows = deleteFromHrdLogbookCommand.ExecuteNonQuery();
                newAdapter.Connection.Close();
                Logger.Log2(rows.ToString() + " QSOs deleted from TABLE_HRD_CONTACTS_V01");
                Logger.Log2("Upgrade database table completed");
            }

            /// <summary>
            /// Replaces DXCC and my-DXCC values of 0 with AdifDxcc.UnknownDxcc in every row and
            /// writes the table back with one Update. Errors are logged and rethrown after the
            /// finally closes the window and connection.
            /// </summary>
            public static void Upgrade_3_4_2()
            {
                LOGBOOKTableAdapter adapter = null;
                try
                {
                    statusWindow = new PreparingLogbook();
                    statusWindow.Show();

                    adapter = Adapter;
                    if (adapter.Connection.State != System.Data.ConnectionState.Open)
                    {
                        adapter.Connection.Open();
                    }

                    LogbookDataSet.LOGBOOKDataTable LogbookTable = adapter.GetData();
                    statusWindow.Status = "Updating QSOs...";
                    foreach (LogbookDataSet.LOGBOOKRow row in LogbookTable.Rows)
                    {
                        if (!row.IsCOL_DXCCNull()
                        && row.COL_DXCC == 0)
                        {
                            row.COL_DXCC = AdifDxcc.UnknownDxcc;
                        }

                        if (!row.IsCOL_MY_DXCCNull()
                        && row.COL_MY_DXCC == 0)
                        {
                            row.COL_MY_DXCC = AdifDxcc.UnknownDxcc;
                        }
                    }
                    adapter.Update(LogbookTable);
                }
                catch (Exception exc)
                {
                    Logger.Log2(exc);
                    throw;
                }
                finally
                {
                    try
                    {
                        statusWindow.Close();
                        statusWindow = null;

                        if (adapter != null) adapter.Connection.Close();
                    }
                    catch { }
                }
            }

            /// <summary>
            /// Copies the database to a file tagged with the version: "423" turns logbook.mdb into
            /// logbook_pre423x2.mdb. An existing copy is kept.
            /// </summary>
            private static void BackupDbFile(string version)
            {
                statusWindow.Status = "Creating a backup copy of the database...";
                string destFile    = QsoLogbook.LogbookAppPath;
                string backupFile  = destFile.Replace(@".mdb", "_pre" + version + @"x2.mdb");
                if (!File.Exists(backupFile))
                {
                    File.Copy(destFile, backupFile);
                }
            }

            /// <summary>
            /// Widens both grid-square columns to TEXT(12) and adds COL_MY_ANTENNA as TEXT(128).
            /// The new column is added as nullable, filled with empty strings and then altered to
            /// NOT NULL DEFAULT '', so existing rows hold a value before the constraint applies.
            /// When the column already exists, both later steps are skipped; any other SQL state
            /// throws with the step named.
            /// </summary>
            public static void Upgrade_4_2_3()
            {
                const string methodName = "QsoLogbook.Upgrade_4_2_3";
                LOGBOOKTableAdapter adapter = null;

                try
                {
                    statusWindow = new PreparingLogbook();
                    statusWindow.Show();

                    statusWindow.Status = "Upgrading database...";
                    BackupDbFile("423");

                    adapter = Adapter;
                    if (adapter.Connection.State != System.Data.ConnectionState.Open)
                    {
                        adapter.Connection.Open();
                    }

                    // Each ALTER must come back with no SQL state; a returned state stops the
                    // upgrade with an ApplicationException naming the column.
                    string status = ExecuteSqlStatement(@"ALTER TABLE LOGBOOK ALTER COL_GRIDSQUARE TEXT(12) NOT NULL DEFAULT ''", Adapter); 
                    if (!string.IsNullOrEmpty(status))
                    { 
                        throw new ApplicationException(string.Format(@"{0}: SQL State {1} setting COL_GRIDSQUARE to length 12", methodName, status));
                    }
                    status = ExecuteSqlStatement(@"ALTER TABLE LOGBOOK ALTER COL_MY_GRIDSQUARE TEXT(12) NOT NULL DEFAULT ''", Adapter); 
                    if (!string.IsNullOrEmpty(status))
                    { 
                        throw new ApplicationException(string.Format(@"{0}: SQL State {1} setting COL_MY_GRIDSQUARE to length 12", methodName, status));
                    }

                    status = ExecuteSqlStatement(@"ALTER TABLE LOGBOOK ADD COL_MY_ANTENNA TEXT(128) NULL", adapter);
                    switch (status)
                    {
                        case @"":
                            status = ExecuteSqlStatement(@"UPDATE LOGBOOK SET COL_MY_ANTENNA = ''", Adapter);
                            if (!string.IsNullOrEmpty(status))
                            { 
                                throw new ApplicationException(string.Format(@"{0}: SQL State {1} updating COL_MY_ANTENNA", methodName, status));
                            }
                            break;

                        case fieldAlreadyExists:
                            break;

                        default:
                            throw new ApplicationException(
                                string.Format(@"{0}: SQL State {1} adding COL_MY_ANTENNA", methodName, status));
                    }

                    // Only a newly added column needs the NOT NULL alteration; an existing one is
                    // left as it is.
                    if (status != fieldAlreadyExists)
                    {
                        status = ExecuteSqlStatement(@"ALTER TABLE LOGBOOK ALTER COL_MY_ANTENNA TEXT(128) NOT NULL DEFAULT ''", Adapter);
                        if (!string.IsNullOrEmpty(status))
                        { 
                            throw new ApplicationException(string.Format(@"{0}: SQL State {1} setting COL_MY_ANTENNA to NOT NULL", methodName, status));
                        }
                    }
                }
                catch (Exception exc)
                {
                    Logger.Log2(exc);
                    throw;
                }
                finally
                {
                    try
                    {
                        statusWindow.Close();
                        statusWindow = null;

                        if (adapter != null) adapter.Connection.Close();
                    }
                    catch { }
                }
            }

            /// <summary>
            /// Adds COL_PROP_MODE as TEXT(20) in the same add, fill and alter sequence that
            /// Upgrade_4_2_3 uses for COL_MY_ANTENNA, with its own backup tagged "411". Errors are
            /// logged and rethrown.
            /// </summary>
            public static void Upgrade_4_1_1()
            {
                LOGBOOKTableAdapter adapter = null;

                try
                {
                    statusWindow = new PreparingLogbook();
                    statusWindow.Show();

                    statusWindow.Status = "Upgrading database...";
                    BackupDbFile("411");

                    adapter = Adapter;
                    if (adapter.Connection.State != System.Data.ConnectionState.Open)
                    {
                        adapter.Connection.Open();
                    }
 
                    string status = ExecuteSqlStatement(@"ALTER TABLE LOGBOOK ADD COL_PROP_MODE TEXT(20) NULL", adapter);
                    switch (status)
                    {
                        case @"":
                            status = ExecuteSqlStatement(@"UPDATE LOGBOOK SET COL_PROP_MODE = ''", Adapter);
                            if (!string.IsNullOrEmpty(status))
                            { 
                                throw new ApplicationException(@"Upgrade_4_1_1: SQL State " + status + @" updating PROP_MODE");
                            }
                            break;

                        case fieldAlreadyExists:
                            break;

                        default:
                            throw new ApplicationException(@"Upgrade_4_1_1: SQL State " + status + @" adding PROP_MODE");
                    }

                    if (status != fieldAlreadyExists)
                    {
                        status = ExecuteSqlStatement(@"ALTER TABLE LOGBOOK ALTER COL_PROP_MODE TEXT(20) NOT NULL DEFAULT ''", Adapter);
                        if (!string.IsNullOrEmpty(status))
                        { 
                            throw new ApplicationException(@"Upgrade_4_1_1: SQL State " + status + @" setting PROP_MODE to NOT NULL");
                        }
                    }
                }
                catch (Exception exc)
                {
                    Logger.Log2(exc);
                    throw;
                }
                finally
                {
                    try
                    {
                        statusWindow.Close();
                        statusWindow = null;

                        if (adapter != null) adapter.Connection.Close();
                    }
                    catch { }
                }
            }

            /// <summary>
            /// Reapplies NOT NULL DEFAULT '' to the later-added text columns and replaces their
            /// remaining NULLs with empty strings, then splits COL_MY_RIG values written as
            /// "radio~antenna". Failures are logged but not rethrown, unlike the earlier upgrades,
            /// and the rig changes are logged as one block.
            /// </summary>
            public static void Upgrade_4_8_4()
            {
                LOGBOOKTableAdapter adapter = null;
                StringBuilder sb = new StringBuilder("\r\n", 100000);
                try
                {
                    statusWindow = new PreparingLogbook();
                    statusWindow.Show();

                    statusWindow.Status = "Updating database...";
                    BackupDbFile("484");

                    adapter = Adapter;
                    if (adapter.Connection.State == System.Data.ConnectionState.Open)
                    {
                        adapter.Connection.Close();
                    }
                    adapter.Connection.Open();

                    // Each column's ALTER runs before its UPDATE; a failure in one statement is
                    // logged by the loop below and the next statement still runs.
                    string[] sqls = new string[]
                    {
                        @"ALTER TABLE LOGBOOK ALTER COL_PROP_MODE TEXT(20) NOT NULL DEFAULT ''",
                        @"ALTER TABLE LOGBOOK ALTER COL_GRIDSQUARE TEXT(12) NOT NULL DEFAULT ''",
                        @"ALTER TABLE LOGBOOK ALTER COL_MY_GRIDSQUARE TEXT(12) NOT NULL DEFAULT ''",
                        @"ALTER TABLE LOGBOOK ALTER COL_MY_ANTENNA TEXT(128) NOT NULL DEFAULT ''",
                        @"ALTER TABLE LOGBOOK ALTER COL_MORSE_KEY_INFO LONGTEXT NOT NULL DEFAULT ''",
                        @"ALTER TABLE LOGBOOK ALTER COL_MORSE_KEY_TYPE TEXT(3) NOT NULL DEFAULT ''",
                        @"ALTER TABLE LOGBOOK ALTER COL_MY_MORSE_KEY_TYPE TEXT(3) NOT NULL DEFAULT ''",
                        @"ALTER TABLE LOGBOOK ALTER COL_MY_MORSE_KEY_INFO LONGTEXT NOT NULL DEFAULT ''",
                        @"UPDATE LOGBOOK SET COL_PROP_MODE = '' WHERE COL_PROP_MODE IS NULL",
                        @"UPDATE LOGBOOK SET COL_GRIDSQUARE = '' WHERE COL_GRIDSQUARE IS NULL",
                        @"UPDATE LOGBOOK SET COL_MY_GRIDSQUARE = '' WHERE COL_MY_GRIDSQUARE IS NULL",
                        @"UPDATE LOGBOOK SET COL_MY_ANTENNA = '' WHERE COL_MY_ANTENNA IS NULL",
                        @"UPDATE LOGBOOK SET COL_MORSE_KEY_INFO = '' WHERE COL_MORSE_KEY_INFO IS NULL",
                        @"UPDATE LOGBOOK SET COL_MORSE_KEY_TYPE = '' WHERE COL_MORSE_KEY_TYPE IS NULL",
                        @"UPDATE LOGBOOK SET COL_MY_MORSE_KEY_TYPE = '' WHERE COL_MY_MORSE_KEY_TYPE IS NULL",
                        @"UPDATE LOGBOOK SET COL_MY_MORSE_KEY_INFO = '' WHERE COL_MY_MORSE_KEY_INFO IS NULL",
                    };
                    foreach (string sql in sqls)
                    {
                        try
                        {
                            string status = ExecuteSqlStatement(sql, adapter); 
                            if (!string.IsNullOrEmpty(status))
                            { 
                                throw new ApplicationException(@"QsoLogbook.Upgrade_4_8_4: SQL State " + status + @" executing " + sql);
                            }
                        }
                        catch (Exception exc)
                        {
                            Logger.Log(@"QsoLogbook.Upgrade_4_8_4", exc);
                        }
                    }

                    if (adapter.Connection.State == System.Data.ConnectionState.Open)
                    {
                        adapter.Connection.Close();
                    }
                    adapter.Connection.Open();
                    LogbookDataSet.LOGBOOKDataTable LogbookTable = adapter.GetData();

                    // Rows are read fresh from the database rather than from the cached Table.
                    foreach (LogbookDataSet.LOGBOOKRow row in LogbookTable.Rows)
                    {
                        Utilities.RemoveNulls(row);
                        string myRig     = row.COL_MY_RIG;
                        string myAntenna = row.COL_MY_ANTENNA;
                        string newRig;
                        string newAntenna;
                        // "Rig1~Dipole" becomes COL_MY_RIG "Rig1" and, if COL_MY_ANTENNA is empty,
                        // COL_MY_ANTENNA "Dipole"; an antenna already present is kept. A value
                        // without '~' changes only if trimming alters it.
                        QsoLogbook.ExtractRadioAntennaFromRig(myRig, out newRig, out newAntenna);
                        if (row.COL_MY_RIG != newRig)
                        {
                            sb.AppendLine(@"Changing COL_MY_RIG     from '" + myRig     + @"' to '" + newRig     + @"'");
                            row.COL_MY_RIG = newRig;
                            if (row.COL_MY_ANTENNA.Length == 0
                            && newAntenna.Length > 0)
                            {
                                sb.AppendLine(@"Changing COL_MY_ANTENNA from '" + myAntenna + @"' to '" + newAntenna + @"'");
                                row.COL_MY_ANTENNA = newAntenna;
                            }
                        }
                    }

                    sb.AppendLine(@"Updating table");
                    adapter.Update(LogbookTable);
                    Logger.Log(@"QsoLogbook.Upgrade_4_8_4", sb.ToString());
                    // Clearing sb tells the catch block the change log has already been written.
                    sb = null;
                }
                catch (Exception exc)
                {
                    if (sb != null)
                    {
                        Logger.Log(@"QsoLogbook.Upgrade_4_8_4", sb.ToString());
                    }
                    Logger.Log(@"QsoLogbook.Upgrade_4_8_4", exc);
                }
                finally
                {
                    try
                    {
                        statusWindow.Close();
                        statusWindow = null;

                        if (adapter != null) adapter.Connection.Close();
                    }
                    catch { }
                }
            }

            /// <summary>
            /// For QSOs with COL_DXCC 291, an empty state and a QTH containing a comma or space,
            /// the last word of the QTH is upper-cased; if AdifState accepts it for that DXCC it
            /// becomes COL_STATE and the QTH keeps the earlier words joined by single spaces. QTH
            /// "Alpha Beta, xy" would give state "XY" and QTH "Alpha Beta". Errors are logged, not
            /// rethrown.
            /// </summary>
            public static void Upgrade_4_8_7()
            {
                const string methodName = "QsoLogbook.Upgrade_4_8_7";

                LOGBOOKTableAdapter adapter = null;
                StringBuilder sb = new StringBuilder("\r\n", 100000);
                try
                {
                    statusWindow = new PreparingLogbook();
                    statusWindow.Show();

                    statusWindow.Status = "Updating database...";
                    BackupDbFile(@"487");

                    adapter = Adapter;
                    if (adapter.Connection.State == System.Data.ConnectionState.Open)
                    {
                        adapter.Connection.Close();
                    }
                    adapter.Connection.Open();

                    using (OleDbCommand cmd = adapter.Connection.CreateCommand())
                    {
                        cmd.CommandText = string.Format(@"SELECT * FROM LOGBOOK WHERE COL_DXCC = {0} AND COL_STATE = '' AND (COL_QTH LIKE '%,%' OR COL_QTH LIKE '% %')", 291);

                        using (LogbookDataSet.LOGBOOKDataTable table = new LogbookDataSet.LOGBOOKDataTable())
                        {
                            // The matching rows are loaded into a separate table, and
                            // adapter.Update writes back the rows changed below.
                            table.Load(cmd.ExecuteReader());

                            char[] delim = new char[] { ',', ' ' };
                            foreach (LogbookDataSet.LOGBOOKRow row in table.Rows)
                            {
                                Utilities.RemoveNulls(row);

                                // Splitting on both commas and spaces drops empty pieces, so
                                // "Alpha Beta,  xy" yields three words and the rejoined QTH loses
                                // its comma.
                                string[] fields = row.COL_QTH.Split(delim, StringSplitOptions.RemoveEmptyEntries);
                                string stateString = fields[fields.Length - 1].ToUpper();

                                if (AdifState.StringToDb(stateString, row.COL_DXCC).Length > 0)
                                {
                                    row.COL_STATE = stateString;
                                    row.COL_QTH   = string.Join(" ", fields, 0, fields.Length - 1);
                                    sb.AppendLine(string.Format(@"QSO {0:yyyy-MM-dd HH:mm:ss} {1} changing COL_QTH to {2} and COL_STATE to {3}", row.COL_TIME_ON, row.COL_CALL, row.COL_QTH, row.COL_STATE));
                                }
                            }

                            sb.AppendLine(@"Updating table");
                            adapter.Update(table);
                        }
                    }

                    Logger.Log(methodName, sb.ToString());
                    // Clearing sb tells the catch block the change log has already been written.
                    sb = null;
                }
                catch (Exception exc)
                {
                    if (sb != null)
                    {
                        Logger.Log(methodName, sb.ToString());
                    }
                    Logger.Log(methodName, exc);
                }
                finally
                {
                    try
                    {
                        statusWindow.Close();
                        statusWindow = null;

                        if (adapter != null) adapter.Connection.Close();
                    }
                    catch { }
                }
            }

            /// <summary>
            /// Runs ALTER TABLE LOGBOOK ALTER column type NOT NULL DEFAULT default and throws, with
            /// ".AlterColumnDataType" appended to the method name, if an SQL state comes back. The
            /// default is inserted as SQL text, so callers pass it already quoted, such as "''".
            /// </summary>
            private static void AlterColumnDataType(string methodName, string columnName, string dataType, string defaultValue)
            {
                methodName += @".AlterColumnDataType";
                string status = ExecuteSqlStatement(@"ALTER TABLE LOGBOOK ALTER " + columnName + @" " + dataType + @" NOT NULL DEFAULT " + defaultValue, Adapter); 
                if (!string.IsNullOrEmpty(status))
                { 
                    throw new ApplicationException(methodName + @": SQL State " + status + @" setting " + columnName + @" to NOT NULL");
                }

            }

            /// <summary>
            /// Adds a nullable column, fills it with '' and then alters it to NOT NULL with the
            /// given default; returns early, doing nothing more, if the column already exists. The
            /// fill writes '' whatever default is passed.
            /// </summary>
            private static void AddColumn(string methodName, string columnName, string dataType, string defaultValue, LOGBOOKTableAdapter adapter)
            {
                methodName += @".AddColumn";
                string status = ExecuteSqlStatement(@"ALTER TABLE LOGBOOK ADD " + columnName + @" " + dataType + @" NULL", adapter);
                switch (status)
                {
                    case @"":
                        status = ExecuteSqlStatement(@"UPDATE LOGBOOK SET " + columnName + @" = ''", Adapter);
                        if (!string.IsNullOrEmpty(status))
                        { 
                            throw new ApplicationException(methodName + @": SQL State " + status + @" updating " + columnName);
                        }
                        break;

                    case fieldAlreadyExists:
                        return;

                    default:
                        throw new ApplicationException(methodName + @": SQL State " + status + @" adding " + columnName);
                }

                status = ExecuteSqlStatement(@"ALTER TABLE LOGBOOK ALTER " + columnName + @" " + dataType + @" NOT NULL DEFAULT " + defaultValue, Adapter);
                if (!string.IsNullOrEmpty(status))
                { 
                    throw new ApplicationException(methodName + @": SQL State " + status + @" setting " + columnName + @" to NOT NULL");
                }
            }

            /// <summary>
            /// Adds the four Morse key columns and reapplies the types of COL_MY_ANTENNA and both
            /// grid-square columns, with its backup tagged "477". Errors are logged and rethrown
            /// after the finally closes the window and connection.
            /// </summary>
            public static void Upgrade_4_8_0()
            {
                const string methodName = "Upgrade_4_8_0";

                LOGBOOKTableAdapter adapter = null;

                try
                {
                    statusWindow = new PreparingLogbook();
                    statusWindow.Show();

                    statusWindow.Status = "Upgrading database...";
                    BackupDbFile(@"477");

                    adapter = Adapter;
                    if (adapter.Connection.State != System.Data.ConnectionState.Open)
                    {
                        adapter.Connection.Open();
                    }

                    // The adapter's connection is open here, so each AddColumn runs its add, fill
                    // and alter statements on it.
                    AddColumn(methodName, @"COL_MORSE_KEY_INFO", @"LONGTEXT", @"''", adapter);
                    AddColumn(methodName, @"COL_MORSE_KEY_TYPE", @"TEXT(3)", @"''", adapter);
                    AddColumn(methodName, @"COL_MY_MORSE_KEY_INFO", @"LONGTEXT", @"''", adapter);
                    AddColumn(methodName, @"COL_MY_MORSE_KEY_TYPE", @"TEXT(3)", @"''", adapter);

                    AlterColumnDataType(methodName, "COL_MY_ANTENNA", "TEXT(128)", "''");
                    AlterColumnDataType(methodName, "COL_GRIDSQUARE", "TEXT(12)", "''");
                    AlterColumnDataType(methodName, "COL_MY_GRIDSQUARE", "TEXT(12)", "''");
                }
                catch (Exception exc)
                {
                    Logger.Log2(exc);
                    throw;
                }
                finally
                {
                    try
                    {
                        statusWindow.Close();
                        statusWindow = null;

                        if (adapter != null) adapter.Connection.Close();
                    }
                    catch { }
                }
            }
        }
        #endregion

        #region Component Designer generated code
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.ListView lvwQsos;
        private System.Windows.Forms.HelpProvider helpProvider;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.ContextMenuStrip cmsLvwQSOs;
        private System.Windows.Forms.ToolStripMenuItem tsmiEditQso;
        private System.Windows.Forms.ToolStripMenuItem tsmiDeleteQsos;
        private System.Windows.Forms.ToolStripMenuItem tsmiBackup;
        private System.Windows.Forms.ToolStripMenuItem tsmiExport;
        private System.Windows.Forms.ToolStripMenuItem tsmiNewQsoPage;
        private System.Windows.Forms.Label lblQsoCount;
        private System.Windows.Forms.ToolStripMenuItem tsmiCopy;
        private System.Windows.Forms.ToolStripMenuItem tsmiSelectAll;
        private System.Windows.Forms.ToolStrip toolStrip;
        private System.Windows.Forms.ToolStripLabel tsLblQsos;
        private System.Windows.Forms.ToolStripSplitButton tssbNewQsos;
        private System.Windows.Forms.ToolStripMenuItem tsTsmiLogSheet;
        private System.Windows.Forms.ToolStripMenuItem tsTsmiLogPage;
        private System.Windows.Forms.ToolStripButton tsbtnEditQso;
        private System.Windows.Forms.ToolStripButton tsbtnDeleteQso;
        private System.Windows.Forms.ToolStripButton tsbtnBackup;
        private System.Windows.Forms.ToolStripButton tsbtnExport;
        private System.Windows.Forms.ToolStripButton tsbtnRestore;
        private System.Windows.Forms.ToolStripMenuItem tsmiNewQsoSheet;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.Panel pnlLoading;
        private System.Windows.Forms.Label lblLoading;
        private System.Windows.Forms.ToolStripSeparator tssClipboard;
        private System.Windows.Forms.ToolStripMenuItem tsmiEqsl;
        private System.Windows.Forms.ToolStripMenuItem tsmiClubLog;
        private System.Windows.Forms.ToolStripSeparator tssQsoUploading;
        private System.Windows.Forms.ToolStripMenuItem tsmiEqslUploadQsos;
        private System.Windows.Forms.ToolStripMenuItem tsmiChangeEqslSentStatus;
        private System.Windows.Forms.ToolStripSeparator tssColumns;
        private System.Windows.Forms.ToolStripMenuItem tsmiShowColumns;
        private System.Windows.Forms.ToolStripMenuItem dateToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tsmiResetColumnLayout;
        private System.Windows.Forms.ToolStripMenuItem tsmiResetColumnLayoutStandardLogbook;
        private System.Windows.Forms.ToolStripMenuItem tsmiResetColumnLayoutG4yvmLogbook;
        private System.Windows.Forms.ToolStrip tsFilter;
        private System.Windows.Forms.ToolStripLabel tsLayoutLblFilterBy;
        private System.Windows.Forms.ToolStripComboBox tsFilterCboFilterBy;
        private System.Windows.Forms.ToolStripButton tsLFiltertBtnClose;
        private System.Windows.Forms.ToolStripButton tsbtnFilter;
        private System.Windows.Forms.ToolStripLabel tsFilterLblCallsign;
        private System.Windows.Forms.ToolStripTextBox tsFilterTxtCallsign;
        private System.Windows.Forms.ToolStripButton tsbtnFind;
        private System.Windows.Forms.ToolStripMenuItem tsmiFind;
        private System.Windows.Forms.ToolStripSplitButton tsbtnEnterActivity;
        private System.Windows.Forms.ToolStripMenuItem tsmiEnterFistsLadder;
        private System.Windows.Forms.ToolStripMenuItem tsmiEnterEucwSnakesAndLadders;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem tsmiEnterFistsTwoMetre;
        private System.Windows.Forms.ToolStripMenuItem tsmiEnterFistsFifthSundays;
        private System.Windows.Forms.ToolStripMenuItem tsmiEnterFistsExchangeYourAgeWeek;
        private System.Windows.Forms.ToolStripMenuItem tsmiEnterFistsMechanicalKeyDays;
        private System.Windows.Forms.ToolStripMenuItem tsmiEnterFistsAccuracyChallenge;
        private System.Windows.Forms.ToolStripMenuItem tsmiEnterFistsStraightKeyWeek;
        private System.Windows.Forms.ToolStripMenuItem tsmiEnterEucwQrsWeek;
        private System.Windows.Forms.ToolStripButton tsbtnAwards;
        private System.Windows.Forms.ToolStripMenuItem tsmiEnterFistsSprint;
        private System.Windows.Forms.ToolStripMenuItem tsmiEnterFistsG3zqsStraightKey;
        private System.Windows.Forms.ToolStripMenuItem tsmiEnterFistsSprintQrs;
        private System.Windows.Forms.ToolStripMenuItem tsmiHideColumn;
        private System.Windows.Forms.ToolStripMenuItem tsmiReviewDxccs;
        private System.Windows.Forms.ToolStripMenuItem TsmiRestore;

        /// <summary>
        /// Disposes the components container that the designer code fills, then the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-built control tree: the list with its context menu, the bottom toolbar with the
        /// activity split button, the filter strip (hidden by the Load handler) and the yellow
        /// loading panel. The list starts disabled with a sample item "123" until LoadQsoList
        /// clears it and EnableControls turns it on; Club Log, eQSL upload and Filter start hidden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.ListViewItem listViewItem1 = new System.Windows.Forms.ListViewItem("123");
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(QsoLogbook));
            this.lvwQsos = new System.Windows.Forms.ListView();
            this.cmsLvwQSOs = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiNewQsoSheet = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiNewQsoPage = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiEditQso = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDeleteQsos = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiExport = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiBackup = new System.Windows.Forms.ToolStripMenuItem();
            this.TsmiRestore = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiReviewDxccs = new System.Windows.Forms.ToolStripMenuItem();
            this.tssClipboard = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSelectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiFind = new System.Windows.Forms.ToolStripMenuItem();
            this.tssQsoUploading = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiEqsl = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiEqslUploadQsos = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiChangeEqslSentStatus = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiClubLog = new System.Windows.Forms.ToolStripMenuItem();
            this.tssColumns = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiHideColumn = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiShowColumns = new System.Windows.Forms.ToolStripMenuItem();
            this.dateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiResetColumnLayout = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiResetColumnLayoutStandardLogbook = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiResetColumnLayoutG4yvmLogbook = new System.Windows.Forms.ToolStripMenuItem();
            this.helpProvider = new System.Windows.Forms.HelpProvider();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.lblQsoCount = new System.Windows.Forms.Label();
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.tssbNewQsos = new System.Windows.Forms.ToolStripSplitButton();
            this.tsTsmiLogSheet = new System.Windows.Forms.ToolStripMenuItem();
            this.tsTsmiLogPage = new System.Windows.Forms.ToolStripMenuItem();
            this.tsbtnEditQso = new System.Windows.Forms.ToolStripButton();
            this.tsbtnDeleteQso = new System.Windows.Forms.ToolStripButton();
            this.tsbtnRestore = new System.Windows.Forms.ToolStripButton();
            this.tsbtnExport = new System.Windows.Forms.ToolStripButton();
            this.tsbtnBackup = new System.Windows.Forms.ToolStripButton();
            this.tsbtnFind = new System.Windows.Forms.ToolStripButton();
            this.tsbtnFilter = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsLblQsos = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbtnAwards = new System.Windows.Forms.ToolStripButton();
            this.tsbtnEnterActivity = new System.Windows.Forms.ToolStripSplitButton();
            this.tsmiEnterFistsLadder = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiEnterEucwSnakesAndLadders = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiEnterFistsFifthSundays = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiEnterFistsExchangeYourAgeWeek = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiEnterFistsMechanicalKeyDays = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiEnterFistsTwoMetre = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiEnterFistsAccuracyChallenge = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiEnterFistsStraightKeyWeek = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiEnterEucwQrsWeek = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiEnterFistsG3zqsStraightKey = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiEnterFistsSprint = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiEnterFistsSprintQrs = new System.Windows.Forms.ToolStripMenuItem();
            this.pnlLoading = new System.Windows.Forms.Panel();
            this.lblLoading = new System.Windows.Forms.Label();
            this.tsFilter = new System.Windows.Forms.ToolStrip();
            this.tsLayoutLblFilterBy = new System.Windows.Forms.ToolStripLabel();
            this.tsFilterCboFilterBy = new System.Windows.Forms.ToolStripComboBox();
            this.tsLFiltertBtnClose = new System.Windows.Forms.ToolStripButton();
            this.tsFilterLblCallsign = new System.Windows.Forms.ToolStripLabel();
            this.tsFilterTxtCallsign = new System.Windows.Forms.ToolStripTextBox();
            this.cmsLvwQSOs.SuspendLayout();
            this.toolStrip.SuspendLayout();
            this.pnlLoading.SuspendLayout();
            this.tsFilter.SuspendLayout();
            this.SuspendLayout();
            // 
            // lvwQsos
            // 
            this.lvwQsos.AllowColumnReorder = true;
            this.lvwQsos.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvwQsos.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lvwQsos.ContextMenuStrip = this.cmsLvwQSOs;
            this.lvwQsos.Enabled = false;
            this.lvwQsos.FullRowSelect = true;
            this.lvwQsos.HideSelection = false;
            this.lvwQsos.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            listViewItem1});
            this.lvwQsos.Location = new System.Drawing.Point(0, 0);
            this.lvwQsos.Margin = new System.Windows.Forms.Padding(0);
            this.lvwQsos.Name = "lvwQsos";
            this.lvwQsos.ShowItemToolTips = true;
            this.lvwQsos.Size = new System.Drawing.Size(566, 246);
            this.lvwQsos.TabIndex = 1;
            this.lvwQsos.UseCompatibleStateImageBehavior = false;
            this.lvwQsos.View = System.Windows.Forms.View.Details;
            this.lvwQsos.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.LvwQsos_ColumnClick);
            this.lvwQsos.DrawColumnHeader += new System.Windows.Forms.DrawListViewColumnHeaderEventHandler(this.LvwQsos_DrawColumnHeader);
            this.lvwQsos.DrawItem += new System.Windows.Forms.DrawListViewItemEventHandler(this.LvwQsos_DrawItem);
            this.lvwQsos.DrawSubItem += new System.Windows.Forms.DrawListViewSubItemEventHandler(this.LvwQsos_DrawSubItem);
            this.lvwQsos.SelectedIndexChanged += new System.EventHandler(this.LvwQsos_SelectedIndexChanged);
            this.lvwQsos.DoubleClick += new System.EventHandler(this.LvwQsos_DoubleClick);
            // 
            // cmsLvwQSOs
            // 
            this.cmsLvwQSOs.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiNewQsoSheet,
            this.tsmiNewQsoPage,
            this.tsmiEditQso,
            this.tsmiDeleteQsos,
            this.tsmiExport,
            this.tsmiBackup,
            this.TsmiRestore,
            this.tsmiReviewDxccs,
            this.tssClipboard,
            this.tsmiCopy,
            this.tsmiSelectAll,
            this.tsmiFind,
            this.tssQsoUploading,
            this.tsmiEqsl,
            this.tsmiClubLog,
            this.tssColumns,
            this.tsmiHideColumn,
            this.tsmiShowColumns,
            this.tsmiResetColumnLayout});
            this.cmsLvwQSOs.Name = "cmsLvwQSOs";
            this.cmsLvwQSOs.Size = new System.Drawing.Size(238, 374);
            this.cmsLvwQSOs.Opening += new System.ComponentModel.CancelEventHandler(this.CmsLvwQSOs_Opening);
            // 
            // tsmiNewQsoSheet
            // 
            this.tsmiNewQsoSheet.Name = "tsmiNewQsoSheet";
            this.tsmiNewQsoSheet.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N)));
            this.tsmiNewQsoSheet.Size = new System.Drawing.Size(237, 22);
            this.tsmiNewQsoSheet.Text = "New QSOs using Sheet";
            this.tsmiNewQsoSheet.Click += new System.EventHandler(this.TsmiNewQsoSheet_Click);
            // 
            // tsmiNewQsoPage
            // 
            this.tsmiNewQsoPage.Name = "tsmiNewQsoPage";
            this.tsmiNewQsoPage.Size = new System.Drawing.Size(237, 22);
            this.tsmiNewQsoPage.Text = "New QSOs using Page";
            this.tsmiNewQsoPage.Click += new System.EventHandler(this.TsmiNewQsoPage_Click);
            // 
            // tsmiEditQso
            // 
            this.tsmiEditQso.Name = "tsmiEditQso";
            this.tsmiEditQso.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.E)));
            this.tsmiEditQso.Size = new System.Drawing.Size(237, 22);
            this.tsmiEditQso.Text = "Edit QSO";
            this.tsmiEditQso.Click += new System.EventHandler(this.TsmiEditQso_Click);
            // 
            // tsmiDeleteQsos
            // 
            this.tsmiDeleteQsos.Name = "tsmiDeleteQsos";
            this.tsmiDeleteQsos.ShortcutKeys = System.Windows.Forms.Keys.Delete;
            this.tsmiDeleteQsos.Size = new System.Drawing.Size(237, 22);
            this.tsmiDeleteQsos.Text = "Delete QSOs";
            this.tsmiDeleteQsos.Click += new System.EventHandler(this.TsmiDeleteQsos_Click);
            // 
            // tsmiExport
            // 
            this.tsmiExport.Name = "tsmiExport";
            this.tsmiExport.Size = new System.Drawing.Size(237, 22);
            this.tsmiExport.Text = "Export...";
            this.tsmiExport.Click += new System.EventHandler(this.TsmiExport_Click);
            // 
            // tsmiBackup
            // 
            this.tsmiBackup.Name = "tsmiBackup";
            this.tsmiBackup.Size = new System.Drawing.Size(237, 22);
            this.tsmiBackup.Text = "Backup";
            this.tsmiBackup.Click += new System.EventHandler(this.TsmiBackup_Click);
            // 
            // TsmiRestore
            // 
            this.TsmiRestore.Name = "TsmiRestore";
            this.TsmiRestore.Size = new System.Drawing.Size(237, 22);
            this.TsmiRestore.Text = "Restore...";
            this.TsmiRestore.Click += new System.EventHandler(this.TsmiRestore_Click);
            // 
            // tsmiReviewDxccs
            // 
            this.tsmiReviewDxccs.Name = "tsmiReviewDxccs";
            this.tsmiReviewDxccs.Size = new System.Drawing.Size(237, 22);
            this.tsmiReviewDxccs.Text = "Review DXCC Countries";
            this.tsmiReviewDxccs.Click += new System.EventHandler(this.TsmiReviewDxccs_Click);
            // 
            // tssClipboard
            // 
            this.tssClipboard.Name = "tssClipboard";
            this.tssClipboard.Size = new System.Drawing.Size(234, 6);
            // 
            // tsmiCopy
            // 
            this.tsmiCopy.Image = global::QuavaVan.Properties.Resources.Copy;
            this.tsmiCopy.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsmiCopy.Name = "tsmiCopy";
            this.tsmiCopy.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
            this.tsmiCopy.Size = new System.Drawing.Size(237, 22);
            this.tsmiCopy.Text = "Copy";
            this.tsmiCopy.Click += new System.EventHandler(this.TsmiCopy_Click);
            // 
            // tsmiSelectAll
            // 
            this.tsmiSelectAll.Name = "tsmiSelectAll";
            this.tsmiSelectAll.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.A)));
            this.tsmiSelectAll.Size = new System.Drawing.Size(237, 22);
            this.tsmiSelectAll.Text = "Select All";
            this.tsmiSelectAll.Click += new System.EventHandler(this.TsmiSelectAll_Click);
            // 
            // tsmiFind
            // 
            this.tsmiFind.Name = "tsmiFind";
            this.tsmiFind.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F)));
            this.tsmiFind.Size = new System.Drawing.Size(237, 22);
            this.tsmiFind.Text = "Find";
            this.tsmiFind.Click += new System.EventHandler(this.TsmiFind_Click);
            // 
            // tssQsoUploading
            // 
            this.tssQsoUploading.Name = "tssQsoUploading";
            this.tssQsoUploading.Size = new System.Drawing.Size(234, 6);
            // 
            // tsmiEqsl
            // 
            this.tsmiEqsl.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiEqslUploadQsos,
            this.tsmiChangeEqslSentStatus});
            this.tsmiEqsl.Name = "tsmiEqsl";
            this.tsmiEqsl.Size = new System.Drawing.Size(237, 22);
            this.tsmiEqsl.Text = "eQSL";
            // 
            // tsmiEqslUploadQsos
            // 
            this.tsmiEqslUploadQsos.Name = "tsmiEqslUploadQsos";
            this.tsmiEqslUploadQsos.Size = new System.Drawing.Size(218, 22);
            this.tsmiEqslUploadQsos.Text = "Upload QSOs";
            this.tsmiEqslUploadQsos.Visible = false;
            this.tsmiEqslUploadQsos.Click += new System.EventHandler(this.TsmiEqslUploadQsos_Click);
            // 
            // tsmiChangeEqslSentStatus
            // 
            this.tsmiChangeEqslSentStatus.Name = "tsmiChangeEqslSentStatus";
            this.tsmiChangeEqslSentStatus.Size = new System.Drawing.Size(218, 22);
            this.tsmiChangeEqslSentStatus.Text = "Change eQSL Sent Status ...";
            this.tsmiChangeEqslSentStatus.Click += new System.EventHandler(this.TsmiChangeEqslStatus_Click);
            // 
            // tsmiClubLog
            // 
            this.tsmiClubLog.Name = "tsmiClubLog";
            this.tsmiClubLog.Size = new System.Drawing.Size(237, 22);
            this.tsmiClubLog.Text = "Club Log";
            this.tsmiClubLog.Visible = false;
            // 
            // tssColumns
            // 
            this.tssColumns.Name = "tssColumns";
            this.tssColumns.Size = new System.Drawing.Size(234, 6);
            // 
            // tsmiHideColumn
            // 
            this.tsmiHideColumn.Name = "tsmiHideColumn";
            this.tsmiHideColumn.Size = new System.Drawing.Size(237, 22);
            this.tsmiHideColumn.Text = "Hide Column";
            this.tsmiHideColumn.Click += new System.EventHandler(this.TsmiHideColumn_Click);
            // 
            // tsmiShowColumns
            // 
            this.tsmiShowColumns.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.dateToolStripMenuItem});
            this.tsmiShowColumns.Name = "tsmiShowColumns";
            this.tsmiShowColumns.Size = new System.Drawing.Size(237, 22);
            this.tsmiShowColumns.Text = "Show or Hide Columns";
            this.tsmiShowColumns.DropDownOpening += new System.EventHandler(this.TsmiShowColumns_DropDownOpening);
            // 
            // dateToolStripMenuItem
            // 
            this.dateToolStripMenuItem.Checked = true;
            this.dateToolStripMenuItem.CheckOnClick = true;
            this.dateToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.dateToolStripMenuItem.Name = "dateToolStripMenuItem";
            this.dateToolStripMenuItem.Size = new System.Drawing.Size(98, 22);
            this.dateToolStripMenuItem.Text = "Date";
            this.dateToolStripMenuItem.Click += new System.EventHandler(this.TsmiLvwQsosShowColumnMenuItem_Click);
            // 
            // tsmiResetColumnLayout
            // 
            this.tsmiResetColumnLayout.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiResetColumnLayoutStandardLogbook,
            this.tsmiResetColumnLayoutG4yvmLogbook});
            this.tsmiResetColumnLayout.Name = "tsmiResetColumnLayout";
            this.tsmiResetColumnLayout.Size = new System.Drawing.Size(237, 22);
            this.tsmiResetColumnLayout.Text = "Reset Column Layout";
            // 
            // tsmiResetColumnLayoutStandardLogbook
            // 
            this.tsmiResetColumnLayoutStandardLogbook.Name = "tsmiResetColumnLayoutStandardLogbook";
            this.tsmiResetColumnLayoutStandardLogbook.Size = new System.Drawing.Size(171, 22);
            this.tsmiResetColumnLayoutStandardLogbook.Text = "Standard Logbook";
            this.tsmiResetColumnLayoutStandardLogbook.Click += new System.EventHandler(this.TsmiResetColumnLayoutStandardLogbook_Click);
            // 
            // tsmiResetColumnLayoutG4yvmLogbook
            // 
            this.tsmiResetColumnLayoutG4yvmLogbook.Name = "tsmiResetColumnLayoutG4yvmLogbook";
            this.tsmiResetColumnLayoutG4yvmLogbook.Size = new System.Drawing.Size(171, 22);
            this.tsmiResetColumnLayoutG4yvmLogbook.Text = "G4YVM Logbook";
            this.tsmiResetColumnLayoutG4yvmLogbook.Click += new System.EventHandler(this.TsmiResetColumnLayoutG4yvmLogbook_Click);
            // 
            // toolTip
            // 
            this.toolTip.AutoPopDelay = 10000;
            this.toolTip.InitialDelay = 500;
            this.toolTip.ReshowDelay = 100;
            // 
            // lblQsoCount
            // 
            this.lblQsoCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblQsoCount.AutoSize = true;
            this.lblQsoCount.Location = new System.Drawing.Point(3, 271);
            this.lblQsoCount.Name = "lblQsoCount";
            this.lblQsoCount.Size = new System.Drawing.Size(38, 13);
            this.lblQsoCount.TabIndex = 2;
            this.lblQsoCount.Text = "QSOs:";
            // 
            // toolStrip
            // 
            this.toolStrip.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tssbNewQsos,
            this.tsbtnEditQso,
            this.tsbtnDeleteQso,
            this.tsbtnRestore,
            this.tsbtnExport,
            this.tsbtnBackup,
            this.tsbtnFind,
            this.tsbtnFilter,
            this.toolStripSeparator2,
            this.tsLblQsos,
            this.toolStripSeparator1,
            this.tsbtnAwards,
            this.tsbtnEnterActivity});
            this.toolStrip.Location = new System.Drawing.Point(0, 271);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.Padding = new System.Windows.Forms.Padding(0);
            this.toolStrip.Size = new System.Drawing.Size(568, 25);
            this.toolStrip.TabIndex = 2;
            // 
            // tssbNewQsos
            // 
            this.tssbNewQsos.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tssbNewQsos.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsTsmiLogSheet,
            this.tsTsmiLogPage});
            this.tssbNewQsos.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.tssbNewQsos.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tssbNewQsos.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tssbNewQsos.Margin = new System.Windows.Forms.Padding(2, 1, 2, 2);
            this.tssbNewQsos.Name = "tssbNewQsos";
            this.tssbNewQsos.Size = new System.Drawing.Size(70, 22);
            this.tssbNewQsos.Text = "Log QSOs";
            this.tssbNewQsos.ToolTipText = "Log one or more new QSOs using a sheet similar to a logbook page.";
            this.tssbNewQsos.ButtonClick += new System.EventHandler(this.TssbNewQsos_ButtonClick);
            // 
            // tsTsmiLogSheet
            // 
            this.tsTsmiLogSheet.Name = "tsTsmiLogSheet";
            this.tsTsmiLogSheet.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N)));
            this.tsTsmiLogSheet.Size = new System.Drawing.Size(239, 22);
            this.tsTsmiLogSheet.Text = "Log QSOs using Log Sheet";
            this.tsTsmiLogSheet.ToolTipText = "Log one or more new QSOs (Ctrl N).";
            this.tsTsmiLogSheet.Click += new System.EventHandler(this.TsTsmiLogSheet_Click);
            // 
            // tsTsmiLogPage
            // 
            this.tsTsmiLogPage.Name = "tsTsmiLogPage";
            this.tsTsmiLogPage.Size = new System.Drawing.Size(239, 22);
            this.tsTsmiLogPage.Text = "Log QSOs one per Page";
            this.tsTsmiLogPage.ToolTipText = "Log one or more new QSOs using a page to show a single QSO.";
            this.tsTsmiLogPage.Click += new System.EventHandler(this.TsTsmiLogPage_Click);
            // 
            // tsbtnEditQso
            // 
            this.tsbtnEditQso.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbtnEditQso.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.tsbtnEditQso.Image = ((System.Drawing.Image)(resources.GetObject("tsbtnEditQso.Image")));
            this.tsbtnEditQso.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnEditQso.Margin = new System.Windows.Forms.Padding(2, 1, 2, 2);
            this.tsbtnEditQso.Name = "tsbtnEditQso";
            this.tsbtnEditQso.Size = new System.Drawing.Size(54, 22);
            this.tsbtnEditQso.Text = "Edit QSO";
            this.tsbtnEditQso.ToolTipText = "Edit the QSO selected in the list above (Ctrl E).";
            this.tsbtnEditQso.Click += new System.EventHandler(this.TsbtnEditQso_Click);
            // 
            // tsbtnDeleteQso
            // 
            this.tsbtnDeleteQso.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbtnDeleteQso.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.tsbtnDeleteQso.Image = ((System.Drawing.Image)(resources.GetObject("tsbtnDeleteQso.Image")));
            this.tsbtnDeleteQso.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnDeleteQso.Margin = new System.Windows.Forms.Padding(2, 1, 2, 2);
            this.tsbtnDeleteQso.Name = "tsbtnDeleteQso";
            this.tsbtnDeleteQso.Size = new System.Drawing.Size(67, 22);
            this.tsbtnDeleteQso.Text = "Delete QSO";
            this.tsbtnDeleteQso.ToolTipText = "Delete the QSOs selected in the list above (Delete).";
            this.tsbtnDeleteQso.Click += new System.EventHandler(this.TsbtnDeleteQso_Click);
            // 
            // tsbtnRestore
            // 
            this.tsbtnRestore.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tsbtnRestore.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbtnRestore.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.tsbtnRestore.Image = ((System.Drawing.Image)(resources.GetObject("tsbtnRestore.Image")));
            this.tsbtnRestore.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnRestore.Margin = new System.Windows.Forms.Padding(2, 1, 2, 2);
            this.tsbtnRestore.Name = "tsbtnRestore";
            this.tsbtnRestore.Size = new System.Drawing.Size(49, 22);
            this.tsbtnRestore.Text = "Restore";
            this.tsbtnRestore.ToolTipText = "Restore QSOs from a backup file..";
            this.tsbtnRestore.Click += new System.EventHandler(this.TsbtnRestore_Click);
            // 
            // tsbtnExport
            // 
            this.tsbtnExport.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tsbtnExport.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbtnExport.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.tsbtnExport.Image = ((System.Drawing.Image)(resources.GetObject("tsbtnExport.Image")));
            this.tsbtnExport.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnExport.Margin = new System.Windows.Forms.Padding(2, 1, 2, 2);
            this.tsbtnExport.Name = "tsbtnExport";
            this.tsbtnExport.Size = new System.Drawing.Size(43, 22);
            this.tsbtnExport.Text = "Export";
            this.tsbtnExport.ToolTipText = "Export QSOs to an ADIF, CSV or Excel file for use in other programs.";
            this.tsbtnExport.Click += new System.EventHandler(this.TsbtnExport_Click);
            // 
            // tsbtnBackup
            // 
            this.tsbtnBackup.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tsbtnBackup.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbtnBackup.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.tsbtnBackup.Image = ((System.Drawing.Image)(resources.GetObject("tsbtnBackup.Image")));
            this.tsbtnBackup.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnBackup.Margin = new System.Windows.Forms.Padding(2, 1, 2, 2);
            this.tsbtnBackup.Name = "tsbtnBackup";
            this.tsbtnBackup.Size = new System.Drawing.Size(45, 22);
            this.tsbtnBackup.Text = "Backup";
            this.tsbtnBackup.ToolTipText = "Make a backup copy now of the QSO database.";
            this.tsbtnBackup.Click += new System.EventHandler(this.TsbtnBackup_Click);
            // 
            // tsbtnFind
            // 
            this.tsbtnFind.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbtnFind.Image = ((System.Drawing.Image)(resources.GetObject("tsbtnFind.Image")));
            this.tsbtnFind.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnFind.Name = "tsbtnFind";
            this.tsbtnFind.Size = new System.Drawing.Size(34, 22);
            this.tsbtnFind.Text = "Find";
            this.tsbtnFind.ToolTipText = "Open the Find QSOs dialog to search for a QSO in the list (Ctrl+F).\r\nYou can also use F3 to search for the next QSO.";
            this.tsbtnFind.Click += new System.EventHandler(this.TsbtnFind_Click);
            // 
            // tsbtnFilter
            // 
            this.tsbtnFilter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbtnFilter.Image = ((System.Drawing.Image)(resources.GetObject("tsbtnFilter.Image")));
            this.tsbtnFilter.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnFilter.Name = "tsbtnFilter";
            this.tsbtnFilter.Size = new System.Drawing.Size(37, 22);
            this.tsbtnFilter.Text = "Filter";
            this.tsbtnFilter.Visible = false;
            this.tsbtnFilter.Click += new System.EventHandler(this.TsbtnFilter_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // tsLblQsos
            // 
            this.tsLblQsos.Name = "tsLblQsos";
            this.tsLblQsos.Size = new System.Drawing.Size(57, 22);
            this.tsLblQsos.Text = "QSOs:      ";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // tsbtnAwards
            // 
            this.tsbtnAwards.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tsbtnAwards.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbtnAwards.Image = ((System.Drawing.Image)(resources.GetObject("tsbtnAwards.Image")));
            this.tsbtnAwards.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnAwards.Margin = new System.Windows.Forms.Padding(2, 1, 2, 2);
            this.tsbtnAwards.Name = "tsbtnAwards";
            this.tsbtnAwards.Size = new System.Drawing.Size(50, 22);
            this.tsbtnAwards.Text = "Awards";
            this.tsbtnAwards.Click += new System.EventHandler(this.TsbtnAwards_Click);
            // 
            // tsbtnEnterActivity
            // 
            this.tsbtnEnterActivity.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tsbtnEnterActivity.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbtnEnterActivity.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiEnterFistsLadder,
            this.tsmiEnterEucwSnakesAndLadders,
            this.tsmiEnterFistsFifthSundays,
            this.tsmiEnterFistsExchangeYourAgeWeek,
            this.tsmiEnterFistsMechanicalKeyDays,
            this.tsmiEnterFistsTwoMetre,
            this.tsmiEnterFistsAccuracyChallenge,
            this.tsmiEnterFistsStraightKeyWeek,
            this.tsmiEnterEucwQrsWeek,
            this.tsmiEnterFistsG3zqsStraightKey,
            this.tsmiEnterFistsSprint,
            this.tsmiEnterFistsSprintQrs});
            this.tsbtnEnterActivity.Image = ((System.Drawing.Image)(resources.GetObject("tsbtnEnterActivity.Image")));
            this.tsbtnEnterActivity.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnEnterActivity.Margin = new System.Windows.Forms.Padding(2, 1, 2, 2);
            this.tsbtnEnterActivity.Name = "tsbtnEnterActivity";
            this.tsbtnEnterActivity.Size = new System.Drawing.Size(120, 19);
            this.tsbtnEnterActivity.Text = "Enter FISTS Ladder";
            this.tsbtnEnterActivity.ToolTipText = "Click the down arrow to choose an activity to enter\r\n-or-\r\nClick the button to choose the FISTS Ladder activity to enter.";
            this.tsbtnEnterActivity.ButtonClick += new System.EventHandler(this.TsbtnEnterActivity_ButtonClick);
            this.tsbtnEnterActivity.DropDownOpening += new System.EventHandler(this.TsbtnEnterActivity_DropDownOpening);
            // 
            // tsmiEnterFistsLadder
            // 
            this.tsmiEnterFistsLadder.Name = "tsmiEnterFistsLadder";
            this.tsmiEnterFistsLadder.Size = new System.Drawing.Size(281, 22);
            this.tsmiEnterFistsLadder.Tag = "";
            this.tsmiEnterFistsLadder.Text = "Enter FISTS Ladder";
            this.tsmiEnterFistsLadder.Click += new System.EventHandler(this.TsmiEnterActivity_Click);
            // 
            // tsmiEnterEucwSnakesAndLadders
            // 
            this.tsmiEnterEucwSnakesAndLadders.Name = "tsmiEnterEucwSnakesAndLadders";
            this.tsmiEnterEucwSnakesAndLadders.Size = new System.Drawing.Size(281, 22);
            this.tsmiEnterEucwSnakesAndLadders.Tag = "";
            this.tsmiEnterEucwSnakesAndLadders.Text = "Enter EuCW Snakes && Ladders";
            this.tsmiEnterEucwSnakesAndLadders.Click += new System.EventHandler(this.TsmiEnterActivity_Click);
            // 
            // tsmiEnterFistsFifthSundays
            // 
            this.tsmiEnterFistsFifthSundays.Name = "tsmiEnterFistsFifthSundays";
            this.tsmiEnterFistsFifthSundays.Size = new System.Drawing.Size(281, 22);
            this.tsmiEnterFistsFifthSundays.Tag = "";
            this.tsmiEnterFistsFifthSundays.Text = "Enter FISTS QRS Fifth Sunday";
            this.tsmiEnterFistsFifthSundays.Click += new System.EventHandler(this.TsmiEnterActivity_Click);
            // 
            // tsmiEnterFistsExchangeYourAgeWeek
            // 
            this.tsmiEnterFistsExchangeYourAgeWeek.Name = "tsmiEnterFistsExchangeYourAgeWeek";
            this.tsmiEnterFistsExchangeYourAgeWeek.Size = new System.Drawing.Size(281, 22);
            this.tsmiEnterFistsExchangeYourAgeWeek.Tag = "";
            this.tsmiEnterFistsExchangeYourAgeWeek.Text = "Enter FISTS Exchange Your Age Week";
            this.tsmiEnterFistsExchangeYourAgeWeek.Click += new System.EventHandler(this.TsmiEnterActivity_Click);
            // 
            // tsmiEnterFistsMechanicalKeyDays
            // 
            this.tsmiEnterFistsMechanicalKeyDays.Name = "tsmiEnterFistsMechanicalKeyDays";
            this.tsmiEnterFistsMechanicalKeyDays.Size = new System.Drawing.Size(281, 22);
            this.tsmiEnterFistsMechanicalKeyDays.Text = "Enter FISTS Mechanical Key Days";
            this.tsmiEnterFistsMechanicalKeyDays.Click += new System.EventHandler(this.TsmiEnterActivity_Click);
            // 
            // tsmiEnterFistsTwoMetre
            // 
            this.tsmiEnterFistsTwoMetre.Name = "tsmiEnterFistsTwoMetre";
            this.tsmiEnterFistsTwoMetre.Size = new System.Drawing.Size(281, 22);
            this.tsmiEnterFistsTwoMetre.Tag = "";
            this.tsmiEnterFistsTwoMetre.Text = "Enter FISTS Two Metre";
            this.tsmiEnterFistsTwoMetre.Click += new System.EventHandler(this.TsmiEnterActivity_Click);
            // 
            // tsmiEnterFistsAccuracyChallenge
            // 
            this.tsmiEnterFistsAccuracyChallenge.Name = "tsmiEnterFistsAccuracyChallenge";
            this.tsmiEnterFistsAccuracyChallenge.Size = new System.Drawing.Size(281, 22);
            this.tsmiEnterFistsAccuracyChallenge.Text = "Enter FISTS Accuracy Challenge";
            this.tsmiEnterFistsAccuracyChallenge.Click += new System.EventHandler(this.TsmiEnterActivity_Click);
            // 
            // tsmiEnterFistsStraightKeyWeek
            // 
            this.tsmiEnterFistsStraightKeyWeek.Name = "tsmiEnterFistsStraightKeyWeek";
            this.tsmiEnterFistsStraightKeyWeek.Size = new System.Drawing.Size(281, 22);
            this.tsmiEnterFistsStraightKeyWeek.Text = "Enter FISTS Straight Key Week";
            this.tsmiEnterFistsStraightKeyWeek.Click += new System.EventHandler(this.TsmiEnterActivity_Click);
            // 
            // tsmiEnterEucwQrsWeek
            // 
            this.tsmiEnterEucwQrsWeek.Name = "tsmiEnterEucwQrsWeek";
            this.tsmiEnterEucwQrsWeek.Size = new System.Drawing.Size(281, 22);
            this.tsmiEnterEucwQrsWeek.Text = "Enter EuCW QRS Week";
            this.tsmiEnterEucwQrsWeek.Click += new System.EventHandler(this.TsmiEnterActivity_Click);
            // 
            // tsmiEnterFistsG3zqsStraightKey
            // 
            this.tsmiEnterFistsG3zqsStraightKey.Name = "tsmiEnterFistsG3zqsStraightKey";
            this.tsmiEnterFistsG3zqsStraightKey.Size = new System.Drawing.Size(281, 22);
            this.tsmiEnterFistsG3zqsStraightKey.Text = "Enter FISTS G3ZQS Straight Key Contest";
            // 
            // tsmiEnterFistsSprint
            // 
            this.tsmiEnterFistsSprint.Name = "tsmiEnterFistsSprint";
            this.tsmiEnterFistsSprint.Size = new System.Drawing.Size(281, 22);
            this.tsmiEnterFistsSprint.Text = "Enter FISTS Sprint";
            // 
            // tsmiEnterFistsSprintQrs
            // 
            this.tsmiEnterFistsSprintQrs.Name = "tsmiEnterFistsSprintQrs";
            this.tsmiEnterFistsSprintQrs.Size = new System.Drawing.Size(281, 22);
            this.tsmiEnterFistsSprintQrs.Text = "Enter FISTS Normal Speed Sprint";
            // 
            // pnlLoading
            // 
            this.pnlLoading.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.pnlLoading.BackColor = System.Drawing.Color.Yellow;
            this.pnlLoading.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlLoading.Controls.Add(this.lblLoading);
            this.pnlLoading.Location = new System.Drawing.Point(200, 120);
            this.pnlLoading.Name = "pnlLoading";
            this.pnlLoading.Size = new System.Drawing.Size(168, 56);
            this.pnlLoading.TabIndex = 41;
            // 
            // lblLoading
            // 
            this.lblLoading.AutoSize = true;
            this.lblLoading.Location = new System.Drawing.Point(17, 22);
            this.lblLoading.Name = "lblLoading";
            this.lblLoading.Size = new System.Drawing.Size(85, 13);
            this.lblLoading.TabIndex = 0;
            this.lblLoading.Text = "Loading QSOs...";
            // 
            // tsFilter
            // 
            this.tsFilter.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tsFilter.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsLayoutLblFilterBy,
            this.tsFilterCboFilterBy,
            this.tsLFiltertBtnClose,
            this.tsFilterLblCallsign,
            this.tsFilterTxtCallsign});
            this.tsFilter.Location = new System.Drawing.Point(0, 0);
            this.tsFilter.Name = "tsFilter";
            this.tsFilter.Padding = new System.Windows.Forms.Padding(0);
            this.tsFilter.Size = new System.Drawing.Size(568, 25);
            this.tsFilter.TabIndex = 42;
            // 
            // tsLayoutLblFilterBy
            // 
            this.tsLayoutLblFilterBy.Name = "tsLayoutLblFilterBy";
            this.tsLayoutLblFilterBy.Size = new System.Drawing.Size(52, 22);
            this.tsLayoutLblFilterBy.Text = "Filter By:";
            // 
            // tsFilterCboFilterBy
            // 
            this.tsFilterCboFilterBy.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.tsFilterCboFilterBy.Items.AddRange(new object[] {
            "None",
            "Callsign and Date"});
            this.tsFilterCboFilterBy.Name = "tsFilterCboFilterBy";
            this.tsFilterCboFilterBy.Size = new System.Drawing.Size(121, 25);
            this.tsFilterCboFilterBy.SelectedIndexChanged += new System.EventHandler(this.TsFilterCboFilterBy_Click);
            // 
            // tsLFiltertBtnClose
            // 
            this.tsLFiltertBtnClose.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tsLFiltertBtnClose.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsLFiltertBtnClose.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.tsLFiltertBtnClose.Image = ((System.Drawing.Image)(resources.GetObject("tsLFiltertBtnClose.Image")));
            this.tsLFiltertBtnClose.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsLFiltertBtnClose.Name = "tsLFiltertBtnClose";
            this.tsLFiltertBtnClose.Size = new System.Drawing.Size(23, 22);
            this.tsLFiltertBtnClose.Text = "X";
            this.tsLFiltertBtnClose.Click += new System.EventHandler(this.TsFilterBtnClose_Click);
            // 
            // tsFilterLblCallsign
            // 
            this.tsFilterLblCallsign.Name = "tsFilterLblCallsign";
            this.tsFilterLblCallsign.Size = new System.Drawing.Size(49, 22);
            this.tsFilterLblCallsign.Text = "Callsign";
            // 
            // tsFilterTxtCallsign
            // 
            this.tsFilterTxtCallsign.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.tsFilterTxtCallsign.Name = "tsFilterTxtCallsign";
            this.tsFilterTxtCallsign.Size = new System.Drawing.Size(100, 25);
            // 
            // QsoLogbook
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tsFilter);
            this.Controls.Add(this.pnlLoading);
            this.Controls.Add(this.toolStrip);
            this.Controls.Add(this.lvwQsos);
            this.Controls.Add(this.lblQsoCount);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "QsoLogbook";
            this.Size = new System.Drawing.Size(568, 296);
            this.Load += new System.EventHandler(this.QsoLogging_Load);
            this.cmsLvwQSOs.ResumeLayout(false);
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.pnlLoading.ResumeLayout(false);
            this.pnlLoading.PerformLayout();
            this.tsFilter.ResumeLayout(false);
            this.tsFilter.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}

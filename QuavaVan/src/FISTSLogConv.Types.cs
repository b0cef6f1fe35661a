/*
 * Holds the main form's shared static state, the enums its other partial parts use, and two small
 * helper classes. SourceDetails gets a header record and a source type through write-only setters.
 * Its ToString then builds one delimited line of name=value pairs describing the loaded file.
 * ActivityTitleDate pairs an activity's radio button with its date label.
 */
#define DEBUG

using System;
using System.Text;
using Microsoft.VisualBasic.FileIO;

using System.Net.Security;
using System.Data.OleDb;
using System.Windows.Forms;

using AdifUtilities;
using ControlLibrary;

namespace QuavaVan
{
    public partial class FISTSLogConv : Form
    {
        /// <summary>
        /// When true, the main form is closing so don't execute any contents changed event handlers
        /// </summary>
        public static bool formClosing = false;

        private static readonly string adifLoadReport = "adifloadreport.txt";

        public static string TxtCallsign = string.Empty;

        /// <summary>
        /// Holds 9, the length of the literal prefix; it is computed from the string so the number
        /// and the text cannot drift apart.
        /// </summary>
        private static readonly int tsmiEnterActivityPrefixLength = "tsmiEnter".Length;

        /// <summary>
        /// Details of a source file
        /// </summary>
        public class SourceDetails
        {
            /// <summary>
            /// Starts as an empty header record rather than null, so ToString can run before
            /// HeaderRecord is ever set.
            /// </summary>
            private AdifLoader.AdifHeaderRecord _headerRecord = new AdifLoader.AdifHeaderRecord();
            private SourceFileType _sourceType = SourceFileType.None;
            private string _fileName = string.Empty;

            /// <summary>
            /// Recreated at the start of each ToString(string) call and then filled by AddField;
            /// AddField depends on that call having created it first.
            /// </summary>
            StringBuilder toStringBuilder;
            private const string typeFieldName = "Type";
            
            public SourceDetails()
            {
            }

            /// <summary>
            /// Setting the header also overwrites _fileName with the header's file name, so a
            /// FileName set earlier is lost; set FileName after HeaderRecord if it must differ.
            /// </summary>
            protected internal AdifLoader.AdifHeaderRecord HeaderRecord
            {
                set
                {
                    _headerRecord = value;
                    _fileName = _headerRecord.FileName;
                }
            }

            //
            // Type: ADIF, HRD 4, HRD 5, Internal Log Book
            //
            protected internal FISTSLogConv.SourceFileType SourceType
            {
                set
                {
                    _sourceType = value;
                }
            }

            protected internal string FileName
            {
                get
                {
                    return _fileName;
                }
                set
                {
                    _fileName = value;
                }
            }

            public override string ToString()
            {
                return ToString("; ");
            }

            /// <summary>
            /// Fields are emitted in a fixed order: Version, Type, the header fields, then
            /// QsoRecordsRead. Empty values are skipped and the delimiter only goes between fields,
            /// so with "; " the result starts like "Version=1.0; Type=CSV; ...".
            /// </summary>
            public string ToString(string delimiter)
            {
                // Prepare output text
                toStringBuilder = new StringBuilder(256);

                AddField("Version", Application.ProductVersion, delimiter);

                // SourceFileType.None matches no case, so no Type field is written; likewise an
                // ADIF container type not listed below adds no Type field.
                switch (_sourceType)
                {
                    case SourceFileType.Adif:
                        switch (_headerRecord.FileType)
                        {
                            case AdifUtilities.AdifContainerType.AdiFile:
                                AddField(typeFieldName, "ADIF/ADI", delimiter);
                                break;
                            case AdifUtilities.AdifContainerType.Adx:
                                AddField(typeFieldName, "ADIF/ADX", delimiter);
                                break;
                            case AdifUtilities.AdifContainerType.Csv:
                                AddField(typeFieldName, "CSV", delimiter);
                                break;
                            case AdifUtilities.AdifContainerType.Excel:
                                AddField(typeFieldName, "Excel", delimiter);
                                break;
                        }
                        break;
                    case SourceFileType.Hrd4:
                        AddField(typeFieldName, "Ham Radio Deluxe V4", delimiter);
                        break;
                    case SourceFileType.Hrd5:
                        AddField(typeFieldName, "Ham Radio Deluxe V5 or later", delimiter);
                        break;
                    case SourceFileType.Internal:
                        AddField(typeFieldName, "Internal Log Book", delimiter);
                        break;
                }

                int recordsRead = _headerRecord.QsoRecordsRead;

                AddField("ProgramID", _headerRecord.ProgramId, delimiter);
                AddField("ProgramVersion", _headerRecord.ProgramVersion, delimiter);
                AddField("ADIF_Ver", _headerRecord.AdifVer, delimiter);
                AddField("Created_TimeStamp", _headerRecord.CreatedTimeStamp, delimiter);
                AddField("Encoding", _headerRecord.Encoding, delimiter);
                // A zero or negative count adds nothing, so files with no records read show no
                // QsoRecordsRead entry.
                if (recordsRead > 0)
                    AddField("QsoRecordsRead", recordsRead.ToString(), delimiter);

                return toStringBuilder.ToString();
            }

            /// <summary>
            /// Appends "name=value", preceded by the delimiter unless this is the first field. A
            /// zero-length value is dropped entirely. Calling value.Length on a null value throws
            /// NullReferenceException, so every value passed here must be non-null.
            /// </summary>
            private void AddField(string name, string value, string delimiter)
            {
                if (value.Length > 0)
                {
                    if (toStringBuilder.Length > 0)
                    {                                     
                        toStringBuilder.Append(delimiter);
                    }
                    toStringBuilder.Append(string.Format("{0}={1}", name, value));
                }
            }
        }  // End class SourceDetails

        public class ActivityTitleDate
        {
            public DCRadioButton TitleRadioButton;
            public Label DateLabel;

            public ActivityTitleDate(DCRadioButton titleRadioButton, Label dateLabel)
            {
                this.TitleRadioButton = titleRadioButton;
                this.DateLabel = dateLabel;
            }
        }

        /// <summary>
        /// Numbered from zero in declaration order; allBands is the default value of a field of
        /// this type.
        /// </summary>
        private enum CallsignChecklistBands
        {
            allBands = 0,
            includeSelectedBands,
            excludeSelectedBands
        }

        /// <summary>
        /// A bit set: All is 7, the OR of the three single bits (1 | 2 | 4), so testing a combined
        /// value against each flag picks out which cover sheet sections to copy.
        /// </summary>
        [Flags]
        private enum CoverSheetCopyOptions
        {
            ContestDetails = 1,
            SubmissionStation = 2,
            OperatorsEquipment = 4,
            All = 7
        }

        /// <summary>
        /// Starts at 1 so each member's numeric value equals the month number as used by
        /// DateTime.Month, Jan = 1 through Dec = 12.
        /// </summary>
        private enum Month
        {
            Jan = 1,
            Feb,
            Mar,
            Apr,
            May,
            Jun,
            Jul,
            Aug,
            Sep,
            Oct,
            Nov,
            Dec
        }

        /// <summary>
        /// Only the first member has an explicit value, so each button's number is its position in
        /// this list counting from 0. Inserting, removing or reordering members renumbers every
        /// later one, UnusedButton included.
        /// </summary>
        private enum ReportButton
        {
            LadderButton = 0,
            ExchangeYourAgeWeekButton,
            FifthSundaysButton,
            InternationalDaysButton,
            TwoMetreButton,
            DotDotDashButton,
            StraightKeyWeekButton,
            EucwQrsWeekButton,
            EucwSnakesAndLaddersButton,
            SprintButton,
            G3zqsStraightKeyButton,
            UnusedButton,
            CallsignCheckListButton,
            SprintQrsButton,
            MechanicalKeyDaysButton,
            AccuracyChallengeButton,
            CumulativesButton,
            ListenForLearnersButton,
            WordSearchButton,
            WinterSportsButton,
            DunkirkMemorialButton,
            What3WordsButton,
            AnniversaryButton,
            RoyalPlatinumJubileeButton,
            ChadburnCupButton,
            WinterWarmerButton,
            BigBenButton,
            WinYearbookButton,
            WinRogerSoFarButton,
            TopGunButton,
            EuropeanTourButton,
            G0aydMemorialButton,
            CallThatAnAerialButton,
            BonfireNightValvesButton,
            BugKeyWeekButton,
            ThreeHourSprintButton,
            WordSearchCrosswordButton,
            MechanicalKey24HourSprintsButton,
            StraightKey24HourSprintsButton,
            BugKey24HourSprintsButton
        }

        /// <summary>
        /// Same bit layout as CoverSheetCopyOptions: three single bits, with All = 7 combining
        /// them.
        /// </summary>
        [Flags]
        private enum RsgbVhfContestCoverSheetContentOptions
        {
            ContestDetails = 1,
            SubmissionRelated = 2,
            BandRelated = 4,
            All = 7
        }

        /// <summary>
        /// None = 0 is the default, and SourceDetails.ToString writes no Type field for it.
        /// </summary>
        public enum SourceFileType
        {
            None = 0,
            Adif,
            Hrd4,
            Hrd5,
            Internal
        }

        /// <summary>
        /// Values run 0 to 4 in declaration order; reordering the members changes the number each
        /// name maps to.
        /// </summary>
        private enum TcActivityTabIds
        {
            FistsActivitiesTab = 0,
            FistsAwardsTab,
            CallsignChecklistTab,
            LoggingTab,
            RsgbVhfContestsTab
        }
    }
}

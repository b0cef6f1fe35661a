/*
 * Backs the program's main form: it keeps the window's restorable size, location, state and
 * awards-list column widths in user settings, loads a logbook table, and reports progress and
 * status while doing so. The constructor starts the log and publishes the instance through
 * MainForm before the designer controls are built. The move, resize and column-width handlers keep
 * NormalSize, NormalLocation and normalLvwFistsAwardsListColumnWidths current once initialized is
 * set, and SaveLayout writes those values rather than the live bounds. GetTable picks the internal
 * logbook, an HRD database or the ADIF loader, and records the choice in adifSource and
 * sourceDetails. ProgressHandler reads adifSource to scale the status-bar progress while a file
 * loads.
 */
#region Using directives

using AdifUtilities;
using ControlLibrary;
using QuavaVan.Properties;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Web;
using System.Web.Services;
using System.Windows.Forms;

#endregion

namespace QuavaVan
{
    /// <summary>
    /// This partial class includes the standard initialization and interface, file, tool and menu
    /// event handling methods.
    /// </summary>
    public partial class FISTSLogConv : System.Windows.Forms.Form
    {

        #region Constants and fields

        /// <summary>
        /// Two caption and tooltip pairs for btnFistsActivityCreateEntry: the first pair is for
        /// entering an activity and the second for creating a callsign checklist.
        /// </summary>
        private const string btnFistsActivityCreateEntryTextEnterActivity = "Enter Activity";
        private const string btnFistsActivityCreateEntryTooltipEnterActivity = "Send in an entry for the selected activity.";
        private const string btnFistsActivityCreateEntryTextCreateCheckList = "Create Check List";
        private const string btnFistsActivityCreateEntryTooltipCreateCheckList = "Creat a callsign checklist for use in a spreadsheet.";
        /// <summary>
        /// Read directly by SaveLayout and LoadLayout, so it must be assigned before either of them
        /// runs.
        /// </summary>
        private Properties.Settings settings;
        /// <summary>
        /// Shared height of the three default form sizes declared further down, so only their
        /// widths differ.
        /// </summary>
        private const int defaultSizeHeight = 530;
        private StringCollection callsignChecklistBandsListAllBands;
        private StringCollection callsignChecklistBandsListIncludeSelectedBands;
        private StringCollection callsignChecklistBandsListExcludeSelectedBands;
        /// <summary>
        /// Number of progress steps for one pass over a file in ProgressHandler; the fraction read
        /// is scaled to 0..20.
        /// </summary>
        private const int maxProgress = 20;
        private System.Windows.Forms.Button btnFistsActivityCreateEntry;
        private System.Windows.Forms.DateTimePicker dateTimePicker;
        private System.Windows.Forms.Label dateLabel;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private System.Windows.Forms.Button CloseButton;
        private System.Windows.Forms.Timer doubleClickTimer;
        private DCRadioButton FistsLadder;
        private DCRadioButton FistsExchangeYourAgeWeek;
        private ControlLibrary.FileSelectorBox fileSelectorBox1;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.Label lblCallsign;
        private System.Windows.Forms.TextBox txtCallsign;
        private System.Windows.Forms.Button btnHelp;
        private System.Windows.Forms.Button btnSettings;
        private DCRadioButton FistsStraightKeyWeek;
        private DCRadioButton EucwQrsWeek;
        private System.Windows.Forms.Button btnCreateCalendar;
        private System.Windows.Forms.StatusStrip statusBar;
        private System.Windows.Forms.ToolStripStatusLabel statusLabel;
        private System.Windows.Forms.ToolStripStatusLabel statusDate;
        private System.Windows.Forms.LinkLabel lblFistsLadder;
        private System.Windows.Forms.LinkLabel lblFistsExchangeYourAgeWeek;
        private System.Windows.Forms.LinkLabel lblFistsStraightKeyWeek;
        private System.Windows.Forms.LinkLabel lblEucwQrsWeek;
        private System.ComponentModel.BackgroundWorker bgwMemlistDownload;
        private System.Windows.Forms.TabControl tcConverter;
        private System.Windows.Forms.TabPage tabFISTSActivities;
        private System.Windows.Forms.TabPage tabFISTSAwards;
        private System.Windows.Forms.TabPage tabRsgbVhfContests;
        private System.Windows.Forms.Label lblRsgbVhfContests;
        private System.Windows.Forms.ListBox lbRsgbVhfContests;
        private System.Windows.Forms.Label lblRsgbVhfContestDates;
        private System.Windows.Forms.ListBox lbRsgbVhfContestDates;
        private System.Windows.Forms.Label lblRsgbVhfContestSection;
        private System.Windows.Forms.ComboBox cboRsgbVhfContestSection;
        private System.Windows.Forms.Label lblRsgbVhfContestBand;
        private System.Windows.Forms.ComboBox cboRsgbVhfContestBand;
        private System.Windows.Forms.Label lblRsgbVhfContestStationLocator;
        private System.Windows.Forms.TextBox txtRsgbVhfContestStationLocator;
        private System.Windows.Forms.Label lblRsgbVhfContestReceiveEquipment;
        private System.Windows.Forms.TextBox txtRsgbVhfContestReceiveEquipment;
        private System.Windows.Forms.Label lblRsgbVhfContestPower;
        private System.Windows.Forms.TextBox txtRsgbVhfContestPower;
        private System.Windows.Forms.Label lblRsgbVhfContestTransmitEquipment;
        private System.Windows.Forms.TextBox txtRsgbVhfContestTransmitEquipment;
        private System.Windows.Forms.Label lblRsgbVhfContestClub;
        private System.Windows.Forms.TextBox txtRsgbVhfContestClub;
        private System.Windows.Forms.Label lblRsgbVhfContestSubmitterPostCode;
        private System.Windows.Forms.TextBox txtRsgbVhfContestSubmitterPostCode;
        private System.Windows.Forms.Label lblRsgbVhfContestAntennaHeightAsl;
        private System.Windows.Forms.TextBox txtRsgbVhfContestAntennaHeightAsl;
        private System.Windows.Forms.Label lblRsgbVhfContestAntennaHeightAgl;
        private System.Windows.Forms.TextBox txtRsgbVhfContestAntennaHeightAgl;
        private System.Windows.Forms.Label lblRsgbVhfContestAntenna;
        private System.Windows.Forms.TextBox txtRsgbVhfContestAntenna;
        private System.Windows.Forms.Label lblRsgbVhfContestRemarks;
        private System.Windows.Forms.TextBox txtRsgbVhfContestRemarks;
        private System.Windows.Forms.Label lblRsgbVhfContestSubmitterName;
        private System.Windows.Forms.TextBox txtRsgbVhfContestSubmitterName;
        private System.Windows.Forms.TextBox txtRsgbVhfContestSubmitterCallsign;
        private System.Windows.Forms.Label lblRsgbVhfContestSubmitterCity;
        private System.Windows.Forms.TextBox txtRsgbVhfContestSubmitterCity;
        private System.Windows.Forms.Label lblRsgbVhfContestSubmitterAddress2;
        private System.Windows.Forms.TextBox txtRsgbVhfContestSubmitterAddress2;
        private System.Windows.Forms.Label lblRsgbVhfContestSubmitterAddress1;
        private System.Windows.Forms.TextBox txtRsgbVhfContestSubmitterAddress1;
        private System.Windows.Forms.TextBox txtRsgbVhfContestSubmitterEmail;
        private System.Windows.Forms.Label lblRsgbVhfContestSubmitterEmail;
        private System.Windows.Forms.Label lblRsgbVhfContestSubmitterTelephone;
        private System.Windows.Forms.TextBox txtRsgbVhfContestSubmitterTelephone;
        private System.Windows.Forms.Label lblRsgbVhfContestSubmitterCounty;
        private System.Windows.Forms.TextBox txtRsgbVhfContestSubmitterCounty;
        private System.Windows.Forms.TextBox txtRsgbVhfContestOperators;
        private System.Windows.Forms.Label lblRsgbVhfContestOperators;
        private System.Windows.Forms.Label lblRsgbVhfContestSubmitterCallsign;
        private System.Windows.Forms.GroupBox gbSubmittedBy;
        private System.Windows.Forms.GroupBox gbContestStation;
        private System.Windows.Forms.Label lblRsgbVhfContestStationCallsign;
        private System.Windows.Forms.TextBox txtRsgbVhfContestStationCallsign;
        private System.Windows.Forms.Label lblRsgbVhfContestStationPostCode;
        private System.Windows.Forms.TextBox txtRsgbVhfContestStationPostCode;
        private System.Windows.Forms.Label lblRsgbVhfContestStationAddress1;
        private System.Windows.Forms.TextBox txtRsgbVhfContestStationAddress1;
        private System.Windows.Forms.TextBox txtRsgbVhfContestStationAddress2;
        private System.Windows.Forms.Label lblRsgbVhfContestStationAddress2;
        private System.Windows.Forms.GroupBox gbContestDetails;
        private System.Windows.Forms.ListView lvwFistsAwardsList;
        private System.Windows.Forms.ColumnHeader colFistsAwardsListAward;
        private System.Windows.Forms.ColumnHeader colFistsAwardsListTargetPoints;
        private System.Windows.Forms.ColumnHeader colFistsAwardsListGainedPoints;
        private System.Windows.Forms.ColumnHeader colFistsAwardsListComplete;
        private System.Windows.Forms.Panel pnlClubRemarks;
        private System.Windows.Forms.ColumnHeader colFistsAwardsListCategory;
        private System.Windows.Forms.ColumnHeader colFistsAwardsListProgress;
        private System.Windows.Forms.ColumnHeader colFistsAwardsListCompletedOn;
        private System.Windows.Forms.Button btnFistsAwardsCreateFistsAwardsXml;
        private System.Windows.Forms.Panel pnlFistsAwardCategories;
        private System.Windows.Forms.RadioButton rbFistsAwardCategoryAny;
        private System.Windows.Forms.RadioButton rbFistsAwardCategoryQrp;
        private System.Windows.Forms.Button btnFistsAwardsCreateApplication;
        private System.Windows.Forms.Button btnFistsAwardsViewDetails;
        private System.Windows.Forms.Button btnFistsAwardsCreateCountriesXml;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ComboBox cboRsgbVhfContestMode;
        private System.Windows.Forms.Label lblRsgbVhfContestMode;
        private System.Windows.Forms.ToolStripProgressBar statusProgressBar;
        private System.Windows.Forms.Button btnCreateMemberList;
        private System.Windows.Forms.HelpProvider helpProvider;
        private System.Windows.Forms.ContextMenuStrip cmsFistsAwardsList;
        private System.Windows.Forms.ToolStripMenuItem tsmiFistsAwardsListViewDetails;
        private System.Windows.Forms.ToolStripMenuItem tsmiFistsAwardsListCreateApplication;
        private System.Windows.Forms.TabPage tabLogging;
        private QsoLogbook qlLogging;
        private System.Windows.Forms.Button btnRsgbVhfContestConvert;
        private System.Windows.Forms.RadioButton rbLogbookExternal;
        private System.Windows.Forms.RadioButton rbLogbookInternal;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem tsmiFistsAwardsListCopy;
        private System.Windows.Forms.ToolStripMenuItem tsmiFistsAwardsListSelectAll;
        private System.Windows.Forms.LinkLabel lblFistsSprint;
        private DCRadioButton FistsSprint;
        private System.Windows.Forms.Label lblAmericas;
        private System.Windows.Forms.Label lblEurope;
        private System.Windows.Forms.LinkLabel lblFistsG3zqsStraightKey;
        private DCRadioButton FistsG3zqsStraightKey;
        private DCRadioButton Titanic24HourSprint;
        private System.Windows.Forms.LinkLabel lblTitanic24HourSprint;
        private DCRadioButton CountiesWeek;
        private System.Windows.Forms.LinkLabel lblCountiesWeek;
        private DCRadioButton FistsEuSilverJubileeWeek;
        private System.Windows.Forms.LinkLabel lblFistsEuSilverJubileeWeek;
        private System.Windows.Forms.PictureBox pbLogo;
        private System.Windows.Forms.Button btnCabrillo;
        private System.Windows.Forms.Label lblEucw;
        private System.Windows.Forms.LinkLabel lblFistsInternationalDays;
        private DCRadioButton FistsInternationalDays;
        private System.Windows.Forms.LinkLabel lblFistsFifthSundays;
        private DCRadioButton FistsFifthSundays;
        private DCRadioButton EucwSnakesAndLadders;
        private System.Windows.Forms.LinkLabel lblEucwSnakesAndLadders;
        private System.Windows.Forms.Button btnCreateSnakesAndLaddersCountryList;
        private System.ComponentModel.BackgroundWorker bgwVersionCheck;
        private System.Windows.Forms.LinkLabel lblFistsTwoMetre;
        private DCRadioButton FistsTwoMetre;
        private System.Windows.Forms.TextBox txtMyGridSquare;
        private System.Windows.Forms.Label lblMyGridSquare;
        private System.Windows.Forms.LinkLabel lblFistsDotDotDash;
        private DCRadioButton FistsDotDotDash;
        private System.Windows.Forms.Label lblFistsLadderNotEucw;
        private System.Windows.Forms.LinkLabel lblFistsSprintQrs;
        private DCRadioButton FistsSprintQrs;
        private System.Windows.Forms.LinkLabel lblFistsAccuracyChallenge;
        private DCRadioButton FistsAccuracyChallenge;
        private System.Windows.Forms.LinkLabel lblFistsMechanicalKeyDays;
        private DCRadioButton FistsMechanicalKeyDays;
        private System.Windows.Forms.Button btnFistsAwardsCheckAwards;
        private DCRadioButton FistsCumulatives;
        private System.Windows.Forms.LinkLabel lblFistsCumulatives;
        private System.Windows.Forms.LinkLabel lblFistsListenForLearners;
        private DCRadioButton FistsListenForLearners;
        private System.Windows.Forms.LinkLabel lblFistsWordSearch;
        private DCRadioButton FistsWordSearch;
        private System.Windows.Forms.LinkLabel lblFistsWinterSports;
        private DCRadioButton FistsWinterSports;
        private System.Windows.Forms.ToolStripMenuItem tsmiFistsAwardsListViewRules;
        private System.Windows.Forms.Button btnAwardOptions;
        private System.Windows.Forms.ToolStripMenuItem tsmiFistsAwardsListQrpOptions;
        private System.Windows.Forms.LinkLabel lblFistsDunkirkMemorial;
        private DCRadioButton FistsDunkirkMemorial;
        private System.Windows.Forms.LinkLabel lblFistsWhat3Words;
        private DCRadioButton FistsWhat3Words;
        private System.Windows.Forms.LinkLabel lblFistsAnniversary;
        private DCRadioButton FistsAnniversary;
        private System.Windows.Forms.LinkLabel lblFistsRoyalPlatinumJubilee;
        private DCRadioButton FistsRoyalPlatinumJubilee;
        private System.Windows.Forms.LinkLabel lblFistsChadburnCup;
        private DCRadioButton FistsChadburnCup;
        private System.Windows.Forms.Button btnChadburnCupSettings;
        private System.Windows.Forms.LinkLabel lblFistsWinterWarmer;
        private DCRadioButton FistsWinterWarmer;
        private System.Windows.Forms.LinkLabel lblFistsBigBen;
        private DCRadioButton FistsBigBen;
        private System.Windows.Forms.LinkLabel lblFistsWinYearbook;
        private DCRadioButton FistsWinYearbook;
        private System.Windows.Forms.LinkLabel lblFistsWinRogerSoFar;
        private DCRadioButton FistsWinRogerSoFar;
        private System.Windows.Forms.LinkLabel lblFistsEuropeanTour;
        private DCRadioButton FistsEuropeanTour;
        private System.Windows.Forms.LinkLabel lblFistsTopGun;
        private DCRadioButton FistsTopGun;
        private System.Windows.Forms.Button btnReview;
        private System.Windows.Forms.LinkLabel lblFistsCallThatAnAerial;
        private DCRadioButton FistsCallThatAnAerial;
        private System.Windows.Forms.LinkLabel lblFistsG0aydMemorial;
        private DCRadioButton FistsG0aydMemorial;
        private System.Windows.Forms.LinkLabel lblFistsBonfireNightValves;
        private DCRadioButton FistsBonfireNightValves;
        private System.Windows.Forms.LinkLabel lblFistsBugKeyWeek;
        private DCRadioButton FistsBugKeyWeek;
        private System.Windows.Forms.LinkLabel lblFistsThreeHourSprint;
        private DCRadioButton FistsThreeHourSprint;
        private System.Windows.Forms.LinkLabel lblFistsWordSearchCrossword;
        private DCRadioButton FistsWordSearchCrossword;
        private System.Windows.Forms.LinkLabel lblFistsMechanicalKey24HourSprints;
        private DCRadioButton FistsMechanicalKey24HourSprints;
        private System.Windows.Forms.LinkLabel lblFistsBugKey24HourSprints;
        private DCRadioButton FistsBugKey24HourSprints;
        private System.Windows.Forms.LinkLabel lblFistsStraightKey24HourSprints;
        private DCRadioButton FistsStraightKey24HourSprints;
        private System.Windows.Forms.TabPage tabCallsignChecklist;
        private System.Windows.Forms.GroupBox gbCallsignChecklist;
        private System.Windows.Forms.CheckBox f5mCheckBox;
        private System.Windows.Forms.CheckBox f8mCheckBox;
        private System.Windows.Forms.TextBox rowsInput;
        private System.Windows.Forms.TextBox columnsInput;
        private System.Windows.Forms.CheckBox chkCallsignChecklistIncludeYear;
        private System.Windows.Forms.Button btnCallsignChecklistClearAll;
        private System.Windows.Forms.Button btnCallsignChecklistSetAll;
        private System.Windows.Forms.Label lblBands;
        private System.Windows.Forms.ComboBox cbCallsignChecklistBands;
        private System.Windows.Forms.Label lblPeriod;
        private System.Windows.Forms.ComboBox cbCallsignChecklistPeriod;
        private System.Windows.Forms.CheckBox f23cmCheckBox;
        private System.Windows.Forms.Label rowsLabel;
        private System.Windows.Forms.CheckBox f70cmCheckBox;
        private System.Windows.Forms.CheckBox f2mCheckBox;
        private System.Windows.Forms.Label columnsLabel;
        private System.Windows.Forms.CheckBox f4mCheckBox;
        private System.Windows.Forms.CheckBox f6mCheckBox;
        private System.Windows.Forms.CheckBox f10mCheckBox;
        private System.Windows.Forms.CheckBox f12mCheckBox;
        private System.Windows.Forms.CheckBox f160mCheckBox;
        private System.Windows.Forms.CheckBox f15mCheckBox;
        private System.Windows.Forms.CheckBox f17mCheckBox;
        private System.Windows.Forms.CheckBox f80mCheckBox;
        private System.Windows.Forms.CheckBox f20mCheckBox;
        private System.Windows.Forms.CheckBox f40mCheckBox;
        private System.Windows.Forms.CheckBox f30mCheckBox;
        private System.Windows.Forms.Button BtnCreateChecklist;

        private int numberRows = -1;
        private int numberColumns = -1;
        private bool pendingMemberListReload = false;
        /// <summary>
        /// Until this is true, the move, resize and column-width handlers ignore their events, so
        /// events raised while the form is being set up cannot overwrite the saved normal layout.
        /// </summary>
        private bool initialized = false;
        /// <summary>
        /// Bounds of the window the last time it was in the Normal state; SaveLayout stores these
        /// so a form closed while maximized or minimized still reopens at restorable bounds.
        /// </summary>
        private System.Drawing.Size NormalSize = new System.Drawing.Size(0, 0);
        private System.Drawing.Point NormalLocation = new System.Drawing.Point(0, 0);
        /// <summary>
        /// Column widths of lvwFistsAwardsList last taken while the form was not minimized;
        /// SaveLayout writes this array to settings, and null is stored when no widths have been
        /// captured yet.
        /// </summary>
        private int[] normalLvwFistsAwardsListColumnWidths = null;
        private int[] initialLvwFistsAwardsListColumnWidths = null;
        /// <summary>
        /// Default widths for each logbook layout, all sharing defaultSizeHeight: 602, 814 and 864
        /// pixels wide.
        /// </summary>
        private System.Drawing.Size defaultSizeLogbookNone = new System.Drawing.Size(602, defaultSizeHeight);
        private System.Drawing.Size defaultSizeLogbookStandard = new System.Drawing.Size(814, defaultSizeHeight);
        private System.Drawing.Size defaultSizeLogbookG4yvm = new System.Drawing.Size(864, defaultSizeHeight);
        /// <summary>
        /// Lazily filled cache behind BandBoxes.
        /// </summary>
        private System.Windows.Forms.CheckBox[] bandCheckBoxes = null;
        /// <summary>
        /// Set by GetTable only when the ADIF loader is used; ProgressHandler uses it to choose
        /// between two-pass and single-pass scaling.
        /// </summary>
        private bool adifSource = false;
        /// <summary>
        /// Replaced with a fresh instance on each GetTable call, so type, file name and header
        /// never carry over from a previous load.
        /// </summary>
        private SourceDetails sourceDetails = new SourceDetails();
        /// <summary>
        /// Starts at -1, which no computed position can equal, so the first progress callback
        /// always updates the bar.
        /// </summary>
        private int lastProgressPosition = -1;
        private ActivityCalendar calendar = null;
        private DCRadioButton[] activityOptionButtons = null;
        private ActivityTitleDate[] activityTitlesDates = null;
        private bool changingCbCallsignChecklistBands = false;
        private bool fistsActivitiesTabInitialized = true;
        private bool fistsAwardsTabInitialized = false;
        private bool loggingTabInitialized = false;
        private bool rsgbVhfContestsTabInitialized = false;
        private int lastRsgbVhfContestsSelectedIndex = -1;
        private RsgbContestBandId? lastRsgbContestBandId = null;
        private Dictionary<string, RsgbVhfContestCoverSheet> rsgbVhfContestCoverSheets = null;
        private string coverSheetsPath = null;
        private bool popuatedFistsAwardsListColumnIds = false;
        private DateTime logLastUpdated = DateTime.MinValue;
        private string logLastFileName = "";
        private DateTime memlistLastUpdated = DateTime.MinValue;
        private MessageReporting lastFistsAwardsReporter = null;
        private FistsAward award = null;
        /// <summary>
        /// One flag per column index of the awards list; only the first entry starts true.
        /// </summary>
        private readonly bool[] lvwFistsAwardsColumnAscending = new bool[] { true, false, false, false, false, false, false, false, false, false, false, false };
        private bool? _isUpgrade = null;
        private System.ComponentModel.IContainer components = null;

        #endregion Constants and fields

        #region Constructor

        /// <summary>
        /// The log is started before InitializeComponent, so anything logged while the controls are
        /// created has somewhere to go. The log file is the product name plus ".log" in
        /// ProductNameAppPath, with a size limit of 50000. MainForm is set before the controls are
        /// built, so any code reached from InitializeComponent that reads MainForm finds this
        /// instance.
        /// </summary>
        public FISTSLogConv()
        {
            Logger.StartLog(Utilities.ShortProductNameVersion, Utilities.ProductNameAppPath + "\\" +
                System.Windows.Forms.Application.ProductName + ".log", 50000L);
            MainForm = this;
            InitializeComponent();
        }

        #endregion

         /// <summary>
         /// Fixed text "Upgrading", exposed as a static property so callers need no form instance.
         /// </summary>
         internal static string UpgradeMethodName
        {
            get
            {
                return "Upgrading";
            }
        }

        /// <summary>
        /// Builds the array on first access and then returns the cached copy. The band check boxes
        /// run from 160m to 23cm, in order of rising frequency. It must not be read before
        /// InitializeComponent has run: the fields would still be null, and the cached array would
        /// keep those nulls for good.
        /// </summary>
        private System.Windows.Forms.CheckBox[] BandBoxes
        {
            get
            {
                if (bandCheckBoxes == null)
                {
                    bandCheckBoxes = new System.Windows.Forms.CheckBox[]
                    {
                        f160mCheckBox, f80mCheckBox, f40mCheckBox, f30mCheckBox, f20mCheckBox, f17mCheckBox,
                        f15mCheckBox, f12mCheckBox, f10mCheckBox, f8mCheckBox, f6mCheckBox, f5mCheckBox,
                        f4mCheckBox, f2mCheckBox, f70cmCheckBox, f23cmCheckBox
                    };
                }
                return bandCheckBoxes;
            }
        }

        /// <summary>
        /// Static handle to the single form instance, assigned in the constructor and settable only
        /// from inside this class.
        /// </summary>
        public static FISTSLogConv MainForm { get; private set; }


        #region HandleUnhandledException

        /// <summary>
        /// Its signature matches ThreadExceptionEventHandler, so it can be attached to
        /// Application.ThreadException. It shows the exception's message through the logger and
        /// then shuts the application down; there is no attempt to recover.
        /// </summary>
        public void FISTSLogConv_HandleUnhandledException(System.Object sender, System.Threading.ThreadExceptionEventArgs e)
        {
            Logger.Log2Box("An unhandled exception has occurred." + "\r\n\r\n" + e.Exception.Message, e.Exception);
            System.Windows.Forms.Application.Exit();
        }

        #endregion

        #region Save and Restore form position and size

        /// <summary>
        /// Save the size and position of the form as user settings.
        /// Note: We need to use the normal size and normal position.
        /// </summary>
        private void SaveLayout()
        {
            // The normal bounds are written, not Size and Location, so a maximized or minimized
            // window does not save its maximized or minimized bounds as the size to restore.
            settings.QuavaVanSize = NormalSize;
            settings.QuavaVanLocation = NormalLocation;
            // The state is saved as it is, including Minimized; LoadLayout declines to reapply
            // Minimized on the next start.
            settings.QuavaVanWindowState = WindowState;
            settings.QuavaVanLvwFistsAwardsListColumnWidths = normalLvwFistsAwardsListColumnWidths;

            // Settings.Save persists the user-scoped values, so the layout survives a restart.
            settings.Save();
        }

        /// <summary>
        /// Set the size of the form from the user settings. Note: We need to set the normal
        /// size and normal position. Also save these as the values to use to restore the
        /// default layout.
        /// </summary>
        private void LoadLayout()
        {
            // All three values are read before anything is applied, so the log line below shows
            // exactly what was stored.
            System.Drawing.Size size = settings.QuavaVanSize;
            System.Drawing.Point point = settings.QuavaVanLocation;
            FormWindowState windowState = settings.QuavaVanWindowState;

            Logger.Log2(string.Format("Settings:   Size={0}, Location={1}, State={2}",
                size, point, windowState));

            // A saved size of -1 by -1 means no layout has been saved yet. In that case the
            // designer's size and location become the normal bounds and nothing else is restored.
            if (size.Height == -1 && size.Width == -1)
            {
                NormalSize = Size;
                NormalLocation = Location;

                Logger.Log2(string.Format("Defaults:   Size={0}, Location={1}, State={2}",
                    size, point, windowState));

                // Fix Windows 7 taskbar minimization issue.
                if (WindowState == FormWindowState.Minimized)
                {
                    Logger.Log2("formSize and formWidth are unintialised: overriding Minimized");
                    WindowState = FormWindowState.Normal;
                }
            }
            else
            {
                // Size and Location are applied before WindowState, so the normal bounds are in
                // place before any maximize and can be captured below.
                Size = size;
                Location = point;
                if (settings.QuavaVanLvwFistsAwardsListColumnWidths != null)
                {
                    // BeginUpdate and EndUpdate batch the width changes so the list redraws once,
                    // not once per column.
                    lvwFistsAwardsList.BeginUpdate();
                    // Stops at the shorter of the saved array and the current column count. For
                    // example, five saved widths and seven columns restore the first five and
                    // leave the last two at their designer widths, and a longer saved array never
                    // indexes past the columns.
                    for (int i = 0; i < settings.QuavaVanLvwFistsAwardsListColumnWidths.Length &&
                        i < lvwFistsAwardsList.Columns.Count; i++)
                    {
                        lvwFistsAwardsList.Columns[i].Width = settings.QuavaVanLvwFistsAwardsListColumnWidths[i];
                    }
                    lvwFistsAwardsList.EndUpdate();
                }

                // Fix Windows 7 taskbar minimization issue.
                // This should never happen, but I have left a fix in for it anyway!
                if (WindowState == FormWindowState.Minimized)
                {
                    Logger.Log2("Overriding Minimized");
                    WindowState = FormWindowState.Normal;
                }

                // The restored values become the new normal layout, so saving straight away
                // without moving or resizing writes the same values back.
                NormalSize = Size;
                NormalLocation = Location;
                // Taken from the list after restoring rather than copied from settings, so the
                // array always matches the current column count.
                normalLvwFistsAwardsListColumnWidths = new int[lvwFistsAwardsList.Columns.Count];
                for (int c = 0; c < lvwFistsAwardsList.Columns.Count; c++)
                {
                    normalLvwFistsAwardsListColumnWidths[c] = lvwFistsAwardsList.Columns[c].Width;
                }
                
                // A saved Minimized state is ignored, so the form never starts hidden in the
                // taskbar; Normal or Maximized is reapplied.
                if (windowState != FormWindowState.Minimized)
                {
                    WindowState = windowState;
                }
            }
            // Logs the values actually in effect after restoring, for comparison with the Settings
            // line above.
            Logger.Log2(string.Format("Properties: Size={0}, Location={1}, State={2}",
                Size, Location, WindowState));
        }

        /// <summary>
        /// Note: This is not the same as moving the window using Left or Top
        /// </summary>
        private void FISTSLogConv_LocationChanged(System.Object sender, System.EventArgs e)
        {
            // Any exception is logged and swallowed, so a failure while tracking the layout cannot
            // end the application from inside an event handler.
            try
            {
                // Only the Normal state is recorded: a minimized or maximized window's bounds are
                // not the ones to restore, and recording them would break SaveLayout.
                if (initialized)
                {
                    // Store the most recent size since the last time the window was normalised
                    if (WindowState == FormWindowState.Normal)
                    {
                        NormalSize = Size;
                        NormalLocation = Location;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Log2(ex);
            }
        }

        /// <summary>
        /// Records the same values as the LocationChanged handler at the end of a user drag or
        /// resize, so a size-only change that does not move the window is still captured.
        /// </summary>
        private void FISTSLogConv_ResizeEnd(System.Object sender, System.EventArgs e)
        {
            try
            {
                if (initialized)
                {
                    // Store the most recent size since the last time the window was normalised
                    if (WindowState == FormWindowState.Normal)
                    {
                        NormalSize = Size;
                        NormalLocation = Location;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Log2(ex);
            }
        }

        /// <summary>
        /// Widths are captured in the Normal and Maximized states but not while minimized. The
        /// whole array is rebuilt on each change so it always reflects every column, not just the
        /// one that changed.
        /// </summary>
        private void LvwFistsAwardsList_ColumnWidthChanged(object sender, ColumnWidthChangedEventArgs e)
        {
            try
            {
                if (initialized)
                {
                    // Store the column widths since the last time the window was normalised.
                    if (WindowState == FormWindowState.Normal || WindowState == FormWindowState.Maximized)
                    {
                        normalLvwFistsAwardsListColumnWidths = new int[lvwFistsAwardsList.Columns.Count];
                        for (int c = 0; c < lvwFistsAwardsList.Columns.Count; c++)
                        {
                            normalLvwFistsAwardsListColumnWidths[c] = lvwFistsAwardsList.Columns[c].Width;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Log2(ex);
            }
        }

        #endregion Save and Restore form position and size

        #region Load and Import ADIF methods

        /// <summary>
        /// Callback to update the status bar progress while a logbook is read.
        /// </summary>
        private void ProgressHandler(long position, long size, long recordsProcessed)
        {
            // A size of zero or less gives no usable fraction, so such calls are ignored; the
            // check also prevents a division by zero.
            if (size > 0)
            {
                // Reduces the file position to a step from 0 to maxProgress. For example, position
                // 500 of size 1000 gives fraction 0.5 and step 10.
                float fraction = (float)position / (float)size;
                int progressPosition = (int)(fraction * (float)maxProgress);
                // The bar is touched only when the step changes, so a callback for each record
                // does not repaint the status bar each time.
                if (progressPosition != lastProgressPosition)
                {
                    // A position past the end of the file would give a step above 20; the bar is
                    // then held at 19 instead.
                    if (progressPosition > maxProgress)
                    {
                        statusProgressBar.Value = maxProgress - 1;
                    }
                    else if (adifSource)
                    {
                        // For ADIF, recordsProcessed of -1 shifts the step into the upper half.
                        // With step 10 the bar shows 30 in that pass and 10 otherwise, so two
                        // passes over the file fill the bar one after the other.
                        statusProgressBar.Value = progressPosition + (recordsProcessed == -1L ? maxProgress : 0);
                    }
                    else
                    {
                        // A single-pass source is doubled to cover the same range; step 10 shows
                        // 20.
                        statusProgressBar.Value = progressPosition * 2;
                    }
                    lastProgressPosition = progressPosition;
                }
            }
        }

        #endregion Load and Import ADIF methods

        #region FISTS Award methods

        private string GetLogbookFile()
        {
            // With the external option selected the file comes from the file selector; otherwise
            // it is the internal logbook's path.
            return rbLogbookExternal.Checked ? fileSelectorBox1.FileName : QsoLogbook.LogbookAppPath;
        }

        /// <summary>
        /// Loads the whole logbook with no mode filter, the widest date range and no callsign, and
        /// returns the table; the result is null when loading failed.
        /// </summary>
        public LogbookDataSet.LOGBOOKDataTable GetTable(bool fists)
        {
            LogbookDataSet.LOGBOOKDataTable v5Tbl;
            GetTable(fists, string.Empty, DateTime.MinValue, DateTime.MaxValue, string.Empty, out v5Tbl);
            return v5Tbl;
        }

        /// <summary>
        /// Same as GetTable(bool) but passes the callsign typed by the user. In the code shown,
        /// only the ADIF branch makes use of it.
        /// </summary>
        private LogbookDataSet.LOGBOOKDataTable GetTableForAwards(bool fists, string uiCallsign)
        {
            LogbookDataSet.LOGBOOKDataTable v5Tbl;
            GetTable(fists, string.Empty, DateTime.MinValue, DateTime.MaxValue, uiCallsign, out v5Tbl);
            return v5Tbl;
        }

        /// <summary>
        /// Load the logbook from the internal logbook, an HRD version 5 or 4 database,
        /// or an ADIF file.
        /// </summary>
        /// <param name="mode">blank or cw or ssb etc</param>
        private void GetTable(bool fists, string mode, DateTime minStartTIme, DateTime maxStartTIme,
            string uiCallsign, out LogbookDataSet.LOGBOOKDataTable v5Tbl)
        {
            // Report file in the product's application folder. The loaders write their diagnostics
            // here, and the ADIF error message below reads it back.
            string reportFile = Utilities.ProductNameAppPath + "\\" + adifLoadReport;
            LogbookDataSet.LOGBOOKDataTable adifTable;
            LogbookDataSet.LOGBOOKDataTable table;
            // The extension is lowercased so ".MDB" and ".mdb" take the same branch. It is worked
            // out before the source is chosen, but the internal option wins even when the path has
            // an extension.
            string extension = Path.GetExtension(GetLogbookFile()).ToLowerInvariant();
            // v5Tbl starts out null, so a failure in any branch returns null to the caller instead
            // of an unassigned or stale table.
            v5Tbl = null;
            // Stop error when source type unknown.
            adifSource = false;
            sourceDetails = new SourceDetails();
            if (rbLogbookInternal.Checked)
            {
                v5Tbl = QsoLogbook.DbTable.Table;
                sourceDetails.SourceType = SourceFileType.Internal;
                sourceDetails.FileName = GetLogbookFile();
            }
            else if (extension == ".mdb")
            {
                try
                {
                    // An .mdb file is tried first as an HRD version 5 database and then as version
                    // 4. The first loader that fills a table sets the source type. If neither
                    // does, the exception sends control to the catch block, which reports the
                    // error and leaves v5Tbl null.
                    HrdV5MdbLoader hrdV5MdbLoader = new HrdV5MdbLoader();
                    if (hrdV5MdbLoader.Fill(GetLogbookFile(), reportFile, false, out table))
                    {
                        v5Tbl = table;
                        sourceDetails.SourceType = SourceFileType.Hrd5;
                        sourceDetails.FileName = GetLogbookFile();
                    }
                    else
                    {
                        HrdV4MdbLoader hrdV4MdbLoader = new HrdV4MdbLoader();
                        if (hrdV4MdbLoader.Fill(GetLogbookFile(), reportFile, false, out table))
                        {
                            v5Tbl = table;
                            sourceDetails.SourceType = SourceFileType.Hrd4;
                            sourceDetails.FileName = GetLogbookFile();
                        }
                        else
                        {
                            throw new Exception("Data table not found in database");
                        }
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show("FISTS Log Converter: Unable to open logbook" + "\r\n\r\n" + ex.Message,
                        "Unable to read data from logbook database", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                // Every other extension is handed to the ADIF loader, which can also report that a
                // spreadsheet needs Excel. ProgressHandler is passed in so the status bar follows
                // the read.
                AdifLoader adifLoader = new AdifLoader(
                    ProgressHandler);   
                // Set before Fill runs, so the progress callbacks raised during the read already
                // use ADIF scaling.
                adifSource = true;
                sourceDetails.SourceType = SourceFileType.Adif;
                string fileOpenErrorMessage;
                string errorMessage;
                switch (adifLoader.Fill(GetLogbookFile(), reportFile, fists, uiCallsign, out adifTable,
                    out fileOpenErrorMessage))
                {
                    case AdifLoader.ResultValue.Success:
                        v5Tbl = adifTable;
                        break;
                    // The table is still returned when the file had ADIF errors. The errors go to
                    // the report file, and its start is shown to the user.
                    case AdifLoader.ResultValue.SuccessWithAdifErrors:
                        string result = string.Empty;
                        try
                        {
                            StreamReader streamReader = new StreamReader(reportFile);
                            // Skips the first five lines of the report and then takes the rest; if
                            // the file has fewer lines, ReadToEnd returns an empty string.
                            for (int i = 0; i < 5; i++)
                            {
                                result = streamReader.ReadLine();
                            }
                            result = streamReader.ReadToEnd();
                            streamReader.Close();
                            // Each Replace shortens runs of three line breaks to two. With two
                            // passes, four consecutive breaks end up as two, so the message box
                            // has fewer blank lines.
                            result = result.Replace("\r\n\r\n\r\n", "\r\n\r\n").Replace("\r\n\r\n\r\n", "\r\n\r\n");
                            // Caps the text at 500 characters so a long error list still fits in a
                            // message box, and notes that the rest was left out.
                            if (result.Length > 500)
                            {
                                result = result.Substring(0, 500) + " ...\r\n\r\n(Further error details suppressed.)";
                            }
                        }
                        catch (Exception ex)
                        {
                            Logger.Log2("Unable to read ADIF Report File " + reportFile, ex);
                            // When the report cannot be read, the user is pointed to its path
                            // instead, and the table is still returned.
                            result = "See this file for details:\r\n" + reportFile;
                        }
                        MessageBox.Show("The ADIF file was read, but some records contain errors." + "\r\n\r\n" + result,
                            "ADIF file errors", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        v5Tbl = adifTable;
                        break;
                    case AdifLoader.ResultValue.FailedNoExcel:
                        // No table is produced here, so v5Tbl stays null after this message.
                        MessageBox.Show(
                            "Unable to read Excel spreadsheet because Microsoft Excel is not installed on this computer."
                                + "\r\n\r\nTry using a CSV (Comma Separated Values) file instead."
                            ,
                            "Unable to read Microsoft Excel spreadsheet", 
                            MessageBoxButtons.OK, 
                            MessageBoxIcon.Error);
                        break;
                    case AdifLoader.ResultValue.Failed:
                    default:
                        // The loader's own file-open message is preferred, then the one returned
                        // through the out parameter. If neither has text, only the generic line is
                        // shown.
                        if (adifLoader.FileOpenErrorMessage.Length > 0)
                        {
                            errorMessage = adifLoader.FileOpenErrorMessage;
                        }
                        else if (fileOpenErrorMessage.Length > 0)
                        {
                            errorMessage = fileOpenErrorMessage;
                        }
                        else
                        {
                            errorMessage = string.Empty;
                        }
                        MessageBox.Show(string.Format("Unable to read ADIF file. {0}",
                            errorMessage.Length > 0 ? "\r\n\r\n" + errorMessage : string.Empty), 
                            "Unable to read ADIF file", 
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                        break;
                }
                // The header record is copied whatever the result, so sourceDetails shows what the
                // loader saw even on failure.
                sourceDetails.HeaderRecord = adifLoader.HeaderRecord;
            }
        }

        #endregion FISTS Award methods
        #region Calendar methods

        private Callsign GetCallsign()
        {
            // Parses the callsign box through Callsign.GetCallsign each time it is called, so it
            // always reflects the current text.
            return Callsign.GetCallsign(txtCallsign.Text);
        }

        #endregion Calendar methods

        #region General utility methods

        /// <summary>
        /// Until I find something better!
        /// </summary>
        private void SetStatus(string message)
        {
            // Splits on all three line-ending forms with empty entries removed, so only the first
            // non-blank line is shown. For example, "Reading\r\n\r\nDone" shows "Reading", and an
            // empty message clears the label.
            string[] stringSeparators = new string[] { "\r\n", "\r", "\n" };
            string[] messageLines = message.Split(stringSeparators, StringSplitOptions.RemoveEmptyEntries);
            statusLabel.Text = messageLines.Length > 0 ? messageLines[0] : string.Empty;
            // Refresh repaints the status bar at once, so the text appears even while long work
            // keeps the UI thread busy.
            statusBar.Refresh();
        }

        #endregion General utility methods

        /// <summary>
        /// Force run of EUCW Snake & Ladders for command line running.
        /// </summary>
        public void RunEucwSnakesAndLadders()
        {
            // The option is checked before the click so the button's handler sees EUCW Snakes and
            // Ladders as the selected activity; PerformClick then runs the same handler as a user
            // click.
            EucwSnakesAndLadders.Checked = true;
            btnFistsActivityCreateEntry.PerformClick();
        }
    }
}

/*
 * A Windows Forms dialog for submitting an entry to an activity, built around one activity result
 * set, a callsign, the activity, a message reporter and a log converter that the caller supplies.
 * The main constructor stores these and works out the entry year from the result set's start
 * month. Closing the form goes through a handler that logs any exception instead of letting it
 * escape. A static helper fills a club combo box with a sorted club list headed by a fixed "none"
 * choice, which starts out selected.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing;
using AdifUtilities;
using System.Diagnostics.CodeAnalysis;
namespace QuavaVan.FistsActivities
{
	public partial class FistsActivitySubmitEntry : Form
    {
        #region Constants
        /// <summary>
        /// Label inserted at the top of the club combo box after sorting, so it stays first and is
        /// the default choice instead of falling into alphabetical order.
        /// </summary>
        const string euCwQrsWeekClubNone = "none";
        #endregion

        #region Structures
        #endregion

        #region Enums
        #endregion

        #region Class variables
        private ActivityType activityType;
        /// <summary>
        /// Set only in the parameterised constructor; a form built with the parameterless
        /// constructor leaves this null.
        /// </summary>
        private readonly FistsActivityResultSet activityResultSet;

        /// <summary>
        /// Taken from the result set's start month when the form is constructed and fixed from then
        /// on.
        /// </summary>
        private readonly int entryYear;
        private readonly Callsign callsign;
        private readonly FistsActivity activity;
        private readonly MessageReporting reporter;
        private readonly FISTSLogConv flc;

        private bool formClosing = false;

        // WordSearch/Crossword variables
        private WordSearchCrosswordAnswers WordSearchCrosswordAnswersControl;

        private FistsActivitySubmitEntrySettings settings;
        private bool initialized = false;

        private Panel pnlQsoList;
        private Button btnNext;
        private Button btnPrevious;
        private Label lblStep;
        private System.Windows.Forms.ToolTip toolTip;
        private HelpProvider helpProvider;
        private ContextMenuStrip cmsList;
        private ToolStripMenuItem tsmiViewQsoDetails;
        private ToolStripSeparator tsmiLine1;
        private ToolStripMenuItem tsmiCopy;
        private ToolStripMenuItem tsmiSelectAll;
        private Button btnViewQsoDetails;
        private Button btnClose;
        private LinkLabel lblActivityRules;
        private Label lblNumberOfQsos;
        private Button btnHelp;
        private ListView lvwQsos;
        private Panel pnlReport;
        private TextBox txtReport;
        private Panel pnlUserText;
        private Panel pnlUserTextEucwSnakesAndLadders;
        private Label lblEucwSnakesAndLaddersPeriod;
        private TextBox txtEucwSnakesAndLaddersCallsigns;
        private Label lblEucwSnakesAndLaddersCallsigns;
        private TextBox txtEucwSnakesAndLaddersPeriod;
        private TextBox txtEucwSnakesAndLaddersEmail;
        private Label lblSnakesAndLaddersEmail;
        private TextBox txtEucwSnakesAndLaddersName;
        private Label lblSnakesAndLaddersName;
        private Panel pnlUserTextEucwQrsWeek;
        private TextBox txtEucwQrsWeekAddress;
        private Label lblEucwQrsWeekAddress;
        private TextBox txtEucwQrsWeekName;
        private Label lblEucwQrsWeekName;
        private TextBox txtEucwQrsWeekStation;
        private Label lblEucwQrsWeekStation;
        private TextBox txtEucwQrsWeekYear;
        private Label lblEucwQrsWeekYear;
        private TextBox txtEucwQrsWeekQth;
        private Label lblEucwQrsWeekQth;
        private TextBox txtEucwQrsWeekMemberNo;
        private Label lblEucwQrsWeekMemberNo;
        private Label lblEucwQrsWeekClub;
        private ComboBox cboEucwQrsWeekClass;
        private Label lblEucwQrsWeekClass;
        private Label lblEucwQrsWeekMostReadableMorse;
        private ComboBox cboEucwQrsWeekAwardPreference;
        private Label lblEucwQrsWeekAwardPreference;
        private Button btnUserTextSaveAs;
        private Button btnUserTextPreview;
        private Button btnUserTextCopyToClipboard;
        private Button btnUserTextSubmit;
        private TextBox txtEucwQrsWeekEmail;
        private Label lblEucwQrsWeekEmail;
        private SaveFileDialog saveFileDialog;
        private ErrorProvider errorProvider;
        private Label lblEucwSnakesAndLaddersComments;
        private TextBox txtEucwSnakesAndLaddersComments;
        private Label lblEucwQrsWeekComments;
        private TextBox txtEucwQrsWeekComments;
        private Label lblStar3;
        private Label lblStar2;
        private Label lblStar1;
        private Label lblStar8;
        private Label lblStar7;
        private Label lblStar6;
        private Label lblStar5;
        private Label lblStar4;
        private ComboBox cboEucwQrsWeekMostReadableMorse3;
        private ComboBox cboEucwQrsWeekMostReadableMorse2;
        private ComboBox cboEucwQrsWeekMostReadableMorse1;
        private Label lblPoints;
        private Panel pnlUserTextFists;
        private TextBox txtFistsEmail;
        private TextBox txtFistsName;
        private TextBox txtFistsCallsign;
        private Label lblStar14;
        private Label lbllblStar14;
        private Label lblStar13;
        private Label lblFistsComments;
        private TextBox txtFistsComments;
        private Label lblFistsEmail;
        private Label lblFistsName;
        private Label lblFistsCallsign;
        private TextBox txtFistsDate;
        private Label lblFistsDate;
        private Panel pnlUserTextFistsAm;
        private TextBox txtFistsAmEmail;
        private ComboBox cboFistsAmClass;
        private TextBox txtFistsAmClubFistsNumber;
        private TextBox txtFistsAmClubName;
        private TextBox txtFistsAmAddress;
        private TextBox txtFistsAmOperatorsName;
        private TextBox txtFistsAmCallUsedForThisEvent;
        private Label lblStar9;
        private Label lblStar10;
        private Label lblStar11;
        private Label lblFistsAmComments;
        private TextBox txtFistsAmComments;
        private Label lblFistsAmEmail;
        private Label lblFistsAmClass;
        private Label lblFistsAmClubFistsNumber;
        private Label lblFistsAmClubName;
        private Label lblFistsAmAddress;
        private Label lblFistsAmOperatorsName;
        private Label lblFistsAmCallUseForThisEvent;
        private TextBox txtFistsAmDate;
        private Label lblFistsAmDate;
        private Label lblStar12;
        private TextBox txtFistsAmFistsNumber;
        private Label lblFistsAmFistsNumber;
        private Label lblStar15;
        private Label lblStar16;
        private TextBox txtFistsAmTypeOfKeyUsed;
        private Label lblFistsAmTypeOfKeyUsed;
        private TextBox txtFistsAmOperatorsCall;
        private Label lblStar17;
        private Label lblFistsAmOperatorsCall;
        private Label lblStar18;
        private ComboBox cboEucwQrsWeekClub;
        private Label lblFistsExtra;
        private TextBox txtFistsExtra;

        // QSO list variables
        private readonly bool[] lvwQsosColumnAscending = { true, false, false, false, false, false, false, false, false, false, false, false, false };
        private bool lvwQsosLastSortColumnAscending = true;
        /// <summary>
        /// Together with the flag above, the list starts out sorted by the Date column in ascending
        /// order.
        /// </summary>
        private FistsAwardQsosListColumnId lvwQsosLastSortColumnId = FistsAwardQsosListColumnId.Date;
        /// <summary>
        /// These size, location and column-width fields start as an empty size, the origin point
        /// and null arrays until code assigns them.
        /// </summary>
        private Size normalSize = new Size(0, 0);
        private Point normalLocation = new Point(0, 0);
        private int[] normalLvwQsosColumnWidths = null;
        private Size initialSize = new Size(0, 0);
        private int[] initialLvwQsosColumnWidths = null;
        /// <summary>
        /// The form starts on the Report step.
        /// </summary>
        private Step currentStep = Step.Report;
        #endregion

        #region Constructors
        /// <summary>
        /// Only builds the controls, so every field supplied by the other constructor keeps its
        /// default value, and the result set stays null.
        /// </summary>
        public FistsActivitySubmitEntry()
		{
            InitializeComponent();
		}
    
        /// <summary>
        /// Chains to the parameterless constructor, so InitializeComponent runs before any argument
        /// is stored.
        /// </summary>
        public FistsActivitySubmitEntry(FistsActivityResultSet activityEntry,
                                        Callsign callsign,
                                        FistsActivity activity,
                                        MessageReporting reporter,
                                        FISTSLogConv flc)
            : this()
        {
            activityResultSet = activityEntry;
            this.callsign = callsign;
            this.activity = activity;
            this.reporter = reporter;
            this.flc = flc;

            // Reads StartMonth straight away, so a null activityEntry throws here while the form
            // is being constructed.
            entryYear = activityResultSet.StartMonth.Year;
        }
        #endregion

        #region Events
        #region Form controls
        /// <summary>
        /// Any exception raised while the form closes, such as one from its closing event handlers,
        /// is logged instead of reaching the caller.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            try
            {
                Close();
            }
            catch (Exception ex)
            {
                // Log it
                Logger.Log2Box(ex);
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// Load the EUCW QRS week clubs combo box
        /// </summary>
        /// <param name="cbo">The combo box to load</param>
        static void LoadEuCwQrsWeekClub(ComboBox cbo)
        {
            // Load the clubs into the combo box and sort
            cbo.Items.AddRange(EucwQrsWeekConverter.EucwClubs);
            // Setting Sorted to true sorts the items just added in place. Setting it back to false
            // afterwards keeps that order but turns off automatic sorting, so the Insert below
            // really places "none" at index 0 instead of adding it at its alphabetical position.
            cbo.Sorted = true;
            cbo.Refresh();
            cbo.Sorted = false;
            
            // Add the none option and select it
            cbo.Items.Insert(0, euCwQrsWeekClubNone);
            // Selecting index 0 makes "none" the starting choice, so the box never starts with
            // nothing selected.
            cbo.SelectedIndex = 0;
        }
    }
}

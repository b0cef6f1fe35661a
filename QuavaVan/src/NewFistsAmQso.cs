/*
 * Shows a Windows Forms dialog that either logs a new QSO or edits an existing logbook row, chosen
 * by which constructor is used. The two-argument constructor gives New mode; the three-argument
 * one passes the row through Utilities.RemoveNulls and switches to Edit mode. On Load the form
 * fills its combo boxes and stacks every additional-field group box on the FISTS box's spot. It
 * restores the last field set shown, then loads either the edit row or a fresh QSO before marking
 * itself initialized. Start and end times are held as UTC and shown in local time when
 * Utilities.DisplayUtc is false. Rows saved while the dialog is open are collected in NewRows.
 */
namespace QuavaVan {
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Windows.Forms;

    using QuavaVan.QsoLogging;

    public partial class NewFistsAmQso : Form {
        /// <summary>
        /// Assigned only by the constructors that take a callsign and table; the parameterless
        /// constructor leaves it null, which the assert in Load catches.
        /// </summary>
        private LoggingSettings loggingSettings;
        private Size defaultSize;
        private Point defaultLocation;

        /// <summary>
        /// Built in Load in the same order as allGroupBoxRadioButtons, so index i of one array
        /// matches index i of the other.
        /// </summary>
        private GroupBox[] allGroupBoxes;
        private RadioButton[] allGroupBoxRadioButtons;

        private const int usaDxcc = 291;
        /// <summary>
        /// The inclusion combos are filled with these instances and preselected by reference, so a
        /// selection matches only when these same objects are used.
        /// </summary>
        private InclusionItem inclusionItemInclude = new InclusionItem(Utilities.QsoInclusion.Include, "Claim QSO");
        private InclusionItem inclusionItemNoPoints = new InclusionItem(Utilities.QsoInclusion.NoPoints, "Claim QSO - 0 Points");
        private InclusionItem inclusionItemExclude = new InclusionItem(Utilities.QsoInclusion.Exclude, "Don't claim QSO");
        private bool dirty = false;
        private bool idle = true;
        /// <summary>
        /// Set true only at the end of a Load that did not throw, after every control has been
        /// filled and the QSO loaded; it stays false if Load fails.
        /// </summary>
        private bool initialized = false;
        private LogbookDataSet.LOGBOOKDataTable tbl = null;
        private LogbookDataSet.LOGBOOKRow row = null;
        private Callsign entrantCallsign = null;
        /// <summary>
        /// Readonly but still assignable in a constructor, which is how the edit constructor
        /// switches it to Edit. It picks the help page and which stored setting holds the last
        /// additional-fields tab.
        /// </summary>
        private readonly DialogMode dialogMode = DialogMode.New;
        /// <summary>
        /// Starts with capacity 10 and is cleared at the start of each Load. NewRows hands out this
        /// same list instance.
        /// </summary>
        private System.Collections.Generic.List<LogbookDataSet.LOGBOOKRow> newRows = new System.Collections.Generic.List<LogbookDataSet.LOGBOOKRow>(10);
        private System.Windows.Forms.Label lblCall;
        private System.Windows.Forms.TextBox txtCall;
        private System.Windows.Forms.Label lblFreq;
        private System.Windows.Forms.TextBox txtRstRcvd;
        private System.Windows.Forms.Label lblStart;
        private System.Windows.Forms.TextBox txtName;
        private System.Windows.Forms.Label lblEnd;
        private System.Windows.Forms.TextBox txtQth;
        private System.Windows.Forms.Label lblRstRcvd;
        private System.Windows.Forms.TextBox txtFistsMemberNo;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.Label lblQth;
        private System.Windows.Forms.Label lblFistsMemberNo;
        private System.Windows.Forms.Label lblBand;
        private System.Windows.Forms.ComboBox cboBand;
        private System.Windows.Forms.DateTimePicker dtpEndTime;
        private System.Windows.Forms.Button btnSetStartTime;
        private System.Windows.Forms.Button btnSetEndTime;
        private System.Windows.Forms.ComboBox cboMode;
        private System.Windows.Forms.Label lblMode;
        private System.Windows.Forms.Label lblRstSent;
        private System.Windows.Forms.TextBox txtRstSent;
        private System.Windows.Forms.Label lblFistsCcNo;
        private System.Windows.Forms.TextBox txtFistsCcNo;
        private System.Windows.Forms.TextBox txtAreaCode;
        private System.Windows.Forms.Label lblAreaCode;
        private System.Windows.Forms.TextBox txtAge;
        private System.Windows.Forms.Label lblAge;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.ComboBox cboCountry;
        private System.Windows.Forms.Label lblCountry;
        private System.Windows.Forms.Button btnSaveClose;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button btnHelp;
        private System.Windows.Forms.Label lblFreqMHz;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.HelpProvider helpProvider;
        private System.Windows.Forms.TextBox txtFreq;
        private System.Windows.Forms.Label lblComment;
        private System.Windows.Forms.TextBox txtComment;
        private System.Windows.Forms.Label lblStar1;
        private System.Windows.Forms.Label lblStar2;
        private System.Windows.Forms.Label lblStar3;
        private System.Windows.Forms.Label lblStar4;
        private System.Windows.Forms.Label lblStar5;
        private System.Windows.Forms.Label lblStar6;
        private System.Windows.Forms.Label lblDxcc;
        private System.Windows.Forms.TextBox txtRxPwr;
        private System.Windows.Forms.Label lblTxPwr;
        private System.Windows.Forms.TextBox txtTxPwr;
        private System.Windows.Forms.Label lblRxPwr;
        private System.Windows.Forms.ErrorProvider errorProvider;
        private DateTimePicker2 dtpStartTime;
        private System.Windows.Forms.TextBox txtDxcc;
        private System.Windows.Forms.Label lblLocator;
        private System.Windows.Forms.TextBox txtGridSquare;
        private System.Windows.Forms.RadioButton rbShowFieldsMyStation;
        private System.Windows.Forms.RadioButton rbShowFieldsRsgbVhfContest;
        private System.Windows.Forms.RadioButton rbShowFieldsFists;
        private System.Windows.Forms.GroupBox grpFieldsMyStation;
        private System.Windows.Forms.GroupBox grpFieldsRsgbVhfContest;
        private System.Windows.Forms.GroupBox grpFieldsFists;
        private System.Windows.Forms.Label lblStationCallsign;
        private System.Windows.Forms.TextBox txtStationCallsign;
        private System.Windows.Forms.Label lblOperator;
        private System.Windows.Forms.Label lblOwnerCallsign;
        private System.Windows.Forms.TextBox txtOperator;
        private System.Windows.Forms.TextBox txtOwnerCallsign;
        private System.Windows.Forms.TextBox txtMyDxcc;
        private System.Windows.Forms.Label lblMyDxcc;
        private System.Windows.Forms.ComboBox cboMyCountry;
        private System.Windows.Forms.Label lblMyCountry;
        private System.Windows.Forms.Label lblSrxString;
        private System.Windows.Forms.TextBox txtSrxString;
        private System.Windows.Forms.GroupBox grpShowFields;
        private System.Windows.Forms.TextBox txtEucwClubName;
        private System.Windows.Forms.TextBox txtEucwClubMemberNo;
        private System.Windows.Forms.Label lblEucwClubName;
        private System.Windows.Forms.Label lblEucwClubMemberNo;
        private System.Windows.Forms.Label lblMyGridSquare;
        private System.Windows.Forms.TextBox txtMyGridSquare;
        private System.Windows.Forms.Label lblStx;
        private System.Windows.Forms.TextBox txtStx;
        private System.Windows.Forms.Label lblSrx;
        private System.Windows.Forms.TextBox txtSrx;
        private System.Windows.Forms.Button btnSetEndToStartTime;
        private System.Windows.Forms.Button btnSetStartToEndTime;
        private System.Windows.Forms.TextBox txtDuration;
        private System.Windows.Forms.Label lblDuration;
        private System.Windows.Forms.Label lblDistance;
        private System.Windows.Forms.TextBox txtDistance;
        private System.Windows.Forms.Button btnLookupFistsMemberNo;
        private System.Windows.Forms.ComboBox cboState;
        private System.Windows.Forms.Label lblState;
        private System.Windows.Forms.Label lblFistsActivitiesInclusion;
        private System.Windows.Forms.ComboBox cboFistsActivitiesInclusion;
        private System.Windows.Forms.Label lblFistsAwardsInclusion;
        private System.Windows.Forms.ComboBox cboFistsAwardsInclusion;
        private System.Windows.Forms.Label lblRsgbVhfContestInclusion;
        private System.Windows.Forms.ComboBox cboRsgbVhfContestsInclusion;
        private TextBox txtAlphaNumeric;
        private Label lblAlphaNumeric;
        private GroupBox grpFieldsQsl;
        private DateTimePicker2 dtpQslSDate;
        private Label lblQslSDate;
        private Label lblQslSent;
        private ComboBox cboQslSent;
        private DateTimePicker2 dtpQslRDate;
        private Label lblQslRDate;
        private Label lblQslRcvd;
        private ComboBox cboQslRcvd;
        private RadioButton rbShowFieldsQsl;
        private Button btnSetQslSDate;
        private Button btnSetQslRDate;
        private TextBox txtPrefix;
        private Label lblPrefix;
        private Label lblCnty;
        private TextBox txtCnty;
        private Label lblQsoComplete;
        private ComboBox cboQsoComplete;
        private TextBox txtQslMsg;
        private Label lblQslMsg;
        private TextBox txtMyRadio;
        private Label lblMyRadio;
        private TextBox txtMyAntenna;
        private Label lblMyAntenna;
        private GroupBox grpFieldsSOTA;
        private TextBox txtSOTARef;
        private Label lblSOTARef;
        private Label lblMySOTARef;
        private TextBox txtMySOTARef;
        private RadioButton rbShowFieldsSOTA;
        private GroupBox grpFieldsEqsl;
        private Button btnSetEqslSDate;
        private Button btnSetEqslRDate;
        private DateTimePicker2 dtpEqslRDate;
        private Label lblEqslRDate;
        private Label lblEqslRcvd;
        private ComboBox cboEqslRcvd;
        private DateTimePicker2 dtpEqslSDate;
        private Label lblEqslSDate;
        private Label lblEqslSent;
        private ComboBox cboEqslSent;
        private RadioButton rbShowFieldsEqsl;
        private GroupBox grpFieldsClubLog;
        private Button btnSetClubLogUploadDate;
        private DateTimePicker2 dtpClubLogUploadDate;
        private Label lblClubLogUploadDate;
        private Label lblClubLogUpload;
        private ComboBox cboClubLogUpload;
        private RadioButton rbShowFieldsClubLog;
        private RadioButton rbShowFieldsLotw;
        private GroupBox grpFieldsLotw;
        private Button btnSetLotwSDate;
        private Button btnSetLotwRDate;
        private DateTimePicker2 dtpLotwRDate;
        private Label lblLotwRDate;
        private Label lblLotwRcvd;
        private ComboBox cboLotwRcvd;
        private DateTimePicker2 dtpLotwSDate;
        private Label lblLotwSDate;
        private Label lblLotwSent;
        private ComboBox cboLotwSent;
        private ToolStrip toolStrip;
        private ToolStripButton tsBtnSave;
        private ToolStripButton tsBtnSaveClose;
        private ToolStripButton tsBtnHelp;
        private ToolStripButton tsbBtnClose;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Drawing.Size normalSize = new Size(0, 0);
        private System.Drawing.Point normalLocation = new Point(0, 0);
        /// <summary>
        /// Starts true. setNewQsoTimes reads it so that the first QSO can start at the current time
        /// rather than at the last logged end time.
        /// </summary>
        private bool firstQso = true;
        private validatingEvent[] validatingEvents = null;

        /// <summary>
        /// Leaves tbl, row and loggingSettings null, so this constructor alone does not give Load
        /// what it needs.
        /// </summary>
        internal NewFistsAmQso() {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// New-mode constructor: row stays null, so Load takes the new-QSO path. Settings come from
        /// LoggingSettings.Default.
        /// </summary>
        internal NewFistsAmQso(Callsign entrantCallsign, LogbookDataSet.LOGBOOKDataTable tbl)
            : this() {
            this.entrantCallsign = entrantCallsign;
            this.tbl = tbl;
            this.loggingSettings = LoggingSettings.Default;
        }

        /// <summary>
        /// Edit-mode constructor. It chains through the New-mode constructor first, so entrant,
        /// table and settings are set before the row is cleaned and Edit mode is set. Load picks
        /// the edit path by row being non-null, not by dialogMode.
        /// </summary>
        internal NewFistsAmQso(Callsign entrantCallsign, LogbookDataSet.LOGBOOKDataTable tbl, LogbookDataSet.LOGBOOKRow row)
            : this(entrantCallsign, tbl) {
            Utilities.RemoveNulls(row);
            this.row = row;
            this.dialogMode = DialogMode.Edit;
        }

        /// <summary>
        /// Returns the live list rather than a copy, so callers see rows added after they read it,
        /// and the list is emptied again if the form reloads.
        /// </summary>
        public System.Collections.Generic.List<LogbookDataSet.LOGBOOKRow> NewRows {
            get { return newRows; }
        }

        /// <summary>
        /// Rebuilds the value from its components to drop fractional seconds, e.g. 14:03:27.812
        /// becomes 14:03:27. The result has DateTimeKind.Unspecified, which ToLocalTime treats as
        /// UTC.
        /// </summary>
        private DateTime getUtcNowWholeSeconds() {
            DateTime utcNow = DateTime.UtcNow;
            return new DateTime(utcNow.Year, utcNow.Month, utcNow.Day, utcNow.Hour, utcNow.Minute, utcNow.Second);
        }

        /// <summary>
        /// In UTC display mode the picker already holds UTC. Otherwise it holds local time and is
        /// converted back, so callers always get UTC.
        /// </summary>
        private DateTime getDtpStartTimeUtc() {
            return (Utilities.DisplayUtc ? dtpStartTime.Value : dtpStartTime.Value.ToUniversalTime());
        }

        /// <summary>
        /// Values earlier than Utilities.Year1900 produce a warning and are clamped to it before
        /// being shown. The value is converted to local time only when the display is not UTC.
        /// </summary>
        private void setDtpStartTimeUtc(DateTime value) {
            if (value < Utilities.Year1900) {
                MessageBoxEx.Show(this, "Invalid QSO start date/time of " + value.ToString("dd MMM yyyy  HH:mm") + " UTC\r\n\r\nDisplaying start date/time as 01 Jan 1900 UTC", "Invalid QSO start date/time", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                value = Utilities.Year1900;
            }
            dtpStartTime.Value = Utilities.DisplayUtc ? value : value.ToLocalTime();
        }

        private DateTime getDtpEndTimeUtc() {
            return (Utilities.DisplayUtc ? dtpEndTime.Value : dtpEndTime.Value.ToUniversalTime());
        }

        /// <summary>
        /// Mirrors setDtpStartTimeUtc for the end picker, with the same clamping to Year1900 and
        /// the same local-time conversion.
        /// </summary>
        private void setDtpEndTimeUtc(DateTime value) {
            if (value < Utilities.Year1900) {
                MessageBoxEx.Show(this, "Invalid QSO end date/time of " + value.ToString("dd MMM yyyy  HH:mm") + " UTC\r\n\r\nDisplaying end date/time as 01 Jan 1900 UTC", "Invalid QSO end date/time", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                value = Utilities.Year1900;
            }
            dtpEndTime.Value = Utilities.DisplayUtc ? value : value.ToLocalTime();
        }

        /// <summary>
        /// Joins the start picker's UTC date with the end picker's UTC time of day, ignoring the
        /// end picker's own date. If the end time is earlier than the start time, the QSO is taken
        /// to cross midnight: start 23:50 on the 5th with end 00:10 gives 00:10 on the 6th. Equal
        /// times give the same instant, a zero duration.
        /// </summary>
        private DateTime getDtpAbsoluteEndTimeUtc() {
            DateTime qsoStartUtc = getDtpStartTimeUtc();
            DateTime qsoEndUtc = getDtpEndTimeUtc();
            DateTime absoluteEndUtc = qsoStartUtc.Date + qsoEndUtc.TimeOfDay;
            if (qsoEndUtc.TimeOfDay < qsoStartUtc.TimeOfDay) {
                absoluteEndUtc = absoluteEndUtc.AddDays(1);
            }
            return absoluteEndUtc;
        }

        /// <summary>
        /// Returns only the UTC calendar date. In local display mode the conversion can move the
        /// date a day either way near midnight.
        /// </summary>
        private DateTime getDtpDateUtc(DateTimePicker dtp) {
            return (Utilities.DisplayUtc ? dtp.Value.Date : dtp.Value.ToUniversalTime().Date);
        }

        /// <summary>
        /// Stores only the date part, converted to local first when times are shown in local time.
        /// </summary>
        private void setDtpDateUtc(DateTimePicker dtp, DateTime value) {
            dtp.Value = (Utilities.DisplayUtc ? value.Date : value.ToLocalTime().Date);
        }

        /// <summary>
        /// Chooses the default start for a new QSO from the configured source and puts it in both
        /// pickers, so start and end begin equal.
        /// </summary>
        private void setNewQsoTimes() {
            DateTime utcNowStripped = getUtcNowWholeSeconds();
            // A stored last end time at or before Year1900 counts as no previous QSO, so the
            // current time is used instead.
            DateTime qsoStartTimeUtc = (loggingSettings.lastEndTime <= Utilities.Year1900) ? getUtcNowWholeSeconds() : loggingSettings.lastEndTime;
            DateTime dt;
            switch ((UserSettingsLogging.QsoStartDateTimeSource)loggingSettings.DefaultQsoStartDateTimeSource) {
                case UserSettingsLogging.QsoStartDateTimeSource.CurrentThenLastLogged:
                    dt = (this.firstQso ? utcNowStripped : qsoStartTimeUtc);
                    break;
                case UserSettingsLogging.QsoStartDateTimeSource.Current:
                    dt = utcNowStripped;
                    break;
                case UserSettingsLogging.QsoStartDateTimeSource.LastLogged:
                    dt = qsoStartTimeUtc;
                    break;
                // An unrecognised source value behaves like CurrentThenLastLogged: the current
                // time for the first QSO, the last logged time afterwards.
                default:
                    dt = (this.firstQso ? utcNowStripped : qsoStartTimeUtc);
                    break;
            }
            this.setDtpStartTimeUtc(dt);
            this.setDtpEndTimeUtc(dt);
        }

        /// <summary>
        /// New and Edit modes each remember their own last tab in separate settings. Any stored
        /// value without a case here falls back to the FISTS fields.
        /// </summary>
        private void loadAdditionalFieldSetting() {
            AdditionalFieldsTabId tabId = (AdditionalFieldsTabId)(this.dialogMode == DialogMode.New ? loggingSettings.lastAdditionalFieldsNewQso : loggingSettings.lastAdditionalFields);
            switch (tabId) {
                case NewFistsAmQso.AdditionalFieldsTabId.Fists:
                    rbShowFieldsFists.Checked = true;
                    break;
                case NewFistsAmQso.AdditionalFieldsTabId.MyStation:
                    rbShowFieldsMyStation.Checked = true;
                    break;
                case NewFistsAmQso.AdditionalFieldsTabId.Qsl:
                    rbShowFieldsQsl.Checked = true;
                    break;
                case NewFistsAmQso.AdditionalFieldsTabId.SOTA:
                    rbShowFieldsSOTA.Checked = true;
                    break;
                case NewFistsAmQso.AdditionalFieldsTabId.ClubLog:
                    rbShowFieldsClubLog.Checked = true;
                    break;
                case NewFistsAmQso.AdditionalFieldsTabId.Eqsl:
                    rbShowFieldsEqsl.Checked = true;
                    break;
                case NewFistsAmQso.AdditionalFieldsTabId.RsgbVhfContests:
                    rbShowFieldsRsgbVhfContest.Checked = true;
                    break;
                default:
                    rbShowFieldsFists.Checked = true;
                    break;
            }
        }
        /// <summary>
        /// Maps the checked radio button back to a tab id, checking in a fixed order and defaulting
        /// to FISTS. It writes the id to the setting for the current mode and saves it. Any
        /// exception is logged and not rethrown.
        /// </summary>
        private void saveAdditionalFieldsSetting() {
            try {
                AdditionalFieldsTabId tabId;
                if (rbShowFieldsFists.Checked) {
                    tabId = AdditionalFieldsTabId.Fists;
                } else if (rbShowFieldsMyStation.Checked) {
                    tabId = AdditionalFieldsTabId.MyStation;
                } else if (rbShowFieldsQsl.Checked) {
                    tabId = AdditionalFieldsTabId.Qsl;
                } else if (rbShowFieldsSOTA.Checked) {
                    tabId = AdditionalFieldsTabId.SOTA;
                } else if (rbShowFieldsClubLog.Checked) {
                    tabId = AdditionalFieldsTabId.ClubLog;
                } else if (rbShowFieldsEqsl.Checked) {
                    tabId = AdditionalFieldsTabId.Eqsl;
                } else if (rbShowFieldsRsgbVhfContest.Checked) {
                    tabId = AdditionalFieldsTabId.RsgbVhfContests;
                } else {
                    tabId = AdditionalFieldsTabId.Fists;
                }
                if (this.dialogMode == DialogMode.New) {
                    loggingSettings.lastAdditionalFieldsNewQso = (int)tabId;
                } else {
                    loggingSettings.lastAdditionalFields = (int)tabId;
                }
                loggingSettings.Save();
            } catch (System.Exception ex) {
                Logger.Log2(ex);
            }
        }

        /// <summary>
        /// Load handler. Its steps depend on order: the arrays and layout come first, the combos
        /// are filled before the saved tab and any QSO values are applied, and initialized is set
        /// last.
        /// </summary>
        private void NewQso_Load(object sender, System.EventArgs e) {
            try {
                System.Diagnostics.Debug.Assert(this.loggingSettings != null);

                // Chooses the help page by dialog mode, so new and edit dialogs open different
                // topics.
                string helpString = (this.dialogMode == DialogMode.New ? "logginglognewqsodialog.htm" : "loggingeditqsodialog.htm");
                helpProvider.HelpNamespace = Utilities.HelpPath;
                helpProvider.SetHelpKeyword(this, helpString);

                this.allGroupBoxes = new GroupBox[] {
                    this.grpFieldsFists,
                    this.grpFieldsMyStation,
                    this.grpFieldsQsl,
                    this.grpFieldsSOTA,
                    this.grpFieldsEqsl,
                    this.grpFieldsClubLog,
                    this.grpFieldsLotw,
                    this.grpFieldsRsgbVhfContest
                };
                this.allGroupBoxRadioButtons = new RadioButton[] {
                    this.rbShowFieldsFists,
                    this.rbShowFieldsMyStation,
                    this.rbShowFieldsQsl,
                    this.rbShowFieldsSOTA,
                    this.rbShowFieldsEqsl,
                    this.rbShowFieldsClubLog,
                    this.rbShowFieldsLotw,
                    this.rbShowFieldsRsgbVhfContest
                };
                // Sizes the form to end 45 pixels below btnClose. This happens before loadLayout
                // runs.
                this.Height = this.btnClose.Top + this.btnClose.Height + 45;

                this.loadLayout();

                // Aligns the tops of the four plain buttons with the tool strip.
                this.btnSave.Top = this.toolStrip.Top;
                this.btnSaveClose.Top = this.toolStrip.Top;
                this.btnClose.Top = this.toolStrip.Top;
                this.btnHelp.Top = this.toolStrip.Top;

                // Moves every group box except the FISTS one onto the FISTS box's position, so all
                // of them overlap in one place.
                foreach (GroupBox gb in this.allGroupBoxes) {
                    if (gb != this.grpFieldsFists) {
                        gb.Top = this.grpFieldsFists.Top;
                        gb.Left = this.grpFieldsFists.Left;
                    }
                }
                // Outside development builds only the RSGB VHF contest radio button is hidden; its
                // group box is still stacked with the others.
                if (!Utilities.Development) {
                    this.rbShowFieldsRsgbVhfContest.Visible = false;
                }

                // Empties the list of saved rows so a reloaded form does not report rows from an
                // earlier session.
                this.newRows.Clear();
                this.lblStart.Text = (Utilities.DisplayUtc ? "Start (UTC):" : "Start (Local):");
                this.lblEnd.Text = (Utilities.DisplayUtc ? "End (UTC):" : "End (Local):");
                // The label's unit follows the kilometres setting; the value in txtDistance is not
                // converted here.
                this.lblDistance.Text = (this.loggingSettings.showDistancesInKilometres ? "Distance (km):" : "Distance (mi):");

                this.cboBand.Items.AddRange(LoggingDefaults.Bands.ToArray());
                this.cboMode.Items.AddRange(LoggingDefaults.Modes.ToArray());
                // Both country combos are filled from the same list type, called separately for
                // each control.
                this.cboCountry.Items.AddRange(CountryList.GetCountryList(CountryList.ListType.Cl2b, true).GetComboArray());
                this.cboState.Items.AddRange(UsaStates.GetComboArray());
                this.cboMyCountry.Items.AddRange(CountryList.GetCountryList(CountryList.ListType.Cl2b, true).GetComboArray());
                QsoComplete.InitializeComboBox(this.cboQsoComplete);

                this.loadAdditionalFieldSetting();

                // The awards and activities combos offer only claim or don't claim. The RSGB combo
                // below also offers a zero-point claim. All three start on the include item.
                this.cboFistsAwardsInclusion.Items.Clear();
                this.cboFistsAwardsInclusion.Items.AddRange(new InclusionItem[] {
                    inclusionItemInclude,
                    inclusionItemExclude
                });
                this.cboFistsAwardsInclusion.SelectedItem = inclusionItemInclude;
                this.cboFistsActivitiesInclusion.Items.Clear();
                this.cboFistsActivitiesInclusion.Items.AddRange(new InclusionItem[] {
                    inclusionItemInclude,
                    inclusionItemExclude
                });
                this.cboFistsActivitiesInclusion.SelectedItem = inclusionItemInclude;

                this.cboRsgbVhfContestsInclusion.Items.Clear();
                this.cboRsgbVhfContestsInclusion.Items.AddRange(new InclusionItem[] {
                    inclusionItemInclude,
                    inclusionItemNoPoints,
                    inclusionItemExclude
                });
                this.cboRsgbVhfContestsInclusion.SelectedItem = inclusionItemInclude;

                // The paper, eQSL, LoTW and Club Log date pickers all default to today's date.
                // Their "set date" buttons start disabled.
                QslRcvdValue.InitializeComboBox(this.cboQslRcvd, QslService.Paper);
                this.btnSetQslRDate.Enabled = false;
                this.setDtpDateUtc(this.dtpQslRDate, DateTime.UtcNow);

                QslSentValue.InitializeComboBox(this.cboQslSent, QslService.Paper);
                this.btnSetQslSDate.Enabled = false;
                this.setDtpDateUtc(this.dtpQslSDate, DateTime.UtcNow);

                QslRcvdValue.InitializeComboBox(this.cboEqslRcvd, QslService.Eqsl);
                this.btnSetEqslRDate.Enabled = false;
                this.setDtpDateUtc(this.dtpEqslRDate, DateTime.UtcNow);

                QslSentValue.InitializeComboBox(this.cboEqslSent, QslService.Eqsl);
                // When the eQSL upload state is anything but Never, the eQSL sent combo preselects
                // its fourth entry instead of its default.
                if (QuavaVan.QsoUploading.EqslAccount.UploadToEqsl != QuavaVan.QsoUploading.EqslAccount.EqslUploadStates.Never) {
                    this.cboEqslSent.SelectedIndex = 3;
                }
                this.btnSetEqslSDate.Enabled = false;
                this.setDtpDateUtc(this.dtpEqslSDate, DateTime.UtcNow);

                QslRcvdValue.InitializeComboBox(this.cboLotwRcvd, QslService.Lotw);
                this.btnSetLotwRDate.Enabled = false;
                this.setDtpDateUtc(this.dtpLotwRDate, DateTime.UtcNow);

                QslSentValue.InitializeComboBox(this.cboLotwSent, QslService.Lotw);
                this.btnSetLotwSDate.Enabled = false;
                this.setDtpDateUtc(this.dtpLotwSDate, DateTime.UtcNow);

                ClubLogUploadValue.InitializeComboBox(this.cboClubLogUpload);
                this.btnSetClubLogUploadDate.Enabled = false;
                this.setDtpDateUtc(this.dtpClubLogUploadDate, DateTime.UtcNow);

                // The presence of a row, not dialogMode, decides whether existing values are
                // loaded or new-QSO defaults are set.
                if (this.row != null) {
                    this.loadEditQso();
                } else {
                    this.loadNewQso();
                }
                // Set only after loading succeeds and before enableControls runs. If anything
                // above throws, the exception is logged and shown, and initialized stays false.
                this.initialized = true;
                this.enableControls();
            } catch (Exception ex) {
                Logger.Log2Box(ex);
            }
        }
    }
}

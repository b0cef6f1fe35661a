/*
 * A Windows Forms dialog for logging a new QSO into the logbook table, or editing an existing row
 * of it. The two-argument constructor starts a new entry and the three-argument constructor starts
 * an edit; each stores the shared logging settings that later steps read. When the form loads it
 * fills every combo box, stacks the optional field groups in one spot, restores the last chosen
 * group from the settings, and then loads either the edited row or defaults for a new QSO. Times
 * are kept in UTC: every picker getter and setter converts through Utilities.DisplayUtc when the
 * pickers show local time.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using QuavaVan.QsoLogging;
using QuavaVan.QsoUploading;
using Microsoft.VisualBasic;

namespace QuavaVan
{
    public partial class NewQso : Form
    {
        #region Class data

        /// <summary>
        /// Only the two- and three-argument constructors assign this, so a form built with the
        /// parameterless constructor has null settings, which the Load handler asserts against.
        /// </summary>
        private readonly LoggingSettings loggingSettings;

        /// <summary>
        /// Filled in Load. This array and the radio-button array below list the eight optional
        /// field groups in the same order, so matching indexes refer to the same group.
        /// </summary>
        private GroupBox[] allGroupBoxes;
        private RadioButton[] allGroupBoxRadioButtons;

        private const int usaDxcc = 291;

        #region Form fields

        private Label lblCall;
        private TextBox txtCall;
        private Label lblFreq;
        private TextBox txtRstRcvd;
        private Label lblStart;
        private TextBox txtName;
        private Label lblEnd;
        private TextBox txtQth;
        private Label lblRstRcvd;
        private TextBox txtFistsMemberNo;
        private Label lblName;
        private Label lblQth;
        private Label lblFistsMemberNo;
        private Label lblBand;
        private ComboBox cboBand;
        private DateTimePicker dtpEndTime;
        private Button btnSetStartTime;
        private Button btnSetEndTime;
        private ComboBox cboMode;
        private Label lblMode;
        private Label lblRstSent;
        private TextBox txtRstSent;
        private Label lblFistsCcNo;
        private TextBox txtFistsCcNo;
        private TextBox txtAreaCode;
        private Label lblAreaCode;
        private TextBox txtAge;
        private Label lblAge;
        private ComboBox cboCountry;
        private Label lblCountry;
        private Label lblFreqMHz;
        private ToolTip toolTip;
        private HelpProvider helpProvider;
        private TextBox txtFreq;
        private Label lblComment;
        private TextBox txtComment;
        private Label lblStar1;
        private Label lblStar2;
        private Label lblStar3;
        private Label lblStar4;
        private Label lblStar5;
        private Label lblStar6;
        private Label lblDxcc;
        private TextBox txtRxPwr;
        private Label lblTxPwr;
        private TextBox txtTxPwr;
        private Label lblRxPwr;
        private ErrorProvider errorProvider;

        #endregion

        private DateTimePicker2 dtpStartTime;
        private TextBox txtDxcc;
        private Label lblLocator;
        private TextBox txtGridSquare;
        private RadioButton rbShowFieldsMyStation;
        private RadioButton rbShowFieldsRsgbVhfContest;
        private RadioButton rbShowFieldsFists;
        private GroupBox grpFieldsMyStation;
        private GroupBox grpFieldsRsgbVhfContest;
        private GroupBox grpFieldsFists;
        private Label lblStationCallsign;
        private TextBox txtStationCallsign;
        private Label lblOperator;
        private Label lblOwnerCallsign;
        private TextBox txtOperator;
        private TextBox txtOwnerCallsign;
        private TextBox txtMyDxcc;
        private Label lblMyDxcc;
        private ComboBox cboMyCountry;
        private Label lblMyCountry;

        private Label lblSrxString;
        private TextBox txtSrxString;
        private GroupBox grpShowFields;
        private TextBox txtEucwClubName;
        private TextBox txtEucwClubMemberNo;
        private Label lblEucwClubName;
        private Label lblEucwClubMemberNo;
        private Label lblMyGridSquare;
        private TextBox txtMyGridSquare;
        private Label lblStx;
        private TextBox txtStx;
        private Label lblSrx;
        private TextBox txtSrx;
        private Button btnSetEndToStartTime;
        private Button btnSetStartToEndTime;
        private TextBox txtDuration;
        private Label lblDuration;
        private Label lblDistance;
        private TextBox txtDistance;
        private Button btnLookupFistsMemberNo;
        private ComboBox cboState;
        private Label lblState;
        
        private Label lblFistsActivitiesInclusion;
        private ComboBox cboFistsActivitiesInclusion;
        private Label lblFistsAwardsInclusion;
        private ComboBox cboFistsAwardsInclusion;
        private Label lblRsgbVhfContestInclusion;
        private ComboBox cboRsgbVhfContestsInclusion;
        private TextBox txtAlphaNumeric;
        private Label lblAlphaNumeric;
        
        #region QSL info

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

        #endregion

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

        #region eQSL info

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

        #endregion

        #region CLublog info

        private GroupBox grpFieldsClubLog;
        private Button btnSetClubLogUploadDate;
        private DateTimePicker2 dtpClubLogUploadDate;
        private Label lblClubLogUploadDate;
        private Label lblClubLogUpload;
        private ComboBox cboClubLogUpload;
        private RadioButton rbShowFieldsClubLog;

        #endregion

        #region LoTW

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

        #endregion

        #endregion

        #region ToolStrip

        private ToolStrip toolStrip;
        private ToolStripButton tsBtnSave;
        private ToolStripButton tsBtnSaveClose;
        private ToolStripButton tsBtnHelp;
        private ToolStripButton tsbBtnClose;

        #endregion

        #region ProgMode

        private ComboBox cboPropMode;
        private Label lblPropMode;

        #endregion

        #region Morse code key

        private Label LblMorseKeyType;
        private ComboBox CboMorseKeyType;
        private Label LblMorseKeyInfo;
        private TextBox TxtMorseKeyInfo;
        private Label LblMyMorseKeyType;
        private ComboBox CboMyMorseKeyType;
        private Label LblMyMorseKeyInfo;
        private TextBox TxtMyMorseKeyInfo;

        #endregion

        /// <summary>
        /// The combos select by reference through SelectedItem. The same three instances must
        /// therefore be both added to the items and selected, or the selection will not match any
        /// item.
        /// </summary>
        private readonly InclusionItem inclusionItemInclude = new InclusionItem(Utilities.QsoInclusion.Include, "Claim QSO");
        private readonly InclusionItem inclusionItemNoPoints = new InclusionItem(Utilities.QsoInclusion.NoPoints, "Claim QSO - 0 Points");
        private readonly InclusionItem inclusionItemExclude = new InclusionItem(Utilities.QsoInclusion.Exclude, "Don't claim QSO");

        private bool dirty = false;
        private readonly bool idle = true;
        /// <summary>
        /// Set to true only at the very end of a successful Load, after LoadEditQso or LoadNewQso
        /// and before EnableControls. If Load throws, it stays false.
        /// </summary>
        private bool initialized = false;
        /// <summary>
        /// The logbook table passed to the constructors. It is read-only after construction.
        /// </summary>
        private readonly LogbookDataSet.LOGBOOKDataTable tbl = null;
        /// <summary>
        /// A non-null row makes Load call LoadEditQso; a null row makes it call LoadNewQso.
        /// </summary>
        private LogbookDataSet.LOGBOOKRow row = null;
        private readonly Callsign entrantCallsign = null;
        /// <summary>
        /// Edit is set only by the three-argument constructor. The mode chooses the help page and
        /// which settings field remembers the last additional-fields group.
        /// </summary>
        private readonly DialogMode dialogMode = DialogMode.New;
        /// <summary>
        /// Starts with room for ten rows and is emptied at the start of each Load. Callers read it
        /// through NewRows.
        /// </summary>
        private readonly List<LogbookDataSet.LOGBOOKRow> newRows = new List<LogbookDataSet.LOGBOOKRow>(10);

        private Size normalSize = new Size(0, 0);
        private Point normalLocation = new Point(0, 0);

        /// <summary>
        /// The date/time values of the start/end/qsl dates are reset to the 
        /// current time only for the first QSO.
        /// Subsequent QSOs use either the current time or the last end time.
        /// </summary>
        private bool firstQso = true;

        #region Constructors etc

        /// <summary>
        /// Builds the controls only. Settings, table and row stay unset, so the other constructors
        /// chain here first.
        /// </summary>
        internal NewQso()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs InitializeComponent through this() before it stores the entrant, the table and the
        /// default logging settings.
        /// </summary>
        internal NewQso(Callsign entrantCallsign, LogbookDataSet.LOGBOOKDataTable tbl)
            : this()
        {
            this.entrantCallsign = entrantCallsign;
            this.tbl = tbl;
            this.loggingSettings = LoggingSettings.Default;
        }

        /// <summary>
        /// Chains to the new-QSO constructor, then runs Utilities.RemoveNulls on the row before
        /// storing it and switching the mode to Edit.
        /// </summary>
        internal NewQso(Callsign entrantCallsign, LogbookDataSet.LOGBOOKDataTable tbl, LogbookDataSet.LOGBOOKRow row) : this(entrantCallsign, tbl)
        {
            Utilities.RemoveNulls(row);
            this.row = row;
            this.dialogMode = DialogMode.Edit;
        }

        #endregion

        /// <summary>
        /// Returns the form's own list, not a copy, so later changes to it show through.
        /// </summary>
        public List<LogbookDataSet.LOGBOOKRow> NewRows
        {
            get
            {
                return newRows;
            }
        }

        /// <summary>
        /// Rebuilds the current UTC time from its parts, which drops the fraction of a second:
        /// 12:34:56.789 becomes 12:34:56. The result has Kind Unspecified, and ToLocalTime treats
        /// an Unspecified value as UTC.
        /// </summary>
        private DateTime GetUtcNowWholeSeconds()
        {
            DateTime utcNow = DateTime.UtcNow;
            return new DateTime(utcNow.Year, utcNow.Month, utcNow.Day, utcNow.Hour, utcNow.Minute, utcNow.Second);
        }


        /// <summary>
        /// When the picker shows UTC its value is returned as is. Otherwise the local picker value
        /// is converted to UTC.
        /// </summary>
        private DateTime GetDtpStartTimeUtc()
        {
            return Utilities.DisplayUtc ? dtpStartTime.Value : dtpStartTime.Value.ToUniversalTime();
        }

        /// <summary>
        /// Values earlier than Utilities.Year1900 raise a warning and are clamped to it. The UTC
        /// value is then converted to local time when the pickers show local time.
        /// </summary>
        private void SetDtpStartTimeUtc(DateTime value)
        {
            if (value < Utilities.Year1900)
            {
                MessageBoxEx.Show(this, "Invalid QSO start date/time of " + value.ToString("dd MMM yyyy  HH:mm") + " UTC\r\n\r\nDisplaying start date/time as 01 Jan 1900 UTC", "Invalid QSO start date/time", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                value = Utilities.Year1900;
            }

            dtpStartTime.Value = Utilities.DisplayUtc ? value : value.ToLocalTime();
        }

        /// <summary>
        /// The end-picker counterpart of GetDtpStartTimeUtc, using the same UTC/local rule.
        /// </summary>
        private DateTime GetDtpEndTimeUtc()
        {
            return Utilities.DisplayUtc ? dtpEndTime.Value : dtpEndTime.Value.ToUniversalTime();
        }

        /// <summary>
        /// Applies the same clamp-and-convert rule as SetDtpStartTimeUtc to the end picker.
        /// </summary>
        private void SetDtpEndTimeUtc(DateTime value)
        {
            if (value < Utilities.Year1900)
            {
                MessageBoxEx.Show(this, "Invalid QSO end date/time of " + value.ToString("dd MMM yyyy  HH:mm") + " UTC\r\n\r\nDisplaying end date/time as 01 Jan 1900 UTC", "Invalid QSO end date/time", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                value = Utilities.Year1900;
            }
            dtpEndTime.Value = Utilities.DisplayUtc ? value : value.ToLocalTime();
        }

        /// <summary>
        /// Ignores the end picker's date. It takes the start date plus the end time of day, and if
        /// that time of day is before the start's, the QSO is taken to cross midnight. Example:
        /// start 23:50 on day D and end 00:10 gives 00:10 on day D+1. Equal times give the start
        /// instant itself.
        /// </summary>
        private DateTime GetDtpAbsoluteEndTimeUtc()
        {
            DateTime startTime = GetDtpStartTimeUtc();
            DateTime endTime = GetDtpEndTimeUtc();

            DateTime absoluteEndTime = startTime.Date + endTime.TimeOfDay;

            if (endTime.TimeOfDay < startTime.TimeOfDay)
            {
                absoluteEndTime = absoluteEndTime.AddDays(1);
            }

            return absoluteEndTime;
        }

        /// <summary>
        /// In local mode the full value is converted to UTC before the time is dropped. Near
        /// midnight the returned date can therefore differ from the date the picker shows.
        /// </summary>
        private DateTime GetDtpDateUtc(DateTimePicker dtp)
        {
            return Utilities.DisplayUtc ? dtp.Value.Date : dtp.Value.ToUniversalTime().Date;
        }

        /// <summary>
        /// Stores only the date part. In local mode the UTC value is converted first, so the shown
        /// date can be a day either side of the UTC date.
        /// </summary>
        private void SetDtpDateUtc(DateTimePicker dtp, DateTime value)
        {
            dtp.Value = Utilities.DisplayUtc ? value.Date : value.ToLocalTime().Date;
        }

        /// <summary>
        /// Sets initial dates for a new QSO.
        /// This is dependent on the user setting for the default date/time:
        /// Current date/time, 
        /// Last logged end date/time,
        /// Current date/time for the first QSO and the last logged end date/time for subsequent QSOs
        /// </summary>
        private void SetNewQsoTimes()
        {
            // Fractions of a second are dropped so the pickers start on a whole second.
            DateTime currentUtc = GetUtcNowWholeSeconds();

            // Falls back to the current time when no end time later than Year1900 has been
            // recorded.
            DateTime lastEndTimeOrCurrentDateTime = 
                loggingSettings.lastEndTime > Utilities.Year1900 ? loggingSettings.lastEndTime : GetUtcNowWholeSeconds();

            DateTime defaultDateTime;

            // Any unrecognised stored value falls to the default branch and behaves like
            // CurrentThenLastLogged.
            switch ((UserSettingsLogging.QsoStartDateTimeSource)loggingSettings.DefaultQsoStartDateTimeSource)
            {
                case UserSettingsLogging.QsoStartDateTimeSource.Current:
                    defaultDateTime = currentUtc;
                    break;

                case UserSettingsLogging.QsoStartDateTimeSource.LastLogged:
                    defaultDateTime = lastEndTimeOrCurrentDateTime;
                    break;

                case UserSettingsLogging.QsoStartDateTimeSource.CurrentThenLastLogged:
                default:
                    // firstQso picks the current time for the first QSO and the last logged end
                    // time for later ones.
                    defaultDateTime = firstQso ? currentUtc : lastEndTimeOrCurrentDateTime;
                    break;
            }

            // Start and end receive the same value, so a new QSO begins with a zero duration.
            SetDtpStartTimeUtc(defaultDateTime);
            SetDtpEndTimeUtc(defaultDateTime);
        }

        private void LoadAdditionalFieldSetting()
        { 
            // New and edit dialogs each remember their own last group, because each reads a
            // separate settings field. The stored int is cast straight to the enum.
            AdditionalFieldsTabId lastValue = (AdditionalFieldsTabId)(dialogMode == DialogMode.New ? loggingSettings.lastAdditionalFieldsNewQso : loggingSettings.lastAdditionalFields);

            // Unknown values and Fists both select the Fists group. A saved RSGB value still
            // checks its radio button, even when Load has hidden that button.
            switch (lastValue)
            {
                case AdditionalFieldsTabId.Fists:
                default:
                    this.rbShowFieldsFists.Checked = true;
                    break;

                case AdditionalFieldsTabId.MyStation:
                    this.rbShowFieldsMyStation.Checked = true;
                    break;

                case AdditionalFieldsTabId.Qsl:
                    this.rbShowFieldsQsl.Checked = true;
                    break;

                case AdditionalFieldsTabId.SOTA:
                    this.rbShowFieldsSOTA.Checked = true;
                    break;

                case AdditionalFieldsTabId.ClubLog:
                    this.rbShowFieldsClubLog.Checked = true;
                    break;

                case AdditionalFieldsTabId.Eqsl:
                    this.rbShowFieldsEqsl.Checked = true;
                    break;

                case AdditionalFieldsTabId.RsgbVhfContests:
                    this.rbShowFieldsRsgbVhfContest.Checked = true;
                    break;
            }
        }

        private void SaveAdditionalFieldsSetting()
        {
            try
            {
                AdditionalFieldsTabId value;

                // Checks the buttons in a fixed order, and the first checked one wins. The LoTW
                // button has no branch of its own, so with it checked the final else stores Fists.
                if (this.rbShowFieldsFists.Checked)
                {
                    value = AdditionalFieldsTabId.Fists;
                }

                else if (this.rbShowFieldsMyStation.Checked)
                {
                    value = AdditionalFieldsTabId.MyStation;
                }

                else if (this.rbShowFieldsQsl.Checked)
                {
                    value = AdditionalFieldsTabId.Qsl;
                }

                else if (this.rbShowFieldsSOTA.Checked)
                {
                    value = AdditionalFieldsTabId.SOTA;
                }

                else if (this.rbShowFieldsClubLog.Checked)
                {
                    value = AdditionalFieldsTabId.ClubLog;
                }

                else if (this.rbShowFieldsEqsl.Checked)
                {
                    value = AdditionalFieldsTabId.Eqsl;
                }

                else if (this.rbShowFieldsRsgbVhfContest.Checked)
                {
                    value = AdditionalFieldsTabId.RsgbVhfContests;
                }

                else
                {
                    value = AdditionalFieldsTabId.Fists;
                }

                // Writes to the same mode-specific field that LoadAdditionalFieldSetting reads.
                if (dialogMode == DialogMode.New)
                {
                    loggingSettings.lastAdditionalFieldsNewQso = (int)value;
                }
                else
                {
                    loggingSettings.lastAdditionalFields = (int)value;
                }

                // Persists the settings at once. Any failure here is logged and not rethrown.
                loggingSettings.Save();
            }
            catch (Exception ex)
            {
                Logger.Log2(ex);
            }
        }

        private void NewQso_Load(object sender, EventArgs e)
        {
            try
            {
                Debug.Assert(loggingSettings != null);

                // New and edit modes point the F1 help at different pages.
                string helpKeyword = dialogMode == DialogMode.New ? "logginglognewqsodialog.htm" : "loggingeditqsodialog.htm";
                helpProvider.HelpNamespace = Utilities.HelpPath;
                helpProvider.SetHelpKeyword(this, helpKeyword);

                // The two arrays must list the groups in the same order so that each button lines
                // up with its group.
                this.allGroupBoxes = new GroupBox[] { this.grpFieldsFists, this.grpFieldsMyStation, this.grpFieldsQsl, this.grpFieldsSOTA, this.grpFieldsEqsl, this.grpFieldsClubLog, this.grpFieldsLotw, this.grpFieldsRsgbVhfContest };
                this.allGroupBoxRadioButtons = new RadioButton[] { this.rbShowFieldsFists, this.rbShowFieldsMyStation, this.rbShowFieldsQsl, rbShowFieldsSOTA, rbShowFieldsEqsl, rbShowFieldsClubLog, this.rbShowFieldsLotw, this.rbShowFieldsRsgbVhfContest };
                // Sizes the form to end 75 pixels below the group of show-field buttons. This runs
                // before LoadLayout.
                this.Height = this.grpShowFields.Top + this.grpShowFields.Height + 75;

                LoadLayout();

                // Moves every group to the Fists group's position, so the optional groups all
                // share one spot on the form.
                foreach (GroupBox grp in this.allGroupBoxes)
                {
                    if (grp != this.grpFieldsFists)
                    {
                        grp.Top = this.grpFieldsFists.Top;
                        grp.Left = this.grpFieldsFists.Left;
                    }
                }

                // Outside development builds only the RSGB radio button is hidden; its group box
                // is still moved and filled.
                if (!Utilities.Development)
                {
                    this.rbShowFieldsRsgbVhfContest.Visible = false;
                }

                // Clears any rows left over from an earlier Load.
                newRows.Clear();

                // Labels show whether the time pickers are in UTC or local time, matching the
                // conversion in the getters and setters.
                lblStart.Text = Utilities.DisplayUtc ? "Start (UTC):" : "Start (Local):";
                lblEnd.Text = Utilities.DisplayUtc ? "End (UTC):" : "End (Local):";

                lblDistance.Text = loggingSettings.showDistancesInKilometres ? "Distance (km):" : "Distance (mi):";

                cboBand.Items.AddRange(LoggingDefaults.Bands.ToArray());
                cboMode.Items.AddRange(LoggingDefaults.Modes.ToArray());
                // The own-station country combo below gets a second, separately built array from
                // the same list.
                cboCountry.Items.AddRange(CountryList.GetCountryList(CountryList.ListType.Cl2b, true).GetComboArray());
                cboState.Items.AddRange(UsaStates.GetComboArray());
                cboMyCountry.Items.AddRange(CountryList.GetCountryList(CountryList.ListType.Cl2b, true).GetComboArray());

                // The leading empty item allows no propagation mode to be chosen.
                this.cboPropMode.Items.Add(string.Empty);
                this.cboPropMode.Items.AddRange(AdifPropMode.GetComboItems());

                QsoComplete.InitializeComboBox(this.cboQsoComplete);

                // "None" is item 0 and is selected by default. LoadEditQso runs later and may
                // replace that choice.
                this.CboMorseKeyType.Items.Add("None");
                this.CboMorseKeyType.Items.AddRange(AdifMorseKeyType.GetComboItems());

                this.CboMorseKeyType.SelectedIndex = 0;

                this.CboMyMorseKeyType.Items.Add("None");
                this.CboMyMorseKeyType.Items.AddRange(AdifMorseKeyType.GetComboItems());

                this.CboMyMorseKeyType.SelectedIndex = 0;

                LoadAdditionalFieldSetting();

                // The FISTS combos offer only Include and Exclude. The RSGB combo below also
                // offers NoPoints. All three combos start on Include.
                this.cboFistsAwardsInclusion.Items.Clear();
                this.cboFistsAwardsInclusion.Items.AddRange(new InclusionItem[] { this.inclusionItemInclude, this.inclusionItemExclude });
                this.cboFistsAwardsInclusion.SelectedItem = this.inclusionItemInclude;

                this.cboFistsActivitiesInclusion.Items.Clear();
                this.cboFistsActivitiesInclusion.Items.AddRange(new InclusionItem[] { this.inclusionItemInclude, this.inclusionItemExclude });
                this.cboFistsActivitiesInclusion.SelectedItem = this.inclusionItemInclude;

                this.cboRsgbVhfContestsInclusion.Items.Clear();
                this.cboRsgbVhfContestsInclusion.Items.AddRange(new InclusionItem[] { this.inclusionItemInclude, this.inclusionItemNoPoints, inclusionItemExclude });
                this.cboRsgbVhfContestsInclusion.SelectedItem = this.inclusionItemInclude;

                // For each QSL service the same pattern follows: fill the combo, disable its
                // set-date button, and set its date picker to today.
                QslRcvdValue.InitializeComboBox(this.cboQslRcvd, QslService.Paper);
                this.btnSetQslRDate.Enabled = false;
                SetDtpDateUtc(this.dtpQslRDate, System.DateTime.UtcNow);

                QslSentValue.InitializeComboBox(this.cboQslSent, QslService.Paper);
                this.btnSetQslSDate.Enabled = false;
                SetDtpDateUtc(this.dtpQslSDate, System.DateTime.UtcNow);

                QslRcvdValue.InitializeComboBox(this.cboEqslRcvd, QslService.Eqsl);
                this.btnSetEqslRDate.Enabled = false;
                SetDtpDateUtc(this.dtpEqslRDate , System.DateTime.UtcNow);

                // When eQSL upload is set to anything other than Never, item 3 of the eQSL-sent
                // combo is preselected. Its meaning depends on the item order that
                // QslSentValue.InitializeComboBox builds.
                QslSentValue.InitializeComboBox(this.cboEqslSent, QslService.Eqsl);
                // if eQSL upload enabled..
                if (EqslAccount.UploadToEqsl != QuavaVan.QsoUploading.EqslAccount.EqslUploadStates.Never)
                {
                    this.cboEqslSent.SelectedIndex = 3;
                }
                this.btnSetEqslSDate.Enabled = false;
                SetDtpDateUtc(this.dtpEqslSDate, System.DateTime.UtcNow);

                QslRcvdValue.InitializeComboBox(this.cboLotwRcvd, QslService.Lotw);
                this.btnSetLotwRDate.Enabled = false;
                SetDtpDateUtc(this.dtpLotwRDate, System.DateTime.UtcNow);

                QslSentValue.InitializeComboBox(this.cboLotwSent, QslService.Lotw);
                this.btnSetLotwSDate.Enabled = false;
                SetDtpDateUtc(this.dtpLotwSDate, System.DateTime.UtcNow);

                ClubLogUploadValue.InitializeComboBox(this.cboClubLogUpload);
                this.btnSetClubLogUploadDate.Enabled = false;
                SetDtpDateUtc(this.dtpClubLogUploadDate, System.DateTime.UtcNow);

                // The row's presence, not dialogMode, decides how the fields are filled.
                if (row != null)
                {
                    LoadEditQso();
                }
                else
                {
                    LoadNewQso();
                }

                // Marks loading as complete before EnableControls sets which controls are enabled.
                this.initialized = true;

                EnableControls();
            }
            catch (Exception ex)
            {
                // Any exception in Load is passed to Logger.Log2Box. The remaining steps are
                // skipped, so initialized stays false.
                Logger.Log2Box(ex);
            }
        }

        #region Data set dependent functions

        /// <summary>
        /// Array of validating events.  Used to track any change to values in controls.
        /// Initialised when the form is loaded
        /// </summary>
        private validatingEvent[] validatingEvents = null;

        #endregion

        private string previousTxtCallText = string.Empty;

        private IContainer components = null;
    }
}

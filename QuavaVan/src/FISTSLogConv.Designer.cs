// Layout and wiring of the main form's controls (the form's Designer part). No art: the logo is a blank placeholder.

namespace QuavaVan
{
    public partial class FISTSLogConv
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.btnFistsActivityCreateEntry = new System.Windows.Forms.Button();
            this.dateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.dateLabel = new System.Windows.Forms.Label();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.CloseButton = new System.Windows.Forms.Button();
            this.doubleClickTimer = new System.Windows.Forms.Timer(this.components);
            this.FistsLadder = new ControlLibrary.DCRadioButton();
            this.FistsExchangeYourAgeWeek = new ControlLibrary.DCRadioButton();
            this.fileSelectorBox1 = new ControlLibrary.FileSelectorBox();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.lblCallsign = new System.Windows.Forms.Label();
            this.txtCallsign = new System.Windows.Forms.TextBox();
            this.btnHelp = new System.Windows.Forms.Button();
            this.btnSettings = new System.Windows.Forms.Button();
            this.FistsStraightKeyWeek = new ControlLibrary.DCRadioButton();
            this.EucwQrsWeek = new ControlLibrary.DCRadioButton();
            this.btnCreateCalendar = new System.Windows.Forms.Button();
            this.statusBar = new System.Windows.Forms.StatusStrip();
            this.statusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.statusDate = new System.Windows.Forms.ToolStripStatusLabel();
            this.lblFistsLadder = new System.Windows.Forms.LinkLabel();
            this.lblFistsExchangeYourAgeWeek = new System.Windows.Forms.LinkLabel();
            this.lblFistsStraightKeyWeek = new System.Windows.Forms.LinkLabel();
            this.lblEucwQrsWeek = new System.Windows.Forms.LinkLabel();
            this.bgwMemlistDownload = new System.ComponentModel.BackgroundWorker();
            this.tcConverter = new System.Windows.Forms.TabControl();
            this.tabFISTSActivities = new System.Windows.Forms.TabPage();
            this.tabFISTSAwards = new System.Windows.Forms.TabPage();
            this.tabRsgbVhfContests = new System.Windows.Forms.TabPage();
            this.lblRsgbVhfContests = new System.Windows.Forms.Label();
            this.lbRsgbVhfContests = new System.Windows.Forms.ListBox();
            this.lblRsgbVhfContestDates = new System.Windows.Forms.Label();
            this.lbRsgbVhfContestDates = new System.Windows.Forms.ListBox();
            this.lblRsgbVhfContestSection = new System.Windows.Forms.Label();
            this.cboRsgbVhfContestSection = new System.Windows.Forms.ComboBox();
            this.lblRsgbVhfContestBand = new System.Windows.Forms.Label();
            this.cboRsgbVhfContestBand = new System.Windows.Forms.ComboBox();
            this.lblRsgbVhfContestStationLocator = new System.Windows.Forms.Label();
            this.txtRsgbVhfContestStationLocator = new System.Windows.Forms.TextBox();
            this.lblRsgbVhfContestReceiveEquipment = new System.Windows.Forms.Label();
            this.txtRsgbVhfContestReceiveEquipment = new System.Windows.Forms.TextBox();
            this.lblRsgbVhfContestPower = new System.Windows.Forms.Label();
            this.txtRsgbVhfContestPower = new System.Windows.Forms.TextBox();
            this.lblRsgbVhfContestTransmitEquipment = new System.Windows.Forms.Label();
            this.txtRsgbVhfContestTransmitEquipment = new System.Windows.Forms.TextBox();
            this.lblRsgbVhfContestClub = new System.Windows.Forms.Label();
            this.txtRsgbVhfContestClub = new System.Windows.Forms.TextBox();
            this.lblRsgbVhfContestSubmitterPostCode = new System.Windows.Forms.Label();
            this.txtRsgbVhfContestSubmitterPostCode = new System.Windows.Forms.TextBox();
            this.lblRsgbVhfContestAntennaHeightAsl = new System.Windows.Forms.Label();
            this.txtRsgbVhfContestAntennaHeightAsl = new System.Windows.Forms.TextBox();
            this.lblRsgbVhfContestAntennaHeightAgl = new System.Windows.Forms.Label();
            this.txtRsgbVhfContestAntennaHeightAgl = new System.Windows.Forms.TextBox();
            this.lblRsgbVhfContestAntenna = new System.Windows.Forms.Label();
            this.txtRsgbVhfContestAntenna = new System.Windows.Forms.TextBox();
            this.lblRsgbVhfContestRemarks = new System.Windows.Forms.Label();
            this.txtRsgbVhfContestRemarks = new System.Windows.Forms.TextBox();
            this.lblRsgbVhfContestSubmitterName = new System.Windows.Forms.Label();
            this.txtRsgbVhfContestSubmitterName = new System.Windows.Forms.TextBox();
            this.txtRsgbVhfContestSubmitterCallsign = new System.Windows.Forms.TextBox();
            this.lblRsgbVhfContestSubmitterCity = new System.Windows.Forms.Label();
            this.txtRsgbVhfContestSubmitterCity = new System.Windows.Forms.TextBox();
            this.lblRsgbVhfContestSubmitterAddress2 = new System.Windows.Forms.Label();
            this.txtRsgbVhfContestSubmitterAddress2 = new System.Windows.Forms.TextBox();
            this.lblRsgbVhfContestSubmitterAddress1 = new System.Windows.Forms.Label();
            this.txtRsgbVhfContestSubmitterAddress1 = new System.Windows.Forms.TextBox();
            this.txtRsgbVhfContestSubmitterEmail = new System.Windows.Forms.TextBox();
            this.lblRsgbVhfContestSubmitterEmail = new System.Windows.Forms.Label();
            this.lblRsgbVhfContestSubmitterTelephone = new System.Windows.Forms.Label();
            this.txtRsgbVhfContestSubmitterTelephone = new System.Windows.Forms.TextBox();
            this.lblRsgbVhfContestSubmitterCounty = new System.Windows.Forms.Label();
            this.txtRsgbVhfContestSubmitterCounty = new System.Windows.Forms.TextBox();
            this.txtRsgbVhfContestOperators = new System.Windows.Forms.TextBox();
            this.lblRsgbVhfContestOperators = new System.Windows.Forms.Label();
            this.lblRsgbVhfContestSubmitterCallsign = new System.Windows.Forms.Label();
            this.gbSubmittedBy = new System.Windows.Forms.GroupBox();
            this.gbContestStation = new System.Windows.Forms.GroupBox();
            this.lblRsgbVhfContestStationCallsign = new System.Windows.Forms.Label();
            this.txtRsgbVhfContestStationCallsign = new System.Windows.Forms.TextBox();
            this.lblRsgbVhfContestStationPostCode = new System.Windows.Forms.Label();
            this.txtRsgbVhfContestStationPostCode = new System.Windows.Forms.TextBox();
            this.lblRsgbVhfContestStationAddress1 = new System.Windows.Forms.Label();
            this.txtRsgbVhfContestStationAddress1 = new System.Windows.Forms.TextBox();
            this.txtRsgbVhfContestStationAddress2 = new System.Windows.Forms.TextBox();
            this.lblRsgbVhfContestStationAddress2 = new System.Windows.Forms.Label();
            this.gbContestDetails = new System.Windows.Forms.GroupBox();
            this.lvwFistsAwardsList = new System.Windows.Forms.ListView();
            this.colFistsAwardsListAward = new System.Windows.Forms.ColumnHeader();
            this.colFistsAwardsListTargetPoints = new System.Windows.Forms.ColumnHeader();
            this.colFistsAwardsListGainedPoints = new System.Windows.Forms.ColumnHeader();
            this.colFistsAwardsListComplete = new System.Windows.Forms.ColumnHeader();
            this.pnlClubRemarks = new System.Windows.Forms.Panel();
            this.colFistsAwardsListCategory = new System.Windows.Forms.ColumnHeader();
            this.colFistsAwardsListProgress = new System.Windows.Forms.ColumnHeader();
            this.colFistsAwardsListCompletedOn = new System.Windows.Forms.ColumnHeader();
            this.btnFistsAwardsCreateFistsAwardsXml = new System.Windows.Forms.Button();
            this.pnlFistsAwardCategories = new System.Windows.Forms.Panel();
            this.rbFistsAwardCategoryAny = new System.Windows.Forms.RadioButton();
            this.rbFistsAwardCategoryQrp = new System.Windows.Forms.RadioButton();
            this.btnFistsAwardsCreateApplication = new System.Windows.Forms.Button();
            this.btnFistsAwardsViewDetails = new System.Windows.Forms.Button();
            this.btnFistsAwardsCreateCountriesXml = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cboRsgbVhfContestMode = new System.Windows.Forms.ComboBox();
            this.lblRsgbVhfContestMode = new System.Windows.Forms.Label();
            this.statusProgressBar = new System.Windows.Forms.ToolStripProgressBar();
            this.btnCreateMemberList = new System.Windows.Forms.Button();
            this.helpProvider = new System.Windows.Forms.HelpProvider();
            this.cmsFistsAwardsList = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiFistsAwardsListViewDetails = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiFistsAwardsListCreateApplication = new System.Windows.Forms.ToolStripMenuItem();
            this.tabLogging = new System.Windows.Forms.TabPage();
            this.qlLogging = new QuavaVan.QsoLogbook();
            this.btnRsgbVhfContestConvert = new System.Windows.Forms.Button();
            this.rbLogbookExternal = new System.Windows.Forms.RadioButton();
            this.rbLogbookInternal = new System.Windows.Forms.RadioButton();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiFistsAwardsListCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiFistsAwardsListSelectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.lblFistsSprint = new System.Windows.Forms.LinkLabel();
            this.FistsSprint = new ControlLibrary.DCRadioButton();
            this.lblAmericas = new System.Windows.Forms.Label();
            this.lblEurope = new System.Windows.Forms.Label();
            this.lblFistsG3zqsStraightKey = new System.Windows.Forms.LinkLabel();
            this.FistsG3zqsStraightKey = new ControlLibrary.DCRadioButton();
            this.Titanic24HourSprint = new ControlLibrary.DCRadioButton();
            this.lblTitanic24HourSprint = new System.Windows.Forms.LinkLabel();
            this.CountiesWeek = new ControlLibrary.DCRadioButton();
            this.lblCountiesWeek = new System.Windows.Forms.LinkLabel();
            this.FistsEuSilverJubileeWeek = new ControlLibrary.DCRadioButton();
            this.lblFistsEuSilverJubileeWeek = new System.Windows.Forms.LinkLabel();
            this.pbLogo = new System.Windows.Forms.PictureBox();
            this.btnCabrillo = new System.Windows.Forms.Button();
            this.lblEucw = new System.Windows.Forms.Label();
            this.lblFistsInternationalDays = new System.Windows.Forms.LinkLabel();
            this.FistsInternationalDays = new ControlLibrary.DCRadioButton();
            this.lblFistsFifthSundays = new System.Windows.Forms.LinkLabel();
            this.FistsFifthSundays = new ControlLibrary.DCRadioButton();
            this.EucwSnakesAndLadders = new ControlLibrary.DCRadioButton();
            this.lblEucwSnakesAndLadders = new System.Windows.Forms.LinkLabel();
            this.btnCreateSnakesAndLaddersCountryList = new System.Windows.Forms.Button();
            this.bgwVersionCheck = new System.ComponentModel.BackgroundWorker();
            this.lblFistsTwoMetre = new System.Windows.Forms.LinkLabel();
            this.FistsTwoMetre = new ControlLibrary.DCRadioButton();
            this.txtMyGridSquare = new System.Windows.Forms.TextBox();
            this.lblMyGridSquare = new System.Windows.Forms.Label();
            this.lblFistsDotDotDash = new System.Windows.Forms.LinkLabel();
            this.FistsDotDotDash = new ControlLibrary.DCRadioButton();
            this.lblFistsLadderNotEucw = new System.Windows.Forms.Label();
            this.lblFistsSprintQrs = new System.Windows.Forms.LinkLabel();
            this.FistsSprintQrs = new ControlLibrary.DCRadioButton();
            this.lblFistsAccuracyChallenge = new System.Windows.Forms.LinkLabel();
            this.FistsAccuracyChallenge = new ControlLibrary.DCRadioButton();
            this.lblFistsMechanicalKeyDays = new System.Windows.Forms.LinkLabel();
            this.FistsMechanicalKeyDays = new ControlLibrary.DCRadioButton();
            this.btnFistsAwardsCheckAwards = new System.Windows.Forms.Button();
            this.FistsCumulatives = new ControlLibrary.DCRadioButton();
            this.lblFistsCumulatives = new System.Windows.Forms.LinkLabel();
            this.lblFistsListenForLearners = new System.Windows.Forms.LinkLabel();
            this.FistsListenForLearners = new ControlLibrary.DCRadioButton();
            this.lblFistsWordSearch = new System.Windows.Forms.LinkLabel();
            this.FistsWordSearch = new ControlLibrary.DCRadioButton();
            this.lblFistsWinterSports = new System.Windows.Forms.LinkLabel();
            this.FistsWinterSports = new ControlLibrary.DCRadioButton();
            this.tsmiFistsAwardsListViewRules = new System.Windows.Forms.ToolStripMenuItem();
            this.btnAwardOptions = new System.Windows.Forms.Button();
            this.tsmiFistsAwardsListQrpOptions = new System.Windows.Forms.ToolStripMenuItem();
            this.lblFistsDunkirkMemorial = new System.Windows.Forms.LinkLabel();
            this.FistsDunkirkMemorial = new ControlLibrary.DCRadioButton();
            this.lblFistsWhat3Words = new System.Windows.Forms.LinkLabel();
            this.FistsWhat3Words = new ControlLibrary.DCRadioButton();
            this.lblFistsAnniversary = new System.Windows.Forms.LinkLabel();
            this.FistsAnniversary = new ControlLibrary.DCRadioButton();
            this.lblFistsRoyalPlatinumJubilee = new System.Windows.Forms.LinkLabel();
            this.FistsRoyalPlatinumJubilee = new ControlLibrary.DCRadioButton();
            this.lblFistsChadburnCup = new System.Windows.Forms.LinkLabel();
            this.FistsChadburnCup = new ControlLibrary.DCRadioButton();
            this.btnChadburnCupSettings = new System.Windows.Forms.Button();
            this.lblFistsWinterWarmer = new System.Windows.Forms.LinkLabel();
            this.FistsWinterWarmer = new ControlLibrary.DCRadioButton();
            this.lblFistsBigBen = new System.Windows.Forms.LinkLabel();
            this.FistsBigBen = new ControlLibrary.DCRadioButton();
            this.lblFistsWinYearbook = new System.Windows.Forms.LinkLabel();
            this.FistsWinYearbook = new ControlLibrary.DCRadioButton();
            this.lblFistsWinRogerSoFar = new System.Windows.Forms.LinkLabel();
            this.FistsWinRogerSoFar = new ControlLibrary.DCRadioButton();
            this.lblFistsEuropeanTour = new System.Windows.Forms.LinkLabel();
            this.FistsEuropeanTour = new ControlLibrary.DCRadioButton();
            this.lblFistsTopGun = new System.Windows.Forms.LinkLabel();
            this.FistsTopGun = new ControlLibrary.DCRadioButton();
            this.btnReview = new System.Windows.Forms.Button();
            this.lblFistsCallThatAnAerial = new System.Windows.Forms.LinkLabel();
            this.FistsCallThatAnAerial = new ControlLibrary.DCRadioButton();
            this.lblFistsG0aydMemorial = new System.Windows.Forms.LinkLabel();
            this.FistsG0aydMemorial = new ControlLibrary.DCRadioButton();
            this.lblFistsBonfireNightValves = new System.Windows.Forms.LinkLabel();
            this.FistsBonfireNightValves = new ControlLibrary.DCRadioButton();
            this.lblFistsBugKeyWeek = new System.Windows.Forms.LinkLabel();
            this.FistsBugKeyWeek = new ControlLibrary.DCRadioButton();
            this.lblFistsThreeHourSprint = new System.Windows.Forms.LinkLabel();
            this.FistsThreeHourSprint = new ControlLibrary.DCRadioButton();
            this.lblFistsWordSearchCrossword = new System.Windows.Forms.LinkLabel();
            this.FistsWordSearchCrossword = new ControlLibrary.DCRadioButton();
            this.lblFistsMechanicalKey24HourSprints = new System.Windows.Forms.LinkLabel();
            this.FistsMechanicalKey24HourSprints = new ControlLibrary.DCRadioButton();
            this.lblFistsBugKey24HourSprints = new System.Windows.Forms.LinkLabel();
            this.FistsBugKey24HourSprints = new ControlLibrary.DCRadioButton();
            this.lblFistsStraightKey24HourSprints = new System.Windows.Forms.LinkLabel();
            this.FistsStraightKey24HourSprints = new ControlLibrary.DCRadioButton();
            this.tabCallsignChecklist = new System.Windows.Forms.TabPage();
            this.gbCallsignChecklist = new System.Windows.Forms.GroupBox();
            this.f5mCheckBox = new System.Windows.Forms.CheckBox();
            this.f8mCheckBox = new System.Windows.Forms.CheckBox();
            this.rowsInput = new System.Windows.Forms.TextBox();
            this.columnsInput = new System.Windows.Forms.TextBox();
            this.chkCallsignChecklistIncludeYear = new System.Windows.Forms.CheckBox();
            this.btnCallsignChecklistClearAll = new System.Windows.Forms.Button();
            this.btnCallsignChecklistSetAll = new System.Windows.Forms.Button();
            this.lblBands = new System.Windows.Forms.Label();
            this.cbCallsignChecklistBands = new System.Windows.Forms.ComboBox();
            this.lblPeriod = new System.Windows.Forms.Label();
            this.cbCallsignChecklistPeriod = new System.Windows.Forms.ComboBox();
            this.f23cmCheckBox = new System.Windows.Forms.CheckBox();
            this.rowsLabel = new System.Windows.Forms.Label();
            this.f70cmCheckBox = new System.Windows.Forms.CheckBox();
            this.f2mCheckBox = new System.Windows.Forms.CheckBox();
            this.columnsLabel = new System.Windows.Forms.Label();
            this.f4mCheckBox = new System.Windows.Forms.CheckBox();
            this.f6mCheckBox = new System.Windows.Forms.CheckBox();
            this.f10mCheckBox = new System.Windows.Forms.CheckBox();
            this.f12mCheckBox = new System.Windows.Forms.CheckBox();
            this.f160mCheckBox = new System.Windows.Forms.CheckBox();
            this.f15mCheckBox = new System.Windows.Forms.CheckBox();
            this.f17mCheckBox = new System.Windows.Forms.CheckBox();
            this.f80mCheckBox = new System.Windows.Forms.CheckBox();
            this.f20mCheckBox = new System.Windows.Forms.CheckBox();
            this.f40mCheckBox = new System.Windows.Forms.CheckBox();
            this.f30mCheckBox = new System.Windows.Forms.CheckBox();
            this.BtnCreateChecklist = new System.Windows.Forms.Button();
            this.tcConverter.SuspendLayout();
            this.tabFISTSActivities.SuspendLayout();
            this.tabFISTSAwards.SuspendLayout();
            this.tabCallsignChecklist.SuspendLayout();
            this.tabLogging.SuspendLayout();
            this.tabRsgbVhfContests.SuspendLayout();
            this.pnlFistsAwardCategories.SuspendLayout();
            this.gbCallsignChecklist.SuspendLayout();
            this.gbContestDetails.SuspendLayout();
            this.gbSubmittedBy.SuspendLayout();
            this.gbContestStation.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.pnlClubRemarks.SuspendLayout();
            this.statusBar.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnFistsActivityCreateEntry
            // 
            this.btnFistsActivityCreateEntry.Enabled = false;
            this.btnFistsActivityCreateEntry.Location = new System.Drawing.Point(432, 4);
            this.btnFistsActivityCreateEntry.Name = "btnFistsActivityCreateEntry";
            this.btnFistsActivityCreateEntry.Size = new System.Drawing.Size(110, 23);
            this.btnFistsActivityCreateEntry.Text = "Enter Activity";
            this.btnFistsActivityCreateEntry.Click += new System.EventHandler(this.BtnFistsActivityCreateEntry_Click);
            // 
            // dateTimePicker
            // 
            this.dateTimePicker.CustomFormat = "MMMM yyyy";
            this.dateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker.Location = new System.Drawing.Point(85, 63);
            this.dateTimePicker.Name = "dateTimePicker";
            this.dateTimePicker.Size = new System.Drawing.Size(140, 20);
            this.dateTimePicker.ValueChanged += new System.EventHandler(this.DateTimePicker_ValueChanged);
            // 
            // dateLabel
            // 
            this.dateLabel.Location = new System.Drawing.Point(12, 66);
            this.dateLabel.Name = "dateLabel";
            this.dateLabel.Size = new System.Drawing.Size(70, 20);
            this.dateLabel.Text = "Month:";
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // CloseButton
            // 
            this.CloseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.CloseButton.Location = new System.Drawing.Point(503, 440);
            this.CloseButton.Name = "CloseButton";
            this.CloseButton.Size = new System.Drawing.Size(75, 23);
            this.CloseButton.Text = "Close";
            this.CloseButton.Click += new System.EventHandler(this.CloseButton_Click);
            // 
            // FistsLadder
            // 
            this.FistsLadder.AutoEllipsis = true;
            this.FistsLadder.Location = new System.Drawing.Point(4, 26);
            this.FistsLadder.Name = "FistsLadder";
            this.FistsLadder.Size = new System.Drawing.Size(230, 20);
            this.FistsLadder.Text = "FISTS Ladder";
            this.FistsLadder.CheckedChanged += new System.EventHandler(this.ListType_CheckedChanged);
            // 
            // FistsExchangeYourAgeWeek
            // 
            this.FistsExchangeYourAgeWeek.AutoEllipsis = true;
            this.FistsExchangeYourAgeWeek.Location = new System.Drawing.Point(4, 386);
            this.FistsExchangeYourAgeWeek.Name = "FistsExchangeYourAgeWeek";
            this.FistsExchangeYourAgeWeek.Size = new System.Drawing.Size(230, 20);
            this.FistsExchangeYourAgeWeek.Text = "Exchange Your Age Week";
            this.FistsExchangeYourAgeWeek.CheckedChanged += new System.EventHandler(this.ListType_CheckedChanged);
            // 
            // fileSelectorBox1
            // 
            this.fileSelectorBox1.AllowDrop = true;
            this.fileSelectorBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.fileSelectorBox1.CheckFileExists = true;
            this.fileSelectorBox1.CheckPathExists = true;
            this.fileSelectorBox1.Location = new System.Drawing.Point(232, 36);
            this.fileSelectorBox1.Name = "fileSelectorBox1";
            this.fileSelectorBox1.Size = new System.Drawing.Size(290, 22);
            this.fileSelectorBox1.Title = "Choose Logbook File";
            this.fileSelectorBox1.FileNameChanged += new System.EventHandler(this.FileSelectorBox1_FileNameChanged);
            this.fileSelectorBox1.DragEnter += new System.Windows.Forms.DragEventHandler(this.FileSelectorBox1_DragEnter);
            this.fileSelectorBox1.DragDrop += new System.Windows.Forms.DragEventHandler(this.FileSelectorBox1_DragDrop);
            // 
            // lblCallsign
            // 
            this.lblCallsign.Location = new System.Drawing.Point(12, 12);
            this.lblCallsign.Name = "lblCallsign";
            this.lblCallsign.Size = new System.Drawing.Size(70, 20);
            this.lblCallsign.Text = "Callsign:";
            // 
            // txtCallsign
            // 
            this.txtCallsign.Location = new System.Drawing.Point(85, 9);
            this.txtCallsign.Name = "txtCallsign";
            this.txtCallsign.Size = new System.Drawing.Size(100, 20);
            this.txtCallsign.TextChanged += new System.EventHandler(this.TxtCallsign_TextChanged);
            // 
            // btnHelp
            // 
            this.btnHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnHelp.Location = new System.Drawing.Point(423, 440);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(75, 23);
            this.btnHelp.Text = "Help";
            this.btnHelp.Click += new System.EventHandler(this.BtnHelp_Click);
            // 
            // btnSettings
            // 
            this.btnSettings.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSettings.Location = new System.Drawing.Point(343, 440);
            this.btnSettings.Name = "btnSettings";
            this.btnSettings.Size = new System.Drawing.Size(75, 23);
            this.btnSettings.Text = "Settings...";
            this.btnSettings.Click += new System.EventHandler(this.BtnSettings_Click);
            // 
            // FistsStraightKeyWeek
            // 
            this.FistsStraightKeyWeek.AutoEllipsis = true;
            this.FistsStraightKeyWeek.Location = new System.Drawing.Point(4, 126);
            this.FistsStraightKeyWeek.Name = "FistsStraightKeyWeek";
            this.FistsStraightKeyWeek.Size = new System.Drawing.Size(230, 20);
            this.FistsStraightKeyWeek.Text = "Straight Key Week";
            this.FistsStraightKeyWeek.CheckedChanged += new System.EventHandler(this.ListType_CheckedChanged);
            // 
            // EucwQrsWeek
            // 
            this.EucwQrsWeek.AutoEllipsis = true;
            this.EucwQrsWeek.Location = new System.Drawing.Point(4, 706);
            this.EucwQrsWeek.Name = "EucwQrsWeek";
            this.EucwQrsWeek.Size = new System.Drawing.Size(230, 20);
            this.EucwQrsWeek.Text = "EUCW QRS Week";
            this.EucwQrsWeek.CheckedChanged += new System.EventHandler(this.ListType_CheckedChanged);
            // 
            // btnCreateCalendar
            // 
            this.btnCreateCalendar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnCreateCalendar.Location = new System.Drawing.Point(132, 440);
            this.btnCreateCalendar.Name = "btnCreateCalendar";
            this.btnCreateCalendar.Size = new System.Drawing.Size(60, 23);
            this.btnCreateCalendar.Text = "Calendar";
            this.btnCreateCalendar.Visible = false;
            this.btnCreateCalendar.Click += new System.EventHandler(this.BtnCreateCalendar_Click);
            // 
            // statusBar
            // 
            this.statusBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.statusLabel,
            this.statusDate,
            this.statusProgressBar});
            this.statusBar.Name = "statusBar";
            // 
            // statusLabel
            // 
            this.statusLabel.Name = "statusLabel";
            this.statusLabel.Spring = true;
            this.statusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // statusDate
            // 
            this.statusDate.Name = "statusDate";
            // 
            // lblFistsLadder
            // 
            this.lblFistsLadder.Location = new System.Drawing.Point(236, 29);
            this.lblFistsLadder.Name = "lblFistsLadder";
            this.lblFistsLadder.Size = new System.Drawing.Size(300, 17);
            this.lblFistsLadder.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LblActivity_Clicked);
            // 
            // lblFistsExchangeYourAgeWeek
            // 
            this.lblFistsExchangeYourAgeWeek.Location = new System.Drawing.Point(236, 389);
            this.lblFistsExchangeYourAgeWeek.Name = "lblFistsExchangeYourAgeWeek";
            this.lblFistsExchangeYourAgeWeek.Size = new System.Drawing.Size(300, 17);
            this.lblFistsExchangeYourAgeWeek.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LblActivity_Clicked);
            // 
            // lblFistsStraightKeyWeek
            // 
            this.lblFistsStraightKeyWeek.Location = new System.Drawing.Point(236, 129);
            this.lblFistsStraightKeyWeek.Name = "lblFistsStraightKeyWeek";
            this.lblFistsStraightKeyWeek.Size = new System.Drawing.Size(300, 17);
            this.lblFistsStraightKeyWeek.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LblActivity_Clicked);
            // 
            // lblEucwQrsWeek
            // 
            this.lblEucwQrsWeek.Location = new System.Drawing.Point(236, 709);
            this.lblEucwQrsWeek.Name = "lblEucwQrsWeek";
            this.lblEucwQrsWeek.Size = new System.Drawing.Size(300, 17);
            this.lblEucwQrsWeek.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LblActivity_Clicked);
            // 
            // bgwMemlistDownload
            // 
            this.bgwMemlistDownload.WorkerReportsProgress = true;
            this.bgwMemlistDownload.DoWork += new System.ComponentModel.DoWorkEventHandler(this.BgwMemlistDownload_DoWork);
            this.bgwMemlistDownload.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.BgwMemlistDownload_ProgressChanged);
            this.bgwMemlistDownload.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.BgwMemlistDownload_RunWorkerCompleted);
            // 
            // tcConverter
            // 
            this.tcConverter.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tcConverter.Controls.Add(this.tabFISTSActivities);
            this.tcConverter.Controls.Add(this.tabFISTSAwards);
            this.tcConverter.Controls.Add(this.tabCallsignChecklist);
            this.tcConverter.Controls.Add(this.tabLogging);
            this.tcConverter.Controls.Add(this.tabRsgbVhfContests);
            this.tcConverter.Location = new System.Drawing.Point(8, 92);
            this.tcConverter.Name = "tcConverter";
            this.tcConverter.Size = new System.Drawing.Size(570, 340);
            this.tcConverter.SelectedIndexChanged += new System.EventHandler(this.TcConverter_SelectedIndexChanged);
            // 
            // tabFISTSActivities
            // 
            this.tabFISTSActivities.AutoScroll = true;
            this.tabFISTSActivities.Controls.Add(this.lblEurope);
            this.tabFISTSActivities.Controls.Add(this.FistsLadder);
            this.tabFISTSActivities.Controls.Add(this.lblFistsLadder);
            this.tabFISTSActivities.Controls.Add(this.FistsMechanicalKey24HourSprints);
            this.tabFISTSActivities.Controls.Add(this.lblFistsMechanicalKey24HourSprints);
            this.tabFISTSActivities.Controls.Add(this.FistsStraightKey24HourSprints);
            this.tabFISTSActivities.Controls.Add(this.lblFistsStraightKey24HourSprints);
            this.tabFISTSActivities.Controls.Add(this.FistsBugKey24HourSprints);
            this.tabFISTSActivities.Controls.Add(this.lblFistsBugKey24HourSprints);
            this.tabFISTSActivities.Controls.Add(this.FistsMechanicalKeyDays);
            this.tabFISTSActivities.Controls.Add(this.lblFistsMechanicalKeyDays);
            this.tabFISTSActivities.Controls.Add(this.FistsStraightKeyWeek);
            this.tabFISTSActivities.Controls.Add(this.lblFistsStraightKeyWeek);
            this.tabFISTSActivities.Controls.Add(this.FistsBugKeyWeek);
            this.tabFISTSActivities.Controls.Add(this.lblFistsBugKeyWeek);
            this.tabFISTSActivities.Controls.Add(this.FistsThreeHourSprint);
            this.tabFISTSActivities.Controls.Add(this.lblFistsThreeHourSprint);
            this.tabFISTSActivities.Controls.Add(this.FistsWordSearchCrossword);
            this.tabFISTSActivities.Controls.Add(this.lblFistsWordSearchCrossword);
            this.tabFISTSActivities.Controls.Add(this.FistsTopGun);
            this.tabFISTSActivities.Controls.Add(this.lblFistsTopGun);
            this.tabFISTSActivities.Controls.Add(this.FistsEuropeanTour);
            this.tabFISTSActivities.Controls.Add(this.lblFistsEuropeanTour);
            this.tabFISTSActivities.Controls.Add(this.FistsG0aydMemorial);
            this.tabFISTSActivities.Controls.Add(this.lblFistsG0aydMemorial);
            this.tabFISTSActivities.Controls.Add(this.FistsCallThatAnAerial);
            this.tabFISTSActivities.Controls.Add(this.lblFistsCallThatAnAerial);
            this.tabFISTSActivities.Controls.Add(this.FistsBonfireNightValves);
            this.tabFISTSActivities.Controls.Add(this.lblFistsBonfireNightValves);
            this.tabFISTSActivities.Controls.Add(this.FistsWinterWarmer);
            this.tabFISTSActivities.Controls.Add(this.lblFistsWinterWarmer);
            this.tabFISTSActivities.Controls.Add(this.FistsBigBen);
            this.tabFISTSActivities.Controls.Add(this.lblFistsBigBen);
            this.tabFISTSActivities.Controls.Add(this.FistsWinYearbook);
            this.tabFISTSActivities.Controls.Add(this.lblFistsWinYearbook);
            this.tabFISTSActivities.Controls.Add(this.FistsWinRogerSoFar);
            this.tabFISTSActivities.Controls.Add(this.lblFistsWinRogerSoFar);
            this.tabFISTSActivities.Controls.Add(this.FistsExchangeYourAgeWeek);
            this.tabFISTSActivities.Controls.Add(this.lblFistsExchangeYourAgeWeek);
            this.tabFISTSActivities.Controls.Add(this.FistsTwoMetre);
            this.tabFISTSActivities.Controls.Add(this.lblFistsTwoMetre);
            this.tabFISTSActivities.Controls.Add(this.FistsDotDotDash);
            this.tabFISTSActivities.Controls.Add(this.lblFistsDotDotDash);
            this.tabFISTSActivities.Controls.Add(this.FistsFifthSundays);
            this.tabFISTSActivities.Controls.Add(this.lblFistsFifthSundays);
            this.tabFISTSActivities.Controls.Add(this.FistsInternationalDays);
            this.tabFISTSActivities.Controls.Add(this.lblFistsInternationalDays);
            this.tabFISTSActivities.Controls.Add(this.FistsAccuracyChallenge);
            this.tabFISTSActivities.Controls.Add(this.lblFistsAccuracyChallenge);
            this.tabFISTSActivities.Controls.Add(this.FistsCumulatives);
            this.tabFISTSActivities.Controls.Add(this.lblFistsCumulatives);
            this.tabFISTSActivities.Controls.Add(this.FistsListenForLearners);
            this.tabFISTSActivities.Controls.Add(this.lblFistsListenForLearners);
            this.tabFISTSActivities.Controls.Add(this.FistsWordSearch);
            this.tabFISTSActivities.Controls.Add(this.lblFistsWordSearch);
            this.tabFISTSActivities.Controls.Add(this.FistsWinterSports);
            this.tabFISTSActivities.Controls.Add(this.lblFistsWinterSports);
            this.tabFISTSActivities.Controls.Add(this.FistsDunkirkMemorial);
            this.tabFISTSActivities.Controls.Add(this.lblFistsDunkirkMemorial);
            this.tabFISTSActivities.Controls.Add(this.FistsWhat3Words);
            this.tabFISTSActivities.Controls.Add(this.lblFistsWhat3Words);
            this.tabFISTSActivities.Controls.Add(this.FistsAnniversary);
            this.tabFISTSActivities.Controls.Add(this.lblFistsAnniversary);
            this.tabFISTSActivities.Controls.Add(this.FistsRoyalPlatinumJubilee);
            this.tabFISTSActivities.Controls.Add(this.lblFistsRoyalPlatinumJubilee);
            this.tabFISTSActivities.Controls.Add(this.FistsChadburnCup);
            this.tabFISTSActivities.Controls.Add(this.lblFistsChadburnCup);
            this.tabFISTSActivities.Controls.Add(this.btnChadburnCupSettings);
            this.tabFISTSActivities.Controls.Add(this.lblEucw);
            this.tabFISTSActivities.Controls.Add(this.lblFistsLadderNotEucw);
            this.tabFISTSActivities.Controls.Add(this.EucwQrsWeek);
            this.tabFISTSActivities.Controls.Add(this.lblEucwQrsWeek);
            this.tabFISTSActivities.Controls.Add(this.EucwSnakesAndLadders);
            this.tabFISTSActivities.Controls.Add(this.lblEucwSnakesAndLadders);
            this.tabFISTSActivities.Controls.Add(this.lblAmericas);
            this.tabFISTSActivities.Controls.Add(this.FistsSprint);
            this.tabFISTSActivities.Controls.Add(this.lblFistsSprint);
            this.tabFISTSActivities.Controls.Add(this.FistsSprintQrs);
            this.tabFISTSActivities.Controls.Add(this.lblFistsSprintQrs);
            this.tabFISTSActivities.Controls.Add(this.FistsG3zqsStraightKey);
            this.tabFISTSActivities.Controls.Add(this.lblFistsG3zqsStraightKey);
            this.tabFISTSActivities.Controls.Add(this.CountiesWeek);
            this.tabFISTSActivities.Controls.Add(this.lblCountiesWeek);
            this.tabFISTSActivities.Controls.Add(this.Titanic24HourSprint);
            this.tabFISTSActivities.Controls.Add(this.lblTitanic24HourSprint);
            this.tabFISTSActivities.Controls.Add(this.FistsEuSilverJubileeWeek);
            this.tabFISTSActivities.Controls.Add(this.lblFistsEuSilverJubileeWeek);
            this.tabFISTSActivities.Controls.Add(this.btnFistsActivityCreateEntry);
            this.tabFISTSActivities.Name = "tabFISTSActivities";
            this.tabFISTSActivities.Size = new System.Drawing.Size(562, 314);
            this.tabFISTSActivities.Text = "Activities";
            this.tabFISTSActivities.UseVisualStyleBackColor = true;
            // 
            // tabFISTSAwards
            // 
            this.tabFISTSAwards.Controls.Add(this.pnlFistsAwardCategories);
            this.tabFISTSAwards.Controls.Add(this.btnFistsAwardsCheckAwards);
            this.tabFISTSAwards.Controls.Add(this.btnFistsAwardsViewDetails);
            this.tabFISTSAwards.Controls.Add(this.btnFistsAwardsCreateApplication);
            this.tabFISTSAwards.Controls.Add(this.btnAwardOptions);
            this.tabFISTSAwards.Controls.Add(this.btnFistsAwardsCreateFistsAwardsXml);
            this.tabFISTSAwards.Controls.Add(this.btnFistsAwardsCreateCountriesXml);
            this.tabFISTSAwards.Controls.Add(this.lvwFistsAwardsList);
            this.tabFISTSAwards.Name = "tabFISTSAwards";
            this.tabFISTSAwards.Size = new System.Drawing.Size(562, 314);
            this.tabFISTSAwards.Text = "Awards";
            this.tabFISTSAwards.UseVisualStyleBackColor = true;
            // 
            // tabRsgbVhfContests
            // 
            this.tabRsgbVhfContests.AutoScroll = true;
            this.tabRsgbVhfContests.Controls.Add(this.lblRsgbVhfContests);
            this.tabRsgbVhfContests.Controls.Add(this.lbRsgbVhfContests);
            this.tabRsgbVhfContests.Controls.Add(this.lblRsgbVhfContestDates);
            this.tabRsgbVhfContests.Controls.Add(this.lbRsgbVhfContestDates);
            this.tabRsgbVhfContests.Controls.Add(this.gbContestDetails);
            this.tabRsgbVhfContests.Controls.Add(this.gbSubmittedBy);
            this.tabRsgbVhfContests.Controls.Add(this.gbContestStation);
            this.tabRsgbVhfContests.Controls.Add(this.groupBox1);
            this.tabRsgbVhfContests.Controls.Add(this.pnlClubRemarks);
            this.tabRsgbVhfContests.Controls.Add(this.btnRsgbVhfContestConvert);
            this.tabRsgbVhfContests.Name = "tabRsgbVhfContests";
            this.tabRsgbVhfContests.Size = new System.Drawing.Size(562, 314);
            this.tabRsgbVhfContests.Text = "RSGB VHF";
            this.tabRsgbVhfContests.UseVisualStyleBackColor = true;
            // 
            // lblRsgbVhfContests
            // 
            this.lblRsgbVhfContests.Location = new System.Drawing.Point(4, 4);
            this.lblRsgbVhfContests.Name = "lblRsgbVhfContests";
            this.lblRsgbVhfContests.Size = new System.Drawing.Size(200, 17);
            this.lblRsgbVhfContests.Text = "Contests:";
            // 
            // lbRsgbVhfContests
            // 
            this.lbRsgbVhfContests.Location = new System.Drawing.Point(4, 22);
            this.lbRsgbVhfContests.Name = "lbRsgbVhfContests";
            this.lbRsgbVhfContests.Size = new System.Drawing.Size(260, 95);
            this.lbRsgbVhfContests.SelectedIndexChanged += new System.EventHandler(this.LbRsgbVhfContests_SelectedIndexChanged);
            // 
            // lblRsgbVhfContestDates
            // 
            this.lblRsgbVhfContestDates.Location = new System.Drawing.Point(270, 4);
            this.lblRsgbVhfContestDates.Name = "lblRsgbVhfContestDates";
            this.lblRsgbVhfContestDates.Size = new System.Drawing.Size(200, 17);
            this.lblRsgbVhfContestDates.Text = "Dates:";
            // 
            // lbRsgbVhfContestDates
            // 
            this.lbRsgbVhfContestDates.Location = new System.Drawing.Point(270, 22);
            this.lbRsgbVhfContestDates.Name = "lbRsgbVhfContestDates";
            this.lbRsgbVhfContestDates.Size = new System.Drawing.Size(160, 95);
            // 
            // lblRsgbVhfContestSection
            // 
            this.lblRsgbVhfContestSection.Location = new System.Drawing.Point(6, 20);
            this.lblRsgbVhfContestSection.Name = "lblRsgbVhfContestSection";
            this.lblRsgbVhfContestSection.Size = new System.Drawing.Size(50, 17);
            this.lblRsgbVhfContestSection.Text = "Section:";
            // 
            // cboRsgbVhfContestSection
            // 
            this.cboRsgbVhfContestSection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboRsgbVhfContestSection.Location = new System.Drawing.Point(58, 17);
            this.cboRsgbVhfContestSection.Name = "cboRsgbVhfContestSection";
            this.cboRsgbVhfContestSection.Size = new System.Drawing.Size(120, 21);
            // 
            // lblRsgbVhfContestBand
            // 
            this.lblRsgbVhfContestBand.Location = new System.Drawing.Point(186, 20);
            this.lblRsgbVhfContestBand.Name = "lblRsgbVhfContestBand";
            this.lblRsgbVhfContestBand.Size = new System.Drawing.Size(40, 17);
            this.lblRsgbVhfContestBand.Text = "Band:";
            // 
            // cboRsgbVhfContestBand
            // 
            this.cboRsgbVhfContestBand.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboRsgbVhfContestBand.Location = new System.Drawing.Point(228, 17);
            this.cboRsgbVhfContestBand.Name = "cboRsgbVhfContestBand";
            this.cboRsgbVhfContestBand.Size = new System.Drawing.Size(100, 21);
            this.cboRsgbVhfContestBand.SelectedIndexChanged += new System.EventHandler(this.CboRsgbVhfContestBand_SelectedIndexChanged);
            // 
            // lblRsgbVhfContestStationLocator
            // 
            this.lblRsgbVhfContestStationLocator.Location = new System.Drawing.Point(6, 46);
            this.lblRsgbVhfContestStationLocator.Name = "lblRsgbVhfContestStationLocator";
            this.lblRsgbVhfContestStationLocator.Size = new System.Drawing.Size(90, 17);
            this.lblRsgbVhfContestStationLocator.Text = "Locator:";
            // 
            // txtRsgbVhfContestStationLocator
            // 
            this.txtRsgbVhfContestStationLocator.Location = new System.Drawing.Point(98, 43);
            this.txtRsgbVhfContestStationLocator.Name = "txtRsgbVhfContestStationLocator";
            this.txtRsgbVhfContestStationLocator.Size = new System.Drawing.Size(170, 20);
            this.txtRsgbVhfContestStationLocator.Validating += new System.ComponentModel.CancelEventHandler(this.TxtRsgbVhfContestStationLocator_Validating);
            // 
            // lblRsgbVhfContestReceiveEquipment
            // 
            this.lblRsgbVhfContestReceiveEquipment.Location = new System.Drawing.Point(6, 94);
            this.lblRsgbVhfContestReceiveEquipment.Name = "lblRsgbVhfContestReceiveEquipment";
            this.lblRsgbVhfContestReceiveEquipment.Size = new System.Drawing.Size(110, 17);
            this.lblRsgbVhfContestReceiveEquipment.Text = "RX equipment:";
            // 
            // txtRsgbVhfContestReceiveEquipment
            // 
            this.txtRsgbVhfContestReceiveEquipment.Location = new System.Drawing.Point(118, 91);
            this.txtRsgbVhfContestReceiveEquipment.Name = "txtRsgbVhfContestReceiveEquipment";
            this.txtRsgbVhfContestReceiveEquipment.Size = new System.Drawing.Size(430, 20);
            this.txtRsgbVhfContestReceiveEquipment.Validating += new System.ComponentModel.CancelEventHandler(this.TxtRsgbVhfContestReceiveEquipment_Validating);
            // 
            // lblRsgbVhfContestPower
            // 
            this.lblRsgbVhfContestPower.Location = new System.Drawing.Point(6, 70);
            this.lblRsgbVhfContestPower.Name = "lblRsgbVhfContestPower";
            this.lblRsgbVhfContestPower.Size = new System.Drawing.Size(110, 17);
            this.lblRsgbVhfContestPower.Text = "Power (W):";
            // 
            // txtRsgbVhfContestPower
            // 
            this.txtRsgbVhfContestPower.Location = new System.Drawing.Point(118, 67);
            this.txtRsgbVhfContestPower.Name = "txtRsgbVhfContestPower";
            this.txtRsgbVhfContestPower.Size = new System.Drawing.Size(430, 20);
            this.txtRsgbVhfContestPower.Validating += new System.ComponentModel.CancelEventHandler(this.TxtRsgbVhfContestPower_Validating);
            // 
            // lblRsgbVhfContestTransmitEquipment
            // 
            this.lblRsgbVhfContestTransmitEquipment.Location = new System.Drawing.Point(6, 46);
            this.lblRsgbVhfContestTransmitEquipment.Name = "lblRsgbVhfContestTransmitEquipment";
            this.lblRsgbVhfContestTransmitEquipment.Size = new System.Drawing.Size(110, 17);
            this.lblRsgbVhfContestTransmitEquipment.Text = "TX equipment:";
            // 
            // txtRsgbVhfContestTransmitEquipment
            // 
            this.txtRsgbVhfContestTransmitEquipment.Location = new System.Drawing.Point(118, 43);
            this.txtRsgbVhfContestTransmitEquipment.Name = "txtRsgbVhfContestTransmitEquipment";
            this.txtRsgbVhfContestTransmitEquipment.Size = new System.Drawing.Size(430, 20);
            this.txtRsgbVhfContestTransmitEquipment.Validating += new System.ComponentModel.CancelEventHandler(this.TxtRsgbVhfContestTransmitEquipment_Validating);
            // 
            // lblRsgbVhfContestClub
            // 
            this.lblRsgbVhfContestClub.Location = new System.Drawing.Point(6, 4);
            this.lblRsgbVhfContestClub.Name = "lblRsgbVhfContestClub";
            this.lblRsgbVhfContestClub.Size = new System.Drawing.Size(100, 17);
            this.lblRsgbVhfContestClub.Text = "Club:";
            // 
            // txtRsgbVhfContestClub
            // 
            this.txtRsgbVhfContestClub.Location = new System.Drawing.Point(118, 1);
            this.txtRsgbVhfContestClub.Name = "txtRsgbVhfContestClub";
            this.txtRsgbVhfContestClub.Size = new System.Drawing.Size(430, 20);
            this.txtRsgbVhfContestClub.Validating += new System.ComponentModel.CancelEventHandler(this.TxtRsgbVhfContestClub_Validating);
            // 
            // lblRsgbVhfContestSubmitterPostCode
            // 
            this.lblRsgbVhfContestSubmitterPostCode.Location = new System.Drawing.Point(6, 166);
            this.lblRsgbVhfContestSubmitterPostCode.Name = "lblRsgbVhfContestSubmitterPostCode";
            this.lblRsgbVhfContestSubmitterPostCode.Size = new System.Drawing.Size(90, 17);
            this.lblRsgbVhfContestSubmitterPostCode.Text = "Post code:";
            // 
            // txtRsgbVhfContestSubmitterPostCode
            // 
            this.txtRsgbVhfContestSubmitterPostCode.Location = new System.Drawing.Point(98, 163);
            this.txtRsgbVhfContestSubmitterPostCode.Name = "txtRsgbVhfContestSubmitterPostCode";
            this.txtRsgbVhfContestSubmitterPostCode.Size = new System.Drawing.Size(170, 20);
            this.txtRsgbVhfContestSubmitterPostCode.Validating += new System.ComponentModel.CancelEventHandler(this.TxtRsgbVhfContestSubmitterPostCode_Validating);
            // 
            // lblRsgbVhfContestAntennaHeightAsl
            // 
            this.lblRsgbVhfContestAntennaHeightAsl.Location = new System.Drawing.Point(6, 166);
            this.lblRsgbVhfContestAntennaHeightAsl.Name = "lblRsgbVhfContestAntennaHeightAsl";
            this.lblRsgbVhfContestAntennaHeightAsl.Size = new System.Drawing.Size(110, 17);
            this.lblRsgbVhfContestAntennaHeightAsl.Text = "Height ASL (m):";
            // 
            // txtRsgbVhfContestAntennaHeightAsl
            // 
            this.txtRsgbVhfContestAntennaHeightAsl.Location = new System.Drawing.Point(118, 163);
            this.txtRsgbVhfContestAntennaHeightAsl.Name = "txtRsgbVhfContestAntennaHeightAsl";
            this.txtRsgbVhfContestAntennaHeightAsl.Size = new System.Drawing.Size(430, 20);
            this.txtRsgbVhfContestAntennaHeightAsl.Validating += new System.ComponentModel.CancelEventHandler(this.TxtRsgbVhfContestAntennaHeightAsl_Validating);
            // 
            // lblRsgbVhfContestAntennaHeightAgl
            // 
            this.lblRsgbVhfContestAntennaHeightAgl.Location = new System.Drawing.Point(6, 142);
            this.lblRsgbVhfContestAntennaHeightAgl.Name = "lblRsgbVhfContestAntennaHeightAgl";
            this.lblRsgbVhfContestAntennaHeightAgl.Size = new System.Drawing.Size(110, 17);
            this.lblRsgbVhfContestAntennaHeightAgl.Text = "Height AGL (m):";
            // 
            // txtRsgbVhfContestAntennaHeightAgl
            // 
            this.txtRsgbVhfContestAntennaHeightAgl.Location = new System.Drawing.Point(118, 139);
            this.txtRsgbVhfContestAntennaHeightAgl.Name = "txtRsgbVhfContestAntennaHeightAgl";
            this.txtRsgbVhfContestAntennaHeightAgl.Size = new System.Drawing.Size(430, 20);
            this.txtRsgbVhfContestAntennaHeightAgl.Validating += new System.ComponentModel.CancelEventHandler(this.TxtRsgbVhfContestAntennaHeightAgl_Validating);
            // 
            // lblRsgbVhfContestAntenna
            // 
            this.lblRsgbVhfContestAntenna.Location = new System.Drawing.Point(6, 118);
            this.lblRsgbVhfContestAntenna.Name = "lblRsgbVhfContestAntenna";
            this.lblRsgbVhfContestAntenna.Size = new System.Drawing.Size(110, 17);
            this.lblRsgbVhfContestAntenna.Text = "Antenna:";
            // 
            // txtRsgbVhfContestAntenna
            // 
            this.txtRsgbVhfContestAntenna.Location = new System.Drawing.Point(118, 115);
            this.txtRsgbVhfContestAntenna.Name = "txtRsgbVhfContestAntenna";
            this.txtRsgbVhfContestAntenna.Size = new System.Drawing.Size(430, 20);
            this.txtRsgbVhfContestAntenna.Validating += new System.ComponentModel.CancelEventHandler(this.TxtRsgbVhfContestAntenna_Validating);
            // 
            // lblRsgbVhfContestRemarks
            // 
            this.lblRsgbVhfContestRemarks.Location = new System.Drawing.Point(6, 28);
            this.lblRsgbVhfContestRemarks.Name = "lblRsgbVhfContestRemarks";
            this.lblRsgbVhfContestRemarks.Size = new System.Drawing.Size(100, 17);
            this.lblRsgbVhfContestRemarks.Text = "Remarks:";
            // 
            // txtRsgbVhfContestRemarks
            // 
            this.txtRsgbVhfContestRemarks.Location = new System.Drawing.Point(118, 25);
            this.txtRsgbVhfContestRemarks.Name = "txtRsgbVhfContestRemarks";
            this.txtRsgbVhfContestRemarks.Size = new System.Drawing.Size(430, 20);
            this.txtRsgbVhfContestRemarks.Validating += new System.ComponentModel.CancelEventHandler(this.TxtRsgbVhfContestRemarks_Validating);
            // 
            // lblRsgbVhfContestSubmitterName
            // 
            this.lblRsgbVhfContestSubmitterName.Location = new System.Drawing.Point(6, 22);
            this.lblRsgbVhfContestSubmitterName.Name = "lblRsgbVhfContestSubmitterName";
            this.lblRsgbVhfContestSubmitterName.Size = new System.Drawing.Size(90, 17);
            this.lblRsgbVhfContestSubmitterName.Text = "Name:";
            // 
            // txtRsgbVhfContestSubmitterName
            // 
            this.txtRsgbVhfContestSubmitterName.Location = new System.Drawing.Point(98, 19);
            this.txtRsgbVhfContestSubmitterName.Name = "txtRsgbVhfContestSubmitterName";
            this.txtRsgbVhfContestSubmitterName.Size = new System.Drawing.Size(170, 20);
            this.txtRsgbVhfContestSubmitterName.Validating += new System.ComponentModel.CancelEventHandler(this.TxtRsgbVhfContestSubmitterName_Validating);
            // 
            // txtRsgbVhfContestSubmitterCallsign
            // 
            this.txtRsgbVhfContestSubmitterCallsign.Location = new System.Drawing.Point(98, 43);
            this.txtRsgbVhfContestSubmitterCallsign.Name = "txtRsgbVhfContestSubmitterCallsign";
            this.txtRsgbVhfContestSubmitterCallsign.Size = new System.Drawing.Size(170, 20);
            this.txtRsgbVhfContestSubmitterCallsign.Validating += new System.ComponentModel.CancelEventHandler(this.TxtRsgbVhfContestSubmitterCallsign_Validating);
            this.txtRsgbVhfContestSubmitterCallsign.TextChanged += new System.EventHandler(this.TxtRsgbVhfContestSubmitterCallsign_TextChanged);
            // 
            // lblRsgbVhfContestSubmitterCity
            // 
            this.lblRsgbVhfContestSubmitterCity.Location = new System.Drawing.Point(6, 118);
            this.lblRsgbVhfContestSubmitterCity.Name = "lblRsgbVhfContestSubmitterCity";
            this.lblRsgbVhfContestSubmitterCity.Size = new System.Drawing.Size(90, 17);
            this.lblRsgbVhfContestSubmitterCity.Text = "City:";
            // 
            // txtRsgbVhfContestSubmitterCity
            // 
            this.txtRsgbVhfContestSubmitterCity.Location = new System.Drawing.Point(98, 115);
            this.txtRsgbVhfContestSubmitterCity.Name = "txtRsgbVhfContestSubmitterCity";
            this.txtRsgbVhfContestSubmitterCity.Size = new System.Drawing.Size(170, 20);
            this.txtRsgbVhfContestSubmitterCity.Validating += new System.ComponentModel.CancelEventHandler(this.TxtRsgbVhfContestSubmitterCity_Validating);
            // 
            // lblRsgbVhfContestSubmitterAddress2
            // 
            this.lblRsgbVhfContestSubmitterAddress2.Location = new System.Drawing.Point(6, 94);
            this.lblRsgbVhfContestSubmitterAddress2.Name = "lblRsgbVhfContestSubmitterAddress2";
            this.lblRsgbVhfContestSubmitterAddress2.Size = new System.Drawing.Size(90, 17);
            this.lblRsgbVhfContestSubmitterAddress2.Text = "Address 2:";
            // 
            // txtRsgbVhfContestSubmitterAddress2
            // 
            this.txtRsgbVhfContestSubmitterAddress2.Location = new System.Drawing.Point(98, 91);
            this.txtRsgbVhfContestSubmitterAddress2.Name = "txtRsgbVhfContestSubmitterAddress2";
            this.txtRsgbVhfContestSubmitterAddress2.Size = new System.Drawing.Size(170, 20);
            this.txtRsgbVhfContestSubmitterAddress2.Validating += new System.ComponentModel.CancelEventHandler(this.TxtRsgbVhfContestSubmitterAddress2_Validating);
            // 
            // lblRsgbVhfContestSubmitterAddress1
            // 
            this.lblRsgbVhfContestSubmitterAddress1.Location = new System.Drawing.Point(6, 70);
            this.lblRsgbVhfContestSubmitterAddress1.Name = "lblRsgbVhfContestSubmitterAddress1";
            this.lblRsgbVhfContestSubmitterAddress1.Size = new System.Drawing.Size(90, 17);
            this.lblRsgbVhfContestSubmitterAddress1.Text = "Address 1:";
            // 
            // txtRsgbVhfContestSubmitterAddress1
            // 
            this.txtRsgbVhfContestSubmitterAddress1.Location = new System.Drawing.Point(98, 67);
            this.txtRsgbVhfContestSubmitterAddress1.Name = "txtRsgbVhfContestSubmitterAddress1";
            this.txtRsgbVhfContestSubmitterAddress1.Size = new System.Drawing.Size(170, 20);
            this.txtRsgbVhfContestSubmitterAddress1.Validating += new System.ComponentModel.CancelEventHandler(this.TxtRsgbVhfContestSubmitterAddress1_Validating);
            // 
            // txtRsgbVhfContestSubmitterEmail
            // 
            this.txtRsgbVhfContestSubmitterEmail.Location = new System.Drawing.Point(98, 211);
            this.txtRsgbVhfContestSubmitterEmail.Name = "txtRsgbVhfContestSubmitterEmail";
            this.txtRsgbVhfContestSubmitterEmail.Size = new System.Drawing.Size(170, 20);
            this.txtRsgbVhfContestSubmitterEmail.Validating += new System.ComponentModel.CancelEventHandler(this.TxtRsgbVhfContestSubmitterEmail_Validating);
            // 
            // lblRsgbVhfContestSubmitterEmail
            // 
            this.lblRsgbVhfContestSubmitterEmail.Location = new System.Drawing.Point(6, 214);
            this.lblRsgbVhfContestSubmitterEmail.Name = "lblRsgbVhfContestSubmitterEmail";
            this.lblRsgbVhfContestSubmitterEmail.Size = new System.Drawing.Size(90, 17);
            this.lblRsgbVhfContestSubmitterEmail.Text = "E-mail:";
            // 
            // lblRsgbVhfContestSubmitterTelephone
            // 
            this.lblRsgbVhfContestSubmitterTelephone.Location = new System.Drawing.Point(6, 190);
            this.lblRsgbVhfContestSubmitterTelephone.Name = "lblRsgbVhfContestSubmitterTelephone";
            this.lblRsgbVhfContestSubmitterTelephone.Size = new System.Drawing.Size(90, 17);
            this.lblRsgbVhfContestSubmitterTelephone.Text = "Telephone:";
            // 
            // txtRsgbVhfContestSubmitterTelephone
            // 
            this.txtRsgbVhfContestSubmitterTelephone.Location = new System.Drawing.Point(98, 187);
            this.txtRsgbVhfContestSubmitterTelephone.Name = "txtRsgbVhfContestSubmitterTelephone";
            this.txtRsgbVhfContestSubmitterTelephone.Size = new System.Drawing.Size(170, 20);
            this.txtRsgbVhfContestSubmitterTelephone.Validating += new System.ComponentModel.CancelEventHandler(this.TxtRsgbVhfContestSubmitterTelephone_Validating);
            // 
            // lblRsgbVhfContestSubmitterCounty
            // 
            this.lblRsgbVhfContestSubmitterCounty.Location = new System.Drawing.Point(6, 142);
            this.lblRsgbVhfContestSubmitterCounty.Name = "lblRsgbVhfContestSubmitterCounty";
            this.lblRsgbVhfContestSubmitterCounty.Size = new System.Drawing.Size(90, 17);
            this.lblRsgbVhfContestSubmitterCounty.Text = "County:";
            // 
            // txtRsgbVhfContestSubmitterCounty
            // 
            this.txtRsgbVhfContestSubmitterCounty.Location = new System.Drawing.Point(98, 139);
            this.txtRsgbVhfContestSubmitterCounty.Name = "txtRsgbVhfContestSubmitterCounty";
            this.txtRsgbVhfContestSubmitterCounty.Size = new System.Drawing.Size(170, 20);
            this.txtRsgbVhfContestSubmitterCounty.Validating += new System.ComponentModel.CancelEventHandler(this.TxtRsgbVhfContestSubmitterCounty_Validating);
            // 
            // txtRsgbVhfContestOperators
            // 
            this.txtRsgbVhfContestOperators.Location = new System.Drawing.Point(118, 19);
            this.txtRsgbVhfContestOperators.Name = "txtRsgbVhfContestOperators";
            this.txtRsgbVhfContestOperators.Size = new System.Drawing.Size(430, 20);
            this.txtRsgbVhfContestOperators.Validating += new System.ComponentModel.CancelEventHandler(this.TxtRsgbVhfContestOperators_Validating);
            // 
            // lblRsgbVhfContestOperators
            // 
            this.lblRsgbVhfContestOperators.Location = new System.Drawing.Point(6, 22);
            this.lblRsgbVhfContestOperators.Name = "lblRsgbVhfContestOperators";
            this.lblRsgbVhfContestOperators.Size = new System.Drawing.Size(110, 17);
            this.lblRsgbVhfContestOperators.Text = "Operators:";
            // 
            // lblRsgbVhfContestSubmitterCallsign
            // 
            this.lblRsgbVhfContestSubmitterCallsign.Location = new System.Drawing.Point(6, 46);
            this.lblRsgbVhfContestSubmitterCallsign.Name = "lblRsgbVhfContestSubmitterCallsign";
            this.lblRsgbVhfContestSubmitterCallsign.Size = new System.Drawing.Size(90, 17);
            this.lblRsgbVhfContestSubmitterCallsign.Text = "Callsign:";
            // 
            // gbSubmittedBy
            // 
            this.gbSubmittedBy.Controls.Add(this.lblRsgbVhfContestSubmitterName);
            this.gbSubmittedBy.Controls.Add(this.txtRsgbVhfContestSubmitterName);
            this.gbSubmittedBy.Controls.Add(this.lblRsgbVhfContestSubmitterCallsign);
            this.gbSubmittedBy.Controls.Add(this.txtRsgbVhfContestSubmitterCallsign);
            this.gbSubmittedBy.Controls.Add(this.lblRsgbVhfContestSubmitterAddress1);
            this.gbSubmittedBy.Controls.Add(this.txtRsgbVhfContestSubmitterAddress1);
            this.gbSubmittedBy.Controls.Add(this.lblRsgbVhfContestSubmitterAddress2);
            this.gbSubmittedBy.Controls.Add(this.txtRsgbVhfContestSubmitterAddress2);
            this.gbSubmittedBy.Controls.Add(this.lblRsgbVhfContestSubmitterCity);
            this.gbSubmittedBy.Controls.Add(this.txtRsgbVhfContestSubmitterCity);
            this.gbSubmittedBy.Controls.Add(this.lblRsgbVhfContestSubmitterCounty);
            this.gbSubmittedBy.Controls.Add(this.txtRsgbVhfContestSubmitterCounty);
            this.gbSubmittedBy.Controls.Add(this.lblRsgbVhfContestSubmitterPostCode);
            this.gbSubmittedBy.Controls.Add(this.txtRsgbVhfContestSubmitterPostCode);
            this.gbSubmittedBy.Controls.Add(this.lblRsgbVhfContestSubmitterTelephone);
            this.gbSubmittedBy.Controls.Add(this.txtRsgbVhfContestSubmitterTelephone);
            this.gbSubmittedBy.Controls.Add(this.lblRsgbVhfContestSubmitterEmail);
            this.gbSubmittedBy.Controls.Add(this.txtRsgbVhfContestSubmitterEmail);
            this.gbSubmittedBy.Location = new System.Drawing.Point(4, 172);
            this.gbSubmittedBy.Name = "gbSubmittedBy";
            this.gbSubmittedBy.Size = new System.Drawing.Size(276, 240);
            this.gbSubmittedBy.Text = "Submitted by";
            // 
            // gbContestStation
            // 
            this.gbContestStation.Controls.Add(this.lblRsgbVhfContestStationCallsign);
            this.gbContestStation.Controls.Add(this.txtRsgbVhfContestStationCallsign);
            this.gbContestStation.Controls.Add(this.lblRsgbVhfContestStationLocator);
            this.gbContestStation.Controls.Add(this.txtRsgbVhfContestStationLocator);
            this.gbContestStation.Controls.Add(this.lblRsgbVhfContestStationPostCode);
            this.gbContestStation.Controls.Add(this.txtRsgbVhfContestStationPostCode);
            this.gbContestStation.Controls.Add(this.lblRsgbVhfContestStationAddress1);
            this.gbContestStation.Controls.Add(this.txtRsgbVhfContestStationAddress1);
            this.gbContestStation.Controls.Add(this.lblRsgbVhfContestStationAddress2);
            this.gbContestStation.Controls.Add(this.txtRsgbVhfContestStationAddress2);
            this.gbContestStation.Location = new System.Drawing.Point(284, 172);
            this.gbContestStation.Name = "gbContestStation";
            this.gbContestStation.Size = new System.Drawing.Size(276, 144);
            this.gbContestStation.Text = "Contest station";
            // 
            // lblRsgbVhfContestStationCallsign
            // 
            this.lblRsgbVhfContestStationCallsign.Location = new System.Drawing.Point(6, 22);
            this.lblRsgbVhfContestStationCallsign.Name = "lblRsgbVhfContestStationCallsign";
            this.lblRsgbVhfContestStationCallsign.Size = new System.Drawing.Size(90, 17);
            this.lblRsgbVhfContestStationCallsign.Text = "Callsign:";
            // 
            // txtRsgbVhfContestStationCallsign
            // 
            this.txtRsgbVhfContestStationCallsign.Location = new System.Drawing.Point(98, 19);
            this.txtRsgbVhfContestStationCallsign.Name = "txtRsgbVhfContestStationCallsign";
            this.txtRsgbVhfContestStationCallsign.Size = new System.Drawing.Size(170, 20);
            this.txtRsgbVhfContestStationCallsign.Validating += new System.ComponentModel.CancelEventHandler(this.TxtRsgbVhfContestStationCallsign_Validating);
            this.txtRsgbVhfContestStationCallsign.TextChanged += new System.EventHandler(this.TxtRsgbVhfContestStationCallsign_TextChanged);
            // 
            // lblRsgbVhfContestStationPostCode
            // 
            this.lblRsgbVhfContestStationPostCode.Location = new System.Drawing.Point(6, 70);
            this.lblRsgbVhfContestStationPostCode.Name = "lblRsgbVhfContestStationPostCode";
            this.lblRsgbVhfContestStationPostCode.Size = new System.Drawing.Size(90, 17);
            this.lblRsgbVhfContestStationPostCode.Text = "Post code:";
            // 
            // txtRsgbVhfContestStationPostCode
            // 
            this.txtRsgbVhfContestStationPostCode.Location = new System.Drawing.Point(98, 67);
            this.txtRsgbVhfContestStationPostCode.Name = "txtRsgbVhfContestStationPostCode";
            this.txtRsgbVhfContestStationPostCode.Size = new System.Drawing.Size(170, 20);
            this.txtRsgbVhfContestStationPostCode.Validating += new System.ComponentModel.CancelEventHandler(this.TxtRsgbVhfContestStationPostCode_Validating);
            // 
            // lblRsgbVhfContestStationAddress1
            // 
            this.lblRsgbVhfContestStationAddress1.Location = new System.Drawing.Point(6, 94);
            this.lblRsgbVhfContestStationAddress1.Name = "lblRsgbVhfContestStationAddress1";
            this.lblRsgbVhfContestStationAddress1.Size = new System.Drawing.Size(90, 17);
            this.lblRsgbVhfContestStationAddress1.Text = "Address 1:";
            // 
            // txtRsgbVhfContestStationAddress1
            // 
            this.txtRsgbVhfContestStationAddress1.Location = new System.Drawing.Point(98, 91);
            this.txtRsgbVhfContestStationAddress1.Name = "txtRsgbVhfContestStationAddress1";
            this.txtRsgbVhfContestStationAddress1.Size = new System.Drawing.Size(170, 20);
            this.txtRsgbVhfContestStationAddress1.Validating += new System.ComponentModel.CancelEventHandler(this.TxtRsgbVhfContestStationAddress1_Validating);
            // 
            // txtRsgbVhfContestStationAddress2
            // 
            this.txtRsgbVhfContestStationAddress2.Location = new System.Drawing.Point(98, 115);
            this.txtRsgbVhfContestStationAddress2.Name = "txtRsgbVhfContestStationAddress2";
            this.txtRsgbVhfContestStationAddress2.Size = new System.Drawing.Size(170, 20);
            this.txtRsgbVhfContestStationAddress2.Validating += new System.ComponentModel.CancelEventHandler(this.TxtRsgbVhfContestStationAddress2_Validating);
            // 
            // lblRsgbVhfContestStationAddress2
            // 
            this.lblRsgbVhfContestStationAddress2.Location = new System.Drawing.Point(6, 118);
            this.lblRsgbVhfContestStationAddress2.Name = "lblRsgbVhfContestStationAddress2";
            this.lblRsgbVhfContestStationAddress2.Size = new System.Drawing.Size(90, 17);
            this.lblRsgbVhfContestStationAddress2.Text = "Address 2:";
            // 
            // gbContestDetails
            // 
            this.gbContestDetails.Controls.Add(this.lblRsgbVhfContestSection);
            this.gbContestDetails.Controls.Add(this.cboRsgbVhfContestSection);
            this.gbContestDetails.Controls.Add(this.lblRsgbVhfContestBand);
            this.gbContestDetails.Controls.Add(this.cboRsgbVhfContestBand);
            this.gbContestDetails.Controls.Add(this.lblRsgbVhfContestMode);
            this.gbContestDetails.Controls.Add(this.cboRsgbVhfContestMode);
            this.gbContestDetails.Location = new System.Drawing.Point(4, 120);
            this.gbContestDetails.Name = "gbContestDetails";
            this.gbContestDetails.Size = new System.Drawing.Size(556, 48);
            this.gbContestDetails.Text = "Contest details";
            // 
            // lvwFistsAwardsList
            // 
            this.lvwFistsAwardsList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lvwFistsAwardsList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colFistsAwardsListAward,
            this.colFistsAwardsListCategory,
            this.colFistsAwardsListGainedPoints,
            this.colFistsAwardsListTargetPoints,
            this.colFistsAwardsListProgress,
            this.colFistsAwardsListComplete,
            this.colFistsAwardsListCompletedOn});
            this.lvwFistsAwardsList.ContextMenuStrip = this.cmsFistsAwardsList;
            this.lvwFistsAwardsList.FullRowSelect = true;
            this.lvwFistsAwardsList.HideSelection = false;
            this.lvwFistsAwardsList.Location = new System.Drawing.Point(4, 36);
            this.lvwFistsAwardsList.Name = "lvwFistsAwardsList";
            this.lvwFistsAwardsList.Size = new System.Drawing.Size(556, 270);
            this.lvwFistsAwardsList.View = System.Windows.Forms.View.Details;
            this.lvwFistsAwardsList.SelectedIndexChanged += new System.EventHandler(this.LvwFistsAwardsList_SelectedIndexChanged);
            this.lvwFistsAwardsList.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.LvwFistsAwardsList_MouseDoubleClick);
            this.lvwFistsAwardsList.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.LvwFistsAwardsList_ColumnClick);
            this.lvwFistsAwardsList.ColumnWidthChanged += new System.Windows.Forms.ColumnWidthChangedEventHandler(this.LvwFistsAwardsList_ColumnWidthChanged);
            // 
            // colFistsAwardsListAward
            // 
            this.colFistsAwardsListAward.Text = "Award";
            this.colFistsAwardsListAward.Width = 150;
            // 
            // colFistsAwardsListTargetPoints
            // 
            this.colFistsAwardsListTargetPoints.Text = "Target";
            this.colFistsAwardsListTargetPoints.Width = 55;
            // 
            // colFistsAwardsListGainedPoints
            // 
            this.colFistsAwardsListGainedPoints.Text = "Score";
            this.colFistsAwardsListGainedPoints.Width = 55;
            // 
            // colFistsAwardsListComplete
            // 
            this.colFistsAwardsListComplete.Text = "Complete";
            this.colFistsAwardsListComplete.Width = 65;
            // 
            // pnlClubRemarks
            // 
            this.pnlClubRemarks.Controls.Add(this.lblRsgbVhfContestClub);
            this.pnlClubRemarks.Controls.Add(this.txtRsgbVhfContestClub);
            this.pnlClubRemarks.Controls.Add(this.lblRsgbVhfContestRemarks);
            this.pnlClubRemarks.Controls.Add(this.txtRsgbVhfContestRemarks);
            this.pnlClubRemarks.Location = new System.Drawing.Point(4, 600);
            this.pnlClubRemarks.Name = "pnlClubRemarks";
            this.pnlClubRemarks.Size = new System.Drawing.Size(556, 52);
            // 
            // colFistsAwardsListCategory
            // 
            this.colFistsAwardsListCategory.Text = "Category";
            this.colFistsAwardsListCategory.Width = 70;
            // 
            // colFistsAwardsListProgress
            // 
            this.colFistsAwardsListProgress.Text = "Progress";
            this.colFistsAwardsListProgress.Width = 65;
            // 
            // colFistsAwardsListCompletedOn
            // 
            this.colFistsAwardsListCompletedOn.Text = "Completed On";
            this.colFistsAwardsListCompletedOn.Width = 90;
            // 
            // btnFistsAwardsCreateFistsAwardsXml
            // 
            this.btnFistsAwardsCreateFistsAwardsXml.Location = new System.Drawing.Point(521, 6);
            this.btnFistsAwardsCreateFistsAwardsXml.Name = "btnFistsAwardsCreateFistsAwardsXml";
            this.btnFistsAwardsCreateFistsAwardsXml.Size = new System.Drawing.Size(85, 23);
            this.btnFistsAwardsCreateFistsAwardsXml.Text = "Awards XML";
            this.btnFistsAwardsCreateFistsAwardsXml.Visible = false;
            this.btnFistsAwardsCreateFistsAwardsXml.Click += new System.EventHandler(this.BtnFistsAwardsCreateFistsAwardsXml_Click);
            // 
            // pnlFistsAwardCategories
            // 
            this.pnlFistsAwardCategories.Controls.Add(this.rbFistsAwardCategoryAny);
            this.pnlFistsAwardCategories.Controls.Add(this.rbFistsAwardCategoryQrp);
            this.pnlFistsAwardCategories.Location = new System.Drawing.Point(4, 4);
            this.pnlFistsAwardCategories.Name = "pnlFistsAwardCategories";
            this.pnlFistsAwardCategories.Size = new System.Drawing.Size(140, 28);
            // 
            // rbFistsAwardCategoryAny
            // 
            this.rbFistsAwardCategoryAny.Location = new System.Drawing.Point(2, 4);
            this.rbFistsAwardCategoryAny.Name = "rbFistsAwardCategoryAny";
            this.rbFistsAwardCategoryAny.Size = new System.Drawing.Size(55, 20);
            this.rbFistsAwardCategoryAny.Text = "Any";
            this.rbFistsAwardCategoryAny.CheckedChanged += new System.EventHandler(this.RbFistsAwardCategory_CheckedChanged);
            // 
            // rbFistsAwardCategoryQrp
            // 
            this.rbFistsAwardCategoryQrp.Location = new System.Drawing.Point(60, 4);
            this.rbFistsAwardCategoryQrp.Name = "rbFistsAwardCategoryQrp";
            this.rbFistsAwardCategoryQrp.Size = new System.Drawing.Size(60, 20);
            this.rbFistsAwardCategoryQrp.Text = "QRP";
            this.rbFistsAwardCategoryQrp.CheckedChanged += new System.EventHandler(this.RbFistsAwardCategory_CheckedChanged);
            // 
            // btnFistsAwardsCreateApplication
            // 
            this.btnFistsAwardsCreateApplication.Enabled = false;
            this.btnFistsAwardsCreateApplication.Location = new System.Drawing.Point(333, 6);
            this.btnFistsAwardsCreateApplication.Name = "btnFistsAwardsCreateApplication";
            this.btnFistsAwardsCreateApplication.Size = new System.Drawing.Size(115, 23);
            this.btnFistsAwardsCreateApplication.Text = "Create Application";
            this.btnFistsAwardsCreateApplication.Click += new System.EventHandler(this.BtnFistsAwardsCreateApplication_Click);
            // 
            // btnFistsAwardsViewDetails
            // 
            this.btnFistsAwardsViewDetails.Enabled = false;
            this.btnFistsAwardsViewDetails.Location = new System.Drawing.Point(244, 6);
            this.btnFistsAwardsViewDetails.Name = "btnFistsAwardsViewDetails";
            this.btnFistsAwardsViewDetails.Size = new System.Drawing.Size(85, 23);
            this.btnFistsAwardsViewDetails.Text = "View Details";
            this.btnFistsAwardsViewDetails.Click += new System.EventHandler(this.BtnFistsAwardsViewDetails_Click);
            // 
            // btnFistsAwardsCreateCountriesXml
            // 
            this.btnFistsAwardsCreateCountriesXml.Location = new System.Drawing.Point(611, 6);
            this.btnFistsAwardsCreateCountriesXml.Name = "btnFistsAwardsCreateCountriesXml";
            this.btnFistsAwardsCreateCountriesXml.Size = new System.Drawing.Size(85, 23);
            this.btnFistsAwardsCreateCountriesXml.Text = "Countries XML";
            this.btnFistsAwardsCreateCountriesXml.Visible = false;
            this.btnFistsAwardsCreateCountriesXml.Click += new System.EventHandler(this.BtnFistsAwardsCreateCountriesXml_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.lblRsgbVhfContestOperators);
            this.groupBox1.Controls.Add(this.txtRsgbVhfContestOperators);
            this.groupBox1.Controls.Add(this.lblRsgbVhfContestTransmitEquipment);
            this.groupBox1.Controls.Add(this.txtRsgbVhfContestTransmitEquipment);
            this.groupBox1.Controls.Add(this.lblRsgbVhfContestPower);
            this.groupBox1.Controls.Add(this.txtRsgbVhfContestPower);
            this.groupBox1.Controls.Add(this.lblRsgbVhfContestReceiveEquipment);
            this.groupBox1.Controls.Add(this.txtRsgbVhfContestReceiveEquipment);
            this.groupBox1.Controls.Add(this.lblRsgbVhfContestAntenna);
            this.groupBox1.Controls.Add(this.txtRsgbVhfContestAntenna);
            this.groupBox1.Controls.Add(this.lblRsgbVhfContestAntennaHeightAgl);
            this.groupBox1.Controls.Add(this.txtRsgbVhfContestAntennaHeightAgl);
            this.groupBox1.Controls.Add(this.lblRsgbVhfContestAntennaHeightAsl);
            this.groupBox1.Controls.Add(this.txtRsgbVhfContestAntennaHeightAsl);
            this.groupBox1.Location = new System.Drawing.Point(4, 412);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(556, 192);
            this.groupBox1.Text = "Operators and equipment";
            // 
            // cboRsgbVhfContestMode
            // 
            this.cboRsgbVhfContestMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboRsgbVhfContestMode.Items.AddRange(new object[] {
            "All",
            "CW",
            "SSB"});
            this.cboRsgbVhfContestMode.Location = new System.Drawing.Point(378, 17);
            this.cboRsgbVhfContestMode.Name = "cboRsgbVhfContestMode";
            this.cboRsgbVhfContestMode.Size = new System.Drawing.Size(80, 21);
            // 
            // lblRsgbVhfContestMode
            // 
            this.lblRsgbVhfContestMode.Location = new System.Drawing.Point(336, 20);
            this.lblRsgbVhfContestMode.Name = "lblRsgbVhfContestMode";
            this.lblRsgbVhfContestMode.Size = new System.Drawing.Size(40, 17);
            this.lblRsgbVhfContestMode.Text = "Mode:";
            // 
            // statusProgressBar
            // 
            this.statusProgressBar.Maximum = 40;
            this.statusProgressBar.Name = "statusProgressBar";
            // 
            // btnCreateMemberList
            // 
            this.btnCreateMemberList.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnCreateMemberList.Location = new System.Drawing.Point(194, 440);
            this.btnCreateMemberList.Name = "btnCreateMemberList";
            this.btnCreateMemberList.Size = new System.Drawing.Size(60, 23);
            this.btnCreateMemberList.Text = "Members";
            this.btnCreateMemberList.Visible = false;
            this.btnCreateMemberList.Click += new System.EventHandler(this.BtnCreateMemberList_Click);
            // 
            // cmsFistsAwardsList
            // 
            this.cmsFistsAwardsList.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiFistsAwardsListViewDetails,
            this.tsmiFistsAwardsListCreateApplication,
            this.toolStripMenuItem1,
            this.tsmiFistsAwardsListCopy,
            this.tsmiFistsAwardsListSelectAll,
            this.tsmiFistsAwardsListViewRules,
            this.tsmiFistsAwardsListQrpOptions});
            this.cmsFistsAwardsList.Name = "cmsFistsAwardsList";
            this.cmsFistsAwardsList.Opening += new System.ComponentModel.CancelEventHandler(this.CmsFistsAwardsList_Opening);
            // 
            // tsmiFistsAwardsListViewDetails
            // 
            this.tsmiFistsAwardsListViewDetails.Name = "tsmiFistsAwardsListViewDetails";
            this.tsmiFistsAwardsListViewDetails.Text = "View Details";
            this.tsmiFistsAwardsListViewDetails.Click += new System.EventHandler(this.MnuFistsQsoListViewDetails_Click);
            // 
            // tsmiFistsAwardsListCreateApplication
            // 
            this.tsmiFistsAwardsListCreateApplication.Name = "tsmiFistsAwardsListCreateApplication";
            this.tsmiFistsAwardsListCreateApplication.Text = "Create Application";
            this.tsmiFistsAwardsListCreateApplication.Click += new System.EventHandler(this.TsmiFistsAwardsListCreateApplication_Click);
            // 
            // tabLogging
            // 
            this.tabLogging.Controls.Add(this.qlLogging);
            this.tabLogging.Name = "tabLogging";
            this.tabLogging.Size = new System.Drawing.Size(562, 314);
            this.tabLogging.Text = "Logging";
            this.tabLogging.UseVisualStyleBackColor = true;
            // 
            // qlLogging
            // 
            this.qlLogging.Dock = System.Windows.Forms.DockStyle.Fill;
            this.qlLogging.Location = new System.Drawing.Point(0, 0);
            this.qlLogging.Name = "qlLogging";
            this.qlLogging.Size = new System.Drawing.Size(100, 100);
            this.qlLogging.Load += new System.EventHandler(this.QlLogging_Load);
            this.qlLogging.EnabledChanged += new System.EventHandler(this.QlLogging_EnabledChanged);
            // 
            // btnRsgbVhfContestConvert
            // 
            this.btnRsgbVhfContestConvert.Enabled = false;
            this.btnRsgbVhfContestConvert.Location = new System.Drawing.Point(470, 660);
            this.btnRsgbVhfContestConvert.Name = "btnRsgbVhfContestConvert";
            this.btnRsgbVhfContestConvert.Size = new System.Drawing.Size(90, 23);
            this.btnRsgbVhfContestConvert.Text = "Convert";
            this.btnRsgbVhfContestConvert.Click += new System.EventHandler(this.BtnRsgbVhfContestConvert_Click);
            // 
            // rbLogbookExternal
            // 
            this.rbLogbookExternal.Location = new System.Drawing.Point(135, 36);
            this.rbLogbookExternal.Name = "rbLogbookExternal";
            this.rbLogbookExternal.Size = new System.Drawing.Size(95, 22);
            this.rbLogbookExternal.Text = "Logbook file:";
            this.rbLogbookExternal.CheckedChanged += new System.EventHandler(this.RbLogbook_CheckedChanged);
            // 
            // rbLogbookInternal
            // 
            this.rbLogbookInternal.Location = new System.Drawing.Point(12, 36);
            this.rbLogbookInternal.Name = "rbLogbookInternal";
            this.rbLogbookInternal.Size = new System.Drawing.Size(120, 22);
            this.rbLogbookInternal.Text = "Internal logbook";
            this.rbLogbookInternal.CheckedChanged += new System.EventHandler(this.RbLogbook_CheckedChanged);
            // 
            // tsmiFistsAwardsListCopy
            // 
            this.tsmiFistsAwardsListCopy.Image = global::QuavaVan.Properties.Resources.Copy;
            this.tsmiFistsAwardsListCopy.Name = "tsmiFistsAwardsListCopy";
            this.tsmiFistsAwardsListCopy.Text = "Copy";
            this.tsmiFistsAwardsListCopy.Click += new System.EventHandler(this.TsmiFistsAwardsListCopy_Click);
            // 
            // tsmiFistsAwardsListSelectAll
            // 
            this.tsmiFistsAwardsListSelectAll.Name = "tsmiFistsAwardsListSelectAll";
            this.tsmiFistsAwardsListSelectAll.Text = "Select All";
            this.tsmiFistsAwardsListSelectAll.Click += new System.EventHandler(this.TsmiFistsAwardsListSelectAll_Click);
            // 
            // lblFistsSprint
            // 
            this.lblFistsSprint.Location = new System.Drawing.Point(236, 769);
            this.lblFistsSprint.Name = "lblFistsSprint";
            this.lblFistsSprint.Size = new System.Drawing.Size(300, 17);
            this.lblFistsSprint.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LblActivity_Clicked);
            // 
            // FistsSprint
            // 
            this.FistsSprint.AutoEllipsis = true;
            this.FistsSprint.Location = new System.Drawing.Point(4, 766);
            this.FistsSprint.Name = "FistsSprint";
            this.FistsSprint.Size = new System.Drawing.Size(230, 20);
            this.FistsSprint.Text = "FISTS Sprint";
            this.FistsSprint.CheckedChanged += new System.EventHandler(this.ListType_CheckedChanged);
            // 
            // lblAmericas
            // 
            this.lblAmericas.Font = new System.Drawing.Font(this.Font, System.Drawing.FontStyle.Bold);
            this.lblAmericas.Location = new System.Drawing.Point(4, 748);
            this.lblAmericas.Name = "lblAmericas";
            this.lblAmericas.Size = new System.Drawing.Size(280, 18);
            this.lblAmericas.Text = "FISTS Americas";
            // 
            // lblEurope
            // 
            this.lblEurope.Font = new System.Drawing.Font(this.Font, System.Drawing.FontStyle.Bold);
            this.lblEurope.Location = new System.Drawing.Point(4, 8);
            this.lblEurope.Name = "lblEurope";
            this.lblEurope.Size = new System.Drawing.Size(280, 18);
            this.lblEurope.Text = "FISTS activities";
            // 
            // lblFistsG3zqsStraightKey
            // 
            this.lblFistsG3zqsStraightKey.Location = new System.Drawing.Point(236, 809);
            this.lblFistsG3zqsStraightKey.Name = "lblFistsG3zqsStraightKey";
            this.lblFistsG3zqsStraightKey.Size = new System.Drawing.Size(300, 17);
            this.lblFistsG3zqsStraightKey.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LblActivity_Clicked);
            // 
            // FistsG3zqsStraightKey
            // 
            this.FistsG3zqsStraightKey.AutoEllipsis = true;
            this.FistsG3zqsStraightKey.Location = new System.Drawing.Point(4, 806);
            this.FistsG3zqsStraightKey.Name = "FistsG3zqsStraightKey";
            this.FistsG3zqsStraightKey.Size = new System.Drawing.Size(230, 20);
            this.FistsG3zqsStraightKey.Text = "G3ZQS Straight Key";
            this.FistsG3zqsStraightKey.CheckedChanged += new System.EventHandler(this.ListType_CheckedChanged);
            // 
            // Titanic24HourSprint
            // 
            this.Titanic24HourSprint.AutoEllipsis = true;
            this.Titanic24HourSprint.Location = new System.Drawing.Point(4, 846);
            this.Titanic24HourSprint.Name = "Titanic24HourSprint";
            this.Titanic24HourSprint.Size = new System.Drawing.Size(230, 20);
            this.Titanic24HourSprint.Text = "Titanic 24 Hour Sprint";
            this.Titanic24HourSprint.Visible = false;
            this.Titanic24HourSprint.CheckedChanged += new System.EventHandler(this.ListType_CheckedChanged);
            // 
            // lblTitanic24HourSprint
            // 
            this.lblTitanic24HourSprint.Location = new System.Drawing.Point(236, 849);
            this.lblTitanic24HourSprint.Name = "lblTitanic24HourSprint";
            this.lblTitanic24HourSprint.Size = new System.Drawing.Size(300, 17);
            this.lblTitanic24HourSprint.Visible = false;
            this.lblTitanic24HourSprint.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LblActivity_Clicked);
            // 
            // CountiesWeek
            // 
            this.CountiesWeek.AutoEllipsis = true;
            this.CountiesWeek.Location = new System.Drawing.Point(4, 826);
            this.CountiesWeek.Name = "CountiesWeek";
            this.CountiesWeek.Size = new System.Drawing.Size(230, 20);
            this.CountiesWeek.Text = "Counties Week";
            this.CountiesWeek.Visible = false;
            this.CountiesWeek.CheckedChanged += new System.EventHandler(this.ListType_CheckedChanged);
            // 
            // lblCountiesWeek
            // 
            this.lblCountiesWeek.Location = new System.Drawing.Point(236, 829);
            this.lblCountiesWeek.Name = "lblCountiesWeek";
            this.lblCountiesWeek.Size = new System.Drawing.Size(300, 17);
            this.lblCountiesWeek.Visible = false;
            this.lblCountiesWeek.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LblActivity_Clicked);
            // 
            // FistsEuSilverJubileeWeek
            // 
            this.FistsEuSilverJubileeWeek.AutoEllipsis = true;
            this.FistsEuSilverJubileeWeek.Location = new System.Drawing.Point(4, 866);
            this.FistsEuSilverJubileeWeek.Name = "FistsEuSilverJubileeWeek";
            this.FistsEuSilverJubileeWeek.Size = new System.Drawing.Size(230, 20);
            this.FistsEuSilverJubileeWeek.Text = "FISTS EU Silver Jubilee Week";
            this.FistsEuSilverJubileeWeek.Visible = false;
            this.FistsEuSilverJubileeWeek.CheckedChanged += new System.EventHandler(this.ListType_CheckedChanged);
            // 
            // lblFistsEuSilverJubileeWeek
            // 
            this.lblFistsEuSilverJubileeWeek.Location = new System.Drawing.Point(236, 869);
            this.lblFistsEuSilverJubileeWeek.Name = "lblFistsEuSilverJubileeWeek";
            this.lblFistsEuSilverJubileeWeek.Size = new System.Drawing.Size(300, 17);
            this.lblFistsEuSilverJubileeWeek.Visible = false;
            this.lblFistsEuSilverJubileeWeek.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LblActivity_Clicked);
            // 
            // pbLogo
            // 
            this.pbLogo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pbLogo.Image = new System.Drawing.Bitmap(16, 16);
            this.pbLogo.Location = new System.Drawing.Point(534, 4);
            this.pbLogo.Name = "pbLogo";
            this.pbLogo.Size = new System.Drawing.Size(48, 48);
            this.pbLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbLogo.Click += new System.EventHandler(this.PbLogo_Click);
            this.pbLogo.MouseEnter += new System.EventHandler(this.PbLogo_MouseEnter);
            this.pbLogo.MouseLeave += new System.EventHandler(this.PbLogo_MouseLeave);
            // 
            // btnCabrillo
            // 
            this.btnCabrillo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnCabrillo.Location = new System.Drawing.Point(8, 440);
            this.btnCabrillo.Name = "btnCabrillo";
            this.btnCabrillo.Size = new System.Drawing.Size(60, 23);
            this.btnCabrillo.Text = "Cabrillo";
            this.btnCabrillo.Visible = false;
            this.btnCabrillo.Click += new System.EventHandler(this.BtnCabrillo_Click);
            // 
            // lblEucw
            // 
            this.lblEucw.Font = new System.Drawing.Font(this.Font, System.Drawing.FontStyle.Bold);
            this.lblEucw.Location = new System.Drawing.Point(4, 688);
            this.lblEucw.Name = "lblEucw";
            this.lblEucw.Size = new System.Drawing.Size(128, 18);
            this.lblEucw.Text = "EUCW activities";
            // 
            // lblFistsInternationalDays
            // 
            this.lblFistsInternationalDays.Location = new System.Drawing.Point(236, 469);
            this.lblFistsInternationalDays.Name = "lblFistsInternationalDays";
            this.lblFistsInternationalDays.Size = new System.Drawing.Size(300, 17);
            this.lblFistsInternationalDays.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LblActivity_Clicked);
            // 
            // FistsInternationalDays
            // 
            this.FistsInternationalDays.AutoEllipsis = true;
            this.FistsInternationalDays.Location = new System.Drawing.Point(4, 466);
            this.FistsInternationalDays.Name = "FistsInternationalDays";
            this.FistsInternationalDays.Size = new System.Drawing.Size(230, 20);
            this.FistsInternationalDays.Text = "International Days";
            this.FistsInternationalDays.CheckedChanged += new System.EventHandler(this.ListType_CheckedChanged);
            // 
            // lblFistsFifthSundays
            // 
            this.lblFistsFifthSundays.Location = new System.Drawing.Point(236, 449);
            this.lblFistsFifthSundays.Name = "lblFistsFifthSundays";
            this.lblFistsFifthSundays.Size = new System.Drawing.Size(300, 17);
            this.lblFistsFifthSundays.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LblActivity_Clicked);
            // 
            // FistsFifthSundays
            // 
            this.FistsFifthSundays.AutoEllipsis = true;
            this.FistsFifthSundays.Location = new System.Drawing.Point(4, 446);
            this.FistsFifthSundays.Name = "FistsFifthSundays";
            this.FistsFifthSundays.Size = new System.Drawing.Size(230, 20);
            this.FistsFifthSundays.Text = "Fifth Sundays";
            this.FistsFifthSundays.CheckedChanged += new System.EventHandler(this.ListType_CheckedChanged);
            // 
            // EucwSnakesAndLadders
            // 
            this.EucwSnakesAndLadders.AutoEllipsis = true;
            this.EucwSnakesAndLadders.Location = new System.Drawing.Point(4, 726);
            this.EucwSnakesAndLadders.Name = "EucwSnakesAndLadders";
            this.EucwSnakesAndLadders.Size = new System.Drawing.Size(230, 20);
            this.EucwSnakesAndLadders.Text = "EUCW Snakes and Ladders";
            this.EucwSnakesAndLadders.CheckedChanged += new System.EventHandler(this.ListType_CheckedChanged);
            // 
            // lblEucwSnakesAndLadders
            // 
            this.lblEucwSnakesAndLadders.Location = new System.Drawing.Point(236, 729);
            this.lblEucwSnakesAndLadders.Name = "lblEucwSnakesAndLadders";
            this.lblEucwSnakesAndLadders.Size = new System.Drawing.Size(300, 17);
            this.lblEucwSnakesAndLadders.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LblActivity_Clicked);
            // 
            // btnCreateSnakesAndLaddersCountryList
            // 
            this.btnCreateSnakesAndLaddersCountryList.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnCreateSnakesAndLaddersCountryList.Location = new System.Drawing.Point(256, 440);
            this.btnCreateSnakesAndLaddersCountryList.Name = "btnCreateSnakesAndLaddersCountryList";
            this.btnCreateSnakesAndLaddersCountryList.Size = new System.Drawing.Size(60, 23);
            this.btnCreateSnakesAndLaddersCountryList.Text = "S&&L List";
            this.btnCreateSnakesAndLaddersCountryList.Visible = false;
            this.btnCreateSnakesAndLaddersCountryList.Click += new System.EventHandler(this.BtnCreateSnakesAndLaddersCountryList_Click);
            // 
            // bgwVersionCheck
            // 
            this.bgwVersionCheck.DoWork += new System.ComponentModel.DoWorkEventHandler(this.BgwVersionCheck_DoWork);
            this.bgwVersionCheck.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.BgwVersionCheck_RunWorkerCompleted);
            // 
            // lblFistsTwoMetre
            // 
            this.lblFistsTwoMetre.Location = new System.Drawing.Point(236, 409);
            this.lblFistsTwoMetre.Name = "lblFistsTwoMetre";
            this.lblFistsTwoMetre.Size = new System.Drawing.Size(300, 17);
            this.lblFistsTwoMetre.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LblActivity_Clicked);
            // 
            // FistsTwoMetre
            // 
            this.FistsTwoMetre.AutoEllipsis = true;
            this.FistsTwoMetre.Location = new System.Drawing.Point(4, 406);
            this.FistsTwoMetre.Name = "FistsTwoMetre";
            this.FistsTwoMetre.Size = new System.Drawing.Size(230, 20);
            this.FistsTwoMetre.Text = "Two Metre";
            this.FistsTwoMetre.CheckedChanged += new System.EventHandler(this.ListType_CheckedChanged);
            // 
            // txtMyGridSquare
            // 
            this.txtMyGridSquare.Location = new System.Drawing.Point(275, 9);
            this.txtMyGridSquare.Name = "txtMyGridSquare";
            this.txtMyGridSquare.Size = new System.Drawing.Size(70, 20);
            this.txtMyGridSquare.TextChanged += new System.EventHandler(this.TxtMyGridSquare_TextChanged);
            // 
            // lblMyGridSquare
            // 
            this.lblMyGridSquare.Location = new System.Drawing.Point(200, 12);
            this.lblMyGridSquare.Name = "lblMyGridSquare";
            this.lblMyGridSquare.Size = new System.Drawing.Size(70, 20);
            this.lblMyGridSquare.Text = "My locator:";
            // 
            // lblFistsDotDotDash
            // 
            this.lblFistsDotDotDash.Location = new System.Drawing.Point(236, 429);
            this.lblFistsDotDotDash.Name = "lblFistsDotDotDash";
            this.lblFistsDotDotDash.Size = new System.Drawing.Size(300, 17);
            this.lblFistsDotDotDash.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LblActivity_Clicked);
            // 
            // FistsDotDotDash
            // 
            this.FistsDotDotDash.AutoEllipsis = true;
            this.FistsDotDotDash.Location = new System.Drawing.Point(4, 426);
            this.FistsDotDotDash.Name = "FistsDotDotDash";
            this.FistsDotDotDash.Size = new System.Drawing.Size(230, 20);
            this.FistsDotDotDash.Text = "Dot Dot Dash";
            this.FistsDotDotDash.CheckedChanged += new System.EventHandler(this.ListType_CheckedChanged);
            // 
            // lblFistsLadderNotEucw
            // 
            this.lblFistsLadderNotEucw.Location = new System.Drawing.Point(134, 688);
            this.lblFistsLadderNotEucw.Name = "lblFistsLadderNotEucw";
            this.lblFistsLadderNotEucw.Size = new System.Drawing.Size(300, 18);
            this.lblFistsLadderNotEucw.Text = "(the FISTS Ladder is not an EUCW activity)";
            this.lblFistsLadderNotEucw.Visible = false;
            // 
            // lblFistsSprintQrs
            // 
            this.lblFistsSprintQrs.Location = new System.Drawing.Point(236, 789);
            this.lblFistsSprintQrs.Name = "lblFistsSprintQrs";
            this.lblFistsSprintQrs.Size = new System.Drawing.Size(300, 17);
            this.lblFistsSprintQrs.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LblActivity_Clicked);
            // 
            // FistsSprintQrs
            // 
            this.FistsSprintQrs.AutoEllipsis = true;
            this.FistsSprintQrs.Location = new System.Drawing.Point(4, 786);
            this.FistsSprintQrs.Name = "FistsSprintQrs";
            this.FistsSprintQrs.Size = new System.Drawing.Size(230, 20);
            this.FistsSprintQrs.Text = "FISTS Slow Speed Sprint";
            this.FistsSprintQrs.CheckedChanged += new System.EventHandler(this.ListType_CheckedChanged);
            // 
            // lblFistsAccuracyChallenge
            // 
            this.lblFistsAccuracyChallenge.Location = new System.Drawing.Point(236, 489);
            this.lblFistsAccuracyChallenge.Name = "lblFistsAccuracyChallenge";
            this.lblFistsAccuracyChallenge.Size = new System.Drawing.Size(300, 17);
            this.lblFistsAccuracyChallenge.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LblActivity_Clicked);
            // 
            // FistsAccuracyChallenge
            // 
            this.FistsAccuracyChallenge.AutoEllipsis = true;
            this.FistsAccuracyChallenge.Location = new System.Drawing.Point(4, 486);
            this.FistsAccuracyChallenge.Name = "FistsAccuracyChallenge";
            this.FistsAccuracyChallenge.Size = new System.Drawing.Size(230, 20);
            this.FistsAccuracyChallenge.Text = "Accuracy Challenge";
            this.FistsAccuracyChallenge.CheckedChanged += new System.EventHandler(this.ListType_CheckedChanged);
            // 
            // lblFistsMechanicalKeyDays
            // 
            this.lblFistsMechanicalKeyDays.Location = new System.Drawing.Point(236, 109);
            this.lblFistsMechanicalKeyDays.Name = "lblFistsMechanicalKeyDays";
            this.lblFistsMechanicalKeyDays.Size = new System.Drawing.Size(300, 17);
            this.lblFistsMechanicalKeyDays.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LblActivity_Clicked);
            // 
            // FistsMechanicalKeyDays
            // 
            this.FistsMechanicalKeyDays.AutoEllipsis = true;
            this.FistsMechanicalKeyDays.Location = new System.Drawing.Point(4, 106);
            this.FistsMechanicalKeyDays.Name = "FistsMechanicalKeyDays";
            this.FistsMechanicalKeyDays.Size = new System.Drawing.Size(230, 20);
            this.FistsMechanicalKeyDays.Text = "Mechanical Key Days";
            this.FistsMechanicalKeyDays.CheckedChanged += new System.EventHandler(this.ListType_CheckedChanged);
            // 
            // btnFistsAwardsCheckAwards
            // 
            this.btnFistsAwardsCheckAwards.Enabled = false;
            this.btnFistsAwardsCheckAwards.Location = new System.Drawing.Point(150, 6);
            this.btnFistsAwardsCheckAwards.Name = "btnFistsAwardsCheckAwards";
            this.btnFistsAwardsCheckAwards.Size = new System.Drawing.Size(90, 23);
            this.btnFistsAwardsCheckAwards.Text = "Check Awards";
            this.btnFistsAwardsCheckAwards.Click += new System.EventHandler(this.BtnFistsAwardsCheckAwards_Click);
            // 
            // FistsCumulatives
            // 
            this.FistsCumulatives.AutoEllipsis = true;
            this.FistsCumulatives.Location = new System.Drawing.Point(4, 506);
            this.FistsCumulatives.Name = "FistsCumulatives";
            this.FistsCumulatives.Size = new System.Drawing.Size(230, 20);
            this.FistsCumulatives.Text = "Cumulatives";
            this.FistsCumulatives.CheckedChanged += new System.EventHandler(this.ListType_CheckedChanged);
            // 
            // lblFistsCumulatives
            // 
            this.lblFistsCumulatives.Location = new System.Drawing.Point(236, 509);
            this.lblFistsCumulatives.Name = "lblFistsCumulatives";
            this.lblFistsCumulatives.Size = new System.Drawing.Size(300, 17);
            this.lblFistsCumulatives.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LblActivity_Clicked);
            // 
            // lblFistsListenForLearners
            // 
            this.lblFistsListenForLearners.Location = new System.Drawing.Point(236, 529);
            this.lblFistsListenForLearners.Name = "lblFistsListenForLearners";
            this.lblFistsListenForLearners.Size = new System.Drawing.Size(300, 17);
            this.lblFistsListenForLearners.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LblActivity_Clicked);
            // 
            // FistsListenForLearners
            // 
            this.FistsListenForLearners.AutoEllipsis = true;
            this.FistsListenForLearners.Location = new System.Drawing.Point(4, 526);
            this.FistsListenForLearners.Name = "FistsListenForLearners";
            this.FistsListenForLearners.Size = new System.Drawing.Size(230, 20);
            this.FistsListenForLearners.Text = "Listen for Learners";
            this.FistsListenForLearners.CheckedChanged += new System.EventHandler(this.ListType_CheckedChanged);
            // 
            // lblFistsWordSearch
            // 
            this.lblFistsWordSearch.Location = new System.Drawing.Point(236, 549);
            this.lblFistsWordSearch.Name = "lblFistsWordSearch";
            this.lblFistsWordSearch.Size = new System.Drawing.Size(300, 17);
            this.lblFistsWordSearch.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LblActivity_Clicked);
            // 
            // FistsWordSearch
            // 
            this.FistsWordSearch.AutoEllipsis = true;
            this.FistsWordSearch.Location = new System.Drawing.Point(4, 546);
            this.FistsWordSearch.Name = "FistsWordSearch";
            this.FistsWordSearch.Size = new System.Drawing.Size(230, 20);
            this.FistsWordSearch.Text = "Word Search";
            this.FistsWordSearch.CheckedChanged += new System.EventHandler(this.ListType_CheckedChanged);
            // 
            // lblFistsWinterSports
            // 
            this.lblFistsWinterSports.Location = new System.Drawing.Point(236, 569);
            this.lblFistsWinterSports.Name = "lblFistsWinterSports";
            this.lblFistsWinterSports.Size = new System.Drawing.Size(300, 17);
            this.lblFistsWinterSports.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LblActivity_Clicked);
            // 
            // FistsWinterSports
            // 
            this.FistsWinterSports.AutoEllipsis = true;
            this.FistsWinterSports.Location = new System.Drawing.Point(4, 566);
            this.FistsWinterSports.Name = "FistsWinterSports";
            this.FistsWinterSports.Size = new System.Drawing.Size(230, 20);
            this.FistsWinterSports.Text = "Winter Sports";
            this.FistsWinterSports.CheckedChanged += new System.EventHandler(this.ListType_CheckedChanged);
            // 
            // tsmiFistsAwardsListViewRules
            // 
            this.tsmiFistsAwardsListViewRules.Name = "tsmiFistsAwardsListViewRules";
            this.tsmiFistsAwardsListViewRules.Text = "View Rules";
            this.tsmiFistsAwardsListViewRules.Click += new System.EventHandler(this.TsmiFistsAwardsListViewRules_Click);
            // 
            // btnAwardOptions
            // 
            this.btnAwardOptions.Location = new System.Drawing.Point(452, 6);
            this.btnAwardOptions.Name = "btnAwardOptions";
            this.btnAwardOptions.Size = new System.Drawing.Size(65, 23);
            this.btnAwardOptions.Text = "Options";
            this.btnAwardOptions.Click += new System.EventHandler(this.BtnAwardOptions_Click);
            // 
            // tsmiFistsAwardsListQrpOptions
            // 
            this.tsmiFistsAwardsListQrpOptions.Name = "tsmiFistsAwardsListQrpOptions";
            this.tsmiFistsAwardsListQrpOptions.Text = "QRP Options...";
            this.tsmiFistsAwardsListQrpOptions.Click += new System.EventHandler(this.TsmiFistsAwardsListQrpOptions_Click);
            // 
            // lblFistsDunkirkMemorial
            // 
            this.lblFistsDunkirkMemorial.Location = new System.Drawing.Point(236, 589);
            this.lblFistsDunkirkMemorial.Name = "lblFistsDunkirkMemorial";
            this.lblFistsDunkirkMemorial.Size = new System.Drawing.Size(300, 17);
            this.lblFistsDunkirkMemorial.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LblActivity_Clicked);
            // 
            // FistsDunkirkMemorial
            // 
            this.FistsDunkirkMemorial.AutoEllipsis = true;
            this.FistsDunkirkMemorial.Location = new System.Drawing.Point(4, 586);
            this.FistsDunkirkMemorial.Name = "FistsDunkirkMemorial";
            this.FistsDunkirkMemorial.Size = new System.Drawing.Size(230, 20);
            this.FistsDunkirkMemorial.Text = "Dunkirk Memorial";
            this.FistsDunkirkMemorial.CheckedChanged += new System.EventHandler(this.ListType_CheckedChanged);
            // 
            // lblFistsWhat3Words
            // 
            this.lblFistsWhat3Words.Location = new System.Drawing.Point(236, 609);
            this.lblFistsWhat3Words.Name = "lblFistsWhat3Words";
            this.lblFistsWhat3Words.Size = new System.Drawing.Size(300, 17);
            this.lblFistsWhat3Words.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LblActivity_Clicked);
            // 
            // FistsWhat3Words
            // 
            this.FistsWhat3Words.AutoEllipsis = true;
            this.FistsWhat3Words.Location = new System.Drawing.Point(4, 606);
            this.FistsWhat3Words.Name = "FistsWhat3Words";
            this.FistsWhat3Words.Size = new System.Drawing.Size(230, 20);
            this.FistsWhat3Words.Text = "What3Words";
            this.FistsWhat3Words.CheckedChanged += new System.EventHandler(this.ListType_CheckedChanged);
            // 
            // lblFistsAnniversary
            // 
            this.lblFistsAnniversary.Location = new System.Drawing.Point(236, 629);
            this.lblFistsAnniversary.Name = "lblFistsAnniversary";
            this.lblFistsAnniversary.Size = new System.Drawing.Size(300, 17);
            this.lblFistsAnniversary.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LblActivity_Clicked);
            // 
            // FistsAnniversary
            // 
            this.FistsAnniversary.AutoEllipsis = true;
            this.FistsAnniversary.Location = new System.Drawing.Point(4, 626);
            this.FistsAnniversary.Name = "FistsAnniversary";
            this.FistsAnniversary.Size = new System.Drawing.Size(230, 20);
            this.FistsAnniversary.Text = "Anniversary";
            this.FistsAnniversary.CheckedChanged += new System.EventHandler(this.ListType_CheckedChanged);
            // 
            // lblFistsRoyalPlatinumJubilee
            // 
            this.lblFistsRoyalPlatinumJubilee.Location = new System.Drawing.Point(236, 649);
            this.lblFistsRoyalPlatinumJubilee.Name = "lblFistsRoyalPlatinumJubilee";
            this.lblFistsRoyalPlatinumJubilee.Size = new System.Drawing.Size(300, 17);
            this.lblFistsRoyalPlatinumJubilee.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LblActivity_Clicked);
            // 
            // FistsRoyalPlatinumJubilee
            // 
            this.FistsRoyalPlatinumJubilee.AutoEllipsis = true;
            this.FistsRoyalPlatinumJubilee.Location = new System.Drawing.Point(4, 646);
            this.FistsRoyalPlatinumJubilee.Name = "FistsRoyalPlatinumJubilee";
            this.FistsRoyalPlatinumJubilee.Size = new System.Drawing.Size(230, 20);
            this.FistsRoyalPlatinumJubilee.Text = "Royal Platinum Jubilee";
            this.FistsRoyalPlatinumJubilee.CheckedChanged += new System.EventHandler(this.ListType_CheckedChanged);
            // 
            // lblFistsChadburnCup
            // 
            this.lblFistsChadburnCup.Location = new System.Drawing.Point(236, 669);
            this.lblFistsChadburnCup.Name = "lblFistsChadburnCup";
            this.lblFistsChadburnCup.Size = new System.Drawing.Size(226, 17);
            this.lblFistsChadburnCup.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LblActivity_Clicked);
            // 
            // FistsChadburnCup
            // 
            this.FistsChadburnCup.AutoEllipsis = true;
            this.FistsChadburnCup.Location = new System.Drawing.Point(4, 666);
            this.FistsChadburnCup.Name = "FistsChadburnCup";
            this.FistsChadburnCup.Size = new System.Drawing.Size(230, 20);
            this.FistsChadburnCup.Text = "Chadburn Cup";
            this.FistsChadburnCup.CheckedChanged += new System.EventHandler(this.ListType_CheckedChanged);
            // 
            // btnChadburnCupSettings
            // 
            this.btnChadburnCupSettings.Enabled = false;
            this.btnChadburnCupSettings.Location = new System.Drawing.Point(468, 665);
            this.btnChadburnCupSettings.Name = "btnChadburnCupSettings";
            this.btnChadburnCupSettings.Size = new System.Drawing.Size(70, 22);
            this.btnChadburnCupSettings.Text = "Settings";
            this.btnChadburnCupSettings.Click += new System.EventHandler(this.BtnChadburnCupSettings_Click);
            // 
            // lblFistsWinterWarmer
            // 
            this.lblFistsWinterWarmer.Location = new System.Drawing.Point(236, 309);
            this.lblFistsWinterWarmer.Name = "lblFistsWinterWarmer";
            this.lblFistsWinterWarmer.Size = new System.Drawing.Size(300, 17);
            this.lblFistsWinterWarmer.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LblActivity_Clicked);
            // 
            // FistsWinterWarmer
            // 
            this.FistsWinterWarmer.AutoEllipsis = true;
            this.FistsWinterWarmer.Location = new System.Drawing.Point(4, 306);
            this.FistsWinterWarmer.Name = "FistsWinterWarmer";
            this.FistsWinterWarmer.Size = new System.Drawing.Size(230, 20);
            this.FistsWinterWarmer.Text = "Winter Warmer";
            this.FistsWinterWarmer.CheckedChanged += new System.EventHandler(this.ListType_CheckedChanged);
            // 
            // lblFistsBigBen
            // 
            this.lblFistsBigBen.Location = new System.Drawing.Point(236, 329);
            this.lblFistsBigBen.Name = "lblFistsBigBen";
            this.lblFistsBigBen.Size = new System.Drawing.Size(300, 17);
            this.lblFistsBigBen.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LblActivity_Clicked);
            // 
            // FistsBigBen
            // 
            this.FistsBigBen.AutoEllipsis = true;
            this.FistsBigBen.Location = new System.Drawing.Point(4, 326);
            this.FistsBigBen.Name = "FistsBigBen";
            this.FistsBigBen.Size = new System.Drawing.Size(230, 20);
            this.FistsBigBen.Text = "Big Ben";
            this.FistsBigBen.CheckedChanged += new System.EventHandler(this.ListType_CheckedChanged);
            // 
            // lblFistsWinYearbook
            // 
            this.lblFistsWinYearbook.Location = new System.Drawing.Point(236, 349);
            this.lblFistsWinYearbook.Name = "lblFistsWinYearbook";
            this.lblFistsWinYearbook.Size = new System.Drawing.Size(300, 17);
            this.lblFistsWinYearbook.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LblActivity_Clicked);
            // 
            // FistsWinYearbook
            // 
            this.FistsWinYearbook.AutoEllipsis = true;
            this.FistsWinYearbook.Location = new System.Drawing.Point(4, 346);
            this.FistsWinYearbook.Name = "FistsWinYearbook";
            this.FistsWinYearbook.Size = new System.Drawing.Size(230, 20);
            this.FistsWinYearbook.Text = "Win a Yearbook";
            this.FistsWinYearbook.CheckedChanged += new System.EventHandler(this.ListType_CheckedChanged);
            // 
            // lblFistsWinRogerSoFar
            // 
            this.lblFistsWinRogerSoFar.Location = new System.Drawing.Point(236, 369);
            this.lblFistsWinRogerSoFar.Name = "lblFistsWinRogerSoFar";
            this.lblFistsWinRogerSoFar.Size = new System.Drawing.Size(300, 17);
            this.lblFistsWinRogerSoFar.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LblActivity_Clicked);
            // 
            // FistsWinRogerSoFar
            // 
            this.FistsWinRogerSoFar.AutoEllipsis = true;
            this.FistsWinRogerSoFar.Location = new System.Drawing.Point(4, 366);
            this.FistsWinRogerSoFar.Name = "FistsWinRogerSoFar";
            this.FistsWinRogerSoFar.Size = new System.Drawing.Size(230, 20);
            this.FistsWinRogerSoFar.Text = "Win Roger So Far";
            this.FistsWinRogerSoFar.CheckedChanged += new System.EventHandler(this.ListType_CheckedChanged);
            // 
            // lblFistsEuropeanTour
            // 
            this.lblFistsEuropeanTour.Location = new System.Drawing.Point(236, 229);
            this.lblFistsEuropeanTour.Name = "lblFistsEuropeanTour";
            this.lblFistsEuropeanTour.Size = new System.Drawing.Size(300, 17);
            this.lblFistsEuropeanTour.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LblActivity_Clicked);
            // 
            // FistsEuropeanTour
            // 
            this.FistsEuropeanTour.AutoEllipsis = true;
            this.FistsEuropeanTour.Location = new System.Drawing.Point(4, 226);
            this.FistsEuropeanTour.Name = "FistsEuropeanTour";
            this.FistsEuropeanTour.Size = new System.Drawing.Size(230, 20);
            this.FistsEuropeanTour.Text = "European Tour";
            this.FistsEuropeanTour.CheckedChanged += new System.EventHandler(this.ListType_CheckedChanged);
            // 
            // lblFistsTopGun
            // 
            this.lblFistsTopGun.Location = new System.Drawing.Point(236, 209);
            this.lblFistsTopGun.Name = "lblFistsTopGun";
            this.lblFistsTopGun.Size = new System.Drawing.Size(300, 17);
            this.lblFistsTopGun.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LblActivity_Clicked);
            // 
            // FistsTopGun
            // 
            this.FistsTopGun.AutoEllipsis = true;
            this.FistsTopGun.Location = new System.Drawing.Point(4, 206);
            this.FistsTopGun.Name = "FistsTopGun";
            this.FistsTopGun.Size = new System.Drawing.Size(230, 20);
            this.FistsTopGun.Text = "Top Gun";
            this.FistsTopGun.CheckedChanged += new System.EventHandler(this.ListType_CheckedChanged);
            // 
            // btnReview
            // 
            this.btnReview.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnReview.Location = new System.Drawing.Point(70, 440);
            this.btnReview.Name = "btnReview";
            this.btnReview.Size = new System.Drawing.Size(60, 23);
            this.btnReview.Text = "Review";
            this.btnReview.Visible = false;
            this.btnReview.Click += new System.EventHandler(this.BtnReview_Click);
            // 
            // lblFistsCallThatAnAerial
            // 
            this.lblFistsCallThatAnAerial.Location = new System.Drawing.Point(236, 269);
            this.lblFistsCallThatAnAerial.Name = "lblFistsCallThatAnAerial";
            this.lblFistsCallThatAnAerial.Size = new System.Drawing.Size(300, 17);
            this.lblFistsCallThatAnAerial.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LblActivity_Clicked);
            // 
            // FistsCallThatAnAerial
            // 
            this.FistsCallThatAnAerial.AutoEllipsis = true;
            this.FistsCallThatAnAerial.Location = new System.Drawing.Point(4, 266);
            this.FistsCallThatAnAerial.Name = "FistsCallThatAnAerial";
            this.FistsCallThatAnAerial.Size = new System.Drawing.Size(230, 20);
            this.FistsCallThatAnAerial.Text = "Call That an Aerial";
            this.FistsCallThatAnAerial.CheckedChanged += new System.EventHandler(this.ListType_CheckedChanged);
            // 
            // lblFistsG0aydMemorial
            // 
            this.lblFistsG0aydMemorial.Location = new System.Drawing.Point(236, 249);
            this.lblFistsG0aydMemorial.Name = "lblFistsG0aydMemorial";
            this.lblFistsG0aydMemorial.Size = new System.Drawing.Size(300, 17);
            this.lblFistsG0aydMemorial.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LblActivity_Clicked);
            // 
            // FistsG0aydMemorial
            // 
            this.FistsG0aydMemorial.AutoEllipsis = true;
            this.FistsG0aydMemorial.Location = new System.Drawing.Point(4, 246);
            this.FistsG0aydMemorial.Name = "FistsG0aydMemorial";
            this.FistsG0aydMemorial.Size = new System.Drawing.Size(230, 20);
            this.FistsG0aydMemorial.Text = "G0AYD Memorial";
            this.FistsG0aydMemorial.CheckedChanged += new System.EventHandler(this.ListType_CheckedChanged);
            // 
            // lblFistsBonfireNightValves
            // 
            this.lblFistsBonfireNightValves.Location = new System.Drawing.Point(236, 289);
            this.lblFistsBonfireNightValves.Name = "lblFistsBonfireNightValves";
            this.lblFistsBonfireNightValves.Size = new System.Drawing.Size(300, 17);
            this.lblFistsBonfireNightValves.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LblActivity_Clicked);
            // 
            // FistsBonfireNightValves
            // 
            this.FistsBonfireNightValves.AutoEllipsis = true;
            this.FistsBonfireNightValves.Location = new System.Drawing.Point(4, 286);
            this.FistsBonfireNightValves.Name = "FistsBonfireNightValves";
            this.FistsBonfireNightValves.Size = new System.Drawing.Size(230, 20);
            this.FistsBonfireNightValves.Text = "Bonfire Night Valves";
            this.FistsBonfireNightValves.CheckedChanged += new System.EventHandler(this.ListType_CheckedChanged);
            // 
            // lblFistsBugKeyWeek
            // 
            this.lblFistsBugKeyWeek.Location = new System.Drawing.Point(236, 149);
            this.lblFistsBugKeyWeek.Name = "lblFistsBugKeyWeek";
            this.lblFistsBugKeyWeek.Size = new System.Drawing.Size(300, 17);
            this.lblFistsBugKeyWeek.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LblActivity_Clicked);
            // 
            // FistsBugKeyWeek
            // 
            this.FistsBugKeyWeek.AutoEllipsis = true;
            this.FistsBugKeyWeek.Location = new System.Drawing.Point(4, 146);
            this.FistsBugKeyWeek.Name = "FistsBugKeyWeek";
            this.FistsBugKeyWeek.Size = new System.Drawing.Size(230, 20);
            this.FistsBugKeyWeek.Text = "Bug Key Week";
            this.FistsBugKeyWeek.CheckedChanged += new System.EventHandler(this.ListType_CheckedChanged);
            // 
            // lblFistsThreeHourSprint
            // 
            this.lblFistsThreeHourSprint.Location = new System.Drawing.Point(236, 169);
            this.lblFistsThreeHourSprint.Name = "lblFistsThreeHourSprint";
            this.lblFistsThreeHourSprint.Size = new System.Drawing.Size(300, 17);
            this.lblFistsThreeHourSprint.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LblActivity_Clicked);
            // 
            // FistsThreeHourSprint
            // 
            this.FistsThreeHourSprint.AutoEllipsis = true;
            this.FistsThreeHourSprint.Location = new System.Drawing.Point(4, 166);
            this.FistsThreeHourSprint.Name = "FistsThreeHourSprint";
            this.FistsThreeHourSprint.Size = new System.Drawing.Size(230, 20);
            this.FistsThreeHourSprint.Text = "Three Hour Sprint";
            this.FistsThreeHourSprint.CheckedChanged += new System.EventHandler(this.ListType_CheckedChanged);
            // 
            // lblFistsWordSearchCrossword
            // 
            this.lblFistsWordSearchCrossword.Location = new System.Drawing.Point(236, 189);
            this.lblFistsWordSearchCrossword.Name = "lblFistsWordSearchCrossword";
            this.lblFistsWordSearchCrossword.Size = new System.Drawing.Size(300, 17);
            this.lblFistsWordSearchCrossword.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LblActivity_Clicked);
            // 
            // FistsWordSearchCrossword
            // 
            this.FistsWordSearchCrossword.AutoEllipsis = true;
            this.FistsWordSearchCrossword.Location = new System.Drawing.Point(4, 186);
            this.FistsWordSearchCrossword.Name = "FistsWordSearchCrossword";
            this.FistsWordSearchCrossword.Size = new System.Drawing.Size(230, 20);
            this.FistsWordSearchCrossword.Text = "Word Search Crossword";
            this.FistsWordSearchCrossword.CheckedChanged += new System.EventHandler(this.ListType_CheckedChanged);
            // 
            // lblFistsMechanicalKey24HourSprints
            // 
            this.lblFistsMechanicalKey24HourSprints.Location = new System.Drawing.Point(236, 49);
            this.lblFistsMechanicalKey24HourSprints.Name = "lblFistsMechanicalKey24HourSprints";
            this.lblFistsMechanicalKey24HourSprints.Size = new System.Drawing.Size(300, 17);
            this.lblFistsMechanicalKey24HourSprints.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LblActivity_Clicked);
            // 
            // FistsMechanicalKey24HourSprints
            // 
            this.FistsMechanicalKey24HourSprints.AutoEllipsis = true;
            this.FistsMechanicalKey24HourSprints.Location = new System.Drawing.Point(4, 46);
            this.FistsMechanicalKey24HourSprints.Name = "FistsMechanicalKey24HourSprints";
            this.FistsMechanicalKey24HourSprints.Size = new System.Drawing.Size(230, 20);
            this.FistsMechanicalKey24HourSprints.Text = "Mechanical Key 24 Hour Sprints";
            this.FistsMechanicalKey24HourSprints.CheckedChanged += new System.EventHandler(this.ListType_CheckedChanged);
            // 
            // lblFistsBugKey24HourSprints
            // 
            this.lblFistsBugKey24HourSprints.Location = new System.Drawing.Point(236, 89);
            this.lblFistsBugKey24HourSprints.Name = "lblFistsBugKey24HourSprints";
            this.lblFistsBugKey24HourSprints.Size = new System.Drawing.Size(300, 17);
            this.lblFistsBugKey24HourSprints.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LblActivity_Clicked);
            // 
            // FistsBugKey24HourSprints
            // 
            this.FistsBugKey24HourSprints.AutoEllipsis = true;
            this.FistsBugKey24HourSprints.Location = new System.Drawing.Point(4, 86);
            this.FistsBugKey24HourSprints.Name = "FistsBugKey24HourSprints";
            this.FistsBugKey24HourSprints.Size = new System.Drawing.Size(230, 20);
            this.FistsBugKey24HourSprints.Text = "Bug Key 24 Hour Sprints";
            this.FistsBugKey24HourSprints.CheckedChanged += new System.EventHandler(this.ListType_CheckedChanged);
            // 
            // lblFistsStraightKey24HourSprints
            // 
            this.lblFistsStraightKey24HourSprints.Location = new System.Drawing.Point(236, 69);
            this.lblFistsStraightKey24HourSprints.Name = "lblFistsStraightKey24HourSprints";
            this.lblFistsStraightKey24HourSprints.Size = new System.Drawing.Size(300, 17);
            this.lblFistsStraightKey24HourSprints.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LblActivity_Clicked);
            // 
            // FistsStraightKey24HourSprints
            // 
            this.FistsStraightKey24HourSprints.AutoEllipsis = true;
            this.FistsStraightKey24HourSprints.Location = new System.Drawing.Point(4, 66);
            this.FistsStraightKey24HourSprints.Name = "FistsStraightKey24HourSprints";
            this.FistsStraightKey24HourSprints.Size = new System.Drawing.Size(230, 20);
            this.FistsStraightKey24HourSprints.Text = "Straight Key 24 Hour Sprints";
            this.FistsStraightKey24HourSprints.CheckedChanged += new System.EventHandler(this.ListType_CheckedChanged);
            // 
            // tabCallsignChecklist
            // 
            this.tabCallsignChecklist.AutoScroll = true;
            this.tabCallsignChecklist.Controls.Add(this.gbCallsignChecklist);
            this.tabCallsignChecklist.Name = "tabCallsignChecklist";
            this.tabCallsignChecklist.Size = new System.Drawing.Size(562, 314);
            this.tabCallsignChecklist.Text = "Callsign Checklist";
            this.tabCallsignChecklist.UseVisualStyleBackColor = true;
            // 
            // gbCallsignChecklist
            // 
            this.gbCallsignChecklist.Controls.Add(this.lblPeriod);
            this.gbCallsignChecklist.Controls.Add(this.cbCallsignChecklistPeriod);
            this.gbCallsignChecklist.Controls.Add(this.lblBands);
            this.gbCallsignChecklist.Controls.Add(this.cbCallsignChecklistBands);
            this.gbCallsignChecklist.Controls.Add(this.f160mCheckBox);
            this.gbCallsignChecklist.Controls.Add(this.f80mCheckBox);
            this.gbCallsignChecklist.Controls.Add(this.f40mCheckBox);
            this.gbCallsignChecklist.Controls.Add(this.f30mCheckBox);
            this.gbCallsignChecklist.Controls.Add(this.f20mCheckBox);
            this.gbCallsignChecklist.Controls.Add(this.f17mCheckBox);
            this.gbCallsignChecklist.Controls.Add(this.f15mCheckBox);
            this.gbCallsignChecklist.Controls.Add(this.f12mCheckBox);
            this.gbCallsignChecklist.Controls.Add(this.f10mCheckBox);
            this.gbCallsignChecklist.Controls.Add(this.f8mCheckBox);
            this.gbCallsignChecklist.Controls.Add(this.f6mCheckBox);
            this.gbCallsignChecklist.Controls.Add(this.f5mCheckBox);
            this.gbCallsignChecklist.Controls.Add(this.f4mCheckBox);
            this.gbCallsignChecklist.Controls.Add(this.f2mCheckBox);
            this.gbCallsignChecklist.Controls.Add(this.f70cmCheckBox);
            this.gbCallsignChecklist.Controls.Add(this.f23cmCheckBox);
            this.gbCallsignChecklist.Controls.Add(this.btnCallsignChecklistSetAll);
            this.gbCallsignChecklist.Controls.Add(this.btnCallsignChecklistClearAll);
            this.gbCallsignChecklist.Controls.Add(this.rowsLabel);
            this.gbCallsignChecklist.Controls.Add(this.rowsInput);
            this.gbCallsignChecklist.Controls.Add(this.columnsLabel);
            this.gbCallsignChecklist.Controls.Add(this.columnsInput);
            this.gbCallsignChecklist.Controls.Add(this.chkCallsignChecklistIncludeYear);
            this.gbCallsignChecklist.Controls.Add(this.BtnCreateChecklist);
            this.gbCallsignChecklist.Location = new System.Drawing.Point(4, 4);
            this.gbCallsignChecklist.Name = "gbCallsignChecklist";
            this.gbCallsignChecklist.Size = new System.Drawing.Size(556, 300);
            this.gbCallsignChecklist.Text = "Callsign checklist";
            // 
            // f5mCheckBox
            // 
            this.f5mCheckBox.Location = new System.Drawing.Point(249, 106);
            this.f5mCheckBox.Name = "f5mCheckBox";
            this.f5mCheckBox.Size = new System.Drawing.Size(56, 22);
            this.f5mCheckBox.Tag = "5m";
            this.f5mCheckBox.Text = "5m";
            this.f5mCheckBox.CheckedChanged += new System.EventHandler(this.BandCheckBox_CheckChanged);
            // 
            // f8mCheckBox
            // 
            this.f8mCheckBox.Location = new System.Drawing.Point(133, 106);
            this.f8mCheckBox.Name = "f8mCheckBox";
            this.f8mCheckBox.Size = new System.Drawing.Size(56, 22);
            this.f8mCheckBox.Tag = "8m";
            this.f8mCheckBox.Text = "8m";
            this.f8mCheckBox.CheckedChanged += new System.EventHandler(this.BandCheckBox_CheckChanged);
            // 
            // rowsInput
            // 
            this.rowsInput.Location = new System.Drawing.Point(75, 169);
            this.rowsInput.Name = "rowsInput";
            this.rowsInput.Size = new System.Drawing.Size(50, 20);
            this.rowsInput.Validating += new System.ComponentModel.CancelEventHandler(this.RowsInput_Validating);
            // 
            // columnsInput
            // 
            this.columnsInput.Location = new System.Drawing.Point(205, 169);
            this.columnsInput.Name = "columnsInput";
            this.columnsInput.Size = new System.Drawing.Size(50, 20);
            this.columnsInput.Validating += new System.ComponentModel.CancelEventHandler(this.ColumnsInput_Validating);
            // 
            // chkCallsignChecklistIncludeYear
            // 
            this.chkCallsignChecklistIncludeYear.Location = new System.Drawing.Point(75, 198);
            this.chkCallsignChecklistIncludeYear.Name = "chkCallsignChecklistIncludeYear";
            this.chkCallsignChecklistIncludeYear.Size = new System.Drawing.Size(150, 22);
            this.chkCallsignChecklistIncludeYear.Text = "Include year";
            // 
            // btnCallsignChecklistClearAll
            // 
            this.btnCallsignChecklistClearAll.Location = new System.Drawing.Point(155, 134);
            this.btnCallsignChecklistClearAll.Name = "btnCallsignChecklistClearAll";
            this.btnCallsignChecklistClearAll.Size = new System.Drawing.Size(75, 23);
            this.btnCallsignChecklistClearAll.Text = "Clear All";
            this.btnCallsignChecklistClearAll.Click += new System.EventHandler(this.BtnCallsignChecklistClearAll_Click);
            // 
            // btnCallsignChecklistSetAll
            // 
            this.btnCallsignChecklistSetAll.Location = new System.Drawing.Point(75, 134);
            this.btnCallsignChecklistSetAll.Name = "btnCallsignChecklistSetAll";
            this.btnCallsignChecklistSetAll.Size = new System.Drawing.Size(75, 23);
            this.btnCallsignChecklistSetAll.Text = "Set All";
            this.btnCallsignChecklistSetAll.Click += new System.EventHandler(this.BtnCallsignChecklistSetAll_Click);
            // 
            // lblBands
            // 
            this.lblBands.Location = new System.Drawing.Point(10, 54);
            this.lblBands.Name = "lblBands";
            this.lblBands.Size = new System.Drawing.Size(60, 20);
            this.lblBands.Text = "Bands:";
            // 
            // cbCallsignChecklistBands
            // 
            this.cbCallsignChecklistBands.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCallsignChecklistBands.Items.AddRange(new object[] {
            "All bands",
            "Include selected bands",
            "Exclude selected bands"});
            this.cbCallsignChecklistBands.Location = new System.Drawing.Point(75, 51);
            this.cbCallsignChecklistBands.Name = "cbCallsignChecklistBands";
            this.cbCallsignChecklistBands.Size = new System.Drawing.Size(150, 21);
            this.cbCallsignChecklistBands.SelectedIndexChanged += new System.EventHandler(this.CbCallsignChecklistBands_SelectedIndexChanged);
            // 
            // lblPeriod
            // 
            this.lblPeriod.Location = new System.Drawing.Point(10, 24);
            this.lblPeriod.Name = "lblPeriod";
            this.lblPeriod.Size = new System.Drawing.Size(60, 20);
            this.lblPeriod.Text = "Period:";
            // 
            // cbCallsignChecklistPeriod
            // 
            this.cbCallsignChecklistPeriod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCallsignChecklistPeriod.Items.AddRange(new object[] {
            "Any time",
            "Last 12 months",
            "This year"});
            this.cbCallsignChecklistPeriod.Location = new System.Drawing.Point(75, 21);
            this.cbCallsignChecklistPeriod.Name = "cbCallsignChecklistPeriod";
            this.cbCallsignChecklistPeriod.Size = new System.Drawing.Size(150, 21);
            // 
            // f23cmCheckBox
            // 
            this.f23cmCheckBox.Location = new System.Drawing.Point(481, 106);
            this.f23cmCheckBox.Name = "f23cmCheckBox";
            this.f23cmCheckBox.Size = new System.Drawing.Size(56, 22);
            this.f23cmCheckBox.Tag = "23cm";
            this.f23cmCheckBox.Text = "23cm";
            this.f23cmCheckBox.CheckedChanged += new System.EventHandler(this.BandCheckBox_CheckChanged);
            // 
            // rowsLabel
            // 
            this.rowsLabel.Location = new System.Drawing.Point(10, 172);
            this.rowsLabel.Name = "rowsLabel";
            this.rowsLabel.Size = new System.Drawing.Size(60, 20);
            this.rowsLabel.Text = "Rows:";
            // 
            // f70cmCheckBox
            // 
            this.f70cmCheckBox.Location = new System.Drawing.Point(423, 106);
            this.f70cmCheckBox.Name = "f70cmCheckBox";
            this.f70cmCheckBox.Size = new System.Drawing.Size(56, 22);
            this.f70cmCheckBox.Tag = "70cm";
            this.f70cmCheckBox.Text = "70cm";
            this.f70cmCheckBox.CheckedChanged += new System.EventHandler(this.BandCheckBox_CheckChanged);
            // 
            // f2mCheckBox
            // 
            this.f2mCheckBox.Location = new System.Drawing.Point(365, 106);
            this.f2mCheckBox.Name = "f2mCheckBox";
            this.f2mCheckBox.Size = new System.Drawing.Size(56, 22);
            this.f2mCheckBox.Tag = "2m";
            this.f2mCheckBox.Text = "2m";
            this.f2mCheckBox.CheckedChanged += new System.EventHandler(this.BandCheckBox_CheckChanged);
            // 
            // columnsLabel
            // 
            this.columnsLabel.Location = new System.Drawing.Point(140, 172);
            this.columnsLabel.Name = "columnsLabel";
            this.columnsLabel.Size = new System.Drawing.Size(60, 20);
            this.columnsLabel.Text = "Columns:";
            // 
            // f4mCheckBox
            // 
            this.f4mCheckBox.Location = new System.Drawing.Point(307, 106);
            this.f4mCheckBox.Name = "f4mCheckBox";
            this.f4mCheckBox.Size = new System.Drawing.Size(56, 22);
            this.f4mCheckBox.Tag = "4m";
            this.f4mCheckBox.Text = "4m";
            this.f4mCheckBox.CheckedChanged += new System.EventHandler(this.BandCheckBox_CheckChanged);
            // 
            // f6mCheckBox
            // 
            this.f6mCheckBox.Location = new System.Drawing.Point(191, 106);
            this.f6mCheckBox.Name = "f6mCheckBox";
            this.f6mCheckBox.Size = new System.Drawing.Size(56, 22);
            this.f6mCheckBox.Tag = "6m";
            this.f6mCheckBox.Text = "6m";
            this.f6mCheckBox.CheckedChanged += new System.EventHandler(this.BandCheckBox_CheckChanged);
            // 
            // f10mCheckBox
            // 
            this.f10mCheckBox.Location = new System.Drawing.Point(75, 106);
            this.f10mCheckBox.Name = "f10mCheckBox";
            this.f10mCheckBox.Size = new System.Drawing.Size(56, 22);
            this.f10mCheckBox.Tag = "10m";
            this.f10mCheckBox.Text = "10m";
            this.f10mCheckBox.CheckedChanged += new System.EventHandler(this.BandCheckBox_CheckChanged);
            // 
            // f12mCheckBox
            // 
            this.f12mCheckBox.Location = new System.Drawing.Point(481, 82);
            this.f12mCheckBox.Name = "f12mCheckBox";
            this.f12mCheckBox.Size = new System.Drawing.Size(56, 22);
            this.f12mCheckBox.Tag = "12m";
            this.f12mCheckBox.Text = "12m";
            this.f12mCheckBox.CheckedChanged += new System.EventHandler(this.BandCheckBox_CheckChanged);
            // 
            // f160mCheckBox
            // 
            this.f160mCheckBox.Location = new System.Drawing.Point(75, 82);
            this.f160mCheckBox.Name = "f160mCheckBox";
            this.f160mCheckBox.Size = new System.Drawing.Size(56, 22);
            this.f160mCheckBox.Tag = "160m";
            this.f160mCheckBox.Text = "160m";
            this.f160mCheckBox.CheckedChanged += new System.EventHandler(this.BandCheckBox_CheckChanged);
            // 
            // f15mCheckBox
            // 
            this.f15mCheckBox.Location = new System.Drawing.Point(423, 82);
            this.f15mCheckBox.Name = "f15mCheckBox";
            this.f15mCheckBox.Size = new System.Drawing.Size(56, 22);
            this.f15mCheckBox.Tag = "15m";
            this.f15mCheckBox.Text = "15m";
            this.f15mCheckBox.CheckedChanged += new System.EventHandler(this.BandCheckBox_CheckChanged);
            // 
            // f17mCheckBox
            // 
            this.f17mCheckBox.Location = new System.Drawing.Point(365, 82);
            this.f17mCheckBox.Name = "f17mCheckBox";
            this.f17mCheckBox.Size = new System.Drawing.Size(56, 22);
            this.f17mCheckBox.Tag = "17m";
            this.f17mCheckBox.Text = "17m";
            this.f17mCheckBox.CheckedChanged += new System.EventHandler(this.BandCheckBox_CheckChanged);
            // 
            // f80mCheckBox
            // 
            this.f80mCheckBox.Location = new System.Drawing.Point(133, 82);
            this.f80mCheckBox.Name = "f80mCheckBox";
            this.f80mCheckBox.Size = new System.Drawing.Size(56, 22);
            this.f80mCheckBox.Tag = "80m";
            this.f80mCheckBox.Text = "80m";
            this.f80mCheckBox.CheckedChanged += new System.EventHandler(this.BandCheckBox_CheckChanged);
            // 
            // f20mCheckBox
            // 
            this.f20mCheckBox.Location = new System.Drawing.Point(307, 82);
            this.f20mCheckBox.Name = "f20mCheckBox";
            this.f20mCheckBox.Size = new System.Drawing.Size(56, 22);
            this.f20mCheckBox.Tag = "20m";
            this.f20mCheckBox.Text = "20m";
            this.f20mCheckBox.CheckedChanged += new System.EventHandler(this.BandCheckBox_CheckChanged);
            // 
            // f40mCheckBox
            // 
            this.f40mCheckBox.Location = new System.Drawing.Point(191, 82);
            this.f40mCheckBox.Name = "f40mCheckBox";
            this.f40mCheckBox.Size = new System.Drawing.Size(56, 22);
            this.f40mCheckBox.Tag = "40m";
            this.f40mCheckBox.Text = "40m";
            this.f40mCheckBox.CheckedChanged += new System.EventHandler(this.BandCheckBox_CheckChanged);
            // 
            // f30mCheckBox
            // 
            this.f30mCheckBox.Location = new System.Drawing.Point(249, 82);
            this.f30mCheckBox.Name = "f30mCheckBox";
            this.f30mCheckBox.Size = new System.Drawing.Size(56, 22);
            this.f30mCheckBox.Tag = "30m";
            this.f30mCheckBox.Text = "30m";
            this.f30mCheckBox.CheckedChanged += new System.EventHandler(this.BandCheckBox_CheckChanged);
            // 
            // BtnCreateChecklist
            // 
            this.BtnCreateChecklist.Location = new System.Drawing.Point(75, 228);
            this.BtnCreateChecklist.Name = "BtnCreateChecklist";
            this.BtnCreateChecklist.Size = new System.Drawing.Size(120, 23);
            this.BtnCreateChecklist.Text = "Create Checklist";
            this.BtnCreateChecklist.Click += new System.EventHandler(this.BtnCreateChecklist_Click);
            // 
            // FISTSLogConv
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(586, 491);
            this.Controls.Add(this.lblCallsign);
            this.Controls.Add(this.txtCallsign);
            this.Controls.Add(this.lblMyGridSquare);
            this.Controls.Add(this.txtMyGridSquare);
            this.Controls.Add(this.pbLogo);
            this.Controls.Add(this.rbLogbookInternal);
            this.Controls.Add(this.rbLogbookExternal);
            this.Controls.Add(this.fileSelectorBox1);
            this.Controls.Add(this.dateLabel);
            this.Controls.Add(this.dateTimePicker);
            this.Controls.Add(this.tcConverter);
            this.Controls.Add(this.btnCabrillo);
            this.Controls.Add(this.btnReview);
            this.Controls.Add(this.btnCreateCalendar);
            this.Controls.Add(this.btnCreateMemberList);
            this.Controls.Add(this.btnCreateSnakesAndLaddersCountryList);
            this.Controls.Add(this.btnSettings);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.CloseButton);
            this.Controls.Add(this.statusBar);
            this.KeyPreview = true;
            this.MinimumSize = new System.Drawing.Size(500, 400);
            this.Name = "FISTSLogConv";
            this.Text = "FISTSLogConv";
            this.Load += new System.EventHandler(this.FISTSLogConv_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FISTSLogConv_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FISTSLogConv_FormClosed);
            this.LocationChanged += new System.EventHandler(this.FISTSLogConv_LocationChanged);
            this.ResizeEnd += new System.EventHandler(this.FISTSLogConv_ResizeEnd);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FISTSLogConv_KeyDown);
            this.statusBar.ResumeLayout(false);
            this.statusBar.PerformLayout();
            this.pnlClubRemarks.ResumeLayout(false);
            this.pnlClubRemarks.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.gbContestStation.ResumeLayout(false);
            this.gbContestStation.PerformLayout();
            this.gbSubmittedBy.ResumeLayout(false);
            this.gbSubmittedBy.PerformLayout();
            this.gbContestDetails.ResumeLayout(false);
            this.gbCallsignChecklist.ResumeLayout(false);
            this.gbCallsignChecklist.PerformLayout();
            this.pnlFistsAwardCategories.ResumeLayout(false);
            this.tabRsgbVhfContests.ResumeLayout(false);
            this.tabLogging.ResumeLayout(false);
            this.tabCallsignChecklist.ResumeLayout(false);
            this.tabFISTSAwards.ResumeLayout(false);
            this.tabFISTSActivities.ResumeLayout(false);
            this.tcConverter.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}

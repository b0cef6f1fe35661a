using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using AdifUtilities;
using ControlLibrary;


namespace QuavaVan.FistsActivities
{
    public partial class FistsActivitySubmitEntry
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.ListViewItem listViewItem1 = new System.Windows.Forms.ListViewItem(new string[] {
            "10/08/2010",
            "23:10",
            "23:15",
            "KL9/N0CALL/MM",
            "70cm",
            "12345",
            "2064",
            "Missisippi",
            "01625",
            "14658"}, -1);
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FistsActivitySubmitEntry));
            this.pnlQsoList = new System.Windows.Forms.Panel();
            this.lvwQsos = new System.Windows.Forms.ListView();
            this.lblStep = new System.Windows.Forms.Label();
            this.btnNext = new System.Windows.Forms.Button();
            this.btnPrevious = new System.Windows.Forms.Button();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.cmsList = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiViewQsoDetails = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiLine1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSelectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.btnViewQsoDetails = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.btnHelp = new System.Windows.Forms.Button();
            this.lblActivityRules = new System.Windows.Forms.LinkLabel();
            this.txtEucwQrsWeekEmail = new System.Windows.Forms.TextBox();
            this.cboEucwQrsWeekAwardPreference = new System.Windows.Forms.ComboBox();
            this.cboEucwQrsWeekClass = new System.Windows.Forms.ComboBox();
            this.txtEucwQrsWeekMemberNo = new System.Windows.Forms.TextBox();
            this.txtEucwQrsWeekQth = new System.Windows.Forms.TextBox();
            this.txtEucwQrsWeekAddress = new System.Windows.Forms.TextBox();
            this.txtEucwQrsWeekName = new System.Windows.Forms.TextBox();
            this.txtEucwQrsWeekStation = new System.Windows.Forms.TextBox();
            this.txtEucwQrsWeekComments = new System.Windows.Forms.TextBox();
            this.txtEucwQrsWeekYear = new System.Windows.Forms.TextBox();
            this.txtEucwSnakesAndLaddersEmail = new System.Windows.Forms.TextBox();
            this.txtEucwSnakesAndLaddersName = new System.Windows.Forms.TextBox();
            this.txtEucwSnakesAndLaddersCallsigns = new System.Windows.Forms.TextBox();
            this.txtEucwSnakesAndLaddersComments = new System.Windows.Forms.TextBox();
            this.txtEucwSnakesAndLaddersPeriod = new System.Windows.Forms.TextBox();
            this.btnUserTextSubmit = new System.Windows.Forms.Button();
            this.btnUserTextPreview = new System.Windows.Forms.Button();
            this.btnUserTextCopyToClipboard = new System.Windows.Forms.Button();
            this.btnUserTextSaveAs = new System.Windows.Forms.Button();
            this.cboEucwQrsWeekMostReadableMorse1 = new System.Windows.Forms.ComboBox();
            this.cboEucwQrsWeekMostReadableMorse2 = new System.Windows.Forms.ComboBox();
            this.cboEucwQrsWeekMostReadableMorse3 = new System.Windows.Forms.ComboBox();
            this.txtFistsEmail = new System.Windows.Forms.TextBox();
            this.txtFistsName = new System.Windows.Forms.TextBox();
            this.txtFistsCallsign = new System.Windows.Forms.TextBox();
            this.txtFistsComments = new System.Windows.Forms.TextBox();
            this.txtFistsDate = new System.Windows.Forms.TextBox();
            this.txtFistsAmEmail = new System.Windows.Forms.TextBox();
            this.cboFistsAmClass = new System.Windows.Forms.ComboBox();
            this.txtFistsAmClubFistsNumber = new System.Windows.Forms.TextBox();
            this.txtFistsAmClubName = new System.Windows.Forms.TextBox();
            this.txtFistsAmAddress = new System.Windows.Forms.TextBox();
            this.txtFistsAmOperatorsName = new System.Windows.Forms.TextBox();
            this.txtFistsAmCallUsedForThisEvent = new System.Windows.Forms.TextBox();
            this.txtFistsAmComments = new System.Windows.Forms.TextBox();
            this.txtFistsAmDate = new System.Windows.Forms.TextBox();
            this.txtFistsAmFistsNumber = new System.Windows.Forms.TextBox();
            this.txtFistsAmTypeOfKeyUsed = new System.Windows.Forms.TextBox();
            this.txtFistsAmOperatorsCall = new System.Windows.Forms.TextBox();
            this.cboEucwQrsWeekClub = new System.Windows.Forms.ComboBox();
            this.txtFistsExtra = new System.Windows.Forms.TextBox();
            this.helpProvider = new System.Windows.Forms.HelpProvider();
            this.lblNumberOfQsos = new System.Windows.Forms.Label();
            this.pnlReport = new System.Windows.Forms.Panel();
            this.txtReport = new System.Windows.Forms.TextBox();
            this.pnlUserText = new System.Windows.Forms.Panel();
            this.pnlUserTextEucwSnakesAndLadders = new System.Windows.Forms.Panel();
            this.lblStar3 = new System.Windows.Forms.Label();
            this.lblStar2 = new System.Windows.Forms.Label();
            this.lblStar1 = new System.Windows.Forms.Label();
            this.lblEucwSnakesAndLaddersComments = new System.Windows.Forms.Label();
            this.lblSnakesAndLaddersEmail = new System.Windows.Forms.Label();
            this.lblSnakesAndLaddersName = new System.Windows.Forms.Label();
            this.lblEucwSnakesAndLaddersCallsigns = new System.Windows.Forms.Label();
            this.lblEucwSnakesAndLaddersPeriod = new System.Windows.Forms.Label();
            this.pnlUserTextEucwQrsWeek = new System.Windows.Forms.Panel();
            this.pnlUserTextFists = new System.Windows.Forms.Panel();
            this.lblFistsExtra = new System.Windows.Forms.Label();
            this.lblStar14 = new System.Windows.Forms.Label();
            this.lbllblStar14 = new System.Windows.Forms.Label();
            this.lblStar13 = new System.Windows.Forms.Label();
            this.lblFistsComments = new System.Windows.Forms.Label();
            this.lblFistsEmail = new System.Windows.Forms.Label();
            this.lblFistsName = new System.Windows.Forms.Label();
            this.lblFistsCallsign = new System.Windows.Forms.Label();
            this.lblFistsDate = new System.Windows.Forms.Label();
            this.lblStar8 = new System.Windows.Forms.Label();
            this.lblStar7 = new System.Windows.Forms.Label();
            this.lblStar6 = new System.Windows.Forms.Label();
            this.lblStar5 = new System.Windows.Forms.Label();
            this.lblStar4 = new System.Windows.Forms.Label();
            this.lblEucwQrsWeekComments = new System.Windows.Forms.Label();
            this.lblEucwQrsWeekEmail = new System.Windows.Forms.Label();
            this.lblEucwQrsWeekAwardPreference = new System.Windows.Forms.Label();
            this.lblEucwQrsWeekMostReadableMorse = new System.Windows.Forms.Label();
            this.lblEucwQrsWeekClass = new System.Windows.Forms.Label();
            this.lblEucwQrsWeekMemberNo = new System.Windows.Forms.Label();
            this.lblEucwQrsWeekClub = new System.Windows.Forms.Label();
            this.lblEucwQrsWeekQth = new System.Windows.Forms.Label();
            this.lblEucwQrsWeekAddress = new System.Windows.Forms.Label();
            this.lblEucwQrsWeekName = new System.Windows.Forms.Label();
            this.lblEucwQrsWeekStation = new System.Windows.Forms.Label();
            this.lblEucwQrsWeekYear = new System.Windows.Forms.Label();
            this.pnlUserTextFistsAm = new System.Windows.Forms.Panel();
            this.lblStar18 = new System.Windows.Forms.Label();
            this.lblStar17 = new System.Windows.Forms.Label();
            this.lblFistsAmOperatorsCall = new System.Windows.Forms.Label();
            this.lblStar16 = new System.Windows.Forms.Label();
            this.lblFistsAmTypeOfKeyUsed = new System.Windows.Forms.Label();
            this.lblStar15 = new System.Windows.Forms.Label();
            this.lblStar12 = new System.Windows.Forms.Label();
            this.lblFistsAmFistsNumber = new System.Windows.Forms.Label();
            this.lblStar9 = new System.Windows.Forms.Label();
            this.lblStar10 = new System.Windows.Forms.Label();
            this.lblStar11 = new System.Windows.Forms.Label();
            this.lblFistsAmComments = new System.Windows.Forms.Label();
            this.lblFistsAmEmail = new System.Windows.Forms.Label();
            this.lblFistsAmClass = new System.Windows.Forms.Label();
            this.lblFistsAmClubFistsNumber = new System.Windows.Forms.Label();
            this.lblFistsAmClubName = new System.Windows.Forms.Label();
            this.lblFistsAmAddress = new System.Windows.Forms.Label();
            this.lblFistsAmOperatorsName = new System.Windows.Forms.Label();
            this.lblFistsAmCallUseForThisEvent = new System.Windows.Forms.Label();
            this.lblFistsAmDate = new System.Windows.Forms.Label();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.lblPoints = new System.Windows.Forms.Label();
            this.pnlQsoList.SuspendLayout();
            this.cmsList.SuspendLayout();
            this.pnlReport.SuspendLayout();
            this.pnlUserText.SuspendLayout();
            this.pnlUserTextEucwSnakesAndLadders.SuspendLayout();
            this.pnlUserTextEucwQrsWeek.SuspendLayout();
            this.pnlUserTextFists.SuspendLayout();
            this.pnlUserTextFistsAm.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlQsoList
            // 
            this.pnlQsoList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlQsoList.Controls.Add(this.lvwQsos);
            this.pnlQsoList.Location = new System.Drawing.Point(0, 30);
            this.pnlQsoList.Name = "pnlQsoList";
            this.pnlQsoList.Size = new System.Drawing.Size(753, 342);
            this.pnlQsoList.TabIndex = 0;
            this.pnlQsoList.Resize += new System.EventHandler(this.pnlQsoList_Resize);
            // 
            // lvwQsos
            // 
            this.lvwQsos.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lvwQsos.ContextMenuStrip = this.cmsList;
            this.lvwQsos.FullRowSelect = true;
            this.lvwQsos.HideSelection = false;
            this.lvwQsos.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            listViewItem1});
            this.lvwQsos.Location = new System.Drawing.Point(0, 0);
            this.lvwQsos.Name = "lvwQsos";
            this.lvwQsos.ShowItemToolTips = true;
            this.lvwQsos.Size = new System.Drawing.Size(753, 342);
            this.lvwQsos.TabIndex = 2;
            this.lvwQsos.UseCompatibleStateImageBehavior = false;
            this.lvwQsos.View = System.Windows.Forms.View.Details;
            this.lvwQsos.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvwQsos_ColumnClick);
            this.lvwQsos.ColumnWidthChanged += new System.Windows.Forms.ColumnWidthChangedEventHandler(this.lvwQsos_ColumnWidthChanged);
            this.lvwQsos.SelectedIndexChanged += new System.EventHandler(this.lvwQsos_SelectedIndexChanged);
            this.lvwQsos.DoubleClick += new System.EventHandler(this.lvwQsos_DoubleClick);
            // 
            // lblStep
            // 
            this.lblStep.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.lblStep.AutoSize = true;
            this.lblStep.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStep.Location = new System.Drawing.Point(283, 8);
            this.lblStep.Name = "lblStep";
            this.lblStep.Size = new System.Drawing.Size(183, 16);
            this.lblStep.TabIndex = 0;
            this.lblStep.Text = "Step 1 of 3: Review QSOs";
            // 
            // btnNext
            // 
            this.btnNext.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnNext.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnNext.Location = new System.Drawing.Point(377, 385);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(88, 23);
            this.btnNext.TabIndex = 7;
            this.btnNext.Text = "Next >>";
            this.toolTip.SetToolTip(this.btnNext, "Move to the next page");
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // btnPrevious
            // 
            this.btnPrevious.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnPrevious.Enabled = false;
            this.btnPrevious.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnPrevious.Location = new System.Drawing.Point(285, 385);
            this.btnPrevious.Name = "btnPrevious";
            this.btnPrevious.Size = new System.Drawing.Size(88, 23);
            this.btnPrevious.TabIndex = 6;
            this.btnPrevious.Text = "<< Previous";
            this.toolTip.SetToolTip(this.btnPrevious, "Move to the previous page");
            this.btnPrevious.UseVisualStyleBackColor = true;
            this.btnPrevious.Click += new System.EventHandler(this.btnPrevious_Click);
            // 
            // toolTip
            // 
            this.toolTip.AutoPopDelay = 10000;
            this.toolTip.InitialDelay = 500;
            this.toolTip.ReshowDelay = 100;
            // 
            // cmsList
            // 
            this.cmsList.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiViewQsoDetails,
            this.tsmiLine1,
            this.tsmiCopy,
            this.tsmiSelectAll});
            this.cmsList.Name = "cmsList";
            this.cmsList.Size = new System.Drawing.Size(165, 76);
            this.cmsList.Opening += new System.ComponentModel.CancelEventHandler(this.cmsList_Opening);
            // 
            // tsmiViewQsoDetails
            // 
            this.tsmiViewQsoDetails.Name = "tsmiViewQsoDetails";
            this.tsmiViewQsoDetails.Size = new System.Drawing.Size(164, 22);
            this.tsmiViewQsoDetails.Text = "View QSO Details";
            this.tsmiViewQsoDetails.Click += new System.EventHandler(this.tsmiViewQsoDetails_Click);
            // 
            // tsmiLine1
            // 
            this.tsmiLine1.Name = "tsmiLine1";
            this.tsmiLine1.Size = new System.Drawing.Size(161, 6);
            // 
            // tsmiCopy
            // 
            this.tsmiCopy.Name = "tsmiCopy";
            this.tsmiCopy.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
            this.tsmiCopy.Size = new System.Drawing.Size(164, 22);
            this.tsmiCopy.Text = "Copy";
            this.tsmiCopy.Click += new System.EventHandler(this.tsmiCopy_Click);
            // 
            // tsmiSelectAll
            // 
            this.tsmiSelectAll.Name = "tsmiSelectAll";
            this.tsmiSelectAll.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.A)));
            this.tsmiSelectAll.Size = new System.Drawing.Size(164, 22);
            this.tsmiSelectAll.Text = "Select All";
            this.tsmiSelectAll.Click += new System.EventHandler(this.tsmiSelectAll_Click);
            // 
            // btnViewQsoDetails
            // 
            this.btnViewQsoDetails.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnViewQsoDetails.Enabled = false;
            this.btnViewQsoDetails.Location = new System.Drawing.Point(204, 259);
            this.btnViewQsoDetails.Name = "btnViewQsoDetails";
            this.btnViewQsoDetails.Size = new System.Drawing.Size(75, 37);
            this.btnViewQsoDetails.TabIndex = 16;
            this.btnViewQsoDetails.Text = "View QSO Details";
            this.toolTip.SetToolTip(this.btnViewQsoDetails, "View the details of the selected QSO.");
            this.btnViewQsoDetails.UseVisualStyleBackColor = true;
            this.btnViewQsoDetails.Visible = false;
            this.btnViewQsoDetails.Click += new System.EventHandler(this.btnViewQsoDetails_Click);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(630, 384);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(55, 23);
            this.btnClose.TabIndex = 8;
            this.btnClose.Text = "Close";
            this.toolTip.SetToolTip(this.btnClose, "Close this window.");
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnHelp
            // 
            this.btnHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnHelp.Location = new System.Drawing.Point(689, 384);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(55, 23);
            this.btnHelp.TabIndex = 9;
            this.btnHelp.Text = "Help";
            this.toolTip.SetToolTip(this.btnHelp, "Show the help window.");
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // lblActivityRules
            // 
            this.lblActivityRules.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblActivityRules.AutoSize = true;
            this.lblActivityRules.LinkArea = new System.Windows.Forms.LinkArea(15, 8);
            this.lblActivityRules.Location = new System.Drawing.Point(2, 398);
            this.lblActivityRules.Name = "lblActivityRules";
            this.lblActivityRules.Size = new System.Drawing.Size(124, 17);
            this.lblActivityRules.TabIndex = 5;
            this.lblActivityRules.TabStop = true;
            this.lblActivityRules.Text = "Activity Rules web page";
            this.toolTip.SetToolTip(this.lblActivityRules, "Open the Activity\'s rules web page in a web browser window");
            this.lblActivityRules.UseCompatibleTextRendering = true;
            this.lblActivityRules.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblActivityRules_LinkClicked);
            // 
            // txtEucwQrsWeekEmail
            // 
            this.txtEucwQrsWeekEmail.CharacterCasing = System.Windows.Forms.CharacterCasing.Lower;
            this.txtEucwQrsWeekEmail.Location = new System.Drawing.Point(117, 96);
            this.txtEucwQrsWeekEmail.Name = "txtEucwQrsWeekEmail";
            this.txtEucwQrsWeekEmail.Size = new System.Drawing.Size(163, 20);
            this.txtEucwQrsWeekEmail.TabIndex = 9;
            this.toolTip.SetToolTip(this.txtEucwQrsWeekEmail, "Your email address (for possible awards)");
            this.txtEucwQrsWeekEmail.TextChanged += new System.EventHandler(this.txtEucwQrsWeekEmail_TextChanged);
            this.txtEucwQrsWeekEmail.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TextBox_KeyDown);
            // 
            // cboEucwQrsWeekAwardPreference
            // 
            this.cboEucwQrsWeekAwardPreference.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboEucwQrsWeekAwardPreference.FormattingEnabled = true;
            this.cboEucwQrsWeekAwardPreference.Items.AddRange(new object[] {
            "PDF",
            "Paper"});
            this.cboEucwQrsWeekAwardPreference.Location = new System.Drawing.Point(117, 273);
            this.cboEucwQrsWeekAwardPreference.Name = "cboEucwQrsWeekAwardPreference";
            this.cboEucwQrsWeekAwardPreference.Size = new System.Drawing.Size(69, 21);
            this.cboEucwQrsWeekAwardPreference.TabIndex = 23;
            this.toolTip.SetToolTip(this.cboEucwQrsWeekAwardPreference, "Your Award preference: PDF or paper");
            this.cboEucwQrsWeekAwardPreference.SelectedIndexChanged += new System.EventHandler(this.cboEucwQrsWeekAwardPreference_SelectedIndexChanged);
            // 
            // cboEucwQrsWeekClass
            // 
            this.cboEucwQrsWeekClass.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboEucwQrsWeekClass.FormattingEnabled = true;
            this.cboEucwQrsWeekClass.Items.AddRange(new object[] {
            "A - More than 10W input or 5W output power",
            "B - QRP (10W input or 5W output, or less)",
            "C - Short wave listeners"});
            this.cboEucwQrsWeekClass.Location = new System.Drawing.Point(117, 225);
            this.cboEucwQrsWeekClass.Name = "cboEucwQrsWeekClass";
            this.cboEucwQrsWeekClass.Size = new System.Drawing.Size(249, 21);
            this.cboEucwQrsWeekClass.TabIndex = 17;
            this.toolTip.SetToolTip(this.cboEucwQrsWeekClass, "Class (A=QRO or B=QRP or C=SWL)");
            this.cboEucwQrsWeekClass.SelectedIndexChanged += new System.EventHandler(this.cboEucwQrsWeekClass_SelectedIndexChanged);
            // 
            // txtEucwQrsWeekMemberNo
            // 
            this.txtEucwQrsWeekMemberNo.Location = new System.Drawing.Point(117, 202);
            this.txtEucwQrsWeekMemberNo.Name = "txtEucwQrsWeekMemberNo";
            this.txtEucwQrsWeekMemberNo.Size = new System.Drawing.Size(69, 20);
            this.txtEucwQrsWeekMemberNo.TabIndex = 15;
            this.toolTip.SetToolTip(this.txtEucwQrsWeekMemberNo, "Your member number in your EuCW club of preference");
            this.txtEucwQrsWeekMemberNo.TextChanged += new System.EventHandler(this.txtEucwQrsWeekMemberNo_TextChanged);
            this.txtEucwQrsWeekMemberNo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TextBox_KeyDown);
            this.txtEucwQrsWeekMemberNo.Validating += new System.ComponentModel.CancelEventHandler(this.txtEucwQrsWeekMemberNo_Validating);
            // 
            // txtEucwQrsWeekQth
            // 
            this.txtEucwQrsWeekQth.Location = new System.Drawing.Point(117, 73);
            this.txtEucwQrsWeekQth.Name = "txtEucwQrsWeekQth";
            this.txtEucwQrsWeekQth.Size = new System.Drawing.Size(163, 20);
            this.txtEucwQrsWeekQth.TabIndex = 7;
            this.toolTip.SetToolTip(this.txtEucwQrsWeekQth, "Your QTH (as used in QRS Week)");
            this.txtEucwQrsWeekQth.TextChanged += new System.EventHandler(this.txtEucwQrsWeekQth_TextChanged);
            this.txtEucwQrsWeekQth.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TextBox_KeyDown);
            this.txtEucwQrsWeekQth.Validating += new System.ComponentModel.CancelEventHandler(this.txtEucwQrsWeekQth_Validating);
            // 
            // txtEucwQrsWeekAddress
            // 
            this.txtEucwQrsWeekAddress.Location = new System.Drawing.Point(117, 119);
            this.txtEucwQrsWeekAddress.Multiline = true;
            this.txtEucwQrsWeekAddress.Name = "txtEucwQrsWeekAddress";
            this.txtEucwQrsWeekAddress.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtEucwQrsWeekAddress.Size = new System.Drawing.Size(163, 57);
            this.txtEucwQrsWeekAddress.TabIndex = 11;
            this.toolTip.SetToolTip(this.txtEucwQrsWeekAddress, "Your post address (for possible awards)");
            this.txtEucwQrsWeekAddress.TextChanged += new System.EventHandler(this.txtEucwQrsWeekAddress_TextChanged);
            this.txtEucwQrsWeekAddress.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TextBox_KeyDown);
            // 
            // txtEucwQrsWeekName
            // 
            this.txtEucwQrsWeekName.Location = new System.Drawing.Point(117, 50);
            this.txtEucwQrsWeekName.Name = "txtEucwQrsWeekName";
            this.txtEucwQrsWeekName.Size = new System.Drawing.Size(163, 20);
            this.txtEucwQrsWeekName.TabIndex = 5;
            this.toolTip.SetToolTip(this.txtEucwQrsWeekName, "Your name (as used in QRS Week)");
            this.txtEucwQrsWeekName.TextChanged += new System.EventHandler(this.txtEucwQrsWeekName_TextChanged);
            this.txtEucwQrsWeekName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TextBox_KeyDown);
            this.txtEucwQrsWeekName.Validating += new System.ComponentModel.CancelEventHandler(this.txtEucwQrsWeekName_Validating);
            // 
            // txtEucwQrsWeekStation
            // 
            this.txtEucwQrsWeekStation.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtEucwQrsWeekStation.Location = new System.Drawing.Point(117, 27);
            this.txtEucwQrsWeekStation.Name = "txtEucwQrsWeekStation";
            this.txtEucwQrsWeekStation.Size = new System.Drawing.Size(67, 20);
            this.txtEucwQrsWeekStation.TabIndex = 3;
            this.toolTip.SetToolTip(this.txtEucwQrsWeekStation, "Your own callsign");
            this.txtEucwQrsWeekStation.TextChanged += new System.EventHandler(this.txtEucwQrsWeekStation_TextChanged);
            this.txtEucwQrsWeekStation.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TextBox_KeyDown);
            this.txtEucwQrsWeekStation.Validating += new System.ComponentModel.CancelEventHandler(this.txtEucwQrsWeekStation_Validating);
            // 
            // txtEucwQrsWeekComments
            // 
            this.txtEucwQrsWeekComments.Location = new System.Drawing.Point(295, 27);
            this.txtEucwQrsWeekComments.Multiline = true;
            this.txtEucwQrsWeekComments.Name = "txtEucwQrsWeekComments";
            this.txtEucwQrsWeekComments.ScrollBars = System.Windows.Forms.ScrollBars.Horizontal;
            this.txtEucwQrsWeekComments.Size = new System.Drawing.Size(264, 89);
            this.txtEucwQrsWeekComments.TabIndex = 25;
            this.toolTip.SetToolTip(this.txtEucwQrsWeekComments, "Your comments about the activity");
            this.txtEucwQrsWeekComments.TextChanged += new System.EventHandler(this.txtEucwQrsWeekComments_TextChanged);
            this.txtEucwQrsWeekComments.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TextBox_KeyDown);
            this.txtEucwQrsWeekComments.Validating += new System.ComponentModel.CancelEventHandler(this.txtEucwQrsWeekComments_Validating);
            // 
            // txtEucwQrsWeekYear
            // 
            this.txtEucwQrsWeekYear.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtEucwQrsWeekYear.Location = new System.Drawing.Point(112, 4);
            this.txtEucwQrsWeekYear.Name = "txtEucwQrsWeekYear";
            this.txtEucwQrsWeekYear.ReadOnly = true;
            this.txtEucwQrsWeekYear.Size = new System.Drawing.Size(67, 13);
            this.txtEucwQrsWeekYear.TabIndex = 1;
            this.toolTip.SetToolTip(this.txtEucwQrsWeekYear, "The year the activity took place");
            this.txtEucwQrsWeekYear.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TextBox_KeyDown);
            // 
            // txtEucwSnakesAndLaddersEmail
            // 
            this.txtEucwSnakesAndLaddersEmail.CharacterCasing = System.Windows.Forms.CharacterCasing.Lower;
            this.txtEucwSnakesAndLaddersEmail.Location = new System.Drawing.Point(122, 82);
            this.txtEucwSnakesAndLaddersEmail.Name = "txtEucwSnakesAndLaddersEmail";
            this.txtEucwSnakesAndLaddersEmail.Size = new System.Drawing.Size(163, 20);
            this.txtEucwSnakesAndLaddersEmail.TabIndex = 7;
            this.toolTip.SetToolTip(this.txtEucwSnakesAndLaddersEmail, "Your email address");
            this.txtEucwSnakesAndLaddersEmail.TextChanged += new System.EventHandler(this.txtEucwSnakesAndLaddersEmail_TextChanged);
            this.txtEucwSnakesAndLaddersEmail.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TextBox_KeyDown);
            this.txtEucwSnakesAndLaddersEmail.Validating += new System.ComponentModel.CancelEventHandler(this.txtEucwSnakesAndLaddersEmail_Validating);
            // 
            // txtEucwSnakesAndLaddersName
            // 
            this.txtEucwSnakesAndLaddersName.Location = new System.Drawing.Point(122, 56);
            this.txtEucwSnakesAndLaddersName.Name = "txtEucwSnakesAndLaddersName";
            this.txtEucwSnakesAndLaddersName.Size = new System.Drawing.Size(163, 20);
            this.txtEucwSnakesAndLaddersName.TabIndex = 5;
            this.toolTip.SetToolTip(this.txtEucwSnakesAndLaddersName, "Your name");
            this.txtEucwSnakesAndLaddersName.TextChanged += new System.EventHandler(this.txtEucwSnakesAndLaddersName_TextChanged);
            this.txtEucwSnakesAndLaddersName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TextBox_KeyDown);
            this.txtEucwSnakesAndLaddersName.Validating += new System.ComponentModel.CancelEventHandler(this.txtEucwSnakesAndLaddersName_Validating);
            // 
            // txtEucwSnakesAndLaddersCallsigns
            // 
            this.txtEucwSnakesAndLaddersCallsigns.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtEucwSnakesAndLaddersCallsigns.Location = new System.Drawing.Point(122, 30);
            this.txtEucwSnakesAndLaddersCallsigns.Name = "txtEucwSnakesAndLaddersCallsigns";
            this.txtEucwSnakesAndLaddersCallsigns.Size = new System.Drawing.Size(163, 20);
            this.txtEucwSnakesAndLaddersCallsigns.TabIndex = 3;
            this.toolTip.SetToolTip(this.txtEucwSnakesAndLaddersCallsigns, "The callsign or callsigns you used on the air during the activity");
            this.txtEucwSnakesAndLaddersCallsigns.TextChanged += new System.EventHandler(this.txtEucwSnakesAndLaddersCallsigns_TextChanged);
            this.txtEucwSnakesAndLaddersCallsigns.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TextBox_KeyDown);
            this.txtEucwSnakesAndLaddersCallsigns.Validating += new System.ComponentModel.CancelEventHandler(this.txtEucwSnakesAndLaddersCallsigns_Validating);
            // 
            // txtEucwSnakesAndLaddersComments
            // 
            this.txtEucwSnakesAndLaddersComments.Location = new System.Drawing.Point(298, 30);
            this.txtEucwSnakesAndLaddersComments.Multiline = true;
            this.txtEucwSnakesAndLaddersComments.Name = "txtEucwSnakesAndLaddersComments";
            this.txtEucwSnakesAndLaddersComments.ScrollBars = System.Windows.Forms.ScrollBars.Horizontal;
            this.txtEucwSnakesAndLaddersComments.Size = new System.Drawing.Size(260, 72);
            this.txtEucwSnakesAndLaddersComments.TabIndex = 10;
            this.toolTip.SetToolTip(this.txtEucwSnakesAndLaddersComments, "Your comments about the activity");
            this.txtEucwSnakesAndLaddersComments.TextChanged += new System.EventHandler(this.txtEucwSnakesAndLaddersComments_TextChanged);
            this.txtEucwSnakesAndLaddersComments.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TextBox_KeyDown);
            this.txtEucwSnakesAndLaddersComments.Validating += new System.ComponentModel.CancelEventHandler(this.txtEucwSnakesAndLaddersComments_Validating);
            // 
            // txtEucwSnakesAndLaddersPeriod
            // 
            this.txtEucwSnakesAndLaddersPeriod.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtEucwSnakesAndLaddersPeriod.Location = new System.Drawing.Point(125, 7);
            this.txtEucwSnakesAndLaddersPeriod.Name = "txtEucwSnakesAndLaddersPeriod";
            this.txtEucwSnakesAndLaddersPeriod.ReadOnly = true;
            this.txtEucwSnakesAndLaddersPeriod.Size = new System.Drawing.Size(100, 13);
            this.txtEucwSnakesAndLaddersPeriod.TabIndex = 1;
            this.txtEucwSnakesAndLaddersPeriod.TabStop = false;
            this.toolTip.SetToolTip(this.txtEucwSnakesAndLaddersPeriod, "The period of activity (i.e. calendar month)");
            this.txtEucwSnakesAndLaddersPeriod.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TextBox_KeyDown);
            // 
            // btnUserTextSubmit
            // 
            this.btnUserTextSubmit.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.btnUserTextSubmit.Location = new System.Drawing.Point(247, 302);
            this.btnUserTextSubmit.Name = "btnUserTextSubmit";
            this.btnUserTextSubmit.Size = new System.Drawing.Size(75, 35);
            this.btnUserTextSubmit.TabIndex = 6;
            this.btnUserTextSubmit.Text = "Submit\r\nLog";
            this.toolTip.SetToolTip(this.btnUserTextSubmit, "Send your entry log to the activity\'s manager by email");
            this.btnUserTextSubmit.UseVisualStyleBackColor = true;
            this.btnUserTextSubmit.Click += new System.EventHandler(this.btnUserTextSubmit_Click);
            // 
            // btnUserTextPreview
            // 
            this.btnUserTextPreview.Location = new System.Drawing.Point(503, 308);
            this.btnUserTextPreview.Name = "btnUserTextPreview";
            this.btnUserTextPreview.Size = new System.Drawing.Size(55, 23);
            this.btnUserTextPreview.TabIndex = 9;
            this.btnUserTextPreview.Text = "Preview";
            this.toolTip.SetToolTip(this.btnUserTextPreview, "Preview your entry log in a new window");
            this.btnUserTextPreview.UseVisualStyleBackColor = true;
            this.btnUserTextPreview.Click += new System.EventHandler(this.btnUserTextPreview_Click);
            // 
            // btnUserTextCopyToClipboard
            // 
            this.btnUserTextCopyToClipboard.Location = new System.Drawing.Point(396, 308);
            this.btnUserTextCopyToClipboard.Name = "btnUserTextCopyToClipboard";
            this.btnUserTextCopyToClipboard.Size = new System.Drawing.Size(103, 23);
            this.btnUserTextCopyToClipboard.TabIndex = 8;
            this.btnUserTextCopyToClipboard.Text = "Copy to Clipboard";
            this.toolTip.SetToolTip(this.btnUserTextCopyToClipboard, "Copy your entry log to the clipboard");
            this.btnUserTextCopyToClipboard.UseVisualStyleBackColor = true;
            this.btnUserTextCopyToClipboard.Click += new System.EventHandler(this.btnUserTextCopyToClipboard_Click);
            // 
            // btnUserTextSaveAs
            // 
            this.btnUserTextSaveAs.Location = new System.Drawing.Point(327, 308);
            this.btnUserTextSaveAs.Name = "btnUserTextSaveAs";
            this.btnUserTextSaveAs.Size = new System.Drawing.Size(65, 23);
            this.btnUserTextSaveAs.TabIndex = 7;
            this.btnUserTextSaveAs.Text = "Save As...";
            this.toolTip.SetToolTip(this.btnUserTextSaveAs, "Save your entry log in a file.\r\n\r\nYou can do this if you wish to keep a copy of th" +
                    "e entry\r\nor if you wish to send the file to the activity\'s manager yourself.");
            this.btnUserTextSaveAs.UseVisualStyleBackColor = true;
            this.btnUserTextSaveAs.Click += new System.EventHandler(this.btnUserTextSaveAs_Click);
            // 
            // cboEucwQrsWeekMostReadableMorse1
            // 
            this.cboEucwQrsWeekMostReadableMorse1.FormattingEnabled = true;
            this.cboEucwQrsWeekMostReadableMorse1.Location = new System.Drawing.Point(117, 249);
            this.cboEucwQrsWeekMostReadableMorse1.Name = "cboEucwQrsWeekMostReadableMorse1";
            this.cboEucwQrsWeekMostReadableMorse1.Size = new System.Drawing.Size(78, 21);
            this.cboEucwQrsWeekMostReadableMorse1.TabIndex = 19;
            this.toolTip.SetToolTip(this.cboEucwQrsWeekMostReadableMorse1, "A callsign receiving one of your 3 votes for the Most Readable Morse Award");
            this.cboEucwQrsWeekMostReadableMorse1.SelectedIndexChanged += new System.EventHandler(this.cboEucwQrsWeekMostReadableMorse1_SelectedIndexChanged);
            // 
            // cboEucwQrsWeekMostReadableMorse2
            // 
            this.cboEucwQrsWeekMostReadableMorse2.FormattingEnabled = true;
            this.cboEucwQrsWeekMostReadableMorse2.Location = new System.Drawing.Point(202, 249);
            this.cboEucwQrsWeekMostReadableMorse2.Name = "cboEucwQrsWeekMostReadableMorse2";
            this.cboEucwQrsWeekMostReadableMorse2.Size = new System.Drawing.Size(78, 21);
            this.cboEucwQrsWeekMostReadableMorse2.TabIndex = 20;
            this.toolTip.SetToolTip(this.cboEucwQrsWeekMostReadableMorse2, "A callsign receiving one of your 3 votes for the Most Readable Morse Award");
            this.cboEucwQrsWeekMostReadableMorse2.SelectedIndexChanged += new System.EventHandler(this.cboEucwQrsWeekMostReadableMorse2_SelectedIndexChanged);
            // 
            // cboEucwQrsWeekMostReadableMorse3
            // 
            this.cboEucwQrsWeekMostReadableMorse3.FormattingEnabled = true;
            this.cboEucwQrsWeekMostReadableMorse3.Location = new System.Drawing.Point(287, 249);
            this.cboEucwQrsWeekMostReadableMorse3.Name = "cboEucwQrsWeekMostReadableMorse3";
            this.cboEucwQrsWeekMostReadableMorse3.Size = new System.Drawing.Size(78, 21);
            this.cboEucwQrsWeekMostReadableMorse3.TabIndex = 21;
            this.toolTip.SetToolTip(this.cboEucwQrsWeekMostReadableMorse3, "A callsign receiving one of your 3 votes for the Most Readable Morse Award");
            this.cboEucwQrsWeekMostReadableMorse3.SelectedIndexChanged += new System.EventHandler(this.cboEucwQrsWeekMostReadableMorse3_SelectedIndexChanged);
            // 
            // txtFistsEmail
            // 
            this.txtFistsEmail.Location = new System.Drawing.Point(117, 82);
            this.txtFistsEmail.Name = "txtFistsEmail";
            this.txtFistsEmail.Size = new System.Drawing.Size(163, 20);
            this.txtFistsEmail.TabIndex = 7;
            this.toolTip.SetToolTip(this.txtFistsEmail, "Your email address");
            this.txtFistsEmail.TextChanged += new System.EventHandler(this.txtFistsEmail_TextChanged);
            this.txtFistsEmail.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TextBox_KeyDown);
            this.txtFistsEmail.Validating += new System.ComponentModel.CancelEventHandler(this.txtFistsEmail_Validating);
            // 
            // txtFistsName
            // 
            this.txtFistsName.Location = new System.Drawing.Point(117, 56);
            this.txtFistsName.Name = "txtFistsName";
            this.txtFistsName.Size = new System.Drawing.Size(163, 20);
            this.txtFistsName.TabIndex = 5;
            this.toolTip.SetToolTip(this.txtFistsName, "Your name");
            this.txtFistsName.TextChanged += new System.EventHandler(this.txtFistsName_TextChanged);
            this.txtFistsName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TextBox_KeyDown);
            this.txtFistsName.Validating += new System.ComponentModel.CancelEventHandler(this.txtFistsName_Validating);
            // 
            // txtFistsCallsign
            // 
            this.txtFistsCallsign.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtFistsCallsign.Location = new System.Drawing.Point(117, 30);
            this.txtFistsCallsign.Name = "txtFistsCallsign";
            this.txtFistsCallsign.Size = new System.Drawing.Size(163, 20);
            this.txtFistsCallsign.TabIndex = 3;
            this.toolTip.SetToolTip(this.txtFistsCallsign, "The callsign you used on the air during the activity");
            this.txtFistsCallsign.TextChanged += new System.EventHandler(this.txtFistsCallsign_TextChanged);
            this.txtFistsCallsign.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TextBox_KeyDown);
            this.txtFistsCallsign.Validating += new System.ComponentModel.CancelEventHandler(this.txtFistsCallsign_Validating);
            // 
            // txtFistsComments
            // 
            this.txtFistsComments.Location = new System.Drawing.Point(294, 30);
            this.txtFistsComments.Multiline = true;
            this.txtFistsComments.Name = "txtFistsComments";
            this.txtFistsComments.ScrollBars = System.Windows.Forms.ScrollBars.Horizontal;
            this.txtFistsComments.Size = new System.Drawing.Size(264, 72);
            this.txtFistsComments.TabIndex = 10;
            this.toolTip.SetToolTip(this.txtFistsComments, "Your comments about the activity");
            this.txtFistsComments.TextChanged += new System.EventHandler(this.txtFistsComments_TextChanged);
            this.txtFistsComments.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TextBox_KeyDown);
            this.txtFistsComments.Validating += new System.ComponentModel.CancelEventHandler(this.txtFistsComments_Validating);
            // 
            // txtFistsDate
            // 
            this.txtFistsDate.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtFistsDate.Location = new System.Drawing.Point(112, 4);
            this.txtFistsDate.Name = "txtFistsDate";
            this.txtFistsDate.ReadOnly = true;
            this.txtFistsDate.Size = new System.Drawing.Size(163, 13);
            this.txtFistsDate.TabIndex = 1;
            this.txtFistsDate.TabStop = false;
            this.toolTip.SetToolTip(this.txtFistsDate, "The date of the activity");
            // 
            // txtFistsAmEmail
            // 
            this.txtFistsAmEmail.CharacterCasing = System.Windows.Forms.CharacterCasing.Lower;
            this.txtFistsAmEmail.Location = new System.Drawing.Point(112, 180);
            this.txtFistsAmEmail.Name = "txtFistsAmEmail";
            this.txtFistsAmEmail.Size = new System.Drawing.Size(163, 20);
            this.txtFistsAmEmail.TabIndex = 19;
            this.toolTip.SetToolTip(this.txtFistsAmEmail, "Your email address");
            this.txtFistsAmEmail.TextChanged += new System.EventHandler(this.txtFistsAmEmail_TextChanged);
            this.txtFistsAmEmail.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TextBox_KeyDown);
            this.txtFistsAmEmail.Validating += new System.ComponentModel.CancelEventHandler(this.txtFistsAmEmail_Validating);
            // 
            // cboFistsAmClass
            // 
            this.cboFistsAmClass.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboFistsAmClass.DropDownWidth = 460;
            this.cboFistsAmClass.FormattingEnabled = true;
            this.cboFistsAmClass.Location = new System.Drawing.Point(112, 226);
            this.cboFistsAmClass.Name = "cboFistsAmClass";
            this.cboFistsAmClass.Size = new System.Drawing.Size(163, 21);
            this.cboFistsAmClass.TabIndex = 25;
            this.toolTip.SetToolTip(this.cboFistsAmClass, "The entry class that you want to included in.\r\n\r\nQRP: enter as an individual up to" +
                    " 5 Watts\r\nQRO: enter as an individual over 5 Watts up to 100 Watts\r\nClub: enter" +
                    " as a club (any power level)");
            this.cboFistsAmClass.SelectedIndexChanged += new System.EventHandler(this.cboFistsAmClass_SelectedIndexChanged);
            this.cboFistsAmClass.Validating += new System.ComponentModel.CancelEventHandler(this.cboFistsAmClass_Validating);
            // 
            // txtFistsAmClubFistsNumber
            // 
            this.txtFistsAmClubFistsNumber.Location = new System.Drawing.Point(112, 273);
            this.txtFistsAmClubFistsNumber.Name = "txtFistsAmClubFistsNumber";
            this.txtFistsAmClubFistsNumber.Size = new System.Drawing.Size(69, 20);
            this.txtFistsAmClubFistsNumber.TabIndex = 29;
            this.toolTip.SetToolTip(this.txtFistsAmClubFistsNumber, "If you are entering the Club class and your club has a FISTS member number, that " +
                    "number.");
            this.txtFistsAmClubFistsNumber.Visible = false;
            this.txtFistsAmClubFistsNumber.TextChanged += new System.EventHandler(this.txtFistsAmClubFistsNumber_TextChanged);
            this.txtFistsAmClubFistsNumber.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TextBox_KeyDown);
            this.txtFistsAmClubFistsNumber.Validating += new System.ComponentModel.CancelEventHandler(this.txtFistsAmClubFistsNumber_Validating);
            // 
            // txtFistsAmClubName
            // 
            this.txtFistsAmClubName.Location = new System.Drawing.Point(112, 250);
            this.txtFistsAmClubName.Name = "txtFistsAmClubName";
            this.txtFistsAmClubName.Size = new System.Drawing.Size(163, 20);
            this.txtFistsAmClubName.TabIndex = 27;
            this.toolTip.SetToolTip(this.txtFistsAmClubName, "If you are entering the Club class, the name of your club.");
            this.txtFistsAmClubName.TextChanged += new System.EventHandler(this.txtFistsAmClubName_TextChanged);
            this.txtFistsAmClubName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TextBox_KeyDown);
            this.txtFistsAmClubName.Validating += new System.ComponentModel.CancelEventHandler(this.txtFistsAmClubName_Validating);
            // 
            // txtFistsAmAddress
            // 
            this.txtFistsAmAddress.AcceptsReturn = true;
            this.txtFistsAmAddress.Location = new System.Drawing.Point(112, 120);
            this.txtFistsAmAddress.Multiline = true;
            this.txtFistsAmAddress.Name = "txtFistsAmAddress";
            this.txtFistsAmAddress.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtFistsAmAddress.Size = new System.Drawing.Size(163, 57);
            this.txtFistsAmAddress.TabIndex = 16;
            this.toolTip.SetToolTip(this.txtFistsAmAddress, "Your post address");
            this.txtFistsAmAddress.TextChanged += new System.EventHandler(this.txtFistsAmAddress_TextChanged);
            this.txtFistsAmAddress.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TextBox_KeyDown);
            this.txtFistsAmAddress.Validating += new System.ComponentModel.CancelEventHandler(this.txtFistsAmAddress_Validating);
            // 
            // txtFistsAmOperatorsName
            // 
            this.txtFistsAmOperatorsName.Location = new System.Drawing.Point(112, 74);
            this.txtFistsAmOperatorsName.Name = "txtFistsAmOperatorsName";
            this.txtFistsAmOperatorsName.Size = new System.Drawing.Size(163, 20);
            this.txtFistsAmOperatorsName.TabIndex = 10;
            this.toolTip.SetToolTip(this.txtFistsAmOperatorsName, "Your name.");
            this.txtFistsAmOperatorsName.TextChanged += new System.EventHandler(this.txtFistsAmOperatorsName_TextChanged);
            this.txtFistsAmOperatorsName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TextBox_KeyDown);
            this.txtFistsAmOperatorsName.Validating += new System.ComponentModel.CancelEventHandler(this.txtFistsAmOperatorsName_Validating);
            // 
            // txtFistsAmCallUsedForThisEvent
            // 
            this.txtFistsAmCallUsedForThisEvent.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtFistsAmCallUsedForThisEvent.Location = new System.Drawing.Point(112, 28);
            this.txtFistsAmCallUsedForThisEvent.Name = "txtFistsAmCallUsedForThisEvent";
            this.txtFistsAmCallUsedForThisEvent.Size = new System.Drawing.Size(67, 20);
            this.txtFistsAmCallUsedForThisEvent.TabIndex = 4;
            this.toolTip.SetToolTip(this.txtFistsAmCallUsedForThisEvent, "Your callsign.");
            this.txtFistsAmCallUsedForThisEvent.TextChanged += new System.EventHandler(this.txtFistsAmCallUsedForThisEvent_TextChanged);
            this.txtFistsAmCallUsedForThisEvent.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TextBox_KeyDown);
            this.txtFistsAmCallUsedForThisEvent.Validating += new System.ComponentModel.CancelEventHandler(this.txtFistsAmCallUsedForThisEvent_Validating);
            // 
            // txtFistsAmComments
            // 
            this.txtFistsAmComments.AcceptsReturn = true;
            this.txtFistsAmComments.Location = new System.Drawing.Point(295, 28);
            this.txtFistsAmComments.Multiline = true;
            this.txtFistsAmComments.Name = "txtFistsAmComments";
            this.txtFistsAmComments.ScrollBars = System.Windows.Forms.ScrollBars.Horizontal;
            this.txtFistsAmComments.Size = new System.Drawing.Size(264, 89);
            this.txtFistsAmComments.TabIndex = 31;
            this.toolTip.SetToolTip(this.txtFistsAmComments, "Your comments about the contest");
            this.txtFistsAmComments.TextChanged += new System.EventHandler(this.txtFistsAmComments_TextChanged);
            this.txtFistsAmComments.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TextBox_KeyDown);
            this.txtFistsAmComments.Validating += new System.ComponentModel.CancelEventHandler(this.txtFistsAmComments_Validating);
            // 
            // txtFistsAmDate
            // 
            this.txtFistsAmDate.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtFistsAmDate.Location = new System.Drawing.Point(112, 7);
            this.txtFistsAmDate.Name = "txtFistsAmDate";
            this.txtFistsAmDate.ReadOnly = true;
            this.txtFistsAmDate.Size = new System.Drawing.Size(163, 13);
            this.txtFistsAmDate.TabIndex = 1;
            this.toolTip.SetToolTip(this.txtFistsAmDate, "The month and year the activity took place.");
            this.txtFistsAmDate.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TextBox_KeyDown);
            // 
            // txtFistsAmFistsNumber
            // 
            this.txtFistsAmFistsNumber.Location = new System.Drawing.Point(112, 97);
            this.txtFistsAmFistsNumber.Name = "txtFistsAmFistsNumber";
            this.txtFistsAmFistsNumber.Size = new System.Drawing.Size(69, 20);
            this.txtFistsAmFistsNumber.TabIndex = 13;
            this.toolTip.SetToolTip(this.txtFistsAmFistsNumber, "If you have a personal FISTS member number, that number.");
            this.txtFistsAmFistsNumber.TextChanged += new System.EventHandler(this.txtFistsAmFistsNumber_TextChanged);
            this.txtFistsAmFistsNumber.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TextBox_KeyDown);
            this.txtFistsAmFistsNumber.Validating += new System.ComponentModel.CancelEventHandler(this.txtFistsAmFistsNumber_Validating);
            // 
            // txtFistsAmTypeOfKeyUsed
            // 
            this.txtFistsAmTypeOfKeyUsed.Location = new System.Drawing.Point(112, 203);
            this.txtFistsAmTypeOfKeyUsed.Name = "txtFistsAmTypeOfKeyUsed";
            this.txtFistsAmTypeOfKeyUsed.Size = new System.Drawing.Size(163, 20);
            this.txtFistsAmTypeOfKeyUsed.TabIndex = 22;
            this.toolTip.SetToolTip(this.txtFistsAmTypeOfKeyUsed, "Your email address");
            this.txtFistsAmTypeOfKeyUsed.TextChanged += new System.EventHandler(this.txtFistsAmTypeOfKeyUsed_TextChanged);
            this.txtFistsAmTypeOfKeyUsed.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TextBox_KeyDown);
            this.txtFistsAmTypeOfKeyUsed.Validating += new System.ComponentModel.CancelEventHandler(this.txtFistsAmTypeOfKeyUsed_Validating);
            // 
            // txtFistsAmOperatorsCall
            // 
            this.txtFistsAmOperatorsCall.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtFistsAmOperatorsCall.Location = new System.Drawing.Point(112, 51);
            this.txtFistsAmOperatorsCall.Name = "txtFistsAmOperatorsCall";
            this.txtFistsAmOperatorsCall.Size = new System.Drawing.Size(67, 20);
            this.txtFistsAmOperatorsCall.TabIndex = 7;
            this.toolTip.SetToolTip(this.txtFistsAmOperatorsCall, "Your callsign.");
            this.txtFistsAmOperatorsCall.TextChanged += new System.EventHandler(this.txtFistsAmOperatorsCall_TextChanged);
            this.txtFistsAmOperatorsCall.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TextBox_KeyDown);
            this.txtFistsAmOperatorsCall.Validating += new System.ComponentModel.CancelEventHandler(this.txtFistsAmOperatorsCall_Validating);
            // 
            // cboEucwQrsWeekClub
            // 
            this.cboEucwQrsWeekClub.DropDownHeight = 163;
            this.cboEucwQrsWeekClub.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboEucwQrsWeekClub.FormattingEnabled = true;
            this.cboEucwQrsWeekClub.IntegralHeight = false;
            this.cboEucwQrsWeekClub.Location = new System.Drawing.Point(117, 179);
            this.cboEucwQrsWeekClub.Name = "cboEucwQrsWeekClub";
            this.cboEucwQrsWeekClub.Size = new System.Drawing.Size(163, 21);
            this.cboEucwQrsWeekClub.TabIndex = 13;
            this.toolTip.SetToolTip(this.cboEucwQrsWeekClub, "Your EuCW club of preference (only one, and you have to be a member)");
            this.cboEucwQrsWeekClub.SelectedIndexChanged += new System.EventHandler(this.cboEucwQrsWeekClub_SelectedIndexChanged);
            // 
            // txtFistsExtra
            // 
            this.txtFistsExtra.Location = new System.Drawing.Point(294, 126);
            this.txtFistsExtra.Multiline = true;
            this.txtFistsExtra.Name = "txtFistsExtra";
            this.txtFistsExtra.ScrollBars = System.Windows.Forms.ScrollBars.Horizontal;
            this.txtFistsExtra.Size = new System.Drawing.Size(264, 72);
            this.txtFistsExtra.TabIndex = 15;
            this.toolTip.SetToolTip(this.txtFistsExtra, "Your comments about the activity");
            this.txtFistsExtra.Visible = false;
            // 
            // lblNumberOfQsos
            // 
            this.lblNumberOfQsos.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblNumberOfQsos.AutoSize = true;
            this.lblNumberOfQsos.Location = new System.Drawing.Point(0, 381);
            this.lblNumberOfQsos.Name = "lblNumberOfQsos";
            this.lblNumberOfQsos.Size = new System.Drawing.Size(90, 13);
            this.lblNumberOfQsos.TabIndex = 2;
            this.lblNumberOfQsos.Text = "Number of QSOs:";
            // 
            // pnlReport
            // 
            this.pnlReport.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlReport.Controls.Add(this.txtReport);
            this.pnlReport.Location = new System.Drawing.Point(0, 30);
            this.pnlReport.Name = "pnlReport";
            this.pnlReport.Size = new System.Drawing.Size(753, 342);
            this.pnlReport.TabIndex = 19;
            // 
            // txtReport
            // 
            this.txtReport.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtReport.HideSelection = false;
            this.txtReport.Location = new System.Drawing.Point(0, 0);
            this.txtReport.Multiline = true;
            this.txtReport.Name = "txtReport";
            this.txtReport.ReadOnly = true;
            this.txtReport.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtReport.Size = new System.Drawing.Size(753, 342);
            this.txtReport.TabIndex = 0;
            this.txtReport.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TextBox_KeyDown);
            // 
            // pnlUserText
            // 
            this.pnlUserText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlUserText.Controls.Add(this.pnlUserTextEucwSnakesAndLadders);
            this.pnlUserText.Controls.Add(this.pnlUserTextEucwQrsWeek);
            this.pnlUserText.Controls.Add(this.pnlUserTextFistsAm);
            this.pnlUserText.Controls.Add(this.btnUserTextSubmit);
            this.pnlUserText.Controls.Add(this.btnUserTextPreview);
            this.pnlUserText.Controls.Add(this.btnUserTextCopyToClipboard);
            this.pnlUserText.Controls.Add(this.btnUserTextSaveAs);
            this.pnlUserText.Controls.Add(this.btnViewQsoDetails);
            this.pnlUserText.Location = new System.Drawing.Point(0, 30);
            this.pnlUserText.Name = "pnlUserText";
            this.pnlUserText.Size = new System.Drawing.Size(753, 342);
            this.pnlUserText.TabIndex = 1;
            // 
            // pnlUserTextEucwSnakesAndLadders
            // 
            this.pnlUserTextEucwSnakesAndLadders.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlUserTextEucwSnakesAndLadders.Controls.Add(this.txtEucwSnakesAndLaddersEmail);
            this.pnlUserTextEucwSnakesAndLadders.Controls.Add(this.txtEucwSnakesAndLaddersName);
            this.pnlUserTextEucwSnakesAndLadders.Controls.Add(this.txtEucwSnakesAndLaddersCallsigns);
            this.pnlUserTextEucwSnakesAndLadders.Controls.Add(this.lblStar3);
            this.pnlUserTextEucwSnakesAndLadders.Controls.Add(this.lblStar2);
            this.pnlUserTextEucwSnakesAndLadders.Controls.Add(this.lblStar1);
            this.pnlUserTextEucwSnakesAndLadders.Controls.Add(this.lblEucwSnakesAndLaddersComments);
            this.pnlUserTextEucwSnakesAndLadders.Controls.Add(this.txtEucwSnakesAndLaddersComments);
            this.pnlUserTextEucwSnakesAndLadders.Controls.Add(this.lblSnakesAndLaddersEmail);
            this.pnlUserTextEucwSnakesAndLadders.Controls.Add(this.lblSnakesAndLaddersName);
            this.pnlUserTextEucwSnakesAndLadders.Controls.Add(this.lblEucwSnakesAndLaddersCallsigns);
            this.pnlUserTextEucwSnakesAndLadders.Controls.Add(this.txtEucwSnakesAndLaddersPeriod);
            this.pnlUserTextEucwSnakesAndLadders.Controls.Add(this.lblEucwSnakesAndLaddersPeriod);
            this.pnlUserTextEucwSnakesAndLadders.Location = new System.Drawing.Point(0, 156);
            this.pnlUserTextEucwSnakesAndLadders.Name = "pnlUserTextEucwSnakesAndLadders";
            this.pnlUserTextEucwSnakesAndLadders.Size = new System.Drawing.Size(328, 140);
            this.pnlUserTextEucwSnakesAndLadders.TabIndex = 2;
            // 
            // lblStar3
            // 
            this.lblStar3.AutoSize = true;
            this.lblStar3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStar3.Location = new System.Drawing.Point(106, 88);
            this.lblStar3.Name = "lblStar3";
            this.lblStar3.Size = new System.Drawing.Size(12, 13);
            this.lblStar3.TabIndex = 14;
            this.lblStar3.Text = "*";
            // 
            // lblStar2
            // 
            this.lblStar2.AutoSize = true;
            this.lblStar2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStar2.Location = new System.Drawing.Point(106, 62);
            this.lblStar2.Name = "lblStar2";
            this.lblStar2.Size = new System.Drawing.Size(12, 13);
            this.lblStar2.TabIndex = 13;
            this.lblStar2.Text = "*";
            // 
            // lblStar1
            // 
            this.lblStar1.AutoSize = true;
            this.lblStar1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStar1.Location = new System.Drawing.Point(106, 37);
            this.lblStar1.Name = "lblStar1";
            this.lblStar1.Size = new System.Drawing.Size(12, 13);
            this.lblStar1.TabIndex = 12;
            this.lblStar1.Text = "*";
            // 
            // lblEucwSnakesAndLaddersComments
            // 
            this.lblEucwSnakesAndLaddersComments.AutoSize = true;
            this.lblEucwSnakesAndLaddersComments.Location = new System.Drawing.Point(297, 14);
            this.lblEucwSnakesAndLaddersComments.Name = "lblEucwSnakesAndLaddersComments";
            this.lblEucwSnakesAndLaddersComments.Size = new System.Drawing.Size(59, 13);
            this.lblEucwSnakesAndLaddersComments.TabIndex = 11;
            this.lblEucwSnakesAndLaddersComments.Text = "Comments:";
            // 
            // lblSnakesAndLaddersEmail
            // 
            this.lblSnakesAndLaddersEmail.AutoSize = true;
            this.lblSnakesAndLaddersEmail.Location = new System.Drawing.Point(0, 85);
            this.lblSnakesAndLaddersEmail.Name = "lblSnakesAndLaddersEmail";
            this.lblSnakesAndLaddersEmail.Size = new System.Drawing.Size(86, 13);
            this.lblSnakesAndLaddersEmail.TabIndex = 6;
            this.lblSnakesAndLaddersEmail.Text = "Operator\'s Email:";
            // 
            // lblSnakesAndLaddersName
            // 
            this.lblSnakesAndLaddersName.AutoSize = true;
            this.lblSnakesAndLaddersName.Location = new System.Drawing.Point(0, 59);
            this.lblSnakesAndLaddersName.Name = "lblSnakesAndLaddersName";
            this.lblSnakesAndLaddersName.Size = new System.Drawing.Size(89, 13);
            this.lblSnakesAndLaddersName.TabIndex = 4;
            this.lblSnakesAndLaddersName.Text = "Operator\'s Name:";
            // 
            // lblEucwSnakesAndLaddersCallsigns
            // 
            this.lblEucwSnakesAndLaddersCallsigns.AutoSize = true;
            this.lblEucwSnakesAndLaddersCallsigns.Location = new System.Drawing.Point(0, 33);
            this.lblEucwSnakesAndLaddersCallsigns.Name = "lblEucwSnakesAndLaddersCallsigns";
            this.lblEucwSnakesAndLaddersCallsigns.Size = new System.Drawing.Size(106, 13);
            this.lblEucwSnakesAndLaddersCallsigns.TabIndex = 2;
            this.lblEucwSnakesAndLaddersCallsigns.Text = "Callsigns used on air:";
            // 
            // lblEucwSnakesAndLaddersPeriod
            // 
            this.lblEucwSnakesAndLaddersPeriod.AutoSize = true;
            this.lblEucwSnakesAndLaddersPeriod.Location = new System.Drawing.Point(0, 7);
            this.lblEucwSnakesAndLaddersPeriod.Name = "lblEucwSnakesAndLaddersPeriod";
            this.lblEucwSnakesAndLaddersPeriod.Size = new System.Drawing.Size(40, 13);
            this.lblEucwSnakesAndLaddersPeriod.TabIndex = 0;
            this.lblEucwSnakesAndLaddersPeriod.Text = "Period:";
            // 
            // pnlUserTextEucwQrsWeek
            // 
            this.pnlUserTextEucwQrsWeek.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlUserTextEucwQrsWeek.Controls.Add(this.pnlUserTextFists);
            this.pnlUserTextEucwQrsWeek.Controls.Add(this.cboEucwQrsWeekClub);
            this.pnlUserTextEucwQrsWeek.Controls.Add(this.cboEucwQrsWeekMostReadableMorse3);
            this.pnlUserTextEucwQrsWeek.Controls.Add(this.cboEucwQrsWeekMostReadableMorse2);
            this.pnlUserTextEucwQrsWeek.Controls.Add(this.cboEucwQrsWeekMostReadableMorse1);
            this.pnlUserTextEucwQrsWeek.Controls.Add(this.txtEucwQrsWeekEmail);
            this.pnlUserTextEucwQrsWeek.Controls.Add(this.cboEucwQrsWeekAwardPreference);
            this.pnlUserTextEucwQrsWeek.Controls.Add(this.cboEucwQrsWeekClass);
            this.pnlUserTextEucwQrsWeek.Controls.Add(this.txtEucwQrsWeekMemberNo);
            this.pnlUserTextEucwQrsWeek.Controls.Add(this.txtEucwQrsWeekQth);
            this.pnlUserTextEucwQrsWeek.Controls.Add(this.txtEucwQrsWeekAddress);
            this.pnlUserTextEucwQrsWeek.Controls.Add(this.txtEucwQrsWeekName);
            this.pnlUserTextEucwQrsWeek.Controls.Add(this.txtEucwQrsWeekStation);
            this.pnlUserTextEucwQrsWeek.Controls.Add(this.lblStar8);
            this.pnlUserTextEucwQrsWeek.Controls.Add(this.lblStar7);
            this.pnlUserTextEucwQrsWeek.Controls.Add(this.lblStar6);
            this.pnlUserTextEucwQrsWeek.Controls.Add(this.lblStar5);
            this.pnlUserTextEucwQrsWeek.Controls.Add(this.lblStar4);
            this.pnlUserTextEucwQrsWeek.Controls.Add(this.lblEucwQrsWeekComments);
            this.pnlUserTextEucwQrsWeek.Controls.Add(this.txtEucwQrsWeekComments);
            this.pnlUserTextEucwQrsWeek.Controls.Add(this.lblEucwQrsWeekEmail);
            this.pnlUserTextEucwQrsWeek.Controls.Add(this.lblEucwQrsWeekAwardPreference);
            this.pnlUserTextEucwQrsWeek.Controls.Add(this.lblEucwQrsWeekMostReadableMorse);
            this.pnlUserTextEucwQrsWeek.Controls.Add(this.lblEucwQrsWeekClass);
            this.pnlUserTextEucwQrsWeek.Controls.Add(this.lblEucwQrsWeekMemberNo);
            this.pnlUserTextEucwQrsWeek.Controls.Add(this.lblEucwQrsWeekClub);
            this.pnlUserTextEucwQrsWeek.Controls.Add(this.lblEucwQrsWeekQth);
            this.pnlUserTextEucwQrsWeek.Controls.Add(this.lblEucwQrsWeekAddress);
            this.pnlUserTextEucwQrsWeek.Controls.Add(this.lblEucwQrsWeekName);
            this.pnlUserTextEucwQrsWeek.Controls.Add(this.lblEucwQrsWeekStation);
            this.pnlUserTextEucwQrsWeek.Controls.Add(this.txtEucwQrsWeekYear);
            this.pnlUserTextEucwQrsWeek.Controls.Add(this.lblEucwQrsWeekYear);
            this.pnlUserTextEucwQrsWeek.Location = new System.Drawing.Point(12, 6);
            this.pnlUserTextEucwQrsWeek.Name = "pnlUserTextEucwQrsWeek";
            this.pnlUserTextEucwQrsWeek.Size = new System.Drawing.Size(396, 296);
            this.pnlUserTextEucwQrsWeek.TabIndex = 3;
            this.pnlUserTextEucwQrsWeek.VisibleChanged += new System.EventHandler(this.pnlUserTextEucwQrsWeek_VisibleChanged);
            // 
            // pnlUserTextFists
            // 
            this.pnlUserTextFists.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlUserTextFists.Controls.Add(this.lblFistsExtra);
            this.pnlUserTextFists.Controls.Add(this.txtFistsExtra);
            this.pnlUserTextFists.Controls.Add(this.txtFistsEmail);
            this.pnlUserTextFists.Controls.Add(this.txtFistsName);
            this.pnlUserTextFists.Controls.Add(this.txtFistsCallsign);
            this.pnlUserTextFists.Controls.Add(this.lblStar14);
            this.pnlUserTextFists.Controls.Add(this.lbllblStar14);
            this.pnlUserTextFists.Controls.Add(this.lblStar13);
            this.pnlUserTextFists.Controls.Add(this.lblFistsComments);
            this.pnlUserTextFists.Controls.Add(this.txtFistsComments);
            this.pnlUserTextFists.Controls.Add(this.lblFistsEmail);
            this.pnlUserTextFists.Controls.Add(this.lblFistsName);
            this.pnlUserTextFists.Controls.Add(this.lblFistsCallsign);
            this.pnlUserTextFists.Controls.Add(this.txtFistsDate);
            this.pnlUserTextFists.Controls.Add(this.lblFistsDate);
            this.pnlUserTextFists.Location = new System.Drawing.Point(34, 70);
            this.pnlUserTextFists.Name = "pnlUserTextFists";
            this.pnlUserTextFists.Size = new System.Drawing.Size(586, 227);
            this.pnlUserTextFists.TabIndex = 4;
            // 
            // lblFistsExtra
            // 
            this.lblFistsExtra.AutoSize = true;
            this.lblFistsExtra.Location = new System.Drawing.Point(291, 110);
            this.lblFistsExtra.Name = "lblFistsExtra";
            this.lblFistsExtra.Size = new System.Drawing.Size(34, 13);
            this.lblFistsExtra.TabIndex = 16;
            this.lblFistsExtra.Text = "Extra:";
            this.lblFistsExtra.Visible = false;
            // 
            // lblStar14
            // 
            this.lblStar14.AutoSize = true;
            this.lblStar14.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStar14.Location = new System.Drawing.Point(101, 88);
            this.lblStar14.Name = "lblStar14";
            this.lblStar14.Size = new System.Drawing.Size(12, 13);
            this.lblStar14.TabIndex = 14;
            this.lblStar14.Text = "*";
            // 
            // lbllblStar14
            // 
            this.lbllblStar14.AutoSize = true;
            this.lbllblStar14.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbllblStar14.Location = new System.Drawing.Point(101, 62);
            this.lbllblStar14.Name = "lbllblStar14";
            this.lbllblStar14.Size = new System.Drawing.Size(12, 13);
            this.lbllblStar14.TabIndex = 13;
            this.lbllblStar14.Text = "*";
            // 
            // lblStar13
            // 
            this.lblStar13.AutoSize = true;
            this.lblStar13.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStar13.Location = new System.Drawing.Point(101, 37);
            this.lblStar13.Name = "lblStar13";
            this.lblStar13.Size = new System.Drawing.Size(12, 13);
            this.lblStar13.TabIndex = 12;
            this.lblStar13.Text = "*";
            // 
            // lblFistsComments
            // 
            this.lblFistsComments.AutoSize = true;
            this.lblFistsComments.Location = new System.Drawing.Point(291, 14);
            this.lblFistsComments.Name = "lblFistsComments";
            this.lblFistsComments.Size = new System.Drawing.Size(59, 13);
            this.lblFistsComments.TabIndex = 11;
            this.lblFistsComments.Text = "Comments:";
            // 
            // lblFistsEmail
            // 
            this.lblFistsEmail.AutoSize = true;
            this.lblFistsEmail.Location = new System.Drawing.Point(0, 85);
            this.lblFistsEmail.Name = "lblFistsEmail";
            this.lblFistsEmail.Size = new System.Drawing.Size(35, 13);
            this.lblFistsEmail.TabIndex = 6;
            this.lblFistsEmail.Text = "Email:";
            // 
            // lblFistsName
            // 
            this.lblFistsName.AutoSize = true;
            this.lblFistsName.Location = new System.Drawing.Point(0, 59);
            this.lblFistsName.Name = "lblFistsName";
            this.lblFistsName.Size = new System.Drawing.Size(38, 13);
            this.lblFistsName.TabIndex = 4;
            this.lblFistsName.Text = "Name:";
            // 
            // lblFistsCallsign
            // 
            this.lblFistsCallsign.AutoSize = true;
            this.lblFistsCallsign.Location = new System.Drawing.Point(0, 33);
            this.lblFistsCallsign.Name = "lblFistsCallsign";
            this.lblFistsCallsign.Size = new System.Drawing.Size(46, 13);
            this.lblFistsCallsign.TabIndex = 2;
            this.lblFistsCallsign.Text = "Callsign:";
            // 
            // lblFistsDate
            // 
            this.lblFistsDate.AutoSize = true;
            this.lblFistsDate.Location = new System.Drawing.Point(0, 7);
            this.lblFistsDate.Name = "lblFistsDate";
            this.lblFistsDate.Size = new System.Drawing.Size(33, 13);
            this.lblFistsDate.TabIndex = 0;
            this.lblFistsDate.Text = "Date:";
            // 
            // lblStar8
            // 
            this.lblStar8.AutoSize = true;
            this.lblStar8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStar8.Location = new System.Drawing.Point(104, 279);
            this.lblStar8.Name = "lblStar8";
            this.lblStar8.Size = new System.Drawing.Size(12, 13);
            this.lblStar8.TabIndex = 27;
            this.lblStar8.Text = "*";
            // 
            // lblStar7
            // 
            this.lblStar7.AutoSize = true;
            this.lblStar7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStar7.Location = new System.Drawing.Point(104, 232);
            this.lblStar7.Name = "lblStar7";
            this.lblStar7.Size = new System.Drawing.Size(12, 13);
            this.lblStar7.TabIndex = 26;
            this.lblStar7.Text = "*";
            // 
            // lblStar6
            // 
            this.lblStar6.AutoSize = true;
            this.lblStar6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStar6.Location = new System.Drawing.Point(104, 79);
            this.lblStar6.Name = "lblStar6";
            this.lblStar6.Size = new System.Drawing.Size(12, 13);
            this.lblStar6.TabIndex = 25;
            this.lblStar6.Text = "*";
            // 
            // lblStar5
            // 
            this.lblStar5.AutoSize = true;
            this.lblStar5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStar5.Location = new System.Drawing.Point(104, 56);
            this.lblStar5.Name = "lblStar5";
            this.lblStar5.Size = new System.Drawing.Size(12, 13);
            this.lblStar5.TabIndex = 24;
            this.lblStar5.Text = "*";
            // 
            // lblStar4
            // 
            this.lblStar4.AutoSize = true;
            this.lblStar4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStar4.Location = new System.Drawing.Point(104, 33);
            this.lblStar4.Name = "lblStar4";
            this.lblStar4.Size = new System.Drawing.Size(12, 13);
            this.lblStar4.TabIndex = 15;
            this.lblStar4.Text = "*";
            // 
            // lblEucwQrsWeekComments
            // 
            this.lblEucwQrsWeekComments.AutoSize = true;
            this.lblEucwQrsWeekComments.Location = new System.Drawing.Point(292, 11);
            this.lblEucwQrsWeekComments.Name = "lblEucwQrsWeekComments";
            this.lblEucwQrsWeekComments.Size = new System.Drawing.Size(59, 13);
            this.lblEucwQrsWeekComments.TabIndex = 24;
            this.lblEucwQrsWeekComments.Text = "Comments:";
            // 
            // lblEucwQrsWeekEmail
            // 
            this.lblEucwQrsWeekEmail.AutoSize = true;
            this.lblEucwQrsWeekEmail.Location = new System.Drawing.Point(0, 99);
            this.lblEucwQrsWeekEmail.Name = "lblEucwQrsWeekEmail";
            this.lblEucwQrsWeekEmail.Size = new System.Drawing.Size(35, 13);
            this.lblEucwQrsWeekEmail.TabIndex = 8;
            this.lblEucwQrsWeekEmail.Text = "Email:";
            // 
            // lblEucwQrsWeekAwardPreference
            // 
            this.lblEucwQrsWeekAwardPreference.AutoSize = true;
            this.lblEucwQrsWeekAwardPreference.Location = new System.Drawing.Point(0, 276);
            this.lblEucwQrsWeekAwardPreference.Name = "lblEucwQrsWeekAwardPreference";
            this.lblEucwQrsWeekAwardPreference.Size = new System.Drawing.Size(95, 13);
            this.lblEucwQrsWeekAwardPreference.TabIndex = 22;
            this.lblEucwQrsWeekAwardPreference.Text = "Award Preference:";
            // 
            // lblEucwQrsWeekMostReadableMorse
            // 
            this.lblEucwQrsWeekMostReadableMorse.AutoSize = true;
            this.lblEucwQrsWeekMostReadableMorse.Location = new System.Drawing.Point(0, 252);
            this.lblEucwQrsWeekMostReadableMorse.Name = "lblEucwQrsWeekMostReadableMorse";
            this.lblEucwQrsWeekMostReadableMorse.Size = new System.Drawing.Size(114, 13);
            this.lblEucwQrsWeekMostReadableMorse.TabIndex = 18;
            this.lblEucwQrsWeekMostReadableMorse.Text = "Most Readable Morse:";
            // 
            // lblEucwQrsWeekClass
            // 
            this.lblEucwQrsWeekClass.AutoSize = true;
            this.lblEucwQrsWeekClass.Location = new System.Drawing.Point(0, 228);
            this.lblEucwQrsWeekClass.Name = "lblEucwQrsWeekClass";
            this.lblEucwQrsWeekClass.Size = new System.Drawing.Size(35, 13);
            this.lblEucwQrsWeekClass.TabIndex = 16;
            this.lblEucwQrsWeekClass.Text = "Class:";
            // 
            // lblEucwQrsWeekMemberNo
            // 
            this.lblEucwQrsWeekMemberNo.AutoSize = true;
            this.lblEucwQrsWeekMemberNo.Location = new System.Drawing.Point(0, 205);
            this.lblEucwQrsWeekMemberNo.Name = "lblEucwQrsWeekMemberNo";
            this.lblEucwQrsWeekMemberNo.Size = new System.Drawing.Size(112, 13);
            this.lblEucwQrsWeekMemberNo.TabIndex = 14;
            this.lblEucwQrsWeekMemberNo.Text = "Club Member Number:";
            // 
            // lblEucwQrsWeekClub
            // 
            this.lblEucwQrsWeekClub.AutoSize = true;
            this.lblEucwQrsWeekClub.Location = new System.Drawing.Point(0, 182);
            this.lblEucwQrsWeekClub.Name = "lblEucwQrsWeekClub";
            this.lblEucwQrsWeekClub.Size = new System.Drawing.Size(62, 13);
            this.lblEucwQrsWeekClub.TabIndex = 12;
            this.lblEucwQrsWeekClub.Text = "Club Name:";
            // 
            // lblEucwQrsWeekQth
            // 
            this.lblEucwQrsWeekQth.AutoSize = true;
            this.lblEucwQrsWeekQth.Location = new System.Drawing.Point(0, 76);
            this.lblEucwQrsWeekQth.Name = "lblEucwQrsWeekQth";
            this.lblEucwQrsWeekQth.Size = new System.Drawing.Size(33, 13);
            this.lblEucwQrsWeekQth.TabIndex = 6;
            this.lblEucwQrsWeekQth.Text = "QTH:";
            // 
            // lblEucwQrsWeekAddress
            // 
            this.lblEucwQrsWeekAddress.AutoSize = true;
            this.lblEucwQrsWeekAddress.Location = new System.Drawing.Point(0, 122);
            this.lblEucwQrsWeekAddress.Name = "lblEucwQrsWeekAddress";
            this.lblEucwQrsWeekAddress.Size = new System.Drawing.Size(72, 13);
            this.lblEucwQrsWeekAddress.TabIndex = 10;
            this.lblEucwQrsWeekAddress.Text = "Post Address:";
            // 
            // lblEucwQrsWeekName
            // 
            this.lblEucwQrsWeekName.AutoSize = true;
            this.lblEucwQrsWeekName.Location = new System.Drawing.Point(0, 53);
            this.lblEucwQrsWeekName.Name = "lblEucwQrsWeekName";
            this.lblEucwQrsWeekName.Size = new System.Drawing.Size(38, 13);
            this.lblEucwQrsWeekName.TabIndex = 4;
            this.lblEucwQrsWeekName.Text = "Name:";
            // 
            // lblEucwQrsWeekStation
            // 
            this.lblEucwQrsWeekStation.AutoSize = true;
            this.lblEucwQrsWeekStation.Location = new System.Drawing.Point(0, 30);
            this.lblEucwQrsWeekStation.Name = "lblEucwQrsWeekStation";
            this.lblEucwQrsWeekStation.Size = new System.Drawing.Size(43, 13);
            this.lblEucwQrsWeekStation.TabIndex = 2;
            this.lblEucwQrsWeekStation.Text = "Station:";
            // 
            // lblEucwQrsWeekYear
            // 
            this.lblEucwQrsWeekYear.AutoSize = true;
            this.lblEucwQrsWeekYear.Location = new System.Drawing.Point(0, 7);
            this.lblEucwQrsWeekYear.Name = "lblEucwQrsWeekYear";
            this.lblEucwQrsWeekYear.Size = new System.Drawing.Size(32, 13);
            this.lblEucwQrsWeekYear.TabIndex = 0;
            this.lblEucwQrsWeekYear.Text = "Year:";
            // 
            // pnlUserTextFistsAm
            // 
            this.pnlUserTextFistsAm.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlUserTextFistsAm.Controls.Add(this.lblStar18);
            this.pnlUserTextFistsAm.Controls.Add(this.txtFistsAmOperatorsCall);
            this.pnlUserTextFistsAm.Controls.Add(this.lblStar17);
            this.pnlUserTextFistsAm.Controls.Add(this.lblFistsAmOperatorsCall);
            this.pnlUserTextFistsAm.Controls.Add(this.lblStar16);
            this.pnlUserTextFistsAm.Controls.Add(this.txtFistsAmTypeOfKeyUsed);
            this.pnlUserTextFistsAm.Controls.Add(this.lblFistsAmTypeOfKeyUsed);
            this.pnlUserTextFistsAm.Controls.Add(this.lblStar15);
            this.pnlUserTextFistsAm.Controls.Add(this.lblStar12);
            this.pnlUserTextFistsAm.Controls.Add(this.txtFistsAmFistsNumber);
            this.pnlUserTextFistsAm.Controls.Add(this.lblFistsAmFistsNumber);
            this.pnlUserTextFistsAm.Controls.Add(this.txtFistsAmEmail);
            this.pnlUserTextFistsAm.Controls.Add(this.cboFistsAmClass);
            this.pnlUserTextFistsAm.Controls.Add(this.txtFistsAmClubFistsNumber);
            this.pnlUserTextFistsAm.Controls.Add(this.txtFistsAmClubName);
            this.pnlUserTextFistsAm.Controls.Add(this.txtFistsAmAddress);
            this.pnlUserTextFistsAm.Controls.Add(this.txtFistsAmOperatorsName);
            this.pnlUserTextFistsAm.Controls.Add(this.txtFistsAmCallUsedForThisEvent);
            this.pnlUserTextFistsAm.Controls.Add(this.lblStar9);
            this.pnlUserTextFistsAm.Controls.Add(this.lblStar10);
            this.pnlUserTextFistsAm.Controls.Add(this.lblStar11);
            this.pnlUserTextFistsAm.Controls.Add(this.lblFistsAmComments);
            this.pnlUserTextFistsAm.Controls.Add(this.txtFistsAmComments);
            this.pnlUserTextFistsAm.Controls.Add(this.lblFistsAmEmail);
            this.pnlUserTextFistsAm.Controls.Add(this.lblFistsAmClass);
            this.pnlUserTextFistsAm.Controls.Add(this.lblFistsAmClubFistsNumber);
            this.pnlUserTextFistsAm.Controls.Add(this.lblFistsAmClubName);
            this.pnlUserTextFistsAm.Controls.Add(this.lblFistsAmAddress);
            this.pnlUserTextFistsAm.Controls.Add(this.lblFistsAmOperatorsName);
            this.pnlUserTextFistsAm.Controls.Add(this.lblFistsAmCallUseForThisEvent);
            this.pnlUserTextFistsAm.Controls.Add(this.txtFistsAmDate);
            this.pnlUserTextFistsAm.Controls.Add(this.lblFistsAmDate);
            this.pnlUserTextFistsAm.Location = new System.Drawing.Point(398, 6);
            this.pnlUserTextFistsAm.Name = "pnlUserTextFistsAm";
            this.pnlUserTextFistsAm.Size = new System.Drawing.Size(341, 290);
            this.pnlUserTextFistsAm.TabIndex = 5;
            // 
            // lblStar18
            // 
            this.lblStar18.AutoSize = true;
            this.lblStar18.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStar18.Location = new System.Drawing.Point(100, 103);
            this.lblStar18.Name = "lblStar18";
            this.lblStar18.Size = new System.Drawing.Size(12, 13);
            this.lblStar18.TabIndex = 12;
            this.lblStar18.Text = "*";
            // 
            // lblStar17
            // 
            this.lblStar17.AutoSize = true;
            this.lblStar17.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStar17.Location = new System.Drawing.Point(100, 57);
            this.lblStar17.Name = "lblStar17";
            this.lblStar17.Size = new System.Drawing.Size(12, 13);
            this.lblStar17.TabIndex = 6;
            this.lblStar17.Text = "*";
            // 
            // lblFistsAmOperatorsCall
            // 
            this.lblFistsAmOperatorsCall.AutoSize = true;
            this.lblFistsAmOperatorsCall.Location = new System.Drawing.Point(0, 54);
            this.lblFistsAmOperatorsCall.Name = "lblFistsAmOperatorsCall";
            this.lblFistsAmOperatorsCall.Size = new System.Drawing.Size(78, 13);
            this.lblFistsAmOperatorsCall.TabIndex = 5;
            this.lblFistsAmOperatorsCall.Text = "Operator\'s Call:";
            // 
            // lblStar16
            // 
            this.lblStar16.AutoSize = true;
            this.lblStar16.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStar16.Location = new System.Drawing.Point(100, 209);
            this.lblStar16.Name = "lblStar16";
            this.lblStar16.Size = new System.Drawing.Size(12, 13);
            this.lblStar16.TabIndex = 21;
            this.lblStar16.Text = "*";
            // 
            // lblFistsAmTypeOfKeyUsed
            // 
            this.lblFistsAmTypeOfKeyUsed.AutoSize = true;
            this.lblFistsAmTypeOfKeyUsed.Location = new System.Drawing.Point(0, 206);
            this.lblFistsAmTypeOfKeyUsed.Name = "lblFistsAmTypeOfKeyUsed";
            this.lblFistsAmTypeOfKeyUsed.Size = new System.Drawing.Size(92, 13);
            this.lblFistsAmTypeOfKeyUsed.TabIndex = 20;
            this.lblFistsAmTypeOfKeyUsed.Text = "Type of Key Used";
            // 
            // lblStar15
            // 
            this.lblStar15.AutoSize = true;
            this.lblStar15.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStar15.Location = new System.Drawing.Point(100, 186);
            this.lblStar15.Name = "lblStar15";
            this.lblStar15.Size = new System.Drawing.Size(12, 13);
            this.lblStar15.TabIndex = 18;
            this.lblStar15.Text = "*";
            // 
            // lblStar12
            // 
            this.lblStar12.AutoSize = true;
            this.lblStar12.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStar12.Location = new System.Drawing.Point(100, 126);
            this.lblStar12.Name = "lblStar12";
            this.lblStar12.Size = new System.Drawing.Size(12, 13);
            this.lblStar12.TabIndex = 15;
            this.lblStar12.Text = "*";
            // 
            // lblFistsAmFistsNumber
            // 
            this.lblFistsAmFistsNumber.AutoSize = true;
            this.lblFistsAmFistsNumber.Location = new System.Drawing.Point(0, 94);
            this.lblFistsAmFistsNumber.Name = "lblFistsAmFistsNumber";
            this.lblFistsAmFistsNumber.Size = new System.Drawing.Size(89, 26);
            this.lblFistsAmFistsNumber.TabIndex = 11;
            this.lblFistsAmFistsNumber.Text = "FISTS Number or\r\nPower Used:";
            // 
            // lblStar9
            // 
            this.lblStar9.AutoSize = true;
            this.lblStar9.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStar9.Location = new System.Drawing.Point(100, 232);
            this.lblStar9.Name = "lblStar9";
            this.lblStar9.Size = new System.Drawing.Size(12, 13);
            this.lblStar9.TabIndex = 24;
            this.lblStar9.Text = "*";
            // 
            // lblStar10
            // 
            this.lblStar10.AutoSize = true;
            this.lblStar10.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStar10.Location = new System.Drawing.Point(100, 80);
            this.lblStar10.Name = "lblStar10";
            this.lblStar10.Size = new System.Drawing.Size(12, 13);
            this.lblStar10.TabIndex = 9;
            this.lblStar10.Text = "*";
            // 
            // lblStar11
            // 
            this.lblStar11.AutoSize = true;
            this.lblStar11.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStar11.Location = new System.Drawing.Point(100, 34);
            this.lblStar11.Name = "lblStar11";
            this.lblStar11.Size = new System.Drawing.Size(12, 13);
            this.lblStar11.TabIndex = 3;
            this.lblStar11.Text = "*";
            // 
            // lblFistsAmComments
            // 
            this.lblFistsAmComments.AutoSize = true;
            this.lblFistsAmComments.Location = new System.Drawing.Point(292, 12);
            this.lblFistsAmComments.Name = "lblFistsAmComments";
            this.lblFistsAmComments.Size = new System.Drawing.Size(59, 13);
            this.lblFistsAmComments.TabIndex = 30;
            this.lblFistsAmComments.Text = "Comments:";
            // 
            // lblFistsAmEmail
            // 
            this.lblFistsAmEmail.AutoSize = true;
            this.lblFistsAmEmail.Location = new System.Drawing.Point(0, 183);
            this.lblFistsAmEmail.Name = "lblFistsAmEmail";
            this.lblFistsAmEmail.Size = new System.Drawing.Size(35, 13);
            this.lblFistsAmEmail.TabIndex = 17;
            this.lblFistsAmEmail.Text = "Email:";
            // 
            // lblFistsAmClass
            // 
            this.lblFistsAmClass.AutoSize = true;
            this.lblFistsAmClass.Location = new System.Drawing.Point(0, 229);
            this.lblFistsAmClass.Name = "lblFistsAmClass";
            this.lblFistsAmClass.Size = new System.Drawing.Size(35, 13);
            this.lblFistsAmClass.TabIndex = 23;
            this.lblFistsAmClass.Text = "Class:";
            // 
            // lblFistsAmClubFistsNumber
            // 
            this.lblFistsAmClubFistsNumber.AutoSize = true;
            this.lblFistsAmClubFistsNumber.Location = new System.Drawing.Point(0, 276);
            this.lblFistsAmClubFistsNumber.Name = "lblFistsAmClubFistsNumber";
            this.lblFistsAmClubFistsNumber.Size = new System.Drawing.Size(104, 13);
            this.lblFistsAmClubFistsNumber.TabIndex = 28;
            this.lblFistsAmClubFistsNumber.Text = "Club FISTS Number:";
            this.lblFistsAmClubFistsNumber.Visible = false;
            // 
            // lblFistsAmClubName
            // 
            this.lblFistsAmClubName.AutoSize = true;
            this.lblFistsAmClubName.Location = new System.Drawing.Point(0, 253);
            this.lblFistsAmClubName.Name = "lblFistsAmClubName";
            this.lblFistsAmClubName.Size = new System.Drawing.Size(62, 13);
            this.lblFistsAmClubName.TabIndex = 26;
            this.lblFistsAmClubName.Text = "Club Name:";
            // 
            // lblFistsAmAddress
            // 
            this.lblFistsAmAddress.AutoSize = true;
            this.lblFistsAmAddress.Location = new System.Drawing.Point(0, 123);
            this.lblFistsAmAddress.Name = "lblFistsAmAddress";
            this.lblFistsAmAddress.Size = new System.Drawing.Size(48, 13);
            this.lblFistsAmAddress.TabIndex = 14;
            this.lblFistsAmAddress.Text = "Address:";
            // 
            // lblFistsAmOperatorsName
            // 
            this.lblFistsAmOperatorsName.AutoSize = true;
            this.lblFistsAmOperatorsName.Location = new System.Drawing.Point(0, 77);
            this.lblFistsAmOperatorsName.Name = "lblFistsAmOperatorsName";
            this.lblFistsAmOperatorsName.Size = new System.Drawing.Size(89, 13);
            this.lblFistsAmOperatorsName.TabIndex = 8;
            this.lblFistsAmOperatorsName.Text = "Operator\'s Name:";
            // 
            // lblFistsAmCallUseForThisEvent
            // 
            this.lblFistsAmCallUseForThisEvent.AutoSize = true;
            this.lblFistsAmCallUseForThisEvent.Location = new System.Drawing.Point(0, 26);
            this.lblFistsAmCallUseForThisEvent.Name = "lblFistsAmCallUseForThisEvent";
            this.lblFistsAmCallUseForThisEvent.Size = new System.Drawing.Size(84, 26);
            this.lblFistsAmCallUseForThisEvent.TabIndex = 2;
            this.lblFistsAmCallUseForThisEvent.Text = "Call used for this\r\nevent:";
            // 
            // lblFistsAmDate
            // 
            this.lblFistsAmDate.AutoSize = true;
            this.lblFistsAmDate.Location = new System.Drawing.Point(0, 7);
            this.lblFistsAmDate.Name = "lblFistsAmDate";
            this.lblFistsAmDate.Size = new System.Drawing.Size(33, 13);
            this.lblFistsAmDate.TabIndex = 0;
            this.lblFistsAmDate.Text = "Date:";
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            // 
            // lblPoints
            // 
            this.lblPoints.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblPoints.AutoSize = true;
            this.lblPoints.Location = new System.Drawing.Point(125, 381);
            this.lblPoints.Name = "lblPoints";
            this.lblPoints.Size = new System.Drawing.Size(39, 13);
            this.lblPoints.TabIndex = 20;
            this.lblPoints.Text = "Points:";
            this.lblPoints.Visible = false;
            // 
            // FistsActivitySubmitEntry
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(751, 420);
            this.Controls.Add(this.pnlUserText);
            this.Controls.Add(this.pnlQsoList);
            this.Controls.Add(this.pnlReport);
            this.Controls.Add(this.lblPoints);
            this.Controls.Add(this.lblStep);
            this.Controls.Add(this.lblActivityRules);
            this.Controls.Add(this.btnPrevious);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.lblNumberOfQsos);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MinimumSize = new System.Drawing.Size(610, 454);
            this.Name = "FistsActivitySubmitEntry";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FistsActivitySubmitEntry";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FistsActivitySubmitEntry_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FistsActivitySubmitEntry_FormClosed);
            this.Load += new System.EventHandler(this.FistsActivitySubmitEntry_Load);
            this.ResizeEnd += new System.EventHandler(this.FistsActivitySubmitEntry_ResizeEnd);
            this.LocationChanged += new System.EventHandler(this.FistsActivitySubmitEntry_LocationChanged);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FistsActivitySubmitEntry_KeyDown);
            this.pnlQsoList.ResumeLayout(false);
            this.cmsList.ResumeLayout(false);
            this.pnlReport.ResumeLayout(false);
            this.pnlReport.PerformLayout();
            this.pnlUserText.ResumeLayout(false);
            this.pnlUserTextEucwSnakesAndLadders.ResumeLayout(false);
            this.pnlUserTextEucwSnakesAndLadders.PerformLayout();
            this.pnlUserTextEucwQrsWeek.ResumeLayout(false);
            this.pnlUserTextEucwQrsWeek.PerformLayout();
            this.pnlUserTextFists.ResumeLayout(false);
            this.pnlUserTextFists.PerformLayout();
            this.pnlUserTextFistsAm.ResumeLayout(false);
            this.pnlUserTextFistsAm.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}

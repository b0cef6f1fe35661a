namespace QuavaVan {
    partial class UserSettingsLogging {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserSettingsLogging));
            this.gbBackup = new System.Windows.Forms.GroupBox();
            this.lblBackupDirectory = new System.Windows.Forms.Label();
            this.txtBackupDirectory = new System.Windows.Forms.TextBox();
            this.lblBackupExplanation = new System.Windows.Forms.LinkLabel();
            this.btnBackupChooseDirectory = new System.Windows.Forms.Button();
            this.fbdBackupFolder = new System.Windows.Forms.FolderBrowserDialog();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.rbLogQsoDefaultTimeLastLogged = new System.Windows.Forms.RadioButton();
            this.rbLogQsoDefaultTimeCurrent = new System.Windows.Forms.RadioButton();
            this.txtDefaultQslMsg = new System.Windows.Forms.TextBox();
            this.rbShowDistancesInMiles = new System.Windows.Forms.RadioButton();
            this.rbShowDistancesInKilometres = new System.Windows.Forms.RadioButton();
            this.cbChangeNameQTHFirstLetterToCap = new System.Windows.Forms.CheckBox();
            this.rbLogQsoDefaultTimeCurrentThenLastLogged = new System.Windows.Forms.RadioButton();
            this.cbPromptIfExportingAllQsos = new System.Windows.Forms.CheckBox();
            this.GbDxccConflicts = new System.Windows.Forms.GroupBox();
            this.RbDxccConflictsAsk = new System.Windows.Forms.RadioButton();
            this.RbDxccConflictsUseCallsignLookup = new System.Windows.Forms.RadioButton();
            this.RbDxccConflictsUsePreviousQso = new System.Windows.Forms.RadioButton();
            this.gbQsoDefaultTimes = new System.Windows.Forms.GroupBox();
            this.lblDefaultQslMsg = new System.Windows.Forms.Label();
            this.gbShowDistancesIn = new System.Windows.Forms.GroupBox();
            this.cboEqslSent = new System.Windows.Forms.ComboBox();
            this.lblEqslSentStatus = new System.Windows.Forms.Label();
            this.gbBackup.SuspendLayout();
            this.GbDxccConflicts.SuspendLayout();
            this.gbQsoDefaultTimes.SuspendLayout();
            this.gbShowDistancesIn.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbBackup
            // 
            this.gbBackup.Controls.Add(this.lblBackupDirectory);
            this.gbBackup.Controls.Add(this.txtBackupDirectory);
            this.gbBackup.Controls.Add(this.lblBackupExplanation);
            this.gbBackup.Controls.Add(this.btnBackupChooseDirectory);
            this.gbBackup.Location = new System.Drawing.Point(12, 295);
            this.gbBackup.Name = "gbBackup";
            this.gbBackup.Size = new System.Drawing.Size(508, 131);
            this.gbBackup.TabIndex = 9;
            this.gbBackup.TabStop = false;
            this.gbBackup.Text = "Backup";
            // 
            // lblBackupDirectory
            // 
            this.lblBackupDirectory.AutoSize = true;
            this.lblBackupDirectory.Location = new System.Drawing.Point(3, 78);
            this.lblBackupDirectory.Name = "lblBackupDirectory";
            this.lblBackupDirectory.Size = new System.Drawing.Size(79, 13);
            this.lblBackupDirectory.TabIndex = 5;
            this.lblBackupDirectory.Text = "Backup Folder:";
            // 
            // txtBackupDirectory
            // 
            this.txtBackupDirectory.Location = new System.Drawing.Point(101, 75);
            this.txtBackupDirectory.Name = "txtBackupDirectory";
            this.txtBackupDirectory.ReadOnly = true;
            this.txtBackupDirectory.Size = new System.Drawing.Size(401, 20);
            this.txtBackupDirectory.TabIndex = 0;
            this.toolTip.SetToolTip(this.txtBackupDirectory, "This shows the current folder that backup copies of the logbook database will be placed in.\r\nTo change it, click the \"Choose Folder\" button below.");
            // 
            // lblBackupExplanation
            // 
            this.lblBackupExplanation.LinkArea = new System.Windows.Forms.LinkArea(298, 7);
            this.lblBackupExplanation.Location = new System.Drawing.Point(3, 16);
            this.lblBackupExplanation.Name = "lblBackupExplanation";
            this.lblBackupExplanation.Size = new System.Drawing.Size(499, 56);
            this.lblBackupExplanation.TabIndex = 3;
            this.lblBackupExplanation.Text = resources.GetString("lblBackupExplanation.Text");
            this.lblBackupExplanation.UseCompatibleTextRendering = true;
            this.lblBackupExplanation.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblBackupExplanation_LinkClicked);
            // 
            // btnBackupChooseDirectory
            // 
            this.btnBackupChooseDirectory.Location = new System.Drawing.Point(6, 104);
            this.btnBackupChooseDirectory.Name = "btnBackupChooseDirectory";
            this.btnBackupChooseDirectory.Size = new System.Drawing.Size(92, 23);
            this.btnBackupChooseDirectory.TabIndex = 1;
            this.btnBackupChooseDirectory.Text = "Choose Folder";
            this.toolTip.SetToolTip(this.btnBackupChooseDirectory, "Change the folder that is used to contain backup copies of the logbook database.");
            this.btnBackupChooseDirectory.UseVisualStyleBackColor = true;
            this.btnBackupChooseDirectory.Click += new System.EventHandler(this.btnBackupChooseDirectory_Click);
            // 
            // fbdBackupFolder
            // 
            this.fbdBackupFolder.Description = "Choose a folder to keep backup copies of your logbook database file.";
            // 
            // toolTip
            // 
            this.toolTip.AutoPopDelay = 10000;
            this.toolTip.InitialDelay = 500;
            this.toolTip.ReshowDelay = 100;
            // 
            // rbLogQsoDefaultTimeLastLogged
            // 
            this.rbLogQsoDefaultTimeLastLogged.AutoSize = true;
            this.rbLogQsoDefaultTimeLastLogged.Location = new System.Drawing.Point(9, 53);
            this.rbLogQsoDefaultTimeLastLogged.Name = "rbLogQsoDefaultTimeLastLogged";
            this.rbLogQsoDefaultTimeLastLogged.Size = new System.Drawing.Size(178, 17);
            this.rbLogQsoDefaultTimeLastLogged.TabIndex = 1;
            this.rbLogQsoDefaultTimeLastLogged.Text = "Previous QSO\'s Date && End time";
            this.toolTip.SetToolTip(this.rbLogQsoDefaultTimeLastLogged, resources.GetString("rbLogQsoDefaultTimeLastLogged.ToolTip"));
            this.rbLogQsoDefaultTimeLastLogged.UseVisualStyleBackColor = true;
            this.rbLogQsoDefaultTimeLastLogged.CheckedChanged += new System.EventHandler(this.rbLogQsoDefaultTime_CheckedChanged);
            // 
            // rbLogQsoDefaultTimeCurrent
            // 
            this.rbLogQsoDefaultTimeCurrent.AutoSize = true;
            this.rbLogQsoDefaultTimeCurrent.Location = new System.Drawing.Point(9, 36);
            this.rbLogQsoDefaultTimeCurrent.Name = "rbLogQsoDefaultTimeCurrent";
            this.rbLogQsoDefaultTimeCurrent.Size = new System.Drawing.Size(114, 17);
            this.rbLogQsoDefaultTimeCurrent.TabIndex = 0;
            this.rbLogQsoDefaultTimeCurrent.Text = "Current date && time";
            this.toolTip.SetToolTip(this.rbLogQsoDefaultTimeCurrent, "When logging a batch of QSOs, set each QSO\'s default Date & Start time to the curr" +
        "ent date & time.\r\n\r\nThis is useful when logging QSOs as they occur, i.e. \'live\'.");
            this.rbLogQsoDefaultTimeCurrent.UseVisualStyleBackColor = true;
            this.rbLogQsoDefaultTimeCurrent.CheckedChanged += new System.EventHandler(this.rbLogQsoDefaultTime_CheckedChanged);
            // 
            // txtDefaultQslMsg
            // 
            this.txtDefaultQslMsg.Location = new System.Drawing.Point(97, 98);
            this.txtDefaultQslMsg.Name = "txtDefaultQslMsg";
            this.txtDefaultQslMsg.Size = new System.Drawing.Size(423, 20);
            this.txtDefaultQslMsg.TabIndex = 3;
            this.toolTip.SetToolTip(this.txtDefaultQslMsg, "This message is included as \"QSL Message\" when logging a new QSO.");
            this.txtDefaultQslMsg.TextChanged += new System.EventHandler(this.txtDefaultQslMsg_TextChanged);
            // 
            // rbShowDistancesInMiles
            // 
            this.rbShowDistancesInMiles.AutoSize = true;
            this.rbShowDistancesInMiles.Location = new System.Drawing.Point(9, 36);
            this.rbShowDistancesInMiles.Name = "rbShowDistancesInMiles";
            this.rbShowDistancesInMiles.Size = new System.Drawing.Size(49, 17);
            this.rbShowDistancesInMiles.TabIndex = 1;
            this.rbShowDistancesInMiles.Text = "Miles";
            this.toolTip.SetToolTip(this.rbShowDistancesInMiles, "Show distances between locators in miles.");
            this.rbShowDistancesInMiles.UseVisualStyleBackColor = true;
            // 
            // rbShowDistancesInKilometres
            // 
            this.rbShowDistancesInKilometres.AutoSize = true;
            this.rbShowDistancesInKilometres.Checked = true;
            this.rbShowDistancesInKilometres.Location = new System.Drawing.Point(9, 19);
            this.rbShowDistancesInKilometres.Name = "rbShowDistancesInKilometres";
            this.rbShowDistancesInKilometres.Size = new System.Drawing.Size(73, 17);
            this.rbShowDistancesInKilometres.TabIndex = 0;
            this.rbShowDistancesInKilometres.TabStop = true;
            this.rbShowDistancesInKilometres.Text = "Kilometres";
            this.toolTip.SetToolTip(this.rbShowDistancesInKilometres, "Show distances between locators in kilometres.");
            this.rbShowDistancesInKilometres.UseVisualStyleBackColor = true;
            this.rbShowDistancesInKilometres.CheckedChanged += new System.EventHandler(this.rbShowDistanceIn_CheckedChanged);
            // 
            // cbChangeNameQTHFirstLetterToCap
            // 
            this.cbChangeNameQTHFirstLetterToCap.AutoSize = true;
            this.cbChangeNameQTHFirstLetterToCap.Location = new System.Drawing.Point(12, 182);
            this.cbChangeNameQTHFirstLetterToCap.Name = "cbChangeNameQTHFirstLetterToCap";
            this.cbChangeNameQTHFirstLetterToCap.Size = new System.Drawing.Size(331, 17);
            this.cbChangeNameQTHFirstLetterToCap.TabIndex = 7;
            this.cbChangeNameQTHFirstLetterToCap.Text = "Change the first letter of Name and QTH to a capital when typing";
            this.toolTip.SetToolTip(this.cbChangeNameQTHFirstLetterToCap, "When typing in the Name and QTH boxes, change the first letter to a capital");
            this.cbChangeNameQTHFirstLetterToCap.UseVisualStyleBackColor = true;
            this.cbChangeNameQTHFirstLetterToCap.CheckedChanged += new System.EventHandler(this.cbChangeNameQTHFirstLetterToCap_CheckedChanged);
            // 
            // rbLogQsoDefaultTimeCurrentThenLastLogged
            // 
            this.rbLogQsoDefaultTimeCurrentThenLastLogged.AutoSize = true;
            this.rbLogQsoDefaultTimeCurrentThenLastLogged.Checked = true;
            this.rbLogQsoDefaultTimeCurrentThenLastLogged.Location = new System.Drawing.Point(9, 19);
            this.rbLogQsoDefaultTimeCurrentThenLastLogged.Name = "rbLogQsoDefaultTimeCurrentThenLastLogged";
            this.rbLogQsoDefaultTimeCurrentThenLastLogged.Size = new System.Drawing.Size(344, 17);
            this.rbLogQsoDefaultTimeCurrentThenLastLogged.TabIndex = 2;
            this.rbLogQsoDefaultTimeCurrentThenLastLogged.TabStop = true;
            this.rbLogQsoDefaultTimeCurrentThenLastLogged.Text = "Current date && time (first QSO) then previous QSO\'s Date && End time";
            this.toolTip.SetToolTip(this.rbLogQsoDefaultTimeCurrentThenLastLogged, resources.GetString("rbLogQsoDefaultTimeCurrentThenLastLogged.ToolTip"));
            this.rbLogQsoDefaultTimeCurrentThenLastLogged.UseVisualStyleBackColor = true;
            // 
            // cbPromptIfExportingAllQsos
            // 
            this.cbPromptIfExportingAllQsos.AutoSize = true;
            this.cbPromptIfExportingAllQsos.Checked = true;
            this.cbPromptIfExportingAllQsos.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbPromptIfExportingAllQsos.Location = new System.Drawing.Point(12, 158);
            this.cbPromptIfExportingAllQsos.Name = "cbPromptIfExportingAllQsos";
            this.cbPromptIfExportingAllQsos.Size = new System.Drawing.Size(274, 17);
            this.cbPromptIfExportingAllQsos.TabIndex = 6;
            this.cbPromptIfExportingAllQsos.Text = "If exporting all QSOs, ask to confirm this is intentional";
            this.toolTip.SetToolTip(this.cbPromptIfExportingAllQsos, resources.GetString("cbPromptIfExportingAllQsos.ToolTip"));
            this.cbPromptIfExportingAllQsos.UseVisualStyleBackColor = true;
            this.cbPromptIfExportingAllQsos.CheckedChanged += new System.EventHandler(this.cbPromptIfExportingAllQsos_CheckedChanged);
            // 
            // GbDxccConflicts
            // 
            this.GbDxccConflicts.Controls.Add(this.RbDxccConflictsAsk);
            this.GbDxccConflicts.Controls.Add(this.RbDxccConflictsUseCallsignLookup);
            this.GbDxccConflicts.Controls.Add(this.RbDxccConflictsUsePreviousQso);
            this.GbDxccConflicts.Location = new System.Drawing.Point(12, 209);
            this.GbDxccConflicts.Name = "GbDxccConflicts";
            this.GbDxccConflicts.Size = new System.Drawing.Size(508, 80);
            this.GbDxccConflicts.TabIndex = 8;
            this.GbDxccConflicts.TabStop = false;
            this.GbDxccConflicts.Text = "When logging a repeat QSO with a conflicting Country:";
            this.toolTip.SetToolTip(this.GbDxccConflicts, resources.GetString("GbDxccConflicts.ToolTip"));
            // 
            // RbDxccConflictsAsk
            // 
            this.RbDxccConflictsAsk.AutoSize = true;
            this.RbDxccConflictsAsk.Location = new System.Drawing.Point(9, 55);
            this.RbDxccConflictsAsk.Name = "RbDxccConflictsAsk";
            this.RbDxccConflictsAsk.Size = new System.Drawing.Size(113, 17);
            this.RbDxccConflictsAsk.TabIndex = 5;
            this.RbDxccConflictsAsk.Text = "Ask which Country";
            this.toolTip.SetToolTip(this.RbDxccConflictsAsk, resources.GetString("RbDxccConflictsAsk.ToolTip"));
            this.RbDxccConflictsAsk.UseVisualStyleBackColor = true;
            this.RbDxccConflictsAsk.CheckedChanged += new System.EventHandler(this.RbDxccConflicts_CheckedChanged);
            // 
            // RbDxccConflictsUseCallsignLookup
            // 
            this.RbDxccConflictsUseCallsignLookup.AutoSize = true;
            this.RbDxccConflictsUseCallsignLookup.Location = new System.Drawing.Point(9, 37);
            this.RbDxccConflictsUseCallsignLookup.Name = "RbDxccConflictsUseCallsignLookup";
            this.RbDxccConflictsUseCallsignLookup.Size = new System.Drawing.Size(215, 17);
            this.RbDxccConflictsUseCallsignLookup.TabIndex = 4;
            this.RbDxccConflictsUseCallsignLookup.Text = "Use the Country from the callsign\'s prefix";
            this.toolTip.SetToolTip(this.RbDxccConflictsUseCallsignLookup, resources.GetString("RbDxccConflictsUseCallsignLookup.ToolTip"));
            this.RbDxccConflictsUseCallsignLookup.UseVisualStyleBackColor = true;
            this.RbDxccConflictsUseCallsignLookup.CheckedChanged += new System.EventHandler(this.RbDxccConflicts_CheckedChanged);
            // 
            // RbDxccConflictsUsePreviousQso
            // 
            this.RbDxccConflictsUsePreviousQso.AutoSize = true;
            this.RbDxccConflictsUsePreviousQso.Checked = true;
            this.RbDxccConflictsUsePreviousQso.Location = new System.Drawing.Point(9, 19);
            this.RbDxccConflictsUsePreviousQso.Name = "RbDxccConflictsUsePreviousQso";
            this.RbDxccConflictsUsePreviousQso.Size = new System.Drawing.Size(177, 17);
            this.RbDxccConflictsUsePreviousQso.TabIndex = 3;
            this.RbDxccConflictsUsePreviousQso.TabStop = true;
            this.RbDxccConflictsUsePreviousQso.Text = "Use the previous QSO\'s Country";
            this.toolTip.SetToolTip(this.RbDxccConflictsUsePreviousQso, resources.GetString("RbDxccConflictsUsePreviousQso.ToolTip"));
            this.RbDxccConflictsUsePreviousQso.UseVisualStyleBackColor = true;
            this.RbDxccConflictsUsePreviousQso.CheckedChanged += new System.EventHandler(this.RbDxccConflicts_CheckedChanged);
            // 
            // gbQsoDefaultTimes
            // 
            this.gbQsoDefaultTimes.Controls.Add(this.rbLogQsoDefaultTimeCurrentThenLastLogged);
            this.gbQsoDefaultTimes.Controls.Add(this.rbLogQsoDefaultTimeLastLogged);
            this.gbQsoDefaultTimes.Controls.Add(this.rbLogQsoDefaultTimeCurrent);
            this.gbQsoDefaultTimes.Location = new System.Drawing.Point(12, 12);
            this.gbQsoDefaultTimes.Name = "gbQsoDefaultTimes";
            this.gbQsoDefaultTimes.Size = new System.Drawing.Size(370, 76);
            this.gbQsoDefaultTimes.TabIndex = 0;
            this.gbQsoDefaultTimes.TabStop = false;
            this.gbQsoDefaultTimes.Text = "Log QSO Date && Start Time Defaults";
            // 
            // lblDefaultQslMsg
            // 
            this.lblDefaultQslMsg.AutoSize = true;
            this.lblDefaultQslMsg.Location = new System.Drawing.Point(9, 101);
            this.lblDefaultQslMsg.Name = "lblDefaultQslMsg";
            this.lblDefaultQslMsg.Size = new System.Drawing.Size(77, 13);
            this.lblDefaultQslMsg.TabIndex = 2;
            this.lblDefaultQslMsg.Text = "QSL Message:";
            // 
            // gbShowDistancesIn
            // 
            this.gbShowDistancesIn.Controls.Add(this.rbShowDistancesInMiles);
            this.gbShowDistancesIn.Controls.Add(this.rbShowDistancesInKilometres);
            this.gbShowDistancesIn.Location = new System.Drawing.Point(399, 12);
            this.gbShowDistancesIn.Name = "gbShowDistancesIn";
            this.gbShowDistancesIn.Size = new System.Drawing.Size(121, 76);
            this.gbShowDistancesIn.TabIndex = 1;
            this.gbShowDistancesIn.TabStop = false;
            this.gbShowDistancesIn.Text = "Show Distances in";
            // 
            // cboEqslSent
            // 
            this.cboEqslSent.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboEqslSent.FormattingEnabled = true;
            this.cboEqslSent.Location = new System.Drawing.Point(147, 129);
            this.cboEqslSent.Name = "cboEqslSent";
            this.cboEqslSent.Size = new System.Drawing.Size(204, 21);
            this.cboEqslSent.TabIndex = 5;
            this.cboEqslSent.SelectedIndexChanged += new System.EventHandler(this.cboEqslSent_SelectedIndexChanged);
            // 
            // lblEqslSentStatus
            // 
            this.lblEqslSentStatus.AutoSize = true;
            this.lblEqslSentStatus.Location = new System.Drawing.Point(9, 132);
            this.lblEqslSentStatus.Name = "lblEqslSentStatus";
            this.lblEqslSentStatus.Size = new System.Drawing.Size(132, 13);
            this.lblEqslSentStatus.TabIndex = 4;
            this.lblEqslSentStatus.Text = "Default eQSL Sent Status:";
            // 
            // UserSettingsLogging
            // 
            this.Controls.Add(this.GbDxccConflicts);
            this.Controls.Add(this.cbPromptIfExportingAllQsos);
            this.Controls.Add(this.lblEqslSentStatus);
            this.Controls.Add(this.cboEqslSent);
            this.Controls.Add(this.cbChangeNameQTHFirstLetterToCap);
            this.Controls.Add(this.gbShowDistancesIn);
            this.Controls.Add(this.txtDefaultQslMsg);
            this.Controls.Add(this.lblDefaultQslMsg);
            this.Controls.Add(this.gbQsoDefaultTimes);
            this.Controls.Add(this.gbBackup);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "UserSettingsLogging";
            this.Size = new System.Drawing.Size(535, 430);
            this.Load += new System.EventHandler(this.UserSettingsLogging_Load);
            this.gbBackup.ResumeLayout(false);
            this.gbBackup.PerformLayout();
            this.GbDxccConflicts.ResumeLayout(false);
            this.GbDxccConflicts.PerformLayout();
            this.gbQsoDefaultTimes.ResumeLayout(false);
            this.gbQsoDefaultTimes.PerformLayout();
            this.gbShowDistancesIn.ResumeLayout(false);
            this.gbShowDistancesIn.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox gbBackup;
        private System.Windows.Forms.Button btnBackupChooseDirectory;
        private System.Windows.Forms.TextBox txtBackupDirectory;
        private System.Windows.Forms.FolderBrowserDialog fbdBackupFolder;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.GroupBox gbQsoDefaultTimes;
        private System.Windows.Forms.RadioButton rbLogQsoDefaultTimeLastLogged;
        private System.Windows.Forms.RadioButton rbLogQsoDefaultTimeCurrent;
        private System.Windows.Forms.Label lblDefaultQslMsg;
        private System.Windows.Forms.TextBox txtDefaultQslMsg;
        private System.Windows.Forms.GroupBox gbShowDistancesIn;
        private System.Windows.Forms.RadioButton rbShowDistancesInMiles;
        private System.Windows.Forms.RadioButton rbShowDistancesInKilometres;
        private System.Windows.Forms.CheckBox cbChangeNameQTHFirstLetterToCap;
        private System.Windows.Forms.ComboBox cboEqslSent;
        private System.Windows.Forms.Label lblEqslSentStatus;
        private System.Windows.Forms.RadioButton rbLogQsoDefaultTimeCurrentThenLastLogged;
        private System.Windows.Forms.LinkLabel lblBackupExplanation;
        private System.Windows.Forms.CheckBox cbPromptIfExportingAllQsos;
        private System.Windows.Forms.Label lblBackupDirectory;
        private System.Windows.Forms.GroupBox GbDxccConflicts;
        private System.Windows.Forms.RadioButton RbDxccConflictsAsk;
        private System.Windows.Forms.RadioButton RbDxccConflictsUseCallsignLookup;
        private System.Windows.Forms.RadioButton RbDxccConflictsUsePreviousQso;
    }
}

namespace QuavaVan
{
    partial class FistsActivityCreateEntry
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FistsActivityCreateEntry));
            this.btnCopyToClipboard = new System.Windows.Forms.Button();
            this.btnSaveAsFile = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.lblInstructionsEmail = new System.Windows.Forms.LinkLabel();
            this.lblInstructionsWebPage = new System.Windows.Forms.LinkLabel();
            this.btnHelp = new System.Windows.Forms.Button();
            this.txtEntry = new System.Windows.Forms.TextBox();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.lblInstructionsCreateEntry = new System.Windows.Forms.Label();
            this.lblInstructionsTitle = new System.Windows.Forms.Label();
            this.lblPreview = new System.Windows.Forms.Label();
            this.lblInstructionsCallsignChecklist = new System.Windows.Forms.Label();
            this.lblInstructionsRsgbVhfContest = new System.Windows.Forms.Label();
            this.helpProvider = new System.Windows.Forms.HelpProvider();
            this.lblScoreNumber = new System.Windows.Forms.Label();
            this.lblQsosNumber = new System.Windows.Forms.Label();
            this.lblActivityRules = new System.Windows.Forms.LinkLabel();
            this.lblScore = new System.Windows.Forms.Label();
            this.lblQsos = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btnCopyToClipboard
            // 
            this.btnCopyToClipboard.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnCopyToClipboard.Location = new System.Drawing.Point(218, 433);
            this.btnCopyToClipboard.Name = "btnCopyToClipboard";
            this.btnCopyToClipboard.Size = new System.Drawing.Size(90, 35);
            this.btnCopyToClipboard.TabIndex = 1;
            this.btnCopyToClipboard.Text = "Copy All\r\nto Clipboard";
            this.toolTip.SetToolTip(this.btnCopyToClipboard, "Copy the entry to the clipboard.");
            this.btnCopyToClipboard.UseVisualStyleBackColor = true;
            this.btnCopyToClipboard.Click += new System.EventHandler(this.btnCopyToClipboard_Click);
            // 
            // btnSaveAsFile
            // 
            this.btnSaveAsFile.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnSaveAsFile.Location = new System.Drawing.Point(122, 433);
            this.btnSaveAsFile.Name = "btnSaveAsFile";
            this.btnSaveAsFile.Size = new System.Drawing.Size(90, 35);
            this.btnSaveAsFile.TabIndex = 0;
            this.btnSaveAsFile.Text = "Save as File";
            this.toolTip.SetToolTip(this.btnSaveAsFile, "Save the entry as a file.");
            this.btnSaveAsFile.UseVisualStyleBackColor = true;
            this.btnSaveAsFile.Click += new System.EventHandler(this.btnSaveAsFile_Click);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(314, 433);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(90, 35);
            this.btnClose.TabIndex = 2;
            this.btnClose.Text = "Close";
            this.toolTip.SetToolTip(this.btnClose, "Close this window.");
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // toolTip
            // 
            this.toolTip.AutoPopDelay = 10000;
            this.toolTip.InitialDelay = 500;
            this.toolTip.ReshowDelay = 100;
            // 
            // lblInstructionsEmail
            // 
            this.lblInstructionsEmail.AutoSize = true;
            this.lblInstructionsEmail.LinkArea = new System.Windows.Forms.LinkArea(98, 21);
            this.lblInstructionsEmail.Location = new System.Drawing.Point(12, 179);
            this.lblInstructionsEmail.Name = "lblInstructionsEmail";
            this.lblInstructionsEmail.Size = new System.Drawing.Size(400, 17);
            this.lblInstructionsEmail.TabIndex = 7;
            this.lblInstructionsEmail.Text = "[2]  Attach the entry file you created in step [1] to an email and send it to {email}";
            this.toolTip.SetToolTip(this.lblInstructionsEmail, "Click the link to send an email to {email}");
            this.lblInstructionsEmail.UseCompatibleTextRendering = true;
            this.lblInstructionsEmail.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblInstructionsEmail_LinkClicked);
            // 
            // lblInstructionsWebPage
            // 
            this.lblInstructionsWebPage.AutoSize = true;
            this.lblInstructionsWebPage.LinkArea = new System.Windows.Forms.LinkArea(24, 5);
            this.lblInstructionsWebPage.Location = new System.Drawing.Point(11, 79);
            this.lblInstructionsWebPage.Name = "lblInstructionsWebPage";
            this.lblInstructionsWebPage.Size = new System.Drawing.Size(407, 55);
            this.lblInstructionsWebPage.TabIndex = 6;
            this.lblInstructionsWebPage.TabStop = true;
            this.lblInstructionsWebPage.Text = resources.GetString("lblInstructionsWebPage.Text");
            this.toolTip.SetToolTip(this.lblInstructionsWebPage, "Click the link to open the {url} web page.");
            this.lblInstructionsWebPage.UseCompatibleTextRendering = true;
            this.lblInstructionsWebPage.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblInstructionsWebPage_LinkClicked);
            // 
            // btnHelp
            // 
            this.btnHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnHelp.Location = new System.Drawing.Point(453, 438);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(58, 24);
            this.btnHelp.TabIndex = 3;
            this.btnHelp.Text = "Help";
            this.toolTip.SetToolTip(this.btnHelp, "Show the help window.");
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // txtEntry
            // 
            this.txtEntry.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtEntry.HideSelection = false;
            this.txtEntry.Location = new System.Drawing.Point(14, 225);
            this.txtEntry.Multiline = true;
            this.txtEntry.Name = "txtEntry";
            this.txtEntry.ReadOnly = true;
            this.txtEntry.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtEntry.Size = new System.Drawing.Size(497, 194);
            this.txtEntry.TabIndex = 9;
            this.txtEntry.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtEntry_KeyDown);
            // 
            // lblInstructionsCreateEntry
            // 
            this.lblInstructionsCreateEntry.AutoSize = true;
            this.lblInstructionsCreateEntry.Location = new System.Drawing.Point(11, 52);
            this.lblInstructionsCreateEntry.Name = "lblInstructionsCreateEntry";
            this.lblInstructionsCreateEntry.Size = new System.Drawing.Size(373, 117);
            this.lblInstructionsCreateEntry.TabIndex = 3;
            this.lblInstructionsCreateEntry.Text = resources.GetString("lblInstructionsCreateEntry.Text");
            // 
            // lblInstructionsTitle
            // 
            this.lblInstructionsTitle.AutoSize = true;
            this.lblInstructionsTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblInstructionsTitle.Location = new System.Drawing.Point(10, 15);
            this.lblInstructionsTitle.Name = "lblInstructionsTitle";
            this.lblInstructionsTitle.Size = new System.Drawing.Size(185, 20);
            this.lblInstructionsTitle.TabIndex = 4;
            this.lblInstructionsTitle.Text = "Submitting Your Entry";
            this.lblInstructionsTitle.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblPreview
            // 
            this.lblPreview.AutoSize = true;
            this.lblPreview.Location = new System.Drawing.Point(11, 208);
            this.lblPreview.Name = "lblPreview";
            this.lblPreview.Size = new System.Drawing.Size(48, 13);
            this.lblPreview.TabIndex = 8;
            this.lblPreview.Text = "Preview:";
            // 
            // lblInstructionsCallsignChecklist
            // 
            this.lblInstructionsCallsignChecklist.AutoSize = true;
            this.lblInstructionsCallsignChecklist.Location = new System.Drawing.Point(11, 52);
            this.lblInstructionsCallsignChecklist.Name = "lblInstructionsCallsignChecklist";
            this.lblInstructionsCallsignChecklist.Size = new System.Drawing.Size(372, 143);
            this.lblInstructionsCallsignChecklist.TabIndex = 2;
            this.lblInstructionsCallsignChecklist.Text = resources.GetString("lblInstructionsCallsignChecklist.Text");
            // 
            // lblInstructionsRsgbVhfContest
            // 
            this.lblInstructionsRsgbVhfContest.AutoSize = true;
            this.lblInstructionsRsgbVhfContest.Location = new System.Drawing.Point(11, 52);
            this.lblInstructionsRsgbVhfContest.Name = "lblInstructionsRsgbVhfContest";
            this.lblInstructionsRsgbVhfContest.Size = new System.Drawing.Size(305, 13);
            this.lblInstructionsRsgbVhfContest.TabIndex = 5;
            this.lblInstructionsRsgbVhfContest.Text = "[1]  Click the \"Save as File\" button and save your entry in a file.";
            // 
            // lblScoreNumber
            // 
            this.lblScoreNumber.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblScoreNumber.AutoSize = true;
            this.lblScoreNumber.Location = new System.Drawing.Point(55, 443);
            this.lblScoreNumber.Name = "lblScoreNumber";
            this.lblScoreNumber.Size = new System.Drawing.Size(13, 13);
            this.lblScoreNumber.TabIndex = 14;
            this.lblScoreNumber.Text = "0";
            // 
            // lblQsosNumber
            // 
            this.lblQsosNumber.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblQsosNumber.AutoSize = true;
            this.lblQsosNumber.Location = new System.Drawing.Point(55, 425);
            this.lblQsosNumber.Name = "lblQsosNumber";
            this.lblQsosNumber.Size = new System.Drawing.Size(13, 13);
            this.lblQsosNumber.TabIndex = 13;
            this.lblQsosNumber.Text = "0";
            // 
            // lblActivityRules
            // 
            this.lblActivityRules.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblActivityRules.AutoSize = true;
            this.lblActivityRules.LinkArea = new System.Windows.Forms.LinkArea(0, 14);
            this.lblActivityRules.Location = new System.Drawing.Point(12, 460);
            this.lblActivityRules.Name = "lblActivityRules";
            this.lblActivityRules.Size = new System.Drawing.Size(71, 13);
            this.lblActivityRules.TabIndex = 12;
            this.lblActivityRules.TabStop = true;
            this.lblActivityRules.Text = "Activity Rules";
            this.lblActivityRules.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblActivityRules_LinkClicked);
            // 
            // lblScore
            // 
            this.lblScore.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblScore.AutoSize = true;
            this.lblScore.Location = new System.Drawing.Point(11, 443);
            this.lblScore.Name = "lblScore";
            this.lblScore.Size = new System.Drawing.Size(38, 13);
            this.lblScore.TabIndex = 11;
            this.lblScore.Text = "Score:";
            // 
            // lblQsos
            // 
            this.lblQsos.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblQsos.AutoSize = true;
            this.lblQsos.Location = new System.Drawing.Point(11, 425);
            this.lblQsos.Name = "lblQsos";
            this.lblQsos.Size = new System.Drawing.Size(38, 13);
            this.lblQsos.TabIndex = 10;
            this.lblQsos.Text = "QSOs:";
            // 
            // FistsActivityCreateEntry
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(526, 480);
            this.Controls.Add(this.lblInstructionsRsgbVhfContest);
            this.Controls.Add(this.lblInstructionsCreateEntry);
            this.Controls.Add(this.lblInstructionsWebPage);
            this.Controls.Add(this.lblInstructionsCallsignChecklist);
            this.Controls.Add(this.lblPreview);
            this.Controls.Add(this.lblInstructionsEmail);
            this.Controls.Add(this.lblInstructionsTitle);
            this.Controls.Add(this.txtEntry);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnSaveAsFile);
            this.Controls.Add(this.btnCopyToClipboard);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.lblScoreNumber);
            this.Controls.Add(this.lblQsosNumber);
            this.Controls.Add(this.lblActivityRules);
            this.Controls.Add(this.lblScore);
            this.Controls.Add(this.lblQsos);
            this.helpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "FistsActivityCreateEntry";
            this.helpProvider.SetShowHelp(this, true);
            this.Load += new System.EventHandler(this.FistsActivityCreateEntry_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FistsActivityCreateEntry_KeyDown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button btnCopyToClipboard;
        private System.Windows.Forms.Button btnSaveAsFile;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.TextBox txtEntry;
        private System.Windows.Forms.SaveFileDialog saveFileDialog;
        private System.Windows.Forms.LinkLabel lblInstructionsEmail;
        private System.Windows.Forms.Label lblInstructionsCreateEntry;
        private System.Windows.Forms.Label lblInstructionsTitle;
        private System.Windows.Forms.Label lblPreview;
        private System.Windows.Forms.Label lblInstructionsCallsignChecklist;
        private System.Windows.Forms.Label lblInstructionsRsgbVhfContest;
        private System.Windows.Forms.LinkLabel lblInstructionsWebPage;
        private System.Windows.Forms.HelpProvider helpProvider;
        private System.Windows.Forms.Button btnHelp;
        private System.Windows.Forms.Label lblScoreNumber;
        private System.Windows.Forms.Label lblQsosNumber;
        private System.Windows.Forms.LinkLabel lblActivityRules;
        private System.Windows.Forms.Label lblScore;
        private System.Windows.Forms.Label lblQsos;
    }
}

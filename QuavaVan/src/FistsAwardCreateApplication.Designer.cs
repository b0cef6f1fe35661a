namespace QuavaVan
{
	partial class FistsAwardCreateApplication
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if ( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FistsAwardCreateApplication));
			this.txtApplication = new System.Windows.Forms.TextBox();
			this.btnClose = new System.Windows.Forms.Button();
			this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
			this.btnSaveAs = new System.Windows.Forms.Button();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.txtCallsign = new System.Windows.Forms.TextBox();
			this.txtName = new System.Windows.Forms.TextBox();
			this.txtPostalAddress = new System.Windows.Forms.TextBox();
			this.txtMemberNo = new System.Windows.Forms.TextBox();
			this.txtEmailAddress = new System.Windows.Forms.TextBox();
			this.chkAgreeToRules = new System.Windows.Forms.CheckBox();
			this.lblInstructionsRules = new System.Windows.Forms.LinkLabel();
			this.lblInstructionsEmail = new System.Windows.Forms.LinkLabel();
			this.btnHelp = new System.Windows.Forms.Button();
			this.btnSubmit = new System.Windows.Forms.Button();
			this.txtEmailAddressConfirm = new System.Windows.Forms.TextBox();
			this.rbSendAwardByEmail = new System.Windows.Forms.RadioButton();
			this.rbSendAwardByPost = new System.Windows.Forms.RadioButton();
			this.lblCallsign = new System.Windows.Forms.Label();
			this.lblMemberNo = new System.Windows.Forms.Label();
			this.lblName = new System.Windows.Forms.Label();
			this.lblPostalAddress = new System.Windows.Forms.Label();
			this.lblEmailAddress = new System.Windows.Forms.Label();
			this.lblInstructionsTitle = new System.Windows.Forms.Label();
			this.lblInstructionsFields = new System.Windows.Forms.Label();
			this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
			this.lblApplication = new System.Windows.Forms.Label();
			this.helpProvider = new System.Windows.Forms.HelpProvider();
			this.pnlSendAwardBy = new System.Windows.Forms.Panel();
			this.lblSendAwardBy = new System.Windows.Forms.Label();
			this.lblEmailAddressConfirm = new System.Windows.Forms.Label();
			this.lblInstructionsPayment = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
			this.pnlSendAwardBy.SuspendLayout();
			this.SuspendLayout();
			// 
			// txtApplication
			// 
			this.txtApplication.Anchor = ( ( System.Windows.Forms.AnchorStyles ) ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
			| System.Windows.Forms.AnchorStyles.Right ) ) );
			this.txtApplication.Location = new System.Drawing.Point(334, 158);
			this.txtApplication.Multiline = true;
			this.txtApplication.Name = "txtApplication";
			this.txtApplication.ReadOnly = true;
			this.txtApplication.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtApplication.Size = new System.Drawing.Size(197, 139);
			this.txtApplication.TabIndex = 22;
			this.toolTip.SetToolTip(this.txtApplication, "Preview of the award application\'s contents.");
			this.txtApplication.Visible = false;
			this.txtApplication.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtApplication_KeyDown);
			// 
			// btnClose
			// 
			this.btnClose.Location = new System.Drawing.Point(318, 453);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(75, 23);
			this.btnClose.TabIndex = 25;
			this.btnClose.Text = "Close";
			this.toolTip.SetToolTip(this.btnClose, "Close this window.");
			this.btnClose.UseVisualStyleBackColor = true;
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// btnSaveAs
			// 
			this.btnSaveAs.Location = new System.Drawing.Point(236, 453);
			this.btnSaveAs.Name = "btnSaveAs";
			this.btnSaveAs.Size = new System.Drawing.Size(75, 23);
			this.btnSaveAs.TabIndex = 24;
			this.btnSaveAs.Text = "Save As...";
			this.toolTip.SetToolTip(this.btnSaveAs, "Choose a name for the file containing your application and save the file.\r\nYou c" +
					"an use this if you want to submit your application yourself by email.");
			this.btnSaveAs.UseVisualStyleBackColor = true;
			this.btnSaveAs.Click += new System.EventHandler(this.btnSaveAs_Click);
			// 
			// toolTip
			// 
			this.toolTip.AutoPopDelay = 10000;
			this.toolTip.InitialDelay = 500;
			this.toolTip.ReshowDelay = 100;
			// 
			// txtCallsign
			// 
			this.txtCallsign.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this.txtCallsign.Location = new System.Drawing.Point(128, 85);
			this.txtCallsign.Name = "txtCallsign";
			this.txtCallsign.Size = new System.Drawing.Size(86, 20);
			this.txtCallsign.TabIndex = 3;
			this.toolTip.SetToolTip(this.txtCallsign, "Please type in your callsign.");
			this.txtCallsign.Validating += new System.ComponentModel.CancelEventHandler(this.txtCallsign_Validating);
			// 
			// txtName
			// 
			this.txtName.Location = new System.Drawing.Point(128, 137);
			this.txtName.Name = "txtName";
			this.txtName.Size = new System.Drawing.Size(167, 20);
			this.txtName.TabIndex = 8;
			this.toolTip.SetToolTip(this.txtName, "Please type in your name.");
			this.txtName.Validating += new System.ComponentModel.CancelEventHandler(this.txtName_Validating);
			// 
			// txtPostalAddress
			// 
			this.txtPostalAddress.Location = new System.Drawing.Point(128, 163);
			this.txtPostalAddress.Multiline = true;
			this.txtPostalAddress.Name = "txtPostalAddress";
			this.txtPostalAddress.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtPostalAddress.Size = new System.Drawing.Size(167, 82);
			this.txtPostalAddress.TabIndex = 11;
			this.toolTip.SetToolTip(this.txtPostalAddress, "Please type in the postal address that you want your certificate sent to.");
			this.txtPostalAddress.Validating += new System.ComponentModel.CancelEventHandler(this.txtPostalAddress_Validating);
			// 
			// txtMemberNo
			// 
			this.txtMemberNo.Location = new System.Drawing.Point(128, 111);
			this.txtMemberNo.Name = "txtMemberNo";
			this.txtMemberNo.Size = new System.Drawing.Size(86, 20);
			this.txtMemberNo.TabIndex = 5;
			this.toolTip.SetToolTip(this.txtMemberNo, "If you have a FISTS member number, please type it in.");
			this.txtMemberNo.Validating += new System.ComponentModel.CancelEventHandler(this.txtMemberNo_Validating);
			// 
			// txtEmailAddress
			// 
			this.txtEmailAddress.CharacterCasing = System.Windows.Forms.CharacterCasing.Lower;
			this.txtEmailAddress.Location = new System.Drawing.Point(128, 251);
			this.txtEmailAddress.Name = "txtEmailAddress";
			this.txtEmailAddress.Size = new System.Drawing.Size(167, 20);
			this.txtEmailAddress.TabIndex = 14;
			this.toolTip.SetToolTip(this.txtEmailAddress, "If you have an email address, please type it in.");
			this.txtEmailAddress.Validating += new System.ComponentModel.CancelEventHandler(this.txtEmailAddress_Validating);
			// 
			// chkAgreeToRules
			// 
			this.chkAgreeToRules.AutoSize = true;
			this.chkAgreeToRules.Location = new System.Drawing.Point(8, 306);
			this.chkAgreeToRules.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
			this.chkAgreeToRules.Name = "chkAgreeToRules";
			this.chkAgreeToRules.Size = new System.Drawing.Size(92, 17);
			this.chkAgreeToRules.TabIndex = 17;
			this.chkAgreeToRules.Text = "I agree to the ";
			this.toolTip.SetToolTip(this.chkAgreeToRules, "Tick the box if you agree to the award\'s rules and your application conforms to " +
					"them.");
			this.chkAgreeToRules.UseVisualStyleBackColor = true;
			this.chkAgreeToRules.Validating += new System.ComponentModel.CancelEventHandler(this.chkAgreeToRules_Validating);
			// 
			// lblInstructionsRules
			// 
			this.lblInstructionsRules.AutoSize = true;
			this.lblInstructionsRules.LinkArea = new System.Windows.Forms.LinkArea(0, 13);
			this.lblInstructionsRules.Location = new System.Drawing.Point(124, 307);
			this.lblInstructionsRules.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
			this.lblInstructionsRules.Name = "lblInstructionsRules";
			this.lblInstructionsRules.Size = new System.Drawing.Size(74, 13);
			this.lblInstructionsRules.TabIndex = 18;
			this.lblInstructionsRules.TabStop = true;
			this.lblInstructionsRules.Text = "Award\'s Rules";
			this.toolTip.SetToolTip(this.lblInstructionsRules, "{tooltip}");
			this.lblInstructionsRules.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblInstructions_LinkClicked);
			// 
			// lblInstructionsEmail
			// 
			this.lblInstructionsEmail.AutoSize = true;
			this.lblInstructionsEmail.LinkArea = new System.Windows.Forms.LinkArea(225, 5);
			this.lblInstructionsEmail.Location = new System.Drawing.Point(5, 396);
			this.lblInstructionsEmail.Name = "lblInstructionsEmail";
			this.lblInstructionsEmail.Size = new System.Drawing.Size(475, 42);
			this.lblInstructionsEmail.TabIndex = 21;
			this.lblInstructionsEmail.TabStop = true;
			this.lblInstructionsEmail.Text = resources.GetString("lblInstructionsEmail.Text");
			this.toolTip.SetToolTip(this.lblInstructionsEmail, "{tooltip}");
			this.lblInstructionsEmail.UseCompatibleTextRendering = true;
			this.lblInstructionsEmail.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblInstructions_LinkClicked);
			// 
			// btnHelp
			// 
			this.btnHelp.Location = new System.Drawing.Point(473, 452);
			this.btnHelp.Name = "btnHelp";
			this.btnHelp.Size = new System.Drawing.Size(58, 24);
			this.btnHelp.TabIndex = 0;
			this.btnHelp.Text = "Help";
			this.toolTip.SetToolTip(this.btnHelp, "Show the help window.");
			this.btnHelp.UseVisualStyleBackColor = true;
			this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
			// 
			// btnSubmit
			// 
			this.btnSubmit.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( ( byte ) ( 0 ) ));
			this.btnSubmit.Location = new System.Drawing.Point(154, 446);
			this.btnSubmit.Name = "btnSubmit";
			this.btnSubmit.Size = new System.Drawing.Size(75, 35);
			this.btnSubmit.TabIndex = 23;
			this.btnSubmit.Text = "Submit";
			this.toolTip.SetToolTip(this.btnSubmit, "Submit your application to the FISTS Awards Manager.");
			this.btnSubmit.UseVisualStyleBackColor = true;
			this.btnSubmit.Click += new System.EventHandler(this.btnSubmit_Click);
			// 
			// txtEmailAddressConfirm
			// 
			this.txtEmailAddressConfirm.CharacterCasing = System.Windows.Forms.CharacterCasing.Lower;
			this.txtEmailAddressConfirm.Location = new System.Drawing.Point(128, 277);
			this.txtEmailAddressConfirm.Name = "txtEmailAddressConfirm";
			this.txtEmailAddressConfirm.Size = new System.Drawing.Size(167, 20);
			this.txtEmailAddressConfirm.TabIndex = 16;
			this.toolTip.SetToolTip(this.txtEmailAddressConfirm, "If you have an email address, please type it in.");
			this.txtEmailAddressConfirm.Validating += new System.ComponentModel.CancelEventHandler(this.txtEmailAddress_Validating);
			// 
			// rbSendAwardByEmail
			// 
			this.rbSendAwardByEmail.AutoSize = true;
			this.rbSendAwardByEmail.Location = new System.Drawing.Point(194, 6);
			this.rbSendAwardByEmail.Name = "rbSendAwardByEmail";
			this.rbSendAwardByEmail.Size = new System.Drawing.Size(80, 17);
			this.rbSendAwardByEmail.TabIndex = 2;
			this.rbSendAwardByEmail.TabStop = true;
			this.rbSendAwardByEmail.Text = "Email (PDF)";
			this.toolTip.SetToolTip(this.rbSendAwardByEmail, "Send award as a PDF file by email.");
			this.rbSendAwardByEmail.UseVisualStyleBackColor = true;
			this.rbSendAwardByEmail.CheckedChanged += new System.EventHandler(this.rbSendAwardBy_CheckChanged);
			this.rbSendAwardByEmail.Validating += new System.ComponentModel.CancelEventHandler(this.rbSendAwardBy_Validating);
			// 
			// rbSendAwardByPost
			// 
			this.rbSendAwardByPost.AutoSize = true;
			this.rbSendAwardByPost.Location = new System.Drawing.Point(127, 6);
			this.rbSendAwardByPost.Name = "rbSendAwardByPost";
			this.rbSendAwardByPost.Size = new System.Drawing.Size(46, 17);
			this.rbSendAwardByPost.TabIndex = 1;
			this.rbSendAwardByPost.TabStop = true;
			this.rbSendAwardByPost.Text = "Post";
			this.toolTip.SetToolTip(this.rbSendAwardByPost, "Send award through the post.");
			this.rbSendAwardByPost.UseVisualStyleBackColor = true;
			this.rbSendAwardByPost.CheckedChanged += new System.EventHandler(this.rbSendAwardBy_CheckChanged);
			this.rbSendAwardByPost.Validating += new System.ComponentModel.CancelEventHandler(this.rbSendAwardBy_Validating);
			// 
			// lblCallsign
			// 
			this.lblCallsign.AutoSize = true;
			this.lblCallsign.Location = new System.Drawing.Point(5, 88);
			this.lblCallsign.Name = "lblCallsign";
			this.lblCallsign.Size = new System.Drawing.Size(46, 13);
			this.lblCallsign.TabIndex = 2;
			this.lblCallsign.Text = "Callsign:";
			// 
			// lblMemberNo
			// 
			this.lblMemberNo.AutoSize = true;
			this.lblMemberNo.Location = new System.Drawing.Point(5, 114);
			this.lblMemberNo.Name = "lblMemberNo";
			this.lblMemberNo.Size = new System.Drawing.Size(121, 13);
			this.lblMemberNo.TabIndex = 4;
			this.lblMemberNo.Text = "FISTS Member Number:";
			// 
			// lblName
			// 
			this.lblName.AutoSize = true;
			this.lblName.Location = new System.Drawing.Point(5, 140);
			this.lblName.Name = "lblName";
			this.lblName.Size = new System.Drawing.Size(38, 13);
			this.lblName.TabIndex = 7;
			this.lblName.Text = "Name:";
			// 
			// lblPostalAddress
			// 
			this.lblPostalAddress.AutoSize = true;
			this.lblPostalAddress.Location = new System.Drawing.Point(5, 166);
			this.lblPostalAddress.Name = "lblPostalAddress";
			this.lblPostalAddress.Size = new System.Drawing.Size(80, 13);
			this.lblPostalAddress.TabIndex = 10;
			this.lblPostalAddress.Text = "Postal Address:";
			// 
			// lblEmailAddress
			// 
			this.lblEmailAddress.AutoSize = true;
			this.lblEmailAddress.Location = new System.Drawing.Point(5, 254);
			this.lblEmailAddress.Name = "lblEmailAddress";
			this.lblEmailAddress.Size = new System.Drawing.Size(79, 13);
			this.lblEmailAddress.TabIndex = 13;
			this.lblEmailAddress.Text = "Email Address::";
			// 
			// lblInstructionsTitle
			// 
			this.lblInstructionsTitle.AutoSize = true;
			this.lblInstructionsTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( ( byte ) ( 0 ) ));
			this.lblInstructionsTitle.Location = new System.Drawing.Point(207, 19);
			this.lblInstructionsTitle.Name = "lblInstructionsTitle";
			this.lblInstructionsTitle.Size = new System.Drawing.Size(135, 20);
			this.lblInstructionsTitle.TabIndex = 0;
			this.lblInstructionsTitle.Text = "Apply for Award";
			this.lblInstructionsTitle.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// lblInstructionsFields
			// 
			this.lblInstructionsFields.AutoSize = true;
			this.lblInstructionsFields.Location = new System.Drawing.Point(220, 114);
			this.lblInstructionsFields.Name = "lblInstructionsFields";
			this.lblInstructionsFields.Size = new System.Drawing.Size(150, 13);
			this.lblInstructionsFields.TabIndex = 6;
			this.lblInstructionsFields.Text = "(Leave blank if not a member.)";
			// 
			// errorProvider
			// 
			this.errorProvider.ContainerControl = this;
			// 
			// lblApplication
			// 
			this.lblApplication.AutoSize = true;
			this.lblApplication.Location = new System.Drawing.Point(331, 135);
			this.lblApplication.Name = "lblApplication";
			this.lblApplication.Size = new System.Drawing.Size(48, 13);
			this.lblApplication.TabIndex = 9;
			this.lblApplication.Text = "Preview:";
			this.lblApplication.Visible = false;
			// 
			// pnlSendAwardBy
			// 
			this.pnlSendAwardBy.Controls.Add(this.lblSendAwardBy);
			this.pnlSendAwardBy.Controls.Add(this.rbSendAwardByEmail);
			this.pnlSendAwardBy.Controls.Add(this.rbSendAwardByPost);
			this.pnlSendAwardBy.Location = new System.Drawing.Point(0, 55);
			this.pnlSendAwardBy.Name = "pnlSendAwardBy";
			this.pnlSendAwardBy.Size = new System.Drawing.Size(547, 26);
			this.pnlSendAwardBy.TabIndex = 1;
			// 
			// lblSendAwardBy
			// 
			this.lblSendAwardBy.AutoSize = true;
			this.lblSendAwardBy.Location = new System.Drawing.Point(5, 6);
			this.lblSendAwardBy.Name = "lblSendAwardBy";
			this.lblSendAwardBy.Size = new System.Drawing.Size(82, 13);
			this.lblSendAwardBy.TabIndex = 0;
			this.lblSendAwardBy.Text = "Send Award by:";
			// 
			// lblEmailAddressConfirm
			// 
			this.lblEmailAddressConfirm.AutoSize = true;
			this.lblEmailAddressConfirm.Location = new System.Drawing.Point(5, 280);
			this.lblEmailAddressConfirm.Name = "lblEmailAddressConfirm";
			this.lblEmailAddressConfirm.Size = new System.Drawing.Size(114, 13);
			this.lblEmailAddressConfirm.TabIndex = 15;
			this.lblEmailAddressConfirm.Text = "Confirm Email Address:";
			// 
			// lblInstructionsPayment
			// 
			this.lblInstructionsPayment.AutoSize = true;
			this.lblInstructionsPayment.Location = new System.Drawing.Point(5, 354);
			this.lblInstructionsPayment.Name = "lblInstructionsPayment";
			this.lblInstructionsPayment.Size = new System.Drawing.Size(499, 13);
			this.lblInstructionsPayment.TabIndex = 26;
			this.lblInstructionsPayment.Text = "FEES: Awards sent by email are free.  Awards sent by post are free to current memb" +
				"ers of FISTS Europe.";
			// 
			// FistsAwardCreateApplication
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(546, 489);
			this.Controls.Add(this.lblInstructionsPayment);
			this.Controls.Add(this.txtEmailAddressConfirm);
			this.Controls.Add(this.lblEmailAddressConfirm);
			this.Controls.Add(this.pnlSendAwardBy);
			this.Controls.Add(this.btnSubmit);
			this.Controls.Add(this.btnHelp);
			this.Controls.Add(this.lblApplication);
			this.Controls.Add(this.lblInstructionsEmail);
			this.Controls.Add(this.lblInstructionsFields);
			this.Controls.Add(this.chkAgreeToRules);
			this.Controls.Add(this.lblInstructionsRules);
			this.Controls.Add(this.lblInstructionsTitle);
			this.Controls.Add(this.txtEmailAddress);
			this.Controls.Add(this.lblEmailAddress);
			this.Controls.Add(this.lblPostalAddress);
			this.Controls.Add(this.lblName);
			this.Controls.Add(this.lblMemberNo);
			this.Controls.Add(this.lblCallsign);
			this.Controls.Add(this.txtMemberNo);
			this.Controls.Add(this.txtPostalAddress);
			this.Controls.Add(this.txtName);
			this.Controls.Add(this.txtCallsign);
			this.Controls.Add(this.btnSaveAs);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.txtApplication);
			this.helpProvider.SetHelpKeyword(this, "fistscreateawardapplicationdialog.htm");
			this.helpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
			this.Icon = ( ( System.Drawing.Icon ) ( resources.GetObject("$this.Icon") ) );
			this.KeyPreview = true;
			this.Name = "FistsAwardCreateApplication";
			this.helpProvider.SetShowHelp(this, true);
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Apply for Award";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FistsAwardCreateApplication_FormClosing);
			this.Load += new System.EventHandler(this.FistsAwardCreateApplication_Load);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FistsAwardCreateApplication_KeyDown);
			((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
			this.pnlSendAwardBy.ResumeLayout(false);
			this.pnlSendAwardBy.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		public System.Windows.Forms.TextBox txtApplication;
		public System.Windows.Forms.Button btnClose;
		public System.Windows.Forms.SaveFileDialog saveFileDialog;
		public System.Windows.Forms.ToolTip toolTip;
		public System.Windows.Forms.Button btnSaveAs;
		public System.Windows.Forms.TextBox txtCallsign;
		public System.Windows.Forms.TextBox txtName;
		public System.Windows.Forms.TextBox txtPostalAddress;
		public System.Windows.Forms.TextBox txtMemberNo;
		public System.Windows.Forms.Label lblCallsign;
		public System.Windows.Forms.Label lblMemberNo;
		public System.Windows.Forms.Label lblName;
		public System.Windows.Forms.Label lblPostalAddress;
		public System.Windows.Forms.Label lblEmailAddress;
		public System.Windows.Forms.TextBox txtEmailAddress;
		public System.Windows.Forms.Label lblInstructionsTitle;
		public System.Windows.Forms.LinkLabel lblInstructionsRules;
		public System.Windows.Forms.CheckBox chkAgreeToRules;
		public System.Windows.Forms.Label lblInstructionsFields;
		public System.Windows.Forms.LinkLabel lblInstructionsEmail;
		public System.Windows.Forms.ErrorProvider errorProvider;
		public System.Windows.Forms.Label lblApplication;
		public System.Windows.Forms.HelpProvider helpProvider;
		public System.Windows.Forms.Button btnHelp;
		public System.Windows.Forms.Button btnSubmit;
		private System.Windows.Forms.Panel pnlSendAwardBy;
		private System.Windows.Forms.Label lblSendAwardBy;
		private System.Windows.Forms.RadioButton rbSendAwardByEmail;
		private System.Windows.Forms.RadioButton rbSendAwardByPost;
		public System.Windows.Forms.TextBox txtEmailAddressConfirm;
		public System.Windows.Forms.Label lblEmailAddressConfirm;
		private System.Windows.Forms.Label lblInstructionsPayment;
	}
}

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.Services;
using System.Windows.Forms;

namespace QuavaVan
{
	public partial class NewFistsAmQso : System.Windows.Forms.Form
	{
		#region New QSO Controls

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NewFistsAmQso));
			this.lblCall = new System.Windows.Forms.Label();
			this.txtCall = new System.Windows.Forms.TextBox();
			this.lblFreq = new System.Windows.Forms.Label();
			this.txtRstRcvd = new System.Windows.Forms.TextBox();
			this.lblStart = new System.Windows.Forms.Label();
			this.txtName = new System.Windows.Forms.TextBox();
			this.lblEnd = new System.Windows.Forms.Label();
			this.txtQth = new System.Windows.Forms.TextBox();
			this.lblRstRcvd = new System.Windows.Forms.Label();
			this.txtFistsMemberNo = new System.Windows.Forms.TextBox();
			this.lblName = new System.Windows.Forms.Label();
			this.lblQth = new System.Windows.Forms.Label();
			this.lblFistsMemberNo = new System.Windows.Forms.Label();
			this.lblBand = new System.Windows.Forms.Label();
			this.cboBand = new System.Windows.Forms.ComboBox();
			this.dtpEndTime = new System.Windows.Forms.DateTimePicker();
			this.btnSetStartTime = new System.Windows.Forms.Button();
			this.btnSetEndTime = new System.Windows.Forms.Button();
			this.cboMode = new System.Windows.Forms.ComboBox();
			this.lblMode = new System.Windows.Forms.Label();
			this.lblRstSent = new System.Windows.Forms.Label();
			this.txtRstSent = new System.Windows.Forms.TextBox();
			this.lblFistsCcNo = new System.Windows.Forms.Label();
			this.txtFistsCcNo = new System.Windows.Forms.TextBox();
			this.txtAreaCode = new System.Windows.Forms.TextBox();
			this.lblAreaCode = new System.Windows.Forms.Label();
			this.txtAge = new System.Windows.Forms.TextBox();
			this.lblAge = new System.Windows.Forms.Label();
			this.btnSave = new System.Windows.Forms.Button();
			this.cboCountry = new System.Windows.Forms.ComboBox();
			this.lblCountry = new System.Windows.Forms.Label();
			this.btnSaveClose = new System.Windows.Forms.Button();
			this.btnClose = new System.Windows.Forms.Button();
			this.btnHelp = new System.Windows.Forms.Button();
			this.lblFreqMHz = new System.Windows.Forms.Label();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.txtFreq = new System.Windows.Forms.TextBox();
			this.txtComment = new System.Windows.Forms.TextBox();
			this.txtRxPwr = new System.Windows.Forms.TextBox();
			this.txtTxPwr = new System.Windows.Forms.TextBox();
			this.txtDxcc = new System.Windows.Forms.TextBox();
			this.lblLocator = new System.Windows.Forms.Label();
			this.txtGridSquare = new System.Windows.Forms.TextBox();
			this.txtStationCallsign = new System.Windows.Forms.TextBox();
			this.txtOperator = new System.Windows.Forms.TextBox();
			this.txtOwnerCallsign = new System.Windows.Forms.TextBox();
			this.txtMyDxcc = new System.Windows.Forms.TextBox();
			this.cboMyCountry = new System.Windows.Forms.ComboBox();
			this.txtSrxString = new System.Windows.Forms.TextBox();
			this.rbShowFieldsFists = new System.Windows.Forms.RadioButton();
			this.rbShowFieldsRsgbVhfContest = new System.Windows.Forms.RadioButton();
			this.rbShowFieldsMyStation = new System.Windows.Forms.RadioButton();
			this.txtEucwClubName = new System.Windows.Forms.TextBox();
			this.txtEucwClubMemberNo = new System.Windows.Forms.TextBox();
			this.lblMyGridSquare = new System.Windows.Forms.Label();
			this.txtMyGridSquare = new System.Windows.Forms.TextBox();
			this.txtStx = new System.Windows.Forms.TextBox();
			this.txtSrx = new System.Windows.Forms.TextBox();
			this.btnSetEndToStartTime = new System.Windows.Forms.Button();
			this.btnSetStartToEndTime = new System.Windows.Forms.Button();
			this.txtDuration = new System.Windows.Forms.TextBox();
			this.txtDistance = new System.Windows.Forms.TextBox();
			this.btnLookupFistsMemberNo = new System.Windows.Forms.Button();
			this.lblState = new System.Windows.Forms.Label();
			this.cboState = new System.Windows.Forms.ComboBox();
			this.cboFistsActivitiesInclusion = new System.Windows.Forms.ComboBox();
			this.cboFistsAwardsInclusion = new System.Windows.Forms.ComboBox();
			this.cboRsgbVhfContestsInclusion = new System.Windows.Forms.ComboBox();
			this.txtAlphaNumeric = new System.Windows.Forms.TextBox();
			this.cboQslSent = new System.Windows.Forms.ComboBox();
			this.cboQslRcvd = new System.Windows.Forms.ComboBox();
			this.rbShowFieldsQsl = new System.Windows.Forms.RadioButton();
			this.btnSetQslRDate = new System.Windows.Forms.Button();
			this.btnSetQslSDate = new System.Windows.Forms.Button();
			this.txtPrefix = new System.Windows.Forms.TextBox();
			this.txtCnty = new System.Windows.Forms.TextBox();
			this.cboQsoComplete = new System.Windows.Forms.ComboBox();
			this.txtQslMsg = new System.Windows.Forms.TextBox();
			this.txtMyRadio = new System.Windows.Forms.TextBox();
			this.txtMyAntenna = new System.Windows.Forms.TextBox();
			this.txtSOTARef = new System.Windows.Forms.TextBox();
			this.txtMySOTARef = new System.Windows.Forms.TextBox();
			this.rbShowFieldsSOTA = new System.Windows.Forms.RadioButton();
			this.btnSetEqslSDate = new System.Windows.Forms.Button();
			this.btnSetEqslRDate = new System.Windows.Forms.Button();
			this.cboEqslRcvd = new System.Windows.Forms.ComboBox();
			this.cboEqslSent = new System.Windows.Forms.ComboBox();
			this.rbShowFieldsEqsl = new System.Windows.Forms.RadioButton();
			this.btnSetClubLogUploadDate = new System.Windows.Forms.Button();
			this.cboClubLogUpload = new System.Windows.Forms.ComboBox();
			this.rbShowFieldsClubLog = new System.Windows.Forms.RadioButton();
			this.rbShowFieldsLotw = new System.Windows.Forms.RadioButton();
			this.btnSetLotwSDate = new System.Windows.Forms.Button();
			this.btnSetLotwRDate = new System.Windows.Forms.Button();
			this.cboLotwRcvd = new System.Windows.Forms.ComboBox();
			this.cboLotwSent = new System.Windows.Forms.ComboBox();
			this.lblEucwClubMemberNo = new System.Windows.Forms.Label();
			this.lblFistsAwardsInclusion = new System.Windows.Forms.Label();
			this.lblFistsActivitiesInclusion = new System.Windows.Forms.Label();
			this.lblRsgbVhfContestInclusion = new System.Windows.Forms.Label();
			this.lblComment = new System.Windows.Forms.Label();
			this.helpProvider = new System.Windows.Forms.HelpProvider();
			this.lblStar1 = new System.Windows.Forms.Label();
			this.lblStar2 = new System.Windows.Forms.Label();
			this.lblStar3 = new System.Windows.Forms.Label();
			this.lblStar4 = new System.Windows.Forms.Label();
			this.lblStar5 = new System.Windows.Forms.Label();
			this.lblStar6 = new System.Windows.Forms.Label();
			this.lblDxcc = new System.Windows.Forms.Label();
			this.lblTxPwr = new System.Windows.Forms.Label();
			this.lblRxPwr = new System.Windows.Forms.Label();
			this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
			this.grpFieldsFists = new System.Windows.Forms.GroupBox();
			this.lblPrefix = new System.Windows.Forms.Label();
			this.lblAlphaNumeric = new System.Windows.Forms.Label();
			this.lblEucwClubName = new System.Windows.Forms.Label();
			this.grpFieldsMyStation = new System.Windows.Forms.GroupBox();
			this.lblMyAntenna = new System.Windows.Forms.Label();
			this.lblMyRadio = new System.Windows.Forms.Label();
			this.lblMyDxcc = new System.Windows.Forms.Label();
			this.lblStationCallsign = new System.Windows.Forms.Label();
			this.lblMyCountry = new System.Windows.Forms.Label();
			this.lblOperator = new System.Windows.Forms.Label();
			this.lblOwnerCallsign = new System.Windows.Forms.Label();
			this.grpFieldsRsgbVhfContest = new System.Windows.Forms.GroupBox();
			this.lblSrxString = new System.Windows.Forms.Label();
			this.grpShowFields = new System.Windows.Forms.GroupBox();
			this.lblStx = new System.Windows.Forms.Label();
			this.lblSrx = new System.Windows.Forms.Label();
			this.lblDuration = new System.Windows.Forms.Label();
			this.lblDistance = new System.Windows.Forms.Label();
			this.grpFieldsQsl = new System.Windows.Forms.GroupBox();
			this.lblQslRDate = new System.Windows.Forms.Label();
			this.lblQslRcvd = new System.Windows.Forms.Label();
			this.lblQslSDate = new System.Windows.Forms.Label();
			this.lblQslSent = new System.Windows.Forms.Label();
			this.lblCnty = new System.Windows.Forms.Label();
			this.lblQsoComplete = new System.Windows.Forms.Label();
			this.lblQslMsg = new System.Windows.Forms.Label();
			this.grpFieldsSOTA = new System.Windows.Forms.GroupBox();
			this.lblSOTARef = new System.Windows.Forms.Label();
			this.lblMySOTARef = new System.Windows.Forms.Label();
			this.grpFieldsEqsl = new System.Windows.Forms.GroupBox();
			this.lblEqslRDate = new System.Windows.Forms.Label();
			this.lblEqslRcvd = new System.Windows.Forms.Label();
			this.lblEqslSDate = new System.Windows.Forms.Label();
			this.lblEqslSent = new System.Windows.Forms.Label();
			this.grpFieldsClubLog = new System.Windows.Forms.GroupBox();
			this.lblClubLogUploadDate = new System.Windows.Forms.Label();
			this.lblClubLogUpload = new System.Windows.Forms.Label();
			this.grpFieldsLotw = new System.Windows.Forms.GroupBox();
			this.lblLotwRDate = new System.Windows.Forms.Label();
			this.lblLotwRcvd = new System.Windows.Forms.Label();
			this.lblLotwSDate = new System.Windows.Forms.Label();
			this.lblLotwSent = new System.Windows.Forms.Label();
			this.toolStrip = new System.Windows.Forms.ToolStrip();
			this.tsBtnSave = new System.Windows.Forms.ToolStripButton();
			this.tsBtnSaveClose = new System.Windows.Forms.ToolStripButton();
			this.tsBtnHelp = new System.Windows.Forms.ToolStripButton();
			this.tsbBtnClose = new System.Windows.Forms.ToolStripButton();
			this.dtpLotwRDate = new QuavaVan.DateTimePicker2();
			this.dtpLotwSDate = new QuavaVan.DateTimePicker2();
			this.dtpClubLogUploadDate = new QuavaVan.DateTimePicker2();
			this.dtpEqslRDate = new QuavaVan.DateTimePicker2();
			this.dtpEqslSDate = new QuavaVan.DateTimePicker2();
			this.dtpQslRDate = new QuavaVan.DateTimePicker2();
			this.dtpQslSDate = new QuavaVan.DateTimePicker2();
			this.dtpStartTime = new QuavaVan.DateTimePicker2();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
			this.grpFieldsFists.SuspendLayout();
			this.grpFieldsMyStation.SuspendLayout();
			this.grpFieldsRsgbVhfContest.SuspendLayout();
			this.grpShowFields.SuspendLayout();
			this.grpFieldsQsl.SuspendLayout();
			this.grpFieldsSOTA.SuspendLayout();
			this.grpFieldsEqsl.SuspendLayout();
			this.grpFieldsClubLog.SuspendLayout();
			this.grpFieldsLotw.SuspendLayout();
			this.toolStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// lblCall
			// 
			this.lblCall.AutoSize = true;
			this.lblCall.CausesValidation = false;
			this.lblCall.Location = new System.Drawing.Point(12, 87);
			this.lblCall.Name = "lblCall";
			this.lblCall.Size = new System.Drawing.Size(46, 13);
			this.lblCall.TabIndex = 7;
			this.lblCall.Text = "Callsign:";
			// 
			// txtCall
			// 
			this.txtCall.CausesValidation = false;
			this.txtCall.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this.txtCall.Location = new System.Drawing.Point(75, 84);
			this.txtCall.MaxLength = 32;
			this.txtCall.Name = "txtCall";
			this.txtCall.Size = new System.Drawing.Size(100, 20);
			this.txtCall.TabIndex = 9;
			this.toolTip.SetToolTip(this.txtCall, resources.GetString("txtCall.ToolTip"));
			this.txtCall.TextChanged += new System.EventHandler(this.txtCall_TextChanged);
			this.txtCall.Leave += new System.EventHandler(this.txtCall_Leave);
			this.txtCall.Validating += new System.ComponentModel.CancelEventHandler(this.txtCall_Validating);
			// 
			// lblFreq
			// 
			this.lblFreq.AutoSize = true;
			this.lblFreq.CausesValidation = false;
			this.lblFreq.Location = new System.Drawing.Point(304, 78);
			this.lblFreq.Name = "lblFreq";
			this.lblFreq.Size = new System.Drawing.Size(60, 13);
			this.lblFreq.TabIndex = 25;
			this.lblFreq.Text = "Frequency:";
			// 
			// txtRstRcvd
			// 
			this.txtRstRcvd.CausesValidation = false;
			this.txtRstRcvd.Location = new System.Drawing.Point(75, 138);
			this.txtRstRcvd.MaxLength = 32;
			this.txtRstRcvd.Name = "txtRstRcvd";
			this.txtRstRcvd.Size = new System.Drawing.Size(47, 20);
			this.txtRstRcvd.TabIndex = 14;
			this.toolTip.SetToolTip(this.txtRstRcvd, "The received RS(T) report, e.g. 559\r\nIf required, add additional information after " +
        "the RS(T), e.g. 599+10dB");
			this.txtRstRcvd.TextChanged += new System.EventHandler(this.txtRstRcvd_TextChanged);
			this.txtRstRcvd.Validating += new System.ComponentModel.CancelEventHandler(this.txtRstRcvd_Validating);
			// 
			// lblStart
			// 
			this.lblStart.AutoSize = true;
			this.lblStart.CausesValidation = false;
			this.lblStart.Location = new System.Drawing.Point(12, 25);
			this.lblStart.Name = "lblStart";
			this.lblStart.Size = new System.Drawing.Size(63, 13);
			this.lblStart.TabIndex = 0;
			this.lblStart.Text = "Start (UTC):";
			// 
			// txtName
			// 
			this.txtName.CausesValidation = false;
			this.txtName.Location = new System.Drawing.Point(75, 192);
			this.txtName.MaxLength = 128;
			this.txtName.Name = "txtName";
			this.txtName.Size = new System.Drawing.Size(76, 20);
			this.txtName.TabIndex = 19;
			this.toolTip.SetToolTip(this.txtName, "The received station\'s name, e.g. Mary");
			this.txtName.TextChanged += new System.EventHandler(this.txtName_TextChanged);
			this.txtName.Validating += new System.ComponentModel.CancelEventHandler(this.txtName_Validating);
			// 
			// lblEnd
			// 
			this.lblEnd.AutoSize = true;
			this.lblEnd.CausesValidation = false;
			this.lblEnd.Location = new System.Drawing.Point(12, 61);
			this.lblEnd.Name = "lblEnd";
			this.lblEnd.Size = new System.Drawing.Size(60, 13);
			this.lblEnd.TabIndex = 4;
			this.lblEnd.Text = "End (UTC):";
			// 
			// txtQth
			// 
			this.txtQth.CausesValidation = false;
			this.txtQth.Location = new System.Drawing.Point(190, 192);
			this.txtQth.MaxLength = 64;
			this.txtQth.Name = "txtQth";
			this.txtQth.Size = new System.Drawing.Size(100, 20);
			this.txtQth.TabIndex = 20;
			this.toolTip.SetToolTip(this.txtQth, "The received station\'s location, typically a town or city.");
			this.txtQth.TextChanged += new System.EventHandler(this.txtQth_TextChanged);
			this.txtQth.Validating += new System.ComponentModel.CancelEventHandler(this.txtQth_Validating);
			// 
			// lblRstRcvd
			// 
			this.lblRstRcvd.AutoSize = true;
			this.lblRstRcvd.CausesValidation = false;
			this.lblRstRcvd.Location = new System.Drawing.Point(12, 141);
			this.lblRstRcvd.Name = "lblRstRcvd";
			this.lblRstRcvd.Size = new System.Drawing.Size(61, 13);
			this.lblRstRcvd.TabIndex = 9;
			this.lblRstRcvd.Text = "Rcvd RST:";
			// 
			// txtFistsMemberNo
			// 
			this.txtFistsMemberNo.CausesValidation = false;
			this.txtFistsMemberNo.Location = new System.Drawing.Point(76, 24);
			this.txtFistsMemberNo.MaxLength = 5;
			this.txtFistsMemberNo.Name = "txtFistsMemberNo";
			this.txtFistsMemberNo.Size = new System.Drawing.Size(62, 20);
			this.txtFistsMemberNo.TabIndex = 0;
			this.toolTip.SetToolTip(this.txtFistsMemberNo, "The received station\'s FISTS member number, e.g. 54321");
			this.txtFistsMemberNo.TextChanged += new System.EventHandler(this.txtFistsMemberNo_TextChanged);
			this.txtFistsMemberNo.Validating += new System.ComponentModel.CancelEventHandler(this.txtFistsMemberNo_Validating);
			// 
			// lblName
			// 
			this.lblName.AutoSize = true;
			this.lblName.CausesValidation = false;
			this.lblName.Location = new System.Drawing.Point(12, 195);
			this.lblName.Name = "lblName";
			this.lblName.Size = new System.Drawing.Size(38, 13);
			this.lblName.TabIndex = 13;
			this.lblName.Text = "Name:";
			// 
			// lblQth
			// 
			this.lblQth.AutoSize = true;
			this.lblQth.CausesValidation = false;
			this.lblQth.Location = new System.Drawing.Point(157, 195);
			this.lblQth.Name = "lblQth";
			this.lblQth.Size = new System.Drawing.Size(33, 13);
			this.lblQth.TabIndex = 15;
			this.lblQth.Text = "QTH:";
			// 
			// lblFistsMemberNo
			// 
			this.lblFistsMemberNo.AutoSize = true;
			this.lblFistsMemberNo.CausesValidation = false;
			this.lblFistsMemberNo.Location = new System.Drawing.Point(6, 27);
			this.lblFistsMemberNo.Name = "lblFistsMemberNo";
			this.lblFistsMemberNo.Size = new System.Drawing.Size(50, 13);
			this.lblFistsMemberNo.TabIndex = 7;
			this.lblFistsMemberNo.Text = "FISTS #:";
			// 
			// lblBand
			// 
			this.lblBand.AutoSize = true;
			this.lblBand.CausesValidation = false;
			this.lblBand.Location = new System.Drawing.Point(304, 57);
			this.lblBand.Name = "lblBand";
			this.lblBand.Size = new System.Drawing.Size(35, 13);
			this.lblBand.TabIndex = 23;
			this.lblBand.Text = "Band:";
			// 
			// cboBand
			// 
			this.cboBand.CausesValidation = false;
			this.cboBand.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboBand.FormattingEnabled = true;
			this.cboBand.Location = new System.Drawing.Point(377, 54);
			this.cboBand.Name = "cboBand";
			this.cboBand.Size = new System.Drawing.Size(100, 21);
			this.cboBand.TabIndex = 8;
			this.toolTip.SetToolTip(this.cboBand, "The transmit band, e.g. 20m.\r\nIf a Frequency (MHz) is typed in, the Band must agr" +
        "ee with the Frequency (MHz) set");
			this.cboBand.Validating += new System.ComponentModel.CancelEventHandler(this.cboBand_Validating);
			this.cboBand.SelectedIndexChanged += new System.EventHandler(this.cboBand_SelectedIndexChanged);
			// 
			// dtpEndTime
			// 
			this.dtpEndTime.CausesValidation = false;
			this.dtpEndTime.CustomFormat = "HH:mm:ss";
			this.dtpEndTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dtpEndTime.Location = new System.Drawing.Point(75, 57);
			this.dtpEndTime.Name = "dtpEndTime";
			this.dtpEndTime.ShowUpDown = true;
			this.dtpEndTime.Size = new System.Drawing.Size(74, 20);
			this.dtpEndTime.TabIndex = 5;
			this.toolTip.SetToolTip(this.dtpEndTime, "The QSO end time.");
			this.dtpEndTime.ValueChanged += new System.EventHandler(this.dtpEndTime_ValueChanged);
			this.dtpEndTime.Validating += new System.ComponentModel.CancelEventHandler(this.dtpEndTime_Validating);
			// 
			// btnSetStartTime
			// 
			this.btnSetStartTime.CausesValidation = false;
			this.btnSetStartTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnSetStartTime.Image = ((System.Drawing.Image)(resources.GetObject("btnSetStartTime.Image")));
			this.btnSetStartTime.Location = new System.Drawing.Point(237, 21);
			this.btnSetStartTime.Name = "btnSetStartTime";
			this.btnSetStartTime.Size = new System.Drawing.Size(19, 19);
			this.btnSetStartTime.TabIndex = 1;
			this.toolTip.SetToolTip(this.btnSetStartTime, "Set the QSO Start time and date to the current time and date.");
			this.btnSetStartTime.UseVisualStyleBackColor = true;
			this.btnSetStartTime.Click += new System.EventHandler(this.btnSetStartTime_Click);
			// 
			// btnSetEndTime
			// 
			this.btnSetEndTime.CausesValidation = false;
			this.btnSetEndTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnSetEndTime.Image = ((System.Drawing.Image)(resources.GetObject("btnSetEndTime.Image")));
			this.btnSetEndTime.Location = new System.Drawing.Point(155, 57);
			this.btnSetEndTime.Name = "btnSetEndTime";
			this.btnSetEndTime.Size = new System.Drawing.Size(19, 19);
			this.btnSetEndTime.TabIndex = 6;
			this.toolTip.SetToolTip(this.btnSetEndTime, "Set the QSO End time and date to the current time and date.");
			this.btnSetEndTime.UseVisualStyleBackColor = true;
			this.btnSetEndTime.Click += new System.EventHandler(this.btnSetEndTime_Click);
			// 
			// cboMode
			// 
			this.cboMode.CausesValidation = false;
			this.cboMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboMode.FormattingEnabled = true;
			this.cboMode.Location = new System.Drawing.Point(377, 22);
			this.cboMode.Name = "cboMode";
			this.cboMode.Size = new System.Drawing.Size(100, 21);
			this.cboMode.Sorted = true;
			this.cboMode.TabIndex = 2;
			this.toolTip.SetToolTip(this.cboMode, "The transmit mode, e.g. CW.");
			this.cboMode.Validating += new System.ComponentModel.CancelEventHandler(this.cboMode_Validating);
			this.cboMode.SelectedIndexChanged += new System.EventHandler(this.cboMode_SelectedIndexChanged);
			// 
			// lblMode
			// 
			this.lblMode.AutoSize = true;
			this.lblMode.CausesValidation = false;
			this.lblMode.Location = new System.Drawing.Point(304, 25);
			this.lblMode.Name = "lblMode";
			this.lblMode.Size = new System.Drawing.Size(37, 13);
			this.lblMode.TabIndex = 21;
			this.lblMode.Text = "Mode:";
			// 
			// lblRstSent
			// 
			this.lblRstSent.AutoSize = true;
			this.lblRstSent.CausesValidation = false;
			this.lblRstSent.Location = new System.Drawing.Point(12, 168);
			this.lblRstSent.Name = "lblRstSent";
			this.lblRstSent.Size = new System.Drawing.Size(57, 13);
			this.lblRstSent.TabIndex = 11;
			this.lblRstSent.Text = "Sent RST:";
			// 
			// txtRstSent
			// 
			this.txtRstSent.CausesValidation = false;
			this.txtRstSent.Location = new System.Drawing.Point(75, 165);
			this.txtRstSent.MaxLength = 32;
			this.txtRstSent.Name = "txtRstSent";
			this.txtRstSent.Size = new System.Drawing.Size(47, 20);
			this.txtRstSent.TabIndex = 17;
			this.toolTip.SetToolTip(this.txtRstSent, "The transmitted RS(T) report, e.g. 559\r\nIf required, add additional information af" +
        "ter the RS(T), e.g. 599+10dB");
			this.txtRstSent.TextChanged += new System.EventHandler(this.txtRstSent_TextChanged);
			this.txtRstSent.Validating += new System.ComponentModel.CancelEventHandler(this.txtRstSent_Validating);
			// 
			// lblFistsCcNo
			// 
			this.lblFistsCcNo.AutoSize = true;
			this.lblFistsCcNo.CausesValidation = false;
			this.lblFistsCcNo.Location = new System.Drawing.Point(6, 54);
			this.lblFistsCcNo.Name = "lblFistsCcNo";
			this.lblFistsCcNo.Size = new System.Drawing.Size(67, 13);
			this.lblFistsCcNo.TabIndex = 8;
			this.lblFistsCcNo.Text = "FISTS CC #:";
			// 
			// txtFistsCcNo
			// 
			this.txtFistsCcNo.CausesValidation = false;
			this.txtFistsCcNo.Location = new System.Drawing.Point(76, 51);
			this.txtFistsCcNo.MaxLength = 4;
			this.txtFistsCcNo.Name = "txtFistsCcNo";
			this.txtFistsCcNo.Size = new System.Drawing.Size(62, 20);
			this.txtFistsCcNo.TabIndex = 2;
			this.toolTip.SetToolTip(this.txtFistsCcNo, "The received station\'s FISTS Century Certificate (CC) number, e.g. 9876");
			this.txtFistsCcNo.TextChanged += new System.EventHandler(this.txtFistsCcNo_TextChanged);
			this.txtFistsCcNo.Validating += new System.ComponentModel.CancelEventHandler(this.txtFistsCcNo_Validating);
			// 
			// txtAreaCode
			// 
			this.txtAreaCode.CausesValidation = false;
			this.txtAreaCode.Location = new System.Drawing.Point(76, 78);
			this.txtAreaCode.MaxLength = 32;
			this.txtAreaCode.Name = "txtAreaCode";
			this.txtAreaCode.Size = new System.Drawing.Size(62, 20);
			this.txtAreaCode.TabIndex = 3;
			this.toolTip.SetToolTip(this.txtAreaCode, "The received station\'s telephone area code as a single number, e.g. 718");
			this.txtAreaCode.TextChanged += new System.EventHandler(this.txtAreaCode_TextChanged);
			this.txtAreaCode.Validating += new System.ComponentModel.CancelEventHandler(this.txtAreaCode_Validating);
			// 
			// lblAreaCode
			// 
			this.lblAreaCode.AutoSize = true;
			this.lblAreaCode.CausesValidation = false;
			this.lblAreaCode.Location = new System.Drawing.Point(6, 80);
			this.lblAreaCode.Name = "lblAreaCode";
			this.lblAreaCode.Size = new System.Drawing.Size(70, 13);
			this.lblAreaCode.TabIndex = 9;
			this.lblAreaCode.Text = "Area Code #:";
			// 
			// txtAge
			// 
			this.txtAge.CausesValidation = false;
			this.txtAge.Location = new System.Drawing.Point(243, 300);
			this.txtAge.MaxLength = 3;
			this.txtAge.Name = "txtAge";
			this.txtAge.Size = new System.Drawing.Size(47, 20);
			this.txtAge.TabIndex = 27;
			this.toolTip.SetToolTip(this.txtAge, "The age of the received station\'s operator as a whole number of years, e.g. 32");
			this.txtAge.TextChanged += new System.EventHandler(this.txtAge_TextChanged);
			this.txtAge.Validating += new System.ComponentModel.CancelEventHandler(this.txtAge_Validating);
			// 
			// lblAge
			// 
			this.lblAge.AutoSize = true;
			this.lblAge.CausesValidation = false;
			this.lblAge.Location = new System.Drawing.Point(204, 303);
			this.lblAge.Name = "lblAge";
			this.lblAge.Size = new System.Drawing.Size(29, 13);
			this.lblAge.TabIndex = 34;
			this.lblAge.Text = "Age:";
			// 
			// btnSave
			// 
			this.btnSave.Location = new System.Drawing.Point(116, 446);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new System.Drawing.Size(89, 23);
			this.btnSave.TabIndex = 35;
			this.btnSave.Text = "Save";
			this.toolTip.SetToolTip(this.btnSave, "Save the current QSO details, keeping the dialog open to log another QSO.");
			this.btnSave.UseVisualStyleBackColor = true;
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// cboCountry
			// 
			this.cboCountry.CausesValidation = false;
			this.cboCountry.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboCountry.FormattingEnabled = true;
			this.cboCountry.Location = new System.Drawing.Point(75, 111);
			this.cboCountry.Name = "cboCountry";
			this.cboCountry.Size = new System.Drawing.Size(214, 21);
			this.cboCountry.TabIndex = 12;
			this.toolTip.SetToolTip(this.cboCountry, "The received station\'s country.  The program will try to figure this out.\r\nIf you" +
        " don\'t agree with it, you can set the country yourself.");
			this.cboCountry.Validating += new System.ComponentModel.CancelEventHandler(this.cboCountry_Validating);
			this.cboCountry.SelectedIndexChanged += new System.EventHandler(this.cboCountry_SelectedIndexChanged);
			// 
			// lblCountry
			// 
			this.lblCountry.AutoSize = true;
			this.lblCountry.CausesValidation = false;
			this.lblCountry.Location = new System.Drawing.Point(12, 114);
			this.lblCountry.Name = "lblCountry";
			this.lblCountry.Size = new System.Drawing.Size(46, 13);
			this.lblCountry.TabIndex = 17;
			this.lblCountry.Text = "Country:";
			// 
			// btnSaveClose
			// 
			this.btnSaveClose.Location = new System.Drawing.Point(215, 446);
			this.btnSaveClose.Name = "btnSaveClose";
			this.btnSaveClose.Size = new System.Drawing.Size(89, 23);
			this.btnSaveClose.TabIndex = 36;
			this.btnSaveClose.Text = "Save && Close";
			this.toolTip.SetToolTip(this.btnSaveClose, "Save the current QSO details and close the dialog.");
			this.btnSaveClose.UseVisualStyleBackColor = true;
			this.btnSaveClose.Click += new System.EventHandler(this.btnSaveClose_Click);
			// 
			// btnClose
			// 
			this.btnClose.CausesValidation = false;
			this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnClose.Location = new System.Drawing.Point(314, 446);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(89, 23);
			this.btnClose.TabIndex = 37;
			this.btnClose.Text = "Close";
			this.toolTip.SetToolTip(this.btnClose, "Close the dialog.");
			this.btnClose.UseVisualStyleBackColor = true;
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// btnHelp
			// 
			this.btnHelp.CausesValidation = false;
			this.btnHelp.Location = new System.Drawing.Point(425, 446);
			this.btnHelp.Name = "btnHelp";
			this.btnHelp.Size = new System.Drawing.Size(50, 23);
			this.btnHelp.TabIndex = 38;
			this.btnHelp.Text = "Help";
			this.toolTip.SetToolTip(this.btnHelp, "Display help for this dialog.");
			this.btnHelp.UseVisualStyleBackColor = true;
			this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
			// 
			// lblFreqMHz
			// 
			this.lblFreqMHz.AutoSize = true;
			this.lblFreqMHz.CausesValidation = false;
			this.lblFreqMHz.Location = new System.Drawing.Point(304, 90);
			this.lblFreqMHz.Name = "lblFreqMHz";
			this.lblFreqMHz.Size = new System.Drawing.Size(35, 13);
			this.lblFreqMHz.TabIndex = 26;
			this.lblFreqMHz.Text = "(MHz)";
			// 
			// toolTip
			// 
			this.toolTip.AutoPopDelay = 10000;
			this.toolTip.InitialDelay = 500;
			this.toolTip.ReshowDelay = 100;
			// 
			// txtFreq
			// 
			this.txtFreq.CausesValidation = false;
			this.txtFreq.Location = new System.Drawing.Point(377, 84);
			this.txtFreq.Name = "txtFreq";
			this.txtFreq.Size = new System.Drawing.Size(83, 20);
			this.txtFreq.TabIndex = 11;
			this.txtFreq.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.toolTip.SetToolTip(this.txtFreq, "The transmit frequency in MHz with a single decimal point, e.g. 3.558\r\nIf this is" +
        " typed in, it must agree with the Band set.");
			this.txtFreq.TextChanged += new System.EventHandler(this.txtFreq_TextChanged);
			this.txtFreq.Validating += new System.ComponentModel.CancelEventHandler(this.txtFreq_Validating);
			// 
			// txtComment
			// 
			this.txtComment.CausesValidation = false;
			this.txtComment.Location = new System.Drawing.Point(75, 325);
			this.txtComment.Name = "txtComment";
			this.txtComment.ScrollBars = System.Windows.Forms.ScrollBars.Horizontal;
			this.txtComment.Size = new System.Drawing.Size(214, 20);
			this.txtComment.TabIndex = 28;
			this.toolTip.SetToolTip(this.txtComment, "Any comments you wish to make about the QSO.");
			this.txtComment.TextChanged += new System.EventHandler(this.txtComment_TextChanged);
			this.txtComment.Validating += new System.ComponentModel.CancelEventHandler(this.txtComment_Validating);
			// 
			// txtRxPwr
			// 
			this.txtRxPwr.CausesValidation = false;
			this.txtRxPwr.Location = new System.Drawing.Point(75, 300);
			this.txtRxPwr.Name = "txtRxPwr";
			this.txtRxPwr.Size = new System.Drawing.Size(76, 20);
			this.txtRxPwr.TabIndex = 26;
			this.toolTip.SetToolTip(this.txtRxPwr, "The power the received station used as a number of Watts, e.g. 2.5");
			this.txtRxPwr.TextChanged += new System.EventHandler(this.txtRxPwr_TextChanged);
			this.txtRxPwr.Validating += new System.ComponentModel.CancelEventHandler(this.txtRxPwr_Validating);
			// 
			// txtTxPwr
			// 
			this.txtTxPwr.CausesValidation = false;
			this.txtTxPwr.Location = new System.Drawing.Point(76, 185);
			this.txtTxPwr.Name = "txtTxPwr";
			this.helpProvider.SetShowHelp(this.txtTxPwr, false);
			this.txtTxPwr.Size = new System.Drawing.Size(60, 20);
			this.txtTxPwr.TabIndex = 6;
			this.toolTip.SetToolTip(this.txtTxPwr, "Your transmit power used as a number of Watts, e.g. 2.5");
			this.txtTxPwr.TextChanged += new System.EventHandler(this.txtTxPwr_TextChanged);
			this.txtTxPwr.Validating += new System.ComponentModel.CancelEventHandler(this.txtTxPwr_Validating);
			// 
			// txtDxcc
			// 
			this.txtDxcc.CausesValidation = false;
			this.txtDxcc.Location = new System.Drawing.Point(240, 84);
			this.txtDxcc.Name = "txtDxcc";
			this.txtDxcc.ReadOnly = true;
			this.txtDxcc.Size = new System.Drawing.Size(50, 20);
			this.txtDxcc.TabIndex = 10;
			this.txtDxcc.TabStop = false;
			this.toolTip.SetToolTip(this.txtDxcc, "The received station\'s country\'s DXCC number.\r\nTo change this, choose a different" +
        " item in the Country drop down list.");
			// 
			// lblLocator
			// 
			this.lblLocator.AutoSize = true;
			this.lblLocator.CausesValidation = false;
			this.lblLocator.Location = new System.Drawing.Point(12, 249);
			this.lblLocator.Name = "lblLocator";
			this.lblLocator.Size = new System.Drawing.Size(46, 13);
			this.lblLocator.TabIndex = 52;
			this.lblLocator.Text = "Locator:";
			this.toolTip.SetToolTip(this.lblLocator, "The received station\'s Maidenhead Locator, e.g. IO83WJ");
			// 
			// txtGridSquare
			// 
			this.txtGridSquare.CausesValidation = false;
			this.txtGridSquare.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this.txtGridSquare.Location = new System.Drawing.Point(75, 246);
			this.txtGridSquare.MaxLength = 8;
			this.txtGridSquare.Name = "txtGridSquare";
			this.txtGridSquare.Size = new System.Drawing.Size(69, 20);
			this.txtGridSquare.TabIndex = 23;
			this.toolTip.SetToolTip(this.txtGridSquare, "The received station\'s Maidenhead Locator, e.g. IO83WJ");
			this.txtGridSquare.TextChanged += new System.EventHandler(this.txtGridSquare_TextChanged);
			this.txtGridSquare.Validating += new System.ComponentModel.CancelEventHandler(this.txtGridSquare_Validating);
			// 
			// txtStationCallsign
			// 
			this.txtStationCallsign.CausesValidation = false;
			this.txtStationCallsign.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this.txtStationCallsign.Location = new System.Drawing.Point(76, 23);
			this.txtStationCallsign.MaxLength = 32;
			this.txtStationCallsign.Name = "txtStationCallsign";
			this.txtStationCallsign.Size = new System.Drawing.Size(122, 20);
			this.txtStationCallsign.TabIndex = 0;
			this.toolTip.SetToolTip(this.txtStationCallsign, "The callsign sent over the air from your station at the time of the QSO.\r\nThis sho" +
        "uld include any additional country prefix (e.g. M0/K6DF) and\r\nany suffix (e.g. K" +
        "6DF/P).");
			this.txtStationCallsign.TextChanged += new System.EventHandler(this.txtStationCallsign_TextChanged);
			this.txtStationCallsign.Validating += new System.ComponentModel.CancelEventHandler(this.txtStationCallsign_Validating);
			// 
			// txtOperator
			// 
			this.txtOperator.CausesValidation = false;
			this.txtOperator.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this.txtOperator.Location = new System.Drawing.Point(76, 77);
			this.txtOperator.MaxLength = 32;
			this.txtOperator.Name = "txtOperator";
			this.txtOperator.Size = new System.Drawing.Size(122, 20);
			this.txtOperator.TabIndex = 2;
			this.toolTip.SetToolTip(this.txtOperator, "The callsign belonging to the person who operated your station during the QSO.");
			this.txtOperator.TextChanged += new System.EventHandler(this.txtOperator_TextChanged);
			this.txtOperator.Validating += new System.ComponentModel.CancelEventHandler(this.txtOperator_Validating);
			// 
			// txtOwnerCallsign
			// 
			this.txtOwnerCallsign.CausesValidation = false;
			this.txtOwnerCallsign.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this.txtOwnerCallsign.Location = new System.Drawing.Point(76, 50);
			this.txtOwnerCallsign.MaxLength = 32;
			this.txtOwnerCallsign.Name = "txtOwnerCallsign";
			this.txtOwnerCallsign.Size = new System.Drawing.Size(122, 20);
			this.txtOwnerCallsign.TabIndex = 1;
			this.toolTip.SetToolTip(this.txtOwnerCallsign, "The callsign of the person who owned your station at the time of the QSO.");
			this.txtOwnerCallsign.TextChanged += new System.EventHandler(this.txtOwnerCallsign_TextChanged);
			this.txtOwnerCallsign.Validating += new System.ComponentModel.CancelEventHandler(this.txtOwnerCallsign_Validating);
			// 
			// txtMyDxcc
			// 
			this.txtMyDxcc.CausesValidation = false;
			this.txtMyDxcc.Location = new System.Drawing.Point(76, 131);
			this.txtMyDxcc.Name = "txtMyDxcc";
			this.txtMyDxcc.ReadOnly = true;
			this.txtMyDxcc.Size = new System.Drawing.Size(47, 20);
			this.txtMyDxcc.TabIndex = 4;
			this.txtMyDxcc.TabStop = false;
			this.toolTip.SetToolTip(this.txtMyDxcc, "The DXCC number of the country your station was in at the time of the QSO.\r\nTo cha" +
        "nge this, choose a different item in the My Country drop down list.");
			// 
			// cboMyCountry
			// 
			this.cboMyCountry.CausesValidation = false;
			this.cboMyCountry.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboMyCountry.FormattingEnabled = true;
			this.cboMyCountry.Location = new System.Drawing.Point(76, 104);
			this.cboMyCountry.Name = "cboMyCountry";
			this.cboMyCountry.Size = new System.Drawing.Size(122, 21);
			this.cboMyCountry.TabIndex = 3;
			this.toolTip.SetToolTip(this.cboMyCountry, "The country your station was in at the time of the QSO.  The program will try to" +
        " figure this out.\r\nIf you don\'t agree with it, you can set the country yourself" +
        ".");
			this.cboMyCountry.Validating += new System.ComponentModel.CancelEventHandler(this.cboMyCountry_Validating);
			this.cboMyCountry.SelectedIndexChanged += new System.EventHandler(this.cboMyCountry_SelectedIndexChanged);
			this.cboMyCountry.DropDown += new System.EventHandler(this.cboMyCountry_DropDown);
			// 
			// txtSrxString
			// 
			this.txtSrxString.CausesValidation = false;
			this.txtSrxString.Location = new System.Drawing.Point(232, 138);
			this.txtSrxString.MaxLength = 32;
			this.txtSrxString.Name = "txtSrxString";
			this.txtSrxString.Size = new System.Drawing.Size(57, 20);
			this.txtSrxString.TabIndex = 16;
			this.toolTip.SetToolTip(this.txtSrxString, "Additional received contest information.\r\nE.g. a two letter postcode in some RSG" +
        "B VHF Contests.");
			this.txtSrxString.TextChanged += new System.EventHandler(this.txtSrxString_TextChanged);
			this.txtSrxString.Validating += new System.ComponentModel.CancelEventHandler(this.txtSrxString_Validating);
			// 
			// rbShowFieldsFists
			// 
			this.rbShowFieldsFists.AutoSize = true;
			this.rbShowFieldsFists.CausesValidation = false;
			this.rbShowFieldsFists.Checked = true;
			this.rbShowFieldsFists.Location = new System.Drawing.Point(8, 17);
			this.rbShowFieldsFists.Name = "rbShowFieldsFists";
			this.rbShowFieldsFists.Size = new System.Drawing.Size(55, 17);
			this.rbShowFieldsFists.TabIndex = 0;
			this.rbShowFieldsFists.TabStop = true;
			this.rbShowFieldsFists.Text = "FISTS";
			this.toolTip.SetToolTip(this.rbShowFieldsFists, "Show additional fields for FISTS Awards and Activities");
			this.rbShowFieldsFists.UseVisualStyleBackColor = true;
			this.rbShowFieldsFists.CheckedChanged += new System.EventHandler(this.rbShowFields_CheckedChanged);
			// 
			// rbShowFieldsRsgbVhfContest
			// 
			this.rbShowFieldsRsgbVhfContest.AutoSize = true;
			this.rbShowFieldsRsgbVhfContest.CausesValidation = false;
			this.rbShowFieldsRsgbVhfContest.Location = new System.Drawing.Point(178, 53);
			this.rbShowFieldsRsgbVhfContest.Name = "rbShowFieldsRsgbVhfContest";
			this.rbShowFieldsRsgbVhfContest.Size = new System.Drawing.Size(145, 17);
			this.rbShowFieldsRsgbVhfContest.TabIndex = 7;
			this.rbShowFieldsRsgbVhfContest.Text = "RSGB VHF Contest fields";
			this.toolTip.SetToolTip(this.rbShowFieldsRsgbVhfContest, "Show additional fields for RSGB VHF Contests");
			this.rbShowFieldsRsgbVhfContest.UseVisualStyleBackColor = true;
			this.rbShowFieldsRsgbVhfContest.CheckedChanged += new System.EventHandler(this.rbShowFields_CheckedChanged);
			// 
			// rbShowFieldsMyStation
			// 
			this.rbShowFieldsMyStation.AutoSize = true;
			this.rbShowFieldsMyStation.CausesValidation = false;
			this.rbShowFieldsMyStation.Location = new System.Drawing.Point(8, 35);
			this.rbShowFieldsMyStation.Name = "rbShowFieldsMyStation";
			this.rbShowFieldsMyStation.Size = new System.Drawing.Size(75, 17);
			this.rbShowFieldsMyStation.TabIndex = 1;
			this.rbShowFieldsMyStation.Text = "My Station";
			this.toolTip.SetToolTip(this.rbShowFieldsMyStation, "Show additional fields for My Station");
			this.rbShowFieldsMyStation.UseVisualStyleBackColor = true;
			this.rbShowFieldsMyStation.CheckedChanged += new System.EventHandler(this.rbShowFields_CheckedChanged);
			// 
			// txtEucwClubName
			// 
			this.txtEucwClubName.CausesValidation = false;
			this.txtEucwClubName.Location = new System.Drawing.Point(76, 105);
			this.txtEucwClubName.MaxLength = 32;
			this.txtEucwClubName.Name = "txtEucwClubName";
			this.txtEucwClubName.Size = new System.Drawing.Size(62, 20);
			this.txtEucwClubName.TabIndex = 4;
			this.toolTip.SetToolTip(this.txtEucwClubName, "The name of the received station\'s EUCW club using letters and digits only, e.g. A" +
        "GCW");
			this.txtEucwClubName.TextChanged += new System.EventHandler(this.txtEucwClubName_TextChanged);
			this.txtEucwClubName.Validating += new System.ComponentModel.CancelEventHandler(this.txtEucwClubName_Validating);
			// 
			// txtEucwClubMemberNo
			// 
			this.txtEucwClubMemberNo.CausesValidation = false;
			this.txtEucwClubMemberNo.Location = new System.Drawing.Point(155, 105);
			this.txtEucwClubMemberNo.MaxLength = 5;
			this.txtEucwClubMemberNo.Name = "txtEucwClubMemberNo";
			this.txtEucwClubMemberNo.Size = new System.Drawing.Size(43, 20);
			this.txtEucwClubMemberNo.TabIndex = 5;
			this.toolTip.SetToolTip(this.txtEucwClubMemberNo, "The received station\'s member number of their EUCW club using letters and digits " +
        "only, e.g. 54321");
			this.txtEucwClubMemberNo.TextChanged += new System.EventHandler(this.txtEucwClubMemberNo_TextChanged);
			this.txtEucwClubMemberNo.Validating += new System.ComponentModel.CancelEventHandler(this.txtEucwClubMemberNo_Validating);
			// 
			// lblMyGridSquare
			// 
			this.lblMyGridSquare.AutoSize = true;
			this.lblMyGridSquare.CausesValidation = false;
			this.lblMyGridSquare.Location = new System.Drawing.Point(6, 161);
			this.lblMyGridSquare.Name = "lblMyGridSquare";
			this.lblMyGridSquare.Size = new System.Drawing.Size(63, 13);
			this.lblMyGridSquare.TabIndex = 12;
			this.lblMyGridSquare.Text = "My Locator:";
			this.toolTip.SetToolTip(this.lblMyGridSquare, "The received station\'s Maidenhead Locator, e.g. IO83WJ");
			// 
			// txtMyGridSquare
			// 
			this.txtMyGridSquare.CausesValidation = false;
			this.txtMyGridSquare.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this.txtMyGridSquare.Location = new System.Drawing.Point(76, 158);
			this.txtMyGridSquare.MaxLength = 8;
			this.txtMyGridSquare.Name = "txtMyGridSquare";
			this.txtMyGridSquare.Size = new System.Drawing.Size(69, 20);
			this.txtMyGridSquare.TabIndex = 5;
			this.toolTip.SetToolTip(this.txtMyGridSquare, "Your station\'s Maidenhead Locator at the time of the QSO, e.g. IO83WJ");
			this.txtMyGridSquare.TextChanged += new System.EventHandler(this.txtMyGridSquare_TextChanged);
			this.txtMyGridSquare.Validating += new System.ComponentModel.CancelEventHandler(this.txtMyGridSquare_Validating);
			// 
			// txtStx
			// 
			this.txtStx.CausesValidation = false;
			this.txtStx.Location = new System.Drawing.Point(145, 165);
			this.txtStx.Name = "txtStx";
			this.txtStx.Size = new System.Drawing.Size(47, 20);
			this.txtStx.TabIndex = 18;
			this.toolTip.SetToolTip(this.txtStx, "The transmitted contest serial number, e.g. 032");
			this.txtStx.TextChanged += new System.EventHandler(this.txtStx_TextChanged);
			this.txtStx.Validating += new System.ComponentModel.CancelEventHandler(this.txtStx_Validating);
			// 
			// txtSrx
			// 
			this.txtSrx.CausesValidation = false;
			this.txtSrx.Location = new System.Drawing.Point(145, 138);
			this.txtSrx.Name = "txtSrx";
			this.txtSrx.Size = new System.Drawing.Size(47, 20);
			this.txtSrx.TabIndex = 15;
			this.toolTip.SetToolTip(this.txtSrx, "The received contest serial number, e.g. 025");
			this.txtSrx.TextChanged += new System.EventHandler(this.txtSrx_TextChanged);
			this.txtSrx.Validating += new System.ComponentModel.CancelEventHandler(this.txtSrx_Validating);
			// 
			// btnSetEndToStartTime
			// 
			this.btnSetEndToStartTime.CausesValidation = false;
			this.btnSetEndToStartTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnSetEndToStartTime.Image = ((System.Drawing.Image)(resources.GetObject("btnSetEndToStartTime.Image")));
			this.btnSetEndToStartTime.Location = new System.Drawing.Point(81, 41);
			this.btnSetEndToStartTime.Name = "btnSetEndToStartTime";
			this.btnSetEndToStartTime.Size = new System.Drawing.Size(20, 16);
			this.btnSetEndToStartTime.TabIndex = 3;
			this.toolTip.SetToolTip(this.btnSetEndToStartTime, "Set the QSO End Time to the same time as the QSO Start Time.");
			this.btnSetEndToStartTime.UseVisualStyleBackColor = true;
			this.btnSetEndToStartTime.Click += new System.EventHandler(this.btnSetEndToStartTime_Click);
			// 
			// btnSetStartToEndTime
			// 
			this.btnSetStartToEndTime.CausesValidation = false;
			this.btnSetStartToEndTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnSetStartToEndTime.Image = ((System.Drawing.Image)(resources.GetObject("btnSetStartToEndTime.Image")));
			this.btnSetStartToEndTime.Location = new System.Drawing.Point(100, 41);
			this.btnSetStartToEndTime.Name = "btnSetStartToEndTime";
			this.btnSetStartToEndTime.Size = new System.Drawing.Size(20, 16);
			this.btnSetStartToEndTime.TabIndex = 4;
			this.toolTip.SetToolTip(this.btnSetStartToEndTime, "Set the QSO Start Time to the same time as the QSO End Time.");
			this.btnSetStartToEndTime.UseVisualStyleBackColor = true;
			this.btnSetStartToEndTime.Click += new System.EventHandler(this.btnSetStartToEndTime_Click);
			// 
			// txtDuration
			// 
			this.txtDuration.CausesValidation = false;
			this.txtDuration.Location = new System.Drawing.Point(240, 57);
			this.txtDuration.Name = "txtDuration";
			this.txtDuration.ReadOnly = true;
			this.txtDuration.Size = new System.Drawing.Size(50, 20);
			this.txtDuration.TabIndex = 7;
			this.txtDuration.TabStop = false;
			this.txtDuration.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.toolTip.SetToolTip(this.txtDuration, "The QSO length in hours, minutes and seconds.");
			// 
			// txtDistance
			// 
			this.txtDistance.CausesValidation = false;
			this.txtDistance.Location = new System.Drawing.Point(220, 246);
			this.txtDistance.Name = "txtDistance";
			this.txtDistance.ReadOnly = true;
			this.txtDistance.Size = new System.Drawing.Size(69, 20);
			this.txtDistance.TabIndex = 24;
			this.txtDistance.TabStop = false;
			this.toolTip.SetToolTip(this.txtDistance, "The Distance based on Locator and My Locator.");
			// 
			// btnLookupFistsMemberNo
			// 
			this.btnLookupFistsMemberNo.CausesValidation = false;
			this.btnLookupFistsMemberNo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnLookupFistsMemberNo.Image = ((System.Drawing.Image)(resources.GetObject("btnLookupFistsMemberNo.Image")));
			this.btnLookupFistsMemberNo.Location = new System.Drawing.Point(155, 24);
			this.btnLookupFistsMemberNo.Name = "btnLookupFistsMemberNo";
			this.btnLookupFistsMemberNo.Size = new System.Drawing.Size(19, 19);
			this.btnLookupFistsMemberNo.TabIndex = 1;
			this.toolTip.SetToolTip(this.btnLookupFistsMemberNo, "Set the FISTS Member Number to the callsign\'s Member Number if it is in the Member" +
        " List.");
			this.btnLookupFistsMemberNo.UseVisualStyleBackColor = true;
			this.btnLookupFistsMemberNo.Click += new System.EventHandler(this.btnLookupFistsMemberNo_Click);
			// 
			// lblState
			// 
			this.lblState.AutoSize = true;
			this.lblState.CausesValidation = false;
			this.lblState.Location = new System.Drawing.Point(12, 223);
			this.lblState.Name = "lblState";
			this.lblState.Size = new System.Drawing.Size(35, 13);
			this.lblState.TabIndex = 62;
			this.lblState.Text = "State:";
			this.toolTip.SetToolTip(this.lblState, "The received station\'s Maidenhead Locator, e.g. IO83WJ");
			// 
			// cboState
			// 
			this.cboState.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
			this.cboState.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
			this.cboState.CausesValidation = false;
			this.cboState.FormattingEnabled = true;
			this.cboState.Location = new System.Drawing.Point(75, 219);
			this.cboState.MaxLength = 32;
			this.cboState.Name = "cboState";
			this.cboState.Size = new System.Drawing.Size(99, 21);
			this.cboState.TabIndex = 21;
			this.toolTip.SetToolTip(this.cboState, "The received station\'s State.  The dropdown list contains a list of USA states fo" +
        "r convenience.");
			this.cboState.Validating += new System.ComponentModel.CancelEventHandler(this.cboState_Validating);
			this.cboState.TextUpdate += new System.EventHandler(this.cboState_TextChanged);
			this.cboState.TextChanged += new System.EventHandler(this.cboState_TextChanged);
			// 
			// cboFistsActivitiesInclusion
			// 
			this.cboFistsActivitiesInclusion.CausesValidation = false;
			this.cboFistsActivitiesInclusion.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboFistsActivitiesInclusion.FormattingEnabled = true;
			this.cboFistsActivitiesInclusion.Items.AddRange(new object[] {
            "Claim QSO",
            "Don\'t claim QSO"});
			this.cboFistsActivitiesInclusion.Location = new System.Drawing.Point(76, 158);
			this.cboFistsActivitiesInclusion.Name = "cboFistsActivitiesInclusion";
			this.cboFistsActivitiesInclusion.Size = new System.Drawing.Size(122, 21);
			this.cboFistsActivitiesInclusion.TabIndex = 7;
			this.toolTip.SetToolTip(this.cboFistsActivitiesInclusion, "Set this to \"Don\'t claim QSO\" if you don\'t want the QSO to count towards FISTS Acti" +
        "vities.\r\n");
			this.cboFistsActivitiesInclusion.Validating += new System.ComponentModel.CancelEventHandler(this.cboFistsActivitiesInclusion_Validating);
			this.cboFistsActivitiesInclusion.SelectedIndexChanged += new System.EventHandler(this.cboFistsActivitiesInclusion_SelectedIndexChanged);
			// 
			// cboFistsAwardsInclusion
			// 
			this.cboFistsAwardsInclusion.CausesValidation = false;
			this.cboFistsAwardsInclusion.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboFistsAwardsInclusion.FormattingEnabled = true;
			this.cboFistsAwardsInclusion.Items.AddRange(new object[] {
            "Claim QSO",
            "Don\'t claim QSO"});
			this.cboFistsAwardsInclusion.Location = new System.Drawing.Point(76, 130);
			this.cboFistsAwardsInclusion.Name = "cboFistsAwardsInclusion";
			this.cboFistsAwardsInclusion.Size = new System.Drawing.Size(122, 21);
			this.cboFistsAwardsInclusion.TabIndex = 6;
			this.toolTip.SetToolTip(this.cboFistsAwardsInclusion, "Set this to \"Don\'t claim QSO\" if you don\'t want the QSO to count towards FISTS Awa" +
        "rds.");
			this.cboFistsAwardsInclusion.Validating += new System.ComponentModel.CancelEventHandler(this.cboFistsAwardsInclusion_Validating);
			this.cboFistsAwardsInclusion.SelectedIndexChanged += new System.EventHandler(this.cboFistsAwardsInclusion_SelectedIndexChanged);
			// 
			// cboRsgbVhfContestsInclusion
			// 
			this.cboRsgbVhfContestsInclusion.CausesValidation = false;
			this.cboRsgbVhfContestsInclusion.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboRsgbVhfContestsInclusion.FormattingEnabled = true;
			this.cboRsgbVhfContestsInclusion.Items.AddRange(new object[] {
            "Claim QSO",
            "Claim QSO - 0 Points",
            "Don\'t claim QSO"});
			this.cboRsgbVhfContestsInclusion.Location = new System.Drawing.Point(76, 23);
			this.cboRsgbVhfContestsInclusion.Name = "cboRsgbVhfContestsInclusion";
			this.cboRsgbVhfContestsInclusion.Size = new System.Drawing.Size(122, 21);
			this.cboRsgbVhfContestsInclusion.TabIndex = 1;
			this.toolTip.SetToolTip(this.cboRsgbVhfContestsInclusion, resources.GetString("cboRsgbVhfContestsInclusion.ToolTip"));
			this.cboRsgbVhfContestsInclusion.Validating += new System.ComponentModel.CancelEventHandler(this.cboRsgbVhfContestsInclusion_Validating);
			this.cboRsgbVhfContestsInclusion.SelectedIndexChanged += new System.EventHandler(this.cboRsgbVhfContestsInclusion_SelectedIndexChanged);
			// 
			// txtAlphaNumeric
			// 
			this.txtAlphaNumeric.CausesValidation = false;
			this.txtAlphaNumeric.Location = new System.Drawing.Point(76, 186);
			this.txtAlphaNumeric.Name = "txtAlphaNumeric";
			this.txtAlphaNumeric.ReadOnly = true;
			this.txtAlphaNumeric.Size = new System.Drawing.Size(25, 20);
			this.txtAlphaNumeric.TabIndex = 8;
			this.txtAlphaNumeric.TabStop = false;
			this.toolTip.SetToolTip(this.txtAlphaNumeric, "The number and letter forming the code used for the Nightmare Alpha-Numeric Award" +
        "s.");
			// 
			// cboQslSent
			// 
			this.cboQslSent.CausesValidation = false;
			this.cboQslSent.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboQslSent.FormattingEnabled = true;
			this.cboQslSent.Location = new System.Drawing.Point(76, 76);
			this.cboQslSent.Name = "cboQslSent";
			this.cboQslSent.Size = new System.Drawing.Size(122, 21);
			this.cboQslSent.TabIndex = 6;
			this.toolTip.SetToolTip(this.cboQslSent, "Whether you have sent a QSL card.");
			this.cboQslSent.SelectedIndexChanged += new System.EventHandler(this.cboQslSent_SelectedIndexChanged);
			// 
			// cboQslRcvd
			// 
			this.cboQslRcvd.CausesValidation = false;
			this.cboQslRcvd.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboQslRcvd.FormattingEnabled = true;
			this.cboQslRcvd.Location = new System.Drawing.Point(76, 23);
			this.cboQslRcvd.Name = "cboQslRcvd";
			this.cboQslRcvd.Size = new System.Drawing.Size(122, 21);
			this.cboQslRcvd.TabIndex = 1;
			this.toolTip.SetToolTip(this.cboQslRcvd, "Whether you have received a QSL card.");
			this.cboQslRcvd.SelectedIndexChanged += new System.EventHandler(this.cboQslRcvd_SelectedIndexChanged);
			// 
			// rbShowFieldsQsl
			// 
			this.rbShowFieldsQsl.AutoSize = true;
			this.rbShowFieldsQsl.CausesValidation = false;
			this.rbShowFieldsQsl.Location = new System.Drawing.Point(93, 17);
			this.rbShowFieldsQsl.Name = "rbShowFieldsQsl";
			this.rbShowFieldsQsl.Size = new System.Drawing.Size(77, 17);
			this.rbShowFieldsQsl.TabIndex = 3;
			this.rbShowFieldsQsl.Text = "Paper QSL";
			this.toolTip.SetToolTip(this.rbShowFieldsQsl, "Show additional fields for QSL cards.");
			this.rbShowFieldsQsl.UseVisualStyleBackColor = true;
			this.rbShowFieldsQsl.CheckedChanged += new System.EventHandler(this.rbShowFields_CheckedChanged);
			// 
			// btnSetQslRDate
			// 
			this.btnSetQslRDate.CausesValidation = false;
			this.btnSetQslRDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnSetQslRDate.Image = ((System.Drawing.Image)(resources.GetObject("btnSetQslRDate.Image")));
			this.btnSetQslRDate.Location = new System.Drawing.Point(179, 48);
			this.btnSetQslRDate.Name = "btnSetQslRDate";
			this.btnSetQslRDate.Size = new System.Drawing.Size(19, 19);
			this.btnSetQslRDate.TabIndex = 4;
			this.toolTip.SetToolTip(this.btnSetQslRDate, "Set the QSL Rcvd Date to the current date.");
			this.btnSetQslRDate.UseVisualStyleBackColor = true;
			this.btnSetQslRDate.Click += new System.EventHandler(this.btnSetQslRDate_Click);
			// 
			// btnSetQslSDate
			// 
			this.btnSetQslSDate.CausesValidation = false;
			this.btnSetQslSDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnSetQslSDate.Image = ((System.Drawing.Image)(resources.GetObject("btnSetQslSDate.Image")));
			this.btnSetQslSDate.Location = new System.Drawing.Point(179, 101);
			this.btnSetQslSDate.Name = "btnSetQslSDate";
			this.btnSetQslSDate.Size = new System.Drawing.Size(19, 19);
			this.btnSetQslSDate.TabIndex = 9;
			this.toolTip.SetToolTip(this.btnSetQslSDate, "Set the QSL Sent Date to the current date.");
			this.btnSetQslSDate.UseVisualStyleBackColor = true;
			this.btnSetQslSDate.Click += new System.EventHandler(this.btnSetQslSDate_Click);
			// 
			// txtPrefix
			// 
			this.txtPrefix.CausesValidation = false;
			this.txtPrefix.Location = new System.Drawing.Point(144, 186);
			this.txtPrefix.Name = "txtPrefix";
			this.txtPrefix.ReadOnly = true;
			this.txtPrefix.Size = new System.Drawing.Size(53, 20);
			this.txtPrefix.TabIndex = 10;
			this.txtPrefix.TabStop = false;
			this.toolTip.SetToolTip(this.txtPrefix, "The callsign prefix used for the Prefix Awards.");
			// 
			// txtCnty
			// 
			this.txtCnty.CausesValidation = false;
			this.txtCnty.Location = new System.Drawing.Point(220, 219);
			this.txtCnty.MaxLength = 32;
			this.txtCnty.Name = "txtCnty";
			this.txtCnty.Size = new System.Drawing.Size(69, 20);
			this.txtCnty.TabIndex = 22;
			this.toolTip.SetToolTip(this.txtCnty, "The received station\'s county.");
			this.txtCnty.TextChanged += new System.EventHandler(this.txtCnty_TextChanged);
			this.txtCnty.Validating += new System.ComponentModel.CancelEventHandler(this.txtCnty_Validating);
			// 
			// cboQsoComplete
			// 
			this.cboQsoComplete.CausesValidation = false;
			this.cboQsoComplete.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboQsoComplete.FormattingEnabled = true;
			this.cboQsoComplete.Items.AddRange(new object[] {
            "Yes",
            "No",
            "Not heard",
            "Not sure"});
			this.cboQsoComplete.Location = new System.Drawing.Point(75, 272);
			this.cboQsoComplete.Name = "cboQsoComplete";
			this.cboQsoComplete.Size = new System.Drawing.Size(100, 21);
			this.cboQsoComplete.TabIndex = 25;
			this.toolTip.SetToolTip(this.cboQsoComplete, resources.GetString("cboQsoComplete.ToolTip"));
			this.cboQsoComplete.SelectedIndexChanged += new System.EventHandler(this.cboQsoComplete_SelectedIndexChanged);
			// 
			// txtQslMsg
			// 
			this.txtQslMsg.CausesValidation = false;
			this.txtQslMsg.Location = new System.Drawing.Point(377, 111);
			this.txtQslMsg.MaxLength = 255;
			this.txtQslMsg.Name = "txtQslMsg";
			this.txtQslMsg.Size = new System.Drawing.Size(131, 20);
			this.txtQslMsg.TabIndex = 13;
			this.toolTip.SetToolTip(this.txtQslMsg, "A message or greeting for the contacted station to be included on QSLs.");
			this.txtQslMsg.TextChanged += new System.EventHandler(this.txtQslMsg_TextChanged);
			// 
			// txtMyRadio
			// 
			this.txtMyRadio.CausesValidation = false;
			this.txtMyRadio.Location = new System.Drawing.Point(76, 212);
			this.txtMyRadio.MaxLength = 127;
			this.txtMyRadio.Name = "txtMyRadio";
			this.helpProvider.SetShowHelp(this.txtMyRadio, false);
			this.txtMyRadio.Size = new System.Drawing.Size(122, 20);
			this.txtMyRadio.TabIndex = 14;
			this.toolTip.SetToolTip(this.txtMyRadio, "Details of your radio. E.g. Elecraft K3");
			this.txtMyRadio.TextChanged += new System.EventHandler(this.txtMyRadio_TextChanged);
			// 
			// txtMyAntenna
			// 
			this.txtMyAntenna.CausesValidation = false;
			this.txtMyAntenna.Location = new System.Drawing.Point(76, 239);
			this.txtMyAntenna.MaxLength = 127;
			this.txtMyAntenna.Name = "txtMyAntenna";
			this.helpProvider.SetShowHelp(this.txtMyAntenna, false);
			this.txtMyAntenna.Size = new System.Drawing.Size(122, 20);
			this.txtMyAntenna.TabIndex = 16;
			this.toolTip.SetToolTip(this.txtMyAntenna, "Details of your antenna.  E.g. Dipole at 20m");
			this.txtMyAntenna.TextChanged += new System.EventHandler(this.txtMyAntenna_TextChanged);
			// 
			// txtSOTARef
			// 
			this.txtSOTARef.CausesValidation = false;
			this.txtSOTARef.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this.txtSOTARef.Location = new System.Drawing.Point(76, 23);
			this.txtSOTARef.MaxLength = 32;
			this.txtSOTARef.Name = "txtSOTARef";
			this.txtSOTARef.Size = new System.Drawing.Size(122, 20);
			this.txtSOTARef.TabIndex = 0;
			this.toolTip.SetToolTip(this.txtSOTARef, "The received station\'s SOTA reference.  Examples:\r\nW2/WE-003\r\nG/LD-003");
			this.txtSOTARef.TextChanged += new System.EventHandler(this.txtSOTARef_TextChanged);
			this.txtSOTARef.Validating += new System.ComponentModel.CancelEventHandler(this.txtSOTARef_Validating);
			// 
			// txtMySOTARef
			// 
			this.txtMySOTARef.CausesValidation = false;
			this.txtMySOTARef.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this.txtMySOTARef.Location = new System.Drawing.Point(76, 50);
			this.txtMySOTARef.MaxLength = 32;
			this.txtMySOTARef.Name = "txtMySOTARef";
			this.txtMySOTARef.Size = new System.Drawing.Size(122, 20);
			this.txtMySOTARef.TabIndex = 1;
			this.toolTip.SetToolTip(this.txtMySOTARef, "Your SOTA reference.  Examples:\r\nW2/WE-003\r\nG/LD-003");
			this.txtMySOTARef.TextChanged += new System.EventHandler(this.txtMySOTARef_TextChanged);
			this.txtMySOTARef.Validating += new System.ComponentModel.CancelEventHandler(this.txtMySOTARef_Validating);
			// 
			// rbShowFieldsSOTA
			// 
			this.rbShowFieldsSOTA.AutoSize = true;
			this.rbShowFieldsSOTA.CausesValidation = false;
			this.rbShowFieldsSOTA.Location = new System.Drawing.Point(8, 53);
			this.rbShowFieldsSOTA.Name = "rbShowFieldsSOTA";
			this.rbShowFieldsSOTA.Size = new System.Drawing.Size(54, 17);
			this.rbShowFieldsSOTA.TabIndex = 2;
			this.rbShowFieldsSOTA.Text = "SOTA";
			this.toolTip.SetToolTip(this.rbShowFieldsSOTA, "Show additional fields for SOTA");
			this.rbShowFieldsSOTA.UseVisualStyleBackColor = true;
			this.rbShowFieldsSOTA.CheckedChanged += new System.EventHandler(this.rbShowFields_CheckedChanged);
			// 
			// btnSetEqslSDate
			// 
			this.btnSetEqslSDate.CausesValidation = false;
			this.btnSetEqslSDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnSetEqslSDate.Image = ((System.Drawing.Image)(resources.GetObject("btnSetEqslSDate.Image")));
			this.btnSetEqslSDate.Location = new System.Drawing.Point(179, 102);
			this.btnSetEqslSDate.Name = "btnSetEqslSDate";
			this.btnSetEqslSDate.Size = new System.Drawing.Size(19, 19);
			this.btnSetEqslSDate.TabIndex = 9;
			this.toolTip.SetToolTip(this.btnSetEqslSDate, "Set the eQSL Sent Date to the current date.");
			this.btnSetEqslSDate.UseVisualStyleBackColor = true;
			this.btnSetEqslSDate.Click += new System.EventHandler(this.btnSetEqslSDate_Click);
			// 
			// btnSetEqslRDate
			// 
			this.btnSetEqslRDate.CausesValidation = false;
			this.btnSetEqslRDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnSetEqslRDate.Image = ((System.Drawing.Image)(resources.GetObject("btnSetEqslRDate.Image")));
			this.btnSetEqslRDate.Location = new System.Drawing.Point(179, 49);
			this.btnSetEqslRDate.Name = "btnSetEqslRDate";
			this.btnSetEqslRDate.Size = new System.Drawing.Size(19, 19);
			this.btnSetEqslRDate.TabIndex = 4;
			this.toolTip.SetToolTip(this.btnSetEqslRDate, "Set the eQSL Rcvd Date to the current date.");
			this.btnSetEqslRDate.UseVisualStyleBackColor = true;
			this.btnSetEqslRDate.Click += new System.EventHandler(this.btnSetEqslRDate_Click);
			// 
			// cboEqslRcvd
			// 
			this.cboEqslRcvd.CausesValidation = false;
			this.cboEqslRcvd.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboEqslRcvd.DropDownWidth = 122;
			this.cboEqslRcvd.FormattingEnabled = true;
			this.cboEqslRcvd.Location = new System.Drawing.Point(76, 23);
			this.cboEqslRcvd.Name = "cboEqslRcvd";
			this.cboEqslRcvd.Size = new System.Drawing.Size(122, 21);
			this.cboEqslRcvd.TabIndex = 1;
			this.toolTip.SetToolTip(this.cboEqslRcvd, "Whether you have received an eQSL.");
			this.cboEqslRcvd.SelectedIndexChanged += new System.EventHandler(this.cboEqslRcvd_SelectedIndexChanged);
			// 
			// cboEqslSent
			// 
			this.cboEqslSent.CausesValidation = false;
			this.cboEqslSent.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboEqslSent.DropDownWidth = 200;
			this.cboEqslSent.FormattingEnabled = true;
			this.cboEqslSent.Location = new System.Drawing.Point(76, 76);
			this.cboEqslSent.Name = "cboEqslSent";
			this.cboEqslSent.Size = new System.Drawing.Size(122, 21);
			this.cboEqslSent.TabIndex = 6;
			this.toolTip.SetToolTip(this.cboEqslSent, "Whether you have sent an eQSL.");
			this.cboEqslSent.SelectedIndexChanged += new System.EventHandler(this.cboEqslSent_SelectedIndexChanged);
			// 
			// rbShowFieldsEqsl
			// 
			this.rbShowFieldsEqsl.AutoSize = true;
			this.rbShowFieldsEqsl.CausesValidation = false;
			this.rbShowFieldsEqsl.Location = new System.Drawing.Point(93, 35);
			this.rbShowFieldsEqsl.Name = "rbShowFieldsEqsl";
			this.rbShowFieldsEqsl.Size = new System.Drawing.Size(52, 17);
			this.rbShowFieldsEqsl.TabIndex = 4;
			this.rbShowFieldsEqsl.Text = "eQSL";
			this.toolTip.SetToolTip(this.rbShowFieldsEqsl, "Show additional fields for eQSLs.");
			this.rbShowFieldsEqsl.UseVisualStyleBackColor = true;
			this.rbShowFieldsEqsl.CheckedChanged += new System.EventHandler(this.rbShowFields_CheckedChanged);
			// 
			// btnSetClubLogUploadDate
			// 
			this.btnSetClubLogUploadDate.CausesValidation = false;
			this.btnSetClubLogUploadDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnSetClubLogUploadDate.Image = ((System.Drawing.Image)(resources.GetObject("btnSetClubLogUploadDate.Image")));
			this.btnSetClubLogUploadDate.Location = new System.Drawing.Point(179, 49);
			this.btnSetClubLogUploadDate.Name = "btnSetClubLogUploadDate";
			this.btnSetClubLogUploadDate.Size = new System.Drawing.Size(19, 19);
			this.btnSetClubLogUploadDate.TabIndex = 9;
			this.toolTip.SetToolTip(this.btnSetClubLogUploadDate, "Set the Club Log Uploaded Date to the current date.");
			this.btnSetClubLogUploadDate.UseVisualStyleBackColor = true;
			this.btnSetClubLogUploadDate.Click += new System.EventHandler(this.btnSetClubLogUploadDate_Click);
			// 
			// cboClubLogUpload
			// 
			this.cboClubLogUpload.CausesValidation = false;
			this.cboClubLogUpload.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboClubLogUpload.FormattingEnabled = true;
			this.cboClubLogUpload.Location = new System.Drawing.Point(76, 23);
			this.cboClubLogUpload.Name = "cboClubLogUpload";
			this.cboClubLogUpload.Size = new System.Drawing.Size(122, 21);
			this.cboClubLogUpload.TabIndex = 6;
			this.toolTip.SetToolTip(this.cboClubLogUpload, "Whether you have sent an eQSL.");
			this.cboClubLogUpload.SelectedIndexChanged += new System.EventHandler(this.cboClubLogUpload_SelectedIndexChanged);
			// 
			// rbShowFieldsClubLog
			// 
			this.rbShowFieldsClubLog.AutoSize = true;
			this.rbShowFieldsClubLog.CausesValidation = false;
			this.rbShowFieldsClubLog.Location = new System.Drawing.Point(178, 17);
			this.rbShowFieldsClubLog.Name = "rbShowFieldsClubLog";
			this.rbShowFieldsClubLog.Size = new System.Drawing.Size(67, 17);
			this.rbShowFieldsClubLog.TabIndex = 6;
			this.rbShowFieldsClubLog.Text = "Club Log";
			this.toolTip.SetToolTip(this.rbShowFieldsClubLog, "Show additional fields for Club Log.");
			this.rbShowFieldsClubLog.UseVisualStyleBackColor = true;
			this.rbShowFieldsClubLog.Visible = false;
			this.rbShowFieldsClubLog.CheckedChanged += new System.EventHandler(this.rbShowFields_CheckedChanged);
			// 
			// rbShowFieldsLotw
			// 
			this.rbShowFieldsLotw.AutoSize = true;
			this.rbShowFieldsLotw.CausesValidation = false;
			this.rbShowFieldsLotw.Location = new System.Drawing.Point(93, 53);
			this.rbShowFieldsLotw.Name = "rbShowFieldsLotw";
			this.rbShowFieldsLotw.Size = new System.Drawing.Size(55, 17);
			this.rbShowFieldsLotw.TabIndex = 5;
			this.rbShowFieldsLotw.Text = "LoTW";
			this.toolTip.SetToolTip(this.rbShowFieldsLotw, "Show additional fields for LoTW.");
			this.rbShowFieldsLotw.UseVisualStyleBackColor = true;
			this.rbShowFieldsLotw.Visible = false;
			this.rbShowFieldsLotw.CheckedChanged += new System.EventHandler(this.rbShowFields_CheckedChanged);
			// 
			// btnSetLotwSDate
			// 
			this.btnSetLotwSDate.CausesValidation = false;
			this.btnSetLotwSDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnSetLotwSDate.Image = ((System.Drawing.Image)(resources.GetObject("btnSetLotwSDate.Image")));
			this.btnSetLotwSDate.Location = new System.Drawing.Point(179, 102);
			this.btnSetLotwSDate.Name = "btnSetLotwSDate";
			this.btnSetLotwSDate.Size = new System.Drawing.Size(19, 19);
			this.btnSetLotwSDate.TabIndex = 9;
			this.toolTip.SetToolTip(this.btnSetLotwSDate, "Set the LoTW Sent Date to the current date.");
			this.btnSetLotwSDate.UseVisualStyleBackColor = true;
			this.btnSetLotwSDate.Click += new System.EventHandler(this.btnSetLotwSDate_Click);
			// 
			// btnSetLotwRDate
			// 
			this.btnSetLotwRDate.CausesValidation = false;
			this.btnSetLotwRDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnSetLotwRDate.Image = ((System.Drawing.Image)(resources.GetObject("btnSetLotwRDate.Image")));
			this.btnSetLotwRDate.Location = new System.Drawing.Point(179, 49);
			this.btnSetLotwRDate.Name = "btnSetLotwRDate";
			this.btnSetLotwRDate.Size = new System.Drawing.Size(19, 19);
			this.btnSetLotwRDate.TabIndex = 4;
			this.toolTip.SetToolTip(this.btnSetLotwRDate, "Set the LoTW Rcvd Date to the current date.");
			this.btnSetLotwRDate.UseVisualStyleBackColor = true;
			this.btnSetLotwRDate.Click += new System.EventHandler(this.btnSetLotwRDate_Click);
			// 
			// cboLotwRcvd
			// 
			this.cboLotwRcvd.CausesValidation = false;
			this.cboLotwRcvd.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboLotwRcvd.FormattingEnabled = true;
			this.cboLotwRcvd.Location = new System.Drawing.Point(76, 23);
			this.cboLotwRcvd.Name = "cboLotwRcvd";
			this.cboLotwRcvd.Size = new System.Drawing.Size(122, 21);
			this.cboLotwRcvd.TabIndex = 1;
			this.toolTip.SetToolTip(this.cboLotwRcvd, "Whether the QSO has been confirmed by LoTWL.");
			this.cboLotwRcvd.SelectedIndexChanged += new System.EventHandler(this.cboLotwRcvd_SelectedIndexChanged);
			// 
			// cboLotwSent
			// 
			this.cboLotwSent.CausesValidation = false;
			this.cboLotwSent.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboLotwSent.FormattingEnabled = true;
			this.cboLotwSent.Location = new System.Drawing.Point(76, 76);
			this.cboLotwSent.Name = "cboLotwSent";
			this.cboLotwSent.Size = new System.Drawing.Size(122, 21);
			this.cboLotwSent.TabIndex = 6;
			this.toolTip.SetToolTip(this.cboLotwSent, "Whether you have uploaded the QSO to LoTW.");
			this.cboLotwSent.SelectedIndexChanged += new System.EventHandler(this.cboLotwSent_SelectedIndexChanged);
			// 
			// lblEucwClubMemberNo
			// 
			this.lblEucwClubMemberNo.AutoSize = true;
			this.lblEucwClubMemberNo.CausesValidation = false;
			this.lblEucwClubMemberNo.Location = new System.Drawing.Point(140, 108);
			this.lblEucwClubMemberNo.Name = "lblEucwClubMemberNo";
			this.lblEucwClubMemberNo.Size = new System.Drawing.Size(17, 13);
			this.lblEucwClubMemberNo.TabIndex = 11;
			this.lblEucwClubMemberNo.Text = "#:";
			// 
			// lblFistsAwardsInclusion
			// 
			this.lblFistsAwardsInclusion.AutoSize = true;
			this.lblFistsAwardsInclusion.CausesValidation = false;
			this.lblFistsAwardsInclusion.Location = new System.Drawing.Point(5, 133);
			this.lblFistsAwardsInclusion.Name = "lblFistsAwardsInclusion";
			this.lblFistsAwardsInclusion.Size = new System.Drawing.Size(45, 13);
			this.lblFistsAwardsInclusion.TabIndex = 12;
			this.lblFistsAwardsInclusion.Text = "Awards:";
			// 
			// lblFistsActivitiesInclusion
			// 
			this.lblFistsActivitiesInclusion.AutoSize = true;
			this.lblFistsActivitiesInclusion.CausesValidation = false;
			this.lblFistsActivitiesInclusion.Location = new System.Drawing.Point(5, 161);
			this.lblFistsActivitiesInclusion.Name = "lblFistsActivitiesInclusion";
			this.lblFistsActivitiesInclusion.Size = new System.Drawing.Size(52, 13);
			this.lblFistsActivitiesInclusion.TabIndex = 64;
			this.lblFistsActivitiesInclusion.Text = "Activities:";
			// 
			// lblRsgbVhfContestInclusion
			// 
			this.lblRsgbVhfContestInclusion.AutoSize = true;
			this.lblRsgbVhfContestInclusion.CausesValidation = false;
			this.lblRsgbVhfContestInclusion.Location = new System.Drawing.Point(6, 26);
			this.lblRsgbVhfContestInclusion.Name = "lblRsgbVhfContestInclusion";
			this.lblRsgbVhfContestInclusion.Size = new System.Drawing.Size(51, 13);
			this.lblRsgbVhfContestInclusion.TabIndex = 0;
			this.lblRsgbVhfContestInclusion.Text = "Contests:";
			// 
			// lblComment
			// 
			this.lblComment.AutoSize = true;
			this.lblComment.CausesValidation = false;
			this.lblComment.Location = new System.Drawing.Point(12, 329);
			this.lblComment.Name = "lblComment";
			this.lblComment.Size = new System.Drawing.Size(59, 13);
			this.lblComment.TabIndex = 19;
			this.lblComment.Text = "Comments:";
			// 
			// lblStar1
			// 
			this.lblStar1.AutoSize = true;
			this.lblStar1.CausesValidation = false;
			this.lblStar1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblStar1.Location = new System.Drawing.Point(3, 28);
			this.lblStar1.Name = "lblStar1";
			this.lblStar1.Size = new System.Drawing.Size(12, 13);
			this.lblStar1.TabIndex = 40;
			this.lblStar1.Text = "*";
			// 
			// lblStar2
			// 
			this.lblStar2.AutoSize = true;
			this.lblStar2.CausesValidation = false;
			this.lblStar2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblStar2.Location = new System.Drawing.Point(3, 63);
			this.lblStar2.Name = "lblStar2";
			this.lblStar2.Size = new System.Drawing.Size(12, 13);
			this.lblStar2.TabIndex = 41;
			this.lblStar2.Text = "*";
			// 
			// lblStar3
			// 
			this.lblStar3.AutoSize = true;
			this.lblStar3.CausesValidation = false;
			this.lblStar3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblStar3.Location = new System.Drawing.Point(3, 90);
			this.lblStar3.Name = "lblStar3";
			this.lblStar3.Size = new System.Drawing.Size(12, 13);
			this.lblStar3.TabIndex = 42;
			this.lblStar3.Text = "*";
			// 
			// lblStar4
			// 
			this.lblStar4.AutoSize = true;
			this.lblStar4.CausesValidation = false;
			this.lblStar4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblStar4.Location = new System.Drawing.Point(3, 117);
			this.lblStar4.Name = "lblStar4";
			this.lblStar4.Size = new System.Drawing.Size(12, 13);
			this.lblStar4.TabIndex = 43;
			this.lblStar4.Text = "*";
			// 
			// lblStar5
			// 
			this.lblStar5.AutoSize = true;
			this.lblStar5.CausesValidation = false;
			this.lblStar5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblStar5.Location = new System.Drawing.Point(295, 28);
			this.lblStar5.Name = "lblStar5";
			this.lblStar5.Size = new System.Drawing.Size(12, 13);
			this.lblStar5.TabIndex = 44;
			this.lblStar5.Text = "*";
			// 
			// lblStar6
			// 
			this.lblStar6.AutoSize = true;
			this.lblStar6.CausesValidation = false;
			this.lblStar6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblStar6.Location = new System.Drawing.Point(295, 60);
			this.lblStar6.Name = "lblStar6";
			this.lblStar6.Size = new System.Drawing.Size(12, 13);
			this.lblStar6.TabIndex = 45;
			this.lblStar6.Text = "*";
			// 
			// lblDxcc
			// 
			this.lblDxcc.AutoSize = true;
			this.lblDxcc.CausesValidation = false;
			this.lblDxcc.Location = new System.Drawing.Point(204, 87);
			this.lblDxcc.Name = "lblDxcc";
			this.lblDxcc.Size = new System.Drawing.Size(39, 13);
			this.lblDxcc.TabIndex = 47;
			this.lblDxcc.Text = "DXCC:";
			// 
			// lblTxPwr
			// 
			this.lblTxPwr.AutoSize = true;
			this.lblTxPwr.CausesValidation = false;
			this.lblTxPwr.Location = new System.Drawing.Point(6, 182);
			this.lblTxPwr.Name = "lblTxPwr";
			this.lblTxPwr.Size = new System.Drawing.Size(57, 26);
			this.lblTxPwr.TabIndex = 13;
			this.lblTxPwr.Text = "My Power:\r\n(W)";
			// 
			// lblRxPwr
			// 
			this.lblRxPwr.AutoSize = true;
			this.lblRxPwr.CausesValidation = false;
			this.lblRxPwr.Location = new System.Drawing.Point(11, 295);
			this.lblRxPwr.Name = "lblRxPwr";
			this.lblRxPwr.Size = new System.Drawing.Size(56, 26);
			this.lblRxPwr.TabIndex = 50;
			this.lblRxPwr.Text = "Power\r\nRcvd (W):";
			// 
			// errorProvider
			// 
			this.errorProvider.ContainerControl = this;
			// 
			// grpFieldsFists
			// 
			this.grpFieldsFists.CausesValidation = false;
			this.grpFieldsFists.Controls.Add(this.txtPrefix);
			this.grpFieldsFists.Controls.Add(this.lblPrefix);
			this.grpFieldsFists.Controls.Add(this.txtAlphaNumeric);
			this.grpFieldsFists.Controls.Add(this.lblAlphaNumeric);
			this.grpFieldsFists.Controls.Add(this.btnLookupFistsMemberNo);
			this.grpFieldsFists.Controls.Add(this.txtEucwClubName);
			this.grpFieldsFists.Controls.Add(this.lblFistsActivitiesInclusion);
			this.grpFieldsFists.Controls.Add(this.txtEucwClubMemberNo);
			this.grpFieldsFists.Controls.Add(this.cboFistsActivitiesInclusion);
			this.grpFieldsFists.Controls.Add(this.txtFistsMemberNo);
			this.grpFieldsFists.Controls.Add(this.lblFistsAwardsInclusion);
			this.grpFieldsFists.Controls.Add(this.txtFistsCcNo);
			this.grpFieldsFists.Controls.Add(this.cboFistsAwardsInclusion);
			this.grpFieldsFists.Controls.Add(this.txtAreaCode);
			this.grpFieldsFists.Controls.Add(this.lblEucwClubName);
			this.grpFieldsFists.Controls.Add(this.lblEucwClubMemberNo);
			this.grpFieldsFists.Controls.Add(this.lblFistsMemberNo);
			this.grpFieldsFists.Controls.Add(this.lblFistsCcNo);
			this.grpFieldsFists.Controls.Add(this.lblAreaCode);
			this.grpFieldsFists.Location = new System.Drawing.Point(299, 141);
			this.grpFieldsFists.Name = "grpFieldsFists";
			this.grpFieldsFists.Size = new System.Drawing.Size(209, 219);
			this.grpFieldsFists.TabIndex = 29;
			this.grpFieldsFists.TabStop = false;
			this.grpFieldsFists.Text = "FISTS";
			// 
			// lblPrefix
			// 
			this.lblPrefix.AutoSize = true;
			this.lblPrefix.CausesValidation = false;
			this.lblPrefix.Location = new System.Drawing.Point(110, 189);
			this.lblPrefix.Name = "lblPrefix";
			this.lblPrefix.Size = new System.Drawing.Size(36, 13);
			this.lblPrefix.TabIndex = 9;
			this.lblPrefix.Text = "Prefix:";
			// 
			// lblAlphaNumeric
			// 
			this.lblAlphaNumeric.AutoSize = true;
			this.lblAlphaNumeric.CausesValidation = false;
			this.lblAlphaNumeric.Location = new System.Drawing.Point(5, 183);
			this.lblAlphaNumeric.Name = "lblAlphaNumeric";
			this.lblAlphaNumeric.Size = new System.Drawing.Size(49, 26);
			this.lblAlphaNumeric.TabIndex = 67;
			this.lblAlphaNumeric.Text = "Alpha-\r\nNumeric:";
			// 
			// lblEucwClubName
			// 
			this.lblEucwClubName.AutoSize = true;
			this.lblEucwClubName.CausesValidation = false;
			this.lblEucwClubName.Location = new System.Drawing.Point(6, 108);
			this.lblEucwClubName.Name = "lblEucwClubName";
			this.lblEucwClubName.Size = new System.Drawing.Size(67, 13);
			this.lblEucwClubName.TabIndex = 10;
			this.lblEucwClubName.Text = "EUCW Club:";
			// 
			// grpFieldsMyStation
			// 
			this.grpFieldsMyStation.Controls.Add(this.txtMyAntenna);
			this.grpFieldsMyStation.Controls.Add(this.lblMyAntenna);
			this.grpFieldsMyStation.Controls.Add(this.txtMyRadio);
			this.grpFieldsMyStation.Controls.Add(this.lblMyRadio);
			this.grpFieldsMyStation.Controls.Add(this.txtStationCallsign);
			this.grpFieldsMyStation.Controls.Add(this.txtMyGridSquare);
			this.grpFieldsMyStation.Controls.Add(this.lblMyGridSquare);
			this.grpFieldsMyStation.Controls.Add(this.txtMyDxcc);
			this.grpFieldsMyStation.Controls.Add(this.lblMyDxcc);
			this.grpFieldsMyStation.Controls.Add(this.lblStationCallsign);
			this.grpFieldsMyStation.Controls.Add(this.cboMyCountry);
			this.grpFieldsMyStation.Controls.Add(this.lblMyCountry);
			this.grpFieldsMyStation.Controls.Add(this.txtTxPwr);
			this.grpFieldsMyStation.Controls.Add(this.lblOperator);
			this.grpFieldsMyStation.Controls.Add(this.lblOwnerCallsign);
			this.grpFieldsMyStation.Controls.Add(this.txtOperator);
			this.grpFieldsMyStation.Controls.Add(this.lblTxPwr);
			this.grpFieldsMyStation.Controls.Add(this.txtOwnerCallsign);
			this.grpFieldsMyStation.Location = new System.Drawing.Point(15, 709);
			this.grpFieldsMyStation.Name = "grpFieldsStation";
			this.grpFieldsMyStation.Size = new System.Drawing.Size(209, 270);
			this.grpFieldsMyStation.TabIndex = 30;
			this.grpFieldsMyStation.TabStop = false;
			this.grpFieldsMyStation.Text = "My Station";
			this.grpFieldsMyStation.Visible = false;
			// 
			// lblMyAntenna
			// 
			this.lblMyAntenna.AutoSize = true;
			this.lblMyAntenna.CausesValidation = false;
			this.lblMyAntenna.Location = new System.Drawing.Point(6, 242);
			this.lblMyAntenna.Name = "lblMyAntenna";
			this.lblMyAntenna.Size = new System.Drawing.Size(67, 13);
			this.lblMyAntenna.TabIndex = 17;
			this.lblMyAntenna.Text = "My Antenna:";
			// 
			// lblMyRadio
			// 
			this.lblMyRadio.AutoSize = true;
			this.lblMyRadio.CausesValidation = false;
			this.lblMyRadio.Location = new System.Drawing.Point(6, 215);
			this.lblMyRadio.Name = "lblMyRadio";
			this.lblMyRadio.Size = new System.Drawing.Size(55, 13);
			this.lblMyRadio.TabIndex = 15;
			this.lblMyRadio.Text = "My Radio:";
			// 
			// lblMyDxcc
			// 
			this.lblMyDxcc.AutoSize = true;
			this.lblMyDxcc.CausesValidation = false;
			this.lblMyDxcc.Location = new System.Drawing.Point(6, 136);
			this.lblMyDxcc.Name = "lblMyDxcc";
			this.lblMyDxcc.Size = new System.Drawing.Size(56, 13);
			this.lblMyDxcc.TabIndex = 11;
			this.lblMyDxcc.Text = "My DXCC:";
			// 
			// lblStationCallsign
			// 
			this.lblStationCallsign.AutoSize = true;
			this.lblStationCallsign.CausesValidation = false;
			this.lblStationCallsign.Location = new System.Drawing.Point(6, 26);
			this.lblStationCallsign.Name = "lblStationCallsign";
			this.lblStationCallsign.Size = new System.Drawing.Size(71, 13);
			this.lblStationCallsign.TabIndex = 7;
			this.lblStationCallsign.Text = "Callsign Sent:";
			// 
			// lblMyCountry
			// 
			this.lblMyCountry.AutoSize = true;
			this.lblMyCountry.CausesValidation = false;
			this.lblMyCountry.Location = new System.Drawing.Point(6, 107);
			this.lblMyCountry.Name = "lblMyCountry";
			this.lblMyCountry.Size = new System.Drawing.Size(63, 13);
			this.lblMyCountry.TabIndex = 10;
			this.lblMyCountry.Text = "My Country:";
			// 
			// lblOperator
			// 
			this.lblOperator.AutoSize = true;
			this.lblOperator.CausesValidation = false;
			this.lblOperator.Location = new System.Drawing.Point(6, 79);
			this.lblOperator.Name = "lblOperator";
			this.lblOperator.Size = new System.Drawing.Size(47, 13);
			this.lblOperator.TabIndex = 9;
			this.lblOperator.Text = "Op. Call:";
			// 
			// lblOwnerCallsign
			// 
			this.lblOwnerCallsign.AutoSize = true;
			this.lblOwnerCallsign.CausesValidation = false;
			this.lblOwnerCallsign.Location = new System.Drawing.Point(6, 53);
			this.lblOwnerCallsign.Name = "lblOwnerCallsign";
			this.lblOwnerCallsign.Size = new System.Drawing.Size(61, 13);
			this.lblOwnerCallsign.TabIndex = 8;
			this.lblOwnerCallsign.Text = "Owner Call:";
			// 
			// grpFieldsRsgbVhfContest
			// 
			this.grpFieldsRsgbVhfContest.Controls.Add(this.lblRsgbVhfContestInclusion);
			this.grpFieldsRsgbVhfContest.Controls.Add(this.cboRsgbVhfContestsInclusion);
			this.grpFieldsRsgbVhfContest.Location = new System.Drawing.Point(287, 848);
			this.grpFieldsRsgbVhfContest.Name = "grpFieldsRsgbVhfContest";
			this.grpFieldsRsgbVhfContest.Size = new System.Drawing.Size(209, 55);
			this.grpFieldsRsgbVhfContest.TabIndex = 34;
			this.grpFieldsRsgbVhfContest.TabStop = false;
			this.grpFieldsRsgbVhfContest.Text = "RSGB VHF Contests";
			this.grpFieldsRsgbVhfContest.Visible = false;
			// 
			// lblSrxString
			// 
			this.lblSrxString.AutoSize = true;
			this.lblSrxString.CausesValidation = false;
			this.lblSrxString.Location = new System.Drawing.Point(198, 141);
			this.lblSrxString.Name = "lblSrxString";
			this.lblSrxString.Size = new System.Drawing.Size(34, 13);
			this.lblSrxString.TabIndex = 2;
			this.lblSrxString.Text = "Extra:";
			// 
			// grpShowFields
			// 
			this.grpShowFields.CausesValidation = false;
			this.grpShowFields.Controls.Add(this.rbShowFieldsLotw);
			this.grpShowFields.Controls.Add(this.rbShowFieldsClubLog);
			this.grpShowFields.Controls.Add(this.rbShowFieldsEqsl);
			this.grpShowFields.Controls.Add(this.rbShowFieldsSOTA);
			this.grpShowFields.Controls.Add(this.rbShowFieldsQsl);
			this.grpShowFields.Controls.Add(this.rbShowFieldsMyStation);
			this.grpShowFields.Controls.Add(this.rbShowFieldsFists);
			this.grpShowFields.Controls.Add(this.rbShowFieldsRsgbVhfContest);
			this.grpShowFields.Location = new System.Drawing.Point(6, 364);
			this.grpShowFields.Name = "grpShowFields";
			this.grpShowFields.Size = new System.Drawing.Size(283, 75);
			this.grpShowFields.TabIndex = 34;
			this.grpShowFields.TabStop = false;
			this.grpShowFields.Text = "Show Additional Fields";
			// 
			// lblStx
			// 
			this.lblStx.AutoSize = true;
			this.lblStx.CausesValidation = false;
			this.lblStx.Location = new System.Drawing.Point(126, 168);
			this.lblStx.Name = "lblStx";
			this.lblStx.Size = new System.Drawing.Size(17, 13);
			this.lblStx.TabIndex = 56;
			this.lblStx.Text = "#:";
			// 
			// lblSrx
			// 
			this.lblSrx.AutoSize = true;
			this.lblSrx.CausesValidation = false;
			this.lblSrx.Location = new System.Drawing.Point(126, 142);
			this.lblSrx.Name = "lblSrx";
			this.lblSrx.Size = new System.Drawing.Size(17, 13);
			this.lblSrx.TabIndex = 55;
			this.lblSrx.Text = "#:";
			// 
			// lblDuration
			// 
			this.lblDuration.AutoSize = true;
			this.lblDuration.Location = new System.Drawing.Point(178, 60);
			this.lblDuration.Name = "lblDuration";
			this.lblDuration.Size = new System.Drawing.Size(65, 13);
			this.lblDuration.TabIndex = 58;
			this.lblDuration.Text = "QSO length:";
			// 
			// lblDistance
			// 
			this.lblDistance.AutoSize = true;
			this.lblDistance.Location = new System.Drawing.Point(148, 249);
			this.lblDistance.Name = "lblDistance";
			this.lblDistance.Size = new System.Drawing.Size(75, 13);
			this.lblDistance.TabIndex = 60;
			this.lblDistance.Text = "Distance (km):";
			// 
			// grpFieldsQsl
			// 
			this.grpFieldsQsl.Controls.Add(this.btnSetQslSDate);
			this.grpFieldsQsl.Controls.Add(this.btnSetQslRDate);
			this.grpFieldsQsl.Controls.Add(this.dtpQslRDate);
			this.grpFieldsQsl.Controls.Add(this.lblQslRDate);
			this.grpFieldsQsl.Controls.Add(this.lblQslRcvd);
			this.grpFieldsQsl.Controls.Add(this.cboQslRcvd);
			this.grpFieldsQsl.Controls.Add(this.dtpQslSDate);
			this.grpFieldsQsl.Controls.Add(this.lblQslSDate);
			this.grpFieldsQsl.Controls.Add(this.lblQslSent);
			this.grpFieldsQsl.Controls.Add(this.cboQslSent);
			this.grpFieldsQsl.Location = new System.Drawing.Point(287, 623);
			this.grpFieldsQsl.Name = "grpFieldsQsl";
			this.grpFieldsQsl.Size = new System.Drawing.Size(209, 133);
			this.grpFieldsQsl.TabIndex = 32;
			this.grpFieldsQsl.TabStop = false;
			this.grpFieldsQsl.Text = "Paper QSL";
			this.grpFieldsQsl.Visible = false;
			// 
			// lblQslRDate
			// 
			this.lblQslRDate.AutoSize = true;
			this.lblQslRDate.CausesValidation = false;
			this.lblQslRDate.Location = new System.Drawing.Point(6, 52);
			this.lblQslRDate.Name = "lblQslRDate";
			this.lblQslRDate.Size = new System.Drawing.Size(62, 13);
			this.lblQslRDate.TabIndex = 2;
			this.lblQslRDate.Text = "Rcvd Date:";
			// 
			// lblQslRcvd
			// 
			this.lblQslRcvd.AutoSize = true;
			this.lblQslRcvd.CausesValidation = false;
			this.lblQslRcvd.Location = new System.Drawing.Point(6, 26);
			this.lblQslRcvd.Name = "lblQslRcvd";
			this.lblQslRcvd.Size = new System.Drawing.Size(56, 13);
			this.lblQslRcvd.TabIndex = 0;
			this.lblQslRcvd.Text = "Received:";
			// 
			// lblQslSDate
			// 
			this.lblQslSDate.AutoSize = true;
			this.lblQslSDate.CausesValidation = false;
			this.lblQslSDate.Location = new System.Drawing.Point(6, 105);
			this.lblQslSDate.Name = "lblQslSDate";
			this.lblQslSDate.Size = new System.Drawing.Size(58, 13);
			this.lblQslSDate.TabIndex = 7;
			this.lblQslSDate.Text = "Sent Date:";
			// 
			// lblQslSent
			// 
			this.lblQslSent.AutoSize = true;
			this.lblQslSent.CausesValidation = false;
			this.lblQslSent.Location = new System.Drawing.Point(6, 79);
			this.lblQslSent.Name = "lblQslSent";
			this.lblQslSent.Size = new System.Drawing.Size(32, 13);
			this.lblQslSent.TabIndex = 5;
			this.lblQslSent.Text = "Sent:";
			// 
			// lblCnty
			// 
			this.lblCnty.AutoSize = true;
			this.lblCnty.CausesValidation = false;
			this.lblCnty.Location = new System.Drawing.Point(179, 222);
			this.lblCnty.Name = "lblCnty";
			this.lblCnty.Size = new System.Drawing.Size(43, 13);
			this.lblCnty.TabIndex = 15;
			this.lblCnty.Text = "County:";
			// 
			// lblQsoComplete
			// 
			this.lblQsoComplete.AutoSize = true;
			this.lblQsoComplete.CausesValidation = false;
			this.lblQsoComplete.Location = new System.Drawing.Point(12, 267);
			this.lblQsoComplete.Name = "lblQsoComplete";
			this.lblQsoComplete.Size = new System.Drawing.Size(57, 26);
			this.lblQsoComplete.TabIndex = 64;
			this.lblQsoComplete.Text = "Completed\r\nQSO:\r\n";
			// 
			// lblQslMsg
			// 
			this.lblQslMsg.AutoSize = true;
			this.lblQslMsg.CausesValidation = false;
			this.lblQslMsg.Location = new System.Drawing.Point(304, 114);
			this.lblQslMsg.Name = "lblQslMsg";
			this.lblQslMsg.Size = new System.Drawing.Size(77, 13);
			this.lblQslMsg.TabIndex = 7;
			this.lblQslMsg.Text = "QSL Message:";
			// 
			// grpFieldsSOTA
			// 
			this.grpFieldsSOTA.Controls.Add(this.txtSOTARef);
			this.grpFieldsSOTA.Controls.Add(this.lblSOTARef);
			this.grpFieldsSOTA.Controls.Add(this.lblMySOTARef);
			this.grpFieldsSOTA.Controls.Add(this.txtMySOTARef);
			this.grpFieldsSOTA.Location = new System.Drawing.Point(288, 762);
			this.grpFieldsSOTA.Name = "grpFieldsSOTA";
			this.grpFieldsSOTA.Size = new System.Drawing.Size(209, 80);
			this.grpFieldsSOTA.TabIndex = 31;
			this.grpFieldsSOTA.TabStop = false;
			this.grpFieldsSOTA.Text = "SOTA";
			this.grpFieldsSOTA.Visible = false;
			// 
			// lblSOTARef
			// 
			this.lblSOTARef.AutoSize = true;
			this.lblSOTARef.CausesValidation = false;
			this.lblSOTARef.Location = new System.Drawing.Point(6, 26);
			this.lblSOTARef.Name = "lblSOTARef";
			this.lblSOTARef.Size = new System.Drawing.Size(68, 13);
			this.lblSOTARef.TabIndex = 7;
			this.lblSOTARef.Text = "Rcvd SOTA:";
			// 
			// lblMySOTARef
			// 
			this.lblMySOTARef.AutoSize = true;
			this.lblMySOTARef.CausesValidation = false;
			this.lblMySOTARef.Location = new System.Drawing.Point(6, 53);
			this.lblMySOTARef.Name = "lblMySOTARef";
			this.lblMySOTARef.Size = new System.Drawing.Size(56, 13);
			this.lblMySOTARef.TabIndex = 8;
			this.lblMySOTARef.Text = "My SOTA:";
			// 
			// grpFieldsEqsl
			// 
			this.grpFieldsEqsl.Controls.Add(this.btnSetEqslSDate);
			this.grpFieldsEqsl.Controls.Add(this.btnSetEqslRDate);
			this.grpFieldsEqsl.Controls.Add(this.dtpEqslRDate);
			this.grpFieldsEqsl.Controls.Add(this.lblEqslRDate);
			this.grpFieldsEqsl.Controls.Add(this.lblEqslRcvd);
			this.grpFieldsEqsl.Controls.Add(this.cboEqslRcvd);
			this.grpFieldsEqsl.Controls.Add(this.dtpEqslSDate);
			this.grpFieldsEqsl.Controls.Add(this.lblEqslSDate);
			this.grpFieldsEqsl.Controls.Add(this.lblEqslSent);
			this.grpFieldsEqsl.Controls.Add(this.cboEqslSent);
			this.grpFieldsEqsl.Location = new System.Drawing.Point(15, 484);
			this.grpFieldsEqsl.Name = "grpFieldsEqsl";
			this.grpFieldsEqsl.Size = new System.Drawing.Size(209, 133);
			this.grpFieldsEqsl.TabIndex = 33;
			this.grpFieldsEqsl.TabStop = false;
			this.grpFieldsEqsl.Text = "eQSL";
			this.grpFieldsEqsl.Visible = false;
			// 
			// lblEqslRDate
			// 
			this.lblEqslRDate.AutoSize = true;
			this.lblEqslRDate.CausesValidation = false;
			this.lblEqslRDate.Location = new System.Drawing.Point(6, 52);
			this.lblEqslRDate.Name = "lblEqslRDate";
			this.lblEqslRDate.Size = new System.Drawing.Size(62, 13);
			this.lblEqslRDate.TabIndex = 2;
			this.lblEqslRDate.Text = "Rcvd Date:";
			// 
			// lblEqslRcvd
			// 
			this.lblEqslRcvd.AutoSize = true;
			this.lblEqslRcvd.CausesValidation = false;
			this.lblEqslRcvd.Location = new System.Drawing.Point(6, 26);
			this.lblEqslRcvd.Name = "lblEqslRcvd";
			this.lblEqslRcvd.Size = new System.Drawing.Size(56, 13);
			this.lblEqslRcvd.TabIndex = 0;
			this.lblEqslRcvd.Text = "Received:";
			// 
			// lblEqslSDate
			// 
			this.lblEqslSDate.AutoSize = true;
			this.lblEqslSDate.CausesValidation = false;
			this.lblEqslSDate.Location = new System.Drawing.Point(6, 105);
			this.lblEqslSDate.Name = "lblEqslSDate";
			this.lblEqslSDate.Size = new System.Drawing.Size(58, 13);
			this.lblEqslSDate.TabIndex = 7;
			this.lblEqslSDate.Text = "Sent Date:";
			// 
			// lblEqslSent
			// 
			this.lblEqslSent.AutoSize = true;
			this.lblEqslSent.CausesValidation = false;
			this.lblEqslSent.Location = new System.Drawing.Point(6, 78);
			this.lblEqslSent.Name = "lblEqslSent";
			this.lblEqslSent.Size = new System.Drawing.Size(32, 13);
			this.lblEqslSent.TabIndex = 5;
			this.lblEqslSent.Text = "Sent:";
			// 
			// grpFieldsClubLog
			// 
			this.grpFieldsClubLog.Controls.Add(this.btnSetClubLogUploadDate);
			this.grpFieldsClubLog.Controls.Add(this.dtpClubLogUploadDate);
			this.grpFieldsClubLog.Controls.Add(this.lblClubLogUploadDate);
			this.grpFieldsClubLog.Controls.Add(this.lblClubLogUpload);
			this.grpFieldsClubLog.Controls.Add(this.cboClubLogUpload);
			this.grpFieldsClubLog.Location = new System.Drawing.Point(15, 623);
			this.grpFieldsClubLog.Name = "grpFieldsClubLog";
			this.grpFieldsClubLog.Size = new System.Drawing.Size(209, 80);
			this.grpFieldsClubLog.TabIndex = 34;
			this.grpFieldsClubLog.TabStop = false;
			this.grpFieldsClubLog.Text = "Club Log";
			this.grpFieldsClubLog.Visible = false;
			// 
			// lblClubLogUploadDate
			// 
			this.lblClubLogUploadDate.AutoSize = true;
			this.lblClubLogUploadDate.CausesValidation = false;
			this.lblClubLogUploadDate.Location = new System.Drawing.Point(6, 52);
			this.lblClubLogUploadDate.Name = "lblClubLogUploadDate";
			this.lblClubLogUploadDate.Size = new System.Drawing.Size(33, 13);
			this.lblClubLogUploadDate.TabIndex = 7;
			this.lblClubLogUploadDate.Text = "Date:";
			// 
			// lblClubLogUpload
			// 
			this.lblClubLogUpload.AutoSize = true;
			this.lblClubLogUpload.CausesValidation = false;
			this.lblClubLogUpload.Location = new System.Drawing.Point(6, 26);
			this.lblClubLogUpload.Name = "lblClubLogUpload";
			this.lblClubLogUpload.Size = new System.Drawing.Size(56, 13);
			this.lblClubLogUpload.TabIndex = 5;
			this.lblClubLogUpload.Text = "Uploaded:";
			// 
			// grpFieldsLotw
			// 
			this.grpFieldsLotw.Controls.Add(this.btnSetLotwSDate);
			this.grpFieldsLotw.Controls.Add(this.btnSetLotwRDate);
			this.grpFieldsLotw.Controls.Add(this.dtpLotwRDate);
			this.grpFieldsLotw.Controls.Add(this.lblLotwRDate);
			this.grpFieldsLotw.Controls.Add(this.lblLotwRcvd);
			this.grpFieldsLotw.Controls.Add(this.cboLotwRcvd);
			this.grpFieldsLotw.Controls.Add(this.dtpLotwSDate);
			this.grpFieldsLotw.Controls.Add(this.lblLotwSDate);
			this.grpFieldsLotw.Controls.Add(this.lblLotwSent);
			this.grpFieldsLotw.Controls.Add(this.cboLotwSent);
			this.grpFieldsLotw.Location = new System.Drawing.Point(287, 484);
			this.grpFieldsLotw.Name = "grpFieldsLotw";
			this.grpFieldsLotw.Size = new System.Drawing.Size(209, 133);
			this.grpFieldsLotw.TabIndex = 34;
			this.grpFieldsLotw.TabStop = false;
			this.grpFieldsLotw.Text = "LoTW";
			this.grpFieldsLotw.Visible = false;
			// 
			// lblLotwRDate
			// 
			this.lblLotwRDate.AutoSize = true;
			this.lblLotwRDate.CausesValidation = false;
			this.lblLotwRDate.Location = new System.Drawing.Point(6, 52);
			this.lblLotwRDate.Name = "lblLotwRDate";
			this.lblLotwRDate.Size = new System.Drawing.Size(62, 13);
			this.lblLotwRDate.TabIndex = 2;
			this.lblLotwRDate.Text = "Rcvd Date:";
			// 
			// lblLotwRcvd
			// 
			this.lblLotwRcvd.AutoSize = true;
			this.lblLotwRcvd.CausesValidation = false;
			this.lblLotwRcvd.Location = new System.Drawing.Point(6, 26);
			this.lblLotwRcvd.Name = "lblLotwRcvd";
			this.lblLotwRcvd.Size = new System.Drawing.Size(56, 13);
			this.lblLotwRcvd.TabIndex = 0;
			this.lblLotwRcvd.Text = "Received:";
			// 
			// lblLotwSDate
			// 
			this.lblLotwSDate.AutoSize = true;
			this.lblLotwSDate.CausesValidation = false;
			this.lblLotwSDate.Location = new System.Drawing.Point(6, 105);
			this.lblLotwSDate.Name = "lblLotwSDate";
			this.lblLotwSDate.Size = new System.Drawing.Size(58, 13);
			this.lblLotwSDate.TabIndex = 7;
			this.lblLotwSDate.Text = "Sent Date:";
			// 
			// lblLotwSent
			// 
			this.lblLotwSent.AutoSize = true;
			this.lblLotwSent.CausesValidation = false;
			this.lblLotwSent.Location = new System.Drawing.Point(6, 79);
			this.lblLotwSent.Name = "lblLotwSent";
			this.lblLotwSent.Size = new System.Drawing.Size(32, 13);
			this.lblLotwSent.TabIndex = 5;
			this.lblLotwSent.Text = "Sent:";
			// 
			// toolStrip
			// 
			this.toolStrip.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsBtnSave,
            this.tsBtnSaveClose,
            this.tsBtnHelp,
            this.tsbBtnClose});
			this.toolStrip.Location = new System.Drawing.Point(0, 966);
			this.toolStrip.Name = "toolStrip";
			this.toolStrip.Size = new System.Drawing.Size(519, 25);
			this.toolStrip.TabIndex = 65;
			this.toolStrip.Text = "toolStrip1";
			// 
			// tsBtnSave
			// 
			this.tsBtnSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.tsBtnSave.Image = ((System.Drawing.Image)(resources.GetObject("tsBtnSave.Image")));
			this.tsBtnSave.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsBtnSave.Margin = new System.Windows.Forms.Padding(2, 1, 2, 2);
			this.tsBtnSave.Name = "tsBtnSave";
			this.tsBtnSave.Size = new System.Drawing.Size(35, 22);
			this.tsBtnSave.Text = "Save";
			this.tsBtnSave.ToolTipText = "Save the current QSO details, keeping the dialog open to log another QSO.";
			this.tsBtnSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// tsBtnSaveClose
			// 
			this.tsBtnSaveClose.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.tsBtnSaveClose.Image = ((System.Drawing.Image)(resources.GetObject("tsBtnSaveClose.Image")));
			this.tsBtnSaveClose.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsBtnSaveClose.Margin = new System.Windows.Forms.Padding(2, 1, 2, 2);
			this.tsBtnSaveClose.Name = "tsBtnSaveClose";
			this.tsBtnSaveClose.Size = new System.Drawing.Size(74, 22);
			this.tsBtnSaveClose.Text = "Save && Close";
			this.tsBtnSaveClose.ToolTipText = "Save the current QSO details and close the dialog.";
			this.tsBtnSaveClose.Click += new System.EventHandler(this.btnSaveClose_Click);
			// 
			// tsBtnHelp
			// 
			this.tsBtnHelp.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.tsBtnHelp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.tsBtnHelp.Image = ((System.Drawing.Image)(resources.GetObject("tsBtnHelp.Image")));
			this.tsBtnHelp.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsBtnHelp.Margin = new System.Windows.Forms.Padding(2, 1, 2, 2);
			this.tsBtnHelp.Name = "tsBtnHelp";
			this.tsBtnHelp.Size = new System.Drawing.Size(32, 22);
			this.tsBtnHelp.Text = "Help";
			this.tsBtnHelp.ToolTipText = "Display help for this dialog.";
			this.tsBtnHelp.Click += new System.EventHandler(this.btnHelp_Click);
			// 
			// tsbBtnClose
			// 
			this.tsbBtnClose.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.tsbBtnClose.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.tsbBtnClose.Image = ((System.Drawing.Image)(resources.GetObject("tsbBtnClose.Image")));
			this.tsbBtnClose.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbBtnClose.Margin = new System.Windows.Forms.Padding(2, 1, 2, 2);
			this.tsbBtnClose.Name = "tsbBtnClose";
			this.tsbBtnClose.Size = new System.Drawing.Size(37, 22);
			this.tsbBtnClose.Text = "Close";
			this.tsbBtnClose.ToolTipText = "Close the dialog.";
			this.tsbBtnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// dtpLotwRDate
			// 
			this.dtpLotwRDate.CausesValidation = false;
			this.dtpLotwRDate.CustomFormat = "yyyy/MM/dd";
			this.dtpLotwRDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dtpLotwRDate.Location = new System.Drawing.Point(76, 49);
			this.dtpLotwRDate.Name = "dtpLotwRDate";
			this.dtpLotwRDate.Size = new System.Drawing.Size(95, 20);
			this.dtpLotwRDate.TabIndex = 3;
			this.toolTip.SetToolTip(this.dtpLotwRDate, "The date you received a confirmation from LoTW");
			this.dtpLotwRDate.Visible = false;
			this.dtpLotwRDate.ValueChanged += new System.EventHandler(this.dtpLotwRDate_ValueChanged);
			this.dtpLotwRDate.Validating += new System.ComponentModel.CancelEventHandler(this.dtpLotwRDate_Validating);
			// 
			// dtpLotwSDate
			// 
			this.dtpLotwSDate.CausesValidation = false;
			this.dtpLotwSDate.CustomFormat = "yyyy/MM/dd";
			this.dtpLotwSDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dtpLotwSDate.Location = new System.Drawing.Point(76, 102);
			this.dtpLotwSDate.Name = "dtpLotwSDate";
			this.dtpLotwSDate.Size = new System.Drawing.Size(95, 20);
			this.dtpLotwSDate.TabIndex = 8;
			this.toolTip.SetToolTip(this.dtpLotwSDate, "The date you uploaded the QSO to LoTW");
			this.dtpLotwSDate.Visible = false;
			this.dtpLotwSDate.ValueChanged += new System.EventHandler(this.dtpLotwSDate_ValueChanged);
			this.dtpLotwSDate.Validating += new System.ComponentModel.CancelEventHandler(this.dtpLotwSDate_Validating);
			// 
			// dtpClubLogUploadDate
			// 
			this.dtpClubLogUploadDate.CausesValidation = false;
			this.dtpClubLogUploadDate.CustomFormat = "yyyy/MM/dd";
			this.dtpClubLogUploadDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dtpClubLogUploadDate.Location = new System.Drawing.Point(76, 49);
			this.dtpClubLogUploadDate.Name = "dtpClubLogUploadDate";
			this.dtpClubLogUploadDate.Size = new System.Drawing.Size(95, 20);
			this.dtpClubLogUploadDate.TabIndex = 8;
			this.toolTip.SetToolTip(this.dtpClubLogUploadDate, "The date you sent an eQSL.");
			this.dtpClubLogUploadDate.ValueChanged += new System.EventHandler(this.dtpClubLogUploadDate_ValueChanged);
			this.dtpClubLogUploadDate.Validating += new System.ComponentModel.CancelEventHandler(this.dtpClubLogUploadDate_Validating);
			// 
			// dtpEqslRDate
			// 
			this.dtpEqslRDate.CausesValidation = false;
			this.dtpEqslRDate.CustomFormat = "yyyy/MM/dd";
			this.dtpEqslRDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dtpEqslRDate.Location = new System.Drawing.Point(76, 49);
			this.dtpEqslRDate.Name = "dtpEqslRDate";
			this.dtpEqslRDate.Size = new System.Drawing.Size(95, 20);
			this.dtpEqslRDate.TabIndex = 3;
			this.toolTip.SetToolTip(this.dtpEqslRDate, "The date you received an eQSL");
			this.dtpEqslRDate.Visible = false;
			this.dtpEqslRDate.ValueChanged += new System.EventHandler(this.dtpEqslRDate_ValueChanged);
			this.dtpEqslRDate.Validating += new System.ComponentModel.CancelEventHandler(this.dtpEqslRDate_Validating);
			// 
			// dtpEqslSDate
			// 
			this.dtpEqslSDate.CausesValidation = false;
			this.dtpEqslSDate.CustomFormat = "yyyy/MM/dd";
			this.dtpEqslSDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dtpEqslSDate.Location = new System.Drawing.Point(76, 102);
			this.dtpEqslSDate.Name = "dtpEqslSDate";
			this.dtpEqslSDate.Size = new System.Drawing.Size(95, 20);
			this.dtpEqslSDate.TabIndex = 8;
			this.toolTip.SetToolTip(this.dtpEqslSDate, "The date you sent an eQSL.");
			this.dtpEqslSDate.Visible = false;
			this.dtpEqslSDate.ValueChanged += new System.EventHandler(this.dtpEqslSDate_ValueChanged);
			this.dtpEqslSDate.Validating += new System.ComponentModel.CancelEventHandler(this.dtpEqslSDate_Validating);
			// 
			// dtpQslRDate
			// 
			this.dtpQslRDate.CausesValidation = false;
			this.dtpQslRDate.CustomFormat = "yyyy/MM/dd";
			this.dtpQslRDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dtpQslRDate.Location = new System.Drawing.Point(76, 49);
			this.dtpQslRDate.Name = "dtpQslRDate";
			this.dtpQslRDate.Size = new System.Drawing.Size(95, 20);
			this.dtpQslRDate.TabIndex = 3;
			this.toolTip.SetToolTip(this.dtpQslRDate, "The date you received a QSL card.");
			this.dtpQslRDate.Visible = false;
			this.dtpQslRDate.ValueChanged += new System.EventHandler(this.dtpQslRDate_ValueChanged);
			this.dtpQslRDate.Validating += new System.ComponentModel.CancelEventHandler(this.dtpQslRDate_Validating);
			// 
			// dtpQslSDate
			// 
			this.dtpQslSDate.CausesValidation = false;
			this.dtpQslSDate.CustomFormat = "yyyy/MM/dd";
			this.dtpQslSDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dtpQslSDate.Location = new System.Drawing.Point(76, 102);
			this.dtpQslSDate.Name = "dtpQslSDate";
			this.dtpQslSDate.Size = new System.Drawing.Size(95, 20);
			this.dtpQslSDate.TabIndex = 8;
			this.toolTip.SetToolTip(this.dtpQslSDate, "The date you sent a QSL card.");
			this.dtpQslSDate.Visible = false;
			this.dtpQslSDate.ValueChanged += new System.EventHandler(this.dtpQslSDate_ValueChanged);
			this.dtpQslSDate.Validating += new System.ComponentModel.CancelEventHandler(this.dtpQslSDate_Validating);
			// 
			// dtpStartTime
			// 
			this.dtpStartTime.CausesValidation = false;
			this.dtpStartTime.CustomFormat = "HH:mm:ss    yyyy/MM/dd";
			this.dtpStartTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dtpStartTime.Location = new System.Drawing.Point(75, 21);
			this.dtpStartTime.Name = "dtpStartTime";
			this.dtpStartTime.Size = new System.Drawing.Size(156, 20);
			this.dtpStartTime.TabIndex = 0;
			this.toolTip.SetToolTip(this.dtpStartTime, "The QSO start time and date.");
			this.dtpStartTime.ValueChanged += new System.EventHandler(this.dtpStartTime_ValueChanged);
			this.dtpStartTime.Validating += new System.ComponentModel.CancelEventHandler(this.dtpStartTime_Validating);
			// 
			// NewFistsAmQso
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnClose;
			this.ClientSize = new System.Drawing.Size(519, 991);
			this.Controls.Add(this.toolStrip);
			this.Controls.Add(this.grpFieldsLotw);
			this.Controls.Add(this.grpFieldsClubLog);
			this.Controls.Add(this.grpFieldsEqsl);
			this.Controls.Add(this.grpFieldsSOTA);
			this.Controls.Add(this.txtQslMsg);
			this.Controls.Add(this.lblQsoComplete);
			this.Controls.Add(this.cboQsoComplete);
			this.Controls.Add(this.txtCnty);
			this.Controls.Add(this.grpFieldsRsgbVhfContest);
			this.Controls.Add(this.grpFieldsQsl);
			this.Controls.Add(this.lblQslMsg);
			this.Controls.Add(this.grpFieldsMyStation);
			this.Controls.Add(this.cboState);
			this.Controls.Add(this.lblState);
			this.Controls.Add(this.txtDistance);
			this.Controls.Add(this.txtSrx);
			this.Controls.Add(this.lblSrxString);
			this.Controls.Add(this.txtSrxString);
			this.Controls.Add(this.txtDuration);
			this.Controls.Add(this.lblDuration);
			this.Controls.Add(this.btnSetStartToEndTime);
			this.Controls.Add(this.btnSetEndToStartTime);
			this.Controls.Add(this.txtStx);
			this.Controls.Add(this.lblStx);
			this.Controls.Add(this.lblSrx);
			this.Controls.Add(this.grpShowFields);
			this.Controls.Add(this.grpFieldsFists);
			this.Controls.Add(this.lblLocator);
			this.Controls.Add(this.txtGridSquare);
			this.Controls.Add(this.txtDxcc);
			this.Controls.Add(this.dtpStartTime);
			this.Controls.Add(this.lblRxPwr);
			this.Controls.Add(this.txtRxPwr);
			this.Controls.Add(this.lblDxcc);
			this.Controls.Add(this.lblStar6);
			this.Controls.Add(this.lblStar5);
			this.Controls.Add(this.lblStar4);
			this.Controls.Add(this.lblStar3);
			this.Controls.Add(this.lblStar2);
			this.Controls.Add(this.lblStar1);
			this.Controls.Add(this.lblComment);
			this.Controls.Add(this.txtComment);
			this.Controls.Add(this.txtFreq);
			this.Controls.Add(this.lblFreqMHz);
			this.Controls.Add(this.btnHelp);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.btnSaveClose);
			this.Controls.Add(this.cboCountry);
			this.Controls.Add(this.lblCountry);
			this.Controls.Add(this.btnSave);
			this.Controls.Add(this.txtAge);
			this.Controls.Add(this.lblAge);
			this.Controls.Add(this.lblRstSent);
			this.Controls.Add(this.txtRstSent);
			this.Controls.Add(this.cboMode);
			this.Controls.Add(this.lblMode);
			this.Controls.Add(this.btnSetEndTime);
			this.Controls.Add(this.btnSetStartTime);
			this.Controls.Add(this.dtpEndTime);
			this.Controls.Add(this.cboBand);
			this.Controls.Add(this.lblBand);
			this.Controls.Add(this.lblQth);
			this.Controls.Add(this.lblName);
			this.Controls.Add(this.txtQth);
			this.Controls.Add(this.lblRstRcvd);
			this.Controls.Add(this.txtName);
			this.Controls.Add(this.lblEnd);
			this.Controls.Add(this.txtRstRcvd);
			this.Controls.Add(this.lblStart);
			this.Controls.Add(this.lblFreq);
			this.Controls.Add(this.txtCall);
			this.Controls.Add(this.lblCall);
			this.Controls.Add(this.lblCnty);
			this.Controls.Add(this.lblDistance);
			this.helpProvider.SetHelpKeyword(this, "logginglognewqsodialog.htm");
			this.helpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "NewFistsAmQso";
			this.helpProvider.SetShowHelp(this, true);
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Log New QSO";
			this.Load += new System.EventHandler(this.NewQso_Load);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.NewQso_FormClosed);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.NewQso_FormClosing);
			this.LocationChanged += new System.EventHandler(this.NewQso_LocationChanged);
			this.ResizeEnd += new System.EventHandler(this.NewQso_ResizeEnd);
			((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
			this.grpFieldsFists.ResumeLayout(false);
			this.grpFieldsFists.PerformLayout();
			this.grpFieldsMyStation.ResumeLayout(false);
			this.grpFieldsMyStation.PerformLayout();
			this.grpFieldsRsgbVhfContest.ResumeLayout(false);
			this.grpFieldsRsgbVhfContest.PerformLayout();
			this.grpShowFields.ResumeLayout(false);
			this.grpShowFields.PerformLayout();
			this.grpFieldsQsl.ResumeLayout(false);
			this.grpFieldsQsl.PerformLayout();
			this.grpFieldsSOTA.ResumeLayout(false);
			this.grpFieldsSOTA.PerformLayout();
			this.grpFieldsEqsl.ResumeLayout(false);
			this.grpFieldsEqsl.PerformLayout();
			this.grpFieldsClubLog.ResumeLayout(false);
			this.grpFieldsClubLog.PerformLayout();
			this.grpFieldsLotw.ResumeLayout(false);
			this.grpFieldsLotw.PerformLayout();
			this.toolStrip.ResumeLayout(false);
			this.toolStrip.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion
	}
}

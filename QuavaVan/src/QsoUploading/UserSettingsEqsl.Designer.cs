namespace QuavaVan.QsoUploading {
	partial class UserSettingsEqsl {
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
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
			this.cboUpload = new System.Windows.Forms.ComboBox();
			this.lblUpload = new System.Windows.Forms.Label();
			this.lblEqslAccounts = new System.Windows.Forms.Label();
			this.lblStationCallsigns = new System.Windows.Forms.Label();
			this.lblEqsl = new System.Windows.Forms.LinkLabel();
			this.btnCheckAccounts = new System.Windows.Forms.Button();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.cmsDgvAccountsColumn = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.tsmiDgvAccountsColumnRemoveEqslAccount = new System.Windows.Forms.ToolStripMenuItem();
			this.cmsDgvAccountsCell = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.tsmiDgvAccountsCellCopy = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiDgvAccountsCellPaste = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiDgvAccountsCellDelete = new System.Windows.Forms.ToolStripMenuItem();
			this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
			this.txtStationCallsigns = new System.Windows.Forms.TextBox();
			this.btnStationCallsigns = new System.Windows.Forms.Button();
			this.pnlEqslAccounts = new System.Windows.Forms.Panel();
			this.pnlStationCallsigns = new System.Windows.Forms.Panel();
			this.dgvAccounts = new FlcDataGridView();
			this.colEqslCallsign = new System.Windows.Forms.DataGridViewComboBoxColumn();
			this.colEqslPassword = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colNickname = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colStartDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colEndDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.cmsDgvAccountsColumn.SuspendLayout();
			this.cmsDgvAccountsCell.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
			this.pnlEqslAccounts.SuspendLayout();
			this.pnlStationCallsigns.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgvAccounts)).BeginInit();
			this.SuspendLayout();
			// 
			// cboUpload
			// 
			this.cboUpload.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboUpload.FormattingEnabled = true;
			this.cboUpload.Items.AddRange(new object[] {
			"Never",
			"Manually when I request an upload",
			"Automatically after 1 hour",
			"Automatically after being logged"});
			this.cboUpload.Location = new System.Drawing.Point(132, 48);
			this.cboUpload.Name = "cboUpload";
			this.cboUpload.Size = new System.Drawing.Size(261, 21);
			this.cboUpload.TabIndex = 1;
			this.cboUpload.SelectedIndexChanged += new System.EventHandler(this.cboUpload_SelectedIndexChanged);
			// 
			// lblUpload
			// 
			this.lblUpload.AutoSize = true;
			this.lblUpload.Location = new System.Drawing.Point(9, 51);
			this.lblUpload.Name = "lblUpload";
			this.lblUpload.Size = new System.Drawing.Size(117, 13);
			this.lblUpload.TabIndex = 0;
			this.lblUpload.Text = "Upload QSOs to eQSL:";
			// 
			// lblEqslAccounts
			// 
			this.lblEqslAccounts.AutoSize = true;
			this.lblEqslAccounts.Location = new System.Drawing.Point(6, 3);
			this.lblEqslAccounts.Name = "lblEqslAccounts";
			this.lblEqslAccounts.Size = new System.Drawing.Size(85, 13);
			this.lblEqslAccounts.TabIndex = 2;
			this.lblEqslAccounts.Text = "eQSL Accounts:";
			// 
			// lblStationCallsigns
			// 
			this.lblStationCallsigns.AutoSize = true;
			this.lblStationCallsigns.Location = new System.Drawing.Point(3, 2);
			this.lblStationCallsigns.Name = "lblStationCallsigns";
			this.lblStationCallsigns.Size = new System.Drawing.Size(338, 13);
			this.lblStationCallsigns.TabIndex = 13;
			this.lblStationCallsigns.Text = "The account selected above is used with QSOs under these callsigns:";
			// 
			// lblEqsl
			// 
			this.lblEqsl.CausesValidation = false;
			this.lblEqsl.LinkArea = new System.Windows.Forms.LinkArea(31, 4);
			this.lblEqsl.Location = new System.Drawing.Point(12, 12);
			this.lblEqsl.Name = "lblEqsl";
			this.lblEqsl.Size = new System.Drawing.Size(508, 30);
			this.lblEqsl.TabIndex = 15;
			this.lblEqsl.TabStop = true;
			this.lblEqsl.Text = "The program can upload QSOs to eQSL.  You must have at least one eQSL account with the details below.";
			this.lblEqsl.UseCompatibleTextRendering = true;
			this.lblEqsl.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblEqsl_LinkClicked);
			// 
			// btnCheckAccounts
			// 
			this.btnCheckAccounts.Location = new System.Drawing.Point(214, 282);
			this.btnCheckAccounts.Name = "btnCheckAccounts";
			this.btnCheckAccounts.Size = new System.Drawing.Size(101, 23);
			this.btnCheckAccounts.TabIndex = 16;
			this.btnCheckAccounts.Text = "Test Accounts";
			this.btnCheckAccounts.UseVisualStyleBackColor = true;
			this.btnCheckAccounts.Visible = false;
			this.btnCheckAccounts.Click += new System.EventHandler(this.btnCheckAccounts_Click);
			// 
			// cmsDgvAccountsColumn
			// 
			this.cmsDgvAccountsColumn.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.tsmiDgvAccountsColumnRemoveEqslAccount});
			this.cmsDgvAccountsColumn.Name = "cmsDgvAccountsColumn";
			this.cmsDgvAccountsColumn.Size = new System.Drawing.Size(230, 26);
			this.cmsDgvAccountsColumn.Opening += new System.ComponentModel.CancelEventHandler(this.cmsDgvAccountsColumn_Opening);
			// 
			// tsmiDgvAccountsColumnRemoveEqslAccount
			// 
			this.tsmiDgvAccountsColumnRemoveEqslAccount.Image = global::QuavaVan.Properties.Resources.Delete;
			this.tsmiDgvAccountsColumnRemoveEqslAccount.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsmiDgvAccountsColumnRemoveEqslAccount.Name = "tsmiDgvAccountsColumnRemoveEqslAccount";
			this.tsmiDgvAccountsColumnRemoveEqslAccount.Size = new System.Drawing.Size(229, 22);
			this.tsmiDgvAccountsColumnRemoveEqslAccount.Text = "Remove eQSL Account Details";
			this.tsmiDgvAccountsColumnRemoveEqslAccount.Click += new System.EventHandler(this.tsmiDgvAccountsColumnRemoveEqslAccount_Click);
			// 
			// cmsDgvAccountsCell
			// 
			this.cmsDgvAccountsCell.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.tsmiDgvAccountsCellCopy,
			this.tsmiDgvAccountsCellPaste,
			this.tsmiDgvAccountsCellDelete});
			this.cmsDgvAccountsCell.Name = "cmsDgvAccountsCell";
			this.cmsDgvAccountsCell.Size = new System.Drawing.Size(151, 70);
			this.cmsDgvAccountsCell.Opening += new System.ComponentModel.CancelEventHandler(this.cmsDgvAccountsCell_Opening);
			// 
			// tsmiDgvAccountsCellCopy
			// 
			this.tsmiDgvAccountsCellCopy.Image = global::QuavaVan.Properties.Resources.Copy;
			this.tsmiDgvAccountsCellCopy.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsmiDgvAccountsCellCopy.Name = "tsmiDgvAccountsCellCopy";
			this.tsmiDgvAccountsCellCopy.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
			this.tsmiDgvAccountsCellCopy.Size = new System.Drawing.Size(150, 22);
			this.tsmiDgvAccountsCellCopy.Text = "Copy";
			this.tsmiDgvAccountsCellCopy.Click += new System.EventHandler(this.tsmiDgvAccountsCellCopy_Click);
			// 
			// tsmiDgvAccountsCellPaste
			// 
			this.tsmiDgvAccountsCellPaste.Image = global::QuavaVan.Properties.Resources.Paste;
			this.tsmiDgvAccountsCellPaste.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsmiDgvAccountsCellPaste.Name = "tsmiDgvAccountsCellPaste";
			this.tsmiDgvAccountsCellPaste.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V)));
			this.tsmiDgvAccountsCellPaste.Size = new System.Drawing.Size(150, 22);
			this.tsmiDgvAccountsCellPaste.Text = "Paste";
			this.tsmiDgvAccountsCellPaste.Click += new System.EventHandler(this.tsmiDgvAccountsCellPaste_Click);
			// 
			// tsmiDgvAccountsCellDelete
			// 
			this.tsmiDgvAccountsCellDelete.Image = global::QuavaVan.Properties.Resources.Delete;
			this.tsmiDgvAccountsCellDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsmiDgvAccountsCellDelete.Name = "tsmiDgvAccountsCellDelete";
			this.tsmiDgvAccountsCellDelete.ShortcutKeys = System.Windows.Forms.Keys.Delete;
			this.tsmiDgvAccountsCellDelete.Size = new System.Drawing.Size(150, 22);
			this.tsmiDgvAccountsCellDelete.Text = "Delete";
			this.tsmiDgvAccountsCellDelete.Click += new System.EventHandler(this.tsmiDgvAccountsCellDelete_Click);
			// 
			// errorProvider
			// 
			this.errorProvider.ContainerControl = this;
			// 
			// txtStationCallsigns
			// 
			this.txtStationCallsigns.Location = new System.Drawing.Point(6, 23);
			this.txtStationCallsigns.Name = "txtStationCallsigns";
			this.txtStationCallsigns.ReadOnly = true;
			this.txtStationCallsigns.Size = new System.Drawing.Size(446, 20);
			this.txtStationCallsigns.TabIndex = 17;
			// 
			// btnStationCallsigns
			// 
			this.btnStationCallsigns.Location = new System.Drawing.Point(449, 21);
			this.btnStationCallsigns.Name = "btnStationCallsigns";
			this.btnStationCallsigns.Size = new System.Drawing.Size(65, 23);
			this.btnStationCallsigns.TabIndex = 18;
			this.btnStationCallsigns.Text = "Change...";
			this.btnStationCallsigns.UseVisualStyleBackColor = true;
			this.btnStationCallsigns.Click += new System.EventHandler(this.btnStationCallsigns_Click);
			// 
			// pnlEqslAccounts
			// 
			this.pnlEqslAccounts.Controls.Add(this.pnlStationCallsigns);
			this.pnlEqslAccounts.Controls.Add(this.lblEqslAccounts);
			this.pnlEqslAccounts.Controls.Add(this.btnCheckAccounts);
			this.pnlEqslAccounts.Controls.Add(this.dgvAccounts);
			this.pnlEqslAccounts.Location = new System.Drawing.Point(3, 75);
			this.pnlEqslAccounts.Name = "pnlEqslAccounts";
			this.pnlEqslAccounts.Size = new System.Drawing.Size(529, 317);
			this.pnlEqslAccounts.TabIndex = 19;
			// 
			// pnlStationCallsigns
			// 
			this.pnlStationCallsigns.Controls.Add(this.lblStationCallsigns);
			this.pnlStationCallsigns.Controls.Add(this.btnStationCallsigns);
			this.pnlStationCallsigns.Controls.Add(this.txtStationCallsigns);
			this.pnlStationCallsigns.Location = new System.Drawing.Point(3, 159);
			this.pnlStationCallsigns.Name = "pnlStationCallsigns";
			this.pnlStationCallsigns.Size = new System.Drawing.Size(523, 48);
			this.pnlStationCallsigns.TabIndex = 19;
			// 
			// dgvAccounts
			// 
			dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.dgvAccounts.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
			this.dgvAccounts.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dgvAccounts.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
			this.colEqslCallsign,
			this.colEqslPassword,
			this.colNickname,
			this.colStartDate,
			this.colEndDate});
			this.dgvAccounts.ContextMenuStrip = this.cmsDgvAccountsColumn;
			dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
			dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
			dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.dgvAccounts.DefaultCellStyle = dataGridViewCellStyle2;
			this.dgvAccounts.Enabled = false;
			this.dgvAccounts.EnterKeyMovesRight = true;
			this.dgvAccounts.Location = new System.Drawing.Point(9, 19);
			this.dgvAccounts.MultiSelect = false;
			this.dgvAccounts.Name = "dgvAccounts";
			dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.dgvAccounts.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
			this.dgvAccounts.Size = new System.Drawing.Size(508, 133);
			this.dgvAccounts.TabIndex = 3;
			this.dgvAccounts.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dgvAccounts_MouseDown);
			this.dgvAccounts.UserDeletingRow += new System.Windows.Forms.DataGridViewRowCancelEventHandler(this.dgvAccounts_UserDeletingRow);
			this.dgvAccounts.CellErrorTextChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvAccounts_CellErrorTextChanged);
			this.dgvAccounts.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.dgvAccounts_CellBeginEdit);
			this.dgvAccounts.RowEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvAccounts_RowEnter);
			this.dgvAccounts.RowValidating += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.dgvAccounts_RowValidating);
			this.dgvAccounts.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dgvAccounts_CellFormatting);
			this.dgvAccounts.RowLeave += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvAccounts_RowLeave);
			this.dgvAccounts.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dgvAccounts_CellValidating);
			this.dgvAccounts.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this.dgvAccounts_RowsAdded);
			this.dgvAccounts.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvAccounts_CellEndEdit);
			this.dgvAccounts.RowValidated += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvAccounts_RowValidated);
			this.dgvAccounts.DefaultValuesNeeded += new System.Windows.Forms.DataGridViewRowEventHandler(this.dgvAccounts_DefaultValuesNeeded);
			this.dgvAccounts.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dgvAccounts_DataError);
			this.dgvAccounts.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dgvAccounts_KeyDown);
			this.dgvAccounts.RowsRemoved += new System.Windows.Forms.DataGridViewRowsRemovedEventHandler(this.dgvAccounts_RowsRemoved);
			this.dgvAccounts.SelectionChanged += new System.EventHandler(this.dgvAccounts_SelectionChanged);
			// 
			// colEqslCallsign
			// 
			this.colEqslCallsign.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.colEqslCallsign.ContextMenuStrip = this.cmsDgvAccountsCell;
			this.colEqslCallsign.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.ComboBox;
			this.colEqslCallsign.DisplayStyleForCurrentCellOnly = true;
			this.colEqslCallsign.HeaderText = "*eQSL Callsign";
			this.colEqslCallsign.Name = "colEqslCallsign";
			this.colEqslCallsign.ToolTipText = "The callsign registered in the eQSL account.\r\nE.g. G9ABC";
			// 
			// colEqslPassword
			// 
			this.colEqslPassword.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.colEqslPassword.ContextMenuStrip = this.cmsDgvAccountsCell;
			dataGridViewCellStyle4.NullValue = null;
			this.colEqslPassword.DefaultCellStyle = dataGridViewCellStyle4;
			this.colEqslPassword.HeaderText = "*eQSL Password";
			this.colEqslPassword.Name = "colEqslPassword";
			this.colEqslPassword.ToolTipText = "The password registered in the eQSL account.";
			// 
			// colNickname
			// 
			this.colNickname.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.colNickname.ContextMenuStrip = this.cmsDgvAccountsCell;
			this.colNickname.HeaderText = "Nickname";
			this.colNickname.Name = "colNickname";
			this.colNickname.ToolTipText = "The Nickname registered in the eQSL account.\r\nE.g. Home";
			// 
			// colStartDate
			// 
			this.colStartDate.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.colStartDate.ContextMenuStrip = this.cmsDgvAccountsCell;
			this.colStartDate.FillWeight = 120F;
			this.colStartDate.HeaderText = "Start Date";
			this.colStartDate.Name = "colStartDate";
			this.colStartDate.ToolTipText = "The start date and time registered in the eQSL account.\r\nE.g. 2010/12/24 00:00";
			// 
			// colEndDate
			// 
			this.colEndDate.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.colEndDate.ContextMenuStrip = this.cmsDgvAccountsCell;
			this.colEndDate.FillWeight = 120F;
			this.colEndDate.HeaderText = "End Date";
			this.colEndDate.Name = "colEndDate";
			this.colEndDate.ToolTipText = "The end date and time registered in the eQSL account.\r\nE.g. 2020/12/31 23:59";
			// 
			// UserSettingsEqsl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.lblEqsl);
			this.Controls.Add(this.pnlEqslAccounts);
			this.Controls.Add(this.lblUpload);
			this.Controls.Add(this.cboUpload);
			this.Margin = new System.Windows.Forms.Padding(0);
			this.Name = "UserSettingsEqsl";
			this.Size = new System.Drawing.Size(535, 430);
			this.Load += new System.EventHandler(this.UserSettingsEqsl_Load);
			this.cmsDgvAccountsColumn.ResumeLayout(false);
			this.cmsDgvAccountsCell.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
			this.pnlEqslAccounts.ResumeLayout(false);
			this.pnlEqslAccounts.PerformLayout();
			this.pnlStationCallsigns.ResumeLayout(false);
			this.pnlStationCallsigns.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgvAccounts)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private FlcDataGridView dgvAccounts;
		private System.Windows.Forms.ComboBox cboUpload;
		private System.Windows.Forms.Label lblUpload;
		private System.Windows.Forms.Label lblEqslAccounts;
		private System.Windows.Forms.Label lblStationCallsigns;
		private System.Windows.Forms.LinkLabel lblEqsl;
		private System.Windows.Forms.Button btnCheckAccounts;
		private System.Windows.Forms.ToolTip toolTip;
		private System.Windows.Forms.DataGridViewComboBoxColumn colEqslCallsign;
		private System.Windows.Forms.ContextMenuStrip cmsDgvAccountsCell;
		private System.Windows.Forms.DataGridViewTextBoxColumn colEqslPassword;
		private System.Windows.Forms.DataGridViewTextBoxColumn colNickname;
		private System.Windows.Forms.DataGridViewTextBoxColumn colStartDate;
		private System.Windows.Forms.DataGridViewTextBoxColumn colEndDate;
		private System.Windows.Forms.ContextMenuStrip cmsDgvAccountsColumn;
		private System.Windows.Forms.ToolStripMenuItem tsmiDgvAccountsCellCopy;
		private System.Windows.Forms.ToolStripMenuItem tsmiDgvAccountsCellPaste;
		private System.Windows.Forms.ToolStripMenuItem tsmiDgvAccountsCellDelete;
		private System.Windows.Forms.ToolStripMenuItem tsmiDgvAccountsColumnRemoveEqslAccount;
		private System.Windows.Forms.ErrorProvider errorProvider;
		private System.Windows.Forms.TextBox txtStationCallsigns;
		private System.Windows.Forms.Button btnStationCallsigns;
		private System.Windows.Forms.Panel pnlEqslAccounts;
		private System.Windows.Forms.Panel pnlStationCallsigns;
	}
}

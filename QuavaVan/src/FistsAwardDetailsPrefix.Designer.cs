using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace QuavaVan
{
    partial class FistsAwardDetailsPrefix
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FistsAwardDetailsPrefix));
            this.colQsosEndTme = new System.Windows.Forms.ColumnHeader();
            this.btnClose = new System.Windows.Forms.Button();
            this.btnCreateApplication = new System.Windows.Forms.Button();
            this.scoPrefixes = new System.Windows.Forms.SplitContainer();
            this.lvwQsos = new System.Windows.Forms.ListView();
            this.colQsosDate = new System.Windows.Forms.ColumnHeader();
            this.colQsosStartTime = new System.Windows.Forms.ColumnHeader();
            this.colQsosCallsign = new System.Windows.Forms.ColumnHeader();
            this.colQsosBand = new System.Windows.Forms.ColumnHeader();
            this.colQsosMemberNo = new System.Windows.Forms.ColumnHeader();
            this.colQsosName = new System.Windows.Forms.ColumnHeader();
            this.colQsosQth = new System.Windows.Forms.ColumnHeader();
            this.colQsosPrefix = new System.Windows.Forms.ColumnHeader();
            this.colQsosPoints = new System.Windows.Forms.ColumnHeader();
            this.cmsList = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiCreateApplication = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiViewQsoDetails = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSelectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.dgvPrefixes = new System.Windows.Forms.DataGridView();
            this.number0DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.number1DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.number2DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.number3DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.number4DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.number5DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.number6DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.number7DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.number8DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.number9DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cmsListAlphaNumerics = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiCreateApplicationPrefixes = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiViewQsoDetailsPrefixes = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
            this.prefixesBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.prefixesDataSet = new QuavaVan.PrefixesDataSet();
            this.lblQsoCount = new System.Windows.Forms.Label();
            this.colAlphaNumeric = new System.Windows.Forms.ColumnHeader();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.btnQsosNeeded = new System.Windows.Forms.Button();
            this.btnHelp = new System.Windows.Forms.Button();
            this.btnViewQsoDetails = new System.Windows.Forms.Button();
            this.helpProvider = new System.Windows.Forms.HelpProvider();
            this.lblPercentageCompleteNumber = new System.Windows.Forms.Label();
            this.lblNumberOfQsosNumber = new System.Windows.Forms.Label();
            this.lblAwardRules = new System.Windows.Forms.LinkLabel();
            this.lblPercentageComplete = new System.Windows.Forms.Label();
            this.scoPrefixes.Panel1.SuspendLayout();
            this.scoPrefixes.Panel2.SuspendLayout();
            this.scoPrefixes.SuspendLayout();
            this.cmsList.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvPrefixes)).BeginInit();
            this.cmsListAlphaNumerics.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.prefixesBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.prefixesDataSet)).BeginInit();
            this.SuspendLayout();
            // 
            // colQsosEndTme
            // 
            this.colQsosEndTme.Text = "End";
            this.colQsosEndTme.Width = 46;
            // 
            // btnClose
            // 
            this.btnClose.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(508, 436);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(58, 24);
            this.btnClose.TabIndex = 9;
            this.btnClose.Text = "Close";
            this.toolTip.SetToolTip(this.btnClose, "Close this window.");
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnCreateApplication
            // 
            this.btnCreateApplication.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnCreateApplication.Location = new System.Drawing.Point(194, 430);
            this.btnCreateApplication.Name = "btnCreateApplication";
            this.btnCreateApplication.Size = new System.Drawing.Size(75, 37);
            this.btnCreateApplication.TabIndex = 6;
            this.btnCreateApplication.Text = "Apply for\r\nAward";
            this.toolTip.SetToolTip(this.btnCreateApplication, "Create an application for the award.");
            this.btnCreateApplication.UseVisualStyleBackColor = true;
            this.btnCreateApplication.Click += new System.EventHandler(this.btnCreateApplication_Click);
            // 
            // scoPrefixes
            // 
            this.scoPrefixes.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.scoPrefixes.Location = new System.Drawing.Point(0, 0);
            this.scoPrefixes.Name = "scoPrefixes";
            this.scoPrefixes.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // scoPrefixes.Panel1
            // 
            this.scoPrefixes.Panel1.Controls.Add(this.lvwQsos);
            // 
            // scoPrefixes.Panel2
            // 
            this.scoPrefixes.Panel2.Controls.Add(this.dgvPrefixes);
            this.scoPrefixes.Size = new System.Drawing.Size(643, 404);
            this.scoPrefixes.SplitterDistance = 115;
            this.scoPrefixes.TabIndex = 0;
            this.scoPrefixes.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.scoPrefixes_SplitterMoved);
            // 
            // lvwQsos
            // 
            this.lvwQsos.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lvwQsos.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colQsosDate,
            this.colQsosStartTime,
            this.colQsosEndTme,
            this.colQsosCallsign,
            this.colQsosBand,
            this.colQsosMemberNo,
            this.colQsosName,
            this.colQsosQth,
            this.colQsosPrefix,
            this.colQsosPoints});
            this.lvwQsos.ContextMenuStrip = this.cmsList;
            this.lvwQsos.FullRowSelect = true;
            this.lvwQsos.HideSelection = false;
            this.lvwQsos.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            new System.Windows.Forms.ListViewItem(new string[] {
                        "10/08/2010",
                        "23:10",
                        "23:15",
                        "KL9/N0CALL/MM",
                        "70cm",
                        "12345",
                        "John",
                        "Manchester",
                        "9T",
                        "14658"}, -1)});
            this.lvwQsos.Location = new System.Drawing.Point(0, 0);
            this.lvwQsos.Name = "lvwQsos";
            this.lvwQsos.Size = new System.Drawing.Size(643, 115);
            this.lvwQsos.TabIndex = 0;
            this.lvwQsos.UseCompatibleStateImageBehavior = false;
            this.lvwQsos.View = System.Windows.Forms.View.Details;
            this.lvwQsos.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvwQsos_ColumnClick);
            this.lvwQsos.ColumnWidthChanged += new System.Windows.Forms.ColumnWidthChangedEventHandler(this.lvwQsos_ColumnWidthChanged);
            this.lvwQsos.SelectedIndexChanged += new System.EventHandler(this.lvwQsos_SelectedIndexChanged);
            this.lvwQsos.DoubleClick += new System.EventHandler(this.lvwQsos_DoubleClick);
            this.lvwQsos.Enter += new System.EventHandler(this.lvwQsos_Enter);
            // 
            // colQsosDate
            // 
            this.colQsosDate.Text = "Date";
            this.colQsosDate.Width = 79;
            // 
            // colQsosStartTime
            // 
            this.colQsosStartTime.Text = "Start";
            this.colQsosStartTime.Width = 46;
            // 
            // colQsosCallsign
            // 
            this.colQsosCallsign.Text = "Callsign";
            this.colQsosCallsign.Width = 99;
            // 
            // colQsosBand
            // 
            this.colQsosBand.Text = "Band";
            this.colQsosBand.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.colQsosBand.Width = 48;
            // 
            // colQsosMemberNo
            // 
            this.colQsosMemberNo.Text = "Member";
            this.colQsosMemberNo.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.colQsosMemberNo.Width = 56;
            // 
            // colQsosName
            // 
            this.colQsosName.Text = "Name";
            this.colQsosName.Width = 67;
            // 
            // colQsosQth
            // 
            this.colQsosQth.Text = "QTH";
            this.colQsosQth.Width = 67;
            // 
            // colQsosPrefix
            // 
            this.colQsosPrefix.Text = "Prefix";
            this.colQsosPrefix.Width = 62;
            // 
            // colQsosPoints
            // 
            this.colQsosPoints.Text = "Points";
            this.colQsosPoints.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.colQsosPoints.Width = 45;
            // 
            // cmsList
            // 
            this.cmsList.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiCreateApplication,
            this.tsmiViewQsoDetails,
            this.toolStripMenuItem1,
            this.tsmiCopy,
            this.tsmiSelectAll});
            this.cmsList.Name = "cmsList";
            this.cmsList.Size = new System.Drawing.Size(165, 98);
            this.cmsList.Opening += new System.ComponentModel.CancelEventHandler(this.cmsList_Opening);
            // 
            // tsmiCreateApplication
            // 
            this.tsmiCreateApplication.Name = "tsmiCreateApplication";
            this.tsmiCreateApplication.Size = new System.Drawing.Size(164, 22);
            this.tsmiCreateApplication.Text = "Apply for Award";
            this.tsmiCreateApplication.Click += new System.EventHandler(this.tsmiCreateApplication_Click);
            // 
            // tsmiViewQsoDetails
            // 
            this.tsmiViewQsoDetails.Name = "tsmiViewQsoDetails";
            this.tsmiViewQsoDetails.Size = new System.Drawing.Size(164, 22);
            this.tsmiViewQsoDetails.Text = "View QSO Details";
            this.tsmiViewQsoDetails.Click += new System.EventHandler(this.tsmiViewQsoDetails_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(161, 6);
            // 
            // tsmiCopy
            // 
            this.tsmiCopy.Image = global::QuavaVan.Properties.Resources.Copy;
            this.tsmiCopy.ImageTransparentColor = System.Drawing.Color.Magenta;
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
            // dgvPrefixes
            // 
            this.dgvPrefixes.AllowUserToAddRows = false;
            this.dgvPrefixes.AllowUserToDeleteRows = false;
            this.dgvPrefixes.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvPrefixes.AutoGenerateColumns = false;
            this.dgvPrefixes.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvPrefixes.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.number0DataGridViewTextBoxColumn,
            this.number1DataGridViewTextBoxColumn,
            this.number2DataGridViewTextBoxColumn,
            this.number3DataGridViewTextBoxColumn,
            this.number4DataGridViewTextBoxColumn,
            this.number5DataGridViewTextBoxColumn,
            this.number6DataGridViewTextBoxColumn,
            this.number7DataGridViewTextBoxColumn,
            this.number8DataGridViewTextBoxColumn,
            this.number9DataGridViewTextBoxColumn});
            this.dgvPrefixes.ContextMenuStrip = this.cmsListAlphaNumerics;
            this.dgvPrefixes.DataSource = this.prefixesBindingSource;
            this.dgvPrefixes.Location = new System.Drawing.Point(0, 2);
            this.dgvPrefixes.Name = "dgvPrefixes";
            this.dgvPrefixes.ReadOnly = true;
            this.dgvPrefixes.RowHeadersWidth = 25;
            this.dgvPrefixes.Size = new System.Drawing.Size(643, 283);
            this.dgvPrefixes.TabIndex = 0;
            this.dgvPrefixes.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvPrefixes_CellDoubleClick);
            this.dgvPrefixes.ColumnWidthChanged += new System.Windows.Forms.DataGridViewColumnEventHandler(this.dgvPrefixes_ColumnWidthChanged);
            this.dgvPrefixes.SelectionChanged += new System.EventHandler(this.dgvPrefixes_SelectionChanged);
            this.dgvPrefixes.Enter += new System.EventHandler(this.dgvPrefixes_Enter);
            // 
            // number0DataGridViewTextBoxColumn
            // 
            this.number0DataGridViewTextBoxColumn.DataPropertyName = "Number0";
            this.number0DataGridViewTextBoxColumn.HeaderText = "0";
            this.number0DataGridViewTextBoxColumn.Name = "number0DataGridViewTextBoxColumn";
            this.number0DataGridViewTextBoxColumn.ReadOnly = true;
            this.number0DataGridViewTextBoxColumn.Width = 58;
            // 
            // number1DataGridViewTextBoxColumn
            // 
            this.number1DataGridViewTextBoxColumn.DataPropertyName = "Number1";
            this.number1DataGridViewTextBoxColumn.HeaderText = "1";
            this.number1DataGridViewTextBoxColumn.Name = "number1DataGridViewTextBoxColumn";
            this.number1DataGridViewTextBoxColumn.ReadOnly = true;
            this.number1DataGridViewTextBoxColumn.Width = 58;
            // 
            // number2DataGridViewTextBoxColumn
            // 
            this.number2DataGridViewTextBoxColumn.DataPropertyName = "Number2";
            this.number2DataGridViewTextBoxColumn.HeaderText = "2";
            this.number2DataGridViewTextBoxColumn.Name = "number2DataGridViewTextBoxColumn";
            this.number2DataGridViewTextBoxColumn.ReadOnly = true;
            this.number2DataGridViewTextBoxColumn.Width = 58;
            // 
            // number3DataGridViewTextBoxColumn
            // 
            this.number3DataGridViewTextBoxColumn.DataPropertyName = "Number3";
            this.number3DataGridViewTextBoxColumn.HeaderText = "3";
            this.number3DataGridViewTextBoxColumn.Name = "number3DataGridViewTextBoxColumn";
            this.number3DataGridViewTextBoxColumn.ReadOnly = true;
            this.number3DataGridViewTextBoxColumn.Width = 58;
            // 
            // number4DataGridViewTextBoxColumn
            // 
            this.number4DataGridViewTextBoxColumn.DataPropertyName = "Number4";
            this.number4DataGridViewTextBoxColumn.HeaderText = "4";
            this.number4DataGridViewTextBoxColumn.Name = "number4DataGridViewTextBoxColumn";
            this.number4DataGridViewTextBoxColumn.ReadOnly = true;
            this.number4DataGridViewTextBoxColumn.Width = 58;
            // 
            // number5DataGridViewTextBoxColumn
            // 
            this.number5DataGridViewTextBoxColumn.DataPropertyName = "Number5";
            this.number5DataGridViewTextBoxColumn.HeaderText = "5";
            this.number5DataGridViewTextBoxColumn.Name = "number5DataGridViewTextBoxColumn";
            this.number5DataGridViewTextBoxColumn.ReadOnly = true;
            this.number5DataGridViewTextBoxColumn.Width = 58;
            // 
            // number6DataGridViewTextBoxColumn
            // 
            this.number6DataGridViewTextBoxColumn.DataPropertyName = "Number6";
            this.number6DataGridViewTextBoxColumn.HeaderText = "6";
            this.number6DataGridViewTextBoxColumn.Name = "number6DataGridViewTextBoxColumn";
            this.number6DataGridViewTextBoxColumn.ReadOnly = true;
            this.number6DataGridViewTextBoxColumn.Width = 58;
            // 
            // number7DataGridViewTextBoxColumn
            // 
            this.number7DataGridViewTextBoxColumn.DataPropertyName = "Number7";
            this.number7DataGridViewTextBoxColumn.HeaderText = "7";
            this.number7DataGridViewTextBoxColumn.Name = "number7DataGridViewTextBoxColumn";
            this.number7DataGridViewTextBoxColumn.ReadOnly = true;
            this.number7DataGridViewTextBoxColumn.Width = 58;
            // 
            // number8DataGridViewTextBoxColumn
            // 
            this.number8DataGridViewTextBoxColumn.DataPropertyName = "Number8";
            this.number8DataGridViewTextBoxColumn.HeaderText = "8";
            this.number8DataGridViewTextBoxColumn.Name = "number8DataGridViewTextBoxColumn";
            this.number8DataGridViewTextBoxColumn.ReadOnly = true;
            this.number8DataGridViewTextBoxColumn.Width = 58;
            // 
            // number9DataGridViewTextBoxColumn
            // 
            this.number9DataGridViewTextBoxColumn.DataPropertyName = "Number9";
            this.number9DataGridViewTextBoxColumn.HeaderText = "9";
            this.number9DataGridViewTextBoxColumn.Name = "number9DataGridViewTextBoxColumn";
            this.number9DataGridViewTextBoxColumn.ReadOnly = true;
            this.number9DataGridViewTextBoxColumn.Width = 58;
            // 
            // cmsListAlphaNumerics
            // 
            this.cmsListAlphaNumerics.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiCreateApplicationPrefixes,
            this.tsmiViewQsoDetailsPrefixes,
            this.toolStripSeparator1,
            this.toolStripMenuItem3,
            this.toolStripMenuItem4});
            this.cmsListAlphaNumerics.Name = "cmsListAlphaNumerics";
            this.cmsListAlphaNumerics.Size = new System.Drawing.Size(165, 98);
            this.cmsListAlphaNumerics.Opening += new System.ComponentModel.CancelEventHandler(this.cmsList_Opening);
            // 
            // tsmiCreateApplicationPrefixes
            // 
            this.tsmiCreateApplicationPrefixes.Name = "tsmiCreateApplicationPrefixes";
            this.tsmiCreateApplicationPrefixes.Size = new System.Drawing.Size(164, 22);
            this.tsmiCreateApplicationPrefixes.Text = "Apply for Award";
            this.tsmiCreateApplicationPrefixes.Click += new System.EventHandler(this.tsmiCreateApplication_Click);
            // 
            // tsmiViewQsoDetailsPrefixes
            // 
            this.tsmiViewQsoDetailsPrefixes.Name = "tsmiViewQsoDetailsPrefixes";
            this.tsmiViewQsoDetailsPrefixes.Size = new System.Drawing.Size(164, 22);
            this.tsmiViewQsoDetailsPrefixes.Text = "View QSO Details";
            this.tsmiViewQsoDetailsPrefixes.Click += new System.EventHandler(this.tsmiViewQsoDetailsPrefix_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(161, 6);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Image = global::QuavaVan.Properties.Resources.Copy;
            this.toolStripMenuItem3.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
            this.toolStripMenuItem3.Size = new System.Drawing.Size(164, 22);
            this.toolStripMenuItem3.Text = "Copy";
            this.toolStripMenuItem3.Click += new System.EventHandler(this.tsmiCopy_Click);
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.A)));
            this.toolStripMenuItem4.Size = new System.Drawing.Size(164, 22);
            this.toolStripMenuItem4.Text = "Select All";
            this.toolStripMenuItem4.Click += new System.EventHandler(this.tsmiSelectAll_Click);
            // 
            // prefixesBindingSource
            // 
            this.prefixesBindingSource.DataMember = "Prefixes";
            this.prefixesBindingSource.DataSource = this.prefixesDataSet;
            // 
            // prefixesDataSet
            // 
            this.prefixesDataSet.DataSetName = "PrefixesDataSet";
            this.prefixesDataSet.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // lblQsoCount
            // 
            this.lblQsoCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblQsoCount.AutoSize = true;
            this.lblQsoCount.Location = new System.Drawing.Point(12, 417);
            this.lblQsoCount.Name = "lblQsoCount";
            this.lblQsoCount.Size = new System.Drawing.Size(90, 13);
            this.lblQsoCount.TabIndex = 1;
            this.lblQsoCount.Text = "Number of QSOs:";
            // 
            // colAlphaNumeric
            // 
            this.colAlphaNumeric.Text = "AN Code";
            this.colAlphaNumeric.Width = 62;
            // 
            // toolTip
            // 
            this.toolTip.AutoPopDelay = 10000;
            this.toolTip.InitialDelay = 500;
            this.toolTip.ReshowDelay = 100;
            // 
            // btnQsosNeeded
            // 
            this.btnQsosNeeded.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnQsosNeeded.Enabled = false;
            this.btnQsosNeeded.Location = new System.Drawing.Point(374, 436);
            this.btnQsosNeeded.Name = "btnQsosNeeded";
            this.btnQsosNeeded.Size = new System.Drawing.Size(90, 24);
            this.btnQsosNeeded.TabIndex = 8;
            this.btnQsosNeeded.Text = "QSOs Needed";
            this.toolTip.SetToolTip(this.btnQsosNeeded, "Show details of QSOs needed to complete the award/endorsement.");
            this.btnQsosNeeded.UseVisualStyleBackColor = true;
            this.btnQsosNeeded.Click += new System.EventHandler(this.btnQsosNeeded_Click);
            // 
            // btnHelp
            // 
            this.btnHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnHelp.Location = new System.Drawing.Point(572, 436);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(58, 24);
            this.btnHelp.TabIndex = 10;
            this.btnHelp.Text = "Help";
            this.toolTip.SetToolTip(this.btnHelp, "Show the help window.");
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // btnViewQsoDetails
            // 
            this.btnViewQsoDetails.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnViewQsoDetails.Enabled = false;
            this.btnViewQsoDetails.Location = new System.Drawing.Point(284, 430);
            this.btnViewQsoDetails.Name = "btnViewQsoDetails";
            this.btnViewQsoDetails.Size = new System.Drawing.Size(75, 37);
            this.btnViewQsoDetails.TabIndex = 7;
            this.btnViewQsoDetails.Text = "View QSO\r\nDetails";
            this.toolTip.SetToolTip(this.btnViewQsoDetails, "View the details of the selected QSO.");
            this.btnViewQsoDetails.UseVisualStyleBackColor = true;
            this.btnViewQsoDetails.Click += new System.EventHandler(this.btnViewQsoDetails_Click);
            // 
            // lblPercentageCompleteNumber
            // 
            this.lblPercentageCompleteNumber.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblPercentageCompleteNumber.AutoSize = true;
            this.lblPercentageCompleteNumber.Location = new System.Drawing.Point(129, 435);
            this.lblPercentageCompleteNumber.Name = "lblPercentageCompleteNumber";
            this.lblPercentageCompleteNumber.Size = new System.Drawing.Size(21, 13);
            this.lblPercentageCompleteNumber.TabIndex = 4;
            this.lblPercentageCompleteNumber.Text = "0%";
            // 
            // lblNumberOfQsosNumber
            // 
            this.lblNumberOfQsosNumber.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblNumberOfQsosNumber.AutoSize = true;
            this.lblNumberOfQsosNumber.Location = new System.Drawing.Point(129, 417);
            this.lblNumberOfQsosNumber.Name = "lblNumberOfQsosNumber";
            this.lblNumberOfQsosNumber.Size = new System.Drawing.Size(13, 13);
            this.lblNumberOfQsosNumber.TabIndex = 2;
            this.lblNumberOfQsosNumber.Text = "0";
            // 
            // lblAwardRules
            // 
            this.lblAwardRules.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblAwardRules.AutoSize = true;
            this.lblAwardRules.LinkArea = new System.Windows.Forms.LinkArea(6, 5);
            this.lblAwardRules.Location = new System.Drawing.Point(13, 452);
            this.lblAwardRules.Name = "lblAwardRules";
            this.lblAwardRules.Size = new System.Drawing.Size(68, 17);
            this.lblAwardRules.TabIndex = 5;
            this.lblAwardRules.TabStop = true;
            this.lblAwardRules.Text = "Award Rules";
            this.lblAwardRules.UseCompatibleTextRendering = true;
            this.lblAwardRules.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblAwardRules_LinkClicked);
            // 
            // lblPercentageComplete
            // 
            this.lblPercentageComplete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblPercentageComplete.AutoSize = true;
            this.lblPercentageComplete.Location = new System.Drawing.Point(12, 435);
            this.lblPercentageComplete.Name = "lblPercentageComplete";
            this.lblPercentageComplete.Size = new System.Drawing.Size(112, 13);
            this.lblPercentageComplete.TabIndex = 3;
            this.lblPercentageComplete.Text = "Percentage Complete:";
            // 
            // FistsAwardDetailsPrefix
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(642, 479);
            this.Controls.Add(this.btnQsosNeeded);
            this.Controls.Add(this.btnViewQsoDetails);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnCreateApplication);
            this.Controls.Add(this.scoPrefixes);
            this.Controls.Add(this.lblPercentageCompleteNumber);
            this.Controls.Add(this.lblNumberOfQsosNumber);
            this.Controls.Add(this.lblAwardRules);
            this.Controls.Add(this.lblPercentageComplete);
            this.Controls.Add(this.lblQsoCount);
            this.Controls.Add(this.btnHelp);
            this.helpProvider.SetHelpKeyword(this, "fistsawardqsolistwindowprefix.htm");
            this.helpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "FistsAwardDetailsPrefix";
            this.helpProvider.SetShowHelp(this, true);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "FistsAwardDetailsAlphaNumeric";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FistsAwardDetailsPrefix_FormClosed);
            this.Load += new System.EventHandler(this.FistsAwardQsoList_Load);
            this.ResizeEnd += new System.EventHandler(this.FistsAwardDetailsPrefix_ResizeEnd);
            this.LocationChanged += new System.EventHandler(this.FistsAwardDetailsPrefix_LocationChanged);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FistsAwardDetailsPrefix_KeyDown);
            this.scoPrefixes.Panel1.ResumeLayout(false);
            this.scoPrefixes.Panel2.ResumeLayout(false);
            this.scoPrefixes.ResumeLayout(false);
            this.cmsList.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvPrefixes)).EndInit();
            this.cmsListAlphaNumerics.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.prefixesBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.prefixesDataSet)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

namespace QuavaVan.QsoLogging
{
    partial class NewQsoSheet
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
            if (disposing && (components != null))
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NewQsoSheet));
            this.dgvQsos = new System.Windows.Forms.DataGridView();
            this.colDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cmsDgvQsosCell = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiDgvQsosCellInsertBand = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDgvQsosCellInsertCurrentDate = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDgvQsosCellInsertYesterdaysDate = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDgvQsosCellInsertCurrentTime = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDgvQsosCellInsertStartTime = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDgvQsosCellInsertFistsFrequency = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDgvQsosCellInsertFistsFrequency160m = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDgvQsosCellInsertFistsFrequency80m = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDgvQsosCellInsertFistsFrequency40m = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDgvQsosCellInsertFistsFrequency30m = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDgvQsosCellInsertFistsFrequency20m = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDgvQsosCellInsertFistsFrequency17m = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDgvQsosCellInsertFistsFrequency15m = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDgvQsosCellInsertFistsFrequency12m = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDgvQsosCellInsertFistsFrequency10m = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDgvQsosCellInsertFistsFrequency6m = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDgvQsosCellInsertFistsFrequency4m = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDgvQsosCellInsertFistsFrequency2m = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDgvQsosCellInsertFistsMemberNumber = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDgvQsosCellInsertMode = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDgvQsosCellInsertModeCw = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDgvQsosCellInsertModeFm = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDgvQsosCellInsertModePsk31 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDgvQsosCellInsertModeRtty = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDgvQsosCellInsertModeSsb = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDgvQsosCellInsertModeMore = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDgvQsosCellInsertModeMoreBlank = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDgvQsosCellInsertUsaState = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDgvQsosCellLine0 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiDgvQsosCellCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDgvQsosCellPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDgvQsosCellDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.colStart = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colEnd = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colFreq = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colBand = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colMode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colMyPower = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colCallsign = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colCountry = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.colRstSent = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colSerialSent = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colRstRcvd = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colSerialRcvd = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colExtraRcvd = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colQth = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colState = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colCounty = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colLocator = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colPropMode = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.colQsoComplete = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.colFistsMemberNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colFistsCcNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colAreaCode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colPowerRcvd = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colSota = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colAge = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colComments = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colQslMsg = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colQslSent = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.colQslSentDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colEqslSent = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.colEqslSentDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colStationCallsign = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colOperatorCallsign = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colOwnerCallsign = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colMyCountry = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.colMyLocator = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colMySota = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colMyRadio = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colMyAntenna = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colMorseKeyType = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.colMorseKeyInfo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colMyMorseKeyType = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.colMyMorseKeyInfo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cmsDgvQsosColumn = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiDgvQsosColumnHide = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDgvQsosColumnShow = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDgvQsosColumnShowAll = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDgvQsosColumnDeleteQso = new System.Windows.Forms.ToolStripMenuItem();
            this.txtErrors = new System.Windows.Forms.TextBox();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.tsBtnSave = new System.Windows.Forms.ToolStripButton();
            this.tsBtnSaveClose = new System.Windows.Forms.ToolStripButton();
            this.tsBtnClose = new System.Windows.Forms.ToolStripButton();
            this.tsBtnHelp = new System.Windows.Forms.ToolStripButton();
            this.tsLblStatus = new System.Windows.Forms.ToolStripLabel();
            this.tsDdBtnResetLayout = new System.Windows.Forms.ToolStripDropDownButton();
            this.tsmiResetLayoutStandardLogbook = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiResetLayoutTorremexLogbook = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsBtnDeleteQso = new System.Windows.Forms.ToolStripButton();
            this.pnlLoading = new System.Windows.Forms.Panel();
            this.lblLoading = new System.Windows.Forms.Label();
            this.helpProvider = new System.Windows.Forms.HelpProvider();
            this.tsmiDgvQsosCellInsertModeFt8 = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.dgvQsos)).BeginInit();
            this.cmsDgvQsosCell.SuspendLayout();
            this.cmsDgvQsosColumn.SuspendLayout();
            this.toolStrip.SuspendLayout();
            this.pnlLoading.SuspendLayout();
            this.SuspendLayout();
            // 
            // dgvQsos
            // 
            this.dgvQsos.AllowDrop = true;
            this.dgvQsos.AllowUserToOrderColumns = true;
            this.dgvQsos.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvQsos.BorderStyle = System.Windows.Forms.BorderStyle.None;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvQsos.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvQsos.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvQsos.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colDate,
            this.colStart,
            this.colEnd,
            this.colFreq,
            this.colBand,
            this.colMode,
            this.colMyPower,
            this.colCallsign,
            this.colCountry,
            this.colRstSent,
            this.colSerialSent,
            this.colRstRcvd,
            this.colSerialRcvd,
            this.colExtraRcvd,
            this.colName,
            this.colQth,
            this.colState,
            this.colCounty,
            this.colLocator,
            this.colPropMode,
            this.colQsoComplete,
            this.colFistsMemberNo,
            this.colFistsCcNo,
            this.colAreaCode,
            this.colPowerRcvd,
            this.colSota,
            this.colAge,
            this.colComments,
            this.colQslMsg,
            this.colQslSent,
            this.colQslSentDate,
            this.colEqslSent,
            this.colEqslSentDate,
            this.colStationCallsign,
            this.colOperatorCallsign,
            this.colOwnerCallsign,
            this.colMyCountry,
            this.colMyLocator,
            this.colMySota,
            this.colMyRadio,
            this.colMyAntenna,
            this.colMorseKeyType,
            this.colMorseKeyInfo,
            this.colMyMorseKeyType,
            this.colMyMorseKeyInfo});
            this.dgvQsos.ContextMenuStrip = this.cmsDgvQsosColumn;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvQsos.DefaultCellStyle = dataGridViewCellStyle2;
            this.dgvQsos.Location = new System.Drawing.Point(0, 0);
            this.dgvQsos.MinimumSize = new System.Drawing.Size(100, 100);
            this.dgvQsos.MultiSelect = false;
            this.dgvQsos.Name = "dgvQsos";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvQsos.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dgvQsos.Size = new System.Drawing.Size(784, 243);
            this.dgvQsos.TabIndex = 0;
            this.dgvQsos.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.dgvQsos_CellBeginEdit);
            this.dgvQsos.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvQsos_CellEndEdit);
            this.dgvQsos.CellErrorTextChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvQsos_CellErrorTextChanged);
            this.dgvQsos.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dgvQsos_CellValidating);
            this.dgvQsos.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dgvQsos_DataError);
            this.dgvQsos.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.dgvQsos_EditingControlShowing);
            this.dgvQsos.RowLeave += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvQsos_RowLeave);
            this.dgvQsos.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this.dgvQsos_RowsAdded);
            this.dgvQsos.RowsRemoved += new System.Windows.Forms.DataGridViewRowsRemovedEventHandler(this.dgvQsos_RowsRemoved);
            this.dgvQsos.SelectionChanged += new System.EventHandler(this.dgvQsos_SelectionChanged);
            this.dgvQsos.DragDrop += new System.Windows.Forms.DragEventHandler(this.dgvQsos_DragDrop);
            this.dgvQsos.DragOver += new System.Windows.Forms.DragEventHandler(this.dgvQsos_DragOver);
            this.dgvQsos.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dgvQsos_KeyDown);
            this.dgvQsos.Leave += new System.EventHandler(this.dgvQsos_Leave);
            this.dgvQsos.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dgvQsos_MouseDown);
            this.dgvQsos.MouseMove += new System.Windows.Forms.MouseEventHandler(this.dgvQsos_MouseMove);
            // 
            // colDate
            // 
            this.colDate.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.colDate.ContextMenuStrip = this.cmsDgvQsosCell;
            this.colDate.HeaderText = "Date";
            this.colDate.Name = colIdDate;
            this.colDate.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colDate.ToolTipText = "The date that the QSO started.  This can be in most formats - whatever is conveni" +
    "ent";
            this.colDate.Width = 36;
            // 
            // cmsDgvQsosCell
            // 
            this.cmsDgvQsosCell.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiDgvQsosCellInsertBand,
            this.tsmiDgvQsosCellInsertCurrentDate,
            this.tsmiDgvQsosCellInsertYesterdaysDate,
            this.tsmiDgvQsosCellInsertCurrentTime,
            this.tsmiDgvQsosCellInsertStartTime,
            this.tsmiDgvQsosCellInsertFistsFrequency,
            this.tsmiDgvQsosCellInsertFistsMemberNumber,
            this.tsmiDgvQsosCellInsertMode,
            this.tsmiDgvQsosCellInsertUsaState,
            this.tsmiDgvQsosCellLine0,
            this.tsmiDgvQsosCellCopy,
            this.tsmiDgvQsosCellPaste,
            this.tsmiDgvQsosCellDelete});
            this.cmsDgvQsosCell.Name = "cmsDgvQsosCell";
            this.cmsDgvQsosCell.Size = new System.Drawing.Size(230, 296);
            this.cmsDgvQsosCell.Opening += new System.ComponentModel.CancelEventHandler(this.cmsDgvQsosCell_Opening);
            // 
            // tsmiDgvQsosCellInsertBand
            // 
            this.tsmiDgvQsosCellInsertBand.Enabled = false;
            this.tsmiDgvQsosCellInsertBand.Name = "tsmiDgvQsosCellInsertBand";
            this.tsmiDgvQsosCellInsertBand.Size = new System.Drawing.Size(229, 22);
            this.tsmiDgvQsosCellInsertBand.Text = "Insert Band";
            this.tsmiDgvQsosCellInsertBand.Click += new System.EventHandler(this.tsmiDgvQsosCellInsertBand_Click);
            // 
            // tsmiDgvQsosCellInsertCurrentDate
            // 
            this.tsmiDgvQsosCellInsertCurrentDate.Enabled = false;
            this.tsmiDgvQsosCellInsertCurrentDate.Name = "tsmiDgvQsosCellInsertCurrentDate";
            this.tsmiDgvQsosCellInsertCurrentDate.Size = new System.Drawing.Size(229, 22);
            this.tsmiDgvQsosCellInsertCurrentDate.Text = "Insert Current Date";
            this.tsmiDgvQsosCellInsertCurrentDate.Click += new System.EventHandler(this.tsmiDgvQsosCellInsertCurrentDate_Click);
            // 
            // tsmiDgvQsosCellInsertYesterdaysDate
            // 
            this.tsmiDgvQsosCellInsertYesterdaysDate.Enabled = false;
            this.tsmiDgvQsosCellInsertYesterdaysDate.Name = "tsmiDgvQsosCellInsertYesterdaysDate";
            this.tsmiDgvQsosCellInsertYesterdaysDate.Size = new System.Drawing.Size(229, 22);
            this.tsmiDgvQsosCellInsertYesterdaysDate.Text = "Insert Yesterday\'s Date";
            this.tsmiDgvQsosCellInsertYesterdaysDate.Click += new System.EventHandler(this.tsmiDgvQsosCellInsertYesterdaysDate_Click);
            // 
            // tsmiDgvQsosCellInsertCurrentTime
            // 
            this.tsmiDgvQsosCellInsertCurrentTime.Enabled = false;
            this.tsmiDgvQsosCellInsertCurrentTime.Name = "tsmiDgvQsosCellInsertCurrentTime";
            this.tsmiDgvQsosCellInsertCurrentTime.Size = new System.Drawing.Size(229, 22);
            this.tsmiDgvQsosCellInsertCurrentTime.Text = "Insert Current Time";
            this.tsmiDgvQsosCellInsertCurrentTime.Click += new System.EventHandler(this.tsmiDgvQsosCellInsertCurrentTime_Click);
            // 
            // tsmiDgvQsosCellInsertStartTime
            // 
            this.tsmiDgvQsosCellInsertStartTime.Enabled = false;
            this.tsmiDgvQsosCellInsertStartTime.Name = "tsmiDgvQsosCellInsertStartTime";
            this.tsmiDgvQsosCellInsertStartTime.Size = new System.Drawing.Size(229, 22);
            this.tsmiDgvQsosCellInsertStartTime.Text = "Copy Start Time";
            this.tsmiDgvQsosCellInsertStartTime.Click += new System.EventHandler(this.tsmiDgvQsosCellInsertStartTime_Click);
            // 
            // tsmiDgvQsosCellInsertFistsFrequency
            // 
            this.tsmiDgvQsosCellInsertFistsFrequency.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiDgvQsosCellInsertFistsFrequency160m,
            this.tsmiDgvQsosCellInsertFistsFrequency80m,
            this.tsmiDgvQsosCellInsertFistsFrequency40m,
            this.tsmiDgvQsosCellInsertFistsFrequency30m,
            this.tsmiDgvQsosCellInsertFistsFrequency20m,
            this.tsmiDgvQsosCellInsertFistsFrequency17m,
            this.tsmiDgvQsosCellInsertFistsFrequency15m,
            this.tsmiDgvQsosCellInsertFistsFrequency12m,
            this.tsmiDgvQsosCellInsertFistsFrequency10m,
            this.tsmiDgvQsosCellInsertFistsFrequency6m,
            this.tsmiDgvQsosCellInsertFistsFrequency4m,
            this.tsmiDgvQsosCellInsertFistsFrequency2m});
            this.tsmiDgvQsosCellInsertFistsFrequency.Enabled = false;
            this.tsmiDgvQsosCellInsertFistsFrequency.Name = "tsmiDgvQsosCellInsertFistsFrequency";
            this.tsmiDgvQsosCellInsertFistsFrequency.Size = new System.Drawing.Size(229, 22);
            this.tsmiDgvQsosCellInsertFistsFrequency.Text = "Insert FISTS Frequency";
            // 
            // tsmiDgvQsosCellInsertFistsFrequency160m
            // 
            this.tsmiDgvQsosCellInsertFistsFrequency160m.Name = "tsmiDgvQsosCellInsertFistsFrequency160m";
            this.tsmiDgvQsosCellInsertFistsFrequency160m.Size = new System.Drawing.Size(141, 22);
            this.tsmiDgvQsosCellInsertFistsFrequency160m.Text = "1.818 MHz";
            this.tsmiDgvQsosCellInsertFistsFrequency160m.Click += new System.EventHandler(this.tsmiDgvQsosCellInsertFistsFrequencyMHz_Click);
            // 
            // tsmiDgvQsosCellInsertFistsFrequency80m
            // 
            this.tsmiDgvQsosCellInsertFistsFrequency80m.Name = "tsmiDgvQsosCellInsertFistsFrequency80m";
            this.tsmiDgvQsosCellInsertFistsFrequency80m.Size = new System.Drawing.Size(141, 22);
            this.tsmiDgvQsosCellInsertFistsFrequency80m.Text = "3.558 MHz";
            this.tsmiDgvQsosCellInsertFistsFrequency80m.Click += new System.EventHandler(this.tsmiDgvQsosCellInsertFistsFrequencyMHz_Click);
            // 
            // tsmiDgvQsosCellInsertFistsFrequency40m
            // 
            this.tsmiDgvQsosCellInsertFistsFrequency40m.Name = "tsmiDgvQsosCellInsertFistsFrequency40m";
            this.tsmiDgvQsosCellInsertFistsFrequency40m.Size = new System.Drawing.Size(141, 22);
            this.tsmiDgvQsosCellInsertFistsFrequency40m.Text = "7.028 MHz";
            this.tsmiDgvQsosCellInsertFistsFrequency40m.Click += new System.EventHandler(this.tsmiDgvQsosCellInsertFistsFrequencyMHz_Click);
            // 
            // tsmiDgvQsosCellInsertFistsFrequency30m
            // 
            this.tsmiDgvQsosCellInsertFistsFrequency30m.Name = "tsmiDgvQsosCellInsertFistsFrequency30m";
            this.tsmiDgvQsosCellInsertFistsFrequency30m.Size = new System.Drawing.Size(141, 22);
            this.tsmiDgvQsosCellInsertFistsFrequency30m.Text = "10.118 MHz";
            this.tsmiDgvQsosCellInsertFistsFrequency30m.Click += new System.EventHandler(this.tsmiDgvQsosCellInsertFistsFrequencyMHz_Click);
            // 
            // tsmiDgvQsosCellInsertFistsFrequency20m
            // 
            this.tsmiDgvQsosCellInsertFistsFrequency20m.Name = "tsmiDgvQsosCellInsertFistsFrequency20m";
            this.tsmiDgvQsosCellInsertFistsFrequency20m.Size = new System.Drawing.Size(141, 22);
            this.tsmiDgvQsosCellInsertFistsFrequency20m.Text = "14.058 MHz";
            this.tsmiDgvQsosCellInsertFistsFrequency20m.Click += new System.EventHandler(this.tsmiDgvQsosCellInsertFistsFrequencyMHz_Click);
            // 
            // tsmiDgvQsosCellInsertFistsFrequency17m
            // 
            this.tsmiDgvQsosCellInsertFistsFrequency17m.Name = "tsmiDgvQsosCellInsertFistsFrequency17m";
            this.tsmiDgvQsosCellInsertFistsFrequency17m.Size = new System.Drawing.Size(141, 22);
            this.tsmiDgvQsosCellInsertFistsFrequency17m.Text = "18.085 MHz";
            this.tsmiDgvQsosCellInsertFistsFrequency17m.Click += new System.EventHandler(this.tsmiDgvQsosCellInsertFistsFrequencyMHz_Click);
            // 
            // tsmiDgvQsosCellInsertFistsFrequency15m
            // 
            this.tsmiDgvQsosCellInsertFistsFrequency15m.Name = "tsmiDgvQsosCellInsertFistsFrequency15m";
            this.tsmiDgvQsosCellInsertFistsFrequency15m.Size = new System.Drawing.Size(141, 22);
            this.tsmiDgvQsosCellInsertFistsFrequency15m.Text = "21.058 MHz";
            this.tsmiDgvQsosCellInsertFistsFrequency15m.Click += new System.EventHandler(this.tsmiDgvQsosCellInsertFistsFrequencyMHz_Click);
            // 
            // tsmiDgvQsosCellInsertFistsFrequency12m
            // 
            this.tsmiDgvQsosCellInsertFistsFrequency12m.Name = "tsmiDgvQsosCellInsertFistsFrequency12m";
            this.tsmiDgvQsosCellInsertFistsFrequency12m.Size = new System.Drawing.Size(141, 22);
            this.tsmiDgvQsosCellInsertFistsFrequency12m.Text = "24.908 MHz";
            this.tsmiDgvQsosCellInsertFistsFrequency12m.Click += new System.EventHandler(this.tsmiDgvQsosCellInsertFistsFrequencyMHz_Click);
            // 
            // tsmiDgvQsosCellInsertFistsFrequency10m
            // 
            this.tsmiDgvQsosCellInsertFistsFrequency10m.Name = "tsmiDgvQsosCellInsertFistsFrequency10m";
            this.tsmiDgvQsosCellInsertFistsFrequency10m.Size = new System.Drawing.Size(141, 22);
            this.tsmiDgvQsosCellInsertFistsFrequency10m.Text = "28.058 MHz";
            this.tsmiDgvQsosCellInsertFistsFrequency10m.Click += new System.EventHandler(this.tsmiDgvQsosCellInsertFistsFrequencyMHz_Click);
            // 
            // tsmiDgvQsosCellInsertFistsFrequency6m
            // 
            this.tsmiDgvQsosCellInsertFistsFrequency6m.Name = "tsmiDgvQsosCellInsertFistsFrequency6m";
            this.tsmiDgvQsosCellInsertFistsFrequency6m.Size = new System.Drawing.Size(141, 22);
            this.tsmiDgvQsosCellInsertFistsFrequency6m.Text = "50.058 MHz";
            this.tsmiDgvQsosCellInsertFistsFrequency6m.Click += new System.EventHandler(this.tsmiDgvQsosCellInsertFistsFrequencyMHz_Click);
            // 
            // tsmiDgvQsosCellInsertFistsFrequency4m
            // 
            this.tsmiDgvQsosCellInsertFistsFrequency4m.Name = "tsmiDgvQsosCellInsertFistsFrequency4m";
            this.tsmiDgvQsosCellInsertFistsFrequency4m.Size = new System.Drawing.Size(141, 22);
            this.tsmiDgvQsosCellInsertFistsFrequency4m.Text = "70.158 MHz";
            this.tsmiDgvQsosCellInsertFistsFrequency4m.Click += new System.EventHandler(this.tsmiDgvQsosCellInsertFistsFrequencyMHz_Click);
            // 
            // tsmiDgvQsosCellInsertFistsFrequency2m
            // 
            this.tsmiDgvQsosCellInsertFistsFrequency2m.Name = "tsmiDgvQsosCellInsertFistsFrequency2m";
            this.tsmiDgvQsosCellInsertFistsFrequency2m.Size = new System.Drawing.Size(141, 22);
            this.tsmiDgvQsosCellInsertFistsFrequency2m.Text = "144.058 MHz";
            this.tsmiDgvQsosCellInsertFistsFrequency2m.Click += new System.EventHandler(this.tsmiDgvQsosCellInsertFistsFrequencyMHz_Click);
            // 
            // tsmiDgvQsosCellInsertFistsMemberNumber
            // 
            this.tsmiDgvQsosCellInsertFistsMemberNumber.Enabled = false;
            this.tsmiDgvQsosCellInsertFistsMemberNumber.Name = "tsmiDgvQsosCellInsertFistsMemberNumber";
            this.tsmiDgvQsosCellInsertFistsMemberNumber.Size = new System.Drawing.Size(229, 22);
            this.tsmiDgvQsosCellInsertFistsMemberNumber.Text = "Insert FISTS Member Number";
            this.tsmiDgvQsosCellInsertFistsMemberNumber.Click += new System.EventHandler(this.tsmiDgvQsosCellInsertFistsMemberNumber_Click);
            // 
            // tsmiDgvQsosCellInsertMode
            // 
            this.tsmiDgvQsosCellInsertMode.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiDgvQsosCellInsertModeCw,
            this.tsmiDgvQsosCellInsertModeFm,
            this.tsmiDgvQsosCellInsertModeFt8,
            this.tsmiDgvQsosCellInsertModePsk31,
            this.tsmiDgvQsosCellInsertModeRtty,
            this.tsmiDgvQsosCellInsertModeSsb,
            this.tsmiDgvQsosCellInsertModeMore});
            this.tsmiDgvQsosCellInsertMode.Enabled = false;
            this.tsmiDgvQsosCellInsertMode.Name = "tsmiDgvQsosCellInsertMode";
            this.tsmiDgvQsosCellInsertMode.Size = new System.Drawing.Size(229, 22);
            this.tsmiDgvQsosCellInsertMode.Text = "Insert Mode";
            // 
            // tsmiDgvQsosCellInsertModeCw
            // 
            this.tsmiDgvQsosCellInsertModeCw.Name = "tsmiDgvQsosCellInsertModeCw";
            this.tsmiDgvQsosCellInsertModeCw.Size = new System.Drawing.Size(180, 22);
            this.tsmiDgvQsosCellInsertModeCw.Text = "CW";
            this.tsmiDgvQsosCellInsertModeCw.Click += new System.EventHandler(this.tsmiDgvQsosCellInsertModeName_Click);
            // 
            // tsmiDgvQsosCellInsertModeFm
            // 
            this.tsmiDgvQsosCellInsertModeFm.Name = "tsmiDgvQsosCellInsertModeFm";
            this.tsmiDgvQsosCellInsertModeFm.Size = new System.Drawing.Size(180, 22);
            this.tsmiDgvQsosCellInsertModeFm.Text = "FM";
            this.tsmiDgvQsosCellInsertModeFm.Click += new System.EventHandler(this.tsmiDgvQsosCellInsertModeName_Click);
            // 
            // tsmiDgvQsosCellInsertModePsk31
            // 
            this.tsmiDgvQsosCellInsertModePsk31.Name = "tsmiDgvQsosCellInsertModePsk31";
            this.tsmiDgvQsosCellInsertModePsk31.Size = new System.Drawing.Size(180, 22);
            this.tsmiDgvQsosCellInsertModePsk31.Text = "PSK31";
            this.tsmiDgvQsosCellInsertModePsk31.Click += new System.EventHandler(this.tsmiDgvQsosCellInsertModeName_Click);
            // 
            // tsmiDgvQsosCellInsertModeRtty
            // 
            this.tsmiDgvQsosCellInsertModeRtty.Name = "tsmiDgvQsosCellInsertModeRtty";
            this.tsmiDgvQsosCellInsertModeRtty.Size = new System.Drawing.Size(180, 22);
            this.tsmiDgvQsosCellInsertModeRtty.Text = "RTTY";
            this.tsmiDgvQsosCellInsertModeRtty.Click += new System.EventHandler(this.tsmiDgvQsosCellInsertModeName_Click);
            // 
            // tsmiDgvQsosCellInsertModeSsb
            // 
            this.tsmiDgvQsosCellInsertModeSsb.Name = "tsmiDgvQsosCellInsertModeSsb";
            this.tsmiDgvQsosCellInsertModeSsb.Size = new System.Drawing.Size(180, 22);
            this.tsmiDgvQsosCellInsertModeSsb.Text = "SSB";
            this.tsmiDgvQsosCellInsertModeSsb.Click += new System.EventHandler(this.tsmiDgvQsosCellInsertModeName_Click);
            // 
            // tsmiDgvQsosCellInsertModeMore
            // 
            this.tsmiDgvQsosCellInsertModeMore.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiDgvQsosCellInsertModeMoreBlank});
            this.tsmiDgvQsosCellInsertModeMore.Name = "tsmiDgvQsosCellInsertModeMore";
            this.tsmiDgvQsosCellInsertModeMore.Size = new System.Drawing.Size(180, 22);
            this.tsmiDgvQsosCellInsertModeMore.Text = "More Modes";
            this.tsmiDgvQsosCellInsertModeMore.DropDownOpening += new System.EventHandler(this.tsmiDgvQsosCellInsertModeMore_DropDownOpening);
            // 
            // tsmiDgvQsosCellInsertModeMoreBlank
            // 
            this.tsmiDgvQsosCellInsertModeMoreBlank.Name = "tsmiDgvQsosCellInsertModeMoreBlank";
            this.tsmiDgvQsosCellInsertModeMoreBlank.Size = new System.Drawing.Size(103, 22);
            this.tsmiDgvQsosCellInsertModeMoreBlank.Text = "Blank";
            // 
            // tsmiDgvQsosCellInsertUsaState
            // 
            this.tsmiDgvQsosCellInsertUsaState.Enabled = false;
            this.tsmiDgvQsosCellInsertUsaState.Name = "tsmiDgvQsosCellInsertUsaState";
            this.tsmiDgvQsosCellInsertUsaState.Size = new System.Drawing.Size(229, 22);
            this.tsmiDgvQsosCellInsertUsaState.Text = "Insert USA State";
            // 
            // tsmiDgvQsosCellLine0
            // 
            this.tsmiDgvQsosCellLine0.Name = "tsmiDgvQsosCellLine0";
            this.tsmiDgvQsosCellLine0.Size = new System.Drawing.Size(226, 6);
            // 
            // tsmiDgvQsosCellCopy
            // 
            this.tsmiDgvQsosCellCopy.Image = global::QuavaVan.Properties.Resources.Copy;
            this.tsmiDgvQsosCellCopy.ImageTransparentColor = System.Drawing.Color.Fuchsia;
            this.tsmiDgvQsosCellCopy.Name = "tsmiDgvQsosCellCopy";
            this.tsmiDgvQsosCellCopy.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.C | System.Windows.Forms.Keys.Control)));
            this.tsmiDgvQsosCellCopy.Size = new System.Drawing.Size(229, 22);
            this.tsmiDgvQsosCellCopy.Text = "Copy";
            this.tsmiDgvQsosCellCopy.Click += new System.EventHandler(this.tsmiDgvQsosCellCopy_Click);
            // 
            // tsmiDgvQsosCellPaste
            // 
            this.tsmiDgvQsosCellPaste.Image = global::QuavaVan.Properties.Resources.Paste;
            this.tsmiDgvQsosCellPaste.ImageTransparentColor = System.Drawing.Color.Fuchsia;
            this.tsmiDgvQsosCellPaste.Name = "tsmiDgvQsosCellPaste";
            this.tsmiDgvQsosCellPaste.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.V | System.Windows.Forms.Keys.Control)));
            this.tsmiDgvQsosCellPaste.Size = new System.Drawing.Size(229, 22);
            this.tsmiDgvQsosCellPaste.Text = "Paste";
            this.tsmiDgvQsosCellPaste.Click += new System.EventHandler(this.tsmiDgvQsosCellPaste_Click);
            // 
            // tsmiDgvQsosCellDelete
            // 
            this.tsmiDgvQsosCellDelete.Image = global::QuavaVan.Properties.Resources.Delete;
            this.tsmiDgvQsosCellDelete.ImageTransparentColor = System.Drawing.Color.Fuchsia;
            this.tsmiDgvQsosCellDelete.Name = "tsmiDgvQsosCellDelete";
            this.tsmiDgvQsosCellDelete.ShortcutKeys = System.Windows.Forms.Keys.Delete;
            this.tsmiDgvQsosCellDelete.Size = new System.Drawing.Size(229, 22);
            this.tsmiDgvQsosCellDelete.Text = "Delete";
            this.tsmiDgvQsosCellDelete.Click += new System.EventHandler(this.tsmiDgvQsosCellDelete_Click);
            // 
            // colStart
            // 
            this.colStart.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.colStart.ContextMenuStrip = this.cmsDgvQsosCell;
            this.colStart.HeaderText = "Start";
            this.colStart.Name = colIdStart;
            this.colStart.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colStart.ToolTipText = "The time the QSO started as either 4 digits (hours & minutes), or 6 digits (hour" +
    "s, minutes, & seconds)\r\nE.g. 09:30 or 21:32:30 or 0930 or 213230";
            this.colStart.Width = 35;
            // 
            // colEnd
            // 
            this.colEnd.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.colEnd.ContextMenuStrip = this.cmsDgvQsosCell;
            this.colEnd.HeaderText = "End";
            this.colEnd.Name = colIdEnd;
            this.colEnd.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colEnd.ToolTipText = "The time the QSO ended as either 4 digits (hours & minutes), or 6 digits (hours, " +
    "minutes, & seconds)\r\nE.g. 09:30 or 21:32:30 or 0930 or 213230";
            this.colEnd.Width = 32;
            // 
            // colFreq
            // 
            this.colFreq.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.colFreq.ContextMenuStrip = this.cmsDgvQsosCell;
            this.colFreq.HeaderText = "Freq MHz";
            this.colFreq.Name = colIdFreq;
            this.colFreq.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colFreq.ToolTipText = "The frequency used in the QSO in MHz\r\nE.g. 7.028";
            this.colFreq.Width = 59;
            // 
            // colBand
            // 
            this.colBand.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.colBand.ContextMenuStrip = this.cmsDgvQsosCell;
            this.colBand.HeaderText = "Band";
            this.colBand.Name = colIdBand;
            this.colBand.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colBand.ToolTipText = "The band that the QSO took place on\r\nE.g. 30m or 3cm.";
            this.colBand.Visible = false;
            // 
            // colMode
            // 
            this.colMode.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.colMode.ContextMenuStrip = this.cmsDgvQsosCell;
            this.colMode.HeaderText = "Mode";
            this.colMode.Name = colIdMode;
            this.colMode.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colMode.ToolTipText = "The mode used in the QSO\r\nE.g. CW";
            this.colMode.Width = 40;
            // 
            // colMyPower
            // 
            this.colMyPower.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.colMyPower.ContextMenuStrip = this.cmsDgvQsosCell;
            this.colMyPower.HeaderText = "My Power";
            this.colMyPower.Name = colIdMyPower;
            this.colMyPower.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colMyPower.ToolTipText = "Your transmitter\'s output power in Watts.E.g. 100 or 2.5";
            this.colMyPower.Width = 60;
            // 
            // colCallsign
            // 
            this.colCallsign.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.colCallsign.ContextMenuStrip = this.cmsDgvQsosCell;
            this.colCallsign.HeaderText = "Callsign";
            this.colCallsign.Name = colIdCallsign;
            this.colCallsign.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colCallsign.ToolTipText = "The contacted station\'s callsign used over the air\r\nE.g. M0ABC/M";
            this.colCallsign.Width = 49;
            // 
            // colCountry
            // 
            this.colCountry.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.colCountry.ContextMenuStrip = this.cmsDgvQsosCell;
            this.colCountry.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.ComboBox;
            this.colCountry.DisplayStyleForCurrentCellOnly = true;
            this.colCountry.HeaderText = "Country";
            this.colCountry.Name = colIdCountry;
            this.colCountry.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.colCountry.ToolTipText = "The contacted station\'s DXCC country as a name or a DXCC number\r\nE.g. Scotland c" +
    "an be entered as Scotland or 279";
            this.colCountry.Width = 49;
            // 
            // colRstSent
            // 
            this.colRstSent.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.colRstSent.ContextMenuStrip = this.cmsDgvQsosCell;
            this.colRstSent.HeaderText = "RST Sent";
            this.colRstSent.Name = colIdRstSent;
            this.colRstSent.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colRstSent.ToolTipText = "The RST sent to the contacted station\r\nE.g. 579";
            this.colRstSent.Width = 60;
            // 
            // colSerialSent
            // 
            this.colSerialSent.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.colSerialSent.ContextMenuStrip = this.cmsDgvQsosCell;
            this.colSerialSent.HeaderText = "Serial Sent";
            this.colSerialSent.Name = colIdSerialSent;
            this.colSerialSent.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colSerialSent.ToolTipText = "The contest serial number sent.\r\nE.g. 008";
            this.colSerialSent.Visible = false;
            // 
            // colRstRcvd
            // 
            this.colRstRcvd.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.colRstRcvd.ContextMenuStrip = this.cmsDgvQsosCell;
            this.colRstRcvd.HeaderText = "RST Rcvd";
            this.colRstRcvd.Name = colIdRstRcvd;
            this.colRstRcvd.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colRstRcvd.ToolTipText = "The RST received from the contacted station\r\nE.g. 589";
            this.colRstRcvd.Width = 64;
            // 
            // colSerialRcvd
            // 
            this.colSerialRcvd.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.colSerialRcvd.ContextMenuStrip = this.cmsDgvQsosCell;
            this.colSerialRcvd.HeaderText = "Serial Rcvd";
            this.colSerialRcvd.Name = colIdSerialRcvd;
            this.colSerialRcvd.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colSerialRcvd.ToolTipText = "The contest serial number received from the contacted station\r\nE.g. 008";
            this.colSerialRcvd.Visible = false;
            // 
            // colExtraRcvd
            // 
            this.colExtraRcvd.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.colExtraRcvd.ContextMenuStrip = this.cmsDgvQsosCell;
            this.colExtraRcvd.HeaderText = "Extra Rcvd";
            this.colExtraRcvd.Name = colIdExtraRcvd;
            this.colExtraRcvd.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colExtraRcvd.ToolTipText = "Additional contest detals received from the contacted station\r\nE.g. LE";
            this.colExtraRcvd.Visible = false;
            // 
            // colName
            // 
            this.colName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.colName.ContextMenuStrip = this.cmsDgvQsosCell;
            this.colName.HeaderText = "Name";
            this.colName.Name = colIdName;
            this.colName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colName.ToolTipText = "The name of the contacted station\'s operator\r\nE.g. Fred";
            this.colName.Width = 41;
            // 
            // colQth
            // 
            this.colQth.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.colQth.ContextMenuStrip = this.cmsDgvQsosCell;
            this.colQth.HeaderText = "QTH";
            this.colQth.Name = colIdQth;
            this.colQth.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colQth.ToolTipText = "The contacted station\'s QTH (typically a town or city)\r\nE.g. Aberdeen";
            this.colQth.Width = 36;
            // 
            // colState
            // 
            this.colState.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.colState.ContextMenuStrip = this.cmsDgvQsosCell;
            this.colState.HeaderText = "State";
            this.colState.Name = colIdState;
            this.colState.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colState.ToolTipText = "The contacted station\'s State\r\nE.g. Texas or TX";
            this.colState.Visible = false;
            // 
            // colCounty
            // 
            this.colCounty.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.colCounty.ContextMenuStrip = this.cmsDgvQsosCell;
            this.colCounty.HeaderText = "County";
            this.colCounty.Name = colIdCounty;
            this.colCounty.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colCounty.ToolTipText = "For contacted USA stations, their county.\r\nE.g. Hampshire";
            this.colCounty.Visible = false;
            // 
            // colLocator
            // 
            this.colLocator.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.colLocator.ContextMenuStrip = this.cmsDgvQsosCell;
            this.colLocator.HeaderText = "Locator";
            this.colLocator.MaxInputLength = 8;
            this.colLocator.Name = colIdLocator;
            this.colLocator.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colLocator.ToolTipText = "The contacted station\'s Maidenhead Locator as 2, 4, 6, or 8 characters\r\nE.g. IO9" +
    "1 or CM87XN";
            this.colLocator.Visible = false;
            // 
            // colPropMode
            // 
            this.colPropMode.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.colPropMode.ContextMenuStrip = this.cmsDgvQsosCell;
            this.colPropMode.DisplayStyleForCurrentCellOnly = true;
            this.colPropMode.HeaderText = "Propagation";
            this.colPropMode.Name = colIdPropMode;
            this.colPropMode.ToolTipText = "The type of propagation for the QSO";
            this.colPropMode.Visible = false;
            // 
            // colQsoComplete
            // 
            this.colQsoComplete.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.colQsoComplete.ContextMenuStrip = this.cmsDgvQsosCell;
            this.colQsoComplete.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.ComboBox;
            this.colQsoComplete.DisplayStyleForCurrentCellOnly = true;
            this.colQsoComplete.HeaderText = "QSO Complete";
            this.colQsoComplete.Name = colIdQsoComplete;
            this.colQsoComplete.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.colQsoComplete.ToolTipText = "Whether the QSO was complete.  This can be:\r\nYes, No, Uncertain, or Not heard";
            this.colQsoComplete.Visible = false;
            // 
            // colFistsMemberNo
            // 
            this.colFistsMemberNo.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.colFistsMemberNo.ContextMenuStrip = this.cmsDgvQsosCell;
            this.colFistsMemberNo.HeaderText = "FISTS #";
            this.colFistsMemberNo.Name = colIdFistsMemberNo;
            this.colFistsMemberNo.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colFistsMemberNo.ToolTipText = "The contacted station\'s FISTS member number\r\nE.g. 98765";
            this.colFistsMemberNo.Width = 53;
            // 
            // colFistsCcNo
            // 
            this.colFistsCcNo.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.colFistsCcNo.ContextMenuStrip = this.cmsDgvQsosCell;
            this.colFistsCcNo.HeaderText = "CC #";
            this.colFistsCcNo.Name = colIdFistsCcNo;
            this.colFistsCcNo.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colFistsCcNo.ToolTipText = "The contacted station\'s FISTS Century Certificate (CC) number\r\nE.g. 9876";
            this.colFistsCcNo.Width = 37;
            // 
            // colAreaCode
            // 
            this.colAreaCode.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.colAreaCode.ContextMenuStrip = this.cmsDgvQsosCell;
            this.colAreaCode.HeaderText = "Area Code";
            this.colAreaCode.Name = colIdAreaCode;
            this.colAreaCode.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colAreaCode.ToolTipText = "The contacted station\'s telephone area code for use in the FISTS Telephone Area C" +
    "ode Award.\r\nE.g. 0161";
            this.colAreaCode.Visible = false;
            // 
            // colPowerRcvd
            // 
            this.colPowerRcvd.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.colPowerRcvd.ContextMenuStrip = this.cmsDgvQsosCell;
            this.colPowerRcvd.HeaderText = "Power Rcvd";
            this.colPowerRcvd.Name = colIdPowerRcvd;
            this.colPowerRcvd.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colPowerRcvd.ToolTipText = "The power used by the contacted station in Watts\r\nE.g. 100 or 2.5";
            this.colPowerRcvd.Visible = false;
            // 
            // colSota
            // 
            this.colSota.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.colSota.ContextMenuStrip = this.cmsDgvQsosCell;
            this.colSota.HeaderText = "SOTA";
            this.colSota.Name = colIdSota;
            this.colSota.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colSota.ToolTipText = "The contacted station\'s International SOTA Reference\r\nE.g. W2/WE-003 or G/LD-003" +
    "";
            this.colSota.Visible = false;
            // 
            // colAge
            // 
            this.colAge.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.colAge.ContextMenuStrip = this.cmsDgvQsosCell;
            this.colAge.HeaderText = "Age";
            this.colAge.Name = colIdAge;
            this.colAge.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colAge.ToolTipText = "The contacted station\'s age in whole years\r\nE.g. 34";
            this.colAge.Visible = false;
            // 
            // colComments
            // 
            this.colComments.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.colComments.ContextMenuStrip = this.cmsDgvQsosCell;
            this.colComments.HeaderText = "Comments";
            this.colComments.Name = colIdComments;
            this.colComments.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colComments.ToolTipText = "Any comments about the QSO.  These are *not* included on QSLs\r\nE.g. Using Type D" +
    " key";
            this.colComments.Width = 62;
            // 
            // colQslMsg
            // 
            this.colQslMsg.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.colQslMsg.ContextMenuStrip = this.cmsDgvQsosCell;
            this.colQslMsg.HeaderText = "QSL Message";
            this.colQslMsg.Name = colIdQslMsg;
            this.colQslMsg.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colQslMsg.ToolTipText = "A message for the contacted station to be added to electronic or paper QSLs\r\nE.g" +
    ". Mni tks fer fb QSO Fred";
            this.colQslMsg.Visible = false;
            // 
            // colQslSent
            // 
            this.colQslSent.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.colQslSent.ContextMenuStrip = this.cmsDgvQsosCell;
            this.colQslSent.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.ComboBox;
            this.colQslSent.DisplayStyleForCurrentCellOnly = true;
            this.colQslSent.HeaderText = "QSL Sent";
            this.colQslSent.Name = colIdQslSent;
            this.colQslSent.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.colQslSent.ToolTipText = "Whether a QSL has been sent to, or requested by, the contacted station.";
            this.colQslSent.Visible = false;
            // 
            // colQslSentDate
            // 
            this.colQslSentDate.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.colQslSentDate.ContextMenuStrip = this.cmsDgvQsosCell;
            this.colQslSentDate.HeaderText = "QSL Sent Date";
            this.colQslSentDate.Name = colIdQslSentDate;
            this.colQslSentDate.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colQslSentDate.ToolTipText = "The date a QSL was sent to the contacted station\r\nE.g. 1 Feb 14";
            this.colQslSentDate.Visible = false;
            // 
            // colEqslSent
            // 
            this.colEqslSent.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.colEqslSent.ContextMenuStrip = this.cmsDgvQsosCell;
            this.colEqslSent.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.ComboBox;
            this.colEqslSent.DisplayStyleForCurrentCellOnly = true;
            this.colEqslSent.HeaderText = "eQSL Sent";
            this.colEqslSent.Name = colIdEqslSent;
            this.colEqslSent.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.colEqslSent.ToolTipText = "Whether an eQSL has been sent to, or requested by, the contacted station.";
            this.colEqslSent.Visible = false;
            // 
            // colEqslSentDate
            // 
            this.colEqslSentDate.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.colEqslSentDate.ContextMenuStrip = this.cmsDgvQsosCell;
            this.colEqslSentDate.HeaderText = "eQSL Sent Date";
            this.colEqslSentDate.Name = colIdEqslSentDate;
            this.colEqslSentDate.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colEqslSentDate.ToolTipText = "The date an eQSL was sent to the contacted station\r\nE.g. 1 Feb 14";
            this.colEqslSentDate.Visible = false;
            // 
            // colStationCallsign
            // 
            this.colStationCallsign.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.colStationCallsign.ContextMenuStrip = this.cmsDgvQsosCell;
            this.colStationCallsign.HeaderText = "Station Callsign";
            this.colStationCallsign.Name = colIdStationCallsign;
            this.colStationCallsign.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colStationCallsign.ToolTipText = "This station\'s callsign sent over the air to the contacted station\r\nE.g. K0ABC/P";
            this.colStationCallsign.Visible = false;
            // 
            // colOperatorCallsign
            // 
            this.colOperatorCallsign.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.colOperatorCallsign.ContextMenuStrip = this.cmsDgvQsosCell;
            this.colOperatorCallsign.HeaderText = "Operator Callsign";
            this.colOperatorCallsign.Name = colIdOperatorCallsign;
            this.colOperatorCallsign.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colOperatorCallsign.ToolTipText = "The callsign of the operator using this station\r\nE.g. W0XYZ";
            this.colOperatorCallsign.Visible = false;
            // 
            // colOwnerCallsign
            // 
            this.colOwnerCallsign.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.colOwnerCallsign.ContextMenuStrip = this.cmsDgvQsosCell;
            this.colOwnerCallsign.HeaderText = "Owner Callsign";
            this.colOwnerCallsign.Name = colIdOwnerCallsign;
            this.colOwnerCallsign.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colOwnerCallsign.ToolTipText = "The callsign of person owning this station\r\nE.g. W0XYZ";
            this.colOwnerCallsign.Visible = false;
            // 
            // colMyCountry
            // 
            this.colMyCountry.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.colMyCountry.ContextMenuStrip = this.cmsDgvQsosCell;
            this.colMyCountry.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.ComboBox;
            this.colMyCountry.DisplayStyleForCurrentCellOnly = true;
            this.colMyCountry.HeaderText = "My Country";
            this.colMyCountry.Name = colIdMyCountry;
            this.colMyCountry.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.colMyCountry.ToolTipText = "Your DXCC Country\r\nE.g. Spain";
            this.colMyCountry.Visible = false;
            // 
            // colMyLocator
            // 
            this.colMyLocator.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.colMyLocator.ContextMenuStrip = this.cmsDgvQsosCell;
            this.colMyLocator.HeaderText = "My Locator";
            this.colMyLocator.Name = colIdMyLocator;
            this.colMyLocator.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colMyLocator.ToolTipText = "Your Maidenhead Locator as 2, 4, 6, or 8 characters\r\nE.g. IO91 or CM87XN";
            this.colMyLocator.Visible = false;
            // 
            // colMySota
            // 
            this.colMySota.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.colMySota.ContextMenuStrip = this.cmsDgvQsosCell;
            this.colMySota.HeaderText = "My SOTA";
            this.colMySota.Name = colIdMySota;
            this.colMySota.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colMySota.ToolTipText = "Your International SOTA Reference\r\nE.g. W2/WE-003 or G/LD-003";
            this.colMySota.Visible = false;
            // 
            // colMyRadio
            // 
            this.colMyRadio.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.colMyRadio.ContextMenuStrip = this.cmsDgvQsosCell;
            this.colMyRadio.HeaderText = "My Radio";
            this.colMyRadio.Name = colIdMyRadio;
            this.colMyRadio.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colMyRadio.ToolTipText = "Your radioE.g.\r\nFT-817";
            this.colMyRadio.Visible = false;
            // 
            // colMyAntenna
            // 
            this.colMyAntenna.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.colMyAntenna.ContextMenuStrip = this.cmsDgvQsosCell;
            this.colMyAntenna.HeaderText = "My Antenna";
            this.colMyAntenna.Name = colIdMyAntenna;
            this.colMyAntenna.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colMyAntenna.ToolTipText = "Your antenna\r\nE.g.Dipole at 20m";
            this.colMyAntenna.Visible = false;
            // 
            // colMorseKeyType
            // 
            this.colMorseKeyType.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.colMorseKeyType.ContextMenuStrip = this.cmsDgvQsosCell;
            this.colMorseKeyType.DisplayStyleForCurrentCellOnly = true;
            this.colMorseKeyType.HeaderText = "Key Type (their)";
            this.colMorseKeyType.Name = colIdMorseKeyType;
            this.colMorseKeyType.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.colMorseKeyType.ToolTipText = "The type of Morse key the contacted station used";
            this.colMorseKeyType.Visible = false;
            // 
            // colMorseKeyInfo
            // 
            this.colMorseKeyInfo.ContextMenuStrip = this.cmsDgvQsosCell;
            this.colMorseKeyInfo.HeaderText = "Key Info (their)";
            this.colMorseKeyInfo.Name = colIdMorseKeyInfo;
            this.colMorseKeyInfo.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colMorseKeyInfo.ToolTipText = "Information about the Morse Key the contacted station used";
            this.colMorseKeyInfo.Visible = false;
            // 
            // colMyMorseKeyType
            // 
            this.colMyMorseKeyType.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.colMyMorseKeyType.ContextMenuStrip = this.cmsDgvQsosCell;
            this.colMyMorseKeyType.DisplayStyleForCurrentCellOnly = true;
            this.colMyMorseKeyType.HeaderText = "My Key Type";
            this.colMyMorseKeyType.Name = colIdMyMorseKeyType;
            this.colMyMorseKeyType.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.colMyMorseKeyType.ToolTipText = "The type of Morse key you used";
            this.colMyMorseKeyType.Visible = false;
            // 
            // colMyMorseKeyInfo
            // 
            this.colMyMorseKeyInfo.ContextMenuStrip = this.cmsDgvQsosCell;
            this.colMyMorseKeyInfo.HeaderText = "My Key Info";
            this.colMyMorseKeyInfo.Name = colIdMyMorseKeyInfo;
            this.colMyMorseKeyInfo.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colMyMorseKeyInfo.ToolTipText = "Information about the Morse Key you used";
            this.colMyMorseKeyInfo.Visible = false;
            // 
            // cmsDgvQsosColumn
            // 
            this.cmsDgvQsosColumn.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiDgvQsosColumnHide,
            this.tsmiDgvQsosColumnShow,
            this.tsmiDgvQsosColumnShowAll,
            this.tsmiDgvQsosColumnDeleteQso});
            this.cmsDgvQsosColumn.Name = "cmsDgvQsosCell";
            this.cmsDgvQsosColumn.Size = new System.Drawing.Size(172, 92);
            this.cmsDgvQsosColumn.Opening += new System.ComponentModel.CancelEventHandler(this.cmsDgvQsosColumn_Opening);
            // 
            // tsmiDgvQsosColumnHide
            // 
            this.tsmiDgvQsosColumnHide.Name = "tsmiDgvQsosColumnHide";
            this.tsmiDgvQsosColumnHide.Size = new System.Drawing.Size(171, 22);
            this.tsmiDgvQsosColumnHide.Text = "Hide {0} Column";
            this.tsmiDgvQsosColumnHide.Visible = false;
            this.tsmiDgvQsosColumnHide.Click += new System.EventHandler(this.tsmiDgvQsosColumnHide_Click);
            // 
            // tsmiDgvQsosColumnShow
            // 
            this.tsmiDgvQsosColumnShow.Name = "tsmiDgvQsosColumnShow";
            this.tsmiDgvQsosColumnShow.Size = new System.Drawing.Size(171, 22);
            this.tsmiDgvQsosColumnShow.Text = "Show Column";
            this.tsmiDgvQsosColumnShow.Visible = false;
            // 
            // tsmiDgvQsosColumnShowAll
            // 
            this.tsmiDgvQsosColumnShowAll.Name = "tsmiDgvQsosColumnShowAll";
            this.tsmiDgvQsosColumnShowAll.Size = new System.Drawing.Size(171, 22);
            this.tsmiDgvQsosColumnShowAll.Text = "Show All Columns";
            this.tsmiDgvQsosColumnShowAll.Visible = false;
            this.tsmiDgvQsosColumnShowAll.Click += new System.EventHandler(this.tsmiDgvQsosColumnShowAll_Click);
            // 
            // tsmiDgvQsosColumnDeleteQso
            // 
            this.tsmiDgvQsosColumnDeleteQso.Image = global::QuavaVan.Properties.Resources.Delete;
            this.tsmiDgvQsosColumnDeleteQso.ImageTransparentColor = System.Drawing.Color.Fuchsia;
            this.tsmiDgvQsosColumnDeleteQso.Name = "tsmiDgvQsosColumnDeleteQso";
            this.tsmiDgvQsosColumnDeleteQso.Size = new System.Drawing.Size(171, 22);
            this.tsmiDgvQsosColumnDeleteQso.Text = "Delete QSO";
            this.tsmiDgvQsosColumnDeleteQso.Click += new System.EventHandler(this.tsmiDgvQsosColumnDeleteQso_Click);
            // 
            // txtErrors
            // 
            this.txtErrors.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtErrors.Location = new System.Drawing.Point(0, 243);
            this.txtErrors.Multiline = true;
            this.txtErrors.Name = "txtErrors";
            this.txtErrors.ReadOnly = true;
            this.txtErrors.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtErrors.Size = new System.Drawing.Size(784, 85);
            this.txtErrors.TabIndex = 1;
            this.txtErrors.TabStop = false;
            // 
            // toolStrip
            // 
            this.toolStrip.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsBtnSave,
            this.tsBtnSaveClose,
            this.tsBtnClose,
            this.tsBtnHelp,
            this.tsLblStatus,
            this.tsDdBtnResetLayout,
            this.toolStripSeparator1,
            this.tsBtnDeleteQso});
            this.toolStrip.Location = new System.Drawing.Point(0, 328);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.Size = new System.Drawing.Size(784, 25);
            this.toolStrip.TabIndex = 2;
            this.toolStrip.Text = "toolStrip1";
            // 
            // tsBtnSave
            // 
            this.tsBtnSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsBtnSave.Enabled = false;
            this.tsBtnSave.Image = ((System.Drawing.Image)(resources.GetObject("tsBtnSave.Image")));
            this.tsBtnSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsBtnSave.Margin = new System.Windows.Forms.Padding(2, 1, 2, 2);
            this.tsBtnSave.Name = "tsBtnSave";
            this.tsBtnSave.Size = new System.Drawing.Size(31, 22);
            this.tsBtnSave.Text = "Log";
            this.tsBtnSave.ToolTipText = "Save the list of QSOs in the logbook.\r\nLeave this window open so that more QSOs can" +
    " be logged.";
            this.tsBtnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // tsBtnSaveClose
            // 
            this.tsBtnSaveClose.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsBtnSaveClose.Enabled = false;
            this.tsBtnSaveClose.Image = ((System.Drawing.Image)(resources.GetObject("tsBtnSaveClose.Image")));
            this.tsBtnSaveClose.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsBtnSaveClose.Margin = new System.Windows.Forms.Padding(2, 1, 2, 2);
            this.tsBtnSaveClose.Name = "tsBtnSaveClose";
            this.tsBtnSaveClose.Size = new System.Drawing.Size(76, 22);
            this.tsBtnSaveClose.Text = "Log && Close";
            this.tsBtnSaveClose.ToolTipText = "Save the list of QSOs in the logbook and close this window.";
            this.tsBtnSaveClose.Click += new System.EventHandler(this.btnSaveClose_Click);
            // 
            // tsBtnClose
            // 
            this.tsBtnClose.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsBtnClose.Image = ((System.Drawing.Image)(resources.GetObject("tsBtnClose.Image")));
            this.tsBtnClose.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsBtnClose.Margin = new System.Windows.Forms.Padding(2, 1, 2, 2);
            this.tsBtnClose.Name = "tsBtnClose";
            this.tsBtnClose.Size = new System.Drawing.Size(40, 22);
            this.tsBtnClose.Text = "Close";
            this.tsBtnClose.ToolTipText = "Close this window.";
            this.tsBtnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // tsBtnHelp
            // 
            this.tsBtnHelp.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tsBtnHelp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsBtnHelp.Image = ((System.Drawing.Image)(resources.GetObject("tsBtnHelp.Image")));
            this.tsBtnHelp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsBtnHelp.Margin = new System.Windows.Forms.Padding(2, 1, 2, 2);
            this.tsBtnHelp.Name = "tsBtnHelp";
            this.tsBtnHelp.Size = new System.Drawing.Size(36, 22);
            this.tsBtnHelp.Text = "Help";
            this.tsBtnHelp.ToolTipText = "Show the help window.";
            this.tsBtnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // tsLblStatus
            // 
            this.tsLblStatus.Name = "tsLblStatus";
            this.tsLblStatus.Size = new System.Drawing.Size(19, 22);
            this.tsLblStatus.Text = "    ";
            // 
            // tsDdBtnResetLayout
            // 
            this.tsDdBtnResetLayout.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tsDdBtnResetLayout.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsDdBtnResetLayout.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiResetLayoutStandardLogbook,
            this.tsmiResetLayoutTorremexLogbook});
            this.tsDdBtnResetLayout.Enabled = false;
            this.tsDdBtnResetLayout.Image = ((System.Drawing.Image)(resources.GetObject("tsDdBtnResetLayout.Image")));
            this.tsDdBtnResetLayout.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsDdBtnResetLayout.Name = "tsDdBtnResetLayout";
            this.tsDdBtnResetLayout.Size = new System.Drawing.Size(87, 22);
            this.tsDdBtnResetLayout.Text = "Reset Layout";
            this.tsDdBtnResetLayout.ToolTipText = "Reset the QSO list\'s columns shown to the default ones, put them in the default o" +
    "rder, and reset the window size and position.";
            // 
            // tsmiResetLayoutStandardLogbook
            // 
            this.tsmiResetLayoutStandardLogbook.Name = "tsmiResetLayoutStandardLogbook";
            this.tsmiResetLayoutStandardLogbook.Size = new System.Drawing.Size(171, 22);
            this.tsmiResetLayoutStandardLogbook.Text = "Standard Logbook";
            this.tsmiResetLayoutStandardLogbook.ToolTipText = "Reset so that the QSO List columns shown have the standard layout:\r\nDate, Start, E" +
    "nd, Freq, Mode, Callsign, RST Sent, RST Rcvd, Name, QTH, FISTS #, CC #, Comments";
            this.tsmiResetLayoutStandardLogbook.Click += new System.EventHandler(this.tsmiResetLayoutStandardLogbook_Click);
            // 
            // tsmiResetLayoutTorremexLogbook
            // 
            this.tsmiResetLayoutTorremexLogbook.Name = "tsmiResetLayoutTorremexLogbook";
            this.tsmiResetLayoutTorremexLogbook.Size = new System.Drawing.Size(171, 22);
            this.tsmiResetLayoutTorremexLogbook.Text = "TORREMEX Logbook";
            this.tsmiResetLayoutTorremexLogbook.ToolTipText = "Reset so that the QSO List columns shown are compatible with the TORREMEX Logbook la" +
    "yout:\r\nDate, Start, End, Callsign, FISTS #, CC #, RST Sent, RST Rcvd, Freq, Mode" +
    ", My Power, Name, QTH, Comments";
            this.tsmiResetLayoutTorremexLogbook.Click += new System.EventHandler(this.tsmiResetLayoutG4yvmLogbook_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Margin = new System.Windows.Forms.Padding(6, 0, 10, 0);
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // tsBtnDeleteQso
            // 
            this.tsBtnDeleteQso.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsBtnDeleteQso.Enabled = false;
            this.tsBtnDeleteQso.Image = ((System.Drawing.Image)(resources.GetObject("tsBtnDeleteQso.Image")));
            this.tsBtnDeleteQso.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsBtnDeleteQso.Name = "tsBtnDeleteQso";
            this.tsBtnDeleteQso.Size = new System.Drawing.Size(71, 22);
            this.tsBtnDeleteQso.Text = "Delete QSO";
            this.tsBtnDeleteQso.Click += new System.EventHandler(this.tsBtnDeleteQso_Click);
            // 
            // pnlLoading
            // 
            this.pnlLoading.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.pnlLoading.BackColor = System.Drawing.Color.White;
            this.pnlLoading.Controls.Add(this.lblLoading);
            this.pnlLoading.Location = new System.Drawing.Point(308, 93);
            this.pnlLoading.Name = "pnlLoading";
            this.pnlLoading.Size = new System.Drawing.Size(168, 56);
            this.pnlLoading.TabIndex = 40;
            this.pnlLoading.Visible = false;
            // 
            // lblLoading
            // 
            this.lblLoading.AutoSize = true;
            this.lblLoading.Location = new System.Drawing.Point(17, 22);
            this.lblLoading.Name = "lblLoading";
            this.lblLoading.Size = new System.Drawing.Size(54, 13);
            this.lblLoading.TabIndex = 0;
            this.lblLoading.Text = "Loading...";
            // 
            // tsmiDgvQsosCellInsertModeFt8
            // 
            this.tsmiDgvQsosCellInsertModeFt8.Name = "tsmiDgvQsosCellInsertModeFt8";
            this.tsmiDgvQsosCellInsertModeFt8.Size = new System.Drawing.Size(180, 22);
            this.tsmiDgvQsosCellInsertModeFt8.Text = "FT8";
            this.tsmiDgvQsosCellInsertModeFt8.Click += new System.EventHandler(this.tsmiDgvQsosCellInsertModeName_Click);
            // 
            // NewQsoSheet
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 353);
            this.Controls.Add(this.pnlLoading);
            this.Controls.Add(this.toolStrip);
            this.Controls.Add(this.txtErrors);
            this.Controls.Add(this.dgvQsos);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(300, 215);
            this.Name = "NewQsoSheet";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Log New QSOs";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.NewQsoSheet_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.NewQsoSheet_FormClosed);
            this.Load += new System.EventHandler(this.NewQsoSheet_Load);
            this.ResizeEnd += new System.EventHandler(this.NewQsoSheet_ResizeEnd);
            this.LocationChanged += new System.EventHandler(this.NewQsoSheet_LocationChanged);
            ((System.ComponentModel.ISupportInitialize)(this.dgvQsos)).EndInit();
            this.cmsDgvQsosCell.ResumeLayout(false);
            this.cmsDgvQsosColumn.ResumeLayout(false);
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.pnlLoading.ResumeLayout(false);
            this.pnlLoading.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}

namespace QuavaVan
{
    partial class FistsAwardDetailsUsaWas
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
            this.scoStates = new System.Windows.Forms.SplitContainer();
            this.lvwQsos = new System.Windows.Forms.ListView();
            this.colQsosDate = new System.Windows.Forms.ColumnHeader();
            this.colQsosStartTime = new System.Windows.Forms.ColumnHeader();
            this.colQsosEndTime = new System.Windows.Forms.ColumnHeader();
            this.colQsosCallsign = new System.Windows.Forms.ColumnHeader();
            this.colQsosBand = new System.Windows.Forms.ColumnHeader();
            this.colQsosMemberNo = new System.Windows.Forms.ColumnHeader();
            this.colQsosCc = new System.Windows.Forms.ColumnHeader();
            this.colQsosState = new System.Windows.Forms.ColumnHeader();
            this.colQsosPoints = new System.Windows.Forms.ColumnHeader();
            this.lvwStates = new System.Windows.Forms.ListView();
            this.colStatesState = new System.Windows.Forms.ColumnHeader();
            this.colStatesCallsign = new System.Windows.Forms.ColumnHeader();
            this.colStatesDate = new System.Windows.Forms.ColumnHeader();
            this.colStatesBand = new System.Windows.Forms.ColumnHeader();
            this.lblNumberOfQsos = new System.Windows.Forms.Label();
            this.lblPercentageComplete = new System.Windows.Forms.Label();
            this.lblAwardRules = new System.Windows.Forms.LinkLabel();
            this.btnQsosNeeded = new System.Windows.Forms.Button();
            this.btnViewQsoDetails = new System.Windows.Forms.Button();
            this.btnCreateApplication = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.scoStates)).BeginInit();
            this.scoStates.Panel1.SuspendLayout();
            this.scoStates.Panel2.SuspendLayout();
            this.scoStates.SuspendLayout();
            this.SuspendLayout();
            // 
            // scoStates
            // 
            this.scoStates.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.scoStates.Location = new System.Drawing.Point(0, 0);
            this.scoStates.Name = "scoStates";
            this.scoStates.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // scoStates.Panel1
            // 
            this.scoStates.Panel1.Controls.Add(this.lvwQsos);
            // 
            // scoStates.Panel2
            // 
            this.scoStates.Panel2.Controls.Add(this.lvwStates);
            this.scoStates.Size = new System.Drawing.Size(643, 404);
            this.scoStates.SplitterDistance = 200;
            this.scoStates.TabIndex = 4;
            this.scoStates.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.ScoStates_SplitterMoved);
            // 
            // lvwQsos
            // 
            this.lvwQsos.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colQsosDate,
            this.colQsosStartTime,
            this.colQsosEndTime,
            this.colQsosCallsign,
            this.colQsosBand,
            this.colQsosMemberNo,
            this.colQsosCc,
            this.colQsosState,
            this.colQsosPoints});
            this.lvwQsos.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvwQsos.FullRowSelect = true;
            this.lvwQsos.HideSelection = false;
            this.lvwQsos.Location = new System.Drawing.Point(0, 0);
            this.lvwQsos.Name = "lvwQsos";
            this.lvwQsos.Size = new System.Drawing.Size(643, 200);
            this.lvwQsos.TabIndex = 0;
            this.lvwQsos.View = System.Windows.Forms.View.Details;
            this.lvwQsos.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.LvwQsos_ColumnClick);
            this.lvwQsos.SelectedIndexChanged += new System.EventHandler(this.Lvw_SelectedIndexChanged);
            this.lvwQsos.DoubleClick += new System.EventHandler(this.BtnViewQsoDetails_Click);
            this.lvwQsos.Enter += new System.EventHandler(this.Lvw_Enter);
            // 
            // colQsosDate
            // 
            this.colQsosDate.Text = "Date";
            this.colQsosDate.Width = 79;
            // 
            // colQsosStartTime
            // 
            this.colQsosStartTime.Text = "Start";
            this.colQsosStartTime.Width = 48;
            // 
            // colQsosEndTime
            // 
            this.colQsosEndTime.Text = "End";
            this.colQsosEndTime.Width = 48;
            // 
            // colQsosCallsign
            // 
            this.colQsosCallsign.Text = "Callsign";
            this.colQsosCallsign.Width = 99;
            // 
            // colQsosBand
            // 
            this.colQsosBand.Text = "Band";
            this.colQsosBand.Width = 48;
            // 
            // colQsosMemberNo
            // 
            this.colQsosMemberNo.Text = "Member";
            this.colQsosMemberNo.Width = 56;
            // 
            // colQsosCc
            // 
            this.colQsosCc.Text = "CC";
            this.colQsosCc.Width = 42;
            // 
            // colQsosState
            // 
            this.colQsosState.Text = "State";
            this.colQsosState.Width = 110;
            // 
            // colQsosPoints
            // 
            this.colQsosPoints.Text = "Points";
            this.colQsosPoints.Width = 55;
            // 
            // lvwStates
            // 
            this.lvwStates.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colStatesState,
            this.colStatesCallsign,
            this.colStatesDate,
            this.colStatesBand});
            this.lvwStates.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvwStates.FullRowSelect = true;
            this.lvwStates.HideSelection = false;
            this.lvwStates.Location = new System.Drawing.Point(0, 0);
            this.lvwStates.Name = "lvwStates";
            this.lvwStates.Size = new System.Drawing.Size(643, 200);
            this.lvwStates.TabIndex = 0;
            this.lvwStates.View = System.Windows.Forms.View.Details;
            this.lvwStates.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.LvwStates_ColumnClick);
            this.lvwStates.SelectedIndexChanged += new System.EventHandler(this.Lvw_SelectedIndexChanged);
            this.lvwStates.DoubleClick += new System.EventHandler(this.BtnViewQsoDetails_Click);
            this.lvwStates.Enter += new System.EventHandler(this.Lvw_Enter);
            // 
            // colStatesState
            // 
            this.colStatesState.Text = "State";
            this.colStatesState.Width = 140;
            // 
            // colStatesCallsign
            // 
            this.colStatesCallsign.Text = "Callsign";
            this.colStatesCallsign.Width = 99;
            // 
            // colStatesDate
            // 
            this.colStatesDate.Text = "Date";
            this.colStatesDate.Width = 79;
            // 
            // colStatesBand
            // 
            this.colStatesBand.Text = "Band";
            this.colStatesBand.Width = 48;
            // 
            // lblNumberOfQsos
            // 
            this.lblNumberOfQsos.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblNumberOfQsos.AutoSize = true;
            this.lblNumberOfQsos.Location = new System.Drawing.Point(12, 414);
            this.lblNumberOfQsos.Name = "lblNumberOfQsos";
            this.lblNumberOfQsos.Size = new System.Drawing.Size(0, 13);
            this.lblNumberOfQsos.TabIndex = 5;
            // 
            // lblPercentageComplete
            // 
            this.lblPercentageComplete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblPercentageComplete.AutoSize = true;
            this.lblPercentageComplete.Location = new System.Drawing.Point(12, 434);
            this.lblPercentageComplete.Name = "lblPercentageComplete";
            this.lblPercentageComplete.Size = new System.Drawing.Size(0, 13);
            this.lblPercentageComplete.TabIndex = 6;
            // 
            // lblAwardRules
            // 
            this.lblAwardRules.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblAwardRules.AutoSize = true;
            this.lblAwardRules.Location = new System.Drawing.Point(12, 454);
            this.lblAwardRules.Name = "lblAwardRules";
            this.lblAwardRules.Size = new System.Drawing.Size(63, 13);
            this.lblAwardRules.TabIndex = 7;
            this.lblAwardRules.Text = "Award rules";
            this.lblAwardRules.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LblAwardRules_LinkClicked);
            // 
            // btnQsosNeeded
            // 
            this.btnQsosNeeded.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnQsosNeeded.Enabled = false;
            this.btnQsosNeeded.Location = new System.Drawing.Point(230, 440);
            this.btnQsosNeeded.Name = "btnQsosNeeded";
            this.btnQsosNeeded.Size = new System.Drawing.Size(98, 23);
            this.btnQsosNeeded.TabIndex = 0;
            this.btnQsosNeeded.Text = "QSOs &Needed";
            this.btnQsosNeeded.Click += new System.EventHandler(this.BtnQsosNeeded_Click);
            // 
            // btnViewQsoDetails
            // 
            this.btnViewQsoDetails.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnViewQsoDetails.Location = new System.Drawing.Point(333, 440);
            this.btnViewQsoDetails.Name = "btnViewQsoDetails";
            this.btnViewQsoDetails.Size = new System.Drawing.Size(98, 23);
            this.btnViewQsoDetails.TabIndex = 1;
            this.btnViewQsoDetails.Text = "&View QSO Details";
            this.btnViewQsoDetails.Click += new System.EventHandler(this.BtnViewQsoDetails_Click);
            // 
            // btnCreateApplication
            // 
            this.btnCreateApplication.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCreateApplication.Location = new System.Drawing.Point(436, 440);
            this.btnCreateApplication.Name = "btnCreateApplication";
            this.btnCreateApplication.Size = new System.Drawing.Size(98, 23);
            this.btnCreateApplication.TabIndex = 2;
            this.btnCreateApplication.Text = "Create &Application";
            this.btnCreateApplication.Click += new System.EventHandler(this.BtnCreateApplication_Click);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(539, 440);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(98, 23);
            this.btnClose.TabIndex = 3;
            this.btnClose.Text = "&Close";
            // 
            // FistsAwardDetailsUsaWas
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(643, 475);
            this.Controls.Add(this.btnQsosNeeded);
            this.Controls.Add(this.btnViewQsoDetails);
            this.Controls.Add(this.btnCreateApplication);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.scoStates);
            this.Controls.Add(this.lblNumberOfQsos);
            this.Controls.Add(this.lblPercentageComplete);
            this.Controls.Add(this.lblAwardRules);
            this.MinimizeBox = false;
            this.Name = "FistsAwardDetailsUsaWas";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FistsAwardDetailsUsaWas_FormClosed);
            this.Load += new System.EventHandler(this.FistsAwardDetailsUsaWas_Load);
            this.ResizeEnd += new System.EventHandler(this.FistsAwardDetailsUsaWas_ResizeEnd);
            this.scoStates.Panel1.ResumeLayout(false);
            this.scoStates.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.scoStates)).EndInit();
            this.scoStates.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.SplitContainer scoStates;
        private System.Windows.Forms.ListView lvwQsos;
        private System.Windows.Forms.ColumnHeader colQsosDate;
        private System.Windows.Forms.ColumnHeader colQsosStartTime;
        private System.Windows.Forms.ColumnHeader colQsosEndTime;
        private System.Windows.Forms.ColumnHeader colQsosCallsign;
        private System.Windows.Forms.ColumnHeader colQsosBand;
        private System.Windows.Forms.ColumnHeader colQsosMemberNo;
        private System.Windows.Forms.ColumnHeader colQsosCc;
        private System.Windows.Forms.ColumnHeader colQsosState;
        private System.Windows.Forms.ColumnHeader colQsosPoints;
        private System.Windows.Forms.ListView lvwStates;
        private System.Windows.Forms.ColumnHeader colStatesState;
        private System.Windows.Forms.ColumnHeader colStatesCallsign;
        private System.Windows.Forms.ColumnHeader colStatesDate;
        private System.Windows.Forms.ColumnHeader colStatesBand;
        private System.Windows.Forms.Label lblNumberOfQsos;
        private System.Windows.Forms.Label lblPercentageComplete;
        private System.Windows.Forms.LinkLabel lblAwardRules;
        private System.Windows.Forms.Button btnQsosNeeded;
        private System.Windows.Forms.Button btnViewQsoDetails;
        private System.Windows.Forms.Button btnCreateApplication;
        private System.Windows.Forms.Button btnClose;
    }
}

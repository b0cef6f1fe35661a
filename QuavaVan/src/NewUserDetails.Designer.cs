namespace QuavaVan
{
    partial class NewUserDetails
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
            this.lblWelcome = new System.Windows.Forms.Label();
            this.lblCallsign = new System.Windows.Forms.Label();
            this.txtCallsign = new System.Windows.Forms.TextBox();
            this.rbLogbookInternal = new System.Windows.Forms.RadioButton();
            this.rbLogbookExternal = new System.Windows.Forms.RadioButton();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblWelcome
            // 
            this.lblWelcome.Location = new System.Drawing.Point(12, 12);
            this.lblWelcome.Name = "lblWelcome";
            this.lblWelcome.Size = new System.Drawing.Size(376, 20);
            this.lblWelcome.TabIndex = 0;
            this.lblWelcome.Text = "lblWelcome";
            // 
            // lblCallsign
            // 
            this.lblCallsign.Location = new System.Drawing.Point(12, 45);
            this.lblCallsign.Name = "lblCallsign";
            this.lblCallsign.Size = new System.Drawing.Size(100, 20);
            this.lblCallsign.TabIndex = 1;
            this.lblCallsign.Text = "Your callsign:";
            // 
            // txtCallsign
            // 
            this.txtCallsign.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtCallsign.Location = new System.Drawing.Point(120, 42);
            this.txtCallsign.Name = "txtCallsign";
            this.txtCallsign.Size = new System.Drawing.Size(150, 20);
            this.txtCallsign.TabIndex = 2;
            this.txtCallsign.TextChanged += new System.EventHandler(this.TxtCallsign_TextChanged);
            // 
            // rbLogbookInternal
            // 
            this.rbLogbookInternal.Location = new System.Drawing.Point(12, 75);
            this.rbLogbookInternal.Name = "rbLogbookInternal";
            this.rbLogbookInternal.Size = new System.Drawing.Size(376, 22);
            this.rbLogbookInternal.TabIndex = 3;
            this.rbLogbookInternal.Text = "Keep my log in this program's logbook";
            // 
            // rbLogbookExternal
            // 
            this.rbLogbookExternal.Checked = true;
            this.rbLogbookExternal.Location = new System.Drawing.Point(12, 100);
            this.rbLogbookExternal.Name = "rbLogbookExternal";
            this.rbLogbookExternal.Size = new System.Drawing.Size(376, 22);
            this.rbLogbookExternal.TabIndex = 4;
            this.rbLogbookExternal.Text = "Use my log from another program (ADIF file or database)";
            // 
            // btnOK
            // 
            this.btnOK.Enabled = false;
            this.btnOK.Location = new System.Drawing.Point(232, 135);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 5;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.BtnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(313, 135);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "Cancel";
            // 
            // NewUserDetails
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(400, 170);
            this.Controls.Add(this.lblWelcome);
            this.Controls.Add(this.lblCallsign);
            this.Controls.Add(this.txtCallsign);
            this.Controls.Add(this.rbLogbookInternal);
            this.Controls.Add(this.rbLogbookExternal);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NewUserDetails";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "New User Details";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblWelcome;
        private System.Windows.Forms.Label lblCallsign;
        private System.Windows.Forms.TextBox txtCallsign;
        private System.Windows.Forms.RadioButton rbLogbookInternal;
        private System.Windows.Forms.RadioButton rbLogbookExternal;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}

namespace QuavaVan.FistsActivities
{
    partial class EucwSnakesAndLaddersPromptForEntry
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
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lblDetails = new System.Windows.Forms.LinkLabel();
            this.cbDontAskAgain = new System.Windows.Forms.CheckBox();
            this.btnNo = new System.Windows.Forms.Button();
            this.tbYes = new System.Windows.Forms.Button();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.btnHelp = new System.Windows.Forms.Button();
            this.helpProvider = new System.Windows.Forms.HelpProvider();
            this.lblDetails2 = new System.Windows.Forms.Label();
            this.lblDetails3 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblDetails
            // 
            this.lblDetails.LinkArea = new System.Windows.Forms.LinkArea(59, 22);
            this.lblDetails.Location = new System.Drawing.Point(15, 16);
            this.lblDetails.Name = "lblDetails";
            this.lblDetails.Size = new System.Drawing.Size(300, 30);
            this.lblDetails.TabIndex = 1;
            this.lblDetails.TabStop = true;
            this.lblDetails.Text = "Your Ladder QSOs almost certainly qualify for the monthly\r\nEuCW Snakes && Ladders Activity.";
            this.toolTip.SetToolTip(this.lblDetails, "Click the link to open the EuCW Snakes & Ladders web page {url} in a browser window.");
            this.lblDetails.UseCompatibleTextRendering = true;
            this.lblDetails.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblDetails_LinkClicked);
            // 
            // cbDontAskAgain
            // 
            this.cbDontAskAgain.AutoSize = true;
            this.cbDontAskAgain.Location = new System.Drawing.Point(15, 177);
            this.cbDontAskAgain.Name = "cbDontAskAgain";
            this.cbDontAskAgain.Size = new System.Drawing.Size(177, 17);
            this.cbDontAskAgain.TabIndex = 2;
            this.cbDontAskAgain.Text = "In future don't ask me about this";
            this.toolTip.SetToolTip(this.cbDontAskAgain, "Do not ask again if an EuCW Snakes & Ladders entry is to be submitted.\r\nThis option can be turned back on later using the \"Settings\" dialog's \"General\" tab.");
            this.cbDontAskAgain.UseVisualStyleBackColor = true;
            // 
            // btnNo
            // 
            this.btnNo.Location = new System.Drawing.Point(169, 136);
            this.btnNo.Name = "btnNo";
            this.btnNo.Size = new System.Drawing.Size(49, 23);
            this.btnNo.TabIndex = 3;
            this.btnNo.Text = "No";
            this.toolTip.SetToolTip(this.btnNo, "Do not open a dialog for submitting an EuCW Snakes & Ladders entry");
            this.btnNo.UseVisualStyleBackColor = true;
            this.btnNo.Click += new System.EventHandler(this.btnNo_Click);
            // 
            // tbYes
            // 
            this.tbYes.Location = new System.Drawing.Point(104, 136);
            this.tbYes.Name = "tbYes";
            this.tbYes.Size = new System.Drawing.Size(49, 23);
            this.tbYes.TabIndex = 4;
            this.tbYes.Text = "Yes";
            this.toolTip.SetToolTip(this.tbYes, "Open a dialog for submitting an EuCW Snakes & Ladders entry.");
            this.tbYes.UseVisualStyleBackColor = true;
            this.tbYes.Click += new System.EventHandler(this.tbYes_Click);
            // 
            // btnHelp
            // 
            this.btnHelp.Location = new System.Drawing.Point(259, 171);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(49, 23);
            this.btnHelp.TabIndex = 5;
            this.btnHelp.Text = "Help";
            this.toolTip.SetToolTip(this.btnHelp, "Show the help window.");
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // lblDetails2
            // 
            this.lblDetails2.Location = new System.Drawing.Point(15, 52);
            this.lblDetails2.Name = "lblDetails2";
            this.lblDetails2.Size = new System.Drawing.Size(300, 35);
            this.lblDetails2.TabIndex = 6;
            this.lblDetails2.Text = "FISTS CW Club is a member club of EuCW, so your entry\r\nwould be very much appreciated.";
            // 
            // lblDetails3
            // 
            this.lblDetails3.Location = new System.Drawing.Point(15, 112);
            this.lblDetails3.Name = "lblDetails3";
            this.lblDetails3.Size = new System.Drawing.Size(300, 13);
            this.lblDetails3.TabIndex = 7;
            this.lblDetails3.Text = "Would you like to submit a Snakes && Ladders entry?";
            // 
            // EucwSnakesAndLaddersPromptForEntry
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(323, 206);
            this.Controls.Add(this.lblDetails3);
            this.Controls.Add(this.lblDetails2);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.tbYes);
            this.Controls.Add(this.btnNo);
            this.Controls.Add(this.cbDontAskAgain);
            this.Controls.Add(this.lblDetails);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimumSize = new System.Drawing.Size(291, 240);
            this.Name = "EucwSnakesAndLaddersPromptForEntry";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Enter EuCW Snakes & Ladders";
            this.Load += new System.EventHandler(this.EucwSnakesAndLaddersPromptForEntry_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.LinkLabel lblDetails;
        private System.Windows.Forms.CheckBox cbDontAskAgain;
        private System.Windows.Forms.Button btnNo;
        private System.Windows.Forms.Button tbYes;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.Button btnHelp;
        private System.Windows.Forms.HelpProvider helpProvider;
        private System.Windows.Forms.Label lblDetails2;
        private System.Windows.Forms.Label lblDetails3;
    }
}

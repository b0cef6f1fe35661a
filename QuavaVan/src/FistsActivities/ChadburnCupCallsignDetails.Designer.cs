namespace QuavaVan.FistsActivities
{
    partial class ChadburnCupCallsignDetails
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChadburnCupCallsignDetails));
            this.lblDescription = new System.Windows.Forms.Label();
            this.txtOperatorCallsignDefault = new System.Windows.Forms.TextBox();
            this.lblMyOperatorCallsignDefault = new System.Windows.Forms.Label();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.lblMyClubCallsignDefault = new System.Windows.Forms.Label();
            this.txtClubCallsignDefault = new System.Windows.Forms.TextBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.ssClubDetails = new System.Windows.Forms.StatusStrip();
            this.tsslClubDetails = new System.Windows.Forms.ToolStripStatusLabel();
            this.gbMyDefaultClubCallsign = new System.Windows.Forms.GroupBox();
            this.lblMyClubCalsignDefaultExplanation = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.lblClubDetails = new System.Windows.Forms.Label();
            this.ssClubDetails.SuspendLayout();
            this.gbMyDefaultClubCallsign.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblDescription
            // 
            this.lblDescription.AutoSize = true;
            this.lblDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDescription.Location = new System.Drawing.Point(93, 12);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(227, 16);
            this.lblDescription.TabIndex = 0;
            this.lblDescription.Text = "Please provide Callsign Details";
            // 
            // txtOperatorCallsignDefault
            // 
            this.txtOperatorCallsignDefault.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtOperatorCallsignDefault.Location = new System.Drawing.Point(172, 13);
            this.txtOperatorCallsignDefault.Name = "txtOperatorCallsignDefault";
            this.txtOperatorCallsignDefault.Size = new System.Drawing.Size(89, 20);
            this.txtOperatorCallsignDefault.TabIndex = 1;
            this.txtOperatorCallsignDefault.TextChanged += new System.EventHandler(this.txtOperatorCallsignDefault_TextChanged);
            // 
            // lblMyOperatorCallsignDefault
            // 
            this.lblMyOperatorCallsignDefault.AutoSize = true;
            this.lblMyOperatorCallsignDefault.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMyOperatorCallsignDefault.Location = new System.Drawing.Point(6, 16);
            this.lblMyOperatorCallsignDefault.Name = "lblMyOperatorCallsignDefault";
            this.lblMyOperatorCallsignDefault.Size = new System.Drawing.Size(151, 13);
            this.lblMyOperatorCallsignDefault.TabIndex = 0;
            this.lblMyOperatorCallsignDefault.Text = "Operator Callsign default:";
            // 
            // btnOk
            // 
            this.btnOk.Enabled = false;
            this.btnOk.Location = new System.Drawing.Point(121, 279);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 3;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(212, 279);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // lblMyClubCallsignDefault
            // 
            this.lblMyClubCallsignDefault.AutoSize = true;
            this.lblMyClubCallsignDefault.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMyClubCallsignDefault.Location = new System.Drawing.Point(6, 16);
            this.lblMyClubCallsignDefault.Name = "lblMyClubCallsignDefault";
            this.lblMyClubCallsignDefault.Size = new System.Drawing.Size(131, 13);
            this.lblMyClubCallsignDefault.TabIndex = 0;
            this.lblMyClubCallsignDefault.Text = "Club Callsign default :";
            // 
            // txtClubCallsignDefault
            // 
            this.txtClubCallsignDefault.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtClubCallsignDefault.Location = new System.Drawing.Point(172, 13);
            this.txtClubCallsignDefault.Name = "txtClubCallsignDefault";
            this.txtClubCallsignDefault.Size = new System.Drawing.Size(89, 20);
            this.txtClubCallsignDefault.TabIndex = 1;
            this.txtClubCallsignDefault.TextChanged += new System.EventHandler(this.txtClubCallsignDefault_TextChanged);
            // 
            // ssClubDetails
            // 
            this.ssClubDetails.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsslClubDetails});
            this.ssClubDetails.Location = new System.Drawing.Point(0, 312);
            this.ssClubDetails.Name = "ssClubDetails";
            this.ssClubDetails.Size = new System.Drawing.Size(409, 22);
            this.ssClubDetails.TabIndex = 5;
            this.ssClubDetails.Text = "statusStrip1";
            // 
            // tsslClubDetails
            // 
            this.tsslClubDetails.Name = "tsslClubDetails";
            this.tsslClubDetails.Size = new System.Drawing.Size(0, 17);
            // 
            // gbMyDefaultClubCallsign
            // 
            this.gbMyDefaultClubCallsign.Controls.Add(this.lblClubDetails);
            this.gbMyDefaultClubCallsign.Controls.Add(this.lblMyClubCalsignDefaultExplanation);
            this.gbMyDefaultClubCallsign.Controls.Add(this.lblMyClubCallsignDefault);
            this.gbMyDefaultClubCallsign.Controls.Add(this.txtClubCallsignDefault);
            this.gbMyDefaultClubCallsign.Location = new System.Drawing.Point(13, 36);
            this.gbMyDefaultClubCallsign.Name = "gbMyDefaultClubCallsign";
            this.gbMyDefaultClubCallsign.Size = new System.Drawing.Size(384, 121);
            this.gbMyDefaultClubCallsign.TabIndex = 1;
            this.gbMyDefaultClubCallsign.TabStop = false;
            // 
            // lblMyClubCalsignDefaultExplanation
            // 
            this.lblMyClubCalsignDefaultExplanation.AutoSize = true;
            this.lblMyClubCalsignDefaultExplanation.Location = new System.Drawing.Point(6, 43);
            this.lblMyClubCalsignDefaultExplanation.Name = "lblMyClubCalsignDefaultExplanation";
            this.lblMyClubCalsignDefaultExplanation.Size = new System.Drawing.Size(335, 39);
            this.lblMyClubCalsignDefaultExplanation.TabIndex = 2;
            this.lblMyClubCalsignDefaultExplanation.Text = "The above is the club station callsign as sent over the air.\r\n\r\nIt will be used in any QSO records that don't contain a station callsign.";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.lblMyOperatorCallsignDefault);
            this.groupBox1.Controls.Add(this.txtOperatorCallsignDefault);
            this.groupBox1.Location = new System.Drawing.Point(13, 172);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(384, 97);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 41);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(349, 39);
            this.label1.TabIndex = 2;
            this.label1.Text = "The above is the callsign of the person making a QSO.\r\n\r\nIt will be used in any QSO records that don't contain an operator callsign.";
            // 
            // lblClubDetails
            // 
            this.lblClubDetails.AutoSize = true;
            this.lblClubDetails.Location = new System.Drawing.Point(6, 94);
            this.lblClubDetails.Name = "lblClubDetails";
            this.lblClubDetails.Size = new System.Drawing.Size(31, 13);
            this.lblClubDetails.TabIndex = 3;
            this.lblClubDetails.Text = "        ";
            // 
            // ChadburnCupCallsignDetails
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(409, 334);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.gbMyDefaultClubCallsign);
            this.Controls.Add(this.ssClubDetails);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.lblDescription);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimumSize = new System.Drawing.Size(417, 368);
            this.Name = "ChadburnCupCallsignDetails";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Chadburn Cup Callsign Settings";
            this.Load += new System.EventHandler(this.ChadburnCupCallsignDetails_Load);
            this.ssClubDetails.ResumeLayout(false);
            this.ssClubDetails.PerformLayout();
            this.gbMyDefaultClubCallsign.ResumeLayout(false);
            this.gbMyDefaultClubCallsign.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblDescription;
        private System.Windows.Forms.TextBox txtOperatorCallsignDefault;
        private System.Windows.Forms.Label lblMyOperatorCallsignDefault;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label lblMyClubCallsignDefault;
        private System.Windows.Forms.TextBox txtClubCallsignDefault;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.StatusStrip ssClubDetails;
        private System.Windows.Forms.ToolStripStatusLabel tsslClubDetails;
        private System.Windows.Forms.GroupBox gbMyDefaultClubCallsign;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label lblMyClubCalsignDefaultExplanation;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblClubDetails;
    }
}

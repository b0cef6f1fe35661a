namespace QuavaVan.QsoLogging
{
    partial class NewQsoSheetFirstUse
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
            this.lblText = new System.Windows.Forms.Label();
            this.btnOk = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblText
            // 
            this.lblText.Location = new System.Drawing.Point(12, 12);
            this.lblText.Name = "lblText";
            this.lblText.Size = new System.Drawing.Size(456, 150);
            this.lblText.TabIndex = 0;
            this.lblText.Text = "The log sheet lets you log several QSOs at once, one QSO per row.\r\n\r\n" +
                "- Type a field and press Tab to move to the next field; Enter moves to the start of the next row.\r\n" +
                "- Fields such as the date, frequency and mode are copied from the row above into a new row.\r\n" +
                "- Any problems with a field are listed below the sheet.\r\n" +
                "- Click Log to store the QSOs in your logbook.  QSOs not yet saved are kept until the next time the sheet is opened.\r\n" +
                "- To show or hide columns, right-click on the column titles.";
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(393, 170);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "OK";
            // 
            // NewQsoSheetFirstUse
            // 
            this.AcceptButton = this.btnOk;
            this.ClientSize = new System.Drawing.Size(480, 205);
            this.Controls.Add(this.lblText);
            this.Controls.Add(this.btnOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NewQsoSheetFirstUse";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Log Sheet";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblText;
        private System.Windows.Forms.Button btnOk;
    }
}

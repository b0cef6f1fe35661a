namespace QuavaVan
{
    partial class UserSettingsDiagnostics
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.chkUseHttpsWebServices = new System.Windows.Forms.CheckBox();
            this.lblLog = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // chkUseHttpsWebServices
            // 
            this.chkUseHttpsWebServices.Location = new System.Drawing.Point(12, 12);
            this.chkUseHttpsWebServices.Name = "chkUseHttpsWebServices";
            this.chkUseHttpsWebServices.Size = new System.Drawing.Size(400, 24);
            this.chkUseHttpsWebServices.TabIndex = 0;
            this.chkUseHttpsWebServices.Text = "Always use Secure Networking";
            this.chkUseHttpsWebServices.CheckedChanged += new System.EventHandler(this.ChkUseHttpsWebServices_CheckedChanged);
            // 
            // lblLog
            // 
            this.lblLog.Location = new System.Drawing.Point(12, 48);
            this.lblLog.Name = "lblLog";
            this.lblLog.Size = new System.Drawing.Size(500, 40);
            this.lblLog.TabIndex = 1;
            this.lblLog.Text = "lblLog";
            // 
            // UserSettingsDiagnostics
            // 
            this.Controls.Add(this.chkUseHttpsWebServices);
            this.Controls.Add(this.lblLog);
            this.Name = "UserSettingsDiagnostics";
            this.Size = new System.Drawing.Size(150, 150);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.CheckBox chkUseHttpsWebServices;
        private System.Windows.Forms.Label lblLog;
    }
}

namespace QuavaVan
{
    partial class Upgrading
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
            this.lblStage = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblStage
            // 
            this.lblStage.Location = new System.Drawing.Point(12, 20);
            this.lblStage.Name = "lblStage";
            this.lblStage.Size = new System.Drawing.Size(376, 20);
            this.lblStage.TabIndex = 0;
            // 
            // Upgrading
            // 
            this.ControlBox = false;
            this.Controls.Add(this.lblStage);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "Upgrading";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Upgrading";
            this.ClientSize = new System.Drawing.Size(400, 60);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lblStage;
    }
}

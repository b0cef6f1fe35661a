/*
 * Shows an activity entry's text in a read-only, scrollable window so the user can copy it, with
 * Close and Help buttons. The public constructor builds the controls, then gives the text box the
 * raw text for copying and a copy with line ends changed to CR LF for display. The Load handler
 * points the help provider at the help file so the Help button can open the topic set on the form.
 * Ctrl+A selects all the text from either the form's handler or the text box's handler.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using QuavaVan;

namespace QuavaVan.FistsActivities
{
    /// <summary>
    /// Provides methods for displaying an activity entry in a screen display and providing for copying or editing the text described
    /// </summary>
    public class PreviewActivityEntry : System.Windows.Forms.Form
    {
        #region Class variables
        /// <summary>
        /// The type of the file
        /// </summary>
        private FileType fileType;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.HelpProvider helpProvider;
        private System.Windows.Forms.Button btnHelp;
        private ControlLibrary.PreviewTextBox txtActivityEntry;
        private System.Windows.Forms.Button btnClose;
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblExplain;
        #endregion

        #region Class constants, enumerations, interfaces and structures

        public enum FileType
        {
            Unknown,
            Adif,
            Csv,
            SemicolonCsv
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Private constructor that initialises the components; use the constructor that takes the entry text
        /// </summary>
        private PreviewActivityEntry()
        {
            // This must run before any other constructor code, because it creates txtActivityEntry
            // and the other controls; the public constructor chains here through this().
            InitializeComponent();
        }

        /// <summary>
        /// Constructor that takes the activity entry text as a parameter
        /// </summary>
        /// <param name="title">The title to be used in the title bar</param>
        /// <param name="logEntry">The activity log entry as one string</param>
        /// <param name="fileType">The type of the file</param>
        public PreviewActivityEntry(string title, string logEntry, FileType fileType)
            : this()
        {
            this.Text = title;
            txtActivityEntry.Visible = false;
            txtActivityEntry.CopyText = logEntry;
            // Turning each CR LF into LF first, and then each LF into CR LF, gives exactly one CR
            // LF per line. For example, "a\nb\r\nc" becomes "a\r\nb\r\nc", whereas the second step
            // alone would give "a\r\nb\r\r\nc".
            txtActivityEntry.Text = logEntry.Replace("\r\n", "\n").Replace("\n", "\r\n");
            this.fileType = fileType;
            txtActivityEntry.Visible = true;
        }
        #endregion
       #region Event handlers
        private void btnClose_Click(object sender, System.EventArgs e)
        {
            try
            {
                this.Close();
            }
            catch (System.Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        private void txtActivityEntry_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Ctrl + A - Select all
            if (e.Control && e.KeyCode == Keys.A)
            {
                try
                {
                    ((TextBox)sender).SelectAll();
                    e.Handled = true;
                }
                catch (Exception ex)
                {
                    Logger.Log2(ex);
                }
            }
        }

        private void PreviewActivityEntry_Load(object sender, System.EventArgs e)
        {
            try
            {
                // Set the help provider
                helpProvider.HelpNamespace = Utilities.HelpPath;
            }
            catch (System.Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        /// <summary>
        /// Uses the namespace set in the Load handler, together with the keyword and the Topic
        /// navigator that InitializeComponent sets on the form.
        /// </summary>
        private void btnHelp_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Display the help window using the help provider
                Help.ShowHelp(this, helpProvider.HelpNamespace, helpProvider.GetHelpNavigator(this), helpProvider.GetHelpKeyword(this));
            }
            catch (System.Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        /// <summary>
        /// KeyPreview is set on the form, so this handler sees Ctrl+A before the focused text box
        /// does; setting Handled marks the key as dealt with.
        /// </summary>
        private void PreviewActivityEntry_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Ctrl + A - Select all
            if (e.Control && e.KeyCode == Keys.A)
            {
                try
                {
                    txtActivityEntry.SelectAll();
                    e.Handled = true;
                }
                catch (Exception ex)
                {
                    Logger.Log2(ex);
                }
            }
        }
        #endregion

        /// <summary>
        /// The tooltip and the text box were created with the components container, so disposing
        /// the container disposes them too.
        /// </summary>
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
        /// Close is both the AcceptButton and the CancelButton, with DialogResult Cancel, so Enter
        /// or Escape closes the window and a modal caller gets Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PreviewActivityEntry));
            this.btnClose = new System.Windows.Forms.Button();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.btnHelp = new System.Windows.Forms.Button();
            this.helpProvider = new System.Windows.Forms.HelpProvider();
            this.txtActivityEntry = new ControlLibrary.PreviewTextBox(this.components);
            this.lblExplain = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(296, 387);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 0;
            this.btnClose.Text = "Close";
            this.toolTip.SetToolTip(this.btnClose, "Close this window.");
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // toolTip
            // 
            this.toolTip.AutoPopDelay = 10000;
            this.toolTip.InitialDelay = 500;
            this.toolTip.ReshowDelay = 100;
            // 
            // btnHelp
            // 
            this.btnHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnHelp.Location = new System.Drawing.Point(581, 386);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(58, 24);
            this.btnHelp.TabIndex = 4;
            this.btnHelp.Text = "Help";
            this.toolTip.SetToolTip(this.btnHelp, "Show the help window.");
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // txtActivityEntry
            // 
            this.txtActivityEntry.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtActivityEntry.CopyText = "";
            this.txtActivityEntry.HideSelection = false;
            this.txtActivityEntry.Location = new System.Drawing.Point(0, 0);
            this.txtActivityEntry.Multiline = true;
            this.txtActivityEntry.Name = "txtActivityEntry";
            this.txtActivityEntry.ReadOnly = true;
            this.txtActivityEntry.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtActivityEntry.Size = new System.Drawing.Size(652, 371);
            this.txtActivityEntry.TabIndex = 5;
            this.txtActivityEntry.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtActivityEntry_KeyDown);
            // 
            // lblExplain
            // 
            this.lblExplain.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblExplain.AutoSize = true;
            this.lblExplain.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblExplain.Location = new System.Drawing.Point(2, 377);
            this.lblExplain.Name = "lblExplain";
            this.lblExplain.Size = new System.Drawing.Size(265, 39);
            this.lblExplain.TabIndex = 6;
            this.lblExplain.Text = "The above is in the activity manager\'s preferred format.\r\nIf you want to save it in" +
                " a file and email it yourself,\r\nplease don\'t change the format.";
            // 
            // PreviewActivityEntry
            // 
            this.AcceptButton = this.btnClose;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(651, 426);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.lblExplain);
            this.Controls.Add(this.txtActivityEntry);
            this.Controls.Add(this.btnHelp);
            this.helpProvider.SetHelpKeyword(this, "reportwindow.htm");
            this.helpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "PreviewActivityEntry";
            this.helpProvider.SetShowHelp(this, true);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Preview Activity Entry";
            this.Load += new System.EventHandler(this.PreviewActivityEntry_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.PreviewActivityEntry_KeyDown);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

         #endregion
    }
}

/*
 * Shows a small yellow form holding one centred "Preparing Crossword..." label, centred on its
 * parent window and kept above other windows.
 */
using System.Windows.Forms;
using System.Xml.XPath;
using System.Xml.Schema;
using System.Drawing;

namespace QuavaVan.FistsActivities
{
    /// <summary>
    /// Borderless, topmost and without a control box, so the user cannot close this notice. The
    /// code that shows it must close it.
    /// </summary>
    public class WordSearchCrosswordPreparing : Form
    {
        private Label LblPreparing;
        private System.ComponentModel.IContainer components = null;

        public WordSearchCrosswordPreparing()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            // Components are released only on an explicit Dispose call, not when the finalizer
            // runs.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The label is 141 wide at x 0 inside a 142-wide client area, so its centred text spans
        /// the whole form.
        /// </summary>
        private void InitializeComponent()
        {
            LblPreparing = new Label();
            SuspendLayout();
            LblPreparing.Location = new Point(0, 8);
            LblPreparing.Name = "LblPreparing";
            LblPreparing.Size = new Size(141, 23);
            LblPreparing.TabIndex = 0;
            LblPreparing.Text = "Preparing Crossword...";
            LblPreparing.TextAlign = ContentAlignment.MiddleCenter;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.Yellow;
            ClientSize = new Size(142, 32);
            ControlBox = false;
            Controls.Add(LblPreparing);
            FormBorderStyle = FormBorderStyle.None;
            Name = "WordSearchCrosswordPreparing";
            StartPosition = FormStartPosition.CenterParent;
            Text = "WordSearchCrosswordPreparing";
            TopMost = true;
            ResumeLayout(false);
        }
    }
}

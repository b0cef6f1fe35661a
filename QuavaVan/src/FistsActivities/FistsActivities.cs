/*
 * Shows a heading and a block of read-only text in a resizable dialog. The caller picks an
 * InformationType through the constructor, fills Heading and Information, and shows the form. The
 * Load handler then copies the text into the controls and either keeps or hides the colour-key
 * panel. Closing the form by any route raises FormClosedEvent. KeyTypeConverter is a base class
 * whose two Convert overloads chain from the session-based form to the month-based form.
 */
using System;
using System.Windows.Forms;
using System.Xml.XPath;
using System.Xml.Schema;
using System.Drawing;

namespace QuavaVan.FistsActivities
{
    public class WordSearchCrosswordInformation : Form
    {
        private TextBox TxtInformation;
        private TextBox TxtHeading;
        private Button BtnClose;
        /// <summary>
        /// Holds two sample letter boxes with their captions. For Generic the Load handler leaves
        /// its designer layout unchanged.
        /// </summary>
        private Panel PnlInstructionsColourKey;

        private Label LblExample2;
        private Label LblExample1;
        private TextBox TxtExample2;
        private TextBox TxtExample1;

        /// <summary>
        /// Heading and Information are read only in the Load handler, so they must be set before
        /// the form is shown.
        /// </summary>
        internal string Heading = string.Empty;
        internal string Information = string.Empty;

        public enum InformationType
        {
            Generic,
            CrosswordInstructions,
            CrosswordClues
        }

        /// <summary>
        /// Assigned only by the public constructor, after the private one has built the controls,
        /// and read once in the Load handler.
        /// </summary>
        private readonly InformationType InfoType = InformationType.Generic;

        public delegate void FormClosedEventHandler(object sender);
        /// <summary>
        /// Passes only the closing form, with no close reason. Subscribers must attach before the
        /// form is closed.
        /// </summary>
        public event FormClosedEventHandler FormClosedEvent;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Private so that callers must pick an InformationType through the public constructor.
        /// </summary>
        private WordSearchCrosswordInformation()
        {
            InitializeComponent();
        }

        public WordSearchCrosswordInformation(InformationType informationType)
            : this()
        {
            InfoType = informationType;
        }

        private void BtnClose_Click(object sender, EventArgs e)
        {
            try
            {
                Close();
            }
            catch (Exception exc)
            {
                // Errors are logged to the box instead of propagating out of the click handler.
                Logger.Log2Box(exc);
            }
        }

        private void WordSearchCrosswordInformation_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Raised however the form closes: the Close button, Escape through CancelButton, or
            // the title bar.
            FormClosedEvent?.Invoke(this);
        }

        private void WordSearchCrosswordInformation_Load(object sender, EventArgs e)
        {
            try
            {
                // Strip every trailing CRLF pair so the read-only box does not end in blank lines.
                // A lone trailing "\r" or "\n" is kept, and an empty string skips the loop.
                while (Information.EndsWith("\r\n"))
                    Information = Information.Substring(0, Information.Length-2);
                // The title bar and the centred heading box show the same text.
                Text = TxtHeading.Text = Heading;
                TxtInformation.Text = Information;

                switch (InfoType)
                {
                    case InformationType.CrosswordInstructions:
                        PnlInstructionsColourKey.Visible = true;
                        break;
                    case InformationType.CrosswordClues:
                        // Clues need no colour key, so the text box moves up to the panel's top
                        // and grows by the panel's height. At design size it goes from top 76 and
                        // height 287 to top 23 and height 337.
                        TxtInformation.Location = new Point(TxtInformation.Left, PnlInstructionsColourKey.Top);
                        TxtInformation.Size = new Size(TxtInformation.Width, TxtInformation.Height+ PnlInstructionsColourKey.Height);
                        PnlInstructionsColourKey.Visible = false;
                        break;
                    case InformationType.Generic:
                        break;
                }
            }
            catch (Exception exc)
            {
                Logger.Log2Box(exc);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so in the shown code only the base
            // disposal runs.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// The colour-key panel spans from top 23 to 73, just above the text box at 76, which is
        /// the gap the CrosswordClues case reclaims. Close is both the CancelButton and a Cancel
        /// DialogResult, so Escape closes the form. Anchoring Close to the bottom alone keeps it
        /// horizontally centred when the form resizes.
        /// </summary>
        private void InitializeComponent()
        {
            TxtInformation = new TextBox();
            TxtHeading = new TextBox();
            BtnClose = new Button();
            PnlInstructionsColourKey = new Panel();
            LblExample2 = new Label();
            LblExample1 = new Label();
            TxtExample2 = new TextBox();
            TxtExample1 = new TextBox();
            PnlInstructionsColourKey.SuspendLayout();
            SuspendLayout();
            TxtInformation.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            TxtInformation.BorderStyle = BorderStyle.None;
            TxtInformation.Location = new Point(6, 76);
            TxtInformation.Multiline = true;
            TxtInformation.Name = "TxtInformation";
            TxtInformation.ReadOnly = true;
            TxtInformation.ScrollBars = ScrollBars.Vertical;
            TxtInformation.Size = new Size(438, 287);
            TxtInformation.TabIndex = 2;
            TxtHeading.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            TxtHeading.BorderStyle = BorderStyle.None;
            TxtHeading.Location = new Point(-1, 6);
            TxtHeading.Name = "TxtHeading";
            TxtHeading.ReadOnly = true;
            TxtHeading.Size = new Size(445, 13);
            TxtHeading.TabIndex = 1;
            TxtHeading.TextAlign = HorizontalAlignment.Center;
            BtnClose.Anchor = AnchorStyles.Bottom;
            BtnClose.DialogResult = DialogResult.Cancel;
            BtnClose.Location = new Point(196, 369);
            BtnClose.Name = "BtnClose";
            BtnClose.Size = new Size(75, 23);
            BtnClose.TabIndex = 0;
            BtnClose.Text = "Close";
            BtnClose.UseVisualStyleBackColor = true;
            BtnClose.Click += BtnClose_Click;
            PnlInstructionsColourKey.Controls.Add(LblExample2);
            PnlInstructionsColourKey.Controls.Add(LblExample1);
            PnlInstructionsColourKey.Controls.Add(TxtExample2);
            PnlInstructionsColourKey.Controls.Add(TxtExample1);
            PnlInstructionsColourKey.Location = new Point(-1, 23);
            PnlInstructionsColourKey.Name = "PnlInstructionsColourKey";
            PnlInstructionsColourKey.Size = new Size(334, 50);
            PnlInstructionsColourKey.TabIndex = 20;
            LblExample2.Location = new Point(37, 28);
            LblExample2.Name = "LblExample2";
            LblExample2.Size = new Size(267, 17);
            LblExample2.TabIndex = 23;
            LblExample2.Text = "Letter is present and in a callsign.";
            LblExample1.Location = new Point(36, 7);
            LblExample1.Name = "LblExample1";
            LblExample1.Size = new Size(277, 16);
            LblExample1.TabIndex = 22;
            LblExample1.Text = "Letter is missing or not in a callsign.";
            TxtExample2.BackColor = Color.White;
            TxtExample2.Location = new Point(6, 25);
            TxtExample2.MaxLength = 0;
            TxtExample2.Name = "TxtExample2";
            TxtExample2.ReadOnly = true;
            TxtExample2.Size = new Size(28, 20);
            TxtExample2.TabIndex = 21;
            TxtExample2.TabStop = false;
            TxtExample2.TextAlign = HorizontalAlignment.Center;
            TxtExample1.BackColor = Color.PeachPuff;
            TxtExample1.Location = new Point(6, 3);
            TxtExample1.MaxLength = 0;
            TxtExample1.Name = "TxtExample1";
            TxtExample1.ReadOnly = true;
            TxtExample1.Size = new Size(28, 20);
            TxtExample1.TabIndex = 20;
            TxtExample1.TabStop = false;
            TxtExample1.TextAlign = HorizontalAlignment.Center;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = BtnClose;
            ClientSize = new Size(442, 395);
            Controls.Add(PnlInstructionsColourKey);
            Controls.Add(BtnClose);
            Controls.Add(TxtHeading);
            Controls.Add(TxtInformation);
            MinimumSize = new Size(200, 200);
            Name = "WordSearchCrosswordInformation";
            Text = "Crossword Information";
            FormClosed += WordSearchCrosswordInformation_FormClosed;
            Load += WordSearchCrosswordInformation_Load;
            PnlInstructionsColourKey.ResumeLayout(false);
            PnlInstructionsColourKey.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }

    /// <summary>
    /// The month overload throws, so a subclass overrides it or the overload without a month,
    /// which hands on to it.
    /// </summary>
    internal class KeyTypeConverter
    {
        /// <summary>
        /// A shared list of the seven key type codes, in this order.
        /// </summary>
        public static readonly string[] AllKeyTypes = new string[] {"SK", "SS", "BUG", "FAB", "SP", "DP", "CPU"};

        public enum Details
        {
            /// <summary>
            /// Has a single member; nothing in the shown code reads it.
            /// </summary>
            UniqueCallsignCount,
        }

        public virtual void Convert(
            Callsign entrantCallsign, 
            LogbookDataSet.LOGBOOKDataTable tbl, 
            FISTSLogConv.SourceDetails sourceDetails,
            MessageReporting reporter,
            int monthNumber,
            int monthNumberNext,
            string monthName,
            int yearNumber,
            int yearNumberNext,
            bool includeYearInDates,
            FistsActivity activity,
            out FistsActivityResultSet results)
        {
            throw new ApplicationException("QuavaVan.FistsActivities.KeyTypeConverter.Convert base method should never be called");
        }

        public virtual void Convert(
            Callsign entrantCallsign, 
            LogbookDataSet.LOGBOOKDataTable tbl, 
            FISTSLogConv.SourceDetails sourceDetails,
            MessageReporting reporter,
            FistsActivity activity,
            out FistsActivityResultSet results)
        {
            // The older years override only the month overload, so this hands on to it with the month and
            // year of the activity's first session.
            DateTime start = activity.Sessions[0].Start, next = start.AddMonths(1);
            // A first session starting in December of year Y passes month 12, next month 1, year Y
            // and next year Y+1, because AddMonths rolls the year over. includeYearInDates is
            // always false here. Sessions must hold at least one entry, or indexing it throws.
            Convert(entrantCallsign, tbl, sourceDetails, reporter, start.Month, next.Month, Utilities.MonthNameEnglishLocal(start), start.Year, next.Year, false, activity, out results);
        }
    }

}

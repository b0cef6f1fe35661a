/*
 * Shows a block of text in a read-only dialog with Close and Help buttons. Callers must use the
 * constructor that takes the text. Load points the help provider at Utilities.HelpPath, and the
 * Help button then opens that file at the topic set for this form. Handler exceptions are caught
 * and logged rather than escaping the event.
 */
using System;
using System.Windows.Forms;

namespace QuavaVan
{
    public partial class MessageReport : Form
    {
        #region Constructor

        /// <summary>
        /// Hide the no-parameter constructor.
        /// </summary>
        private MessageReport()
        {
            InitializeComponent();
        }
        
        /// <summary>
        /// The public constructor.
        /// </summary>
        /// <param name="messages"></param>
        public MessageReport(string messages) : this()
        {
            txtReport.Visible = false;
            txtReport.Text = messages;
            txtReport.Visible = true;
        }
        #endregion

        #region Text Box Event Handlers

        /// <summary>
        /// btnClose is also the form's Accept and Cancel button, so Enter and Escape close the form
        /// as well.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            try
            {
                this.Close();
            }
            catch (Exception excLog)
            {
                Logger.Log2Box(excLog);
            }
        }

        // Implement ctrl-a as a SelectAll() in the text boxes
        private void txtReport_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control && e.KeyCode == Keys.A)
            {
                try
                {
                    ((TextBox)sender).SelectAll();
                    e.Handled = true;
                }
                catch (Exception excLog)
                {
                    Logger.Log2(excLog);
                }
            }
        }

        #endregion

        private void MessageReport_Load(object sender, EventArgs e)
        {
            try
            {
                helpProvider.HelpNamespace = Utilities.HelpPath;
            }
            catch (Exception excLog)
            {
                Logger.Log2Box(excLog);
            }
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            try
            {
                // Uses the namespace set in Load, together with the navigator and keyword the
                // designer set on this form.
                Help.ShowHelp(this, helpProvider.HelpNamespace, helpProvider.GetHelpNavigator(this), helpProvider.GetHelpKeyword(this));
            }
            catch (Exception excLog)
            {
                Logger.Log2Box(excLog);
            }
        }

        private void MessageReport_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is on, so this form-level handler sees Ctrl+A even when focus is not in
            // the text box, and it selects the whole report.
            if (e.Control && e.KeyCode == Keys.A)
            {
                try
                {
                    txtReport.SelectAll();
                    e.Handled = true;
                }
                catch (Exception excLog)
                {
                    Logger.Log2(excLog);
                }
            }
        }
    }
}

/*
 * Asks whether the user wants to submit an EuCW Snakes & Ladders entry and returns the answer as
 * the form's DialogResult, Yes or No. On load, the "don't ask again" box is set from the stored
 * prompt setting, the help path is attached and the link label gets its target, which is also put
 * into its tooltip. Both answer buttons go through the private Close(DialogResult) helper, so the
 * box's state is written back as the prompt preference whichever answer is given.
 */
using System;
using System.Windows.Forms;
using QuavaVan.Properties;

namespace QuavaVan.FistsActivities
{
    public partial class EucwSnakesAndLaddersPromptForEntry : Form
    {
        /// <summary>
        /// Read only in Load, to set the box's starting state from the stored prompt preference.
        /// </summary>
        private Settings settings = Settings.Default;

        #region Constructors

        public EucwSnakesAndLaddersPromptForEntry()
        {
            InitializeComponent();
        }

        #endregion "Constructors"

        #region Events

        //******************************************
        // Button event handlers
        //******************************************

        private void tbYes_Click(object sender, EventArgs e)
        {
            try
            {
                // An exception in the helper is only logged, and the form then stays open with no
                // answer set.
                Close(DialogResult.Yes);
            }
            catch (Exception ex)
            {
                Logger.Log2(ex);
            }
        }

        private void btnNo_Click(object sender, EventArgs e)
        {
            try
            {
                Close(DialogResult.No);
            }
            catch (Exception ex)
            {
                Logger.Log2(ex);
            }
            finally
            {
                DialogResult = System.Windows.Forms.DialogResult.No;
            }
        }

        private void lblDetails_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // LinkData is assigned in Load, so the link target is whatever string was stored
                // there.
                Utilities.OpenBrowserWindow(e.Link.LinkData.ToString());
            }
            catch (Exception ex)
            {
                Logger.Log2(ex);
            }
        }

        #endregion // Events

        #region Methods

        private void Close(DialogResult result)
        {
            // Write user options back to settings store
            if (Utilities.PromptForEucwSnakesAndLaddersEntry == cbDontAskAgain.Checked)
            {
                // The box means "don't ask" and the preference means "prompt", so the two are
                // equal exactly when the stored value disagrees with the box. For example, a
                // preference of true with the box checked becomes false. An unchanged choice
                // writes nothing.
                Utilities.PromptForEucwSnakesAndLaddersEntry = !cbDontAskAgain.Checked;
            }

            DialogResult = result;
            Close();
        }

        private void EucwSnakesAndLaddersPromptForEntry_Load(object sender, EventArgs e)
        {
            try
            {
                helpProvider.HelpNamespace = Utilities.HelpPath;

                cbDontAskAgain.Checked = (settings.PromptForEucwSnakesAndLaddersEntry == false);

                Utilities.LinkLabelWorkaround(this.lblDetails, 1);
                string link = "https://cwclub.example/flceucwsl";
                lblDetails.Links[0].LinkData = link;
                // Puts the same link string in place of the "{url}" placeholder in the tooltip
                // text set by the designer.
                toolTip.SetToolTip(lblDetails, toolTip.GetToolTip(lblDetails).Replace("{url}", link));
            }
            catch (Exception ex)
            {
                Logger.Log2(ex);
            }
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            try
            {
                // Uses the help path set in Load. Errors here go to Log2Box rather than Log2.
                Help.ShowHelp(this, helpProvider.HelpNamespace, helpProvider.GetHelpNavigator(this), helpProvider.GetHelpKeyword(this));
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        #endregion // Methods
    }
}

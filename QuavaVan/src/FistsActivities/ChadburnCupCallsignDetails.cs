/*
 * Shows a modal dialog that collects the Chadburn Cup club callsign default and operator callsign
 * default, loading both from the shared settings and saving them back when both pass their checks.
 * Load fills the two boxes and only then sets loaded. After that, each edit strips non-callsign
 * characters, refreshes the club summary label and the status message, and enables OK only when
 * both checks pass. Pressing OK runs the checks again on upper-cased, trimmed text and keeps the
 * dialog open with a warning on a failure. Otherwise it stores the club callsign and the
 * operator's base callsign and closes with OK.
 */
using System;
using System.Windows.Forms;

using ControlLibrary;

namespace QuavaVan.FistsActivities
{
    public partial class ChadburnCupCallsignDetails : Form
    {
        /// <summary>
        /// This stays false until both text boxes are filled in Load, so the TextChanged handlers
        /// fired by those assignments neither validate nor show club details on half-filled input.
        /// </summary>
        bool loaded = false;
        /// <summary>
        /// This is the same settings object the converter reads after the dialog closes.
        /// </summary>
        FistsActivitySubmitEntrySettings seSettings = FistsActivitySubmitEntrySettings.Default;

        /// <summary>
        /// These two hold the stored defaults during Load and the cleaned box text once OK is
        /// pressed. The values written to settings come from these fields, not from the boxes.
        /// </summary>
        string stationCallsign = string.Empty;
        string operatorCallsign = string.Empty;

        public ChadburnCupCallsignDetails()
        {
            InitializeComponent();
        }
        private void ChadburnCupCallsignDetails_Load(object sender, EventArgs e)
        {
            try
            {
                stationCallsign = seSettings.FistsChadburnCupClubCallsignDefault;
                // A null or empty setting becomes an empty box. Setting Text fires TextChanged,
                // which cleans the text but skips the checks because loaded is still false.
                txtClubCallsignDefault.Text = string.IsNullOrEmpty(stationCallsign) ? string.Empty : stationCallsign;

                operatorCallsign = seSettings.FistsChadburnCupOperatorCallsignDefault;
                txtOperatorCallsignDefault.Text = string.IsNullOrEmpty(operatorCallsign) ? string.Empty : operatorCallsign;

                loaded = true;

                // Run once here because the earlier TextChanged calls were skipped while loaded
                // was false.
                displayClubDetails();

                // This sets btnOk and the status message for the loaded values. Until now btnOk
                // keeps its designer state.
                enableControls();
            }
            catch (Exception ex)
            {
                // A failure is only logged, so the dialog still opens with whatever was filled in
                // before the error.
                Logger.Log2Box(ex);
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            try
            {
                // The check, the warning text and the stored value all use this upper-cased,
                // trimmed copy rather than the raw box text.
                stationCallsign = txtClubCallsignDefault.Text.ToUpper().Trim();

                switch (ChadburnCupConverter.ValidateClubCallsignDefault(stationCallsign))
                {
                    case ChadburnCupConverter.ClubCallsignResult.NotAnAffiliatedClub:
                        MessageBox.Show(string.Format("'{0}' is not currently recognised as a FISTS-affiliated club Callsign.\r\n\r\nPlease change the callsign or contact FISTS CW Club for help.", stationCallsign), string.Format("'{0}' is not currently recognised as a FISTS-affiliated club callsign", txtClubCallsignDefault.Text), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        // None keeps the dialog open so the callsign can be corrected.
                        this.DialogResult = DialogResult.None;
                        return;

                    case ChadburnCupConverter.ClubCallsignResult.NotSupplied:
                        MessageBox.Show("Please provide the Club Callsign default", "Club Callsign default not provided", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        this.DialogResult = DialogResult.None;
                        return;

                    case ChadburnCupConverter.ClubCallsignResult.Ok:
                        // This OK is provisional, because the operator check below may still set
                        // None and return.
                        this.DialogResult = DialogResult.OK;
                        break;
                }

                // The operator is checked only after the club callsign passes.
                operatorCallsign = txtOperatorCallsignDefault.Text.ToUpper().Trim();

                switch (ChadburnCupConverter.ValidateOperatorCallsignDefault(operatorCallsign))
                {
                    case ChadburnCupConverter.OperatorCallsignResult.AffiliatedClub:
                        MessageBox.Show(string.Format("'{0}' must be an operator's callsign and not a club callsign.\n\r\nPlease change the callsign.", operatorCallsign), string.Format("'{0}' must be an operator's callsign and not a club callsign", operatorCallsign), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        this.DialogResult = DialogResult.None;
                        return;

                    case ChadburnCupConverter.OperatorCallsignResult.NotSupplied:
                        MessageBox.Show("Please provide the Operator Callsign default", "Operator Callsign default not provided", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        this.DialogResult = DialogResult.None;
                        return;

                    case ChadburnCupConverter.OperatorCallsignResult.Ok:
                        this.DialogResult = DialogResult.OK;
                        break;
                }

                // Reached only when neither switch returned early, so both defaults have passed.
                seSettings.FistsChadburnCupClubCallsignDefault = stationCallsign;
                // Only the base callsign is stored as the operator default.
                seSettings.FistsChadburnCupOperatorCallsignDefault = Callsign.GetCallsign(operatorCallsign).BaseCallsign;

                // Saved before closing so that Convert reads the new defaults.
                seSettings.Save();
            }
            catch (Exception e2)
            {
                Logger.Log2Box(e2);
                // Any exception, including one from Save, closes the dialog as cancelled, so the
                // caller treats it the same as pressing Cancel.
                DialogResult = System.Windows.Forms.DialogResult.Cancel;
                return;
            }

            // Set again after a successful save so the dialog closes with OK.
            DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }

            // The designer also gives btnCancel the Cancel result.
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }

        /// <summary>
        /// Before Load finishes, only the cleaning step here has an effect, because the other two
        /// calls check loaded.
        /// </summary>
        private void txtClubCallsignDefault_TextChanged(object sender, EventArgs e)
        {
            try
            {
                Utilities.RemoveNonCallsignCharacters(txtClubCallsignDefault);

                displayClubDetails();

                enableControls();
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        /// <summary>
        /// Only the status message and btnOk depend on the operator box, so the club summary is not
        /// refreshed here.
        /// </summary>
        private void txtOperatorCallsignDefault_TextChanged(object sender, EventArgs e)
        {
            try
            {
                Utilities.RemoveNonCallsignCharacters(txtOperatorCallsignDefault);

                enableControls();
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        /// <summary>
        /// This does nothing until Load has set loaded. After that it recomputes the message from
        /// both boxes on every call.
        /// </summary>
        private void enableControls()
        {
            if (loaded)
            {
                string strErr;

                // Only one message shows at a time. The operator is judged only when the club
                // callsign passes.
                switch (ChadburnCupConverter.ValidateClubCallsignDefault(txtClubCallsignDefault.Text))
                {
                    case ChadburnCupConverter.ClubCallsignResult.NotAnAffiliatedClub:
                        strErr = txtClubCallsignDefault.Text + " is not a FISTS-affiliated club";
                        break;

                    case ChadburnCupConverter.ClubCallsignResult.NotSupplied:
                        strErr = "Please enter a FISTS-affliated club callsign";
                        break;

                    case ChadburnCupConverter.ClubCallsignResult.Ok:
                    default:
                        strErr = string.Empty;
                        break;
                }

                // An empty string at this point means the club callsign passed, so only then can
                // the operator check set a message.
                if (string.IsNullOrEmpty(strErr))
                {
                    switch (ChadburnCupConverter.ValidateOperatorCallsignDefault(txtOperatorCallsignDefault.Text))
                    {
                        case ChadburnCupConverter.OperatorCallsignResult.AffiliatedClub:
                            strErr = "The Operator default club callsign must not be a club callsign";
                            break;

                        case ChadburnCupConverter.OperatorCallsignResult.NotSupplied:
                            strErr = "Please enter an operator callsign";
                            break;

                        case ChadburnCupConverter.OperatorCallsignResult.Ok:
                        default:
                            strErr = string.Empty;
                            break;
                    }
                
                }

                // btnOk starts disabled and is enabled only when both defaults pass the same
                // checks used in btnOk_Click.
                btnOk.Enabled = strErr.Length == 0;

                // This refreshes the club summary a second time after a club edit, because the
                // TextChanged handler has already called it.
                displayClubDetails();

                // An empty message clears the status bar. The tooltip mirrors the text so a long
                // message can still be read in full.
                tsslClubDetails.Text = strErr;
                tsslClubDetails.ToolTipText = strErr;

                // Update repaints the status strip at once rather than waiting for the next paint
                // message.
                ssClubDetails.Update();
            }
        }

        private void displayClubDetails()
        {
            if (loaded)
            {
                string strSummary = string.Empty;
                // The summary is rebuilt from the current box text on each call, so it always
                // follows the latest edit.
                Callsign csCallsign = Callsign.GetCallsign(txtClubCallsignDefault.Text.ToUpper().Trim());

                // Number and name show only for a recognised club. Otherwise the label is cleared.
                if (csCallsign.IsFistsClub)
                {
                    // For example, member number 123 with name N gives "Club: #123, N".
                    strSummary = string.Format("Club: #{0}, {1}",	csCallsign.FistsMemberNo.ToString(),csCallsign.FistsName );
                }

                lblClubDetails.Text = strSummary;
            }
        }

    }
}

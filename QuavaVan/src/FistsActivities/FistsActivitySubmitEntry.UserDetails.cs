/*
 * Validates the personal details a user enters on an activity entry form, keeps the form's enabled
 * state in step with the result, and writes the prepared entry to a file. ValidateUserDetails uses
 * activityType to pick a rule set, so each activity family has its own checks: EUCW QRS Week, EUCW
 * Snakes and Ladders, the general FISTS group and the Sprint-style group. It reports problems
 * through the shared errorProvider only when asked to. Many field change handlers re-run it
 * silently and pass the outcome to EnableControls, and the Sprint call-sign handlers first fill
 * related boxes from a callsign lookup. SaveLogEntryInFile deletes the target file, then writes
 * PrepareEntryForSubmission's text in an encoding chosen by activity.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace QuavaVan.FistsActivities
{
  using QuavaVan.QsoLogging;

  public partial class FistsActivitySubmitEntry
    {
        /// <summary>
        /// Validate the data entered by the user
        /// </summary>
        /// <returns>true - no errors found, false - at least one error found</returns>
        private bool ValidateUserDetails(bool outputErrors)
        {
            // The flag starts true and each failing check clears it. Every later check still runs,
            // so one pass marks all offending fields instead of stopping at the first failure.
            bool noErrors = true;

            // Old markers are cleared first. A call with outputErrors false, as the change
            // handlers make, therefore leaves no icons at all, and a call with true shows only the
            // problems found now.
            this.errorProvider.Clear();

            string errorDescription;

            // activityType selects the rule set. Any value not listed in a case reaches the
            // default branch and throws.
            switch (this.activityType)
            {
                case ActivityType.EucwQrsWeek:

                    // For QRS Week, the station, name and QTH checks each put their message on
                    // their own box and mark the entry invalid whether or not errors are
                    // displayed.
                    if (!ValidateTxtEucwQrsWeekStation(out errorDescription))
                    {
                        if (outputErrors)
                        {
                            this.errorProvider.SetError(this.txtEucwQrsWeekStation, errorDescription);
                        }

                        noErrors = false;
                    }

                    if (!ValidateTxtEucwQrsWeekName(out errorDescription))
                    {
                        if (outputErrors)
                        {
                            this.errorProvider.SetError(this.txtEucwQrsWeekName, errorDescription);
                        }

                        noErrors = false;
                    }

                    if (!ValidateTxtEucwQrsWeekQth(out errorDescription))
                    {
                        if (outputErrors)
                        {
                            this.errorProvider.SetError(this.txtEucwQrsWeekQth, errorDescription);
                        }

                        noErrors = false;
                    }

                    if (!ValidateTxtEucwQrsWeekEmail(out errorDescription))
                    {
                        if (outputErrors)
                        {
                            this.errorProvider.SetError(this.txtEucwQrsWeekEmail, errorDescription);
                            noErrors = false;
                        }
                    }

                    // Either contact route is enough. The pair fails only when both the trimmed
                    // email and the trimmed post address are empty, and then both boxes get the
                    // same message.
                    if (this.txtEucwQrsWeekEmail.Text.Trim().Length == 0
                        && this.txtEucwQrsWeekAddress.Text.Trim().Length == 0)
                    {
                        errorDescription = "Please provide your email address, post address, or both";
                        if (outputErrors)
                        {
                            this.errorProvider.SetError(this.txtEucwQrsWeekEmail, errorDescription);
                            this.errorProvider.SetError(this.txtEucwQrsWeekAddress, errorDescription);
                            noErrors = false;
                        }
                    }

                    // Enable and disable registration number field as appropriate
                    bool clubNameValid = cboEucwQrsWeekClub.SelectedIndex != 0;
                    // Index 0 of the club list stands for no club, as the message below asks the
                    // user to set Club to "none". Any other index, including -1 when nothing is
                    // selected, enables the member number box and its label. This runs on every
                    // pass, even a silent one, so the box follows the combo as soon as it changes.
                    this.txtEucwQrsWeekMemberNo.Enabled = clubNameValid;
                    this.lblEucwQrsWeekMemberNo.Enabled = clubNameValid;

                    // A chosen club needs a member number. The message goes on the club combo
                    // rather than on the number box.
                    if (this.cboEucwQrsWeekClub.SelectedIndex != 0
                        && this.txtEucwQrsWeekMemberNo.Text.Trim().Length == 0)
                    {
                        errorDescription = "Please provide your Club Member Number or set Club to \"none\"";
                        if (outputErrors)
                        {
                            this.errorProvider.SetError(this.cboEucwQrsWeekClub, errorDescription);
                            noErrors = false;
                        }
                    }

                    // Each of the three most-readable-Morse combos must hold an entry from its own
                    // drop-down list.
                    foreach (ComboBox c in new[]
                                               {
                                                   this.cboEucwQrsWeekMostReadableMorse1,
                                                   this.cboEucwQrsWeekMostReadableMorse2,
                                                   this.cboEucwQrsWeekMostReadableMorse3
                                               })
                    {
                        // The typed text is trimmed and uppercased before the lookup, so " abc "
                        // is looked up as "ABC". An empty box is looked up as an empty string and
                        // fails unless its list holds such an item.
                        if (c.Items != null && !c.Items.Contains(c.Text.Trim().ToUpper()))
                        {
                            errorDescription = c.Text.Trim().ToUpper()
                                               + " is not in the list of callsigns - please choose a callsign from the drop-down list";
                            if (outputErrors)
                            {
                                this.errorProvider.SetError(c, errorDescription);
                                noErrors = false;
                            }
                        }
                    }

                    // Award preference index 0 is the PDF choice, which requires an email address.
                    if (this.cboEucwQrsWeekAwardPreference.SelectedIndex == 0
                        && this.txtEucwQrsWeekEmail.Text.Trim().Length == 0)
                    {
                        if (outputErrors)
                        {
                            this.errorProvider.SetError(
                                this.txtEucwQrsWeekEmail,
                                "If have chosen 'PDF' for Award Preference, you must provide an email address");
                            noErrors = false;
                        }
                    }

                    // Award preference index 1 is the paper choice, which requires a post address.
                    if (this.cboEucwQrsWeekAwardPreference.SelectedIndex == 1
                        && this.txtEucwQrsWeekAddress.Text.Trim().Length == 0)
                    {
                        if (outputErrors)
                        {
                            this.errorProvider.SetError(
                                this.txtEucwQrsWeekAddress,
                                "If have chosen 'Paper' for Award Preference, you must provide a post address");
                            noErrors = false;
                        }
                    }

                    break;

                // Snakes and Ladders has only three checks: the callsigns box, the name and the
                // email.
                case ActivityType.EucwSnakesAndLadders:

                    if (!ValidateTxtEucwSnakesAndLaddersCallsigns(out errorDescription))
                    {
                        if (outputErrors)
                        {
                            this.errorProvider.SetError(this.txtEucwSnakesAndLaddersCallsigns, errorDescription);
                        }

                        noErrors = false;
                    }

                    if (!ValidateTxtEucwSnakesAndLaddersName(out errorDescription))
                    {
                        if (outputErrors)
                        {
                            this.errorProvider.SetError(this.txtEucwSnakesAndLaddersName, errorDescription);
                        }

                        noErrors = false;
                    }

                    if (!ValidateTxtEucwSnakesAndLaddersEmail(out errorDescription))
                    {
                        if (outputErrors)
                        {
                            this.errorProvider.SetError(this.txtEucwSnakesAndLaddersEmail, errorDescription);
                            noErrors = false;
                        }
                    }

                    break;

                // All of these FISTS activities share one set of boxes (callsign, name, email), so
                // they fall through to the same checks.
                case ActivityType.FistsExchangeYourAgeWeek:

                case ActivityType.FistsFifthSundays:
                case ActivityType.FistsInternationalDays:

                case ActivityType.FistsLadder:
                case ActivityType.FistsStraightKeyWeek:

                case ActivityType.FistsWinterWarmer:

                case ActivityType.FistsBigBen:

                case ActivityType.FistsTwoMetre:

                case ActivityType.FistsDotDotDash:

                case ActivityType.FistsWinYearbook:

                case ActivityType.FistsWinRogerSoFar:
                case ActivityType.FistsTopGun:

                case ActivityType.FistsEuropeanTour:

                case ActivityType.FistsG0aydMemorial:

                case ActivityType.FistsCallThatAnAerial:

                case ActivityType.FistsBonfireNightValves:
                case ActivityType.FistsBugKeyWeek:

                case ActivityType.FistsThreeHourSprint:

                case ActivityType.FistsWordSearchCrossword:
                case ActivityType.FistsMechanicalKey24HourSprints:
                case ActivityType.FistsStraightKey24HourSprints:
                case ActivityType.FistsBugKey24HourSprints:
                case ActivityType.FistsMechanicalKeyDays:
                case ActivityType.FistsAccuracyChallenge:
                case ActivityType.FistsListenForLearners:
                case ActivityType.FistsWordSearch:
                case ActivityType.FistsWinterSports:
                case ActivityType.FistsAnniversary:
                case ActivityType.FistsChadburnCup:
                case ActivityType.FistsRoyalPlatinumJubilee:
                case ActivityType.FistsCumulatives:
                case ActivityType.FistsDunkirkMemorial:
                case ActivityType.FistsWhat3Words:

                    // Errors in this group go through SetErrorIconAlignment, which places the icon
                    // at the middle left of the box rather than in ErrorProvider's default
                    // middle-right position.
                    if (!ValidateTxtFistsCallsign(out errorDescription))
                    {
                        if (outputErrors)
                        {
                            SetErrorIconAlignment(this.txtFistsCallsign, errorDescription);
                        }

                        noErrors = false;
                    }

                    if (!ValidateTxtFistsName(out errorDescription))
                    {
                        if (outputErrors)
                        {
                            SetErrorIconAlignment(this.txtFistsName, errorDescription);
                        }

                        noErrors = false;
                    }

                    if (!ValidateTxtFistsEmail(out errorDescription))
                    {
                        if (outputErrors)
                        {
                            SetErrorIconAlignment(this.txtFistsEmail, errorDescription);
                            noErrors = false;
                        }
                    }

                    // The extra box is used only by the Call That An Aerial activity. For every
                    // other activity the && stops before ValidateTxtFistsExtra is called.
                    if ((activityType == ActivityType.FistsCallThatAnAerial)
                        && (!ValidateTxtFistsExtra(out errorDescription)))
                    {
                        if (outputErrors)
                        {
                            SetErrorIconAlignment(this.txtFistsExtra, errorDescription);
                            noErrors = false;
                        }
                    }

                    break;

                // The Sprint-style activities use their own panel: call used, operator call and
                // name, FISTS number, address, email, key type, class, club details and comments.
                case ActivityType.FistsSprint:
                case ActivityType.FistsSprintQrs:
                case ActivityType.FistsG3zqsStraightKey:

                    if (!ValidateTxtFistsAmCallUsedForThisEvent(out errorDescription))
                    {
                        if (outputErrors)
                        {
                            this.errorProvider.SetError(this.txtFistsAmCallUsedForThisEvent, errorDescription);
                        }

                        noErrors = false;
                    }

                    if (!ValidateTxtFistsAmOperatorsCall(out errorDescription))
                    {
                        if (outputErrors)
                        {
                            this.errorProvider.SetError(this.txtFistsAmOperatorsCall, errorDescription);
                        }

                        noErrors = false;
                    }

                    if (!ValidateTxtFistsAmOperatorsName(out errorDescription))
                    {
                        if (outputErrors)
                        {
                            this.errorProvider.SetError(this.txtFistsAmOperatorsName, errorDescription);
                        }

                        noErrors = false;
                    }

                    if (!ValidateTxtFistsAmFistsNumber(out errorDescription))
                    {
                        if (outputErrors)
                        {
                            this.errorProvider.SetError(this.txtFistsAmFistsNumber, errorDescription);
                        }

                        noErrors = false;
                    }

                    if (!ValidateTxtFistsAmAddress(out errorDescription))
                    {
                        if (outputErrors)
                        {
                            this.errorProvider.SetError(this.txtFistsAmAddress, errorDescription);
                        }

                        noErrors = false;
                    }

                    if (!ValidateTxtFistsAmEmail(out errorDescription))
                    {
                        if (outputErrors)
                        {
                            this.errorProvider.SetError(this.txtFistsAmEmail, errorDescription);
                            noErrors = false;
                        }
                    }

                    if (!ValidateTxtFistsAmTypeOfKeyUsed(out errorDescription))
                    {
                        if (outputErrors)
                        {
                            this.errorProvider.SetError(this.txtFistsAmTypeOfKeyUsed, errorDescription);
                        }

                        noErrors = false;
                    }

                    // The class combo holds FistsAmClass objects, and the selected one's ClassType
                    // decides which extra fields are required. QRP and QRO need nothing more. Club
                    // needs a club name and a club FISTS number. Any other type marks the entry
                    // invalid with a prompt to choose a class.
                    switch (((FistsAmClass) this.cboFistsAmClass.SelectedItem).ClassType)
                    {
                        case FistsAmClassType.FistsAmClassQrp:
                        case FistsAmClassType.FistsAmClassQro:

                            break;

                        case FistsAmClassType.FistsAmClassClub:

                            if (!ValidateTxtFistsAmClubName(out errorDescription))
                            {
                                if (outputErrors)
                                {
                                    this.errorProvider.SetError(this.txtFistsAmClubName, errorDescription);
                                    noErrors = false;
                                }
                            }

                            if (!ValidateTxtFistsAmClubFistsNumber(out errorDescription))
                            {
                                if (outputErrors)
                                {
                                    this.errorProvider.SetError(this.txtFistsAmClubFistsNumber, errorDescription);
                                }

                                noErrors = false;
                            }

                            break;

                        default:

                            if (outputErrors)
                            {
                                this.errorProvider.SetError(this.cboFistsAmClass, "Please choose a Class");
                            }

                            noErrors = false;
                            break;
                    }

                    if (!ValidateTxtFistsAmClubFistsNumber(out errorDescription))
                    {
                        if (outputErrors)
                        {
                            this.errorProvider.SetError(this.txtFistsAmClubFistsNumber, errorDescription);
                        }

                        noErrors = false;
                    }

                    if (!ValidateTxtFistsAmComments(out errorDescription))
                    {
                        if (outputErrors)
                        {
                            this.errorProvider.SetError(this.txtFistsAmComments, errorDescription);
                        }

                        noErrors = false;
                    }

                    break;

                default:
                    // The enum is shown as its number, so the message identifies the value even
                    // though no case handles it. The change handlers catch this exception and
                    // report it through Logger.Log2Box.
                    throw new ApplicationException("Unexpected activityType: " + (int)this.activityType);
            }

            // True only when no check above cleared the flag. The change handlers pass this value
            // straight to EnableControls.
            return noErrors;
        }

        /// <summary>
        /// Writes the text from PrepareEntryForSubmission for the given format to fileName,
        /// replacing any earlier content. A failed delete is only logged; a failed write is logged
        /// and rethrown, so the caller learns the file was not produced.
        /// </summary>
        private void SaveLogEntryInFile(string fileName, EntryFormat entryFormat)
        {
            // delete file before re_writing that in case of an error
            try
            {
                // File.Delete raises no error when the file does not exist, so a first save is not
                // logged as a failure. Other failures, such as a file in use, are logged, and the
                // write below is still attempted.
                File.Delete(fileName);
            }
            catch (Exception ex)
            {
                Logger.Log(
                    $"FistsActivitySubmitEntry.saveLogEntryInFile: Failed to delete file '{fileName}'",
                    ex);
            }

            try
            {
                // Snakes and Ladders entries are written as Windows-1252 and every other activity
                // as UTF-8. With Encoding.UTF8, StreamWriter puts a byte order mark at the start
                // of the file.
                Encoding enc = activityType == ActivityType.EucwSnakesAndLadders
                                   ? Utilities.Windows1252Encoding
                                   : Encoding.UTF8;

                // append:false truncates any file that survived the delete, so the output is never
                // mixed with older content.
                using (StreamWriter r = new StreamWriter(fileName, append:false, encoding:enc))
                {
                    r.Write(PrepareEntryForSubmission(entryFormat));

                    r.Close();
                }
            }

            catch (Exception ex)
            {
                Logger.Log(
                    $"FistsActivitySubmitEntry.saveLogEntryInFile: Failed to write to file '{fileName}'",
                    ex);
                // A bare throw; rethrows after logging and keeps the original stack trace for the
                // caller.
                throw;
            }
        }

        /// <summary>
        /// Call when one of the text fields associated with entering the users personal details change
        /// Just call ValidateUserDetails(false)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtEucwQrsWeekStation_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // Validation runs silently here only to drive EnableControls. Because it clears
                // the error provider, typing also removes icons left by an earlier full check. Any
                // exception, including the unknown-activity one, is reported instead of escaping
                // the event.
                EnableControls(ValidateUserDetails(false));
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        private void txtEucwQrsWeekName_TextChanged(object sender, EventArgs e)
        {
            try
            {
                EnableControls(ValidateUserDetails(false));
                // When the setting is on, the first character is capitalized after validation has
                // already run on the text as typed.
                if (LoggingSettings.Default.changeNameQTHFirstLetterToCap)
                {
                    Utilities.CapitalizeFirstCharacter((TextBox)sender);
                }
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        private void txtEucwQrsWeekQth_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // The QTH box follows the same pattern as the name box: silent validation, then
                // optional first-letter capitalization.
                EnableControls(ValidateUserDetails(false));
                if (LoggingSettings.Default.changeNameQTHFirstLetterToCap)
                {
                    Utilities.CapitalizeFirstCharacter((TextBox)sender);
                }
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        private void txtEucwQrsWeekEmail_TextChanged(object sender, EventArgs e)
        {
            try
            {
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        private void txtEucwQrsWeekAddress_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // The post address box only gets the optional capitalization here and is not
                // revalidated by this handler.
                if (LoggingSettings.Default.changeNameQTHFirstLetterToCap)
                {
                    Utilities.CapitalizeFirstCharacter((TextBox)sender);
                }
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        private void cboEucwQrsWeekClub_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Changing the club also enables or disables the member number box, because that
                // enablement is set inside ValidateUserDetails.
                EnableControls(ValidateUserDetails(false));
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        private void txtEucwQrsWeekMemberNo_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // The member number is revalidated because a chosen club with a blank number
                // counts as invalid.
                EnableControls(ValidateUserDetails(false));
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        private void cboEucwQrsWeekClass_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        private void cboEucwQrsWeekMostReadableMorse1_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        private void cboEucwQrsWeekMostReadableMorse2_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        private void cboEucwQrsWeekMostReadableMorse3_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        private void cboEucwQrsWeekAwardPreference_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        private void txtEucwQrsWeekComments_TextChanged(object sender, EventArgs e)
        {
            try
            {
                EnableControls(ValidateUserDetails(false));
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        private void txtEucwSnakesAndLaddersCallsigns_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // The callsigns box is the first of the three Snakes and Ladders checks, so each
                // edit updates the enabled state at once.
                EnableControls(ValidateUserDetails(false));
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        private void txtEucwSnakesAndLaddersName_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // For the Snakes and Ladders name, validation again runs before the optional
                // capitalization.
                EnableControls(ValidateUserDetails(false));
                if (LoggingSettings.Default.changeNameQTHFirstLetterToCap)
                {
                    Utilities.CapitalizeFirstCharacter((TextBox)sender);
                }
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        private void txtEucwSnakesAndLaddersEmail_TextChanged(object sender, EventArgs e)
        {
            try
            {
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        private void txtEucwSnakesAndLaddersComments_TextChanged(object sender, EventArgs e)
        {
            try
            {
                EnableControls(ValidateUserDetails(false));
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        private void txtFistsCallsign_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // Revalidates the general FISTS callsign box on each edit and passes the result to
                // EnableControls.
                EnableControls(ValidateUserDetails(false));
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        private void txtFistsName_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // The general FISTS name follows the same order: validate, then optionally
                // capitalize.
                EnableControls(ValidateUserDetails(false));
                if (LoggingSettings.Default.changeNameQTHFirstLetterToCap)
                {
                    Utilities.CapitalizeFirstCharacter((TextBox)sender);
                }
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        private void txtFistsEmail_TextChanged(object sender, EventArgs e)
        {
            try
            {
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        private void txtFistsComments_TextChanged(object sender, EventArgs e)
        {
            try
            {
                EnableControls(ValidateUserDetails(false));
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        private void txtFistsAmCallUsedForThisEvent_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // The call used for the event is looked up. When it belongs to a current FISTS
                // member, the member number, class and club name are filled from the lookup;
                // otherwise those boxes keep what was typed.
                string s = ((TextBox)sender).Text.Trim();
                Callsign c = Callsign.GetCallsign(s);
                if (c.IsCurrentFistsMember)
                {
                    var memberNo = c.FistsMemberNo;
                    bool clubStations = c.IsFistsClub;
                    // A blank or non-numeric number box parses as 0. The box is overwritten only
                    // when the parsed value differs from the lookup's number, so a box that
                    // already holds that number is left as typed.
                    int.TryParse(txtFistsAmFistsNumber.Text.Trim(), out var currentMemberNo);
                    if (currentMemberNo != memberNo)
                    {
                        txtFistsAmFistsNumber.Text = memberNo.ToString();
                    }

                    if (clubStations)
                    {
                        // A club call forces the Club class and the club's name. SelectedIndex is
                        // set by casting the enum, which requires the combo's items to be in the
                        // same order as the FistsAmClassType values.
                        if (cboFistsAmClass.SelectedIndex != (int)FistsAmClassType.FistsAmClassClub)
                        {
                            cboFistsAmClass.SelectedIndex = (int)FistsAmClassType.FistsAmClassClub;
                        }

                        if (txtFistsAmClubName.Text.Trim() != c.FistsName)
                        {
                            txtFistsAmClubName.Text = c.FistsName;
                        }
                    }
                    else
                    {
                        // For a personal call, a Club class left over from earlier is replaced by
                        // QRP or QRO using the log's maximum transmit power. For example, 5.0
                        // gives QRP, 100.0 gives QRO, and 0 or a negative value falls back to QRO.
                        if (cboFistsAmClass.SelectedIndex == (int)FistsAmClassType.FistsAmClassClub)
                        {
                            FistsAmClassType fistsAmClassType;
                            double pwr = (double) activityResultSet.GetDetail(
                                             AmericasContestConverter.Details.MaxTxPwr);
                            if (pwr > 0.0)
                            {
                                fistsAmClassType = pwr <= 5.0
                                                       ? FistsAmClassType.FistsAmClassQrp
                                                       : FistsAmClassType.FistsAmClassQro;
                            }
                            else
                            {
                                fistsAmClassType = FistsAmClassType.FistsAmClassQro;
                            }

                            cboFistsAmClass.SelectedIndex = (int)(fistsAmClassType);
                        }

                         // Any club name left over from a club call is cleared, so a personal call
                         // does not keep one.
                         if (txtFistsAmClubName.Text.Trim().Length > 0)
                        {
                            txtFistsAmClubName.Text = string.Empty;
                        }
                    }
                }

                // Validation runs after the automatic fills so the enabled state reflects them.
                // Each box whose text was changed above also ran its own change handler.
                EnableControls(ValidateUserDetails(false));
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        private void txtFistsAmOperatorsCall_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // When the lookup gives a non-empty FISTS name, it replaces the operator name box;
                // an unknown call leaves the typed name alone. A changed name fires
                // txtFistsAmOperatorsName_TextChanged, which revalidates and may capitalize it.
                Callsign c = Callsign.GetCallsign(this.txtFistsAmOperatorsCall.Text.Trim());
                if (c.FistsName.Length != 0)
                {
                    this.txtFistsAmOperatorsName.Text = c.FistsName;
                }

                EnableControls(ValidateUserDetails(false));
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        private void txtFistsAmOperatorsName_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // The operator name may also have been filled by the operator call handler; either
                // way, validation runs before the optional capitalization.
                EnableControls(ValidateUserDetails(false));
                if (LoggingSettings.Default.changeNameQTHFirstLetterToCap)
                {
                    Utilities.CapitalizeFirstCharacter((TextBox)sender);
                }
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        private void txtFistsAmFistsNumber_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // Revalidates the FISTS number box whether the user or the call-used handler
                // changed it.
                EnableControls(ValidateUserDetails(false));
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        private void txtFistsAmAddress_TextChanged(object sender, EventArgs e)
        {
            try
            {
                EnableControls(ValidateUserDetails(false));
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        private void txtFistsAmEmail_TextChanged(object sender, EventArgs e)
        {
            try
            {
                EnableControls(ValidateUserDetails(false));
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        private void txtFistsAmTypeOfKeyUsed_TextChanged(object sender, EventArgs e)
        {
            try
            {
                EnableControls(ValidateUserDetails(false));
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        private void cboFistsAmClass_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // A class change decides whether the club name and club number are required, so
                // the entry is revalidated at once.
                EnableControls(ValidateUserDetails(false));
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        private void txtFistsAmClubName_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // The club name may have been filled or cleared by the call-used handler.
                // Validation runs before the optional capitalization.
                EnableControls(ValidateUserDetails(false));
                if (LoggingSettings.Default.changeNameQTHFirstLetterToCap)
                {
                    Utilities.CapitalizeFirstCharacter((TextBox)sender);
                }
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        private void txtFistsAmClubFistsNumber_TextChanged(object sender, EventArgs e)
        {
        }

        private void txtFistsAmComments_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // Comments have their own validator, so they are revalidated like the other boxes.
                EnableControls(ValidateUserDetails(false));
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Ctrl+A selects all and Ctrl+C copies for any text box wired to this handler.
                // Setting Handled stops further processing of those two keys, and all other keys
                // pass through. The cast requires the sender to be a TextBox.
                if (e.Control)
                {
                    if (e.KeyCode == Keys.A)
                    {
                        ((TextBox)sender).SelectAll();
                        e.Handled = true;
                    }
                    else if (e.KeyCode == Keys.C)
                    {
                        ((TextBox)sender).Copy();
                        e.Handled = true;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Log2Box(ex);
            }
        }

        private void lvwQsos_MouseMove(object sender, MouseEventArgs e)
        {
        }

        private void lvwQsos_MouseHover(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Used by the general FISTS checks: sets the icon to the middle left of the control, then
        /// attaches the message.
        /// </summary>
        private void SetErrorIconAlignment(Control control, string value)
        {
            this.errorProvider.SetIconAlignment(control, ErrorIconAlignment.MiddleLeft);
            this.errorProvider.SetError(control, value);
        }

        private void pnlUserTextEucwQrsWeek_VisibleChanged(object sender, EventArgs e)
        {
            try
            {
                // When the QRS Week panel becomes visible, focus goes to the first empty box among
                // station, name and QTH, in that order, and only that box gets a prompt. If all
                // three hold text, nothing happens. Any exception in this handler is discarded
                // without logging.
                if (this.pnlUserTextEucwQrsWeek.Visible)
                {
                    if (this.txtEucwQrsWeekStation.Text.Length == 0)
                    {
                        this.txtEucwQrsWeekStation.Focus();
                        this.errorProvider.SetError(this.txtEucwQrsWeekStation, "Please type in your station callsign");
                    }
                    else if (this.txtEucwQrsWeekName.Text.Length == 0)
                    {
                        this.txtEucwQrsWeekName.Focus();
                        this.errorProvider.SetError(this.txtEucwQrsWeekName, "Please type in the name you used");
                    }
                    else if (this.txtEucwQrsWeekQth.Text.Length == 0)
                    {
                        this.txtEucwQrsWeekQth.Focus();
                        this.errorProvider.SetError(this.txtEucwQrsWeekQth, "Please type in the QTH you used");
                    }
                }
            }
            catch
            {
            }
        }

        private void pnlQsoList_Resize(object sender, EventArgs e)
        {
            // Because && binds tighter than ||, the answers control is resized for the word search
            // crossword activity in a normal window, or for any activity when the window is
            // maximized. The ?. skips the call when that control is null.
            if ((this.activityType == ActivityType.FistsWordSearchCrossword && WindowState == FormWindowState.Normal)
                || WindowState == FormWindowState.Maximized)
            {
                this.WordSearchCrosswordAnswersControl?.ResizeEnd(this.pnlQsoList.Size);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components holds designer-created components. disposing is true for an explicit
            // Dispose call and false during finalization, when those objects must not be touched.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            // The base Form disposal always runs, whether or not components existed.
            base.Dispose(disposing);
        }
    }
}

/*
 * Handles the buttons and rules link of the activity entry form, turning the user's log into an
 * online submission, a saved file or clipboard text. Submitting runs a fixed chain: validate the
 * user details, enforce a daily email cap, check the entry deadline, look up any earlier entry for
 * the same month in that activity's settings string, and confirm a resubmission. It then reads the
 * station and email from the activity group's text boxes, sends the Manager-format entry through
 * the public service, and on success records the entry and updates the cap. The settings,
 * activity, activityResultSet and activityType fields are read and written throughout, and each of
 * the three buttons starts with ValidateUserDetails(true).
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace QuavaVan.FistsActivities
{
    public partial class FistsActivitySubmitEntry : Form
    {
        #region Event handlers

        /// <summary>
        /// Submit handler. Every early return passes through the finally block, including those
        /// after the form has been disabled, so the wait cursor is always cleared and the form
        /// re-enabled.
        /// </summary>
        private void btnUserTextSubmit_Click(object sender, EventArgs e)
        {
            // Any exception thrown in the submit path is shown to the user, together with the
            // entry URL for sending the log another way, and is logged.
            try
            {
                // When validation fails the handler does nothing more; no message is shown from
                // here.
                if (ValidateUserDetails(true))
                {
                    // Limit the number of submissions per day.
                    try
                    {
                        // Caps successful sends at 8 per UTC day unless Utilities.Development is
                        // set. With EmailDate equal to today and EmailCount at 8 the send is
                        // refused, while an EmailDate from an earlier day lets it through whatever
                        // the count. If reading the settings throws, the empty catch lets the
                        // submission continue unchecked.
                        if (settings.EmailDate.Date == DateTime.UtcNow.Date && settings.EmailCount >= 8 && ! Utilities.Development)
                        {
                            MessageBox.Show("The limit on the number of emails for today has been reached.\r\n\r\nPlease try again tomorrow.", "Email Limit Reached", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            // Returning here leaves the form as it was, since nothing has been
                            // disabled or saved yet.
                            return;
                        }
                    }
                    catch
                    {
                        // Ignore
                    }

                    // Before going any further, check the last entry date has not passed.

                    // Before we can ask the user for confirmation, we need to know if they have sent one
                    // previously in this month. We'll need to have a standard form of entry later anyhow
                    // so lets use the EntryFormat.Manager one as that will include extra info if present.

                    DateTime lastEntryDate = activityResultSet.LastEntryDate;

                    // The punctuality result for lastEntryDate chooses the path: on time carries
                    // on silently, late asks the user to confirm, and too late refuses outright.
                    switch (activity.EntryPunctuality(lastEntryDate))
                    {
                        case FistsActivity.AllowedEntryDate.OnTime:
                            // Nothing to do
                            break;

                        // A late entry is still sent if the user answers Yes.
                        case FistsActivity.AllowedEntryDate.Late:
                            // allow - but prompt user
                            if (MessageBox.Show(string.Format("Logs were due by {0}.\r\n\r\n" +
                                                              "If you send in your log now, there is no guarantee it will be included in the results.\r\n\r\n" +
                                                              "Do you still want to submit your log?",
                                    lastEntryDate.Date.ToLongDateString()), string.Format("Late Entry for {0}", activityResultSet.Title), MessageBoxButtons.YesNo,
                                    MessageBoxIcon.Warning) == DialogResult.No)
                            {
                                // No abandons the submission before anything has been disabled,
                                // saved or sent.
                                return;
                            }
                            break;

                        // Too late is a hard stop: the user is told the due date and nothing is
                        // sent.
                        case FistsActivity.AllowedEntryDate.TooLate:
                            MessageBox.Show(string.Format("Logs for {0} are no longer being accepted because they were due by {1}.",
                                activityResultSet.Title, lastEntryDate.Date.ToLongDateString()), string.Format("Late Entry for {0}", activityResultSet.Title),
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        // An unrecognised value is only logged, and the submission carries on as
                        // if it were on time.
                        default:
                            Logger.Log2(string.Format("Unexpected value returned from activity.EntryPunctuality(): {0}", activity.EntryPunctuality(lastEntryDate)));
                            break;
                    }

                    // If the lookup below throws, seList is set to null and previousEntryDate
                    // stays MinValue. That skips the resubmission prompt and also stops the new
                    // entry from being recorded after a successful send.
                    SubmittedEntryList seList = null;
                    SubmittedEntry previousEntry = null;
                    DateTime previousEntryDate = DateTime.MinValue;

                    try
                    {
                        string prevEntries = string.Empty;

                        // Each activity keeps its own serialized list of past entries in settings.
                        // FistsSprint and FistsSprintQrs share one list, so an entry for either
                        // counts as a previous entry for both.
                        switch (activityType)
                        {
                            case ActivityType.EucwQrsWeek:
                                prevEntries = settings.EucwQrsWeekPreviousEntries;
                                break;
                            case ActivityType.EucwSnakesAndLadders:
                                prevEntries = settings.EucwSnakesAndLaddersPreviousEntries;
                                break;
                            case ActivityType.FistsLadder:
                                prevEntries = settings.FistsLadderPreviousEntries;
                                break;
                            case ActivityType.FistsFifthSundays:
                                prevEntries = settings.FistsFifthSundaysPreviousEntries;
                                break;
                            case ActivityType.FistsInternationalDays:
                                prevEntries = settings.FistsInternationalDaysPreviousEntries;
                                break;
                            case ActivityType.FistsExchangeYourAgeWeek:
                                prevEntries = settings.FistsExchangeYourAgeWeekPreviousEntries;
                                break;
                            case ActivityType.FistsStraightKeyWeek:
                                prevEntries = settings.FistsStraightKeyWeekPreviousEntries;
                                break;
                            case ActivityType.FistsWinterWarmer:
                                prevEntries = settings.FistsWinterWarmerPreviousEntries;
                                break;
                            case ActivityType.FistsBigBen:
                                prevEntries = settings.FistsBigBenPreviousEntries;
                                break;
                            case ActivityType.FistsWhat3Words:
                                prevEntries = settings.FistsWhat3WordsPreviousEntries;
                                break;
                            case ActivityType.FistsTwoMetre:
                                prevEntries = settings.FistsTwoMetrePreviousEntries;
                                break;
                            case ActivityType.FistsDotDotDash:
                                prevEntries = settings.FistsDotDotDashPreviousEntries;
                                break;
                            case ActivityType.FistsWinYearbook:
                                prevEntries = settings.FistsWinYearbookPreviousEntries;
                                break;
                            case ActivityType.FistsWinRogerSoFar:
                                prevEntries = settings.FistsWinRogerSoFarPreviousEntries;
                                break;
                            case ActivityType.FistsTopGun:
                                prevEntries = settings.FistsTopGunPreviousEntries;
                                break;
                            case ActivityType.FistsEuropeanTour:
                                prevEntries = settings.FistsEuropeanTourPreviousEntries;
                                break;
                            case ActivityType.FistsG0aydMemorial:
                                prevEntries = settings.FistsG0aydMemorialPreviousEntries;
                                break;
                            case ActivityType.FistsCallThatAnAerial:
                                prevEntries = settings.FistsCallThatAnAerialPreviousEntries;
                                break;
                            case ActivityType.FistsBonfireNightValves:
                                prevEntries = settings.FistsBonfireNightValvesPreviousEntries;
                                break;
                            case ActivityType.FistsBugKeyWeek:
                                prevEntries = settings.FistsBugKeyWeekPreviousEntries;
                                break;
                            case ActivityType.FistsThreeHourSprint:
                                prevEntries = settings.FistsThreeHourSprintPreviousEntries;
                                break;
                            case ActivityType.FistsWordSearchCrossword:
                                prevEntries = settings.FistsWordSearchCrosswordPreviousEntries;
                                break;
                            case ActivityType.FistsMechanicalKey24HourSprints:
                                prevEntries = settings.FistsMechanicalKey24HourSprintsPreviousEntries;
                                break;
                            case ActivityType.FistsStraightKey24HourSprints:
                                prevEntries = settings.FistsStraightKey24HourSprintsPreviousEntries;
                                break;
                            case ActivityType.FistsBugKey24HourSprints:
                                prevEntries = settings.FistsBugKey24HourSprintsPreviousEntries;
                                break;
                            case ActivityType.FistsMechanicalKeyDays:
                                prevEntries = settings.FistsMechanicalKeyDaysPreviousEntries;
                                break;
                            case ActivityType.FistsAccuracyChallenge:
                                prevEntries = settings.FistsAccuracyChallengePreviousEntries;
                                break;
                            case ActivityType.FistsListenForLearners:
                                prevEntries = settings.FistsListenForLearnersPreviousEntries;
                                break;
                            case ActivityType.FistsWordSearch:
                                prevEntries = settings.FistsWordSearchPreviousEntries;
                                break;
                            case ActivityType.FistsWinterSports:
                                prevEntries = settings.FistsWinterSportsPreviousEntries;
                                break;
                            case ActivityType.FistsDunkirkMemorial:
                                prevEntries = settings.FistsDunkirkMemorialPreviousEntries;
                                break;
                            case ActivityType.FistsAnniversary:
                                prevEntries = settings.FistsAnniversaryPreviousEntries;
                                break;
                            case ActivityType.FistsChadburnCup:
                                prevEntries = settings.FistsChadburnCupPreviousEntries;
                                break;
                            case ActivityType.FistsRoyalPlatinumJubilee:
                                prevEntries = settings.FistsRoyalPlatinumJubileePreviousEntries;
                                break;
                            case ActivityType.FistsCumulatives:
                                prevEntries = settings.FistsCumulativesPreviousEntries;
                                break;
                            case ActivityType.FistsSprint:
                            case ActivityType.FistsSprintQrs:
                                prevEntries = settings.FistsSprintPreviousEntries;
                                break;
                            case ActivityType.FistsG3zqsStraightKey:
                                prevEntries = settings.FistsG3zqsStraightKeyPreviousEntries;
                                break;
                            default:
                                // An activity type missing from this switch throws, and the catch
                                // below turns that into a logged error with no previous-entry
                                // check.
                                throw new ApplicationException("Unexpected activityType: " + activityType);
                        }

                        // The serialized string is parsed into a list so the month's entry can be
                        // found now and a new entry appended after a successful send.
                        seList = new SubmittedEntryList(prevEntries);

                        // See if we have an entry for THIS MONTH - search for a prev entry for this month
                        previousEntry = seList.Entry(activityResultSet.StartMonth);
                        // A month with no entry gives MinValue, which the following check treats
                        // as never submitted.
                        previousEntryDate = previousEntry == null ? DateTime.MinValue : previousEntry.EntryDate;
                    }
                    catch (Exception ex)
                    {
                        // Ignore for exceptions
                        seList = null;
                        // Failure here is not fatal: the submission continues without the
                        // duplicate check and, because seList is null, without updating the
                        // history afterwards.
                        Logger.Log2(ex);
                    }

                    // If they've sent one then previousEntryDate will not be min value
                    if (previousEntryDate != DateTime.MinValue)
                    {
                        // Prompt to send again?
                        string promptText = string.IsNullOrEmpty(previousEntry.Callsign)
                            ? string.Format("You submitted a log for '{0}' on\r\n{1}.\r\n\r\nAre you sure you want to submit another log?", activityResultSet.Title,
                                previousEntryDate.ToLongDateString())
                            : string.Format("You submitted a log for '{0}' on\r\n{1} as {2}." +
                                            "\r\n\r\nAre you sure you want to submit another log?", activityResultSet.Title, previousEntryDate.ToLongDateString(),
                                previousEntry.Callsign);

                        // The prompt names the callsign only when the stored entry has one;
                        // answering No ends the handler with nothing sent or saved.
                        if (MessageBox.Show(promptText, "Entry already submitted", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                        {
                            return;
                        }
                    }

                    // From here on the form is disabled with a wait cursor. Refresh repaints it at
                    // once, because the send below runs synchronously inside this handler.
                    this.UseWaitCursor = true;
                    this.Enabled = false;
                    this.Refresh();

                    string station = string.Empty;
                    string userEmail = string.Empty;
                    DateTime processDate = DateTime.MinValue;
                    // Left unassigned here. Every case of the switch below either sets it or
                    // throws, which the compiler requires before it is passed to the service.
                    PublicService.EntryPurpose entryPurpose;

                    // Each activity group reads its station and email from its own pair of text
                    // boxes. The two EUCW activities each have their own pair. FistsSprint,
                    // FistsSprintQrs and FistsG3zqsStraightKey read txtFistsAmCallUsedForThisEvent
                    // and txtFistsAmEmail, and all other Fists activities share txtFistsCallsign
                    // and txtFistsEmail.
                    switch (activityType)
                    {
                        case ActivityType.EucwQrsWeek:
                            station = txtEucwQrsWeekStation.Text.Trim();
                            userEmail = txtEucwQrsWeekEmail.Text.Trim();
                            entryPurpose = PublicService.EntryPurpose.EuCWQrsWeekActivity;
                            break;

                        case ActivityType.EucwSnakesAndLadders:
                            station = txtEucwSnakesAndLaddersCallsigns.Text.Trim();
                            userEmail = txtEucwSnakesAndLaddersEmail.Text.Trim();
                            entryPurpose = PublicService.EntryPurpose.EuCWSnakesAndLaddersActivity;
                            break;

                        case ActivityType.FistsBigBen:
                        case ActivityType.FistsCallThatAnAerial:
                        case ActivityType.FistsDotDotDash:
                        case ActivityType.FistsExchangeYourAgeWeek:
                        case ActivityType.FistsFifthSundays:
                        case ActivityType.FistsInternationalDays:
                        case ActivityType.FistsLadder:
                        case ActivityType.FistsEuropeanTour:
                        case ActivityType.FistsStraightKeyWeek:
                        case ActivityType.FistsWinterWarmer:
                        case ActivityType.FistsWinRogerSoFar:
                        case ActivityType.FistsWinYearbook:
                        case ActivityType.FistsTwoMetre:
                        case ActivityType.FistsBonfireNightValves:
                        case ActivityType.FistsG0aydMemorial:
                        case ActivityType.FistsTopGun:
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
                            station = txtFistsCallsign.Text.Trim();
                            userEmail = txtFistsEmail.Text.Trim();
                            entryPurpose = PublicService.EntryPurpose.FistsEuActivity;
                            // Only this group passes the result set's ProcessDate; the EUCW and
                            // sprint groups leave processDate at MinValue.
                            processDate = activityResultSet.ProcessDate;
                            break;

                        case ActivityType.FistsSprint:
                        case ActivityType.FistsSprintQrs:
                        case ActivityType.FistsG3zqsStraightKey:
                            station = txtFistsAmCallUsedForThisEvent.Text.Trim();
                            userEmail = txtFistsAmEmail.Text.Trim();
                            // Both Fists groups send with the same FistsEuActivity purpose.
                            entryPurpose = PublicService.EntryPurpose.FistsEuActivity;
                            break;

                        default:
                            // This throw is caught by the outer handler, which shows the error,
                            // and the finally block re-enables the form.
                            throw new ApplicationException("Unexpected activityType: " + activityType);
                    }

                    // SaveUserDetailsSettings runs before the send, so it takes effect even if the
                    // submission fails or is cancelled at the development prompt.
                    SaveUserDetailsSettings();

                    // The service object is fetched only after the checks and prompts above have
                    // passed.
                    PublicService.PublicService ps = Utilities.GetPublicService();

                    string result = string.Empty;

                    bool proceed = true;
                    // When Utilities.Development is set, sending needs an explicit Yes.
                    if (Utilities.Development)
                    {
                        proceed = MessageBox.Show("Do you really want to send this?", "Really send?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
                    }

                    if (!proceed)
                    {
                        // This return happens after the form was disabled; the finally block
                        // re-enables it.
                        return;
                    }

                    if (proceed)
                    {
                        // The entry URL may be followed by a MIME content type.
                        var urlAndMimeType = activity.EntryUrl;
                        // The content type stays empty unless the URL string carries a second
                        // piece. The body sent below is the Manager-format entry as UTF-16 bytes,
                        // and Encoding.GetBytes adds no byte order mark.
                        var mimeContentType = string.Empty;

                        // Splits the entry URL string on semicolons, commas and spaces, dropping
                        // empty pieces. For example, "address;text/plain" gives two pieces, so the
                        // address is sent with the content type text/plain.
                        var urls = urlAndMimeType.Split(new[] { ';', ',', ' ' }, StringSplitOptions.RemoveEmptyEntries);
                        // With only one piece, the original string is passed unchanged, separators
                        // included. Any piece after the second is ignored.
                        if (urls.Count() > 1)
                        {
                            urlAndMimeType = urls[0];
                            mimeContentType = urls[1];
                        }

                        // Send
                        result = ps.SubmitActivityEntry5(urlAndMimeType,
                            mimeContentType,
                            userEmail,
                            true,  // Includes headers
                            station, // my call
                            activityResultSet.Title,
                            Encoding.Unicode.GetBytes(PrepareEntryForSubmission(EntryFormat.Manager)), // UTF-16 for Windows
                            entryPurpose,
                            processDate,
                            "YOUR_API_ID");
                    }

                    // The service reports success with an empty string. Any other text is an error
                    // description that is shown and logged, and in that case the history and email
                    // count are left untouched.
                    if (result.Length == 0)
                    {
                        // The confirmation mentions the email copy only when an email address was
                        // entered.
                        MessageBox.Show(
                            string.Format("Your entry for the {0} activity has been submitted.{1}", activity.Title, userEmail.Length == 0 ? string.Empty : "\r\n\r\nA copy has been sent to your email address " + userEmail), "Activity Entry Submitted",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Information);

                        // If all okay, record submission date and time
                        Logger.Log2(string.Format("Entry for {0} submitted okay", activity.Title));

                        // Restart the count on a new day.
                        if (settings.EmailDate.Date != DateTime.UtcNow.Date)
                        {
                            // Worked example: the first success on a new UTC day sets the date and
                            // a count of 1. Each further success that day adds one, so the eighth
                            // brings the count to 8 and the check at the top then refuses more
                            // sends that day.
                            settings.EmailDate = DateTime.UtcNow.Date;
                            settings.EmailCount = 1;
                        }
                        else
                        {
                            // In this method these values reach storage only through the
                            // settings.Save call below, which runs only when seList is not null.
                            settings.EmailCount++;
                        }

                        // Update settings with new list
                        try
                        {
                            // We'll have a seList and need to save it if it changed
                            if (seList != null)
                            {
                                // The new entry is keyed by the result set's start month, so a
                                // later submission for the same month finds it and gets the
                                // resubmission prompt. It records the current UTC time and the
                                // text of the callsign field.
                                seList.AddEntry(new SubmittedEntry(activityResultSet.StartMonth, DateTime.UtcNow, callsign.ToString()));
                                string serializedList = seList.ToSerial();

                                // Writes the updated list back to the same settings property it
                                // was read from, with the same sharing for FistsSprint and
                                // FistsSprintQrs. An unknown type throws before any assignment or
                                // Save, and that error is only logged.
                                switch (activityType)
                                {
                                    case ActivityType.EucwQrsWeek:
                                        settings.EucwQrsWeekPreviousEntries = serializedList;
                                        break;
                                    case ActivityType.EucwSnakesAndLadders:
                                        settings.EucwSnakesAndLaddersPreviousEntries = serializedList;
                                        break;
                                    case ActivityType.FistsLadder:
                                        settings.FistsLadderPreviousEntries = serializedList;
                                        break;
                                    case ActivityType.FistsFifthSundays:
                                        settings.FistsFifthSundaysPreviousEntries = serializedList;
                                        break;
                                    case ActivityType.FistsInternationalDays:
                                        settings.FistsInternationalDaysPreviousEntries = serializedList;
                                        break;
                                    case ActivityType.FistsExchangeYourAgeWeek:
                                        settings.FistsExchangeYourAgeWeekPreviousEntries = serializedList;
                                        break;
                                    case ActivityType.FistsStraightKeyWeek:
                                        settings.FistsStraightKeyWeekPreviousEntries = serializedList;
                                        break;
                                    case ActivityType.FistsWinterWarmer:
                                        settings.FistsWinterWarmerPreviousEntries = serializedList;
                                        break;
                                    case ActivityType.FistsBigBen:
                                        settings.FistsBigBenPreviousEntries = serializedList;
                                        break;
                                    case ActivityType.FistsWhat3Words:
                                        settings.FistsWhat3WordsPreviousEntries = serializedList;
                                        break;
                                    case ActivityType.FistsTwoMetre:
                                        settings.FistsTwoMetrePreviousEntries = serializedList;
                                        break;
                                    case ActivityType.FistsDotDotDash:
                                        settings.FistsDotDotDashPreviousEntries = serializedList;
                                        break;
                                    case ActivityType.FistsWinYearbook:
                                        settings.FistsWinYearbookPreviousEntries = serializedList;
                                        break;
                                    case ActivityType.FistsWinRogerSoFar:
                                        settings.FistsWinRogerSoFarPreviousEntries = serializedList;
                                        break;
                                    case ActivityType.FistsTopGun:
                                        settings.FistsTopGunPreviousEntries = serializedList;
                                        break;
                                    case ActivityType.FistsEuropeanTour:
                                        settings.FistsEuropeanTourPreviousEntries = serializedList;
                                        break;
                                    case ActivityType.FistsG0aydMemorial:
                                        settings.FistsG0aydMemorialPreviousEntries = serializedList;
                                        break;
                                    case ActivityType.FistsCallThatAnAerial:
                                        settings.FistsCallThatAnAerialPreviousEntries = serializedList;
                                        break;
                                    case ActivityType.FistsBonfireNightValves:
                                        settings.FistsBonfireNightValvesPreviousEntries = serializedList;
                                        break;
                                    case ActivityType.FistsBugKeyWeek:
                                        settings.FistsBugKeyWeekPreviousEntries = serializedList;
                                        break;
                                    case ActivityType.FistsThreeHourSprint:
                                        settings.FistsThreeHourSprintPreviousEntries = serializedList;
                                        break;
                                    case ActivityType.FistsWordSearchCrossword:
                                        settings.FistsWordSearchCrosswordPreviousEntries = serializedList;
                                        break;
                                    case ActivityType.FistsMechanicalKey24HourSprints:
                                        settings.FistsMechanicalKey24HourSprintsPreviousEntries = serializedList;
                                        break;
                                    case ActivityType.FistsStraightKey24HourSprints:
                                        settings.FistsStraightKey24HourSprintsPreviousEntries = serializedList;
                                        break;
                                    case ActivityType.FistsBugKey24HourSprints:
                                        settings.FistsBugKey24HourSprintsPreviousEntries = serializedList;
                                        break;
                                    case ActivityType.FistsMechanicalKeyDays:
                                        settings.FistsMechanicalKeyDaysPreviousEntries = serializedList;
                                        break;
                                    case ActivityType.FistsAccuracyChallenge:
                                        settings.FistsAccuracyChallengePreviousEntries = serializedList;
                                        break;
                                    case ActivityType.FistsListenForLearners:
                                        settings.FistsListenForLearnersPreviousEntries = serializedList;
                                        break;
                                    case ActivityType.FistsWordSearch:
                                        settings.FistsWordSearchPreviousEntries = serializedList;
                                        break;
                                    case ActivityType.FistsWinterSports:
                                        settings.FistsWinterSportsPreviousEntries = serializedList;
                                        break;
                                    case ActivityType.FistsDunkirkMemorial:
                                        settings.FistsDunkirkMemorialPreviousEntries = serializedList;
                                        break;
                                    case ActivityType.FistsAnniversary:
                                        settings.FistsAnniversaryPreviousEntries = serializedList;
                                        break;
                                    case ActivityType.FistsChadburnCup:
                                        settings.FistsChadburnCupPreviousEntries = serializedList;
                                        break;
                                    case ActivityType.FistsRoyalPlatinumJubilee:
                                        settings.FistsRoyalPlatinumJubileePreviousEntries = serializedList;
                                        break;
                                    case ActivityType.FistsCumulatives:
                                        settings.FistsCumulativesPreviousEntries = serializedList;
                                        break;
                                    case ActivityType.FistsSprint:
                                    case ActivityType.FistsSprintQrs:
                                        settings.FistsSprintPreviousEntries = serializedList;
                                        break;
                                    case ActivityType.FistsG3zqsStraightKey:
                                        settings.FistsG3zqsStraightKeyPreviousEntries = serializedList;
                                        break;
                                    default:
                                        throw new ApplicationException("Unexpected activityType: " + activityType);
                                }

                                // Saves the history together with the email date and count changed
                                // above.
                                settings.Save();
                            }
                        }
                        catch (Exception ex)
                        {
                            // Ignore exceptions.
                            Logger.Log2(ex);
                        }

                        // The follow-up offer runs after the history is saved and before the form
                        // closes. It catches its own errors, so it cannot stop the close.
                        PromptForEucwSnakesAndLaddersEntry();
                        this.Enabled = true; // Mono ignores Close() on a disabled form
                        // The form closes only on success; on failure it stays open so the user
                        // can retry or use Save As.
                        this.Close();
                    }
                    else
                    {
                        // The failure message quotes the activity's entry URL and the service's
                        // error text so the user can send the log another way.
                        MessageBox.Show(
                            string.Format("Unable to submit your {0} activity entry.\r\n\r\nPlease try again later or use the Save As... button to create a file and send it by email to\r\n{1}\r\n\r\n\r\nDetail: {2}", activity.Title, activity.EntryUrl, result), "Unable to Submit Activity Entry",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Information);

                        // The service's error text is also written to the log for later diagnosis.
                        Logger.Log2(string.Format("Request for {0} submission failed: {1}", activity.Title, result));
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions from anywhere in the submit path end up here, including the
                // unknown-activity-type errors, with the same fallback advice as a service
                // failure.
                MessageBox.Show(string.Format("An exception occurred when submitting your {0} activity entry.\r\n\r\nPlease try again later or use the Save As... button to create a file and send it by email to\r\n{1}\r\n\r\n\r\nDetails: {2}", activity.Title, activity.EntryUrl, ex.Message),
                    "Unable to Submit Activity Entry", MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
                // The exception itself is logged alongside the activity title.
                Logger.Log2(string.Format("Request for {0} submission failed", activity.Title), ex);
            }
            finally
            {
                // Restores the form after every exit path, including returns after it was disabled
                // and the successful close.
                this.UseWaitCursor = false;
                this.Enabled = true;
            }
        }

        /// <summary>
        /// Offers an EUCW Snakes and Ladders entry after a successful submission. Five conditions
        /// must all hold. The activity must be FistsLadder, and the calendar must have a Snakes and
        /// Ladders activity for this activity's year with a session in the start month. The ini
        /// flag must allow the prompt, no Snakes and Ladders entry may be recorded for that month,
        /// and the ladder's QsosWithLocator detail must be positive. Any exception is logged and
        /// swallowed.
        /// </summary>
        private void PromptForEucwSnakesAndLaddersEntry()
        {
            try
            {
                // For any other activity type the count is 0, which alone fails the final check,
                // and GetDetail is called only for the ladder.
                int ssbConvertedQsos = activityType == ActivityType.FistsLadder ?
                    (int)activityResultSet.GetDetail(LadderConverter.Details.QsosWithLocator) : 0;

                // Now check: is there any EUCW Snakes and Ladders sessions for this month?
                bool sslActivityForThisMonthAvailable = false;

                // Check the calendar for the activity.
                FistsActivity activity = Utilities.Calendar.GetActivity("EucwSnakesAndLadders", this.activity.Year, Utilities.Development);
                // The local activity hides the form's field, which is why the year is read through
                // this.activity. A missing calendar activity leaves the flag false.
                if (activity != null)
                {
                    // Sessions are looked up by month number alone; a null or empty result means
                    // no offer.
                    var sessions = activity.GetActivitySessionsForMonth(this.activityResultSet.StartMonth.Month);
                    if (sessions != null && sessions.Count > 0)
                    {
                        sslActivityForThisMonthAvailable = true;
                    }
                }

                // Limit entries to one per month
                // Have they sent one for this month before?
                bool limitReached = true;
                // limitReached starts true, so if reading the stored history throws, the offer is
                // suppressed.
                try
                {
                    SubmittedEntryList seList = new SubmittedEntryList(settings.EucwSnakesAndLaddersPreviousEntries);
                    SubmittedEntry entry = seList.Entry(activityResultSet.StartMonth);
                    // The limit counts as reached only when an entry exists for the start month
                    // and its ActivityDate is set. An entry whose ActivityDate is MinValue still
                    // allows the offer.
                    limitReached = entry != null && seList.Entry(activityResultSet.StartMonth).ActivityDate != DateTime.MinValue;
                }
                catch (Exception ex)
                {
                    // ignore
                    Logger.Log2(ex);
                }

                // The ini flag is read through Utilities.PromptForEucwSnakesAndLaddersEntry.
                if (
                    activityType == ActivityType.FistsLadder &&
                    sslActivityForThisMonthAvailable &&
                    Utilities.PromptForEucwSnakesAndLaddersEntry /* ini entry */ &&
                    !limitReached &&
                    ssbConvertedQsos > 0)
                {
                    // The entry form is hidden before the modal prompt, and the caller closes it
                    // afterwards.
                    this.Visible = false;
                    EucwSnakesAndLaddersPromptForEntry prompt = new EucwSnakesAndLaddersPromptForEntry();
                    if (prompt.ShowDialog() == DialogResult.Yes)
                    {
                        // A Yes starts the Snakes and Ladders flow through flc.
                        flc.RunEucwSnakesAndLadders();
                    }
                }
            }
            catch (Exception ex)
            {
                // Supress exception
                Logger.Log2(ex);
            }
        }

        /// <summary>
        /// Opens the rules page held in the clicked link's LinkData.
        /// </summary>
        private void lblActivityRules_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // If LinkData is null, ToString throws, and the catch below reports it like any
                // other failure to open the browser.
                Utilities.OpenBrowserWindow(e.Link.LinkData.ToString());
            }
            catch (Exception ex)
            {
                // The error is reported through Logger.Log2Box instead of escaping the event
                // handler.
                Logger.Log2Box("Unable to open URL", ex);
            }
        }

        /// <summary>
        /// Saves the entry to a file the user chooses, in the format picked in the dialog's filter
        /// list.
        /// </summary>
        private void btnUserTextSaveAs_Click(object sender, EventArgs e)
        {
            try
            {
                // Invalid user details stop the save before the dialog is shown.
                if (ValidateUserDetails(true))
                {
                    // Attempt to avoid the duplicate file name message by not appending extension when saving
                    // but compensate for if user includes it themselves...
                    saveFileDialog.FileName = Path.GetFileNameWithoutExtension(saveFileDialog.FileName);

                    // The dialog opens with the bare file name, without its extension.
                    var dialogResult = saveFileDialog.ShowDialog();
                    // SaveUserDetailsSettings and the write run only when the user confirms;
                    // cancelling changes nothing except the file-name reset below.
                    if (dialogResult == DialogResult.OK)
                    {
                        // Save details
                        SaveUserDetailsSettings();

                        // FilterIndex is 1-based in WinForms, so the first filter gives Manager
                        // format and any other gives CSV. Afterwards the chosen name loses its
                        // extension again, so the next dialog starts from the bare name.
                        SaveLogEntryInFile(saveFileDialog.FileName, saveFileDialog.FilterIndex == 1 ? EntryFormat.Manager : EntryFormat.Csv);
                    }

                    // Revert back...
                    saveFileDialog.FileName = Path.GetFileNameWithoutExtension(saveFileDialog.FileName);
                }
            }
            catch (Exception ex)
            {
                // Errors are both logged and shown, and the form stays open.
                Logger.Log2(ex);
                MessageBox.Show("Unable to save file\r\n\r\n" + ex.Message, "Unable to save file", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Copies the Manager-format entry, the same text that Submit sends, to the clipboard.
        /// </summary>
        private void btnUserTextCopyToClipboard_Click(object sender, EventArgs e)
        {
            try
            {
                // Invalid user details stop the copy, leaving the clipboard untouched.
                if (ValidateUserDetails(true))
                {
                    // Because the clipboard is cleared first, it ends up empty rather than holding
                    // older content if setting the new text fails.
                    Clipboard.Clear();

                    // With copy set to true the text stays on the clipboard after the application
                    // exits. If the clipboard is busy, the call retries twice at 100 ms intervals.
                    Clipboard.SetDataObject(PrepareEntryForSubmission(EntryFormat.Manager), true, 2, 100);
                }
            }
            catch (Exception ex)
            {
                // A clipboard failure is reported through Logger.Log2Box and does not escape the
                // handler.
                Logger.Log2Box("Exception while copying activity entry to clipboard", ex);
            }
        }
        #endregion
    }
}

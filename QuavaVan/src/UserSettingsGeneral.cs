/*
 * Loads stored options from Utilities into the page's controls and writes them back when
 * SaveSettings is called. The initialized flag governs dirty tracking. Load sets it last, so the
 * CheckedChanged handlers that fire while stored values are filled in do nothing, and only later
 * user edits set dirty, timeSettingChanged or the parent form's update-checkbox flag. A timer
 * refreshes two clocks and a time-format preview from the current control states. Two buttons act
 * at once instead of going through SaveSettings: one resets stored window layouts and award
 * settings, and the other asks a web service for a newer program version. Several handlers reach
 * the owning UserSettings form through Parent.Parent.Parent.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using QuavaVan.FistsActivities;
using QuavaVan.FistsAwards;
using QuavaVan.PublicService;
using QuavaVan.QsoLogging;
using QuavaVan.Properties;

#endregion

namespace QuavaVan
{
/// <summary>
/// General page of the user settings. Edits stay in the controls until SaveSettings copies them
/// into Utilities, and Dirty reports whether any are still unsaved.
/// </summary>
public class UserSettingsGeneral : UserControl
{
    #region Member variables

    /// <summary>
    /// Set by setDirty only after Load has finished, and cleared only at the end of SaveSettings.
    /// Dirty exposes it read-only.
    /// </summary>
    private bool       dirty = false;
    /// <summary>
    /// False during construction and during Load until its last step. If Load throws before that
    /// step, the catch logs the error and the flag stays false, so later edits are not tracked.
    /// </summary>
    private bool  initialized = false;
    /// <summary>
    /// Set by the UTC/local radio handler and the 24-hour checkbox handler once initialized. It is
    /// not cleared when the user changes the value back, so SaveSettings still raises
    /// TimeSettingChanged in that case.
    /// </summary>
    private bool timeSettingChanged = false;

    // Cached to speed up tmrClock_Tick
    string timeZoneName = null;


    #endregion

    #region Public properties

    /// <summary>
    /// True from the first user edit after Load until the next SaveSettings call.
    /// </summary>
    public bool Dirty { get { return dirty; } }

    #endregion

    #region ctor

    /// <summary>
    /// Only builds the controls. Stored values are read in the Load handler, not here.
    /// </summary>
    public UserSettingsGeneral()
    {
        this.InitializeComponent();
    }

    #endregion

    #region Private/internal methods

    /// <summary>
    /// Every CheckedChanged handler on the page calls this, so one guard covers all of them.
    /// </summary>
    private void setDirty()
    {
        // Changes made while Load fills in the stored values are not user edits, so they neither
        // mark the page dirty nor raise SettingChanged.
        if (this.initialized)
        {
            this.dirty = true;

            // The event field is null when nothing has subscribed, hence the check.
            if (SettingChanged != null)
                SettingChanged( this, EventArgs.Empty);
        }
    }

    #endregion

    #region Private event handlers

    /// <summary>
    /// Fills each control from its Utilities property, starts the clock and then sets initialized,
    /// in that order.
    /// </summary>
    private void UserSettingsGeneral_Load(object sender, EventArgs e)
    {
        try
        {
            // In the designer, the stored values and the timer are skipped, so the page shows the
            // designer defaults and initialized stays false.
            if (!this.DesignMode)
            {
                // Time

                if (Utilities.DisplayUtc)
                    this.rbTimesUtc      .Checked = true;
                else
                    this.rbTimesLocalTime.Checked = true;

                cbAllow30mFrequenciesBelow10x1MHz.Checked = Utilities.Allow30mFrequenciesBelow10x1MHz;

                // The zone name is chosen once, when the page loads. If daylight saving starts or
                // ends while the page is open, the old name stays.
                timeZoneName    = DateTime.Now.IsDaylightSavingTime() ? TimeZone.CurrentTimeZone.DaylightName : TimeZone.CurrentTimeZone.StandardName;
                // This first tick fills the clocks at once instead of leaving the designer text up
                // until the first timer interval.
                this.tmrClock_Tick( this.tmrClock, EventArgs.Empty);
                // A half-second interval overrides the designer's 1000 ms, so the shown second
                // never lags the real one by a whole second.
                this.tmrClock.Interval = 500;
                // The timer is enabled only after the manual first tick, so the labels are filled
                // before any timer-driven update.
                this.tmrClock.Enabled  = true;

                // Operation

                this.cbPromptForEucwSnakesAndLaddersEntry.Checked = Utilities.PromptForEucwSnakesAndLaddersEntry;
                cbCheckFistsMemberListAge                .Checked = Utilities.CheckFistsMemberListAge;

                // Dates and times

                this.cbShowTimesIn24HourFormat.Checked = Utilities.ShowTimesIn24HourFormat;

                // Show updates

                cbEucwActivitiesUpdates.Checked = (Utilities.ShowFeatureUpdates & Utilities.FeatureUpdates.EucwActivities) != 0;
                // Each box tests one bit of the flags value, as the line above does. If
                // ShowFeatureUpdates is FistsActivities alone, only the activities box is checked
                // and the other two are cleared.
                cbFistsActivitiesUpdates.Checked = (Utilities.ShowFeatureUpdates & Utilities.FeatureUpdates.FistsActivities) != 0;
                cbFistsAwardsUpdates.Checked = (Utilities.ShowFeatureUpdates & Utilities.FeatureUpdates.FistsAwards) != 0;

                // This must stay last. Setting Checked above raises the CheckedChanged handlers,
                // and setDirty and cbUpdates_CheckedChanged ignore those changes only while this
                // flag is false.
                this.initialized = true;
            }
        }
        catch (Exception ex)
        {
            // Errors are logged rather than rethrown, so the page still opens with whatever values
            // were set before the failure.
            Logger.Log2Box( ex);
        }
    }

    #endregion

    #region Public methods

    /// <summary>
    /// Writes every control's value on each call, whether or not it changed. The feature flags are
    /// the exception, because they are compared first. The dirty flag is not consulted.
    /// </summary>
    public void SaveSettings()
    {
        // Saving before Load has run would overwrite the stored settings with designer defaults.
        // Debug builds stop here, while release builds carry on.
        if (!this.initialized)
            Debug.Assert( false);

        // Time

        Utilities.DisplayUtc = this.rbTimesUtc.Checked;

        Utilities.Allow30mFrequenciesBelow10x1MHz = cbAllow30mFrequenciesBelow10x1MHz.Checked;

        // Operation

        Utilities.PromptForEucwSnakesAndLaddersEntry = cbPromptForEucwSnakesAndLaddersEntry.Checked;

        // This box sits in a group box that the designer hides and nothing here shows, so the
        // value written is normally the one Load read.
        Utilities.CheckFistsMemberListAge = cbCheckFistsMemberListAge.Checked;

        // Dates and times

        Utilities.ShowTimesIn24HourFormat = this.cbShowTimesIn24HourFormat.Checked;

        // Check for  update

        Utilities.FeatureUpdates showFeatureUpdatesOldFeatures = Utilities.ShowFeatureUpdates;
        // This starts from None, so an unchecked box always clears its flag.
        Utilities.FeatureUpdates showFeatureUpdates = Utilities.FeatureUpdates.None;

        if (this.cbEucwActivitiesUpdates.Checked)
            showFeatureUpdates |= Utilities.FeatureUpdates.EucwActivities;
        if (this.cbFistsActivitiesUpdates.Checked)
            showFeatureUpdates |= Utilities.FeatureUpdates.FistsActivities;
        if (this.cbFistsAwardsUpdates.Checked)
            showFeatureUpdates |= Utilities.FeatureUpdates.FistsAwards;
        // The stored flags are written only when the selection differs. For example, with
        // EucwActivities and FistsAwards checked the value is EucwActivities | FistsAwards.
        if (showFeatureUpdates != showFeatureUpdatesOldFeatures)
            Utilities.ShowFeatureUpdates = showFeatureUpdates;


        // This event is raised only after the new values are stored, so handlers read the saved
        // settings.
        if (timeSettingChanged)
        {
            // Handlers are told only that a time option changed, not which one.
            if (TimeSettingChanged != null)
                TimeSettingChanged( this, EventArgs.Empty);
            // Cleared so that a later save without time edits does not raise the event again.
            timeSettingChanged = false;
        }
        
        // The page is clean only once every value above has been written.
        this.dirty = false;
    }

    #endregion

    #region Event definitions

    /// <summary>
    /// SettingChanged fires on each user edit after Load. TimeSettingChanged fires from
    /// SaveSettings. ResetLayout fires from the reset button after the main-window settings are
    /// saved.
    /// </summary>
    public event EventHandler SettingChanged;
    public event EventHandler TimeSettingChanged;
    public event EventHandler ResetLayout;

    #endregion

    // Time

    #region Private event handlers

    private readonly object tmrClockLock = new Object();

    /// <summary>
    /// Builds the preview from the two Utilities formatting helpers. It is called by the clock tick
    /// and by the 24-hour checkbox handler.
    /// </summary>
    private void UpdateLblShowTimesIn24HourFormat( DateTime utcNow, DateTime now)
    {
        // The same lock object guards both callers, so one preview update finishes before the
        // other starts.
        lock (this.tmrClockLock)
        {
            // The preview uses the current control states, not the saved settings, so it shows an
            // unsaved choice straight away.
            string timeFormat = Utilities.ToQsoListTimeString( now,
                                                               this.rbTimesUtc.Checked,
                                                               this.cbShowTimesIn24HourFormat.Checked);

            string dateTimeFormat = Utilities.ToLongDateTimeString( now,
                                                                    this.rbTimesUtc.Checked,
                                                                    this.cbShowTimesIn24HourFormat.Checked);

            // The preview reads as the QSO-list time followed by " and " and the long date-time,
            // each formatted with the same UTC and 24-hour choices.
            this.lblShowTimesIn24HourFormat.Text = timeFormat + " and " + dateTimeFormat;
        }
    }

    /// <summary>
    /// Runs once directly from Load and then about every 500 ms while the timer is enabled.
    /// </summary>
    private void tmrClock_Tick(object sender, EventArgs e)
    {
        try
        {
            // The two clocks are read separately, so in rare cases the UTC and local labels can
            // show different seconds.
            DateTime utcNow = DateTime.UtcNow;
            DateTime  now   = DateTime.Now;
            // HH is the 24-hour hour, so both clocks always show 24-hour time. Only the preview
            // label follows the 24-hour checkbox.
            this.lblCurrentUtc     .Text = utcNow.ToString( "HH:mm:ss  yyyy/MM/dd  UTC");
            // The cached zone name is appended after two spaces. It comes from Load, not from this
            // tick.
            this.lblCurrentLocalTime.Text = now.ToString( "HH:mm:ss  yyyy/MM/dd")
                                          + "  " + this.timeZoneName;
            UpdateLblShowTimesIn24HourFormat( utcNow, now);
        }
        catch (Exception ex)
        {
            Logger.Log2Box( ex);
        }
    }

    /// <summary>
    /// Only rbTimesUtc is wired to this handler. Because the two radio buttons form one group,
    /// choosing either one changes rbTimesUtc.Checked, so this single handler sees every switch.
    /// The preview picks up the change on the next tick.
    /// </summary>
    private void rbTimes_CheckedChanged(object sender, EventArgs e)
    {
        try
        {
            // Load sets a radio button when the stored choice is local time, and this guard keeps
            // that from counting as a time change.
            if (this.initialized)
                this.timeSettingChanged = true;

            setDirty();
        }
        catch (Exception ex)
        {
            Logger.Log2Box( ex);
        }
    }

    #endregion

    // Operation

    #region Private event handlers

    private void Allow30mFrequenciesBelow10x1MHz_CheckedChanged(object sender, EventArgs e)
    {
        // setDirty runs first so the page is marked dirty even if the parent lookup below throws.
        try
        {
            setDirty();

            // The cast assumes this control sits exactly three parents below a UserSettings form.
            // Any other nesting throws, and the catch below logs it.
            UserSettings form = (UserSettings) this.Parent.Parent.Parent;
            // Awards depend on how 30m frequencies are classed, so they are recomputed as soon as
            // the box changes, before the setting is saved.
            form.MainForm.ReProcessAwards();
        }
        catch (Exception ex)
        {
            Logger.Log2Box( ex);
        }
    }

    /// <summary>
    /// Works independently of SaveSettings and of the dirty flag. Layout values are written and
    /// saved to storage straight away once the user confirms.
    /// </summary>
    private void btnRestoreLayout_Click(object sender, EventArgs e)
    {
        try
        {
            // Nothing is reset unless the user answers Yes.
            if (MessageBox.Show(
                    "This will reset the size and position of various windows and the\r\ncolumn widths and positions in lists " +
                        "back to their original values.\r\n\r\n" +
                        "Are you sure you want to do this?",
                    @"Reset Layout Confirmation",
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question)
                        == DialogResult.Yes)
            {
                // Reset most in one go.
                var s = Settings.Default;
                // Point, Size and state are written as given here. How a window treats -1 is
                // decided by the code that reads these settings.
                s.QuavaVanLocation = new Point( -1, -1);                   // Position
                s.QuavaVanSize     = new Size( -1, -1);                    // Size
                s.QuavaVanWindowState = FormWindowState.Normal;            // Window state
                s.QuavaVanLvwFistsAwardsListColumnWidths = null;           // Column widths in the FISTS awards list
                // Sort column 0 and ascending order are the values restored for the DXCC review
                // list.
                s.DxccReviewSortColumn = 0;                                         // DXCC Review sort column
                s.DxccReviewSortOrder = SortOrder.Ascending;                        // DXCC Review sort direction
                // The main-window settings are saved before ResetLayout is raised, so listeners
                // see the persisted values.
                s.Save();

                // Notify the main form
                if (ResetLayout != null)
                    ResetLayout( this, EventArgs.Empty);

                // Reset remainder.
                var l = new List<ApplicationSettingsBase>( 20)
                {
                    FistsAward.GetSettings( FistsAwardGroup.GroupId.Century),
                    FistsAward.GetSettings( FistsAwardGroup.GroupId.Platinum),
                    FistsAward.GetSettings( FistsAwardGroup.GroupId.RagChewers),
                    FistsAward.GetSettings( FistsAwardGroup.GroupId.OneXQrp),
                    FistsAwardDetailsAlphaNumericSettings.Default,
                    FistsAward.GetSettings( FistsAwardGroup.GroupId.Millionaire),
                    FistsAwardDetailsUsaWasSettings.Default,
                    FistsAwardDetailsPrefixSettings.Default,
                    FistsAward.GetSettings( FistsAwardGroup.GroupId.Spectrum),
                    FistsAward.GetSettings( FistsAwardGroup.GroupId.DownUnder),
                    FistsAwardDetailsFduAlphaNumericSettings.Default,
                    FistsAward.GetSettings( FistsAwardGroup.GroupId.DownUnderGold),
                    FistsAward.GetSettings( FistsAwardGroup.GroupId.DownUnderFiveDayQrpQsos)
                };

                // Each award settings object is reset to its defaults independently, and a failure
                // stops the remaining ones.
                foreach (ApplicationSettingsBase settings in l)
                {
                    // Reset replaces the current values with defaults, and the Save below persists
                    // them.
                    settings.Reset();
                    // The settings might have been deleted, but not reset in the current values, so save.
                    settings.Save();
                }

                // Default is a shared settings instance, so these writes reach whatever else uses
                // it.
                FistsActivitySubmitEntrySettings fos = FistsActivitySubmitEntrySettings.Default;
                // The activity-entry window gets the same -1 size and position and Normal state as
                // the main window above.
                fos.Size = new Size( -1, -1);
                fos.Location = new Point( -1, -1);
                fos.WindowState = FormWindowState.Normal;
                fos.Save();

                // The two QSO entry windows reset their own layout settings through their static
                // methods.
                NewQsoSheet.ResetLayoutSettings();
                NewQso     .ResetLayoutSettings();


                // The confirmation appears only after every reset step has succeeded. An exception
                // earlier skips both this message and the CloseIfNotDirty call on the parent
                // settings form, and is logged instead.
                MessageBox.Show(
                    "The layout has been restored.",
                    "Layout Restored",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);

                ((UserSettings) this.Parent.Parent.Parent).CloseIfNotDirty();
            }
        }
        catch (Exception ex)
        {
            Logger.Log2Box( ex);
        }
    }

    /// <summary>
    /// Only marks the page dirty. The value itself is read in SaveSettings.
    /// </summary>
    private void cbPromptForEucwSnakesAndLaddersEntry_CheckedChanged(object sender, EventArgs e)
    {
        try
        {
            setDirty();
        }
        catch (Exception ex)
        {
            Logger.Log2Box( ex);
        }
    }

    /// <summary>
    /// Only marks the page dirty. The value itself is read in SaveSettings.
    /// </summary>
    private void cbCheckFistsMemberListAge_CheckedChanged(object sender, EventArgs e)
    {
        try
        {
            setDirty();
        }
        catch (Exception ex)
        {
            Logger.Log2Box( ex);
        }
    }
    #endregion

    // Show updates

    #region Private event handlers

    private void cbUpdates_CheckedChanged(object sender, EventArgs e)
    {
        // Shared by the three feature checkboxes.
        try
        {
            this.setDirty();

            // The cast runs even during Load, before the guard below. A wrong parent chain
            // therefore fails while the stored values are being filled in, and the catch logs it.
            // Nothing in this class clears the parent flag, not even SaveSettings.
            UserSettings form = (UserSettings) this.Parent.Parent.Parent;
            // This uses the same guard as setDirty, so filling the boxes during Load does not
            // block the update check.
            if( this.initialized)
                form.OnlyShowUpdatesCheckboxesDirty = true;
        }
        catch (Exception ex)
        {
            Logger.Log2Box( ex);
        }
    }

    /// <summary>
    /// Wired to the 24-hour checkbox. Load also triggers it when the stored value differs from the
    /// designer default, and at that point it only refreshes the preview.
    /// </summary>
    private void cbShowTimesIn24HourFormat_CheckedChanged(object sender, EventArgs e)
    {
        try
        {
            // The preview is refreshed immediately rather than waiting up to 500 ms for the next
            // clock tick.
            this.UpdateLblShowTimesIn24HourFormat( DateTime.UtcNow, DateTime.Now);
            if (this.initialized)
                this.timeSettingChanged = true;
            this.setDirty();
        }
        catch (Exception ex)
        {
            Logger.Log2Box( ex);
        }
    }

    /// <summary>
    /// The outer try/finally re-enables the form. The inner catch logs failures, so the finally
    /// runs after both errors and early returns.
    /// </summary>
    private void btnCheckForUpdate_Click(object sender, EventArgs e)
    {
        try
        {
            try
            {
                UserSettings form = (UserSettings) this.Parent.Parent.Parent;
                // The check below is refused while either of these settings is unsaved. Only the
                // fetched feature list is passed to ShowNewProgramVersion, not the checkbox
                // states.
                if( form.UseHttpsWebServicesDirty)
                {
                    form.ShowWebServicesUnavailableMessageBox( this.btnCheckForUpdate.Text);
                    return;
                }

                if( form.OnlyShowUpdatesCheckboxesDirty)
                {
                    form.CheckForUpdatesUnavailableMessageBox( this.btnCheckForUpdate.Text);
                    return;
                }

                // The form is disabled during the blocking web call. The finally block re-enables
                // it on every path, including the early returns above.
                this.FindForm().Enabled = false;

                // GetFlcVersionInfo3 returns the version string and fills the warning, release
                // date and updated-feature list through out parameters.
                PublicService.PublicService publicService = Utilities.GetPublicService();
                string   flcVersion, warningMessage, updatedFeatures;
                DateTime flcVersionDate;
                flcVersion = publicService.GetFlcVersionInfo3(
                    out warningMessage, out flcVersionDate, out updatedFeatures);
                Utilities.ProgramVersionInfo newVersion = new Utilities.ProgramVersionInfo( flcVersion, flcVersionDate, warningMessage, updatedFeatures);
                // For the running program only its version string is known, so the date and texts
                // are placeholders.
                Utilities.ProgramVersionInfo currentVersion = new Utilities.ProgramVersionInfo( Application.ProductVersion, DateTime.MinValue, String.Empty, String.Empty);

                // The details window appears only when the fetched version compares higher and
                // ShowNewProgramVersion accepts its updated-feature list.
                if( (newVersion.Compare( currentVersion) > 0)
                 && Utilities.ShowNewProgramVersion( newVersion.UpdatedFeatures))
                {
                    // The label text is rewritten only while it still holds the designer
                    // placeholder. After the first successful check the Contains test fails, so
                    // later clicks keep the first fetched version, date and link unless the new
                    // version string itself contains 0.0.0.
                    NewVersionDetails newVersionDetails = new NewVersionDetails( newVersion, true);

                    // Update the download link
                    if( this.llblNewVersionAvailable.Text.Contains( "0.0.0"))
                    {
                        // The link target is everything from the first "http" to the end of the
                        // label text.
                        string linkData = this.llblNewVersionAvailable.Text.Substring( this.llblNewVersionAvailable.Text.IndexOf( "http"));
                        this.llblNewVersionAvailable.Text = this.llblNewVersionAvailable.Text.Replace( "0.0.0", newVersion.Version);
                        this.toolTip.SetToolTip( this.llblNewVersionAvailable, String.Format( "Open {0} in a web browser window", linkData));
                        // llblNewVersionAvailable_LinkClicked opens whatever string is stored
                        // here.
                        this.llblNewVersionAvailable.Links[0].LinkData = linkData;
                        // The date placeholder is lower case "yyyy/mm/dd" so it cannot clash with
                        // the "yyyy/MM/dd" format string used to fill it.
                        this.llblNewVersionAvailable.Text = this.llblNewVersionAvailable.Text.Replace( "yyyy/mm/dd", flcVersionDate.ToString( "yyyy/MM/dd"));
                    }

                    this.llblNewVersionAvailable.Visible = true;
                    this.lblNoNewVersionAvailable.Visible = false;
                    // The details window opens at the top-left corner of the settings form.
                    newVersionDetails.Location = this.FindForm().Location;
                    newVersionDetails.Show();
                }
                else
                {
                    // The message takes the place of the link label, so it is moved to the link
                    // label's left edge.
                    this.lblNoNewVersionAvailable.Left = this.llblNewVersionAvailable.Left;
                    // This branch covers both cases: a version that is not newer, and a newer
                    // version whose feature list ShowNewProgramVersion rejects.
                    this.llblNewVersionAvailable.Visible = false;
                    this.lblNoNewVersionAvailable.Visible = true;
                }
            }
            catch (Exception ex)
            {
                Logger.Log2Box( ex);
            }
        }
        finally
        {
            this.FindForm().Enabled = true;
        }
    }

    /// <summary>
    /// Opens the link data that btnCheckForUpdate_Click stored on the first link. The label is
    /// hidden until that data is set.
    /// </summary>
    private void llblNewVersionAvailable_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        try
        {
            Utilities.OpenBrowserWindow( e.Link.LinkData.ToString());
        }
        catch (Exception ex)
        {
            Logger.Log2Box( ex);
        }
    }

    #endregion

    #region Windows Forms Designer generated code

    private System.Windows.Forms.GroupBox gbTime;
    private System.Windows.Forms.Label lblTimesExplanation;
    private System.Windows.Forms.Label lblCurrentUtc;
    private System.Windows.Forms.Label lblCurrentLocalTime;
    private System.Windows.Forms.RadioButton rbTimesLocalTime;
    private System.Windows.Forms.RadioButton rbTimesUtc;
    /// <summary>
    /// The designer sets a 1000 ms interval, and Load changes it to 500. The timer is created
    /// inside components.
    /// </summary>
    private System.Windows.Forms.Timer tmrClock;
    private System.Windows.Forms.ToolTip toolTip;
    private System.Windows.Forms.GroupBox gbLayout;
    private System.Windows.Forms.Button btnRestoreLayout;
    private System.Windows.Forms.Label lblLayout;
    private System.Windows.Forms.GroupBox gbChecks;
    private System.Windows.Forms.CheckBox cbAllow30mFrequenciesBelow10x1MHz;
    private System.Windows.Forms.GroupBox gbPromptForEucwSnakesAndLaddersEntry;
    private System.Windows.Forms.CheckBox cbPromptForEucwSnakesAndLaddersEntry;
    /// <summary>
    /// Hidden in the designer and never shown by this class, together with its checkbox.
    /// </summary>
    private System.Windows.Forms.GroupBox gbCheckFistsMemberListAge;
    private System.Windows.Forms.CheckBox cbCheckFistsMemberListAge;
    private System.Windows.Forms.CheckBox cbShowTimesIn24HourFormat;
    private System.Windows.Forms.Label lblShowTimesIn24HourFormat;
    private System.Windows.Forms.GroupBox gbCheckForUpdate;
    private System.Windows.Forms.Button btnCheckForUpdate;
    private System.Windows.Forms.LinkLabel llblNewVersionAvailable;
    private System.Windows.Forms.Label lblNoNewVersionAvailable;
    private System.Windows.Forms.Label lblNotifyTypes;
    private System.Windows.Forms.CheckBox cbEucwActivitiesUpdates;
    private System.Windows.Forms.CheckBox cbFistsAwardsUpdates;
    private System.Windows.Forms.CheckBox cbFistsActivitiesUpdates;

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        // components holds the timer and the tooltip, so disposing it stops the clock ticks along
        // with the page.
        if (disposing)
        {
            if (components != null)
            {
                components.Dispose();
            }
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// This method is required for Windows Forms designer support.
    /// Do not change the method contents inside the source code editor. The Forms designer might
    /// not be able to load this method if it was changed manually.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        this.gbTime = new System.Windows.Forms.GroupBox();
        this.lblShowTimesIn24HourFormat = new System.Windows.Forms.Label();
        this.cbShowTimesIn24HourFormat = new System.Windows.Forms.CheckBox();
        this.lblTimesExplanation = new System.Windows.Forms.Label();
        this.lblCurrentUtc = new System.Windows.Forms.Label();
        this.lblCurrentLocalTime = new System.Windows.Forms.Label();
        this.rbTimesLocalTime = new System.Windows.Forms.RadioButton();
        this.rbTimesUtc = new System.Windows.Forms.RadioButton();
        this.tmrClock = new System.Windows.Forms.Timer(this.components);
        this.toolTip = new System.Windows.Forms.ToolTip(this.components);
        this.btnRestoreLayout = new System.Windows.Forms.Button();
        this.cbAllow30mFrequenciesBelow10x1MHz = new System.Windows.Forms.CheckBox();
        this.cbPromptForEucwSnakesAndLaddersEntry = new System.Windows.Forms.CheckBox();
        this.cbCheckFistsMemberListAge = new System.Windows.Forms.CheckBox();
        this.btnCheckForUpdate = new System.Windows.Forms.Button();
        this.llblNewVersionAvailable = new System.Windows.Forms.LinkLabel();
        this.cbFistsAwardsUpdates = new System.Windows.Forms.CheckBox();
        this.cbFistsActivitiesUpdates = new System.Windows.Forms.CheckBox();
        this.lblNotifyTypes = new System.Windows.Forms.Label();
        this.cbEucwActivitiesUpdates = new System.Windows.Forms.CheckBox();
        this.gbLayout = new System.Windows.Forms.GroupBox();
        this.gbCheckFistsMemberListAge = new System.Windows.Forms.GroupBox();
        this.lblLayout = new System.Windows.Forms.Label();
        this.gbChecks = new System.Windows.Forms.GroupBox();
        this.gbPromptForEucwSnakesAndLaddersEntry = new System.Windows.Forms.GroupBox();
        this.gbCheckForUpdate = new System.Windows.Forms.GroupBox();
        this.lblNoNewVersionAvailable = new System.Windows.Forms.Label();
        this.gbTime.SuspendLayout();
        this.gbLayout.SuspendLayout();
        this.gbCheckFistsMemberListAge.SuspendLayout();
        this.gbChecks.SuspendLayout();
        this.gbPromptForEucwSnakesAndLaddersEntry.SuspendLayout();
        this.gbCheckForUpdate.SuspendLayout();
        this.SuspendLayout();
        // 
        // gbTime
        // 
        this.gbTime.Controls.Add(this.lblShowTimesIn24HourFormat);
        this.gbTime.Controls.Add(this.cbShowTimesIn24HourFormat);
        this.gbTime.Controls.Add(this.lblTimesExplanation);
        this.gbTime.Controls.Add(this.lblCurrentUtc);
        this.gbTime.Controls.Add(this.lblCurrentLocalTime);
        this.gbTime.Controls.Add(this.rbTimesLocalTime);
        this.gbTime.Controls.Add(this.rbTimesUtc);
        this.gbTime.Location = new System.Drawing.Point(12, 12);
        this.gbTime.Name = "gbTime";
        this.gbTime.Size = new System.Drawing.Size(508, 122);
        this.gbTime.TabIndex = 0;
        this.gbTime.TabStop = false;
        this.gbTime.Text = "Dates and Times";
        // 
        // lblShowTimesIn24HourFormat
        // 
        this.lblShowTimesIn24HourFormat.AutoSize = true;
        this.lblShowTimesIn24HourFormat.Location = new System.Drawing.Point(204, 101);
        this.lblShowTimesIn24HourFormat.Name = "lblShowTimesIn24HourFormat";
        this.lblShowTimesIn24HourFormat.Size = new System.Drawing.Size(34, 13);
        this.lblShowTimesIn24HourFormat.TabIndex = 7;
        this.lblShowTimesIn24HourFormat.Text = "00:00";
        this.toolTip.SetToolTip(this.lblShowTimesIn24HourFormat, "This time format will be shown in QSO lists.");
        // 
        // cbShowTimesIn24HourFormat
        // 
        this.cbShowTimesIn24HourFormat.AutoSize = true;
        this.cbShowTimesIn24HourFormat.Location = new System.Drawing.Point(9, 100);
        this.cbShowTimesIn24HourFormat.Name = "cbShowTimesIn24HourFormat";
        this.cbShowTimesIn24HourFormat.Size = new System.Drawing.Size(191, 17);
        this.cbShowTimesIn24HourFormat.TabIndex = 6;
        this.cbShowTimesIn24HourFormat.Text = "Show QSO times in 24- hour format";
        this.toolTip.SetToolTip(this.cbShowTimesIn24HourFormat, "If set (recommended), times in QSO lists will be always be displayed in 24 hour f" +
                "ormat.\r\nOtherwise a 12 hour format followed by \'a\' (AM) or \'p\' (PM) will be use" +
                "d.");
        this.cbShowTimesIn24HourFormat.UseVisualStyleBackColor = true;
        this.cbShowTimesIn24HourFormat.CheckedChanged += new System.EventHandler(this.cbShowTimesIn24HourFormat_CheckedChanged);
        // 
        // lblTimesExplanation
        // 
        this.lblTimesExplanation.Location = new System.Drawing.Point(6, 16);
        this.lblTimesExplanation.Name = "lblTimesExplanation";
        this.lblTimesExplanation.Size = new System.Drawing.Size(487, 39);
        this.lblTimesExplanation.TabIndex = 0;
        this.lblTimesExplanation.Text = "When you view or type in dates and times, they can be in Local Time or UTC.\r\nBoth" +
            " rely on your computer being set up correctly - have a look at the clocks below" +
            " to see if it\'s correct.";
        // 
        // lblCurrentUtc
        // 
        this.lblCurrentUtc.AutoSize = true;
        this.lblCurrentUtc.Location = new System.Drawing.Point(144, 60);
        this.lblCurrentUtc.Name = "lblCurrentUtc";
        this.lblCurrentUtc.Size = new System.Drawing.Size(49, 13);
        this.lblCurrentUtc.TabIndex = 3;
        this.lblCurrentUtc.Text = "00:00:00";
        this.toolTip.SetToolTip(this.lblCurrentUtc, "This is the the time your computer is reporting as UTC.");
        // 
        // lblCurrentLocalTime
        // 
        this.lblCurrentLocalTime.AutoSize = true;
        this.lblCurrentLocalTime.Location = new System.Drawing.Point(144, 77);
        this.lblCurrentLocalTime.Name = "lblCurrentLocalTime";
        this.lblCurrentLocalTime.Size = new System.Drawing.Size(49, 13);
        this.lblCurrentLocalTime.TabIndex = 4;
        this.lblCurrentLocalTime.Text = "00:00:00";
        this.toolTip.SetToolTip(this.lblCurrentLocalTime, "This is the the time your computer is reporting as Local Time.");
        // 
        // rbTimesLocalTime
        // 
        this.rbTimesLocalTime.AutoSize = true;
        this.rbTimesLocalTime.Location = new System.Drawing.Point(9, 75);
        this.rbTimesLocalTime.Name = "rbTimesLocalTime";
        this.rbTimesLocalTime.Size = new System.Drawing.Size(77, 17);
        this.rbTimesLocalTime.TabIndex = 2;
        this.rbTimesLocalTime.Text = "Local Time";
        this.toolTip.SetToolTip(this.rbTimesLocalTime, "Dates and times will be in your Local Time when they are displayed or typed in.");
        this.rbTimesLocalTime.UseVisualStyleBackColor = true;
        // 
        // rbTimesUtc
        // 
        this.rbTimesUtc.AutoSize = true;
        this.rbTimesUtc.Checked = true;
        this.rbTimesUtc.Location = new System.Drawing.Point(9, 58);
        this.rbTimesUtc.Name = "rbTimesUtc";
        this.rbTimesUtc.Size = new System.Drawing.Size(123, 17);
        this.rbTimesUtc.TabIndex = 1;
        this.rbTimesUtc.TabStop = true;
        this.rbTimesUtc.Text = "UTC (recommended)";
        this.toolTip.SetToolTip(this.rbTimesUtc, "Dates and times will be UTC when they are displayed or typed in.");
        this.rbTimesUtc.UseVisualStyleBackColor = true;
        this.rbTimesUtc.CheckedChanged += new System.EventHandler(this.rbTimes_CheckedChanged);
        // 
        // tmrClock
        // 
        this.tmrClock.Interval = 1000;
        this.tmrClock.Tick += new System.EventHandler(this.tmrClock_Tick);
        // 
        // toolTip
        // 
        this.toolTip.AutoPopDelay = 10000;
        this.toolTip.InitialDelay = 500;
        this.toolTip.ReshowDelay = 100;
        // 
        // btnRestoreLayout
        // 
        this.btnRestoreLayout.Location = new System.Drawing.Point(9, 46);
        this.btnRestoreLayout.Name = "btnRestoreLayout";
        this.btnRestoreLayout.Size = new System.Drawing.Size(109, 23);
        this.btnRestoreLayout.TabIndex = 1;
        this.btnRestoreLayout.Text = "Reset Layout";
        this.toolTip.SetToolTip(this.btnRestoreLayout, "Reset the size and positions of windows and the widths and postions of columns\r\nb" +
                "ack to the the values they had when the program was first installed.");
        this.btnRestoreLayout.UseVisualStyleBackColor = true;
        this.btnRestoreLayout.Click += new System.EventHandler(this.btnRestoreLayout_Click);
        // 
        // cbAllow30mFrequenciesBelow10x1MHz
        // 
        this.cbAllow30mFrequenciesBelow10x1MHz.AutoSize = true;
        this.cbAllow30mFrequenciesBelow10x1MHz.Location = new System.Drawing.Point(7, 23);
        this.cbAllow30mFrequenciesBelow10x1MHz.Name = "cbAllow30mFrequenciesBelow10x1MHz";
        this.cbAllow30mFrequenciesBelow10x1MHz.Size = new System.Drawing.Size(212, 17);
        this.cbAllow30mFrequenciesBelow10x1MHz.TabIndex = 0;
        this.cbAllow30mFrequenciesBelow10x1MHz.Text = "Allow 30m frequencies below 10.1 MHz";
        this.toolTip.SetToolTip(this.cbAllow30mFrequenciesBelow10x1MHz, "If set, frequencies between 10.000000 and 10.099999 MHz will be treated as being" +
                " 10.100000 MHz.");
        this.cbAllow30mFrequenciesBelow10x1MHz.UseVisualStyleBackColor = true;
        this.cbAllow30mFrequenciesBelow10x1MHz.CheckedChanged += new System.EventHandler(this.Allow30mFrequenciesBelow10x1MHz_CheckedChanged);
        // 
        // cbPromptForEucwSnakesAndLaddersEntry
        // 
        this.cbPromptForEucwSnakesAndLaddersEntry.AutoSize = true;
        this.cbPromptForEucwSnakesAndLaddersEntry.Checked = true;
        this.cbPromptForEucwSnakesAndLaddersEntry.CheckState = System.Windows.Forms.CheckState.Checked;
        this.cbPromptForEucwSnakesAndLaddersEntry.Location = new System.Drawing.Point(7, 23);
        this.cbPromptForEucwSnakesAndLaddersEntry.Name = "cbPromptForEucwSnakesAndLaddersEntry";
        this.cbPromptForEucwSnakesAndLaddersEntry.Size = new System.Drawing.Size(368, 17);
        this.cbPromptForEucwSnakesAndLaddersEntry.TabIndex = 0;
        this.cbPromptForEucwSnakesAndLaddersEntry.Text = "Ask if a Snakes && Ladders entry should be submitted after a Ladder entry";
        this.toolTip.SetToolTip(this.cbPromptForEucwSnakesAndLaddersEntry, "After submitting a FISTS Ladder entry, the program can ask if an EuCW Snakes & La" +
                "dders activity\r\nis to be submitted; QSOs in the Ladder are also valid for Snakes" +
                " & Ladders.");
        this.cbPromptForEucwSnakesAndLaddersEntry.UseVisualStyleBackColor = true;
        this.cbPromptForEucwSnakesAndLaddersEntry.CheckedChanged += new System.EventHandler(this.cbPromptForEucwSnakesAndLaddersEntry_CheckedChanged);
        // 
        // cbCheckFistsMemberListAge
        // 
        this.cbCheckFistsMemberListAge.AutoSize = true;
        this.cbCheckFistsMemberListAge.Location = new System.Drawing.Point(7, 23);
        this.cbCheckFistsMemberListAge.Name = "cbCheckFistsMemberListAge";
        this.cbCheckFistsMemberListAge.Size = new System.Drawing.Size(280, 17);
        this.cbCheckFistsMemberListAge.TabIndex = 0;
        this.cbCheckFistsMemberListAge.Text = "Check whether FISTS member list is over 2 weeks old";
        this.toolTip.SetToolTip(this.cbCheckFistsMemberListAge, "If set, frequencies between 10.000000 and 10.099999 MHz will be treated as being" +
                " 10.100000 MHz.");
        this.cbCheckFistsMemberListAge.UseVisualStyleBackColor = true;
        this.cbCheckFistsMemberListAge.CheckedChanged += new System.EventHandler(this.cbCheckFistsMemberListAge_CheckedChanged);
        // 
        // btnCheckForUpdate
        // 
        this.btnCheckForUpdate.Location = new System.Drawing.Point(9, 49);
        this.btnCheckForUpdate.Name = "btnCheckForUpdate";
        this.btnCheckForUpdate.Size = new System.Drawing.Size(109, 23);
        this.btnCheckForUpdate.TabIndex = 4;
        this.btnCheckForUpdate.Text = "Check Now";
        this.toolTip.SetToolTip(this.btnCheckForUpdate, "Show details of a new version of FISTS Log Converter if one is available.");
        this.btnCheckForUpdate.UseVisualStyleBackColor = true;
        this.btnCheckForUpdate.Click += new System.EventHandler(this.btnCheckForUpdate_Click);
        // 
        // llblNewVersionAvailable
        // 
        this.llblNewVersionAvailable.AutoSize = true;
        this.llblNewVersionAvailable.LinkArea = new System.Windows.Forms.LinkArea(54, 23);
        this.llblNewVersionAvailable.Location = new System.Drawing.Point(124, 55);
        this.llblNewVersionAvailable.Name = "llblNewVersionAvailable";
        this.llblNewVersionAvailable.Size = new System.Drawing.Size(378, 17);
        this.llblNewVersionAvailable.TabIndex = 5;
        this.llblNewVersionAvailable.TabStop = true;
        this.llblNewVersionAvailable.Text = "New version 0.0.0 released yyyy/mm/dd is available at https://cwc.example/flc";
        this.toolTip.SetToolTip(this.llblNewVersionAvailable, "Click/tap to open the link in a browser window.");
        this.llblNewVersionAvailable.UseCompatibleTextRendering = true;
        this.llblNewVersionAvailable.Visible = false;
        this.llblNewVersionAvailable.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llblNewVersionAvailable_LinkClicked);
        // 
        // cbFistsAwardsUpdates
        // 
        this.cbFistsAwardsUpdates.AutoSize = true;
        this.cbFistsAwardsUpdates.Location = new System.Drawing.Point(388, 25);
        this.cbFistsAwardsUpdates.Name = "cbFistsAwardsUpdates";
        this.cbFistsAwardsUpdates.Size = new System.Drawing.Size(94, 17);
        this.cbFistsAwardsUpdates.TabIndex = 3;
        this.cbFistsAwardsUpdates.Text = "FISTS Awards";
        this.toolTip.SetToolTip(this.cbFistsAwardsUpdates, "Show the New Version window if a new version of the program includes changes to " +
                "FISTS CW Club awards.");
        this.cbFistsAwardsUpdates.UseVisualStyleBackColor = true;
        this.cbFistsAwardsUpdates.CheckedChanged += new System.EventHandler(this.cbUpdates_CheckedChanged);
        // 
        // cbFistsActivitiesUpdates
        // 
        this.cbFistsActivitiesUpdates.AutoSize = true;
        this.cbFistsActivitiesUpdates.Location = new System.Drawing.Point(259, 25);
        this.cbFistsActivitiesUpdates.Name = "cbFistsActivitiesUpdates";
        this.cbFistsActivitiesUpdates.Size = new System.Drawing.Size(101, 17);
        this.cbFistsActivitiesUpdates.TabIndex = 2;
        this.cbFistsActivitiesUpdates.Text = "FISTS Activities";
        this.toolTip.SetToolTip(this.cbFistsActivitiesUpdates, "Show the New Version window if a new version of the program includes changes to " +
                "FISTS CW Club activities.\r\n");
        this.cbFistsActivitiesUpdates.UseVisualStyleBackColor = true;
        this.cbFistsActivitiesUpdates.CheckedChanged += new System.EventHandler(this.cbUpdates_CheckedChanged);
        // 
        // lblNotifyTypes
        // 
        this.lblNotifyTypes.AutoSize = true;
        this.lblNotifyTypes.Location = new System.Drawing.Point(11, 26);
        this.lblNotifyTypes.Name = "lblNotifyTypes";
        this.lblNotifyTypes.Size = new System.Drawing.Size(112, 13);
        this.lblNotifyTypes.TabIndex = 0;
        this.lblNotifyTypes.Text = "Only show updates to:";
        this.toolTip.SetToolTip(this.lblNotifyTypes, "Only show the New Version window if a new version includes updates to the selecte" +
                "d features.");
        // 
        // cbEucwActivitiesUpdates
        // 
        this.cbEucwActivitiesUpdates.AutoSize = true;
        this.cbEucwActivitiesUpdates.Location = new System.Drawing.Point(129, 25);
        this.cbEucwActivitiesUpdates.Name = "cbEucwActivitiesUpdates";
        this.cbEucwActivitiesUpdates.Size = new System.Drawing.Size(102, 17);
        this.cbEucwActivitiesUpdates.TabIndex = 1;
        this.cbEucwActivitiesUpdates.Text = "EuCW Activities";
        this.toolTip.SetToolTip(this.cbEucwActivitiesUpdates, "Show the New Version this window if a new version of the program includes change" +
                "s to EuCW activities.");
        this.cbEucwActivitiesUpdates.UseVisualStyleBackColor = true;
        this.cbEucwActivitiesUpdates.CheckedChanged += new System.EventHandler(this.cbUpdates_CheckedChanged);
        // 
        // gbLayout
        // 
        this.gbLayout.Controls.Add(this.gbCheckFistsMemberListAge);
        this.gbLayout.Controls.Add(this.lblLayout);
        this.gbLayout.Controls.Add(this.btnRestoreLayout);
        this.gbLayout.Location = new System.Drawing.Point(12, 141);
        this.gbLayout.Name = "gbLayout";
        this.gbLayout.Size = new System.Drawing.Size(508, 75);
        this.gbLayout.TabIndex = 1;
        this.gbLayout.TabStop = false;
        this.gbLayout.Text = "Layout";
        // 
        // gbCheckFistsMemberListAge
        // 
        this.gbCheckFistsMemberListAge.Controls.Add(this.cbCheckFistsMemberListAge);
        this.gbCheckFistsMemberListAge.Location = new System.Drawing.Point(411, 14);
        this.gbCheckFistsMemberListAge.Name = "gbCheckFistsMemberListAge";
        this.gbCheckFistsMemberListAge.Size = new System.Drawing.Size(508, 55);
        this.gbCheckFistsMemberListAge.TabIndex = 4;
        this.gbCheckFistsMemberListAge.TabStop = false;
        this.gbCheckFistsMemberListAge.Text = "Check FISTS Member List Age";
        this.gbCheckFistsMemberListAge.Visible = false;
        // 
        // lblLayout
        // 
        this.lblLayout.AutoSize = true;
        this.lblLayout.Location = new System.Drawing.Point(6, 16);
        this.lblLayout.Name = "lblLayout";
        this.lblLayout.Size = new System.Drawing.Size(355, 26);
        this.lblLayout.TabIndex = 0;
        this.lblLayout.Text = "Click the Reset Layout button to set the size and position of windows\r\nand the wi" +
            "dth and positions of columns in lists back to their default values.";
        // 
        // gbChecks
        // 
        this.gbChecks.Controls.Add(this.cbAllow30mFrequenciesBelow10x1MHz);
        this.gbChecks.Location = new System.Drawing.Point(12, 284);
        this.gbChecks.Name = "gbChecks";
        this.gbChecks.Size = new System.Drawing.Size(508, 55);
        this.gbChecks.TabIndex = 3;
        this.gbChecks.TabStop = false;
        this.gbChecks.Text = "30m Frequencies";
        // 
        // gbPromptForEucwSnakesAndLaddersEntry
        // 
        this.gbPromptForEucwSnakesAndLaddersEntry.Controls.Add(this.cbPromptForEucwSnakesAndLaddersEntry);
        this.gbPromptForEucwSnakesAndLaddersEntry.Location = new System.Drawing.Point(12, 222);
        this.gbPromptForEucwSnakesAndLaddersEntry.Name = "gbPromptForEucwSnakesAndLaddersEntry";
        this.gbPromptForEucwSnakesAndLaddersEntry.Size = new System.Drawing.Size(508, 55);
        this.gbPromptForEucwSnakesAndLaddersEntry.TabIndex = 2;
        this.gbPromptForEucwSnakesAndLaddersEntry.TabStop = false;
        this.gbPromptForEucwSnakesAndLaddersEntry.Text = "EuCW Snakes && Ladders";
        // 
        // gbCheckForUpdate
        // 
        this.gbCheckForUpdate.Controls.Add(this.cbFistsAwardsUpdates);
        this.gbCheckForUpdate.Controls.Add(this.cbFistsActivitiesUpdates);
        this.gbCheckForUpdate.Controls.Add(this.lblNotifyTypes);
        this.gbCheckForUpdate.Controls.Add(this.cbEucwActivitiesUpdates);
        this.gbCheckForUpdate.Controls.Add(this.lblNoNewVersionAvailable);
        this.gbCheckForUpdate.Controls.Add(this.llblNewVersionAvailable);
        this.gbCheckForUpdate.Controls.Add(this.btnCheckForUpdate);
        this.gbCheckForUpdate.Location = new System.Drawing.Point(12, 345);
        this.gbCheckForUpdate.Name = "gbCheckForUpdate";
        this.gbCheckForUpdate.Size = new System.Drawing.Size(508, 81);
        this.gbCheckForUpdate.TabIndex = 6;
        this.gbCheckForUpdate.TabStop = false;
        this.gbCheckForUpdate.Text = "Program Updates";
        // 
        // lblNoNewVersionAvailable
        // 
        this.lblNoNewVersionAvailable.AutoSize = true;
        this.lblNoNewVersionAvailable.Location = new System.Drawing.Point(344, 54);
        this.lblNoNewVersionAvailable.Name = "lblNoNewVersionAvailable";
        this.lblNoNewVersionAvailable.Size = new System.Drawing.Size(334, 13);
        this.lblNoNewVersionAvailable.TabIndex = 6;
        this.lblNoNewVersionAvailable.Text = "No new version available that includes updates to the above features";
        this.lblNoNewVersionAvailable.Visible = false;
        // 
        // UserSettingsGeneral
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.gbCheckForUpdate);
        this.Controls.Add(this.gbPromptForEucwSnakesAndLaddersEntry);
        this.Controls.Add(this.gbChecks);
        this.Controls.Add(this.gbLayout);
        this.Controls.Add(this.gbTime);
        this.Margin = new System.Windows.Forms.Padding(0);
        this.Name = "UserSettingsGeneral";
        this.Size = new System.Drawing.Size(535, 580);
        this.Load += new System.EventHandler(this.UserSettingsGeneral_Load);
        this.gbTime.ResumeLayout(false);
        this.gbTime.PerformLayout();
        this.gbLayout.ResumeLayout(false);
        this.gbLayout.PerformLayout();
        this.gbCheckFistsMemberListAge.ResumeLayout(false);
        this.gbCheckFistsMemberListAge.PerformLayout();
        this.gbChecks.ResumeLayout(false);
        this.gbChecks.PerformLayout();
        this.gbPromptForEucwSnakesAndLaddersEntry.ResumeLayout(false);
        this.gbPromptForEucwSnakesAndLaddersEntry.PerformLayout();
        this.gbCheckForUpdate.ResumeLayout(false);
        this.gbCheckForUpdate.PerformLayout();
        this.ResumeLayout(false);

    }

    #endregion
}
}

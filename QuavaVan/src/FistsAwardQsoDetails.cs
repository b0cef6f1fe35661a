/*
 * Shows one award QSO read-only. Load sets the labels and the height and picks which extra-fields
 * group to show from saved settings; then loadQso splits the QSO comment into its parameters and
 * fills every box. The FISTS and My Station groups share one spot on the form, and
 * rbShowFields_CheckedChanged swaps between them; FormClosed saves the choice for next time. The
 * lookup button checks the displayed callsign against the FISTS member list and reports the result
 * in a message box. The award and QSO given to the three-argument constructor are read throughout,
 * so that is the constructor that makes a working form.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace QuavaVan
{
  /// <summary>
  /// This is a read-only view of one QSO in an award claim; nothing here is written back to the
  /// QSO.
  /// </summary>
  public class FistsAwardQsoDetails : System.Windows.Forms.Form
  {
    /// <summary>
    /// Taken from the shared Default in the constructor. Load reads the saved field group from it,
    /// and FormClosed writes the group back and saves.
    /// </summary>
    QuavaVan.FistsAwards.FistsAwardQsoDetailsSettings
      fistsAwardQsoDetailsSettings;

    private System.Windows.Forms.Label lblCall;
    private System.Windows.Forms.TextBox txtCall;
    private System.Windows.Forms.Label lblStart;
    private System.Windows.Forms.TextBox txtName;
    private System.Windows.Forms.Label lblEnd;
    private System.Windows.Forms.TextBox txtFistsMemberNo;
    private System.Windows.Forms.Label lblName;
    private System.Windows.Forms.Label lblFistsMemberNo;
    private System.Windows.Forms.Label lblBand;
    private System.Windows.Forms.Label lblMode;
    private System.Windows.Forms.Label lblFistsCcNo;
    private System.Windows.Forms.TextBox txtFistsCcNo;
    private System.Windows.Forms.TextBox txtAreaCode;
    private System.Windows.Forms.Label lblAreaCode;
    private System.Windows.Forms.Label lblCountry;
    private System.Windows.Forms.Button btnClose;
    private System.Windows.Forms.Button btnHelp;
    private System.Windows.Forms.ToolTip toolTip;
    private System.Windows.Forms.HelpProvider helpProvider;
    private System.Windows.Forms.Label lblComment;
    private System.Windows.Forms.TextBox txtComment;
    private System.Windows.Forms.Label lblDxcc;
    private System.Windows.Forms.TextBox txtRxPwr;
    private System.Windows.Forms.Label lblTxPwr;
    private System.Windows.Forms.TextBox txtTxPwr;
    private System.Windows.Forms.Label lblRxPwr;
    private System.Windows.Forms.TextBox txtDxcc;
    private System.Windows.Forms.RadioButton rbShowFieldsMyStation;
    private System.Windows.Forms.RadioButton rbShowFieldsFists;
    private System.Windows.Forms.GroupBox grpFieldsStation;
    private System.Windows.Forms.GroupBox grpFieldsFists;
    private System.Windows.Forms.Label lblStationCallsign;
    private System.Windows.Forms.TextBox txtStationCallsign;
    private System.Windows.Forms.Label lblOperator;
    private System.Windows.Forms.Label lblOwnerCallsign;
    private System.Windows.Forms.TextBox txtOperator;
    private System.Windows.Forms.TextBox txtOwnerCallsign;
    private System.Windows.Forms.TextBox txtMyDxcc;
    private System.Windows.Forms.Label lblMyDxcc;
    private System.Windows.Forms.Label lblMyCountry;
    private System.Windows.Forms.GroupBox grpShowFields;
    private System.Windows.Forms.TextBox txtDuration;
    private System.Windows.Forms.Label lblDuration;
    private System.Windows.Forms.Button btnLookupFistsMemberNo;
    private System.Windows.Forms.Label lblState;
    private System.Windows.Forms.Label lblFistsActivitiesInclusion;
    private System.Windows.Forms.Label lblFistsAwardsInclusion;
    private System.Windows.Forms.TextBox txtStartTime;
    private System.Windows.Forms.TextBox txtEndTime;
    private System.Windows.Forms.TextBox txtState;
    private System.Windows.Forms.TextBox txtCountry;
    private System.Windows.Forms.TextBox txtMode;
    private System.Windows.Forms.TextBox txtBand;

    /// <summary>
    /// FormClosed saves this to settings as an int, so the member order fixes the saved meaning.
    /// Reordering would remap choices already saved.
    /// </summary>
    private enum AdditionalFieldsTabId : int
    {
      Fists,
      MyStation,
      /// <summary>
      /// Load treats a stored value of this as Fists, and FormClosed writes only MyStation or
      /// Fists.
      /// </summary>
      RsgbVhfContests
    }
    private System.Windows.Forms.TextBox txtFistsActivitiesInclusion;
    private System.Windows.Forms.TextBox txtFistsAwardsInclusion;
    private System.Windows.Forms.TextBox txtMyCountry;
    private System.Windows.Forms.TextBox txtPoints;
    private System.Windows.Forms.Label lblPoints;
    private System.Windows.Forms.TextBox txtAlphaNumeric;
    private System.Windows.Forms.Label lblAlphaNumeric;
    private System.Windows.Forms.TextBox txtPrefix;
    private System.Windows.Forms.Label lblPrefix;
    private System.Windows.Forms.Label lblQth;
    private System.Windows.Forms.TextBox txtQth;
    /// <summary>
    /// Pairs an inclusion value with its display text.
    /// </summary>
    private class InclusionItem
    {
      public Utilities.QsoInclusion Id;
      public string Text;
      public InclusionItem(Utilities.QsoInclusion id, string text)
      {
        Id = id;
        Text = text;
      }
      /// <summary>
      /// Returns the text, so the item shows as its label wherever it is displayed as a string.
      /// </summary>
      public override string ToString()
      {
        return Text;
      }
    }

    /// <summary>
    /// Only the Text of the include and exclude items is used, in the two inclusion boxes.
    /// </summary>
    private InclusionItem inclusionItemInclude = new InclusionItem(
      Utilities.QsoInclusion.Include, "Claim QSO");
    private InclusionItem inclusionItemNoPoints = new InclusionItem(
      Utilities.QsoInclusion.NoPoints, "Claim QSO - 0 Points");
    private InclusionItem inclusionItemExclude = new InclusionItem(
      Utilities.QsoInclusion.Exclude, "Don't claim QSO");

    /// <summary>
    /// enableControls needs this to be true, as well as a non-empty call box, to turn the lookup
    /// button on.
    /// </summary>
    bool idle = true;

    /// <summary>
    /// Used only by the callsign fill-down in loadQso, when the owner, station and operator boxes
    /// are all blank.
    /// </summary>
    Callsign entrantCallsign = null;
    FistsAward award = null;
    FistsAwardQso qso = null;

    private System.ComponentModel.IContainer components = null;


    /// <summary>
    /// Builds the controls only. The QSO, award and settings stay null until the other constructor
    /// chains here and sets them.
    /// </summary>
    internal FistsAwardQsoDetails()
    {
      InitializeComponent();
    }

    /// <summary>
    /// qso and award must not be null, because Load reads both. entrantCallsign is read only when
    /// the owner, station and operator callsigns are all blank.
    /// </summary>
    internal FistsAwardQsoDetails(Callsign entrantCallsign, FistsAward award,
      FistsAwardQso qso)
      : this()
    {
      this.entrantCallsign = entrantCallsign;
      this.qso = qso;
      this.award = award;

      this.fistsAwardQsoDetailsSettings =
        QuavaVan.FistsAwards.FistsAwardQsoDetailsSettings.Default;
    }
    
    private void setDtpStartTimeUtc(DateTime value)
    {
      // Convert the UTC time to local.
      DateTime localTime = Utilities.DisplayUtc ? value : value.ToLocalTime();

      // The time comes first in 24-hour form, then four spaces, then year/month/day.
      this.txtStartTime.Text = localTime.ToString("HH:mm:ss    yyyy/MM/dd");
      // This appends to the title, so it must run once per dialog. A second call would add another
      // " : title : call date" suffix.
      this.Text = this.Text + " : " + this.award.Title + " : " +
        this.qso.Callsign?.ToString() + " " +
        localTime.ToString("dd MMM yyyy  HH:mm");
    }

    private void setDtpEndTimeUtc(DateTime value)
    {
      // Convert the UTC time to local.
      DateTime localTime = Utilities.DisplayUtc ? value : value.ToLocalTime();

      // Only the time is shown here, because the date appears once, in the start box.
      this.txtEndTime.Text = localTime.ToString("HH:mm:ss");
    }

    private void FistsAwardQsoDetails_Load(object sender, System.EventArgs e)
    {
      try
      {
        // Catches a form built through the parameterless constructor, in debug builds.
        System.Diagnostics.Debug.Assert(
          this.fistsAwardQsoDetailsSettings != null);

        // Used later by the Help button, together with the topic keyword the designer sets.
        this.helpProvider.HelpNamespace = Utilities.HelpPath;
        // The designer form is taller, with the My Station group parked below the buttons at top
        // 475. Cutting the height to 45 px under Close (446 + 23 + 45 = 514) hides that spot, so
        // the group only appears once it is moved onto the FISTS group's place.
        this.Height = btnClose.Top + btnClose.Height + 45;

        // These labels must match the conversion used by setDtpStartTimeUtc and setDtpEndTimeUtc.
        this.lblStart.Text = Utilities.DisplayUtc ? "Start (UTC):" : "Start (Local):";
        this.lblEnd.Text = Utilities.DisplayUtc ? "End (UTC):" : "End (Local):";

        // Any stored value other than MyStation, including RsgbVhfContests or an unknown number,
        // shows the FISTS fields.
        switch ((AdditionalFieldsTabId)this.fistsAwardQsoDetailsSettings.LastAdditionalFields)
        {
          case AdditionalFieldsTabId.MyStation:
            // Checking this raises rbShowFields_CheckedChanged, which moves and shows the station
            // group. The FISTS button is already checked by the designer, so the default path
            // raises no event and relies on the designer layout.
            this.rbShowFieldsMyStation.Checked = true;
            break;

          case AdditionalFieldsTabId.Fists:
          default:
            this.rbShowFieldsFists.Checked = true;
            break;
        }

        // enableControls runs after loadQso because it reads the call box that loadQso fills.
        loadQso();
        enableControls();
      }
      catch (Exception ex)
      {
        // Any failure while filling is logged, and the dialog still opens with the fields set so
        // far.
        Logger.Log2Box(ex);
      }
    }

    private void loadQso()
    {
      // Get the Member, CC & Points individually to
      // make it unnecessary to parse the comment again
      // to get those fields, just adjust the comment.

      int memberNo;
      int ccNo;
      double power;
      string areaCode;
      string fistsCountry;
      string state;
      int points;
      Utilities.QsoInclusion fistsAwardsInclusion;
      Utilities.QsoInclusion fistsActivitiesInclusion;
      Utilities.QsoInclusion rsgbVhfContestInclusion;

      // Returns the comment with its embedded parameters removed, and hands back the member, CC,
      // power, area code, state, points and inclusion values. The QSO's own member, CC and receive
      // power are passed in alongside.
      string comment = Utilities.ExtractAndRemoveParametersFromComment(
        this.qso.Comment, this.qso.MemberNo, this.qso.CcNo, this.qso.RxPower, 0,
        out memberNo, out ccNo, out power, out areaCode,
        out fistsCountry, out state, out points,
        out fistsAwardsInclusion, out fistsActivitiesInclusion,
        out rsgbVhfContestInclusion);

      setDtpStartTimeUtc(this.qso.StartTime);
      setDtpEndTimeUtc(this.qso.EndTime);
      setTxtDuration();
      txtCall.Text = this.qso.Callsign.ToString();
      txtName.Text = this.qso.Name;
      txtQth.Text = this.qso.Qth;
      txtState.Text = this.qso.State;

      string countryName = string.Empty;
      int dxcc = this.qso.Dxcc;

      // A negative DXCC means no country. The lookup can also return a negative number, and then
      // Country and DXCC stay empty.
      if (dxcc >= 0)
      {
        // The lookup both finds the country name and returns the number that is shown, which
        // replaces the QSO's own value.
        dxcc = CountryList.GetCountryList(CountryList.ListType.Cl2b, true).GetDxccCountryByNumber(dxcc, out countryName);

        if (dxcc >= 0)
        {
          txtCountry.Text = countryName;
          txtDxcc.Text = dxcc.ToString();
        }
      }

      // Remove any double spaces.

      while (comment.Contains("  "))
      {
        // For example, three spaces become two on the first pass and one on the second, so the
        // loop repeats until no pair is left.
        comment = comment.Replace("  ", " ");
      }

      txtComment.Text = comment.Trim();

      // Short comments keep the designer tooltip. Longer ones get the full text as their tooltip,
      // since the box may cut them off.
      if (this.txtComment.Text.Length > 20)
      {
        // Replaces the designer's generic tooltip for this box.
        this.toolTip.SetToolTip(this.txtComment, this.txtComment.Text);
      }

      // The mode is always shown as CW, whatever the QSO holds.
      this.txtMode.Text = "CW";
      // Shown in lower case, so 20M appears as 20m.
      this.txtBand.Text = this.qso.Band.ToLower();

      // The power taken from the comment wins, and the QSO's RxPower is the fallback. The box
      // stays empty when neither is above zero.
      double rxPower = power;

      // For example, a comment giving 0 with a QSO holding 5 shows 5.
      if (rxPower <= 0)
      {
        rxPower = this.qso.RxPower;
      }

      if (rxPower > 0)
      {
        txtRxPwr.Text = rxPower.ToString();
      }

      if (power > 0)
      {
        txtRxPwr.Text = power.ToString();
      }
              
      // A member or CC number of zero or less leaves its box empty.
      if (memberNo > 0)
      {
        txtFistsMemberNo.Text = memberNo.ToString();
      }

      if (ccNo > 0)
      {
        txtFistsCcNo.Text = ccNo.ToString();
      }

      // An area code is shown only when it passes IsValidAreaCode.
      if (areaCode.Length > 0 && Utilities.IsValidAreaCode(areaCode))
      {
        txtAreaCode.Text = areaCode.ToString();
      }

      // Only Exclude shows as "Don't claim QSO"; every other value, NoPoints included, shows
      // "Claim QSO".
      switch (fistsAwardsInclusion)
      {
        default:

          this.txtFistsAwardsInclusion.Text = inclusionItemInclude.Text;
          break;

        case Utilities.QsoInclusion.Exclude:

          this.txtFistsAwardsInclusion.Text = inclusionItemExclude.Text;
          break;
      }

      switch (fistsActivitiesInclusion)
      {
        default:

          this.txtFistsActivitiesInclusion.Text = inclusionItemInclude.Text;
          break;

        case Utilities.QsoInclusion.Exclude:

          this.txtFistsActivitiesInclusion.Text = inclusionItemExclude.Text;
          break;
      }

      // The alpha-numeric code and prefix come from the callsign object, not from the comment.
      this.txtAlphaNumeric.Text = this.qso.Callsign.NightmareKey;
      this.txtPrefix.Text = this.qso.Callsign.Prefix;
      // Points are shown as the QSO holds them, not the points value taken from the comment.
      this.txtPoints.Text = this.qso.Points.ToString();
      this.txtStationCallsign.Text = this.qso.StationCallsign;
      this.txtOwnerCallsign.Text = this.qso.OwnerCallsign;
      this.txtOperator.Text = this.qso.OperatorCallsign;

      // Blanks are filled down a chain: the operator falls back to the entrant's callsign, the
      // station to the operator, and the owner to the station. This acts only when the owner is
      // empty. For example, an empty owner with a station callsign set takes the station callsign,
      // and the operator is left as logged.
      if (this.txtOwnerCallsign.Text.Length == 0)
      {
        if (this.txtStationCallsign.Text.Length == 0)
        {
          if (this.txtOperator.Text.Length == 0)
          {
            this.txtOperator.Text = this.entrantCallsign.ToString();
          }

          this.txtStationCallsign.Text = this.txtOperator.Text;
        }

        this.txtOwnerCallsign.Text = this.txtStationCallsign.Text;
      }

      // The country is worked out from my callsign as at the QSO start, because the lookup takes a
      // date.
      int myDxcc = this.qso.MyCallsign.GetDxcc(this.qso.StartTime);
      string myCountryName;

      if (myDxcc >= 0)
      {
        // Same two-step lookup as the worked station's country. A negative result at either step
        // leaves both boxes empty.
        myDxcc = CountryList.GetCountryList(CountryList.ListType.Cl2b, true).GetDxccCountryByNumber(myDxcc, out myCountryName);

        if (myDxcc >= 0)
        {
          txtMyCountry.Text = myCountryName;
          txtMyDxcc.Text = myDxcc.ToString();
        }
      }

      // If there is Tx Power recorded for the QSO show it
      // in the MyStation Tab rather than adding it to the comments.

      double txPower = this.qso.TxPower;

      // Zero or negative transmit power leaves the box empty.
      if (txPower > 0)
      {
        txtTxPwr.Text = txPower.ToString();
      }

      // Remove any double spaces.

      while (comment.Contains("  "))
      {
        comment = comment.Replace("  ", " ");
      }

      txtComment.Text = comment.Trim();
    }

    private void btnClose_Click(object sender, System.EventArgs e)
    {
      try
      {
        // btnClose is also the form's CancelButton, so pressing Escape reaches this handler too.
        Close();
      }
      catch (Exception ex)
      {
        Logger.Log2Box(ex);
      }
    }

    private void btnHelp_Click(object sender, System.EventArgs e)
    {
      try
      {
        // Opens the help file set in Load at the topic keyword and navigator that the designer
        // gives the form.
        Help.ShowHelp(this, this.helpProvider.HelpNamespace,
          this.helpProvider.GetHelpNavigator(this),
          this.helpProvider.GetHelpKeyword(this));
      }
      catch (Exception ex)
      {
        Logger.Log2Box(ex);
      }
    }

    private void setTxtDuration()
    {
      TimeSpan duration = this.qso.Duration;

      // For example, 1 h 5 min 9 s shows as "1:05:09". Hours is the 0–23 component, so whole days
      // are left out.
      this.txtDuration.Text = string.Format("{0}:{1}:{2}",
        duration.Hours.ToString(),
        duration.Minutes.ToString("00"),
        duration.Seconds.ToString("00"));
    }

    /// <summary>
    /// This is raised for the button being unchecked as well as the one being checked. It does not
    /// look at rb.Checked, so the group of whichever button raised it last stays visible.
    /// </summary>
    private void rbShowFields_CheckedChanged(object sender, EventArgs e)
    {
      try
      {
        // Only the two radio buttons are wired to this handler. Any other sender would leave gp
        // null, and the catch would log the resulting error.
        RadioButton rb = (RadioButton)sender;
        GroupBox gp = null;
        GroupBox[] gps = new GroupBox[] { this.grpFieldsFists, this.grpFieldsStation };

        if (rb == this.rbShowFieldsFists)
        {
          gp = this.grpFieldsFists;
        }
        else if (rb == this.rbShowFieldsMyStation)
        {
          gp = this.grpFieldsStation;
        }

        // Both groups share the FISTS group's position, so only one occupies that slot at a time.
        gp.Left = grpFieldsFists.Left;
        gp.Top = grpFieldsFists.Top;
        gp.Visible = true;

        // Hides every group except the chosen one, so the two never overlap in the shared spot.
        foreach (GroupBox g in gps)
        {
          g.Visible = g == gp;
        }
      }
      catch (Exception ex)
      {
        Logger.Log2Box(ex);
      }
    }

    private void enableControls()
    {
      // The lookup needs a callsign, so the button is off when the call box is empty.
      this.btnLookupFistsMemberNo.Enabled = this.idle && this.txtCall.Text.Length != 0;
    }
    
    private void btnLookupFistsMemberNo_Click(object sender, EventArgs e)
    {
      try
      {
        if (this.txtCall.Text.Length > 0)
        {
          // Parses the text in the box rather than using the QSO's callsign object.
          Callsign callsign = Callsign.GetCallsign(this.txtCall.Text);

          if (callsign.IsCurrentFistsMember)
          {
            MessageBox.Show(
              string.Format("{0} is in the FISTS Member List with number {1}",
              this.txtCall.Text, callsign.FistsMemberNo.ToString()),
              "FISTS Member Lookup - " + this.txtCall.Text,
              MessageBoxButtons.OK, MessageBoxIcon.Information);
          }
          else
          {
            // When the callsign is not found, the message gives the date of the member list data
            // that was searched.
            MessageBox.Show(
              string.Format("{0} is not in the FISTS Member List dated {1}",
              this.txtCall.Text, Callsign.FistsLookupDataUpdated().ToString("dd MMM yyyy")),
              "FISTS Member Lookup - " + this.txtCall.Text,
              MessageBoxButtons.OK, MessageBoxIcon.Warning);
          }
        }
      }
      catch (Exception ex)
      {
        Logger.Log2Box(ex);
      }
    }

    private void FistsAwardQsoDetails_FormClosed(object sender, FormClosedEventArgs e)
    {
      try
      {
        // Anything but My Station is saved as Fists. Save keeps the choice for the next open,
        // where Load reads it back.
        if (this.rbShowFieldsMyStation.Checked)
        {
          this.fistsAwardQsoDetailsSettings.LastAdditionalFields =
            (int)AdditionalFieldsTabId.MyStation;
        }
        else
        {
          this.fistsAwardQsoDetailsSettings.LastAdditionalFields =
            (int)AdditionalFieldsTabId.Fists;
        }

        // Runs on every close, so the choice is kept even when nothing else changed.
        this.fistsAwardQsoDetailsSettings.Save();
      }
      catch (Exception ex)
      {
        Logger.Log2Box(ex);
      }
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      // Disposes the designer container, which owns the tooltip, before disposing the base form.
      if( disposing )
      {
        if( components != null )
          components.Dispose();
      }
      base.Dispose( disposing );
    }

    /// <summary>
    /// Designer layout. Every data box is read-only, Close is the cancel button, the FISTS radio
    /// button starts checked, and the station group starts hidden below the buttons until Load
    /// trims the height.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FistsAwardQsoDetails));
      this.lblCall = new System.Windows.Forms.Label();
      this.txtCall = new System.Windows.Forms.TextBox();
      this.lblStart = new System.Windows.Forms.Label();
      this.txtName = new System.Windows.Forms.TextBox();
      this.lblEnd = new System.Windows.Forms.Label();
      this.txtFistsMemberNo = new System.Windows.Forms.TextBox();
      this.lblName = new System.Windows.Forms.Label();
      this.lblFistsMemberNo = new System.Windows.Forms.Label();
      this.lblBand = new System.Windows.Forms.Label();
      this.lblMode = new System.Windows.Forms.Label();
      this.lblFistsCcNo = new System.Windows.Forms.Label();
      this.txtFistsCcNo = new System.Windows.Forms.TextBox();
      this.txtAreaCode = new System.Windows.Forms.TextBox();
      this.lblAreaCode = new System.Windows.Forms.Label();
      this.lblCountry = new System.Windows.Forms.Label();
      this.btnClose = new System.Windows.Forms.Button();
      this.btnHelp = new System.Windows.Forms.Button();
      this.toolTip = new System.Windows.Forms.ToolTip(this.components);
      this.txtComment = new System.Windows.Forms.TextBox();
      this.txtRxPwr = new System.Windows.Forms.TextBox();
      this.txtTxPwr = new System.Windows.Forms.TextBox();
      this.txtDxcc = new System.Windows.Forms.TextBox();
      this.txtStationCallsign = new System.Windows.Forms.TextBox();
      this.txtOperator = new System.Windows.Forms.TextBox();
      this.txtOwnerCallsign = new System.Windows.Forms.TextBox();
      this.txtMyDxcc = new System.Windows.Forms.TextBox();
      this.rbShowFieldsFists = new System.Windows.Forms.RadioButton();
      this.rbShowFieldsMyStation = new System.Windows.Forms.RadioButton();
      this.txtDuration = new System.Windows.Forms.TextBox();
      this.btnLookupFistsMemberNo = new System.Windows.Forms.Button();
      this.lblState = new System.Windows.Forms.Label();
      this.txtStartTime = new System.Windows.Forms.TextBox();
      this.txtEndTime = new System.Windows.Forms.TextBox();
      this.txtState = new System.Windows.Forms.TextBox();
      this.txtCountry = new System.Windows.Forms.TextBox();
      this.txtBand = new System.Windows.Forms.TextBox();
      this.txtMode = new System.Windows.Forms.TextBox();
      this.txtFistsAwardsInclusion = new System.Windows.Forms.TextBox();
      this.txtFistsActivitiesInclusion = new System.Windows.Forms.TextBox();
      this.txtMyCountry = new System.Windows.Forms.TextBox();
      this.txtAlphaNumeric = new System.Windows.Forms.TextBox();
      this.txtPoints = new System.Windows.Forms.TextBox();
      this.txtPrefix = new System.Windows.Forms.TextBox();
      this.txtQth = new System.Windows.Forms.TextBox();
      this.lblFistsAwardsInclusion = new System.Windows.Forms.Label();
      this.lblFistsActivitiesInclusion = new System.Windows.Forms.Label();
      this.lblComment = new System.Windows.Forms.Label();
      this.helpProvider = new System.Windows.Forms.HelpProvider();
      this.lblDxcc = new System.Windows.Forms.Label();
      this.lblTxPwr = new System.Windows.Forms.Label();
      this.lblRxPwr = new System.Windows.Forms.Label();
      this.grpFieldsFists = new System.Windows.Forms.GroupBox();
      this.lblPrefix = new System.Windows.Forms.Label();
      this.lblPoints = new System.Windows.Forms.Label();
      this.lblAlphaNumeric = new System.Windows.Forms.Label();
      this.grpFieldsStation = new System.Windows.Forms.GroupBox();
      this.lblMyDxcc = new System.Windows.Forms.Label();
      this.lblStationCallsign = new System.Windows.Forms.Label();
      this.lblMyCountry = new System.Windows.Forms.Label();
      this.lblOperator = new System.Windows.Forms.Label();
      this.lblOwnerCallsign = new System.Windows.Forms.Label();
      this.grpShowFields = new System.Windows.Forms.GroupBox();
      this.lblDuration = new System.Windows.Forms.Label();
      this.lblQth = new System.Windows.Forms.Label();
      this.grpFieldsFists.SuspendLayout();
      this.grpFieldsStation.SuspendLayout();
      this.grpShowFields.SuspendLayout();
      this.SuspendLayout();
      // 
      // lblCall
      // 
      this.lblCall.AutoSize = true;
      this.lblCall.CausesValidation = false;
      this.lblCall.Location = new System.Drawing.Point(12, 87);
      this.lblCall.Name = "lblCall";
      this.lblCall.Size = new System.Drawing.Size(46, 13);
      this.lblCall.TabIndex = 7;
      this.lblCall.Text = "Callsign:";
      // 
      // txtCall
      // 
      this.txtCall.CausesValidation = false;
      this.txtCall.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
      this.txtCall.Location = new System.Drawing.Point(75, 84);
      this.txtCall.Name = "txtCall";
      this.txtCall.ReadOnly = true;
      this.txtCall.Size = new System.Drawing.Size(100, 20);
      this.txtCall.TabIndex = 5;
      this.toolTip.SetToolTip(this.txtCall, "The received station\'s callsign.");
      // 
      // lblStart
      // 
      this.lblStart.AutoSize = true;
      this.lblStart.CausesValidation = false;
      this.lblStart.Location = new System.Drawing.Point(12, 25);
      this.lblStart.Name = "lblStart";
      this.lblStart.Size = new System.Drawing.Size(63, 13);
      this.lblStart.TabIndex = 0;
      this.lblStart.Text = "Start (UTC):";
      // 
      // txtName
      // 
      this.txtName.CausesValidation = false;
      this.txtName.Location = new System.Drawing.Point(75, 165);
      this.txtName.Name = "txtName";
      this.txtName.ReadOnly = true;
      this.txtName.Size = new System.Drawing.Size(100, 20);
      this.txtName.TabIndex = 6;
      this.toolTip.SetToolTip(this.txtName, "The received station\'s name.");
      // 
      // lblEnd
      // 
      this.lblEnd.AutoSize = true;
      this.lblEnd.CausesValidation = false;
      this.lblEnd.Location = new System.Drawing.Point(12, 61);
      this.lblEnd.Name = "lblEnd";
      this.lblEnd.Size = new System.Drawing.Size(60, 13);
      this.lblEnd.TabIndex = 4;
      this.lblEnd.Text = "End (UTC):";
      // 
      // txtFistsMemberNo
      // 
      this.txtFistsMemberNo.CausesValidation = false;
      this.txtFistsMemberNo.Location = new System.Drawing.Point(76, 24);
      this.txtFistsMemberNo.MaxLength = 5;
      this.txtFistsMemberNo.Name = "txtFistsMemberNo";
      this.txtFistsMemberNo.ReadOnly = true;
      this.txtFistsMemberNo.Size = new System.Drawing.Size(62, 20);
      this.txtFistsMemberNo.TabIndex = 0;
      this.toolTip.SetToolTip(this.txtFistsMemberNo, "The received station\'s FISTS member number.");
      // 
      // lblName
      // 
      this.lblName.AutoSize = true;
      this.lblName.CausesValidation = false;
      this.lblName.Location = new System.Drawing.Point(12, 168);
      this.lblName.Name = "lblName";
      this.lblName.Size = new System.Drawing.Size(38, 13);
      this.lblName.TabIndex = 13;
      this.lblName.Text = "Name:";
      // 
      // lblFistsMemberNo
      // 
      this.lblFistsMemberNo.AutoSize = true;
      this.lblFistsMemberNo.CausesValidation = false;
      this.lblFistsMemberNo.Location = new System.Drawing.Point(6, 27);
      this.lblFistsMemberNo.Name = "lblFistsMemberNo";
      this.lblFistsMemberNo.Size = new System.Drawing.Size(50, 13);
      this.lblFistsMemberNo.TabIndex = 8;
      this.lblFistsMemberNo.Text = "FISTS #:";
      // 
      // lblBand
      // 
      this.lblBand.AutoSize = true;
      this.lblBand.CausesValidation = false;
      this.lblBand.Location = new System.Drawing.Point(304, 61);
      this.lblBand.Name = "lblBand";
      this.lblBand.Size = new System.Drawing.Size(35, 13);
      this.lblBand.TabIndex = 23;
      this.lblBand.Text = "Band:";
      // 
      // lblMode
      // 
      this.lblMode.AutoSize = true;
      this.lblMode.CausesValidation = false;
      this.lblMode.Location = new System.Drawing.Point(304, 25);
      this.lblMode.Name = "lblMode";
      this.lblMode.Size = new System.Drawing.Size(37, 13);
      this.lblMode.TabIndex = 21;
      this.lblMode.Text = "Mode:";
      // 
      // lblFistsCcNo
      // 
      this.lblFistsCcNo.AutoSize = true;
      this.lblFistsCcNo.CausesValidation = false;
      this.lblFistsCcNo.Location = new System.Drawing.Point(6, 54);
      this.lblFistsCcNo.Name = "lblFistsCcNo";
      this.lblFistsCcNo.Size = new System.Drawing.Size(67, 13);
      this.lblFistsCcNo.TabIndex = 9;
      this.lblFistsCcNo.Text = "FISTS CC #:";
      // 
      // txtFistsCcNo
      // 
      this.txtFistsCcNo.CausesValidation = false;
      this.txtFistsCcNo.Location = new System.Drawing.Point(76, 51);
      this.txtFistsCcNo.MaxLength = 4;
      this.txtFistsCcNo.Name = "txtFistsCcNo";
      this.txtFistsCcNo.ReadOnly = true;
      this.txtFistsCcNo.Size = new System.Drawing.Size(62, 20);
      this.txtFistsCcNo.TabIndex = 2;
      this.toolTip.SetToolTip(this.txtFistsCcNo, "The received station\'s FISTS Century Certificate (CC) number.");
      // 
      // txtAreaCode
      // 
      this.txtAreaCode.CausesValidation = false;
      this.txtAreaCode.Location = new System.Drawing.Point(76, 78);
      this.txtAreaCode.Name = "txtAreaCode";
      this.txtAreaCode.ReadOnly = true;
      this.txtAreaCode.Size = new System.Drawing.Size(62, 20);
      this.txtAreaCode.TabIndex = 3;
      this.toolTip.SetToolTip(this.txtAreaCode, "The received station\'s telephone area code as a single number.");
      // 
      // lblAreaCode
      // 
      this.lblAreaCode.AutoSize = true;
      this.lblAreaCode.CausesValidation = false;
      this.lblAreaCode.Location = new System.Drawing.Point(6, 80);
      this.lblAreaCode.Name = "lblAreaCode";
      this.lblAreaCode.Size = new System.Drawing.Size(70, 13);
      this.lblAreaCode.TabIndex = 10;
      this.lblAreaCode.Text = "Area Code #:";
      // 
      // lblCountry
      // 
      this.lblCountry.AutoSize = true;
      this.lblCountry.CausesValidation = false;
      this.lblCountry.Location = new System.Drawing.Point(12, 276);
      this.lblCountry.Name = "lblCountry";
      this.lblCountry.Size = new System.Drawing.Size(46, 13);
      this.lblCountry.TabIndex = 17;
      this.lblCountry.Text = "Country:";
      // 
      // btnClose
      // 
      this.btnClose.CausesValidation = false;
      this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.btnClose.Location = new System.Drawing.Point(215, 446);
      this.btnClose.Name = "btnClose";
      this.btnClose.Size = new System.Drawing.Size(89, 23);
      this.btnClose.TabIndex = 0;
      this.btnClose.Text = "Close";
      this.toolTip.SetToolTip(this.btnClose, "Close the dialog.");
      this.btnClose.UseVisualStyleBackColor = true;
      this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
      // 
      // btnHelp
      // 
      this.btnHelp.CausesValidation = false;
      this.btnHelp.Location = new System.Drawing.Point(460, 446);
      this.btnHelp.Name = "btnHelp";
      this.btnHelp.Size = new System.Drawing.Size(50, 23);
      this.btnHelp.TabIndex = 1;
      this.btnHelp.Text = "Help";
      this.toolTip.SetToolTip(this.btnHelp, "Display help for this dialog.");
      this.btnHelp.UseVisualStyleBackColor = true;
      this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
      // 
      // toolTip
      // 
      this.toolTip.AutoPopDelay = 10000;
      this.toolTip.InitialDelay = 500;
      this.toolTip.ReshowDelay = 100;
      // 
      // txtComment
      // 
      this.txtComment.CausesValidation = false;
      this.txtComment.Location = new System.Drawing.Point(75, 327);
      this.txtComment.Name = "txtComment";
      this.txtComment.ReadOnly = true;
      this.txtComment.ScrollBars = System.Windows.Forms.ScrollBars.Horizontal;
      this.txtComment.Size = new System.Drawing.Size(214, 20);
      this.txtComment.TabIndex = 11;
      this.toolTip.SetToolTip(this.txtComment, "Comments about the QSO.");
      // 
      // txtRxPwr
      // 
      this.txtRxPwr.CausesValidation = false;
      this.txtRxPwr.Location = new System.Drawing.Point(377, 111);
      this.txtRxPwr.Name = "txtRxPwr";
      this.txtRxPwr.ReadOnly = true;
      this.txtRxPwr.Size = new System.Drawing.Size(46, 20);
      this.txtRxPwr.TabIndex = 14;
      this.toolTip.SetToolTip(this.txtRxPwr, "The power the received station used as a number of Watts.");
      // 
      // txtTxPwr
      // 
      this.txtTxPwr.CausesValidation = false;
      this.txtTxPwr.Location = new System.Drawing.Point(76, 187);
      this.txtTxPwr.Name = "txtTxPwr";
      this.txtTxPwr.ReadOnly = true;
      this.helpProvider.SetShowHelp(this.txtTxPwr, false);
      this.txtTxPwr.Size = new System.Drawing.Size(60, 20);
      this.txtTxPwr.TabIndex = 5;
      this.toolTip.SetToolTip(this.txtTxPwr, "Your transmit power used as a number of Watts.");
      // 
      // txtDxcc
      // 
      this.txtDxcc.CausesValidation = false;
      this.txtDxcc.Location = new System.Drawing.Point(75, 300);
      this.txtDxcc.Name = "txtDxcc";
      this.txtDxcc.ReadOnly = true;
      this.txtDxcc.Size = new System.Drawing.Size(47, 20);
      this.txtDxcc.TabIndex = 10;
      this.toolTip.SetToolTip(this.txtDxcc, "The received station\'s country\'s DXCC number.");
      // 
      // txtStationCallsign
      // 
      this.txtStationCallsign.CausesValidation = false;
      this.txtStationCallsign.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
      this.txtStationCallsign.Location = new System.Drawing.Point(76, 23);
      this.txtStationCallsign.Name = "txtStationCallsign";
      this.txtStationCallsign.ReadOnly = true;
      this.txtStationCallsign.Size = new System.Drawing.Size(122, 20);
      this.txtStationCallsign.TabIndex = 0;
      this.toolTip.SetToolTip(this.txtStationCallsign, "The callsign sent over the air from your station at the time of the QSO.");
      // 
      // txtOperator
      // 
      this.txtOperator.CausesValidation = false;
      this.txtOperator.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
      this.txtOperator.Location = new System.Drawing.Point(76, 77);
      this.txtOperator.Name = "txtOperator";
      this.txtOperator.ReadOnly = true;
      this.txtOperator.Size = new System.Drawing.Size(122, 20);
      this.txtOperator.TabIndex = 2;
      this.toolTip.SetToolTip(this.txtOperator, "The callsign belonging to the person who operated your station during the QSO.");
      // 
      // txtOwnerCallsign
      // 
      this.txtOwnerCallsign.CausesValidation = false;
      this.txtOwnerCallsign.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
      this.txtOwnerCallsign.Location = new System.Drawing.Point(76, 50);
      this.txtOwnerCallsign.Name = "txtOwnerCallsign";
      this.txtOwnerCallsign.ReadOnly = true;
      this.txtOwnerCallsign.Size = new System.Drawing.Size(122, 20);
      this.txtOwnerCallsign.TabIndex = 1;
      this.toolTip.SetToolTip(this.txtOwnerCallsign, "The callsign of the person who owned your station at the time of the QSO.");
      // 
      // txtMyDxcc
      // 
      this.txtMyDxcc.CausesValidation = false;
      this.txtMyDxcc.Location = new System.Drawing.Point(76, 131);
      this.txtMyDxcc.Name = "txtMyDxcc";
      this.txtMyDxcc.ReadOnly = true;
      this.txtMyDxcc.Size = new System.Drawing.Size(47, 20);
      this.txtMyDxcc.TabIndex = 4;
      this.toolTip.SetToolTip(this.txtMyDxcc, "The DXCC number of the country your station was in at the time of the QSO based " +
        "on your callsign.");
      // 
      // rbShowFieldsFists
      // 
      this.rbShowFieldsFists.AutoSize = true;
      this.rbShowFieldsFists.CausesValidation = false;
      this.rbShowFieldsFists.Checked = true;
      this.rbShowFieldsFists.Location = new System.Drawing.Point(8, 17);
      this.rbShowFieldsFists.Name = "rbShowFieldsFists";
      this.rbShowFieldsFists.Size = new System.Drawing.Size(55, 17);
      this.rbShowFieldsFists.TabIndex = 0;
      this.rbShowFieldsFists.TabStop = true;
      this.rbShowFieldsFists.Text = "FISTS";
      this.toolTip.SetToolTip(this.rbShowFieldsFists, "Show additional fields for FISTS Awards and Activities");
      this.rbShowFieldsFists.UseVisualStyleBackColor = true;
      this.rbShowFieldsFists.CheckedChanged += new System.EventHandler(this.rbShowFields_CheckedChanged);
      // 
      // rbShowFieldsMyStation
      // 
      this.rbShowFieldsMyStation.AutoSize = true;
      this.rbShowFieldsMyStation.CausesValidation = false;
      this.rbShowFieldsMyStation.Location = new System.Drawing.Point(8, 35);
      this.rbShowFieldsMyStation.Name = "rbShowFieldsMyStation";
      this.rbShowFieldsMyStation.Size = new System.Drawing.Size(75, 17);
      this.rbShowFieldsMyStation.TabIndex = 1;
      this.rbShowFieldsMyStation.Text = "My Station";
      this.toolTip.SetToolTip(this.rbShowFieldsMyStation, "Show additional fields for My Station");
      this.rbShowFieldsMyStation.UseVisualStyleBackColor = true;
      this.rbShowFieldsMyStation.CheckedChanged += new System.EventHandler(this.rbShowFields_CheckedChanged);
      // 
      // txtDuration
      // 
      this.txtDuration.CausesValidation = false;
      this.txtDuration.Location = new System.Drawing.Point(240, 57);
      this.txtDuration.Name = "txtDuration";
      this.txtDuration.ReadOnly = true;
      this.txtDuration.Size = new System.Drawing.Size(50, 20);
      this.txtDuration.TabIndex = 4;
      this.txtDuration.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.toolTip.SetToolTip(this.txtDuration, "The QSO length in hours, minutes and seconds.");
      // 
      // btnLookupFistsMemberNo
      // 
      this.btnLookupFistsMemberNo.CausesValidation = false;
      this.btnLookupFistsMemberNo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.btnLookupFistsMemberNo.Image = ((System.Drawing.Image)(resources.GetObject("btnLookupFistsMemberNo.Image")));
      this.btnLookupFistsMemberNo.Location = new System.Drawing.Point(155, 24);
      this.btnLookupFistsMemberNo.Name = "btnLookupFistsMemberNo";
      this.btnLookupFistsMemberNo.Size = new System.Drawing.Size(19, 19);
      this.btnLookupFistsMemberNo.TabIndex = 1;
      this.toolTip.SetToolTip(this.btnLookupFistsMemberNo, "Look up the callsign\'s in the FISTS Member List and display the member number if " +
        "one is found.");
      this.btnLookupFistsMemberNo.UseVisualStyleBackColor = true;
      this.btnLookupFistsMemberNo.Click += new System.EventHandler(this.btnLookupFistsMemberNo_Click);
      // 
      // lblState
      // 
      this.lblState.AutoSize = true;
      this.lblState.CausesValidation = false;
      this.lblState.Location = new System.Drawing.Point(12, 249);
      this.lblState.Name = "lblState";
      this.lblState.Size = new System.Drawing.Size(35, 13);
      this.lblState.TabIndex = 62;
      this.lblState.Text = "State:";
      this.toolTip.SetToolTip(this.lblState, "The received station\'s Maidenhead Locator.");
      // 
      // txtStartTime
      // 
      this.txtStartTime.CausesValidation = false;
      this.txtStartTime.Location = new System.Drawing.Point(75, 22);
      this.txtStartTime.Name = "txtStartTime";
      this.txtStartTime.ReadOnly = true;
      this.txtStartTime.Size = new System.Drawing.Size(128, 20);
      this.txtStartTime.TabIndex = 2;
      this.toolTip.SetToolTip(this.txtStartTime, "The QSO start time and date.");
      // 
      // txtEndTime
      // 
      this.txtEndTime.CausesValidation = false;
      this.txtEndTime.Location = new System.Drawing.Point(75, 58);
      this.txtEndTime.Name = "txtEndTime";
      this.txtEndTime.ReadOnly = true;
      this.txtEndTime.Size = new System.Drawing.Size(51, 20);
      this.txtEndTime.TabIndex = 3;
      this.toolTip.SetToolTip(this.txtEndTime, "The QSO end time.");
      // 
      // txtState
      // 
      this.txtState.CausesValidation = false;
      this.txtState.Location = new System.Drawing.Point(75, 246);
      this.txtState.Name = "txtState";
      this.txtState.ReadOnly = true;
      this.txtState.Size = new System.Drawing.Size(100, 20);
      this.txtState.TabIndex = 8;
      this.toolTip.SetToolTip(this.txtState, "The received station\'s State.");
      // 
      // txtCountry
      // 
      this.txtCountry.CausesValidation = false;
      this.txtCountry.Location = new System.Drawing.Point(75, 273);
      this.txtCountry.Name = "txtCountry";
      this.txtCountry.ReadOnly = true;
      this.txtCountry.ScrollBars = System.Windows.Forms.ScrollBars.Horizontal;
      this.txtCountry.Size = new System.Drawing.Size(214, 20);
      this.txtCountry.TabIndex = 9;
      this.toolTip.SetToolTip(this.txtCountry, "The received station\'s country.");
      // 
      // txtBand
      // 
      this.txtBand.CausesValidation = false;
      this.txtBand.Location = new System.Drawing.Point(377, 58);
      this.txtBand.Name = "txtBand";
      this.txtBand.ReadOnly = true;
      this.txtBand.Size = new System.Drawing.Size(83, 20);
      this.txtBand.TabIndex = 13;
      this.toolTip.SetToolTip(this.txtBand, "The transmit band.");
      // 
      // txtMode
      // 
      this.txtMode.CausesValidation = false;
      this.txtMode.Location = new System.Drawing.Point(377, 22);
      this.txtMode.Name = "txtMode";
      this.txtMode.ReadOnly = true;
      this.txtMode.Size = new System.Drawing.Size(83, 20);
      this.txtMode.TabIndex = 12;
      this.toolTip.SetToolTip(this.txtMode, "The transmit mode.");
      // 
      // txtFistsAwardsInclusion
      // 
      this.txtFistsAwardsInclusion.CausesValidation = false;
      this.txtFistsAwardsInclusion.Location = new System.Drawing.Point(76, 106);
      this.txtFistsAwardsInclusion.Name = "txtFistsAwardsInclusion";
      this.txtFistsAwardsInclusion.ReadOnly = true;
      this.txtFistsAwardsInclusion.Size = new System.Drawing.Size(117, 20);
      this.txtFistsAwardsInclusion.TabIndex = 6;
      this.toolTip.SetToolTip(this.txtFistsAwardsInclusion, "This is set to \"Don\'t claim QSO\" if the QSO is not to be counted towards FISTS  A" +
        "wards.");
      // 
      // txtFistsActivitiesInclusion
      // 
      this.txtFistsActivitiesInclusion.CausesValidation = false;
      this.txtFistsActivitiesInclusion.Location = new System.Drawing.Point(76, 134);
      this.txtFistsActivitiesInclusion.Name = "txtFistsActivitiesInclusion";
      this.txtFistsActivitiesInclusion.ReadOnly = true;
      this.txtFistsActivitiesInclusion.Size = new System.Drawing.Size(117, 20);
      this.txtFistsActivitiesInclusion.TabIndex = 7;
      this.toolTip.SetToolTip(this.txtFistsActivitiesInclusion, "This is set to \"Don\'t claim QSO\" if the QSO is not to be counted towards FISTS Ac" +
        "tivities.");
      // 
      // txtMyCountry
      // 
      this.txtMyCountry.CausesValidation = false;
      this.txtMyCountry.Location = new System.Drawing.Point(76, 104);
      this.txtMyCountry.Name = "txtMyCountry";
      this.txtMyCountry.ReadOnly = true;
      this.txtMyCountry.Size = new System.Drawing.Size(122, 20);
      this.txtMyCountry.TabIndex = 3;
      this.toolTip.SetToolTip(this.txtMyCountry, "The country your station was in at the time of the QSO based on your callsign.");
      // 
      // txtAlphaNumeric
      // 
      this.txtAlphaNumeric.CausesValidation = false;
      this.txtAlphaNumeric.Location = new System.Drawing.Point(76, 162);
      this.txtAlphaNumeric.Name = "txtAlphaNumeric";
      this.txtAlphaNumeric.ReadOnly = true;
      this.txtAlphaNumeric.Size = new System.Drawing.Size(25, 20);
      this.txtAlphaNumeric.TabIndex = 8;
      this.toolTip.SetToolTip(this.txtAlphaNumeric, "The number and letter forming the code used for the Nightmare Alpha-Numeric Award" +
        "s.");
      // 
      // txtPoints
      // 
      this.txtPoints.CausesValidation = false;
      this.txtPoints.Location = new System.Drawing.Point(76, 190);
      this.txtPoints.Name = "txtPoints";
      this.txtPoints.ReadOnly = true;
      this.txtPoints.Size = new System.Drawing.Size(46, 20);
      this.txtPoints.TabIndex = 11;
      this.toolTip.SetToolTip(this.txtPoints, "The points that this QSO contributes to the award.");
      // 
      // txtPrefix
      // 
      this.txtPrefix.CausesValidation = false;
      this.txtPrefix.Location = new System.Drawing.Point(140, 162);
      this.txtPrefix.Name = "txtPrefix";
      this.txtPrefix.ReadOnly = true;
      this.txtPrefix.Size = new System.Drawing.Size(53, 20);
      this.txtPrefix.TabIndex = 10;
      this.toolTip.SetToolTip(this.txtPrefix, "The callsign prefix used for the Prefix Awards.");
      // 
      // txtQth
      // 
      this.txtQth.CausesValidation = false;
      this.txtQth.Location = new System.Drawing.Point(75, 191);
      this.txtQth.Name = "txtQth";
      this.txtQth.ReadOnly = true;
      this.txtQth.Size = new System.Drawing.Size(100, 20);
      this.txtQth.TabIndex = 7;
      this.toolTip.SetToolTip(this.txtQth, "The received station\'s QTH.");
      // 
      // lblFistsAwardsInclusion
      // 
      this.lblFistsAwardsInclusion.AutoSize = true;
      this.lblFistsAwardsInclusion.CausesValidation = false;
      this.lblFistsAwardsInclusion.Location = new System.Drawing.Point(6, 109);
      this.lblFistsAwardsInclusion.Name = "lblFistsAwardsInclusion";
      this.lblFistsAwardsInclusion.Size = new System.Drawing.Size(45, 13);
      this.lblFistsAwardsInclusion.TabIndex = 13;
      this.lblFistsAwardsInclusion.Text = "Awards:";
      // 
      // lblFistsActivitiesInclusion
      // 
      this.lblFistsActivitiesInclusion.AutoSize = true;
      this.lblFistsActivitiesInclusion.CausesValidation = false;
      this.lblFistsActivitiesInclusion.Location = new System.Drawing.Point(6, 137);
      this.lblFistsActivitiesInclusion.Name = "lblFistsActivitiesInclusion";
      this.lblFistsActivitiesInclusion.Size = new System.Drawing.Size(52, 13);
      this.lblFistsActivitiesInclusion.TabIndex = 14;
      this.lblFistsActivitiesInclusion.Text = "Activities:";
      // 
      // lblComment
      // 
      this.lblComment.AutoSize = true;
      this.lblComment.CausesValidation = false;
      this.lblComment.Location = new System.Drawing.Point(12, 330);
      this.lblComment.Name = "lblComment";
      this.lblComment.Size = new System.Drawing.Size(59, 13);
      this.lblComment.TabIndex = 19;
      this.lblComment.Text = "Comments:";
      // 
      // lblDxcc
      // 
      this.lblDxcc.AutoSize = true;
      this.lblDxcc.CausesValidation = false;
      this.lblDxcc.Location = new System.Drawing.Point(12, 303);
      this.lblDxcc.Name = "lblDxcc";
      this.lblDxcc.Size = new System.Drawing.Size(39, 13);
      this.lblDxcc.TabIndex = 47;
      this.lblDxcc.Text = "DXCC:";
      // 
      // lblTxPwr
      // 
      this.lblTxPwr.AutoSize = true;
      this.lblTxPwr.CausesValidation = false;
      this.lblTxPwr.Location = new System.Drawing.Point(6, 184);
      this.lblTxPwr.Name = "lblTxPwr";
      this.lblTxPwr.Size = new System.Drawing.Size(57, 26);
      this.lblTxPwr.TabIndex = 11;
      this.lblTxPwr.Text = "My Power:\r\n(W)";
      // 
      // lblRxPwr
      // 
      this.lblRxPwr.AutoSize = true;
      this.lblRxPwr.CausesValidation = false;
      this.lblRxPwr.Location = new System.Drawing.Point(304, 109);
      this.lblRxPwr.Name = "lblRxPwr";
      this.lblRxPwr.Size = new System.Drawing.Size(69, 26);
      this.lblRxPwr.TabIndex = 50;
      this.lblRxPwr.Text = "Power Rcvd:\r\n(W)";
      // 
      // grpFieldsFists
      // 
      this.grpFieldsFists.CausesValidation = false;
      this.grpFieldsFists.Controls.Add(this.txtPrefix);
      this.grpFieldsFists.Controls.Add(this.lblPrefix);
      this.grpFieldsFists.Controls.Add(this.txtPoints);
      this.grpFieldsFists.Controls.Add(this.lblPoints);
      this.grpFieldsFists.Controls.Add(this.txtAlphaNumeric);
      this.grpFieldsFists.Controls.Add(this.lblAlphaNumeric);
      this.grpFieldsFists.Controls.Add(this.txtFistsActivitiesInclusion);
      this.grpFieldsFists.Controls.Add(this.btnLookupFistsMemberNo);
      this.grpFieldsFists.Controls.Add(this.txtFistsAwardsInclusion);
      this.grpFieldsFists.Controls.Add(this.lblFistsActivitiesInclusion);
      this.grpFieldsFists.Controls.Add(this.txtFistsMemberNo);
      this.grpFieldsFists.Controls.Add(this.lblFistsAwardsInclusion);
      this.grpFieldsFists.Controls.Add(this.txtFistsCcNo);
      this.grpFieldsFists.Controls.Add(this.txtAreaCode);
      this.grpFieldsFists.Controls.Add(this.lblFistsMemberNo);
      this.grpFieldsFists.Controls.Add(this.lblFistsCcNo);
      this.grpFieldsFists.Controls.Add(this.lblAreaCode);
      this.grpFieldsFists.Location = new System.Drawing.Point(301, 217);
      this.grpFieldsFists.Name = "grpFieldsFists";
      this.grpFieldsFists.Size = new System.Drawing.Size(209, 223);
      this.grpFieldsFists.TabIndex = 15;
      this.grpFieldsFists.TabStop = false;
      this.grpFieldsFists.Text = "FISTS";
      // 
      // lblPrefix
      // 
      this.lblPrefix.AutoSize = true;
      this.lblPrefix.CausesValidation = false;
      this.lblPrefix.Location = new System.Drawing.Point(106, 165);
      this.lblPrefix.Name = "lblPrefix";
      this.lblPrefix.Size = new System.Drawing.Size(36, 13);
      this.lblPrefix.TabIndex = 9;
      this.lblPrefix.Text = "Prefix:";
      // 
      // lblPoints
      // 
      this.lblPoints.AutoSize = true;
      this.lblPoints.CausesValidation = false;
      this.lblPoints.Location = new System.Drawing.Point(6, 193);
      this.lblPoints.Name = "lblPoints";
      this.lblPoints.Size = new System.Drawing.Size(39, 13);
      this.lblPoints.TabIndex = 18;
      this.lblPoints.Text = "Points:";
      // 
      // lblAlphaNumeric
      // 
      this.lblAlphaNumeric.AutoSize = true;
      this.lblAlphaNumeric.CausesValidation = false;
      this.lblAlphaNumeric.Location = new System.Drawing.Point(6, 159);
      this.lblAlphaNumeric.Name = "lblAlphaNumeric";
      this.lblAlphaNumeric.Size = new System.Drawing.Size(49, 26);
      this.lblAlphaNumeric.TabIndex = 16;
      this.lblAlphaNumeric.Text = "Alpha-\r\nNumeric:";
      // 
      // grpFieldsStation
      // 
      this.grpFieldsStation.Controls.Add(this.txtMyCountry);
      this.grpFieldsStation.Controls.Add(this.txtStationCallsign);
      this.grpFieldsStation.Controls.Add(this.txtMyDxcc);
      this.grpFieldsStation.Controls.Add(this.lblMyDxcc);
      this.grpFieldsStation.Controls.Add(this.lblStationCallsign);
      this.grpFieldsStation.Controls.Add(this.lblMyCountry);
      this.grpFieldsStation.Controls.Add(this.txtTxPwr);
      this.grpFieldsStation.Controls.Add(this.lblOperator);
      this.grpFieldsStation.Controls.Add(this.lblOwnerCallsign);
      this.grpFieldsStation.Controls.Add(this.txtOperator);
      this.grpFieldsStation.Controls.Add(this.lblTxPwr);
      this.grpFieldsStation.Controls.Add(this.txtOwnerCallsign);
      this.grpFieldsStation.Location = new System.Drawing.Point(15, 475);
      this.grpFieldsStation.Name = "grpFieldsStation";
      this.grpFieldsStation.Size = new System.Drawing.Size(209, 218);
      this.grpFieldsStation.TabIndex = 16;
      this.grpFieldsStation.TabStop = false;
      this.grpFieldsStation.Text = "My Station";
      this.grpFieldsStation.Visible = false;
      // 
      // lblMyDxcc
      // 
      this.lblMyDxcc.AutoSize = true;
      this.lblMyDxcc.CausesValidation = false;
      this.lblMyDxcc.Location = new System.Drawing.Point(6, 136);
      this.lblMyDxcc.Name = "lblMyDxcc";
      this.lblMyDxcc.Size = new System.Drawing.Size(56, 13);
      this.lblMyDxcc.TabIndex = 10;
      this.lblMyDxcc.Text = "My DXCC:";
      // 
      // lblStationCallsign
      // 
      this.lblStationCallsign.AutoSize = true;
      this.lblStationCallsign.CausesValidation = false;
      this.lblStationCallsign.Location = new System.Drawing.Point(6, 26);
      this.lblStationCallsign.Name = "lblStationCallsign";
      this.lblStationCallsign.Size = new System.Drawing.Size(71, 13);
      this.lblStationCallsign.TabIndex = 6;
      this.lblStationCallsign.Text = "Callsign Sent:";
      // 
      // lblMyCountry
      // 
      this.lblMyCountry.AutoSize = true;
      this.lblMyCountry.CausesValidation = false;
      this.lblMyCountry.Location = new System.Drawing.Point(6, 107);
      this.lblMyCountry.Name = "lblMyCountry";
      this.lblMyCountry.Size = new System.Drawing.Size(63, 13);
      this.lblMyCountry.TabIndex = 9;
      this.lblMyCountry.Text = "My Country:";
      // 
      // lblOperator
      // 
      this.lblOperator.AutoSize = true;
      this.lblOperator.CausesValidation = false;
      this.lblOperator.Location = new System.Drawing.Point(6, 79);
      this.lblOperator.Name = "lblOperator";
      this.lblOperator.Size = new System.Drawing.Size(47, 13);
      this.lblOperator.TabIndex = 8;
      this.lblOperator.Text = "Op. Call:";
      // 
      // lblOwnerCallsign
      // 
      this.lblOwnerCallsign.AutoSize = true;
      this.lblOwnerCallsign.CausesValidation = false;
      this.lblOwnerCallsign.Location = new System.Drawing.Point(6, 53);
      this.lblOwnerCallsign.Name = "lblOwnerCallsign";
      this.lblOwnerCallsign.Size = new System.Drawing.Size(61, 13);
      this.lblOwnerCallsign.TabIndex = 7;
      this.lblOwnerCallsign.Text = "Owner Call:";
      // 
      // grpShowFields
      // 
      this.grpShowFields.CausesValidation = false;
      this.grpShowFields.Controls.Add(this.rbShowFieldsMyStation);
      this.grpShowFields.Controls.Add(this.rbShowFieldsFists);
      this.grpShowFields.Location = new System.Drawing.Point(6, 364);
      this.grpShowFields.Name = "grpShowFields";
      this.grpShowFields.Size = new System.Drawing.Size(186, 76);
      this.grpShowFields.TabIndex = 17;
      this.grpShowFields.TabStop = false;
      this.grpShowFields.Text = "Show Additional Fields";
      // 
      // lblDuration
      // 
      this.lblDuration.AutoSize = true;
      this.lblDuration.Location = new System.Drawing.Point(178, 60);
      this.lblDuration.Name = "lblDuration";
      this.lblDuration.Size = new System.Drawing.Size(65, 13);
      this.lblDuration.TabIndex = 58;
      this.lblDuration.Text = "QSO length:";
      // 
      // lblQth
      // 
      this.lblQth.AutoSize = true;
      this.lblQth.CausesValidation = false;
      this.lblQth.Location = new System.Drawing.Point(12, 194);
      this.lblQth.Name = "lblQth";
      this.lblQth.Size = new System.Drawing.Size(33, 13);
      this.lblQth.TabIndex = 64;
      this.lblQth.Text = "QTH:";
      // 
      // FistsAwardQsoDetails
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.btnClose;
      this.ClientSize = new System.Drawing.Size(519, 696);
      this.Controls.Add(this.lblQth);
      this.Controls.Add(this.txtQth);
      this.Controls.Add(this.txtMode);
      this.Controls.Add(this.txtBand);
      this.Controls.Add(this.txtCountry);
      this.Controls.Add(this.txtState);
      this.Controls.Add(this.txtEndTime);
      this.Controls.Add(this.txtStartTime);
      this.Controls.Add(this.grpFieldsStation);
      this.Controls.Add(this.lblState);
      this.Controls.Add(this.txtDuration);
      this.Controls.Add(this.lblDuration);
      this.Controls.Add(this.grpShowFields);
      this.Controls.Add(this.grpFieldsFists);
      this.Controls.Add(this.txtDxcc);
      this.Controls.Add(this.lblRxPwr);
      this.Controls.Add(this.txtRxPwr);
      this.Controls.Add(this.lblDxcc);
      this.Controls.Add(this.lblComment);
      this.Controls.Add(this.txtComment);
      this.Controls.Add(this.btnHelp);
      this.Controls.Add(this.btnClose);
      this.Controls.Add(this.lblCountry);
      this.Controls.Add(this.lblMode);
      this.Controls.Add(this.lblBand);
      this.Controls.Add(this.lblName);
      this.Controls.Add(this.txtName);
      this.Controls.Add(this.lblEnd);
      this.Controls.Add(this.lblStart);
      this.Controls.Add(this.txtCall);
      this.Controls.Add(this.lblCall);
      this.helpProvider.SetHelpKeyword(this, "fistsawardqsodialog.htm");
      this.helpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.Name = "FistsAwardQsoDetails";
      this.helpProvider.SetShowHelp(this, true);
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "FISTS Award QSO";
      this.Load += new System.EventHandler(this.FistsAwardQsoDetails_Load);
      this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FistsAwardQsoDetails_FormClosed);
      this.grpFieldsFists.ResumeLayout(false);
      this.grpFieldsFists.PerformLayout();
      this.grpFieldsStation.ResumeLayout(false);
      this.grpFieldsStation.PerformLayout();
      this.grpShowFields.ResumeLayout(false);
      this.grpShowFields.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();

    }
  }
}

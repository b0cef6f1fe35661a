using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Diagnostics;
using QuavaVan.FistsAwards;
using QuavaVan;

namespace QuavaVan {
  public class FistsAward {
    /// <summary>Specifies the file format, CSV or ADIF, used to create the Award Entry File, the file used to initialize
    /// the in-memory FistsAward object.
    /// </summary>
    public AwardEntryFileFormat EntryFileFormat {
      get {
        if (!entryFileFormat.HasValue) {
          // The format is worked out on first read and then cached, so changing EntryFileName
          // later does not change it. Any name containing ".csv" anywhere (case-sensitive) is
          // treated as Csv, and every other name as Tsv. A null EntryFileName throws here.
          entryFileFormat = this.EntryFileName.Contains(".csv") ? AwardEntryFileFormat.Csv : AwardEntryFileFormat.Tsv;
        }
        return entryFileFormat.Value;
      }
    } // EntryFileFormat

    /// <summary>The QSOs that count toward this Award.
    /// </summary>
    [XmlIgnore]
    public List<FistsAwardQso> QsoList = new List<FistsAwardQso>(100);

    [XmlIgnore]
    private AwardEntryFileFormat? entryFileFormat = null;

    public class PrefixData {
      public SortedDictionary<string, FistsAwardQso> PrefixChars = new SortedDictionary<string, FistsAwardQso>();
      public bool IncludesFistsQso = false;
    }
    // Used to create the Prefix sticker.
    [XmlIgnore]
    public PrefixData[] PrefixLists = new PrefixData[10] {  // there are 10 possible numParts
      new PrefixData(), new PrefixData(), new PrefixData(),
      new PrefixData(), new PrefixData(), new PrefixData(),
      new PrefixData(), new PrefixData(), new PrefixData(),
      new PrefixData()
    };

 /// <summary>
    /// Parameterless constructor for XML serialization.
    /// </summary>
    private FistsAward() {
    }

    /// <summary>
    /// Constructs an empty in-memory Award object.
    /// </summary>
    /// <param name="title">Award name visible to the user.</param>
    /// <param name="groupId">FISTS-defined Award group identifier.</param>
    /// <param name="categoryId">FISTS-defined Award category identifier.</param>
    /// <param name="validFrom">First datetime of valid QSOs, UTC.</param>
    /// <param name="validTo">Last datetime of valid QSOs, UTC.</param>
    /// <param name="entryFileName">ReadFists Automation Award Entry File name.</param>
    /// <param name="webUrl">Url for Eye Ball Test service.</param>
    /// <param name="scoring">Specifies FISTS-defined scoring scheme number.</param>
    /// <param name="pointsRequired">QSO points required to reach this Award level.</param>
    /// <param name="pointsIncrement">Increment in points between this Award level (sticker) and the next closest to authorize Award sticker.</param>
    /// <param name="bandSet">Specifies FISTS-defined band set rules.</param>
    /// <param name="bands">User-specified band set.</param>
    public FistsAward(string title, FistsAwardGroup.GroupId groupId, FistsAwardCategory.CategoryId categoryId,
      DateTime validFrom, DateTime validTo, string entryFileName, string webUrl, ScoringScheme scoring, int pointsRequired, int pointsIncrement,
      BandSetType bandSet, string[] bands) {
      Title = title;
      GroupId = groupId;
      CategoryId = categoryId;
      ValidFrom = validFrom;
      ValidTo = validTo;
      EntryFileName = entryFileName;
      WebUrl = webUrl;
      Scoring = scoring;
      PointsRequired = pointsRequired;
      PointsIncrement = pointsIncrement;
      // BandSet must be assigned before Bands, because the Bands setter discards its value unless
      // BandSet is already UserDefined.
      BandSet = bandSet;
      Bands = bands;
    } // constructor

    /// <summary>Create a clone of the current FistsAward object, including a list of the QSOs that led
    /// to the Award level, except that PointsRequired is increased by PointsIncrement to make this
    /// an award sticker, capable of initializing the state of an award sticker.
    /// </summary>
    public FistsAward CreateSticker() {
      // The sticker starts from this award's points but must reach PointsRequired +
      // PointsIncrement. For example, 100 required with an increment of 50 gives a sticker needing
      // 150. With an increment of 0, the sticker needs the same level as this award.
      FistsAward stickerAward = new FistsAward(
         this.Title, this.GroupId, this.CategoryId,
        this.ValidFrom, this.ValidTo, this.EntryFileName, this.WebUrl, this.Scoring, this.PointsRequired, this.PointsIncrement,
        this.BandSet, this.bands
        ) {
        PointsRequired = this.PointsRequired+PointsIncrement,
        PointsAchieved = this.PointsAchieved,
        QsoList = new List<FistsAwardQso>(this.QsoList.Count * 2)
      };

      // MostRecentQsoDate is rebuilt from the copied QSOs, because the new object starts at
      // DateTime.MinValue.
      foreach (FistsAwardQso qso in this.QsoList) {
        if (qso.StartTime > stickerAward.MostRecentQsoDate) {
          stickerAward.MostRecentQsoDate = qso.StartTime;
        }
        stickerAward.QsoList.Add(qso.Clone());
      }

      // The sticker counts as already reached only if the carried-over points meet the raised
      // level. For example, 160 points against a required 150 is reached, but 120 points is not
      // and gets MinValue.
      stickerAward.DateAchieved = stickerAward.PointsAchieved >= stickerAward.PointsRequired
        ? this.MostRecentQsoDate
        : DateTime.MinValue;

      return stickerAward;
    } // CreateSticker

    /// <summary>Create a clone of the current FistsAward object made into a band endorsement for the
    /// specified band.
    /// </summary>
    public FistsAward CreateBandEndorsement(string band) {
      // The endorsement starts with no points and no QSOs. Its title comes from the group's title
      // with "{band}" replaced, so the Group lookup can throw here.
      FistsAward bandsAward = new FistsAward(this.Title, this.GroupId, this.CategoryId,
        this.ValidFrom, this.ValidTo, this.EntryFileName, this.WebUrl, this.Scoring, this.PointsRequired, this.PointsIncrement,
        BandSetType.UserDefined, new string[] { band }) {
          Title = this.Group.Title.Replace("{band}", band)
        };
      return bandsAward;
    } // CreateBandEndorsement

    /// <summary>Clears (mostly) the Award to its initialized state.
    /// </summary>
    public void Clear() {
      // Cached Group, Category, AwardId and EntryFileFormat are kept. Only the tally state is
      // reset.
      this.PointsAchieved = 0;
      this.DateAchieved = DateTime.MinValue;
      this.MostRecentQsoDate = DateTime.MinValue;
      this.QsoList.Clear();
      // Each PrefixData is emptied in place, so the ten entries stay the same objects.
      foreach (PrefixData prefixData in this.PrefixLists) {
        prefixData.IncludesFistsQso = false;
        prefixData.PrefixChars.Clear();
      }
    } // Clear

    /// <summary>Award Title, used by Automation to search the A1X Setups table for matching Title.
    /// </summary>
    public string Title;

    /// <summary>The award group that defines this award.
    /// </summary>
    public FistsAwardGroup.GroupId GroupId;

    /// <summary>The award category that defines this Award.
    /// </summary>
    public FistsAwardCategory.CategoryId CategoryId;

    /// <summary>Earliest QSO time recognized for this Award, UTC. The actual time is at the <i>beginning</i> of the
    /// day: 2012-01-01 00:00:00.
    /// </summary>
    public DateTime ValidFrom;

    /// <summary>Last QSO time recognized for this Award, as well as the (date) timestamp
    /// of the award, AFAIK.  The actual time is <i>at the end</i> of the 
    /// day: 2014-12-31 23:59:59.
    /// </summary>
    public DateTime ValidTo;

    /// <summary>Path to the Personalized A1X Awards Table, in XML form.
    /// </summary>
    public string EntryFileName;

    /// <summary>Url of eye-ball test service.
     /// </summary>
    public string WebUrl;

    /// <summary>Specify FISTS-defined scheme for calculating Points per QSO.
    /// </summary>
    public ScoringScheme Scoring;
    
    /// <summary>Specify the award points required for the award level.  Suitable for 
    /// attachment onto an award sticker, to create an award sticker with PointsRequired
    /// set to the next closest award level below.  Not used for points that are dependent
    /// on QSOs, e.g. TwoXQrp.
    /// </summary>
    public int PointsRequired;

    /// <summary>Specify the added points required for the next closest award or award sticker level above this
    /// award level.  An award multiplier.
    /// </summary>
    public int PointsIncrement; 

    /// <summary>Points set for the award, exists in order to maintain Award Stickers.
    /// </summary>
    [XmlIgnore]
    public int PointsAchieved;

    [XmlIgnore]
    public bool Temp;

    public enum BandSetType {
      AllBands = 0,
      NoWarc = 1,
      WarcOnly = 2,
      UserDefined = 3
    }

    public enum ScoringScheme {
      Century = 0,
      Platinum = 1,
      RagChewers = 2,
      RagChewersBand = 3,
      OneXQrp = 4,
      TwoXQrp = 5,
      NightmareAlphaNumeric = 6,
      Millionaire = 7,
      UsaWorkedAllStates = 8,
      UsaWorkedAllStatesBand = 9,
      Prefix = 10,
      Spectrum = 11,
      DownUnder = 12,
      DownUnderPrestige = 13,
      Fea = 14,
      DownUnderGold = 15,
      DownUnderNightmareAlphaNumeric = 16,
      DownUnderFiveDayQrpQsos = 17
    }

    /// <summary>Specify the ham bands on which to earn credit for QSOs for this award.  AllBands,
    /// NoWarc, WarcOnly, or UserDefined.
    /// </summary>
    public BandSetType BandSet; 

    private string[] bands;
    /// <summary>Specify the list of bands that are allowed for QSOs-tally (standard wavelengths for DX such as 
    /// 15m, 20m, etc.).  Only used if BandSet is UserDefined.  Set to null or Count == 0 to accept all bands (without WARC filtering).
    /// </summary>
    public string[] Bands {
      get {
        // Outside UserDefined this reads null and a write is dropped. Set BandSet first.
        return this.BandSet == BandSetType.UserDefined
          ? this.bands
          : null;
      }
      set {
        this.bands = this.BandSet == BandSetType.UserDefined
          ? value
          : null;
      }
    } // Bands

    [XmlIgnore]
    private FistsAwardGroup group = null;
    [XmlIgnore]
    public FistsAwardGroup Group {
      get { // an expensive search, so remember the result for later use.
        if (this.group == null) {
          // The first group with a matching Id is taken. The result is cached, so a later change
          // to GroupId is not seen.
          foreach (FistsAwardGroup m in Utilities.FistsAwards.Groups) {
            if (this.GroupId == m.Id) {
              group = m;
              break;
            }
          } // foreach Group
          // No matching group is treated as a setup error rather than returning null.
          if (group == null) {
            throw new ApplicationException("FistsAwardListBase.FistsAward.Group: group == null");
          } // Group not found
        }
        return group;
      }
    } // Group

    [XmlIgnore]
    private FistsAwardCategory category = null;
    [XmlIgnore]
    public FistsAwardCategory Category {
      get {
        if (category == null) {
          // The first matching category is cached; a later change to CategoryId is not seen.
          foreach (FistsAwardCategory m in Utilities.FistsAwards.Categories) {
            if (this.CategoryId == m.Id) {
              category = m;
              break;
            }
          } // foreach Category
          if (category == null) {
            throw new ApplicationException("FistsAwardListBase.FistsAward.Category: category == null");
          } // not found
        }
        return category;
      }
    } // Category

    [XmlIgnore]
    public bool Achieved {
      get {
        // A PointsRequired of zero or less counts as achieved even with no points.
        return PointsAchieved >= PointsRequired;
      }
    } // Achieved

    [XmlIgnore]
    public float Progress {
      get {
        // Only reached when not achieved, so PointsRequired is above PointsAchieved and not zero.
        // For example, 40 of 100 gives 40f.
        return this.Achieved ? 100f : (100f * this.PointsAchieved / this.PointsRequired);
      }
    } // Progress

    [XmlIgnore]
    public DateTime DateAchieved;

    [XmlIgnore]
    public DateTime MostRecentQsoDate;

    public void AddQso(FistsAwardQso qso, int points) {
      // Once the level is reached, further QSOs are neither counted nor kept in QsoList.
      if (this.PointsAchieved < this.PointsRequired) { // not yet, but QSO is added regardless of whether Award achieved.
        this.PointsAchieved += points;
        if (qso.StartTime > this.MostRecentQsoDate) {
          this.MostRecentQsoDate = qso.StartTime;
        }
        // DateAchieved is the latest QSO time seen so far, not necessarily this QSO's time, since
        // QSOs may arrive out of order.
        if (this.PointsAchieved >= this.PointsRequired) {
          this.DateAchieved = this.MostRecentQsoDate;
        }
        FistsAwardQso newQso = qso.Clone();  // create a record of points earned, no need for everything
        // Points are stored on the copy so RemoveQso can subtract exactly what this QSO added.
        newQso.Points = points;
        this.QsoList.Add(newQso);       // with the same datetime
      } // not yet achieved, need the QSO
    } // AddQso

    public void RemoveQso(FistsAwardQso qso) {
      FistsAwardQso toBeRemovedQso = null;
      foreach (FistsAwardQso q in this.QsoList) {
        // Matching is by Key, and only the first match is removed.
        if (qso.Key == q.Key) {
          toBeRemovedQso = q;
          break;
        }
      }
      // Removing a QSO that is not in the list is treated as an error rather than ignored.
      if (toBeRemovedQso == null) {
        throw new ApplicationException(String.Format("Attempt to remove QSO that doesn't exist from {0}: {1} {2} {3}",
          this.Title, qso.StartTime.ToString(), qso.Callsign.ToString(), qso.Band));
      }
      // MostRecentQsoDate is not recomputed after a removal.
      this.PointsAchieved -= toBeRemovedQso.Points;
      // Dropping below the level clears DateAchieved. It is set again by the AddQso that crosses
      // the level.
      if (this.PointsAchieved < this.PointsRequired) {
        this.DateAchieved = DateTime.MinValue;
      }
      this.QsoList.Remove(toBeRemovedQso);
    } // RemoveQso

    public void ReplaceQsoIfHigherPoints(FistsAwardQso qso, int points) {
      foreach (FistsAwardQso q in this.QsoList) {
        // Only a QSO already in the list for the same MemberNo can be bumped. A member with no QSO
        // in the list is not added here.
        if (qso.MemberNo == q.MemberNo && points > q.Points) { // then this new qso will bump it
          this.RemoveQso(q);
          this.AddQso(qso, points);
          // The list has just been changed, so the foreach must stop; continuing would throw
          // InvalidOperationException.
          break;
        }
      }
    } // ReplaceQsoIfHigherPoints

    internal static FistsAwardDetailsSettings GetSettings(FistsAwardGroup.GroupId groupId) {
      string xmlForAward;
      // Several groups share one settings key. For example, RagChewers and RagChewersBand both use
      // "RagChewers".
      switch (groupId) {
        case FistsAwardGroup.GroupId.Century: 
          xmlForAward = "Century"; 
          break;
        case FistsAwardGroup.GroupId.Platinum:
          xmlForAward = "Platinum"; 
          break;
        case FistsAwardGroup.GroupId.RagChewers: 
        case FistsAwardGroup.GroupId.RagChewersBand:
          xmlForAward = "RagChewers";
          break;
        case FistsAwardGroup.GroupId.OneXQrp:
        case FistsAwardGroup.GroupId.TwoXQrp:
          xmlForAward = "Qrp"; 
          break;
        case FistsAwardGroup.GroupId.NightmareAlphaNumeric: 
          xmlForAward = "NightmareAlphaNumeric"; 
          // Debug.Assert only stops debug builds; release builds still return this key.
          Debug.Assert(false, "Unexpected Award GroupId");
          break;
        case FistsAwardGroup.GroupId.Millionaire: 
          xmlForAward = "Millionaire"; 
          break;
        case FistsAwardGroup.GroupId.UsaWorkedAllStates:
        case FistsAwardGroup.GroupId.UsaWorkedAllStatesBand: 
          xmlForAward = "UsaWorkedAllStates"; 
          Debug.Assert(false, "Unexpected Award GroupId");
          break;
        case FistsAwardGroup.GroupId.Prefix: 
          xmlForAward = "Prefix"; 
          Debug.Assert(false, "Unexpected Award GroupId");
          break;
        case FistsAwardGroup.GroupId.Spectrum: 
          xmlForAward = "Spectrum"; 
          break;
        case FistsAwardGroup.GroupId.DownUnder:
        case FistsAwardGroup.GroupId.DownUnderPrestige: 
          xmlForAward = "DownUnder"; 
          break;
        case FistsAwardGroup.GroupId.DownUnderGold:
          xmlForAward = "DownUnderGold";
          break;
        case FistsAwardGroup.GroupId.DownUnderNightmareAlphaNumeric: 
          xmlForAward = "FduAlphaNumeric"; 
          Debug.Assert(false, "Unexpected Award GroupId");
          break;
        case FistsAwardGroup.GroupId.DownUnderFiveDayQrpQsos: 
          xmlForAward = "FduFiveDayQrpQsos"; 
          break;
        case FistsAwardGroup.GroupId.Fea: 
          xmlForAward = "Fea"; 
          break;
        default:
          // An unknown group leaves SettingsKey at its default.
          xmlForAward = "";
          Debug.Assert(false, "Unexpected Award GroupId");
          break;
      }

      FistsAwardDetailsSettings settings = new FistsAwardDetailsSettings();
      // An empty name means no key is assigned.
      if (xmlForAward.Length > 0) {
        settings.SettingsKey = xmlForAward;
      }
      return settings;
    }

    internal FistsAwardDetailsSettings GetSettings() {
      return FistsAward.GetSettings(this.GroupId);
    } // Settings

    // Other Award GroupId data

    private void InitializeAwardIdBandEndorsement() {
      // This runs once. AwardId starts as None, so a PointsRequired that matches no case below
      // leaves None.
      if(!awardId.HasValue) {
        this.awardId = AwardsConstants.AwardId.None;

        // Get the award.
        switch (this.GroupId) {
          case FistsAwardGroup.GroupId.Century:
            switch (this.PointsRequired) {
              case 100:
                this.awardId = AwardsConstants.AwardId.CenturyBasic;
                break;
              case 250:
                this.awardId = AwardsConstants.AwardId.CenturySilver;
                break;
              case 500:
                this.awardId = AwardsConstants.AwardId.CenturyGold;
                break;
              case 1000:
                this.awardId = AwardsConstants.AwardId.CenturyDiamond;
                break;
              default:
                Debug.Assert(false, "Unexpected PointsRequired (" + this.PointsRequired.ToString() + ") for Century series.");
                break;
            }
            break;
          case FistsAwardGroup.GroupId.Platinum:
            switch (this.PointsRequired) {
              case 100:
                this.awardId = AwardsConstants.AwardId.Platinum;
                break;
              case 250:
                this.awardId = AwardsConstants.AwardId.Platinum250;
                break;
              case 500:
                this.awardId = AwardsConstants.AwardId.Platinum500;
                break;
              default:
                Debug.Assert(false, "Unexpected PointsRequired (" + this.PointsRequired.ToString() + ") for Platinum series.");
                break;
            }
            break;
          case FistsAwardGroup.GroupId.RagChewers:
            this.awardId = AwardsConstants.AwardId.RCC;
            break;
          case FistsAwardGroup.GroupId.RagChewersBand:
            this.awardId = AwardsConstants.AwardId.RCC;
            // This requires UserDefined bands with at least one entry. Otherwise Bands is null or
            // empty and this throws.
            this.awardBand = AwardsConstants.BandToFloat(this.Bands[0]);
            this.awardEndorsement = true;
            break;
          case FistsAwardGroup.GroupId.OneXQrp:
            this.awardId = AwardsConstants.AwardId._1xQRP;
            break;
          case FistsAwardGroup.GroupId.TwoXQrp:
            this.awardId = AwardsConstants.AwardId._2xQRP;
            break;
          case FistsAwardGroup.GroupId.NightmareAlphaNumeric:
            this.awardId = AwardsConstants.AwardId.NANFA;
            break;
          case FistsAwardGroup.GroupId.Millionaire:
            this.awardId = AwardsConstants.AwardId.Millionaire;
            // Any Millionaire level other than 1000000 is reported as an endorsement.
            this.awardEndorsement = this.PointsRequired != 1000000;
            break;
          case FistsAwardGroup.GroupId.UsaWorkedAllStates:
            this.awardId = AwardsConstants.AwardId.WAS;
            break;
          case FistsAwardGroup.GroupId.UsaWorkedAllStatesBand:
            this.awardId = AwardsConstants.AwardId.WAS;
            this.awardBand = AwardsConstants.BandToFloat(this.bands[0]);
            this.awardEndorsement = true;
            break;
          case FistsAwardGroup.GroupId.Prefix:
            this.awardId = AwardsConstants.AwardId.Prefix;
            // Prefix levels above 250 are endorsements.
            this.awardEndorsement = this.PointsRequired > 250;
            break;
          case FistsAwardGroup.GroupId.Spectrum:
            this.awardId = AwardsConstants.AwardId.Spectrum;
            // A null or empty bands leaves the award without a band.
            if (this.bands != null && this.bands.Length > 0) {
              this.awardBand = AwardsConstants.BandToFloat(this.bands[0]);
              this.awardEndorsement = true;
            }
            break;
          case FistsAwardGroup.GroupId.DownUnder:
            this.awardId = AwardsConstants.AwardId.FDUDownUnder;
            break;
          case FistsAwardGroup.GroupId.DownUnderPrestige:
            this.awardId = AwardsConstants.AwardId.FDUDownUnderPrestige;
            this.awardEndorsement = this.PointsRequired > 100;
            break;
          case FistsAwardGroup.GroupId.DownUnderGold:
            // The levels 25, 75 and 150 map in order to FDUGold25, FDUGold50 and FDUGold75. Any
            // other value stays None without an assert.
            switch (this.PointsRequired) {
              case 25:
                this.awardId = AwardsConstants.AwardId.FDUGold25;
                break;
              case 75:
                this.awardId = AwardsConstants.AwardId.FDUGold50;
                break;
              case 150:
                this.awardId = AwardsConstants.AwardId.FDUGold75;
                break;
            }
            break;
          case FistsAwardGroup.GroupId.DownUnderNightmareAlphaNumeric:
            this.awardId = AwardsConstants.AwardId.FDUNightmare;
            break;
          case FistsAwardGroup.GroupId.DownUnderFiveDayQrpQsos:
            this.awardId = AwardsConstants.AwardId.FDUFiveDayQrpQsos;
            break;
        }
      }
    }

    private AwardsConstants.AwardId? awardId = null;
    public AwardsConstants.AwardId AwardId {
      get {
        InitializeAwardIdBandEndorsement();
        // Safe, because the initializer always assigns a value.
        return this.awardId.Value;
      }
    }

    /// <summary>
    /// -1 means the award has no band.
    /// </summary>
    private float awardBand = -1;
    public float AwardBand {
      get {
        InitializeAwardIdBandEndorsement();
        return this.awardBand;
      }
    }

    private bool awardEndorsement = false;
    public bool AwardEndorsement {
      get {
        InitializeAwardIdBandEndorsement();
        return this.awardEndorsement;
      }
    }

    public bool ValidDateTime(FistsAwardQso qso) {
      // Some awards have a different valid range than the Association
      DateTime from = this.ValidFrom == DateTime.MinValue ? this.Group.ValidFrom : this.ValidFrom;
      // Each bound falls back to the group's value independently when it is left at
      // DateTime.MinValue.
      DateTime to = this.ValidTo == DateTime.MinValue ? this.Group.ValidTo : this.ValidTo;

      // Both ends are inclusive, so a QSO at the exact ValidTo time still counts.
      return qso.StartTime >= from && qso.StartTime <= to;
    }
  } // class FistsAward
} // namespace QuavaVan

/*
 * Describes each supported RSGB VHF contest. The constructor switches on the contest id to set a
 * title, a scoring rule, start and end times for the year of the given date, the allowed sections
 * keyed by abbreviation, the one band the contest runs on, whether a club may be nominated, and an
 * entry file-name pattern. It then checks that the requested section and band belong to that
 * contest. Start and end times for the 50MHz and 432MHz UKACs are worked out from the date's month
 * by GetUKACDates; every other contest reads fixed times from a per-year table and throws for any
 * year not listed. The static Contests property builds and caches one sample instance per contest,
 * and AdifBandNameFromBandId maps band ids to ADIF band names.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace QuavaVan
{
  /// <summary>
  /// One instance describes one contest in one year. Every field is filled by the constructor, and
  /// nothing in this class changes them afterwards.
  /// </summary>
  public class RsgbContest
  {
    public RsgbContestId ContestId;
    public string Title;
    /// <summary>
    /// Chosen per contest, and for the UKACs per year. RsgbContestScorer.GetHeader switches on this
    /// value to decide which multiplier counts go into the claimed score.
    /// </summary>
    public RsgbScoringRule ScoringRule;
    /// <summary>
    /// For the fixed-date contests these come straight from the per-year table. For the 50MHz and
    /// 432MHz UKACs they are computed by GetUKACDates from the month of the constructor's date.
    /// </summary>
    public DateTime StartDate;
    public DateTime EndDate;
    /// <summary>
    /// Keyed by section abbreviation and filled by the matching contest case. A repeated
    /// abbreviation within one case would make Dictionary.Add throw. The capacity of 5 is only an
    /// initial size, not a limit.
    /// </summary>
    public Dictionary<string, RsgbContestSection> Sections = new Dictionary<string, RsgbContestSection>(5);
    /// <summary>
    /// The entry of Sections whose key equals the sectionId passed to the constructor. It is set
    /// through TryGetValue, and the constructor throws when no entry matches.
    /// </summary>
    public RsgbContestSection Section;
    /// <summary>
    /// Each contest case adds exactly one band. The dictionary is keyed by band id so that the
    /// constructor and RsgbContestScorer.GetHeader can test membership.
    /// </summary>
    public Dictionary<RsgbContestBandId, RsgbContestBand> Bands = new Dictionary<RsgbContestBandId, RsgbContestBand>(8);
    /// <summary>
    /// The band object passed in by the caller, stored as given rather than the instance kept in
    /// Bands.
    /// </summary>
    public RsgbContestBand Band;
    /// <summary>
    /// When false, RsgbContestScorer.GetHeader blanks the cover sheet's club before writing the
    /// header.
    /// </summary>
    public bool NominateClub;
    /// <summary>
    /// The title plus literal placeholder text, either " {year}.edi" or " {month} {year}.edi". This
    /// class never replaces the placeholders, so the result reads like "50MHz UKAC {month}
    /// {year}.edi".
    /// </summary>
    public string EntryFileName;
    /// <summary>
    /// Backing store for Contests. It stays null until that getter first runs.
    /// </summary>
    private static List<RsgbContest> contestList;

    /// <summary>
    /// Throws if the contest id has no case, if a fixed-date contest has no entry for date.Year, if
    /// sectionId is not among that contest's sections, or if band.BandId is not in Bands. Only the
    /// year of date is read, plus its month for the 50MHz and 432MHz UKACs; the day and time of day
    /// are ignored.
    /// </summary>
    public RsgbContest(RsgbContestId contestId, DateTime date, string sectionId, RsgbContestBand band)
    {
      ContestId = contestId;
      Band = band;
      RsgbContestSection section;
      RsgbContestBand contestBand;
      switch (contestId)
      {
        case RsgbContestId.C50MHzTrophyContest:
          Title = "50MHz Trophy Contest";
          ScoringRule = RsgbScoringRule.M4;
          // Only the year selects the times, so any date in 2010 gives 19 June 14:00 to 20 June
          // 14:00, and a 2012 date throws.
          switch (date.Year)
          {
            case 2010:
              StartDate = new DateTime(2010, 6, 19, 14, 0, 0);
              EndDate = new DateTime(2010, 6, 20, 14, 0, 0);
              break;
            case 2024:
              StartDate = new DateTime(2024, 6, 23, 9, 0, 0);
              EndDate = new DateTime(2024, 6, 23, 12, 0, 0);
              break;
            default:
              throw new Exception(string.Format("No dates available for {0} in {1}", contestId, date.Year));
          }
          section = new RsgbContestSection("SF", "Single Op Fixed");
          Sections.Add(section.Abbreviation, section);
          section = new RsgbContestSection("SO", "Single Op Others");
          Sections.Add(section.Abbreviation, section);
          section = new RsgbContestSection("O", "Open");
          Sections.Add(section.Abbreviation, section);
          section = new RsgbContestSection("6S", "6 hours Single Op Fixed");
          Sections.Add(section.Abbreviation, section);
          section = new RsgbContestSection("6O", "6 hours others");
          Sections.Add(section.Abbreviation, section);
          // This is the only band for this contest, so a band argument for any other band fails
          // the check at the end of the constructor.
          Bands.Add(RsgbContestBandId.B50MHz, new RsgbContestBand(RsgbContestBandId.B50MHz));
          NominateClub = false;
          // The trophy contests use a year-only file-name pattern; the other contests add {month}.
          EntryFileName = Title + " {year}.edi";
          break;
        case RsgbContestId.C50MHzUkac:
          Title = "50MHz UKAC";
          // Years from 2011 on score with M4 and earlier years with M1; the other UKAC cases use
          // the same split.
          ScoringRule = (date.Year >= 2011) ? RsgbScoringRule.M4 : RsgbScoringRule.M1;
          // Unlike the fixed-date contests, the result here depends on the month of date as well
          // as its year.
          GetUKACDates(date, RsgbContestBandId.B50MHz, out StartDate, out EndDate);
          section = new RsgbContestSection("AO", "UKAC Open");
          Sections.Add(section.Abbreviation, section);
          section = new RsgbContestSection("AR", "UKAC Restricted");
          Sections.Add(section.Abbreviation, section);
          section = new RsgbContestSection("AL", "UKAC Low Power");
          Sections.Add(section.Abbreviation, section);
          section = new RsgbContestSection("AX", "UKAC DXers");
          Sections.Add(section.Abbreviation, section);
          Bands.Add(RsgbContestBandId.B50MHz, new RsgbContestBand(RsgbContestBandId.B50MHz));
          NominateClub = true;
          EntryFileName = Title + " {month} {year}.edi";
          break;
        case RsgbContestId.C70MHzTrophyContest:
          Title = "70MHz Trophy Contest";
          ScoringRule = RsgbScoringRule.M1;
          switch (date.Year)
          {
            case 2010:
              StartDate = new DateTime(2010, 7, 18, 10, 0, 0);
              EndDate = new DateTime(2010, 7, 18, 16, 0, 0);
              break;
            default:
              throw new Exception(string.Format("No dates available for {0} in {1}", contestId, date.Year));
          }
          section = new RsgbContestSection("SF", "Single Op Fixed");
          Sections.Add(section.Abbreviation, section);
          section = new RsgbContestSection("SO", "Single Op Others");
          Sections.Add(section.Abbreviation, section);
          section = new RsgbContestSection("O", "Open");
          Sections.Add(section.Abbreviation, section);
          Bands.Add(RsgbContestBandId.B70MHz, new RsgbContestBand(RsgbContestBandId.B70MHz));
          NominateClub = false;
          EntryFileName = Title + " {year}.edi";
          break;
        case RsgbContestId.C70MHzCumulativesContest:
          Title = "70MHz Cumulatives Contest";
          ScoringRule = RsgbScoringRule.KM;
          switch (date.Year)
          {
            case 2010:
              StartDate = new DateTime(2010, 8, 15, 14, 0, 0);
              EndDate = new DateTime(2010, 8, 15, 16, 0, 0);
              break;
            default:
              throw new Exception(string.Format("No dates available for {0} in {1}", contestId, date.Year));
          }
          section = new RsgbContestSection("SF", "Single Op Fixed");
          Sections.Add(section.Abbreviation, section);
          section = new RsgbContestSection("O", "Open");
          Sections.Add(section.Abbreviation, section);
          Bands.Add(RsgbContestBandId.B70MHz, new RsgbContestBand(RsgbContestBandId.B70MHz));
          NominateClub = false;
          EntryFileName = Title + " {month} {year}.edi";
          break;
        case RsgbContestId.C70MHzUkac:
          Title = "70MHz UKAC";
          // Unlike the 50MHz and 432MHz UKACs, this case does not call GetUKACDates; it has times
          // only for the years listed below.
          ScoringRule = (date.Year >= 2011) ? RsgbScoringRule.M4 : RsgbScoringRule.M1;
          switch (date.Year)
          {
            case 2010:
              StartDate = new DateTime(2010, 8, 31, 19, 0, 0);
              EndDate = new DateTime(2010, 8, 31, 21, 30, 0);
              break;
            case 2024:
              StartDate = new DateTime(2024, 6, 23, 9, 0, 0);
              EndDate = new DateTime(2024, 6, 23, 12, 0, 0);
              break;
            default:
              throw new Exception(string.Format("No dates available for {0} in {1}", contestId, date.Year));
          }
          section = new RsgbContestSection("AO", "UKAC Open");
          Sections.Add(section.Abbreviation, section);
          section = new RsgbContestSection("AR", "UKAC Restricted");
          Sections.Add(section.Abbreviation, section);
          // For a 2010 date only AO and AR exist, so asking for AL or AX with a 2010 date makes
          // the section check at the end of the constructor throw.
          if (date.Year >= 2011)
          {
            section = new RsgbContestSection("AL", "UKAC Low Power");
            Sections.Add(section.Abbreviation, section);
            section = new RsgbContestSection("AX", "UKAC DXers");
            Sections.Add(section.Abbreviation, section);
          }
          Bands.Add(RsgbContestBandId.B70MHz, new RsgbContestBand(RsgbContestBandId.B70MHz));
          NominateClub = true;
          EntryFileName = Title + " {month} {year}.edi";
          break;
        case RsgbContestId.C70MHzSecondContest:
          Title = "Second 70MHz Contest";
          ScoringRule = RsgbScoringRule.KM;
          switch (date.Year)
          {
            case 2010:
              StartDate = new DateTime(2010, 9, 12, 9, 0, 0);
              EndDate = new DateTime(2010, 9, 12, 13, 0, 0);
              break;
            default:
              throw new Exception(string.Format("No dates available for {0} in {1}", contestId, date.Year));
          }
          section = new RsgbContestSection("SF", "Single Op Fixed");
          Sections.Add(section.Abbreviation, section);
          section = new RsgbContestSection("O", "Open");
          Sections.Add(section.Abbreviation, section);
          Bands.Add(RsgbContestBandId.B70MHz, new RsgbContestBand(RsgbContestBandId.B70MHz));
          NominateClub = false;
          EntryFileName = Title + " {month} {year}.edi";
          break;
        case RsgbContestId.C50MHzSecondContest:
          Title = "Second 50MHz Contest";
          ScoringRule = RsgbScoringRule.M3;
          switch (date.Year)
          {
            case 2010:
              StartDate = new DateTime(2010, 10, 17, 9, 0, 0);
              EndDate = new DateTime(2010, 10, 17, 13, 0, 0);
              break;
            case 2024:
              StartDate = new DateTime(2024, 6, 23, 9, 0, 0);
              EndDate = new DateTime(2024, 6, 23, 12, 0, 0);
              break;
            default:
              throw new Exception(string.Format("No dates available for {0} in {1}", contestId, date.Year));
          }
          section = new RsgbContestSection("SF", "Single Op Fixed");
          Sections.Add(section.Abbreviation, section);
          section = new RsgbContestSection("O", "Open");
          Sections.Add(section.Abbreviation, section);
          Bands.Add(RsgbContestBandId.B50MHz, new RsgbContestBand(RsgbContestBandId.B50MHz));
          NominateClub = false;
          EntryFileName = Title + " {month} {year}.edi";
          break;
        case RsgbContestId.C144MHzCWMarconi:
          Title = "144 MHz CW Marconi";
          ScoringRule = RsgbScoringRule.KM;
          switch (date.Year)
          {
            case 2010:
              StartDate = new DateTime(2010, 11, 6, 14, 0, 0);
              EndDate = new DateTime(2010, 11, 7, 14, 0, 0);
              break;
            case 2011:
              StartDate = new DateTime(2011, 11, 5, 14, 0, 0);
              EndDate = new DateTime(2011, 11, 6, 14, 0, 0);
              break;
            default:
              throw new Exception(string.Format("No dates available for {0} in {1}", contestId, date.Year));
          }
          section = new RsgbContestSection("SF", "Single Op Fixed");
          Sections.Add(section.Abbreviation, section);
          section = new RsgbContestSection("O", "Open");
          Sections.Add(section.Abbreviation, section);
          section = new RsgbContestSection("6S", "6 hours Single Op Fixed");
          Sections.Add(section.Abbreviation, section);
          section = new RsgbContestSection("60", "6 hours other");
          Sections.Add(section.Abbreviation, section);
          Bands.Add(RsgbContestBandId.B144MHz, new RsgbContestBand(RsgbContestBandId.B144MHz));
          NominateClub = false;
          EntryFileName = Title + " {month} {year}.edi";
          break;
        case RsgbContestId.C70MHzContestCW:
          Title = "70MHz Contest CW";
          ScoringRule = RsgbScoringRule.M1;
          switch (date.Year)
          {
            case 2011:
              StartDate = new DateTime(2011, 5, 15, 9, 0, 0);
              EndDate = new DateTime(2011, 5, 15, 12, 0, 0);
              break;
            default:
              throw new Exception(string.Format("No dates available for {0} in {1}", contestId, date.Year));
          }
          section = new RsgbContestSection("SF", "Single Op Fixed");
          Sections.Add(section.Abbreviation, section);
          section = new RsgbContestSection("O", "Open");
          Sections.Add(section.Abbreviation, section);
          Bands.Add(RsgbContestBandId.B70MHz, new RsgbContestBand(RsgbContestBandId.B70MHz));
          NominateClub = false;
          EntryFileName = Title + " {month} {year}.edi";
          break;
        case RsgbContestId.C432MHzUkac:
          Title = "432MHz UKAC";
          ScoringRule = (date.Year >= 2011) ? RsgbScoringRule.M4 : RsgbScoringRule.M1;
          GetUKACDates(date, RsgbContestBandId.B432MHz, out StartDate, out EndDate);
          section = new RsgbContestSection("AO", "UKAC Open");
          Sections.Add(section.Abbreviation, section);
          section = new RsgbContestSection("AR", "UKAC Restricted");
          Sections.Add(section.Abbreviation, section);
          section = new RsgbContestSection("AL", "UKAC Low Power");
          Sections.Add(section.Abbreviation, section);
          section = new RsgbContestSection("AX", "UKAC DXers");
          Sections.Add(section.Abbreviation, section);
          Bands.Add(RsgbContestBandId.B432MHz, new RsgbContestBand(RsgbContestBandId.B432MHz));
          NominateClub = true;
          EntryFileName = Title + " {month} {year}.edi";
          break;
        case RsgbContestId.C50MHzContestCW:
          Title = "50MHz Contest CW";
          ScoringRule = RsgbScoringRule.KM;
          switch (date.Year)
          {
            case 2015:
              StartDate = new DateTime(2015, 6, 28, 9, 0, 0);
              EndDate = new DateTime(2015, 6, 28, 12, 0, 0);
              break;

            case 2024:
              StartDate = new DateTime(2024, 6, 23, 9, 0, 0);
              EndDate = new DateTime(2024, 6, 23, 12, 0, 0);
              break;

            default:
              throw new Exception(string.Format("No dates available for {0} in {1}", contestId, date.Year));
          }
          section = new RsgbContestSection("SF", "Single Op Fixed");
          Sections.Add(section.Abbreviation, section);
          section = new RsgbContestSection("O", "Open");
          Sections.Add(section.Abbreviation, section);
          Bands.Add(RsgbContestBandId.B50MHz, new RsgbContestBand(RsgbContestBandId.B50MHz));
          NominateClub = false;
          EntryFileName = Title + " {month} {year}.edi";
          break;
        default:
          throw new Exception("Unrecognised contest " + contestId);
      }
      // Section is assigned through the out parameter. The match is ordinal and case-sensitive
      // against the abbreviations added above, so "sf" does not find "SF".
      if (!Sections.TryGetValue(sectionId, out Section))
        throw new Exception(string.Format("Contest '{0}' does not have a '{1}' section", Title, sectionId));
      // Only the band id is compared. The looked-up contestBand is discarded, and Band remains the
      // caller's object.
      if (!Bands.TryGetValue(band.BandId, out contestBand))
        throw new Exception(string.Format("Contest '{0}' does not include the band '{1}'", Title, band.ToString()));
    }

    /// <summary>
    /// Returns a string rep. of this contest
    /// </summary>
    public override string ToString()
    {
      return Title;
    }

    /// <summary>
    /// Computes a UKAC evening slot from the year and month of date; the day of date is ignored.
    /// The 50MHz case uses the fourth Tuesday of the month and the 432MHz case the Tuesday one week
    /// after the first. The slot runs 19:00 to 21:30 when that Tuesday falls within the summer-time
    /// bounds computed below, and 20:00 to 22:30 otherwise. Any band without a case throws.
    /// </summary>
    public static void GetUKACDates(DateTime date, RsgbContestBandId band, out DateTime startDate, out DateTime endDate)
    {
      switch (band)
      {
        case RsgbContestBandId.B50MHz:
          int year = date.Year;
          int month = date.Month;
          DateTime firstOfMonth = new DateTime(year, month, 1);
          // Gives the day number of the first Tuesday, with DayOfWeek counting Sunday as 0 and
          // Tuesday as 2. A month starting on Sunday to Tuesday gives 3 minus that value; a later
          // start gives 10 minus it. For example, January 2010 begins on a Friday (5), so 10 − 5 =
          // 5, the 5th.
          int firstDayOffset = (((int)firstOfMonth.DayOfWeek <= (int)DayOfWeek.Tuesday) ? ((int)DayOfWeek.Tuesday + 1) : ((int)DayOfWeek.Tuesday + 8)) - (int)firstOfMonth.DayOfWeek;
          // Adding three weeks gives the fourth Tuesday, always day 22 to 28, so the DateTime
          // below is valid even in February. For January 2010 this is 5 + 21 = 26.
          int fourthTuesdayDayOffset = firstDayOffset + 21;
          DateTime fourthTuesday = new DateTime(year, month, fourthTuesdayDayOffset);
          // Debug.Assert is compiled only in DEBUG builds, so release builds skip this check.
          System.Diagnostics.Debug.Assert(fourthTuesday.DayOfWeek == DayOfWeek.Tuesday, "Fourth Tuesday date calculation gone wrong");
          DateTime britishSummerTimeStart, britishSummerTimeEnd;
          // Summer time bounds are listed per year. Any year other than 2010 and 2011 takes the
          // last Sunday of March and the last Sunday of October.
          switch (year)
          {
            case 2010:
              // For 2010 and 2011 the bounds are written out literally instead of being computed.
              britishSummerTimeStart = new DateTime(year, 3, 28);
              britishSummerTimeEnd = new DateTime(year, 10, 31);
              break;
            case 2011:
              britishSummerTimeStart = new DateTime(year, 3, 27);
              britishSummerTimeEnd = new DateTime(year, 10, 30);
              break;
            case 2012:
            default:
              // Subtracting the weekday number of the 31st steps back to the Sunday on or before
              // it. In 2024, 31 March is a Sunday, so summer time starts that day; 31 October is a
              // Thursday (4), so it ends on the 27th.
              britishSummerTimeStart = new DateTime(year, 3, 31).AddDays(-(int)new DateTime(year, 3, 31).DayOfWeek);
              britishSummerTimeEnd = new DateTime(year, 10, 31).AddDays(-(int)new DateTime(year, 10, 31).DayOfWeek);
              break;
          }
          // The Tuesday and both bounds all sit at midnight, so this is a day comparison: a
          // Tuesday on or after the starting Sunday and before the ending Sunday counts as summer
          // time.
          bool duringBST = fourthTuesday >= britishSummerTimeStart && fourthTuesday < britishSummerTimeEnd;
          // During summer time both ends of the slot move one hour earlier. For 26 January 2010,
          // which is outside summer time, the slot is 20:00 to 22:30.
          startDate = new DateTime(year, month, fourthTuesdayDayOffset, duringBST ? 19 : 20, 0, 0);
          endDate = new DateTime(year, month, fourthTuesdayDayOffset, duringBST ? 21 : 22, 30, 0);
          break;
        case RsgbContestBandId.B70MHz:
          startDate = new DateTime(2010, 8, 31);
          endDate = new DateTime(2010, 11, 10);
          break;
        case RsgbContestBandId.B432MHz:
          int year2 = date.Year;
          int month2 = date.Month;
          DateTime firstOfMonth2 = new DateTime(year2, month2, 1);
          // Same first-Tuesday arithmetic as the 50MHz case above.
          int firstDayOffset2 = (((int)firstOfMonth2.DayOfWeek <= (int)DayOfWeek.Tuesday) ? ((int)DayOfWeek.Tuesday + 1) : ((int)DayOfWeek.Tuesday + 8)) - (int)firstOfMonth2.DayOfWeek;
          // Adding one week gives the Tuesday after the first, always day 8 to 14. For January
          // 2010 that is 5 + 7 = 12, giving 12 January, 20:00 to 22:30.
          int fourthTuesdayDayOffset2 = firstDayOffset2 + 7;
          DateTime fourthTuesday2 = new DateTime(year2, month2, fourthTuesdayDayOffset2);
          System.Diagnostics.Debug.Assert(fourthTuesday2.DayOfWeek == DayOfWeek.Tuesday, "Fourth Tuesday date calculation gone wrong");
          DateTime britishSummerTimeStart2, britishSummerTimeEnd2;
          // Same summer-time bounds as the 50MHz case, including the computed rule for all years
          // other than 2010 and 2011.
          switch (year2)
          {
            case 2010:
              britishSummerTimeStart2 = new DateTime(year2, 3, 28);
              britishSummerTimeEnd2 = new DateTime(year2, 10, 31);
              break;
            case 2011:
              britishSummerTimeStart2 = new DateTime(year2, 3, 27);
              britishSummerTimeEnd2 = new DateTime(year2, 10, 30);
              break;
            case 2012:
            default:
              britishSummerTimeStart2 = new DateTime(year2, 3, 31).AddDays(-(int)new DateTime(year2, 3, 31).DayOfWeek);
              britishSummerTimeEnd2 = new DateTime(year2, 10, 31).AddDays(-(int)new DateTime(year2, 10, 31).DayOfWeek);
              break;
          }
          bool duringBST2 = fourthTuesday2 >= britishSummerTimeStart2 && fourthTuesday2 < britishSummerTimeEnd2;
          startDate = new DateTime(year2, month2, fourthTuesdayDayOffset2, duringBST2 ? 19 : 20, 0, 0);
          endDate = new DateTime(year2, month2, fourthTuesdayDayOffset2, duringBST2 ? 21 : 22, 30, 0);
          break;
        default:
          startDate = DateTime.MinValue;
          endDate = DateTime.MinValue;
          throw new Exception(string.Format("There is no UKAC on the band {0}", band));
      }
    }

    /// <summary>
    /// Maps a contest band id to its ADIF band name, for example B144MHz to "2m". Any other id
    /// throws, so the empty initial value is never returned.
    /// </summary>
    public static string AdifBandNameFromBandId(RsgbContestBandId id)
    {
      string bandName = "";
      switch (id)
      {
        case RsgbContestBandId.B50MHz:
          bandName = "6m";
          break;
        case RsgbContestBandId.B70MHz:
          bandName = "4m";
          break;
        case RsgbContestBandId.B144MHz:
          bandName = "2m";
          break;
        case RsgbContestBandId.B432MHz:
          bandName = "70cm";
          break;
        default:
          throw new Exception(string.Format("Band {0} is not valid for RSGB VHF Contests", id.ToString()));
      }
      return bandName;
    }

    /// <summary>
    /// Built on first access and cached in contestList, so every later call returns the same list
    /// instance, and any changes callers make to it persist. Each entry pairs a year and a section
    /// that its constructor case accepts. Changing an entry to a year with no listed times, or to a
    /// section the contest lacks, makes this getter throw.
    /// </summary>
    public static List<RsgbContest> Contests
    {
      get
      {
        if (contestList == null)
        {
          contestList = new List<RsgbContest>(10);
          RsgbContest c;
          // Resolves through GetUKACDates to 26 January 2010, 20:00 to 22:30, and scores with M1
          // because the year is before 2011.
          c = new RsgbContest(RsgbContestId.C50MHzUkac, new DateTime(2010, 1, 1), "AR", new RsgbContestBand(RsgbContestBandId.B50MHz));
          contestList.Add(c);
          c = new RsgbContest(RsgbContestId.C50MHzTrophyContest, new DateTime(2010, 1, 1), "SF", new RsgbContestBand(RsgbContestBandId.B50MHz));
          contestList.Add(c);
          c = new RsgbContest(RsgbContestId.C70MHzTrophyContest, new DateTime(2010, 1, 1), "SF", new RsgbContestBand(RsgbContestBandId.B70MHz));
          contestList.Add(c);
          c = new RsgbContest(RsgbContestId.C70MHzCumulativesContest, new DateTime(2010, 1, 1), "SF", new RsgbContestBand(RsgbContestBandId.B70MHz));
          contestList.Add(c);
          c = new RsgbContest(RsgbContestId.C70MHzUkac, new DateTime(2010, 1, 1), "AR", new RsgbContestBand(RsgbContestBandId.B70MHz));
          contestList.Add(c);
          c = new RsgbContest(RsgbContestId.C70MHzSecondContest, new DateTime(2010, 1, 1), "SF", new RsgbContestBand(RsgbContestBandId.B70MHz));
          contestList.Add(c);
          c = new RsgbContest(RsgbContestId.C50MHzSecondContest, new DateTime(2010, 1, 1), "SF", new RsgbContestBand(RsgbContestBandId.B50MHz));
          contestList.Add(c);
          // The Marconi contest has times only for 2010 and 2011, and "6S" is one of its four
          // sections.
          c = new RsgbContest(RsgbContestId.C144MHzCWMarconi, new DateTime(2011, 1, 1), "6S", new RsgbContestBand(RsgbContestBandId.B144MHz));
          contestList.Add(c);
          c = new RsgbContest(RsgbContestId.C70MHzContestCW, new DateTime(2011, 1, 1), "SF", new RsgbContestBand(RsgbContestBandId.B70MHz));
          contestList.Add(c);
          c = new RsgbContest(RsgbContestId.C432MHzUkac, new DateTime(2010, 1, 1), "AR", new RsgbContestBand(RsgbContestBandId.B432MHz));
          contestList.Add(c);
          // The 50MHz CW contest has times only for 2015 and 2024, hence a 2015 date here.
          c = new RsgbContest(RsgbContestId.C50MHzContestCW, new DateTime(2015, 6, 28), "SF", new RsgbContestBand(RsgbContestBandId.B50MHz));
          contestList.Add(c);
        }
        return contestList;
      }
    }
  }
}

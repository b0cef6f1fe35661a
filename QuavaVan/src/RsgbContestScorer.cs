/*
 * Gathers the multipliers found in a contest log and writes the header of a REG1TEST (EDI) entry
 * file. The constructor builds the RsgbContest from the cover sheet, which checks the section and
 * band. Callers then pass DXCC lookups through AddDxcc and postcodes through AddPostCode, and put
 * large locators straight into LargeLocators. GetHeader then chooses the counts the contest's
 * scoring rule uses, multiplies them into the claimed score and writes the header lines up to the
 * QSO records marker.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Collections.Specialized;
using System.Windows.Forms;

namespace QuavaVan
{
  public class RsgbContestScorer
  {
    public RsgbContest Contest;
    public RsgbVhfContestCoverSheet CoverSheet;
    /// <summary>
    /// Filled directly by callers. GetHeader uses the Count as it stands, so every duplicate added
    /// here is counted.
    /// </summary>
    public StringCollection LargeLocators = new StringCollection();
    /// <summary>
    /// Maps each DXCC entity number to the callsign that the lookup returned for the first contact
    /// with that entity.
    /// </summary>
    private Dictionary<int, string> Dxccs = new Dictionary<int, string>(100);
    /// <summary>
    /// Holds upper-cased postcodes, each at most once, as enforced by AddPostCode.
    /// </summary>
    private StringCollection PostCodes = new StringCollection();
    public StringCollection CallsignList = new StringCollection();

    /// <summary>
    /// Initialise scorer
    /// </summary>
    /// <param name="coverSheet">Cover sheet of entry</param>
    public RsgbContestScorer(RsgbVhfContestCoverSheet coverSheet)
    {
      // The RsgbContest constructor throws when the cover sheet's year has no contest times, or
      // its section or band does not belong to the contest. No scorer is created in that case.
      Contest = new RsgbContest(coverSheet.ContestId, coverSheet.Date.StartDate, coverSheet.Section.Abbreviation, coverSheet.Band);
      CoverSheet = coverSheet;
    }

    /// <summary>
    /// Add a DXCC if it hasn't got one
    /// </summary>
    /// <param name="callsign"></param>
    /// <returns>true if added, false if not added</returns>
    public bool AddDxcc(string callsign)
    {
      // Returns true only for the first contact in each entity: two callsigns from the same entity
      // give true, then false.
      bool result = false;
      string actualCallsign;
      // The lookup uses the current clock time, not the time of the contact. Only the returned
      // entity number decides whether the contact adds a multiplier.
      int dxcc = CountryList.GetCountryList(CountryList.ListType.Cl2b, true).GetDxccCountryByCallsign(callsign, DateTime.Now, out actualCallsign);
      if (!Dxccs.ContainsKey(dxcc))
      {
        Dxccs.Add(dxcc, actualCallsign);
        result = true;
      }
      return result;
    }

    public bool AddPostCode(string postCode)
    {
      bool result = false;
      // Upper-cased first, so "AB" and "ab" count as one postcode.
      postCode = postCode.ToUpperInvariant();
      // StringCollection.Contains is a linear, case-sensitive search.
      if (!PostCodes.Contains(postCode))
      {
        Console.WriteLine("New postCode: '" + postCode);
        PostCodes.Add(postCode);
        result = true;
      }
      return result;
    }

    /// <summary>
    /// Gets the header of the file starting from '[REG1TEST;1]'
    /// </summary>
    /// <returns>Header</returns>
    public string GetHeader(int totalQsos, int scoringQsos, int totalPoints, string bestQsoDetails)
    {
      // Throws if the cover sheet's band is not in the contest. The claimed score is totalPoints ×
      // multipliers; under M4 with 1200 points, 3 DXCCs and 12 large locators it is 1200 × 15 =
      // 18000.
      StringBuilder sb = new StringBuilder(4096);
      int locatorCount;
      string cExcs;
      string cWWLs, cWWLB, cExcB, cDxCs, cDxCB, cToSc;
      int multipliers;
      if (!Contest.Bands.ContainsKey(CoverSheet.Band.BandId))
        throw new Exception("Contest '" + Contest.Title + "' does not include the '" + CoverSheet.Band.ToString() + "' band");
      string locator = "";
      // Each count string holds three semicolon-separated numbers. Counts that the scoring rule
      // does not use keep these zero defaults.
      cWWLs = "0;0;0";
      cWWLB = "0";
      cExcs = "0;0;0";
      cExcB = "0";
      cDxCs = "0;0;0";
      cDxCB = "0";
      locatorCount = 0;
      multipliers = 0;
      switch (Contest.ScoringRule)
      {
        case RsgbScoringRule.M1:
          // Under M1 the PExch line carries the first two characters of the cover sheet's
          // exchange, or the whole value if it is shorter; under every other rule it is written
          // empty.
          locator = CoverSheet.PExch;
          if (locator.Length >= 2)
            locator = locator.Substring(0, 2);
          cExcs = PostCodes.Count.ToString() + ";0;" + PostCodes.Count.ToString();
          cDxCs = Dxccs.Count.ToString() + ";0;1";
          multipliers = PostCodes.Count + Dxccs.Count;
          break;
        case RsgbScoringRule.M2:
        case RsgbScoringRule.M5:
          cWWLs = LargeLocators.Count.ToString() + ";0;" + LargeLocators.Count.ToString();
          locatorCount = LargeLocators.Count;
          multipliers = locatorCount;
          break;
        case RsgbScoringRule.M3:
					cExcs = PostCodes.Count.ToString() + ";0;" + PostCodes.Count.ToString();
					cDxCs = Dxccs.Count.ToString() + ";0;" + Dxccs.Count.ToString();
					cWWLs = LargeLocators.Count.ToString() + ";0;" + LargeLocators.Count.ToString();
					multipliers = PostCodes.Count + Dxccs.Count + LargeLocators.Count;
					break;
        case RsgbScoringRule.M4:
          cDxCs = Dxccs.Count.ToString() + ";0;" + Dxccs.Count.ToString();
          cWWLs = LargeLocators.Count.ToString() + ";0;" + LargeLocators.Count.ToString();
          multipliers = Dxccs.Count + LargeLocators.Count;
          break;
        case RsgbScoringRule.KM:
          multipliers = 1;
          break;
        default:
          throw new Exception("The scoring rule '" + Contest.ScoringRule.ToString() + "' does not exist");
      }
      // With no multipliers found, the score equals totalPoints rather than zero.
      if (multipliers == 0)
        multipliers = 1;
      cToSc = totalPoints * multipliers + "";
      // This clears the club on the shared cover sheet object itself, so the blank value persists
      // after this call returns.
      if (!Contest.NominateClub)
        CoverSheet.PClub = "";
      sb.Append("[REG1TEST;1]\r\n");
      // The line break is part of the format string and is copied through literally. MMM writes
      // the month abbreviation of the current culture.
      sb.Append("TName=" + Contest.Title + " " + Contest.StartDate.ToString("dd MMM yyyy" + "\r\n"));
      sb.Append("TDate=" + Contest.StartDate.ToString("yyMMdd") + ";" + Contest.EndDate.ToString("yyMMdd") + "\r\n");
      sb.Append("PCall=" + CoverSheet.PCall + "\r\n");
      sb.Append("PWWLo=" + CoverSheet.PWWLo + "\r\n");
      sb.Append("PExch=" + locator + "\r\n");
      sb.Append("PAdr1=" + CoverSheet.PAdr1 + "\r\n");
      sb.Append("PAdr2=" + CoverSheet.PAdr2 + "\r\n");
      sb.Append("PSect=" + CoverSheet.Section.Title + "\r\n");
      sb.Append("PBand=" + CoverSheet.Band.ToString() + "\r\n");
      sb.Append("PClub=" + CoverSheet.PClub + "\r\n");
      sb.Append("RName=" + CoverSheet.RName + "\r\n");
      sb.Append("RCall=" + CoverSheet.RCall + "\r\n");
      sb.Append("RAdr1=" + CoverSheet.RAdr1 + "\r\n");
      sb.Append("RAdr2=" + CoverSheet.RAdr2 + "\r\n");
      sb.Append("RPoCo=" + CoverSheet.RPoCo + "\r\n");
      sb.Append("RCity=" + CoverSheet.RCity + "\r\n");
      sb.Append("RCoun=" + CoverSheet.RCoun + "\r\n");
      sb.Append("RPhon=" + CoverSheet.RPhon + "\r\n");
      sb.Append("RHBBS=" + CoverSheet.RHBbs + "\r\n");
      sb.Append("MOpe1=" + CoverSheet.MOpe1 + "\r\n");
      sb.Append("MOpe2=" + CoverSheet.MOpe2 + "\r\n");
      sb.Append("STXEq=" + CoverSheet.STxEq + "\r\n");
      sb.Append("SPowe=" + CoverSheet.SPowe + "\r\n");
      sb.Append("SRXEq=" + CoverSheet.SRxEq + "\r\n");
      sb.Append("SAnte=" + CoverSheet.SAnte + "\r\n");
      sb.Append("SAntH=" + CoverSheet.SAntHAgl + ";" + CoverSheet.SAntHAsl + "\r\n");
      sb.Append("CQSOs=" + scoringQsos + ";1\r\n");
      sb.Append("CQSOP=" + totalPoints + "\r\n");
      sb.Append("CWWLs=" + cWWLs + "\r\n");
      sb.Append("CWWLB=" + cWWLB + "\r\n");
      sb.Append("CExcs=" + cExcs + "\r\n");
      sb.Append("CExcB=" + cExcB + "\r\n");
      sb.Append("CDXCs=" + cDxCs + "\r\n");
      sb.Append("CDXCB=" + cDxCB + "\r\n");
      sb.Append("CToSc=" + cToSc + "\r\n");
      sb.Append("CODXC=" + bestQsoDetails + "\r\n");
			sb.Append("[Remarks]\r\n");
			// Remarks are written exactly as stored; only the line break below is added after
			// them.
			if(CoverSheet.Remarks != null)
				sb.Append(CoverSheet.Remarks);
			
      sb.Append("\r\n");
      // The records marker carries totalQsos, while CQSOs above reports scoringQsos.
      sb.Append("[QSORecords;" + totalQsos + "]\r\n");
      return sb.ToString();
    }
  }
}

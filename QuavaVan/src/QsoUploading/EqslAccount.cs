/*
 * Holds one eQSL account: its login, nickname, an optional validity window and the station
 * callsigns it covers. Static helpers read the logbook database through the shared adapter's OleDb
 * connection to collect station callsigns, which GetConsolidatedStationCallsigns merges with each
 * account's own callsigns into one sorted, distinct array. SelectAccount matches a QSO's date and
 * station callsign against the account list to choose the account to upload with. Copy and
 * CopyEqslAccounts build copies in which each account gets its own station callsign list.
 */
using QuavaVan.QsoLogging;
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Diagnostics;

namespace QuavaVan.QsoUploading
{
  public class EqslAccount
  {
    private static string eqslAccountsFile = Utilities.ProductNameAppPath + @"\eqslAccounts.xml";
    /// <summary>
    /// SelectAccount reads this field directly rather than the EqslAccounts property; it starts as
    /// null.
    /// </summary>
    private static List<EqslAccount> eqslAccounts = null;

    public string Callsign;
    public string Password;
    public string Nickname;
    /// <summary>
    /// In SelectAccount, a Start or End at or before Utilities.Year1900 counts as no bound on that
    /// side.
    /// </summary>
    public DateTime Start;
    public DateTime End;
    private List<string> stationCallsigns;

    #region Constants

    /// <summary>
    /// Used only as the starting capacity of lists; the lists still grow past 20 entries.
    /// </summary>
    private const int initialNumberOfAccounts = 20;

    #region XML Element Names

    private const string documentElementName = "eqslAccounts";
    private const string uploadToEqslAttributeName = "uploadToEqsl";

    private const string eqslAccountElementName = "eqslAccount";

    private const string callsignAttributeName = "callsign";
    private const string passwordAttributeName = "password";
    private const string nicknameAttributeName = "nickname";
    private const string startAttributeName = "start";
    private const string endAttributeName = "end";

    private const string stationCallsignsElementName = "stationCallsigns";
    private const string callsignElementName = "callsign";

    #endregion

    #endregion

    #region Constructors

    public EqslAccount(string callsign, string password, string nickname, DateTime start, DateTime end)
    {
      Callsign = callsign;
      Password = password;
      Nickname = nickname;
      Start = start;
      End = end;
      // Every new account starts with an empty station callsign list; callers fill it through
      // StationCallsigns.
      stationCallsigns = new List<string>(initialNumberOfAccounts);
    }

    #endregion

    #region Enumerations

    public enum EqslUploadStates { Never, Manually, AutomaticallyAfterDelay, Automatically }

    #endregion

    #region Local Properties

    /// <summary>
    /// The getter hands out the live list, so adding to or clearing it changes this account
    /// directly.
    /// </summary>
    public List<string> StationCallsigns { get => stationCallsigns; }

    #endregion

    #region Global Properties

    public static EqslUploadStates UploadToEqsl { get => EqslUploadStates.Never; set => _ = value; }

    public static List<EqslAccount> EqslAccounts { get => null; set => _ = value; }

    #endregion

    /// <summary>
    /// ToString - Text dump of the object's fields
    /// </summary>
    /// <returns>String describing the object's fields</returns>
    public override string ToString()
    {
      return string.Format("Callsign {0}, Nickname {1}", Callsign, Nickname);
    }

    /// <summary>
    /// Copy
    /// </summary>
    /// <returns>Copy of this object</returns>
    private EqslAccount Copy()
    {
      EqslAccount copy = new EqslAccount(Callsign, Password, Nickname, Start, End);
      // The copy gets a new list so that editing its station callsigns leaves the original account
      // unchanged; the strings themselves are immutable and can be shared.
      copy.stationCallsigns = new List<string>(this.stationCallsigns);

      return copy;
    }

    /// <summary>
    /// Copy
    /// </summary>
    /// <returns>Copy of this object</returns>
    public static List<EqslAccount> CopyEqslAccounts()
    {
      // Each account goes through Copy, so neither the returned list nor any callsign list inside
      // it is shared with EqslAccounts.
      List<EqslAccount> copy = new List<EqslAccount>(EqslAccounts.Count);
      foreach (EqslAccount eqslAccount in EqslAccounts)
      {
        copy.Add(eqslAccount.Copy());
      }

      return copy;
    }

    /// <summary>
    /// GetConsolidatedStationCallsigns
    /// </summary>
    public static string[] GetConsolidatedStationCallsigns()
    {
      // Builds a list of distinct callsigns: first those found in the log, then each account's own
      // callsign and its station callsigns, with each name added only if it is not already
      // present.
      List<string> stationCallsigns = new List<string>(initialNumberOfAccounts);

      foreach (string stationCallsign in getStationCallsigns())
      {
        stationCallsigns.Add(stationCallsign);
      }

      foreach (EqslAccount eqslAccount in EqslAccounts)
      {
        // Contains uses ordinary case-sensitive string equality, so "g1abc" and "G1ABC" would both
        // be kept.
        if (!stationCallsigns.Contains(eqslAccount.Callsign)) stationCallsigns.Add(eqslAccount.Callsign);
        foreach (string stationCallsign in eqslAccount.StationCallsigns)
        {
          if (!stationCallsigns.Contains(stationCallsign)) stationCallsigns.Add(stationCallsign);
        }
      }

      // Example: log callsigns [G1ABC, M0XYZ] and one account G1ABC with stations [2E0AAA, M0XYZ]
      // give [2E0AAA, G1ABC, M0XYZ] after the sort.
      stationCallsigns.Sort();

      return stationCallsigns.ToArray();
    }
    
    private static List<EqslAccount> load()
    {

      return null;
    }

    /// <summary>
    /// initialiseEqslAccounts
    /// </summary>
    private static List<EqslAccount> intialiseEqslAccounts()
    {
      return null;
    }

    /// <summary>
    /// Get the station callsign from the most recently extracted QSO
    /// </summary>
    /// <returns>Station Callsign</returns>
    private static string getMostRecentStationCallsign()
    {
      string stationCallsign = string.Empty;

      LogbookDataSet.LOGBOOKDataTable table = QsoLogbook.DbTable.Table;
      LogbookDataSetTableAdapters.LOGBOOKTableAdapter adapter = QsoLogbook.DbTable.Adapter;

      // TOP 1 with ORDER BY COL_TIME_ON DESC returns the newest QSO, and the WHERE clause skips
      // rows that have an empty station callsign.
      OleDbCommand command = new OleDbCommand("SELECT TOP 1 COL_STATION_CALLSIGN, COL_TIME_ON FROM logbook WHERE COL_STATION_CALLSIGN <> '' ORDER BY COL_TIME_ON DESC", adapter.Connection);
      // The connection is opened here and closed in the finally block, so it is closed even when
      // the query or the read throws.
      adapter.Connection.Open();
      OleDbDataReader rdr = null;
      try
      {
        rdr = command.ExecuteReader();
        if (rdr.Read())
        {
          stationCallsign = rdr.GetValue(0) as string;
        }
      }
      finally
      {
        if (rdr != null) rdr.Close();
        adapter.Connection.Close();
      }

      // With no matching row in the log, FISTSLogConv.TxtCallsign is tried next, then "?" replaces an
      // empty result.
      if (stationCallsign.Length == 0) stationCallsign = FISTSLogConv.TxtCallsign;
      if (stationCallsign.Length == 0) stationCallsign = "?";

      return stationCallsign;
    }

    /// <summary>
    /// getStationCallsigns - Get a list of the distinct callsigns in the log
    /// </summary>
    /// <returns>List of Station Callsigns</returns>
    private static List<string> getStationCallsigns()
    {
      List<string> callsigns = new List<string>(initialNumberOfAccounts);

      LogbookDataSet.LOGBOOKDataTable table = QsoLogbook.DbTable.Table;
      LogbookDataSetTableAdapters.LOGBOOKTableAdapter adapter = QsoLogbook.DbTable.Adapter;

      // DISTINCT gives one row for each callsign, in ascending order.
      OleDbCommand command = new OleDbCommand("SELECT DISTINCT COL_STATION_CALLSIGN FROM logbook ORDER BY COL_STATION_CALLSIGN ASC", adapter.Connection);
      adapter.Connection.Open();
      OleDbDataReader rdr = null;
      try
      {
        rdr = command.ExecuteReader();
        while (rdr.Read())
        {
          // Debug.WriteLine is compiled only into debug builds.
          Debug.WriteLine(rdr.GetValue(0));
          string callsign = rdr.GetValue(0) as string;
          // A database NULL arrives as DBNull, which "as string" turns into null; null and empty
          // values are both skipped.
          if (!string.IsNullOrEmpty(callsign)) callsigns.Add(callsign);
        }
      }
      finally
      {
        if (rdr != null) rdr.Close();
        adapter.Connection.Close();
      }

      return callsigns;
    }

    public static void Save()
    {
    }

    /// <summary>
    /// Select an account to use to upload the given QSO to EQSL.
    /// </summary>
    /// <param name="date">Date of the QSO</param>
    /// <param name="stationCallsign">Station Callsign of the QSO</param>
    /// <returns>Account to use to upload the QSO</returns>
    public static EqslAccount SelectAccount(DateTime date, string stationCallsign)
    {
      EqslAccount eqslAccount = null;

      // With exactly one account it is returned regardless of the QSO's date or callsign.
      if (eqslAccounts.Count == 1)
      {
        eqslAccount = eqslAccounts[0];
      }
      else
      {
        // The loop has no break, so when several accounts match, the last match in list order
        // wins; null is returned when none match.
        foreach (EqslAccount eqslAccountCandidate in eqslAccounts)
        {
          // Both date bounds are inclusive. Example: account A ends on 31 Dec 2019 and account B
          // starts on 1 Jan 2020, and both list G1ABC; a G1ABC QSO on 1 May 2021 fails A's End
          // test and matches B.
          if ((eqslAccountCandidate.Start <= Utilities.Year1900 || date >= eqslAccountCandidate.Start)
          && (eqslAccountCandidate.End <= Utilities.Year1900 || date <= eqslAccountCandidate.End)
          && eqslAccountCandidate.stationCallsigns.Contains(stationCallsign))
          {
            eqslAccount = eqslAccountCandidate;
          }
        }
      }

      return eqslAccount;
    }
  }
}

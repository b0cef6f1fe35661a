using System;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using PowerUnits = QuavaVan.Utilities.PowerUnit;

namespace QuavaVan.QsoLogging
{
  /// <summary> New QSO spreadsheet form </summary>
  public partial class NewQsoSheet : Form
  {
    #region Methods for populating the Logbook Table

    /// <summary>Given a Row, gets the QSO's Mode from the Mode cell in that Row</summary>
    /// <param name="row">Row to get the data from</param>
    /// <returns>The QSO's Mode</returns>
    private String getMode(DataGridViewRow row)
    {
      DataGridViewCell cell = row.Cells[colIdMode];
      String mode = cell.Value == null ? String.Empty : cell.Value.ToString().ToUpper().Trim();

      String modeEntry = mode;
      String resultMode;
      String resultSubmode;
      AdifMode.GetModeSubmodeFromCombinedEntry(modeEntry, out resultMode, out resultSubmode);
      if (resultMode.Length == 0)
      {
        // The user combined mode entry is not valid.
        cell.ErrorText = String.Format("'{0}' is invalid: '{1}'", getColumnHeaderText(cell), cell.Value);
      }

      // This returns the whole upper-cased entry, such as a combined mode and submode, not the
      // split parts. The split is used only to decide whether the entry is valid.
      return modeEntry;
    }

    /// <summary>Given a Row, gets the QSO's MyPower from the MyPower cell in that Row</summary>
    /// <param name="row">Row to get the data from</param>
    /// <returns>The QSO's MyPower</returns>
    private double getMyPower(DataGridViewRow row)
    {
      return getPower(row.Cells[colIdMyPower]);
    }

    /// <summary>Given a Row, gets the QSO's Callsign from the Callsign cell in that Row</summary>
    /// <param name="row">Row to get the data from</param>
    /// <returns>The QSO's Callsign</returns>
    private String getCall(DataGridViewRow row)
    {
      return getCallsign(row.Cells[colIdCallsign]);
    }

    /// <summary>Given a Row, gets the QSO's Country from the Country cell in that Row</summary>
    /// <param name="row">Row to get the data from</param>
    /// <returns>The QSO's Country</returns>
    private int getCountry(DataGridViewRow row)
    {
      DataGridViewCell cell = row.Cells[colIdCountry];
      // Reading the callsign also validates it, so this can set ErrorText on the Callsign cell as
      // well as the Country cell.
      return getDxcc(cell, getCall(cell.OwningRow));
    }

    /// <summary>Given a Row, gets the QSO's RST Sent from the RST Sent cell in that Row</summary>
    /// <param name="row">Row to get the data from</param>
    /// <returns>The QSO's RST Sent</returns>
    private String getRstSent(DataGridViewRow row)
    {
      DataGridViewCell cell = row.Cells[colIdRstSent];
      return cell.Value == null ? String.Empty : cell.Value.ToString().Trim();
    }

    /// <summary>Given a Row, gets the QSO's Serial Sent from the Serial Sent cell in that Row</summary>
    /// <param name="row">Row to get the data from</param>
    /// <returns>The QSO's Serial Sent (-1 if it is not numeric)</returns>
    private int getSerialSent(DataGridViewRow row)
    {
      return getSerial(row.Cells[colIdSerialSent]);
    }

    /// <summary>Given a cell, gets the serial number from it (Serial Sent or Serial Rcvd column)</summary>
    /// <param name="cell">cell to get the data from</param>
    /// <returns>The Serial (-1 if it is not numeric)</returns>
    private int getSerial(DataGridViewCell cell)
    {
      String serialString = cell.Value == null ? String.Empty : cell.Value.ToString().Trim();
      int serial = -1;
      if (serialString.Length > 0)
      {
        if (!Int32.TryParse(serialString, out serial))
        {
          // TryParse sets serial to 0 on failure. Resetting it to -1 makes non-numeric text fail
          // the check below instead of passing as serial 0.
          serial = -1;
        }
        if (serial < 0)
        {
          cell.ErrorText = String.Format("'{0}' is invalid: '{1}'", getColumnHeaderText(cell), serialString);
        }
      }
      // -1 means blank or invalid, and only the invalid case sets ErrorText. A typed "0" is
      // accepted.
      return serial;
    }

    /// <summary>Given a Row, gets the QSO's RST Rcvd from the RST Rcvd cell in that Row</summary>
    /// <param name="row">Row to get the data from</param>
    /// <returns>The QSO's RST Rcvd</returns>
    private String getRstRcvd(DataGridViewRow row)
    {
      DataGridViewCell cell = row.Cells[colIdRstRcvd];
      return cell.Value == null ? String.Empty : cell.Value.ToString().Trim();
    }

    /// <summary>Given a Row, gets the QSO's Serial Rcvd from the Serial Rcvd cell in that Row</summary>
    /// <param name="row">Row to get the data from</param>
    /// <returns>The QSO's Serial Rcvd (-1 if it is not numeric)</returns>
    private int getSerialRcvd(DataGridViewRow row)
    {
      return getSerial(row.Cells[colIdSerialRcvd]);
    }

    /// <summary>Given a Row, gets the QSO's Extra Rcvd from the Extra Rcvd cell in that Row</summary>
    /// <param name="row">Row to get the data from</param>
    /// <returns>The QSO's Extra Rcvd</returns>
    private String getExtraRcvd(DataGridViewRow row)
    {
      DataGridViewCell cell = row.Cells[colIdExtraRcvd];
      return cell.Value == null ? String.Empty : cell.Value.ToString().Trim();
    }

    /// <summary>Given a Row, gets the QSO's Name from the Name cell in that Row</summary>
    /// <param name="row">Row to get the data from</param>
    /// <returns>The QSO's Name</returns>
    private String getName(DataGridViewRow row)
    {
      DataGridViewCell cell = row.Cells[colIdName];
      String name = cell.Value == null ? String.Empty : cell.Value.ToString().Trim();

      String retValue = name;

      if (loggingSettings.changeNameQTHFirstLetterToCap)
      {
        // Check for any lower case letters at the beginning of the name and convert to uppercase
        // No change to the name if it already begins with a capital
        // No change is the name is empty
        if ((retValue.Length > 0) && (retValue[0] != Char.ToUpper(retValue[0])))
        {
          // Only the first character changes, so "bob smith" becomes "Bob smith". The rest of the
          // text keeps the user's case.
          retValue = Char.ToUpper(retValue[0]) + retValue.Substring(1);
        }
      }

      return retValue;
    }

    /// <summary>Given a Row, gets the QSO's QTH from the QTH cell in that Row</summary>
    /// <param name="row">Row to get the data from</param>
    /// <returns>The QSO's QTH</returns>
    private String getQth(DataGridViewRow row)
    {
      DataGridViewCell cell = row.Cells[colIdQth];
      String qth = cell.Value == null ? String.Empty : cell.Value.ToString().Trim();

      String retValue = qth;

      if (loggingSettings.changeNameQTHFirstLetterToCap)
      {
        // Check for any lower case letters at the beginning of the QTH and convert to uppercase
        // No change to the QTH if it already begins with a capital
        // No change is the QTH is empty
        if ((retValue.Length > 0) && (retValue[0] != Char.ToUpper(retValue[0])))
        {
          retValue = Char.ToUpper(retValue[0]) + retValue.Substring(1);
        }
      }

      return retValue;
    }

    /// <summary>Given a Row, gets the QSO's State from the State cell in that Row</summary>
    /// <param name="row">Row to get the data from</param>
    /// <returns>The QSO's State</returns>
    private String getState(DataGridViewRow row)
    {
      DataGridViewCell cell = row.Cells[colIdState];
      String state = cell.Value == null ? String.Empty : cell.Value.ToString().Trim();

      String retValue = state;
      if (retValue.Length > 0)
      {
        // The state is checked only when the row's country can be resolved. Otherwise the typed
        // text is returned unchecked. Resolving the country can also set errors on the Country and
        // Callsign cells.
        int countryNumber = getCountry(cell.OwningRow);
        if (countryNumber >= 0)
        {
          retValue = AdifState.StringToDb(state, countryNumber);
          if (retValue.Length == 0)
          {
            cell.ErrorText = String.Format("'{0}' is invalid: '{1}'", getColumnHeaderText(cell), state);
          }
        }
      }

      // The value is upper-cased whether or not it passed. An invalid state returns an empty
      // string.
      return retValue.ToUpper();
    }

    /// <summary>Given a Row, gets the QSO's County from the County cell in that Row</summary>
    /// <param name="row">Row to get the data from</param>
    /// <returns>The QSO's County</returns>
    private String getCounty(DataGridViewRow row)
    {
      DataGridViewCell cell = row.Cells[colIdCounty];
      return cell.Value == null ? String.Empty : cell.Value.ToString().Trim();
    }

    /// <summary>Given a Row, gets the QSO's Gridsquare from the Locator cell in that Row</summary>
    /// <param name="row">Row to get the data from</param>
    /// <returns>The QSO's Gridsquare</returns>
    private String getLocator(DataGridViewRow row)
    {
      return getGridsquare(row.Cells[colIdLocator]);
    }

    /// <summary>Given a cell, gets the gridsquare from it (Locator or MyLocator column)</summary>
    /// <param name="cell">cell to get the data from</param>
    /// <returns>The gridsquare</returns>
    private String getGridsquare(DataGridViewCell cell)
    {
      String locator = cell.Value == null ? String.Empty : cell.Value.ToString().Trim().ToUpper();

      String retValue = locator;
      if (retValue.Length > 0)
      {
        // See if it is a valid Gridsquare
        if (AdifGridsquare.StringToDb(retValue).Length == 0)
        {
          cell.ErrorText = String.Format("'{0}' is invalid: '{1}'", getColumnHeaderText(cell), cell.Value);
        }
      }
      // This returns the typed text upper-cased even when it fails the gridsquare check. The check
      // only sets ErrorText.
      return retValue;
    }

    /// <summary>Given a Row, gets the QSO's PropMode from the PropMode cell in that Row</summary>
    /// <param name="row">Row to get the data from</param>
    /// <returns>The QSO's PropMode</returns>
    private String getPropMode(DataGridViewRow row)
    {
      DataGridViewCell cell = row.Cells[colIdPropMode];
      String sPropMode = cell.Value == null ? String.Empty : cell.Value.ToString().Trim();

      String retValue = sPropMode;

      if (retValue.Length > 0)
      {
        retValue = AdifPropMode.GetAdifValue(retValue);
        if (retValue.Length == 0)
        {
          cell.ErrorText = String.Format("'{0}' is invalid: '{1}'", getColumnHeaderText(cell), sPropMode);
        }
      }

      return retValue;
    }

    /// <summary>Given a Row, gets the QSO's QsoComplete from the QsoComplete cell in that Row</summary>
    /// <param name="row">Row to get the data from</param>
    /// <returns>The QSO's QsoComplete</returns>
    private String getQsoComplete(DataGridViewRow row)
    {
      DataGridViewCell cell = row.Cells[colIdQsoComplete];
      String sQsoComplete = cell.Value == null ? String.Empty : cell.Value.ToString().Trim();

      String retValue = sQsoComplete;

      if (retValue.Length > 0)
      {
        retValue = AdifQsoComplete.GetAdifValue(retValue);
        if (retValue.Length == 0)
        {
          cell.ErrorText = String.Format("'{0}' is invalid: '{1}'", getColumnHeaderText(cell), sQsoComplete);
        }
      }

      return retValue;
    }

    /// <summary>Given a Row, gets the SYNETRA Member Number from the SynetraMemberNo cell in that Row</summary>
    /// <param name="row">Row to get the data from</param>
    /// <returns>The SYNETRA Member Number</returns>
    private int getFistsMemberNo(DataGridViewRow row)
    {
      DataGridViewCell cell = row.Cells[colIdFistsMemberNo];
      String sSynetraMemberNo = cell.Value == null ? String.Empty : cell.Value.ToString().Trim();

      int retVal = 0;

      if (sSynetraMemberNo.Length > 0)
      {
        // On a parse failure retVal stays 0. The check below validates the reparsed number, not
        // the typed text, so " 0042" is checked as "42" and non-numeric text as "0".
        Int32.TryParse(sSynetraMemberNo, out retVal);
        if (!Utilities.IsValidFistsMemberNo(retVal.ToString()))
        {
          cell.ErrorText = String.Format("'{0}' (SYNETRA Member Number) is invalid: '{1}'", getColumnHeaderText(cell), sSynetraMemberNo);
        }
      }

      return retVal;
    }

    /// <summary>Given a Row, gets the SYNETRA CC Number from the SynetraCcNo cell in that Row</summary>
    /// <param name="row">Row to get the data from</param>
    /// <returns>The SYNETRA CC Number</returns>
    private int getFistsCcNo(DataGridViewRow row)
    {
      DataGridViewCell cell = row.Cells[colIdFistsCcNo];
      String sSynetraCcNo = cell.Value == null ? String.Empty : cell.Value.ToString().Trim();

      int retVal = 0;

      if (sSynetraCcNo.Length > 0)
      {
        // As with the member number, the reparsed number is what gets validated, so leading zeros
        // and non-numeric text are not seen as typed.
        Int32.TryParse(sSynetraCcNo, out retVal);
        if (!Utilities.IsValidFistsCcNo(retVal.ToString()))
        {
          cell.ErrorText = String.Format("'{0}' (SYNETRA CC Number) is invalid: '{1}'", getColumnHeaderText(cell), sSynetraCcNo);
        }
      }

      return retVal;
    }

    /// <summary>Given a row, gets the area code from the area code cell in the row</summary>
    /// <param name="row">Row to get the data from</param>
    /// <returns>The Area code</returns>
    private String getAreaCode(DataGridViewRow row)
    {
      DataGridViewCell cell = row.Cells[colIdAreaCode];
      String sAreaCode = cell.Value == null ? String.Empty : cell.Value.ToString().Trim();

      String retVal = sAreaCode;

      if (retVal.Length > 0)
      {
        int intAreaCode;
        if (!(Int32.TryParse(retVal, out intAreaCode) && (intAreaCode >= 0)))
        {
          cell.ErrorText = String.Format("'{0}' is invalid: '{1}'", getColumnHeaderText(cell), sAreaCode);
        }
      }

      // The trimmed text is returned, so leading zeros survive. It must parse as a non-negative
      // whole number to avoid an error.
      return retVal;
    }

    /// <summary>Given a Row, gets the QSO's PowerRcvd from the PowerRcvd cell in that Row</summary>
    /// <param name="row">Row to get the data from</param>
    /// <returns>The QSO's PowerRcvd</returns>
    private double getPowerRcvd(DataGridViewRow row)
    {
      return getPower(row.Cells[colIdPowerRcvd]);
    }

    /// <summary>Given a cell, gets the power from it (PowerSent, PowerRcvd or MyPower column)</summary>
    /// <param name="cell">cell to get the data from</param>
    /// <returns>The Power (0 if it is blank)</returns>
    private double getPower(DataGridViewCell cell)
    {
      String powerString = cell.Value == null ? String.Empty : cell.Value.ToString();
      double output = 0;

      // The unit table is filled once, on first use, and shared by every later call.
      if (powerUnits.Count == 0)
      {
        powerUnits.Add(new PowerUnits("uw", 0.000001));
        powerUnits.Add(new PowerUnits("microwatt", 0.000001));
        powerUnits.Add(new PowerUnits("microwatts", 0.000001));
        powerUnits.Add(new PowerUnits("mw", 0.001));
        powerUnits.Add(new PowerUnits("milliwatt", 0.001));
        powerUnits.Add(new PowerUnits("milliwatts", 0.001));
        powerUnits.Add(new PowerUnits("kw", 1000));
        powerUnits.Add(new PowerUnits("kilowatt", 1000));
        powerUnits.Add(new PowerUnits("kilowatts", 1000));
        // Order matters here. The first unit the text ends with wins, so prefixed units must stay
        // ahead of the plain watt forms. If "w" came before "kw", "5kw" would match "w", leave
        // "5k" to parse, and be flagged invalid.
        powerUnits.Add(new PowerUnits("w", 1));
        powerUnits.Add(new PowerUnits("watt", 1));
        powerUnits.Add(new PowerUnits("watts", 1));
      }

      if (powerString.Length > 0)
      {
        // Spaces are removed anywhere in the text and case is ignored. For example, "1.5 kW"
        // becomes "1.5kw", matches "kw", parses "1.5" and gives 1500 W. "500 mW" gives 0.5 W, and
        // "100" with no unit gives 100 W.
        string powerClean = powerString.Replace(" ", "").ToLower();
        double powerMultiplier = 1;
        foreach (PowerUnits powerUnit in powerUnits)
        {
          if (powerClean.EndsWith(powerUnit.Unit))
          {
            powerMultiplier = powerUnit.Multiplier;
            powerClean = powerClean.Substring(0, powerClean.Length - powerUnit.Unit.Length);
            break;
          }
        }
        // Text that does not parse leaves output at 0. The check below then flags it as invalid.
        Double.TryParse(powerClean, out output);

        // Adjust for the Unit multiplier
        output *= powerMultiplier;
        // Accepted range is above 0 up to 10000 W after applying the unit. Anything outside it
        // flags the cell and returns 0, the same value as a blank cell. For example, "20kw" is
        // 20000 W and is too large.
        if (output > 10000)
        {
          cell.ErrorText = String.Format("'{0}' is too large: '{1}'", getColumnHeaderText(cell), powerString);
          output = 0;
        }
        else if (output <= 0)
        {
          cell.ErrorText = String.Format("'{0}' is invalid: '{1}'", getColumnHeaderText(cell), powerString);
          output = 0;
        }
      }
      return output;
    }

    /// <summary>Given a Row, gets the SOTA Ref from the SOTA cell in that Row</summary>
    /// <param name="row">Row to get the data from</param>
    /// <returns>The formatted SOTA ref</returns>
    private String getSota(DataGridViewRow row)
    {
      return getSotaRef(row.Cells[colIdSota]);
    }

    /// <summary>Given a cell, gets the SOTA reference from it (SOTA or MySOTA column)</summary>
    /// <param name="cell">cell to get the data from</param>
    /// <returns>The formatted SOTA ref</returns>
    private String getSotaRef(DataGridViewCell cell)
    {
      String sotaRef = cell.Value == null ? String.Empty : cell.Value.ToString().Trim().ToUpper();

      String retValue = String.Empty;
      if (sotaRef.Length > 0)
      {
        retValue = sotaRef;

        // See if it is a valid SOTA Ref
        if (retValue.Length == 0)
        {
          cell.ErrorText = String.Format("'{0}' is invalid: '{1}'", getColumnHeaderText(cell), sotaRef);
        }
      }
      return retValue;
    }

    /// <summary>Given a Row, gets the Age from the Age cell in that Row</summary>
    /// <param name="row">Row to get the data from</param>
    /// <returns>The Age (0 if it is blank or invalid)</returns>
    private int getAge(DataGridViewRow row)
    {
      DataGridViewCell cell = row.Cells[colIdAge];
      String age = cell.Value == null ? String.Empty : cell.Value.ToString().Trim();

      int retValue = 0;
      if (age.Length > 0)
      {
        retValue = AdifAge.StringToDb(age);

        // The conversion returning 0 is taken as invalid, so 0 here means either blank or invalid.
        if (retValue == 0)
        {
          cell.ErrorText = String.Format("'{0}' is invalid: '{1}'", getColumnHeaderText(cell), age);
        }
      }
      return retValue;
    }

    /// <summary>Given a Row, gets the QSO's Comments from the Comments cell in that Row</summary>
    /// <param name="row">Row to get the data from</param>
    /// <returns>The QSO's Comments</returns>
    private String getComments(DataGridViewRow row)
    {
      DataGridViewCell cell = row.Cells[colIdComments];
      return cell.Value == null ? String.Empty : cell.Value.ToString().Trim();
    }

    /// <summary>Given a Row, gets the QSO's Reply (QSL Message Rcvd) from the QslMsgRcvd cell in that Row</summary>
    /// <param name="row">Row to get the data from</param>
    /// <returns>The QSO's Reply (QSL Message Rcvd)</returns>
    private String getQslMsg(DataGridViewRow row)
    {
      DataGridViewCell cell = row.Cells[colIdQslMsg];
      return cell.Value == null ? String.Empty : cell.Value.ToString().Trim();
    }

    /// <summary>Given a Row, gets the QSO's QslSent from the QslSent cell in that Row</summary>
    /// <param name="row">Row to get the data from</param>
    /// <returns>The QSO's QslSent</returns>
    private String getQslSent(DataGridViewRow row)
    {
      DataGridViewCell cell = row.Cells[colIdQslSent];
      String sQslSent = cell.Value == null ? String.Empty : cell.Value.ToString().Trim();

      String retValue = sQslSent;

      if (retValue.Length > 0)
      {
        retValue = AdifQsl<AdifQslSent>.GetAdifValue(retValue);
        if (retValue.Length == 0)
        {
          cell.ErrorText = String.Format("'{0}' is invalid: '{1}'", getColumnHeaderText(cell), sQslSent);
        }
      }

      return retValue;
    }

    /// <summary>Given a Row, gets the QSO's QslSentDate in UTC from the QslSentDate cell in that Row</summary>
    /// <param name="row">Row to get the data from</param>
    /// <returns>The QSO's QslSentDate in UTC</returns>
    private DateTime getQslSentDateUtc(DataGridViewRow row)
    {
      DataGridViewCell cell = row.Cells[colIdQslSentDate];
      // Year1900 stands for "no date". A date that cannot be read also comes back at or before it,
      // which is what flags the cell below.
      DateTime qslSentDateUtc = Utilities.Year1900;

      String sQslSentDate = cell.Value == null ? String.Empty : cell.Value.ToString().Trim();
      if (sQslSentDate.Length > 0)
      {
        qslSentDateUtc = this.getUtcDateFromDisplayDate(sQslSentDate);
        if (qslSentDateUtc.Date <= Utilities.Year1900)
        {
          cell.ErrorText = String.Format("'{0}' is invalid: '{1}'", getColumnHeaderText(cell), sQslSentDate);
        }
      }
      else
      {
        // If no date provided, check that it should be provided
        DataGridViewCell qslSentCell = cell.OwningRow.Cells[colIdQslSent];
        String sQslSent = qslSentCell.Value == null ? String.Empty : qslSentCell.Value.ToString().Trim();
        // A blank date is an error only when the QSL Sent status on the same row is one that needs
        // a date.
        if ((sQslSent.Length > 0) && AdifQsl<AdifQslSent>.NeedsDate(AdifQsl<AdifQslSent>.GetAdifValue(sQslSent)))
        {
          cell.ErrorText = String.Format("'{0}' date must be provided: '{1}'", getColumnHeaderText(cell), sQslSentDate);
        }
      }

      return qslSentDateUtc;
    }

    /// <summary>Given a Row, gets the QSO's eQSL Sent from the eQSL Sent cell in that Row</summary>
    /// <param name="row">Row to get the data from</param>
    /// <returns>The QSO's eQSL Sent</returns>
    private String getEqslSent(DataGridViewRow row)
    {
      DataGridViewCell cell = row.Cells[colIdEqslSent];
      String sEqslSent = cell.Value == null ? String.Empty : cell.Value.ToString().Trim();

      String retValue = sEqslSent;

      if (retValue.Length > 0)
      {
        retValue = AdifQsl<AdifEqslSent>.GetAdifValue(retValue);
        if (retValue.Length == 0)
        {
          cell.ErrorText = String.Format("'{0}' is invalid: '{1}'", getColumnHeaderText(cell), sEqslSent);
        }
      }

      return retValue;
    }

    /// <summary>Given a Row, gets the QSO's eQSL Sent Date in UTC from the eQSL Sent Date cell in that Row</summary>
    /// <param name="row">Row to get the data from</param>
    /// <returns>The QSO's eQSL Sent Date in UTC</returns>
    private DateTime getEqslSentDateUtc(DataGridViewRow row)
    {
      DataGridViewCell cell = row.Cells[colIdEqslSentDate];
      DateTime eqslSentDateUtc = Utilities.Year1900;

      String sEqslSentDate = cell.Value == null ? String.Empty : cell.Value.ToString().Trim();
      if (sEqslSentDate.Length > 0)
      {
        eqslSentDateUtc = this.getUtcDateFromDisplayDate(sEqslSentDate);
        if (eqslSentDateUtc.Date <= Utilities.Year1900)
        {
          cell.ErrorText = String.Format("'{0}' is invalid: '{1}'", getColumnHeaderText(cell), sEqslSentDate);
        }
      }
      else
      {
        // If no date provided, check that it should be provided
        DataGridViewCell eqslSentCell = cell.OwningRow.Cells[colIdEqslSent];
        String sEqslSent = eqslSentCell.Value == null ? String.Empty : eqslSentCell.Value.ToString().Trim();
        // Same rule as the QSL Sent date, using the row's eQSL Sent status.
        if ((sEqslSent.Length > 0) && AdifQsl<AdifEqslSent>.NeedsDate(AdifQsl<AdifEqslSent>.GetAdifValue(sEqslSent)))
        {
          cell.ErrorText = String.Format("'{0}' date must be provided: '{1}'", getColumnHeaderText(cell), sEqslSentDate);
        }
      }

      return eqslSentDateUtc;
    }

    /// <summary>Given a Row, gets the Station Callsign that was used from the StationCallsign cell in that Row</summary>
    /// <param name="row">Row to get the data from</param>
    /// <returns>The Station Callsign that was used</returns>
    private String getStationCallsign(DataGridViewRow row)
    {
      return getCallsign(row.Cells[colIdStationCallsign]);
    }

    /// <summary>Given a Row, gets the Operator's Callsign from the Operator cell in that Row</summary>
    /// <param name="row">Row to get the data from</param>
    /// <returns>The Operator</returns>
    private String getOperator(DataGridViewRow row)
    {
      return getCallsign(row.Cells[colIdOperatorCallsign]);
    }

    /// <summary>Given a Row, gets the Owner Callsign from the OwnerCallsign cell in that Row</summary>
    /// <param name="row">Row to get the data from</param>
    /// <returns>The Owner Callsign</returns>
    private String getOwnerCallsign(DataGridViewRow row)
    {
      return getCallsign(row.Cells[colIdOwnerCallsign]);
    }

    /// <summary>Given a cell, gets the Callsign (from the Owner, Operator, Station column)</summary>
    /// <param name="cell">cell to get the data from</param>
    /// <returns>The callsign</returns>
    private String getCallsign(DataGridViewCell cell)
    {
      String sCallsign = cell.Value == null ? String.Empty : cell.Value.ToString().Trim();

      String retValue = sCallsign.ToUpper();

      // See if it is a valid callsign
      if (!Utilities.IsValidCallsign(retValue))
      {
        cell.ErrorText = String.Format("'{0}' is invalid: '{1}'", getColumnHeaderText(cell), sCallsign);
      }

      // This returns the upper-cased text whatever the check result. A blank cell is checked too.
      return retValue;
    }

    /// <summary>Given a Row, gets the QSO's MyCountry from the MyCountry cell in that Row</summary>
    /// <param name="row">Row to get the data from</param>
    /// <returns>The QSO's MyCountry</returns>
    private int getMyCountry(DataGridViewRow row)
    {
      DataGridViewCell cell = row.Cells[colIdMyCountry];
      return getDxcc(cell, this.getStationCallsign(cell.OwningRow));
    }

    /// <summary>Given a cell, gets the QSO's DXCC from it (Country or MyCountry column)</summary>
    /// <param name="cell">cell to get the data from</param>
    /// <param name="callsign">The callsign to use to lookup the country, if needed (callsign column cell)</param>
    /// <returns>The QSO's DXCC</returns>
    private int getDxcc(DataGridViewCell cell, String callsign)
    {
      String sCountryName = cell.Value == null ? String.Empty : cell.Value.ToString().Trim();
      int countryNumber = -1;

      DateTime dateOnUtc = getDateUtc(cell.OwningRow);

      if (sCountryName.Length > 0)
      {
        // A named country is looked up only when the row has a date after Year1900. Without a date
        // the result stays -1 and no error is set.
        if (dateOnUtc > Utilities.Year1900)
        {
          // Look up the named Country, with Date.
          countryNumber = CountryList.GetCountryList(CountryList.ListType.Cl2b, true).GetDxccCountryByName(sCountryName, dateOnUtc);
          if (countryNumber < 0)
          {
            // Invalid Country Name (with Date)
            cell.ErrorText = String.Format("'{0}' Country is invalid for the Date: '{1}'", getColumnHeaderText(cell), sCountryName);
          }
        }
      }
      else
      {
        // Look up the country, with callsign and date.
        String match_rule = null;
        // A blank country cell is worked out from the callsign and the row date. This can fail
        // when the callsign itself is unusable.
        countryNumber = CountryList.GetCountryList(CountryList.ListType.Cl2b, true).GetDxccCountryByCallsign(callsign, dateOnUtc, out match_rule);
        if (countryNumber < 0)
        {
          // Couldn't translate country, which should have already been checked by callsign
          cell.ErrorText = String.Format("'{0}' Unable to determine country from callsign: '{1}'", getColumnHeaderText(cell), callsign);
        }
      }

      // Show the column if it is hidden and there was a country error
      if (!string.IsNullOrEmpty(cell.ErrorText) && !cell.OwningColumn.Visible) cell.OwningColumn.Visible = true;

      return countryNumber;
    }

    /// <summary>Given a Row, gets the QSO's MyLocator from the MyLocator cell in that Row</summary>
    /// <param name="row">Row to get the data from</param>
    /// <returns>The QSO's MyLocator</returns>
    private String getMyLocator(DataGridViewRow row)
    {
      return getGridsquare(row.Cells[colIdMyLocator]);
    }

    /// <summary>Given a Row, gets the QSO's MySota ref from the MySota cell in that Row</summary>
    /// <param name="row">Row to get the data from</param>
    /// <returns>The formatted MySota ref</returns>
    private String getMySota(DataGridViewRow row)
    {
      return getSotaRef(row.Cells[colIdMySota]);
    }

    /// <summary>Given a Row, gets the QSO's MyRadio from the MyRadio cell in that Row</summary>
    /// <param name="row">Row to get the data from</param>
    /// <returns>The QSO's MyRadio</returns>
    private String getMyRadio(DataGridViewRow row)
    {
      DataGridViewCell cell = row.Cells[colIdMyRadio];
      return cell.Value == null ? String.Empty : cell.Value.ToString().Trim();
    }

    /// <summary>Given a Row, gets the QSO's MyAntenna from the MyAntenna cell in that Row</summary>
    /// <param name="row">Row to get the data from</param>
    /// <returns>The QSO's MyAntenna</returns>
    private String getMyAntenna(DataGridViewRow row)
    {
      DataGridViewCell cell = row.Cells[colIdMyAntenna];
      return cell.Value == null ? String.Empty : cell.Value.ToString().Trim();
    }

    /// <summary>Given a Row, gets the QSO's Key Info from the MorseKeyInfo cell in that Row</summary>
    /// <param name="row">Row to get the data from</param>
    /// <returns>The QSO's Key Info</returns>
    private String GetMorseKeyInfo(DataGridViewRow row)
    {
      DataGridViewCell cell = row.Cells[colIdMorseKeyInfo];
      return cell.Value == null ? String.Empty : cell.Value.ToString().Trim();
    }

    /// <summary>Given a Row, gets the QSO's Key Type from the MorseKeyType cell in that Row</summary>
    /// <param name="row">Row to get the data from</param>
    /// <returns>The QSO's Key Type</returns>
    private String GetMorseKeyType(DataGridViewRow row)
    {
      DataGridViewCell cell = row.Cells[colIdMorseKeyType];
      String sMorseKeyType = cell.Value == null ? String.Empty : cell.Value.ToString().Trim();

      String retValue = sMorseKeyType;

      if (retValue.Length > 0)
      {
        retValue = AdifMorseKeyType.GetAdifValue(retValue);
        if (retValue.Length == 0)
        {
          cell.ErrorText = String.Format("'{0}' is invalid: '{1}'", getColumnHeaderText(cell), sMorseKeyType);
        }
      }

      return retValue;
    }

    /// <summary>Given a Row, gets my Key Info from the MyMorseKeyInfo cell in that Row</summary>
    /// <param name="row">Row to get the data from</param>
    /// <returns>My Key Info</returns>
    private String GetMyMorseKeyInfo(DataGridViewRow row)
    {
      DataGridViewCell cell = row.Cells[colIdMyMorseKeyInfo];
      return cell.Value == null ? String.Empty : cell.Value.ToString().Trim();
    }

    /// <summary>Given a Row, gets my Key Type from the MyMorseKeyType cell in that Row</summary>
    /// <param name="row">Row to get the data from</param>
    /// <returns>My Key Type</returns>
    private String GetMyMorseKeyType(DataGridViewRow row)
    {
      DataGridViewCell cell = row.Cells[colIdMyMorseKeyType];
      String sMorseKeyType = cell.Value == null ? String.Empty : cell.Value.ToString().Trim();

      String retValue = sMorseKeyType;

      if (retValue.Length > 0)
      {
        retValue = AdifMorseKeyType.GetAdifValue(retValue);
        if (retValue.Length == 0)
        {
          cell.ErrorText = String.Format("'{0}' is invalid: '{1}'", getColumnHeaderText(cell), sMorseKeyType);
        }
      }

      return retValue;
    }

    /// <summary>
    /// New rows start with QSO Complete "Y" and QSL Sent "N". eQSL Sent comes from the settings,
    /// falling back to "N" when that setting has no display value.
    /// </summary>
    private void initializeEnums(DataGridViewRow row)
    {
      row.Cells[colIdQsoComplete].Value = AdifQsoComplete.GetDisplayValue("Y");
      row.Cells[colIdQslSent].Value = AdifQsl<AdifQslSent>.GetDisplayValue("N");
      String bureau = loggingSettings.DefaultEqslSent;
      String defaultEqslSent = AdifQsl<AdifEqslSent>.GetDisplayValue(bureau);
      if (defaultEqslSent.Length == 0)
      {
        defaultEqslSent = AdifQsl<AdifEqslSent>.GetDisplayValue("N");
      }
      row.Cells[colIdEqslSent].Value = defaultEqslSent;
      // The cast holds because the cell was just given a string. When the chosen default needs a
      // date, today's date is filled in using the same "dd MMM yyyy" form as the Date column.
      if (AdifQsl<AdifEqslSent>.NeedsDate(AdifQsl<AdifEqslSent>.GetAdifValue((String)row.Cells[colIdEqslSent].Value)))
      {
        // Populate the date
        row.Cells[colIdEqslSentDate].Value = GetDisplayDateFromUtcDate(getUtcNowWholeSeconds()).ToString("dd MMM yyyy");
      }
    }

    /// <summary>Event handler for when a row is added to the logbook table
    /// This is when we need to process that next row.</summary>
    /// <param name="sender">The object that sent this event.</param>
    /// <param name="e">The parameters of the event.</param>
    private void dgvQsos_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
    {
      try
      {
        DataGridViewRow row = dgvQsos.Rows[e.RowIndex];
        // The header shows the current counter and then advances it, so rows are numbered in the
        // order the grid adds them.
        row.HeaderCell.Value = (rowNumber++).ToString();  // Emulate the ROWID

        // Defaults are set before the copy-down below, so a copied value from the previous row
        // replaces the default in the same column.
        initializeEnums(row);

        // Link to the New Row
        newRow = row;

        if (row.IsNewRow)
        {
          // Populate the Start column from the previous row as a guess for most likely value
          if (e.RowIndex > 0)
          {
            if ((loggingSettings.DefaultQsoStartDateTimeSource == 0) ||
              (loggingSettings.DefaultQsoStartDateTimeSource == 2))
            {
              // The previous End is copied only if it is filled and the user is not currently in
              // that cell, where the value may still be changing. Setting values 0 and 2 take
              // Start from the previous End; any other value stamps the current UTC date and time.
              if (!String.IsNullOrEmpty((String)dgvQsos.Rows[e.RowIndex - 1].Cells[colIdEnd].Value) && dgvQsos.CurrentCell != dgvQsos.Rows[e.RowIndex - 1].Cells[colIdEnd])
              {
                row.Cells[colIdStart].Value = dgvQsos.Rows[e.RowIndex - 1].Cells[colIdEnd].Value;
              }
            }
            else
            {
              DateTime datetimeNowUtc = getUtcNowWholeSeconds();
              row.Cells[colIdDate].Value = GetDisplayDateFromUtcDate(datetimeNowUtc).ToString("dd MMM yyyy");
              row.Cells[colIdStart].Value = GetDisplayDateFromUtcDate(getUtcNowWholeSeconds()).ToString("HH:mm");
            }

            // Only the trailing new row after at least one real row gets copied values and the
            // default QSL message. Rows inserted elsewhere keep only their enum defaults.
            foreach (DataGridViewColumn column in dgvQsos.Columns)
            {
              // A few special cases...
              if (column == colQslMsg)
              {
                // QSL Message (to show on the other station's Log as something to send back to us!)
                row.Cells[column.Index].Value = loggingSettings.defaultQslMsg;
              }

              // If we have an auto-copied column and our previous row doesn't have an error...
              if (((((ColumnProperties)column.Tag) & ColumnProperties.CopyToNewRow) > 0) && string.IsNullOrEmpty(dgvQsos.Rows[e.RowIndex - 1].Cells[column.Index].ErrorText))
              {
                // Copy it down...
                if (!String.IsNullOrEmpty((String)dgvQsos.Rows[e.RowIndex - 1].Cells[column.Index].Value) && dgvQsos.CurrentCell != dgvQsos.Rows[e.RowIndex - 1].Cells[column.Index])
                {
                  // Copy-down happens only for AutoCopyRow columns whose previous cell is filled,
                  // error-free and not being edited. Serial Sent is the exception: it takes the
                  // next number instead of a copy.
                  if (column == colSerialSent)
                  {
                    // Previous column was serial, increment it by 1
                    int serial = getSerialSent(dgvQsos.Rows[e.RowIndex - 1]);

                    if (serial >= 0)
                    {
                      // Padded to at least three digits, so "041" becomes "042" and 999 becomes
                      // "1000". A serial that reads as invalid (-1) leaves the new cell blank.
                      row.Cells[column.Index].Value = (serial + 1).ToString("000");
                    }
                  }
                  else
                  {
                    // Previous row value
                    row.Cells[column.Index].Value = dgvQsos.Rows[e.RowIndex - 1].Cells[column.Index].Value;
                  }
                }
              }
            }
          }
        }
      }
      catch (Exception ex)
      {
        // Exceptions are logged and swallowed, so a failure while pre-filling a row never stops
        // the row being added.
        Logger.Log2(ex);
      }
    }

    #endregion  // Methods for populating the Logbook Table

    /// <summary>Event handler for when an edit begins in one of the cells in the table</summary>
    /// <param name="sender">The object that sent this event.</param>
    /// <param name="e">The parameters of the event.</param>
    private void dgvQsos_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
    {
      try
      {
        previousCellValue = dgvQsos.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
        // Marks editing so that enableControls keeps the save buttons off until the edit finishes.
        // The value from before the edit is kept in previousCellValue.
        editingCell = true;
        enableControls();
      }
      catch (Exception ex)
      {
        Logger.Log2(ex);
      }
    }
    
    /// <summary>What to do when the user clicks the Close button.</summary>
    private void btnClose_Click(object sender, EventArgs e)
    {
      this.Close();
    }

    /// <summary>What to do when the user clicks the Help button.</summary>
    private void btnHelp_Click(object sender, EventArgs e)
    {
      try
      {
        Help.ShowHelp(this, this.helpProvider.HelpNamespace, this.helpProvider.GetHelpNavigator(this), this.helpProvider.GetHelpKeyword(this));
      }
      catch (Exception ex)
      {
        Logger.Log2Box(ex);
      }
    }

    /// <summary>Event handler to capture when the user attempts to close the form.</summary>
    /// <param name="sender">The object that sent this event.</param>
    /// <param name="e">The parameters of the event.</param>
    private void NewQsoSheet_FormClosing(object sender, FormClosingEventArgs e)
    {
      switch (e.CloseReason)
      {
        case CloseReason.None:
        case CloseReason.MdiFormClosing:
        case CloseReason.UserClosing:
        case CloseReason.FormOwnerClosing:
        case CloseReason.ApplicationExitCall:
          // The prompt appears only for these close reasons; Windows shutdown and Task Manager
          // close without asking. Rows.Count counts the trailing new row, so more than 1 means at
          // least one typed QSO.
          if (initialized && dirty && dgvQsos.Rows.Count > 1)
          {
            int numRows = dgvQsos.Rows.Count - 1;
            bool onlyOne = numRows == 1;

            // Format items {0} and {2} are used. For 3 rows the message reads "3 QSOs that have
            // not been added..." and "...logging the QSOs?". The default button is No, so pressing
            // Enter keeps the window open.
            if (MessageBoxEx.Show(this, 
              String.Format("You have typed in {0} not been added to the Logbook yet.\r\n\r\nAre you sure you want to close the window without logging the QSO{2}?\r\n\r\n(Note: the QSO{2} will be in the window next time you open it.)",
                onlyOne ? "a QSO that has" : String.Format("{0} QSOs that have", numRows),
                onlyOne ? String.Empty : "s",
                onlyOne ? String.Empty : "s"),
              String.Format("QSO{0} not added to Logbook", (onlyOne ? String.Empty : "s")), 
              MessageBoxButtons.YesNo,
              MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
            {
              // Cancel close operation
              e.Cancel = true;
            }
          }
          break;
      }
    }

    /// <summary>Enable or disable the save related toolbar buttons, based on the dirty flag and other
    /// situational rules.</summary>
    private void enableControls()
    {
      bool moreThanJustNewRow = dgvQsos.Rows.Count > 1;
      // The save buttons need every condition at once: idle, dirty, at least one typed row, and no
      // cell in edit. Enabled is written only when it changes.
      bool enableSaveButtons = (idle && dirty) &&
        moreThanJustNewRow &&
        (!editingCell);
      if (tsBtnSave.Enabled != enableSaveButtons)
      {
        tsBtnSave.Enabled = enableSaveButtons;
      }
      if (tsBtnSaveClose.Enabled != enableSaveButtons)
      {
        tsBtnSaveClose.Enabled = enableSaveButtons;
      }

      bool enableResetButton = initialized && idle;
      if (tsDdBtnResetLayout.Enabled != enableResetButton)
      {
        tsDdBtnResetLayout.Enabled = enableResetButton;
      }
    }

    /// <summary>Set the dirty flag and enable or disable the save related toolbar buttons.</summary>
    private void setDirty()
    {
      // Only set dirty if the form is initialized
      if (initialized)
      {
        // Changes made before the form is initialized never mark it dirty.
        dirty = true;
        enableControls();
      }
    }

    #region Save and load Backup information

    /// <summary>
    /// Save changes made to backup file
    /// </summary>
    private void saveBackup()
    {
      try
      {
        if (backupEnabled)
        {
          // The named backup file is created or overwritten on each save, so it always holds the
          // full current set of unsaved rows.
          XmlTextWriter xmlOut = new XmlTextWriter(backupFile, Encoding.UTF8);

          // Save state to backup file
          xmlOut.WriteStartDocument();
          xmlOut.WriteStartElement("newQsoSheet");

          int row = -1;
          int column = -1;

          if (dgvQsos.CurrentCell != null)
          {
            try
            {
              row = dgvQsos.CurrentCell.RowIndex;
              column = dgvQsos.CurrentCell.ColumnIndex;
            }
            catch
            {
              // Ignore
            }
          }

          // The current cell is stored as "row" and "column", with -1 for both when there is none.
          // loadBackup reads these back to restore the position.
          xmlOut.WriteAttributeString("row", row.ToString());
          xmlOut.WriteAttributeString("column", column.ToString());

          // Go through QSO Rows
          foreach (DataGridViewRow dgvRow in dgvQsos.Rows)
          {
            if (!dgvRow.IsNewRow)
            {
              xmlOut.WriteStartElement("qso");
              foreach (DataGridViewCell dgvCell in dgvRow.Cells)
              {
                string value = (string)dgvCell.Value;
                if (!String.IsNullOrEmpty(value))
                {
                  // Column names lose their first three characters, the "col" prefix, so
                  // colCallsign is written as Callsign. Blank cells are left out, so a loaded row
                  // keeps the defaults RowsAdded gave those cells. The cast above requires every
                  // cell value to be a string or null.
                  xmlOut.WriteAttributeString(dgvCell.OwningColumn.Name.Substring(3), dgvCell.Value.ToString());
                }
              }

              xmlOut.WriteEndElement();
            }
          }

          xmlOut.WriteEndElement();
          xmlOut.Close();
        }
      }
      catch (Exception ex)
      {
        Logger.Log2(ex);
      }
    }

    /// <summary>
    /// Load backup file, if it exists
    /// </summary>
    /// <returns>The number of QSOs loaded from the backup file</returns>
    private int loadBackup()
    {
      try
      {
        // Backup writing is switched off for the whole load because moving CurrentCell across rows
        // below raises RowLeave, which calls saveBackup. With writing on, the file would be
        // rewritten from a half-filled grid while it is still being read. The finally block turns
        // it back on, even if loading throws.
        backupEnabled = false;

        // Load any backup information
        if (File.Exists(backupFile))
        {
          XmlDocument doc = new XmlDocument();
          doc.Load(backupFile);
          // One grid row per <qso> element, plus one for the grid's trailing new row.
          int rowsNeeded = doc.DocumentElement.ChildNodes.Count + 1;

          if (rowsNeeded > 0)
          {
            int nextDgvQsosRow = 0;

            // Make sure we have enough rows
            while (dgvQsos.Rows.Count < rowsNeeded)
            {
              // Each inserted row raises RowsAdded, which fills the enum defaults and advances
              // rowNumber. The header numbers are overwritten below as the rows are filled.
              dgvQsos.Rows.InsertCopy(0, 0);
            }

            // Copy Log messages to table
            foreach (XmlElement qso in doc.DocumentElement.ChildNodes)
            {
              tsLblStatus.Text = "Loading un-saved QSO " + (nextDgvQsosRow + 1).ToString() + "...";
              lblLoading.Text = "Loading un-saved QSO " + (nextDgvQsosRow + 1).ToString() + "...";
              // Lets the status labels repaint between QSOs. Other queued UI events can also run
              // here while loading is in progress.
              Application.DoEvents();

              DataGridViewRow row = dgvQsos.Rows[nextDgvQsosRow++];
              row.HeaderCell.Value = nextDgvQsosRow.ToString();  // Emulate the ROWID

              int columnIndex = 0;

              foreach (XmlAttribute attr in qso.Attributes)
              {
                String columnName = attr.LocalName;
                // Attribute names are written without the "col" prefix. Names are accepted with or
                // without it, so "Callsign" and "colCallsign" both map to colCallsign.
                if (!columnName.StartsWith("col"))
                {
                  columnName = "col" + columnName;
                }
                try
                {
                  // An attribute naming no existing column gives a null column here. The resulting
                  // exception is logged and only that attribute is skipped.
                  columnIndex = dgvQsos.Columns[columnName].Index;

                  // Copy the attribute value to the row cell
                  DataGridViewCell cell = row.Cells[columnIndex++];
                  cell.Value = attr.Value;
                }
                catch (Exception ex)
                {
                  Logger.Log2(ex);
                }
              }

              // Trigger validations for the row we just placed this info in
              foreach (DataGridViewCell cell in row.Cells)
              {
                if (cell.OwningColumn.Visible)
                {
                  // Setting CurrentCell and running BeginEdit/EndEdit raises the grid's edit
                  // events for each visible cell, so restored values are checked as if typed.
                  // Hidden columns are skipped because the grid cannot make a cell in an invisible
                  // column current.
                  dgvQsos.CurrentCell = cell;
                  dgvQsos.BeginEdit(false);
                  dgvQsos.EndEdit();
                }
              }
            }

            // Re-establish slight positioning
            DataGridViewRow newRow = dgvQsos.Rows[dgvQsos.Rows.Count - 1];
            dgvQsos.FirstDisplayedCell = newRow.Cells[0];
            // The trailing new row is numbered one past the restored rows. For example, 3 restored
            // QSOs give 4 grid rows, and the new row is labelled "4".
            newRow.HeaderCell.Value = dgvQsos.Rows.Count.ToString();  // Emulate the ROWID

            // Enable the save buttons, since we have restored stuff to save
            setDirty();
            enableControls();
          }

          // Restore the current cell the user was in and the position of the scrollbars
          try
          {
            int row = -1;
            int column = -1;
            if (Int32.TryParse(doc.DocumentElement.GetAttribute("row"), out row) &&
                Int32.TryParse(doc.DocumentElement.GetAttribute("column"), out column))
            {
              // Saved indexes of -1 (no current cell) or ones outside the grid throw here. The
              // exception is ignored, so the current cell stays wherever loading left it.
              dgvQsos.CurrentCell = dgvQsos.Rows[row].Cells[column];
            }
          }
          catch
          {
            // Ignore
          }
        }
      }
      catch (Exception ex)
      {
        Logger.Log2(ex);
      }
      finally
      {
        backupEnabled = true;
        tsLblStatus.Text = String.Empty;
      }

      // Return the next spot for a QSO
      return dgvQsos.Rows.Count - 1;
    }

    #endregion  // Save and load Backup information

    #region High level error management functions

    /// <summary>Event handler for when a row is left, to save the backup</summary>
    /// <param name="sender">The object that sent this event.</param>
    /// <param name="e">The parameters of the event.</param>
    private void dgvQsos_RowLeave(object sender, DataGridViewCellEventArgs e)
    {
      try
      {
        // Runs on every row change. It does nothing while loadBackup has backupEnabled switched
        // off.
        saveBackup();
      }
      catch (Exception ex)
      {
        Logger.Log2(ex);
      }
    }

    /// <summary>Given a row, merge all the cell errors into a single row error</summary>
    /// <param name="row">The row object to get the cell error state for</param>
    /// <returns>True if there was an error, false if there wasn't</returns>
    private bool setDgvQsosRowError(DataGridViewRow row)
    {
      bool retVal = false;
      StringBuilder rowError = new StringBuilder(1000);

      foreach (DataGridViewCell cell in row.Cells)
      {
        if (!string.IsNullOrEmpty(cell.ErrorText))
        {
          if (rowError.Length > 0)
          {
            // Cell errors are joined in column order. For example, "A" and "B" give "A.  B".
            rowError.Append(".  ");
          }
          rowError.Append(cell.ErrorText);
          retVal = true;
        }
      }

      if (retVal)
      {
        row.ErrorText = rowError.ToString();
      }
      else
      {
        // A null error clears the row's error mark once every cell is fixed.
        row.ErrorText = null;
      }

      return retVal;
    }

    /// <summary>Event handler for when the data grid view loses the focus.</summary>
    /// <param name="sender">The object that sent this event.</param>
    /// <param name="e">The parameters of the event.</param>
    private void dgvQsos_Leave(object sender, EventArgs e)
    {
      try
      {
      }
      catch (Exception ex)
      {
        Logger.Log2(ex);
      }
    }

    #endregion  // High level error management functions
  }
}

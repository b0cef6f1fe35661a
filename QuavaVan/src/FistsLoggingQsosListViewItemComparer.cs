/*
 * Orders rows of a list of logged contacts by one chosen column, through the non-generic IComparer
 * interface. The column and the sort direction are fixed when the comparer is built. Compare casts
 * both items, reads their underlying logbook rows and switches on the column. Depending on the
 * column it compares numbers, dates, times or text, sometimes after deriving a value such as a
 * distance, a country name or a display label. Any exception inside the comparison is logged and
 * the pair counts as equal, and the result is negated at the end for descending order.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace QuavaVan
{
  internal class FistsLoggingQsosListViewItemComparer : IComparer
  {
    /// <summary>
    /// Selects the branch taken in Compare. A value with no case there makes Compare throw
    /// NotSupportedException, which is caught, so every pair then compares as equal.
    /// </summary>
    private FistsLoggingQsosListColumnId colId;
    /// <summary>
    /// When false, Compare negates its result to give descending order. Both fields are set only by
    /// the constructor, so changing column or direction needs a new comparer instance.
    /// </summary>
    private bool ascending;

    public FistsLoggingQsosListViewItemComparer(FistsLoggingQsosListColumnId colId, bool ascending)
    {
      this.colId = colId;
      this.ascending = ascending;
    }

    /// <summary>
    /// Returns a negative, zero or positive value as x sorts before, with or after y. Both
    /// arguments must be FistsLoggingQsosListViewItem: anything else fails the cast, is logged and
    /// yields 0.
    /// </summary>
    public int Compare(object x, object y)
    {
      // Every branch assigns r only as its final step, so an exception anywhere in the switch
      // leaves r at 0 and the pair compares as equal.
      int r = 0;
      try
      {
        FistsLoggingQsosListViewItem fx = (FistsLoggingQsosListViewItem)x;
        FistsLoggingQsosListViewItem fy = (FistsLoggingQsosListViewItem)y;

        // All comparisons read the data rows behind the list items, not the text shown in the list
        // cells.
        LogbookDataSet.LOGBOOKRow rx = fx.Row;
        LogbookDataSet.LOGBOOKRow ry = fy.Row;

        // Numeric columns use explicit less-than and greater-than tests that yield -1, 0 or +1.
        // Text columns use String.Compare, which is culture-sensitive and places null before any
        // string.
        switch (colId)
        {
          // Compares the full start timestamp, so both the day and the time of day count.
          case FistsLoggingQsosListColumnId.Date:
            r = DateTime.Compare(rx.COL_TIME_ON, ry.COL_TIME_ON);
            break;
          // Only the time of day counts here: a contact at 23:00 on one day sorts after one at
          // 01:00 on the next day, the reverse of the Date column.
          case FistsLoggingQsosListColumnId.TimeOn:
            r = TimeSpan.Compare(rx.COL_TIME_ON.TimeOfDay, ry.COL_TIME_ON.TimeOfDay);
            break;
          case FistsLoggingQsosListColumnId.TimeOff:
            r = TimeSpan.Compare(rx.COL_TIME_OFF.TimeOfDay, ry.COL_TIME_OFF.TimeOfDay);
            break;
          case FistsLoggingQsosListColumnId.Callsign:
            r = String.Compare(rx.COL_CALL, ry.COL_CALL);
            break;
          // Orders bands by the frequency that Utilities.AdifBandToFrequency returns for each band
          // value, not alphabetically by band text.
          case FistsLoggingQsosListColumnId.Band:
            {
              double fqx = Utilities.AdifBandToFrequency(rx.COL_BAND);
              double fqy = Utilities.AdifBandToFrequency(ry.COL_BAND);
              // If either double is NaN, both tests are false and r stays 0, so such a row
              // compares equal to every other row. The same holds in the other floating-point
              // branches below.
              if (fqx < fqy)
              {
                r = -1;
              }
              else if (fqx > fqy)
              {
                r = +1;
              }
            }
            break;
          case FistsLoggingQsosListColumnId.Freq:
            {
              Double fqx = rx.COL_FREQ;
              Double fqy = ry.COL_FREQ;
              if (fqx < fqy)
              {
                r = -1;
              }
              else if (fqx > fqy)
              {
                r = +1;
              }
            }
            break;
          case FistsLoggingQsosListColumnId.Mode:
            // Sorts on the single string built from each row's mode and submode, not on the mode
            // column alone.
            r = String.Compare(AdifMode.GetCombinedEntryFromModeSubmode(rx.COL_MODE, rx.COL_SUBMODE), AdifMode.GetCombinedEntryFromModeSubmode(ry.COL_MODE, ry.COL_SUBMODE));
            break;
          case FistsLoggingQsosListColumnId.RstSent:
            r = String.Compare(rx.COL_RST_SENT, ry.COL_RST_SENT);
            break;
          case FistsLoggingQsosListColumnId.RstRcvd:
            r = String.Compare(rx.COL_RST_RCVD, ry.COL_RST_RCVD);
            break;
          case FistsLoggingQsosListColumnId.Name:
            r = String.Compare(rx.COL_NAME, ry.COL_NAME);
            break;
          case FistsLoggingQsosListColumnId.Qth:
            r = String.Compare(rx.COL_QTH, ry.COL_QTH);
            break;
          case FistsLoggingQsosListColumnId.GridSquare:
            r = String.Compare(rx.COL_GRIDSQUARE, ry.COL_GRIDSQUARE);
            break;
          case FistsLoggingQsosListColumnId.TxPwr:
            {
              Double px = rx.COL_TX_PWR;
              Double py = ry.COL_TX_PWR;
              if (px < py)
              {
                r = -1;
              }
              else if (px > py)
              {
                r = +1;
              }
            }
            break;
          case FistsLoggingQsosListColumnId.Comment:
            r = String.Compare(rx.COL_COMMENT, ry.COL_COMMENT);
            break;
          case FistsLoggingQsosListColumnId.RxPwr:
            {
              Double px = rx.COL_RX_PWR;
              Double py = ry.COL_RX_PWR;
              if (px < py)
              {
                r = -1;
              }
              else if (px > py)
              {
                r = +1;
              }
            }
            break;
          case FistsLoggingQsosListColumnId.State:
            r = String.Compare(rx.COL_STATE, ry.COL_STATE);
            break;
          case FistsLoggingQsosListColumnId.StationCallsign:
            r = String.Compare(rx.COL_STATION_CALLSIGN, ry.COL_STATION_CALLSIGN);
            break;
          case FistsLoggingQsosListColumnId.Srx:
            {
              // Srx, Stx, Age, Dxcc, both member-number columns and MyDxcc compare as integers, so
              // 9 sorts before 10, where a text comparison would put "10" first.
              int px = rx.COL_SRX;
              int py = ry.COL_SRX;
              if (px < py)
              {
                r = -1;
              }
              else if (px > py)
              {
                r = +1;
              }
            }
            break;
          case FistsLoggingQsosListColumnId.Stx:
            {
              int px = rx.COL_STX;
              int py = ry.COL_STX;
              if (px < py)
              {
                r = -1;
              }
              else if (px > py)
              {
                r = +1;
              }
            }
            break;
          case FistsLoggingQsosListColumnId.SrxString:
            r = String.Compare(rx.COL_SRX_STRING, ry.COL_SRX_STRING);
            break;
          case FistsLoggingQsosListColumnId.Age:
            {
              int px = rx.COL_AGE;
              int py = ry.COL_AGE;
              if (px < py)
              {
                r = -1;
              }
              else if (px > py)
              {
                r = +1;
              }
            }
            break;
          case FistsLoggingQsosListColumnId.Dxcc:
            {
              int px = rx.COL_DXCC;
              int py = ry.COL_DXCC;
              if (px < py)
              {
                r = -1;
              }
              else if (px > py)
              {
                r = +1;
              }
            }
            break;
          case FistsLoggingQsosListColumnId.MyCountry:
            r = String.Compare(rx.COL_MY_COUNTRY, ry.COL_MY_COUNTRY);
            break;
          case FistsLoggingQsosListColumnId.Operator:
            r = String.Compare(rx.COL_OPERATOR, ry.COL_OPERATOR);
            break;
          case FistsLoggingQsosListColumnId.OwnerCallsign:
            r = String.Compare(rx.COL_OWNER_CALLSIGN, ry.COL_OWNER_CALLSIGN);
            break;
          case FistsLoggingQsosListColumnId.MyGridSquare:
            r = String.Compare(rx.COL_MY_GRIDSQUARE, ry.COL_MY_GRIDSQUARE);
            break;
          case FistsLoggingQsosListColumnId.FistsMemberNo:
            {
              int px = rx.COL_FISTS;
              int py = ry.COL_FISTS;
              if (px < py)
              {
                r = -1;
              }
              else if (px > py)
              {
                r = +1;
              }
            }
            break;
          case FistsLoggingQsosListColumnId.FistsCcNo:
            {
              int px = rx.COL_FISTS_CC;
              int py = ry.COL_FISTS_CC;
              if (px < py)
              {
                r = -1;
              }
              else if (px > py)
              {
                r = +1;
              }
            }
            break;
          case FistsLoggingQsosListColumnId.AlphaNumeric:
            // Orders by the NightmareKey that Callsign.GetCallsign gives for each call, not by the
            // call text itself.
            r = String.Compare(Callsign.GetCallsign(rx.COL_CALL).NightmareKey, Callsign.GetCallsign(ry.COL_CALL).NightmareKey);
            break;
          case FistsLoggingQsosListColumnId.AreaCode:
            {
              String sx;
              // The area code is extracted from each row's comment text, and the two extracted
              // strings are then compared as text.
              Utilities.ExtractAreaCodeFromComment(rx.COL_COMMENT, out sx);
              String sy;
              Utilities.ExtractAreaCodeFromComment(ry.COL_COMMENT, out sy);
              r = String.Compare(sx, sy);
            }
            break;
          case FistsLoggingQsosListColumnId.MyDxcc:
            {
              int px = rx.COL_MY_DXCC;
              int py = ry.COL_MY_DXCC;
              if (px < py)
              {
                r = -1;
              }
              else if (px > py)
              {
                r = +1;
              }
            }
            break;
          case FistsLoggingQsosListColumnId.Country:
            {
              // Sorts by the country name looked up from the DXCC number, so the order is
              // alphabetical by name, unlike the numeric order of the Dxcc column.
              Int32 ix = rx.COL_DXCC;
              Int32 iy = ry.COL_DXCC;
              String sx;
              // The country list is requested again for each row, which means two lookups per
              // comparison.
              CountryList.GetCountryList(CountryList.ListType.Cl2b, true).GetDxccCountryByNumber(ix, out sx);
              String sy;
              CountryList.GetCountryList(CountryList.ListType.Cl2b, true).GetDxccCountryByNumber(iy, out sy);
              r = String.Compare(sx, sy);
            }
            break;
          case FistsLoggingQsosListColumnId.Distance:
            {
              // -1 marks a row that lacks either grid square. In ascending order such rows sort
              // before any row whose computed distance is zero or more.
              int dx = -1;
              int dy = -1;
              if (rx.COL_MY_GRIDSQUARE.Length > 0 && rx.COL_GRIDSQUARE.Length > 0)
              {
                dx = MLocator.GetDistanceCeilingInt(rx.COL_MY_GRIDSQUARE, rx.COL_GRIDSQUARE);
              }
              if (ry.COL_MY_GRIDSQUARE.Length > 0 && ry.COL_GRIDSQUARE.Length > 0)
              {
                dy = MLocator.GetDistanceCeilingInt(ry.COL_MY_GRIDSQUARE, ry.COL_GRIDSQUARE);
              }
              if (dx < dy)
              {
                r = -1;
              }
              else if (dx > dy)
              {
                r = +1;
              }
            }
            break;
          case FistsLoggingQsosListColumnId.Prefix:
            // Compares the prefixes that Callsign.GetCallsign derives from each call, so calls
            // sharing a prefix keep no defined order among themselves.
            r = String.Compare(Callsign.GetCallsign(rx.COL_CALL).Prefix, Callsign.GetCallsign(ry.COL_CALL).Prefix);
            break;
          case FistsLoggingQsosListColumnId.QslMsg:
            r = String.Compare(rx.COL_QSLMSG, ry.COL_QSLMSG);
            break;
          case FistsLoggingQsosListColumnId.Duration:
            {
              // Duration is time off minus time on. For example, 10:00 to 10:15 gives 15 minutes,
              // while a time off earlier than the time on gives a negative span that sorts first.
              TimeSpan _x = rx.COL_TIME_OFF - rx.COL_TIME_ON;
              TimeSpan _y = ry.COL_TIME_OFF - ry.COL_TIME_ON;
              if (_x < _y)
              {
                r = -1;
              }
              else if (_x > _y)
              {
                r = +1;
              }
            }
            break;
          case FistsLoggingQsosListColumnId.QslRcvd:
            {
              String sx = rx.COL_QSL_RCVD;
              String sy = ry.COL_QSL_RCVD;
              // An empty received status is treated as "N" before mapping. Rows are then ordered
              // by the text of the display value, not by the stored code.
              if (sx.Length == 0)
              {
                sx = "N";
              }
              if (sy.Length == 0)
              {
                sy = "N";
              }
              r = String.Compare(AdifQsl<AdifQslRcvd>.GetDisplayValue(sx), AdifQsl<AdifQslRcvd>.GetDisplayValue(sy));
            }
            break;
          case FistsLoggingQsosListColumnId.QslRcvdDate:
            {
              // The date counts only when NeedsDate reports that the status calls for one.
              // Otherwise DateTime.MinValue is kept, so rows without a relevant date sort first in
              // ascending order.
              DateTime qx = DateTime.MinValue;
              DateTime qy = DateTime.MinValue;
              if (AdifQsl<AdifQslRcvd>.NeedsDate(rx.COL_QSL_RCVD)) { qx = rx.COL_QSLRDATE; }
              if (AdifQsl<AdifQslRcvd>.NeedsDate(ry.COL_QSL_RCVD)) { qy = ry.COL_QSLRDATE; }
              r = DateTime.Compare(qx, qy);
            }
            break;
          case FistsLoggingQsosListColumnId.QslSent:
            {
              String sx = rx.COL_QSL_SENT;
              String sy = ry.COL_QSL_SENT;
              // Same handling as the received column: an empty status becomes "N" and the display
              // texts are compared.
              if (sx.Length == 0)
              {
                sx = "N";
              }
              if (sy.Length == 0)
              {
                sy = "N";
              }
              r = String.Compare(AdifQsl<AdifQslSent>.GetDisplayValue(sx), AdifQsl<AdifQslSent>.GetDisplayValue(sy));
            }
            break;
          case FistsLoggingQsosListColumnId.QslSentDate:
            {
              DateTime qx = DateTime.MinValue;
              DateTime qy = DateTime.MinValue;
              if (AdifQsl<AdifQslSent>.NeedsDate(rx.COL_QSL_SENT)) { qx = rx.COL_QSLSDATE; }
              if (AdifQsl<AdifQslSent>.NeedsDate(ry.COL_QSL_SENT)) { qy = ry.COL_QSLSDATE; }
              r = DateTime.Compare(qx, qy);
            }
            break;
          // The eQSL status and date columns below repeat the QSL pattern, each with its own
          // status type.
          case FistsLoggingQsosListColumnId.EqslRcvd:
            {
              String sx = rx.COL_EQSL_QSL_RCVD;
              String sy = ry.COL_EQSL_QSL_RCVD;
              if (sx.Length == 0)
              {
                sx = "N";
              }
              if (sy.Length == 0)
              {
                sy = "N";
              }
              r = String.Compare(AdifQsl<AdifEqslRcvd>.GetDisplayValue(sx), AdifQsl<AdifEqslRcvd>.GetDisplayValue(sy));
            }
            break;
          case FistsLoggingQsosListColumnId.EqslRcvdDate:
            {
              DateTime qx = DateTime.MinValue;
              DateTime qy = DateTime.MinValue;
              if (AdifQsl<AdifEqslRcvd>.NeedsDate(rx.COL_EQSL_QSL_RCVD)) { qx = rx.COL_EQSL_QSLRDATE; }
              if (AdifQsl<AdifEqslRcvd>.NeedsDate(ry.COL_EQSL_QSL_RCVD)) { qy = ry.COL_EQSL_QSLRDATE; }
              r = DateTime.Compare(qx, qy);
            }
            break;
          case FistsLoggingQsosListColumnId.EqslSent:
            {
              String sx = rx.COL_EQSL_QSL_SENT;
              String sy = ry.COL_EQSL_QSL_SENT;
              if (sx.Length == 0)
              {
                sx = "N";
              }
              if (sy.Length == 0)
              {
                sy = "N";
              }
              r = String.Compare(AdifQsl<AdifEqslSent>.GetDisplayValue(sx), AdifQsl<AdifEqslSent>.GetDisplayValue(sy));
            }
            break;
          case FistsLoggingQsosListColumnId.EqslSentDate:
            {
              DateTime qx = DateTime.MinValue;
              DateTime qy = DateTime.MinValue;
              if (AdifQsl<AdifEqslSent>.NeedsDate(rx.COL_EQSL_QSL_SENT)) { qx = rx.COL_EQSL_QSLSDATE; }
              if (AdifQsl<AdifEqslSent>.NeedsDate(ry.COL_EQSL_QSL_SENT)) { qy = ry.COL_EQSL_QSLSDATE; }
              r = DateTime.Compare(qx, qy);
            }
            break;
          case FistsLoggingQsosListColumnId.MyRadio:
            r = String.Compare(rx.COL_MY_RIG, ry.COL_MY_RIG);
            break;
          case FistsLoggingQsosListColumnId.MyAntenna:
            r = String.Compare(rx.COL_MY_ANTENNA, ry.COL_MY_ANTENNA);
            break;
          case FistsLoggingQsosListColumnId.County:
            r = String.Compare(rx.COL_CNTY, ry.COL_CNTY);
            break;
          case FistsLoggingQsosListColumnId.Sota:
            r = String.Compare(rx.COL_SOTA_REF, ry.COL_SOTA_REF);
            break;
          case FistsLoggingQsosListColumnId.MySota:
            r = String.Compare(rx.COL_MY_SOTA_REF, ry.COL_MY_SOTA_REF);
            break;
          case FistsLoggingQsosListColumnId.PropMode:
            // Compares the display values of the propagation modes rather than their stored codes.
            r = String.Compare(AdifPropMode.GetDisplayValue(rx.COL_PROP_MODE), AdifPropMode.GetDisplayValue(ry.COL_PROP_MODE));
            break;
          case FistsLoggingQsosListColumnId.QsoComplete:
            {
              String sx = rx.COL_QSO_COMPLETE;
              String sy = ry.COL_QSO_COMPLETE;
              // Unlike the QSL columns, an empty completion status defaults to "Y" before its
              // display value is compared.
              if (sx.Length == 0)
              {
                sx = "Y";
              }
              if (sy.Length == 0)
              {
                sy = "Y";
              }
              r = String.Compare(AdifQsoComplete.GetDisplayValue(sx), AdifQsoComplete.GetDisplayValue(sy));
            }
            break;
          case FistsLoggingQsosListColumnId.MorseKeyInfo:
            r = String.Compare(rx.COL_MORSE_KEY_INFO, ry.COL_MORSE_KEY_INFO);
            break;
          case FistsLoggingQsosListColumnId.MorseKeyType:
            // Key types are compared by display value, while the key info columns on either side
            // compare their raw text.
            r = String.Compare(AdifMorseKeyType.GetDisplayValue(rx.COL_MORSE_KEY_TYPE), AdifMorseKeyType.GetDisplayValue(ry.COL_MORSE_KEY_TYPE));
            break;
          case FistsLoggingQsosListColumnId.MyMorseKeyInfo:
            r = String.Compare(rx.COL_MY_MORSE_KEY_INFO, ry.COL_MY_MORSE_KEY_INFO);
            break;
          case FistsLoggingQsosListColumnId.MyMorseKeyType:
            r = String.Compare(AdifMorseKeyType.GetDisplayValue(rx.COL_MY_MORSE_KEY_TYPE), AdifMorseKeyType.GetDisplayValue(ry.COL_MY_MORSE_KEY_TYPE));
            break;
          case FistsLoggingQsosListColumnId.Temperature:
            {
              double ix;
              double iy;
              Double cx;
              Double cy;
              // Comment and notes are joined with a space and passed to the extraction. Of its two
              // outputs, only the last one (ix) takes part in the comparison.
              Utilities.ExtractTemperaturePowerFromComment(rx.COL_COMMENT + " " + rx.COL_NOTES, 0, out cx, out ix);
              // An extracted value of exactly -273.15 is replaced by Double.MinValue, so such rows
              // sort before every finite reading in ascending order.
              if (ix == -273.15)
              {
                ix = Double.MinValue;
              }
              Utilities.ExtractTemperaturePowerFromComment(ry.COL_COMMENT + " " + ry.COL_NOTES, 0, out cy, out iy);
              if (iy == -273.15)
              {
                iy = Double.MinValue;
              }
              if (ix < iy)
              {
                r = -1;
              }
              else if (ix > iy)
              {
                r = 1;
              }
            }
            break;
          default:
            // A column with no case throws here; the catch below logs it and r stays 0.
            throw new NotSupportedException();
        }
      }
      catch (Exception ex)
      {
        // Errors are logged rather than rethrown, so an exception in one comparison does not
        // propagate to the sort; the pair simply compares as equal.
        Logger.Log2(ex);
      }
      // Negation turns the ascending result into descending. A 0 from an equal pair or from a
      // caught error stays 0 either way.
      return ascending ? r : -r;
    }
  }
}

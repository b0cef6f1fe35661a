/*
 * Parses an ADIF date and raises any result earlier than Utilities.Year1900 to that date;
 * Normalize applies the same floor to an existing DateTime.
 */
using System;

namespace QuavaVan {
  public class AdifDate {
    public static DateTime StringToDb(string value) {
      DateTime result;
      // The success flag is ignored; whatever is left in result is clamped below.
      AdifUtilities.AdifDataType.TryParseDate(value, out result);
      if(result < Utilities.Year1900) result = Utilities.Year1900;
      return result;
    }

    public static DateTime Normalize(DateTime date) {
      return date < Utilities.Year1900 ? Utilities.Year1900 : date;
    }
  }
}

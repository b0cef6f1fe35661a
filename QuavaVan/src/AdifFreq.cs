/*
 * Parses a frequency with the ADIF number format and keeps it only within 0 to 250000, otherwise
 * 0. DbToString prints six decimals and shows zero or out-of-range values as empty.
 */
namespace QuavaVan {
  public class AdifFreq {
    static readonly double maxFreq = 250000d;

    public static double StringToDb(string value) {
      double freq;
      Utilities.AdifNumberTryParse(value, out freq);
      if(freq < 0d || freq > maxFreq) freq = 0d;
      return freq;
    }

    public static string DbToString(double value) {
      // For example 14.074 prints as "14.074000".
      return value <= 0d || value > maxFreq ? string.Empty : value.ToString("0.000000", Utilities.AdifNumberFormatInfo);
    }
  }
}

/*
 * Converts a number between text and int, keeping it within 0 to 10000. Out-of-range or unparsable
 * input becomes 0.
 */
namespace QuavaVan {
  public class AdifFistsCc {
    const int minIds = 0;
    const int maxIds = 10000;

    public static int StringToDb(string value) {
      int fistsCc;
      int.TryParse(value.Trim(), out fistsCc);
      // For example "12000" and "abc" both become 0, while "250" stays 250.
      if(fistsCc < minIds || fistsCc > maxIds) fistsCc = 0;
      return fistsCc;
    }

    public static int Normalize(int value) {
      return value >= minIds && value <= maxIds ? value : 0;
    }

    public static string DbToString(int value) {
      // Zero maps to empty text, so a stored 0 prints nothing.
      return value <= 0 || value > maxIds ? string.Empty : value.ToString();
    }
  }
}

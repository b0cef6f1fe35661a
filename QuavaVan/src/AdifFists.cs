/*
 * Converts a member number between text and int. Unparsable text becomes 0. DbToString shows empty
 * text for zero, for negatives and for numbers above FistsLookup.MaxMemberNo.
 */
namespace QuavaVan {
  public class AdifFists {
    public static int StringToDb(string value) {
      int fistsId;
      // No range check is made here, so "-5" is stored as -5.
      int.TryParse(value.Trim(), out fistsId);
      return fistsId;
    }

    public static int Normalize(int value) {
      return value;
    }

    public static string DbToString(int value) {
      return value <= 0 || value > FistsLookup.MaxMemberNo ? string.Empty : value.ToString();
    }
  }
}

/*
 * Parses a string of 1 to 8 digits into an int id, returning -1 for empty, longer or non-digit
 * input; DbToString shows negatives as empty text.
 */
namespace QuavaVan {
  public class AdifIotaIslandId {
    public static int StringToDb(string value) {
      int i;
      value = value.ToUpper();
      if(value.Length == 0 || value.Length > 8) value = string.Empty;
      else {
        foreach(char ch in value) {
          if(!char.IsDigit(ch)) {
            value = string.Empty;
            break;
          }
        }
      }
      i = -1;
      // Eight digits at most keep the value within int range, so "00123" gives 123.
      if(value.Length > 0) int.TryParse(value, out i);
      return i;
    }

    public static string DbToString(int value) {
      return value >= 0 ? value.ToString() : string.Empty;
    }
  }
}

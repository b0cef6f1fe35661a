/*
 * Trims and uppercases an upload status; a single character other than Y, N or M becomes empty, so
 * "y" gives "Y" and "x" gives "".
 */
namespace QuavaVan {
  public class AdifClublogUploadStatus {
    public static string StringToDb(string value) {
      value = value.Trim().ToUpper();
      if(value.Length == 1) {
        if("YNM".IndexOf(value[0]) == -1) value = string.Empty;
      }
      return value;
    }
  }
}

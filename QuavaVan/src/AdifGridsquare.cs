/*
 * Trims and uppercases a locator, returning empty text when Utilities.IsValidLocator rejects it.
 */
namespace QuavaVan {
  public class AdifGridsquare {
    public static string StringToDb(string value) {
      value = value.Trim().ToUpper();
      if(!Utilities.IsValidLocator(value)) value = string.Empty;
      return value;
    }
  }
}

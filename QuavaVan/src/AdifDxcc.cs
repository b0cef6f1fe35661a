/*
 * Defines the valid entity number range 0 to 522 and turns text or integers outside it into
 * UnknownDxcc.
 */
namespace QuavaVan {
  public class AdifDxcc {
    public static readonly int UnknownDxcc = -1;
    public static readonly int KnownNotDxcc = 0;
    public static readonly int MinDxcc = KnownNotDxcc;
    public static readonly int MaxDxcc = 522;

    public static int StringToDb(string value) {
      int id;
      // For example " 291 " gives 291, while "abc", "-3" or "600" all give -1.
      if(!int.TryParse(value.Trim(), out id) || id < MinDxcc || id > MaxDxcc) id = UnknownDxcc;
      return id;
    }

    public static int Normalize(int value) {
      return value < MinDxcc || value > MaxDxcc ? UnknownDxcc : value;
    }
  }
}

/*
 * Checks a reference of the form XX-NNN. XX must be one of seven two-letter codes held in a
 * dictionary that is built lazily, and NNN must be three digits. Any other input becomes empty
 * text.
 */
using System.Collections.Generic;

namespace QuavaVan {
  public class AdifIota {
    public static Dictionary<string, string> values;

    static void LoadValues() {
      values = new Dictionary<string, string>(7) {
        { "NA", "NA" },
        { "SA", "SA" },
        { "EU", "EU" },
        { "AF", "AF" },
        { "OC", "OC" },
        { "AS", "AS" },
        { "AN", "AN" }, 
      };
    }

    public static string StringToDb(string value) {
      if(values == null) LoadValues();
      value = value.Trim();
      // The value must be exactly six characters with a dash at index 2. "EU-005" passes, but
      // "EU-5" fails, and so does "eu-005", because nothing uppercases it and the dictionary keys
      // are case-sensitive.
      if(value.Length != 6 || value[2] != '-') value = string.Empty;
      else {
        string c = value.Substring(0, 2);
        string num = value.Substring(3, 3);
        if(!values.ContainsKey(c)) value = string.Empty;
        else {
          // Only the three characters after the dash are tested. char.IsDigit also accepts
          // non-ASCII Unicode digits.
          foreach(char ch in num) {
            if(!char.IsDigit(ch)) {
              value = string.Empty;
              break;
            }
          }
        }
      }
      return value;
    }

    public static string DbToString(string value) {
      return value;
    }
  }
}

/*
 * Turns a callsign into its stored form by uppercasing it and keeping only letters, digits and
 * slashes. A slashed O becomes the digit zero and a backslash becomes a slash. One static builder
 * is reused across calls.
 */
using System;
using System.Text;

namespace QuavaVan {
  public class AdifCallsign {
    private const char oWithStrokeUc = 'Ø';
    private const char oWithStrokeLc = 'ø';
    private static StringBuilder clean;

    public static string StringToDb(string value) {
      if(clean == null) clean = new StringBuilder(32);
      else                    clean.Length = 0;

      string u = value.ToUpper();
      for(int i = 0; i < u.Length; i++) {
        char ch = u[i];
        // The ch <= 'z' test drops non-ASCII letters such as 'É', so "k1abc\p" becomes "K1ABC/P".
        if(ch <= 'z' && (char.IsLetterOrDigit(ch) || ch == '/')) clean.Append(ch);
        else if(ch == oWithStrokeUc || ch == oWithStrokeLc)     clean.Append('0');
        else if(ch == '\\')                                     clean.Append('/');
      }

      return clean.ToString();
    }
  }
}

// Stand-in for the club's outside admin code (FistsAdmin.ACCode), which derives the Accuracy
// Challenge code word and scale for a base callsign on a given date. This replacement derives
// them deterministically from its inputs: the same callsign and date always give the same code.
using System;

namespace FistsAdmin
{
    public static class ACCode
    {
        public static void Create(string baseCallsign, DateTime date, out string code, out int scale)
        {
            // FNV-1a over the upper-case callsign and the date (yyyyMMdd)
            uint h = 2166136261;
            foreach (char c in (baseCallsign ?? string.Empty).ToUpperInvariant() + date.ToString("yyyyMMdd"))
            {
                h = (h ^ c) * 16777619;
            }
            char[] word = new char[4];
            for (int i = 0; i < word.Length; i++)
            {
                word[i] = (char)('A' + (h % 26));
                h /= 26;
            }
            code = new string(word);
            scale = (int)(h % 9) + 1;
        }
    }
}

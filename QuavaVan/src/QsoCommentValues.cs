/*
 * Parses a free-text QSO comment into an upper-cased token dictionary and exposes typed readings
 * of known keywords. The constructor splits the comment on separator characters and maps every
 * token to the token after it, so "FISTS 1234" gives key FISTS with value 1234. The properties
 * then test whether a keyword is present, read its value, or convert it to a number, a time span
 * or a quoted string. The static helpers turn member or CC number text into integers, and one of
 * them also returns a suffix. Missing keys read as empty, and each property chooses its own
 * fallback, such as -1, 0, null or TimeSpan.MaxValue.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace QuavaVan
{
    /// <summary>
    /// Models the QSO comment into a dictionary for efficient lookups
    /// </summary>
    public class QsoCommentValues
    {
        // Constants for the comments values we are interested in
        // For comments that have two possible values, define both values in all caps
        private const string COMMENT_FIST = "FIST";
        private const string COMMENT_FISTS = "FISTS";
        private const string COMMENT_CC = "CC";
        private const string COMMENT_RXPOWER = "RXPOWER";
        private const string COMMENT_TIMEOFF = "TIMEOFF";
        private const string COMMENT_AGE = "AGE";
        private const string COMMENT_XXX = "XXX";
        private const string COMMENT_FIST_AWARDS = "FISTAWARDS";
        private const string COMMENT_FISTS_AWARDS = "FISTSAWARDS";
        private const string COMMENT_FIST_ACTIVITIES = "FISTACTIVITIES";
        private const string COMMENT_FISTS_ACTIVITIES = "FISTSACTIVITIES";
        private const string COMMENT_NAME = "NAME";
        private const string COMMENT_QTH = "QTH";
        private const string COMMENT_LOCATOR = "LOCATOR";
        private const string COMMENT_RSGB = "RSGB";
        private const string COMMENT_WRSF = "WRSF";
        private const string COMMENT_RIG = "RIG";
        private const string COMMENT_MYRIG = "MYRIG";
        private const string COMMENT_ROOSTER = "ROOSTER";
        private const string COMMENT_HOMEBREW = "HOMEBREW";
        private const string COMMENT_MKD = "MKD";
        private const string COMMENT_MKW = "MKW";
        private const string COMMENT_QRS = "QRS";
        private const string COMMENT_SKW = "SKW";
        private const string COMMENT_SK8 = "SK8";
        private const string COMMENT_W3W = "W3W";
        private const string COMMENT_LFL = "LFL";
        private const string COMMENT_LFLNEW = "LFLNEW";
        private const string COMMENT_LFLOLD = "LFLOLD";
        private const string COMMENT_WSQRP = "WSQRP";
        private const string COMMENT_WSOPEN = "WSOPEN";
        private const string COMMENT_WSC = "WSC";
        private const string COMMENT_MYKEY = "MYKEY";
        private const string COMMENT_WQRP = "WQRP";
        private const string COMMENT_WOPEN = "WOPEN";
        private const string COMMENT_WJUMP = "WJUMP";
        private const string COMMENT_WALPINE = "WALPINE";
        private const string COMMENT_WCROSS = "WCROSS";
        private const string COMMENT_WBOB = "WBOB";
        private const string COMMENT_WSPEED = "WSPEED";

        /// <summary>
        /// EXCLUDE is matched as the value after an activities or awards key, not as a key of its
        /// own.
        /// </summary>
        private const string COMMENT_QSO_EXCLUDE = "EXCLUDE";
        internal const string COMMENT_AYD = "AYD";
        internal const string COMMENT_CTA = "CTA";
        internal const string COMMENT_BNV = "BNV";

        // A dictionary of all the comment key in uppercase with their respective values or empty string if there aren't any
        private Dictionary<string, string> values = new Dictionary<string, string>();

        // Maintain a copy of the original comment field in UPPERCASE
        private readonly string Comment;

        // Tidy up the comment by removing some common separator chars
        public static readonly char[] COMMENT_SEPARATORS2 = new char[] { ' ', '\t', ',', '=', ':', ';' };
        /// <summary>
        /// Adding '.' lets, for example, "FISTS.1234" split into key and value; the
        /// useDotAsSeparator flag of the constructor picks this set.
        /// </summary>
        public static readonly char[] COMMENT_SEPARATORS2_DOTS = new char[] { ' ', '\t', ',', '=', ':', ';', '.' };

        /// <summary>
        /// Skips '#' and stops at the first other non-digit, so "#1234A" gives 1234 and "12#3"
        /// gives 123. Empty, non-numeric or int-overflowing text gives 0, because TryParse fails
        /// and leaves its out value at 0.
        /// </summary>
        public static int MemberOrCcNoToInt(string numberStr)
        {
            var memberNos = new StringBuilder(32);

            // Extract the numeric portion preceding any suffix
            foreach (char c in numberStr)
            {
                if (c == '#')
                {
                    continue;
                }

                if (c < '0' || c > '9')
                {
                    break;
                }

                memberNos.Append(c);
            }

            int.TryParse(memberNos.ToString(), out var memberNo);
            return memberNo;
        }

        /// <summary>
        /// Like MemberOrCcNoToInt, except that from the first character that is neither a digit nor
        /// '#', everything is kept as the suffix, '#' and digits included. "#1234AB" gives 1234
        /// with "AB", and "12A3" gives 12 with "A3". If the digits don't parse (none, or too many),
        /// it returns 0 with an empty suffix.
        /// </summary>
        public static int MemberNoToInt2(string memberNoStr, out string suffix)
        {
            var numeric = new StringBuilder(32);
            var suffixBuilder = new StringBuilder(32);

            bool extractingSuffix = false;

            foreach (char c in memberNoStr)
            {
                if (extractingSuffix)
                {
                    suffixBuilder.Append(c);
                    continue;
                }

                if (c == '#')
                {
                    continue;
                }

                if (c < '0' || c > '9')
                {
                    extractingSuffix = true;
                    suffixBuilder.Append(c);
                    continue;
                }

                numeric.Append(c);
            }

            if (int.TryParse(numeric.ToString(), out var memberNo))
            {
                suffix = suffixBuilder.ToString();
            }
            else
            {
                suffix = string.Empty;
            }

            return memberNo;
        }

        // A word search letter may be quoted (Added 8-Feb-2016)
        readonly char[] quotes = new char[] { '\"', '“', '”', '\'', '`', '‘', '’' };

        /// <summary>
        /// Returns an empty string unless the key was parsed as a token. Otherwise it takes the raw
        /// comment after the key's first occurrence and returns the first piece between quote
        /// characters, so W3W "ABC.DEF" gives ABC.DEF. Without quotes, the whole trimmed remainder
        /// is returned, so W3W ABC DEF gives "ABC DEF".
        /// </summary>
        private string GetQuotedValue(string key)
        {
            string retVal = string.Empty;
            if (ContainsKey(key))
            {
                int idx = Comment.IndexOf(key);
                if (idx >= 0)
                {
                    var val = Comment.Substring(idx).Trim();
                    if (val.Length > key.Length)
                    {
                        val = val.Substring(key.Length).Trim();
                        // RemoveEmptyEntries drops the empty piece in front of an opening quote,
                        // so args[0] is the quoted text when val starts with a quote.
                        var args = val.Split(quotes, StringSplitOptions.RemoveEmptyEntries);
                        if (args.Length > 0)
                        {
                            retVal = args[0];
                        }
                    }

                }
            }

            return retVal;
        }

        /// <summary>
        /// Create a dictionary based on the comment passed in.
        /// 
        /// Parses the values allowing for the values in the comment to be separated by whitespace, equals or colon
        /// e.g. "TIMEOFF:2240" and "TIMEOFF 2240" are equivalent
        /// </summary>
        /// <param name="comment">Comment to parse into  dictionary</param>
        public QsoCommentValues(string comment, bool useDotAsSeparator = false) :
            this(comment, useDotAsSeparator ? QsoCommentValues.COMMENT_SEPARATORS2_DOTS : QsoCommentValues.COMMENT_SEPARATORS2)
        {
        }

        /// <summary>
        /// Upper-casing first makes every key and value upper case, so callers must look up
        /// upper-case keys; a null comment fails at ToUpper.
        /// </summary>
        public QsoCommentValues(string comment, char[] separators)
        {
            // Upper case the comment
            this.Comment = comment.ToUpper();

            if (this.Comment.Length > 0)
            {
                // Split on the characters we are interested in
                string[] parts = this.Comment.Split(separators, StringSplitOptions.RemoveEmptyEntries);
                // RemoveEmptyEntries means runs of separators, as in "TIMEOFF: 2240", still leave
                // TIMEOFF and 2240 as adjacent tokens.
                int count = parts.Length;
                // Every token also becomes a key, so values turn into keys too: "FISTS 1234 CC 56"
                // stores FISTS→1234, 1234→CC, CC→56 and 56→empty. A keyword that appears twice
                // keeps its later value, and the last token always gets an empty value.
                for (int i = 0; i <= count - 1; i++)
                {
                    string key = parts[i];
                    string value = (i == count - 1) ? string.Empty : parts[i + 1];

                    // Workaround for non-values after RXPOWER (dB, mW), e.g. RXPOWER:-33dB. For RXPOWER only, so we don't interfere with existing practice
                    // that the following value must be empty string
                    if (key.Contains(COMMENT_RXPOWER))
                    {
                        // Any token containing RXPOWER, such as one with extra text attached, is
                        // stored under the plain RXPOWER key with the next token as its value.
                        key = COMMENT_RXPOWER;
                    }

                    // Add value to dictionary with the following value or blank if there is no following value
                    values[key] = value;
                }
            }
        }

        /// <summary>
        /// Does the comment contain the specifed key
        /// </summary>
        /// <param name="key">Comment key</param>
        /// <returns>true if present, false otherwise</returns>
        public bool ContainsKey(string key) => this.values.ContainsKey(key);

        /// <summary>
        /// Get the value associated with a particular key or an empty string if the key is not present
        /// </summary>
        /// <param name="key">Comment key in upper case</param>
        /// <returns></returns>
        public string GetValue(string key) => this.values.ContainsKey(key) ? this.values[key] : string.Empty;

        /// <summary>
        /// Returns -1 when AGE is absent or is the last token. A non-numeric value, as in "AGE X",
        /// gives 0, because TryParse sets its out argument to 0 when it fails.
        /// </summary>
        public int Age
        {
            get
            {
                int age = -1;
                string value = GetValue(COMMENT_AGE);
                if (value.Length > 0)
                {
                    int.TryParse(GetValue(COMMENT_AGE), out age);
                }
                return age;
            }
        }

        /// <summary>
        /// XXX anywhere in the comment excludes the QSO; otherwise FISTSACTIVITIES or
        /// FISTACTIVITIES must be followed directly by EXCLUDE. The awards property below follows
        /// the same pattern with the awards keys.
        /// </summary>
        public bool FistsActivitiesExclude
        {
            get
            {
                return (
                    (ContainsKey(COMMENT_XXX) || GetValue(COMMENT_FISTS_ACTIVITIES) == COMMENT_QSO_EXCLUDE)
                    ||
                    (GetValue(COMMENT_FIST_ACTIVITIES) == COMMENT_QSO_EXCLUDE)
                );
            }
        }

        public bool FistsAwardsExclude
        {
            get
            {
                return (
                    (ContainsKey(COMMENT_XXX) || GetValue(COMMENT_FISTS_AWARDS) == COMMENT_QSO_EXCLUDE)
                    ||
                    (GetValue(COMMENT_FIST_AWARDS) == COMMENT_QSO_EXCLUDE)
                );
            }
        }

        /// <summary>
        /// FISTS takes priority over FIST. With neither present, the empty string converts to 0,
        /// whereas FistsCcNo returns -1 when CC has no value.
        /// </summary>
        public int FistsNo
        {
            get
            {
                string memberNoStr;
                if (this.ContainsKey(COMMENT_FISTS))
                {
                    memberNoStr = this.GetValue(COMMENT_FISTS);
                }
                else if (this.ContainsKey(COMMENT_FIST))
                {
                    memberNoStr = this.GetValue(COMMENT_FIST);
                }
                else
                {
                    memberNoStr = string.Empty;
                }

                return MemberOrCcNoToInt(memberNoStr);
            }
        }

        public int FistsCcNo
        {
            get
            {
                // Stays -1 only when CC is absent or is the last token; a present but non-numeric
                // value gives 0 through MemberOrCcNoToInt.
                int ccNo = -1;
                string value = this.GetValue(COMMENT_CC);
                if (value.Length > 0)
                {
                    ccNo = MemberOrCcNoToInt(value);
                }
                return ccNo;
            }
        }

        public TimeSpan TimeOff
        {
            get
            {
                // MaxValue means "no usable TIMEOFF" and is returned when the key is missing, when
                // the value has any length other than 4 or 6, or when parsing fails.
                TimeSpan timeOff = TimeSpan.MaxValue;
                if (this.values.ContainsKey(COMMENT_TIMEOFF))
                {
                    string value = this.GetValue(COMMENT_TIMEOFF);
                    string timeVal = value;
                    // HHMM is padded to HHMMSS: "2240" becomes "224000" and is read as 22:40:00.
                    if (timeVal.Length == 4)
                    {
                        timeVal += "00";
                    }

                    if (timeVal.Length == 6)
                    {
                        try
                        {
                            // Non-digit pairs make int.Parse throw; the exception is logged and
                            // MaxValue is kept. The TimeSpan constructor accepts hours above 23
                            // and carries them into days.
                            timeOff = new TimeSpan(int.Parse(timeVal.Substring(0, 2)), int.Parse(timeVal.Substring(2, 2)), int.Parse(timeVal.Substring(4, 2)));
                        }
                        catch (Exception ex)
                        {
                            Logger.Log2("Failed to read TIMEOFF from COMMENT: " + value, ex);
                        }
                    }
                    else
                    {
                        Logger.Log2("Failed to read TIMEOFF from COMMENT: " + value);
                    }
                }
                return timeOff;
            }
        }

        public string Locator => this.GetValue(COMMENT_LOCATOR);

        public string Rsgb => this.GetValue(COMMENT_RSGB);

        public bool Wrsf => this.ContainsKey(COMMENT_WRSF);

        public static string WrsfKey => COMMENT_WRSF;

        internal bool Ayd => this.ContainsKey(COMMENT_AYD);

        internal string AydCategory => this.GetValue(COMMENT_AYD);

        public bool Cta => this.ContainsKey(COMMENT_CTA);

        public bool Mkd => this.ContainsKey(COMMENT_MKD);

        public bool Mkw => this.ContainsKey(COMMENT_MKW);

        public string Name => this.GetValue(COMMENT_NAME);

        public bool Qrs => this.ContainsKey(QsoCommentValues.COMMENT_QRS);

        public string Qth => this.GetValue(COMMENT_QTH);

        public bool Skw => this.ContainsKey(COMMENT_SKW);

        public bool Sk8 => this.ContainsKey(COMMENT_SK8);

        public bool Bnv => this.ContainsKey(COMMENT_BNV);

        public int GetBnvPoints(out string value)
        {
            // A missing or non-numeric BNV value gives 0 points, while the raw text is still
            // returned through value.
            value = this.ContainsKey(COMMENT_BNV) ? this.GetValue(COMMENT_BNV) : string.Empty;
            return int.TryParse(value, out int points) ? points : 0;
        }

        public bool W3w => this.ContainsKey(COMMENT_W3W);

        public string MyKey => this.ContainsKey(COMMENT_MYKEY) ? this.GetValue(COMMENT_MYKEY) : string.Empty;

        public string W3wLocator => this.GetQuotedValue(COMMENT_W3W);

        public bool Lfl => this.ContainsKey(COMMENT_LFL) || this.ContainsKey(COMMENT_LFLNEW) || this.ContainsKey(COMMENT_LFLOLD);

        public bool WordSearchQrp => ContainsKey(QsoCommentValues.COMMENT_WSQRP);

        public bool WordSearchOpen => ContainsKey(QsoCommentValues.COMMENT_WSOPEN);

        public string WordSearchLetter
        {
            // This works for wsopen/wsqrp and leaves us in a position to change if ever is needed
            get
            {
                string letter;
                // WSQRP is checked first, so a comment containing both uses the WSQRP letter.
                if (this.WordSearchQrp)
                {
                    letter = this.GetValue(COMMENT_WSQRP);
                }
                else if (this.WordSearchOpen)
                {
                    letter = this.GetValue(COMMENT_WSOPEN);
                }
                else
                {
                    letter = string.Empty;
                }

                return letter.ToUpper();
            }
        }

        /// <summary>
        /// Returns null when WSC is absent but an empty string when WSC is the last token, so a
        /// caller can tell the two cases apart.
        /// </summary>
        public string WordSearchCrosswordLetter => this.ContainsKey(COMMENT_WSC) ? this.GetValue(COMMENT_WSC) : null;

        public bool WinterSportsQrp => ContainsKey(QsoCommentValues.COMMENT_WQRP);

        public bool WinterSportsOpen => ContainsKey(QsoCommentValues.COMMENT_WOPEN);

        public bool WinterSportsSkiJump => ContainsKey(QsoCommentValues.COMMENT_WJUMP);

        public bool WinterSportsAlpineSkiing => ContainsKey(QsoCommentValues.COMMENT_WALPINE);

        public bool WinterSportsCrossCountrySkiing => ContainsKey(QsoCommentValues.COMMENT_WCROSS);

        public bool WinterSportsBobsleigh => ContainsKey(QsoCommentValues.COMMENT_WBOB);

        public bool WinterSportsSpeedSkating => ContainsKey(QsoCommentValues.COMMENT_WSPEED);

        public bool MyRigRooster
        {
            get
            {
                // True only when the token directly after MYRIG is ROOSTER.
                string myRig = this.ContainsKey(COMMENT_MYRIG) ? this.GetValue(COMMENT_MYRIG) : string.Empty;
                return myRig.ToUpper() == COMMENT_ROOSTER;
            }
        }

        public bool RigRooster
        {
            get
            {
                // RigRooster and RigHomebrew both read the token after RIG, so at most one of them
                // is true for a given comment.
                string rig = this.ContainsKey(COMMENT_RIG) ? this.GetValue(COMMENT_RIG) : string.Empty;
                return rig.ToUpper() == COMMENT_ROOSTER;
            }
        }

        public bool RigHomebrew
        {
            get
            {
                string rig = this.ContainsKey(COMMENT_RIG) ? this.GetValue(COMMENT_RIG) : string.Empty;
                return rig.ToUpper() == COMMENT_HOMEBREW;
            }
        }

        public bool ContainsRxPower => this.ContainsKey(COMMENT_RXPOWER);

        public double RxPower
        {
            // Returns 0.0 when RXPOWER is absent; otherwise the following token, for example
            // "-33DB", is passed to Utilities.PowerStringToDouble.
            get { return this.ContainsKey(COMMENT_RXPOWER) ? Utilities.PowerStringToDouble(this.GetValue(COMMENT_RXPOWER)) : 0.0; }
        }
    }
}

/*
 * Represents a normalized callsign and derives facts about it on demand, computing each fact once
 * and caching it in a per-instance field. Instances come only from GetCallsign, which upper-cases
 * and filters the input and then returns a shared object from a static cache keyed by that text,
 * so equal normalized text yields the same object and the same cached results. Most properties
 * build on BaseCallsign, the longest slash-separated part. Country checks go through GetDxcc and
 * the CountryList lookup. The FISTS-related properties all go through DoFistsLookup, which fills
 * several fields at once from a single shared FistsLookup; ResetFistsLookup discards that lookup
 * and clears those fields on every cached instance.
 */
using System;
using System.Text; 
using System.Collections.Generic; 

namespace QuavaVan
{
    public class Callsign
    {
        /// <summary>
        /// GetCallsign turns both forms of O with a stroke into the digit zero; every other
        /// character above 'z' is dropped.
        /// </summary>
        private const char oWithStrokeUc = '\u00d8';
        private const char oWithStrokeLc = '\u00f8';
        /// <summary>
        /// IsBaseCallsignValid accepts base lengths from 3 to 12 inclusive.
        /// </summary>
        private const int minExpectedBaseLength = 3;
        private const int maxExpectedBaseLength = 12;
        private const char callsignDelimiter = '/';

        /// <summary>
        /// Normalized text produced by GetCallsign; it is the cache key, the ToString result and
        /// the input for every derived value.
        /// </summary>
        private readonly string fullCallsign;

        /// <summary>
        /// The fields from here down are lazy caches: null, or -1 for dxcc and prefixDigit, means
        /// not yet computed. Each property fills its field on first read and returns the stored
        /// value afterwards.
        /// </summary>
        private string baseCallsign = null;
        private int dxcc = -1;
        private bool? isCallsignCQ = null;
        private bool? isPortable = null;
        private bool? isCallsignKS3S = null;
        private bool? isCallsignKC9W = null;
        private bool? isCallsignPA74A = null;
        private bool? isUsaCallsign = null;
        private bool? isUkCallsign = null;
        private bool? isIrelandCallsign = null;
        private bool? isCanadaCallsign = null;
        private bool? isDownUnderCallsign = null;
        private bool? isDownUnderBaseCallsign = null;
        private bool? isEastAsiaCallsign = null;
        private bool? isEastAsiaBaseCallsign = null;
        private string nightmareKey = null;
        private string fduNightmareKey = null;
        private string prefix = null;
        /// <summary>
        /// These start as empty and -1, so when GetPrefixKey finds no digit, Prefix becomes empty
        /// and PrefixDigit stays -1.
        /// </summary>
        private string prefixChars = string.Empty;
        private int prefixDigit = -1;
        private string baseLetters = null;
        private bool? isBaseCallsignValid = null;
        private bool? isMobile = null;
        private string canonicalCallsign = null;

        /// <summary>
        /// Static and shared by all instances, and this class only ever adds to it, so each
        /// distinct normalized text keeps one object for as long as the process runs.
        /// </summary>
        private static readonly Dictionary<string, Callsign> cache = new Dictionary<string,Callsign>(10000);

        private static readonly char[] callsignDelimiterArray = { '/' };

        private readonly bool isEmpty;

        /// <summary>
        /// This flag guards all the FISTS fields below: DoFistsLookup fills them and sets it, and
        /// ResetFistsLookup clears them together with the flag.
        /// </summary>
        private bool fistsLookedUp = false;
        private int fistsMemberNo = -1;
        private string fistsName = string.Empty;
        private FistsLookup.Chapter fistsChapter = FistsLookup.Chapter.None;
        private bool isFistsMember = false;
        /// <summary>
        /// Until a lookup supplies a member's date, the earliest date is Utilities.FistsFormedDate,
        /// which HasKnownEarliestDate treats as unknown.
        /// </summary>
        private DateTime fistsEarliestDate = Utilities.FistsFormedDate;
        private bool? hasKnownEarliestDate = null;

        private string baseHash = null;
        private bool isFistsAssociatedClub = false;
        private bool isFistsNationalHqClub = false;
        private bool isFistsInternationalHqClub = false;

        /// <summary>
        /// Private, so the only way to get an instance is GetCallsign, which normalizes the text
        /// and registers the object in the cache.
        /// </summary>
        private Callsign(string call)
        {
            this.fullCallsign = call;
            this.isEmpty = (call.Length == 0);
        }

        public override string ToString()
        {
            return this.fullCallsign;
        }

        /// <summary>
        /// Returns the input unchanged when it has no slash. Otherwise it returns the longest
        /// slash-separated part, and a tie keeps the earlier part because the comparison is strict:
        /// "DL/G4ABC/P" gives "G4ABC" and "AB/CD" gives "AB".
        /// </summary>
        public static string GetBaseCallsign(string fullCallsign)
        {
            if (fullCallsign.IndexOf(callsignDelimiter) < 0)
            {
                return fullCallsign;
            }

            string[] callsignParts = fullCallsign.Split(callsignDelimiterArray);
            string optionThatIsMostLikelyToBeTheBaseCallsign = string.Empty;

            for (int n=0; n<callsignParts.Length; n++)
            {
                if (callsignParts[n].Length > optionThatIsMostLikelyToBeTheBaseCallsign.Length)
                {
                    optionThatIsMostLikelyToBeTheBaseCallsign = callsignParts[n];
                }
            }

            return optionThatIsMostLikelyToBeTheBaseCallsign;
        }

        public string BaseCallsign
        {
            get
            {
                if (this.baseCallsign == null)
                {
                    this.baseCallsign = Callsign.GetBaseCallsign(this.fullCallsign);
                }

                return this.baseCallsign;
            }
        }

        public bool IsCallsignCQ
        {
            get
            {
                if (this.isCallsignCQ == null)
                {
                    this.isCallsignCQ = (this.BaseCallsign == "CQ");
                }

                return (bool)this.isCallsignCQ;
            }
        }

        public bool IsPortable
        {
            get
            {
                if (this.isPortable == null)
                {
                    // Only a trailing "/P" counts, so "G4ABC/P/QRP" is not portable here, even
                    // though GetNightmareKey strips both of those suffixes.
                    this.isPortable = this.fullCallsign.EndsWith("/P");
                }

                return (bool)this.isPortable;
            }
        }

        public bool IsCallsignPELREVAN
        {
            get
            {
                if (this.isCallsignKS3S == null)
                {
                    // This compares the base callsign, so any prefix or suffix around the fixed
                    // text still matches. The next two properties work the same way.
                    this.isCallsignKS3S = (this.BaseCallsign == "Q1AAA");
                }

                return (bool)this.isCallsignKS3S;
            }
        }

        public bool IsCallsignWELVAVEX
        {
            get
            {
                if (this.isCallsignKC9W == null)
                {
                    this.isCallsignKC9W = (this.BaseCallsign == "Q2BBB");
                }

                return (bool)this.isCallsignKC9W;
            }
        }

        internal bool IsCallsignBRILAVAN
        {
            get
            {
                if (this.isCallsignPA74A == null)
                {
                    this.isCallsignPA74A = (this.BaseCallsign == "Q3CCC");
                }

                return (bool)this.isCallsignPA74A;
            }
        }

        public bool IsBaseCallsignValid
        {
            get
            {
                if (this.isBaseCallsignValid == null)
                {
                    // Counts letters and digits in the base; it needs at least one of each and a
                    // length of 3 to 12. "G4ABC" passes, while "CQ" fails on length and digits.
                    int digitCount = 0, letterCount = 0;
                    string baseCallsign = this.BaseCallsign;

                    foreach (char c in baseCallsign)
                    {
                        if (char.IsDigit(c)) digitCount++;
                        if (char.IsLetter(c)) letterCount++;
                    }

                    this.isBaseCallsignValid = ((this.BaseCallsign.Length >= minExpectedBaseLength) &&
                        (this.BaseCallsign.Length <= maxExpectedBaseLength) && 
                        (letterCount > 0) && (digitCount > 0));
                }

                return (bool)this.isBaseCallsignValid;
            }
        }

        /// <summary>
        /// An ordinal-free string.Compare on the full normalized text; its signature fits a
        /// Comparison&lt;Callsign&gt; for sorting.
        /// </summary>
        public static int Compare(Callsign x, Callsign y)
        {
            return string.Compare(x.fullCallsign, y.fullCallsign);
        }

        /// <summary>
        /// Upper-cases each character and keeps only letters, digits and '/' no higher than 'z'; a
        /// slashed O becomes '0' and everything else is dropped. For example, "g4-abc/p " becomes
        /// "G4ABC/P".
        /// </summary>
        public static Callsign GetCallsign(string call)
        {
            Callsign callsignObject;
            StringBuilder builder = new StringBuilder(16);
            foreach (char ch in call)
            {
                char upper = char.ToUpperInvariant(ch);
                if ((upper <= 'z') && (char.IsLetterOrDigit(upper) || (ch == callsignDelimiter)))
                {
                    builder.Append(upper);
                    continue;
                }
                if ((upper == oWithStrokeUc) || (upper == oWithStrokeLc))
                {
                    builder.Append('0');
                }
            }
            call = builder.ToString();
            // The lookup and the insert both use the normalized text, so "g4abc" and "G4 ABC"
            // return one shared object.
            if (!cache.TryGetValue(call, out callsignObject))
            {
                callsignObject = new Callsign(call);
                cache.Add(callsignObject.fullCallsign, callsignObject);
            }

            return callsignObject;
        }

        public bool IsEmpty()
        {
            return this.isEmpty;
        }

        /// <summary>
        /// The date matters only on the first call: the result is cached in dxcc, and later calls
        /// return it whatever date they pass.
        /// </summary>
        public int GetDxcc(DateTime date)
        {
            if (this.dxcc == -1)
            {
                string comment;
                this.dxcc = CountryList.GetCountryList(CountryList.ListType.Cl2b, true).GetDxccCountryByCallsign(this.fullCallsign, date, out comment);
            }

            return dxcc;
        }

        public bool IsUsaCallsign
        {
            get
            {
                if (this.isUsaCallsign == null)
                {
                    // An empty callsign is answered false without a country lookup; the other
                    // country properties do the same.
                    if (this.fullCallsign.Length == 0)
                    {
                        this.isUsaCallsign = false;
                    }
                    else
                    {
                        // Passes the current time, but if an earlier GetDxcc call has already
                        // cached a code for another date, that cached code is used.
                        DxccEntity country = (DxccEntity)this.GetDxcc(DateTime.Now);

                        this.isUsaCallsign = (country == DxccEntity.Usa || country == DxccEntity.Alaska || country == DxccEntity.Hawaii);
                    }
                }

                return (bool)this.isUsaCallsign;
            }
        }

        public bool IsUkCallsign
        {
            get
            {
                if (this.isUkCallsign == null)
                {
                    if (this.fullCallsign.Length == 0)
                    {
                        this.isUkCallsign = false;
                    }
                    else
                    {
                        DxccEntity dxccCountry = (DxccEntity)this.GetDxcc(DateTime.Now);

                        this.isUkCallsign = (dxccCountry == DxccEntity.England || dxccCountry == DxccEntity.ISLE_OF_MAN ||
                                dxccCountry == DxccEntity.NORTHERN_IRELAND || dxccCountry == DxccEntity.Jersey ||
                                dxccCountry == DxccEntity.Scotland || dxccCountry == DxccEntity.Guernsey ||
                                dxccCountry == DxccEntity.Wales);
                    }
                }

                return (bool)this.isUkCallsign;
            }
        }

        public bool IsIrelandCallsign
        {
            get
            {
                if (this.isIrelandCallsign == null)
                {
                    if (this.fullCallsign.Length == 0)
                    {
                        this.isIrelandCallsign = false;
                    }
                    else
                    {
                        this.isIrelandCallsign = ((DxccEntity)this.GetDxcc(DateTime.Now) == DxccEntity.Ireland);
                    }
                }

                return (bool)this.isIrelandCallsign;
            }
        }

        public bool IsCanadaCallsign
        {
            get
            {
                if (this.isCanadaCallsign == null)
                {
                    if (this.fullCallsign.Length == 0)
                    {
                        this.isCanadaCallsign = false;
                    }
                    else
                    {
                        this.isCanadaCallsign = ((DxccEntity)this.GetDxcc(DateTime.Now) == DxccEntity.Canada);
                    }
                }

                return (bool)this.isCanadaCallsign;
            }
        }

        public bool IsDownUnderCallsign
        {
            get
            {
                if (this.isDownUnderCallsign == null)
                {
                    if (this.fullCallsign.Length == 0)
                    {
                        this.isDownUnderCallsign = false;
                    }
                    else
                    {
                        DxccEntity country = (DxccEntity)this.GetDxcc(DateTime.Now);

                        this.isDownUnderCallsign = (country == DxccEntity.Australia || country == DxccEntity.NEW_ZEALAND);
                    }
                }

                return (bool)this.isDownUnderCallsign;
            }
        }

        public bool IsDownUnderBaseCallsign
        {
            get
            {
                if (this.isDownUnderBaseCallsign == null)
                {
                    // Unlike IsDownUnderCallsign, this property looks up only the base callsign
                    // and neither reads nor fills the dxcc cache, so the prefixes and suffixes
                    // around the base take no part in the lookup.
                    if (this.BaseCallsign.Length == 0)
                    {
                        this.isDownUnderBaseCallsign = false;
                    }
                    else
                    {
                        string comment;
                        DxccEntity country = (DxccEntity)CountryList.GetCountryList(CountryList.ListType.Cl2b, true).GetDxccCountryByCallsign(this.BaseCallsign, DateTime.Now, out comment);

                        this.isDownUnderBaseCallsign = (country == DxccEntity.Australia || country == DxccEntity.NEW_ZEALAND);
                    }
                }

                return (bool)this.isDownUnderBaseCallsign;
            }
        }

        public bool IsEastAsiaCallsign
        {
            get
            {
                if (this.isEastAsiaCallsign == null)
                {
                    if (this.fullCallsign.Length == 0)
                    {
                        this.isEastAsiaCallsign = false;
                    }
                    else
                    {
                        DxccEntity country = (DxccEntity)this.GetDxcc(DateTime.Now);

                        // Any entity not in this list, including an unknown one, gives false.
                        switch (country)
                        {
                        case DxccEntity.REPUBLIC_OF_KOREA:
                        case DxccEntity.WEST_MALAYSIA:
                        case DxccEntity.China:
                        case DxccEntity.HongKong:
                        case DxccEntity.India:
                        case DxccEntity.Indonesia:
                        case DxccEntity.Israel:
                        case DxccEntity.Japan:
                        case DxccEntity.Philippines:
                        case DxccEntity.Singapore:
                        case DxccEntity.Taiwan:
                        case DxccEntity.Thailand:
                            this.isEastAsiaCallsign = true;
                            break;
                        default:
                            this.isEastAsiaCallsign = false;
                            break;
                        }
                    }
                }

                return (bool)this.isEastAsiaCallsign;
            }
        }

        public bool IsEastAsiaBaseCallsign
        {
            get
            {
                if (this.isEastAsiaBaseCallsign == null)
                {
                    if (this.BaseCallsign.Length == 0)
                    {
                        this.isEastAsiaBaseCallsign = false;
                    }
                    else
                    {
                        string comment;
                        // Same entity list as IsEastAsiaCallsign, but it looks up only the base
                        // callsign and bypasses the dxcc cache.
                        DxccEntity country = (DxccEntity)CountryList.GetCountryList(CountryList.ListType.Cl2b, true).GetDxccCountryByCallsign(this.BaseCallsign, DateTime.Now, out comment);

                        switch (country)
                        {
                        case DxccEntity.REPUBLIC_OF_KOREA:
                        case DxccEntity.WEST_MALAYSIA:
                        case DxccEntity.China:
                        case DxccEntity.HongKong:
                        case DxccEntity.India:
                        case DxccEntity.Indonesia:
                        case DxccEntity.Israel:
                        case DxccEntity.Japan:
                        case DxccEntity.Philippines:
                        case DxccEntity.Singapore:
                        case DxccEntity.Taiwan:
                        case DxccEntity.Thailand:
                            this.isEastAsiaBaseCallsign = true;
                            break;
                        default:
                            this.isEastAsiaBaseCallsign = false;
                            break;
                        }
                    }
                }

                return (bool)this.isEastAsiaBaseCallsign;
            }
        }

        public string NightmareKey
        {
            get
            {
                if (this.nightmareKey == null)
                {
                    this.nightmareKey = Callsign.GetNightmareKey(this.fullCallsign);
                }

                return this.nightmareKey;
            }
        }

        public string FduNightmareKey
        {
            get
            {
                if (this.fduNightmareKey == null)
                {
                    this.fduNightmareKey = this.GetFduNightmareKey();
                }

                return this.fduNightmareKey;
            }
        }

        /// <summary>
        /// GetNightmareKey strips these trailing parts, repeating until the last part matches none
        /// of them.
        /// </summary>
        readonly static string[] suffixes = { "P", "A", "QRP", "M", "MM" };

        static readonly char[] slashSeparator = { '/' };

        /// <summary>
        /// Builds a two-character key of the digit and the letter that follows it in the core
        /// callsign; each character is a space when none is found. A prefix ending in a digit
        /// replaces the digit: "EA8/G4ABC" gives "8A". Exceptions are logged, and whatever the two
        /// characters held by then is returned.
        /// </summary>
        private static string GetNightmareKey(string callsign)
        {
            char pf = ' ';
            char sf = ' ';

            try
            {
                string[] parts = callsign.Split(slashSeparator);
                string prefix = string.Empty;
                string rawcallsign = string.Empty;
                string suffix = string.Empty;

                // Removes suffix parts from the end one at a time: "G4ABC/P/QRP" loses "QRP" and
                // then "P", leaving one part.
                if (parts.Length > 1)
                {
                    // strip /P, /A, /QRP, /M or /MM suffixes
                    bool okStripped;

                    do
                    {
                        okStripped = false;
                        string lastpart = parts[parts.Length - 1];

                        foreach (string sfx in suffixes)
                        {
                            if (lastpart == sfx)
                            {
                                Array.Resize(ref parts, parts.Length - 1);
                                callsign = string.Join("/", parts);
                                okStripped = true;
                                break;
                            }
                        }
                    }
                    while (okStripped);
                }

                // With two parts, the first is taken as a prefix only when it is shorter than the
                // second. "DL/G4ABC" gives prefix "DL", while "G4ABC/DL" and equal lengths give a
                // suffix. Four or more parts leave the core empty.
                switch (parts.Length)
                {
                case 1:
                    rawcallsign = parts[0];
                    break;
                case 2:
                    if (parts[0].Length < parts[1].Length)
                    {
                        prefix = parts[0];
                        rawcallsign = parts[1];
                    }
                    else
                    {
                        rawcallsign = parts[0];
                        suffix = parts[1];
                    }
                    break;
                case 3:
                    prefix = parts[0];
                    rawcallsign = parts[1];
                    suffix = parts[2];
                    break;
                }

                // Scans from the end for the last letter that directly follows a digit. In "G4ABC"
                // the scan passes 'C' and 'B' and stops at 'A' after '4', so sf is '4' and pf is
                // 'A'.
                for (int n = rawcallsign.Length - 1; n >= 1; n--)
                {
                    if (char.IsLetter(rawcallsign[n]) && char.IsDigit(rawcallsign[n - 1]))
                    {
                        sf = rawcallsign[n - 1];
                        pf = rawcallsign[n];
                        break;
                    }
                }

                // is there a prefix and does it have a digit
                if (prefix.Length > 0 && char.IsDigit(prefix[prefix.Length - 1]))
                {
                    sf = prefix[prefix.Length - 1];
                }
            }
            catch (Exception ex)
            {
                Logger.Log2(ex);
            }

            return sf.ToString() + pf.ToString();
        }

        /// <summary>
        /// Builds a two-character key: the last digit anywhere in the full text, kept only if it is
        /// 1, 2, 3, 4, 5 or 7, then the letter after the last digit-letter pair of the base, kept
        /// only if it is A to F. "G4ABC/P" gives "4A"; "G6XYZ" gives two spaces.
        /// </summary>
        private string GetFduNightmareKey()
        {
            char pf = ' ';
            char sf = ' ';

            try
            {
                string basecall = this.BaseCallsign;
                int n;

                // Stops at the first digit found from the end, even if that digit is rejected, so
                // "G4ABC/6" gives a space and not '4'. Index 0 is never examined.
                for (n = this.fullCallsign.Length - 1; n >= 1; n--)
                {
                    if (char.IsDigit(this.fullCallsign[n]))
                    {
                        if (("123457").IndexOf(this.fullCallsign[n]) > -1)
                        {
                            sf = this.fullCallsign[n];
                        }
                        break;
                    }
                }

                for (n = basecall.Length - 1; n >= 1; n--)
                {
                    if (char.IsLetter(basecall[n]) && char.IsDigit(basecall[n - 1]))
                    {
                        if (basecall[n] >= 'A' && basecall[n] <= 'F')
                        {
                            pf = basecall[n];
                        }
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Log2(ex);
            }

            return sf.ToString() + pf.ToString();
        }

        /// <summary>
        /// Prefix, PrefixChars and PrefixDigit are filled together by one GetPrefixKey call, which
        /// always leaves prefix non-null, so it runs once.
        /// </summary>
        public string Prefix
        {
            get
            {
                if (this.prefix == null)
                {
                    this.GetPrefixKey();
                }

                return this.prefix;
            }
        }

        public string PrefixChars
        {
            get
            {
                if (this.prefix == null)
                {
                    this.GetPrefixKey();
                }

                return this.prefixChars;
            }
        }

        public int PrefixDigit
        {
            get
            {
                if (this.prefix == null)
                {
                    this.GetPrefixKey();
                }

                return this.prefixDigit;
            }
        }

        /// <summary>
        /// Splits the base into leading characters and a run of digits that follows at least one
        /// letter, and stops at the next letter. For "G4ABC", chars is "G", digits is "4" and the
        /// prefix is "G4"; for "2E0ABC", chars is "2E", digits is "0" and the prefix is "2E0".
        /// </summary>
        private void GetPrefixKey()
        {
            try
            {
                string basecall = this.BaseCallsign;
                string chars = string.Empty;
                string digits = string.Empty;

                foreach (char c in basecall)
                {
                    if (char.IsLetter(c))
                    {
                        if (digits.Length > 0)
                        {
                            break;
                        }

                        chars += c.ToString();
                    }
                    else if (char.IsDigit(c))
                    {
                        // A digit goes into chars when chars is empty or already ends in a digit,
                        // so a leading "2" or "3" stays part of the letters. Otherwise the digit
                        // starts or extends the digit run.
                        if (chars.Length > 0 && !(char.IsDigit(chars[chars.Length - 1])))
                        {
                            digits += c.ToString();
                        }
                        else
                        {
                            chars += c.ToString();
                        }
                    }
                }

                if (digits.Length > 0) // prefix must have a digit to be valid, e.g., G3AAA
                {
                    // Only the last digit counts as the prefix digit, and any digits before it
                    // join the chars: "VK10ABC" gives chars "VK1", digit 0 and prefix "VK10".
                    this.prefixChars = chars + digits.Substring(0, digits.Length - 1);
                    this.prefixDigit = digits[digits.Length - 1] - '0';
                }
            }
            catch (Exception ex)
            {
                Logger.Log2(ex);
            }

            // This runs outside the try, so even after an exception prefix ends up non-null and
            // the lookup is not repeated.
            if (this.prefixChars.Length > 0 && this.prefixDigit >= 0)
            {
                this.prefix = this.prefixChars + this.prefixDigit.ToString();
            }
            else
            {
                this.prefix = string.Empty;
            }
        }

        /// <summary>
        /// Collects the letters at the end of the base, scanning back to the first non-letter:
        /// "G4ABC" gives "ABC". A base made only of letters, an empty base, or one ending in a
        /// digit gives an empty string.
        /// </summary>
        public string BaseLetters
        {
            get
            {
                try
                {
                    if (this.baseLetters == null)
                    {
                        string basecall = this.BaseCallsign;
                        string letters = string.Empty;

                        int n;

                        for (n = basecall.Length - 1; n >= 0; n--)
                        {
                            char ch = basecall[n];

                            if (char.IsLetter(ch))
                            {
                                letters = ch.ToString() + letters;
                            }
                            else
                            {
                                break;
                            }
                        }

                        // n below zero means the scan never met a non-letter, so the whole base
                        // was letters, as in "CQ", and no trailing group is reported.
                        if (n < 0)
                        {
                            letters = string.Empty;
                        }

                        this.baseLetters = letters;
                    }
                }
                catch (Exception ex)
                {
                    Logger.Log2(ex);
                }

                return this.baseLetters;
            }
        }

        /// <summary>
        /// True only for text longer than two characters that ends exactly in "/M"; "G4ABC/MM" is
        /// not mobile here.
        /// </summary>
        public bool IsMobile()
        {
            if (this.isMobile == null)
            {
                this.isMobile = (this.fullCallsign.Length > 2 && this.fullCallsign.Substring(this.fullCallsign.Length - 2, 2) == "/M");
            }

            return (bool)this.isMobile;
        }

        public string CanonicalCallsign
        {
            get
            {
                if (this.canonicalCallsign == null)
                {
                    this.canonicalCallsign = Callsign.GetCanonicalCallsign(this);
                }

                return this.canonicalCallsign;
            }
        }

        /// <summary>
        /// Skips bases shorter than two characters or with 'B' second. After G or M, a non-digit
        /// second character is dropped: "GW4ABC" becomes "G4ABC", while "GB3XX" and "G4ABC" stay
        /// unchanged. After '2', the second character is replaced by 'E': "2W0ABC" becomes
        /// "2E0ABC".
        /// </summary>
        private static string GetCanonicalCallsign(Callsign callsign)
        {
            string basecall = callsign.BaseCallsign;

            if (basecall.Length > 1 && basecall[1] != 'B')
            {
                char ch = basecall[0];

                switch (ch)
                {
                case 'G':
                case 'M':
                    char mch = basecall[1];
                    if (mch < '0' || mch > '9') // drop the regional letter after G or M
                    {
                        basecall = ch.ToString() + basecall.Substring(2);
                    }
                    break;
                case '2':
                    basecall = ch.ToString() + "E" + basecall.Substring(2);
                    break;
                }
            }

            return basecall;
        }

        /// <summary>
        /// Every FISTS property runs DoFistsLookup on first access; after that it returns fields
        /// that stay fixed until ResetFistsLookup.
        /// </summary>
        public int FistsMemberNo
        {
            get
            {
                if (!this.fistsLookedUp)
                {
                    this.DoFistsLookup();
                }

                return this.fistsMemberNo;
            }
        }

        public string FistsName
        {
            get
            {
                if (!this.fistsLookedUp)
                {
                    this.DoFistsLookup();
                }

                return this.fistsName;
            }
        }

        public bool IsCurrentFistsMember
        {
            get
            {
                if (!this.fistsLookedUp)
                {
                    this.DoFistsLookup();
                }

                return this.isFistsMember;
            }
        }

        /// <summary>
        /// Both conditions must hold. A non-member stays false whatever the date, and a member
        /// whose lookup gave no date is compared against Utilities.FistsFormedDate.
        /// </summary>
        public bool IsFistsMemberOnDate(DateTime date)
        {
            if (!this.fistsLookedUp)
            {
                this.DoFistsLookup();
            }

            return this.isFistsMember && date >= this.fistsEarliestDate;
        }

        internal FistsLookup.Chapter FistsChapter
        {
            get
            {
                if (!this.fistsLookedUp)
                {
                    this.DoFistsLookup();
                }

                return this.fistsChapter;
            }
        }

        public bool IsFistsAssociatedClub
        {
            get
            {
                if (!this.fistsLookedUp)
                {
                    this.DoFistsLookup();
                }

                return this.isFistsAssociatedClub;
            }
        }

        public bool IsFistsNationalHqClub
        {
            get
            {
                if (!this.fistsLookedUp)
                {
                    this.DoFistsLookup();
                }

                return this.isFistsNationalHqClub;
            }
        }

        public bool IsFistsInternationalHqClub
        {
            get
            {
                if (!this.fistsLookedUp)
                {
                    this.DoFistsLookup();
                }

                return this.isFistsInternationalHqClub;
            }
        }

        /// <summary>
        /// True if any of the three club flags is set; DoFistsLookup sets at most one of them.
        /// </summary>
        public bool IsFistsClub
        {
            get
            {
                if (!this.fistsLookedUp)
                {
                    this.DoFistsLookup();
                }

                return this.isFistsInternationalHqClub || this.isFistsNationalHqClub || this.isFistsAssociatedClub;
            }
        }

        public bool IsUkSpecialEvent
        {
            get
            {
                bool isSe = false;

                if (this.BaseCallsign.Length >= 2)
                {
                    // Matches any base starting with "GB", with or without a prefix or suffix
                    // around it.
                    isSe = this.BaseCallsign.StartsWith("GB");
                }

                return isSe;
            }
        }

        /// <summary>
        /// True when the base starts with G or M followed by C, H, N, P, S, T or X: "GX4ABC" is a
        /// club, "GW4ABC" is not.
        /// </summary>
        public bool IsUkClub
        {
            get
            {
                bool isClub = false;

                if (this.BaseCallsign.Length >= 2)
                {
                    char prefix0 = this.BaseCallsign[0];
                    char prefix1 = this.BaseCallsign[1];

                    switch (prefix0)
                    {
                    case 'G':
                    case 'M':
                        switch (prefix1)
                        {
                        case 'C':
                        case 'H':
                        case 'N':
                        case 'P':
                        case 'S':
                        case 'T':
                        case 'X':
                            isClub = true;
                            break;
                        }
                        break;
                    }
                }

                return isClub;
            }
        }

        public DateTime FistsEarliestDate
        {
            get
            {
                if (!this.fistsLookedUp)
                {
                    this.DoFistsLookup();
                }

                return this.fistsEarliestDate;
            }
        }

        public bool HasKnownEarliestDate
        {
            get
            {
                if (this.hasKnownEarliestDate == null)
                {
                    if (!this.fistsLookedUp)
                    {
                        this.DoFistsLookup();
                    }

                    // Member numbers 1 to 16, or an earliest date later than the default, count as
                    // known; the result is cached and ResetFistsLookup clears it.
                    this.hasKnownEarliestDate = ((this.fistsMemberNo > 0 && this.fistsMemberNo < 17) ||
                        this.fistsEarliestDate > Utilities.FistsFormedDate);
                }

                return (bool)this.hasKnownEarliestDate;
            }
        }

        /// <summary>
        /// Like GetCanonicalCallsign, but it needs more than two characters, and for a leading '2'
        /// it drops the second character rather than replacing it: "2W0ABC" becomes "20ABC" and
        /// "GW4ABC" becomes "G4ABC".
        /// </summary>
        public string BaseHash
        {
            get
            {
                if (this.baseHash == null)
                {
                    string callsign = this.BaseCallsign;
                    string call = callsign;

                    if (callsign.Length > 2 && callsign[1] != 'B')
                    {
                        char ch = callsign[0];

                        if (ch == 'G' || ch == 'M' || ch == '2')
                        {
                            if (callsign[1] > '9') // only change if the second character is a letter
                            {
                                call = ch.ToString() + call.Substring(2);
                            }
                        }
                    }

                    this.baseHash = call;
                }

                return baseHash;
            }
        }

        /// <summary>
        /// Shared by all instances; it is created and loaded once by LoadFistsLookup, and
        /// fistsLookupDataUpdated keeps the date that Load returned.
        /// </summary>
        private static FistsLookup fistsLookup = null;
        private static DateTime fistsLookupDataUpdated = DateTime.MinValue;

        /// <summary>
        /// Loads only when no lookup exists; otherwise it returns the date recorded at the last
        /// load.
        /// </summary>
        public static DateTime LoadFistsLookup()
        {
            if (fistsLookup == null)
            {
                fistsLookup = new FistsLookup();
                fistsLookupDataUpdated = fistsLookup.Load();
            }

            return fistsLookupDataUpdated;
        }

        public static DateTime FistsLookupDataUpdated()
        {
            return fistsLookupDataUpdated;
        }

        /// <summary>
        /// Looks up the base callsign and, on a hit, overwrites the name, number and membership
        /// fields. Club flags, chapter and earliest date are set only when the number is positive.
        /// A miss leaves the fields at their defaults.
        /// </summary>
        private void DoFistsLookup()
        {
            if (fistsLookup == null)
            {
                Callsign.LoadFistsLookup();
            }

            bool fistsData = false;
            FistsLookup.MemberDetails member;

            fistsData = fistsLookup.LookUp(this.BaseCallsign, out member);
                
            if (fistsData)
            {
                FistsLookup.ClubType type = member.Club;

                this.fistsMemberNo = member.Number;
                this.fistsName = member.Name;
                // Membership is set for any hit, even one with a number of zero or less, while the
                // club and date details are skipped for such entries.
                this.isFistsMember = true;
                this.isFistsInternationalHqClub = false;
                this.isFistsNationalHqClub = false;
                this.isFistsAssociatedClub = false;

                if (this.fistsMemberNo > 0)
                {
                    // avoid treating this member's callsign as a club callsign
                    if (this.fistsMemberNo == 2 && this.BaseCallsign == "Q4DDD")
                    {
                        type = FistsLookup.ClubType.None;
                    }

                    switch (type)
                    {
                    case FistsLookup.ClubType.InternationalHqClub:
                        this.isFistsInternationalHqClub = true;
                        break;
                    case FistsLookup.ClubType.NationalHqClub:
                        this.isFistsNationalHqClub = true;
                        break;
                    case FistsLookup.ClubType.Club:
                        this.isFistsAssociatedClub = true;
                        break;
                    }

                    this.fistsChapter = member.Chapter;
                    this.fistsEarliestDate = member.AwardsFrom;
                }
            }

            // Set on a miss too, so an unknown callsign is not looked up again until
            // ResetFistsLookup.
            this.fistsLookedUp = true;
        }

        /// <summary>
        /// Dropping the shared lookup makes the next FISTS property access reload it. Clearing each
        /// cached instance stops it from keeping values from the old data; fistsLookupDataUpdated
        /// keeps the old date until that reload.
        /// </summary>
        public static void ResetFistsLookup()
        {
            fistsLookup = null;

            foreach (Callsign c in cache.Values)
            {
                c.fistsLookedUp = false;
                c.fistsMemberNo = -1;
                c.fistsName = string.Empty;
                c.isFistsMember = false;
                c.fistsChapter = FistsLookup.Chapter.None;
                c.fistsEarliestDate = Utilities.FistsFormedDate;
                c.hasKnownEarliestDate = null;
                c.isFistsInternationalHqClub = false;
                c.isFistsNationalHqClub = false;
                c.isFistsAssociatedClub = false;
            }
        }
    }
}

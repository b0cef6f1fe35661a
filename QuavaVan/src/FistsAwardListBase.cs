/*
 * Holds a set of award definitions and scores a log's QSOs against them. InitializeAwards builds
 * the built-in categories, groups and awards, and LoadFistsAwards reads them from XML. Both then
 * call InitializeAwardsByScoringScheme, which sorts the awards into one list per scoring scheme;
 * AddQso depends on those lists, and on element [0] of each list for the group's validity window.
 * Call Clear before a scoring pass, then call AddQso once per QSO. Private dictionaries remember
 * what has already been credited, such as member numbers, CC numbers, states and bands. When a QSO
 * needs a band endorsement or sticker that does not exist yet, the CreateNew*Sticker methods clone
 * an existing award and insert the clone into Awards.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.Diagnostics;

namespace QuavaVan
{
    /// <summary>
    /// Holds both a definition and a scoring state. The public fields form the XML-serialized
    /// definition. The private dictionaries and per-scheme lists hold the scoring state, and
    /// XmlSerializer does not write them because it only handles public members.
    /// </summary>
    public class FistsAwardListBase
    {
        // Increment this whenever the awards change, will read old format and create new for new users
        public static readonly int FistsAwardsVersion = 30;
        internal bool IsBrilavan = false;
        /// <summary>
        /// InitializeAwards stamps this with FistsAwardsVersion. LoadFistsAwards copies whatever
        /// value the file holds and does no comparison.
        /// </summary>
        public int Version;
        /// <summary>
        /// InitializeAwards sets this to DateTime.UtcNow, so it records when the default set was
        /// built rather than a local time.
        /// </summary>
        public DateTime LastUpdated;
        /// <summary>
        /// Neither constructor sets this field and LoadFistsAwards does not copy it, so it stays
        /// null on objects built either way.
        /// </summary>
        public string Header;
        public FistsAwardCategory[] Categories;
        public FistsAwardGroup[] Groups;
        /// <summary>
        /// Order matters. Each CreateNew*Sticker method takes the last award of its group as the
        /// base and inserts the clone right after it. The per-scheme lists keep this order, so a
        /// group's first award supplies the group used for validity checks.
        /// </summary>
        public FistsAward[] Awards;

        /// <summary>
        /// The dictionaries below that map an int to an int are used as sets. The key is what has
        /// been credited and the value is not read back in this class. The Century dictionaries
        /// store the member number as both key and value.
        /// </summary>
        private Dictionary<int, int> centuryStandardMemberNumbers = new Dictionary<int, int>(100);
        private Dictionary<int, int> centuryStandardMemberNumbersQrp = new Dictionary<int, int>(100);
        /// <summary>
        /// Keyed by CC number, with the member number as the value. Platinum credit is therefore
        /// unique per CC number, not per member.
        /// </summary>
        private Dictionary<int, int> platinumCcNumbers = new Dictionary<int, int>(100);
        private Dictionary<int, int> platinumCcNumbersQrp = new Dictionary<int, int>(100);
        /// <summary>
        /// Keys have the form "memberNo|yyyyMMdd", built from the QSO start date. This gives at
        /// most one Rag Chewers credit per member per calendar day.
        /// </summary>
        private Dictionary<string, int> ragChewersQsos = new Dictionary<string, int>(100);
        /// <summary>
        /// Maps a band to a set of "memberNo|yyyyMMdd" keys. Whether a band key exists also tells
        /// AddQso whether that band already has an endorsement award. A missing key makes AddQso
        /// create a new sticker.
        /// </summary>
        private Dictionary<string, Dictionary<string, int>> ragChewersBandQsos = new Dictionary<string, Dictionary<string, int>>(10);
        private Dictionary<int, int> oneXQrpMemberNumbers = new Dictionary<int, int>(100);
        private Dictionary<int, int> twoXQrpMemberNumbers = new Dictionary<int, int>(100);
        /// <summary>
        /// Keyed by Callsign.NightmareKey. The value is the first QSO that supplied that key; later
        /// QSOs with the same key earn nothing.
        /// </summary>
        private Dictionary<string, FistsAwardQso> nightmareAllphaNumerics = new Dictionary<string, FistsAwardQso>(100);
        private Dictionary<string, FistsAwardQso> nightmareAllphaNumericsQrp = new Dictionary<string, FistsAwardQso>(100);
        /// <summary>
        /// Keys have the form "memberNo|band". Each member number can add its points to the
        /// Millionaire total once per band.
        /// </summary>
        private Dictionary<string, int> millionaireQsos = new Dictionary<string, int>(100);
        private Dictionary<string, FistsAwardQso> usaWorkedAllStatesNumbers = new Dictionary<string, FistsAwardQso>(50);
        /// <summary>
        /// Maps a band to a state-to-QSO map. As with ragChewersBandQsos, a missing band key causes
        /// a new band endorsement to be created.
        /// </summary>
        private Dictionary<string, Dictionary<string, FistsAwardQso>> usaWorkedAllStatesBandNumbers = new Dictionary<string, Dictionary<string, FistsAwardQso>>(10);
        /// <summary>
        /// Maps a band to the member numbers already counted on that band for the Spectrum awards.
        /// A missing band key causes a new Spectrum sticker to be created.
        /// </summary>
        private Dictionary<string, Dictionary<int, int>> spectrumBandNumbers = new Dictionary<string, Dictionary<int, int>>(10);
        /// <summary>
        /// Down Under tracking collections. Clear resets every one of them on each pass.
        /// </summary>
        private Dictionary<int, int> downUnderNumbers = new Dictionary<int, int>(50);
        private Dictionary<int, List<string>> downUnderPrestigeNumbers = new Dictionary<int, List<string>>(100);
        private Dictionary<string, FistsAwardQso> downUnderNightmareAllphaNumerics = new Dictionary<string, FistsAwardQso>(36);
        /// <summary>
        /// Keyed by QSO time, so entries stay in time order. SortedList throws if the same DateTime
        /// is added twice.
        /// </summary>
        private SortedList<DateTime, FistsAwardQso> downUnderFiveDayQrpQsos = new SortedList<DateTime, FistsAwardQso>(5);
        private Dictionary<int, int> downUnderGoldNumbers = new Dictionary<int, int>(150);
        private Dictionary<int, int> downUnderGoldNumbersQrp = new Dictionary<int, int>(150);

        /// <summary>
        /// These lists stay null until InitializeAwardsByScoringScheme fills them. AddQso and the
        /// sticker methods dereference them, so calling either before initialization throws a
        /// NullReferenceException.
        /// </summary>
        private List<FistsAward> awardsByScoringSchemeCentury = null;
        private List<FistsAward> awardsByScoringSchemePlatinum = null;
        private List<FistsAward> awardsByScoringSchemeRagChewers = null;
        private List<FistsAward> awardsByScoringSchemeRagChewersBand = null;
        private List<FistsAward> awardsByScoringSchemeOneXQrp = null;
        private List<FistsAward> awardsByScoringSchemeTwoXQrp = null;
        private List<FistsAward> awardsByScoringSchemeNightmareAlphaNumeric = null;
        private List<FistsAward> awardsByScoringSchemeMillionaire = null;
        private List<FistsAward> awardsByScoringSchemeUsaWorkedAllStates = null;
        private List<FistsAward> awardsByScoringSchemeUsaWorkedAllStatesBand = null;
        private List<FistsAward> awardsByScoringSchemePrefix = null;
        private List<FistsAward> awardsByScoringSchemeSpectrum = null;
        private List<FistsAward> awardsByScoringSchemeDownUnder = null;
        private List<FistsAward> awardsByScoringSchemeDownUnderPrestige = null;
        private List<FistsAward> awardsByScoringSchemeDownUnderGold = null;
        private List<FistsAward> awardsByScoringSchemeDownUnderNightmareAlphaNumeric = null;
        private List<FistsAward> awardsByScoringSchemeDownUnderFiveDayQrpQsos = null;

        /// <summary>
        /// Every Millionaire threshold and increment is divided by this value, so changing it
        /// scales them all together. At 1 they stay as written, for example 1000000 / 1 = 1000000.
        /// </summary>
        private static readonly int testMillionaireFactor = 1;

        /// <summary>
        /// Required both by XmlSerializer and by the new() constraint on LoadFistsAwards. It leaves
        /// every array null and the scheme lists unbuilt.
        /// </summary>
        public FistsAwardListBase()
        {
            // Serialization
        }

        /// <summary>
        /// Stores the arrays by reference without copying or validating them. It does not build the
        /// per-scheme lists; InitializeAwards does that straight after calling this constructor.
        /// </summary>
        public FistsAwardListBase(int version, DateTime lastUpdated,
            FistsAwardCategory[] categories, FistsAwardGroup[] groups, FistsAward[] awards)
        {
            this.Version = version;
            this.LastUpdated = lastUpdated;
            this.Categories = categories;
            this.Groups = groups;
            this.Awards = awards;
        }

        /// <summary>
        /// Builds the default definition set: three categories, twelve groups and the awards that
        /// use them. The returned object has its per-scheme lists ready, so AddQso can be called
        /// once Clear has run.
        /// </summary>
        public static FistsAwardListBase InitializeAwards()
        {
            // Shared start date for the band-endorsement groups and awards (Rag Chewers band and
            // USA Worked All States band). Changing it moves all of their validity windows
            // together.
            DateTime ragChewersDate = new DateTime(2013, 6, 1);
            DateTime upperSpectrumDate = new DateTime(2013, 7, 1, 0, 1, 0);

            // Every group shares these values. The brace-delimited tokens are placeholders that
            // other code fills in when it produces an application.
            string paymentUrl = "https://cwclub.example/members/membersawards.html#payment";
            string mailToUrl = "mailto:awards@keyclub.example";
            string subject = "FISTS Award application from {callsign} {memberno} for {awardtitle} Award";
            string body = "Date:{d}{date}{n}Callsign:{d}{callsign}{category}{n}Send by:{d}{media}{n}Name:{d}{name}{n}Address:{d}{postaladdress}{n}Email:{d}{emailaddress}{n}FISTS#:{d}{memberno}{n}Award:{d}{award}{n}Source:{d}{source}{n}";

            // Default per-QSO record template shared by several groups. Groups that need extra
            // columns pass their own template instead.
            string standardWorkedAwardRecordFormat = "{callsign}{d}{date}{d}{band}{d}{memberno}{d}{points}{n}";

            FistsAwardCategory anyCategory = new FistsAwardCategory(FistsAwardCategory.CategoryId.Any,
                "Transmitting station used any power.  Received station used any power.", "");
            FistsAwardCategory qrpOneWayCategory = new FistsAwardCategory(FistsAwardCategory.CategoryId.QrpOneWay,
                "Transmitting station used QRP (maximum 5 watts output).  Received station used any power.", "QRP");
            FistsAwardCategory qrpTwoWayCategory = new FistsAwardCategory(FistsAwardCategory.CategoryId.QrpTwoWay,
                "Transmitting station used QRP (maximum 5 watts output).  Received station used QRP (maximum 5 watts output).", "QRPx2");

            FistsAwardCategory[] categories = { anyCategory, qrpOneWayCategory, qrpTwoWayCategory };

            // The last argument is the group's maximum points. CreateNewMillionaireSticker and
            // CreateNewDownUnderPrestigeSticker compare it with PointsRequired to stop making
            // stickers. Every group here passes -1 except Millionaire.
            FistsAwardGroup centuryGroup = new FistsAwardGroup(FistsAwardGroup.GroupId.Century, "Century", Utilities.FistsFormedDate, DateTime.MaxValue, DateTime.MaxValue,
                "https://cwclub.example/members/membersawards.html#centuryaward", paymentUrl, mailToUrl, subject, body, standardWorkedAwardRecordFormat, -1);
            FistsAwardGroup platinumGroup = new FistsAwardGroup(FistsAwardGroup.GroupId.Platinum, "Platinum", Utilities.FistsFormedDate, DateTime.MaxValue, DateTime.MaxValue,
                "https://cwclub.example/members/membersawards.html#platinumawards", paymentUrl, mailToUrl, subject, body, "{callsign}{d}{date}{d}{band}{d}{memberno}{d}{points}{d}{ccno}{n}", -1);
            FistsAwardGroup ragChewersGroup = new FistsAwardGroup(FistsAwardGroup.GroupId.RagChewers, "Rag Chewers", new DateTime(1998, 9, 1), DateTime.MaxValue, DateTime.MaxValue,
                "https://cwclub.example/members/membersawards.html#ragchewersaward", paymentUrl, mailToUrl, subject, body, "{callsign}{d}{date}{d}{band}{d}{memberno}{d}{points}{d}{starttime}{d}{endtime}{n}", -1);
            FistsAwardGroup ragChewersBandGroup = new FistsAwardGroup(FistsAwardGroup.GroupId.RagChewersBand, "Rag Chewers {band}", ragChewersDate, DateTime.MaxValue, DateTime.MaxValue,
                "https://cwclub.example/members/membersawards.html#ragchewersaward", paymentUrl, mailToUrl, subject, body, "{callsign}{d}{date}{d}{band}{d}{memberno}{d}{points}{d}{starttime}{d}{endtime}{n}", -1);
            FistsAwardGroup oneXQrpGroup = new FistsAwardGroup(FistsAwardGroup.GroupId.OneXQrp, "1 X QRP", Utilities.FistsFormedDate, DateTime.MaxValue, DateTime.MaxValue,
                "https://cwclub.example/members/membersawards.html#onexqrpaward", paymentUrl, mailToUrl, subject, body, standardWorkedAwardRecordFormat, -1);
            FistsAwardGroup twoXQrpGroup = new FistsAwardGroup(FistsAwardGroup.GroupId.TwoXQrp, "2 X QRP", Utilities.FistsFormedDate, DateTime.MaxValue, DateTime.MaxValue,
                "https://cwclub.example/members/membersawards.html#twoxqrpaward", paymentUrl, mailToUrl, subject, body, standardWorkedAwardRecordFormat, -1);
            FistsAwardGroup nightmareAlphaNumericGroup = new FistsAwardGroup(FistsAwardGroup.GroupId.NightmareAlphaNumeric, "Nightmare Alpha-Numeric", new DateTime(2003, 1, 1), DateTime.MaxValue, DateTime.MaxValue,
                "https://cwclub.example/members/membersawards.html#nightmareanaward", paymentUrl, mailToUrl, subject, body, standardWorkedAwardRecordFormat, -1);
            // Millionaire is the only group with a positive cap. With increments of 1000000 and a
            // factor of 1, stickers can keep being created while PointsRequired stays below
            // 25000000.
            FistsAwardGroup millionaireGroup = new FistsAwardGroup(FistsAwardGroup.GroupId.Millionaire, "Millionaire", new DateTime(2006, 1, 1), DateTime.MaxValue, DateTime.MaxValue,
                "https://cwclub.example/members/membersawards.html#millionaireaward", paymentUrl, mailToUrl, subject, body, standardWorkedAwardRecordFormat, 25000000 / testMillionaireFactor);
            FistsAwardGroup usaWorkedAllStatesGroup = new FistsAwardGroup(FistsAwardGroup.GroupId.UsaWorkedAllStates, "USA Worked All States", Utilities.FistsFormedDate, DateTime.MaxValue, DateTime.MaxValue,
                "https://cwclub.example/members/membersawards.html#usaworkedallstatesaward", paymentUrl, mailToUrl, subject, body, "{state}{d}{callsign}{d}{name}{d}{band}{d}{memberno}{d}{date}{n}", -1);
            // Reuses the all-band group's record template, so both USA groups write QSO records in
            // the same layout.
            FistsAwardGroup usaWorkedAllStatesBandGroup = new FistsAwardGroup(FistsAwardGroup.GroupId.UsaWorkedAllStatesBand, "USA Worked All States {band}", ragChewersDate, DateTime.MaxValue, DateTime.MaxValue,
                "https://cwclub.example/members/membersawards.html#usaworkedallstatesaward", paymentUrl, mailToUrl, subject, body, usaWorkedAllStatesGroup.RecordFormat, -1);
            FistsAwardGroup prefixGroup = new FistsAwardGroup(FistsAwardGroup.GroupId.Prefix, "Prefix", new DateTime(2000, 1, 1), DateTime.MaxValue, DateTime.MaxValue,
                "https://cwclub.example/members/membersawards.html#prefixaward", paymentUrl, mailToUrl, subject, body, "{callsign}{d}{date}{d}{qth}{d}{name}{d}{memberno}{d}{prefix}{n}", -1);
            FistsAwardGroup spectrumGroup = new FistsAwardGroup(FistsAwardGroup.GroupId.Spectrum, "Spectrum {band}", upperSpectrumDate, DateTime.MaxValue, DateTime.MaxValue,
                "https://cwclub.example/members/membersawards.html#spectrumaward", paymentUrl, mailToUrl, subject, body, standardWorkedAwardRecordFormat, -1);

            // Each group id appears exactly once in this array.
            FistsAwardGroup[] groups = { centuryGroup, platinumGroup, ragChewersGroup, ragChewersBandGroup, oneXQrpGroup, twoXQrpGroup,
                nightmareAlphaNumericGroup, millionaireGroup, usaWorkedAllStatesGroup, usaWorkedAllStatesBandGroup, prefixGroup, spectrumGroup };

            // The awards list passes the threshold as PointsRequired and the sticker step as
            // PointsIncrement, where -1 means no step. Prefix thresholds of 250, 300, 350 and 400
            // give per-digit quotas in AddQso of 25, 30, 35 and 40. The Millionaire pair (1000000,
            // then 2000000 with a step of 1000000) ends with the sticker, so that sticker is last
            // in its scheme list. The three band awards start with only the default band and gain
            // other bands through stickers.
            FistsAwardListBase up = new FistsAwardListBase(FistsAwardsVersion, DateTime.UtcNow, categories, groups,
                new FistsAward[] {
                    new FistsAward("Spectrum " + Utilities.DefaultAwardBand, FistsAwardGroup.GroupId.Spectrum, FistsAwardCategory.CategoryId.Any, upperSpectrumDate, DateTime.MaxValue,
                        "FISTS Spectrum Award {band}.csv", "https://cwclub.example/members/membersawards.html#spectrumaward",
                        FistsAward.ScoringScheme.Spectrum, 100, -1, FistsAward.BandSetType.UserDefined, new string[] { Utilities.DefaultAwardBand }),
                    new FistsAward("Prefix", FistsAwardGroup.GroupId.Prefix, FistsAwardCategory.CategoryId.Any, new DateTime(2012, 1, 1, 0, 1, 0), DateTime.MaxValue,
                        "FISTS Prefix Award.csv", "https://cwclub.example/members/membersawards.html#prefixv1award",
                        FistsAward.ScoringScheme.Prefix, 250, -1, FistsAward.BandSetType.AllBands, null),
                    new FistsAward("Prefix" + " 50", FistsAwardGroup.GroupId.Prefix, FistsAwardCategory.CategoryId.Any, new DateTime(2012, 1, 1, 0, 1, 0), DateTime.MaxValue,
                        "FISTS Prefix 50 Endorsement.csv", "https://cwclub.example/members/membersawards.html#prefixv1award",
                        FistsAward.ScoringScheme.Prefix, 300, -1, FistsAward.BandSetType.AllBands, null),
                    new FistsAward("Prefix" + " 100", FistsAwardGroup.GroupId.Prefix, FistsAwardCategory.CategoryId.Any, new DateTime(2012, 1, 1, 0, 1, 0), DateTime.MaxValue,
                        "FISTS Prefix 100 Endorsement.csv", "https://cwclub.example/members/membersawards.html#prefixv1award",
                        FistsAward.ScoringScheme.Prefix, 350, -1, FistsAward.BandSetType.AllBands, null),
                    new FistsAward("Prefix" + " 150", FistsAwardGroup.GroupId.Prefix, FistsAwardCategory.CategoryId.Any, new DateTime(2012, 1, 1, 0, 1, 0), DateTime.MaxValue,
                        "FISTS Prefix 150 Endorsement.csv", "https://cwclub.example/members/membersawards.html#prefixv1award",
                        FistsAward.ScoringScheme.Prefix, 400, -1, FistsAward.BandSetType.AllBands, null),
                    new FistsAward("Century" + " " + "Basic", FistsAwardGroup.GroupId.Century, FistsAwardCategory.CategoryId.Any, Utilities.FistsFormedDate, DateTime.MaxValue,
                        "FISTS Basic Century Award.csv", "https://cwclub.example/members/membersawards.html#basiccenturyaward",
                        FistsAward.ScoringScheme.Century, 100, -1, FistsAward.BandSetType.AllBands, null),
                    new FistsAward("Century" + " " + "Basic QRP", FistsAwardGroup.GroupId.Century, FistsAwardCategory.CategoryId.QrpOneWay, Utilities.FistsFormedDate, DateTime.MaxValue,
                        "FISTS Basic Century QRP Award.csv", "https://cwclub.example/members/membersawards.html#basiccenturyaward",
                        FistsAward.ScoringScheme.Century, 100, -1, FistsAward.BandSetType.AllBands, null),
                    new FistsAward("Century" + " " + "Silver", FistsAwardGroup.GroupId.Century, FistsAwardCategory.CategoryId.Any, Utilities.FistsFormedDate, DateTime.MaxValue,
                        "FISTS Silver Century Award.csv", "https://cwclub.example/members/membersawards.html#silvercenturyaward",
                        FistsAward.ScoringScheme.Century, 250, -1, FistsAward.BandSetType.AllBands, null),
                    new FistsAward("Century" + " " + "Silver QRP", FistsAwardGroup.GroupId.Century, FistsAwardCategory.CategoryId.QrpOneWay, Utilities.FistsFormedDate, DateTime.MaxValue,
                        "FISTS Silver Century QRP Award.csv", "https://cwclub.example/members/membersawards.html#silvercenturyaward",
                        FistsAward.ScoringScheme.Century, 250, -1, FistsAward.BandSetType.AllBands, null),
                    new FistsAward("Century" + " " + "Gold", FistsAwardGroup.GroupId.Century, FistsAwardCategory.CategoryId.Any, Utilities.FistsFormedDate, DateTime.MaxValue,
                        "FISTS Gold Century Award.csv", "https://cwclub.example/members/membersawards.html#goldcenturyaward",
                        FistsAward.ScoringScheme.Century, 500, -1, FistsAward.BandSetType.AllBands, null),
                    new FistsAward("Century" + " " + "Gold QRP", FistsAwardGroup.GroupId.Century, FistsAwardCategory.CategoryId.QrpOneWay, Utilities.FistsFormedDate, DateTime.MaxValue,
                        "FISTS Gold Century QRP Award.csv", "https://cwclub.example/members/membersawards.html#goldcenturyaward",
                        FistsAward.ScoringScheme.Century, 500, -1, FistsAward.BandSetType.AllBands, null),
                    new FistsAward("Century" + " " + "Diamond", FistsAwardGroup.GroupId.Century, FistsAwardCategory.CategoryId.Any, Utilities.FistsFormedDate, DateTime.MaxValue,
                        "FISTS Diamond Century Award.csv", "https://cwclub.example/members/membersawards.html#diamondcenturyaward",
                        FistsAward.ScoringScheme.Century, 1000, -1, FistsAward.BandSetType.AllBands, null),
                    new FistsAward("Century" + " " + "Diamond QRP", FistsAwardGroup.GroupId.Century, FistsAwardCategory.CategoryId.QrpOneWay, Utilities.FistsFormedDate, DateTime.MaxValue,
                        "FISTS Diamond Century QRP Award.csv", "https://cwclub.example/members/membersawards.html#diamondcenturyaward",
                        FistsAward.ScoringScheme.Century, 1000, -1, FistsAward.BandSetType.AllBands, null),
                    new FistsAward("Platinum", FistsAwardGroup.GroupId.Platinum, FistsAwardCategory.CategoryId.Any, Utilities.FistsFormedDate, DateTime.MaxValue,
                        "FISTS Platinum Award.csv", "https://cwclub.example/members/membersawards.html#platinumaward",
                        FistsAward.ScoringScheme.Platinum, 100, -1, FistsAward.BandSetType.AllBands, null),
                    new FistsAward("Platinum" + " " + "QRP", FistsAwardGroup.GroupId.Platinum, FistsAwardCategory.CategoryId.QrpOneWay, Utilities.FistsFormedDate, DateTime.MaxValue,
                        "FISTS Platinum QRP Award.csv", "https://cwclub.example/members/membersawards.html#platinumaward",
                        FistsAward.ScoringScheme.Platinum, 100, -1, FistsAward.BandSetType.AllBands, null),
                    new FistsAward("Platinum" + " " + "250", FistsAwardGroup.GroupId.Platinum, FistsAwardCategory.CategoryId.Any, Utilities.FistsFormedDate, DateTime.MaxValue,
                        "FISTS Platinum 250 Award.csv", "https://cwclub.example/members/membersawards.html#platinum250award",
                        FistsAward.ScoringScheme.Platinum, 250, -1, FistsAward.BandSetType.AllBands, null),
                    new FistsAward("Platinum" + " " + "250 QRP", FistsAwardGroup.GroupId.Platinum, FistsAwardCategory.CategoryId.QrpOneWay, Utilities.FistsFormedDate, DateTime.MaxValue,
                        "FISTS Platinum 250 QRP Award.csv", "https://cwclub.example/members/membersawards.html#platinum250award",
                        FistsAward.ScoringScheme.Platinum, 250, -1, FistsAward.BandSetType.AllBands, null),
                    new FistsAward("Platinum" + " " + "500", FistsAwardGroup.GroupId.Platinum, FistsAwardCategory.CategoryId.Any, Utilities.FistsFormedDate, DateTime.MaxValue,
                        "FISTS Platinum 500 Award.csv", "https://cwclub.example/members/membersawards.html#platinum500award",
                        FistsAward.ScoringScheme.Platinum, 500, -1, FistsAward.BandSetType.AllBands, null),
                    new FistsAward("Platinum" + " " + "500 QRP", FistsAwardGroup.GroupId.Platinum, FistsAwardCategory.CategoryId.QrpOneWay, Utilities.FistsFormedDate, DateTime.MaxValue,
                        "FISTS Platinum 500 QRP Award.csv", "https://cwclub.example/members/membersawards.html#platinum500award",
                        FistsAward.ScoringScheme.Platinum, 500, -1, FistsAward.BandSetType.AllBands, null),
                    new FistsAward("Rag Chewers", FistsAwardGroup.GroupId.RagChewers, FistsAwardCategory.CategoryId.Any, new DateTime(1998, 9, 1), DateTime.MaxValue,
                        "FISTS Rag Chewers Award.csv", "https://cwclub.example/members/membersawards.html#ragchewersaward",
                        FistsAward.ScoringScheme.RagChewers, 100, -1, FistsAward.BandSetType.AllBands, null),
                    new FistsAward("Rag Chewers" + " " + Utilities.DefaultAwardBand, FistsAwardGroup.GroupId.RagChewersBand, FistsAwardCategory.CategoryId.Any, ragChewersDate, DateTime.MaxValue,
                        "FISTS Rag Chewers Award {band} Endorsement.csv", "https://cwclub.example/members/membersawards.html#ragchewersaward",
                        FistsAward.ScoringScheme.RagChewersBand, 100, -1, FistsAward.BandSetType.UserDefined, new string[] { Utilities.DefaultAwardBand }),
                    new FistsAward("1 X QRP", FistsAwardGroup.GroupId.OneXQrp, FistsAwardCategory.CategoryId.QrpOneWay, Utilities.FistsFormedDate, DateTime.MaxValue,
                        "FISTS 1 X QRP Award.csv", "https://cwclub.example/members/membersawards.html#onexqrpaward",
                        FistsAward.ScoringScheme.OneXQrp, 100, -1, FistsAward.BandSetType.AllBands, null),
                    new FistsAward("2 X QRP", FistsAwardGroup.GroupId.TwoXQrp, FistsAwardCategory.CategoryId.QrpTwoWay, Utilities.FistsFormedDate, DateTime.MaxValue,
                        "FISTS 2 X QRP Award.csv", "https://cwclub.example/members/membersawards.html#twoxqrpaward",
                        FistsAward.ScoringScheme.TwoXQrp, 100, -1, FistsAward.BandSetType.AllBands, null),
                    new FistsAward("Nightmare Alpha-Numeric", FistsAwardGroup.GroupId.NightmareAlphaNumeric, FistsAwardCategory.CategoryId.Any, new DateTime(2003, 1, 1), DateTime.MaxValue,
                        "FISTS Nightmare Alpha-Numeric Award.csv", "https://cwclub.example/members/membersawards.html#nightmareanaward",
                        FistsAward.ScoringScheme.NightmareAlphaNumeric, 260, -1, FistsAward.BandSetType.AllBands, null),
                    new FistsAward("Nightmare Alpha-Numeric" + " " + "QRP", FistsAwardGroup.GroupId.NightmareAlphaNumeric, FistsAwardCategory.CategoryId.QrpOneWay, new DateTime(2003, 1, 1), DateTime.MaxValue,
                        "FISTS Nightmare Alpha-Numeric QRP Award.csv", "https://cwclub.example/members/membersawards.html#nightmareanaward",
                        FistsAward.ScoringScheme.NightmareAlphaNumeric, 260, -1, FistsAward.BandSetType.AllBands, null),
                    new FistsAward("USA Worked All States", FistsAwardGroup.GroupId.UsaWorkedAllStates, FistsAwardCategory.CategoryId.Any, Utilities.FistsFormedDate, DateTime.MaxValue,
                        "FISTS USA Worked All States Award.csv", "https://cwclub.example/members/membersawards.html#usaworkedallstatesaward",
                        FistsAward.ScoringScheme.UsaWorkedAllStates, 50, -1, FistsAward.BandSetType.AllBands, null),
                    new FistsAward("USA Worked All States" + " " + Utilities.DefaultAwardBand, FistsAwardGroup.GroupId.UsaWorkedAllStatesBand, FistsAwardCategory.CategoryId.Any, ragChewersDate, DateTime.MaxValue,
                        "FISTS USA Worked All States Award {band} Endorsement.csv", "https://cwclub.example/members/membersawards.html#usaworkedallstatesaward",
                        FistsAward.ScoringScheme.UsaWorkedAllStatesBand, 50, -1, FistsAward.BandSetType.UserDefined, new string[] { Utilities.DefaultAwardBand }),
                    new FistsAward("Millionaire", FistsAwardGroup.GroupId.Millionaire, FistsAwardCategory.CategoryId.Any, new DateTime(2006, 1, 1), DateTime.MaxValue,
                        "FISTS Millionaire Award.csv", "https://cwclub.example/members/membersawards.html#millionaireaward",
                        FistsAward.ScoringScheme.Millionaire, 1000000 / testMillionaireFactor, 1000000 / testMillionaireFactor, FistsAward.BandSetType.AllBands, null),
                    new FistsAward("Millionaire" + " 2 million sticker", FistsAwardGroup.GroupId.Millionaire, FistsAwardCategory.CategoryId.Any, new DateTime(2006, 1, 1), DateTime.MaxValue,
                        "FISTS Millionaire {million} Million Sticker.csv", "https://cwclub.example/members/membersawards.html#millionaireaward",
                        FistsAward.ScoringScheme.Millionaire, 2000000 / testMillionaireFactor, 1000000 / testMillionaireFactor, FistsAward.BandSetType.AllBands, null),
            }
                );
            // Must run before the object is returned. Otherwise the first AddQso or sticker call
            // would hit null scheme lists.
            up.InitializeAwardsByScoringScheme();
            return up;
        }
        
        /// <summary>
        /// The serializer is built for the base type, so the XML root always matches
        /// FistsAwardListBase whatever T is. The data is therefore deserialized as the base type
        /// and its definition fields are copied into a fresh T. A missing file or malformed XML
        /// throws out of this method.
        /// </summary>
        public static T LoadFistsAwards<T>(string fileName) where T : FistsAwardListBase, new()
        {
            // Created per call, so nothing is cached between loads.
            XmlSerializer fistsAwardListBaseSerializer = new XmlSerializer(typeof(FistsAwardListBase));
            T fistsAwards = new T();

            try
            {
                FistsAwardListBase tSource;
                using (StreamReader reader = new StreamReader(fileName))
                using (XmlReader xmlReader = XmlReader.Create(reader, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
                {
                    tSource = (FistsAwardListBase)fistsAwardListBaseSerializer.Deserialize(xmlReader);
                }
                // Only Version, LastUpdated, Awards, Categories and Groups are carried over. The
                // arrays are shared with the deserialized object, not copied.
                fistsAwards.Version = tSource.Version;
                fistsAwards.LastUpdated = tSource.LastUpdated;
                fistsAwards.Awards = tSource.Awards;
                fistsAwards.Categories = tSource.Categories;
                fistsAwards.Groups = tSource.Groups;
                // T is newly constructed, so its scheme lists are still null and this call always
                // builds them.
                fistsAwards.InitializeAwardsByScoringScheme();
            }
            catch
            {
                // Rethrows with the original stack trace, so callers see the exception exactly as
                // the reader or serializer raised it.
                throw;
            }
            return fistsAwards;
        }

        /// <summary>
        /// Returns SQL filter text for selecting log rows: CW mode only, band not 'Submm', and
        /// start time on or after Utilities.FistsFormedDate in the database date format. The text
        /// is built by concatenation, so the date string goes straight into the clause.
        /// </summary>
        public static string GetWhereClause()
        {
            return "COL_MODE = 'CW' AND COL_BAND <> 'Submm' AND COL_TIME_ON >= '" + Utilities.DateTimeToDbDateTime(Utilities.FistsFormedDate) + "'";
        }

        /// <summary>
        /// Resets all scoring state before a fresh pass over the log. Stickers created earlier stay
        /// in Awards and in the scheme lists, and only their scores are cleared through
        /// FistsAward.Clear.
        /// </summary>
        public void Clear()
        {
            centuryStandardMemberNumbers.Clear();
            centuryStandardMemberNumbersQrp.Clear();
            platinumCcNumbers.Clear();
            platinumCcNumbersQrp.Clear();
            ragChewersQsos.Clear();
            // On the first call each band dictionary is seeded with the default band, so QSOs on
            // that band go to the built-in award whose Bands[0] is the default band. Without the
            // seed, such QSOs would trigger a duplicate endorsement. On later calls the band keys
            // are kept and only their inner sets are emptied, because matching awards still exist.
            if (ragChewersBandQsos.Count == 0)
            {
                ragChewersBandQsos.Add(Utilities.DefaultAwardBand, new Dictionary<string, int>(100));
            }
            else
            {
                foreach (var qsos in ragChewersBandQsos.Values)
                {
                    qsos.Clear();
                }
            }
            oneXQrpMemberNumbers.Clear();
            twoXQrpMemberNumbers.Clear();
            nightmareAllphaNumerics.Clear();
            nightmareAllphaNumericsQrp.Clear();
            millionaireQsos.Clear();
            usaWorkedAllStatesNumbers.Clear();
            if (usaWorkedAllStatesBandNumbers.Count == 0)
            {
                usaWorkedAllStatesBandNumbers.Add(Utilities.DefaultAwardBand, new Dictionary<string, FistsAwardQso>(50));
            }
            else
            {
                foreach (var states in usaWorkedAllStatesBandNumbers.Values)
                {
                    states.Clear();
                }
            }
            if (spectrumBandNumbers.Count == 0)
            {
                spectrumBandNumbers.Add(Utilities.DefaultAwardBand, new Dictionary<int, int>(100));
            }
            else
            {
                foreach (var numbers in spectrumBandNumbers.Values)
                {
                    numbers.Clear();
                }
            }
            downUnderNumbers.Clear();
            downUnderPrestigeNumbers.Clear();
            downUnderNightmareAllphaNumerics.Clear();
            downUnderGoldNumbers.Clear();
            downUnderGoldNumbersQrp.Clear();
            downUnderFiveDayQrpQsos.Clear();

            // Every award, including stickers added by earlier passes, has its own points and QSOs
            // reset. Awards must therefore be non-null here.
            foreach (FistsAward award in Awards)
            {
                award.Clear();
            }
        }

        /// <summary>
        /// Adds the next Millionaire sticker, or returns null once the group cap is reached. The
        /// loop has no break, so the base is the last Millionaire award in Awards, which is the
        /// newest sticker.
        /// </summary>
        public FistsAward CreateNewMillionaireSticker()
        {
            FistsAward baseAward = null;
            FistsAward newAward = null;

            foreach (FistsAward award in Awards)
            {
                if (award.GroupId == FistsAwardGroup.GroupId.Millionaire)
                {
                    baseAward = award;
                }
            }

            // The cap test uses the base award's threshold. For example, a base at 2000000 against
            // a cap of 25000000 passes, while a base at 25000000 does not.
            if (baseAward.PointsRequired < baseAward.Group.MaxPointsRequired)
            {
                newAward = baseAward.CreateSticker();
                // The title is rewritten by text replacement of the million count. With an
                // increment of 1000000, a base needing 2000000 shows "2". If the clone needs
                // 3000000, every "2" in the base title becomes "3".
                newAward.Title = baseAward.Title.Replace((baseAward.PointsRequired / baseAward.PointsIncrement).ToString(), (newAward.PointsRequired / baseAward.PointsIncrement).ToString());

                // Copies Awards into an array one longer and places the new award directly after
                // its base. The next call will then find the clone as the last award of the group.
                FistsAward[] newAwards = new FistsAward[Awards.Length + 1];
                int i = 0;

                foreach (FistsAward award in Awards)
                {
                    newAwards[i++] = award;
                    if (award == baseAward)
                    {
                        newAwards[i++] = newAward;
                    }
                }
                Awards = newAwards;
                // Also registers the sticker for scoring. AddQso walks these lists, not Awards.
                awardsByScoringSchemeMillionaire.Add(newAward);
            }
            return newAward;
        }

        /// <summary>
        /// Adds a Rag Chewers endorsement for a band, cloned from the last RagChewersBand award
        /// present. Unlike the Millionaire path there is no cap, so one award is added per call.
        /// AddQso calls this only when the band has no entry in ragChewersBandQsos, and it
        /// registers the band itself afterwards.
        /// </summary>
        public FistsAward CreateNewRagChewersSticker(string band)
        {
            FistsAward baseAward = null;
            FistsAward newAward = null;

            foreach (FistsAward award in Awards)
            {
                if (award.GroupId == FistsAwardGroup.GroupId.RagChewersBand)
                {
                    baseAward = award;
                }
            }

            // The clone is produced by FistsAward.CreateBandEndorsement; the returned award is the
            // one AddQso scores for this band.
            newAward = baseAward.CreateBandEndorsement(band);

            FistsAward[] newAwards = new FistsAward[Awards.Length + 1];
            int i = 0;

            foreach (FistsAward award in Awards)
            {
                newAwards[i++] = award;
                if (award == baseAward)
                {
                    newAwards[i++] = newAward;
                }
            }
            Awards = newAwards;
            // Without this line AddQso's band search would never find the new award on later QSOs,
            // and its points would go nowhere.
            awardsByScoringSchemeRagChewersBand.Add(newAward);
            return newAward;
        }

        /// <summary>
        /// Same pattern as the Rag Chewers endorsement, for the USA Worked All States band group.
        /// AddQso registers the band in usaWorkedAllStatesBandNumbers after this returns.
        /// </summary>
        public FistsAward CreateNewUsaWorkedAllStatesSticker(string band)
        {
            FistsAward baseAward = null;
            FistsAward newAward = null;

            foreach (FistsAward award in Awards)
            {
                if (award.GroupId == FistsAwardGroup.GroupId.UsaWorkedAllStatesBand)
                {
                    baseAward = award;
                }
            }

            newAward = baseAward.CreateBandEndorsement(band);

            FistsAward[] newAwards = new FistsAward[Awards.Length + 1];
            int i = 0;

            foreach (FistsAward award in Awards)
            {
                newAwards[i++] = award;
                if (award == baseAward)
                {
                    newAwards[i++] = newAward;
                }
            }
            Awards = newAwards;
            awardsByScoringSchemeUsaWorkedAllStatesBand.Add(newAward);
            return newAward;
        }

        /// <summary>
        /// Same pattern for Spectrum. The base is the last award in the Spectrum group, and AddQso
        /// adds the band to spectrumBandNumbers afterwards.
        /// </summary>
        public FistsAward CreateNewSpectrumSticker(string band)
        {
            FistsAward baseAward = null;
            FistsAward newAward = null;

            foreach (FistsAward award in Awards)
            {
                if (award.GroupId == FistsAwardGroup.GroupId.Spectrum)
                {
                    baseAward = award;
                }
            }

            newAward = baseAward.CreateBandEndorsement(band);

            FistsAward[] newAwards = new FistsAward[Awards.Length + 1];
            int i = 0;

            foreach (FistsAward award in Awards)
            {
                newAwards[i++] = award;
                if (award == baseAward)
                {
                    newAwards[i++] = newAward;
                }
            }
            Awards = newAwards;
            awardsByScoringSchemeSpectrum.Add(newAward);
            return newAward;
        }

        /// <summary>
        /// Works like the Millionaire sticker but for the DownUnderPrestige group. It returns null
        /// when the base already meets the group cap.
        /// </summary>
        public FistsAward CreateNewDownUnderPrestigeSticker()
        {
            FistsAward baseAward = null;
            FistsAward newAward = null;

            foreach (FistsAward award in Awards)
            {
                if (award.GroupId == FistsAwardGroup.GroupId.DownUnderPrestige)
                {
                    baseAward = award;
                }
            }

            if (baseAward.PointsRequired < baseAward.Group.MaxPointsRequired)
            {
                newAward = baseAward.CreateSticker();
                // Replaces the raw PointsRequired text in the title, with no division by the
                // increment. A title containing "100" whose clone needs 150 becomes "150".
                newAward.Title = baseAward.Title.Replace(baseAward.PointsRequired.ToString(), newAward.PointsRequired.ToString());

                FistsAward[] newAwards = new FistsAward[Awards.Length + 1];
                int i = 0;

                foreach (FistsAward award in Awards)
                {
                    newAwards[i++] = award;
                    if (award == baseAward)
                    {
                        newAwards[i++] = newAward;
                    }
                }
                Awards = newAwards;
                awardsByScoringSchemeDownUnderPrestige.Add(newAward);
            }
            return newAward;
        }

        private void InitializeAwardsByScoringScheme()
        {
            // Populate the multiple-instance awards lists if not already done
            if (awardsByScoringSchemeCentury == null)
            {
                // The null check on the Century list guards the whole block, so it runs once per
                // object. Later awards are added to the lists directly by the sticker methods. The
                // capacities are only starting sizes.
                awardsByScoringSchemeCentury = new List<FistsAward>(8);
                awardsByScoringSchemePlatinum = new List<FistsAward>(8);
                awardsByScoringSchemeRagChewers = new List<FistsAward>(8);
                awardsByScoringSchemeRagChewersBand = new List<FistsAward>(8);
                awardsByScoringSchemeOneXQrp = new List<FistsAward>(8);
                awardsByScoringSchemeTwoXQrp = new List<FistsAward>(8);
                awardsByScoringSchemeNightmareAlphaNumeric = new List<FistsAward>(8);
                awardsByScoringSchemeMillionaire = new List<FistsAward>(8);
                awardsByScoringSchemeUsaWorkedAllStates = new List<FistsAward>(8);
                awardsByScoringSchemeUsaWorkedAllStatesBand = new List<FistsAward>(8);
                awardsByScoringSchemePrefix = new List<FistsAward>(8);
                awardsByScoringSchemeSpectrum = new List<FistsAward>(8);
                awardsByScoringSchemeDownUnder = new List<FistsAward>(8);
                awardsByScoringSchemeDownUnderPrestige = new List<FistsAward>(8);
                awardsByScoringSchemeDownUnderGold = new List<FistsAward>(6);
                awardsByScoringSchemeDownUnderNightmareAlphaNumeric = new List<FistsAward>(1);
                awardsByScoringSchemeDownUnderFiveDayQrpQsos = new List<FistsAward>(1);

                // Awards are appended in Awards order, so each list's element [0] is the first
                // award of that scheme in the array.
                foreach (FistsAward award in Awards)
                {
                    switch (award.Scoring)
                    {
                        case FistsAward.ScoringScheme.Century:
                            awardsByScoringSchemeCentury.Add(award);
                            break;

                        case FistsAward.ScoringScheme.Platinum:
                            awardsByScoringSchemePlatinum.Add(award);
                            break;

                        case FistsAward.ScoringScheme.RagChewers:
                            awardsByScoringSchemeRagChewers.Add(award);
                            break;

                        case FistsAward.ScoringScheme.RagChewersBand:
                            awardsByScoringSchemeRagChewersBand.Add(award);
                            break;

                        case FistsAward.ScoringScheme.OneXQrp:
                            awardsByScoringSchemeOneXQrp.Add(award);
                            break;

                        case FistsAward.ScoringScheme.TwoXQrp:
                            awardsByScoringSchemeTwoXQrp.Add(award);
                            break;

                        case FistsAward.ScoringScheme.NightmareAlphaNumeric:
                            awardsByScoringSchemeNightmareAlphaNumeric.Add(award);
                            break;

                        case FistsAward.ScoringScheme.Millionaire:
                            awardsByScoringSchemeMillionaire.Add(award);
                            break;

                        case FistsAward.ScoringScheme.UsaWorkedAllStates:
                            awardsByScoringSchemeUsaWorkedAllStates.Add(award);
                            break;

                        case FistsAward.ScoringScheme.UsaWorkedAllStatesBand:
                            awardsByScoringSchemeUsaWorkedAllStatesBand.Add(award);
                            break;

                        case FistsAward.ScoringScheme.Prefix:
                            awardsByScoringSchemePrefix.Add(award);
                            break;

                        case FistsAward.ScoringScheme.Spectrum:
                            awardsByScoringSchemeSpectrum.Add(award);
                            break;

                        case FistsAward.ScoringScheme.DownUnder:
                            awardsByScoringSchemeDownUnder.Add(award);
                            break;

                        case FistsAward.ScoringScheme.DownUnderPrestige:
                            awardsByScoringSchemeDownUnderPrestige.Add(award);
                            break;

                        case FistsAward.ScoringScheme.DownUnderGold:
                            awardsByScoringSchemeDownUnderGold.Add(award);
                            break;

                        case FistsAward.ScoringScheme.DownUnderNightmareAlphaNumeric:
                            awardsByScoringSchemeDownUnderNightmareAlphaNumeric.Add(award);
                            break;

                        case FistsAward.ScoringScheme.DownUnderFiveDayQrpQsos:
                            awardsByScoringSchemeDownUnderFiveDayQrpQsos.Add(award);
                            break;

                        default:
                            // Debug.Assert fires only in debug builds. In release builds an award
                            // with an unhandled scheme is silently left out of every list and
                            // never scored.
                            Debug.Assert(false, "Unexpected FistsAward.ScoringScheme: " + award.Scoring.ToString());
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Returns 1 when the worked station's DXCC equals the logging station's DXCC at the QSO
        /// time, and 2 otherwise. For example, a station in the same entity scores 1 and one in
        /// another entity scores 2. It may write the looked-up DXCC into the QSO.
        /// </summary>
        private static int GetNonClubFistsCcPoints(FistsAwardQso qso)
        {
            // Looked up at the QSO start time, so the entity in force on that date is used.
            int dxcc = qso.Callsign.GetDxcc(qso.StartTime);

            // Only complain if we have an explicit DXCC in our qso that differs from the lookup
            if (qso.Dxcc > 0)
            {
                if ((dxcc > 0) && (qso.Dxcc != dxcc))
                {
                    // Do nothing, this seems to happen a lot
                }
            }
            else
            {
                // Only a missing or non-positive DXCC is overwritten. An explicit value in the QSO
                // wins even when the lookup disagrees, and the comparison below uses it.
                qso.Dxcc = dxcc;
            }

            int ccPoints = qso.Dxcc == qso.MyCallsign.GetDxcc(qso.StartTime) ? 1 : 2;

            return ccPoints;
        }

        /// <summary>
        /// Both Name and Qth must be non-empty for a QSO to count toward Prefix. A null value would
        /// throw here.
        /// </summary>
        private static bool CheckNameAndQthPresent(FistsAwardQso qso)
        {
            return (qso.Name.Length > 0 && qso.Qth.Length > 0);
        }

        /// <summary>
        /// Scores one QSO against every award scheme and updates the dictionaries that stop the
        /// same station being credited twice. Prefix scoring runs for any callsign. Every other
        /// scheme runs only when MemberNo is positive. Band-specific schemes may create new awards
        /// during the call, which changes Awards and the scheme lists.
        /// </summary>
        public void AddQso(FistsAwardQso qso)
        {
            // Power of 0 or below counts as unknown, not QRP. For example, TxPower 5 is QRP, 6 is
            // not, and 0 is not.
            bool transmitIsQrp = (qso.TxPower > 0 && qso.TxPower <= 5);
            bool receivedIsQrp = (qso.RxPower > 0 && qso.RxPower <= 5);
            DateTime qsoStartTime = qso.StartTime;

            // Analyse the QSOs -  here we need to compile the numbers for all worked awards

            // Do prefix award first before we filter down by member number only
            // Don't filter on TX power

            // Get the first defined award group, which should always be Century
            FistsAwardGroup awardGroup = awardsByScoringSchemeCentury[0].Group;

            // Get the very first Prefix award group definition & initial award
            string prefixChars = qso.Callsign.PrefixChars;
            // Used as an index into PrefixLists, so a non-negative value must fall within that
            // array's range. A negative value skips Prefix scoring entirely.
            int prefixDigit = qso.Callsign.PrefixDigit;

            // This check does not look at MemberNo, so non-member QSOs can also earn prefixes.
            if (prefixChars.Length > 0 && prefixDigit >= 0)
            {
                awardGroup = awardsByScoringSchemePrefix[0].Group;

                if (qsoStartTime >= awardGroup.ValidFrom && qsoStartTime <= awardGroup.ValidTo)
                {
                    foreach (FistsAward prefixAward in awardsByScoringSchemePrefix)
                    {
                        // We need at least a certain number of prefixes in each digit: 25 for the main award, 30 for the 50, etc.
                        int numberOfPrefixesPerDigit = prefixAward.PointsRequired / 10;
                        // A Prefix award stops taking QSOs once it has met PointsRequired or once
                        // this digit's list has reached its quota. For example, the award needing
                        // 250 stops adding to a digit at 25 prefixes.
                        if (prefixAward.PointsAchieved < prefixAward.PointsRequired && prefixAward.PrefixLists[prefixDigit].PrefixChars.Count < numberOfPrefixesPerDigit)
                        {
                            // Each award also applies its own validity window, which can be
                            // narrower than the group's.
                            if (qsoStartTime >= prefixAward.ValidFrom && qsoStartTime <= prefixAward.ValidTo && CheckNameAndQthPresent(qso))
                            {
                                // The first member QSO on a digit can displace a non-member QSO
                                // that holds the same prefix. The digit is then flagged, even when
                                // nothing was displaced, so no later member QSO repeats this on
                                // the same digit.
                                if (qso.MemberNo > 0 && !prefixAward.PrefixLists[prefixDigit].IncludesFistsQso)
                                {
                                    // This is a FISTS prefix QSO, and we don't have a FISTS QSO for this digit
                                    FistsAwardQso discardedQso;
                                    if (prefixAward.PrefixLists[prefixDigit].PrefixChars.TryGetValue(prefixChars, out discardedQso))
                                    {
                                        // There's an existing qso for this prefix that's not FISTS
                                        Logger.Log2(string.Format("Prefix [{0}]: Replacing QSO {1} {2:yyyy/MM/dd HH:mm:ss} with QSO {3} {4:yyyy/MM/dd HH:mm:ss}",
                                            prefixAward.PointsRequired, discardedQso.Callsign.BaseCallsign, discardedQso.StartTime, qso.Callsign.BaseCallsign, qso.StartTime));
                                        prefixAward.PrefixLists[prefixDigit].PrefixChars.Remove(prefixChars);
                                        prefixAward.RemoveQso(discardedQso);
                                    }
                                    // Once set, this flag stays true for the rest of the pass;
                                    // only Clear through the award resets it.
                                    prefixAward.PrefixLists[prefixDigit].IncludesFistsQso = true;
                                }
                                // While a digit has no member QSO, non-member QSOs may fill only
                                // quota-1 slots, keeping one free for a member. For example, with
                                // a quota of 25 and 24 prefixes held, a non-member QSO is refused
                                // (24 < 24 is false) but a member QSO is accepted. After the flag
                                // is set, non-members may fill up to the quota.
                                if (!prefixAward.PrefixLists[prefixDigit].PrefixChars.ContainsKey(prefixChars))
                                {
                                    // If it's a FISTS qso we allow one more than numberOfPrefixesPerDigit
                                    if (qso.MemberNo > 0 || prefixAward.PrefixLists[prefixDigit].PrefixChars.Count < (prefixAward.PrefixLists[prefixDigit].IncludesFistsQso
                                        ? numberOfPrefixesPerDigit : numberOfPrefixesPerDigit - 1))
                                    {
                                        prefixAward.PrefixLists[prefixDigit].PrefixChars.Add(prefixChars, qso);
                                        // Each distinct prefix on a digit adds one point to the
                                        // award.
                                        prefixAward.AddQso(qso, 1);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Every scheme from here on needs a positive member number.
            if (qso.MemberNo > 0)
            {
                // Ends as 5, 3, or 1 or 2 from GetNonClubFistsCcPoints. This value is the point
                // score passed to the Century, 1 X QRP and 2 X QRP awards. The first branch trusts
                // the club flags of the callsign's lookup entry; the second looks the member
                // number up in FistsLookup.
                int ccPointsForQso;
                // Determine CC status here

                // First, there may be a special case in which we worked this station and he's in the log
                // we could not have known his CC status then.  If this is the case, it will be correctly noted
                // at the time of the contact and we should just drop the CC from the award tracking.
                if (qso.MemberNo == qso.Callsign.FistsMemberNo)
                {
                    if (qso.Callsign.IsFistsInternationalHqClub)
                    {
                        // Hq club and we worked him there.  No CC awarded for award purposes ever.
                        ccPointsForQso = 5;
                    }
                    else
                    if (qso.Callsign.IsFistsNationalHqClub || qso.Callsign.IsFistsAssociatedClub)
                    {
                        // National Hq or Associated club, always "at least" a standard member
                        ccPointsForQso = 3;
                    }
                    else
                    {
                        // Individual member at the time.  Assume worth a CC then, may have to vet manually later.
                        ccPointsForQso = GetNonClubFistsCcPoints(qso);
                    }
                }
                else
                {
                    // Here we do not know this station's CC status because he was not a member at the time
                    // OR we didn't have this member loaded.
                    if (FistsLookup.IsFistsInternationalHqClub(qso.MemberNo))
                    {
                        // Look up his status as of today as an Hq Club and be done.  No CC points awarded for this QSO ever again
                        // for any award purposes as we CC for club stations when they call as UD FISTS # from anywhere in in DXCC.
                        ccPointsForQso = 5;
                    }
                    else if (FistsLookup.IsFistsNationalHqClub(qso.MemberNo) || FistsLookup.IsFistsAssociatedClub(qso.MemberNo))
                    {
                        // FK or Associated club.  Tally points as if standard member.
                        ccPointsForQso = 3;
                    }
                    else
                    {
                        // Not Hq or FK or Associated club, so an individual.
                        // See if they were a CC worthy FISTS Member at the time of contact.
                        ccPointsForQso = GetNonClubFistsCcPoints(qso);
                    }
                }

                // Award info is accumulated slightly differently for each award, depending on scoring schemes

                // 1. Century Awards

                awardGroup = awardsByScoringSchemeCentury[0].Group;

                // Only the Century group's window is checked here. Award-level windows are not
                // tested before AddQso or ReplaceQsoIfHigherPoints.
                if (qsoStartTime >= awardGroup.ValidFrom && qsoStartTime <= awardGroup.ValidTo)
                {
                    // Computed once before the loop, so every Any-category Century award makes the
                    // same choice. A repeated member goes through ReplaceQsoIfHigherPoints and
                    // never through AddQso again.
                    bool priorNumber = centuryStandardMemberNumbers.ContainsKey(qso.MemberNo);
                    if (!priorNumber)
                    {
                        centuryStandardMemberNumbers.Add(qso.MemberNo, qso.MemberNo);
                    }

                    foreach (FistsAward award in awardsByScoringSchemeCentury)
                    {
                        if (award.CategoryId == FistsAwardCategory.CategoryId.Any)
                        {
                            if (priorNumber)
                            {
                                award.ReplaceQsoIfHigherPoints(qso, ccPointsForQso);
                            }
                            else
                            {
                                award.AddQso(qso, ccPointsForQso);
                            }
                        }
                    }

                    // The QRP set is separate, so a member first worked at high power still counts
                    // as new the first time they are worked at QRP. Only transmit power is tested
                    // here.
                    if (transmitIsQrp)
                    {
                        priorNumber = centuryStandardMemberNumbersQrp.ContainsKey(qso.MemberNo);
                        if (!priorNumber)
                        {
                            centuryStandardMemberNumbersQrp.Add(qso.MemberNo, qso.MemberNo);
                        }

                        foreach (FistsAward award in awardsByScoringSchemeCentury)
                        {
                            if (award.CategoryId == FistsAwardCategory.CategoryId.QrpOneWay)
                            {
                                if (priorNumber)
                                {
                                    award.ReplaceQsoIfHigherPoints(qso, ccPointsForQso);
                                }
                                else
                                {
                                    award.AddQso(qso, ccPointsForQso);
                                }
                            }
                        }
                    }
                }

                // 2. Platinum awards

                awardGroup = awardsByScoringSchemePlatinum[0].Group;

                // Platinum requires a positive CC number and credits each CC number once with one
                // point. There is no replacement path, so the first QSO seen for a CC number is
                // the one kept.
                if (qso.CcNo > 0 && qsoStartTime >= awardGroup.ValidFrom && qsoStartTime <= awardGroup.ValidTo)
                {
                    // The Any check and the QRP check below are independent, so one QSO can be
                    // credited to both categories.
                    if (!platinumCcNumbers.ContainsKey(qso.CcNo))
                    {
                        platinumCcNumbers.Add(qso.CcNo, qso.MemberNo);
                        foreach (FistsAward award in awardsByScoringSchemePlatinum)
                        {
                            if (award.CategoryId == FistsAwardCategory.CategoryId.Any)
                            {
                                award.AddQso(qso, 1);
                            }
                        }
                    }

                    if (transmitIsQrp)
                    {
                        // The QRP dictionary is separate, so a CC number already used for Any can
                        // still be credited once to the QRP awards.
                        if (!platinumCcNumbersQrp.ContainsKey(qso.CcNo))
                        {
                            platinumCcNumbersQrp.Add(qso.CcNo, qso.MemberNo);
                            foreach (FistsAward award in awardsByScoringSchemePlatinum)
                            {
                                if (award.CategoryId == FistsAwardCategory.CategoryId.QrpOneWay)
                                {
                                    award.AddQso(qso, 1);
                                }
                            }
                        }
                    }
                }

                // 3. RagChewer awards

                if (qso.Duration.TotalSeconds >= 1800)
                {
                    // Only QSOs of at least 1800 seconds reach this point. Every Rag Chewers award
                    // in the list gets one point per new key, with no category filter.
                    awardGroup = awardsByScoringSchemeRagChewers[0].Group;

                    if (qsoStartTime >= awardGroup.ValidFrom && qsoStartTime <= awardGroup.ValidTo)
                    {
                        // One credit per member per start date. Member 1234 worked twice on the
                        // same day scores once, and the same member on the next day scores again.
                        string key = qso.MemberNo.ToString() + "|" + qsoStartTime.Date.ToString("yyyyMMdd");
                        if (!ragChewersQsos.ContainsKey(key))
                        {
                            ragChewersQsos.Add(key, qso.MemberNo);
                            foreach (FistsAward award in awardsByScoringSchemeRagChewers)
                            {
                                award.AddQso(qso, 1);
                            }
                        }
                    }

                    // The band award uses the same member-and-date key but tracks it separately
                    // per band. The same QSO can therefore score here and in the all-band award
                    // above.
                    awardGroup = awardsByScoringSchemeRagChewersBand[0].Group;

                    if (qsoStartTime >= awardGroup.ValidFrom && qsoStartTime <= awardGroup.ValidTo)
                    {
                        string key = qso.MemberNo.ToString() + "|" + qsoStartTime.Date.ToString("yyyyMMdd");
                        FistsAward award = null;
                        Dictionary<string, int> qsos;
                        // A known band is matched to its award by Bands[0]. That match works only
                        // because Clear seeded the default band and every other band key was added
                        // together with its sticker.
                        if (ragChewersBandQsos.ContainsKey(qso.Band))
                        {
                            foreach (FistsAward ra in awardsByScoringSchemeRagChewersBand)
                            {
                                if (ra.Bands[0] == qso.Band)
                                {
                                    award = ra;
                                    break;
                                }
                            }
                            qsos = ragChewersBandQsos[qso.Band];
                        }
                        else
                        {
                            // The first qualifying QSO on a new band creates that band's
                            // endorsement, and the QSO is credited to it straight away.
                            award = CreateNewRagChewersSticker(qso.Band);
                            qsos = new Dictionary<string, int>(100);
                            ragChewersBandQsos.Add(qso.Band, qsos);
                        }

                        if (!qsos.ContainsKey(key))
                        {
                            qsos.Add(key, qso.MemberNo);
                            award.AddQso(qso, 1);
                        }
                    }
                }

                // 4. 1 X QRP awards

                awardGroup = awardsByScoringSchemeOneXQrp[0].Group;

                // 1 X QRP needs only the transmit side to be QRP. Like Century, it deduplicates by
                // member number and passes repeats to ReplaceQsoIfHigherPoints, applying to every
                // award in the list regardless of category.
                if (transmitIsQrp && qsoStartTime >= awardGroup.ValidFrom && qsoStartTime <= awardGroup.ValidTo)
                {
                    bool priorNumber = oneXQrpMemberNumbers.ContainsKey(qso.MemberNo);
                    if (!priorNumber)
                    {
                        oneXQrpMemberNumbers.Add(qso.MemberNo, qso.MemberNo);
                    }

                    foreach (FistsAward award in awardsByScoringSchemeOneXQrp)
                    {
                        if (priorNumber)
                        {
                            award.ReplaceQsoIfHigherPoints(qso, ccPointsForQso);
                        }
                        else
                        {
                            award.AddQso(qso, ccPointsForQso);
                        }
                    }
                }

                // 5. 2 X QRP awards

                awardGroup = awardsByScoringSchemeTwoXQrp[0].Group;

                // 2 X QRP also requires the received power to be QRP. A QSO with unknown RxPower
                // (0 or below) never counts here.
                if (transmitIsQrp && receivedIsQrp && qsoStartTime >= awardGroup.ValidFrom && qsoStartTime <= awardGroup.ValidTo)
                {
                    bool priorNumber = twoXQrpMemberNumbers.ContainsKey(qso.MemberNo);
                    if (!priorNumber)
                    {
                        twoXQrpMemberNumbers.Add(qso.MemberNo, qso.MemberNo);
                    }

                    foreach (FistsAward award in awardsByScoringSchemeTwoXQrp)
                    {
                        if (priorNumber)
                        {
                            award.ReplaceQsoIfHigherPoints(qso, ccPointsForQso);
                        }
                        else
                        {
                            award.AddQso(qso, ccPointsForQso);
                        }
                    }
                }

                // 6. Nightmare Alpha-Numeric awards

                awardGroup = awardsByScoringSchemeNightmareAlphaNumeric[0].Group;

                if (qsoStartTime >= awardGroup.ValidFrom && qsoStartTime <= awardGroup.ValidTo)
                {
                    // NightmareKey is indexed at positions 0 and 1, so it must be at least two
                    // characters long. A space in either position means no code could be derived,
                    // and the QSO is logged and skipped.
                    string key = qso.Callsign.NightmareKey;
                    if (key[0] != ' ' && key[1] != ' ')
                    {
                        if (!nightmareAllphaNumerics.ContainsKey(key))
                        {
                            nightmareAllphaNumerics.Add(key, qso);
                            foreach (FistsAward award in awardsByScoringSchemeNightmareAlphaNumeric)
                            {
                                if (award.CategoryId == FistsAwardCategory.CategoryId.Any)
                                {
                                    award.AddQso(qso, 1);
                                }
                            }
                        }
                        // The QRP set is separate, so one key can be credited once to Any and once
                        // to QRP.
                        if (transmitIsQrp)
                        {
                            if (!nightmareAllphaNumericsQrp.ContainsKey(key))
                            {
                                nightmareAllphaNumericsQrp.Add(key, qso);
                                foreach (FistsAward award in awardsByScoringSchemeNightmareAlphaNumeric)
                                {
                                    if (award.CategoryId == FistsAwardCategory.CategoryId.QrpOneWay)
                                    {
                                        award.AddQso(qso, 1);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        Logger.Log2(String.Format("Unable to determine alphanumeric code for callsign '{0}'", qso.Callsign));
                    }
                }

                // 7. Millionaire awards
                // Note that we use a band for all QSOs, and we award points based upon an individual member number in contrast to QSO counting

                awardGroup = awardsByScoringSchemeMillionaire[0].Group;

                if (qsoStartTime >= awardGroup.ValidFrom && qsoStartTime <= awardGroup.ValidTo)
                {
                    // Keyed by member number and band, so the same member adds points again on
                    // each new band. The points equal the member number itself; member 1234 on two
                    // bands adds 1234 twice, 2468 in total.
                    string key = qso.MemberNo.ToString() + "|" + qso.Band;
                    if (!millionaireQsos.ContainsKey(key))
                    {
                        FistsAward lastAwardScored = null;
                        millionaireQsos.Add(key, qso.MemberNo);
                        foreach (FistsAward award in awardsByScoringSchemeMillionaire)
                        {
                            // Every Millionaire award, stickers included, receives the same
                            // points. The last one in the list is the newest sticker because
                            // stickers are appended.
                            award.AddQso(qso, qso.MemberNo);
                            lastAwardScored = award;
                        }
                        // When the newest sticker reaches its threshold, the next one is created.
                        // That happens after the loop, so this QSO's points are not added to the
                        // new sticker here.
                        if (lastAwardScored != null && lastAwardScored.PointsAchieved >= lastAwardScored.PointsRequired)
                        {
                            CreateNewMillionaireSticker();
                        }
                    }
                }

                // 8. USA Worked All States awards

                awardGroup = awardsByScoringSchemeUsaWorkedAllStates[0].Group;

                // Needs a non-empty State and a callsign flagged as USA. Each state counts once
                // with one point, and the first QSO for a state is the one stored.
                if (qso.State.Length > 0 && qso.Callsign.IsUsaCallsign && qsoStartTime >= awardGroup.ValidFrom && qsoStartTime <= awardGroup.ValidTo)
                {
                    string state = qso.State;
                    if (!usaWorkedAllStatesNumbers.ContainsKey(state))
                    {
                        usaWorkedAllStatesNumbers.Add(state, qso);
                        foreach (FistsAward award in awardsByScoringSchemeUsaWorkedAllStates)
                        {
                            award.AddQso(qso, 1);
                        }
                    }
                }

                awardGroup = awardsByScoringSchemeUsaWorkedAllStatesBand[0].Group;

                // The per-band version applies the same state rule separately for each band. A
                // band seen for the first time creates its endorsement before the state is
                // credited.
                if (qso.State.Length > 0 && qso.Callsign.IsUsaCallsign && qsoStartTime >= awardGroup.ValidFrom && qsoStartTime <= awardGroup.ValidTo)
                {
                    string state = qso.State;
                    FistsAward award = null;
                    Dictionary<string, FistsAwardQso> states;
                    if (usaWorkedAllStatesBandNumbers.ContainsKey(qso.Band))
                    {
                        foreach (FistsAward at in awardsByScoringSchemeUsaWorkedAllStatesBand)
                        {
                            if (at.Bands[0] == qso.Band)
                            {
                                award = at;
                                break;
                            }
                        }
                        states = usaWorkedAllStatesBandNumbers[qso.Band];
                    }
                    else
                    {
                        award = CreateNewUsaWorkedAllStatesSticker(qso.Band);
                        states = new Dictionary<string, FistsAwardQso>(50);
                        usaWorkedAllStatesBandNumbers.Add(qso.Band, states);
                    }

                    if (!states.ContainsKey(state))
                    {
                        states.Add(state, qso);
                        award.AddQso(qso, 1);
                    }
                }

                awardGroup = awardsByScoringSchemeSpectrum[0].Group;

                // Spectrum counts each member number once per band with one point, using the same
                // create-on-first-band pattern as the other band schemes. This stage checks only
                // the Spectrum group's validity window.
                if (qsoStartTime >= awardGroup.ValidFrom && qsoStartTime <= awardGroup.ValidTo)
                {
                    int number = qso.MemberNo;
                    FistsAward award = null;
                    Dictionary<int, int> numbers;
                    if (spectrumBandNumbers.ContainsKey(qso.Band))
                    {
                        foreach (FistsAward at in awardsByScoringSchemeSpectrum)
                        {
                            if (at.Bands[0] == qso.Band)
                            {
                                award = at;
                                break;
                            }
                        }
                        numbers = spectrumBandNumbers[qso.Band];
                    }
                    else
                    {
                        award = CreateNewSpectrumSticker(qso.Band);
                        numbers = new Dictionary<int, int>(100);
                        spectrumBandNumbers.Add(qso.Band, numbers);
                    }

                    // Deduplication is per band, so one member worked on three bands earns one
                    // point in each of three Spectrum awards.
                    if (!numbers.ContainsKey(number))
                    {
                        numbers.Add(number, qso.MemberNo);
                        award.AddQso(qso, 1);
                    }
                }

                // 9. Down Under awards

                bool downUnder = qso.Callsign.IsCurrentFistsMember ? qso.Callsign.FistsChapter == FistsLookup.Chapter.DU : qso.Callsign.IsDownUnderBaseCallsign;
            }
        }
    }
}

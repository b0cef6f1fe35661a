/*
 * ActivityGroup bundles a string key, a display title, an array of FistsActivity and a report text
 * for groups with no QSOs. The public string constants give ready-made values to pass as the key.
 * The constructor copies its arguments into public fields without checking them, so the key need
 * not match any constant, and every field can be changed afterwards.
 */
namespace QuavaVan
{
    /// <summary>
    /// Groups activities under a key and a display title; NoQsosReport defaults to an empty string.
    /// </summary>
    public class ActivityGroup
    {
        /// <summary>
        /// Each constant's value is its own name with the trailing "Key" dropped, for example
        /// FistsLadderKey is "FistsLadder" and FistsG3zqsStraightKeyKey is "FistsG3zqsStraightKey".
        /// Being const, the values are copied into compiled callers, so changing one needs those
        /// callers rebuilt.
        /// </summary>
        public const string EucwQrsWeekKey = "EucwQrsWeek";
        public const string EucwSnakesAndLaddersKey = "EucwSnakesAndLadders";

        public const string FistsExchangeYourAgeWeekKey = "FistsExchangeYourAgeWeek";
        public const string FistsFifthSundaysKey = "FistsFifthSundays";
        public const string FistsInternationalDaysKey = "FistsInternationalDays";
        public const string FistsLadderKey = "FistsLadder";
        public const string FistsStraightKeyWeekKey = "FistsStraightKeyWeek";
        public const string FistsWinterWarmerKey = "FistsWinterWarmer";
        public const string FistsBigBenKey = "FistsBigBen";
        public const string FistsWhat3WordsKey = "FistsWhat3Words";
        public const string FistsTwoMetreKey = "FistsTwoMetre";
        public const string FistsDotDotDashKey = "FistsDotDotDash";
        public const string FistsMechanicalKeyDaysKey = "FistsMechanicalKeyDays";
        public const string FistsWinYearbookKey = "FistsWinYearbook";
        public const string FistsWinRogerSoFarKey = "FistsWinRogerSoFar";
        public const string FistsTopGunKey = "FistsTopGun";
        public const string FistsEuropeanTourKey = "FistsEuropeanTour";
        public const string FistsG0aydMemorialKey = "FistsG0aydMemorial";
        public const string FistsCallThatAnAerialKey = "FistsCallThatAnAerial";
        public const string FistsBonfireNightValvesKey = "FistsBonfireNightValves";
        public const string FistsBugKeyWeekKey = "FistsBugKeyWeek";
        public const string FistsWordSearchCrosswordKey = "FistsWordSearchCrossword";
        public const string FistsThreeHourSprintKey = "FistsThreeHourSprint";
        public const string FistsMechanicalKey24HourSprintsKey = "FistsMechanicalKey24HourSprints";
        public const string FistsStraightKey24HourSprintsKey = "FistsStraightKey24HourSprints";
        public const string FistsBugKey24HourSprintsKey = "FistsBugKey24HourSprints";
        public const string FistsAccuracyChallengeKey = "FistsAccuracyChallenge";
        public const string FistsListenForLearnersKey = "FistsListenForLearners";
        public const string FistsWordSearchKey = "FistsWordSearch";
        public const string FistsWinterSportsKey = "FistsWinterSports";
        public const string FistsDunkirkMemorialKey = "FistsDunkirkMemorial";
        public const string FistsAnniversaryKey = "FistsAnniversary";
        public const string FistsChadburnCupKey = "FistsChadburnCup";
        public const string FistsRoyalPlatinumJubileeKey = "FistsRoyalPlatinumJubilee";
        public const string FistsSprintKey = "FistsSprint";
        public const string FistsSprintQrsKey = "FistsSprintQrs";
        public const string FistsG3zqsStraightKeyKey = "FistsG3zqsStraightKey";

        public const string FistsCumulativesKey = "FistsCumulatives";

        /// <summary>
        /// These fields are public and writable, so any code can replace them after construction,
        /// and nothing here keeps them non-null.
        /// </summary>
        public string Key;
        public string Title;
        public FistsActivity[] Activities;
        /// <summary>
        /// Holds "" when the constructor's last argument is left out; an explicit null passed in is
        /// stored as null.
        /// </summary>
        public string NoQsosReport;

        /// <summary>
        /// Stops code outside the class from making a group without its key, title and activities.
        /// </summary>
        private ActivityGroup() { }

        /// <summary>
        /// No argument is checked, so null or empty values are kept exactly as given.
        /// </summary>
        public ActivityGroup(string key, string title, FistsActivity[] activities, string noQsosReport = "")
        {
            Key = key;
            Title = title;
            // The array is stored by reference, so later changes the caller makes to it show
            // through this group.
            Activities = activities;
            NoQsosReport = noQsosReport;
        }

    }
}

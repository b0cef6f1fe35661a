/*
 * Holds the private helper types of the entry form. One small class pairs a label with a header
 * class and a class type, and several enums give each choice a fixed int value. The types are
 * nested and private, so only code inside FistsActivitySubmitEntry can use them.
 */
using System.Windows.Forms;

namespace QuavaVan.FistsActivities {
    public partial class FistsActivitySubmitEntry : System.Windows.Forms.Form {
        // Internals
        
        private class FistsAmClass {
            public string Text;
            public string HeaderClass;
            public FistsAmClassType ClassType;
            
            /// <summary>
            /// Stores all three arguments exactly as given, with no null or range check.
            /// </summary>
            public FistsAmClass(string text, string headerClass, FistsAmClassType classType) {
                this.Text = text;
                this.HeaderClass = headerClass;
                this.ClassType = classType;
            }
            /// <summary>
            /// Any code that turns this object into a string, such as a list control showing it as
            /// an item, gets Text and not the type name. If Text is null, the result is null.
            /// </summary>
            public override string ToString() {
                return this.Text;
            }
        }
        
        /// <summary>
        /// The values run from 0 to 37 with no gaps or repeats, so casting any int in that range
        /// gives a named member.
        /// </summary>
        private enum ActivityType : int {
            EucwQrsWeek = 0,
            EucwSnakesAndLadders = 1,
            FistsExchangeYourAgeWeek = 2,
            FistsFifthSundays = 3,
            FistsInternationalDays = 4,
            FistsLadder = 5,
            FistsStraightKeyWeek = 6,
            FistsWinterWarmer = 7,
            FistsBigBen = 8,
            FistsTwoMetre = 9,
            FistsDotDotDash = 10,
            FistsWinYearbook = 11,
            FistsWinRogerSoFar = 12,
            FistsTopGun = 13,
            FistsEuropeanTour = 14,
            FistsG0aydMemorial = 15,
            FistsCallThatAnAerial = 16,
            FistsBonfireNightValves = 17,
            FistsBugKeyWeek = 18,
            FistsThreeHourSprint = 19,
            FistsWordSearchCrossword = 20,
            FistsMechanicalKey24HourSprints = 21,
            FistsStraightKey24HourSprints = 22,
            FistsBugKey24HourSprints = 23,
            FistsMechanicalKeyDays = 24,
            FistsAccuracyChallenge = 25,
            FistsListenForLearners = 26,
            FistsWordSearch = 27,
            FistsWinterSports = 28,
            FistsAnniversary = 29,
            FistsChadburnCup = 30,
            FistsRoyalPlatinumJubilee = 31,
            FistsSprint = 32,
            FistsSprintQrs = 33,
            FistsG3zqsStraightKey = 34,
            FistsCumulatives = 35,
            FistsDunkirkMemorial = 36,
            FistsWhat3Words = 37,
        }
        
        /// <summary>
        /// Explicit values make a cast from 0 or 1 land on a named member.
        /// </summary>
        private enum EntryFormat : int {
            Manager = 0,
            Csv = 1,
        }
        
        private enum FistsAmClassType : int {
            FistsAmClassQrp = 0,
            FistsAmClassQro = 1,
            FistsAmClassClub = 2,
        }
        
        /// <summary>
        /// Numbered 0 to 2 in declaration order.
        /// </summary>
        private enum Step : int {
            Report = 0,
            QsoList = 1,
            UserText = 2,
        }
    }
}

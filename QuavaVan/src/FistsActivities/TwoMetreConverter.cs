/*
 * Picks the two-metre converter by year and defines the per-session score breakdown used by the
 * 2019 rules. Create returns the subclass to use, while the base Convert, which also takes the
 * entrant's grid square, only throws.
 */
namespace QuavaVan.FistsActivities
{
    using System;

    class TwoMetreConverter
    {
        /// <summary>
        /// Protected constructor to enforce use of Create () static method
        /// </summary>
        protected TwoMetreConverter()
        { 
        }

        public static TwoMetreConverter Create(int year)
        {
            TwoMetreConverter converter;
            // 2015 and earlier use the 2015 converter, 2016 to 2018 the 2016 one, and every later
            // year the 2019 one.
            if (year <= 2015) 
            {
                converter = new TwoMetreConverter_2015();
            }
            else if (year <= 2018) 
            {
                converter = new TwoMetreConverter_2016();
            }
            else
            {
                converter = new TwoMetreConverter_2019();
            }
            return converter;
        }

        public virtual void Convert(Callsign entrantCallsign, string entrantGridSquare, LogbookDataSet.LOGBOOKDataTable tbl, FISTSLogConv.SourceDetails sourceDetails, MessageReporting reporter, int monthNumber, int monthNumberNext, string monthName, int yearNumber, int yearNumberNext, bool includeYearInDates, FistsActivity activity, out FistsActivityResultSet results)
        {
            throw new ApplicationException("QuavaVan.FistsActivities.TwoMetreConverter.Convert base method should never be called");
        }

        /// <summary>
        /// Class for the details of the results for this activity
        /// Only 2019 specific to date
        /// </summary>
        public class TwoMetreConverterDetails2019 : FistsActivityResultSet.ResultsDetails
        {
            /// <summary>
            /// Each session's total multiplies its QSO count, points and country count, so a 0 in
            /// any factor makes that session score 0. For example, 10 QSOs, 2 points and 3
            /// countries give 60.
            /// </summary>
            public int Session1Qsos = 0;
            public int Session1Points = 0;
            public int Session1Countries = 0;
            public int Session1TotalPoints
            {
                get { return Session1Qsos * Session1Points * Session1Countries; }
            }

            public int Session2Qsos = 0;
            public int Session2Points = 0;
            public int Session2Countries = 0;
            public int Session2TotalPoints
            {
                get { return Session2Qsos * Session2Points * Session2Countries; }
            }

            public int Session3Qsos = 0;
            public int Session3Points = 0;
            public int Session3Countries = 0;
            public int Session3TotalPoints
            {
                get { return Session3Qsos * Session3Points * Session3Countries; }
            }
            /// <summary>
            /// The overall total is the plain sum of the three session products; for example, 60, 0
            /// and 24 give 84.
            /// </summary>
            public int TotalPoints
            {
                get { return Session1TotalPoints + Session2TotalPoints + Session3TotalPoints; }
            }
        }
    }
} // End of namespace

/*
 * Picks the year-specific snakes-and-ladders converter for an activity date. Callers get an
 * instance only through Create and then call its Convert override. The full date, not just the
 * year, decides between the first two versions.
 */
namespace QuavaVan.FistsActivities
{
    using System;

    /// <summary>
    /// Factory class to return the correct EucwSnakesAndLaddersConverter 
    /// </summary>
    public class EucwSnakesAndLaddersConverter
    {
        /// <summary>
        /// Protected constructor to enforce use of Create () static method
        /// </summary>
        protected EucwSnakesAndLaddersConverter()
        {
        }

        /// <summary>
        /// Cut-over between the first two versions: dates before 1 April 2015 use the 2014
        /// converter.
        /// </summary>
        private static DateTime startOf2015Activity = new DateTime(2015, 4, 1);

        public static EucwSnakesAndLaddersConverter Create(DateTime time)
        {
            EucwSnakesAndLaddersConverter converter;
            // Checks run in order, so each later branch covers only the years the earlier branches
            // leave. A March 2015 date gets the 2014 converter, June 2015 the 2015 one, 2018 the
            // 2016 one, and any year after 2024 the 2025 one.
            if (Is2014Activity(time))
            {
                converter = new EucwSnakesAndLaddersConverter_2014();
            }
            else if (time.Year <= 2015)
            {
                converter = new EucwSnakesAndLaddersConverter_2015();
            }
            else if (time.Year <= 2021)
            {
                converter = new EucwSnakesAndLaddersConverter_2016();
            }
            else if (time.Year <= 2022)
            {
                converter = new EucwSnakesAndLaddersConverter_2022();
            }
            else if (time.Year <= 2023)
            {
                converter = new EucwSnakesAndLaddersConverter_2023();
            }
            else if (time.Year <= 2024)
            {
                converter = new EucwSnakesAndLaddersConverter_2024();
            }
            else
            {
                converter = new EucwSnakesAndLaddersConverter_2025();
            }
            return converter;
        }

        /// <summary>
        /// True if this is a 2014 Activity 
        /// </summary>
        public static bool Is2014Activity(DateTime startMonth)
        {
            return (startMonth < startOf2015Activity);
        }

        public virtual void Convert(Callsign entrantCallsign, LogbookDataSet.LOGBOOKDataTable tbl, MessageReporting reporter, int monthNumber, int monthNumberNext, string monthName, int yearNumber, int yearNumberNext, bool includeYearInDates, FistsActivity activity, out FistsActivityResultSet results)
        {
            // Only subclass overrides do the work; reaching this base version raises an exception.
            throw new ApplicationException("EucwSnakesAndLaddersConverter.Convert should never be called");
        }
    }
} // End of namespace

/*
 * Chooses between the two fifth-Sundays converters by year; the subclass returned by Create
 * supplies the real Convert.
 */
namespace QuavaVan.FistsActivities
{
    using System;

    /// <summary>
    /// Factory class to return the correct FifthSundaysConverter 
    /// </summary>
    public class FifthSundaysConverter
    {
        /// <summary>
        /// Protected constructor to enforce use of Create () static method
        /// </summary>
        protected FifthSundaysConverter()
        {
        }

        public static FifthSundaysConverter Create(int year)
        {
            FifthSundaysConverter converter;
            // 2015 and earlier get the 2015 converter; every later year, however far ahead, gets
            // the 2016 one.
            if (year <= 2015)
            {
                converter =  new FifthSundaysConverter_2015();
            }
            else
            {
                converter = new FifthSundaysConverter_2016();
            }
            return converter;
    }

        public virtual void Convert(Callsign entrantCallsign, LogbookDataSet.LOGBOOKDataTable tbl, FISTSLogConv.SourceDetails sourceDetails, MessageReporting reporter, int monthNumber, int monthNumberNext, string monthName, int yearNumber, int yearNumberNext, bool includeYearInDates, FistsActivity activity, out FistsActivityResultSet results)
        {
            // The base method only throws, so callers must use an instance from Create.
            throw new ApplicationException("QuavaVan.FistsActivities.FifthSundaysConverter.Convert base method should never be called");
        }
    }
} // End of namespace

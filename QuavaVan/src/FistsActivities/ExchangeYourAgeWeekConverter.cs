/*
 * Chooses the Exchange Your Age Week converter object by year and sets the Convert signature that
 * the year subclasses override. Callers get an object from Create and then call Convert on it; the
 * base Convert only throws, so each subclass must override it.
 */
using System;
using QuavaVan;
using static QuavaVan.ActivityCore;

namespace QuavaVan.FistsActivities
{
    class ExchangeYourAgeWeekConverter
    {
        #region Class constructors
        protected ExchangeYourAgeWeekConverter()
        {
        }
        #endregion

        #region Static methods
        public static ExchangeYourAgeWeekConverter Create(int year)
        {
            ExchangeYourAgeWeekConverter returnValue;

            // The year tests run in this order: 2023 or later, exactly 2016, then 2015 or earlier.
            // The years 2017 to 2022 match none of them, so Create returns null and callers must
            // check the result.
            if (year >= 2023)
            {
                returnValue = new ActYourAgeWeekConverter_2023();
            }
            else if (year == 2016)
            {
                returnValue = new ExchangeYourAgeWeekConverter_2016();
            }
            else if (year <= 2015)
            {
                returnValue = new ExchangeYourAgeWeekConverter_2015();
            }
            else
            {
                returnValue = null;
            }
            return returnValue;
        }
        #endregion
        #region Inherited methods

        public virtual void Convert(Callsign entrantCallsign, LogbookDataSet.LOGBOOKDataTable tbl, FISTSLogConv.SourceDetails sourceDetails, MessageReporting reporter,
                                     int monthNumber, int monthNumberNext, string monthName, int yearNumber, int yearNumberNext, 
                                     bool includeYearInDates, FistsActivity activity, out FistsActivityResultSet results)
        {
            throw new ApplicationException("QuavaVan.FistsActivities.ExchangeYourAgeWeekConverter.Convert base method should never be called");
        }
        #endregion
    }
}

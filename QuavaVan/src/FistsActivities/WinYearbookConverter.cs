/*
 * Base for the yearbook converters. Create returns the year-specific subclass, and the protected
 * constructor stops the base type from being built anywhere else. Only the subclass's Convert does
 * the work; the base version throws if it is called.
 */
using System;

namespace QuavaVan.FistsActivities {

    internal class WinYearbookConverter {

        public enum Details
        {
            /// <summary>
            /// Key under which the subclass stores the count of distinct base callsigns in the
            /// result details.
            /// </summary>
            UniqueCallsignCount
        }

        protected WinYearbookConverter() { /* Do not make externally instantiable. */ }

        public static WinYearbookConverter? Create(int year)
        {
            WinYearbookConverter? converter;

            // Only 2023 has a converter; any other year gives null, which the caller must handle.
            if (year == 2023)
            {
                converter = new WinYearbookConverter_2023();
            }
            else
            {
                converter = null;
            }

            return converter;
        }

        // Main method

        public virtual void Convert(
            Callsign entrantCallsign,
            LogbookDataSet.LOGBOOKDataTable tbl,
            FISTSLogConv.SourceDetails sourceDetails,
            MessageReporting reporter,
            int monthNumber,
            int monthNumberNext,
            string monthName,
            int yearNumber,
            int yearNumberNext,
            bool includeYearInDates,
            FistsActivity activity,
            out FistsActivityResultSet results
            )
        {
            throw new ApplicationException("QuavaVan.FistsActivities.WinYearbookConverter.Convert base method should never be called");
        }
    }

}

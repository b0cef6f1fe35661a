/*
 * Base for the WRSF converters. Create maps a year to its year-specific subclass, and the
 * protected constructor stops the base type from being built anywhere else. Callers must use the
 * returned subclass's Convert, because the base version only throws.
 */
using System;

namespace QuavaVan.FistsActivities {

    internal class WinRogerSoFarConverter {

        public enum Details
        {
            /// <summary>
            /// Key under which subclasses store the count of distinct base callsigns in the result
            /// details.
            /// </summary>
            UniqueCallsignCount
        }

        protected WinRogerSoFarConverter() { /* Do not make externally instantiable. */ }

        /// <summary>
        /// Only 2024 is supported; every other year returns null, so callers must check the result.
        /// </summary>
        public static WinRogerSoFarConverter? Create(int year)
        {
            WinRogerSoFarConverter? converter = null;

            if (year == 2024)
            {
                converter = new WinRogerSoFarConverter_2024();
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
            throw new ApplicationException("QuavaVan.FistsActivities.WinRogerSoFarConverter.Convert base method should never be called");
        }
    }

}

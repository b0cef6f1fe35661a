using System;

namespace QuavaVan.FistsActivities
{
    /// <summary>
    /// Base for European tour converters. Use Create to get the rules for a given year.
    /// </summary>
    class EuropeanTourConverter
    {
        protected EuropeanTourConverter() { }

        /// <summary>
        /// Returns null for years before 2024, so callers must check the result. Every later year
        /// uses the 2024 rules.
        /// </summary>
        public static EuropeanTourConverter Create(int year)
        {
            if (year >= 2024) return new EuropeanTourConverter_2024();
            return null;
        }

        /// <summary>
        /// Convert the logbook into scored activity results
        /// </summary>
        /// <param name="entrantCallsign">Callsign of activity entrant</param>
        /// <param name="tbl">ADIF logbook data</param>
        /// <param name="sourceDetails">Source file details</param>
        /// <param name="reporter">Error reporting object</param>
        /// <param name="results">Scored results output</param>
        public virtual void Convert(Callsign entrantCallsign, LogbookDataSet.LOGBOOKDataTable tbl,
            FISTSLogConv.SourceDetails sourceDetails, MessageReporting reporter,
            int monthNumber, int monthNumberNext, string monthName, int yearNumber, int yearNumberNext, bool includeYearInDates,
            FistsActivity activity, out FistsActivityResultSet results)
        {
            // Reached only when a subclass does not override Convert.
            throw new ApplicationException("QuavaVan.FistsActivities.EuropeanTourConverter.Convert base method should never be called");
        }

        /// <summary>
        /// Keys for values stored on the result set with SetDetail.
        /// </summary>
        public enum Details
        {
            UniqueCallsignCount
        }
    }
}

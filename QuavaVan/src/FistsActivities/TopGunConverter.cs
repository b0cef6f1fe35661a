using System;

namespace QuavaVan.FistsActivities
{
    /// <summary>
    /// Base for TopGun converters. Use Create to get the rules for a given year.
    /// </summary>
    class TopGunConverter
    {
        protected TopGunConverter() { }

        /// <summary>
        /// Returns null for years before 2024, so callers must check the result.
        /// </summary>
        public static TopGunConverter Create(int year)
        {
            if (year >= 2024) return new TopGunConverter_2024();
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
            FistsActivity activity, ref EntryCategory entryCategory, out FistsActivityResultSet results)
        {
            // Reached only when a subclass does not override Convert. entryCategory is passed by
            // ref so an override can hand a category back.
            throw new ApplicationException("QuavaVan.FistsActivities.TopGunConverter.Convert base method should never be called");
        }

        /// <summary>
        /// The entry category for the TopGun submission.
        /// </summary>
        public enum EntryCategory
        {
            /// <summary>
            /// This is the first member, so it is the default value of EntryCategory.
            /// </summary>
            Unknown,
            Rooster,
            NonRooster
        }

        /// <summary>
        /// Key for the category stored on the result set with SetDetail.
        /// </summary>
        public enum Details
        {
            Category
        }

    }
}

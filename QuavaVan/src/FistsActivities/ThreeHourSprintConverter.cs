using System;


namespace QuavaVan.FistsActivities
{
    /// <summary>
    /// Base for three-hour sprint converters. Use Create to get the rules for a given year.
    /// </summary>
    class ThreeHourSprintConverter
    {
        protected ThreeHourSprintConverter() { }

        /// <summary>
        /// Returns null for years before 2025. Every later year uses the 2025 rules.
        /// </summary>
        public static ThreeHourSprintConverter Create(int year)
        {
            if (year >= 2025) return new ThreeHourSprintConverter_2025();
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
            FISTSLogConv.SourceDetails sourceDetails, MessageReporting reporter, FistsActivity activity, out FistsActivityResultSet results)
        {
            // Reached only when a subclass does not override Convert.
            throw new ApplicationException("QuavaVan.FistsActivities.ThreeHourSprintConverter.Convert base method should never be called");
        }

    }
}

using System;

namespace QuavaVan.FistsActivities
{
    /// <summary>
    /// This activity is handled in a single, otherwise virtual class for both
    /// sexes and in-country and out of country entrants of one sex
    /// </summary>
    class AccuracyChallengeConverter
    {
        /// <summary>
        /// These are keys for bonus details stored on the result set.
        /// </summary>
        public enum Details
        {
            BonusPoints,
            BonusQsos
        }
        /// <summary>
        /// The constructor is protected, so instances come from Create or from derived classes.
        /// </summary>
        protected AccuracyChallengeConverter() { }

        // Create the converter
        public static AccuracyChallengeConverter Create(int year)
        {
            // Every year gets the 2016 converter.
            return new AccuracyChallengeConverter_2016();
        }

        public virtual void Convert(Callsign entrantCallsign, LogbookDataSet.LOGBOOKDataTable tbl, FISTSLogConv.SourceDetails sourceDetails, MessageReporting reporter,
        int monthNumber, int monthNumberNext, string monthName, int yearNumber, int yearNumberNext, bool includeYearInDates,
        FistsActivity activity, out FistsActivityResultSet results)
        {
            // Derived converters must override this method, because the base version always
            // throws.
            throw new ApplicationException("QuavaVan.FistsActivities.AccuracyChallengeConverter.Convert base method should never be called");
        }
    }
}

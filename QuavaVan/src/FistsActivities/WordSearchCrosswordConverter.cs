using System;
using System.Windows.Forms;

namespace QuavaVan.FistsActivities
{
    /// <summary>
    /// Base class of the converters for the fists Word Search and Crossword activity.
    /// Create returns the converter for the given year.
    /// </summary>
    internal class WordSearchCrosswordConverter
    {
        protected WordSearchCrosswordConverter()
        {
        }

        /// <summary>
        /// Any year from 2025 on uses the 2025 converter; earlier years return null, so callers
        /// must test the result.
        /// </summary>
        public static WordSearchCrosswordConverter Create(int year)
        {
            WordSearchCrosswordConverter converter;

            if (year >= 2025)
            {
                converter = new WordSearchCrosswordConverter_2025();
            }
            else
            {
                converter = null;
            }

            return converter;
        }

        /// <summary>
        /// Unlike the monthly converters, this takes no month or year arguments. Derived classes
        /// must override it; the base always throws.
        /// </summary>
        public virtual void Convert(Callsign entrantCallsign, LogbookDataSet.LOGBOOKDataTable tbl,
                FISTSLogConv.SourceDetails sourceDetails,
            MessageReporting reporter, FistsActivity activity, out FistsActivityResultSet results)
        {
            throw new ApplicationException("QuavaVan.FistsActivities.WordSearchCrosswordConverter.Convert base method should never be called");
        }
    }
}

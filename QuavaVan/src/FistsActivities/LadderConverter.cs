/*
 * Maps an activity year to the ladder converter version that scores it. Create is the only way to
 * get an instance, and the returned subclass overrides Convert, which only throws here.
 */
namespace QuavaVan.FistsActivities
{
    using System;

    /// <summary>
    /// Factory class to return the correct LadderConverter 
    /// </summary>
    public class LadderConverter
    {
        public enum Details
        {
            QsosWithLocator
        }

        /// <summary>
        /// Protected constructor to enforce use of Create () static method
        /// </summary>
        protected LadderConverter()
        { 
        }

        public static LadderConverter Create(int year)
        {
            LadderConverter converter;
            // Each branch takes the years the earlier ones leave. 2016 alone uses the 2016
            // converter, and 2017 to 2021 share the 2017 one. 2022, 2023 and 2024 each have their
            // own converter, and any later year gets the 2025 one.
            if (year <= 2015)
            {
                converter = new LadderConverter_2015();
            }
            else if (year <= 2016)
            {
                converter = new LadderConverter_2016();
            }
            else if (year <= 2021)
            {
                converter = new LadderConverter_2017();
            }
            else if (year <= 2022)
            {
                converter = new LadderConverter_2022();
            }
            else if (year <= 2023)
            {
                converter = new LadderConverter_2023();
            }
            else if (year <= 2024)
            {
                converter = new LadderConverter_2024();
            }
            else
            {
                converter = new LadderConverter_2025();
            }
            return converter;
        }

        public virtual void Convert(Callsign entrantCallsign, LogbookDataSet.LOGBOOKDataTable tbl, FISTSLogConv.SourceDetails sourceDetails, MessageReporting reporter, int monthNumber, int monthNumberNext, string monthName, int yearNumber, int yearNumberNext, FistsActivity activity, out FistsActivityResultSet results)
        {
            // Reaching the base method is an error; subclasses replace it.
            throw new ApplicationException("QuavaVan.FistsActivities.LadderConverter.Convert base method should never be called");
        }
    }
} // End of namespace

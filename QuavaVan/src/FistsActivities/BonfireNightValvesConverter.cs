/*
 * Acts as the base and factory for converting logbook data for this activity: Create picks an
 * implementation by year, and that object's Convert does the work. The base constructor is
 * protected and the base Convert throws, so callers must use the object returned by Create.
 */
using System;

using System.Windows.Forms;

namespace QuavaVan.FistsActivities
{
    class BonfireNightValvesConverter
    {        
        protected BonfireNightValvesConverter() { }

        public static BonfireNightValvesConverter Create(int year)
        {
            // Years before 2024 yield null, so callers must check the result before calling
            // Convert; for example Create(2023) returns null.
            if (year >= 2024)
            {
                return new BonfireNightValvesConverter_2024();
            }
            else { return null; }
        }

        public virtual void Convert(Callsign entrantCallsign,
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
            throw new System.ApplicationException("QuavaVan.FistsActivities.BonfireNightValvesConverter.Convert base method should never be called");
        }
        
        // Provide Public access to specific fields in the class
        public enum Details
        {
            UniqueCallsignCount
        }
    }
}

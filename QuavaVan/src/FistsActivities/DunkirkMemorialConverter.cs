/*
 * Base for the Dunkirk memorial converters. Create ignores the year and always returns the 2020
 * converter, and the protected constructor steers callers to Create.
 */
#define DEBUG

using System;

using System.Windows.Forms;
using ControlLibrary;

namespace QuavaVan.FistsActivities
{
    class DunkirkMemorialConverter
    {
        public static DunkirkMemorialConverter Create(int year)
        {
            DunkirkMemorialConverter converter;
            converter = new DunkirkMemorialConverter_2020();
            return converter;
        }
        protected DunkirkMemorialConverter()
        {
        }
        public virtual void Convert(Callsign entrantCallsign, LogbookDataSet.LOGBOOKDataTable tbl, FISTSLogConv.SourceDetails sourceDetails, MessageReporting reporter, int monthNumber, int monthNumberNext, string monthName, int yearNumber, int yearNumberNext, bool includeYearInDates, FistsActivity activity, out FistsActivityResultSet results)
        {
            // Subclasses must override Convert; reaching this base version is an error.
            throw new ApplicationException("QuavaVan.FistsActivities.DunkirkMemorialConverter.Convert base method should never be called");
        }
    }
}

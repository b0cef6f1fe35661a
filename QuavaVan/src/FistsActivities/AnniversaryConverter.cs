/*
 * Base type for anniversary activity converters. Create returns an AnniversaryConverter_2022
 * whatever year is passed, and callers work through that object's Convert override, because the
 * base Convert only throws. The protected constructor limits construction to Create and
 * subclasses.
 */
using System;

using static QuavaVan.ActivityCore;


namespace QuavaVan.FistsActivities
{
    class AnniversaryConverter
    {
        protected AnniversaryConverter()
        { }

        public static AnniversaryConverter Create(int year)
        {
            AnniversaryConverter converter = new AnniversaryConverter_2022();

            return converter;
        }

        public virtual void Convert(Callsign entrantCallsign, LogbookDataSet.LOGBOOKDataTable tbl, FISTSLogConv.SourceDetails sourceDetails,
            MessageReporting reporter, int monthNumber, int monthNumberNext, string monthName, int yearNumber, int yearNumberNext, bool includeYearInDates,
            FistsActivity activity, out FistsActivityResultSet results)
        {
            throw new ApplicationException("QuavaVan.FistsActivities.AnniversaryConverter.Convert base method should never be called");
        }
    }
}

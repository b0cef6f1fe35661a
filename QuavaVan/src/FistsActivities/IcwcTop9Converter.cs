/*
 * Factory base for ICWC Top 9 converters. Create returns an IcwcTop9Converter_2023 for year 2023
 * onward and null for any earlier year, so callers must check for null before calling Convert. The
 * base Convert sets results to null and throws; only a subclass override does any work.
 */
using System;
using System.Windows.Forms;

using static QuavaVan.ActivityCore;


namespace QuavaVan.FistsActivities
{
    public class IcwcTop9Converter
    {
        protected IcwcTop9Converter()
        { }

        public static IcwcTop9Converter Create(int year)
        {
            IcwcTop9Converter converter;

            if (year >= 2023)
            {
                converter = new IcwcTop9Converter_2023();
            }
            else
            {
                converter = null;
            }

            return converter;
        }

        public virtual void Convert(Callsign entrantCallsign, LogbookDataSet.LOGBOOKDataTable tbl, MessageReporting reporter,
                int monthNumber, int monthNumberNext, string monthName, int yearNumber, int yearNumberNext, bool includeYearInDates,
                FistsActivity activity,
                out FistsActivityResultSet results)
        {
            results = null;
            throw new ApplicationException("IcwcTop9Converter.Convert should never be called");
        }
    }
}

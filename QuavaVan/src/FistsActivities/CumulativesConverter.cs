using System;
using System.Diagnostics;




namespace QuavaVan.FistsActivities
{
	/// <summary>
	/// Base for the per-year cumulative converters. Create chooses the subclass, and Convert must
	/// be overridden.
	/// </summary>
	public class CumulativesConverter 
	{
        public enum Details { QsosWithLocator}

        /// <summary>
        /// Protected, so instances come only from Create or a derived class.
        /// </summary>
        protected CumulativesConverter() { }

		/// <summary>
        /// Create an instance of the Converter for the specified year.  This allows for rule changes from year to year
		/// </summary>
		/// <param name="year">Year for which we want a conversion</param>
		/// <returns>an appropriate class for the given year</returns>
        public static CumulativesConverter Create(int year)
        {
            // The year argument is not read. Every year gets CumulativesConverter_2016.
            return new CumulativesConverter_2016();
        }

        /// <summary>
        /// Convert the current dataset into the required format
        /// </summary>
        /// <param name="entrantCallsign">callsign of the entrant</param>
        /// <param name="tbl">ADIF datatable</param>
        /// <param name="sourceDetails">details of the source of the log data</param>
        /// <param name="reporter">control to handle message reporting</param>
        /// <param name="monthNumber">Number of the month we wish to count</param>
        /// <param name="monthNumberNext">Number of the following month</param>
        /// <param name="monthName">Name of the month we wish to count</param>
        /// <param name="yearNumber">year number of the month we wish to count</param>
        /// <param name="yearNumberNext">year number of the following month</param>
        /// <param name="activity">FISTS Activity structure defining start and end times</param>
        /// <param name="results">Resulting data needed for display or file creation</param>
        public virtual void Convert(Callsign entrantCallsign, LogbookDataSet.LOGBOOKDataTable tbl, FISTSLogConv.SourceDetails sourceDetails, MessageReporting reporter,
                                    int monthNumber, int monthNumberNext, string monthName, int yearNumber, int yearNumberNext, FistsActivity activity, out FistsActivityResultSet results)
        {
            // Derived classes must override this method
            throw new ApplicationException("QuavaVan.FistsActivities.CumulativesConverter.Convert base method should never be called");
        }
    }
}

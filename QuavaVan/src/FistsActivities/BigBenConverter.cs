/*
 * Supplies the converter for a given year and the base type it extends. Create returns a
 * BigBenConverter_2023 for 2023 and null for every other year. Callers then call the virtual
 * Convert on the returned object, since the base Convert only throws.
 */
using System;
using System.ComponentModel.Design;
using System.Windows.Forms;
using AdifUtilities;
using QuavaVan.PublicService;

namespace QuavaVan.FistsActivities
{
	class BigBenConverter
	{
		public enum Details
		{
			UniqueCallsignCount,
		}

		protected BigBenConverter()
		{
		}

		public static BigBenConverter Create(int year)
		{
			if (year == 2023)
				return new BigBenConverter_2023();
			// Callers must check for null before calling Convert.
			return null;
		}

		public virtual void Convert(
		Callsign entrantCallsign,
		LogbookDataSet.LOGBOOKDataTable tbl, FISTSLogConv.SourceDetails sourceDetails,
			MessageReporting reporter,
				int monthNumber, int monthNumberNext, string monthName,
				int yearNumber, int yearNumberNext, bool includeYearInDates,
				FistsActivity activity,
				out FistsActivityResultSet results)
		{
			throw new ApplicationException("QuavaVan.FistsActivities.BigBenConverter.Convert base method should never be called");
		}

	} // class BigBenConverter
}

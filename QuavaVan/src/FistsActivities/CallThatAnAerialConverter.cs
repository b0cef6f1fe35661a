/*
 * Supplies the converter for a given year and the base type it extends. Create returns null for
 * years before 2024 and a CallThatAnAerialConverter_2024 for 2024 and every later year. The base
 * Convert only throws, so callers use the object Create returns.
 */
using System;
using System.Windows.Forms;
using AdifUtilities;
using QuavaVan.PublicService;

namespace QuavaVan.FistsActivities
{
	class CallThatAnAerialConverter
	{
		public enum Details
		{
			UniqueCallsignCount,
		}

		protected CallThatAnAerialConverter()
		{
		}

		public static CallThatAnAerialConverter Create(int year)
		{
			// Callers must handle the null returned here before calling Convert.
			if (year < 2024)
				return null;
			return new CallThatAnAerialConverter_2024();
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
			throw new ApplicationException("QuavaVan.FistsActivities.CallThatAnAerialConverter.Convert base method should never be called");
		}

	} // class CallThatAnAerialConverter
}

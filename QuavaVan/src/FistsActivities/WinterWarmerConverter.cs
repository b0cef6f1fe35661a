/*
 * Base class for the Winter Warmer converters. Create picks the subclass for a year, and the
 * caller then calls Convert on it, which the subclass overrides.
 */
using System;
using System.Windows.Forms;
using static QuavaVan.FISTSLogConv;

namespace QuavaVan.FistsActivities
{
	/// <summary>
	/// Base class of the converters for the fists Winter Warmer activity.
	/// Create returns the converter for the given year.
	/// </summary>
	internal class WinterWarmerConverter
	{
		protected WinterWarmerConverter()
		{
		}

		public static WinterWarmerConverter Create(int year)
		{
			WinterWarmerConverter converter;

			// Only 2023 yields a converter. Any other year returns null, so the caller must check
			// the result before calling Convert.
			if (year == 2023)
			{
				converter = new WinterWarmerConverter_2023();
			}
			else
			{
				converter = null;
			}

			return converter;
		}

        public virtual void Convert(Callsign entrantCallsign, LogbookDataSet.LOGBOOKDataTable tbl,
                SourceDetails sourceDetails,
                MessageReporting reporter, int monthNumber, int monthNumberNext, string monthName, int yearNumber,
                int yearNumberNext, bool includeYearInDates,
                FistsActivity activity, out FistsActivityResultSet results)
		{
			// This is reached only when Convert is called on an instance whose class does not
			// override it.
			throw new ApplicationException("QuavaVan.FistsActivities.WinterWarmerConverter.Convert base method should never be called");
		}

		public enum Details
		{
			UniqueCallsignCount = 0,
		}
	}
}

/*
 * Supplies the converter for a given year and the base type it extends, along with the category
 * detail key and the entry categories. Create returns null before 2024 and a
 * G0aydMemorialConverter_2024 for 2024 onwards. The base Convert only throws.
 */
using System;
using System.ComponentModel.Design;
using System.Windows.Forms;
using AdifUtilities;
using QuavaVan.PublicService;

namespace QuavaVan.FistsActivities
{
	class G0aydMemorialConverter
	{
		public enum Details
		{
			Category,
		}

		public enum EntryCategory
		{
			None,
			FieldStation,
			HomeStation,
		}

		protected G0aydMemorialConverter()
		{
		}

		/// <summary>
		/// Any value other than FieldStation, None included, maps to "Home Base Station".
		/// </summary>
		protected string EntryCategoryToString(EntryCategory entryCategory)
		{
			return entryCategory == EntryCategory.FieldStation ? "Field Station" : "Home Base Station";
		}

		public static G0aydMemorialConverter Create(int year)
		{
			if (year < 2024)
				return null;
			return new G0aydMemorialConverter_2024();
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
			throw new ApplicationException("QuavaVan.FistsActivities.G0aydMemorialConverter.Convert base method should never be called");
		}

	} // class G0aydMemorialConverter
}

/*
 * Base for the word-search converters. Create picks the subclass for a year, passing each year
 * from 2019 on its own phrase, and throws for any unlisted year. Callers then use the returned
 * object's Convert, which subclasses must override.
 */
using System;

#pragma warning disable 1591       // Turn off warnings about missing comments

namespace QuavaVan.FistsActivities {
   /// <summary>
   /// The base class for word search converter classes
   /// </summary>
   class WordSearchConverter {

      /// <summary>
      /// Keys under which the 2018 converter stores each section's letter count and final QSO start
      /// time in the result set.
      /// </summary>
      public enum Details {
         OpenNumberOfLetters,
         OpenFinalQsoStartTime,
         QrpNumberOfLetters,
         QrpFinalQsoStartTime,
      }

      protected WordSearchConverter()
         : base() {
      }

      /// <summary>
      /// A factory method for creating the correct converter for a given year.
      /// </summary>
      /// <param name="year">The year for which the specific converter is needed.</param>
      /// <returns>The requested converter object.</returns>
      public static WordSearchConverter Create(int year) {

         WordSearchConverter converter;

         // 2020 reuses the 2019 class with a different phrase; only 2018 to 2021 are accepted.
         switch(year) {
         case 2018:
            converter = new WordSearchConverter_2018();
            break;
         case 2019:
            converter = new WordSearchConverter_2019("WHAT HATH GOD WROUGHT?  SFB MORSE.");
            break;
         case 2020:
            converter = new WordSearchConverter_2019("'For God's sake send us assistance!'.  De SS Treveal");
            break;
         case 2021:
            converter = new WordSearchConverter_2021("I wandered lonely as a cloud That floats on high o'er vales and hills, When all at once I saw a crowd, A host, of golden daffodils;");
            break;
         default:
            throw new ApplicationException("QuavaVan.FistsActivities.WordSearchConverter.Convert: year not supported: " + year.ToString());
         }
         return converter;
      }

      public virtual void Convert(Callsign entrantCallsign, LogbookDataSet.LOGBOOKDataTable tbl, FISTSLogConv.SourceDetails sourceDetails, MessageReporting reporter, int monthNumber, int monthNumberNext, string monthName, int yearNumber, int yearNumberNext, bool includeYearInDates,
                                  FistsActivity activity, out FistsActivityResultSet results) {
         // The base method always throws, so any subclass that Create returns must override it.
         throw new ApplicationException("QuavaVan.FistsActivities.WordSearchConverter.Convert base method should never be called");
      }
   }
}

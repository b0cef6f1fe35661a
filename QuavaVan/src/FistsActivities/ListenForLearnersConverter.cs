using System;

#pragma warning disable 1591       // Turn off warnings about missing comments

namespace QuavaVan.FistsActivities {

   /// <summary>
   /// The base class for listen for learners converter classes
   /// </summary>
   class ListenForLearnersConverter {

      protected ListenForLearnersConverter()
         : base() {
      }

      /// <summary>
      /// A factory method for creating the correct converter for a given year.
      /// </summary>
      /// <param name="year">The year for which the specific converter is needed.</param>
      /// <returns>The requested converter object.</returns>
      public static ListenForLearnersConverter Create(int year) {

         // Every year currently maps to the 2018 converter.
         ListenForLearnersConverter converter = new ListenForLearnersConverter_2018();

         return converter;
      }

      /// <summary>
      /// Derived converters must override this. Calling the base method always throws.
      /// </summary>
      public virtual void Convert(Callsign entrantCallsign, LogbookDataSet.LOGBOOKDataTable tbl, FISTSLogConv.SourceDetails sourceDetails,MessageReporting reporter,int monthNumber, int monthNumberNext, string monthName,int yearNumber,int yearNumberNext, bool includeYearInDates,
                                  FistsActivity activity,out FistsActivityResultSet results) {
         throw new ApplicationException("QuavaVan.FistsActivities.ListenForLearnersConverter.Convert base method should never be called");
      }
   }
}

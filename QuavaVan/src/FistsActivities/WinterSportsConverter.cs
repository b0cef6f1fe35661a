using System;

#pragma warning disable 1591       // Turns off warnings about missing comments

namespace QuavaVan.FistsActivities {

   /// <summary>
   /// The base class for winter sports activity converters
   /// </summary>
   class WinterSportsConverter {

      protected WinterSportsConverter()
         : base() {
      }

      /// <summary>
      /// A factory method for creating the correct converter for a given year.
      /// </summary>
      /// <param name="year">The year for which the specific converter is needed.</param>
      /// <returns>The requested converter object.</returns>
      public static WinterSportsConverter Create(int year) {

         // Every year currently maps to the 2019 converter.
         WinterSportsConverter converter = new WinterSportsConverter_2019();

         return converter;
      }

      /// <summary>
      /// Keys for per-sport points figures, with separate QRP and Open totals for each sport.
      /// </summary>
      public enum Details {
         SkiJumpQrpPoints,
         SkiJumpOpenPoints,
         AlpineSkiingQrpPoints,
         AlpineSkiingOpenPoints,
         CrossCountrySkiingQrpPoints,
         CrossCountrySkiingOpenPoints,
         BobsleighQrpPoints,
         BobsleighOpenPoints,
         SpeedSkatingQrpPoints,
         SpeedSkatingOpenPoints,
      }

      /// <summary>
      /// Derived converters must override this. The base version always throws, so results is never
      /// assigned here.
      /// </summary>
      public virtual void Convert(Callsign entrantCallsign, string entrantGridSquare, LogbookDataSet.LOGBOOKDataTable tbl, FISTSLogConv.SourceDetails sourceDetails, MessageReporting reporter, int monthNumber, int monthNumberNext, string monthName, int yearNumber, int yearNumberNext, bool includeYearInDates,
                                  FistsActivity activity, out FistsActivityResultSet results) {
         throw new ApplicationException("QuavaVan.FistsActivities.WinterSportsConverter.Convert base method should never be called");
      }
   }
}

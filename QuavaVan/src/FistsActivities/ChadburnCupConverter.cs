using System;

namespace QuavaVan.FistsActivities
{
    class ChadburnCupConverter
    {
        public enum ClubCallsignResult { Ok, NotSupplied, NotAnAffiliatedClub };
        public enum OperatorCallsignResult { Ok, NotSupplied, AffiliatedClub };

        /// <summary>
        /// Instances come only from Create or from a derived class.
        /// </summary>
        protected ChadburnCupConverter() { }

        /// <summary>
        /// The year is not read. Every call returns a new ChadburnCupConverter_2022, so each
        /// conversion starts with empty contact lists and counters.
        /// </summary>
        public static ChadburnCupConverter Create(int year)
        {
            ChadburnCupConverter xx;

            xx = new ChadburnCupConverter_2022();

            return xx;
        }

        /// <summary>
        /// Obtains the Chadburn Cup Activity results and puts them in a FISTS log
        /// </summary>
        /// <param name="entrantCallsign">Station callsign that entrant used</param>
        /// <param name="tbl">Log Table of contacts</param>
        /// <param name="sourceDetails">User's details</param>
        /// <param name="reporter">Message handler</param>
        /// <param name="monthNumber">Month number</param>
        /// <param name="monthName">Month name</param>
        /// <param name="yearNumber">Year number</param>
        /// <param name="includeYearInDates">Whether should include year in dates</param>
        /// <param name="activity">The Activity details</param>
        /// <param name="results">Returned results</param>
        public virtual void Convert(Callsign entrantCallsign, LogbookDataSet.LOGBOOKDataTable tbl, FISTSLogConv.SourceDetails sourceDetails, MessageReporting reporter, int monthNumber, int monthNumberNext, string monthName, int yearNumber, int yearNumberNext, bool includeYearInDates, FistsActivity activity, out FistsActivityResultSet results)
        {
            // Derived converters must override this. Reaching the base method is an error.
            throw new ApplicationException("QuavaVan.FistsActivities.ChadburnCupConverter.Convert base method should never be called");
        }

        public static ClubCallsignResult ValidateClubCallsignDefault(string callsignText)
        {
            // callsignText must not be null, because ToUpper runs before the empty check.
            callsignText = callsignText.ToUpper().Trim();

            ClubCallsignResult result;

            // Fewer than three characters after trimming counts as not supplied, so a partial
            // entry is never looked up as a club.
            if (string.IsNullOrEmpty(callsignText) || callsignText.Length < 3)
                result = ClubCallsignResult.NotSupplied;
            else if (!Callsign.GetCallsign(callsignText).IsFistsClub)
                result = ClubCallsignResult.NotAnAffiliatedClub;
            else
                result = ClubCallsignResult.Ok;

            return result;
        }

        public static OperatorCallsignResult ValidateOperatorCallsignDefault(string callsignText)
        {
            // The length and club checks apply to the base callsign, not to the text as typed.
            callsignText = Callsign.GetCallsign(callsignText.ToUpper().Trim()).BaseCallsign;

            OperatorCallsignResult result;

            if (string.IsNullOrEmpty(callsignText) || callsignText.Length < 3)
                result = OperatorCallsignResult.NotSupplied;
            else if (Callsign.GetCallsign(callsignText).IsFistsClub)
                result = OperatorCallsignResult.AffiliatedClub;
            else
                result = OperatorCallsignResult.Ok;

            return result;
        }

    }
}

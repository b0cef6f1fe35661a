/*
 * Holds the fixed settings of one award group: its identity and title, the period its QSOs must
 * fall in, its submission details, and the header and record templates whose brace placeholders
 * FistsAwardApplication fills in.
 */
using System;

namespace QuavaVan
{
    public class FistsAwardGroup
    {
        /// <summary>
        /// The value chooses the sort order of records and any grid layout used when an application
        /// is built.
        /// </summary>
        public enum GroupId
        {
            Century,
            Platinum,
            RagChewers,
            RagChewersBand,
            OneXQrp,
            TwoXQrp,
            NightmareAlphaNumeric,
            Millionaire,
            UsaWorkedAllStates,
            UsaWorkedAllStatesBand,
            Prefix,
            Spectrum,
            DownUnder,
            DownUnderPrestige,
            Fea,
            DownUnderGold,
            DownUnderNightmareAlphaNumeric,
            DownUnderFiveDayQrpQsos,
        }

        public FistsAwardGroup.GroupId Id;
        public string Title;
        public DateTime ValidFrom;
        public DateTime ValidTo;
        public DateTime LastSubmission;
        public string WebUrl;
        public string PaymentUrl;
        public string SubmitToUrl;
        public string SubmitToSubject;
        /// <summary>
        /// Template for the application header; placeholders such as {callsign} and {d} are
        /// replaced, and any left unmatched are logged.
        /// </summary>
        public string HeaderFormat;
        public string RecordFormat;
        public int MaxPointsRequired;

        private FistsAwardGroup() {}

        public FistsAwardGroup(FistsAwardGroup.GroupId id, string title, DateTime validFrom, DateTime validTo, DateTime lastSubmission,
                                    string webUrl, string paymentUrl, string submitToUrl, string submitToSubject, string headerFormat, 
                                    string recordFormat, int maxPointsRequired)
        {
            this.Id = id;
            this.Title = title;
            this.ValidFrom = validFrom;
            this.ValidTo = validTo;
            this.LastSubmission = lastSubmission;
            this.WebUrl = webUrl;
            this.PaymentUrl = paymentUrl;
            this.SubmitToUrl = submitToUrl;
            this.SubmitToSubject = submitToSubject;
            this.HeaderFormat = headerFormat;
            this.RecordFormat = recordFormat;
            this.MaxPointsRequired = maxPointsRequired;
        }

        /// <summary>
        /// True when the QSO's start time lies between ValidFrom and ValidTo, both ends inclusive;
        /// the end time is not checked.
        /// </summary>
        public bool ValidDateTime( FistsAwardQso qso )
        {
            return ( ( qso.StartTime >= ValidFrom ) && ( qso.StartTime <= ValidTo ) );
        }
    }
}

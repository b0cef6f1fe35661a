namespace QuavaVan
{
    /// <summary>
    /// Details of the FISTS Down Under Nightmare alpha-numeric award: the QSO list and letter by
    /// digit grid of the Nightmare alpha-numeric dialog.
    /// </summary>
    public class FistsAwardDetailsFduAlphaNumeric : FistsAwardDetailsAlphaNumeric
    {
        public FistsAwardDetailsFduAlphaNumeric(FistsAward award, Callsign callsign, FISTSLogConv.SourceDetails sourceDetails)
            : base(award, callsign, sourceDetails)
        {
        }
    }
}

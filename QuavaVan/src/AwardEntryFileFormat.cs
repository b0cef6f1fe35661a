namespace QuavaVan
{
    /// <summary>
    /// The format of the award entry list.
    /// </summary>
    public enum AwardEntryFileFormat
    {
        /// <summary>
        /// Comma Separated Value format.
        /// </summary>
        Csv,
        /// <summary>
        /// Tab Separated Value format.
        /// </summary>
        Tsv
    }
}

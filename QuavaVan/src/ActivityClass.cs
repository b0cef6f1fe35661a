namespace QuavaVan
{
    /// <summary>
    /// Class of station activity.
    /// </summary>
    public enum ActivityClass
    {
        /// <summary>
        /// Normal FISTS Activity.
        /// </summary>
        FistsActivity = 0,
        /// <summary>
        /// Callsign Checklist Activity.
        /// </summary>
        CallsignChecklist = 1,
        /// <summary>
        /// RSGB VHF Contest Activity.
        /// </summary>
        RsgbVhfContest = 2,
        /// <summary>
        /// RSGB HF Contest Activity.
        /// </summary>
        RsgbHfContest = 3
    }
}

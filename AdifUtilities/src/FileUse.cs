namespace AdifUtilities 
{
    /// <summary>
    /// The role a file plays: read, written, or the exception report (the report of repairs).
    /// </summary>
    public enum FileUse { Input, Output, Report, RepairedFile = Report }
}

namespace AdifUtilities 
{
    /// <summary>
    /// The role a file plays: read, written, or the exception report.
    /// </summary>
    public enum FileUse { Input, Output, Report }
}

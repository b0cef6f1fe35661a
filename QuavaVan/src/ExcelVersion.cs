namespace QuavaVan
{
    /// <summary>
    /// The version of Excel that AdifUtilities reads and writes workbooks with, as "major.minor".
    /// </summary>
    internal static class ExcelVersion
    {
        public static string Version
        {
            get { return new Microsoft.Office.Interop.Excel.Application().Version; }
        }
    }
}

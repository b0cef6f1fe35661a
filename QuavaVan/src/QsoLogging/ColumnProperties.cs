using System;

namespace QuavaVan.QsoLogging
{
    /// <summary>
    /// What a log sheet column does, kept in the column's Tag (see NewQsoSheet.initialiseColumn).
    /// </summary>
    [Flags]
    internal enum ColumnProperties
    {
        None = 0,
        /// <summary>Shown in the standard layout.</summary>
        Default = 1,
        /// <summary>Cannot be hidden.</summary>
        AlwaysVisible = 2,
        /// <summary>Copied from the row above into a new row.</summary>
        CopyToNewRow = 4,
    }
}

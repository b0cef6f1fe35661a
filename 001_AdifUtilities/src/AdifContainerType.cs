namespace AdifUtilities
{
    /// <summary>Enumerated container type.</summary>

    public enum AdifContainerType  { AdiFile, // .adi 
                                     /// <summary>
                                     /// Comma separated values file.
                                     /// </summary>
                                     CsvFile,
                                     ExcelFile, // Microsoft Excel files 
                                     AccessDatabase,
                                     OdbcDatabase,
                                     /// <summary>
                                     /// XML form of ADIF.
                                     /// </summary>
                                     AdxFile
    }
}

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
                                     AdxFile,
                                     // Kinds of text file named by the program; none has its own reader.
                                     ErrorTagReport,
                                     BraggLog,
                                     // The names the program uses for the file types above.
                                     Adi = AdiFile,
                                     Csv = CsvFile,
                                     Excel = ExcelFile,
                                     Adx = AdxFile
    }
}

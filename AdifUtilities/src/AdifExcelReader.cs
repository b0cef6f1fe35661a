/*
 * Reads an ADIF log from the first worksheet of an Excel workbook through Excel interop and turns
 * each spreadsheet row into a stream of ADIF fields. The constructor opens Excel and saves and
 * changes some application settings. It then takes the first row as field names, loads the second
 * row, and decides whether the data begins with header fields. ReadField hands out one non-empty
 * cell per call, using currentColumnIndex to walk rowList and fieldNameList together. When a row
 * runs out, it returns an end-of-header or end-of-record tag before moving on. Reading ends past
 * the last used cell or after too many consecutive blank rows, and CloseExcel restores the saved
 * settings and quits Excel.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

using Excel = Microsoft.Office.Interop.Excel;

namespace AdifUtilities
{
   internal class AdifExcelReader : AdifReader
   {
      /// <summary>
      /// These are set in the constructor and cleared by CloseExcel, which tests excelApp and
      /// excelWorksheet for null, so they also record how far opening got.
      /// </summary>
      private Excel.Application excelApp = null;
      private Excel.Workbook excelWorkbook = null;
      private Excel.Worksheet excelWorksheet = null;
      private static readonly object missing = System.Type.Missing;

      /// <summary>
      /// readLineIntoCells stops reading once the blank-row count exceeds this, so the 101st
      /// consecutive blank row ends the data.
      /// </summary>
      private const int maxConsecutiveBlankRows = 100;
      /// <summary>
      /// Hold the Excel application settings captured before the constructor changes them;
      /// CloseExcel writes them back.
      /// </summary>
      private Excel.XlCalculation preserveCalculation = 0;
      private bool preserveScreenUpdating = false;
      private bool preserveNumberAsText = false;

      private string inFileName = null;
      /// <summary>
      /// Taken from the last used cell; every row read afterwards spans numberOfColumns cells
      /// starting at column 1.
      /// </summary>
      private int numberOfRows = 0;
      private int numberOfColumns = 0;
      private int numberofConsecutiveBlankRows = 0;
      private bool internalEof = false;
      private int currentColumnIndex = 0;
      /// <summary>
      /// Set once a field from the current row has been returned; a row that yields no fields
      /// therefore produces no eoh or eor, so blank rows never become empty records.
      /// </summary>
      private bool pendingEohEor = false;

      /// <summary>
      /// One entry per header cell up to the first empty header cell; data cells to the right of
      /// that are never read because loops are bounded by this count.
      /// </summary>
      private List<fieldInfo> fieldNameList = new List<fieldInfo>(256);
      private List<object> rowList = new List<object>(256);
      /// <summary>
      /// For each cell, the length of lineSoFarVar just after that cell's text was appended;
      /// ReadField uses it as the field's position in the line.
      /// </summary>
      private List<Int32> charPositionList = new List<Int32>(256);

      protected internal AdifExcelReader(String version, AdifRules rules, ErrorHandlerDelegate errorHandler, String inFileName)
         : base(version, rules, errorHandler)
      {
         this.inFileName = inFileName;

         try
         {
         // The catch at the end calls CloseExcel and rethrows, so a failure at any step here still
         // tries to close the workbook and quit Excel before the exception propagates.
         excelApp = new Excel.Application();
         excelApp.SheetsInNewWorkbook = 1;
         excelWorkbook = excelApp.Workbooks.Open(inFileName, missing, missing, missing, missing, missing, missing,
            missing, missing, missing, missing, missing, missing, missing, missing);

         if (excelWorkbook.Worksheets.Count == 0)
         {
            throw new AdifReaderException("Excel workbook contains no spreadsheets\r\n\r\n" + inFileName);
         }

         excelWorksheet = (Excel.Worksheet)excelWorkbook.Worksheets[1];

         // turning off automatic calculations may speed things up a bit
         preserveCalculation = excelApp.Calculation;
         excelApp.Calculation = Excel.XlCalculation.xlCalculationManual;
         excelApp.CalculateBeforeSave = false;

         // turning off screen updating will speed things up a lot
         preserveScreenUpdating = excelApp.ScreenUpdating;
         excelApp.ScreenUpdating = false;

         // turning off number as text will avoid getting a little green triangle in every cell that contains a number
         preserveNumberAsText = excelApp.ErrorCheckingOptions.NumberAsText;
         excelApp.ErrorCheckingOptions.NumberAsText = false;

         // determine what are the current number of rows and columns
         Excel.Range rangeLastCell = excelWorksheet.Cells[1, 1].SpecialCells(Excel.XlCellType.xlCellTypeLastCell, missing);

         numberOfRows = rangeLastCell.Row;
         numberOfColumns = rangeLastCell.Column;

         sizeVar = numberOfColumns * numberOfRows;

         // lineNumberVar is the 1-based worksheet row last loaded; readLineIntoCells increments it
         // before reading, so the next row read is row 2.
         lineNumberVar = 1;

         // read fields names from first line, i.e., header line
         rangeLastCell = excelWorksheet.Cells[1, 1];
         rangeLastCell = rangeLastCell.Resize[1, numberOfColumns];

         // A one-cell range yields a scalar instead of an array, so the value is normalised before
         // the bounds-based loops below.
         object[,] cellValueArray = toCellArray(rangeLastCell.get_Value(missing));

         for (int i = cellValueArray.GetLowerBound(0), rowLimit = cellValueArray.GetUpperBound(0); i <= rowLimit; i++)
         {
            for (int j = cellValueArray.GetLowerBound(1), collimit = cellValueArray.GetUpperBound(1); j <= collimit; j++)
            {
               // An empty header cell ends the field-name list; since only one row is read, break
               // here ends the whole scan.
               if (cellValueArray[i, j] == null)
               {
                  break;
               }

               fieldInfo fi;

               String[] fieldNameParts = cellValueArray[i, j].ToString().Trim().Split(colonSplitter);

               fi.fieldNameLC = fieldNameParts[0].ToLowerInvariant();
               fi.fieldNameOriginal = fieldNameParts[0];
               // The type indicator is kept only when type indicators are enabled and the header
               // splits into at least three parts; otherwise it is empty.
               fi.typeIndicator = readTypeIndicators && fieldNameParts.Length > 2 ? fieldNameParts[2] : "";

               fieldNameList.Add(fi);
            }
         }

         // read 2nd really
         positionVar = numberOfColumns;

         // Loads row 2 into rowList; skipToNoneBlankCell then moves to its first non-empty cell,
         // or clears rowList if there is none.
         readLineIntoCells(rowList);

         // advance to the first valid column )i.e., the first non-blank line)

         skipToNoneBlankCell();

         inHeader = false;

         // The first cell of row 2 that is non-blank after trimming and whose name the rules know
         // decides the mode: a header-only field means the sheet starts with header rows; unknown
         // names are skipped, and if none match, inHeader stays false.
         for (int i = 0; i < rowList.Count && i < fieldNameList.Count; i++)
         {
            if (rowList[i] == null)
            {
               continue;
            }

            if (rowList[i].ToString().Trim().Length == 0)
            {
               continue;
            }

            string lowerCaseFieldName = fieldNameList[i].fieldNameLC;

            AdifField adifField = rules.GetField(lowerCaseFieldName);

            if (adifField == null)
            {
               continue;
            }

            inHeader = adifField.HeaderOnly;

            break;
         }

         headerPresent = inHeader;
         }
         catch
         {
            CloseExcel(true);
            throw;
         }
      }

      public override void Close()
      {
         try
         {
            CloseExcel(true);
         }
         catch (Exception e)
         {
            throw new AdifReaderException("AdifExcelReader.Close: " + e.Message, e);
         }
      }

      public override bool ReadHeaderStartComment(out String comment)
      {
         comment = "";
         // A spreadsheet has no header comment, so an empty one is returned, with true until the
         // internal end of data is reached.
         return !internalEof;
      }

      /// <summary>
      /// Each call returns one item, either the next non-empty cell of rowList as a field, or, once
      /// rowList is empty, an eoh, eor or end tag. The eoh or eor is returned after the next row
      /// has already been loaded, so that row's fields come on the following calls. When the data
      /// has ended but a tag is still pending, the final eor comes first and End on the next call.
      /// </summary>
      public override Field.TagType ReadField(out Field theField)
      {
         bool isValidField = true;

         // if headerOnly, then we read fields from upper left hand corner onward, moving from left to right, then
         // down until a record is no longer all blank
         //
         // <name:><type*>value1, <value2>, <value3>, 
         // <name:><type*>value4, <value5>, <value6>, 
         // <name:><type*>value7, <value8>, <value9>, 

         if (rowList.Count == 0)
         {
            charPositionInLineVar = 0;

            readLineIntoCells(rowList);

            if (internalEof && rowList.Count == 0 && !pendingEohEor)
            {
               // Reported only when reading stopped on blank rows before reaching the last used
               // row.
               if( lineNumberVar < numberOfRows)
               {
                  handleError( String.Format( "Abandoned reading worksheet at row {0} out of {1} rows due to {2} consecutive blank rows",
                     lineNumberVar.ToString(), numberOfRows.ToString(), maxConsecutiveBlankRows.ToString() ) );
               }

               theField = Field.CreateField("eof", rules);
               eofVar = true;
               return theField.Tag = Field.TagType.End;
            }

            skipToNoneBlankCell();

            if (!pendingEohEor)
            {
               // The previous row gave no fields, so there is nothing to close; recursion goes on
               // to the next row, one level per blank row, bounded by the blank-row limit.
               return ReadField(out theField);
            }

            pendingEohEor = false;

            if (inHeader)
            {
               // Only the first closed row can yield eoh; every later row yields eor.
               inHeader = false;

               theField = Field.CreateField("eoh", rules);
               theField.Comment = "\r\n";
               return theField.Tag = Field.TagType.EohStop;
            }

            numberOfRecordsVar++;

            theField = Field.CreateField("eor", rules);
            theField.Comment = "\r\n";
            return theField.Tag = Field.TagType.EorStop;
         }

         // flag eohEor as pending
         pendingEohEor = true;

         // split chunk of ADIF field (name is first, followed by a colon, then maybe an optional data length, and finally the data itself)
         fieldInfo fi = fieldNameList[currentColumnIndex];

         String fieldName = fi.fieldNameOriginal;
         Object val = rowList[currentColumnIndex];
         // A number cell is given with the ADIF dot decimal, whatever the current culture.
         String fieldVal = val is Double ? ((Double)val).ToString(AdifWriter.AdifNumberFormatInfo) : val.ToString();
         String dataTypeIndicator = fi.typeIndicator;

         AdifField adifField = rules.GetField(fieldName);

         if (adifField != null)
         {
            // Excel dates arrive as DateTime and become yyyyMMdd; a string in yyyy/MM/dd form is
            // rewritten the same way, and any other string is passed on unchanged for later
            // validation.
            if (adifField.DataType.DataType == "Date")
            {
               if (val is DateTime)
               {
                  DateTime dt = (DateTime)val;
                  fieldVal = dt.ToString("yyyyMMdd", CultureInfo.InvariantCulture);
               }
               else if (val is String)
               {
                  try
                  {
                     DateTime dt = DateTime.ParseExact(val.ToString(), "yyyy/MM/dd", CultureInfo.InvariantCulture);
                     fieldVal = dt.ToString("yyyyMMdd", CultureInfo.InvariantCulture);
                  }
                  catch
                  {
                     // we tried, give this column a shot in the ADIF readers
                  }
               }
            }
            else if (adifField.DataType.DataType == "Time")
            {
               // A value of at least about 1 is read as a number typed as HHMM rather than an
               // Excel time, e.g. 930 gives "0930" and 12.3 gives "12" plus "30", that is "1230";
               // a fraction of a day is converted to seconds, e.g. 0.5 gives 43200 and "120000".
               if (val is Double)
               {
                  Double timeInDays = (Double)val;
                  Double fraction = timeInDays - Math.Truncate(timeInDays);

                  if (timeInDays > 0.99999)
                  {
                     if (fraction > 0.001)
                     {
                        fieldVal = Math.Truncate(timeInDays).ToString("00") + (fraction * 100).ToString("00");
                     }
                     else
                     {
                        fieldVal = timeInDays.ToString("0000");
                     }
                  }
                  else
                  {
                     Double seconds = ((Double)val) * 24 * 60 * 60;
                     DateTime dt = new DateTime();
                     fieldVal = dt.AddSeconds(Math.Round(seconds)).ToString("HHmmss");
                  }
               }
               else if (val is String)
               {
                  try
                  {
                     // A string in HH:mm:ss form becomes HHmmss; other strings are passed on
                     // unchanged.
                     DateTime dt = DateTime.ParseExact(val.ToString(), "HH:mm:ss", CultureInfo.InvariantCulture);
                     fieldVal = dt.ToString("HHmmss");
                  }
                  catch
                  {
                     // we tried, give this column a shot in the ADIF readers
                  }
               }
            }
         }

         int fieldLength = fieldVal.Length;

         charPositionInLineVar = charPositionList[currentColumnIndex];

         // The field is created with the current inHeader, before the check below can clear it.
         theField = Field.CreateField(fieldName, fieldVal, fieldLength, dataTypeIndicator, inHeader, rules);

         if (theField.AdifField == null)
         {
            isValidField = false;
         }
         else
         {
            // The first field that is not header-only ends the header, so that field and all later
            // ones are record fields; a row mixing both kinds therefore ends with eor, not eoh.
            if (!theField.AdifField.HeaderOnly)
            {
               if (inHeader)
               {
                  inHeader = false;
                  theField.InHeader = inHeader;
               }
            }

            // Only fields whose definition has Write set are validated.
            if (theField.AdifField.Write)
            {
               theField.Validate();
            }
         }

         currentColumnIndex++;
         skipToNoneBlankCell();

         theField.Comment = " ";
         // A name the rules don't know is still returned, tagged as a comment rather than a field.
         return theField.Tag = isValidField ? Field.TagType.Field : Field.TagType.Comment;
      }

      /// <summary>
      /// Advances past null or zero-length cells; if it runs past the row end or the last named
      /// column, it clears rowList and resets the index so the next ReadField loads a new row.
      /// Whitespace-only cells are not skipped here.
      /// </summary>
      private bool skipToNoneBlankCell()
      {
         bool emptyRow = false;

         while (currentColumnIndex < rowList.Count && currentColumnIndex < fieldNameList.Count)
         {
            object cell = rowList[currentColumnIndex];
            if (cell == null || cell.ToString().Length == 0)
            {
               currentColumnIndex++;
            }
            else
            {
               break;
            }
         }

         if (currentColumnIndex >= rowList.Count ||
            currentColumnIndex >= fieldNameList.Count)
         {
            currentColumnIndex = 0;
            rowList.Clear();
            emptyRow = true;
         }

         return !emptyRow;
      }

      private void readLineIntoCells(List<object> row)
      {
         row.Clear();
         lineNumberVar++;
         currentColumnIndex = 0;
         charPositionList.Clear();

         if (lineNumberVar > numberOfRows)
         {
            internalEof = true;
            return;
         }

         // lineSoFarVar is rebuilt for each row as the cells' text joined by ", ".
         lineSoFarVar.Length = 0;

         Excel.Range rng = excelWorksheet.Cells[lineNumberVar, 1].Resize[1, numberOfColumns];

         object[,] cellValueArray = toCellArray(rng.get_Value(missing));

         int lineStart = 0;
         int cellCounter = cellValueArray.Length;
         bool emptyRow = true;

         foreach (object val in cellValueArray)
         {
            positionVar++;

            // Line breaks inside a text cell are turned from \n into \r\n; such a cell also counts
            // as data.
            if (val is String && val.ToString().IndexOf('\n') >= 0)
            {
               emptyRow = false;
               row.Add(val.ToString().Replace("\n", "\r\n"));
            }
            else
            {
               // Any non-null cell value marks the row as containing data.
               if (val != null)
               {
                  emptyRow = false;
               }

               row.Add(val);
            }

            lineSoFarVar.Append(val == null ? String.Empty : val.ToString());
            charPositionList.Add(lineSoFarVar.Length);

            if (lineStart < cellCounter)
            {
               lineSoFarVar.Append(", ");
            }
         }

         // The blank-row count carries across calls and is reset by any row with data.
         if (emptyRow)
         {
            numberofConsecutiveBlankRows++;

            if (numberofConsecutiveBlankRows > maxConsecutiveBlankRows)
            {
               // assume no more data rows
               row.Clear();
               internalEof = true;
            }
         }
         else
         {
            numberofConsecutiveBlankRows = 0;
         }
      }

      /// <summary>
      /// Multi-cell ranges already return a 2-D array; a single value is wrapped in a 1x1 array
      /// with lower bounds of 1, matching the shape of Excel's arrays so callers need no special
      /// case.
      /// </summary>
      private static object[,] toCellArray(object value)
      {
         object[,] cells = value as object[,];
         if (cells != null)
         {
            return cells;
         }
         cells = (object[,])Array.CreateInstance(typeof(object), new int[] { 1, 1 }, new int[] { 1, 1 });
         cells[1, 1] = value;
         return cells;
      }

      /// <summary>
      /// The lowercase name is used only by the constructor's header test; ReadField uses the
      /// original name and the type indicator.
      /// </summary>
      private struct fieldInfo
      {
         public string fieldNameLC;
         public string fieldNameOriginal;
         public string typeIndicator;
      }

      /// <summary>
      /// Restores the saved settings only when a worksheet was obtained, closes the workbook
      /// without saving and quits Excel; any exception is swallowed, so a later call or a partly
      /// opened state does not throw.
      /// </summary>
      private void CloseExcel(bool garbageCollect)
      {
         try
         {
            if (excelApp != null)
            {
               if (excelWorksheet != null)
               {
                  // before leaving, restore things to how they were
                  excelApp.Calculation = preserveCalculation;
                  excelApp.ScreenUpdating = preserveScreenUpdating;
                  excelApp.ErrorCheckingOptions.NumberAsText = preserveNumberAsText;

                  excelWorksheet = null;

                  excelWorkbook.Close(false, missing, missing);
                  excelWorkbook = null;
               }

               excelApp.Quit();
               excelApp = null;
            }
         }
         catch
         {
         }
         finally
         {
            // Forces a collection after the references are dropped, letting the runtime release
            // its wrappers for the Excel objects.
            GC.Collect();
         }
      }

      private bool disposed = false;

      public void Dispose()
      {
         Dispose(true);
         GC.SuppressFinalize(this);
      }

      // Dispose(bool disposing) executes in two distinct scenarios.
      // If disposing equals true, the method has been called directly
      // or indirectly by a user's code. Managed and unmanaged resources
      // can be disposed.
      // If disposing equals false, the method has been called by the
      // runtime from inside the finalizer and you should not reference
      // other objects. Only unmanaged resources can be disposed.
      private void Dispose(bool disposing)
      {
         // Check to see if Dispose has already been called.
         if (!this.disposed)
         {
            // If disposing equals true, dispose all managed
            // and unmanaged resources.
            if (disposing)
            {
               // Dispose managed resources.
               CloseExcel(false);
            }
         }
         // Also set on the finalizer path, where nothing else is done: Excel is only closed when
         // disposing is true.
         disposed = true;
      }


      ~AdifExcelReader()
      {
         Dispose(false);
      }
   }
}

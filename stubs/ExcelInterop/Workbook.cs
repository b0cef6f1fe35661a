// Stand-in for Microsoft Excel's COM automation interface (Microsoft.Office.Interop.Excel):
// Workbook, Sheets and Worksheet. A worksheet holds its cell values and formatting in memory;
// SaveAs writes them with NPOI as .xlsx, or .xls when the file name ends in .xls.
using System;
using System.Collections.Generic;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;

namespace Microsoft.Office.Interop.Excel
{
    public class Workbook
    {
        public readonly Sheets Worksheets = new Sheets();

        /// <summary>
        /// Does nothing in this stub, unlike Excel, where Close closes the workbook and, when
        /// saveChanges asks for it, saves it first.
        /// </summary>
        public void Close(object saveChanges, object fileName, object routeWorkbook)
        {
        }

        /// <summary>Writes the workbook; a file name without extension gets .xlsx, as Excel gives it.</summary>
        public void SaveAs(object fileName, object fileFormat, object password, object writeResPassword,
            object readOnlyRecommended, object createBackup, XlSaveAsAccessMode accessMode, object conflictResolution,
            object addToMru, object textCodePage, object textVisualLayout, object local)
        {
            // Only fileName is read here: the format follows the extension, .xls giving the older
            // binary workbook and any other extension .xlsx content, whereas Excel takes the
            // format from fileFormat and applies the password, access mode and other arguments.
            string name = (string)fileName;
            string extension = Path.GetExtension(name).ToLowerInvariant();
            if (extension.Length == 0)
                name += ".xlsx";
            IWorkbook book = extension == ".xls" ? (IWorkbook)new HSSFWorkbook() : new XSSFWorkbook();
            Dictionary<string, ICellStyle> styles = new Dictionary<string, ICellStyle>();
            foreach (Worksheet worksheet in Worksheets)
                worksheet.WriteTo(book, styles);
            using (FileStream stream = new FileStream(name, FileMode.Create, FileAccess.Write))
                book.Write(stream);
        }
    }

    public class Sheets : List<Worksheet>
    {
        /// <summary>Sheets are numbered from 1.</summary>
        public new Worksheet this[int index]
        {
            get { return base[index - 1]; }
        }
    }

    public class Worksheet
    {
        private readonly Application application;
        private readonly string name;
        private readonly Dictionary<long, object> values = new Dictionary<long, object>();
        private readonly List<KeyValuePair<Range, string>> numberFormats = new List<KeyValuePair<Range, string>>();
        private readonly List<Range> boldRanges = new List<Range>();
        private bool autoFit;
        internal Range Selection;
        internal Range FreezeAt;

        internal Worksheet(Application application, string name)
        {
            this.application = application;
            this.name = name;
        }

        /// <summary>Takes the values of an existing sheet.</summary>
        internal Worksheet(Application application, ISheet sheet)
            : this(application, sheet.SheetName)
        {
            for (int r = sheet.FirstRowNum; r <= sheet.LastRowNum; r++)
            {
                IRow row = sheet.GetRow(r);
                if (row == null)
                    continue;
                foreach (ICell cell in row.Cells)
                    SetValue(r + 1, cell.ColumnIndex + 1, ValueOf(cell));
            }
        }

        private static object ValueOf(ICell cell)
        {
            switch (cell.CellType == CellType.Formula ? cell.CachedFormulaResultType : cell.CellType)
            {
                case CellType.String:
                    return cell.StringCellValue;
                case CellType.Numeric:
                    // Excel hands over date cells as dates, times of day and other numbers as doubles
                    if (DateUtil.IsCellDateFormatted(cell) && cell.NumericCellValue >= 1)
                        return cell.DateCellValue;
                    return cell.NumericCellValue;
                case CellType.Boolean:
                    return cell.BooleanCellValue;
                default:
                    return null;
            }
        }

        public Range Cells
        {
            get { return new Range(this, 1, 1, Range.MaxRows, Range.MaxColumns); }
        }

        /// <summary>The range of one cell given as "A1".</summary>
        public Range get_Range(object cell1, object cell2)
        {
            // Only cell1 is read, as a single A1 reference such as "B12", and cell2 is ignored,
            // unlike Excel, which also takes references such as "A1:C3" and a second corner cell.
            string a1 = ((string)cell1).ToUpperInvariant();
            int i = 0, column = 0;
            while (char.IsLetter(a1[i]))
                column = column * 26 + (a1[i++] - 'A' + 1);
            return new Range(this, int.Parse(a1.Substring(i)), column, 1, 1);
        }

        private static long Key(int row, int column)
        {
            return (long)row * 100000 + column;
        }

        internal object GetValue(int row, int column)
        {
            object value;
            values.TryGetValue(Key(row, column), out value);
            return value;
        }

        /// <summary>Null or an empty string empties the cell.</summary>
        internal void SetValue(int row, int column, object value)
        {
            if (value == null || (value is string && ((string)value).Length == 0))
                values.Remove(Key(row, column));
            else
                values[Key(row, column)] = value;
        }

        /// <summary>The last row and last column holding a value (1, 1 for an empty sheet).</summary>
        internal void GetLastCell(out int lastRow, out int lastColumn)
        {
            lastRow = 1;
            lastColumn = 1;
            foreach (long key in values.Keys)
            {
                lastRow = Math.Max(lastRow, (int)(key / 100000));
                lastColumn = Math.Max(lastColumn, (int)(key % 100000));
            }
        }

        internal void SetNumberFormat(Range range, string format)
        {
            numberFormats.Add(new KeyValuePair<Range, string>(range, format));
        }

        internal void SetBold(Range range)
        {
            boldRanges.Add(range);
        }

        internal void AutoFit()
        {
            autoFit = true;
        }

        internal void Select(Range range)
        {
            Selection = range;
            application.ActiveWindow.ActiveSheet = this;
        }

        internal void WriteTo(IWorkbook book, Dictionary<string, ICellStyle> styles)
        {
            ISheet sheet = book.CreateSheet(name);
            int lastRow, lastColumn;
            GetLastCell(out lastRow, out lastColumn);
            foreach (KeyValuePair<long, object> pair in values)
            {
                int row = (int)(pair.Key / 100000), column = (int)(pair.Key % 100000);
                IRow sheetRow = sheet.GetRow(row - 1) ?? sheet.CreateRow(row - 1);
                ICell cell = sheetRow.CreateCell(column - 1);
                object value = pair.Value;
                if (value is string)
                    cell.SetCellValue((string)value);
                else if (value is bool)
                    cell.SetCellValue((bool)value);
                else if (value is DateTime && ((DateTime)value).Year < 1900)
                    cell.SetCellValue(((DateTime)value).TimeOfDay.TotalDays);
                else if (value is DateTime)
                    cell.SetCellValue((DateTime)value);
                else
                    cell.SetCellValue(Convert.ToDouble(value, System.Globalization.CultureInfo.InvariantCulture));

                string format = null;
                foreach (KeyValuePair<Range, string> numberFormat in numberFormats)
                    if (numberFormat.Key.Contains(row, column))
                        format = numberFormat.Value;
                bool bold = boldRanges.Exists(r => r.Contains(row, column));
                if (format != null || bold)
                    cell.CellStyle = Style(book, styles, format, bold);
            }
            if (autoFit)
                for (int column = 0; column < lastColumn; column++)
                    sheet.AutoSizeColumn(column);
            if (FreezeAt != null)
                sheet.CreateFreezePane(FreezeAt.Column - 1, FreezeAt.Row - 1);
        }

        private static ICellStyle Style(IWorkbook book, Dictionary<string, ICellStyle> styles, string format, bool bold)
        {
            ICellStyle style;
            string key = format + "|" + bold.ToString();
            if (!styles.TryGetValue(key, out style))
            {
                style = book.CreateCellStyle();
                if (format != null)
                    style.DataFormat = book.CreateDataFormat().GetFormat(format);
                if (bold)
                {
                    IFont font = book.CreateFont();
                    font.IsBold = true;
                    style.SetFont(font);
                }
                styles.Add(key, style);
            }
            return style;
        }
    }
}

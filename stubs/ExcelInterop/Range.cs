// Stand-in for Microsoft Excel's COM automation interface (Microsoft.Office.Interop.Excel):
// Range, with its Resize indexer and Font, over the in-memory cells of a Worksheet.
using System;

namespace Microsoft.Office.Interop.Excel
{
    public class Range
    {
        internal const int MaxRows = 1048576;
        internal const int MaxColumns = 16384;

        private readonly Worksheet worksheet;
        private readonly int rows;
        private readonly int columns;
        public readonly int Row;
        public readonly int Column;

        internal Range(Worksheet worksheet, int row, int column, int rows, int columns)
        {
            this.worksheet = worksheet;
            Row = row;
            Column = column;
            this.rows = rows;
            this.columns = columns;
        }

        internal bool Contains(int row, int column)
        {
            return row >= Row && row < Row + rows && column >= Column && column < Column + columns;
        }

        /// <summary>The cell at a row and column counted from 1 at this range's top left.</summary>
        public Range this[object rowIndex, object columnIndex]
        {
            get { return new Range(worksheet, Row + Convert.ToInt32(rowIndex) - 1, Column + Convert.ToInt32(columnIndex) - 1, 1, 1); }
        }

        public Range SpecialCells(XlCellType type, object value)
        {
            // The type is ignored in this stub: any XlCellType gives the one cell that
            // worksheet.GetLastCell reports, whereas Excel returns the cells of the kind asked
            // for.
            int lastRow, lastColumn;
            worksheet.GetLastCell(out lastRow, out lastColumn);
            return new Range(worksheet, lastRow, lastColumn, 1, 1);
        }

        public ResizeIndexer Resize
        {
            get { return new ResizeIndexer(this); }
        }

        public Range get_Resize(object rowSize, object columnSize)
        {
            return new Range(worksheet, Row, Column, Convert.ToInt32(rowSize), Convert.ToInt32(columnSize));
        }

        public class ResizeIndexer
        {
            private readonly Range range;

            internal ResizeIndexer(Range range)
            {
                this.range = range;
            }

            public Range this[object rowSize, object columnSize]
            {
                get { return range.get_Resize(rowSize, columnSize); }
            }
        }

        /// <summary>The values as an array indexed from 1; dates as DateTime, other numbers as double, empty cells null.</summary>
        public object get_Value(object rangeValueDataType)
        {
            // This stub always returns a two-dimensional array, even for a single cell, where
            // Excel gives one cell's value as a scalar; rangeValueDataType is ignored.
            object[,] result = (object[,])Array.CreateInstance(typeof(object), new int[] { rows, columns }, new int[] { 1, 1 });
            for (int r = 1; r <= rows; r++)
                for (int c = 1; c <= columns; c++)
                    result[r, c] = worksheet.GetValue(Row + r - 1, Column + c - 1);
            return result;
        }

        /// <summary>Sets the cells from a value, a one-dimensional array (along the row) or a two-dimensional array.</summary>
        public object Value2
        {
            set
            {
                Array array = value as Array;
                if (array == null)
                    worksheet.SetValue(Row, Column, value);
                else if (array.Rank == 1)
                    for (int i = 0; i < array.Length && i < columns; i++)
                        worksheet.SetValue(Row, Column + i, array.GetValue(array.GetLowerBound(0) + i));
                else
                    for (int r = 0; r < array.GetLength(0) && r < rows; r++)
                        for (int c = 0; c < array.GetLength(1) && c < columns; c++)
                            worksheet.SetValue(Row + r, Column + c, array.GetValue(array.GetLowerBound(0) + r, array.GetLowerBound(1) + c));
            }
        }

        public Range EntireRow
        {
            get { return new Range(worksheet, Row, 1, rows, MaxColumns); }
        }

        public Range EntireColumn
        {
            get { return new Range(worksheet, 1, Column, MaxRows, columns); }
        }

        public Range Columns
        {
            get { return this; }
        }

        public void AutoFit()
        {
            // No range is passed, so the fit cannot be limited to this range's columns as it is in
            // Excel.
            worksheet.AutoFit();
        }

        public object NumberFormat
        {
            set { worksheet.SetNumberFormat(this, (string)value); }
        }

        public Font Font
        {
            get { return new Font(this, worksheet); }
        }

        public object Select()
        {
            worksheet.Select(this);
            return true;
        }
    }

    public class Font
    {
        private readonly Range range;
        private readonly Worksheet worksheet;

        internal Font(Range range, Worksheet worksheet)
        {
            this.range = range;
            this.worksheet = worksheet;
        }

        public bool Bold
        {
            // Setting false does nothing in this stub, whereas in Excel it clears bold.
            set { if (value) worksheet.SetBold(range); }
        }
    }
}

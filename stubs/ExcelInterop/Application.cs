// Stand-in for Microsoft Excel's COM automation interface (Microsoft.Office.Interop.Excel):
// Application/ApplicationClass, Workbooks, ErrorCheckingOptions, Window and the Xl enums, with only
// the members AdifExcelReader and AdifExcelWriter call. Workbooks are read and written with NPOI.
using System.IO;
using NPOI.SS.UserModel;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlCalculation { xlCalculationAutomatic = -4105, xlCalculationManual = -4135, xlCalculationSemiautomatic = 2 }
    public enum XlCellType { xlCellTypeLastCell = 11 }
    public enum XlSaveAsAccessMode { xlNoChange = 1 }

    public class Application
    {
        public int SheetsInNewWorkbook = 1;
        public XlCalculation Calculation = XlCalculation.xlCalculationAutomatic;
        public bool CalculateBeforeSave = true;
        public bool ScreenUpdating = true;
        public bool DisplayAlerts = true;
        public readonly ErrorCheckingOptions ErrorCheckingOptions = new ErrorCheckingOptions();
        public readonly Workbooks Workbooks;
        public readonly Window ActiveWindow = new Window();

        public Application()
        {
            Workbooks = new Workbooks(this);
        }

        /// <summary>NPOI reads and writes the .xls format and the .xlsx format of Excel 12 (2007) and later.</summary>
        public string Version
        {
            get { return "12.0"; }
        }

        public void Quit()
        {
        }
    }

    public class ApplicationClass : Application
    {
    }

    public class ErrorCheckingOptions
    {
        public bool NumberAsText = true;
    }

    public class Window
    {
        /// <summary>The sheet whose cell was selected last.</summary>
        internal Worksheet ActiveSheet;

        /// <summary>Setting true freezes the panes above and left of the selected cell.</summary>
        public bool FreezePanes
        {
            set { if (value && ActiveSheet != null) ActiveSheet.FreezeAt = ActiveSheet.Selection; }
        }
    }

    public class Workbooks
    {
        private readonly Application application;

        internal Workbooks(Application application)
        {
            this.application = application;
        }

        /// <summary>Reads every sheet of an .xls or .xlsx file.</summary>
        public Workbook Open(string fileName, object updateLinks, object readOnly, object format, object password,
            object writeResPassword, object ignoreReadOnlyRecommended, object origin, object delimiter, object editable,
            object notify, object converter, object addToMru, object local, object corruptLoad)
        {
            Workbook workbook = new Workbook();
            using (FileStream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                IWorkbook book = WorkbookFactory.Create(stream);
                for (int i = 0; i < book.NumberOfSheets; i++)
                    workbook.Worksheets.Add(new Worksheet(application, book.GetSheetAt(i)));
            }
            return workbook;
        }

        /// <summary>A new workbook with SheetsInNewWorkbook empty sheets.</summary>
        public Workbook Add(object template)
        {
            Workbook workbook = new Workbook();
            for (int i = 0; i < application.SheetsInNewWorkbook; i++)
                workbook.Worksheets.Add(new Worksheet(application, "Sheet" + (i + 1).ToString()));
            return workbook;
        }
    }
}

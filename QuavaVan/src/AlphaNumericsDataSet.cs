/*
 * Builds a DataSet holding one table, AlphaNumerics, created once in the constructor and exposed
 * through the AlphaNumerics property. The table has a Letter column plus ten string columns.
 */
namespace QuavaVan
{
    /// <summary>
    /// Typed DataSet for the Nightmare alpha-numeric grid: one row per letter, one column per digit.
    /// </summary>
    [System.ComponentModel.DesignerCategory("code")]
    public partial class AlphaNumericsDataSet : System.Data.DataSet
    {
        private AlphaNumericsDataTable tableAlphaNumerics;

        public AlphaNumericsDataSet()
        {
            this.DataSetName = "AlphaNumericsDataSet";
            this.tableAlphaNumerics = new AlphaNumericsDataTable();
            this.Tables.Add(this.tableAlphaNumerics);
        }

        public AlphaNumericsDataTable AlphaNumerics
        {
            get { return this.tableAlphaNumerics; }
        }

        public partial class AlphaNumericsDataTable : System.Data.DataTable
        {
            public AlphaNumericsDataTable() : base("AlphaNumerics")
            {
                this.Columns.Add("Letter", typeof(string));
                for (int i = 1; i <= 10; i++)
                {
                    // i % 10 names the columns Number1 to Number9 and then Number0, because i = 10
                    // gives 0.
                    this.Columns.Add("Number" + (i % 10).ToString(), typeof(string));
                }
            }
        }
    }
}

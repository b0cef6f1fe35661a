namespace QuavaVan
{
    /// <summary>
    /// Typed DataSet for the Prefix award grid: one column per digit, each cell a QSO display wrapper.
    /// </summary>
    [System.ComponentModel.DesignerCategory("code")]
    public partial class PrefixesDataSet : System.Data.DataSet
    {
        private PrefixesDataTable tablePrefixes;

        public PrefixesDataSet()
        {
            this.DataSetName = "PrefixesDataSet";
            this.tablePrefixes = new PrefixesDataTable();
            this.Tables.Add(this.tablePrefixes);
        }

        public PrefixesDataTable Prefixes
        {
            get { return this.tablePrefixes; }
        }

        public partial class PrefixesDataTable : System.Data.DataTable
        {
            public PrefixesDataTable() : base("Prefixes")
            {
                for (int i = 0; i <= 9; i++)
                {
                    this.Columns.Add("Number" + i.ToString(), typeof(object));
                }
            }
        }
    }
}

/*
 * Defines a typed DataSet with one Countries table whose rows are CountriesRow objects, keyed by
 * the DXCC number. The table overrides row creation so that NewRow and rows loaded into the
 * DataSet are CountriesRow instances. AddCountriesRow, FindByDXCC and the row properties rely on
 * that to cast safely.
 */
using System;
using System.Data;

namespace QuavaVan
{
    /// <summary>
    /// Typed DataSet for the HRD-derived countries.xml read by CountryListHrd: one Countries row per
    /// DXCC entity, keyed by DXCC.
    /// </summary>
    [System.ComponentModel.DesignerCategory("code")]
    public partial class CountriesDataSet : DataSet
    {
        private readonly CountriesDataTable tableCountries;

        public CountriesDataSet()
        {
            this.DataSetName = "CountriesDataSet";
            this.tableCountries = new CountriesDataTable();
            this.Tables.Add(this.tableCountries);
        }

        public CountriesDataTable Countries
        {
            get { return this.tableCountries; }
        }

        public partial class CountriesDataTable : DataTable, System.Collections.IEnumerable
        {
            public CountriesDataTable() : base("Countries")
            {
                this.Columns.Add("Country", typeof(string));
                DataColumn dxcc = this.Columns.Add("DXCC", typeof(int));
                this.Columns.Add("PrefixList", typeof(string));
                this.Columns.Add("StartDate", typeof(DateTime));
                this.Columns.Add("EndDate", typeof(DateTime));
                this.Columns.Add("Continent", typeof(string));
                // With DXCC as the primary key, Rows.Find works, and adding a second row with the
                // same DXCC throws ConstraintException.
                this.PrimaryKey = new DataColumn[] { dxcc };
            }

            public CountriesRow AddCountriesRow(string country, int dxcc, string prefixList, DateTime startDate, DateTime endDate, string continent)
            {
                // This cast holds only because NewRowFromBuilder creates a CountriesRow.
                CountriesRow row = (CountriesRow)this.NewRow();
                // The array order must match the column order set in the constructor: Country,
                // DXCC, PrefixList, StartDate, EndDate, Continent.
                row.ItemArray = new object[] { country, dxcc, prefixList, startDate, endDate, continent };
                this.Rows.Add(row);
                return row;
            }

            public CountriesRow FindByDXCC(int dxcc)
            {
                // Returns null when no row has this DXCC.
                return (CountriesRow)this.Rows.Find(dxcc);
            }

            /// <summary>
            /// Lets foreach walk the table directly; each item is a CountriesRow typed as object.
            /// </summary>
            public System.Collections.IEnumerator GetEnumerator()
            {
                return this.Rows.GetEnumerator();
            }

            protected override Type GetRowType()
            {
                return typeof(CountriesRow);
            }

            /// <summary>
            /// DataTable calls this for every new row, including NewRow and rows read from XML.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new CountriesRow(builder);
            }
        }

        public partial class CountriesRow : DataRow
        {
            internal CountriesRow(DataRowBuilder builder) : base(builder)
            {
            }

            /// <summary>
            /// These getters cast the stored value directly, so a column holding DBNull makes its
            /// getter throw InvalidCastException.
            /// </summary>
            public string Country { get { return (string)this["Country"]; } set { this["Country"] = value; } }

            public int DXCC { get { return (int)this["DXCC"]; } set { this["DXCC"] = value; } }

            public string PrefixList { get { return (string)this["PrefixList"]; } set { this["PrefixList"] = value; } }

            public DateTime StartDate { get { return (DateTime)this["StartDate"]; } set { this["StartDate"] = value; } }

            public DateTime EndDate { get { return (DateTime)this["EndDate"]; } set { this["EndDate"] = value; } }

            public string Continent { get { return (string)this["Continent"]; } set { this["Continent"] = value; } }
        }
    }
}

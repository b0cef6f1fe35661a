namespace QuavaVan
{
    using System;
    using System.Data;
    using System.IO;
    using System.Text.RegularExpressions;
    using System.Windows.Forms;
    using System.Xml;

    /// <summary>
    /// An ARRL format countries file class
    /// </summary>
    internal class CountryListHrd : CountryList
    {
        /// <summary>
        /// The data set is static and shared by all instances, including the one Verify creates.
        /// The null checks treat any non-null set as already loaded.
        /// </summary>
        private static CountriesDataSet dsCountries;
        /// <summary>
        /// This is a different file name from CountryListCl, so the two formats keep separate
        /// working copies in the same directory.
        /// </summary>
        private const string CountriesFileName = "countries.xml";
        private static string _countriesAppPath = null;
        private static CountryList.DxccEntry[] comboArray = null;
        private static string[] comboArrayNewLogSheet = null;

        /// <summary>
        /// Initialises a new instance of the CountryListHrd class
        /// </summary>
        internal CountryListHrd()
        {
        }

        /// <summary>
        /// Gets the application directory country file
        /// </summary>
        public override string CountriesAppPath
        {
            get
            {
                if (_countriesAppPath == null)
                {
                    _countriesAppPath = Utilities.ProductNameAppPath + "\\" + CountriesFileName;
                }

                return _countriesAppPath;
            }
        }

        /// <summary>
        /// Just delete the file
        /// </summary>
        public override void DeleteCountriesFile()
        {
            // Just deletes the user countries file in the
            // logger application directory
            FileInfo info = new FileInfo(CountriesAppPath);

            if (info.Exists)
            {
                if ((info.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                {
                    // Toggle it to read/write so we can delete the file
                    info.Attributes ^= FileAttributes.ReadOnly;
                }

                info.Delete();
            }
        }

        /// <summary>
        /// Sets up the HRD countries file, can take a while
        /// </summary>
        internal override void Initialize()
        {
            DateTime st = DateTime.Now;

            CountriesDataSet ds = new CountriesDataSet();

            // Set up the HRD countries file
            try
            {
                // Just copies the template countries file from the
                // installation directory to the logger application
                // directory if it isn't already there.
                if (!File.Exists(CountriesAppPath))
                {
                    // File.Copy without overwrite throws if the target exists, hence the check. An
                    // existing working copy is never replaced.
                    File.Copy(Utilities.InstallationPath + "\\" + CountriesFileName, CountriesAppPath);
                }
            }
            catch (Exception ex)
            {
                // Catch the exception which most likely means the file has already been created and
                // so the programme is already running, so we just continue
                Logger.Log("CountryListHrd.Initialize", string.Format("Unable to set up Countries from file {0} to file {1}", Utilities.InstallationPath + "\\" + CountriesFileName, CountriesAppPath), ex);
                // Setup continues after the warning. ReadXml below then throws if no working copy
                // exists.
                MessageBox.Show("Unable to set up Countries" + "\r\n\r\n" + ex.Message, "Unable to Set Up Countries", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            // Load the data
            ds.ReadXml(CountriesAppPath);
            dsCountries = ds;
        }

        /// <summary>
        /// Gets DXCC country for callsign
        /// </summary>
        /// <param name="callsign">Callsign of the other station</param>
        /// <param name="date">Date of ghe QSO</param>
        /// <param name="country">Out Name of country</param>
        /// <returns>DXCC number</returns>
        public override int GetDxccCountryByCallsign(string callsign, DateTime date, out string country)
        {
            // Initialise if required
            if (dsCountries == null)
            {
                this.Initialize();
            }

            // -1 with an empty country means no row matched.
            int dxcc = -1;
            country = string.Empty;
            string wy = string.Empty;

            // The callsign must be of the form prefix/N0CALLS/M/P/... etc
            // or N0CALL/P/M etc or n0call/prefix/x23/p (go figure!) so 2 passes of this
            // may be needed to get a match
            //
            // A typical prefixlist
            //    <PrefixList vc="A91|A4|A6|A71|A72|A92" />
            // has to be broken up or use a regex and check for a match from the calsign start i.e. ^A91

            foreach (CountriesDataSet.CountriesRow row in dsCountries.Countries)
            {
                // OK the call must be live on the date too
                if (row.StartDate <= date && row.EndDate >= date)
                {
                    // Only rows valid on the date, with both ends inclusive, get this far. Rows
                    // are tried in table order and the first matching prefix wins, so row order in
                    // the file decides between overlapping prefixes.
                    string strprefix = row.PrefixList;
                    // For A91|A4|A6 the entries are A91, A4 and A6. An empty entry, as from a
                    // trailing bar, becomes the pattern ^ and matches every callsign.
                    string[] prefixlist = strprefix.Split('|');

                    foreach (string prefix in prefixlist)
                    {
                        // Each entry is used as regular expression text anchored at the start, so
                        // characters such as . or [ keep their regex meaning. Matching is
                        // case-sensitive, and the callsign is not split first, so A45XYZ matches
                        // ^A4 but not ^A91.
                        Regex regex = new Regex("^" + prefix);

                        if (regex.IsMatch(callsign))
                        {
                            // A match, return the DXCC
                            dxcc = row.DXCC;
                            country = row.Country;
                            wy = "^" + prefix;
                            break;
                        }
                    }

                    // Have we got anything?
                    if (dxcc != -1)
                    {
                        // The break above only leaves the prefix loop; this one stops the row scan
                        // at the first hit.
                        break;
                    }
                }
            }

            return dxcc;
        }

        /// <summary>
        /// Gets DXCC country for DXCC number
        /// </summary>
        /// <param name="dxcc">DXCC number</param>
        /// <param name="country">Out Name of country</param>
        /// <returns>DXCC number</returns>
        public override int GetDxccCountryByNumber(int dxcc, out string country)
        {
            // Initialise if required
            if (dsCountries == null)
            {
                this.Initialize();
            }

            int rtndxcc = -1;
            country = string.Empty;

            // FindByDXCC is the typed DataSet's primary-key lookup, so at most one row exists per
            // DXCC number.
            CountriesDataSet.CountriesRow dxrow = dsCountries.Countries.FindByDXCC(dxcc);

            // Unknown numbers give -1 and an empty country. The name is returned as stored, with
            // no case normalisation.
            if (dxrow != null)
            {
                // This will catch the No Country
                country = dxrow.Country;
                rtndxcc = dxcc;
            }

            return rtndxcc;
        }

        /// <summary>
        /// Gets DXCC country continent
        /// </summary>
        /// <param name="dxcc">DXCC number</param>
        /// <param name="continent">Continent</param>
        /// <returns>Continent</returns>
        public override string GetDxccContinentByNumber(int dxcc, out string continent)
        {
            // Initialise if required
            if (dsCountries == null)
            {
                this.Initialize();
            }

            continent = string.Empty;
            CountriesDataSet.CountriesRow dxrow = dsCountries.Countries.FindByDXCC(dxcc);
            if (dxrow != null)
            {
                // This will catch the No Country
                continent = dxrow.Continent;
            }

            return continent;
        }

        /// <summary>
        /// Get the DXCC number for a given country name
        /// </summary>
        /// <param name="country">Country name required</param>
        /// <param name="date">Date of QSO</param>
        /// <returns>DXCC number</returns>
        public override int GetDxccCountryByName(string country, DateTime date)
        {
            // Initialise if required
            if (dsCountries == null)
            {
                this.Initialize();
            }

            int dxcc = AdifDxcc.UnknownDxcc;

            // The first row in table order wins if its name matches, ignoring case with the
            // invariant culture, and its inclusive date range covers the date. The No Country row
            // written by Serialize spans all dates, so its name maps to 0.
            foreach (CountriesDataSet.CountriesRow dxrow in dsCountries.Countries.Rows)
            {
                // This will catch the No Country
                if (country.Equals(dxrow.Country, StringComparison.InvariantCultureIgnoreCase) && date >= dxrow.StartDate && date <= dxrow.EndDate)
                {
                    dxcc = dxrow.DXCC;
                    break;
                }
            }

            return dxcc;
        }

        /// <summary>
        /// Serialize the current data back to the countries file
        /// </summary>
        public override void Serialize()
        {
            // Load in the MSFT format XML file
            XmlDocument xml = new XmlDocument();
            xml.Load(@"C:\Documents and Settings\Alex\My Documents\Visual Studio 2005\Projects\QuavaVan\QuavaVan\LogbookCountryDataEx.xml");
            if (xml.DocumentElement == null)
            {
                MessageBox.Show("Unable to open XML file");
                return;
            }

            // Set up a new Data set
            CountriesDataSet ds = new CountriesDataSet();

            // Move the KG4's and BY/AY's to the top now
            XmlElement hrdelement = xml.DocumentElement;
            // The first child element is taken as the items container, and items are moved and
            // read within it.
            XmlElement itemselement = (XmlElement)hrdelement.FirstChild;
            // Items with these DXCC numbers are moved to the front because the callsign scan takes
            // the first matching row. They are then tried before rows with overlapping prefixes.
            XmlNodeList kg4 = hrdelement.SelectNodes("/hamradiodeluxe/Countries001/item[@DXCC='291']");

            foreach (XmlElement element in kg4)
            {
                System.Diagnostics.Debug.WriteLine("Got " + element.GetAttribute("ARRLPrefix"));
                itemselement.RemoveChild(element);
                itemselement.InsertBefore(element, itemselement.FirstChild);
            }

            // This group is moved after the first one, so it ends up in front of it. Inserting
            // each item at the head also reverses the order within each group.
            XmlNodeList by = hrdelement.SelectNodes("/hamradiodeluxe/Countries001/item[@DXCC='223']");

            foreach (XmlElement element in by)
            {
                System.Diagnostics.Debug.WriteLine("Got " + element.GetAttribute("ARRLPrefix"));
                itemselement.RemoveChild(element);
                itemselement.InsertBefore(element, itemselement.FirstChild);
            }

            // Create a No Country row that will drop through everything
            ds.Countries.AddCountriesRow(NoCountry, 0, "ZQZ", DateTime.MinValue, DateTime.MaxValue, string.Empty);

            // Perform the conversion
            foreach (XmlElement element in itemselement.GetElementsByTagName("item"))
            {
                // Check for and reset the continent
                string continent = element.GetAttribute("Continent").ToUpper();
                string country = element.GetAttribute("Country");
                string dxcc = element.GetAttribute("DXCC");
                string prefixlist = element.GetAttribute("PrefixList");
                string startdate = element.GetAttribute("StartDate");
                string enddate = element.GetAttribute("EndDate");

                System.Diagnostics.Debug.Assert(element.Attributes.Count == 13);

                bool found = false;
                foreach (string cont in CountryList.continents)
                {
                    if (continent == cont)
                    {
                        found = true;
                        break;
                    }
                }

                // This check runs in debug builds only. In release, an unrecognised continent is
                // stored upper-cased as it stands.
                System.Diagnostics.Debug.Assert(found, "Continent not recognised '" + continent + "'");

                // Empty start or end dates become MinValue or MaxValue, leaving that side of the
                // range open. DateTime.Parse reads the non-empty ones with the current culture.
                ds.Countries.AddCountriesRow(country, int.Parse(dxcc), prefixlist, startdate.Length == 0 ? DateTime.MinValue : DateTime.Parse(startdate), enddate.Length == 0 ? DateTime.MaxValue : DateTime.Parse(enddate), continent);
            }

            ds.WriteXml(@"C:\Documents and Settings\Alex\My Documents\Visual Studio 2005\Projects\QuavaVan\QuavaVan\countries.xml");

            // Some testing stuff as we go along
            TestLookup("DRALEVEL");

            TestLookup("GM3ZOD/P");

            TestLookup("GW3/DRALEVEL/MM");

            TestLookup("KD6F");

            TestLookup("ZC5ZOD");

            TestLookup("4U1ITU");

            TestLookup("4U1UN");

            TestLookup("GB3BUX");
        }

        /// <summary>
        /// Gets the who dang set of countries
        /// </summary>
        /// <returns>DXCC entries</returns>
        public override CountryList.DxccEntry[] GetComboArray()
        {
            // Initialise if required
            if (comboArray == null)
            {
                // The sorted pick-list is built once and cached in a static field, and later calls
                // return the same array.
                if (dsCountries == null)
                {
                    this.Initialize();
                }

                // Lets create an alphabetical ordered array
                DataView dv = new DataView(dsCountries.Countries, null, "Country ASC", DataViewRowState.CurrentRows);

                // We must take the No Country row and stick it at the start
                // as a) it's no country b) it's entry makes the array 1 entry too long
                CountryList.DxccEntry[] entries = new CountryList.DxccEntry[dv.Count];
                // The array is sized to every row, with No Country placed first and then skipped
                // in the sorted view. That fills it exactly only if Rows[0] is the single DXCC 0
                // row, which the primary key and the row order Serialize writes provide.
                int e = 0;
                CountriesDataSet.CountriesRow countryrow = (CountriesDataSet.CountriesRow)dsCountries.Countries.Rows[0];   // The No Country entry
                entries[e++] = new CountryList.DxccEntry(countryrow.Country, countryrow.DXCC);

                foreach (DataRowView row in dv)
                {
                    countryrow = (CountriesDataSet.CountriesRow)row.Row;
                    if (countryrow.DXCC != 0)
                    {
                        // Only add if not "No Country"
                        entries[e++] = new CountryList.DxccEntry(countryrow.Country, countryrow.DXCC);
                    }
                }

                // Remember the result
                comboArray = entries;
            }

            // Return it
            return comboArray;
        }

        /// <summary>
        /// Gest the who dang set of countries
        /// </summary>
        /// <returns>Country names</returns>
        public override string[] GetComboArrayNewLogSheet()
        {
            // Initialise if required
            if (comboArrayNewLogSheet == null)
            {
                if (dsCountries == null)
                {
                    this.Initialize();
                }

                // Lets create an alphabetical ordered array
                DataView dv = new DataView(dsCountries.Countries, null, "Country ASC", DataViewRowState.CurrentRows);

                // We must take the No Country row and stick it at the start
                // as a) it's no country b) it's entry makes the array 1 entry too long
                string[] names = new string[dv.Count];
                // Same rule as GetComboArray: the names fill the array exactly only when Rows[0]
                // is the single DXCC 0 row.
                int e = 0;
                CountriesDataSet.CountriesRow countryrow = (CountriesDataSet.CountriesRow)dsCountries.Countries.Rows[0];   // The No Country entry
                names[e++] = countryrow.Country;

                foreach (DataRowView row in dv)
                {
                    countryrow = (CountriesDataSet.CountriesRow)row.Row;
                    if (countryrow.DXCC != 0)
                    {
                        // Only add if not "No Country"
                        names[e++] = countryrow.Country;
                    }
                }

                comboArrayNewLogSheet = names;
            }

            // Return it
            return comboArrayNewLogSheet;
        }
    }
}

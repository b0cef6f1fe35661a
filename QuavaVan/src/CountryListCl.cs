namespace QuavaVan
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Windows.Forms;
    using System.Xml;
    using AdifUtilities;

    /// <summary>
    /// Countries class for Cloudlog format countries files
    /// </summary>
    internal class CountryListCl : CountryList
    {
        private const string CountriesFileName = "cty.xml";
        /// <summary>
        /// These caches are static, so the path and both pick-lists are shared by every instance
        /// and built at most once per process. Edits to the file later on do not reach lists that
        /// are already built.
        /// </summary>
        private static string _countriesAppPath = null;
        private static CountryList.DxccEntry[] comboArray = null;
        private static string[] comboArrayNewLogSheet = null;
        /// <summary>
        /// clEntities doubles as the set-up flag, since the public methods call Initialize while it
        /// is null. It is assigned only after the file loads, so a failed load is tried again on
        /// the next call.
        /// </summary>
        private XmlDocument clData = null;
        private XmlElement clEntities = null;
        private XmlElement clExceptions = null;
        private XmlElement clPrefixes = null;
        private XmlElement clInvalid_Operations = null;
        private XmlElement clZone_Exceptions = null;

        /// <summary>
        /// Initialises a new instance of the CountryListCl class
        /// </summary>
        internal CountryListCl()
        {
        }

        /// <summary>
        /// Gets the application directory countries file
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
        /// Delete the file
        /// </summary>
        public override void DeleteCountriesFile()
        {
            // Just deletes the user countries file in the
            // logger application directory
            FileInfo info = new FileInfo(CountriesAppPath);

            if (info.Exists)
            {
                // FileInfo.Delete throws on a read-only file. The XOR clears the flag only because
                // the test above proved it was set; on a writable file it would set it instead.
                if ((info.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                {
                    // Toggle it to read/write so we can delete the file
                    info.Attributes ^= FileAttributes.ReadOnly;
                }

                info.Delete();
            }
        }

        /// <summary>
        /// Sets up the countries file
        /// </summary>
        internal override void Initialize()
        {
            DateTime st = DateTime.Now;

            // Set up the countries file
            try
            {
                // Just copies the template countries file from the
                // installation directory to the logger application
                // directory if it isn't already there.
                if (!File.Exists(CountriesAppPath))
                {
                    // File.Copy without overwrite throws if the target exists, hence the check
                    // first. An existing working copy, including one the user has replaced, is
                    // never overwritten.
                    File.Copy(Utilities.InstallationPath + "\\" + CountriesFileName, CountriesAppPath);
                }
            }
            catch (Exception ex)
            {
                // Catch the exception which most likely means the file has already been created and
                // so the programme is already running, so we just continue
                Logger.Log("CountryListCl.Initialize", string.Format("Unable to set up Countries from file {0} to file {1}", Utilities.InstallationPath + "\\" + CountriesFileName, CountriesAppPath), ex);
                // Setup carries on after the warning. If no working copy exists at all, the Load
                // below then throws out of Initialize.
                MessageBox.Show("Unable to set up Countries" + "\r\n\r\n" + ex.Message, "Unable to Set Up Countries", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            // Load the data from the (potentially) updated countries file
            this.clData = new XmlDocument();
            // This reads the user copy, not the installation template, so a replaced file in the
            // application directory takes effect.
            this.clData.Load(CountriesAppPath);

            // Each section is the first element of that name anywhere in the document. A missing
            // section leaves its field null, and a missing entities section makes the AppendChild
            // below throw.
            this.clEntities = (XmlElement)this.clData.DocumentElement.GetElementsByTagName("entities")[0];
            this.clExceptions = (XmlElement)this.clData.DocumentElement.GetElementsByTagName("exceptions")[0];
            this.clPrefixes = (XmlElement)this.clData.DocumentElement.GetElementsByTagName("prefixes")[0];
            this.clInvalid_Operations = (XmlElement)this.clData.DocumentElement.GetElementsByTagName("invalid_operations")[0];
            this.clZone_Exceptions = (XmlElement)this.clData.DocumentElement.GetElementsByTagName("zone_exceptions")[0];

            // Add "No Country" to the entities
            XmlElement xmlEntity = this.clData.CreateElement("entity");
            // The DXCC 0 entity exists only in memory, because Serialize writes nothing back. It
            // has no start or end element, so every date check treats it as valid on any date.
            XmlElement xmlAdif = this.clData.CreateElement("adif");
            XmlElement xmlName = this.clData.CreateElement("name");
            xmlAdif.InnerText = "0";
            xmlName.InnerText = NoCountry;
            xmlEntity.AppendChild(xmlAdif);
            xmlEntity.AppendChild(xmlName);
            this.clEntities.AppendChild(xmlEntity);
        }

        /// <summary>
        /// Find the required item
        /// </summary>
        /// <param name="rawCallsign">Callsign to find</param>
        /// <param name="qsoDate">Date of QSO to find</param>
        /// <param name="dxcc">DXCC number returned</param>
        /// <param name="country">Country returned</param>
        private void FindCallsign(string rawCallsign, DateTime qsoDate, out int dxcc, out string country)
        {
            // Normalise the callsign first and decompose it into the various components
            string baseCallsign = CountryList.Callsign.DecomposeCallsign(rawCallsign, out _, out _, out string callsignSuffix);

            // First do an exception lookup
            XmlElement clException = this.LookupException(baseCallsign, qsoDate);

            // An exception entry matches the whole base callsign and takes precedence over any
            // prefix match. A listed call therefore resolves to its own entity even where its
            // prefix points elsewhere.
            if (clException != null)
            {
                // We have found an exception, note the prefix is the DXCC No
                string dxccString = clException.SelectSingleNode("adif").InnerText;
                // int.Parse throws if the adif text is not a plain integer, and no fallback is
                // tried.
                dxcc = int.Parse(dxccString);
                country = CountryList.NormalizeCountryCase(this.GetDxccCountryByNumber(dxcc));
            }
            else
            {
                // Do a more general lookup
                XmlElement clPrefix = this.LookupCallsign(baseCallsign, qsoDate, callsignSuffix);

                // No matching prefix, or a prefix whose entity is not valid on the QSO date, gives
                // -1 and an empty country rather than an exception.
                if (clPrefix == null)
                {
                    dxcc = -1;
                    country = string.Empty;
                }
                else
                {
                    // Now find the corresponding entity
                    XmlElement clEntity = this.LookupEntity(clPrefix, qsoDate);

                    if (clEntity == null)
                    {
                        dxcc = -1;
                        country = string.Empty;
                    }
                    else
                    {
                        // Extract the country name
                        XmlElement xmlName = (XmlElement)clEntity.SelectSingleNode("name");
                        string countryName = xmlName.InnerText;

                        // Extract the dxcc number
                        XmlElement xmlDxcc = (XmlElement)clEntity.SelectSingleNode("adif");
                        string dxccStr = xmlDxcc.InnerText;

                        // Set up the reference parameters
                        dxcc = int.Parse(dxccStr);
                        country = CountryList.NormalizeCountryCase(countryName);
                    }
                }
            }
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
            if (this.clEntities == null)
            {
                this.Initialize();
            }

            this.FindCallsign(callsign, date, out int dxcc, out country);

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
            if (this.clEntities == null)
            {
                this.Initialize();
            }

            int rtndxcc;
            // 0 is answered without a lookup, matching the No Country entity added in Initialize.
            if (dxcc == 0)
            {
                country = NoCountry;
                rtndxcc = dxcc;
            }
            else
            {
                XmlElement clEntity = this.LookupEntity(dxcc);
                country = clEntity?.SelectSingleNode("name").InnerText;
                if (string.IsNullOrEmpty(country))
                {
                    country = string.Empty;
                    rtndxcc = -1;
                }
                else
                {
                    country = CountryList.NormalizeCountryCase(country);
                    rtndxcc = dxcc;
                }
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
            if (this.clEntities == null)
            {
                this.Initialize();
            }

            continent = string.Empty;

            // 0 and numbers with no entity both give an empty continent. The return value is
            // always the same string as the out parameter.
            if (dxcc == 0)
            {
                return continent;
            }

            XmlElement clEntity = this.LookupEntity(dxcc);
            if (clEntity == null)
            {
                return continent;
            }

            continent = clEntity.SelectSingleNode("cont").InnerText;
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
            if (this.clEntities == null)
            {
                this.Initialize();
            }

            // This is returned unchanged when no entity matches both the name and the date.
            int dxcc = AdifDxcc.UnknownDxcc;

            // The first entity in document order whose name and date range both fit wins. Start
            // and end are inclusive and a missing one leaves that side open, so No Country matches
            // on any date and gives 0.
            foreach (XmlElement clEntity in this.clEntities)
            {
                // Check for the country name
                if (clEntity.SelectSingleNode("name").InnerText.ToLower() == country.ToLower())
                {
                    // Now check the start and end dates
                    XmlElement clStart = (XmlElement)clEntity.SelectSingleNode("start");
                    XmlElement clEnd = (XmlElement)clEntity.SelectSingleNode("end");
                    DateTime startDate = clStart == null ? DateTime.MinValue : XmlConvert.ToDateTime(clStart.InnerText, XmlDateTimeSerializationMode.Utc);
                    DateTime endDate = clEnd == null ? DateTime.MaxValue : XmlConvert.ToDateTime(clEnd.InnerText, XmlDateTimeSerializationMode.Utc);
                    if (date >= startDate && date <= endDate)
                    {
                        // We have a match
                        dxcc = int.Parse(clEntity.SelectSingleNode("adif").InnerText);
                        break;
                    }
                }
            }

            return dxcc;
        }

        /// <summary>
        /// Serialize the current data back to the countries file
        /// </summary>
        public override void Serialize()
        {
            // Can't do that with XML
        }

        /// <summary>
        /// Gets the who dang set of countries
        /// </summary>
        /// <returns>DXCC entries</returns>
        public override CountryList.DxccEntry[] GetComboArray()
        {
            // Save recalculating
            if (comboArray == null)
            {
                // Initialise if required
                if (this.clEntities == null)
                {
                    // The list is built here only once. Later calls return the cached array, even
                    // from another instance.
                    this.Initialize();
                }

                // Use XPath to get all the names
                XmlNodeList names = this.clEntities.SelectNodes("entity/name");

                // Create the array in a list first
                List<CountryList.DxccEntry> entries = new List<CountryList.DxccEntry>(maxEntities);

                // Sorting happens after this loop and No Country is inserted only after that, so
                // it stays first whatever the sort does.
                foreach (XmlElement clEntity in this.clEntities)
                {
                    string name = clEntity.SelectSingleNode("name").InnerText;
                    int dxcc = int.Parse(clEntity.SelectSingleNode("adif").InnerText);
                    // List.Sort with no comparer relies on DxccEntry's own default comparison to
                    // set the order.
                    if (dxcc != 0)
                    {
                        entries.Add(new CountryList.DxccEntry(CountryList.NormalizeCountryCase(name), dxcc));
                    }
                }

                // Sort it
                entries.Sort();

                // Insert "No Country": it is first in the list
                entries.Insert(0, new CountryList.DxccEntry(NoCountry, 0));

                // Convert it to an array and remember for next time
                comboArray = entries.ToArray();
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
            // Save recalculating
            if (comboArrayNewLogSheet == null)
            {
                // Initialise if required
                if (this.clEntities == null)
                {
                    this.Initialize();
                }

                // Use XPath to get all the names
                XmlNodeList names = this.clEntities.SelectNodes("entity/name");

                // Create the array in a list first
                List<string> l = new List<string>(maxEntities);

                // Names come from the entity/name XPath, so an entity with no name element is left
                // out here. The list is then sorted with the current culture's string comparison.
                foreach (XmlElement name in names)
                {
                    if (name.InnerText != NoCountry)
                    {
                        l.Add(CountryList.NormalizeCountryCase(name.InnerText));
                    }
                }

                // Sort it
                l.Sort();

                // Insert "No Country" first
                l.Insert(0, NoCountry);

                // Convert it to an array and remember for next time
                comboArrayNewLogSheet = l.ToArray();
            }

            // Return it
            return comboArrayNewLogSheet;
        }

        /// <summary>
        /// Verify this class against the original countries HRD
        /// class
        /// </summary>
        private void Verify()
        {
            // Verify the number of entites is the same
            Dictionary<string, string> usedEntities = new Dictionary<string, string>();
            // Dictionary.Add throws on a repeated key, so this loop also fails if two entities
            // share an adif number.
            foreach (XmlElement entity in this.clEntities)
            {
                string adif = entity.SelectSingleNode("adif").InnerText;
                usedEntities.Add(adif, adif);
            }

            // These counts include the No Country entity added in Initialize, and ChildNodes
            // counts comment nodes as well as elements.
            int entities = this.clEntities.ChildNodes.Count;
            int exceptions = this.clExceptions.ChildNodes.Count;
            int prefixes = this.clPrefixes.ChildNodes.Count;
            int invalidOperations = this.clInvalid_Operations.ChildNodes.Count;
            int zoneExceptions = this.clZone_Exceptions.ChildNodes.Count;

            Debug.WriteLine(string.Format("entities {0}\r\nexceptions {1}\r\nprefixes {2}\r\ninvalid_operations {3}\r\nzone_exceptions {4}", entities.ToString(), exceptions.ToString(), prefixes.ToString(), invalidOperations.ToString(), zoneExceptions.ToString()));

            // Create the legacy byte array class for comparison
            CountryListHrd clHrd = new CountryListHrd();

            // 0 takes the early return in this class but a row lookup in the other, so it is
            // compared alongside the ordinary numbers.
            int[] countries = { 0, 1, 223, 291 };
            foreach (int dxcc in countries)
            {
                GetDxccContinentByNumber(dxcc, out string clContinent);
                clHrd.GetDxccContinentByNumber(dxcc, out string hrdContinent);
                // Debug.Assert only fires in debug builds.
                Debug.Assert(hrdContinent == clContinent);
            }
        }

        /// <summary>
        /// Lookup a callsign, if it ends in a /suffix that is a US state suffix or a Canada
        /// province suffix lookup on that suffix, otherwise lookup sucessive parts of callsign
        /// </summary>
        /// <param name="callsign">Callsign to look up</param>
        /// <param name="qsoDate">Date of QSO</param>
        /// <param name="callsignSuffix">/suffix of callsign</param>
        /// <returns>XMLElement for the entry</returns>
        private XmlElement LookupCallsign(string callsign, DateTime qsoDate, string callsignSuffix)
        {
            XmlElement xmlPrefix = null;

            // If callsign is a US or Canada callsign that ends in / and a state suffix or province suffix lookup the suffix first
            if (Callsign.IsUsaSuffix(callsignSuffix) || Callsign.IsCanadaSuffix(callsignSuffix))
            {
                // A US or Canada /suffix is tried before the callsign itself. Only if the suffix
                // finds nothing does the full callsign decide.
                xmlPrefix = this.LookupCallsign(callsignSuffix, qsoDate);
            }

            if (xmlPrefix == null)
            {
                xmlPrefix = this.LookupCallsign(callsign, qsoDate);
            }

            return xmlPrefix;
        }

        /// <summary>
        /// More general lookup, trys to chop characters off the end
        /// of the callsign until we run out of callsign to give us a match.
        /// This is because in the HRD files we can have /P calls mixed in
        /// with longer callsigns.
        /// </summary>
        /// <param name="callsign">Callsign to look up</param>
        /// <param name="qsoDate">Date of QSO</param>
        /// <returns>XML Element</returns>
        private XmlElement LookupCallsign(string callsign, DateTime qsoDate)
        {
            XmlElement clPrefix = null;
            // The XPath comparison is case-sensitive, so the callsign is upper-cased before
            // matching.
            callsign = callsign.ToUpper();
            // The longest prefix wins. For GM3ZOD the tries are GM3ZOD, GM3ZO, GM3Z, GM3, GM and
            // G, stopping at the first hit. An empty callsign returns null with no lookup.
            while (clPrefix == null && callsign.Length >= 1)
            {
                clPrefix = this.LookupPrefix(callsign, qsoDate);
                callsign = callsign.Substring(0, callsign.Length - 1);
            }

            return clPrefix;
        }

        /// <summary>
        /// Perform an exact lookup on the prefix
        /// </summary>
        /// <param name="callsignPrefix">Callsign to look up</param>
        /// <param name="qsoDate">Date of QSO</param>
        /// <returns>XML Element</returns>
        private XmlElement LookupPrefix(string callsignPrefix, DateTime qsoDate)
        {
            XmlElement clPrefix = null;
            // This is an exact match on the call element. Several prefix records may share a call
            // with different date ranges.
            string xpath = string.Format("prefix[call = \"{0}\"]", callsignPrefix);

            XmlNodeList clPrefixes = this.clPrefixes.SelectNodes(xpath);

            foreach (XmlElement clPrefixRaw in clPrefixes)
            {
                DateTime startDate = DateTime.MinValue;
                DateTime endDate = DateTime.MaxValue;
                XmlElement clStart = (XmlElement)clPrefixRaw.SelectSingleNode("start");
                XmlElement clEnd = (XmlElement)clPrefixRaw.SelectSingleNode("end");

                if (clStart != null)
                {
                    startDate = XmlConvert.ToDateTime(clStart.InnerText, XmlDateTimeSerializationMode.Utc);
                }

                if (clEnd != null)
                {
                    endDate = XmlConvert.ToDateTime(clEnd.InnerText, XmlDateTimeSerializationMode.Utc);
                }

                // Start and end are inclusive, and a missing one leaves that side open. The first
                // record in document order that covers the date wins.
                if (qsoDate >= startDate && qsoDate <= endDate)
                {
                    // We have found our entity
                    clPrefix = clPrefixRaw;
                    break;
                }
            }

            return clPrefix;
        }

        /// <summary>
        /// Lookup an entity for a callsign
        /// </summary>
        /// <param name="clPrefix">Prefix Element from a previous lookup</param>
        /// <param name="qsoDate">Date of QSO</param>
        /// <returns>XML Element</returns>
        private XmlElement LookupEntity(XmlElement clPrefix, DateTime qsoDate)
        {
            XmlElement clEntity;

            // Find which entity our calls belong to
            XmlElement xmlAdif = (XmlElement)clPrefix.SelectSingleNode("adif");
            string adif = xmlAdif.InnerText;

            // The first entity with the prefix's adif number is used, and its own date range can
            // still reject the QSO below.
            clEntity = (XmlElement)this.clEntities.SelectSingleNode($"entity[adif = \"{adif}\"]");

            DateTime startDate = DateTime.MinValue;
            DateTime endDate = DateTime.MaxValue;
            XmlElement clStart = (XmlElement)clEntity.SelectSingleNode("start");
            XmlElement clEnd = (XmlElement)clEntity.SelectSingleNode("end");

            if (clStart != null)
            {
                startDate = XmlConvert.ToDateTime(clStart.InnerText, XmlDateTimeSerializationMode.Utc);
            }

            if (clEnd != null)
            {
                endDate = XmlConvert.ToDateTime(clEnd.InnerText, XmlDateTimeSerializationMode.Utc);
            }

            // We have found our entity
            if (qsoDate >= startDate && qsoDate <= endDate)
            {
            }
            else
            {
                // An entity outside its dates gives null, which FindCallsign reports as -1 with an
                // empty country.
                clEntity = null;
            }

            return clEntity;
        }

        /// <summary>
        /// Lookup an entity for a given DXCC number
        /// This assumes the entry is there as it's a straight go from one file to the
        /// other, no messing
        /// </summary>
        /// <param name="dxcc">DXCC to look up</param>
        /// <returns>XML Element</returns>
        private XmlElement LookupEntity(int dxcc)
        {
            // This returns the first entity in document order with this number, or null when none
            // exists.
            XmlElement clEntity = (XmlElement)this.clEntities.SelectSingleNode($"entity[adif = \"{dxcc}\"]");
            if (clEntity == null)
            {
                return null;
            }

            DateTime startDate = DateTime.MinValue;
            DateTime endDate = DateTime.MaxValue;
            XmlElement clStart = (XmlElement)clEntity.SelectSingleNode("start");
            XmlElement clEnd = (XmlElement)clEntity.SelectSingleNode("end");

            if (clStart != null)
            {
                startDate = XmlConvert.ToDateTime(clStart.InnerText, XmlDateTimeSerializationMode.Utc);
            }

            if (clEnd != null)
            {
                endDate = XmlConvert.ToDateTime(clEnd.InnerText, XmlDateTimeSerializationMode.Utc);
            }

            return clEntity;
        }

        /// <summary>
        /// Perform a lookup on a call exception
        /// </summary>
        /// <param name="call">Callsign to look up</param>
        /// <param name="qsoDate">Date of QSO</param>
        /// <returns>XML Element</returns>
        private XmlElement LookupException(string call, DateTime qsoDate)
        {
            XmlElement clException = null;
            // Unlike the prefix lookup, the call is not upper-cased here, so it must match the
            // exception's call text exactly as passed in.
            string xpath = $"exception[call = \"{call}\"]";

            XmlNodeList clExceptions = this.clExceptions.SelectNodes(xpath);

            foreach (XmlElement clExceptionRaw in clExceptions)
            {
                DateTime startDate = DateTime.MinValue;
                DateTime endDate = DateTime.MaxValue;
                XmlElement clStart = (XmlElement)clExceptionRaw.SelectSingleNode("start");
                XmlElement clEnd = (XmlElement)clExceptionRaw.SelectSingleNode("end");

                if (clStart != null)
                {
                    startDate = XmlConvert.ToDateTime(clStart.InnerText, XmlDateTimeSerializationMode.Utc);
                }

                if (clEnd != null)
                {
                    endDate = XmlConvert.ToDateTime(clEnd.InnerText, XmlDateTimeSerializationMode.Utc);
                }

                // This uses the same inclusive, open-ended date rule as LookupPrefix, and the
                // first covering record wins.
                if (qsoDate >= startDate && qsoDate <= endDate)
                {
                    // We have found our entity
                    clException = clExceptionRaw;
                    break;
                }
            }

            return clException;
        }
    }
}

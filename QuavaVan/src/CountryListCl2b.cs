/*
 * Loads a country table from an XML file into three in-memory dictionaries and answers DXCC
 * questions by callsign, number, name and continent. Initialize first refreshes the per-user copy
 * from the installation copy when that copy is missing or the installation file carries a later
 * date, and then parses entities, exceptions and prefixes. Each public lookup calls Initialize
 * lazily while the entity dictionary is empty. A callsign is matched first against exact-call
 * exceptions, then by ever shorter prefixes, and the prefix's entity must also be valid on the
 * contact date. Serialize is a separate step that prunes a larger source file into the compact
 * form that AddToDictionaries reads.
 */
namespace QuavaVan
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Text;
    using System.Windows.Forms;
    using System.Xml;

    internal class CountryListCl2b : CountryList
    {
        /// <summary>
        /// Static, so all instances share the path. It is built on the first read of
        /// CountriesAppPath.
        /// </summary>
        private static string? _countriesAppPath = null;
        private const string CountriesFileName = "country.xml";
        /// <summary>
        /// Static caches for the combo lists, built once from the entities of whichever instance
        /// asks first and not cleared anywhere in this class.
        /// </summary>
        private static DxccEntry[]? comboArray = null;
        private static string[]? comboArrayNewLogSheet = null;
        /// <summary>
        /// Keyed by ADIF number. After loading it also holds the fictitious entry 0, which has the
        /// NoCountry name.
        /// </summary>
        private readonly Dictionary<int, ClEntity> _entities = new(maxEntities);
        /// <summary>
        /// The outer key is the full callsign. The inner key is the call followed by its start and
        /// end in yyyyMMddHHmmss form, so the SortedList orders one call's records by start and
        /// then end. For example, call X with the default open range gives
        /// X0001010100000099991231235959.
        /// </summary>
        private readonly Dictionary<string, SortedList<string, ClException>> _exceptionCalls = new(maxExceptionCalls);
        /// <summary>
        /// Same layout as _exceptionCalls, but the outer key is a prefix string that LookupPrefix
        /// matches against shortened callsigns.
        /// </summary>
        private readonly Dictionary<string, SortedList<string, ClPrefix>> _prefixCalls = new(maxPrefixCalls);

        internal CountryListCl2b() : base()
        {
        }

        public override string CountriesAppPath
        {
            get
            {
                // The path is computed once and reused on later reads.
                if (_countriesAppPath == null)
                {
                    _countriesAppPath = Utilities.ProductNameAppPath + "\\" + CountriesFileName;
                }
                return _countriesAppPath;
            }
        }

        public string CountriesInstallPath
        {
            get
            {
                // Not cached: the path is rebuilt on every read.
                return Utilities.InstallationPath + "\\" + CountriesFileName;
            }
        }

        /// <summary>
        /// Sentinel default for ClubLogDateFromFile's parameter. Passing this exact text makes that
        /// method use CountriesAppPath instead.
        /// </summary>
        private const string appPath = "<appPath>";

        /// <summary>
        /// Parses the per-user file into the three dictionaries. It returns at once if entities are
        /// already loaded, which keeps Dictionary.Add from throwing on a second load, for example
        /// on the fixed key 0.
        /// </summary>
        private void AddToDictionaries()
        {
            if (_entities.Count > 0)
            {
                string msg = string.Format("{0}: _entities.Count = {1}", nameof(CountryListCl2b) + "." + nameof(AddToDictionaries), _entities.Count);
                System.Diagnostics.Debug.WriteLine(msg);
                return;
            }
            XmlDocument xmlDocument = new();
            // Only the file read is locked. Parsing works on the in-memory document after the lock
            // is released.
            lock (CountryFileLock)
            {
                xmlDocument.Load(CountriesAppPath);
            }
            // Each section is the first element with that tag name. If a section is missing, the
            // indexer yields null and the foreach over it throws, and this method does not catch
            // that.
            XmlElement xmlEntitesEl = (XmlElement)xmlDocument.DocumentElement.GetElementsByTagName("entities")[0];
            XmlElement xmlExceptionsEl = (XmlElement)xmlDocument.DocumentElement.GetElementsByTagName("exceptions")[0];
            XmlElement xmlPrefixesEl = (XmlElement)xmlDocument.DocumentElement.GetElementsByTagName("prefixes")[0];

            foreach (XmlElement xmlEntityEl in xmlEntitesEl)
            {
                ClEntity clEntity = new();
                foreach (XmlElement clEntityChildEl in xmlEntityEl.ChildNodes)
                {
                    // A failed conversion or an unknown child name discards the whole entity
                    // record and logs it. The remaining records still load.
                    try
                    {
                        switch (clEntityChildEl.Name)
                        {
                            case "adif":
                                clEntity.ClAdif = XmlConvert.ToInt32(clEntityChildEl.InnerText);
                                break;

                            case "name":
                                clEntity.ClName = clEntityChildEl.InnerText;
                                break;

                            case "prefix":
                                clEntity.ClPrefix = clEntityChildEl.InnerText;
                                break;

                            case "deleted":
                                clEntity.ClDeleted = XmlConvert.ToBoolean(clEntityChildEl.InnerText);
                                break;

                            case "cqz":
                                clEntity.ClCqz = XmlConvert.ToInt32(clEntityChildEl.InnerText);
                                break;

                            case "cont":
                                clEntity.ClCont = clEntityChildEl.InnerText;
                                break;

                            case "long":
                                clEntity.ClLong = clEntityChildEl.InnerText;
                                break;

                            case "lat":
                                clEntity.ClLat = clEntityChildEl.InnerText;
                                break;

                            case "start":
                                // Dates are read as UTC, so they compare directly with the contact
                                // dates passed to the lookups.
                                clEntity.ClStart = XmlConvert.ToDateTime(clEntityChildEl.InnerText, XmlDateTimeSerializationMode.Utc);
                                break;

                            case "end":
                                clEntity.ClEnd = XmlConvert.ToDateTime(clEntityChildEl.InnerText, XmlDateTimeSerializationMode.Utc);
                                break;

                            case "whitelist":
                                clEntity.ClWhitelist = XmlConvert.ToBoolean(clEntityChildEl.InnerText);
                                break;

                            case "whitelist_start":
                                clEntity.ClWhitelistStart = XmlConvert.ToDateTime(clEntityChildEl.InnerText, XmlDateTimeSerializationMode.Utc);
                                break;

                            case "whitelist_end":
                                clEntity.ClWhitelistEnd = XmlConvert.ToDateTime(clEntityChildEl.InnerText, XmlDateTimeSerializationMode.Utc);
                                break;

                            default:
                                // An unknown tag is routed into the catch below, which drops the
                                // record rather than ignoring the single field.
                                throw new ArgumentException(nameof(CountryListCl2b) + "." + nameof(AddToDictionaries) + ": Unexpected entity child element " + clEntityChildEl.Name + "=" + clEntityChildEl.InnerXml);
                        }
                    }
                    catch (Exception ex)
                    {
                        clEntity = null;
                        Logger.Log2("Exception processing entities element " + xmlEntityEl.OuterXml, ex);
                        break; // Just throw away the whole thing
                    }
                }
                if (clEntity != null)
                {
                    // An entity with no adif child keeps the default key -1. Dictionary.Add throws
                    // on a repeated ADIF number, and that exception is not caught here.
                    _entities.Add(clEntity.ClAdif, clEntity);
                }
            }
            // Added after the file entities, with default open dates, so that a prefix with ADIF
            // 0, such as the maritime-mobile one, resolves to NoCountry. If the file itself
            // contains ADIF 0, this Add throws.
            _entities.Add(0, new ClEntity() { ClAdif = 0, ClName = NoCountry }); // Add fictitious none entity

            foreach (XmlElement xmlExceptionEl in xmlExceptionsEl)
            {
                ClException clException = new();
                foreach (XmlElement clExceptionChildEl in xmlExceptionEl.ChildNodes)
                {
                    try
                    {
                        switch (clExceptionChildEl.Name)
                        {
                            case "call":
                                clException.ClCall = clExceptionChildEl.InnerText;
                                break;

                            case "entity":
                                clException.ClEntity = clExceptionChildEl.InnerText;
                                break;

                            case "adif":
                                clException.ClAdif = XmlConvert.ToInt32(clExceptionChildEl.InnerText);
                                break;

                            case "cqz":
                                clException.ClCqz = XmlConvert.ToInt32(clExceptionChildEl.InnerText);
                                break;

                            case "cont":
                                clException.ClCont = clExceptionChildEl.InnerText;
                                break;

                            case "long":
                                clException.ClLong = clExceptionChildEl.InnerText;
                                break;

                            case "lat":
                                clException.ClLat = clExceptionChildEl.InnerText;
                                break;

                            case "start":
                                clException.ClStart = XmlConvert.ToDateTime(clExceptionChildEl.InnerText, XmlDateTimeSerializationMode.Utc);
                                break;

                            case "end":
                                clException.ClEnd = XmlConvert.ToDateTime(clExceptionChildEl.InnerText, XmlDateTimeSerializationMode.Utc);
                                break;

                            default:
                                throw new ArgumentException(nameof(CountryListCl2b) + "." + nameof(AddToDictionaries) + ": Unexpected exception child element " + clExceptionChildEl.Name + "=" + clExceptionChildEl.InnerXml);
                        }
                    }
                    catch (Exception ex)
                    {
                        clException = null;
                        Logger.Log2("Exception processing exceptions element " + xmlExceptionEl.OuterXml, ex);
                        break; // Just throw away the whole thing
                    }
                }
                if (clException != null)
                {
                    // Two records for one call differ in their key only by their dates, so records
                    // for the same dates count as duplicates.
                    string key = string.Format("{0}{1:yyyyMMddHHmmss}{2:yyyyMMddHHmmss}", clException.ClCall, clException.ClStart, clException.ClEnd);
                    if (_exceptionCalls.ContainsKey(clException.ClCall))
                    {
                        // For a duplicate, the first record read is kept and the later one is
                        // dropped. Only Development builds stop on the assert.
                        if (_exceptionCalls[clException.ClCall].ContainsKey(key))
                        {
                            // Duplicated element
                            string msg = "Duplicated exception. Call=" + clException.ClCall + ", key=" + key;
                            System.Diagnostics.Debug.WriteLine(msg);
                            if (Utilities.Development)
                            {
                                Debug.Assert(false, msg);
                            }
                        }
                        else
                        {
                            // Adds another dated record under an existing call. LookupException
                            // then scans all of them in key order.
                            _exceptionCalls[clException.ClCall].Add(key, clException);
                        }
                    }
                    else
                    {
                        _exceptionCalls.Add(clException.ClCall, new SortedList<string, ClException>(maxExceptionPerCall) { { key, clException } });
                    }
                }
            }

            foreach (XmlElement xmlPrefixEl in xmlPrefixesEl)
            {
                ClPrefix clPrefix = new();
                foreach (XmlElement clPrefixChildEl in xmlPrefixEl.ChildNodes)
                {
                    try
                    {
                        switch (clPrefixChildEl.Name)
                        {
                            case "call":
                                clPrefix.ClCall = clPrefixChildEl.InnerText;
                                break;

                            case "entity":
                                clPrefix.ClEntity = clPrefixChildEl.InnerText;
                                break;

                            case "adif":
                                clPrefix.ClAdif = XmlConvert.ToInt32(clPrefixChildEl.InnerText);
                                break;

                            case "cqz":
                                clPrefix.ClCqz = XmlConvert.ToInt32(clPrefixChildEl.InnerText);
                                break;

                            case "cont":
                                clPrefix.ClCont = clPrefixChildEl.InnerText;
                                break;

                            case "long":
                                clPrefix.ClLong = clPrefixChildEl.InnerText;
                                break;

                            case "lat":
                                clPrefix.ClLat = clPrefixChildEl.InnerText;
                                break;

                            case "start":
                                clPrefix.ClStart = XmlConvert.ToDateTime(clPrefixChildEl.InnerText, XmlDateTimeSerializationMode.Utc);
                                break;

                            case "end":
                                clPrefix.ClEnd = XmlConvert.ToDateTime(clPrefixChildEl.InnerText, XmlDateTimeSerializationMode.Utc);
                                break;

                            default:
                                throw new ArgumentException(nameof(CountryListCl2b) + "." + nameof(AddToDictionaries) + ": Unexpected prefix child element " + clPrefixChildEl.Name + "=" + clPrefixChildEl.InnerXml);
                        }
                    }
                    catch (Exception ex)
                    {
                        clPrefix = null;
                        Logger.Log2("Exception processing prefixes element " + xmlPrefixEl.OuterXml, ex);
                        break; // Just throw away the whole thing
                    }
                }
                if (clPrefix != null)
                {
                    string key = string.Format("{0}{1:yyyyMMddHHmmss}{2:yyyyMMddHHmmss}", clPrefix.ClCall, clPrefix.ClStart, clPrefix.ClEnd);
                    if (_prefixCalls.ContainsKey(clPrefix.ClCall))
                    {
                        // Unlike exceptions, prefixes are not checked for duplicates.
                        // SortedList.Add throws ArgumentException on a repeated key, and that
                        // aborts the load.
                        _prefixCalls[clPrefix.ClCall].Add(key, clPrefix);  // There should never be duplicates
                    }
                    else
                    {
                        _prefixCalls.Add(clPrefix.ClCall, new SortedList<string, ClPrefix>(maxPrefixPerCall) { { key, clPrefix } });
                    }
                }
            }

            xmlExceptionsEl = null;
            xmlEntitesEl = null;
            xmlPrefixesEl = null;
        }

        /// <summary>
        /// Applies downloaded file content. The bytes go to a temp file beside the target before
        /// the lock is taken, so only the copy runs under the lock. The temp file is deleted
        /// afterwards.
        /// </summary>
        internal void UpdateCountryFile(byte[] data, DateTime serverDate, DateTime appDate)
        {
            string tempPath = Path.ChangeExtension(CountriesAppPath, ".xml.tmp");
            File.WriteAllBytes(tempPath, data);
            lock (CountryFileLock)
            {
                Logger.Log(nameof(CountryListCl2b) + "." + nameof(UpdateCountryFile), $"Updating country.xml: New version downloaded: server {serverDate:yyyy/MM/dd}, application {appDate:yyy/MM/dd}");
                // Runs under the same lock that AddToDictionaries and the parameterless
                // UpdateCountryFile use around their reads of this file.
                Utilities.SafeCopyFile(tempPath, CountriesAppPath);
            }
            File.Delete(tempPath);
        }

        /// <summary>
        /// Returns the date part of the first double-quoted value near the start of a file, read as
        /// a UTC XML date. A missing file gives DateTime.MinValue and a log entry.
        /// </summary>
        internal static DateTime ClubLogDateFromFile(string filePath = appPath)
        {
            if (filePath == appPath)
            {
                // A temporary instance is created only to read the path, which is cached
                // statically anyway.
                filePath = new CountryListCl2b().CountriesAppPath;
            }
            DateTime retv;
            if (System.IO.File.Exists(filePath))
            {
                // Only the first maxExceptionPerCall bytes are read, so the dated value must sit
                // within that opening span.
                byte[] bytes = new byte[CountryList.maxExceptionPerCall];
                using (FileStream fileStream = new(filePath, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read))
                {
                    fileStream.Read(bytes, 0, bytes.Length);
                }
                string str = System.Text.Encoding.ASCII.GetString(bytes, 0, bytes.Length);
                // fields[1] is the text between the first and second double quote. If the buffer
                // has no quote, indexing throws IndexOutOfRangeException, and if the text is not
                // an XML date, XmlConvert throws FormatException. Neither is caught here.
                string[] fields = str.Split(new char[] { '"' });
                string rawDate = fields[1];
                retv = System.Xml.XmlConvert.ToDateTime(rawDate, System.Xml.XmlDateTimeSerializationMode.Utc).Date;
            }
            else
            {
                retv = DateTime.MinValue;
                Logger.Log(nameof(CountryListCl2b) + "." + nameof(ClubLogDateFromFile), "File does not exist: " + filePath);
            }
            return retv;
        }

        internal override void Initialize()
        {
            // The refresh must run before parsing so that AddToDictionaries reads the newest
            // available copy.
            UpdateCountryFile();
            AddToDictionaries();
        }

        /// <summary>
        /// Copies the installation file over the per-user file when the user copy is missing or
        /// older. Dates are compared by day only, so two files dated the same day never trigger a
        /// copy. Because a missing installation file gives MinValue, it never counts as newer.
        /// </summary>
        internal bool UpdateCountryFile()
        {
            bool appDataChanged = false;
            try
            {
                bool countriesAppFileNeedsUpdating = false;
                // The lock covers both date reads and the copy, so a download update cannot
                // replace the file between the check and the copy.
                lock (CountryFileLock)
                {
                    if (File.Exists(CountriesAppPath))
                    {
                        DateTime installDate = ClubLogDateFromFile(CountriesInstallPath);
                        DateTime appDataDate = ClubLogDateFromFile(CountriesAppPath);
                        if (installDate > appDataDate)
                        {
                            countriesAppFileNeedsUpdating = true;
                            Logger.Log(nameof(CountryListCl2b) + "." + nameof(UpdateCountryFile), string.Format("Updating country.xml: installDate: {0:yyyy/MM/dd}, appDataDate: {1:yyyy/MM/dd}", installDate, appDataDate));
                        }
                    }
                    else
                    {
                        countriesAppFileNeedsUpdating = true;
                        Logger.Log(nameof(CountryListCl2b) + "." + nameof(UpdateCountryFile), "Updating country.xml: AppData copy does not exist");
                    }
                    if (countriesAppFileNeedsUpdating)
                    {
                        Utilities.SafeCopyFile(CountriesInstallPath, CountriesAppPath);
                        Logger.Log(nameof(CountryListCl2b) + "." + nameof(UpdateCountryFile), "Copied " + CountriesInstallPath + " to " + CountriesAppPath);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure is logged and shown to the user, and the method then returns
                // normally. Initialize goes on to parse whatever file is present.
                Logger.Log(nameof(CountryListCl2b) + "." + nameof(UpdateCountryFile), "Exception copying from " + Utilities.InstallationPath + "\\" + CountriesFileName + " to " + CountriesAppPath + ": " + ex.Message, ex);
                MessageBox.Show("Unable to set up Countries\r\n\r\n" + ex.Message, "Unable to Set Up Countries", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            return appDataChanged;
        }

        /// <summary>
        /// Resolves a callsign for a date to an ADIF number and a normalized country name, or -1
        /// and an empty name when nothing matches. The callsign returned by DecomposeCallsign is
        /// used for the lookup, and its suffix can redirect the prefix search.
        /// </summary>
        private void FindCallsign(string rawCallsign, DateTime qsoDate, out int dxcc, out string country)
        {
            string suffix;
            string callsign = Callsign.DecomposeCallsign(rawCallsign, out _, out _, out suffix);
            // Exceptions take priority over prefixes. The match uses the exact callsign with the
            // dictionary's default, case-sensitive comparer.
            ClException clException = LookupException(callsign, qsoDate);
            if (clException != null)
            {
                dxcc = clException.ClAdif;
                // The name comes from the number lookup, so an exception with ADIF -1 yields -1
                // and an empty name, and ADIF 0 yields NoCountry.
                country = NormalizeCountryCase(GetDxccCountryByNumber(dxcc));
            }
            else
            {
                ClPrefix clPrefix = LookupCallsign(callsign, qsoDate, suffix);
                if (clPrefix == null)
                {
                    dxcc = -1;
                    country = string.Empty;
                }
                else
                {
                    // The prefix being valid on the date is not enough: its entity must also be
                    // valid. For example, a prefix whose entity ended before the contact date
                    // gives -1.
                    ClEntity clEntity = LookupEntity(clPrefix, qsoDate);
                    if (clEntity == null)
                    {
                        dxcc = -1;
                        country = string.Empty;
                    }
                    else
                    {
                        dxcc = clEntity.ClAdif;
                        country = NormalizeCountryCase(clEntity.ClName);
                    }
                }
            }
        }

        public override int GetDxccCountryByCallsign(string callsign, DateTime date, out string country)
        {
            // Lazy load. The check is on the entity count, so a file that yields no entities would
            // still contain entry 0 after one load and would not be reloaded.
            if (_entities.Count == 0)
            {
                Initialize();
            }
            FindCallsign(callsign, date, out int dxcc, out country);
            return dxcc;
        }

        /// <summary>
        /// Maps a number to a name without checking any dates, so deleted or ended entities still
        /// return their name.
        /// </summary>
        public override int GetDxccCountryByNumber(int dxcc, out string country)
        {
            if (_entities.Count == 0)
            {
                Initialize();
            }
            int retv;
            if (dxcc == -1)
            {   // Unknown
                country = string.Empty;
                retv = dxcc;
            }
            else if (dxcc == 0)
            {
                // None
                country = NoCountry;
                retv = dxcc;
            }
            else
            {
                // A number that is not in the table, or has no name, gives -1 and an empty name.
                ClEntity clEntity = LookupEntity(dxcc);
                country = clEntity?.ClName;
                if (string.IsNullOrEmpty(country))
                {
                    country = string.Empty;
                    retv = -1;
                }
                else
                {
                    retv = dxcc;
                }
                // Applied to the empty string as well, when the number is not found.
                country = NormalizeCountryCase(country);
            }
            return retv;
        }

        /// <summary>
        /// Gives the continent both as the out value and as the return value. ADIF 0, an unknown
        /// number and a missing cont element all give an empty string.
        /// </summary>
        public override string GetDxccContinentByNumber(int dxcc, out string continent)
        {
            if (_entities.Count == 0)
            {
                Initialize();
            }
            continent = string.Empty;
            if (dxcc == 0)
            {
                // None
            }
            else
            {
                ClEntity clEntity = LookupEntity(dxcc);
                if (clEntity != null)
                {
                    continent = clEntity.ClCont;
                }
            }
            return continent;
        }

        /// <summary>
        /// Finds the first entity, in dictionary enumeration order, whose name matches
        /// case-insensitively via ToLower and whose date range covers the date. Otherwise it
        /// returns AdifDxcc.UnknownDxcc. Asking for NoCountry returns 0, and a null country throws.
        /// </summary>
        public override int GetDxccCountryByName(string country, DateTime date)
        {
            if (_entities.Count == 0)
            {
                Initialize();
            }
            int val = AdifDxcc.UnknownDxcc;
            foreach (ClEntity e in _entities.Values)
            {
                if (e.ClName.ToLower() == country.ToLower())
                {
                    DateTime startDate = e.ClStart;
                    DateTime endDate = e.ClEnd;
                    if (date >= startDate && date <= endDate)
                    {
                        val = e.ClAdif;
                        break;
                    }
                }
            }
            return val;
        }

        /// <summary>
        /// Removes every node in a list. The nodes are copied into an array first because lists
        /// from GetElementsByTagName are live: removing while indexing the list would shift it and
        /// skip nodes.
        /// </summary>
        private static void DeleteXmlNodeList(XmlNodeList nodeList)
        {
            XmlNode[] xmlNodes = new XmlNode[nodeList.Count];
            for (int nodeIndex = 0; nodeIndex < nodeList.Count; nodeIndex++)
            {
                xmlNodes[nodeIndex] = nodeList[nodeIndex];
            }
            for (int nodeIndex = 0; nodeIndex < xmlNodes.Length; nodeIndex++)
            {
                xmlNodes[nodeIndex].ParentNode.RemoveChild(xmlNodes[nodeIndex]);
            }
        }

        /// <summary>
        /// Builds the compact file from a larger source file at fixed paths. It drops two sections
        /// and unneeded child elements and attributes, then writes ASCII without indentation or
        /// newlines. Debug asserts check that the counts fit the dictionary capacities used at load
        /// time.
        /// </summary>
        public override void Serialize()
        {
            try
            {
                string inputPath = "D:\\user\\source\\repos\\projects\\QuavaVan\\QuavaVan\\cty.xml";
                string outputPath = "D:\\user\\source\\repos\\projects\\QuavaVan\\QuavaVan\\country.xml";
                XmlWriterSettings settings = new()
                {
                    NewLineOnAttributes = false,
                    Indent = false,
                    OmitXmlDeclaration = false,
                    NewLineHandling = NewLineHandling.Replace,
                    NewLineChars = string.Empty,
                    Encoding = Encoding.ASCII
                };
                XmlElement xmlEntitesEl = null;
                XmlElement xmlExceptionsEl = null;
                XmlElement xmlPrefixesEl = null;
                XmlElement xmlInvalidEl = null;
                XmlElement xmlZoneEl = null;
                XmlDocument xdoc = new()
                {
                    PreserveWhitespace = false
                };
                xdoc.Load(inputPath);
                xmlEntitesEl = (XmlElement)xdoc.DocumentElement.GetElementsByTagName("entities")[0];
                xmlExceptionsEl = (XmlElement)xdoc.DocumentElement.GetElementsByTagName("exceptions")[0];
                xmlPrefixesEl = (XmlElement)xdoc.DocumentElement.GetElementsByTagName("prefixes")[0];
                xmlInvalidEl = (XmlElement)xdoc.DocumentElement.GetElementsByTagName("invalid_operations")[0];
                xmlZoneEl = (XmlElement)xdoc.DocumentElement.GetElementsByTagName("zone_exceptions")[0];
                // RemoveChild throws if either section is missing, and the catch at the end of
                // this method handles that.
                _ = xdoc.DocumentElement.RemoveChild(xmlInvalidEl);
                _ = xdoc.DocumentElement.RemoveChild(xmlZoneEl);

                // Delete subelements not needed
                string[] needless = new string[] { "cqz", "long", "lat", "whitelist", "whitelist_start", "whitelist_end" };

                foreach (string s in needless)
                {
                    // Called on the document element, so it strips these tags from entities,
                    // exceptions and prefixes alike. The matching ClEntity and ClException
                    // properties then keep their defaults on load.
                    DeleteXmlNodeList(xdoc.DocumentElement.GetElementsByTagName(s));
                }

                // Remove duplicated exception
                string call = "N0CALL";
                XmlNodeList xmlNodeList;
                // XPath selects exception elements whose call child has exactly this text.
                xmlNodeList = xmlExceptionsEl.SelectNodes("exception[call='" + call + "']");
                if (xmlNodeList.Count >= 2)
                {
                    XmlElement node0 = xmlNodeList[0] as XmlElement;
                    xmlNodeList = null;
                    if (node0.GetAttribute("start") == node0.GetAttribute("start") && node0.GetAttribute("end") == node0.GetAttribute("end"))
                    {
                        // Removes the first match and keeps the later ones.
                        _ = node0.ParentNode.RemoveChild(node0);
                    }
                    else
                    {
                        Debug.Assert(false, "Confused about " + call);
                    }
                }

                // Change INVALID entities to dxcc -1
                xmlNodeList = xmlExceptionsEl.SelectNodes("exception[entity='INVALID']");
                XmlElement[] xmlElements = new XmlElement[xmlNodeList.Count];
                for (int i = 0; i < xmlNodeList.Count; i++)
                {
                    xmlElements[i] = xmlNodeList[i] as XmlElement;
                }
                xmlNodeList = null;
                for (int i = 0; i < xmlElements.Length; i++)
                {
                    XmlElement xmlElement = xmlElements[i].SelectSingleNode("adif") as XmlElement;
                    xmlElement.InnerText = "-1";
                }

                // Remove entity and cont sub-elements from prefixes and exceptions
                string[] removeSubElements = new string[] { "entity", "cont" };
                foreach (string s in removeSubElements)
                {
                    // After this step, ClEntity and ClCont on loaded prefixes and exceptions stay
                    // empty. Continents are read only from entities.
                    DeleteXmlNodeList(xmlPrefixesEl.GetElementsByTagName(s));
                    DeleteXmlNodeList(xmlExceptionsEl.GetElementsByTagName(s));
                }

                // Remove record numbers from prefixes and exceptions
                foreach (XmlElement xmlEl in xmlExceptionsEl.ChildNodes)
                {
                    // Casts each child to XmlElement, so a non-element child such as a comment
                    // would make this loop throw.
                    xmlEl.RemoveAttribute("record");
                }

                foreach (XmlElement xmlEl in xmlPrefixesEl.ChildNodes)
                {
                    xmlEl.RemoveAttribute("record");
                }

                // Remove XML namespaces
                xdoc.DocumentElement.RemoveAttribute("xmlns:xsi");
                xdoc.DocumentElement.RemoveAttribute("xsi:noNamespaceSchemaLocation");

                XmlProcessingInstruction xmLpi = xdoc.CreateProcessingInstruction("xml", "version='1.0' encoding='US-ASCII'");
                _ = xdoc.InsertBefore(xmLpi, xdoc.DocumentElement);

                // When XmlWriter wraps a TextWriter, the Encoding in the settings is not used. The
                // ASCII StreamWriter decides the bytes that are written.
                using (FileStream fs = new(outputPath, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.None))
                {
                    using (StreamWriter sw = new(fs, Encoding.ASCII))
                    {
                        using (XmlWriter writer = XmlWriter.Create(sw, settings))
                        {
                            xdoc.WriteContentTo(writer);
                        }
                    }
                }
                int entities = xmlEntitesEl.ChildNodes.Count;
                int exceptions = xmlExceptionsEl.ChildNodes.Count;
                int prefixes = xmlPrefixesEl.ChildNodes.Count;
                System.Diagnostics.Debug.WriteLine($"entities {entities}\r\nexceptions {exceptions}\r\nprefixes {prefixes}");
                // Debug.Assert is active only in debug builds, so release builds print the counts
                // without checking them.
                Debug.Assert(entities < maxEntities, "maxEntities is too small");
                Debug.Assert(exceptions < maxExceptionCalls, "maxExceptionCalls is too small");
                Debug.Assert(prefixes < maxPrefixCalls, "maxPrefixCalls is too small");
            }
            catch (System.Exception ex)
            {
                // Any failure is shown and logged. An output file that was already created is left
                // as far as it was written.
                MessageBox.Show("Exception creating compact XML: " + ex.Message);
                Logger.Log2(ex);
            }
        }

        /// <summary>
        /// The list is cached statically on first use. Entity 0 is left out of the sort, and a new
        /// NoCountry entry is placed at index 0. Ordering comes from DxccEntry's own comparison.
        /// </summary>
        public override DxccEntry[] GetComboArray()
        {
            if (comboArray == null)
            {
                if (_entities.Count == 0)
                {
                    Initialize();
                }
                List<DxccEntry> ceList = new(maxEntities);
                DxccEntry noneEntry = null;
                foreach (ClEntity e in _entities.Values)
                {
                    string name = e.ClName;
                    int dxcc = e.ClAdif;
                    DxccEntry dxccEntry = new(NormalizeCountryCase(name), dxcc);
                    if (dxcc == 0)
                    {
                        noneEntry = dxccEntry;
                    }
                    else
                    {
                        ceList.Add(dxccEntry);
                    }
                }

                ceList.Sort();
                // Index 0 always holds the none entry, whatever the sort produced.
                ceList.Insert(0, new DxccEntry(NoCountry, 0));
                comboArray = ceList.ToArray();
            }
            return comboArray;
        }

        /// <summary>
        /// Same build as GetComboArray but with names only. Here the loaded entry 0's normalized
        /// name is inserted at index 0, after a default string sort of the other names.
        /// </summary>
        public override string[] GetComboArrayNewLogSheet()
        {
            if (comboArrayNewLogSheet == null)
            {
                if (_entities.Count == 0)
                {
                    Initialize();
                }
                List<string> ceList = new(maxEntities);
                string noneEntry = null;
                foreach (ClEntity e in _entities.Values)
                {
                    string name = NormalizeCountryCase(e.ClName);
                    int dxcc = e.ClAdif;
                    if (dxcc == 0)
                    {
                        noneEntry = name;
                    }
                    else
                    {
                        ceList.Add(name);
                    }
                }

                ceList.Sort();
                // Entry 0 always exists once the dictionaries are loaded, so noneEntry is set by
                // the time it is inserted.
                ceList.Insert(0, noneEntry);
                comboArrayNewLogSheet = ceList.ToArray();
            }
            return comboArrayNewLogSheet;
        }

        /// <summary>
        /// Looks at the suffix before the call. A USA or Canada suffix is itself searched as a
        /// prefix, and a maritime-mobile suffix returns a fictitious prefix with ADIF 0 and open
        /// dates, which resolves to NoCountry. If the suffix search finds nothing, the base
        /// callsign is searched.
        /// </summary>
        private ClPrefix LookupCallsign(string callsign, DateTime qsoDate, string callsignSuffix)
        {
            ClPrefix retv = null;
            if (Callsign.IsUsaSuffix(callsignSuffix) || Callsign.IsCanadaSuffix(callsignSuffix))
            {
                retv = LookupCallsign(callsignSuffix, qsoDate);
            }
            else if (Callsign.IsMaritimeMobileSuffix(callsignSuffix))
            {
                retv = new ClPrefix() { ClAdif = 0 };   // None DXCC (no country)
            }
            if (retv == null)
            {
                retv = LookupCallsign(callsign, qsoDate);
            }
            return retv;
        }

        /// <summary>
        /// Longest-prefix match. The call is upper-cased and tried at full length, then with one
        /// character fewer each time, until a prefix valid on the date is found or none is left.
        /// For example, ABCD tries ABCD, ABC, AB and A. An empty callsign returns null without any
        /// lookup.
        /// </summary>
        private ClPrefix LookupCallsign(string callsign, DateTime qsoDate)
        {
            ClPrefix retv = null;
            // The lookup sits in the loop's iterator. Each step looks up the current string and
            // then shortens it, and the condition stops the loop once a result is set.
            for (string callsignPrefix = callsign.ToUpper(); retv == null && callsignPrefix.Length >= 1; retv = LookupPrefix(callsignPrefix, qsoDate), callsignPrefix = callsignPrefix.Substring(0, callsignPrefix.Length - 1))
            {
                // do nothing
            }
            return retv;
        }

        /// <summary>
        /// Returns the first record in key order whose inclusive start–end range contains the date.
        /// Since keys sort by start, the earliest-starting valid record wins. Times are compared in
        /// full, not by day.
        /// </summary>
        private ClPrefix LookupPrefix(string callsignPrefix, DateTime qsoDate)
        {
            ClPrefix retv = null;
            if (_prefixCalls.TryGetValue(callsignPrefix, out SortedList<string, ClPrefix> sl))
            {
                foreach (ClPrefix v in sl.Values)
                {
                    DateTime startDate = v.ClStart;
                    DateTime endDate = v.ClEnd;
                    if (qsoDate >= startDate && qsoDate <= endDate)
                    {
                        retv = v;
                        break;
                    }
                }
            }
            return retv;
        }

        /// <summary>
        /// Returns null when the prefix's ADIF is not loaded or the date falls outside the entity's
        /// range. Entry 0 has open dates, so it always passes.
        /// </summary>
        private ClEntity LookupEntity(ClPrefix clPrefix, DateTime qsoDate)
        {
            ClEntity clEntity;
            if (_entities.TryGetValue(clPrefix.ClAdif, out clEntity))
            {
                DateTime startDate = clEntity.ClStart;
                DateTime endDate = clEntity.ClEnd;
                if (qsoDate < startDate || qsoDate > endDate)
                {
                    clEntity = null;
                }
            }
            return clEntity;
        }

        private ClEntity LookupEntity(int dxcc)
        {
            // Returns null for an unknown number, because TryGetValue leaves the out value at its
            // default.
            _entities.TryGetValue(dxcc, out ClEntity clEntity);
            return clEntity;
        }

        /// <summary>
        /// Same rule as LookupPrefix, but only for the exact callsign, with no shortening.
        /// </summary>
        private ClException LookupException(string call, DateTime qsoDate)
        {
            ClException clException = null;
            if (_exceptionCalls.TryGetValue(call, out SortedList<string, ClException> sl))
            {
                foreach (ClException x in sl.Values)
                {
                    DateTime startDate = DateTime.MinValue;
                    DateTime endDate = DateTime.MaxValue;
                    startDate = x.ClStart;
                    endDate = x.ClEnd;
                    if (qsoDate >= startDate && qsoDate <= endDate)
                    {
                        clException = x;
                        break;
                    }
                }
            }
            return clException;
        }

        /// <summary>
        /// Fields not present in the file keep these defaults: ADIF -1, empty text and an open date
        /// range from MinValue to MaxValue. Only ClAdif, ClName, ClCont and the dates are read by
        /// the lookups in this class.
        /// </summary>
        public class ClEntity
        {
            public int ClAdif { get; set; } = -1;

            public string ClName { get; set; } = string.Empty;

            public string ClPrefix { get; set; } = string.Empty;

            public bool ClDeleted { get; set; } = false;

            public int ClCqz { get; set; } = -1;

            public string ClCont { get; set; } = string.Empty;

            public string ClLong { get; set; } = string.Empty;

            public string ClLat { get; set; } = string.Empty;

            public DateTime ClStart { get; set; } = DateTime.MinValue;

            public DateTime ClEnd { get; set; } = DateTime.MaxValue;

            public bool ClWhitelist { get; set; } = false;

            public DateTime ClWhitelistStart { get; set; } = DateTime.MinValue;

            public DateTime ClWhitelistEnd { get; set; } = DateTime.MaxValue;
        }

        /// <summary>
        /// One dated record for a single callsign. The default dates make a record with no start or
        /// end valid for every date.
        /// </summary>
        public class ClException
        {
            public string ClCall { get; set; } = string.Empty;

            public string ClEntity { get; set; } = string.Empty;

            public int ClAdif { get; set; } = -1;   // Adif number: 0 if none DXCC, -1 if none (INVALID)

            public int ClCqz { get; set; } = -1;

            public string ClCont { get; set; } = string.Empty;

            public string ClLong { get; set; } = string.Empty;

            public string ClLat { get; set; } = string.Empty;

            public DateTime ClStart { get; set; } = DateTime.MinValue;

            public DateTime ClEnd { get; set; } = DateTime.MaxValue;
        }

        /// <summary>
        /// Adds no members. It has the same fields as an exception record, so prefix records are
        /// read by the same parsing and date-range rules.
        /// </summary>
        public class ClPrefix : ClException
        {
        }
    }
}

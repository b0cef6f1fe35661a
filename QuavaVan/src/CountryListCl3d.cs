/*
 * Loads a table of DXCC entities, call-sign exceptions and prefixes into three in-memory
 * dictionaries and answers lookups by callsign, ADIF number, name and continent. The table comes
 * either from an XML file, whose entities, exceptions and prefixes containers are parsed by
 * AddToDictionariesFromXml, or from a compact binary file read one record at a time through native
 * loader functions in MapiLib.DLL. Serialize is the only path from XML to binary: it parses,
 * writes length-prefixed records, deletes the copy at CountriesAppPath and empties the
 * dictionaries. Every public lookup checks whether _entities is empty and, if so, calls
 * Initialize, which copies the installed binary file when needed and loads it. A callsign lookup
 * tries exact-call exceptions first, then progressively shorter prefixes, then the entity for the
 * matched ADIF number, each filtered by the QSO date.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using System.Xml;

namespace QuavaVan
{
    /// <summary>
    /// Owns the three dictionaries declared at the end of the class. AddToDictionariesFromXml or
    /// DeSerialize fills them, and Serialize empties them, so an empty _entities is the signal used
    /// throughout to reload.
    /// </summary>
    class CountryListCl3d : CountryList
    {
        internal CountryListCl3d()
        {
        }

        /// <summary>
        /// Built once from Utilities.ProductNameAppPath plus the fixed file name and cached in a
        /// static field, so all instances share one path. DeSerialize reads the file there;
        /// DeleteCountriesFile and Serialize remove it.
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
        /// Removes only the copy at CountriesAppPath and leaves the installed file alone, so the
        /// next DeSerialize copies the installed file back.
        /// </summary>
        public override void DeleteCountriesFile()
        {
            var file = new FileInfo(CountriesAppPath);

            if (file.Exists)
            {
                // FileInfo.Delete fails on a read-only file, so the flag is cleared first;
                // subtracting the flag is correct only because the test just proved the bit is
                // set.
                if ((file.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                {
                    file.Attributes -= FileAttributes.ReadOnly;
                }
                file.Delete();
            }
        }

        /// <summary>
        /// Rebuilds all three dictionaries from the three XML container elements. Each child of a
        /// container becomes one object whose properties are chosen by child-element name. A child
        /// with an unknown name, or a value XmlConvert cannot parse, discards that whole object and
        /// logs its XML, and parsing moves on to the next sibling.
        /// </summary>
        private void AddToDictionariesFromXml(XmlElement clEntities,
                                              XmlElement clExceptions,
                                              XmlElement clPrefixes)
        {
            // Clearing first makes each call a full replace rather than a merge, so a second call
            // does not meet duplicate keys left by the first.
            _entities.Clear();
            _exceptionCalls.Clear();
            _prefixCalls.Clear();

            // Entities
            foreach (XmlElement xmlClEntity in clEntities)
            {
                // Properties missing from the XML keep their defaults; with ClStart at MinValue
                // and ClEnd at MaxValue, an undated entity counts as valid for any QSO date.
                ClEntity clEntity = new ClEntity();

                foreach (XmlElement xmlChild in xmlClEntity.ChildNodes)
                {
                    try
                    {
                        switch (xmlChild.Name)
                        {
                            case "adif":
                            {
                                clEntity.ClAdif = XmlConvert.ToInt32(xmlChild.InnerText);
                                break;
                            }
                            case "name":
                            {
                                clEntity.ClName = xmlChild.InnerText;
                                break;
                            }
                            case "prefix":
                            {
                                clEntity.ClPrefix = xmlChild.InnerText;
                                break;
                            }
                            case "deleted":
                            {
                                clEntity.ClDeleted = XmlConvert.ToBoolean(xmlChild.InnerText);
                                break;
                            }
                            case "cqz":
                            {
                                clEntity.ClCqz = XmlConvert.ToInt32(xmlChild.InnerText);
                                break;
                            }
                            case "cont":
                            {
                                clEntity.ClCont = xmlChild.InnerText;
                                break;
                            }
                            case "long":
                            {
                                clEntity.ClLong = XmlConvert.ToSingle(xmlChild.InnerText);
                                break;
                            }
                            case "lat":
                            {
                                clEntity.ClLat = XmlConvert.ToSingle(xmlChild.InnerText);
                                break;
                            }
                            case "start":
                            {
                                // Parsed in UTC mode. DateTime comparisons in the lookup methods
                                // use ticks and ignore Kind, so a qsoDate given in local time is
                                // compared as if it were UTC.
                                clEntity.ClStart = XmlConvert.ToDateTime(xmlChild.InnerText,
                                                                          XmlDateTimeSerializationMode.Utc);
                                break;
                            }
                            case "end":
                            {
                                clEntity.ClEnd = XmlConvert.ToDateTime(xmlChild.InnerText,
                                                                        XmlDateTimeSerializationMode.Utc);
                                break;
                            }
                            case "whitelist":
                            {
                                clEntity.ClWhitelist = XmlConvert.ToBoolean(xmlChild.InnerText);
                                break;
                            }
                            case "whitelist_start":
                            {
                                clEntity.ClWhitelistStart = XmlConvert.ToDateTime(xmlChild.InnerText,
                                                                        XmlDateTimeSerializationMode.Utc);
                                break;
                            }
                            case "whitelist_end":
                            {
                                clEntity.ClWhitelistEnd = XmlConvert.ToDateTime(xmlChild.InnerText,
                                                                        XmlDateTimeSerializationMode.Utc);
                                break;
                            }
                            default:
                                // Thrown only to reach the catch below, so an unexpected element
                                // name drops the whole entity instead of being ignored.
                                throw new ArgumentException("CountryListCl3d.AddToDictionaries: " +
                                                            "Unexpected entity child element " +
                                                            xmlChild.Name + "=" + xmlChild.InnerXml);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Setting null marks the entity as rejected for the check after the loop,
                        // and break stops reading its remaining children.
                        clEntity = null;
                        Logger.Log2("Exception processing entities element " + xmlClEntity.OuterXml,
                                    ex);
                        break;
                    }
                }
                if (!(clEntity is null))
                {
                    // Keyed by adif. This Add sits outside the try, so a repeated adif throws and
                    // ends the whole load. Two entities that both lack an adif element share the
                    // key -1 and also throw.
                    _entities.Add(clEntity.ClAdif, clEntity);
                }
            }
            // Adds the entity with adif 0 and no date limits, which callsign lookups reach for
            // maritime mobile suffixes. It is added after the loop, so the XML itself must not
            // contain adif 0, or this Add throws.
            _entities.Add(0, new ClEntity { ClAdif = 0, ClName = NoCountry, ClPrefix = "ZQZ" });

            // Exceptions
            foreach (XmlElement xmlClException in clExceptions)
            {
                // Exceptions use the same parse-and-discard pattern as entities, over their own
                // set of child names.
                ClException clException = new ClException();

                foreach (XmlElement xmlChild in xmlClException.ChildNodes)
                {
                    try
                    {
                        switch (xmlChild.Name)
                        {
                            case "call":
                            {
                                clException.ClCall = xmlChild.InnerText;
                                break;
                            }
                            case "entity":
                            {
                                clException.ClEntity = xmlChild.InnerText;
                                break;
                            }
                            case "adif":
                            {
                                clException.ClAdif = XmlConvert.ToInt32(xmlChild.InnerText);
                                break;
                            }
                            case "cqz":
                            {
                                clException.ClCqz = XmlConvert.ToInt32(xmlChild.InnerText);
                                break;
                            }
                            case "cont":
                            {
                                clException.ClCont = xmlChild.InnerText;
                                break;
                            }
                            case "long":
                            {
                                clException.ClLong = XmlConvert.ToSingle(xmlChild.InnerText);
                                break;
                            }
                            case "lat":
                            {
                                clException.ClLat = XmlConvert.ToSingle(xmlChild.InnerText);
                                break;
                            }
                            case "start":
                            {
                                clException.ClStart = XmlConvert.ToDateTime(xmlChild.InnerText,
                                                                             XmlDateTimeSerializationMode.Utc);
                                break;
                            }
                            case "end":
                            {
                                clException.ClEnd = XmlConvert.ToDateTime(xmlChild.InnerText,
                                                                           XmlDateTimeSerializationMode.Utc);
                                break;
                            }
                            default:
                                throw new ArgumentException("CountryListCl3d.AddToDictionaries: " +
                                                            "Unexpected exception child element " +
                                                            xmlChild.Name + "=" + xmlChild.InnerXml);
                        }
                    }
                    catch (Exception ex)
                    {
                        clException = null;
                        Logger.Log2("Exception processing exceptions element " + xmlClException.OuterXml,
                                    ex);
                        break;
                    }
                }
                if (!(clException is null))
                {
                    // A record whose entity text is exactly INVALID is parsed but never stored, so
                    // no lookup can return it.
                    if (clException.ClEntity is "INVALID")
                    {
                        // skip it
                    }
                    else
                    {
                        // Exceptions are grouped by call. The inner SortedList is keyed by
                        // PrimaryKey, which is the call followed by the start and end dates, so
                        // one call's entries sort by start date and then end date. Two records
                        // with the same call and the same dates throw from Add, outside the try.
                        string pkException = clException.PrimaryKey;

                        if (_exceptionCalls.ContainsKey(clException.ClCall))
                        {
                            _exceptionCalls[clException.ClCall].Add(pkException, clException);
                        }
                        else // call sign not found in dictionary
                        {
                            // Capacity 1 covers a call with a single exception; the list grows if
                            // more records for that call arrive.
                            var list = new SortedList<string, ClException>(1) { { pkException, clException } };
                            _exceptionCalls.Add(clException.ClCall, list);
                        }
                    }
                }
            }

            // Prefixes
            foreach (XmlElement xmlClPrefix in clPrefixes)
            {
                // Prefixes share the exception fields and parsing rules; only the log text
                // differs.
                ClPrefix clPrefix = new ClPrefix();

                foreach (XmlElement xmlChild in xmlClPrefix.ChildNodes)
                {
                    try
                    {
                        switch (xmlChild.Name)
                        {
                            case "call":
                            {
                                clPrefix.ClCall = xmlChild.InnerText;
                                break;
                            }
                            case "entity":
                            {
                                clPrefix.ClEntity = xmlChild.InnerText;
                                break;
                            }
                            case "adif":
                            {
                                clPrefix.ClAdif = XmlConvert.ToInt32(xmlChild.InnerText);
                                break;
                            }
                            case "cqz":
                            {
                                clPrefix.ClCqz = XmlConvert.ToInt32(xmlChild.InnerText);
                                break;
                            }
                            case "cont":
                            {
                                clPrefix.ClCont = xmlChild.InnerText;
                                break;
                            }
                            case "long":
                            {
                                clPrefix.ClLong = XmlConvert.ToSingle(xmlChild.InnerText);
                                break;
                            }
                            case "lat":
                            {
                                clPrefix.ClLat = XmlConvert.ToSingle(xmlChild.InnerText);
                                break;
                            }
                            case "start":
                            {
                                clPrefix.ClStart = XmlConvert.ToDateTime(xmlChild.InnerText,
                                                                          XmlDateTimeSerializationMode.Utc);
                                break;
                            }
                            case "end":
                            {
                                clPrefix.ClEnd = XmlConvert.ToDateTime(xmlChild.InnerText,
                                                                        XmlDateTimeSerializationMode.Utc);
                                break;
                            }
                            default:
                                throw new ArgumentException("CountryListCl3d.AddToDictionaries: " +
                                                            "Unexpected prefix child element " +
                                                            xmlChild.Name + "=" + xmlChild.InnerXml);
                        }
                    }
                    catch (Exception ex)
                    {
                        clPrefix = null;
                        Logger.Log2("Exception processing prefixes element " + xmlClPrefix.OuterXml,
                                    ex);
                        break;
                    }
                }
                if (!(clPrefix is null))
                {
                    if (clPrefix.ClEntity is "INVALID")
                    {
                        // skip it
                    }
                    else
                    {
                        // Grouped the same way as exceptions, but the outer key is a prefix string
                        // that LookupPrefix matches against progressively shortened callsigns.
                        string pkPrefix = clPrefix.PrimaryKey;

                        if (_prefixCalls.ContainsKey(clPrefix.ClCall))
                        {
                            _prefixCalls[clPrefix.ClCall].Add(pkPrefix, clPrefix);
                        }
                        else // call sign not found in dictionary
                        {
                            var list = new SortedList<string, ClPrefix>(1) { { pkPrefix, clPrefix } };
                            _prefixCalls.Add(clPrefix.ClCall, list);
                        }
                    }
                }
            }
            clExceptions = clEntities = clPrefixes = null;
        }

        /// <summary>
        /// Loads from the binary file, not the XML. Each lookup method calls it lazily when
        /// _entities is empty.
        /// </summary>
        internal override void Initialize()
        {
            DeSerialize();
        }

        /// <summary>
        /// Resolves a callsign to an ADIF number and a country name in three stages. Any stage that
        /// finds nothing ends the search with -1 and an empty string. If an exception for the
        /// decomposed call covers qsoDate, its adif wins outright and the prefix table is never
        /// consulted.
        /// </summary>
        private void FindCallsign(string rawCallsign, DateTime qsoDate,
                                  out int dxcc, out string country)
        {
            // The exception stage uses the decomposed callsign as an exact key. The suffix steers
            // the prefix stage for US, Canadian and maritime mobile calls.
            string callsign = Callsign.DecomposeCallsign(rawCallsign, out string prefix,
                                                         out string bareCallsign,
                                                         out string callSuffix);

            ClException clException = LookupException(callsign, qsoDate);

            if (!(clException is null))
            {
                dxcc = clException.ClAdif;
                // The name comes from a lookup by number rather than from the exception's own
                // entity text, and it is case-normalized like the other paths.
                country = NormalizeCountryCase(GetDxccCountryByNumber(dxcc));
                return;
            }

            ClPrefix clPrefix = LookupCallsign(callsign, qsoDate, callSuffix);

            if (clPrefix == null)
            {
                dxcc = -1;
                country = String.Empty;
                return;
            }

            // A prefix match is not enough: the entity for its adif must also exist and be valid
            // on qsoDate, otherwise the result is -1. A maritime mobile suffix carries adif 0,
            // which resolves to the undated entity added for number 0.
            ClEntity clEntity = LookupEntity(clPrefix, qsoDate);

            if (clEntity == null)
            {
                dxcc = -1;
                country = String.Empty;
                return;
            }

            string countryName = clEntity.ClName;
            int dxccCountry    = clEntity.ClAdif;
            country = NormalizeCountryCase(countryName);
            dxcc = dxccCountry;
        }

        /// <summary>
        /// Returns the ADIF number, or -1 when the callsign is unresolved; the normalized country
        /// name comes back through the out parameter.
        /// </summary>
        public override int GetDxccCountryByCallsign(string callsign, DateTime date, out string country)
        {
            if (_entities.Count == 0)
            {
                Initialize();
            }
            int dxcc;

            FindCallsign(callsign, date, out dxcc, out country);

            return dxcc;
        }

        /// <summary>
        /// Number 0 returns NoCountry at once, without a lookup. No date filtering is done here,
        /// unlike the callsign path.
        /// </summary>
        public override int GetDxccCountryByNumber(int dxcc, out string country)
        {
            if (_entities.Count == 0)
            {
                Initialize();
            }

            int result;

            if (dxcc == 0)
            {
                country = NoCountry;

                result = dxcc;
            }
            else
            {
                // An unknown number gives -1 and an empty country.
                ClEntity clEntity = LookupEntity(dxcc);

                // A missing entity and a null or empty name both become an empty string before
                // normalizing, so NormalizeCountryCase never gets null from this method.
                country = clEntity?.ClName;

                if (String.IsNullOrEmpty(country))
                {
                    country = String.Empty;
                }

                country = NormalizeCountryCase(country);
                // A known number is returned unchanged, so the result only tells a known number
                // (the input) from an unknown one (-1).
                result = (clEntity is null) ? -1 : dxcc;
            }
            return result;
        }

        /// <summary>
        /// The return value and the out parameter carry the same continent text. Number 0 and
        /// unknown numbers give an empty string, and no date check is made.
        /// </summary>
        public override string GetDxccContinentByNumber(int dxcc, out string continent)
        {
            if (_entities.Count == 0)
            {
                Initialize();
            }

            continent = String.Empty;

            if (dxcc == 0)
            {
            }
            else
            {
                _entities.TryGetValue(dxcc, out ClEntity clEntity);

                if (clEntity is null) { }
                else
                {
                    continent = clEntity.ClCont;
                }
            }
            return continent;
        }

        /// <summary>
        /// Scans every entity and compares lower-cased names, so "canada" matches "Canada". The
        /// first entity whose name matches and whose inclusive start-end range contains date wins.
        /// Order follows the Dictionary, so when two entries of one name both cover date, either
        /// may be returned. With no match, the result is AdifDxcc.UnknownDxcc.
        /// </summary>
        public override int GetDxccCountryByName(string country, DateTime date)
        {
            if (_entities.Count == 0)
            {
                Initialize();
            }

            int dxcc = AdifDxcc.UnknownDxcc;

            foreach (ClEntity clEntity in _entities.Values)
            {
                if (clEntity.ClName.ToLower() == country.ToLower())
                {
                    var start = clEntity.ClStart;
                    var end   = clEntity.ClEnd;

                    if (date >= start && date <= end)
                    {
                        dxcc = clEntity.ClAdif;
                        break;
                    }
                }
            }
            return dxcc;
        }

        /// <summary>
        /// Builds one length-prefixed record. Byte 0 holds the total length, byte 1 the record type
        /// and byte 2 the field count. Each field follows as a length byte that counts itself, then
        /// its ASCII bytes. For fields {"QA"} with type Exception, the bytes are 0,2,1,3,'Q','A',
        /// and byte 0 is then set to 6.
        /// </summary>
        private byte[] CreateRecord(RecordTypeExport recordType, string[] fields)
        {
            var record = new List<byte>(maxExceptionPerCall);

            // length will go in first byte later
            record.Add(0);

            record.Add((byte)recordType);

            // Lengths are single bytes. A field of 255 or more bytes would wrap its length byte,
            // but any such record already exceeds 255 bytes and is rejected below.
            record.Add((byte)fields.Length);

            foreach (string item in fields)
            {
                byte[] bytes = Encoding.ASCII.GetBytes(item);

                record.Add((byte)(bytes.Length + 1)); // +1 for field length byte
                record.AddRange(bytes);
            }
            // Byte 0 can hold at most 255, so a longer record is refused rather than written with
            // a truncated length.
            if (record.Count > 255)
            {
                throw new ApplicationException(string.Format("CreateRecord: " +
                                                              "Record too long: {0} bytes",
                                                              record.Count));
            }
            // set length byte at top of record
            record[0] = (byte)record.Count;

            return record.ToArray();
        }

        /// <summary>
        /// Same layout for fields that are already binary. The header's two 8-byte
        /// DateTime.ToBinary values give 3 + 2 × 9 = 21 bytes. An entity with both dates and a
        /// whitelist start uses 57 bytes of fixed overhead, leaving 198 for its name, prefix and
        /// continent text combined.
        /// </summary>
        private byte[] CreateRecord(RecordTypeExport recordType, byte[][] fields)
        {
            var record = new List<byte>(maxExceptionPerCall);

            // length will go in first byte later
            record.Add(0);

            record.Add((byte)recordType);

            record.Add((byte)fields.Length);

            foreach (byte[] bytes in fields)
            {
                record.Add((byte)(bytes.Length + 1)); // +1 for field length byte
                record.AddRange(bytes);
            }
            if (record.Count > 255)
            {
                throw new ApplicationException(string.Format("CreateRecord: " +
                                                        "Record too long: {0} bytes", record.Count));
            }
            // set length byte at top of record
            record[0] = (byte)record.Count;

            return record.ToArray();
        }

        /// <summary>
        /// Regenerates the binary file from the XML. It parses into the dictionaries and backs up
        /// any non-empty existing binary. It then writes the header, all entities, all exceptions
        /// grouped by call, all prefixes grouped by prefix, and a footer. Finally it deletes the
        /// copy at CountriesAppPath and clears the dictionaries. The grouping matters because
        /// DeSerialize rebuilds each call's list only from one contiguous run of records with that
        /// call.
        /// </summary>
        public override void Serialize()
        {
            // Set up paths under project folder for source files we want to edit in Visual Studio
            string fullPath = "D:\\dralevel\\source\\repos\\projects\\QuavaVan\\QuavaVan";

            // The files share one base name: the XML input takes the .xml extension, the output
            // keeps the fixed .bin name, and the backup becomes the .old.bin name beside it.
            string xmlFile = Path.ChangeExtension(fullPath + "\\" + CountriesFileName, ".xml");
            string clBinFile = fullPath + "\\" + CountriesFileName;
            string backupFile = Path.ChangeExtension(clBinFile, ".old.bin");

            var xmlDocument = new XmlDocument();

            xmlDocument.Load(xmlFile);

            // GetElementsByTagName searches all descendants and [0] takes the first match; when no
            // element matches, the indexer yields null.
            var clEntities   = (XmlElement)xmlDocument.DocumentElement.GetElementsByTagName("entities")[0];
            var clExceptions = (XmlElement)xmlDocument.DocumentElement.GetElementsByTagName("exceptions")[0];
            var clPrefixes   = (XmlElement)xmlDocument.DocumentElement.GetElementsByTagName("prefixes")[0];

            AddToDictionariesFromXml(clEntities, clExceptions, clPrefixes);

            if (File.Exists(clBinFile))
            {
                // An empty binary is never copied, so it cannot replace an existing backup.
                if (new FileInfo(clBinFile).Length > 0)
                {
                    File.Copy(clBinFile, backupFile, true); // copy current file for debugging
                }
            }
            // Serialize to binary file

            using (var fileStream = new FileStream(clBinFile,
                                                    FileMode.Create,
                                                    FileAccess.Write,
                                                    FileShare.None))
            {
                // The header holds two 64-bit DateTime.ToBinary values: the time of writing, and
                // the date attribute of the XML root. ToBinary keeps the Kind, so FromBinary in
                // DeSerialize restores UTC values.
                var createdDate  = DateTime.UtcNow;
                var clubLogDate  = XmlConvert.ToDateTime(xmlDocument.DocumentElement.Attributes["date"].Value,
                                                          XmlDateTimeSerializationMode.Utc);

                byte[][] headerFields = {
                                          BitConverter.GetBytes(createdDate.ToBinary()),
                                          BitConverter.GetBytes(clubLogDate.ToBinary())
                                        };
                byte[] header = CreateRecord(RecordTypeExport.Header, headerFields);

                fileStream.Write(header, 0, header.Length);

                // The adif 0 entity added during parsing is written too, so a binary load also
                // gets it.
                foreach (ClEntity entity in _entities.Values)
                {
                    byte[] record = CreateRecord(RecordTypeExport.Entity, entity.Serialize());
                    fileStream.Write(record, 0, record.Length);
                }
                // Each call's sorted list is written in key order, so on reload one call's records
                // arrive together and in the same start and end order.
                foreach (string call in _exceptionCalls.Keys)
                {
                    SortedList<string, ClException> exceptions = _exceptionCalls[call];

                    foreach (ClException exception in exceptions.Values)
                    {
                        byte[] record = CreateRecord(RecordTypeExport.Exception, exception.Serialize());
                        fileStream.Write(record, 0, record.Length);
                    }
                }
                foreach (string call in _prefixCalls.Keys)
                {
                    SortedList<string, ClPrefix> exceptions = _prefixCalls[call];

                    foreach (ClPrefix exception in exceptions.Values)
                    {
                        byte[] record = CreateRecord(RecordTypeExport.Prefix, exception.Serialize());
                        fileStream.Write(record, 0, record.Length);
                    }
                }
                // The footer has no fields, so it is the three bytes 3, 99, 0; DeSerialize stops
                // when the loader reports this type.
                byte[] footer = CreateRecord(RecordTypeExport.Footer, new string[0]);

                fileStream.Write(footer, 0, footer.Length);
            }
            // Removing the copy makes the next DeSerialize copy the installed file again. With the
            // dictionaries cleared below, the next lookup reloads from binary rather than using
            // this XML-built data.
            if (File.Exists(CountriesAppPath))
            {
                File.Delete(CountriesAppPath);
            }
            // Free up memory
            _entities.Clear();
            _prefixCalls.Clear();
            _exceptionCalls.Clear();
        }

        /// <summary>
        /// Loads the dictionaries from the binary file through the native loader. It makes sure a
        /// copy exists at CountriesAppPath, opens it, and reads the header to learn the first
        /// record type. It then reads one record at a time; each read also reports the type of the
        /// record after it, and this look-ahead tells the exception and prefix branches when a run
        /// of one call ends.
        /// </summary>
        private void DeSerialize()
        {
            try
            {
                // A failed copy is logged and shown to the user but not rethrown; LoaderOpen below
                // then decides whether loading goes on.
                if (!File.Exists(CountriesAppPath))
                {
                    File.Copy(Utilities.InstallationPath + "\\" + CountriesFileName,
                               CountriesAppPath);
                }
            }
            catch (Exception ex)
            {
                Logger.Log("CountryListCl3d.DeSerialize",
                           string.Format("Unable to set up Countries from file {0} to file {1}",
                                         Utilities.InstallationPath + "\\" + CountriesFileName,
                                         CountriesAppPath), ex);
                MessageBox.Show("Unable to set up Countries" + "\r\n\r\n" + ex.Message,
                                "Unable to Set Up Countries",
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            // Initialize mapi library
            int ret = LoaderOpen(CountriesAppPath);

            // A return of zero or less counts as failure and aborts the load with the code and the
            // path in the message.
            if (!(ret > 0))
            {
                throw new ApplicationException(string.Format("{0}: Error {1} opening {2}",
                                                             "CountryListCl3d.DeSerialize",
                                                             ret, CountriesAppPath));
            }
            // Working lists for the current run of one call; each is stored in its dictionary when
            // the call changes or the record type changes.
            SortedList<string, ClException> exceptions = new SortedList<string, ClException>(maxExceptionPerCall);

            SortedList<string, ClPrefix> prefixes = new SortedList<string, ClPrefix>(maxPrefixPerCall);

            RecordTypeImport nextRecordType = RecordTypeImport.None;
            // nextCall holds the call of the previous record in the current run. The exception and
            // prefix branches share it. A new prefix run starts with an empty list, so it never
            // compares against a leftover exception call.
            string nextCall = string.Empty;

            // The header read also yields the type of the first data record, which seeds the loop.
            LoaderReadHeader(out long createdDateLong, out long clubLogDateLong, out nextRecordType);
            var createdDate = DateTime.FromBinary(createdDateLong);
            var clubLogDate = DateTime.FromBinary(clubLogDateLong);

            while (true)
            {
                switch (nextRecordType)
                {
                    case RecordTypeImport.Header:
                         // can't get here: Footer or EOF ends the loop
                        break;
                    case RecordTypeImport.Entity:
                        // Added directly under its adif; a repeated adif in the file throws from
                        // Add.
                        ClEntity clEntity = ClEntity.DeSerialize(out nextRecordType);
                        _entities.Add(clEntity.ClAdif, clEntity);
                        break;
                    case RecordTypeImport.Exception:
                        ClException clException = ClException.DeSerialize(out nextRecordType);
                        string thisException = clException.ClCall;
                        // Trace for exception records A, A, B followed by a prefix. The first A
                        // starts the list and sets nextCall to A, and the second A joins it. B
                        // differs, so the A list is stored and a fresh list takes B. The next type
                        // is Prefix, so the B list is stored and the run ends. Each call must form
                        // a single run, or the second Add for it throws.
                        if ((exceptions.Count > 0) && (thisException != nextCall))
                        {
                            _exceptionCalls.Add(nextCall, exceptions);
                            // next operation may be "add", so create a new list
                            exceptions = new SortedList<string, ClException>(maxExceptionPerCall);
                        }
                        exceptions.Add(clException.PrimaryKey, clException);
                        // Once the look-ahead type is no longer Exception, this is the last
                        // exception record. Its list must be stored now, because no later record
                        // will trigger the change-of-call branch.
                        if (nextRecordType != RecordTypeImport.Exception)
                        {
                            _exceptionCalls.Add(thisException, exceptions); // last record in dictionary
                            exceptions = null;
                        }
                        else
                        {
                            nextCall = thisException;
                        }
                        break;
                    case RecordTypeImport.Prefix:
                        // Prefix records follow exactly the exception pattern, with their own list
                        // and dictionary.
                        ClPrefix clPrefix = ClPrefix.DeSerialize(out nextRecordType);
                        string thisPrefix = clPrefix.ClCall;
                        if ((prefixes.Count > 0) && (thisPrefix != nextCall))
                        {
                            _prefixCalls.Add(nextCall, prefixes);
                            // next operation may be "add", so create a new list
                            prefixes = new SortedList<string, ClPrefix>(maxPrefixPerCall);
                        }
                        prefixes.Add(clPrefix.PrimaryKey, clPrefix);
                        if (nextRecordType != RecordTypeImport.Prefix)
                        {
                            _prefixCalls.Add(thisPrefix, prefixes); // last record in dictionary
                            prefixes = null;
                        }
                        else
                        {
                            nextCall = thisPrefix;
                        }
                        break;
                    default:
                        // Any other type, None included, is logged and treated as the footer, so
                        // the loop ends instead of reading further.
                        string msg = string.Format("{0}: Unexpected record type: {1}",
                                                    "CountryListCl3d.DeSerialize",
                                                    nextRecordType);
                        Logger.Log2(msg);
                        nextRecordType = RecordTypeImport.Footer;
                        break;
                }
                if (nextRecordType == RecordTypeImport.Footer)
                {
                    break;
                }
            }
            // Close mapi library
            int rc = LoaderClose();
        }

        /// <summary>
        /// Builds once, and caches in a static field, the entries for a country combo box. Each
        /// entity becomes a normalized name with its number, the list is sorted, and the adif 0
        /// entry goes first. Later calls return the cached array even after the dictionaries are
        /// reloaded or cleared.
        /// </summary>
        public override DxccEntry[] GetComboArray()
        {
            if (comboArray is null)
            {
                if (_entities.Count == 0)
                {
                    Initialize();
                }
                var list = new List<DxccEntry>(maxEntities);

                /*
                 * Because "No Country" is an empty string, need to separate it from
                 * other countries so it can be put at top of combobox with pseudo-null in combobox[1]
                 */
                DxccEntry noContryEntry = null;

                foreach (ClEntity clEntity in _entities.Values)
                {
                    string countryName  = clEntity.ClName; // bare, NO LOCALE PREFIX
                    int dxcc            = clEntity.ClAdif;
                    var comboboxEntry   = new DxccEntry(NormalizeCountryCase(countryName), dxcc);

                    if (dxcc == 0)
                    {
                        noContryEntry = comboboxEntry; // set aside
                    }
                    else
                    {
                        list.Add(comboboxEntry);
                    }
                }
                // If no entity has adif 0, null is inserted, so element 0 may be null.
                list.Sort();
                list.Insert(0, noContryEntry); // order DXCCs alphabetically but have No Country on top
                comboArray = list.ToArray();
            }
            return comboArray;
        }

        /// <summary>
        /// Like GetComboArray, but it yields only the normalized names, cached in a separate static
        /// array, with the adif 0 label first.
        /// </summary>
        public override string[] GetComboArrayNewLogSheet()
        {
            if (comboArrayNewLogSheet is null)
            {
                if (_entities.Count == 0)
                {
                    Initialize();
                }
                var list = new List<string>(maxEntities);

                /*
                 * Because "No Country" is an empty string, need to separate it from
                 * other countries so it can be put at top of combobox with pseudo-null in combobox[1]
                 */
                string noCountryLabel = null;

                foreach (ClEntity clEntity in _entities.Values)
                {
                    string countryName  = NormalizeCountryCase(clEntity.ClName); // bare, NO LOCALE PREFIX
                    int dxcc            = clEntity.ClAdif;

                    if (dxcc == 0)
                    {
                        noCountryLabel = countryName; // remove for sorting
                    }
                    else
                    {
                        list.Add(countryName);
                    }
                }
                list.Sort();
                // Index 0 gets the adif 0 label, or null when no such entity was seen.
                list.Insert(0, noCountryLabel); // order DXCCs alphabetically but have No Country on top
                comboArrayNewLogSheet = list.ToArray();
            }
            return comboArrayNewLogSheet;
        }

        /*
         * Look up callsign in prefixes, each list sorted by pseudo-primary key
         * (callsign + start date + end date).  The first matching call-and-validity-date record is
         * returned, or null if none.
         * 
         * If US callsign or Canadian callsign, try to look up suffix first because suffix
         * defines which state or province entry was issued.
         */
        private ClPrefix LookupCallsign(string callsign, DateTime qsoDate, string callsignSuffix)
        {
            ClPrefix clPrefix = null;

            if (Callsign.IsUsaSuffix(callsignSuffix) || Callsign.IsCanadaSuffix(callsignSuffix))
            {
                clPrefix = LookupCallsign(callsignSuffix, qsoDate);
            }
            else if (Callsign.IsMaritimeMobileSuffix(callsignSuffix))
            {
                // A maritime mobile suffix yields a new prefix with only adif 0 set. It is not
                // null, so the callsign search below is skipped, and FindCallsign resolves it to
                // the adif 0 entity.
                clPrefix = new ClPrefix { ClAdif = 0 };
            }
            // Also reached when a US or Canadian suffix has no entry valid on qsoDate, so the full
            // callsign is then searched.
            if (clPrefix == null)
            {
                clPrefix = LookupCallsign(callsign, qsoDate);
            }
            return clPrefix;
        }

        /*
         * Find callsign starting with longest prefix and working down
         */
        private ClPrefix LookupCallsign(string callsign, DateTime qsoDate)
        {
            ClPrefix clPrefix = null;

            // Upper-cased before matching. For example, QA1BCD is tried as QA1BCD, QA1BC, QA1B,
            // QA1, QA and Q, stopping at the first with an entry valid on qsoDate. An empty
            // callsign skips the loop and gives null.
            string callsignPrefix = callsign.ToUpper();

            while ((clPrefix == null) && (callsignPrefix.Length >= 1))
            {
                clPrefix = LookupPrefix(callsignPrefix, qsoDate);
                callsignPrefix = callsignPrefix.Substring(0, callsignPrefix.Length - 1);
            }
            return clPrefix;
        }

        /*
         * Find first matching prefix and date
         */
        private ClPrefix LookupPrefix(string callsignPrefix, DateTime qsoDate)
        {
            ClPrefix clPrefix = null;

            if (_prefixCalls.TryGetValue(callsignPrefix, out var callsignPrefixes))
            {
                // Entries are visited in PrimaryKey order, that is by start date and then end
                // date, and both ends of each range are inclusive. When two entries cover qsoDate,
                // the one with the earlier start wins.
                foreach (ClPrefix clPrefixSearch in callsignPrefixes.Values)
                {
                    var start = clPrefixSearch.ClStart;
                    var end   = clPrefixSearch.ClEnd;

                    if (qsoDate >= start && qsoDate <= end)
                    {
                        clPrefix = clPrefixSearch;
                        break;
                    }
                }
            }
            return clPrefix;
        }

        /// <summary>
        /// Returns null when the adif is unknown, and also when the entity exists but qsoDate falls
        /// outside its inclusive start-end range.
        /// </summary>
        private ClEntity LookupEntity(ClPrefix clPrefix, DateTime qsoDate)
        {
            if (_entities.TryGetValue(clPrefix.ClAdif, out var clEntity))
            {
                var start = clEntity.ClStart;
                var end   = clEntity.ClEnd;

                if (qsoDate < start || qsoDate > end)
                {
                    clEntity = null;
                }
            }
            return clEntity;
        }

        /// <summary>
        /// Unlike the overload that takes a prefix, no date check is made.
        /// </summary>
        private ClEntity LookupEntity(int dxcc)
        {
            // An unknown number gives null.
            _entities.TryGetValue(dxcc, out var clEntity);
            return clEntity;
        }

        /// <summary>
        /// The call must match a key exactly, with no prefix shortening. The first entry in
        /// PrimaryKey order whose inclusive range covers qsoDate is returned, or null.
        /// </summary>
        private ClException LookupException(string call, DateTime qsoDate)
        {
            ClException clException = null;

            if (_exceptionCalls.TryGetValue(call, out var exceptions))
            {
                foreach (ClException clExceptionSearch in exceptions.Values)
                {
                    DateTime start = DateTime.MinValue;
                    DateTime end   = DateTime.MaxValue;

                    start = clExceptionSearch.ClStart;
                    end   = clExceptionSearch.ClEnd;

                    if (qsoDate >= start && qsoDate <= end)
                    {
                        clException = clExceptionSearch;
                        break;
                    }
                }
            }
            return clException;
        }

        /// <summary>
        /// One entity row. The public properties hold the data. The private static fields are
        /// scratch buffers that DeSerialize passes to the native loader; every call reuses them and
        /// copies them into a new object before returning.
        /// </summary>
        public class ClEntity
        {
            /// <summary>
            /// StringBuilder arguments are marshaled as writable buffers sized by their capacity,
            /// so 128 is the room the loader has for each name, prefix and continent string.
            /// </summary>
            private static readonly StringBuilder
                name = new StringBuilder(128), prefix = new StringBuilder(128),
                cont = new StringBuilder(128);

            private static int    adif           = -1;
            private static int    cqz            = -1;
            private static long   start;
            private static long   end;

            public int ClAdif { get; set; } = -1;

            public string ClName { get; set; } = string.Empty;

            public string ClPrefix { get; set; } = string.Empty;

            public bool ClDeleted { get; set; } = false;

            public int ClCqz { get; set; } = -1;

            public string ClCont { get; set; } = string.Empty;

            public float ClLong { get; set; } = 0f;

            public float ClLat { get; set; } = 0f;

            /// <summary>
            /// MinValue and MaxValue mean no lower or upper date limit, and Serialize writes them
            /// as empty fields.
            /// </summary>
            public DateTime ClStart { get; set; } = DateTime.MinValue;

            public DateTime ClEnd { get; set; } = DateTime.MaxValue;

            public bool ClWhitelist { get; set; } = false;

            public DateTime ClWhitelistStart { get; set; } = DateTime.MinValue;

            public DateTime ClWhitelistEnd { get; set; } = DateTime.MaxValue;

            public ClEntity() { }

            private static long whitelistStartLong;

            private static bool deleted            = false;

            private static bool whitelist          = false;

            private static float _long             = 0f;
            private static float lat               = 0f;

            /// <summary>
            /// Produces twelve fields in the order LoaderReadEntity returns them: adif, start, end,
            /// name, prefix, deleted, cqz, continent, longitude, latitude, whitelist and whitelist
            /// start. Open date limits become empty fields, so a fully undated entity is 24 bytes
            /// shorter. ClWhitelistEnd is not among the fields.
            /// </summary>
            public byte[][] Serialize()
            {
                return new byte[][]
                {
                    BitConverter.GetBytes(ClAdif),
                    ClStart == DateTime.MinValue ? new byte[0] : BitConverter.GetBytes(ClStart.ToBinary()),
                    ClEnd   == DateTime.MaxValue ? new byte[0] : BitConverter.GetBytes(ClEnd.ToBinary()),
                    Encoding.ASCII.GetBytes(ClName), Encoding.ASCII.GetBytes(ClPrefix),
                    BitConverter.GetBytes(ClDeleted), BitConverter.GetBytes(ClCqz),
                    Encoding.ASCII.GetBytes(ClCont),
                    BitConverter.GetBytes(ClLong), BitConverter.GetBytes(ClLat),
                    BitConverter.GetBytes(ClWhitelist),
                    ClWhitelistStart == DateTime.MinValue ? new byte[0]
                                                          : BitConverter.GetBytes(ClWhitelistStart.ToBinary())
                };
            }

            /// <summary>
            /// Reads the next entity record into the shared static buffers and builds a new object
            /// from them, and the loader also reports the type of the following record.
            /// ClWhitelistEnd is not read, so it stays at its MaxValue default.
            /// </summary>
            public static ClEntity DeSerialize(out RecordTypeImport nextRecordType)
            {
                LoaderReadEntity(out adif, out start, out end, name, prefix, out deleted,
                                 out cqz, cont, out _long, out lat, out whitelist,
                                 out whitelistStartLong, out nextRecordType);

                return new ClEntity
                {
                    ClAdif           = adif,
                    ClStart          = DateTime.FromBinary(start),
                    ClEnd            = DateTime.FromBinary(end),
                    ClName           = name.ToString(),
                    ClPrefix         = prefix.ToString(),
                    ClDeleted        = deleted,
                    ClCqz            = cqz,
                    ClCont           = cont.ToString(),
                    ClLong           = _long,
                    ClLat            = lat,
                    ClWhitelist      = whitelist,
                    ClWhitelistStart = DateTime.FromBinary(whitelistStartLong)
                };
            }
        }

        /// <summary>
        /// A dated row mapping a call or prefix string to an adif number and zone data, valid from
        /// ClStart to ClEnd inclusive. Its protected static fields are read buffers that ClPrefix
        /// shares.
        /// </summary>
        public class ClException
        {
            public string ClCall { get; set; } = string.Empty;
            public string ClEntity { get; set; } = string.Empty;
            public int ClAdif { get; set; } = -1;
            public int ClCqz { get; set; } = -1;
            public string ClCont { get; set; } = string.Empty;
            public float ClLong { get; set; } = 0f;
            public float ClLat { get; set; } = 0f;
            public DateTime ClStart { get; set; } = DateTime.MinValue;
            public DateTime ClEnd { get; set; } = DateTime.MaxValue;

            public ClException() { }

            protected static StringBuilder call = new StringBuilder(128);
            protected static StringBuilder entity = new StringBuilder(128);
            protected static StringBuilder cont = new StringBuilder(128);

            protected static long start                = default;
            protected static long end                  = default;

            protected static int adif                  = -1;
            protected static int cqz                   = -1;

            protected static float _long               = 0f;
            protected static float lat                 = 0f;

            /// <summary>
            /// Joins the call with start and end as yyyyMMddHHmmss. Call QA1, valid from the start
            /// of 2000 with no end, gives QA12000010100000099991231235959. Sorting these strings
            /// orders one call's entries by start date, then end date.
            /// </summary>
            public string PrimaryKey
            {
                get => String.Format("{0}{1:yyyyMMddHHmmss}{2:yyyyMMddHHmmss}",
                                     ClCall, ClStart, ClEnd);
            }


            /// <summary>
            /// Writes nine fields in the order LoaderReadException returns them; prefix records
            /// inherit this same layout.
            /// </summary>
            public byte[][] Serialize()
            {
                return new byte[][]
                {
                    Encoding.ASCII.GetBytes(ClCall),
                    ClStart == DateTime.MinValue ? new byte[0] : BitConverter.GetBytes(ClStart.ToBinary()),
                    ClEnd   == DateTime.MaxValue ? new byte[0] : BitConverter.GetBytes(ClEnd.ToBinary()),
                    Encoding.ASCII.GetBytes(ClEntity),
                    BitConverter.GetBytes(ClAdif), BitConverter.GetBytes(ClCqz),
                    Encoding.ASCII.GetBytes(ClCont),
                    BitConverter.GetBytes(ClLong), BitConverter.GetBytes(ClLat)
                };
            }

            /// <summary>
            /// Reads one exception record into the shared static buffers, copies them into a new
            /// object, and reports the type of the next record.
            /// </summary>
            public static ClException DeSerialize(out RecordTypeImport nextRecordType)
            {
                LoaderReadException(call, out start, out end, entity, out adif,
                                    out cqz, cont, out _long, out lat,
                                    out nextRecordType);

                var exception = new ClException
                {
                    ClCall   = call.ToString(),
                    ClStart  = DateTime.FromBinary(start),
                    ClEnd    = DateTime.FromBinary(end),
                    ClEntity = entity.ToString(),
                    ClAdif   = adif,
                    ClCqz    = cqz,
                    ClCont   = cont.ToString(),
                    ClLong   = _long,
                    ClLat    = lat
                };
                return exception;
            }
        }

        /// <summary>
        /// Has the same fields, key and serialized layout as ClException. It differs only by its
        /// type and by its own DeSerialize, which builds a ClPrefix.
        /// </summary>
        public class ClPrefix : ClException
        {
            public static ClPrefix DeSerialize(out RecordTypeImport nextRecordType)
            {
                LoaderReadException(call, out start, out end, entity, out adif,
                                    out cqz, cont, out _long, out lat,
                                    out nextRecordType);

                var prefix = new ClPrefix
                {
                    ClCall   = call.ToString(),
                    ClStart  = DateTime.FromBinary(start),
                    ClEnd    = DateTime.FromBinary(end),
                    ClEntity = entity.ToString(),
                    ClAdif   = adif,
                    ClCqz    = cqz,
                    ClCont   = cont.ToString(),
                    ClLong   = _long,
                    ClLat    = lat
                };
                return prefix;
            }
        }

        /// <summary>
        /// Native loader entry points. DeSerialize treats a positive LoaderOpen result as success.
        /// Each Read function, as used here, fills its outputs from the current record and returns
        /// the type of the next record through nextRecordType.
        /// </summary>
        [DllImport(@"MapiLib.DLL")]
        public static extern int LoaderOpen(string path);

        [DllImport(@"MapiLib.DLL")]
        public static extern int LoaderClose();

        [DllImport(@"MapiLib.DLL")]
        public static extern int LoaderReadHeader(out long createdDate, out long clubLogDate,
                                                   out RecordTypeImport nextRecordType);

        [DllImport(@"MapiLib.DLL")]
        public static extern int LoaderReadEntity(out int adif, out long start, out long end,
                                                  StringBuilder name, StringBuilder prefix,
                                                  out bool deleted, out int cqz, StringBuilder cont,
                                                  out float _long, out float lat,
                                                  out bool whitelist, out long whitelistStart,
                                                  out RecordTypeImport nextRecordType);

        [DllImport(@"MapiLib.DLL")]
        public static extern int LoaderReadException(StringBuilder call,
                                                      out long start, out long end,
                                                      StringBuilder entity, out int adif,
                                                      out int cqz,
                                                      StringBuilder cont,
                                                      out float _long, out float lat,
                                                      out RecordTypeImport nextRecordType);

        /// <summary>
        /// Each value is written as the type byte of a record, for example Footer as 99.
        /// RecordTypeImport uses the same numbers, so a written type reads back as the matching
        /// member.
        /// </summary>
        public enum RecordTypeExport
        {
            None      = -1,
            Header    =  0,
            Entity    =  1,
            Exception =  2,
            Prefix    =  3,
            Footer    = 99
        }

        public enum RecordTypeImport
        {
            None      = -1,
            Header    =  0,
            Entity    =  1,
            Exception =  2,
            Prefix    =  3,
            Footer    = 99
        }

        private enum HeaderRecordField
        {
            RecordType, CreatedDate, ClubLogDate, Count
        }

        /// <summary>
        /// Names the installed file under Utilities.InstallationPath and the copy at
        /// CountriesAppPath, and gives the base name of the XML source in Serialize.
        /// </summary>
        private const string CountriesFileName            = "cty.bin";
        private static string _countriesAppPath;

        /// <summary>
        /// Static caches for the two combo box methods; once built, they are returned unchanged for
        /// the rest of the process.
        /// </summary>
        private static DxccEntry[] comboArray;
        private static string[] comboArrayNewLogSheet;

        /// <summary>
        /// Entities keyed by adif number, including the 0 entry; when it is empty, each lookup
        /// method triggers a reload.
        /// </summary>
        private readonly Dictionary<int,                    ClEntity>
                                                _entities    = new Dictionary<int,    ClEntity>(maxEntities);

        // Up to n matching lists by call:
        // [ call, sorted list of exceptions]
        // where sorted list of exceptions are sorted by call + start date + end date
        private readonly Dictionary<string, SortedList<string, ClException>>
                                                _exceptionCalls
                                                    = new Dictionary<string, SortedList<string, ClException>>(maxExceptionCalls);

        // Up to n matching lists by prefix:
        // [ prefix, sorted list of prefixes]
        // where sorted list of prefixes are sorted by prefix + start date + end date
        private readonly Dictionary<string, SortedList<string, ClPrefix>>
                                                _prefixCalls  = new Dictionary<string, SortedList<string, ClPrefix>>(maxPrefixCalls);
    }
}

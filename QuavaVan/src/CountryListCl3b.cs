/*
 * Holds a callsign-to-country table in three in-memory maps: entities keyed by adif number,
 * exception calls keyed by full call, and prefixes keyed by prefix string. Each call or prefix
 * maps to a SortedList of records that carry their own date ranges. Serialize parses an XML export
 * through AddToDictionariesFromXml, writes the tab-separated file as a header, entity lines,
 * grouped exception and prefix lines and a footer, then reloads that file through DeSerialize. The
 * public lookups load the file on first use when the entity map is empty. A callsign is resolved
 * by an exact exception match first, then by trimming it to the longest dated prefix, then by
 * checking that the entity's own date range also covers the QSO date.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Text;
using System.IO;
using System.Diagnostics;

using AdifUtilities;
using ControlLibrary;


namespace QuavaVan
{
    /// <summary>
    /// CountryList backed by the tab-separated file at CountriesAppPath; every lookup reads the
    /// instance maps, which DeSerialize replaces as a whole.
    /// </summary>
    class CountryListCl3b : CountryList
    {
		#region enums

		// These must be unique
		public enum RecordTypeExport
		{
			/// <summary>
			/// Each value is written as the first tab field of a line; None is never written and
			/// only seeds the reader's previous-record state.
			/// </summary>
			None = -1,
			Header = 0,
			Entity = 1,
			ExceptionCall = 2,
			Exception = 3,
			PrefixCall = 4,
			Prefix = 5,
			Footer = 99
		}

		// These must be unique
		public enum RecordTypeImport
		{
			/// <summary>
			/// DeSerialize casts the parsed first field straight to this enum, so each number must
			/// match RecordTypeExport; ClEntity.Serialize writes its type from this enum rather
			/// than the export one.
			/// </summary>
			None = -1,
			Header = 0,
			Entity = 1,
			ExceptionCall = 2,
			Exception = 3,
			PrefixCall = 4,
			Prefix = 5,
			Footer = 99
		}

        /// <summary>
        /// Positions of the header line's fields; Count sizes the header array, so it must stay
        /// last. The reader also uses RecordType as the index of the type field on every line, so
        /// it must stay 0.
        /// </summary>
        private enum HeaderRecordField
        {
            RecordType,
            CreatedDate,
            ClubLogDate,
            Count
        }

		#endregion

		#region constructor

		internal CountryListCl3b() : base()
		{
		}

		#endregion


		#region Private constants

		/// <summary>
		/// Serialize derives its XML source name by swapping this extension for .xml, and its
		/// backup name by swapping it for .old.tsv.
		/// </summary>
		const string CountriesFileName = "cty.tsv";	

		#endregion

		#region Private variables

		/// <summary>
		/// Static, so the path is built once and shared by every instance.
		/// </summary>
		private static string _countriesAppPath = null;

        /// <summary>
        /// Both caches are static and are filled on first request; nothing in this class resets
        /// them, so a later reload does not change what they return.
        /// </summary>
        private static DxccEntry[] comboArray = null;
        private static string[] comboArrayNewLogSheet = null;

		/// <summary>
		/// Used for both writing and reading the file. Being a single-byte code page, each byte
		/// decodes to one character, which is what lets DeSerialize search for '\r' and cut lines
		/// by byte offset.
		/// </summary>
		private readonly Encoding encoding = Encoding.GetEncoding("Windows-1252");

		/// <summary>
		/// Keyed by adif number; Dictionary.Add on these maps throws on a duplicate number.
		/// </summary>
		private Dictionary<int, ClEntity> _entities = new Dictionary<int, ClEntity>(CountryList.maxEntities);
		/// <summary>
		/// Key is the full call; the SortedList inside holds that call's date-ranged records keyed
		/// by PrimaryKey, so several ranges for one call are kept in start-date order.
		/// </summary>
		private Dictionary<string, SortedList<string, ClException>> _exceptionCalls = new Dictionary<string, SortedList<string, ClException>>(CountryList.maxExceptionCalls);
		/// <summary>
		/// Same layout as the exception map, keyed by prefix string.
		/// </summary>
		private Dictionary<string, SortedList<string, ClPrefix>> _prefixCalls = new Dictionary<string, SortedList<string, ClPrefix>>(CountryList.maxPrefixCalls);

		private readonly char[] tab = new char[] { '\t' };

        #endregion

        /// <summary>
        /// The path is built on the first get and then returned from the static field.
        /// </summary>
        public override string CountriesAppPath
        {
            get
            {
                if (_countriesAppPath == null)
                {
                    _countriesAppPath = Utilities.ProductNameAppPath + @"\" + CountriesFileName;
                }
                return _countriesAppPath;
            }
        }


		/// <summary>
		/// Deletes the countries file if it exists.
		/// </summary>
		public override void DeleteCountriesFile()
		{
			// An absent file is ignored, so repeat calls do nothing.
			FileInfo fileInfo = new FileInfo(CountriesAppPath);
			if (fileInfo.Exists)
			{
				// FileInfo.Delete fails on a read-only file, so that flag is cleared first.
				if ((fileInfo.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
				{
					// Subtracting the flag is only correct because the check above proved the bit
					// is set; subtracting an unset flag would change other attribute bits.
					fileInfo.Attributes -= FileAttributes.ReadOnly;
				}
				fileInfo.Delete();
			}
		}


		/// <summary>
		/// Used after reading XML from either source to covert XMl to the dictionaries and lists used
		/// in lookup methods.
		/// </summary>
		private void AddToDictionariesFromXml(XmlElement clEntities, XmlElement clExceptions, XmlElement clPrefixes)
		{
			// All three maps are emptied first so the result reflects only this XML.
			_entities.Clear();
			_exceptionCalls.Clear();
			_prefixCalls.Clear();

            // Each child of an entity element sets one property; an unknown element name throws
            // and is caught like a parse failure.
            foreach (XmlElement entity in clEntities)
            {
                ClEntity clEntity = new ClEntity();
                foreach (XmlElement element in entity.ChildNodes)
                {
                    try
                    {
                        switch (element.Name)
                        {
                            case "adif":
                                clEntity.ClAdif = XmlConvert.ToInt32(element.InnerText);
                                break;
                            case "name":
                                clEntity.ClName = element.InnerText;
                                break;
                            case "prefix":
                                clEntity.ClPrefix = element.InnerText;
                                break;
                            case "deleted":
                                clEntity.ClDeleted = XmlConvert.ToBoolean(element.InnerText);
                                break;
                            case "cqz":
                                clEntity.ClCqz = XmlConvert.ToInt32(element.InnerText);
                                break;
                            case "cont":
                                clEntity.ClCont = element.InnerText;
                                break;
                            case "long":
                                clEntity.ClLong = element.InnerText;
                                break;
                            case "lat":
                                clEntity.ClLat = element.InnerText;
                                break;
                            case "start":
                                // All dates are read as UTC. A missing start or end element leaves
                                // the MinValue or MaxValue default, which the lookups treat as an
                                // open range.
                                clEntity.ClStart = XmlConvert.ToDateTime(element.InnerText, XmlDateTimeSerializationMode.Utc);
                                break;
                            case "end":
                                clEntity.ClEnd = XmlConvert.ToDateTime(element.InnerText, XmlDateTimeSerializationMode.Utc);
                                break;
                            case "whitelist":
                                clEntity.ClWhitelist = XmlConvert.ToBoolean(element.InnerText);
                                break;
                            case "whitelist_start":
                                clEntity.ClWhitelistStart = XmlConvert.ToDateTime(element.InnerText, XmlDateTimeSerializationMode.Utc);
                                break;
                            case "whitelist_end":
                                clEntity.ClWhitelistEnd = XmlConvert.ToDateTime(element.InnerText, XmlDateTimeSerializationMode.Utc);
                                break;
                            default:
                                throw new ArgumentException("CountryListCl3b.AddToDictionaries: Unexpected entity child element " + element.Name + "=" + element.InnerXml);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any failure drops the whole record: it is set to null, logged, and the
                        // child loop ends, so a partly filled entity is never added.
                        clEntity = null;
                        Logger.Log2("Exception processing entities element " + entity.OuterXml, ex);
                        break;
                    }
                }

                if (clEntity != null)
                {
                    // Add sits outside the try, so a duplicate adif number throws out of the
                    // method. The placeholder entity 0 added after this loop also throws if the
                    // XML already held number 0.
                    _entities.Add(clEntity.ClAdif, clEntity);
                }
            }

			// Add a placeholder entity for an unknown country
			_entities.Add(0, new ClEntity()
			{
				ClAdif = 0, ClName = CountryList.NoCountry, ClPrefix = "ZQZ"
			});

            // Exceptions follow the same per-record pattern as entities, with the extra step of
            // grouping records under their call.
            foreach (XmlElement exception in clExceptions)
            {
                ClException clException = new ClException();
                foreach (XmlElement element in exception.ChildNodes)
                {
                    try
                    {
                        switch (element.Name)
                        {
                            case "call":
                                clException.ClCall = element.InnerText;
                                break;
                            case "entity":
                                clException.ClEntity = element.InnerText;
                                break;
                            case "adif":
                                clException.ClAdif = XmlConvert.ToInt32(element.InnerText);
                                break;
                            case "cqz":
                                clException.ClCqz = XmlConvert.ToInt32(element.InnerText);
                                break;
                            case "cont":
                                clException.ClCont = element.InnerText;
                                break;
                            case "long":
                                clException.ClLong = element.InnerText;
                                break;
                            case "lat":
                                clException.ClLat = element.InnerText;
                                break;
                            case "start":
                                clException.ClStart = XmlConvert.ToDateTime(element.InnerText, XmlDateTimeSerializationMode.Utc);
                                break;
                            case "end":
                                clException.ClEnd = XmlConvert.ToDateTime(element.InnerText, XmlDateTimeSerializationMode.Utc);
                                break;
                            default:
                                throw new ArgumentException("CountryListCl3b.AddToDictionaries: Unexpected exception child element " + element.Name + "=" + element.InnerXml);
                        }
                    }
                    catch (Exception ex)
                    {
                        clException = null;
                        Logger.Log2("Exception processing exceptions element " + exception.OuterXml, ex);
                        break;
                    }
                }

                if (clException != null)
                {
                    // The key is the call followed by start and end, so within one call the list
                    // orders by start date. Two records with the same call and identical range
                    // give the same key, and SortedList.Add throws.
                    string slKey = clException.PrimaryKey;
                    if (_exceptionCalls.ContainsKey(clException.ClCall))
                    {
                        _exceptionCalls[clException.ClCall].Add(slKey, clException);
                    }
                    else
                    {
                        // The first record for a call creates its list with capacity 1; later
                        // records with the same call join it through the branch above.
                        _exceptionCalls.Add(clException.ClCall, new SortedList<string, CountryListCl3b.ClException>(1) { { slKey, clException } });
                    }
                }
            }

            // Prefixes are parsed and grouped exactly as exceptions are, into the prefix map.
            foreach (XmlElement prefix in clPrefixes)
            {
                ClPrefix clPrefix = new ClPrefix();
                foreach (XmlElement element in prefix.ChildNodes)
                {
                    try
                    {
                        switch (element.Name)
                        {
                            case "call":
                                clPrefix.ClCall = element.InnerText;
                                break;
                            case "entity":
                                clPrefix.ClEntity = element.InnerText;
                                break;
                            case "adif":
                                clPrefix.ClAdif = XmlConvert.ToInt32(element.InnerText);
                                break;
                            case "cqz":
                                clPrefix.ClCqz = XmlConvert.ToInt32(element.InnerText);
                                break;
                            case "cont":
                                clPrefix.ClCont = element.InnerText;
                                break;
                            case "long":
                                clPrefix.ClLong = element.InnerText;
                                break;
                            case "lat":
                                clPrefix.ClLat = element.InnerText;
                                break;
                            case "start":
                                clPrefix.ClStart = XmlConvert.ToDateTime(element.InnerText, XmlDateTimeSerializationMode.Utc);
                                break;
                            case "end":
                                clPrefix.ClEnd = XmlConvert.ToDateTime(element.InnerText, XmlDateTimeSerializationMode.Utc);
                                break;
                            default:
                                throw new ArgumentException("CountryListCl3b.AddToDictionaries: Unexpected prefix child element " + element.Name + "=" + element.InnerXml);
                        }
                    }
                    catch (Exception ex)
                    {
                        clPrefix = null;
                        Logger.Log2("Exception processing prefixes element " + prefix.OuterXml, ex);
                        break;
                    }
                }

                if (clPrefix != null)
                {
                    string slKey = clPrefix.PrimaryKey;
                    if (_prefixCalls.ContainsKey(clPrefix.ClCall))
                    {
                        _prefixCalls[clPrefix.ClCall].Add(slKey, clPrefix);
                    }
                    else
                    {
                        _prefixCalls.Add(clPrefix.ClCall, new SortedList<string, CountryListCl3b.ClPrefix>(1) { { slKey, clPrefix } });
                    }
                }
            }

			// Don't need them any longer
			clExceptions = null;
			clEntities = null;
			clPrefixes = null;
		}


		/// <summary>
		/// Reloads from the file at CountriesAppPath; if that file does not exist, opening it
		/// throws.
		/// </summary>
		internal override void Initialize()
		{
			DeSerialize();
		}

        #region public methods


        /// <summary>
        /// Find a callsign and return its DXCC and normalized country as out parameters.
        /// </summary>
        private void FindCallsign(string rawCallsign, DateTime qsoDate, out int dxcc, out string country)
        {
            // Sets dxcc and country on every path: an exception match, an entity found through a
            // prefix, or -1 with an empty country.
            string callsign;
            string callsignSuffix;
            string callsignPrefix;
            string callsignPart;
            ClException clException;
            ClPrefix clPrefix;
            ClEntity clEntity;

            // Both lookups use the returned base call; of the out pieces, only the suffix is used
            // further down.
            callsign = Callsign.DecomposeCallsign(rawCallsign, out callsignPrefix, out callsignPart, out callsignSuffix);

            // An exact exception match wins over any prefix rule. Its adif number is used
            // directly, and the entity's date range is not checked on this path.
            clException = LookupException(callsign, qsoDate);
            if (clException != null)
            {
                dxcc = clException.ClAdif;
                // If the exception's number is not in the entity list, the country is empty.
                country = CountryList.NormalizeCountryCase(GetDxccCountryByNumber(dxcc));

                return;
            }

            // The suffix can steer or override the prefix search, as in LookupCallsign with three
            // arguments.
            clPrefix = LookupCallsign(callsign, qsoDate, callsignSuffix);
            if (clPrefix == null)
            {
                dxcc = -1;
                country = string.Empty;
                return;
            }

            // The entity's own date range must also contain the QSO date. For example, if the
            // prefix matches but the entity's end is before the QSO date, the result is -1 with an
            // empty country.
            clEntity = LookupEntity(clPrefix, qsoDate);
            if (clEntity == null)
            {
                dxcc = -1;
                country = string.Empty;
                return;
            }

            // A maritime-mobile call reaches here with the synthetic adif 0 prefix. It resolves to
            // the placeholder entity 0, which has an open range, so the result is 0 with the
            // normalized NoCountry name.
            string temp = clEntity.ClName;
            dxcc = clEntity.ClAdif;
            country = CountryList.NormalizeCountryCase(temp);
        }


		/// <summary>
		/// Returns the dxcc and normalized country from the callsign.
		/// </summary>
		public override int GetDxccCountryByCallsign(string callsign, DateTime date, out string country)
		{
			// An empty entity map is taken to mean nothing has loaded yet, so the first call to
			// any lookup reads the file.
			if (_entities.Count == 0)
			{
				Initialize();
			}

			int returnValue;
			FindCallsign(callsign, date, out returnValue, out country);
			return returnValue;
		}


		/// <summary>
		/// Returns the normalized country from the dxcc.
		/// </summary>
		public override int GetDxccCountryByNumber(int dxcc, out string country)
		{
			if (_entities.Count == 0)
			{
				Initialize();
			}

			int returnValue;

			// Zero short-circuits to the NoCountry text without going through
			// NormalizeCountryCase, unlike the found branch.
			if (dxcc == 0)
			{
				country = CountryList.NoCountry;
				returnValue = dxcc;
			}
			else
			{
				ClEntity value = LookupEntity(dxcc);
				// A number that is not loaded, or an entity with an empty name, gives -1 and an
				// empty string; a found entity gives its own number back with the normalized name.
				country = (value != null) ? value.ClName : null;
				if (string.IsNullOrEmpty(country))
				{
					country = string.Empty;
					returnValue = -1; // If it's not in the list, we won't know
				}
				else
				{
					country = CountryList.NormalizeCountryCase(country);
					returnValue = dxcc;
				}
			}
			return returnValue;
		}

        /// <summary>
        /// Returns the continent from the dxcc.
        /// </summary>
        public override string GetDxccContinentByNumber(int dxcc, out string continent)
        {
            if (_entities.Count == 0)
            {
                Initialize();
            }

            // The same string goes out as the out parameter and the return value. It stays empty
            // for number 0 or an unloaded number.
            continent = string.Empty;

            if (dxcc == 0)
            {
                return continent;
            }

            // An unknown non-zero number gives null here.
            ClEntity value = LookupEntity(dxcc);
            if (value == null)
            {
                return continent;
            }
            continent = value.ClCont;

            return continent;
        }


        /// <summary>
        /// Returns the dxcc from the country.
        /// </summary>
        public override int GetDxccCountryByName(string country, DateTime date)
		{
			if (_entities.Count == 0)
			{
				Initialize();
			}

			// Returned when no entity both matches the name and covers the date.
			int returnValue = AdifDxcc.UnknownDxcc;

			foreach (ClEntity clEntity in _entities.Values)
			{
				// The match ignores case through ToLower on both sides. The first entity met while
				// enumerating whose name matches and whose inclusive range holds the date wins. A
				// null country throws here.
				if (clEntity.ClName.ToLower() == country.ToLower())
				{
					DateTime start = clEntity.ClStart;
					DateTime end = clEntity.ClEnd;

					if ((date >= start) && (date <= end))
					{
						returnValue = clEntity.ClAdif;
						break;
					}
				}
			}

			return returnValue;
		}


		/// <summary>
		/// Converts the XML country file to the tab separated country file.
		/// </summary>
		public override void Serialize()
		{
			string fileName = "D:\\user\\source\\repos\\projects\\QuavaVan\\QuavaVan";

			// The XML source sits next to the output and has the same name with a .xml extension.
			string countriesSrcPath = Path.ChangeExtension(fileName + @"\" + CountriesFileName, ".xml");
			string countriesDstPath = fileName + @"\" + CountriesFileName;

			// Path.ChangeExtension replaces only the last extension, so the backup becomes
			// cty.old.tsv next to the output.
			string countriesSaveFileName = Path.ChangeExtension(countriesDstPath, ".old.tsv");

			XmlDocument document = new XmlDocument();
			document.Load(countriesSrcPath);

			// Only the first element with each name anywhere under the root is used.
			XmlElement clEntities = (XmlElement)(document.DocumentElement.GetElementsByTagName("entities")[0]);
			XmlElement clExceptions = (XmlElement)(document.DocumentElement.GetElementsByTagName("exceptions")[0]);
			XmlElement clPrefixes = (XmlElement)(document.DocumentElement.GetElementsByTagName("prefixes")[0]);

			// Filling the maps here is what the writer below walks, so it must run before the file
			// is written.
			AddToDictionariesFromXml(clEntities, clExceptions, clPrefixes);

			if (File.Exists(countriesDstPath))
			{
				// The previous output is copied over any earlier backup before being overwritten.
				File.Copy(countriesDstPath, countriesSaveFileName, true);
			}
			using (StreamWriter writer = new StreamWriter(countriesDstPath, false, encoding))
			{
				// The header has three fields: record type 0, the export time and the root's date
				// attribute, both written as yyyy/MM/dd HH:mm:ss.
				string[] fields = new string[(int)HeaderRecordField.Count];
				DateTime exportDate = DateTime.UtcNow;
				DateTime clubLogDate = XmlConvert.ToDateTime(document.DocumentElement.Attributes["date"].Value, XmlDateTimeSerializationMode.Utc);

				fields[(int)HeaderRecordField.RecordType] = ((int)RecordTypeExport.Header).ToString();
				fields[(int)HeaderRecordField.CreatedDate] = string.Format("{0:yyyy/MM/dd HH:mm:ss}", exportDate);
				fields[(int)HeaderRecordField.ClubLogDate] = string.Format("{0:yyyy/MM/dd HH:mm:ss}", clubLogDate);

				writer.WriteLine(string.Join("\t", fields));

				// This includes the placeholder entity 0 added during XML parsing, so a reload
				// gets it from the file.
				foreach (ClEntity dxccEntry in _entities.Values)
				{
					writer.WriteLine(dxccEntry.Serialize());
				}

				// Each call becomes a group line (type 2 and the call) followed by its records in
				// key order. DeSerialize attaches each record to the most recent group line, so
				// this grouping must be kept.
				foreach (string callsign in _exceptionCalls.Keys)
				{
					SortedList<string, CountryListCl3b.ClException> sortedList = _exceptionCalls[callsign];
					writer.WriteLine(string.Format("{0}\t{1}", (int)RecordTypeExport.ExceptionCall, callsign));

					foreach (ClException exception in sortedList.Values)
					{
						writer.WriteLine(exception.Serialize());
					}
				}

				foreach (string callsign in _prefixCalls.Keys)
				{
					SortedList<string, CountryListCl3b.ClPrefix> sortedList = _prefixCalls[callsign];
					writer.WriteLine(string.Format("{0}\t{1}", (int)RecordTypeExport.PrefixCall, callsign));

					foreach (ClPrefix prefix in sortedList.Values)
					{
						writer.WriteLine(prefix.Serialize());
					}
				}

				// DeSerialize stores the last prefix group only when it reaches this line.
				writer.WriteLine(string.Format("{0}", (int)RecordTypeExport.Footer));
			}

			// Test that data file loads correctly
			if (File.Exists(CountriesAppPath))
			{
				// The application copy is replaced so that DeSerialize reads the file just
				// written.
				File.Delete(CountriesAppPath);
			}
			File.Copy(countriesDstPath, CountriesAppPath);

			// Counts are taken before DeSerialize swaps in new maps. The asserts below then
			// confirm that a round trip keeps every entity and every call group; Debug.Assert only
			// runs in debug builds.
			int numberOfEntities = this._entities.Count;
			int numberOfExceptions = this._exceptionCalls.Count;
			int numberOfPrefixes = this._prefixCalls.Count;

			// Reinitializes
			DeSerialize();

			Debug.Assert(this._entities.Count == numberOfEntities);
			Debug.Assert(this._exceptionCalls.Count == numberOfExceptions);
			Debug.Assert(this._prefixCalls.Count == numberOfPrefixes);

			TestLookup("G9XYZ");
			TestLookup("GM9XYZ/P");
			TestLookup("GW3/G9XYZ/MM");
			TestLookup("KD9QX");
			TestLookup("ZC4XYZ");
			TestLookup("4U1ITU");
			TestLookup("4U1UN");
			TestLookup("GB3BUX");
		}


		/// <summary>
		/// Read country file in tab separated format.
		/// </summary>
		private void DeSerialize()
		{
			// The whole file is read into memory; FileShare.Read lets other readers open it at the
			// same time.
			using (FileStream fileStream = new FileStream(CountriesAppPath, FileMode.Open, FileAccess.Read, FileShare.Read))
			{
				byte[] buffer = new byte[fileStream.Length];
				int length = (int)fileStream.Length;
				int read = 0;

				// Read may return fewer bytes than requested, so it loops until the buffer is full
				// or the stream ends; read holds the count actually received.
				while (length > 0)
				{
					int n = fileStream.Read(buffer, read, length);
					if (n == 0)
						break;
					read += n;
					length -= n;
				}

				// Initialise the countries data

				length = buffer.Length;

				// New maps are built in locals so the current ones stay in use until parsing ends.
				Dictionary<int, ClEntity> temporary = new Dictionary<int, ClEntity>(maxEntities);
				SortedList<string, CountryListCl3b.ClException> exPerCall = new SortedList<string, CountryListCl3b.ClException>(maxExceptionPerCall);
				Dictionary<string, SortedList<string, CountryListCl3b.ClException>> exceptionsTemp = new Dictionary<string, SortedList<string, CountryListCl3b.ClException>>(maxExceptionCalls);

				SortedList<string, CountryListCl3b.ClPrefix> prePerCall = new SortedList<string, CountryListCl3b.ClPrefix>(maxPrefixPerCall);
				Dictionary<string, SortedList<string, CountryListCl3b.ClPrefix>> prefixesTemp = new Dictionary<string, SortedList<string, CountryListCl3b.ClPrefix>>(maxPrefixCalls);

				string previousExceptionCall = string.Empty;
				SortedList<string, CountryListCl3b.ClException> exceptionsForPreviousCall = new SortedList<string, CountryListCl3b.ClException>(maxExceptionPerCall);

				string previousPrefixCall = string.Empty;
				SortedList<string, CountryListCl3b.ClPrefix> prefixesForPreviousCall = new SortedList<string, CountryListCl3b.ClPrefix>(maxPrefixPerCall);

				// A leading UTF-8 byte order mark is skipped; the rest is still decoded as
				// Windows-1252.
				int start = (read >= 3 && buffer[0] == 0xEF && buffer[1] == 0xBB && buffer[2] == 0xBF) ? 3 : 0;
				int end = 0;

				// Lines must end in CR LF, since the next start is set two bytes past the '\r'.
				// Without any '\r' in the buffer, end stays 0, so a file with no mark gives an
				// empty first line, nothing is parsed, and empty maps are swapped in.
				for (int i = start; i < read; i++)
				{
					if (buffer[i] == '\r')
					{
						end = i;
						break;
					}
				}

				// With a single-byte encoding, the byte count end minus start equals the line's
				// character count.
				string line = encoding.GetString(buffer, start, end - start);

				start = end + 2;

				RecordTypeImport previousRecord = RecordTypeImport.None;

				// An empty line ends the load even before the footer.
				while (!string.IsNullOrEmpty(line))
				{
					string[] fields = line.Split(tab);

					// A non-numeric type field makes Int32.Parse throw, which DeSerialize does not
					// catch. A numeric but unknown type falls to the default branch and is logged.
					RecordTypeImport recordType = (RecordTypeImport)Int32.Parse(fields[(int)HeaderRecordField.RecordType]);

					// Do the required thing based on type
					switch (recordType)
					{
						case RecordTypeImport.Header:
							string createDate = fields[1];
							string clubLogDate = fields[2];
							break;

						// Entity lines are self-contained; a duplicate adif number makes Add
						// throw.
						case RecordTypeImport.Entity:
							CountryListCl3b.ClEntity clEntity = ClEntity.DeSerialize(fields);
							temporary.Add(clEntity.ClAdif, clEntity);
							break;

						// Group lines drive a small state machine: a new exception group stores
						// the previous call's list, if it has records, and starts a fresh list.
						// For example, "2 A", "3", "3", "2 B" stores A with two records when B's
						// group line arrives.
						case RecordTypeImport.ExceptionCall:
							if (exceptionsForPreviousCall.Count > 0)
							{
								exceptionsTemp.Add(previousExceptionCall, exceptionsForPreviousCall);
								exceptionsForPreviousCall = new SortedList<string, CountryListCl3b.ClException>(maxExceptionPerCall);
							}
							previousExceptionCall = fields[1];
							break;

						// Records join the current group's list and are stored in the map only
						// when a later group line or the footer flushes it.
						case RecordTypeImport.Exception:
							ClException clException = ClException.DeSerialize(fields);
							exceptionsForPreviousCall.Add(clException.PrimaryKey, clException);
							break;

						case RecordTypeImport.PrefixCall:
							// The last exception group is stored at the first prefix group line,
							// and only if the line just before it was an exception record.
							if (previousRecord == RecordTypeImport.Exception)
							{
								exceptionsTemp.Add(previousExceptionCall, exceptionsForPreviousCall);
								exceptionsForPreviousCall = null;
							}

							if (prefixesForPreviousCall.Count > 0)
							{
								prefixesTemp.Add(previousPrefixCall, prefixesForPreviousCall);
								prefixesForPreviousCall = new SortedList<string, CountryListCl3b.ClPrefix>(maxPrefixPerCall);
							}
							previousPrefixCall = fields[1];
							break;

						// A duplicate PrimaryKey within one group makes SortedList.Add throw.
						case RecordTypeImport.Prefix:
							ClPrefix clPrefix = ClPrefix.DeSerialize(fields);
							prefixesForPreviousCall.Add(clPrefix.PrimaryKey, clPrefix);
							break;

						// The footer stores the final prefix group, which no later group line
						// would flush.
						case RecordTypeImport.Footer:
							prefixesTemp.Add(previousPrefixCall, prefixesForPreviousCall);
							prefixesForPreviousCall = null;
							break;

						default:
							string message = "CountryListCl3b.DeSerialize: Unexpected record type: " + line;
							Logger.Log2(message);
							break;
					}

					// Only the immediately preceding line's type is remembered, which is what the
					// prefix-group check above relies on.
					previousRecord = recordType;

					// When the last CR LF ends exactly at the end of the data, there is nothing
					// left to read.
					if (start == read)
					{
						line = null;
						break;
					}
					for (int i = start; i < read; i++)
					{
						if (buffer[i] == '\r')
						{
							end = i;
							break;
						}
					}

					line = encoding.GetString(buffer, start, end - start);

					start = end + 2;
				}

				// Copy to class level variables

				_entities = temporary;
				// The swap happens only after the whole file has parsed, so an exception during
				// parsing leaves the earlier maps in place.
				_exceptionCalls = exceptionsTemp;
				_prefixCalls = prefixesTemp;
			}
		}

		/// <summary>
		/// Returns the country combo entries, with the unknown country first.
		/// </summary>
		public override DxccEntry[] GetComboArray()
		{
			// Built once and cached statically; later calls return the same array.
			if (comboArray == null)
			{
				if (_entities.Count == 0)
				{
					Initialize();
				}
				List<DxccEntry> temp = new List<DxccEntry>(maxEntities);

				DxccEntry notFound = null;

				foreach (ClEntity clEntity in _entities.Values)
				{
					string name = clEntity.ClName;
					int dxcc = clEntity.ClAdif;

					DxccEntry dxccEntry = new DxccEntry(CountryList.NormalizeCountryCase(name), dxcc);

					// The placeholder entity 0 is held aside so that it lands first after the rest
					// are sorted with DxccEntry's default ordering. If no entity 0 is loaded, the
					// first element is null.
					if (dxcc == 0)
					{
						notFound = dxccEntry;
					}
					else
					{
						temp.Add(dxccEntry);
					}
				}
				temp.Sort();
				temp.Insert(0, notFound);
				comboArray = temp.ToArray();
			}
			return comboArray;
		}

        /// <summary>
        /// Returns combo wanted for NewLogSheet.
        /// </summary>
        public override string[] GetComboArrayNewLogSheet()
        {
            // Same build as GetComboArray, but it keeps only the normalized names, sorted with the
            // default string ordering, with the entity 0 name first.
            if (comboArrayNewLogSheet == null)
            {
                if (_entities.Count == 0)
                {
                    Initialize();
                }
                List<string> temp = new List<string>(maxEntities);

                string notFound = null;

                foreach (ClEntity clEntity in _entities.Values)
                {
                    string name = CountryList.NormalizeCountryCase(clEntity.ClName);
                    int dxcc = clEntity.ClAdif;

                    if (dxcc == 0)
                    {
                        notFound = name;
                    }
                    else
                    {
                        temp.Add(name);
                    }
                }
                temp.Sort();
                temp.Insert(0, notFound);
                comboArrayNewLogSheet = temp.ToArray();
            }
            return comboArrayNewLogSheet;
        }


        #endregion

        #region Private lookup methods


        /// <summary>
        /// Certain suffixes change the search: a suffix that passes the US or Canada test is itself
        /// looked up as a prefix, and a maritime-mobile suffix yields a synthetic prefix with adif
        /// 0 and an open date range. If the suffix search finds nothing, the base call is searched.
        /// </summary>
        private ClPrefix LookupCallsign(string callsign, DateTime qsoDate, string callsignSuffix)
        {
            ClPrefix clPrefix = null;

            if ((Callsign.IsUsaSuffix(callsignSuffix)) || (Callsign.IsCanadaSuffix(callsignSuffix)))
            {
                clPrefix = LookupCallsign(callsignSuffix, qsoDate);
            }
            else if (Callsign.IsMaritimeMobileSuffix(callsignSuffix))
            {
                clPrefix = new ClPrefix(){ClAdif = 0};
            }

            if (clPrefix == null)
            {
                clPrefix = LookupCallsign(callsign, qsoDate);
            }

            return clPrefix;
        }

        /// <summary>
        /// Tries the uppercased call and then drops one trailing character at a time until a dated
        /// prefix matches. For example, "ab12" tries AB12, AB1, AB and then A, returning null after
        /// A fails or at once for an empty string.
        /// </summary>
        private ClPrefix LookupCallsign(string callsign, DateTime qsoDate)
        {
            ClPrefix clPrefix = null;

            string callsignPrefix = callsign.ToUpper();

            while ((clPrefix == null) && (callsignPrefix.Length >= 1))
            {
                clPrefix = LookupPrefix(callsignPrefix, qsoDate);
                callsignPrefix = callsignPrefix.Substring(0, callsignPrefix.Length - 1);
            }

            return clPrefix;
        }


        /// <summary>
        /// Needs an exact key match; it returns the first record in key order whose inclusive range
        /// holds the date, so earlier starts are tried first.
        /// </summary>
        private ClPrefix LookupPrefix(string callsignPrefix, DateTime qsoDate)
        {
            ClPrefix clPrefix = null;

            SortedList<string, CountryListCl3b.ClPrefix> sortedList;
            if (_prefixCalls.TryGetValue(callsignPrefix, out sortedList))
            {
                foreach (ClPrefix prefix in sortedList.Values)
                {
                    DateTime start = prefix.ClStart;
                    DateTime end = prefix.ClEnd;

                    if ((qsoDate >= start) && (qsoDate <= end))
                    {
                        clPrefix = prefix;
                        break;
                    }
                }
            }

            return clPrefix;
        }


        /// <summary>
        /// Returns null when the adif number is not loaded or when the date falls outside the
        /// entity's inclusive range.
        /// </summary>
        private ClEntity LookupEntity(ClPrefix clPrefix, DateTime qsoDate)
        {
            ClEntity clEntity;
            if (_entities.TryGetValue(clPrefix.ClAdif, out clEntity))
            {
                DateTime start = clEntity.ClStart;
                DateTime end = clEntity.ClEnd;

                if ((qsoDate < start) || (qsoDate > end))
                {
                    clEntity = null;
                }
            }

            return clEntity;
        }


        private ClEntity LookupEntity(int dxcc)
        {
            // Returns null for a number that is not loaded.
            ClEntity clEntity;
            // TryGetValue sets clEntity to null on a miss.
            _entities.TryGetValue(dxcc, out clEntity);

            return clEntity;
        }


        /// <summary>
        /// Matches the call exactly and with case intact, unlike the prefix search, which
        /// uppercases. It returns the first record in key order whose inclusive range holds the
        /// date.
        /// </summary>
        private ClException LookupException(string call, DateTime qsoDate)
        {
            ClException clException = null;

            SortedList<string, CountryListCl3b.ClException> sortedList;
            if (_exceptionCalls.TryGetValue(call, out sortedList))
            {
                foreach (ClException exception in sortedList.Values)
                {
                    DateTime start = DateTime.MinValue;
                    DateTime end = DateTime.MaxValue;

                    start = exception.ClStart;
                    end = exception.ClEnd;

                    if ((qsoDate >= start) && (qsoDate <= end))
                    {
                        clException = exception;
                        break;
                    }
                }
            }
            return clException;
        }
        #endregion


        /// <summary>
        /// One entity row. The defaults of -1, empty strings, and a MinValue to MaxValue range
        /// stand for absent values, and the serializer maps the range defaults to empty fields.
        /// </summary>
        public class ClEntity
        {
            #region Autoproperties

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

            #endregion
            #region serialize/deserialize

            /// <summary>
            /// Writes 13 tab fields. Dates go out as ToBinary numbers, which keep the DateTime
            /// kind, and an open-range default goes out as an empty field.
            /// </summary>
            public string Serialize()
			{
				string clStart = (this.ClStart == DateTime.MinValue) ? string.Empty : this.ClStart.ToBinary().ToString();
				string clEnd = (this.ClEnd == DateTime.MaxValue) ? string.Empty : this.ClEnd.ToBinary().ToString();
				string clWhitelistStart = (this.ClWhitelistStart == DateTime.MinValue) ? string.Empty : this.ClWhitelistStart.ToBinary().ToString();

				// Booleans are written as 1 or 0; DeSerialize reads any text other than "0" as
				// true.
				string clDeleted = ClDeleted ? "1" : "0";
				string clWhiteList = ClWhitelist ? "1" : "0";

				return string.Format("{0}\t{1}\t{2}\t{3}\t{4}\t{5}\t{6}\t{7}\t{8}\t{9}\t{10}\t{11}\t{12}",
					(int)RecordTypeImport.Entity,
					this.ClAdif,
					this.ClName,
					this.ClPrefix,
					clDeleted,
					this.ClCqz,
					this.ClCont,
					this.ClLong,
					this.ClLat,
					clStart,
					clEnd,
					clWhiteList,
					clWhitelistStart
					);
			}


			/// <summary>
			/// Field positions mirror Serialize, from index 1 to 12. Too few fields throws
			/// IndexOutOfRangeException, and a bad number throws from Parse.
			/// </summary>
			public static ClEntity DeSerialize(string[] fields)
			{
				ClEntity clEntity = new ClEntity()
				{
					ClAdif = Int32.Parse(fields[1]),
					ClName = fields[2],
					ClPrefix = fields[3],
					ClDeleted = fields[4] != "0" ? true : false,
					ClCqz = Int32.Parse(fields[5]),
					ClCont = fields[6],
					ClLong = fields[7],
					ClLat = fields[8],
					ClStart = (fields[9].Length == 0) ? DateTime.MinValue : DateTime.FromBinary(Int64.Parse(fields[9])),
					ClEnd = (fields[10].Length == 0) ? DateTime.MaxValue : DateTime.FromBinary(Int64.Parse(fields[10])),
					ClWhitelist = fields[11] != "0" ? true : false,
					ClWhitelistStart = (fields[12].Length == 0) ? DateTime.MinValue : DateTime.FromBinary(Int64.Parse(fields[12])),
				};

				return clEntity;
			}
            #endregion
        }


        /// <summary>
        /// One exception row, tied to a single full call and date range; ClPrefix reuses the same
        /// fields for prefix rows.
        /// </summary>
        public class ClException
        {
            #region Autoproperties

            public string ClCall { get; set; } = string.Empty;
			public string ClEntity { get; set; } = string.Empty;
			public int ClAdif { get; set; } = -1;
			public int ClCqz { get; set; } = -1;
			public string ClCont { get; set; } = string.Empty;
			public string ClLong { get; set; } = string.Empty;
			public string ClLat { get; set; } = string.Empty;
			public DateTime ClStart { get; set; } = DateTime.MinValue;
			public DateTime ClEnd { get; set; } = DateTime.MaxValue;

            #endregion

            /// <summary>
            /// The call followed by start and end as 14 digits each. With the default range, call
            /// "AB1" gives AB1, then 00010101000000, then 99991231235959. Within one list every key
            /// shares the call, so order runs by start and then by end.
            /// </summary>
            public string PrimaryKey
            {
                get
                {
                    return string.Format("{0}{1:yyyyMMddHHmmss}{2:yyyyMMddHHmmss}", ClCall, ClStart, ClEnd);
                }
            }
            #region serialize/deserialize

            /// <summary>
            /// Virtual so that ClPrefix can write record type 5 through the same call in Serialize.
            /// </summary>
            public virtual string Serialize()
			{
				string clStart = (this.ClStart == DateTime.MinValue) ? string.Empty : this.ClStart.ToBinary().ToString();
				string clEnd = (this.ClEnd == DateTime.MaxValue) ? string.Empty : this.ClEnd.ToBinary().ToString();

				return string.Format("{0}\t{1}\t{2}\t{3}\t{4}\t{5}\t{6}\t{7}\t{8}\t{9}",
					(int)RecordTypeExport.Exception,
					this.ClCall,
					this.ClEntity,
					this.ClAdif,
					this.ClCqz,
					this.ClCont,
					this.ClLong,
					this.ClLat,
					clStart,
					clEnd
					);
			}


			/// <summary>
			/// Reads the 10 fields written by Serialize; an empty date field restores the MinValue
			/// or MaxValue default.
			/// </summary>
			public static ClException DeSerialize(string[] fields)
			{
				ClException clException = new CountryListCl3b.ClException()
				{
					ClCall = fields[1],
					ClEntity = fields[2],
					ClAdif = Int32.Parse(fields[3]),
					ClCqz = Int32.Parse(fields[4]),
					ClCont = fields[5],
					ClLong = fields[6],
					ClLat = fields[7],
					ClStart = (fields[8].Length == 0) ? DateTime.MinValue : DateTime.FromBinary(Int64.Parse(fields[8])),
					ClEnd = (fields[9].Length == 0) ? DateTime.MaxValue : DateTime.FromBinary(Int64.Parse(fields[9]))
				};

				return clException;
			}
            #endregion
        }


        /// <summary>
        /// Shares the exception fields and PrimaryKey; it differs only in record type and in how
        /// dates are written.
        /// </summary>
        public class ClPrefix : ClException
        {
            /// <summary>
            /// Both dates are always written as ToBinary numbers, including the MinValue and
            /// MaxValue defaults, so prefix lines never have empty date fields.
            /// </summary>
            public override string Serialize()
            {
                return string.Format("{0}\t{1}\t{2}\t{3}\t{4}\t{5}\t{6}\t{7}\t{8}\t{9}",
                    (int)RecordTypeExport.Prefix,
                    this.ClCall,
                    this.ClEntity,
                    this.ClAdif,
                    this.ClCqz,
                    this.ClCont,
                    this.ClLong,
                    this.ClLat,
                    this.ClStart.ToBinary(),
                    this.ClEnd.ToBinary()
                    );
            }


            /// <summary>
            /// The new keyword hides the base static method, so ClPrefix.DeSerialize must be called
            /// through this type. Both date fields must hold numbers, because an empty field fails
            /// Int64.Parse.
            /// </summary>
            public static new ClPrefix DeSerialize(string[] fields)
            {
                ClPrefix clPrefix = new ClPrefix()
                {
                    ClCall = fields[1],
                    ClEntity = fields[2],
                    ClAdif = Int32.Parse(fields[3]),
                    ClCqz = Int32.Parse(fields[4]),
                    ClCont = fields[5],
                    ClLong = fields[6],
                    ClLat = fields[7],
                    ClStart = DateTime.FromBinary(Int64.Parse(fields[8])),
                    ClEnd = DateTime.FromBinary(Int64.Parse(fields[9])),
                };

                return clPrefix;
            }
        }
    }
}

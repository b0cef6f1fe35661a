/*
 * Decides whether a DXCC entity or callsign counts as European, using lists held in an XML file.
 * On the first IsEuropean call it copies the installed file to the application path if that copy
 * is absent. It may download a newer version, then loads the month entry that applies to the
 * current UTC month into a static DXCC set and a prefix regex. Later calls only consult that
 * static state. loadCountriesFile rethrows any failure wrapped with the stage it had reached.
 */
using System;
using System.IO;
using System.Xml;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using QuavaVan.PublicService;

namespace QuavaVan.FistsActivities
{
	class EucwDxccEntities
	{
		/// <summary>
		/// DXCC ids of the chosen month, each stored as both key and value; an empty set is what
		/// makes IsEuropean load.
		/// </summary>
		private static Dictionary<int, int> europeDxccs = new Dictionary<int, int>(100);
		/// <summary>
		/// Built from the month's callsign prefixes by loadCountriesFile.
		/// </summary>
		private static Regex callsignRegex = null;

		private static readonly string eucwCountriesFileName = "eucwSnakesAndLaddersCountries.xml";
		/// <summary>
		/// The download block in updateCountriesFile runs only while this is false, and its finally
		/// block sets it true, so at most one attempt is made per process.
		/// </summary>
		private static bool downloadedCountries = true;

		private static string eucwCountriesInstallationPath = string.Empty;
		/// <summary>
		/// Path of the copy shipped with the installation, built once and then cached.
		/// </summary>
		public static string EucwCountriesInstallationPath
		{
			get
			{
				if (eucwCountriesInstallationPath.Length == 0)
				{
					eucwCountriesInstallationPath =
						Utilities.InstallationPath + @"\" + eucwCountriesFileName;
				}
				return eucwCountriesInstallationPath;
			}
		}

		private static string eucwCountriesPath = string.Empty;
		/// <summary>
		/// Working copy under the application path; IsEuropean loads it and a newer download
		/// overwrites it.
		/// </summary>
		public static string EucwCountriesPath
		{
			get
			{
				if (eucwCountriesPath.Length == 0)
				{
					eucwCountriesPath = Utilities.ProductNameAppPath + @"\" + eucwCountriesFileName;
				}
				return eucwCountriesPath;
			}
		}

		internal static bool IsEuropean(int dxcc, string call)
		{
			// Loading runs only while the DXCC set is empty, using the current UTC year and month
			// to choose the month entry.
			if (europeDxccs.Count == 0)
			{
				DateTime now = DateTime.UtcNow;

				updateCountriesFile(now.Year, now.Month);
				loadCountriesFile(EucwCountriesPath, now.Year, now.Month);
			}

			// Either test is enough, e.g. a call beginning with a listed prefix counts even when
			// its DXCC id is not in the set.
			return europeDxccs.ContainsKey(dxcc) || callsignRegex.IsMatch(call);
		}

		private static void updateCountriesFile(int yearNumber, int monthNumber)
		{
			string stage = string.Empty;

			// Seeds the working copy from the installed file the first time.
			if (!File.Exists(EucwCountriesPath))
			{
				Utilities.SafeCopyFile(EucwCountriesInstallationPath, EucwCountriesPath);
			}

			if (!downloadedCountries)
			{
				try
				{
					// The download is written beside the working copy with a .tmp extension and
					// compared before replacing anything.
					string tempFilePath = Path.ChangeExtension(EucwCountriesPath, "tmp");
					if (File.Exists(tempFilePath))
					{
						stage = "delete old file " + tempFilePath;
						Utilities.ClearReadOnlyFlag(tempFilePath);
						File.Delete(tempFilePath);
					}
					PublicService.PublicService ws = Utilities.GetPublicService();
					stage = "download file " + eucwCountriesFileName;
					byte[] content = ws.EucwSnakesAndLaddersCountriesBytes();
					stage = "write to file " + tempFilePath;
					File.WriteAllBytes(tempFilePath, content);

					XmlDocument oldFile = new XmlDocument();
					// A null resolver stops XmlDocument from fetching external resources
					// referenced by the file.
					oldFile.XmlResolver = null;
					XmlDocument newFile = new XmlDocument();
					newFile.XmlResolver = null;
					stage = "load old file " + EucwCountriesPath;
					oldFile.Load(EucwCountriesPath);
					stage = "load new file " + tempFilePath;
					newFile.Load(tempFilePath);
					stage = "get old version number from " + EucwCountriesPath;
					int oldVersion;
					// TryParse leaves 0 on a missing or non-numeric version, so such a file counts
					// as version 0 and any positive new version is newer.
					int.TryParse(oldFile.DocumentElement.GetAttribute("version"), out oldVersion);
					stage = "get new version number from " + tempFilePath;
					int newVersion; 
					int.TryParse(newFile.DocumentElement.GetAttribute("version"), out newVersion);
					if (newVersion > oldVersion)
					{
						// The download replaces the in-memory lists and is copied over the working
						// copy only if it loads; a load failure throws into the catch below.
						if (loadCountriesFile(tempFilePath, yearNumber, monthNumber))
						{
							stage = string.Format("copy {0} to {1}", tempFilePath, EucwCountriesPath);
							Utilities.SafeCopyFile(tempFilePath, EucwCountriesPath);
							Logger.Log2(string.Format("Replaced {0} version {1} with version {2}",
								eucwCountriesFileName, oldVersion.ToString(), newVersion.ToString()));
						}
					}
				}
				catch (Exception x)
				{
					// Failure only informs the user and logs the stage, and IsEuropean then loads
					// the existing working copy.
					MessageBox.Show("The program was unable to download the latest list of European countries.\r\n\r\n" +
						"You can still submit your EuCW Snakes & Ladders entry.\r\n\r\n\r\n" +
						"(" + x.Message + ")", "Failed to download latest European countries list",
						MessageBoxButtons.OK, MessageBoxIcon.Information);
					Logger.Log2("Failed to " + stage, x);
				}
				finally
				{
					downloadedCountries = true;
				}
			}
		}

		private static bool loadCountriesFile(string path, int yearNumber, int monthNumber)
		{
			bool result = false;
			string stage = string.Empty;

			try
			{
				XmlDocument doc = new XmlDocument();
				doc.XmlResolver = null;

				// Previous lists are cleared before parsing so they are fully replaced.
				europeDxccs.Clear();
				callsignRegex = null;

				stage = "load file " + path;
				doc.Load(path);

				stage = "get version number from " + EucwCountriesPath;
				int version;
				int.TryParse(doc.DocumentElement.GetAttribute("version"), out version);

				XmlNodeList monthNodes = doc.DocumentElement.GetElementsByTagName("month");
				// The descending comparer puts the newest month first, so the loop below takes the
				// latest month starting on or before the requested one, e.g. months 2023-01 and
				// 2024-06 with request 2024-03 choose 2023-01.
				SortedDictionary<DateTime, XmlElement> sortedMonths = new SortedDictionary<DateTime, XmlElement>(new DateDescComparer());

				stage = "read months from " + path;
				foreach (XmlElement monthElement in monthNodes)
				{
					// use first day of each month as sort key
					string monthStartDateText = monthElement.GetAttribute("startDate");
					// startDate must begin with a four-digit year at characters 0-3 and a
					// two-digit month at 5-6; the day is ignored. Two months with the same year
					// and month throw on Add.
					DateTime monthStartDate = new DateTime(
						int.Parse(monthStartDateText.Substring(0, 4)),
						int.Parse(monthStartDateText.Substring(5, 2)),
						1);
					sortedMonths.Add(monthStartDate, monthElement);
				}

				XmlElement monthFound = null;
				DateTime dateCheck = new DateTime(yearNumber, monthNumber, 1);
				foreach (DateTime dt in sortedMonths.Keys)
				{
					if (dt <= dateCheck)
					{
						monthFound = sortedMonths[dt];
						break;
					}
				}

				// No month starts on or before the requested date; the empty message gets the
				// stage text in the catch.
				if (monthFound == null)
				{
					stage = "find <month> element in " + EucwCountriesInstallationPath;
					throw new ApplicationException(string.Empty);
				}

				foreach (XmlElement countryNode in monthFound.GetElementsByTagName("country"))
				{
					int dxccId = int.Parse(countryNode.GetAttribute("dxcc"));
					// A DXCC id repeated within one month throws on Add.
					europeDxccs.Add(dxccId, dxccId);
				}

				XmlElement callsignsNode = null;
				XmlNodeList callsignsList = monthFound.GetElementsByTagName("callsigns");
				// The month must hold exactly one <callsigns> element.
				if (callsignsList.Count != 1)
				{
					stage = "find exactly 1 <callsigns> element";
					throw new ApplicationException(string.Empty);
				}
				callsignsNode = (XmlElement)callsignsList[0];

				stage = "construct regular expression";

				string[] callsignPrefixes = callsignsNode.InnerText.Split(new char[] { ' ', '\r', '\n', '\t' }, StringSplitOptions.RemoveEmptyEntries);
				string pat = string.Empty;
				foreach (string prefix in callsignPrefixes)
				{
					// Each prefix is anchored at the start, giving "(^G)|(^M)" for prefixes G and
					// M. Prefixes are inserted as regex text. With no prefixes the pattern
					// matches no callsign.
					pat += string.Format("{0}(^{1})", (pat.Length == 0 ? "" : "|"), prefix);
				}
				callsignRegex = new Regex((pat.Length == 0) ? "(?!)" : pat);

				result = true;
			}
			catch (Exception x)
			{
				// Every failure, including the empty-message exceptions above, is rethrown with
				// the stage, e.g. "Failed to find exactly 1 <callsigns> element. ".
				throw new ApplicationException("Failed to " + stage + ". " + x.Message, x);
			}
			return result;
		}

		/// <summary>
		/// Reverses DateTime order, so later dates sort before earlier ones.
		/// </summary>
		public class DateDescComparer : IComparer<DateTime>
		{
			public int Compare(DateTime x, DateTime y)
			{
				int result;
				if (x < y)
				{
					result = 1;
				}
				else if (x > y)
				{
					result = -1;
				}
				else
				{
					result = 0;
				}
				return result;
			}
		}

	} // class EucwDxccEntities
}

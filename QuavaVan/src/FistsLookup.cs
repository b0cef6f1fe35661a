/*
 * Loads a tab-separated member list file into per-instance lookups by callsign and by member
 * number, plus static sets of club numbers and a highest-member figure. CreateMemberList converts
 * a comma-separated source list into that tab-separated file. createMemberListFromSynetraCoUk
 * validates each row, decoding its packed hex field with DecodeProperties, and writes a ".new"
 * file. Its header carries version, date, a checksum and the highest member number, and
 * replaceSynetraMembersFile then swaps it in, keeping the previous file as ".old". Load runs
 * initializeList, which reads that header through OpenMembersFile, decodes each row again and
 * recomputes the checksum, throwing if it does not match. The static club checks and MaxMemberNo
 * read state set by the most recent initializeList, so a load must come first.
 */
#define DEBUG

using System;
using System.IO;
using System.Diagnostics;
using System.Collections;
using System.Collections.Generic;
using Microsoft.VisualBasic.FileIO;

using System.Net.Security;
using System.Data.OleDb;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace QuavaVan
{
	/// <summary>
	/// Description of FistsLookup.
	/// </summary>
	internal class FistsLookup
	{
		// Maximum number of SYNETRA members per year
		private const int membersPerYear = 650;

		// Default Maximum number of SYNETRA members
		private const int defaultMaxMemberNo = 30000;

		// Total number of the fields expected in the SYNETRA.co.uk file
		private const int lapsedClubColumns = 4;
		/// <summary>
		/// At load, a row with fewer fields than this is rejected. At import, a row must have
		/// exactly this many or lapsedClubColumns.
		/// </summary>
		private const int totalColumns = 5;  // SYNETRA number, callsign, name, location, properties
		/// <summary>
		/// Number to Additonal index the split row. Active equals Additonal because that value is
		/// packed inside the same column, and ClubType, Chapter and AwardsStart name digits inside
		/// the decoded field, not row columns.
		/// </summary>
		private enum SynetraCoUkColumns
		{
			Number = 0,
			Callsign = 1,
			Name = 2,
			Location = 3,
			Additonal = 4,
			Active = 4,			// Supplied in a packed field
			ClubType = 5,	// Supplied in a packed field
			Chapter = 6,		// Supplied in a packed field
			AwardsStart = 7 // Supplied in a packed field
		}
		
		public enum Active
		{
			InActive = 0,
			Active
		}
		
		/// <summary>
		/// Single-bit values; import accepts None or exactly one of these, and any other decoded
		/// value is logged but still imported.
		/// </summary>
		[Flags]
		public enum Chapter
		{
			None = 0,
			EU = 1,
			NA = 2,
			DU = 4,
			EA = 8
		}
		/// <summary>
		/// Values 0, 1, 3 and 5 are the only club type digits the import writes out; rows decoding
		/// to other digits are left out.
		/// </summary>
		public enum ClubType
		{
			None,
			Club,
			NationalHqClub = 3,
			InternationalHqClub = 5
		}
		
		// Digit positions within the decoded properties
		private const int activeIndex = 1;
		private const int clubTypeIndex = 3;
		private const int chaptersIndex = 5;
		/// <summary>
		/// Date digit positions: DecodeProperties assembles the day count from positions 7, 6, 4, 2
		/// and 0, ten-thousands down to units.
		/// </summary>
		private const int unitsIndex = 0;
		private const int tensIndex = 2;
		private const int hundredsIndex = 4;
		private const int thousandsIndex = 6;
		private const int tenThousandsIndex = 7;
		// Divisor used when decoding the properties
		private const int factor = 7;
		/// <summary>
		/// The XOR mask applied, together with the divisor above, in DecodeProperties before the
		/// member number is added.
		/// </summary>
		private const ulong neq = 0x0a0a0a0a;

		/// <summary>
		/// Keyed and valued by member number; static, so shared by all instances and replaced each
		/// time any instance runs initializeList.
		/// </summary>
		private static Dictionary<int, int> internationalHqClubsList = null;
		private static Dictionary<int, int> nationalHqClubsList = null;
		private static Dictionary<int, int> associatedClubList = null;

		/// <summary>
		/// Taken from the members file header by initializeList; MaxMemberNo grows its estimate
		/// from these two values.
		/// </summary>
		private static int highestKnownMemberNo = 0;
		private static DateTime highestKnownMemberNoDate = DateTime.MinValue;

		/// <summary>
		/// Zero makes the next MaxMemberNo read recompute the value; initializeList resets it so a
		/// newly loaded header takes effect.
		/// </summary>
		private static int maxMemberNo = 0;  // Invalid; save having to look it up every time
		
		// This is the 1st January 1987
		private static readonly DateTime dayBaseLine = new DateTime(1987, 1, 1);
		
		/// <summary>
		/// Header field order, used both when writing the tab-separated header and when reading it
		/// back. The comma-separated import source is read with the same indices for Version and
		/// Date.
		/// </summary>
		private enum MembersFileHeaderFields
		{
			Comment = 0,
			Version,
			Date,
			Checksum,
			HighestMemberNo,
			HighestMemberNoDate,
		}
		private static readonly char[] tab = new [] { '\t' };
		
		private static readonly char[] comma = new [] { ',' };

		/// <summary>
		/// Written as the header's first field; the reader never parses it.
		/// </summary>
		private static readonly string doNotEdit = "Please don't edit this file.  It is generated automatically by the program and changes to it may stop the program from working correctly.";

		/// <summary>
		/// Immutable once built: every field is set only in the constructor and exposed through
		/// get-only properties.
		/// </summary>
		public class MemberDetails
		{
			private Int32 number;
			private string callsign;
			private string name;
			private ClubType club;
			private Chapter chapter;			
			private DateTime awardsFrom;

			/// <summary>
			/// One shared instance with number 0 and empty strings, handed out on every lookup miss
			/// instead of null.
			/// </summary>
			private static readonly MemberDetails emptyDetails = new MemberDetails(0, String.Empty, String.Empty, ClubType.None, Chapter.None, Utilities.FistsFormedDate);

			public MemberDetails(Int32 number, string callsign, string name, ClubType club, Chapter chapter, DateTime awardsFrom)
			{
				this.number = number;
				this.callsign = callsign;
				this.name = name;
				this.club = club;
				this.chapter = chapter;
				this.awardsFrom = awardsFrom;
			}

			public static MemberDetails EmptyDetails
			{
				get
				{
					return emptyDetails;
				}
			}

			public Int32 Number
			{
				get
				{
					return number;
				}
			}
			
			public string Callsign
			{
				get
				{
					return callsign;
				}	
			}
			
			public string Name
			{
				get
				{
					return name;
				}	
			}

			public ClubType Club
			{
				get
				{
					return club;
				}	
			}
			
			public Chapter Chapter
			{
				get
				{
					return chapter;
				}	
			}						

			public DateTime AwardsFrom
			{
				get
				{
					return awardsFrom;
				}	
			}

			public override string ToString()
			{
				return string.Format("{0}, {1}, {2}, {3}, {4}, {5}", this.number.ToString(), this.callsign, this.name, this.club.ToString(), this.chapter.ToString(), this.awardsFrom.ToString("yyyy/MM/dd"));
			}
		}

		/// <summary>
		/// Both indexes hold the same MemberDetails objects. Values are lists because a number or
		/// callsign may appear on several rows. They stay null until initializeList runs.
		/// </summary>
		private Dictionary<string, List<MemberDetails>> membersByCallsign = null;
		private Dictionary<int, List<MemberDetails>> membersByNumber = null;

		public FistsLookup()
		{
		}

		public DateTime Load()
		{
			return initializeList();
		}

		/// <summary>
		/// Appends one new record to both indexes, creating a list the first time a key is seen.
		/// Repeats are kept in file order, so index 0 of a list is always the earliest row.
		/// </summary>
		private void addToLists(int number, string callsign, string name, ClubType club, Chapter chapter, DateTime awardsFrom)
		{
			MemberDetails memberDetails = new MemberDetails(number, callsign, name, club, chapter, awardsFrom);

			if (membersByNumber.ContainsKey(number))
			{
				List<MemberDetails> memberList = membersByNumber[number];
				memberList.Add(memberDetails);
			}
			else
			{
				List<MemberDetails> memberList = new List<MemberDetails>(3);
				memberList.Add(memberDetails);
				membersByNumber.Add(number, memberList);
			}

			if (membersByCallsign.ContainsKey(callsign))
			{
				List<MemberDetails> memberList = membersByCallsign[callsign];
				memberList.Add(memberDetails);
			}
			else
			{
				List<MemberDetails> memberList = new List<MemberDetails>(3);
				memberList.Add(memberDetails);
				membersByCallsign.Add(callsign, memberList);
			}			
		}

		/// <summary>
		/// Rebuilds every index from scratch and returns the header's file date. The indexes and
		/// static club sets are replaced before any row is parsed, so a short row, a bad number
		/// (int.Parse throws FormatException) or a checksum mismatch leaves them holding only the
		/// rows read so far.
		/// </summary>
		protected DateTime initializeList()
		{
		    DateTime searchStart = DateTime.Now;  // Used to measure elapsed time getting list initialised
			DateTime fileDate = DateTime.MinValue;
			int version;
			long checksum;
			int highestMemberNo;
			DateTime highestMemberNoDate;
			int lineCount = 0;
			int calculatedChecksum = 0;
			
			// The using block closes the file even when a row throws, and the checksum is only
			// compared after the file is closed.
			using (StreamReader reader = OpenMembersFile(out version, out fileDate, out checksum, out highestMemberNo, out highestMemberNoDate))
			{
				// The checksum is seeded with the version. It must be built the same way as
				// checksumHashCodes in createMemberListFromSynetraCoUk.
				calculatedChecksum = version;
				
				// Capacities are only initial sizing hints; the dictionaries grow past them as
				// needed.
				membersByCallsign = new Dictionary<string, List<MemberDetails>>(20000);
				membersByNumber = new Dictionary<int, List<MemberDetails>>(20000);
				
				internationalHqClubsList = new Dictionary<int, int>(10);
				nationalHqClubsList = new Dictionary<int, int>(4);
				associatedClubList = new Dictionary<int, int>(350);

				while (!reader.EndOfStream)
				{
					string line = reader.ReadLine();
					string[] columns = line.Split(tab);
					lineCount++;
					// Rows with extra fields are accepted and the extras ignored.
					if (columns.Length < totalColumns)
						throw new ApplicationException("The member list file format is invalid: too few fields");
					int number = int.Parse(columns[(int)SynetraCoUkColumns.Number]);
					string callsign = columns[(int)SynetraCoUkColumns.Callsign];					
					string name = columns[(int)SynetraCoUkColumns.Name];					
					string location = columns[(int)SynetraCoUkColumns.Location];
					string additional = columns[(int)SynetraCoUkColumns.Additonal];

					Active active;
					ClubType club;
					Chapter chapter;
					DateTime awardsFrom;
					byte uactive, uclub, uchapter;
					// The import writes four tabs on every row, so a row whose source had no
					// packed field arrives here with an empty fifth field rather than too few
					// fields.
					if (additional.Length == 0)
					{
						// Lapsed club rows are imported without a packed field, as inactive clubs
						uactive = 0;
						uclub = 1;
						uchapter = (byte)Chapter.None;
						awardsFrom = Utilities.FistsFormedDate;
					}
					else
						DecodeProperties(additional, number, out uactive, out uclub, out uchapter, out awardsFrom);

					// These casts do no range check; a digit outside the declared values becomes
					// an unnamed enum value and matches no case below.
					active = (Active)uactive;
					club = (ClubType)uclub;
					chapter = (Chapter)uchapter;

					// Record the club types
					switch (club)
					{
						// Each ContainsKey guard stops Add from throwing when the same number
						// appears on several rows.
						case ClubType.InternationalHqClub:
							if (!internationalHqClubsList.ContainsKey(number))
							{
								internationalHqClubsList.Add(number, number);
							}
							break;
						case ClubType.NationalHqClub:
							if (!nationalHqClubsList.ContainsKey(number))
							{
								nationalHqClubsList.Add(number, number);
							}
							break;
						case ClubType.Club:
							if (!associatedClubList.ContainsKey(number))
							{
								associatedClubList.Add(number, number);
							}
							break;
					}
					
					// These four terms must match the sum added at import (number + line1.Length +
					// active + club type). Otherwise every load fails the checksum.
					calculatedChecksum += number;
					// ReadLine strips the line terminator, so this is the same length as line1 at
					// import, which never had one.
					calculatedChecksum += line.Length;
					calculatedChecksum += (int)active;
					calculatedChecksum += (int)club;

					addToLists(number, callsign, name, club, chapter, awardsFrom);
				}

				addToLists(2, "G0XAF", "Sam", ClubType.None, Chapter.EU, Utilities.FistsFormedDate);
			}
			
			if (calculatedChecksum != checksum)
				throw new ApplicationException("The member list file is damaged: invalid checksum");

			highestKnownMemberNo = highestMemberNo;
			highestKnownMemberNoDate = highestMemberNoDate;
			// Forces MaxMemberNo to recompute from the newly read header on its next use.
			maxMemberNo = 0;  // Recalculated when next used
			
			return fileDate;
		}

		/// <summary>
		/// The stored callsign is matched against the key from Callsign.GetCallsign(...).BaseHash,
		/// so stored entries are only found if they equal that key. When several rows share it, the
		/// first is returned. A miss, or a call before Load, yields EmptyDetails and false.
		/// </summary>
		public bool LookUp(string baseCallsign, out MemberDetails memberDetails)
		{
			string callsign = Callsign.GetCallsign(baseCallsign).BaseHash;
				
			// Sanity check: shouldn't happen
			if (membersByNumber == null || membersByCallsign == null)
			{
				memberDetails = MemberDetails.EmptyDetails;
				return false;
			}

			if (membersByCallsign.ContainsKey(callsign))
			{
				List<MemberDetails> memberDetailsList = membersByCallsign[callsign];
				memberDetails = memberDetailsList[0];
				return true;
			}
			else
			{
				memberDetails = MemberDetails.EmptyDetails;
				return false;
			}
		}
		
		/// <summary>
		/// Returns the index's own list, not a copy, so changes to it alter the loaded data. Unlike
		/// the callsign overload there is no null guard, so calling it before Load throws
		/// NullReferenceException.
		/// </summary>
		public bool LookUp(int memberNumber, out List<MemberDetails> memberDetailsList)
		{
			if (membersByNumber.ContainsKey(memberNumber))
			{
				memberDetailsList = membersByNumber[memberNumber];
				
				return true;
			}
			else
			{
				memberDetailsList = null;
				
				return false;
			}
		}
		
		/// <summary>
		/// The three static club checks each log and throw until some instance has loaded a list;
		/// after that they test membership in the set built by the most recent load.
		/// </summary>
		public static bool IsFistsAssociatedClub(int number)
		{
			if (associatedClubList == null)
			{
				Logger.Log("FistsLookup.IsFistsAssociatedClub", "initializeList hasn't been called");
				throw new ApplicationException("FistsLookup.IsFistsAssociatedClub: initializeList hasn't been called");
			}
			return associatedClubList.ContainsKey(number);
		}

		public static bool IsFistsNationalHqClub(int number)
		{
			if (nationalHqClubsList == null)
			{
				Logger.Log("FistsLookup.IsFistsNationalHqClub", "initializeList hasn't been called");
				throw new ApplicationException("FistsLookup.IsFistsNationalHqClub: initializeList hasn't been called");
			}
			return nationalHqClubsList.ContainsKey(number);
		}

		public static bool IsFistsInternationalHqClub(int number)
		{
			if (internationalHqClubsList == null)
			{
				Logger.Log("FistsLookup.IsFistsInternationalHqClub", "initializeList hasn't been called");
				throw new ApplicationException("FistsLookup.IsFistsInternationalHqClub: initializeList hasn't been called");
			}
			return internationalHqClubsList.ContainsKey(number);
		}

		/// <summary>
		/// Estimates the current top member number as the header's figure plus a pro-rata 650 per
		/// year since its date, plus one extra year. For example, 25000 recorded 730 days ago gives
		/// 25000 + 730 * 650 / 365 + 650 = 25000 + 1300 + 650 = 26950. The result is cached until
		/// initializeList resets it.
		/// </summary>
		public static int MaxMemberNo
		{
			get
			{
				if (maxMemberNo <= 0)
				{
					DateTime now = DateTime.UtcNow.Date;
					// A missing header figure (0) or a date later than today falls back to the
					// fixed default of 30000.
					if (highestKnownMemberNo <= 0 || highestKnownMemberNoDate > now)
					{
						maxMemberNo = defaultMaxMemberNo;
					}
					else 
					{
						// The cast truncates to whole days, and the multiplication happens before
						// the integer division so small day counts still add members.
						int daysElapsed = (int)(now - highestKnownMemberNoDate).TotalDays;
						maxMemberNo = highestKnownMemberNo + daysElapsed * membersPerYear / 365 + membersPerYear;
					}
				}
				return maxMemberNo;
			}
		}
		
		/// <summary>
		/// Prefers the ".old" backup, moving it so it is used up, and otherwise copies the
		/// installed list. File.Copy throws if the destination exists, so this is only called when
		/// the members file is missing.
		/// </summary>
		public static void RestoreMemberList()
		{
			if (File.Exists(Path.ChangeExtension(Utilities.FistsMembersPath, "old")))
			{
				File.Move(Path.ChangeExtension(Utilities.FistsMembersPath, "old"), Utilities.FistsMembersPath);
			}
			else
			{
				File.Copy(Utilities.FistsMembersPathInstalled, Utilities.FistsMembersPath);
			}
		}

        /// <summary>
        /// Only the FistsCoUk list type is converted; any other type throws. Because the converter
        /// throws whenever a row fails, this either returns true or throws.
        /// </summary>
        public static bool CreateMemberList(string sourceFile)
		{
			Utilities.FistsMembersListType fileType;
			DateTime fileDate;
			int version;
			
			bool ret = false;
			
			// Check file format is supported
			fileType = Utilities.GetMembersListInfo(sourceFile, out version, out fileDate);
			switch (fileType)
			{
				case Utilities.FistsMembersListType.FistsCoUk:
					ret = createMemberListFromSynetraCoUk(sourceFile);
					break;
				case Utilities.FistsMembersListType.Unknown:
				default:
					throw new ApplicationException("Member list file format not recognised: " + sourceFile);
			}

			return ret;
		}

		/// <summary>
		/// Parses the comma-separated source, checking the header's field count, version and date
		/// first. It then validates every row, logging each problem and clearing ok rather than
		/// stopping, so all bad rows are reported in one pass. Nothing is written unless ok is
		/// still true at the end, and a failed run throws instead of returning false.
		/// </summary>
		private static bool createMemberListFromSynetraCoUk(string sourceFile)
		{
			DateTime startTime = DateTime.Now;  // Start time of this overall job
			
			bool ok = true;

			int versionNo = -1;
			DateTime fileDate = DateTime.MinValue;
			long checksum = 0;
			long checksumHashCodes = 0;
			int highestMemberNo = 0;
			DateTime highestMemberNoDate = DateTime.MinValue;

			// Keyed by callsign, and by callsign + member number
			Dictionary<string, string> sortedList = new Dictionary<string, string>(10000);
			Dictionary<string, string> duplicateList = new Dictionary<string, string>(10000);
			using (StreamReader reader = new StreamReader(sourceFile))
			{
				// ReadLine returns null for an empty file, so the Split here throws
				// NullReferenceException before any validation runs.
				string line = reader.ReadLine();
				string[] columns = line.Split(comma);
				if (columns.Length < 3)
				{
					Logger.Log("FistsLookup.createMemberListFromSynetraCoUk", string.Format("Invalid number of fields in header record: '{0}", columns.Length.ToString()));
					ok = false;
				}
				// Version can be 145 or greater to deal with future changes to the file style & content
				else if (!int.TryParse(columns[(int) MembersFileHeaderFields.Version], out versionNo) || versionNo < 145)
				{
					Logger.Log("FistsLookup.createMemberListFromSynetraCoUk", string.Format("Invalid version in header record: '{0}'", columns[(int) MembersFileHeaderFields.Version]));
					ok = false;
				}
				else if (!long.TryParse(columns[(int) MembersFileHeaderFields.Date], out checksum) || (fileDate = DateTime.FromBinary(checksum)) < new DateTime(2010, 9, 3))
				{
					Logger.Log("FistsLookup.createMemberListFromSynetraCoUk", string.Format("Invalid date in header record: '{0}'", columns[(int) MembersFileHeaderFields.Date]));
					ok = false;
				}
				else
				{
					// Seeding with the version matches initializeList, which starts its running
					// sum from the header version.
					checksumHashCodes += versionNo;
					while (!reader.EndOfStream)
					{
						line = reader.ReadLine();
						columns = line.Split(comma);
						
						// There can be 4 or 5 columns - the lapsed club format is (currently) 4!
						if (columns.Length != totalColumns && columns.Length != lapsedClubColumns)
						{
							// Clears ok but keeps looping, so later rows are still checked and
							// logged.
							Logger.Log("FistsLookup.createMemberListFromSynetraCoUk", string.Format("Invalid number of fields: '{0}'", line));
							ok = false;
						}
						else
						{
							string numberString = columns[(int) SynetraCoUkColumns.Number].Trim();
							string callsign = columns[(int) SynetraCoUkColumns.Callsign].Trim();				
							string name = columns[(int) SynetraCoUkColumns.Name].Trim();	
							string location = columns[(int) SynetraCoUkColumns.Location].Trim();	
							string additional = string.Empty;
							string active = string.Empty;
							string clubType = string.Empty;
							DateTime awardsStart = Utilities.FistsFormedDate;
	
							int number = -1;
							// TryParse sets number to 0 on failure, overwriting the -1, so an
							// unparsable number drops the row silently through the number > 0
							// test.
							int.TryParse(numberString, out number);

							if (columns.Length > lapsedClubColumns)
							{
								additional = columns[(int) SynetraCoUkColumns.Additonal].Trim();

								byte uactive, uclub, uchapter;
								DecodeProperties(additional, number, out uactive, out uclub, out uchapter, out awardsStart);
								// Turns each decoded digit back into a one-character string, e.g.
								// 1 becomes "1". A value above 9 becomes a non-digit character,
								// and the int.TryParse below then fails and logs it.
								active = ((char)(uactive + '0')).ToString();
								clubType = ((char)(uclub + '0')).ToString();
								// Only logs; an unexpected chapter value does not clear ok, so the
								// row is still imported.
								switch ((Chapter)uchapter)
								{
									case Chapter.None:
									case Chapter.EU:
									case Chapter.NA:
									case Chapter.DU:
									case Chapter.EA:
										break;
									default:
										Logger.Log("FistsLookup.createMemberListFromSynetraCoUk", string.Format("Member number {0}: Invalid chapter: {1}", number, (int)uchapter));
										break;
								}
							}

							if (number > 0)
							{
								//
								// Correct issues with callsigns
								//
								// For G, M and 2 callsigns, drop the regional letter in the second position
								// (GB special event callsigns are left as they are)
								if (callsign.Length > 2 && callsign[1] != 'B')
								{
									char firstChar = callsign[0];
									if (firstChar == 'G' || firstChar == 'M' || firstChar == '2')
									{
										if (callsign[1] > '9')
										{
											callsign = firstChar.ToString() + callsign.Substring(2);		
										}
									}
								}
								
								// The key is the callsign, or the number as text when the callsign
								// is empty. A later row with an already-listed key is skipped
								// silently, even if its member number differs.
								if (sortedList.ContainsKey(callsign.Length == 0 ? number.ToString() : callsign))
								{
									// Callsign already listed: keep the first entry
								}
								else if (duplicateList.ContainsKey(callsign + "\t" + number.ToString()))
								{
									Logger.Log("FistsLookup.createMemberListFromSynetraCoUk", string.Format("Duplicate callsign + member number '{0}'", line));
									ok = false;
								}
								else
								{
									int uac;
									int uct;
									// A row with no callsign is treated as an inactive club
									// regardless of its packed field, giving active 0 and club
									// type 1.
									if (callsign.Length == 0)
									{
										uac = 0;  // In Active
										uct = 1;  // Some club bit set but don't know which!
									}
									else
									{
										if (!int.TryParse(active, out uac))
										{
											uac = 1;
											Logger.Log("FistsLookup.createMemberListFromSynetraCoUk", string.Format("Invalid 'active' '{0}", line));
											ok = false;
										}
										if (!int.TryParse(clubType, out uct))
										{
											uct = 0;
											Logger.Log("FistsLookup.createMemberListFromSynetraCoUk", string.Format("Invalid 'clubType' '{0}", line));
											ok = false;
										}
									}
									
									// Combinations outside these values leave the row out of the
									// output without clearing ok, so such rows vanish without a
									// log entry.
									if ((uac == 0 || uac == 1) && (uct == 0 || uct == 1 || uct == 3 || uct == 5))
									{
										// Clubs with no callsign are stored under their number, so
										// member 1234 gets callsign "1234" and can be looked up by
										// it.
										if (callsign.Length == 0 && uac == 0 && uct != 0)
										{
											// Clubs without a callsign use their SYNETRA number as their callsign
											callsign = number.ToString();
										}
										// Tab-separated in SynetraCoUkColumns order, which is the
										// order initializeList splits it back into.
										string line1 = number.ToString() + "\t" + callsign + "\t" + name + "\t" + location + "\t" + additional;
										if (callsign.Length != 0)
											sortedList.Add(callsign, line1);	
										duplicateList.Add(callsign + "\t" + number.ToString(), line1);
										// Uses the decoded digit when a packed field was present,
										// otherwise the defaults chosen above. This mirrors the 0
										// and 1 that initializeList substitutes for an empty
										// packed field, so both sides sum the same terms.
										checksumHashCodes += number + line1.Length + (active.Length != 0 ? active[0] - '0' : uac) + (clubType.Length != 0 ? clubType[0] - '0' : uct);
									}

									// Sits outside the accepted-values check, so rows left out of
									// the output can still set the highest number. The date stored
									// alongside is that row's decoded awards start; ties do not
									// replace it.
									if (number >= 21982 && number > highestMemberNo)
									{
										highestMemberNo = number;
										highestMemberNoDate = awardsStart;
									}
								}
							}
						}
					}
				}
			}
			
			if (ok)
			{
				// The checksum, version and highest-number details gathered above become the new
				// file's header, which initializeList later verifies.
				writeMembersNewFile(versionNo, fileDate, checksumHashCodes, highestMemberNo, highestMemberNoDate, duplicateList);
				replaceSynetraMembersFile();
				Logger.Log("FistsLookup.createMemberListFromSynetraCoUk", string.Format("Imported callsigns: {0}", sortedList.Count.ToString()));
			}
			else
			{
				throw new ApplicationException("There were problems importing the member list");
			}
				
			return ok;
		}

        /// <summary>
        /// Reads the hex text as a ulong, XORs it with neq, integer-divides by factor and adds the
        /// member number. The result is formatted with at least eight zero-padded digits. For
        /// instance, a result of "01030201" gives active 1, club type 3 and chapters 2. The date
        /// digits at positions 7, 6, 4, 2 and 0 read "10000", so awardsStart is 10000 days after
        /// dayBaseLine. Convert.ToUInt64 throws on non-hex text, and the exception propagates out
        /// of both the load and the import.
        /// </summary>
        private static void DecodeProperties(string propertiesHex, int memberNo, out byte active, out byte clubType, out byte chapters, out DateTime awardsStart)
		{
			int iAwardsStartDays;
            ulong value = Convert.ToUInt64(propertiesHex, 16);
			ulong num = value ^ neq;
			ulong quotient = num / (ulong)factor + (ulong) memberNo;
			string properties = quotient.ToString("00000000");

            active = (byte)(properties[1] - '0');
            clubType = (byte)(properties[3] - '0');
            chapters = (byte)(properties[5] - '0');
			string dateProperties = string.Format("{0}{1}{2}{3}{4}", properties[7], properties[6], properties[4], properties[2], properties[0]);
			iAwardsStartDays = int.Parse(dateProperties);
			awardsStart = dayBaseLine.AddDays(iAwardsStartDays);
		}
		
		/// <summary>
		/// Returns the reader positioned just after the header line; the caller owns it and must
		/// dispose it. Header numbers are parsed with TryParse, so a bad field becomes 0, and
		/// DateTime.FromBinary(0) gives DateTime.MinValue.
		/// </summary>
		public static StreamReader OpenMembersFile(out int version, out DateTime date, out long checksum, out int highestMemberNo, out DateTime highestMemberNoDate)
		{
			date = DateTime.MinValue;
			highestMemberNo = 0;
			highestMemberNoDate = DateTime.MinValue;
			
			// Restore from installed member list file in case locally generated file has been deleted
			if (!File.Exists(Utilities.FistsMembersPath))
			{
				RestoreMemberList();
			}
			
			StreamReader reader = new StreamReader(Utilities.FistsMembersPath);
				
			string line = reader.ReadLine();
			string[] columns = line.Split(tab);
			
			int.TryParse(columns[(int) MembersFileHeaderFields.Version], out version);
			
			long longDate;
			long.TryParse(columns[(int) MembersFileHeaderFields.Date], out longDate);
			long.TryParse(columns[(int) MembersFileHeaderFields.Checksum], out checksum);
			
			date = DateTime.FromBinary(longDate);
			
			// Headers with fewer than six fields leave the highest number at 0, which makes
			// MaxMemberNo fall back to its default.
			if (columns.Length >= (int) MembersFileHeaderFields.HighestMemberNoDate + 1)
			{
				int.TryParse(columns[(int) MembersFileHeaderFields.HighestMemberNo], out highestMemberNo);
				
				long longHighestMemberNoDate;
				long.TryParse(columns[(int) MembersFileHeaderFields.HighestMemberNoDate], out longHighestMemberNoDate);
				
				highestMemberNoDate = DateTime.FromBinary(longHighestMemberNoDate);
			}
			return reader;
		}

		/// <summary>
		/// Writes the six header fields joined by tabs, then every value of list as its own line.
		/// The non-generic IDictionary means each value is cast to string by the foreach.
		/// </summary>
		private static void writeMembersNewFile(int version, DateTime date, long checksum, int highestMemberNo, DateTime highestMemberNoDate, IDictionary list)
		{
			using (StreamWriter writer = createMembersNewFile())
			{
				string[] parts = new string[6];
				
				parts[(int) MembersFileHeaderFields.Comment] = doNotEdit;
				parts[(int) MembersFileHeaderFields.Version] = version.ToString();
				parts[(int) MembersFileHeaderFields.Date] = date.ToBinary().ToString();
				parts[(int) MembersFileHeaderFields.Checksum] = checksum.ToString();
				parts[(int) MembersFileHeaderFields.HighestMemberNo] = highestMemberNo.ToString();
				parts[(int) MembersFileHeaderFields.HighestMemberNoDate] = highestMemberNoDate.ToBinary().ToString();
				
				writer.WriteLine(string.Join("\t", parts));
				foreach (string line in list.Values)
				{
					writer.WriteLine(line);
				}
			}
		}

		/// <summary>
		/// Clears the read-only flag before deleting, because File.Delete refuses read-only files.
		/// The writer then creates the file fresh.
		/// </summary>
		private static StreamWriter createMembersNewFile()
		{
			string newFile = Path.ChangeExtension(Utilities.FistsMembersPath, "new");
			if (File.Exists(newFile))
			{
				Utilities.ClearReadOnlyFlag(newFile);
				File.Delete(newFile);
			}
			
			return new StreamWriter(newFile, false);
		}

		/// <summary>
		/// Rotates files: the old backup is deleted, the current list becomes ".old" and ".new"
		/// becomes the list. If the final move fails, it tries to put the backup back and rethrows
		/// the original error. Any failure of that restore is swallowed so it cannot mask the first
		/// error.
		/// </summary>
		private static void replaceSynetraMembersFile()
		{
			string memberFile = Utilities.FistsMembersPath;
			string backupFile = Path.ChangeExtension(memberFile, "old");
			string newFile = Path.ChangeExtension(memberFile, "new");

			if (File.Exists(backupFile))
			{
				Utilities.ClearReadOnlyFlag(backupFile);
				File.Delete(backupFile);
			}
			
			if (File.Exists(memberFile))
			{
				Utilities.ClearReadOnlyFlag(memberFile);
				File.Move(memberFile, backupFile);
			}
			
			try
			{
				File.Move(newFile, memberFile);
			}
			catch
			{
				try
				{
					File.Move(backupFile, memberFile);
				}
				catch {}
				
				// A bare throw rethrows the original exception with its stack trace intact.
				throw;
			}
		}

		/// <summary>
		/// Runs only when Utilities.Development is true. It loads the list and writes each callsign
		/// and number lookup to the debug output; a callsign miss prints the empty record's text.
		/// </summary>
		public static void Test()
		{
			if (Utilities.Development)
			{
				FistsLookup lookup = new FistsLookup();
				lookup.Load();

				string[] testCallsigns = { "GM0XAA", "IU0XAB", "IC0XAC", "G0XAD", "G0XAE", "G0XAE", "G0XAF" };
				MemberDetails memberDetails;
				foreach (string testCallsign in testCallsigns)
				{
					lookup.LookUp(testCallsign, out memberDetails);
					Debug.WriteLine(memberDetails.ToString());
				}

				int[] testNumbers = { 8385, 19836 };
				List<MemberDetails> memberDetailsList;
				foreach (int testNumber in testNumbers)
				{
					if (lookup.LookUp(testNumber, out memberDetailsList))
					{
						foreach (MemberDetails details in memberDetailsList)
						{
							Debug.WriteLine(details.ToString());
						}
					}
				}
			}
		}
	}
}

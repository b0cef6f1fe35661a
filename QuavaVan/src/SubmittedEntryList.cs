using System;
using System.Collections.Generic;
using System.Text;

namespace QuavaVan
{
    /// <summary>
    /// A single record of a past submitted activity entry
    /// </summary>
    class SubmittedEntry
    {
        /// <summary>
        /// The activity date is stored as the first day of the month, for the submission
        /// </summary>
        internal DateTime ActivityDate
        {
            get;
        }

        /// <summary>
        /// The date and time that the user submitted the entry
        /// </summary>
        internal DateTime EntryDate
        {
            get;
        }

        /// <summary>
        /// The callsign of the user who submitted the entry
        /// </summary>
        internal string Callsign
        {
            get;
        }

        /// <summary>
        /// Create an instance of an activity submission
        /// </summary>
        /// <param name="activityDate">The activity date is stored as the first day of the month, for the submission</param>
        /// <param name="entryDate">The date and time that the user submitted the entry</param>
        /// <param name="callsign">The callsign of the user who submitted the entry</param>
        internal SubmittedEntry(DateTime activityDate, DateTime entryDate, string callsign)
        {
            // Normalised so any day of a month maps to the same key. For example, the 3rd and the
            // 17th both become the 1st, in UTC.
            ActivityDate = SubmittedEntryList.DateTimeToFirstOfMonth(activityDate);
            EntryDate = entryDate;
            Callsign = callsign;
        }

        /// <summary>
        /// Create a string serialisation of a single submission
        /// </summary>
        internal string ToSerial() => $"{ActivityDate:yyyyMMdd}/{EntryDate:yyyyMMdd}/{Callsign}";

        /// <summary>
        /// Create an instance based on a serialised string of a submission
        /// </summary>
        internal static SubmittedEntry FromSerial(string serial)
        {
            // The format is activity/entry/callsign, with dates as yyyyMMdd. The time of EntryDate
            // does not survive a round trip. Fewer than two fields, or a bad date, throws.
            string[] fields = serial.Split(new char[] { '/' }, 3, StringSplitOptions.RemoveEmptyEntries);
            DateTime activityDate = DateTime.ParseExact(fields[0], "yyyyMMdd", null);
            DateTime entryDate = DateTime.ParseExact(fields[1], "yyyyMMdd", null);
            // An empty callsign is dropped by RemoveEmptyEntries, which leaves two fields, so it
            // is read back as empty.
            string callsign = fields.Length > 2 ? fields[2] : string.Empty;
            return new SubmittedEntry(activityDate, entryDate, callsign);
        }
    }

    /// <summary>
    /// Collection of past submitted entries that are logically linked together.
    /// </summary>
    class SubmittedEntryList
    {
        /// <summary>
        /// The list repository
        /// </summary>
        private readonly Dictionary<DateTime, SubmittedEntry> submittedEntries = new Dictionary<DateTime, SubmittedEntry>(100);

        /// <summary>
        /// Serialise the entries from the last two years
        /// </summary>
        /// <returns>Serialised version of the list</returns>
        internal string ToSerial()
        {
            StringBuilder sb = new StringBuilder();
            foreach(SubmittedEntry se in submittedEntries.Values)
            {
                // Entries whose activity month is two years or more before now are dropped on
                // save.
                if (se.ActivityDate > DateTime.UtcNow.AddYears(-2))
                {
                    if (sb.Length > 0) sb.Append("&");
                    sb.Append(se.ToSerial());
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Create the list from its serialised form
        /// </summary>
        internal SubmittedEntryList(string serialList)
        {
            // One malformed entry aborts the whole load. The exception is logged and rethrown, so
            // no partial list is built.
            try
            {
                string[] entries = serialList.Split(new char[] { '&' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string entry in entries)
                {
                    SubmittedEntry se = SubmittedEntry.FromSerial(entry);
                    // A later entry for the same month replaces an earlier one, so at most one
                    // submission per month is kept.
                    submittedEntries[se.ActivityDate] = se;
                }
            }
            catch (Exception ex)
            {
                Logger.Log2(ex);
                throw;
            }
        }

        /// <summary>
        /// Find the last time the user made a submission to this activity
        /// </summary>
        internal SubmittedEntry Entry(DateTime activityDate)
        {
            // Any date within the month finds the entry. The result is null when there is none.
            submittedEntries.TryGetValue(DateTimeToFirstOfMonth(activityDate), out SubmittedEntry result);
            return result;
        }

        /// <summary>
        /// Get the activity date of the last submission, regardless of which activity it is for.
        /// </summary>
        internal DateTime MostRecentActivityDate()
        {
            SubmittedEntry found = null;
            foreach(SubmittedEntry se in submittedEntries.Values)
            {
                // Chooses by EntryDate, the submission time, not by activity month. On a tie the
                // first one met is kept.
                if (found == null || se.EntryDate > found.EntryDate)
                {
                    found = se;
                }
            }
            // Returns DateTime.MinValue when the list is empty.
            return found == null ? DateTime.MinValue : found.ActivityDate;
        }

        /// <summary>
        /// Add a new past submission to the collection
        /// </summary>
        internal void AddEntry(SubmittedEntry entry) => submittedEntries[DateTimeToFirstOfMonth(entry.ActivityDate)] = entry;

        /// <summary>
        /// Get the first day of the month, with UTC DateTimeKind always, for the supplied DateTime
        /// </summary>
        internal static DateTime DateTimeToFirstOfMonth(DateTime date) => new DateTime(date.Year, date.Month, 1, 0, 0, 0, DateTimeKind.Utc);
    }
}

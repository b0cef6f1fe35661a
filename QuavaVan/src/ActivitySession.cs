using System;
using System.Linq;

namespace QuavaVan
{
    /// <summary>
    /// Class to store an activity session. 
    /// These are the things that repeat or occur in two halves.
    /// </summary>
    public class ActivitySession
    {
        /// <summary>
        /// Special structure to store LastEntryInterval, a combination of months and day
        /// </summary>
        public struct LastEntrySpan
        {
            public static LastEntrySpan MinValue
            {
                get { return minValue ; }
            }
            public int Months;
            public int DayInMonth;
            /// <summary>
            /// The "not set" marker is (0, 1), not default(LastEntrySpan). A zero-initialised span
            /// (0, 0) therefore counts as set.
            /// </summary>
            private static LastEntrySpan minValue = new LastEntrySpan(0, 1);

            public static bool operator ==(LastEntrySpan a, LastEntrySpan b)
            {
                // Both fields must match. This is how GetLastEntryDate tells an interval from
                // MinValue.
                return a.Months == b.Months && a.DayInMonth == b.DayInMonth;
            }
            public static bool operator !=(LastEntrySpan a, LastEntrySpan b)
            {
                return a.Months != b.Months || a.DayInMonth != b.DayInMonth;
            }
            public override bool Equals(object obj)
            {
                return Months == ((LastEntrySpan)obj).Months && DayInMonth == ((LastEntrySpan)obj).DayInMonth;
            }
            public override int GetHashCode()
            {
                // Equal spans give equal hashes, in line with Equals. For example, (1, 10) hashes
                // to 110.
                return Months * 100 + DayInMonth;
            }
            public override string ToString()
            {
                return string.Format("{0} months, day in month {1}", Months.ToString(), DayInMonth.ToString());
            }
            public LastEntrySpan(int months, int dayInMonth)
            {
                Months = months;
                DayInMonth = dayInMonth;
            }
        } // Struct LastEntrySpan
        /// <summary>
        /// Storage for session number
        /// </summary>
        public Int32 Number;
        /// <summary>
        /// Storage for session start
        /// </summary>
        public DateTime Start;
        /// <summary>
        /// Storage for session end
        /// </summary>
        public DateTime End;
        /// <summary>
        /// Fixed date/time by which the log must be received
        /// </summary>
        public DateTime LastEntryDate = DateTime.MinValue;
        /// <summary>
        /// Months and day in month after the start month by which the log must be received
        /// </summary>
        public LastEntrySpan LastEntryInterval = LastEntrySpan.MinValue;
        /// <summary>
        /// Storage for last entry days
        /// </summary>
        public TimeSpan LastEntryDays = TimeSpan.Zero;
        /// <summary>
        /// Days after the session end by which the log must be received
        /// </summary>
        public Int32 LastEntryDaysAfter = 0;

        /// <summary>
        /// International day a session belongs to
        /// </summary>
        public enum InternationalDays { None, Wales, Ireland, England, Scotland, IsleOfMan, France, Germany, Europe };
        /// <summary>
        /// None unless a constructor taking an international day is used.
        /// </summary>
        public InternationalDays InternationalDay = InternationalDays.None;
        public String InternationalDayString
        {
            get
            {
                // Gives the member name as declared, for example "IsleOfMan".
                return System.Enum.GetName(typeof(InternationalDays), InternationalDay);
            }
        }
        /// <summary>
        /// Parameterless constructor for XML serialization
        /// </summary>
        private ActivitySession()
        {
        }

        /// <summary>
        /// Leaves all deadline fields at their "not set" values, so GetLastEntryDate returns
        /// MinValue.
        /// </summary>
        public ActivitySession(
            Int32 number,
            DateTime start,
            DateTime end)
        {
            Number = number;
            Start = start;
            End = end;
        }

        public ActivitySession(
            Int32 number,
            DateTime start,
            DateTime end,
            InternationalDays internationalDay)
            : this(number, start, end)
        {
            // Set after the chained constructor has filled number, start and end.
            InternationalDay = internationalDay;
        }

        /// <summary>
        /// For sessions with a fixed last entry date
        /// </summary>
        /// <param name="number"></param>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <param name="lastEntryDate"></param>
        public ActivitySession(
            Int32 number,
            DateTime start,
            DateTime end,
            DateTime lastEntryDate)
        {
            Number = number;
            Start = start;
            End = end;
            LastEntryDate = lastEntryDate;
        }

        /// <summary>
        /// For sessions with a last entry interval
        /// </summary>
        /// <param name="number"></param>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <param name="lastEntryInterval"></param>
        public ActivitySession(
            Int32 number,
            DateTime start,
            DateTime end,
            LastEntrySpan lastEntryInterval)
        {
            Number = number;
            Start = start;
            End = end;
            LastEntryInterval = lastEntryInterval;
        }

        /// <summary>
        /// For sessions whose log must be received a number of days after the end
        /// </summary>
        /// <param name="number"></param>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <param name="lastEntryDaysAfter"></param>

        public ActivitySession(
            Int32 number,
            DateTime start,
            DateTime end,
            Int32 lastEntryDaysAfter)
        {
            Number = number;
            Start = start;
            End = end;
            LastEntryDaysAfter = lastEntryDaysAfter;
        }

        /// <summary>
        /// For sessions with a last entry interval on an international day
        /// </summary>
        /// <param name="number"></param>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <param name="lastEntryInterval"></param>
        /// <param name="internationalDay"></param>
        public ActivitySession(
            Int32 number,
            DateTime start,
            DateTime end,
            LastEntrySpan lastEntryInterval,
            InternationalDays internationalDay)
            : this(number, start, end, lastEntryInterval)
        {
            // The interval is already stored by the chained constructor; only the day is added
            // here.
            InternationalDay = internationalDay;
        }

        /// <summary>
        /// Retrieves the date the session's log must be received. If lastEntryDate or lastEntryInterval are
        /// set in the object, take one of those, otherwise calculate it from lastEntryDaysAfter
        /// </summary>
        /// <returns></returns>
        public DateTime GetLastEntryDate()
        {
            DateTime result = DateTime.MinValue;
            // The first deadline that is set wins: a fixed date, then a month interval, then days
            // after the end. If none is set, MinValue is returned, and EntryPunctuality treats
            // MinValue as on time.
            if (LastEntryDate != DateTime.MinValue)
            {
                result = LastEntryDate;
            }
            else if (LastEntryInterval != LastEntrySpan.MinValue)
            {
                // Counts from 23:59:59 on the first day of the start month, so the session's own
                // day is ignored. DayInMonth is 1-based: Start 15 March with (1, 10) gives 1 April
                // 23:59:59 plus 9 days, which is 10 April 23:59:59.
                result = new DateTime(Start.Year, Start.Month, 1, 23, 59, 59).AddMonths(LastEntryInterval.Months) +
                    new TimeSpan(LastEntryInterval.DayInMonth - 1, 0, 0, 0);
            }
            else if (LastEntryDaysAfter != 0)
            {
                // The time of End is dropped and the deadline is the end of that day plus the
                // offset. End 5 June with 7 days gives 12 June 23:59:59.
                result = new DateTime(End.Year, End.Month, End.Day, 23, 59, 59).AddDays(LastEntryDaysAfter);
            }
            return result;
        }

        /// <summary>
        /// For repeating activities, gets the date in a particular month and year the session's log must be received. 
        /// </summary>
        public DateTime GetLastEntryDateForRepeatingActivity(int year, int month)
        {
            DateTime result = DateTime.MinValue;
            // A fixed date is returned unchanged, whatever year and month are asked for.
            if (LastEntryDate != DateTime.MinValue)
            {
                result = LastEntryDate;
            }
            else if (LastEntryInterval != LastEntrySpan.MinValue)
            {
                // Counts from the given year and month instead of Start, so one session can serve
                // every repetition. Only a fixed date or an interval yields a date here; otherwise
                // MinValue is returned.
                result = new DateTime(year, month, 1, 23, 59, 59).AddMonths(LastEntryInterval.Months) +
                    new TimeSpan(LastEntryInterval.DayInMonth - 1, 0, 0, 0);
            }
            return result;
        }
    }
}

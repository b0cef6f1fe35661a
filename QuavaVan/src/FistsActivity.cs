using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization;
#if DEBUG
using System.Diagnostics;
#endif

namespace QuavaVan
{
    /// <summary>
    /// Class to store an activity in the annual series. 
    /// This class can be serialized.
    /// </summary>
    public class FistsActivity
    {
        public enum AllowedEntryDate
        {
            OnTime, // Allowed
            Late,   // Allowed but timing is odd so we issue a warning
            TooLate // Not allowed
        }

        private const Int32 AdditionalLastEntryDays = 7;

        #region Public instance variables
        /// <summary>
        /// Storage for year
        /// </summary>
        public Int32 Year;
        /// <summary>
        /// Title of the activity
        /// </summary>
        public string Title;
        /// <summary>
        /// Dates as displayed, may contain placeholders expanded by ExpandDisplayDates
        /// </summary>
        public string DisplayDates;
        /// <summary>
        /// Web page of the activity
        /// </summary>
        public String WebUrl;
        /// <summary>
        /// Address the entries are sent to
        /// </summary>
        public String EntryUrl;
        /// <summary>
        /// File name of the entry, may contain {year} and {month}
        /// </summary>
        public String EntryFileName;
        public enum ReportingInterval { Monthly, Yearly };
        public ReportingInterval ReportInterval;
        public enum BandSetType { AllBands, NoWarc, WarcOnly, UserDefined };
        public BandSetType BandSet;
        private string[] bands;
        /// <summary>
        /// Format of the header of the entry file
        /// </summary>
        public string HeaderFormat;
        public string RecordFormat; // What a QSO line looks like in a file for entry by the host
        /// <summary>
        /// Format of the footer of the entry file
        /// </summary>
        public string FooterFormat;
        /// <summary>
        /// Fields that make up the exchange
        /// </summary>
        [Flags]
        public enum ExchangeDetails
        {
            None = 0x0000,
            Name = 0x0001,
            Qth = 0x0002,
            RstRcvd = 0x0004,
            RstRcvdAnyFormat = 0x0008,
            RstSent = 0x0010,
            RstSentAnyFormat = 0x0020,
            FistsNoOrNm = 0x0040,
            Age = 0x0080,
            StateOrCountry = 0x0100,
            FistNoOrRxPower = 0x0200,
            Locator4 = 0x0400,
            Locator6 = 0x0800,
            MyLocator4 = 0x1000,
            MyLocator6 = 0x2000
        };
        /// <summary>
        /// Exchange details required by this activity
        /// </summary>
        public ExchangeDetails Exchange;
        /// <summary>
        /// Sessions in this activity
        /// </summary>
        public ActivitySession[] Sessions;
        /// <summary>
        /// The group this activity belongs to
        /// </summary>
        [XmlIgnore]
        public ActivityGroup Group;
        /// <summary>
        /// Keys substituted in the entry file name and the no QSOs report
        /// </summary>
        private const string noQsosFoundMonthKey = "{month}";
        private const string noQsosFoundYearKey = "{year}";
        #endregion
        
        /// <summary>
        /// The message to display if no QSOs were found. Usually derived from the Group, 
        /// but can be overridden by a specific activity
        /// </summary>
        private readonly String _noQsosReport;
        private String NoQsosReport
        {
            get
            {
                String s;
                try
                {
                    s = String.IsNullOrEmpty(_noQsosReport) ? Group.NoQsosReport : _noQsosReport;
                }
#pragma warning disable CA1031 // Do not catch general exception types
                catch (Exception ex)
                {
                    Logger.Log("FistsActivity.NoQsosReport", ex);
                    s = string.Empty;
                }
#pragma warning restore CA1031 // Do not catch general exception types
                return s;
            }
        }

        /// <summary>
        /// Used in detecing unrecognized macros
        /// </summary>
        private readonly char[] braces = { '{', '}' };

        /// <summary>
        /// Parameterless constructor for XML serialization
        /// </summary>
        private FistsActivity()
        {
        }

        /// <summary>
        /// Constructor for an activity with a footer format
        /// </summary>
        /// <param name="year"></param>
        /// <param name="title"></param>
        /// <param name="displayDates"></param>
        /// <param name="webUrl"></param>
        /// <param name="entryUrl"></param>
        /// <param name="entryFileName"></param>
        /// <param name="headerFormat"></param>
        /// <param name="recordFormat"></param>
        /// <param name="trailerFormat"></param>
        /// <param name="exchange"></param>
        /// <param name="sessions"></param>
        /// <param name="reportInterval"></param>
        /// <param name="bandSet"></param>
        /// <param name="bands"></param>
        /// <param name="noQsosReport">optional message, usually derived from the Group, but can be overridden by a specific activity</param>
        public FistsActivity(
            Int32 year,
            String title,
            String displayDates,
            String webUrl,
            String entryUrl,
            String entryFileName,
            ReportingInterval reportInterval,
            BandSetType bandSet,
            string[] bands,
            String headerFormat,
            String recordFormat,
            String trailerFormat,
            ExchangeDetails exchange,
            ActivitySession[] sessions,
            String noQsosReport = ""
            )
        {
            Year = year;
            Title = title;
            DisplayDates = displayDates;
            WebUrl = webUrl;
            EntryUrl = entryUrl;
            EntryFileName = entryFileName;
            ReportInterval = reportInterval;
            BandSet = bandSet;
            Bands = bands;
            HeaderFormat = headerFormat;
            RecordFormat = recordFormat;
            FooterFormat = trailerFormat;
            Exchange = exchange;
            Sessions = sessions;
            _noQsosReport = noQsosReport;

            // Check that the title includes the year
            if (Utilities.Development && year >= 2025 && entryUrl == "entries@radio-club.example")
            {
                if (!title.Contains(year.ToString()))
                {
                    System.Diagnostics.Debug.Assert(false, string.Format("Activity title \"{0}\" for {1} does not include a year", title, year));
                }
            }
        }

        /// <summary>
        /// Constructor for an activity without a footer format
        /// </summary>
        /// <param name="year"></param>
        /// <param name="title"></param>
        /// <param name="displayDates"></param>
        /// <param name="webUrl"></param>
        /// <param name="entryUrl"></param>
        /// <param name="entryFileName"></param>
        /// <param name="headerFormat"></param>
        /// <param name="recordFormat"></param>
        /// <param name="exchange"></param>
        /// <param name="sessions"></param>
        /// <param name="reportInterval"></param>
        /// <param name="bandSet"></param>
        /// <param name="bands"></param>
        /// <param name="noQsosReport">optional message, usually derived from the Group, but can be overridden by a specific activity</param>
        public FistsActivity(
            Int32 year,
            String title,
            String displayDates,
            String webUrl,
            String entryUrl,
            String entryFileName,
            ReportingInterval reportInterval,
            BandSetType bandSet,
            string[] bands,
            String headerFormat,
            String recordFormat,
            ExchangeDetails exchange,
            ActivitySession[] sessions,
            String noQsosReport = ""
            )
            :this (
            year,
            title,
            displayDates,
            webUrl,
            entryUrl,
            entryFileName,
            reportInterval,
            bandSet,
            bands,
            headerFormat,
            recordFormat,
            string.Empty,
            exchange,
            sessions,
            noQsosReport
            )
        {
        }

        /// <summary>
        /// Bands of a user defined band set; null for other band sets
        /// </summary>
        public string[] Bands
        {
            set { bands = (BandSet == BandSetType.UserDefined) ? value : null; }
            get { return (BandSet == BandSetType.UserDefined) ? bands : null; }
        }

        #region Methods to get a SQL WHERE clause for band
        /// <summary>
        /// Gets the band constraint on the SQL query for 2015+ activities
        /// </summary>
        /// <returns></returns>
        public string GetBandWhereClause2015()
        {
            StringBuilder strBld = new StringBuilder(32);

            String optionalSubmm;
            switch (BandSet)
            {
                case BandSetType.AllBands:
                    optionalSubmm = "AND (" + Utilities.ColfBand + " <> 'Submm')";
                    break;
                case BandSetType.NoWarc:
                    optionalSubmm = "AND (" + Utilities.ColfBand + " NOT IN ('2190m', '630m', '560m', '60m', '30m', '17m', '12m', 'Submm'))";
                    break;
                case BandSetType.WarcOnly:
                    optionalSubmm = "AND (" + Utilities.ColfBand + " IN ('30m', '17m', '12m'))";
                    break;
                default: // case BandSetType.UserDefined:
                    Boolean isFirstBand = true;
                    strBld.Append("AND (" + Utilities.ColfBand + " <> 'Submm') AND (");
                    foreach (String s in bands)
                    {
                        if (!Utilities.IsValidBand(s))
                        {
                            throw new ApplicationException("Invalid band " + s);
                        }
                        if (isFirstBand)
                        {
                            isFirstBand = false;
                        }
                        else
                        {
                            strBld.Append(" OR ");
                        }
                        strBld.Append(String.Format("{0} = '{1}'", Utilities.ColfBand, s));
                    }
                    strBld.Append(")");
                    optionalSubmm = strBld.ToString();
                    break;
            }
            return           string.Format("({0} = 'CW') {1}", Utilities.ColfMode, optionalSubmm);
        }

        /// <summary>
        /// Gets the band constraint on the SQL query for 2016+ activities
        /// </summary>
        /// <returns></returns>
        public string GetBandWhereClause2016()
        {
            StringBuilder strBld = new StringBuilder(32);

            string optionalSubmm;
            switch (BandSet)
            {
                case BandSetType.AllBands:
                    optionalSubmm = string.Format("AND ({0} <> 'Submm')", Utilities.ColfBand);
                    break;
                case BandSetType.NoWarc:
                    optionalSubmm = string.Format("AND ({0} NOT IN('2190m', '630m', '560m', '60m', '30m', '17m', '12m', 'Submm'))", Utilities.ColfBand);
                    break;
                case BandSetType.WarcOnly:
                    optionalSubmm = string.Format("AND ({0} IN('30m', '17m', '12m'))", Utilities.ColfBand);
                    break;
                default: // case BandSetType.UserDefined:
                    bool isFirstBand = true;
                    strBld.Append(string.Format("AND ({0} <> 'Submm') AND ({0} IN(", Utilities.ColfBand));
                    foreach (String s in bands)
                    {
                        if (!Utilities.IsValidBand(s))
                        {
                            throw new ApplicationException("Invalid band " + s);
                        }
                        if (isFirstBand)
                        {
                            isFirstBand = false;
                        }
                        else
                        {
                            strBld.Append(", ");
                        }
                        strBld.Append(string.Format("'{0}'", s));
                    }
                    strBld.Append("))");
                    optionalSubmm = strBld.ToString();
                    break;
            }
            return string.Format("({0} = 'CW') {1}", Utilities.ColfMode, optionalSubmm);
        }
        #endregion

        #region GetRowFilter methods for SQL queries

        /// <summary>
        /// GetRowFilter2015 - Gets the DataTable.Select() expression for 2015+ activities with a single period
        /// </summary>
        /// <param name="firstTime"></param>
        /// <param name="lastTime"></param>
        /// <param name="allowBeforeStartTime">If true, QSOs whose end time falls in the period are matched too</param>
        /// <returns></returns>
        public string GetRowFilter2015(DateTime firstTime, DateTime lastTime, Boolean allowBeforeStartTime)
        {
            string rowFilter;
            if (allowBeforeStartTime)
            {
                rowFilter = string.Format("{0} AND (({1} >= '{3}' AND {1} <= '{4}') OR ({2} >= '{3}' AND {2} <= '{4}'))",
            GetBandWhereClause2015(), Utilities.ColfTimeOn, Utilities.ColfTimeOff,
            Utilities.DateTimeToDbDateTime(firstTime), Utilities.DateTimeToDbDateTime(lastTime));
            }
            else
            {
                rowFilter = string.Format("{0} AND ({1} >= '{3}' AND {1} <= '{4}')",
                    GetBandWhereClause2015(), Utilities.ColfTimeOn, Utilities.ColfTimeOff,
                    Utilities.DateTimeToDbDateTime(firstTime), Utilities.DateTimeToDbDateTime(lastTime));
            }
            return rowFilter;
        }

        /// <summary>
        /// GetRowFilter2016 - Gets the DataTable.Select() expression for 2016+ activities with a single period
        /// </summary>
        /// <param name="firstTime"></param>
        /// <param name="lastTime"></param>
        /// <returns></returns>
        public string GetRowFilter2016(
            DateTime firstTime,
            DateTime lastTime)
        {
            return string.Format("{0} AND ({1} >= '{2}' AND {1} <= '{3}')",
                GetBandWhereClause2016(), Utilities.ColfTimeOn,
                Utilities.DateTimeToDbDateTime(firstTime), Utilities.DateTimeToDbDateTime(lastTime));
        }

        /// <summary>
        /// GetRowFilter2016 - Gets the DataTable.Select() expression for 2016+ activities with two periods
        /// </summary>
        /// <param name="firstTime1"></param>
        /// <param name="lastTime1"></param>
        /// <param name="firstTime2"></param>
        /// <param name="lastTime2"></param>
        /// <returns></returns>
        public string GetRowFilter2016(
            DateTime firstTime1,
            DateTime lastTime1,
            DateTime firstTime2,
            DateTime lastTime2)
        {
            return string.Format("{0} AND (({1} >= '{2}' AND {1} <= '{3}') OR  ({1} >= '{4}' AND {1} <= '{5}'))",
                GetBandWhereClause2016(), Utilities.ColfTimeOn,
                Utilities.DateTimeToDbDateTime(firstTime1), Utilities.DateTimeToDbDateTime(lastTime1),
                Utilities.DateTimeToDbDateTime(firstTime2), Utilities.DateTimeToDbDateTime(lastTime2));
        }

        /// <summary>
        /// GetRowFilter2016 - Gets the DataTable.Select() expression for 2016+ activities with two dates and two repeating time periods
        /// </summary>
        /// <param name="date1"></param>
        /// <param name="date2"></param>
        /// <param name="startPeriod1"></param>
        /// <param name="endPeriod1"></param>
        /// <param name="startPeriod2"></param>
        /// <param name="endPeriod2"></param>
        /// <returns></returns>
        public string GetRowFilter2016(
            DateTime date1,
            DateTime date2,
            DateTime startPeriod1,
            DateTime endPeriod1,
            DateTime startPeriod2,
            DateTime endPeriod2)
        {
            string rowFilter = string.Format("{0} AND (({1} >= '{2} {4}' AND {1} <= '{2} {5}') OR ({1} >= '{2} {6}' AND {1} <= '{2} {7}') OR  ({1} >= '{3} {4}' AND {1} <= '{3} {5}') OR ({1} >= '{3} {6}' AND {1} <= '{3} {7}'))",
                GetBandWhereClause2016(), Utilities.ColfTimeOn,
                Utilities.DateTimeToDbDate(date1), Utilities.DateTimeToDbDate(date2),
                Utilities.DateTimeToDbTime(startPeriod1), Utilities.DateTimeToDbTime(endPeriod1),
                Utilities.DateTimeToDbTime(startPeriod2), Utilities.DateTimeToDbTime(endPeriod2));
            return rowFilter;
        }

        /// <summary>
        /// GetRowFilter2019 - Gets the DataTable.Select() expression for 2019+ activities with any number of sessions
        /// </summary>
        /// <param name="sessions"></param>
        /// <returns></returns>
        public string GetRowFilter2019(ActivitySession[] sessions)
        {
            StringBuilder strBld = new StringBuilder(2048);
            strBld.AppendFormat("{0} AND ", GetBandWhereClause2016());
            for (int i = 0; i < sessions.Length; i++)
            {
                ActivitySession session = sessions[i];
                strBld.AppendFormat("{0}({1} >= '{2}' AND {1} <= '{3}') {4} ",
                    i == 0 ? "(" : string.Empty,
                    Utilities.ColfTimeOn,
                    Utilities.DateTimeToDbDateTime(session.Start),
                Utilities.DateTimeToDbDateTime(session.End), i == sessions.Length - 1 ? string.Empty : " OR ");
            }
            strBld.Append(")");

            return strBld.ToString();
        }
        #endregion

        /// <summary>
        /// Expands the session date, day name and month name placeholders in DisplayDates
        /// </summary>
        /// <returns></returns>
        public string ExpandDisplayDates()
        {
            ActivitySession firstSession = Sessions[0];
            string s = DisplayDates;
            if (s.Contains("[s:0]"))
            {
                s = s.Replace("[s:0]", firstSession.Start.ToString("d MMMM"));
            }
            if (s.Contains("[e:0]"))
            {
                s = s.Replace("[e:0]", firstSession.End.ToString("d MMMM"));
            }
            if (s.Contains("[y:0]"))
            {
                s = s.Replace("[y:0]", firstSession.Start.ToString("yyyy"));
            }
            for (int i = 1; i <= 3; i++)
            {
                string key = string.Format("[s:{0}]", i);
                if (s.Contains(key))
                {
                    s = s.Replace(key, Sessions[i].Start.ToString("d MMMM"));
                }
            }
            for (int i = 0; i <= 7; i++)
            {
                string key = string.Format("[ss:{0}]", i);
                if (s.Contains(key))
                {
                    s = s.Replace(key, Sessions[i].Start.ToString("d MMM"));
                }
            }
            if (s.Contains("[d"))
            {
                DateTime saturday = new DateTime(2014, 6, 28);
                DateTime sunday = new DateTime(2014, 6, 29);
                if (s.Contains("[d:saturday]"))
                {
                    s = s.Replace("[d:saturday]", saturday.ToString("dddd"));
                }
                if (s.Contains("[d:sunday]"))
                {
                    s = s.Replace("[d:sunday]", sunday.ToString("dddd"));
                }
                if (s.Contains("[d:sat]"))
                {
                    s = s.Replace("[d:sat]", saturday.ToString("ddd"));
                }
                if (s.Contains("[d:sun]"))
                {
                    s = s.Replace("[d:sun]", sunday.ToString("ddd"));
                }
            }
            if (s.Contains("[m"))
            {
                string[] longMonthKeys = { "january", "march", "april", "december" };
                int[] longMonths = { 1, 3, 4, 12 };
                for (int i = 0; i < longMonthKeys.Length; i++)
                {
                    string key = "[m:" + longMonthKeys[i] + "]";
                    if (s.Contains(key))
                    {
                        s = s.Replace(key, new DateTime(2014, longMonths[i], 1).ToString("MMMM"));
                    }
                }
                string[] shortMonthKeys = { "jan", "feb", "mar", "apr", "may", "jun", "jul", "aug", "sep", "oct", "nov", "dec" };
                for (int i = 0; i < shortMonthKeys.Length; i++)
                {
                    string key = "[m:" + shortMonthKeys[i] + "]";
                    if (s.Contains(key))
                    {
                        s = s.Replace(key, new DateTime(2014, i + 1, 1).ToString("MMM"));
                    }
                }
            }
            return s;
        }

        /// <summary>
        /// Substitute the year and month in the entry file name
        /// </summary>
        /// <param name="year"></param>
        /// <param name="monthName"></param>
        /// <returns></returns>
        public string SubstituteEntryFileName(string year, string monthName)
        {
            string s = EntryFileName.Replace(noQsosFoundYearKey, year).Replace(noQsosFoundMonthKey, monthName);
            if (s.IndexOfAny(braces) >= 0)
            {
                Logger.Log("ActivityCalendar.SubstituteEntryFileName", String.Format("Unrecognized parameter:\r\n{0}", s));
                System.Diagnostics.Debug.Assert(false, "Unrecognized parameter", s);
            }
            return s;
        }

        /// <summary>
        /// Replace {month} and {year} in the noQsosReport string
        /// </summary>
        internal string NoQsosFoundText(Int32 year, Int32 month)
        {
            string s = NoQsosReport;
            if (string.IsNullOrEmpty(s))
            {
                s = string.Empty;
            }
            else
            {
                foreach (string k in new String[] { noQsosFoundMonthKey, noQsosFoundYearKey })
                {
                    DateTime d = new DateTime(year, month, 1);
                    if (s.Contains(k))
                    {
                        string t;
                        switch (k)
                        {
                            case noQsosFoundMonthKey:
                                t = d.ToString("MMMM");
                                break;
                            case noQsosFoundYearKey:
                                t = d.ToString("yyyy");
                                break;
                            default:
                                t = "????";
                                break;
                        }
                        s = s.Replace(k, t);
                    }
                }
            }
            return s;
        }

        /// <summary>
        /// Gets sessions in a given month
        /// </summary>
        /// <param name="month"></param>
        public List<ActivitySession> GetActivitySessionsForMonth(int month)
        {
            List<ActivitySession> result = new List<ActivitySession>(2);
            foreach (ActivitySession session in Sessions)
            {
                if (session.Start.Month == month)
                {
                    result.Add(session);
                }
            }
            return result;
        }

        /// <summary>
        /// Has the user entered the event too late?
        /// </summary>
        /// <param name="lastEntryDate"></param>
        /// <returns></returns>
        public AllowedEntryDate EntryPunctuality(DateTime lastEntryDate)
        {
            AllowedEntryDate result = AllowedEntryDate.OnTime;
            DateTime utcDate = DateTime.UtcNow.Date;
            if (lastEntryDate != DateTime.MinValue)
            {
                lastEntryDate = lastEntryDate.Date;
                if (utcDate > lastEntryDate.AddDays(AdditionalLastEntryDays))
                {
                    result = AllowedEntryDate.TooLate;
                }
                else if (utcDate > lastEntryDate)
                {
                    result = AllowedEntryDate.Late;
                }
            }
            return result;
        }
    }
}

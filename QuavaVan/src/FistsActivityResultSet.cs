/*
 * Collects the results of one activity: a list of FistsActivityResult entries plus titles, dates,
 * entrant callsigns, source details, and a summary text, QSO count and score. Callers can also
 * attach values of any type under enum keys through SetDetail and read them back with the
 * GetDetail methods. Those methods fall back to an empty string, null or a given default when the
 * key is absent. Three constructors cover a full set with source details, a set that creates empty
 * source details, and a text-only summary that leaves Results empty.
 */
using System;
using System.Collections.Generic;

using static QuavaVan.ActivityCore;

namespace QuavaVan
{
    public class FistsActivityResultSet
    {
        public List<FistsActivityResult> Results = new List<FistsActivityResult>(2);
        public ActivityClass ActivityClass;
        public string Title;
        public string DateTitle;
        public string EntryUrl;
        public string DefaultFileName;
        public DateTime LastEntryDate = DateTime.MinValue;
        public DateTime ProcessDate = DateTime.MinValue;
        private ActivityCore.TransmittedCallsignList entrantCallsigns;
        public DateTime StartMonth;
        public string Text;
        public int Qsos;
        public int Score;
        public ResultsDetails Details;
        /// <summary>
        /// Keys are boxed enum values, and Enum equality also compares the enum type, so members of
        /// two different enums with the same number are separate keys. This store is independent of
        /// the Details field.
        /// </summary>
        readonly Dictionary<System.Enum, object> details = new Dictionary<Enum, object>(10);

        public abstract class ResultsDetails
        {
            protected ResultsDetails() { }
        }

        public void SetDetail(System.Enum name, object value)
        {
            details[name] = value;
        }

        public string GetDetailString(System.Enum name)
        {
            // The stored value is cast to string, so a value stored as another type, such as an
            // int, throws InvalidCastException here.
            return details.ContainsKey(name) ? (string)(details[name]) : string.Empty;
        }
        public object GetDetail(System.Enum name)
        {
            return details.ContainsKey(name) ? details[name] : null;
        }

        public T GetDetail<T>(System.Enum name, T defaultValue)
        {
            // Unboxing needs the exact stored type: an int stored under the key and read with T as
            // long throws InvalidCastException.
            return details.ContainsKey(name) ? (T)(details[name]) : defaultValue;
        }

        public FistsActivityResult FirstResult
        {
            // With no results, a fresh empty result is returned on every call and is never added
            // to Results, so changes made to it are lost.
            get { return Results.Count == 0 ? new FistsActivityResult(new List<FistsAwardQso>(), string.Empty) : Results[0]; }
        }

        public ActivityCore.TransmittedCallsignList EntrantCallsigns
        {
            get
            {
                return entrantCallsigns;
            }
        }

        public DateTime StartDate = DateTime.MinValue;
        public FISTSLogConv.SourceDetails SourceDetails;

        public FistsActivityResultSet(ActivityClass activityClass, string title, string dateTitle, string entryUrl, string defaultFileName,
                                      DateTime startMonth, ActivityCore.TransmittedCallsignList entrantCallsigns, FISTSLogConv.SourceDetails sourceDetails)
        {
            ActivityClass = activityClass;
            Title = title;
            DateTitle = dateTitle;
            EntryUrl = entryUrl;
            DefaultFileName = defaultFileName;
            StartMonth = startMonth;
            this.entrantCallsigns = entrantCallsigns;
            SourceDetails = sourceDetails;
        }

        public FistsActivityResultSet(ActivityClass activityClass, string title, string dateTitle, string entryUrl, string defaultFileName,
                                      DateTime startMonth, ActivityCore.TransmittedCallsignList entrantCallsigns)
        {
            ActivityClass = activityClass;
            Title = title;
            DateTitle = dateTitle;
            EntryUrl = entryUrl;
            DefaultFileName = defaultFileName;
            StartMonth = startMonth;
            this.entrantCallsigns = entrantCallsigns;
            // Supplies a newly constructed SourceDetails, so this property is not left null when
            // the caller has none.
            SourceDetails = new FISTSLogConv.SourceDetails();
        }

        public FistsActivityResultSet(ActivityClass activityClass, string title, string entryUrl, string text, int qsos, int score)
            : this(activityClass, title, string.Empty, entryUrl, string.Empty, DateTime.MinValue, new TransmittedCallsignList(null))
        {
            Text = text;
            Score = score;
            Qsos = qsos;
        }

        public override string ToString()
        {
            return Text;
        }
    }
}

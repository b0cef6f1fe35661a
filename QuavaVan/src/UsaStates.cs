/*
 * Holds the fifty US states as upper-case name and abbreviation pairs in one array. On first use
 * it builds from that array two dictionaries, for lookups in each direction, and a cached array of
 * entries for list controls. Lookups upper-case their input and give an empty string when nothing
 * matches. Display formatting is handed to CanadianStates, so US and Canadian names are shown
 * alike.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace QuavaVan
{
    /// <summary>
    /// Static table of the fifty states of the USA, with lookups by name and by
    /// abbreviation.
    /// </summary>
    class UsaStates
    {
        /// <summary>
        /// ToString gives the abbreviation, so a list control showing these entries displays "AB"
        /// rather than "ALABAMA".
        /// </summary>
        public class UsaStateEntry
        {
            public string Name;
            public string Abbreviation;

            public UsaStateEntry(string name, string abbreviation)
            {
                this.Name = name;
                this.Abbreviation = abbreviation;
            }

            public override string ToString()
            {
                return this.Abbreviation;
            }
        }

        /// <summary>
        /// Filled by the first GetComboArray call and returned as is afterwards, so every caller
        /// shares one array, and a change to one of its elements shows in every later result.
        /// </summary>
        private static UsaStateEntry[] comboArray = null;

        public static UsaStateEntry[] GetComboArray()
        {
            if (comboArray == null)
            {
                // One entry per table row, kept in the table's alphabetical-by-name order so that
                // a list control filled from this array shows that order unchanged.
                UsaStateEntry[] states = new UsaStateEntry[UsaStates.states.Length];

                int cnt = 0;
                foreach (string[] s in UsaStates.states)
                {
                    // s[0] is the full upper-case name and s[1] the two-letter abbreviation, so
                    // {"ALABAMA", "AL"} becomes an entry that displays as AL.
                    states[cnt++] = new UsaStateEntry(s[0], s[1]);
                }

                comboArray = states;
            }

            return comboArray;
        }

        // order is important (alphabetical by state name) for combo box population
        private static string[][] states = new string[][] {
            new string[] {"ALABAMA", "AL"},
            new string[] {"ALASKA", "AK"},
            new string[] {"ARIZONA", "AZ"},
            new string[] {"ARKANSAS", "AR"},
            new string[] {"CALIFORNIA", "CA"},
            new string[] {"COLORADO", "CO"},
            new string[] {"CONNECTICUT", "CT"},
            new string[] {"DELAWARE", "DE"},
            new string[] {"FLORIDA", "FL"},
            new string[] {"GEORGIA", "GA"},
            new string[] {"HAWAII", "HI"},
            new string[] {"IDAHO", "ID"},
            new string[] {"ILLINOIS", "IL"},
            new string[] {"INDIANA", "IN"},
            new string[] {"IOWA", "IA"},
            new string[] {"KANSAS", "KS"},
            new string[] {"KENTUCKY", "KY"},
            new string[] {"LOUISIANA", "LA"},
            new string[] {"MAINE", "ME"},
            new string[] {"MARYLAND", "MD"},
            new string[] {"MASSACHUSETTS", "MA"},
            new string[] {"MICHIGAN", "MI"},
            new string[] {"MINNESOTA", "MN"},
            new string[] {"MISSISSIPPI", "MS"},
            new string[] {"MISSOURI", "MO"},
            new string[] {"MONTANA", "MT"},
            new string[] {"NEBRASKA", "NE"},
            new string[] {"NEVADA", "NV"},
            new string[] {"NEW HAMPSHIRE", "NH"},
            new string[] {"NEW JERSEY", "NJ"},
            new string[] {"NEW MEXICO", "NM"},
            new string[] {"NEW YORK", "NY"},
            new string[] {"NORTH CAROLINA", "NC"},
            new string[] {"NORTH DAKOTA", "ND"},
            new string[] {"OHIO", "OH"},
            new string[] {"OKLAHOMA", "OK"},
            new string[] {"OREGON", "OR"},
            new string[] {"PENNSYLVANIA", "PA"},
            new string[] {"RHODE ISLAND", "RI"},
            new string[] {"SOUTH CAROLINA", "SC"},
            new string[] {"SOUTH DAKOTA", "SD"},
            new string[] {"TENNESSEE", "TN"},
            new string[] {"TEXAS", "TX"},
            new string[] {"UTAH", "UT"},
            new string[] {"VERMONT", "VT"},
            new string[] {"VIRGINIA", "VA"},
            new string[] {"WASHINGTON", "WA"},
            new string[] {"WEST VIRGINIA", "WV"},
            new string[] {"WISCONSIN", "WI"},
            new string[] {"WYOMING", "WY"}
         };

        /// <summary>
        /// Both stay null until the first call to States, GetStateAbbreviation or GetStateName runs
        /// loadStates, which sets the two together.
        /// </summary>
        private static Dictionary<string, string> statesByName = null;
        private static Dictionary<string, string> statesByAbbreviation = null;

        /// <summary>
        /// Everything here is static, and the private constructor keeps any instance from being
        /// made outside the class.
        /// </summary>
        private UsaStates() { }

        private static void loadStates()
        {
            // Giving the row count as the capacity lets the fifty adds run without the dictionary
            // regrowing.
            statesByName = new Dictionary<string, string>(states.Length);
            statesByAbbreviation = new Dictionary<string, string>(states.Length);

            foreach (string[] pair in states)
            {
                string name = pair[0];
                string abbreviation = pair[1];

                // Add, unlike the indexer, throws ArgumentException on a repeated key. A name or
                // abbreviation listed twice in the table therefore stops loading instead of
                // overwriting the earlier entry.
                statesByName.Add(name, abbreviation);
                statesByAbbreviation.Add(abbreviation, name);
            }

            // These checks run only in Debug builds; in a Release build, a table of any other size
            // loads without complaint.
            Debug.Assert(statesByName.Count == 50, "Number of states is not 50");
            Debug.Assert(statesByAbbreviation.Count == 50, "Number of states is not 50");
        }

        public static Dictionary<string, string>.KeyCollection States
        {
            get
            {
                if (statesByName == null)
                {
                    loadStates();
                }

                // Gives the dictionary's live key view of upper-case full names, not a copy,
                // loading the tables first if needed.
                return statesByName.Keys;
            }
        }

        public static string GetStateAbbreviation(string name)
        {
            if (statesByName == null)
            {
                loadStates();
            }

            string abbreviation;

            // Keys are upper case, so the input is upper-cased first: "New York" finds "NEW YORK"
            // and gives "NY". A null name throws here, before any lookup is made.
            if (!statesByName.TryGetValue(name.ToUpperInvariant(), out abbreviation))
            {
                // if not found, return empty string
                abbreviation = string.Empty;
            }

            return abbreviation;
        }

        public static string GetStateName(string abbreviation)
        {
            if (statesByName == null)
            {
                loadStates();
            }

            string name;

            // The null test above is on statesByName, but statesByAbbreviation is ready too,
            // because loadStates fills both at once. "tx" gives "TEXAS", while anything not in the
            // table, such as "PR" or an empty string, gives an empty string.
            if (!statesByAbbreviation.TryGetValue(abbreviation.ToUpperInvariant(), out name))
            {
                // if not found, return empty string
                name = string.Empty;
            }

            return name;
        }

        /// <summary>
        /// "NEW HAMPSHIRE" becomes "New Hampshire", as for the Canadian provinces.
        /// </summary>
        public static string GetDisplayState(string state)
        {
            // The text is not checked against the US table, and any change to the Canadian
            // formatting changes this result too.
            return CanadianStates.GetDisplayState(state);
        }
    }
}

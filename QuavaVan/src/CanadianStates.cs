/*
 * Holds a fixed table of Canadian province and territory names with their two-letter abbreviations
 * and looks them up in both directions. Both dictionaries are built together from the table on
 * first use. GetComboArray builds an array of entry objects in table order once, and
 * GetDisplayState turns an upper-case name into one with each word capitalized.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace QuavaVan
{
    class CanadianStates
    {
        /// <summary>
        /// ToString returns the abbreviation, so a control that displays items by ToString shows
        /// the code, while Name keeps the full name.
        /// </summary>
        public class CanadianStateEntry
        {
            public string Name;
            public string Abbreviation;

            public CanadianStateEntry(string name, string abbreviation)
            {
                this.Name = name;
                this.Abbreviation = abbreviation;
            }

            public override string ToString()
            {
                return this.Abbreviation;
            }
        }

        private static CanadianStateEntry[] comboArray = null;

        /// <summary>
        /// Built on the first call and returned as the same array afterwards, so all callers share
        /// it; its entries follow the table order.
        /// </summary>
        public static CanadianStateEntry[] GetComboArray()
        {
            if (comboArray == null)
            {
                CanadianStateEntry[] states = new CanadianStateEntry[CanadianStates.states.Length];

                int cnt = 0;
                foreach (string[] s in CanadianStates.states)
                {
                    states[cnt++] = new CanadianStateEntry(s[0], s[1]);
                }

                comboArray = states;
            }

            return comboArray;
        }

        // data sourced from http://www.canadapost.ca/cpo/mc/assets/pdf/personal/abrevprov_current_e.pdf
        // note - order is important (alphabetical by state name) for combo box population
        private static string[][] states = new string[][] {
            new string[] {"ALBERTA", "AB"},
            new string[] {"BRITISH COLUMBIA", "BC"},
            new string[] {"MANITOBA", "MB"},
            new string[] {"NEW BRUNSWICK", "NB"},
            new string[] {"NEWFOUNDLAND AND LABRADOR", "NL"},
            new string[] {"NORTHWEST TERRITORIES", "NT"},
            new string[] {"NOVA SCOTIA", "NS"},
            new string[] {"NUNAVUT", "NU"},
            new string[] {"ONTARIO", "ON"},
            new string[] {"PRINCE EDWARD ISLAND", "PE"},
            new string[] {"QUEBEC", "QC"},
            new string[] {"SASKATCHEWAN", "SK"},
            new string[] {"YUKON", "YT"}
         };

        private static Dictionary<string, string> statesByName = null;
        private static Dictionary<string, string> statesByAbbreviation = null;

        private CanadianStates() { }

        /// <summary>
        /// Builds both directions from the same rows. Add throws on a repeated name or
        /// abbreviation, and in debug builds the asserts check that all 13 rows were loaded.
        /// </summary>
        private static void loadStates()
        {
            statesByName = new Dictionary<string, string>(states.Length);
            statesByAbbreviation = new Dictionary<string, string>(states.Length);

            foreach (string[] pair in states)
            {
                string name = pair[0];
                string abbreviation = pair[1];

                statesByName.Add(name, abbreviation);
                statesByAbbreviation.Add(abbreviation, name);
            }

            Debug.Assert(statesByName.Count == 13, "Number of states is not 13");
            Debug.Assert(statesByAbbreviation.Count == 13, "Number of states is not 13");
        }

        public static Dictionary<string, string>.KeyCollection States
        {
            get
            {
                if (statesByName == null)
                {
                    loadStates();
                }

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

            // The key is upper-cased first, so "Nova Scotia" finds "NS"; an unknown name gives an
            // empty string.
            if (!statesByName.TryGetValue(name.ToUpperInvariant(), out abbreviation))
            {
                // if not found, return empty string
                abbreviation = string.Empty;
            }

            return abbreviation;
        }

        public static string GetStateName(string abbreviation)
        {
            // Testing statesByName is enough because loadStates creates both dictionaries
            // together.
            if (statesByName == null)
            {
                loadStates();
            }

            string name;

            if (!statesByAbbreviation.TryGetValue(abbreviation.ToUpperInvariant(), out name))
            {
                // if not found, return empty string
                name = string.Empty;
            }

            return name;
        }

        /// <summary>
        /// Keeps the first character of each space-separated word and lower-cases the rest, so
        /// "NEWFOUNDLAND AND LABRADOR" becomes "Newfoundland And Labrador". An empty string is
        /// returned as it is.
        /// </summary>
        public static string GetDisplayState(string state)
        {
            string[] words = state.Split(new char[] { ' ' });
            string displayState;

            if (state.Length > 0)
            {
                for (int n=0; n<words.Length; n++)
                {
                    words[n] = words[n][0] + words[n].Substring(1).ToLowerInvariant();
                }

                displayState = string.Join(" ", words);
            }
            else
            {
                displayState = state;
            }

            return displayState;
        }
    }
}

using System;
using System.Collections.Generic;

namespace AdifUtilities
{
    /// <summary>
    /// A named list of the values an ADIF enumeration allows, as read from the rules data.
    /// </summary>
    public class AdifEnumeration
    {
        public string Name;

        /// <summary>
        /// Allowed values (keys, compared without regard to case).
        /// </summary>
        public Dictionary<string, string> Values = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);

        public AdifEnumeration(string name, IEnumerable<string> values)
        {
            Name = name;
            foreach (string value in values)
                Values[value.Trim()] = value.Trim();
        }

        public bool Validate(string data)
        {
            return Values.ContainsKey(data);
        }
    }
}

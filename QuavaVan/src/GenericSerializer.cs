using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace QuavaVan
{
    /// <summary>
    /// XmlSerializer cannot write an IDictionary, so a dictionary is stored as a list of Entry
    /// key/value pairs and rebuilt from that list.
    /// </summary>
    public class GenericSerializer
    {
        /// <summary>
        /// Serializes the specified object to the specified writer.
        /// </summary>
        /// <param name="writer">Writer.</param>
        /// <param name="dictionary">Dictionary.</param>
        public static void Serialize
            (TextWriter writer, System.Collections.IDictionary dictionary)
        {
            // Create an xml serializable list of entries.
            List<Entry> entries = new List<Entry>(dictionary.Count);
            // Entries are written in the dictionary's enumeration order. Every key and value must
            // be a type XmlSerializer can write.
            foreach (object key in dictionary.Keys)
                entries.Add(new Entry(key, dictionary[key]));

            // Serialize it.
            XmlSerializer serializer = new XmlSerializer(typeof(List<Entry>));
            serializer.Serialize(writer, entries);
        }

        /// <summary>
        /// Deserializes the specified reader to an dictionary being filled.
        /// </summary>
        /// <param name="reader">Reader.</param>
        /// <param name="dictionary">Dictionary.</param>
        public static void Deserialize
            (TextReader reader, System.Collections.IDictionary dictionary)
        {
            // Cleanup.
            dictionary.Clear();

            // Deserialize list of entries to dictionary.
            XmlSerializer serializer = new XmlSerializer(typeof(List<Entry>));
            List<Entry> entries = (List<Entry>)serializer.Deserialize(reader);

            foreach (Entry entry in entries)
            {
                // Assigning through the indexer means a duplicate key in the file overwrites the
                // earlier value instead of throwing.
                dictionary[entry.Key] = entry.Value;
            }
        }

        /// <summary>
        /// Stores a dictionary key value pair.
        /// </summary>
        [XmlInclude(typeof(RsgbVhfContestCoverSheet)) ]
        public class Entry
        {
            /// <summary>
            /// XmlSerializer needs a public parameterless constructor to rebuild entries.
            /// </summary>
            public Entry()
            {

            }

            public Entry(object key, object value)
            {
                Key = key;
                Value = value;
            }

            /// <summary>
            /// Key and Value are typed object, so any non-primitive type stored in them must be
            /// listed in an XmlInclude on Entry, like RsgbVhfContestCoverSheet.
            /// </summary>
            public object Key;
            public object Value;
        }
    }
}

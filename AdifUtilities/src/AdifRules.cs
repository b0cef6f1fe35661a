/*
 * Loads the data types, enumerations and field definitions of one ADIF version from an XML
 * resource embedded in the assembly, then answers field lookups and reports errors through a
 * caller-supplied handler. Call Initialize before each file so that user-defined fields from an
 * earlier file are dropped and the accented-character setting reaches every data type. GetField
 * looks in the loaded rules first, then in fields that earlier USERDEFn headers defined. If
 * neither has the name, it builds USERDEFn and APP_ definitions on demand. Dispose only drops the
 * handler.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using System.Xml;

namespace AdifUtilities
{
    /// <summary>
    /// The data types, enumerations and fields of one ADIF version, loaded from the rules file
    /// embedded for that version (adif_2_2_3.xml for "2.2.3"), plus the general settings.
    /// </summary>
    public class AdifRules : IDisposable
    {
        public delegate void ErrorHandlerDelegate(string message);

        /// <summary>
        /// May be null, in which case ErrorHandler discards every message.
        /// </summary>
        private ErrorHandlerDelegate errorHandler;
        public readonly string RulesVersion;
        public GeneralSettings GeneralSettings = new GeneralSettings();

        /// <summary>
        /// Keys ignore case, so a Fields element may name its type in any case.
        /// </summary>
        private readonly Dictionary<string, AdifDataType> dataTypes = new Dictionary<string, AdifDataType>(StringComparer.InvariantCultureIgnoreCase);
        private readonly Dictionary<string, AdifField> fields = new Dictionary<string, AdifField>(StringComparer.InvariantCultureIgnoreCase);
        /// <summary>Fields defined by USERDEFn header fields of the file being read.</summary>
        private readonly Dictionary<string, AdifField> userDefinedFields = new Dictionary<string, AdifField>(StringComparer.InvariantCultureIgnoreCase);

        /// <summary>
        /// Throws ArgumentException when no resource exists for the version.
        /// </summary>
        public AdifRules(string version, ErrorHandlerDelegate errorHandler)
        {
            this.errorHandler = errorHandler;
            RulesVersion = version;
            // For example, "2.2.3" becomes "AdifUtilities.adif_2_2_3.xml".
            string resourceName = "AdifUtilities.adif_" + version.Replace('.', '_') + ".xml";
            XmlDocument doc = new XmlDocument();
            using (Stream stream = typeof(AdifRules).Assembly.GetManifestResourceStream(resourceName))
            {
                if (stream == null)
                    throw new ArgumentException("There is no rules file for ADIF version '" + version + "'");
                doc.Load(stream);
            }
            // Used only while loading; user-defined enumerations are built separately in GetField.
            Dictionary<string, AdifEnumeration> enumerations = new Dictionary<string, AdifEnumeration>(StringComparer.InvariantCultureIgnoreCase);
            // Child elements are read in document order, and any element not named below is
            // ignored. A Fields element looks up its type and enumeration in the dictionaries
            // filled so far, so the DataType and Enumeration elements it names must come earlier,
            // or the indexer throws KeyNotFoundException.
            foreach (XmlElement e in doc.DocumentElement.SelectNodes("*"))
            {
                string name = e.GetAttribute("name");
                switch (e.Name)
                {
                    case "DataType":
                        dataTypes[name] = new AdifDataType(name, e.GetAttribute("indicator"), e.InnerText.Trim(), this);
                        break;
                    case "Enumeration":
                        enumerations[name] = new AdifEnumeration(name, e.InnerText.Split(','));
                        break;
                    case "Fields":
                        // One Fields element lists many whitespace-separated names that share its
                        // type, header flag, enumeration and range.
                        foreach (string fieldName in e.InnerText.Split(new char[] { ' ', '\r', '\n', '\t' }, StringSplitOptions.RemoveEmptyEntries))
                        {
                            AdifField field = new AdifField(fieldName, dataTypes[e.GetAttribute("type")]);
                            field.HeaderOnly = e.GetAttribute("header") == "Y";
                            if (e.HasAttribute("enumeration"))
                                field.Enumeration = enumerations[e.GetAttribute("enumeration")];
                            // The values are parsed with the invariant culture, so the decimal
                            // point is always a dot. When min is present, max must be too: a
                            // missing attribute gives an empty string, which double.Parse rejects.
                            if (e.HasAttribute("min"))
                                field.Range = new AdifRange(double.Parse(e.GetAttribute("min"), CultureInfo.InvariantCulture), double.Parse(e.GetAttribute("max"), CultureInfo.InvariantCulture));
                            // A later Fields element that repeats a name replaces the earlier
                            // definition.
                            fields[fieldName] = field;
                        }
                        break;
                }
            }
        }

        /// <summary>Reports an error through the handler given to the constructor.</summary>
        public void ErrorHandler(string message)
        {
            if (errorHandler != null)
                errorHandler(message);
        }

        /// <summary>Prepares for reading a new file.</summary>
        public void Initialize()
        {
            // Without this step, names defined by the previous file's USERDEFn headers would still
            // resolve.
            userDefinedFields.Clear();
            // The setting is copied in, so changing GeneralSettings later has no effect until the
            // next Initialize.
            foreach (AdifDataType dataType in dataTypes.Values)
                dataType.AllowAccentedCharacters = GeneralSettings.AllowAccentedCharacters == GeneralSettings.YesNo.Yes;
        }

        /// <summary>Loads the general settings from a profile file; without the file the defaults stay.</summary>
        public void LoadSettings(string settingsFile)
        {
            if (!File.Exists(settingsFile))
                return;
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.IgnoreWhitespace = true;
            settings.IgnoreComments = true;
            using (XmlReader reader = XmlReader.Create(settingsFile, settings))
            {
                // Takes the first GeneralSettings element anywhere in the file. If there is none,
                // nothing changes.
                if (reader.ReadToFollowing("GeneralSettings"))
                    GeneralSettings.ReadXml(reader);
            }
        }

        public AdifField GetField(string name)
        {
            // With no data, a USERDEFn name gives a header field with no UserDefinedField and
            // leaves userDefinedFields untouched.
            return GetField(name, "", "");
        }

        /// <summary>
        /// Returns the definition of a field, or null for a name the rules don't know. APP_ fields
        /// get their data type from the indicator; a USERDEFn header field with data defines a
        /// user-defined field (NAME, NAME,{A,B,C} or NAME,{low:high}) for the rest of the file.
        /// </summary>
        public AdifField GetField(string name, string dataTypeIndicator, string data)
        {
            AdifField field;
            // Rules fields win, so a USERDEFn that defines a name already in the rules is stored
            // but never returned.
            if (fields.TryGetValue(name, out field) || userDefinedFields.TryGetValue(name, out field))
                return field;

            // Matches, for example, "userdef12", which gives number 12. The USERDEFn field itself
            // is not cached, so it is rebuilt on every call.
            Match userDef = Regex.Match(name, "^USERDEF([0-9]+)$", RegexOptions.IgnoreCase);
            if (userDef.Success)
            {
                field = new AdifField(name.ToUpperInvariant(), dataTypes[AdifDataType.StringDataTypeName]);
                field.HeaderOnly = true;
                field.UserOrAppDefined = true;
                field.UserDefinedNumber = int.Parse(userDef.Groups[1].Value);
                if (data.Trim().Length > 0)
                {
                    // Splits at the first comma only: "EPC,{A,B,C}" gives "EPC" and "{A,B,C}".
                    string[] parts = data.Split(new char[] { ',' }, 2);
                    AdifField defined = new AdifField(parts[0].Trim(), DataTypeForIndicator(dataTypeIndicator, AdifDataType.StringDataTypeName));
                    defined.UserOrAppDefined = true;
                    defined.UserDefinedNumber = field.UserDefinedNumber;
                    defined.UserDefinedDataTypeIndicator = dataTypeIndicator;
                    if (parts.Length > 1)
                    {
                        string spec = parts[1].Trim().Trim('{', '}');
                        string[] limits = spec.Split(':');
                        double low, high;
                        // Exactly one colon with two numbers makes a range: "{5:20}" gives 5 to
                        // 20. Anything else becomes an enumeration: "{A,B,C}" gives A, B and C,
                        // and "{5:x}" gives the single value "5:x".
                        if (limits.Length == 2 && AdifDataType.TryParseNumber(limits[0], out low) && AdifDataType.TryParseNumber(limits[1], out high))
                        {
                            defined.Range = new AdifRange(low, high);
                            defined.DataType = dataTypes[AdifDataType.RangeDataTypeName];
                        }
                        else
                        {
                            defined.Enumeration = new AdifEnumeration(defined.Name, spec.Split(','));
                            defined.DataType = dataTypes[AdifDataType.EnumerationDataTypeName];
                        }
                    }
                    // A later USERDEFn that defines the same name replaces this definition.
                    userDefinedFields[defined.Name] = defined;
                    field.UserDefinedField = defined;
                }
                return field;
            }

            // Requires at least three underscore-separated parts: "APP_LOGGER_ID" qualifies,
            // "APP_X" does not and returns null. These fields are not cached either.
            if (name.StartsWith("APP_", StringComparison.InvariantCultureIgnoreCase) && name.Split('_').Length >= 3)
            {
                field = new AdifField(name, DataTypeForIndicator(dataTypeIndicator, AdifDataType.MultilineStringDataTypeName));
                field.UserOrAppDefined = true;
                return field;
            }
            return null;
        }

        /// <summary>The data type with this indicator; the default type for none or an unknown one.</summary>
        private AdifDataType DataTypeForIndicator(string indicator, string defaultType)
        {
            // Linear search. The indicator is upper-cased before the comparison, and an empty
            // indicator always falls through to the default.
            foreach (AdifDataType dataType in dataTypes.Values)
            {
                if (indicator.Length > 0 && dataType.DataTypeIndicator == indicator.ToUpperInvariant())
                    return dataType;
            }
            // The default type name must be among the loaded data types, or this throws
            // KeyNotFoundException.
            return dataTypes[defaultType];
        }

        /// <summary>
        /// Unknown, APP_ and user-defined fields always pass, because there is no rules type to
        /// compare their indicator against.
        /// </summary>
        public bool ValidateDataTypeIndicator(string fieldName, string indicator)
        {
            AdifField field = GetField(fieldName);
            if (field == null || field.UserOrAppDefined)
                return true;
            return field.DataType.ValidateDataTypeIndicator(field, indicator);
        }

        /// <summary>
        /// Only the handler is dropped; the rules stay usable, but later errors are silently
        /// ignored.
        /// </summary>
        public void Dispose()
        {
            errorHandler = null;
        }
    }
}

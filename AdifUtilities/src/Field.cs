using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace AdifUtilities
{
    /// <summary>
    /// One tag read from an ADIF source: a data field, or the end of the header, a record or the input.
    /// </summary>
    public class Field
    {
        /// <summary>
        /// The readers name the tag types in their own ways; names with the same value are the same tag.
        /// </summary>
        public enum TagType
        {
            Eof, End = Eof,
            EohTag, HeaderEnd = EohTag, EohStop = EohTag,
            EohTagInvalid, HeaderEndError = EohTagInvalid,
            EorTag, RecordEnd = EorTag, EorStop = EorTag,
            EorTagInvalid, RecordEndError = EorTagInvalid,
            FieldTag, Adif = FieldTag, StartOfField = FieldTag, Field = FieldTag,
            FieldTagUnknown, CommentOnly = FieldTagUnknown, IgnoredField = FieldTagUnknown, Comment = FieldTagUnknown
        }

        public TagType Tag;
        /// <summary>The field name, or the tag text of an end tag.</summary>
        public string Name;
        public string Data = "";
        /// <summary>The length given in the tag, or -1 if none was given.</summary>
        public int Length = -1;
        public string TypeIndicator = "";
        /// <summary>Text following the tag up to the next tag.</summary>
        public string Comment = "";
        public bool InHeader;
        /// <summary>The field's definition in the rules, or null for an unknown field.</summary>
        public AdifField AdifField;
        private AdifRules rules;

        /// <summary>Creates an end tag (eoh, eor or eof).</summary>
        public static Field CreateField(string tagText, AdifRules rules)
        {
            Field field = new Field();
            field.Name = tagText;
            field.rules = rules;
            return field;
        }

        /// <summary>
        /// Creates a data field, repairing its name or data where the general settings allow a
        /// variant when reading but not when writing.
        /// </summary>
        public static Field CreateField(string name, string data, int length, string typeIndicator, bool inHeader, AdifRules rules)
        {
            Field field = CreateField(name, rules);
            field.Data = data;
            field.Length = length;
            field.TypeIndicator = typeIndicator;
            field.InHeader = inHeader;
            field.AdifField = rules.GetField(name, typeIndicator, data);
            field.Repair();
            if (field.AdifField == null && rules.GeneralSettings.AllowUnknownFields == GeneralSettings.YesNo.No)
                rules.ErrorHandler("The " + name + " field is not defined in ADIF " + rules.RulesVersion);
            return field;
        }

        private static bool Is(GeneralSettings.YesNo setting)
        {
            return setting == GeneralSettings.YesNo.Yes;
        }

        private void Rename(string name)
        {
            Name = name;
            AdifField = rules.GetField(name);
        }

        private void Repair()
        {
            GeneralSettings gs = rules.GeneralSettings;
            string upperName = Name.ToUpperInvariant();
            string oldData = Data;
            double number;
            Location location;
            bool latitude = upperName == "LAT" || upperName == "MY_LAT";

            if (upperName == "ADIF_VERS" && Is(gs.AllowAdifVersAsWellAsAdifVer))
            {
                AdifField = rules.GetField("ADIF_VER");
                if (!Is(gs.WriteAdifVerAsAdifVers))
                    Name = "ADIF_VER";
            }
            else if (upperName == "GUEST_OP" && !Is(gs.WriteGuestOpAsGuestOp))
                Rename("OPERATOR");
            else if (upperName == "VE_PROV" && !Is(gs.WriteVeProvAsVeProv))
                Rename("STATE");
            else if (upperName == "FREQ" && Is(gs.WriteFreqAsBand) && AdifDataType.TryParseNumber(Data, out number) && Analyze.AdifFrequencyToBand(number).Length > 0)
            {
                Rename("BAND");
                Data = Analyze.AdifFrequencyToBand(number);
            }
            else if (upperName == "MODE" && IsUsbOrLsb() && Is(gs.AllowUsbAndLsbAsWellAsSsb) && !Is(gs.WriteUsbAndLsb))
                Data = "SSB";
            else if (IsPower(upperName) && Is(gs.AllowPowerToBeNonNumeric) && !Is(gs.WritePowerAsNonNumeric) && !AdifDataType.TryParseNumber(Data, out number))
            {
                // e.g. "100 watts" gives 100, "500 milliwatts" or "500mW" gives 0.5
                Match m = Regex.Match(Data, @"^\s*([0-9]*\.?[0-9]+)\s*([a-zA-Z]?)");
                if (m.Success && AdifDataType.TryParseNumber(m.Groups[1].Value, out number))
                {
                    if (m.Groups[2].Value == "m") number /= 1000;
                    else if (m.Groups[2].Value == "k" || m.Groups[2].Value == "K") number *= 1000;
                    Data = number.ToString("0.#########", CultureInfo.InvariantCulture);
                }
            }
            else if (latitude || upperName == "LON" || upperName == "MY_LON")
            {
                if (Is(gs.WriteLatAndLongAsNumber) && Location.TryParse(Data, out location))
                    Data = location.AsAdifNumber;
                else if (!Is(gs.WriteLatAndLongAsNumber) && Is(gs.AllowLatAndLongToBeNumeric) && Location.TryParse(Data, latitude, out location))
                    Data = location.AsAdifString;
            }

            int limit = gs.ShortenFieldsLongerThanAsInt;
            if (limit > 0 && Data.Length > limit)
            {
                rules.ErrorHandler("The " + Name + " field has been shortened to " + limit.ToString() + " characters");
                Data = Data.Substring(0, limit);
            }
            if (Length >= 0 && Data != oldData)
                Length = Data.Length;
        }

        private bool IsUsbOrLsb()
        {
            return Data.Equals("USB", StringComparison.InvariantCultureIgnoreCase) || Data.Equals("LSB", StringComparison.InvariantCultureIgnoreCase);
        }

        private static bool IsPower(string upperName)
        {
            return upperName == "TX_PWR" || upperName == "RX_PWR";
        }

        /// <summary>
        /// Checks the data against the field's data type, reporting any error through the rules.
        /// </summary>
        public void Validate()
        {
            if (AdifField == null || Data.Length == 0)
                return;
            GeneralSettings gs = rules.GeneralSettings;
            string upperName = Name.ToUpperInvariant();
            double number;
            Location location;

            if (AdifField.HeaderOnly && !InHeader)
            {
                rules.ErrorHandler("The " + Name + " field is only allowed in the header");
                return;
            }
            if (upperName == "MODE" && IsUsbOrLsb() && Is(gs.AllowUsbAndLsbAsWellAsSsb))
                return;
            if (IsPower(upperName) && Is(gs.AllowPowerToBeNonNumeric))
                return;
            if ((upperName.EndsWith("LAT") || upperName.EndsWith("LON")) && (Is(gs.AllowLatAndLongToBeNumeric) || Is(gs.WriteLatAndLongAsNumber))
                && AdifDataType.TryParseNumber(Data, out number) && Location.TryParse(Data, upperName.EndsWith("LAT"), out location))
                return;
            AdifField.DataType.Validate(AdifField, Data, AdifField.Enumeration, AdifField.Range);
        }

        /// <summary>
        /// False for fields the general settings remove from the output.
        /// </summary>
        public bool ShouldWrite
        {
            get
            {
                GeneralSettings gs = rules.GeneralSettings;
                if (AdifField == null)
                    return Is(gs.WriteUnknownFields);
                if (AdifField.UserOrAppDefined)
                    return Name.StartsWith("APP_", StringComparison.InvariantCultureIgnoreCase) ? !Is(gs.RemoveAppFields) : !Is(gs.RemoveUserdefNFields);
                return AdifField.Write;
            }
        }
    }
}

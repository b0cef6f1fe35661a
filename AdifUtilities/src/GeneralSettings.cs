/*
 * Holds the rules that govern reading, changing and writing ADIF, CSV and Excel output, as
 * properties annotated for display in a property grid. Every setter stores its value in a private
 * field and then raises the GeneralSettingsChanged callback, while ResetDefaults restores all
 * fields and raises it once. Saving and cloning both work by reflection over the private instance
 * fields. WriteXml writes each field as an element named after it, ReadXml finds fields again by
 * element name and parses enums and ints back, and Clone copies the fields into a fresh instance.
 */
using System;
using System.ComponentModel;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Reflection;
using System.Diagnostics;

namespace AdifUtilities
{
    /// <summary>
    /// Class GeneralSettings
    /// 
    /// This class contains many general settings, mostly about what the utility can and can't read, change and write
    /// </summary>
    public class GeneralSettings : IXmlSerializable, ICloneable
    {
        /// <summary>
        /// Category names group the properties under headings in a property grid. Being constants
        /// they are static, so the instance-field reflection in WriteXml, ReadXml and CopyMembers
        /// never sees them.
        /// </summary>
        [NonSerialized()]
        private const string readingRulesCategory = "Reading Rules";
        [NonSerialized()]
        private const string writingRulesCategory = "Writing Rules";
        [NonSerialized()]
        private const string fileFormattingCategory = "Files";

        /// <summary>
        /// Smallest non-zero limit ShortenFieldsLongerThan2 accepts, also quoted in that setter's
        /// error message. Zero in the backing field stands for no limit, so values 1 to 39 can
        /// never be stored through the property.
        /// </summary>
        private const int maxShortenFieldsLongerThan = 40;

        /// <summary>
        /// Yes and No carry the numeric values 1 and 0, but the XML form uses the member names,
        /// because WriteXml writes ToString of each value.
        /// </summary>
        public enum YesNo { Yes = 1, No = 0 };
        /// <summary>
        /// Windows_default is the only named encoding, so both encoding properties offer a single
        /// choice.
        /// </summary>
        public enum FileEncoding { Windows_default };
        public enum CsvFormat { Excel_compatible, Plain, Plain_with_embedded_carriage_returns };
        public enum Case { Original, Lower, Upper };
        public enum ExcelDataFormat { String_formulas, Native_Excel_types };


        #region Member Variables
        /// <summary>
        /// Every private instance field here is written, read and cloned by reflection under its
        /// own field name. Renaming a field therefore changes its XML element name, and ReadXml
        /// finds fields only by that name. A new field must be one of the five enum types or int
        /// for ReadXml to restore it.
        /// </summary>
        private YesNo allowPowerToBeNonNumeric;
        private YesNo allowLatAndLongToBeNumeric;
        private YesNo allowAccentedCharacters;
        private YesNo allowAdifVersAsWellAsAdifVer;
        private YesNo allowUsbAndLsbAsWellAsSsb;
        private YesNo allowUnknownFields;
        private YesNo writePowerAsNonNumeric;
        private YesNo writeAdifVerAsAdifVers;
        private YesNo writeUsbAndLsb;
        private YesNo writeLatAndLongAsNumber;
        private YesNo writeUnknownFields;
        private YesNo writeGuestOpAsGuestOp;
        private YesNo writeVeProvAsVeProv;
        private YesNo writeFreqAsBand;
        private YesNo removeAppFields;
        private YesNo removeUserdefNFields;
        private YesNo removeDuplicateQsos;
        /// <summary>
        /// Zero means no length limit. Otherwise the value is at least 40 when set through
        /// ShortenFieldsLongerThan2, though ReadXml stores whatever integer it parses.
        /// </summary>
        private int shortenFieldsLongerThan;
        private FileEncoding readAdiAndCsvEncoding;
        private FileEncoding writeAdiAndCsvEncoding;
        private ExcelDataFormat writeExcelDataAs;
        private CsvFormat writeCsvUsingFormat;
        private YesNo writeOverFilesWithoutAsking;
        private Case writeEohUsingCase;
        private Case writeEorUsingCase;
        private Case writeFieldNamesUsingCase;
        private YesNo writeOneFieldPerLine;

        #endregion Member Variables

        /// <summary>
        /// A public delegate field rather than an event, so any holder can also replace or invoke
        /// it. Because it is public, the NonPublic field reflection leaves it out, so Clone and
        /// WriteXml never carry subscribers across.
        /// </summary>
        public EventHandler<EventArgs> GeneralSettingsChanged;

        #region Constructors

        /// <summary>
        /// ResetDefaults fills every field and raises the change callback, which has no subscribers
        /// yet at construction time.
        /// </summary>
        public GeneralSettings()
        {
            ResetDefaults();
        }

        #endregion Constructors

        #region Public Methods

        /// <summary>
        /// The new instance starts from defaults and is then overwritten field by field through
        /// CopyMembers. No change callback is raised, and the clone has no subscribers. All copied
        /// fields are enums or int, so the copy shares nothing with the source.
        /// </summary>
        public object Clone()
        {
            GeneralSettings c = new GeneralSettings();
            CopyMembers(c, this);
            return c;
        }

        #endregion Public Methods
        #region Public Properties

        /// <summary>
        /// The ComponentModel attributes drive a property grid. DisplayName and Description label
        /// the row and Category groups it. DefaultValue should match what ResetDefaults assigns so
        /// the grid can tell changed values from defaults.
        /// </summary>
        [
            DisplayName("Allow Power to be non-numeric"),
            Category(readingRulesCategory),
            Description("Power in ADIF should be a Number (e.g. 80 or 0.5)\r\nSetting this property to Yes will allow powers to contain non-numeric characters, e.g. 100 watts, 500 milliwatts."),
            DefaultValue(typeof(YesNo), "No")
        ]
        public YesNo AllowPowerToBeNonNumeric
        {
            get { return allowPowerToBeNonNumeric; }
            // The setters raise the change callback on every assignment, even when the new value
            // equals the old one.
            set { allowPowerToBeNonNumeric = value; fireGeneralSettingsChanged(); }
        }

        [
            DisplayName("Allow Lat and Long to be numeric"),
            Category(readingRulesCategory),
            Description("Latitude and Longitude in ADIF should be a compass direction followed by a Number, e.g. E30.1234\r\nSetting this property to Yes will allow purely numeric values, e.g. 78.123456."),
            DefaultValue(typeof(YesNo), "No")
        ]
        public YesNo AllowLatAndLongToBeNumeric
        {
            get { return allowLatAndLongToBeNumeric; }
            set { allowLatAndLongToBeNumeric = value; fireGeneralSettingsChanged(); }
        }

        [
            DisplayName("Allow accented characters"),
            Category(readingRulesCategory),
            Description("Characters in most ADIF fields must be ASCII printable characters and cannot include other symbols such as the copyright symbol or accented characters.\r\nSetting this property to Yes will allow any characters."),
            DefaultValue(typeof(YesNo), "No")
        ]
        public YesNo AllowAccentedCharacters
        {
            get { return allowAccentedCharacters; }
            set { allowAccentedCharacters = value; fireGeneralSettingsChanged(); }
        }

        [
            DisplayName("Allow ADIF_VERS as well as ADIF_VER"),
            Category(readingRulesCategory),
            Description("Ham Radio Deluxe version 4 outputs ADIF_VERS instead of ADIF_VER\r\nSetting this property to Yes will allow ADIF_VERS."),
            DefaultValue(typeof(YesNo), "No")
        ]
        public YesNo AllowAdifVersAsWellAsAdifVer
        {
            get { return allowAdifVersAsWellAsAdifVer; }
            set { allowAdifVersAsWellAsAdifVer = value; fireGeneralSettingsChanged(); }
        }

        [
            DisplayName("Allow USB and LSB as well as SSB"),
            Category(readingRulesCategory),
            Description("Ham Radio Deluxe allows Mode to be set to USB, LSB or SSB but ADIF only allows SSB\r\nSetting this property to Yes allows USB and LSB in addition to SSB."),
            DefaultValue(typeof(YesNo), "No")
        ]
        public YesNo AllowUsbAndLsbAsWellAsSsb
        {
            get { return allowUsbAndLsbAsWellAsSsb; }
            set { allowUsbAndLsbAsWellAsSsb = value; fireGeneralSettingsChanged(); }
        }

        [
            DisplayName("Allow unknown fields"),
            Category(readingRulesCategory),
            Description("Some applications may include field names that are not part of ADIF.\r\nSetting this property to Yes allows these fields to be included."),
            DefaultValue(typeof(YesNo), "No")
        ]
        public YesNo AllowUnknownFields
        {
            get { return allowUnknownFields; }
            set { allowUnknownFields = value; fireGeneralSettingsChanged(); }
        }

        [
            DisplayName("Write Power as non-numeric"),
            Category(writingRulesCategory),
            Description("Power in ADIF should be a Number (e.g. 80 or 0.5)\r\nSetting this property to Yes will write powers containing non-numeric characters to be written out exactly as read, e.g. 100 watts, 500 milliwatts."),
            DefaultValue(typeof(YesNo), "No")
        ]
        public YesNo WritePowerAsNonNumeric
        {
            get { return writePowerAsNonNumeric; }
            set { writePowerAsNonNumeric = value; fireGeneralSettingsChanged(); }
        }

        [
            DisplayName("Write ADIF_VER as ADIF_VERS"),
            Category(writingRulesCategory),
            Description("Ham Radio Deluxe version 4 uses ADIF_VERS instead of ADIF_VER\r\nSetting this property to Yes will write out the ADIF version as ADIF_VERS."),
            DefaultValue(typeof(YesNo), "No")
        ]
        public YesNo WriteAdifVerAsAdifVers
        {
            get { return writeAdifVerAsAdifVers; }
            set { writeAdifVerAsAdifVers = value; fireGeneralSettingsChanged(); }
        }

        [
            DisplayName("Write USB and LSB"),
            Category(writingRulesCategory),
            Description("Ham Radio Deluxe allows Mode to be set to USB, LSB or SSB but ADIF only allows SSB\r\nSetting this property to Yes will write out USB and LSB in addition to SSB."),
            DefaultValue(typeof(YesNo), "No")
        ]
        public YesNo WriteUsbAndLsb
        {
            get { return writeUsbAndLsb; }
            set { writeUsbAndLsb = value; fireGeneralSettingsChanged(); }
        }

        [
            DisplayName("Write Lat and Long as Number"),
            Category(writingRulesCategory),
            Description("Latitude and Longitude in ADIF should be a compass direction followed by a number of degees and minutes, e.g. N020 30.0000\r\nSetting this property to Yes will write out purely numeric values, e.g. 20.500000."),
            DefaultValue(typeof(YesNo), "No")
        ]
        public YesNo WriteLatAndLongAsNumber
        {
            get { return writeLatAndLongAsNumber; }
            set { writeLatAndLongAsNumber = value; fireGeneralSettingsChanged(); }
        }

        [
            DisplayName("Write unknown fields"),
            Category(writingRulesCategory),
            Description("Some applications may include field names that are not part of ADIF.\r\nSetting this property to Yes will write these fields out anyway."),
            DefaultValue(typeof(YesNo), "No")
        ]
        public YesNo WriteUnknownFields
        {
            get { return writeUnknownFields; }
            set { writeUnknownFields = value; fireGeneralSettingsChanged(); }
        }

        [
            DisplayName("Write GUEST_OP as GUEST_OP"),
            Category(writingRulesCategory),
            Description("In ADIF 2.2.3 the OPERATOR field should be used instead of GUEST_OP.\r\nSetting this property to Yes will write this field out as GUEST_OP and No will write it out as OPERATOR."),
            DefaultValue(typeof(YesNo), "No")
        ]
        public YesNo WriteGuestOpAsGuestOp
        {
            get { return writeGuestOpAsGuestOp; }
            set { writeGuestOpAsGuestOp = value; fireGeneralSettingsChanged(); }
        }

        [
            DisplayName("Write VE_PROV as VE_PROV"),
            Category(writingRulesCategory),
            Description("In ADIF 2.2.3 the STATE field should be used instead of VE_PROV.\r\nSetting this property to Yes will write this field out as VE_PROV and No will write it out as STATE."),
            DefaultValue(typeof(YesNo), "No")
        ]
        public YesNo WriteVeProvAsVeProv
        {
            get { return writeVeProvAsVeProv; }
            set { writeVeProvAsVeProv = value; fireGeneralSettingsChanged(); }
        }

        [
            DisplayName("Write FREQ as BAND"),
            Category(writingRulesCategory),
            Description("Some programs incorrectly use BAND instead of FREQ.\r\nSetting this property to Yes will write the FREQ field out as BAND and No will write it out as FREQ."),
            DefaultValue(typeof(YesNo), "No")
        ]
        public YesNo WriteFreqAsBand
        {
            get { return writeFreqAsBand; }
            set { writeFreqAsBand = value; fireGeneralSettingsChanged(); }
        }

        [
            DisplayName("Remove APP_ fields"),
            Category(writingRulesCategory),
            Description("Applications can include fields starting with APP_ for their own use.\r\nSetting this property to Yes allows these fields to be removed.  You might want to do this if the application that will be importing the file rejects these APP_ fields."),
            DefaultValue(typeof(YesNo), "No")
        ]
        public YesNo RemoveAppFields
        {
            get { return removeAppFields; }
            set { removeAppFields = value; fireGeneralSettingsChanged(); }
        }

        [
            DisplayName("Remove USERDEFn fields"),
            Category(writingRulesCategory),
            Description("Applications can include fields starting with USERDEF that introduce new fields specific to the application.\r\nSetting this property to Yes allows these fields to be removed.  You might want to do this if the application that will be importing the file rejects these USERDEF fields."),
            DefaultValue(typeof(YesNo), "No")
        ]
        public YesNo RemoveUserdefNFields
        {
            get { return removeUserdefNFields; }
            set { removeUserdefNFields = value; fireGeneralSettingsChanged(); }
        }

        [
            DisplayName("Remove duplicate QSOs"),
            Category(writingRulesCategory),
            Description("Your ADIF file may contain duplicates of QSOs that have the same start date, time and callsign.\r\nSetting this property to Yes writes the first QSO only and ignores any subsequent duplicates."),
            DefaultValue(typeof(YesNo), "No")
        ]
        public YesNo RemoveDuplicateQsos
        {
            get { return removeDuplicateQsos; }
            set { removeDuplicateQsos = value; fireGeneralSettingsChanged(); }
        }

        /// <summary>
        /// DefaultValue is an empty string because this property is a string view of the integer
        /// field, where empty means no limit.
        /// </summary>
        [
            DisplayName("Shorten fields longer than"),
            Category(writingRulesCategory),
            Description("Some applications may reject very long fields even though they are permitted in ADIF.\r\nSet this to 40 or larger to shorten fields.  NOTE: This may invalidate information; it's safer to use the Fields tab to remove individual fields rather than shorten all fields"),
            DefaultValue(typeof(string), "")
        ]
        public string ShortenFieldsLongerThan2
        {
            // Zero shows as an empty string and anything else as its decimal digits, e.g. 0 gives
            // "" and 60 gives "60".
            get { return shortenFieldsLongerThan == 0 ? "" : this.shortenFieldsLongerThan.ToString(); }
            set
            {
                // Surrounding spaces are removed first, so " 60 " is treated as "60" and an
                // all-space entry as empty.
                value = value.Trim();
                if (value.Length == 0)
                {
                    // An empty entry clears the limit.
                    shortenFieldsLongerThan = 0;
                } else
                {
                    int i = 0;
                    // NumberStyles.None accepts digits only, with no sign, spaces, separators or
                    // decimal point, and TryParse fails on values beyond int.MaxValue. Any such
                    // failure, or a value below 40, throws. For example "39" and "+60" throw,
                    // while "40" is stored as 40.
                    if (!int.TryParse(value, System.Globalization.NumberStyles.None, null, out i) || i < maxShortenFieldsLongerThan)
                        throw new ArgumentOutOfRangeException("Shorten fields longer than\r\n\r\nThis must be left blank (no limit) or set to a number of " + maxShortenFieldsLongerThan.ToString() + " or higher");
                    shortenFieldsLongerThan = i;
                }
                // Reached only after a successful assignment. When the exception is thrown, the
                // field keeps its old value and no callback is raised.
                fireGeneralSettingsChanged();
            }
        }

        /// <summary>
        /// Hidden from the property grid. Gives other code the raw limit, where 0 means do not
        /// shorten.
        /// </summary>
        [
            Browsable(false)
        ]
        public int ShortenFieldsLongerThanAsInt
        {
            get { return shortenFieldsLongerThan; }
        }
        
        [
            DisplayName("Read ADI and CSV encoding"),
            Category(fileFormattingCategory),
            Description("Characters in ADIF should be pure ASCII printable characters and cannot include other symbols such as the copyright symbol or accented characters.\r\nSetting this property to Windows_default will allow additional characters."),
            DefaultValue(typeof(FileEncoding), "Windows_default")
        ]
        public FileEncoding ReadAdiAndCsvEncoding
        {
            get { return readAdiAndCsvEncoding; }
            set { readAdiAndCsvEncoding = value; fireGeneralSettingsChanged(); }
        }

        [
            DisplayName("Write ADI and CSV encoding"),
            Category(fileFormattingCategory),
            Description("Characters in ADIF should be pure ASCII printable characters and cannot include other symbols such as the copyright symbol or accented characters.\r\nSetting this property to Windows_default will allow additional characters."),
            DefaultValue(typeof(FileEncoding), "Windows_default")
        ]
        public FileEncoding WriteAdiAndCsvEncoding
        {
            get { return writeAdiAndCsvEncoding; }
            set { writeAdiAndCsvEncoding = value; fireGeneralSettingsChanged(); }
        }

        [
            DisplayName("Write Excel data as"),
            Category(fileFormattingCategory),
            Description("When writing to an Excel spreadsheet, where possible use the native Excel data type for dates, times and numbers.\r\nSetting this property to String_formula writes data as ADIF strings.  Setting it to Excel writes it as native Excel data types."),
            DefaultValue(typeof(ExcelDataFormat), "String_formulas")
        ]
        public ExcelDataFormat WriteExcelDataAs
        {
            get { return writeExcelDataAs; }
            set { writeExcelDataAs = value; fireGeneralSettingsChanged(); }
        }

        [
            DisplayName("Write CSV using format"),
            Category(fileFormattingCategory),
            Description("When writing a CSV file that will be used with Excel, some items such as times have to be written as string formulas e.g. =\"0935\" otherwise Excel converts them to numbers, which in the example would be 935.\r\nSetting this property to Excel_compatible uses string formulas to avoid problems with Excel.  Setting it to Plain is useful for other programs that can read CSV files.  Setting it to Plain is safest for other programs because it removes any carriage return characters inside fields, which may confuse the programs."),
            DefaultValue(typeof(CsvFormat), "Excel_compatible")
        ]
        public CsvFormat WriteCsvUsingFormat
        {
            get { return writeCsvUsingFormat; }
            set { writeCsvUsingFormat = value; fireGeneralSettingsChanged(); }
        }
        
        [
            DisplayName("Write over files without asking"),
            Category(fileFormattingCategory),
            Description("This program will ask before writing over existing files.\r\nSetting this to Yes will overwrite files without asking."),
            DefaultValue(typeof(YesNo), "No")
        ]
        public YesNo WriteOverFilesWithoutAsking
        {
            get { return writeOverFilesWithoutAsking; }
            set { writeOverFilesWithoutAsking = value; fireGeneralSettingsChanged(); }
        }

        [
            DisplayName("Write EOH using case"),
            Category(fileFormattingCategory),
            Description("Some programs are intolerant of EOH in different case.\r\nSetting this to Original copies the case from the original file, Lower forces it to be lower case and Upper forces it to be upper case"),
            DefaultValue(typeof(Case), "Original")
        ]
        public Case WriteEohUsingCase
        {
            get { return writeEohUsingCase; }
            set { writeEohUsingCase = value; fireGeneralSettingsChanged(); }
        }

        [
            DisplayName("Write EOR using case"),
            Category(fileFormattingCategory),
            Description("Some programs are intolerant of EOR in different case.\r\nSetting this to Original copies the case from the original file, Lower forces it to be lower case and Upper forces it to be upper case"),
            DefaultValue(typeof(Case), "Original")
        ]
        public Case WriteEorUsingCase
        {
            get { return writeEorUsingCase; }
            set { writeEorUsingCase = value; fireGeneralSettingsChanged(); }
        }

        [
            DisplayName("Write field names using case"),
            Category(fileFormattingCategory),
            Description("Some programs are intolerant of the case used in field names.\r\nSetting this to Original copies the case from the original file, Lower forces it to be lower case and Upper forces it to be upper case"),
            DefaultValue(typeof(Case), "Original")
        ]
        public Case WriteFieldNamesUsingCase
        {
            get { return writeFieldNamesUsingCase; }
            set { writeFieldNamesUsingCase = value; fireGeneralSettingsChanged(); }
        }

        [
            DisplayName("Write one field per line"),
            Category(fileFormattingCategory),
            Description("Some programs only allow one field per line.\r\nSetting this to Yes forces at most one field per line, No allows any number"),
            DefaultValue(typeof(YesNo), "No")
        ]
        public YesNo WriteOneFieldPerLine
        {
            get { return writeOneFieldPerLine; }
            set { writeOneFieldPerLine = value; fireGeneralSettingsChanged(); }
        }

        /// <summary>
        /// Invokes the callback synchronously with this instance as sender. With no subscribers,
        /// the null check makes it a no-op.
        /// </summary>
        private void fireGeneralSettingsChanged()
        {
            if (GeneralSettingsChanged != null)
                GeneralSettingsChanged(this, EventArgs.Empty);
        }
        /// <summary>
        /// Assigns the backing fields directly instead of going through the setters, so subscribers
        /// get one callback at the end rather than one per property. These values mirror the
        /// DefaultValue attributes and must stay in step with them.
        /// </summary>
        [DisplayName("Reset values to defaults")]
        public void ResetDefaults()
        {
            allowPowerToBeNonNumeric = YesNo.No;
            allowLatAndLongToBeNumeric = YesNo.No;
            allowAccentedCharacters = YesNo.No;
            allowAdifVersAsWellAsAdifVer = YesNo.No;
            allowUsbAndLsbAsWellAsSsb = YesNo.No;
            allowUnknownFields = YesNo.No;
            writePowerAsNonNumeric = YesNo.No;
            writeAdifVerAsAdifVers = YesNo.No;
            writeUsbAndLsb = YesNo.No;
            writeLatAndLongAsNumber = YesNo.No;
            writeUnknownFields = YesNo.No;
            writeGuestOpAsGuestOp = YesNo.No;
            writeVeProvAsVeProv = YesNo.No;
            writeFreqAsBand = YesNo.No;
            removeAppFields = YesNo.No;
            removeUserdefNFields = YesNo.No;
            removeDuplicateQsos = YesNo.No;
            shortenFieldsLongerThan = 0;
            readAdiAndCsvEncoding = FileEncoding.Windows_default;
            writeAdiAndCsvEncoding = FileEncoding.Windows_default;
            writeExcelDataAs = ExcelDataFormat.String_formulas;
            writeCsvUsingFormat = CsvFormat.Excel_compatible;
            writeOverFilesWithoutAsking = YesNo.No;
            writeEohUsingCase = Case.Original;
            writeEorUsingCase = Case.Original;
            writeFieldNamesUsingCase = Case.Original;
            writeOneFieldPerLine = YesNo.No;
            fireGeneralSettingsChanged();
        }
        
        #region Methods to make it serializable to XML - mostly so it can be saved in config file
        /// <summary>
        /// Writes one child element per private instance field, named after the field and holding
        /// the value's ToString, e.g.
        /// &lt;writeCsvUsingFormat&gt;Excel_compatible&lt;/writeCsvUsingFormat&gt; or
        /// &lt;shortenFieldsLongerThan&gt;0&lt;/shortenFieldsLongerThan&gt;. Element order follows
        /// whatever order reflection returns the fields in, which ReadXml does not rely on because
        /// it looks fields up by name.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            foreach (FieldInfo fi in typeof(GeneralSettings).GetFields(BindingFlags.NonPublic | BindingFlags.Instance))
            {
                // Delegate fields must not be written or copied. The assertion flags it in debug
                // builds if the callback field is ever returned here, and the loop skips it in
                // every build.
                if (fi.Name == "GeneralSettingsChanged")
                {
                    Debug.Assert(false);
                    continue;
                }
                object val = fi.GetValue(this);
                // The boxed value is never null, because all the written fields are enums or int.
                writer.WriteElementString(fi.Name, val.ToString());
            }
        }

        /// <summary>
        /// Reads the elements WriteXml produced back into the fields, by name. It starts on the
        /// wrapper element and steps through the stream node by node. It therefore expects each
        /// field element to hold a single text node, with no whitespace or comment nodes between
        /// elements.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            // The name of the element the reader starts on. Seeing it again means the wrapper's
            // closing tag has been reached.
            string end = reader.Name;
            while (!reader.EOF)
            {
                // Trace for <writeEorUsingCase>Upper</writeEorUsingCase>: this Read lands on the
                // start tag and the next on the text node. The value "Upper" is then taken, and
                // the third Read lands on the end tag, ready for the next pass.
                reader.Read();
                string name = reader.Name;
                reader.Read();
                // At the wrapper's closing tag, the second Read has already moved past it, leaving
                // the reader after the whole wrapper element.
                if (name == end)
                    return;
                string val = reader.Value;
                reader.Read();
                // Lookup is by exact, case-sensitive field name, so element names must match the
                // private field names WriteXml wrote.
                FieldInfo fi = typeof(GeneralSettings).GetField(name, System.Reflection.BindingFlags.NonPublic | BindingFlags.Instance);

                // Only these five enum types and int are restored. A field of any other type would
                // be written by WriteXml but left at its default here.
                if (fi.FieldType == typeof(YesNo) || fi.FieldType == typeof(FileEncoding) || fi.FieldType == typeof(ExcelDataFormat) || fi.FieldType == typeof(CsvFormat) || fi.FieldType == typeof(Case))
                {
                    // Parsing ignores case, so "yes" sets YesNo.Yes. Enum.Parse also accepts a
                    // numeric string such as "1".
                    fi.SetValue(this, Enum.Parse(fi.FieldType, val, true));
                }
                else if (fi.FieldType == typeof(int))
                {
                    // The value goes straight into the field, so the setter's minimum of 40 and
                    // the change callback are both bypassed.
                    fi.SetValue(this, int.Parse(val));
                }
            }
        }

        /// <summary>
        /// Returning null is what IXmlSerializable implementations are expected to do.
        /// </summary>
        public XmlSchema GetSchema()
        {
            return null;
        }

        #endregion

        /// <summary>
        /// Copies every private instance field from source to destination by reflection, boxing
        /// each value and assigning it without calling setters, so no callback fires on the
        /// destination.
        /// </summary>
        private static void CopyMembers(GeneralSettings destination, GeneralSettings source)
        {
            foreach (FieldInfo fi in typeof(GeneralSettings).GetFields(BindingFlags.NonPublic | BindingFlags.Instance))
            {
                // Same guard as in WriteXml. Copying the callback field would hand the source's
                // subscribers to the destination.
                if (fi.Name == "GeneralSettingsChanged")
                {
                    Debug.Assert(false);
                    continue;
                }
                object val = fi.GetValue(source);
                fi.SetValue(destination, val);
            }
        }

        #endregion Public Properties
    }
}

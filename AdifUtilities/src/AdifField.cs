namespace AdifUtilities
{
    /// <summary>
    /// Describes one ADIF field as defined in the rules: its data type and how it is handled.
    /// </summary>
    public class AdifField
    {
        public string Name;
        public AdifDataType DataType;
        public AdifEnumeration Enumeration;
        public AdifRange Range;
        /// <summary>True if fields of this name are validated and written.</summary>
        public bool Write = true;
        /// <summary>True if the field may only appear in the header.</summary>
        public bool HeaderOnly;
        /// <summary>True for APP_ fields and for fields defined by USERDEFn header fields.</summary>
        public bool UserOrAppDefined;
        /// <summary>For a USERDEFn header field, the field it defines.</summary>
        public AdifField UserDefinedField;
        public int UserDefinedNumber;
        public string UserDefinedDataTypeIndicator = "";

        public AdifField(string name, AdifDataType dataType)
        {
            Name = name;
            DataType = dataType;
        }
    }
}

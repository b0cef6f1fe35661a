using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Xml;

namespace AdifUtilities
{
    /// <summary>
    /// A class for writing ADIF data to an ADX file.
    /// </summary>
    /// 
    internal class AdifAdxWriter : AdifWriter
    {
        // Whether the writer is in (or has already been in) :: RecordsElement.
        private bool inRecordsElement = false;

        // Whether the writer is in (or has already been in) :: RecordElement.
        private bool inRecordElement = false;

        // Whether the writer is in (or has already been in) :: HeaderElement.
        private bool inHeaderElement = false;

        // The TextWriter containing the ADX.
        private TextWriter outWriter;

        // The XmlWriter associated with the TextWriter.
        private XmlWriter xmlWriter;

        /// <summary>
        /// Constructs an AdifAdxWriter (genuinely internal constructor).
        /// </summary>
        /// <param name="writer">The TextWriter containing the ADX.</param>
        /// <seealso cref="AdifUtilities.AdifReaderWriter"/>
        /// <seealso cref="AdifUtilities.AdifWriter"/>
        protected internal AdifAdxWriter(TextWriter writer)
        {
            outWriter = writer;

            XmlWriterSettings settings = new XmlWriterSettings();
            // Document conformance lets the writer check that exactly one root element (ADX) is
            // produced.
            settings.ConformanceLevel = ConformanceLevel.Document;
            settings.CheckCharacters = true;
            // This encoding applies only to the XML declaration; the TextWriter's own encoding
            // decides the bytes actually written.
            settings.Encoding = Encoding.UTF8;
            settings.Indent = true;
            settings.IndentChars = "    ";
            settings.NewLineChars = "\r\n";
            settings.NewLineHandling = NewLineHandling.Replace;
            settings.NewLineOnAttributes = false;
            xmlWriter = XmlWriter.Create(writer, settings);
            if (xmlWriter == null)
                throw new ApplicationException("AdifTextWriter.Create: Failed to create XmlWriter");

            // The constructor opens ADX and HEADER straight away, so every field written before
            // the header end goes into HEADER.
            xmlWriter.WriteStartDocument();
            xmlWriter.WriteStartElement("ADX");
            xmlWriter.WriteStartElement("HEADER");
            inHeaderElement = true;
        }

        /// <summary>
        /// Flushes the output buffer to the file, or as necessary according
        /// to the implementation of the AdifTextWriter.
        /// </summary>
        public override void Flush()
        {
            outWriter.Flush();
        }

        /// <summary>
        /// A private method to manage writing comments in the XmlWriter.
        /// </summary>
        /// <param name="comment">The text of the comment.</param>
        private void writeXmlComment(string comment)
        {
            // Empty comments and a single space are dropped. The CSV reader sets a single-space
            // comment on every field, so this keeps such fields from producing empty XML comments.
            if (comment.Length > 0 && comment != " ")
            {
                // Comments made only of line breaks and spaces (for example "\r\n", as on CSV EOR
                // and EOH tags) are dropped as well; spaces are removed only for this test, not
                // from the written text.
                if (comment.IndexOfAny(new char[] { '\r', '\n' }) >= 0)
                {
                    string strippedcomment = comment.Replace("\r", "").Replace("\n", "").Replace(" ", "");
                    if (strippedcomment.Length == 0)
                        comment = string.Empty;
 
                }
                if (comment.Length > 0)
                    xmlWriter.WriteComment(comment);
            }
        }

        /// <summary>
        /// Writes a comment in the output ADIF.
        /// </summary>
        /// <param name="comment">The (ADIF 3.1.0) comment text.</param>
        public override void WriteComment(string comment)
        {
            writeXmlComment(comment);
        }

        /// <summary>
        /// Performs the work of writing an ADIF field.
        /// </summary>
        /// <param name="name">The field name.</param>
        /// <param name="includeLength">Whether the length is to be included in the ADIF output.</param>
        /// <param name="dataTypeIndicator">The data type indicator (an element of AdifDataType.AdifDataTypes).</param>
        /// <param name="data">The field data.</param>
        /// <param name="comment">The optional field comment (an ADIF 3.1.0 feature).</param>
        /// <param name="adifField">The corresponding field object from the Rules.</param>
        protected override void DoWriteField(string name, bool includeLength, string dataTypeIndicator, string data, string comment, AdifField adifField)
        {
            // The upper-cased name becomes the element name for ordinary fields and drives the
            // APP_ prefix test below.
            name = name.ToUpper();
            // Outside the header, the first field after a record end opens a new RECORD element
            // implicitly; record ends only close it.
            if (!inRecordElement && !inHeaderElement)
            {
                // Start a new RECORD if one has not been started already.
                xmlWriter.WriteStartElement("RECORD");
                inRecordElement = true;
            }

            if (adifField != null && adifField.UserOrAppDefined)
            {
                if (name.ToUpper().StartsWith("APP_"))
                {
                    // This is an APP field.
                    string[] splitArray = name.Split('_');
                    string appProgramID = string.Empty;
                    string fieldName = string.Empty;
                    // This could be one of:
                    // APP_appName_fieldName
                    // APP_appName_dataTypeIndicatorName_fieldName
                    if (splitArray.Length >= 3)
                    {
                        appProgramID = splitArray[1];
						
						for (int i = 2; i < splitArray.Length; i++)
						{
							if (fieldName.Length > 0)
								fieldName += "_";
							fieldName += splitArray[i];
						}
                    }
                    else
                    {
                        // This is invalid! (it should not have made it this far through WriteField)
                    }
                    xmlWriter.WriteStartElement("APP");
                    xmlWriter.WriteAttributeString("PROGRAMID", appProgramID);
                    xmlWriter.WriteAttributeString("FIELDNAME", fieldName);
                    // When no type indicator is supplied, TYPE is written as S.
                    if (dataTypeIndicator.Length > 0)
                        xmlWriter.WriteAttributeString("TYPE", dataTypeIndicator);
                    else
                        xmlWriter.WriteAttributeString("TYPE", "S");
                    xmlWriter.WriteString(data);
                    xmlWriter.WriteEndElement();
                }
                else
                {
                    // In the header a user-defined field is written as its definition, with the
                    // field name as element text; in records it is written as a value with a
                    // FIELDNAME attribute.
                    if (InHeader)
                    {
                        // This is a header definition of a UserDefn field.
                        AdifField usedf = adifField.UserDefinedField;
                        if (usedf != null)
                        {
                            xmlWriter.WriteStartElement("USERDEF");
                            // FIELDID is written only for a positive number; the test reads the
                            // number from adifField while the value written comes from usedf.
                            if (adifField.UserDefinedNumber > 0)
                                xmlWriter.WriteAttributeString("FIELDID", usedf.UserDefinedNumber.ToString());
                            if (usedf.UserDefinedDataTypeIndicator.Length > 0)
                                xmlWriter.WriteAttributeString("TYPE", usedf.UserDefinedDataTypeIndicator.Substring(0, 1));
                            else
                            {
                                if (usedf.Range != null)
                                    xmlWriter.WriteAttributeString("TYPE", "N");
                                else
                                    xmlWriter.WriteAttributeString("TYPE", "S");
                            }
                            // An enumeration takes priority over a range; for example values A and
                            // B give ENUM="{A,B}", and limits 1 and 10 give RANGE="{1:10}".
                            if (usedf.Enumeration != null)
                            {
                                string enumList = string.Empty;
                                foreach (string s in usedf.Enumeration.Values.Keys)
                                {
                                    if (enumList.Length > 0) enumList += ",";
                                    enumList += s;
                                }
                                xmlWriter.WriteAttributeString("ENUM", "{"+ enumList + "}");
                            }
                            else if (usedf.Range != null)
                            {
                                xmlWriter.WriteAttributeString("RANGE", "{" + adifField.UserDefinedField.Range.LowerLimit.ToString() + ":" + adifField.UserDefinedField.Range.UpperLimit.ToString() + "}");
                            }
                            xmlWriter.WriteString(usedf.Name);
                            xmlWriter.WriteEndElement();
                        }
                    }
                    else
                    {
                        // This is a UserDefn field.
                        xmlWriter.WriteStartElement("USERDEF");
                        xmlWriter.WriteAttributeString("FIELDNAME", adifField.Name);
                        xmlWriter.WriteString(data);
                        xmlWriter.WriteEndElement();
                    }
                }
            }
            else
            {
                // Ordinary fields become simple elements named after the upper-cased field name,
                // with the data as text.
                xmlWriter.WriteElementString(name, data);
            }

            // The field comment is written after the field element, as a sibling node.
            writeXmlComment(comment);
        }

        /// <summary>
        /// Performs the work of writing the header-end indicator in XML.
        /// </summary>
        /// <param name="data">Any text to be written after the end-of-header tag (usually a comment).</param>
        /// <param name="comment">The optional comment associated with the header-end indicator (an ADIF 3.1.0 feature).</param>
        protected override void DoWriteHeaderEnd(string data, string comment)
        {
            // Closes HEADER and opens RECORDS; the next field then opens its own RECORD element.
            xmlWriter.WriteEndElement();
            xmlWriter.WriteStartElement("RECORDS");
            writeXmlComment(comment);
            inHeaderElement = false;
            inRecordElement = false;
            inRecordsElement = true;
        }

        /// <summary>
        /// Performs the work of writing the record-end indicator in XML.
        /// </summary>
        /// <param name="data">Any text to be written after the end-of-record tag (usually a comment).</param>
        /// <param name="comment">The optional comment associated with the record-end indicator (an ADIF 3.1.0 feature).</param>
        protected override void DoWriteRecordEnd(string data, string comment)
        {
            // A record end with no fields written since the previous one produces no element.
            if (inRecordElement)
            {
                xmlWriter.WriteEndElement();
                inRecordElement = false;
            }
            writeXmlComment(comment);
        }

        /// <summary>
        /// A private method to take actions necessary to close off
        /// the XML structure.
        /// </summary>
        protected override void DoClose()
        {
            // If there was just a header denoted by an inline EOH tag, it
            // needs to be appropriately closed in the XML output. If there were
            // no records, the ADX should have an empty RECORDS tag after
            // the header end tag.
            if (inHeaderElement)
            {
                // A header that was never ended explicitly is closed here, and RECORDS is opened
                // so the document still has its expected shape.
                xmlWriter.WriteEndElement();
                xmlWriter.WriteStartElement("RECORDS");
                inHeaderElement = false;
                inRecordElement = false;
                inRecordsElement = true;
            }

            // Closing order has to be RECORD, then RECORDS, then ADX, matching the nesting.
            if (inRecordElement)
            {
                xmlWriter.WriteEndElement();
                inRecordElement = false;
            }
            if (inRecordsElement)
            {
                xmlWriter.WriteEndElement();
                inRecordsElement = false;
            }
            else
            {
                // Looks like the ADIF is a header only, so we finish by inserting the
                // empty RECORDS element.
                xmlWriter.WriteElementString("RECORDS", string.Empty);
            }
            xmlWriter.WriteEndElement();
            // Closing the XmlWriter flushes the buffered XML; the TextWriter is closed after that
            // so nothing buffered is lost.
            xmlWriter.Close();
            outWriter.Close();
        }
    }
}

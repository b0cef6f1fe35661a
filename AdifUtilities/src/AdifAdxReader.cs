using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Xml;

namespace AdifUtilities
{
    /// <summary>
    /// A class for reading ADIF data from an ADX file.
    /// </summary>
    /// 
    internal class AdifAdxReader : AdifReader
    {
        // The StreamReader containing the ADX.
        private StreamReader inReader;

        // The XmlReader associated with the StreamReader.
        private XmlReader inXmlReader;

        /// <summary>
        /// Constructs an AdifAdxReader (genuinely internal constructor).
        /// </summary>
        /// <param name="version">The string containing the ADIF version number.</param>
        /// <param name="rules">The AdifRules in force.</param>
        /// <param name="errorHandler">A delegate containing an error handler.</param>
        /// <param name="reader">The StreamReader containing the ADX.</param>
        /// <seealso cref="AdifUtilities.AdifReaderWriter"/>
        /// <seealso cref="AdifUtilities.AdifReader"/>
        protected internal AdifAdxReader(string version, AdifRules rules, ErrorHandlerDelegate errorHandler, StreamReader reader)
            : base(version, rules, errorHandler)
        {
            // The reader is kept so Close can close it after the XmlReader, which is created over
            // it.
            inReader = reader;
            XmlReaderSettings settings = new XmlReaderSettings();
            // Without this, whitespace between elements would surface as nodes and interrupt the
            // comment loop and the field-content loop.
            settings.IgnoreWhitespace = true;
            inXmlReader = System.Xml.XmlReader.Create(reader, settings);

            // Total stream length, recorded as the size of the input; this needs a seekable
            // stream, since Length throws on one that is not.
            sizeVar = reader.BaseStream.Length;
            // ADX always starts with a HEADER element, so the reader begins in the header and
            // reports the header as present.
            inHeader = true;
            headerPresent = inHeader;
        }

        /// <summary>
        /// Closes the file.
        /// </summary>
        public override void Close()
        {
            inXmlReader.Close();
            inReader.Close();
        }

        /// <summary>
        /// Reads the optional comment at the start of the HEADER.
        /// </summary>
        /// <param name="comment">The out parameter which will receive any comment found.</param>
        /// <returns>Returns true, if the start of the ADIF data was found, or,
        /// false if no data was found and it is safe to end.</returns>
        public override bool ReadHeaderStartComment(out string comment)
        {
            // Any XML or other failure is reported through the error handler and treated as end of
            // input, so the caller never sees an exception from here.
            try
            {
                StringBuilder commentBuilder = new StringBuilder(80);

                // Look for the start of the header in the XML.
                if (!inXmlReader.ReadToFollowing("HEADER"))
                {
                    handleError("HEADER element not found");
                    comment = commentBuilder.ToString();
                    eofVar = true;
                    return false;
                }

                // Move inside the header element.
                if (!inXmlReader.Read())
                {
                    handleError("End of file has been reached while reading the HEADER");
                    comment = commentBuilder.ToString();
                    eofVar = true;
                    return false;
                }

                // Collect any comments found beneath the HEADER element.
                while (inXmlReader.NodeType != XmlNodeType.Element && inXmlReader.NodeType != XmlNodeType.EndElement)
                {
                    if (inXmlReader.NodeType == XmlNodeType.Comment)
                        commentBuilder.Append(inXmlReader.Value);

                    if (!inXmlReader.Read())
                    {
                        handleError("End of file has been reached while reading HEADER comment(s)");
                        comment = commentBuilder.ToString();
                        eofVar = true;
                        return false;
                    }
                }

                // The reader is left positioned on the first header element (or on the HEADER end
                // tag), which is where ReadField expects to start.
                comment = commentBuilder.ToString();
                return true;
            }
            catch (XmlException xc)
            {
                handleError("XML error: " + xc.Message);
                comment = string.Empty;
                eofVar = true;
                return false;
            }
            catch (Exception e)
            {
                handleError("Error: " + e.Message);
                comment = string.Empty;
                eofVar = true;
                return false;
            }
        }

        /// <summary>
        /// Reads the next ADIF field from the ADX stream. Note that the 
        /// field length is equal to the number of characters contained
        /// within the tags, rather than the "declared" size in the ADX file.
        /// </summary>
        /// <param name="theField">An out parameter which is an AdifField.</param>
        /// <returns>Returns the AdifField.Tag value indicating whether the
        /// returned field was data, EOH, EOR or end of input.</returns>
        public override Field.TagType ReadField(out Field theField)
        {
            try
            {
                // Set false when the rules do not know the field name, so the field is returned as
                // IgnoredField rather than StartOfField.
                bool fieldNameKnown = true;

                // Loop through the XML until we've got a field (or
                // know it's EOF).
                while (inXmlReader.ReadState == ReadState.Interactive)
                {
                    if (inXmlReader.NodeType == XmlNodeType.EndElement)
                    {
                        // Handle end tags.
                        if (inXmlReader.Name == "HEADER")
                        {
                            // Leaving the header here matters because the FIELDID attribute is
                            // accepted only while inHeader is true.
                            inHeader = false;
                            inXmlReader.Read();
                            theField = Field.CreateField("eoh", rules);
                            return Field.TagType.EohTag;
                        }
                        else if (inXmlReader.Name == "RECORD")
                        {
                            theField = Field.CreateField("eor", rules);
                            inXmlReader.Read();
                            return Field.TagType.EorTag;
                        }
                        else if (inXmlReader.Name == "RECORDS")
                        {
                            // The reader is not advanced past RECORDS, so later calls return end
                            // of input again through eofVar rather than reading on.
                            theField = Field.CreateField("eof", rules);
                            eofVar = true;
                            return Field.TagType.Eof;
                        }
                        else
                        {
                            handleError(string.Format("Unexpected end tag: <{0}>", inXmlReader.Name));
                            // ReadEndElement both checks and consumes the stray end tag, so the
                            // loop continues with the following node.
                            inXmlReader.ReadEndElement();
                        }
                    }
                    else if (inXmlReader.NodeType == XmlNodeType.Element)
                    {
                        // Handle start tags
                        if (inXmlReader.Name == "RECORDS")
                        {
                            // do nothing, there is no useful content
                        }
                        else if (inXmlReader.Name == "RECORD")
                        {
                            // Counting happens on the RECORD start tag, so a record cut off before
                            // its end tag is still counted.
                            numberOfRecordsVar += 1;
                        }
                        else
                        {
                            // -1 means no usable FIELDID; a non-numeric FIELDID is also reset to
                            // -1 so the name falls back to the element name.
                            int userDefFieldID = -1;
                            string fieldName = null;
                            string fieldType = null;
                            string appProgramID = null;

                            // Parse any attributes
                            if (inXmlReader.HasAttributes)
                            {
                                switch (inXmlReader.Name)
                                {
                                    case "USERDEF":
                                        // Handle USERDEF
                                        while (inXmlReader.MoveToNextAttribute())
                                        {
                                            switch (inXmlReader.Name)
                                            {
                                                case "FIELDID":
                                                    // FIELDID is only meaningful in a header USERDEF
                                                    // definition; inside a record it is reported and
                                                    // ignored.
                                                    if (inHeader)
                                                    {
                                                        if (!int.TryParse(inXmlReader.Value, out userDefFieldID))
                                                        {
                                                            userDefFieldID = -1;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        handleError("USERDEF has unexpected value for FIELDID attribute: \"" + inXmlReader.Value + "\"");
                                                    }
                                                    break;
                                                case "TYPE":
                                                    fieldType = inXmlReader.Value;
                                                    break;
                                                // ENUM and RANGE are accepted without error but
                                                // their values are not kept.
                                                case "ENUM":
                                                    break;
                                                case "RANGE":
                                                    break;
                                                case "FIELDNAME":
                                                    fieldName = inXmlReader.Value;
                                                    break;
                                                default:
                                                    handleError("USERDEF field has unexpected attribute: \"" + inXmlReader.Name + "\"");
                                                    break;
                                            }
                                        }
                                        break;
                                    case "APP":
                                        // Handle APP
                                        while (inXmlReader.MoveToNextAttribute())
                                        {
                                            switch (inXmlReader.Name)
                                            {
                                                case "PROGRAMID":
                                                    appProgramID = inXmlReader.Value;
                                                    break;
                                                case "FIELDNAME":
                                                    fieldName = inXmlReader.Value;
                                                    break;
                                                case "TYPE":
                                                    fieldType = inXmlReader.Value;
                                                    break;
                                                default:
                                                    handleError("APP field has unexpected attribute: \"" + inXmlReader.Name + "\"");
                                                    break;
                                            }
                                        }
                                        break;
                                    default:
                                        handleError(inXmlReader.Name + " tag has unexpected attribute(s)");
                                        break;
                                }

                                // MoveToElement returns from the attributes to the element node;
                                // without it the content loop below would start from an attribute.
                                inXmlReader.MoveToElement();
                            }

                            // Read the content of this tag, as the value of this field.
                            try
                            {
                                // Name precedence: a USERDEF with FIELDID becomes USERDEF followed
                                // by the number (for example FIELDID 3 gives USERDEF3); an APP
                                // element becomes APP_PROGRAMID_FIELDNAME; otherwise a FIELDNAME
                                // attribute wins, and otherwise the element name is used.
                                string tagName;
                                if (userDefFieldID >= 0)
                                    tagName = inXmlReader.Name + userDefFieldID.ToString();
                                else if (appProgramID != null)
                                    tagName = "APP_" + appProgramID + "_" + fieldName;
                                else if (fieldName != null)
                                    tagName = fieldName;
                                else
                                    tagName = inXmlReader.Name;

                                // Text nodes up to the end tag are joined; comments and other node
                                // types inside the element are skipped. An empty element such as
                                // <CALL/> has no end tag node, so it gives empty content and is
                                // just read past.
                                string fieldContent = string.Empty;
                                bool emptyElement = inXmlReader.IsEmptyElement;
                                while (!emptyElement && inXmlReader.NodeType != XmlNodeType.EndElement && inXmlReader.ReadState == ReadState.Interactive)
                                {
                                    inXmlReader.Read();
                                    if (inXmlReader.NodeType == XmlNodeType.Text)
                                        fieldContent += inXmlReader.Value;
                                }
                                if (emptyElement)
                                    inXmlReader.Read();
                                else
                                    inXmlReader.ReadEndElement();

                                // The length passed is the character count of the content actually
                                // read, not any length declared in the file.
                                theField = Field.CreateField(tagName, fieldContent, fieldContent.Length, 
                                    fieldType == null ? string.Empty : fieldType,
                                    inHeader,
                                    rules);
                                // Validation only runs for fields the rules know and mark as
                                // written; unknown names are still returned, but tagged as
                                // IgnoredField.
                                if (theField.AdifField == null)
                                    fieldNameKnown = false;
                                else
                                {
                                    if (theField.AdifField.Write)
                                        theField.Validate();
                                }
                                theField.Comment = string.Empty;
                                theField.Tag = fieldNameKnown ? Field.TagType.StartOfField : Field.TagType.IgnoredField;
                                return theField.Tag;
                            }
                            catch (XmlException e)
                            {
                                // The position is rethrown without the original message and is
                                // caught by the outer handler, which ends the read.
                                throw new XmlException(string.Format("Invalid ADX contents. Line {0}, position {1}."
                                    , e.LineNumber
                                    , e.LinePosition));
                            }
                        }
                    }

                    // Continue.
                    inXmlReader.Read();
                }

                // Reached when the XML stream ends without a RECORDS end tag.
                throw new XmlException("Error in ADX");
            }
            catch (XmlException xmlx)
            {
                handleError("XML error: " + xmlx.Message);
                theField = Field.CreateField("eof", rules);
                // Advance once so a repeated call does not fail at the same node; eofVar marks the
                // input as finished regardless.
                inXmlReader.Read();
                eofVar = true;
                return Field.TagType.Eof;
            }
            catch (Exception e)
            {
                handleError("Error: " + e.Message);
                theField = Field.CreateField("eof", rules);
                inXmlReader.Read();
                eofVar = true;
                return Field.TagType.Eof;
            }
        }
    }
}

/*
 * Holds the field checks of the activity submission form and the preview button. Each activity tab
 * has its own group: EUCW QRS Week, Snakes and Ladders, FISTS and FISTS AM. When a box fires
 * Validating, its handler calls a matching ValidateTxt… method, but only if validate() returns
 * true. That method returns a bool and a user-facing message, and the handler shows the message
 * through errorProvider and usually cancels the focus change. Comment boxes are not checked;
 * leaving one saves the user details instead. Test builds a spreadsheet XML workbook in memory and
 * puts it on the clipboard.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using ControlLibrary;
using QuavaVan;

namespace QuavaVan.FistsActivities {
    public partial class FistsActivitySubmitEntry : Form {

        /// <summary>
        /// Parses the embedded workbook template, stamps the current UTC time into Created and
        /// replaces the template's table with two new rows of two string cells each. It then
        /// serializes the document and hands it to the clipboard under the "Xml Spreadsheet" format
        /// name.
        /// </summary>
        private void Test() {
            // The template's default namespace is the spreadsheet URN, so its unprefixed Row, Cell
            // and Data elements are in that namespace. The ss prefix maps to the same URN, which
            // lets the code below create elements and attributes by URN and have them serialize
            // like the template's own.
            string content = @"<?xml version='1.0'?>
<?mso-application progid='Excel.Sheet'?>
<Workbook xmlns='urn:schemas-microsoft-com:office:spreadsheet'
 xmlns:o='urn:schemas-microsoft-com:office:office'
 xmlns:x='urn:schemas-microsoft-com:office:excel'
 xmlns:ss='urn:schemas-microsoft-com:office:spreadsheet'
 xmlns:html='http://www.w3.org/TR/REC-html40'>
 <DocumentProperties xmlns='urn:schemas-microsoft-com:office:office'>
  <Author>jdoe</Author>
  <LastAuthor>jdoe</LastAuthor>
  <Created>2014-06-08T11:26:16Z</Created>
  <Version>12.00</Version>
 </DocumentProperties>
 <ExcelWorkbook xmlns='urn:schemas-microsoft-com:office:excel'>
  <WindowHeight>8730</WindowHeight>
  <WindowWidth>14355</WindowWidth>
  <WindowTopX>480</WindowTopX>
  <WindowTopY>120</WindowTopY>
  <ProtectStructure>False</ProtectStructure>
  <ProtectWindows>False</ProtectWindows>
 </ExcelWorkbook>
 <Styles>
  <Style ss:ID='Default' ss:Name='Normal'>
   <Alignment/>
   <Borders/>
   <Font/>
   <Interior/>
   <NumberFormat/>
   <Protection/>
  </Style>
 </Styles>
 <Worksheet ss:Name='Sheet1'>
  <Table ss:ExpandedColumnCount='2' ss:ExpandedRowCount='2' x:FullColumns='1'
   x:FullRows='1'>
   <Row>
    <Cell><Data ss:Type='String'>first</Data></Cell>
    <Cell><Data ss:Type='String'>second</Data></Cell>
   </Row>
   <Row>
    <Cell><Data ss:Type='String'>third</Data></Cell>
    <Cell><Data ss:Type='String'>XXX</Data></Cell>
   </Row>
  </Table>
  <WorksheetOptions xmlns='urn:schemas-microsoft-com:office:excel'>
   <PageSetup>
    <Header/>
    <Footer/>
    <PageMargins/>
   </PageSetup>
   <Selected/>
   <ProtectObjects>False</ProtectObjects>
   <ProtectScenarios>False</ProtectScenarios>
  </WorksheetOptions>
 </Worksheet>
</Workbook>";
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            // LoadXml throws XmlException for malformed text and nothing here catches it; the
            // literal above is well formed.
            doc.LoadXml(content);
            // GetElementsByTagName matches on the qualified name, so "Created" finds the
            // unprefixed element inside DocumentProperties; the template holds exactly one, so [0]
            // is never null here.
            XmlElement createdNode = (XmlElement)doc.GetElementsByTagName("Created")[0];
            // With XmlDateTimeSerializationMode.Utc, XmlConvert writes an ISO 8601 time ending in
            // Z, the same shape as the template's value.
            createdNode.InnerText = System.Xml.XmlConvert.ToString(DateTime.UtcNow, System.Xml.XmlDateTimeSerializationMode.Utc);
            XmlElement tableNode = (XmlElement)doc.GetElementsByTagName("Table")[0];
            // Passing the spreadsheet URN makes SetAttribute find the existing
            // ss:ExpandedColumnCount (same local name and namespace) and overwrite it, so output
            // keeps the ss prefix; the plain SetAttribute(name, value) overload would add a second
            // attribute with no namespace instead.
            tableNode.SetAttribute("ExpandedColumnCount", "urn:schemas-microsoft-com:office:spreadsheet", "5");
            // ChildNodes is a live list, so removing index 0 until HasChildNodes is false empties
            // the table; a foreach over ChildNodes while removing would hit a changing collection.
            // This drops the template's two rows before new ones are added.
            while (tableNode.HasChildNodes) {
                tableNode.RemoveChild(tableNode.ChildNodes[0]);
            }
            // Every cell is built as Row > Cell > Data with ss:Type="String", reusing the same
            // three variables. Append order sets position: the first Cell appended to a row is
            // column 1 and the first Row appended to the table is row 1.
            XmlElement rowNode = doc.CreateElement("Row", "urn:schemas-microsoft-com:office:spreadsheet");
            tableNode.AppendChild(rowNode);
            XmlElement cellNode = doc.CreateElement("Cell", "urn:schemas-microsoft-com:office:spreadsheet");
            rowNode.AppendChild(cellNode);
            XmlElement dataNode = doc.CreateElement("Data", "urn:schemas-microsoft-com:office:spreadsheet");
            cellNode.AppendChild(dataNode);
            dataNode.SetAttribute("Type", "urn:schemas-microsoft-com:office:spreadsheet", "String");
            dataNode.InnerText = "Row 1 Cell 1";
            cellNode = doc.CreateElement("Cell", "urn:schemas-microsoft-com:office:spreadsheet");
            rowNode.AppendChild(cellNode);
            dataNode = doc.CreateElement("Data", "urn:schemas-microsoft-com:office:spreadsheet");
            cellNode.AppendChild(dataNode);
            dataNode.SetAttribute("Type", "urn:schemas-microsoft-com:office:spreadsheet", "String");
            dataNode.InnerText = "Row 1 Cell 2";
            // The second row repeats the same pattern, so the finished table has 2 rows of 2
            // cells.
            rowNode = doc.CreateElement("Row", "urn:schemas-microsoft-com:office:spreadsheet");
            tableNode.AppendChild(rowNode);
            cellNode = doc.CreateElement("Cell", "urn:schemas-microsoft-com:office:spreadsheet");
            rowNode.AppendChild(cellNode);
            dataNode = doc.CreateElement("Data", "urn:schemas-microsoft-com:office:spreadsheet");
            cellNode.AppendChild(dataNode);
            dataNode.SetAttribute("Type", "urn:schemas-microsoft-com:office:spreadsheet", "String");
            dataNode.InnerText = "Row 2 Cell 1";
            cellNode = doc.CreateElement("Cell", "urn:schemas-microsoft-com:office:spreadsheet");
            rowNode.AppendChild(cellNode);
            dataNode = doc.CreateElement("Data", "urn:schemas-microsoft-com:office:spreadsheet");
            cellNode.AppendChild(dataNode);
            dataNode.SetAttribute("Type", "urn:schemas-microsoft-com:office:spreadsheet", "String");
            dataNode.InnerText = "Row 2 Cell 2";
            // InnerXml serializes the whole document, XML declaration and processing instruction
            // included, as one string.
            string undecodable = doc.InnerXml;


            MemoryStream stream = new MemoryStream();
            // All the text here is ASCII, so Encoding.ASCII yields one byte per character and
            // undecodable.Length matches the byte count written.
            stream.Write(Encoding.ASCII.GetBytes(undecodable), 0, undecodable.Length);
            // Clipboard.SetData requires an STA thread, which a WinForms UI thread normally is.
            Clipboard.SetData("Xml Spreadsheet", stream);
            
        
        }

        #region Event Handlers

        #region Common

        /// <summary>
        /// Preview runs in three steps: it checks the user details, chooses a preview format from
        /// the activity's default file name, then shows the text from
        /// PrepareEntryForSubmission(EntryFormat.Manager) in a modal window. Any exception on that
        /// path is logged through Logger.Log2Box with a message, so a failure never escapes the
        /// click.
        /// </summary>
        private void btnUserTextPreview_Click(object sender, EventArgs e) {
            try {
            
                    #region set file type
                // ValidateUserDetails(true) acts as a gate: when it returns false the method
                // returns at once and no preview window is built.
                if (!ValidateUserDetails(true)) return;

                string ext;
                
                // set the file type for each format
                ext = Path.GetExtension(activityResultSet.DefaultFileName).Replace(".", "").ToLower();
                // Trace: "Log.ADI" gives ".ADI", Replace strips the dot and ToLower gives "adi",
                // which maps to Adif. A name with no extension gives "" and falls to Unknown. Note
                // that "txt" maps to SemicolonCsv.
                PreviewActivityEntry.FileType filetype;
                switch (ext) {
                    case "adi":
                        filetype = PreviewActivityEntry.FileType.Adif;
                        break;
                    case "csv":
                        filetype = PreviewActivityEntry.FileType.Csv;
                        break;
                    case "txt":
                        filetype = PreviewActivityEntry.FileType.SemicolonCsv;
                        break;
                    default:
                        filetype = PreviewActivityEntry.FileType.Unknown;
                        break;
                }
                #endregion
                // The window title is "Preview " followed by the activity title; ShowDialog blocks
                // until the user closes it.
                PreviewActivityEntry previewWindow = new PreviewActivityEntry("Preview "+activityResultSet.Title ,PrepareEntryForSubmission(EntryFormat.Manager), filetype);
                previewWindow.ShowDialog();
                }
            catch (Exception ex) {
                Logger.Log2Box("Exception while previewing activity log" ,ex);
            }
        }

        #endregion

        #region Eucw QRS Week

        /// <summary>
        /// Common handler shape: the field is checked only when validate() returns true. On failure
        /// the message goes on this box and e.Cancel = true keeps focus here until the value
        /// passes. On success errorProvider.Clear() removes the errors from every control on that
        /// provider, not only from this box. If an exception is thrown, it is logged and e.Cancel
        /// keeps whatever value it had by then.
        /// </summary>
        private void txtEucwQrsWeekStation_Validating(object sender, CancelEventArgs e) {
            try {
                if (validate()) {
                    string errorMessage;
                    if (!ValidateTxtEucwQrsWeekStation(out errorMessage)) {
                        errorProvider.SetError(txtEucwQrsWeekStation, errorMessage);
                        e.Cancel = true;
                    } else {
                        errorProvider.Clear();
                    }
                }
            } catch (Exception ex) {
                Logger.Log2Box(ex);
            }
        }

        /// <summary>
        /// Same shape as the station handler, checking the name box for non-blank text.
        /// </summary>
        private void txtEucwQrsWeekName_Validating(object sender, CancelEventArgs e) {
            try {
                if (validate()) {
                    string errorMessage;
                    if (!ValidateTxtEucwQrsWeekName(out errorMessage)) {
                        errorProvider.SetError(txtEucwQrsWeekName, errorMessage);
                        e.Cancel = true;
                    } else {
                        errorProvider.Clear();
                    }
                }
            } catch (Exception ex) {
                Logger.Log2Box(ex);
            }
        }

        /// <summary>
        /// Same shape, checking the QTH box for non-blank text.
        /// </summary>
        private void txtEucwQrsWeekQth_Validating(object sender, CancelEventArgs e) {
            try {
                if (validate()) {
                    string errorMessage;
                    if (!ValidateTxtEucwQrsWeekQth(out errorMessage)) {
                        errorProvider.SetError(txtEucwQrsWeekQth, errorMessage);
                        e.Cancel = true;
                    } else {
                        errorProvider.Clear();
                    }
                }
            } catch (Exception ex) {
                Logger.Log2Box(ex);
            }
        }

        /// <summary>
        /// The result here depends on the club combo box as well as this box; see
        /// ValidateTxtEucwQrsWeekMemberNo.
        /// </summary>
        private void txtEucwQrsWeekMemberNo_Validating(object sender, CancelEventArgs e) {
            try {
                if (validate()) {
                    string errorMessage;
                    if (!ValidateTxtEucwQrsWeekMemberNo(out errorMessage)) {
                        errorProvider.SetError(txtEucwQrsWeekMemberNo, errorMessage);
                        e.Cancel = false;
                    } else {
                        errorProvider.Clear();
                    }
                }
            } catch (Exception ex) {
                Logger.Log2Box(ex);
            }
        }

        /// <summary>
        /// Comment boxes are never checked. Leaving one calls SaveUserDetailsSettings, so the
        /// settings are saved on every focus change out of the box, whether or not its text
        /// changed.
        /// </summary>
        private void txtEucwQrsWeekComments_Validating(object sender, CancelEventArgs e) {
            try {
                SaveUserDetailsSettings();
            } catch (Exception ex) {
                Logger.Log2Box(ex);
            } 
        }

        #endregion

        #region Eucw Snakes And Ladders

        /// <summary>
        /// Same shape as the QRS Week handlers, requiring non-blank callsigns.
        /// </summary>
        private void txtEucwSnakesAndLaddersCallsigns_Validating(object sender, CancelEventArgs e) {
            try {
                if (validate()) {
                    string errorMessage;
                    if (!ValidateTxtEucwSnakesAndLaddersCallsigns(out errorMessage)) {
                        errorProvider.SetError(txtEucwSnakesAndLaddersCallsigns, errorMessage);
                        e.Cancel = true;
                    } else {
                        errorProvider.Clear();
                    }
                }
            } catch (Exception ex) {
                Logger.Log2Box(ex);
            }
        }

        /// <summary>
        /// Same shape, requiring a non-blank name.
        /// </summary>
        private void txtEucwSnakesAndLaddersName_Validating(object sender, CancelEventArgs e) {
            try {
                if (validate()) {
                    string errorMessage;
                    if (!ValidateTxtEucwSnakesAndLaddersName(out errorMessage)) {
                        errorProvider.SetError(txtEucwSnakesAndLaddersName, errorMessage);
                        e.Cancel = true;
                    } else {
                        errorProvider.Clear();
                    }
                }
            } catch (Exception ex) {
                Logger.Log2Box(ex);
            } 
        }

        /// <summary>
        /// Same shape; whether a blank address passes is left to Utilities.IsValidEmAdr.
        /// </summary>
        private void txtEucwSnakesAndLaddersEmail_Validating(object sender, CancelEventArgs e) {
            try {
                if (validate()) {
                    string errorMessage;
                    if (!ValidateTxtEucwSnakesAndLaddersEmail(out errorMessage)) {
                        errorProvider.SetError(txtEucwSnakesAndLaddersEmail, errorMessage);
                        e.Cancel = true;
                    } else {
                        errorProvider.Clear();
                    }
                }
            } catch (Exception ex) {
                Logger.Log2Box(ex);
            }
        }

        /// <summary>
        /// As with the other comment boxes, leaving this one only saves the user details.
        /// </summary>
        private void txtEucwSnakesAndLaddersComments_Validating(object sender, CancelEventArgs e) {
            try {
                SaveUserDetailsSettings();
            } catch (Exception ex) {
                Logger.Log2Box(ex);
            }
        }
        #endregion

        #region Fists

        /// <summary>
        /// The FISTS tab reports a failed check through SetErrorIconAlignment with the box and its
        /// message rather than errorProvider.SetError. This handler does not set e.Cancel itself.
        /// </summary>
        private void txtFistsCallsign_Validating(object sender, CancelEventArgs e) {
            try {
                if (validate()) {
                    string errorMessage;
                    if (!ValidateTxtFistsCallsign(out errorMessage)) {
                        SetErrorIconAlignment(txtFistsCallsign, errorMessage); 
                    } else {
                        errorProvider.Clear();
                    }
                }
            } catch (Exception ex) {
                Logger.Log2Box(ex);
            }
        }

        /// <summary>
        /// Same FISTS shape, requiring a non-blank name.
        /// </summary>
        private void txtFistsName_Validating(object sender, CancelEventArgs e) {
            try {
                if (validate()) {
                    string errorMessage;
                    if (!ValidateTxtFistsName(out errorMessage)) {
                        SetErrorIconAlignment(txtFistsName, errorMessage);
                    } else {
                        errorProvider.Clear();
                    }
                }
            } catch (Exception ex) {
                Logger.Log2Box(ex);
            }
        }

        /// <summary>
        /// Same FISTS shape, checking the address with Utilities.IsValidEmAdr.
        /// </summary>
        private void txtFistsEmail_Validating(object sender, CancelEventArgs e) {
            try {
                if (validate()) {
                    string errorMessage;
                    if (!ValidateTxtFistsEmail(out errorMessage)) {
                        SetErrorIconAlignment(txtFistsEmail, errorMessage);
                        
                    } else {
                        errorProvider.Clear();
                    }
                }
            } catch (Exception ex) {
                Logger.Log2Box(ex);
            }
        }

        /// <summary>
        /// Leaving the FISTS comment box only saves the user details.
        /// </summary>
        private void txtFistsComments_Validating(object sender, CancelEventArgs e) {
            try {
                SaveUserDetailsSettings();
            } catch (Exception ex) {
                Logger.Log2Box(ex);
            }
        }
        #endregion

        #region Fists Am

        private void cboFistsAmClass_Validating(object sender, CancelEventArgs e) {

        }

        /// <summary>
        /// The club name is required only for one class selection; see ValidateTxtFistsAmClubName.
        /// </summary>
        private void txtFistsAmClubName_Validating(object sender, CancelEventArgs e) {
            try {
                if (validate()) {
                    string errorMessage;
                    if (!ValidateTxtFistsAmClubName(out errorMessage)) {
                        errorProvider.SetError(txtFistsAmClubName, errorMessage);
                        e.Cancel = true;
                    } else {
                        errorProvider.Clear();
                    }
                }
            } catch (Exception ex) {
                Logger.Log2Box(ex);
            }
        }

        private void txtFistsAmClubFistsNumber_Validating(object sender, CancelEventArgs e) {
            try {
                if (validate()) {
                    string errorMessage;
                    if (!ValidateTxtFistsAmClubFistsNumber(out errorMessage)) {
                        errorProvider.SetError(txtFistsAmClubFistsNumber, errorMessage);
                        e.Cancel = true;
                    } else {
                        errorProvider.Clear();
                    }
                }
            } catch (Exception ex) {
                Logger.Log2Box(ex);
            }
        }

        /// <summary>
        /// Same shape as the QRS Week handlers, requiring the operator's name.
        /// </summary>
        private void txtFistsAmOperatorsName_Validating(object sender, CancelEventArgs e) {
            try {
                if (validate()) {
                    string errorMessage;
                    if (!ValidateTxtFistsAmOperatorsName(out errorMessage)) {
                        errorProvider.SetError(txtFistsAmOperatorsName, errorMessage);
                        e.Cancel = true;
                    } else {
                        errorProvider.Clear();
                    }
                }
            } catch (Exception ex) {
                Logger.Log2Box(ex);
            }
        }

        /// <summary>
        /// The call typed here also drives the member-number cross-check in
        /// ValidateTxtFistsAmFistsNumber. That check reruns only when the number box itself
        /// validates, so changing this call does not re-flag the number.
        /// </summary>
        private void txtFistsAmCallUsedForThisEvent_Validating(object sender, CancelEventArgs e) {
            try {
                if (validate()) {
                    string errorMessage;
                    if (!ValidateTxtFistsAmCallUsedForThisEvent(out errorMessage)) {
                        errorProvider.SetError(txtFistsAmCallUsedForThisEvent, errorMessage);
                        e.Cancel = true;
                    } else {
                        errorProvider.Clear();
                    }
                }
            } catch (Exception ex) {
                Logger.Log2Box(ex);
            }
        }

        /// <summary>
        /// Rejects both a blank call and one that Callsign reports as a club call.
        /// </summary>
        private void txtFistsAmOperatorsCall_Validating(object sender, CancelEventArgs e) {
            try {
                if (validate()) {
                    string errorMessage;
                    if (!ValidateTxtFistsAmOperatorsCall(out errorMessage)) {
                        errorProvider.SetError(txtFistsAmOperatorsCall, errorMessage);
                        e.Cancel = true;
                    } else {
                        errorProvider.Clear();
                    }
                }
            } catch (Exception ex) {
                Logger.Log2Box(ex);
            }
        }

        /// <summary>
        /// Runs the range check and, for a current member's call, the exact member-number match.
        /// </summary>
        private void txtFistsAmFistsNumber_Validating(object sender, CancelEventArgs e) {
            try {
                if (validate()) {
                    string errorMessage;
                    if (!ValidateTxtFistsAmFistsNumber(out errorMessage)) {
                        errorProvider.SetError(txtFistsAmFistsNumber, errorMessage);
                        e.Cancel = true;
                    } else {
                        errorProvider.Clear();
                    }
                }
            } catch (Exception ex) {
                Logger.Log2Box(ex);
            }
        }

        /// <summary>
        /// Same shape, requiring a non-blank address.
        /// </summary>
        private void txtFistsAmAddress_Validating(object sender, CancelEventArgs e) {
            try {
                if (validate()) {
                    string errorMessage;
                    if (!ValidateTxtFistsAmAddress(out errorMessage)) {
                        errorProvider.SetError(txtFistsAmAddress, errorMessage);
                        e.Cancel = true;
                    } else {
                        errorProvider.Clear();
                    }
                }
            } catch (Exception ex) {
                Logger.Log2Box(ex);
            }
        }

        /// <summary>
        /// Same shape, checking the address with Utilities.IsValidEmAdr.
        /// </summary>
        private void txtFistsAmEmail_Validating(object sender, CancelEventArgs e) {
            try {
                if (validate()) {
                    string errorMessage;
                    if (!ValidateTxtFistsAmEmail(out errorMessage)) {
                        errorProvider.SetError(txtFistsAmEmail, errorMessage);
                        e.Cancel = true;
                    } else {
                        errorProvider.Clear();
                    }
                }
            } catch (Exception ex) {
                Logger.Log2Box(ex);
            }
        }

        /// <summary>
        /// Same shape, requiring a non-blank key type.
        /// </summary>
        private void txtFistsAmTypeOfKeyUsed_Validating(object sender, CancelEventArgs e) {
            try {
                if (validate()) {
                    string errorMessage;
                    if (!ValidateTxtFistsAmTypeOfKeyUsed(out errorMessage)) {
                        errorProvider.SetError(txtFistsAmTypeOfKeyUsed, errorMessage);
                        e.Cancel = true;
                    } else {
                        errorProvider.Clear();
                    }
                }
            } catch (Exception ex) {
                Logger.Log2Box(ex);
            }
        }

        /// <summary>
        /// Leaving the FISTS AM comment box only saves the user details.
        /// </summary>
        private void txtFistsAmComments_Validating(object sender, CancelEventArgs e) {
            try {
                SaveUserDetailsSettings();
            } catch (Exception ex) {
                Logger.Log2Box(ex);
            }
        }
        #endregion

        #endregion

        #region Validation
        #region Eucw Qrs Week Validation functions

        /// <summary>
        /// Validator shape: it returns true with errorMessage "" or false with a user-facing
        /// message. errorMessage is set first because an out parameter must be assigned on every
        /// path. Trim means whitespace-only text such as "   " counts as empty.
        /// </summary>
        private bool ValidateTxtEucwQrsWeekStation(out string errorMessage) {
            bool returnValue = true;
            errorMessage = "";
            if (txtEucwQrsWeekStation.Text.Trim().Length == 0) {
                errorMessage = "Please type in your callsign";
                returnValue = false;
            }
            return returnValue;
        }

        /// <summary>
        /// Fails only when the trimmed name is empty.
        /// </summary>
        private bool ValidateTxtEucwQrsWeekName(out string errorMessage) {
            bool returnValue = true;
            errorMessage = "";
            if (txtEucwQrsWeekName.Text.Trim().Length == 0) {
                errorMessage = "Please type in your name";
                returnValue = false;
            }
            return returnValue;
        }

        /// <summary>
        /// Fails only when the trimmed QTH is empty.
        /// </summary>
        private bool ValidateTxtEucwQrsWeekQth(out string errorMessage) {
            bool returnValue = true;
            errorMessage = "";
            if (txtEucwQrsWeekQth.Text.Trim().Length == 0) {
                errorMessage = "Please type in your QTH";
                returnValue = false;
            }
            return returnValue;
        }

        /// <summary>
        /// The address is optional: empty or whitespace-only text passes without calling
        /// IsValidEmAdr, and any other text must satisfy it.
        /// </summary>
        private bool ValidateTxtEucwQrsWeekEmail(out string errorMessage){
            bool returnValue = true;
            errorMessage = "";
            var Email = txtEucwQrsWeekEmail.Text.Trim();
            if (Email.Length > 0 && !Utilities.IsValidEmAdr(txtEucwQrsWeekEmail.Text.Trim())) {
                errorMessage = "Please type in a valid email address or leave it blank";
                returnValue = false;
            }
            return returnValue;
        }

        /// <summary>
        /// The member number is required whenever the club combo's SelectedIndex is anything but 0,
        /// including -1 when nothing is selected. With index 0, any text passes, even an empty box.
        /// </summary>
        private bool ValidateTxtEucwQrsWeekMemberNo(out string errorMessage) {
            bool returnValue = true;
            errorMessage = "";
            if (cboEucwQrsWeekClub.SelectedIndex != 0) {
                if (txtEucwQrsWeekMemberNo.Text.Trim().Length == 0) {
                    errorMessage = "Please type in your Member Number or set the Club to \"none\"";
                    returnValue = false;
                }
            }
            return returnValue;
        }

        #endregion

        #region Eucw Snakes And Ladders validation functions

        /// <summary>
        /// Fails only when the trimmed callsigns text is empty.
        /// </summary>
        private bool ValidateTxtEucwSnakesAndLaddersCallsigns(out string errorMessage) {
            bool returnValue = true;
            errorMessage = "";
            if (txtEucwSnakesAndLaddersCallsigns.Text.Trim().Length == 0) {
                errorMessage = "Please type in your callsigns";
                returnValue = false;
            }
            return returnValue;
        }

        /// <summary>
        /// Fails only when the trimmed name is empty.
        /// </summary>
        private bool ValidateTxtEucwSnakesAndLaddersName(out string errorMessage) {
            bool returnValue = true;
            errorMessage = "";
            if (txtEucwSnakesAndLaddersName.Text.Trim().Length == 0) {
                errorMessage = "Please type in your name";
                returnValue = false;
            }
            return returnValue;
        }

        /// <summary>
        /// Unlike the QRS Week address, blank text is not exempted here: the trimmed text always
        /// goes to IsValidEmAdr, so that method alone decides whether empty passes.
        /// </summary>
        private bool ValidateTxtEucwSnakesAndLaddersEmail(out string errorMessage) {
            bool returnValue = true;
            errorMessage = "";
            if (!Utilities.IsValidEmAdr(txtEucwSnakesAndLaddersEmail.Text.Trim())) {
                errorMessage = "Please type in a valid email address";
                returnValue = false;
            }
            return returnValue;
        }

        #endregion

        #region Fists validation functions

        /// <summary>
        /// Fails only when the trimmed callsign text is empty.
        /// </summary>
        private bool ValidateTxtFistsCallsign(out string errorMessage) {
            bool returnValue = true;
            errorMessage = "";
            if (txtFistsCallsign.Text.Trim().Length == 0) {
                errorMessage = "Please type in your callsigns";
                returnValue = false;
            }
            return returnValue;
        }

        /// <summary>
        /// Fails only when the trimmed name is empty.
        /// </summary>
        private bool ValidateTxtFistsName(out string errorMessage) {
            bool returnValue = true;
            errorMessage = "";
            if (txtFistsName.Text.Trim().Length == 0) {
                errorMessage = "Please type in your name";
                returnValue = false;
            }
            return returnValue;
        }

        /// <summary>
        /// As with Snakes and Ladders, the trimmed text always goes to IsValidEmAdr, with no blank
        /// exemption.
        /// </summary>
        private bool ValidateTxtFistsEmail(out string errorMessage) {
            bool returnValue = true;
            errorMessage = "";
            if (!Utilities.IsValidEmAdr(txtFistsEmail.Text.Trim())) {
                errorMessage = "Please type in a valid email address";
                returnValue = false;
            }
            return returnValue;
        }

        /// <summary>
        /// Needs at least 10 characters after trimming. For example, "dipole" (6) fails and
        /// "vertical 40m" (12) passes.
        /// </summary>
        private bool ValidateTxtFistsExtra(out string errorMessage) {
            bool returnValue = true;
            errorMessage = "";
            if (txtFistsExtra.Text.Trim().Length<10) {
                errorMessage = "Please type in a description of your antennas";
                returnValue = false;
            }
            return returnValue;
        }

        #endregion

        #region Fists Am Validation Functions

        /// <summary>
        /// Fails only when the trimmed call is empty.
        /// </summary>
        private bool ValidateTxtFistsAmCallUsedForThisEvent(out string errorMessage) {
            bool returnValue = true;
            errorMessage = "";
            if (txtFistsAmCallUsedForThisEvent.Text.Trim().Length == 0) {
                errorMessage = "Please type in Call used for this event";
                returnValue = false;
            }

            return returnValue;
        }

        /// <summary>
        /// Two stages, in order: a blank call fails first, so the lookup only ever sees non-empty
        /// text. Otherwise the trimmed call goes through Callsign.GetCallsign and is rejected when
        /// IsFistsClub is true, since this box must hold the operator's own call.
        /// </summary>
        private bool ValidateTxtFistsAmOperatorsCall(out string errorMessage) {
            bool returnValue = true;
            errorMessage = "";
            if (txtFistsAmOperatorsCall.Text.Trim().Length == 0) {
                errorMessage = "Please type in Operator's Call";
                returnValue = false;
            } else if (Callsign.GetCallsign(txtFistsAmOperatorsCall.Text.Trim()).IsFistsClub) {
                errorMessage = "Please provide your personal call in Operator's Call";
                returnValue = false;
            }
            return returnValue;
        }

        private bool ValidateTxtFistsAmOperatorsName(out string errorMessage) {
            bool returnValue = true;
            errorMessage = "";
            if (txtFistsAmOperatorsName.Text.Trim().Length == 0) {
                errorMessage = "Please type in Operator's Name";
                returnValue = false;
            }
            return returnValue;
        }

        /// <summary>
        /// First, IsValidFistsAmMemberNoOrPwr accepts any number in range, because the box may hold
        /// a member number or a power. Second, only when the event call belongs to a current
        /// member, the text must parse as an int equal to that member's FistsMemberNo. Example: for
        /// a call with member number 1234, "1234" passes, "1234.5" passes stage one but fails
        /// Int32.TryParse, and "999" fails the mismatch. For a non-member call, "5.5" passes.
        /// </summary>
        private bool ValidateTxtFistsAmFistsNumber(out string errorMessage) {
            bool returnValue = true;
            errorMessage = "";
            if (!IsValidFistsAmMemberNoOrPwr(txtFistsAmFistsNumber.Text.Trim())) {
                errorMessage = "Please type in a valid FISTS Number or Power Used";
                returnValue = false;
            } else if(Callsign.GetCallsign(txtFistsAmCallUsedForThisEvent.Text.Trim()).IsCurrentFistsMember) {
                int i;
                if(!Int32.TryParse(txtFistsAmFistsNumber.Text.Trim(), out i)) {
                    errorMessage = "Please type in a valid FISTS Number";
                    returnValue = false;
                } else if(i!= Callsign.GetCallsign(txtFistsAmCallUsedForThisEvent.Text.Trim()).FistsMemberNo) {
                        errorMessage = "FISTS Number and Call used for this event do not match.  Please type in a valid FISTS Number";
                    returnValue = false;
                }
            }
            return returnValue;
        }

        /// <summary>
        /// double.TryParse uses the current culture, so the decimal separator follows the user's
        /// settings. A parsed value must be above 0 and its truncated int must be below
        /// FistsLookup.MaxMemberNo. Casting truncates toward zero, so "0.5" passes (0.5 &gt; 0, and
        /// 0 is below the limit). A value half a unit under MaxMemberNo truncates to MaxMemberNo −
        /// 1 and passes, while MaxMemberNo itself fails. Non-numeric text fails at TryParse.
        /// </summary>
        private bool IsValidFistsAmMemberNoOrPwr(string value) {
            bool returnValue;
            double d;
            returnValue = double.TryParse(value, out d);
            if (returnValue) {
                returnValue = d > 0 && (int)d < FistsLookup.MaxMemberNo;
            }
            return returnValue;
        }

        /// <summary>
        /// Fails only when the trimmed address is empty.
        /// </summary>
        private bool ValidateTxtFistsAmAddress(out string errorMessage) {
            bool returnValue = true;
            errorMessage = "";
            if (txtFistsAmAddress.Text.Trim().Length == 0) {
                errorMessage = "Please type in Address";
                returnValue = false;
            }
            return returnValue;
        }

        /// <summary>
        /// The trimmed text always goes to IsValidEmAdr, with no blank exemption.
        /// </summary>
        private bool ValidateTxtFistsAmEmail(out string errorMessage){
            bool returnValue = true;
            errorMessage = "";
            if (!Utilities.IsValidEmAdr(txtFistsAmEmail.Text.Trim())) {
                errorMessage = "Please type in a valid email address";
                returnValue = false;
            }
            return returnValue;
        }

        /// <summary>
        /// Fails only when the trimmed key type is empty.
        /// </summary>
        private bool ValidateTxtFistsAmTypeOfKeyUsed(out string errorMessage) {
            bool returnValue = true;
            errorMessage = "";
            if (txtFistsAmTypeOfKeyUsed.Text.Trim().Length == 0) {
                errorMessage = "Please type in Type of Key Used";
                returnValue = false;
            }
            return returnValue;
        }

        /// <summary>
        /// The club name is required only while cboFistsAmClass has index 2 selected. With any
        /// other index, including -1, any text or none passes.
        /// </summary>
        private bool ValidateTxtFistsAmClubName(out string errorMessage) {
            bool returnValue = true;
            errorMessage = "";
            if (cboFistsAmClass.SelectedIndex == 2 && txtFistsAmClubName.Text.Trim().Length == 0) {
                errorMessage = "Please type in the Club Name";
                returnValue = false;
            }
            return returnValue;
        }

        private bool ValidateTxtFistsAmClubFistsNumber(out string errorMessage) {
            bool returnValue = true;
            errorMessage = "";
            return returnValue;
        }

        private bool ValidateTxtFistsAmComments(out string errorMessage){
            bool returnValue = true;
            errorMessage = "";

            return returnValue;
        }
        #endregion

        #endregion
    }
}

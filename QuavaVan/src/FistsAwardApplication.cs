/*
 * Turns one award's QSOs into the text of an application. The text is a header filled from the
 * group's header template with the applicant's details, then a body of delimited records filled
 * from the group's record template, plus a grid table for the alphanumeric nightmare, down-under
 * nightmare and prefix groups. Create drives it all: it calls substituteHeader, then
 * substituteRecord once for column titles and once per QSO, in the order getSortedQsoList picks.
 * Placeholders in braces are replaced by values, and braces inside user data are first swapped for
 * escape sequences by escapeField. That way a leftover-brace check flags only unknown
 * placeholders, and unescapeBraces puts the braces back as the last step.
 */
using System;
using System.Collections.Generic;
using System.Text;


namespace QuavaVan
{
    /// <summary>
    /// Holds one applicant's details together with the award they apply for; Create yields the
    /// finished application text.
    /// </summary>
    class FistsAwardApplication
    {
        private FistsAward award;
        private Callsign callsign;
        private int memberNo;
        private string name;
        private string postalAddress;
        private string emailAddress;
        private bool awardByEmail;
        /// <summary>
        /// Comma when the award's entry file format is CSV and tab for every other format; it also
        /// decides which escaping escapeField applies.
        /// </summary>
        private char delimiterChar;
        private string delimiterString;
        private FISTSLogConv.SourceDetails sourceDetails;
        /// <summary>
        /// Number written into {qso}; starts at 1 and advances once on every data record formatted,
        /// whether or not the template uses {qso}, because the Replace argument is evaluated before
        /// Replace runs.
        /// </summary>
        private int serialNumber = 1;

        public FistsAwardApplication(FistsAward award, Callsign callsign, int memberNo, string name,
                string postalAddress, string emailAddress, bool awardByEmail, FISTSLogConv.SourceDetails sourceDetails)
        {
            this.award = award;
            this.callsign = callsign;
            this.memberNo = memberNo;
            this.name = name;
            this.postalAddress = postalAddress;
            this.emailAddress = emailAddress;
            this.awardByEmail = awardByEmail;

            delimiterChar = (award.EntryFileFormat == AwardEntryFileFormat.Csv ? ',' : '\t');
            delimiterString = delimiterChar.ToString();
            this.sourceDetails = sourceDetails;
        }

        public Callsign Callsign
        {
            get
            {
                return callsign;
            }
        }

        public int MemberNo
        {
            get
            {
                return memberNo;
            }
        }

        /// <summary>
        /// Returns the header, two CRLFs, then the body. Every group except the down-under
        /// nightmare gets a title record and one record per QSO; the three grid groups then have
        /// their grid appended after any such records.
        /// </summary>
        public string Create()
        {
            StringBuilder header = new StringBuilder(1000);
            StringBuilder body = new StringBuilder(10000);

            // Build the header.

            header.Append(substituteHeader(award.Group.HeaderFormat));

            // Build the body.

            if (award.GroupId != FistsAwardGroup.GroupId.DownUnderNightmareAlphaNumeric)
            {
                // Title row: the same record template with each placeholder replaced by a column
                // name instead of a value.
                body.Append(substituteRecord(award.Group.RecordFormat));

                List<FistsAwardQso> sortedQsoList = getSortedQsoList();

                foreach (FistsAwardQso qso in sortedQsoList)
                {
                    body.Append(substituteRecord(award.Group.RecordFormat, qso));
                }
            }

            // Grid of 26 rows A to Z and 10 columns ordered 1 to 9 then 0; the leading delimiter
            // leaves an empty corner cell above the row labels.
            if (award.GroupId == FistsAwardGroup.GroupId.NightmareAlphaNumeric)
            {
                // The body is preceeded by a grid table
                body.Append("\r\n\r\n").Append(delimiterChar);

                // Column headers

                for (char col = '1'; col <= '9'; col++)
                {
                    body.Append(col).Append(delimiterChar);
                }

                // The last header is written with no delimiter after it, matching the '0' cell in
                // each row, which is appended without one.
                body.Append("0\r\n");

                // Rows 

                for (char row = 'A'; row <= 'Z'; row++)
                {
                    body.Append(row).Append(delimiterChar);

                    for (char col = '1'; col <= '9'; col++)
                    {
                        // Row 'C', column '4' looks up key "4C"; a cell with no matching QSO stays
                        // empty but still gets its delimiter, so the columns stay aligned.
                        appendNightmareQso(row, col, true, body);
                    }

                    appendNightmareQso(row, '0', false, body);

                    body.Append("\r\n");
                }
            }
            else if (award.GroupId == FistsAwardGroup.GroupId.Prefix)
            {
                // The body is preceeded by a grid table
                body.Append("\r\n\r\n");

                // One row per ten points required, e.g. 100 points gives 10 rows; integer division
                // drops any remainder, so 95 gives 9.
                int isoRows = award.PointsRequired / 10;
                string[,] lists = new string[isoRows, 10];

                // Column index is a prefix digit. Each column is filled from the top with that
                // digit's QSOs in the order PrefixChars.Values yields them, then padded with empty
                // strings so every row has ten cells.
                for (int col = 0; col < 10; col++)
                {
                    int n = 0;

                    foreach (FistsAwardQso qso in award.PrefixLists[col].PrefixChars.Values)
                    {
                        // Cell text is the callsign prefix, a space and the date as yyyy/MM/dd;
                        // the backslash-escaped slashes make them literal rather than the
                        // culture's date separator.
                        lists[n, col] = qso.Callsign.Prefix + " " + qso.StartTime.ToString("yyyy\\/MM\\/dd");
                        n++;
                    }

                    while (n < isoRows)
                    {
                        lists[n, col] = string.Empty;
                        n++;
                    }
                }

                // Column headers.

                for (char col = '0'; col <= '9'; col++)
                {
                    // Headers run 0 to 9 with no empty corner cell, because prefix rows carry no
                    // row label.
                    body.Append(col).Append(delimiterChar);
                }

                body.Append("\r\n");

                // Rows. 

                for (int row = 0; row < isoRows; row++)
                {
                    // Every cell, the last included, is followed by a delimiter before the CRLF.
                    for (int col = 0; col <= 9; col++)
                    {
                        body.Append(lists[row, col]).Append(delimiterChar);
                    }

                    body.Append("\r\n");
                }
            }
            else if (award.GroupId == FistsAwardGroup.GroupId.DownUnderNightmareAlphaNumeric)
            {
                // The body is preceeded by a grid table
                body.Append("\r\n\r\n").Append(delimiterChar);

                // Column headers
                for (char col = '1'; col <= '7'; col++)
                {
                    // Columns are 1, 2, 3, 4, 5 and 7; '6' is skipped here and in the rows below,
                    // giving six columns.
                    if (col != '6')
                    {
                        body.Append(col).Append(delimiterChar);
                    }
                }

                body.Append("\r\n");

                // Rows

                for (char row = 'A'; row <= 'F'; row++)
                {
                    // Six rows A to F; each cell is looked up with the down-under key and ends
                    // with a delimiter.
                    body.Append(row).Append(delimiterChar);

                    for (char col = '1'; col <= '7'; col++)
                    {
                        if (col != '6')
                        {
                            appendNightmareQso(row, col, true, body);
                        }
                    }

                    body.Append("\r\n");
                }
            }

            return header.ToString() + "\r\n\r\n" + body.ToString();
        }

        /// <summary>
        /// Copies the QSOs into a new list and sorts it by the group's key: completing-station
        /// number for Platinum, state for USA worked all states, digit then letter for the
        /// nightmare, prefix for Prefix, start time for the five-day QRP group, and member number
        /// otherwise. List.Sort is not stable, so QSOs with equal keys may come out in any order.
        /// </summary>
        private List<FistsAwardQso> getSortedQsoList()
        {
            List<FistsAwardQso> sortedQsoList = new List<FistsAwardQso>(award.QsoList.Count);

            // Make a copy of the QSO list: we can't sort the original because this also renumbers columns in the work table.

            foreach (FistsAwardQso qso in award.QsoList)
            {
                sortedQsoList.Add(qso);
            }

            if (award.GroupId == FistsAwardGroup.GroupId.Platinum)              // QSOs must be sorted by FISTS number of the completing station
            {
                sortedQsoList.Sort(new CcNoComparer());
            }
            else if (award.GroupId == FistsAwardGroup.GroupId.UsaWorkedAllStates)
            {
                sortedQsoList.Sort(new StateComparer());
            }
            else if (award.GroupId == FistsAwardGroup.GroupId.NightmareAlphaNumeric)
            {
                sortedQsoList.Sort(new NightmareComparer());
            }
            else if (award.GroupId == FistsAwardGroup.GroupId.Prefix)
            {
                sortedQsoList.Sort(new PrefixComparer());
            }
            else if (award.GroupId == FistsAwardGroup.GroupId.DownUnderFiveDayQrpQsos)
            {
                sortedQsoList.Sort(new QsoStartTimeComparer());
            }
            else
            {
                sortedQsoList.Sort(new MemberNoComparer());
            }

            return sortedQsoList;
        }

        /// <summary>
        /// Appends the callsign and date of the first QSO in award.QsoList whose key equals number
        /// followed by letter. NightmareKey is used for the alphanumeric nightmare group and
        /// FduNightmareKey for any other group. The search is linear, so it runs once per grid
        /// cell, and with no match nothing but the optional delimiter is written.
        /// </summary>
        private void appendNightmareQso(char letter, char number, bool appendTab, StringBuilder body)
        {
            FistsAwardQso nightmareQso = null;
            string nightmareKey = number.ToString() + letter.ToString();

            foreach (FistsAwardQso qso in award.QsoList)
            {
                if ((award.GroupId == FistsAwardGroup.GroupId.NightmareAlphaNumeric ? qso.Callsign.NightmareKey : qso.Callsign.FduNightmareKey) == nightmareKey)
                {
                    nightmareQso = qso;
                    break;
                }
            }

            if (nightmareQso != null)
            {
                // The date is yyyy/MM/dd for the alphanumeric nightmare and dd/MM/yy for the
                // down-under one.
                body.Append(nightmareQso.Callsign).Append(" ").Append(nightmareQso.StartTime.ToString(award.GroupId == FistsAwardGroup.GroupId.NightmareAlphaNumeric ? "yyyy\\/MM\\/dd" : "dd\\/MM\\/yy"));
            }

            if (appendTab)
            {
                body.Append(delimiterChar);
            }
        }

        //
        // Substitutions
        //

        private string substituteHeader(string header)
        {
            // RemoveEmptyEntries drops blank lines. Each line after the first gets a leading
            // delimiter, so it starts one cell to the right and leaves the first column empty on
            // those rows.
            string[] postalAddressLines = postalAddress.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);

            for (int n = 0; n < postalAddressLines.Length; n++)
            {
                if (n == 0)
                {
                    postalAddressLines[n] = escapeField(postalAddressLines[n]);
                }
                else
                {
                    postalAddressLines[n] = delimiterChar + escapeField(postalAddressLines[n]);
                }
            }

            // Each Replace works on the result of the previous one. Inserted user text has its
            // braces escaped, so it cannot be read as a placeholder. {postaladdress} becomes "Not
            // applicable" when the award goes by email, and a null sourceDetails gives "Unknown".
            header = header.Replace("{callsign}", callsign.ToString())
                            .Replace("{memberno}", ((memberNo > 0) ? memberNo.ToString(Utilities.AdifNumberFormatInfo) : string.Empty))    // this is decimal!
                            .Replace("{name}", escapeField(name))
                            .Replace("{media}", (awardByEmail ? "Email" : "Post"))
                            .Replace("{postaladdress}", (awardByEmail ? "Not applicable" : string.Join("\r\n", postalAddressLines)))
                            .Replace("{emailaddress}", escapeField(emailAddress))
                            .Replace("{award}", escapeField(award.Title))
                            .Replace("{date}", DateTime.Now.ToString("yyyy\\/MM\\/dd"))
                            .Replace("{category}", getCategory())
                            .Replace("{version}", Utilities.ShortProductNameVersion)
                            .Replace("{source}", (sourceDetails == null ? "Unknown" : escapeField(sourceDetails.ToString("\r\n"))))
                            .Replace("{d}", delimiterString)
                            .Replace("{n}", "\r\n");

            // Any brace left here belongs to a placeholder that no Replace matched, such as a
            // misspelt {calsign}. It is always logged but thrown only in development; otherwise
            // the text is returned with the placeholder still in it.
            if (header.IndexOfAny(new char[] { '{', '}' }) >= 0)
            {
                string msg = string.Format("Unrecognized parameter:\r\n{0}", header);

                Logger.Log("FistsAwardApplication.substituteHeader", msg);

                if (Utilities.Development)
                {
                    throw new ApplicationException(string.Format("FistsAwardApplication.substituteHeader: {0}", msg));
                }
            }

            // Escaped braces from user data are restored only after the check above, so they are
            // never reported as unknown placeholders.
            return unescapeBraces(header);
        }

        /// <summary>
        /// Suffix for {category}: " - QRP" for either QRP category and an empty string for any
        /// other category.
        /// </summary>
        private string getCategory()
        {
            string description;

            switch (award.CategoryId)
            {
                case FistsAwardCategory.CategoryId.QrpOneWay:
                case FistsAwardCategory.CategoryId.QrpTwoWay:
                    description = " - QRP";
                    break;

                default:
                    description = string.Empty;
                    break;
            }

            return description;
        }

        // Substitution for records in the body.  This is for the first record which contains headers, not data.

        private string substituteRecord(string record)
        {
            // Maps each placeholder to a fixed column title, so {band} and {bandm} both become
            // "Band". Both record overloads must handle the same set of placeholders; one missing
            // from either overload is left in braces and reported as unrecognized.
            record = record.Replace("{callsign}", "Callsign")
                            .Replace("{date}", "Date")
                            .Replace("{band}", "Band")
                            .Replace("{bandm}", "Band")
                            .Replace("{memberno}", "FISTS#")
                            .Replace("{points}", "Points")
                            .Replace("{ccno}", "ccno")
                            .Replace("{starttime}", "Start time")
                            .Replace("{endtime}", "End time")
                            .Replace("{state}", "State")
                            .Replace("{name}", "Name")
                            .Replace("{qth}", "QTH")
                            .Replace("{areacode}", "Area Code")
                            .Replace("{prefix}", "Prefix")
                            .Replace("{rstrcvd}", "RST")
                            .Replace("{rstrcvd.fdu}", "RST (received)")
                            .Replace("{rstsent.fdu}", "RST (given)")
                            .Replace("{freq}", "Frequency") 
                            .Replace("{qso}", "QSO") 
                            .Replace("{confirmed}", "Confirmed") 
                            .Replace("{mode}", "Mode") 
                            .Replace("{txpwr.fdu}", "Power (Watts)") 
                            .Replace("{dxcc}", "DXCC")
                            .Replace("{d}", delimiterString)
                            .Replace("{n}", "\r\n");

            if (record.IndexOfAny(new char[] { '{', '}' }) >= 0)
            {
                string msg = string.Format("Unrecognized parameter:\r\n{0}", record);

                Logger.Log("FistsAwardApplication.substituteRecord", msg);

                if (Utilities.Development)
                {
                    throw new ApplicationException(string.Format("FistsAwardApplication.substituteRecord: {0}", msg));
                }
            }

            return unescapeBraces(record);
        }

        // Substitution for records in the body.  This is for a record which contains data.

        private string substituteRecord(string record, FistsAwardQso qso)
        {
            // {band} keeps only the band's leading digits while {bandm} keeps the whole band
            // string. {memberno} and {ccno} are empty unless positive, times are 24-hour HH:mm,
            // and {freq} and {txpwr.fdu} get three decimals in the current culture's number
            // format.
            record = record.Replace("{callsign}", qso.Callsign.ToString())
                            .Replace("{date}", qso.StartTime.Date.ToString("yyyy\\/MM\\/dd"))
                            .Replace("{band}", bandAsNumberOnly(qso.Band))
                            .Replace("{bandm}", qso.Band)
                            .Replace("{memberno}", ((qso.MemberNo > 0) ? qso.MemberNo.ToString(Utilities.AdifNumberFormatInfo) : string.Empty))
                            .Replace("{points}", qso.Points.ToString())
                            .Replace("{ccno}", ((qso.CcNo > 0) ? qso.CcNo.ToString(Utilities.AdifNumberFormatInfo) : string.Empty))
                            .Replace("{starttime}", qso.StartTime.ToString("HH\\:mm"))
                            .Replace("{endtime}", qso.EndTime.ToString("HH\\:mm"))
                            .Replace("{state}", escapeField(qso.State))
                            .Replace("{name}", escapeField(qso.Name))
                            .Replace("{qth}", escapeField(qso.Qth))
                            .Replace("{areacode}", escapeField(qso.AreaCode))
                            .Replace("{prefix}", qso.Callsign.Prefix)
                            .Replace("{rstrcvd}", escapeField(qso.RstRcvd))
                            .Replace("{rstrcvd.fdu}", escapeField(qso.RstRcvd)) 
                            .Replace("{rstsent.fdu}", escapeField(qso.RstSent)) 
                            .Replace("{freq}", qso.Freq.ToString("0.000")) 
                            .Replace("{qso}", (serialNumber++).ToString(Utilities.AdifNumberFormatInfo))
                            .Replace("{confirmed}", qso.ConfirmedToString()) 
                            .Replace("{mode}", qso.Mode)
                            .Replace("{txpwr.fdu}", qso.TxPower.ToString("0.000"))
                            .Replace("{dxcc}", qso.Dxcc.ToString(Utilities.AdifNumberFormatInfo))
                            .Replace("{d}", delimiterString)
                            .Replace("{n}", "\r\n");

            if (record.IndexOfAny(new char[] { '{', '}' }) >= 0)
            {
                string msg = string.Format("Unrecognized parameter:\r\n{0}", record);

                Logger.Log("FistsAwardApplication.substituteRecord", msg);

                if (Utilities.Development)
                {
                    throw new ApplicationException(string.Format("FistsAwardApplication.substituteRecord: {0}", msg));
                }
            }

            return unescapeBraces(record);
        }

        // Extract the number without any suffix.

        private string bandAsNumberOnly(string band)
        {
            // Counts the leading digits and returns them, e.g. "20m" gives "20" and "70cm" gives
            // "70"; an empty band or one starting with a non-digit gives an empty string.
            int n = 0;

            for (; n < band.Length; n++)
            {
                if (!Char.IsDigit(band[n]))
                {
                    break;
                }
            }

            return band.Substring(0, n);
        }

        // CodeProject: Simple C# CSV escape function, modified.

        #region NotForSubstitutionByUsersOfThisClass

        private static readonly string openBraceEscape = "zqz[";
        /// <summary>
        /// Any occurrence of these sequences in the final text is turned back into a brace by
        /// unescapeBraces, including one that was already present in field text.
        /// </summary>
        private static readonly string closeBraceEscape = "zqz]";

        // This conveniently also escapes tabs and quotes, which don't need to be handled elsewhere

        private string escapeField(string field)
        {
            // Braces are swapped out before CSV or TSV escaping, so user text can neither fill a
            // placeholder nor trip the leftover-brace check.
            field = field.Replace("{", openBraceEscape).Replace("}", closeBraceEscape);

            return (delimiterChar == ',' ? Utilities.EscapeCsvField(field) : Utilities.EscapeTsvField(field));
        }

        // This is static as it also handles fields obtained from the work table, and that doesn't easily handle non-static members

        private static string unescapeBraces(string value)
        {
            // Applied to the whole substituted header or record as the last step, after the
            // leftover-brace check.
            return value.Replace(openBraceEscape, "{").Replace(closeBraceEscape, "}");
        }

        #endregion

        //
        // Comparers
        //

        private class MemberNoComparer : IComparer<FistsAwardQso>
        {
            /// <summary>
            /// Ascending member number; this is the ordering for every group without its own
            /// comparer.
            /// </summary>
            public int Compare(FistsAwardQso x, FistsAwardQso y)
            {
                return x.MemberNo.CompareTo(y.MemberNo);
            }
        }

        /// <summary>
        /// Ascending CcNo, used for the Platinum group.
        /// </summary>
        private class CcNoComparer : IComparer<FistsAwardQso>
        {
            public int Compare(FistsAwardQso x, FistsAwardQso y)
            {
                return x.CcNo.CompareTo(y.CcNo);
            }
        }

        private class StateComparer : IComparer<FistsAwardQso>
        {
            public int Compare(FistsAwardQso x, FistsAwardQso y)
            {
                // string.Compare here is culture-sensitive and orders a null state before any
                // non-null one.
                return string.Compare(x.State, y.State);
            }
        }

        /// <summary>
        /// Orders nightmare keys by digit, with 0 after 9, then by letter within the same digit.
        /// </summary>
        private class NightmareComparer : IComparer<FistsAwardQso>
        {
            public int Compare(FistsAwardQso x, FistsAwardQso y)
            {
                int result = 0;

                // Indexing [0] and [1] requires every key to have at least two characters, with
                // the digit first.
                string key1 = x.Callsign.NightmareKey;
                string key2 = y.Callsign.NightmareKey;

                char number1 = key1[0];
                char number2 = key2[0];
                char letter1 = key1[1];
                char letter2 = key2[1];

                if (number1 == number2)
                {
                    result = letter1.CompareTo(letter2);
                }
                else
                {
                    // '0' must sort after '9', so fudge it.

                    if (number1 == '0')
                    {
                        // ':' is the character right after '9', so "0A" sorts after "9Z".
                        number1 = ':';
                    }

                    if (number2 == '0')
                    {
                        number2 = ':';
                    }

                    result = number1.CompareTo(number2);
                }

                return result;
            }
        }

        private class PrefixComparer : IComparer<FistsAwardQso>
        {
            public int Compare(FistsAwardQso x, FistsAwardQso y)
            {
                // Compares the prefix digit followed by the prefix characters as one string.
                return string.Compare(x.Callsign.PrefixDigit.ToString() + x.Callsign.PrefixChars, y.Callsign.PrefixDigit.ToString() + y.Callsign.PrefixChars);
            }
        }

        private class QsoStartTimeComparer : IComparer<FistsAwardQso>
        {
            public int Compare(FistsAwardQso x, FistsAwardQso y)
            {
                // Earliest start time first, used for the five-day QRP group.
                return DateTime.Compare(x.StartTime, y.StartTime);
            }
        }
    }
}

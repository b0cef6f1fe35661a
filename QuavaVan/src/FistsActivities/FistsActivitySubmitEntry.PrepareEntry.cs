/*
 * Builds the text of an activity entry from the form's controls and the computed activity result
 * set, choosing the layout by activity type and, for the two EUCW activities, by whether the entry
 * format is Manager. PrepareEntryForSubmission appends everything into one StringBuilder: header
 * lines, one record per QSO and, for the template-driven FISTS activities, a footer per result.
 * The FISTS sprint group writes its QSO rows first, then builds its header from the totals and
 * inserts it at the front. The method reads shared fields of the partial class (activityType,
 * activity, activityResultSet, entryYear, WordSearchCrosswordAnswersControl) and calls
 * SaveUserDetailsSettings only after the text is built. EscapeSemicolons replaces semicolons in
 * values written into semicolon-separated EUCW rows.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Diagnostics;

namespace QuavaVan.FistsActivities
{
    /// <summary>
    /// Asks the user to submit an entry for a FISTS activity.
    /// </summary>
    public partial class FistsActivitySubmitEntry
    {
        #region private Methods

        /// <summary>
        /// Prepares the entry for submission. 
        /// </summary>
        /// <param name="entryFormat">The destination of the entry.</param>
        private string PrepareEntryForSubmission(EntryFormat entryFormat)
        {
            // The capacity of 10000 is only a starting size; the builder grows if a long QSO list
            // needs more room.
            StringBuilder submit = new StringBuilder(10000);
            // Each case appends its own layout to submit and breaks; an activity type with no case
            // reaches default and throws before any settings are saved.
            switch (activityType)
            {
                case ActivityType.EucwQrsWeek:
                    {
                        // The member number gets a '#' prefix only when it is non-empty and has no
                        // '#' anywhere: "1234" becomes "#1234", while "#1234", "12#3" and "" are
                        // left as typed.
                        string memberNoText = txtEucwQrsWeekMemberNo.Text.Trim();
                        if (memberNoText.Length > 0 && !memberNoText.Contains("#"))
                        {
                            memberNoText = "#" + memberNoText;
                        }

                        // Manager gives labelled "Label: value" lines followed by
                        // semicolon-separated QSO rows; any other format gives label,value rows
                        // padded with empty columns, followed by comma-separated QSO rows.
                        if (entryFormat == EntryFormat.Manager)
                        {
                            // Placeholder {4} is filled from the email box and sits on the
                            // "Address:" line, and {5} (the address box) gets an unlabelled line.
                            // Club and member number are blanked when the club combo shows
                            // euCwQrsWeekClubNone. The three vote combos are trimmed, joined by
                            // spaces, one pass of double-space collapsing is applied, then trimmed
                            // and upper-cased: "g3abc", "", "dl1xy" gives "g3abc  dl1xy", then
                            // "G3ABC DL1XY". Class and award preference use
                            // SelectedItem.ToString(), so both combos need a selection. The QSO
                            // count comes from FirstResult only.
                            submit.Append(
                                string.Format(
                                    "This is the EUCW QRS week {0} log of \r\n" +
                                    "Stn: {1}\r\n" +
                                    "Name: {2}\r\n" +
                                    "QTH: {3}\r\n" +
                                    "Address: {4}\r\n" +
                                    "{5}\r\n" +
                                    "Club: {6} {7}\r\n" +
                                    "Class: {8}\r\n" +
                                    "QSO number: {9} valid QSOs\r\n" +
                                    "My votes for Most Readable Morse Award: {10}\r\n" +
                                    "Award preference: {11}\r\n" +
                                    "Comments: {12}\r\n" +
                                    "\r\n" +
                                    "QSO List\r\n" +
                                    "\r\n",
                                    txtEucwQrsWeekYear.Text,
                                    txtEucwQrsWeekStation.Text.Trim(),
                                    txtEucwQrsWeekName.Text.Trim(),
                                    txtEucwQrsWeekQth.Text.Trim(),
                                    txtEucwQrsWeekEmail.Text.Trim(),
                                    txtEucwQrsWeekAddress.Text.Trim(),
                                    (cboEucwQrsWeekClub.Text == euCwQrsWeekClubNone) ? string.Empty : cboEucwQrsWeekClub.Text,
                                    (cboEucwQrsWeekClub.Text == euCwQrsWeekClubNone) ? string.Empty : memberNoText.ToString(Utilities.AdifNumberFormatInfo),
                                    cboEucwQrsWeekClass.SelectedItem.ToString(),
                                    activityResultSet.FirstResult.QsoList.Count.ToString(Utilities.AdifNumberFormatInfo),
                                    ((cboEucwQrsWeekMostReadableMorse1.Text.ToString().Trim() + " " + cboEucwQrsWeekMostReadableMorse2.Text.ToString().Trim() + " " + cboEucwQrsWeekMostReadableMorse3.Text.ToString().Trim()).Replace("  ", " ").Trim().ToUpper()),
                                    cboEucwQrsWeekAwardPreference.SelectedItem.ToString(),
                                    txtEucwQrsWeekComments.Text.ToString().Trim()
                                )
                            );
                            // Each row has nine fields, with date and time written without
                            // separators: 4 Sep 2023 18:05 becomes "20230904;1805". Every text
                            // field passes through EscapeSemicolons so that a ';' inside a value
                            // cannot add an extra field.
                            foreach (FistsAwardQso qso in activityResultSet.FirstResult.QsoList)
                            {
                                submit.Append(
                                string.Format(
                                "{0};{1};{2};{3};{4};{5};{6};{7};{8}\r\n",
                                qso.StartTime.ToString("yyyyMMdd"),
                                qso.StartTime.ToString("HHmm"),
                                EscapeSemicolons(qso.Callsign.ToString()),
                                EscapeSemicolons(qso.Band.ToUpper()),
                                EscapeSemicolons(qso.Mode),
                                EscapeSemicolons(qso.RstSent),
                                EscapeSemicolons(qso.RstRcvd),
                                EscapeSemicolons(qso.Name),
                                EscapeSemicolons(qso.Qth)
                                )
                            );
                            }

                        }
                        else
                        {
                            // Each text value goes through Utilities.EscapeCsvField so that commas
                            // or quotes in user input stay inside one cell. Every header row has
                            // nine cells, the same width as the QSO rows that follow. The count is
                            // a plain number and needs no escaping.
                            submit.Append(
                                string.Format(
                                "This is the EUCW QRS week {0} log of,,,,,,,,\r\n" +
                                "Stn,{1},,,,,,,\r\n" +
                                "Name,{2},,,,,,,\r\n" +
                                "QTH,{3},,,,,,,\r\n" +
                                "Address,{4},,,,,,,\r\n" +
                                ",{5},,,,,,,\r\n" +
                                "Club,{6} {7},,,,,,,\r\n" +
                                "Class,{8},,,,,,,\r\n" +
                                "QSO number,{9} valid QSOs,,,,,,,\r\n" +
                                "My votes for Most Readable Morse Award,{10},,,,,,,\r\n" +
                                "Award preference,{11},,,,,,,\r\n" +
                                "Comments,{12},,,,,,,\r\n" +
                                ",,,,,,,,\r\n" +
                                "QSO List,,,,,,,,\r\n" +
                                ",,,,,,,,\r\n",
                                Utilities.EscapeCsvField(txtEucwQrsWeekYear.Text),
                                Utilities.EscapeCsvField(txtEucwQrsWeekStation.Text.Trim()),
                                Utilities.EscapeCsvField(txtEucwQrsWeekName.Text.Trim()),
                                Utilities.EscapeCsvField(txtEucwQrsWeekQth.Text.Trim()),
                                Utilities.EscapeCsvField(txtEucwQrsWeekEmail.Text.Trim()),
                                Utilities.EscapeCsvField(txtEucwQrsWeekAddress.Text.Trim()),
                                Utilities.EscapeCsvField(cboEucwQrsWeekClub.Text),
                                Utilities.EscapeCsvField(memberNoText.ToString(Utilities.AdifNumberFormatInfo)),
                                Utilities.EscapeCsvField(cboEucwQrsWeekClass.SelectedItem.ToString()),
                                activityResultSet.FirstResult.QsoList.Count.ToString(Utilities.AdifNumberFormatInfo),
                                Utilities.EscapeCsvField((cboEucwQrsWeekMostReadableMorse1.Text.ToString().Trim() + " " + cboEucwQrsWeekMostReadableMorse2.Text.ToString().Trim() + " " + cboEucwQrsWeekMostReadableMorse3.Text.ToString().Trim()).Replace("  ", " ").Trim().ToUpper()),
                                Utilities.EscapeCsvField(cboEucwQrsWeekAwardPreference.SelectedItem.ToString()),
                                Utilities.EscapeCsvField(txtEucwQrsWeekComments.Text.ToString().Trim())
                                )
                            );
                            // Escaping '/' and ':' in the custom formats makes them literal, so
                            // the output is "2023/09/04,18:05" whatever the current culture's date
                            // and time separators are.
                            foreach (FistsAwardQso qso in activityResultSet.FirstResult.QsoList)
                            {
                                submit.Append(
                                string.Format(
                                "{0},{1},{2},{3},{4},{5},{6},{7},{8}\r\n",
                                qso.StartTime.ToString("yyyy\\/MM\\/dd"),
                                qso.StartTime.ToString("HH\\:mm"),
                                EscapeSemicolons(qso.Callsign.ToString()),
                                EscapeSemicolons(qso.Band.ToUpper()),
                                EscapeSemicolons(qso.Mode),
                                EscapeSemicolons(qso.RstSent),
                                EscapeSemicolons(qso.RstRcvd),
                                Utilities.EscapeCsvField(qso.Name),
                                Utilities.EscapeCsvField(qso.Qth)
                                )
                            );
                            }
                        }
                        break;
                    }

                // For Manager, a text block is wrapped by
                // Adif.EucwExportEucwSnakesAndLaddersHeader and each QSO is written by
                // Adif.ExportEucwSnakesAndLaddersRecord. Other formats give comma-separated rows.
                case ActivityType.EucwSnakesAndLadders:
                    {
                        if (entryFormat == EntryFormat.Manager)
                        {
                            // The contact total in this header is FirstResult.ScoringQsoCount. The
                            // comma-separated branch below counts the QSO list entries instead.
                            submit.Append(
                                Adif.EucwExportEucwSnakesAndLaddersHeader(
                                    string.Format(
                                        "Activity: {0}\r\n" +
                                        "Period: {1}\r\n" +
                                        "Call sign: {2}\r\n" +
                                        "Operator's name: {3}\r\n" +
                                        "Operator's email: {4}\r\n" +
                                        "Total number of contacts: {5}\r\n" +
                                        "Comments: {6}\r\n",
                                        activity.Title,
                                        txtEucwSnakesAndLaddersPeriod.Text.Trim(),
                                        txtEucwSnakesAndLaddersCallsigns.Text.Trim(),
                                        txtEucwSnakesAndLaddersName.Text.Trim(),
                                        txtEucwSnakesAndLaddersEmail.Text.Trim(),
                                        activityResultSet.FirstResult.ScoringQsoCount.ToString(Utilities.AdifNumberFormatInfo),
                                        txtEucwSnakesAndLaddersComments.Text.Trim()
                                        )
                                        )
                                        );
                            // The activity start month decides whether each record gets 0.0 or the
                            // QSO's own Freq as its frequency argument. The other arguments are
                            // the same in both loops.
                            if (EucwSnakesAndLaddersConverter.Is2014Activity(activityResultSet.StartMonth))
                            {
                                foreach (FistsAwardQso qso in activityResultSet.FirstResult.QsoList)
                                {
                                    submit.Append(
                                        Adif.ExportEucwSnakesAndLaddersRecord(
                                            qso.StartTime,
                                            qso.EndTime,
                                            qso.Band,
                                            0.0,
                                            qso.Callsign.ToString(),
                                            qso.RstSent,
                                            qso.RstRcvd,
                                            qso.Name,
                                            qso.Qth,
                                            qso.Gridsquare
                                            )
                                        );
                                }
                            }
                            else
                            {
                                foreach (FistsAwardQso qso in activityResultSet.FirstResult.QsoList)
                                {
                                    submit.Append(
                                        Adif.ExportEucwSnakesAndLaddersRecord(
                                            qso.StartTime,
                                            qso.EndTime,
                                            qso.Band,
                                            qso.Freq,
                                            qso.Callsign.ToString(),
                                            qso.RstSent,
                                            qso.RstRcvd,
                                            qso.Name,
                                            qso.Qth,
                                            qso.Gridsquare
                                            )
                                        );
                                }
                            }
                        }
                        else
                        {
                            // Each header row is label,value followed by empty cells. The activity
                            // title and all user text go through EscapeCsvField.
                            submit.Append(
                                string.Format(
                                    "Activity,{0},,,,,,,\r\n" +
                                    "Period,{1},,,,,,,\r\n" +
                                    "Call sign,{2},,,,,,,\r\n" +
                                    "Operator's name,{3},,,,,,,\r\n" +
                                    "Operator's email,{4},,,,,,,\r\n" +
                                    "Total number of contacts,{5},,,,,,,\r\n" +
                                    "Comments,{6},,,,,,,\r\n",
                                    Utilities.EscapeCsvField(activity.Title),
                                    Utilities.EscapeCsvField(txtEucwSnakesAndLaddersPeriod.Text.Trim()),
                                    Utilities.EscapeCsvField(txtEucwSnakesAndLaddersCallsigns.Text.Trim()),
                                    Utilities.EscapeCsvField(txtEucwSnakesAndLaddersName.Text.Trim()),
                                    Utilities.EscapeCsvField(txtEucwSnakesAndLaddersEmail.Text.Trim()),
                                    activityResultSet.FirstResult.QsoList.Count.ToString(Utilities.AdifNumberFormatInfo),
                                    Utilities.EscapeCsvField(txtEucwSnakesAndLaddersComments.Text.Trim())
                                    )
                                );

                            // Each row has ten columns: date, start time, end time, band, call,
                            // RST sent, RST received, name, QTH and grid square. The end time has
                            // no date of its own, so a QSO that crosses midnight shows only the
                            // later clock time.
                            foreach (FistsAwardQso qso in activityResultSet.FirstResult.QsoList)
                            {
                                submit.Append(
                                    string.Format(
                                        "{0},{1},{2},{3},{4},{5},{6},{7},{8},{9}\r\n",
                                        qso.StartTime.ToString("yyyy\\/MM\\/dd"),
                                        qso.StartTime.ToString("HH\\:mm"),
                                        qso.EndTime.ToString("HH\\:mm"),
                                        Utilities.EscapeCsvField(qso.Band),
                                        Utilities.EscapeCsvField(qso.Callsign.ToString()),
                                        Utilities.EscapeCsvField(qso.RstSent),
                                        Utilities.EscapeCsvField(qso.RstRcvd),
                                        Utilities.EscapeCsvField(qso.Name),
                                        Utilities.EscapeCsvField(qso.Qth),
                                        Utilities.EscapeCsvField(qso.Gridsquare)
                                        )
                                    );
                            }
                        }
                        break;
                    }

                // These activity types share one template-driven path: activity.HeaderFormat,
                // RecordFormat and FooterFormat are composite format strings filled by position.
                // Any placeholder a template uses must be one of the positions supplied below, and
                // literal braces in a template must be doubled.
                case ActivityType.FistsExchangeYourAgeWeek:
                case ActivityType.FistsFifthSundays:
                case ActivityType.FistsInternationalDays:
                case ActivityType.FistsLadder:
                case ActivityType.FistsStraightKeyWeek:
                case ActivityType.FistsWinterWarmer:
                case ActivityType.FistsBigBen:
                case ActivityType.FistsTwoMetre:
                case ActivityType.FistsDotDotDash:
                case ActivityType.FistsWinYearbook:
                case ActivityType.FistsWinRogerSoFar:
                case ActivityType.FistsTopGun:
                case ActivityType.FistsEuropeanTour:
                case ActivityType.FistsG0aydMemorial:
                case ActivityType.FistsCallThatAnAerial:
                case ActivityType.FistsBonfireNightValves:
                case ActivityType.FistsBugKeyWeek:
                case ActivityType.FistsThreeHourSprint:
                case ActivityType.FistsWordSearchCrossword:
                case ActivityType.FistsMechanicalKey24HourSprints:
                case ActivityType.FistsStraightKey24HourSprints:
                case ActivityType.FistsBugKey24HourSprints:
                case ActivityType.FistsMechanicalKeyDays:
                case ActivityType.FistsAccuracyChallenge:
                case ActivityType.FistsListenForLearners:
                case ActivityType.FistsWordSearch:
                case ActivityType.FistsWinterSports:
                case ActivityType.FistsAnniversary:
                case ActivityType.FistsChadburnCup:
                case ActivityType.FistsRoyalPlatinumJubilee:
                case ActivityType.FistsCumulatives:
                case ActivityType.FistsDunkirkMemorial:
                case ActivityType.FistsWhat3Words:
                    {
                        // recordIndex picks which '&'-separated header template goes with each
                        // result and is advanced at the end of each pass. HeaderFormat therefore
                        // needs at least as many '&' pieces as Results has entries, or the index
                        // runs past the array.
                        int recordIndex = 0;
                        // Line endings are normalised in two steps so that CRLF and lone LF both
                        // end up as CRLF without doubling: "a\r\nb\nc" becomes "a\nb\nc" and then
                        // "a\r\nb\r\nc". The normalised text is then cut at each '&' into
                        // per-result header templates.
                        string[] headerFormat = activity.HeaderFormat.Replace("\r\n", "\n").Replace("\n", "\r\n").Split('&');
                        foreach (FistsActivityResult activityResult in activityResultSet.Results)
                        {
                            List<FistsAwardQso> qsoList = activityResult.QsoList;
                            // Only the first space-separated token of the callsign box is looked
                            // up, so "M0XYZ G4ABC" gives "M0XYZ". The box must contain at least
                            // one non-space character, because an empty split result has no
                            // element 0.
                            string callsign = txtFistsCallsign.Text.Trim().Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)[0];
                            // The member number goes into header placeholder {5} only when it is
                            // positive; otherwise that placeholder is empty.
                            int memberNo = Callsign.GetCallsign(callsign).FistsMemberNo;
                            // These totals are reset for every result, so each result's footer
                            // shows only its own QSOs.
                            int pointsExcludingYearOfBirth = 0;
                            int pointsYearOfBirth = 0;
                            int maxDistance = 0;
                            int uniqueCallsignCount = 0;
                            string category = string.Empty;
                            // The comment is trimmed and its CRLFs turned into LF only when it is
                            // formatted, after any activity-specific text has been added below.
                            string comment = txtFistsComments.Text;
                            // Only the activities listed here fill extra header values; all other
                            // activities keep the zero and empty defaults set above.
                            switch (activityType)
                            {
                                case ActivityType.FistsStraightKeyWeek:
                                case ActivityType.FistsBugKeyWeek:
                                case ActivityType.FistsMechanicalKeyDays:
                                    {
                                        // The unique-callsign count is read from the whole result
                                        // set, not from the current result, so every result's
                                        // header and footer show the same value.
                                        uniqueCallsignCount = activityResultSet.GetDetail<int>(KeyTypeConverter.Details.UniqueCallsignCount, 0);
                                        break;
                                    }
                                case ActivityType.FistsTopGun:
                                    {
                                        category = activityResultSet.GetDetail<string>(TopGunConverter.Details.Category, string.Empty);
                                        break;
                                    }
                                case ActivityType.FistsG0aydMemorial:
                                    {
                                        category = activityResultSet.GetDetail<string>(G0aydMemorialConverter.Details.Category, string.Empty);
                                        break;
                                    }
                                case ActivityType.FistsCallThatAnAerial:
                                    {
                                        // The antenna text is added after a blank line: "Good fun"
                                        // with "dipole" gives "Good fun\r\n\r\nANTENNAS: dipole",
                                        // which becomes "Good fun\n\nANTENNAS: dipole" when
                                        // formatted.
                                        comment += "\r\n\r\nANTENNAS: " + txtFistsExtra.Text;
                                        break;
                                    }
                                // These two types are listed with an empty body and keep the
                                // defaults like any unlisted type.
                                case ActivityType.FistsEuropeanTour:
                                case ActivityType.FistsBonfireNightValves:
                                    break;
                            }

                            // Header positions: {0} the title plus subtitle, trimmed so an empty
                            // subtitle leaves no trailing space; {1} the full callsign box; {2}
                            // name; {3} email; {4} comment; {5} member number; {6} source details;
                            // {7} unique callsign count; {8} category; {9} start date as
                            // yyyy-MM-dd, or empty when it is DateTime.MinValue. A template may
                            // use any subset of these positions.
                            submit.Append(
                                            string.Format(
                                                    headerFormat[recordIndex],
                                                    Utilities.EscapeCsvField((activityResultSet.Title + " " + activityResult.SubTitle).Trim()),
                                                    Utilities.EscapeCsvField(txtFistsCallsign.Text.Trim()),
                                                    Utilities.EscapeCsvField(txtFistsName.Text.Trim()),
                                                    Utilities.EscapeCsvField(txtFistsEmail.Text.Trim()),
                                                    Utilities.EscapeCsvField(comment.Trim().Replace("\r\n", "\n")),
                                                    (memberNo > 0) ? memberNo.ToString(Utilities.AdifNumberFormatInfo) : string.Empty,
                                                    Utilities.EscapeCsvField(activityResultSet.SourceDetails.ToString()),
                                                    uniqueCallsignCount.ToString(Utilities.AdifNumberFormatInfo),
                                                    Utilities.EscapeCsvField(category.Trim()),
                                                    (activityResultSet.StartDate != DateTime.MinValue) ? activityResultSet.StartDate.ToString("yyyy\\-MM\\-dd") : string.Empty
                                                )
                                            );

                            // For the crossword activity with its answers control present, records
                            // come from the control's claimed QSOs, and only those marked Used are
                            // written. RecordFormat is not applied and the points, age and
                            // distance totals stay zero.
                            if (activityType == ActivityType.FistsWordSearchCrossword && WordSearchCrosswordAnswersControl != null)
                            {
                                foreach (WordSearchCrosswordAnswers.Qso qso in WordSearchCrosswordAnswersControl.ClaimedQsoList())
                                {
                                    if (qso.Used)
                                    {
                                        // The fixed layout is date, CSV-escaped callsign, band,
                                        // start time, the literals CW and 1, then "WSC " followed
                                        // by the chosen entry.
                                        submit.AppendFormat(
                                                    "{0},{1},{2},{3},CW,1,WSC {4}\r\n",
                                                    qso.StartTime.ToString("yyyy\\/MM\\/dd"),
                                                    Utilities.EscapeCsvField(qso.Callsign.ToString()),
                                                    qso.Band,
                                                    qso.StartTime.ToString("HH\\:mm"),
                                                    qso.Chosen
                                                    );
                                    }
                                }
                            }
                            else
                            {
                                // Each QSO is formatted with RecordFormat, using the same CRLF
                                // normalisation as the header. The QSO also adds to the result
                                // totals used by the footer.
                                foreach (FistsAwardQso qso in qsoList)
                                {
                                    // Positions: {0} date, {1} call, {2} name, {3} QTH, {4}
                                    // frequency with three to six decimals (14.06 gives "14.060",
                                    // 7.0255 gives "7.0255"), {5} RST received, {6} start time,
                                    // {7} member number, {8} points, {9} explanation, {10} age,
                                    // {11}/{12} own/other grid, {13} distance, {14} temperature,
                                    // {15} RX power, {16} RST sent, {17}-{20} and {22} fixed
                                    // literals, {21} end time, {23} comment, {24} TX power, {25}
                                    // country, {26} DXCC, {27} distance again, {28}-{30} station,
                                    // owner and operator calls.
                                    submit.Append(
                                        string.Format(
                                                activity.RecordFormat.Replace("\r\n", "\n").Replace("\n", "\r\n"),
                                                qso.StartTime.ToString("yyyy\\/MM\\/dd"),
                                                Utilities.EscapeCsvField(qso.Callsign.ToString()),
                                                Utilities.EscapeCsvField(qso.Name),
                                                Utilities.EscapeCsvField(qso.Qth),
                                                qso.Freq.ToString("0.000###", Utilities.AdifNumberFormatInfo),
                                                Utilities.EscapeCsvField(qso.RstRcvd),
                                                qso.StartTime.ToString("HH\\:mm"),
                                                (qso.MemberNo > 0) ? qso.MemberNo.ToString(Utilities.AdifNumberFormatInfo) : string.Empty,
                                                qso.Points.ToString(Utilities.AdifNumberFormatInfo),
                                                Utilities.EscapeCsvField(qso.Explain),
                                                qso.Age.ToString(Utilities.AdifNumberFormatInfo),
                                                Utilities.EscapeCsvField(qso.MyGridsquare),
                                                Utilities.EscapeCsvField(qso.Gridsquare),
                                                (qso.Distance >= 0) ? qso.Distance.ToString(Utilities.AdifNumberFormatInfo) : "0",
                                                (qso.Temperature != -273.15 && qso.Temperature != double.MinValue) ? qso.Temperature.ToString(Utilities.AdifNumberFormatInfo) : "No-temp",
                                                (qso.RxPower != -1 && qso.RxPower != 0) ? qso.RxPower.ToString(Utilities.AdifNumberFormatInfo) : "No-power",
                                                Utilities.EscapeCsvField(qso.RstSent),
                                                "CW",
                                                "QRS",
                                                "MKD",
                                                "SKW",
                                                qso.EndTime.ToString("HH\\:mm"),
                                                "LFL",
                                                Utilities.EscapeCsvField(qso.Comment),
                                                (qso.TxPower != -1 && qso.TxPower != 0) ? qso.TxPower.ToString(Utilities.AdifNumberFormatInfo) : string.Empty,
                                                Utilities.EscapeCsvField(qso.Country),
                                                (qso.Dxcc >= 0) ? qso.Dxcc.ToString(Utilities.AdifNumberFormatInfo) : string.Empty,
                                                (qso.Distance >= 0) ? qso.Distance.ToString(Utilities.AdifNumberFormatInfo) : "-1",
                                                Utilities.EscapeCsvField(qso.StationCallsign),
                                                Utilities.EscapeCsvField(qso.OwnerCallsign),
                                                Utilities.EscapeCsvField(qso.OperatorCallsign)
                                            )
                                        );
                                    // Example: QSOs worth 2, 3 and 1 points with ages 45, 0 and 60
                                    // give 6 points and an age total of 105. A non-positive age
                                    // adds nothing. maxDistance starts at 0, so a negative
                                    // distance never replaces it.
                                    pointsExcludingYearOfBirth += qso.Points;
                                    pointsYearOfBirth += (qso.Age > 0) ? qso.Age : 0;
                                    if (qso.Distance > maxDistance)
                                    {
                                        maxDistance = qso.Distance;
                                    }
                                }
                            }

                            // The footer values below keep these zero or empty defaults unless the
                            // activity-specific branch that follows fills them.
                            int bonusPoints = 0;
                            string bonusQsos = string.Empty;
                            int openNumberOfLetters = 0;
                            // Word search reads its final QSO times with DateTime.MinValue as the
                            // default, while every other activity prints this Year1900 value in
                            // footer {8} and {10}. Those footer formats escape '/' and ':', so the
                            // separators stay fixed under any culture.
                            DateTime openFinalQsoStartTime = Utilities.Year1900;
                            // The QRP start time starts from the same Year1900 default as the open
                            // one.
                            int qrpNumberOfLetters = 0;
                            DateTime qrpFinalQsoStartTime = Utilities.Year1900;
                            int skiJumpQrpPoints = 0;
                            int skiJumpOpenPoints = 0;
                            int alpineSkiingQrpPoints = 0;
                            int alpineSkiingOpenPoints = 0;
                            int crossCountrySkiingQrpPoints = 0;
                            int crossCountrySkiingOpenPoints = 0;
                            int bobsleighQrpPoints = 0;
                            int bobsleighOpenPoints = 0;
                            int speedSkatingQrpPoints = 0;
                            int speedSkatingOpenPoints = 0;
                            // This stays null unless the entry is a 2019-or-later two-metre one;
                            // while it is null, every session value in the footer is written as
                            // "0".
                            TwoMetreConverter.TwoMetreConverterDetails2019 twoMetreDetails2019 = null;

                            // At most one branch runs, so each activity fills only its own footer
                            // values.
                            if (activityType == ActivityType.FistsAccuracyChallenge)
                            {
                                bonusPoints = activityResultSet.GetDetail<int>(AccuracyChallengeConverter.Details.BonusPoints, 0);
                                bonusQsos = activityResultSet.GetDetail<string>(AccuracyChallengeConverter.Details.BonusQsos, string.Empty);
                            }
                            else if (activityType == ActivityType.FistsWordSearch)
                            {
                                openNumberOfLetters = activityResultSet.GetDetail<int>(WordSearchConverter.Details.OpenNumberOfLetters, 0);
                                // A missing time detail falls back to DateTime.MinValue here,
                                // replacing the Year1900 default, and that value is what the
                                // footer then prints.
                                openFinalQsoStartTime = activityResultSet.GetDetail<DateTime>(WordSearchConverter.Details.OpenFinalQsoStartTime, DateTime.MinValue);
                                qrpNumberOfLetters = activityResultSet.GetDetail<int>(WordSearchConverter.Details.QrpNumberOfLetters, 0);
                                qrpFinalQsoStartTime = activityResultSet.GetDetail<DateTime>(WordSearchConverter.Details.QrpFinalQsoStartTime, DateTime.MinValue);
                            }
                            else if (activityType == ActivityType.FistsWinterSports)
                            {
                                // The non-generic GetDetail result is unboxed straight to int, so
                                // each winter-sports detail must be present and stored as a boxed
                                // int, or the cast throws.
                                skiJumpQrpPoints = (int)activityResultSet.GetDetail(WinterSportsConverter.Details.SkiJumpQrpPoints);
                                skiJumpOpenPoints = (int)activityResultSet.GetDetail(WinterSportsConverter.Details.SkiJumpOpenPoints);
                                alpineSkiingQrpPoints = (int)activityResultSet.GetDetail(WinterSportsConverter.Details.AlpineSkiingQrpPoints);
                                alpineSkiingOpenPoints = (int)activityResultSet.GetDetail(WinterSportsConverter.Details.AlpineSkiingOpenPoints);
                                crossCountrySkiingQrpPoints = (int)activityResultSet.GetDetail(WinterSportsConverter.Details.CrossCountrySkiingQrpPoints);
                                crossCountrySkiingOpenPoints = (int)activityResultSet.GetDetail(WinterSportsConverter.Details.CrossCountrySkiingOpenPoints);
                                bobsleighQrpPoints = (int)activityResultSet.GetDetail(WinterSportsConverter.Details.BobsleighQrpPoints);
                                bobsleighOpenPoints = (int)activityResultSet.GetDetail(WinterSportsConverter.Details.BobsleighOpenPoints);
                                speedSkatingQrpPoints = (int)activityResultSet.GetDetail(WinterSportsConverter.Details.SpeedSkatingQrpPoints);
                                speedSkatingOpenPoints = (int)activityResultSet.GetDetail(WinterSportsConverter.Details.SpeedSkatingOpenPoints);
                            }
                            else if (entryYear >= 2019 && activityType == ActivityType.FistsTwoMetre)
                            {
                                // The result set's Details object is cast directly, so for these
                                // entries it must be a TwoMetreConverterDetails2019, or the cast
                                // throws InvalidCastException.
                                twoMetreDetails2019 = (TwoMetreConverter.TwoMetreConverterDetails2019)activityResultSet.Details;
                            }

                            // Footer positions: {0} QSO count, {1} points, {2} age total, {3}
                            // their sum (6 + 105 gives 117), {4} largest distance, {5}/{6} bonus
                            // points and QSOs, {7}-{10} word-search letters and times, {11}-{20}
                            // winter-sports QRP/open pairs, {21}-{33} two-metre session figures
                            // and total, {34} unique callsigns, {35}/{36} crossword word count and
                            // last QSO time. {0} counts the result's own QSO list, not the
                            // crossword control's claimed QSOs.
                            submit.Append(
                                        string.Format(
                                                activity.FooterFormat.Replace("\r\n", "\n").Replace("\n", "\r\n"),
                                                qsoList.Count.ToString(Utilities.AdifNumberFormatInfo),
                                                pointsExcludingYearOfBirth.ToString(Utilities.AdifNumberFormatInfo),
                                                pointsYearOfBirth.ToString(Utilities.AdifNumberFormatInfo),
                                                (pointsExcludingYearOfBirth + pointsYearOfBirth).ToString(Utilities.AdifNumberFormatInfo),
                                                maxDistance.ToString(Utilities.AdifNumberFormatInfo),
                                                bonusPoints.ToString(Utilities.AdifNumberFormatInfo),
                                                bonusQsos,
                                                openNumberOfLetters.ToString(Utilities.AdifNumberFormatInfo),
                                                openFinalQsoStartTime.ToString("yyyy\\/MM\\/dd HH\\:mm\\:ss"),
                                                qrpNumberOfLetters.ToString(Utilities.AdifNumberFormatInfo),
                                                qrpFinalQsoStartTime.ToString("yyyy\\/MM\\/dd HH\\:mm\\:ss"),
                                                skiJumpQrpPoints.ToString(Utilities.AdifNumberFormatInfo),
                                                skiJumpOpenPoints.ToString(Utilities.AdifNumberFormatInfo),
                                                alpineSkiingQrpPoints.ToString(Utilities.AdifNumberFormatInfo),
                                                alpineSkiingOpenPoints.ToString(Utilities.AdifNumberFormatInfo),
                                                crossCountrySkiingQrpPoints.ToString(Utilities.AdifNumberFormatInfo),
                                                crossCountrySkiingOpenPoints.ToString(Utilities.AdifNumberFormatInfo),
                                                bobsleighQrpPoints.ToString(Utilities.AdifNumberFormatInfo),
                                                bobsleighOpenPoints.ToString(Utilities.AdifNumberFormatInfo),
                                                speedSkatingQrpPoints.ToString(Utilities.AdifNumberFormatInfo),
                                                speedSkatingOpenPoints.ToString(Utilities.AdifNumberFormatInfo),
                                                twoMetreDetails2019 == null ? "0" : twoMetreDetails2019.Session1Qsos.ToString(Utilities.AdifNumberFormatInfo),
                                                twoMetreDetails2019 == null ? "0" : twoMetreDetails2019.Session1Points.ToString(Utilities.AdifNumberFormatInfo),
                                                twoMetreDetails2019 == null ? "0" : twoMetreDetails2019.Session1Countries.ToString(Utilities.AdifNumberFormatInfo),
                                                twoMetreDetails2019 == null ? "0" : twoMetreDetails2019.Session1TotalPoints.ToString(Utilities.AdifNumberFormatInfo),
                                                twoMetreDetails2019 == null ? "0" : twoMetreDetails2019.Session2Qsos.ToString(Utilities.AdifNumberFormatInfo),
                                                twoMetreDetails2019 == null ? "0" : twoMetreDetails2019.Session2Points.ToString(Utilities.AdifNumberFormatInfo),
                                                twoMetreDetails2019 == null ? "0" : twoMetreDetails2019.Session2Countries.ToString(Utilities.AdifNumberFormatInfo),
                                                twoMetreDetails2019 == null ? "0" : twoMetreDetails2019.Session2TotalPoints.ToString(Utilities.AdifNumberFormatInfo),
                                                twoMetreDetails2019 == null ? "0" : twoMetreDetails2019.Session3Qsos.ToString(Utilities.AdifNumberFormatInfo),
                                                twoMetreDetails2019 == null ? "0" : twoMetreDetails2019.Session3Points.ToString(Utilities.AdifNumberFormatInfo),
                                                twoMetreDetails2019 == null ? "0" : twoMetreDetails2019.Session3Countries.ToString(Utilities.AdifNumberFormatInfo),
                                                twoMetreDetails2019 == null ? "0" : twoMetreDetails2019.Session3TotalPoints.ToString(Utilities.AdifNumberFormatInfo),
                                                twoMetreDetails2019 == null ? "0" : twoMetreDetails2019.TotalPoints.ToString(Utilities.AdifNumberFormatInfo),
                                                uniqueCallsignCount.ToString(Utilities.AdifNumberFormatInfo),
                                                (WordSearchCrosswordAnswersControl != null) ? WordSearchCrosswordAnswersControl.CompleteWordsCount.ToString(Utilities.AdifNumberFormatInfo) : string.Empty,
                                                (WordSearchCrosswordAnswersControl != null) ? WordSearchCrosswordAnswersControl.LastQsoStartTime.ToString("yyyy\\-MM\\-dd HH\\:mm\\:ss") : string.Empty
                                            )
                                        );

                            // Crossword answers follow the footer as one row each, written in the
                            // sorted key order of the control's list. Only the values are written,
                            // each after five empty cells.
                            if (activityType == ActivityType.FistsWordSearchCrossword && WordSearchCrosswordAnswersControl != null)
                            {
                                SortedList<string, string> wordList = WordSearchCrosswordAnswersControl.WordsToList();
                                foreach (string wordKey in wordList.Keys)
                                {
                                    submit.Append(
                                                "Crossword answer,,,,," + wordList[wordKey] + "\r\n"
                                              );
                                }
                            }

                            // Advancing the index here, after the footer, makes the next result
                            // use the next '&' piece of HeaderFormat.
                            recordIndex++;
                        }
                        break;
                    }
                // The sprint group writes tab-separated text. The column row and QSO rows are
                // appended first, because the totals in the header are only known after the loop.
                case ActivityType.FistsSprint:
                case ActivityType.FistsSprintQrs:
                case ActivityType.FistsG3zqsStraightKey:
                    {
                        // claimedPoints sums QSO points, fistsQsoCount counts QSOs with a positive
                        // member number, and multiplierCount counts QSOs whose Explain text is
                        // "yes".
                        int claimedPoints = 0;
                        int fistsQsoCount = 0;
                        int multiplierCount = 0;
                        submit.Append("Date\tCall Worked\tBand\tRST Received\tName\tFISTS Number\tS/P/C\tMultiplier Number\tPoints\r\n");
                        foreach (FistsAwardQso qso in activityResultSet.FirstResult.QsoList)
                        {
                            FistsAwardQso.FistsAmContestDetails details = qso.AmContestDetails;
                            string fistsNumberOrEmpty;
                            string spcOrRxPwr;
                            string fistsNumberOrRxPwr;

                            claimedPoints += qso.Points;
                            // A positive member number counts as a FISTS QSO and fills the shared
                            // column with that number; otherwise the column shows the received
                            // power with a "W" suffix, so 5 gives "5W".
                            if (details.FistsMemberNo > 0)
                            {
                                fistsQsoCount++;
                                fistsNumberOrEmpty = details.FistsMemberNo.ToString();
                                spcOrRxPwr = string.Empty;
                                fistsNumberOrRxPwr = fistsNumberOrEmpty;
                            }
                            else
                            {
                                fistsNumberOrEmpty = string.Empty;
                                spcOrRxPwr = details.RxPwr.ToString() + "W";
                                fistsNumberOrRxPwr = spcOrRxPwr;
                            }
                            // The comparison ignores case, so "Yes" and "YES" also count. Each row
                            // shows the running multiplier count: Explain values yes, no, yes give
                            // 1, 1, 2.
                            if (qso.Explain.ToLower() == "yes")
                            {
                                multiplierCount++;
                            }
                            submit.Append(
                                    qso.StartTime.ToString("yyyy\\/MM\\/dd") + "\t" +
                                    qso.Callsign.ToString() + "\t" +
                                    qso.Band + "\t" +
                                    Utilities.EscapeTsvField(qso.RstRcvd) + "\t" +
                                    Utilities.EscapeTsvField(qso.Name) + "\t" +
                                    fistsNumberOrRxPwr + "\t" +
                                    Utilities.EscapeTsvField(details.StateProvinceCountry) + "\t" +
                                    multiplierCount.ToString() + "\t" +
                                    qso.Points.ToString() + "\r\n"
                                    );
                        }
                        // Non-FISTS QSOs are the rest of the first result's list, so the two
                        // totals always add up to the QSO count.
                        int otherQsoCount = activityResultSet.FirstResult.QsoList.Count - fistsQsoCount;
                        // The claimed score multiplies the summed points by the number of
                        // multipliers: 40 points with 5 multipliers gives 200, and no multipliers
                        // gives 0.
                        int multipliedPoints = claimedPoints * multiplierCount;
                        StringBuilder headerPart1 = new StringBuilder(10000);
                        StringBuilder headerPart2 = new StringBuilder(1000);
                        StringBuilder headerPart3 = new StringBuilder(1000);
                        // Only the first result's subtitle is used for the event name, matching
                        // the QSO rows, which also come from the first result.
                        FistsActivityResult activityResult = activityResultSet.Results[0];

                        // Splitting on both '\r' and '\n' with empty entries removed drops blank
                        // lines, and the remaining lines are numbered Address_1, Address_2 and so
                        // on. An empty box still gives one empty Address_1 row.
                        string[] addressArray = txtFistsAmAddress.Text.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                        if (addressArray.Length == 0)
                        {
                            addressArray = new string[] { string.Empty };
                        }
                        for (int index = 0; index < addressArray.Length; index++)
                        {
                            headerPart2.Append(string.Format("Address_{0}\t{1}\r\n", (index + 1).ToString(), Utilities.EscapeTsvField(addressArray[index].ToString())));
                        }

                        // Comments are split and numbered the same way, so an empty box still
                        // gives a single empty Comments_1 row.
                        string[] commentsArray = txtFistsAmComments.Text.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                        if (commentsArray.Length == 0)
                        {
                            commentsArray = new string[] { string.Empty };
                        }
                        for (int index = 0; index < commentsArray.Length; index++)
                        {
                            headerPart3.Append(string.Format("Comments_{0}\t{1}\r\n", (index + 1).ToString(), Utilities.EscapeTsvField(commentsArray[index].ToString())));
                        }
                        // The label/value rows go in a fixed order: the address rows sit after the
                        // FISTS number and the comment rows after the score. The header ends with
                        // a blank line and a "QSOs" line, so it leads into the column row. Entry
                        // Class casts SelectedItem to FistsAmClass, so the class combo must have a
                        // selection.
                        headerPart1
                            .Append("Call used for this event\t").Append(Utilities.EscapeTsvField(txtFistsAmCallUsedForThisEvent.Text.Trim())).Append("\r\n")
                            .Append("Operators Call\t").Append(Utilities.EscapeTsvField(txtFistsAmOperatorsCall.Text.Trim())).Append("\r\n")
                            .Append("Operators Name\t").Append(Utilities.EscapeTsvField(txtFistsAmOperatorsName.Text.Trim())).Append("\r\n")
                            .Append("FISTS Number\t").Append(txtFistsAmFistsNumber.Text.ToString()).Append("\r\n")
                            .Append(headerPart2.ToString())
                            .Append("E-mail\t").Append(Utilities.EscapeTsvField(txtFistsAmEmail.Text.Trim())).Append("\r\n")
                            .Append("Event Name\t").Append(Utilities.EscapeTsvField((activityResultSet.Title + " " + activityResult.SubTitle).Trim())).Append("\r\n")
                            .Append("Type of Key Used\t").Append(Utilities.EscapeTsvField(txtFistsAmTypeOfKeyUsed.Text.Trim())).Append("\r\n")
                            .Append("Entry Class\t").Append(((FistsAmClass)cboFistsAmClass.SelectedItem).HeaderClass).Append("\r\n")
                            .Append("Club Name\t").Append(Utilities.EscapeTsvField(txtFistsAmClubName.Text.Trim())).Append("\r\n")
                            .Append("Total FISTS Member QSO's\t").Append(fistsQsoCount.ToString()).Append("\r\n")
                            .Append("Total Non-FISTS QSO's\t").Append(otherQsoCount.ToString()).Append("\r\n")
                            .Append("Total Multipliers\t").Append(multiplierCount.ToString()).Append("\r\n")
                            .Append("Claimed Score\t").Append(multipliedPoints.ToString()).Append("\r\n")
                            .Append(headerPart3.ToString())
                            .Append("Program\t").Append(Utilities.ShortProductNameVersion).Append("\r\n")
                            .Append("\r\n")
                            .Append("QSOs\r\n");
                        // Inserting at index 0 places the finished header before the column row
                        // and QSO rows already in submit.
                        submit.Insert(0, headerPart1.ToString());
                        break;
                    }

                default:
                    {
                        // The message gives the enum's integer value, so a type that has no case
                        // can be identified even if it has no name.
                        throw new ApplicationException("Unexpected activityType: " + ((int)activityType).ToString());
                    }
            }

            // This runs only after one of the cases has built the text; a throw anywhere above
            // skips it.
            SaveUserDetailsSettings();

            return submit.ToString();
        }
        #endregion private Methods

        #region private functions

        /// <summary>
        /// Escape semicolons in text destined for an EUCW QRS export
        /// </summary>
        private static string EscapeSemicolons(string value)
        {
            // A semicolon becomes a colon, so "Bath; UK" is written as "Bath: UK" and cannot split
            // a row into an extra field.
            return value.Replace(";", ":");
        }

        #endregion
    }
}

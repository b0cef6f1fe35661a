/*
 * Builds one list view row for a FISTS Award contact: the row text is the contact's start date,
 * and each further cell is one field of the contact formatted for display. The column choice comes
 * either as a flag set or as an ordered list, and whichever constructor is used stores it. Both
 * constructors then call Refresh, which rebuilds every cell from the wrapped contact. The list
 * form adds cells in list order, while the flag form adds them in one fixed sequence however the
 * flags were combined. Refresh can be called again later to redraw the row from the current
 * contact data and UTC setting.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace QuavaVan
{
    /// <summary>
    /// A list view item wrapper for a FISTS Award qso.
    /// </summary>
    class FistsAwardQsosListViewItem : ListViewItem
    {
        /// <summary>
        /// A Duration cell shows a time only for spans strictly between zero and this limit; see the
        /// Duration case in Refresh.
        /// </summary>
        private static readonly TimeSpan TwelveHours = new TimeSpan(12, 0, 0);
        /// <summary>
        /// The wrapped contact. Refresh reads its fields afresh on every call, so the row shows
        /// whatever the contact holds at that moment.
        /// </summary>
        private FistsAwardQso qso;
        /// <summary>
        /// Column flags, used only when items2 is null; each set flag adds one cell. For example,
        /// Start | Callsign gives two cells, the start time and then the callsign.
        /// </summary>
        private FistsAwardQsosListColumnId items;

#pragma warning disable 414
        /// <summary>
        /// Ordered column list. When it is non-null, Refresh uses it instead of the flags, so its
        /// order sets the cell order and a repeated id adds its cell twice.
        /// </summary>
        List<FistsAwardQsosListColumnId> items2 = null;
#pragma warning restore 414

        /// <summary>
        /// Gives code that holds the row a way back to the contact it displays.
        /// </summary>
        public FistsAwardQso Qso
        {
            get
            {
                return qso;
            }
        }

        /// <summary>
        /// Class constructor.  Wraps a ListViewItem wrapper around a qso.
        /// </summary>
        /// <param name="qso">The qso to wrap in a ListViewItem</param>
        /// <param name="items">The list of columns we are displaying.</param>
        public FistsAwardQsosListViewItem(FistsAwardQso qso, FistsAwardQsosListColumnId items)
        {
            this.qso = qso;
            this.items = items;

            // Filling the cells here means the item is ready to add to a list view as soon as it
            // is built.
            Refresh();
        }

        /// <summary>
        /// Stores an ordered column list instead of flags. If the list passed is null, Refresh
        /// falls back to the flags, which are left at zero, so only the date text is produced.
        /// </summary>
        public FistsAwardQsosListViewItem(FistsAwardQso qso, List<FistsAwardQsosListColumnId> items)
        {
            this.qso = qso;
            this.items2 = items;

            Refresh();
        }

        /// <summary>
        /// Rebuilds the row text and all cells from the wrapped contact. Call it again after the
        /// contact or the UTC display setting changes so that the row shows the new values.
        /// </summary>
        public void Refresh()
        {
            // Read once so that the date text follows a single setting for the whole refresh.
            bool displayUtc = Utilities.DisplayUtc;

            // Clearing first lets Refresh run repeatedly without appending a second set of cells
            // after the old ones.
            SubItems.Clear();

            // The row text is the start date, taken either as stored or after conversion to local
            // time. Near midnight the two differ: 23:30 UTC viewed at UTC+2 becomes 01:30, so the
            // next day's date appears.
            Text = (displayUtc ? qso.StartTime.Date.ToShortDateString() : qso.StartTime.ToLocalTime().Date.ToShortDateString());
            
            List<string> subitems = new List<string>(16);

            // The list form is used whenever it was supplied. Each id handled below adds one cell,
            // so the cells line up with the list view's columns only if the list follows their
            // order. An id without a case here adds nothing and shifts later cells left.
            if (items2 != null)
            {
                foreach (FistsAwardQsosListColumnId ci in items2)
                {
                    switch (ci)
                    {
                        case FistsAwardQsosListColumnId.Start:
                            SubItems.Add(Utilities.ToQsoListTimeString(qso.StartTime));
                            break;

                        case FistsAwardQsosListColumnId.End:
                            SubItems.Add(Utilities.ToQsoListTimeString(qso.EndTime));
                            break;

                        case FistsAwardQsosListColumnId.Callsign:
                            SubItems.Add(qso.Callsign.ToString());
                            break;

                        case FistsAwardQsosListColumnId.Band:
                            SubItems.Add(qso.Band);
                            break;

                        case FistsAwardQsosListColumnId.Member:
                            // A member number of -1 means no number and shows as an empty cell;
                            // any other value, zero included, is printed.
                            SubItems.Add(qso.MemberNo == -1 ? "" : qso.MemberNo.ToString());
                            break;

                        case FistsAwardQsosListColumnId.Cc:
                            // Same -1 blanking rule as the member number.
                            SubItems.Add(qso.CcNo == -1 ? "" : qso.CcNo.ToString());
                            break;

                        case FistsAwardQsosListColumnId.State:
                            SubItems.Add(UsaStates.GetDisplayState(qso.State));
                            break;

                        case FistsAwardQsosListColumnId.AlphaNumeric:
                            SubItems.Add(qso.Callsign.NightmareKey);
                            break;

                        case FistsAwardQsosListColumnId.AreaCode:
                            SubItems.Add(qso.AreaCode);
                            break;

                        case FistsAwardQsosListColumnId.Name:
                            SubItems.Add(qso.Name);
                            break;

                        case FistsAwardQsosListColumnId.Qth:
                            SubItems.Add(qso.Qth);
                            break;

                        case FistsAwardQsosListColumnId.Dxcc:
                            // Negative DXCC values show as an empty cell, while zero is printed.
                            SubItems.Add((qso.Dxcc < 0) ? (string.Empty) : (qso.Dxcc.ToString()));
                            break;

                        case FistsAwardQsosListColumnId.Prefix:
                            SubItems.Add(qso.Callsign.Prefix);
                            break;

                        case FistsAwardQsosListColumnId.TxPower:
                            double txp = qso.TxPower;
                            // Power is shown only when positive, so a zero or negative reading
                            // leaves the cell blank.
                            SubItems.Add((txp > 0) ? (txp.ToString()) : (""));
                            break;

                        case FistsAwardQsosListColumnId.RxPower:
                            double rxp = qso.RxPower;
                            SubItems.Add((rxp > 0) ? (rxp.ToString()) : (""));
                            break;

                        case FistsAwardQsosListColumnId.Duration:

                            // Only a span strictly between zero and twelve hours shows a time.
                            // Otherwise an empty cell is added for this column in this row.
                            TimeSpan ts = qso.EndTime - qso.StartTime;

                            if ((ts > TimeSpan.Zero) && (ts < TwelveHours))
                            {
                                // Only hours and minutes are carried into the DateTime, so the
                                // seconds always print as 00. A span of 1:23:45 shows as 01:23:00.
                                DateTime dur = new DateTime(DateTime.MinValue.Year, DateTime.MinValue.Month, DateTime.MinValue.Day, ts.Hours, ts.Minutes, 0);
                                SubItems.Add(dur.ToString("HH:mm:ss"));
                            }
                            else
                            {
                                SubItems.Add(string.Empty);
                            }

                            break;

                        case FistsAwardQsosListColumnId.Points:
                            // Points, age and sub points print even when zero, unlike the power
                            // and multiplier cells.
                            SubItems.Add(qso.Points.ToString());
                            break;

                        case FistsAwardQsosListColumnId.RstRcvd:
                            SubItems.Add(qso.RstRcvd);
                            break;

                        case FistsAwardQsosListColumnId.RstSent:
                            SubItems.Add(qso.RstSent);
                            break;

                        case FistsAwardQsosListColumnId.Gridsquare:
                            SubItems.Add(qso.Gridsquare);
                            break;

                        case FistsAwardQsosListColumnId.Mode:
                            SubItems.Add(qso.Mode);
                            break;

                        case FistsAwardQsosListColumnId.Freq:
                            // The format keeps at least three decimals and at most six: 3.5 prints
                            // as 3.500, 14.0605 as 14.0605, and 7.1234567 rounds to 7.123457.
                            SubItems.Add(qso.Freq.ToString("0.000###"));
                            break;

                        case FistsAwardQsosListColumnId.Age:
                            SubItems.Add(qso.Age.ToString());
                            break;

                        case FistsAwardQsosListColumnId.Explain:
                            SubItems.Add(qso.Explain);
                            break;

                        case FistsAwardQsosListColumnId.QslMsg:
                            SubItems.Add(qso.QslMsg);
                            break;

                        case FistsAwardQsosListColumnId.MyGridsquare:
                            SubItems.Add(qso.MyGridsquare);
                            break;

                        case FistsAwardQsosListColumnId.Distance:
                            // A negative distance blanks the cell; zero is shown.
                            SubItems.Add((qso.Distance >= 0) ? (qso.Distance.ToString()) : (string.Empty));
                            break;

                        case FistsAwardQsosListColumnId.Multiplier:
                            // The multiplier is shown only when above zero.
                            SubItems.Add((qso.Multiplier > 0) ? (qso.Multiplier.ToString()) : (string.Empty));
                            break;

                        case FistsAwardQsosListColumnId.SubPoints:
                            SubItems.Add(qso.SubPoints.ToString());
                            break;

                        case FistsAwardQsosListColumnId.Temperature:
                            // double.MinValue marks a missing temperature and shows as an empty
                            // cell.
                            SubItems.Add(((qso.Temperature != double.MinValue) ? (qso.Temperature.ToString()) : (string.Empty)));
                            break;

                        case FistsAwardQsosListColumnId.Country:
                            SubItems.Add(qso.Country);
                            break;

                        case FistsAwardQsosListColumnId.Comment:
                            SubItems.Add(qso.Comment);
                            break;
                    }
                }
            }
            else
            {
                // In the flag form, each test needs every bit of the column's value set. The tests
                // run in this fixed sequence, so the cell order does not depend on how the flags
                // were combined.
                if ((items & FistsAwardQsosListColumnId.Start) == FistsAwardQsosListColumnId.Start)
                {
                    SubItems.Add(Utilities.ToQsoListTimeString(qso.StartTime));
                }

                if ((items & FistsAwardQsosListColumnId.End) == FistsAwardQsosListColumnId.End)
                {
                    SubItems.Add(Utilities.ToQsoListTimeString(qso.EndTime));
                }

                if ((items & FistsAwardQsosListColumnId.Callsign) == FistsAwardQsosListColumnId.Callsign)
                {
                    SubItems.Add(qso.Callsign.ToString());
                }

                if ((items & FistsAwardQsosListColumnId.Band) == FistsAwardQsosListColumnId.Band)
                {
                    SubItems.Add(qso.Band);
                }

                if ((items & FistsAwardQsosListColumnId.Member) == FistsAwardQsosListColumnId.Member)
                {
                    // The -1 blanking for member and CC numbers and the positive-only rule for
                    // power match the list form.
                    SubItems.Add(qso.MemberNo == -1 ? "" : qso.MemberNo.ToString());
                }

                if ((items & FistsAwardQsosListColumnId.Cc) == FistsAwardQsosListColumnId.Cc)
                {
                    SubItems.Add(qso.CcNo == -1 ? "" : qso.CcNo.ToString());
                }

                if ((items & FistsAwardQsosListColumnId.State) == FistsAwardQsosListColumnId.State)
                {
                    SubItems.Add(UsaStates.GetDisplayState(qso.State));
                }

                if ((items & FistsAwardQsosListColumnId.AlphaNumeric) == FistsAwardQsosListColumnId.AlphaNumeric)
                {
                    SubItems.Add(qso.Callsign.NightmareKey);
                }

                if ((items & FistsAwardQsosListColumnId.AreaCode) == FistsAwardQsosListColumnId.AreaCode)
                {
                    SubItems.Add(qso.AreaCode);
                }

                if ((items & FistsAwardQsosListColumnId.Name) == FistsAwardQsosListColumnId.Name)
                {
                    SubItems.Add(qso.Name);
                }

                if ((items & FistsAwardQsosListColumnId.Qth) == FistsAwardQsosListColumnId.Qth)
                {
                    SubItems.Add(qso.Qth);
                }

                if ((items & FistsAwardQsosListColumnId.Dxcc) == FistsAwardQsosListColumnId.Dxcc)
                {
                    SubItems.Add((qso.Dxcc < 0) ? (string.Empty) : (qso.Dxcc.ToString()));
                }

                if ((items & FistsAwardQsosListColumnId.Prefix) == FistsAwardQsosListColumnId.Prefix)
                {
                    SubItems.Add(qso.Callsign.Prefix);
                }

                if ((items & FistsAwardQsosListColumnId.TxPower) == FistsAwardQsosListColumnId.TxPower)
                {
                    double txp = qso.TxPower;
                    SubItems.Add((txp > 0) ? (txp.ToString()) : (""));
                }

                if ((items & FistsAwardQsosListColumnId.RxPower) == FistsAwardQsosListColumnId.RxPower)
                {
                    double rxp = qso.RxPower;
                    SubItems.Add((rxp > 0) ? (rxp.ToString()) : (""));
                }

                if ((items & FistsAwardQsosListColumnId.Duration) == FistsAwardQsosListColumnId.Duration)
                {
                    // Here the cell is the contact's own Duration value as text, not the
                    // twelve-hour formatted time built in the list form. The two forms can
                    // therefore show different text for the same contact.
                    SubItems.Add(qso.Duration.ToString());
                }

                if ((items & FistsAwardQsosListColumnId.Points) == FistsAwardQsosListColumnId.Points)
                {
                    SubItems.Add(qso.Points.ToString());
                }

                if ((items & FistsAwardQsosListColumnId.RstRcvd) == FistsAwardQsosListColumnId.RstRcvd)
                {
                    SubItems.Add(qso.RstRcvd);
                }

                if ((items & FistsAwardQsosListColumnId.RstSent) == FistsAwardQsosListColumnId.RstSent)
                {
                    SubItems.Add(qso.RstSent);
                }

                if ((items & FistsAwardQsosListColumnId.Gridsquare) == FistsAwardQsosListColumnId.Gridsquare)
                {
                    SubItems.Add(qso.Gridsquare);
                }

                if ((items & FistsAwardQsosListColumnId.Mode) == FistsAwardQsosListColumnId.Mode)
                {
                    SubItems.Add(qso.Mode);
                }

                if ((items & FistsAwardQsosListColumnId.Freq) == FistsAwardQsosListColumnId.Freq)
                {
                    SubItems.Add(qso.Freq.ToString("0.000###"));
                }

                if ((items & FistsAwardQsosListColumnId.Age) == FistsAwardQsosListColumnId.Age)
                {
                    SubItems.Add(qso.Age.ToString());
                }

                if ((items & FistsAwardQsosListColumnId.Explain) == FistsAwardQsosListColumnId.Explain)
                {
                    SubItems.Add(qso.Explain);
                }

                if ((items & FistsAwardQsosListColumnId.QslMsg) == FistsAwardQsosListColumnId.QslMsg)
                {
                    SubItems.Add(qso.QslMsg);
                }

                if ((items & FistsAwardQsosListColumnId.MyGridsquare) == FistsAwardQsosListColumnId.MyGridsquare)
                {
                    SubItems.Add(qso.MyGridsquare);
                }

                if ((items & FistsAwardQsosListColumnId.Distance) == FistsAwardQsosListColumnId.Distance)
                {
                    // Unlike the list form, the distance is printed as it is, negative values
                    // included.
                    SubItems.Add(qso.Distance.ToString());
                }

                if ((items & FistsAwardQsosListColumnId.Multiplier) == FistsAwardQsosListColumnId.Multiplier)
                {
                    SubItems.Add((qso.Multiplier > 0) ? (qso.Multiplier.ToString()) : (string.Empty));
                }

                if ((items & FistsAwardQsosListColumnId.SubPoints) == FistsAwardQsosListColumnId.SubPoints)
                {
                    SubItems.Add(qso.SubPoints.ToString());
                }

                if ((items & FistsAwardQsosListColumnId.Temperature) == FistsAwardQsosListColumnId.Temperature)
                {
                    // This is printed without the double.MinValue check used in the list form, so
                    // a missing temperature shows that number's text.
                    SubItems.Add(qso.Temperature.ToString());
                }

                if ((items & FistsAwardQsosListColumnId.Country) == FistsAwardQsosListColumnId.Country)
                {
                    SubItems.Add(qso.Country);
                }

                if ((items & FistsAwardQsosListColumnId.Comment) == FistsAwardQsosListColumnId.Comment)
                {
                    SubItems.Add(qso.Comment);
                }
            }
        }
    }
}

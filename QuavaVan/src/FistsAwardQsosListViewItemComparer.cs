/*
 * Sorts FistsAwardQsosListViewItem rows in a ListView by one field of each row's qso, ascending or
 * descending. A constructor fixes both the field and the direction. The field is given either as a
 * column id or as a column index, which becomes a single-bit id. Compare casts both arguments,
 * reads the field through the Qso property and negates the result when descending. Numbers, times
 * and durations are compared by value with explicit less and greater tests, text with
 * string.Compare, callsigns with Callsign.Compare and bands by their mapped frequency. Compare
 * reads only fields set at construction and changes none of them.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace QuavaVan
{
    /// <summary>
    /// Compares two QsosListViewItems for sorting order.
    /// </summary>
    class FistsAwardQsosListViewItemComparer : System.Collections.IComparer
    {
        /// <summary>
        /// Used as a ListView sorter. Both arguments must be FistsAwardQsosListViewItem, or the
        /// casts throw InvalidCastException. Rows sort on the qso's stored values, not the cell
        /// text, so a cell shown empty still sorts by its stored value.
        /// </summary>
        private int col;
        /// <summary>
        /// Compare matches this against each case by exact equality, so a value with two or more
        /// flag bits set matches no case.
        /// </summary>
        private FistsAwardQsosListColumnId colId;
        /// <summary>
        /// Only the constructors set this, so sorting the other way needs a new comparer.
        /// </summary>
        private bool ascending;

        /// <summary>
        /// Class constructor.  Sorts on the first column
        /// </summary>
        public FistsAwardQsosListViewItemComparer()
        {
            // colId and ascending keep their defaults here: the enum's zero value and false.
            col = 0;
        }

        /// <summary>
        /// Class constructor.  Sorts in the specified order on the specified column.
        /// </summary>
        /// <param name="column">Column to sort on.</param>
        /// <param name="ascending">True if ascending order; False if descending order.</param>
        public FistsAwardQsosListViewItemComparer(int column, bool ascending)
        {
            // The ids are flags in column order, so column n is bit n: 0 is Date, 1 is Start.
            // Compare picks the field from colId.
            this.col = column;
            // C# uses only the low six bits of a ulong shift count, so column 64 gives the same id
            // as column 0. Only columns 0 to 63 map to distinct ids.
            this.colId = (FistsAwardQsosListColumnId)(1UL << column);
            this.ascending = ascending;
        }

        /// <summary>
        /// Takes the field id directly, so the sort does not depend on where the column sits. This
        /// fits the list-driven layout, where columns follow list order rather than bit order.
        /// </summary>
        public FistsAwardQsosListViewItemComparer(FistsAwardQsosListColumnId colId, bool ascending)
        {
            this.colId = colId;
            this.ascending = ascending;
        }

        /// <summary>
        /// Numeric columns give -1, 0 or 1, and text columns give string.Compare's sign. An id with
        /// no case leaves 0, so all rows tie.
        /// </summary>
        public int Compare(object x, object y)
        {
            int retval = 0;

            // Every case casts both arguments, so the cast error falls on the first field read,
            // not on entry.
            switch (colId)
            {
                case FistsAwardQsosListColumnId.Date:
                    // Full date and time, so contacts on the same day stay in time order.
                    retval = DateTime.Compare(((FistsAwardQsosListViewItem)x).Qso.StartTime, ((FistsAwardQsosListViewItem)y).Qso.StartTime);
                    break;

                case FistsAwardQsosListColumnId.Start:
                    // Time of day only, with the date ignored: 01:00 on a later day sorts before
                    // 23:00 on an earlier one.
                    TimeSpan delta1 = ((FistsAwardQsosListViewItem)x).Qso.StartTime.TimeOfDay;
                    // Utilities.DisplayUtc plays no part here, so the order comes from the stored
                    // StartTime whichever mode the list is showing.
                    TimeSpan delta2 = ((FistsAwardQsosListViewItem)y).Qso.StartTime.TimeOfDay;
                    // A later contact at the same clock time compares equal, because the date part
                    // is dropped.
                    retval = TimeSpan.Compare(delta1, delta2);
                    break;

                // Same time-of-day rule as Start, applied to EndTime. Two contacts ending at 18:00
                // on different days tie.
                case FistsAwardQsosListColumnId.End:
                    TimeSpan delta3 = ((FistsAwardQsosListViewItem)x).Qso.EndTime.TimeOfDay;
                    TimeSpan delta4 = ((FistsAwardQsosListViewItem)y).Qso.EndTime.TimeOfDay;
                    retval = TimeSpan.Compare(delta3, delta4);
                    break;

                // Compares the Callsign values with Callsign.Compare rather than the ToString text
                // shown in the cell.
                case FistsAwardQsosListColumnId.Callsign:
                    retval = Callsign.Compare(((FistsAwardQsosListViewItem)x).Qso.Callsign, ((FistsAwardQsosListViewItem)y).Qso.Callsign);
                    break;

                case FistsAwardQsosListColumnId.Band:
                    {
                        double freq1, freq2;

                        // Bands sort by mapped frequency, not by name. Text order puts "10m"
                        // before "20m", but frequency order puts 20m (14 MHz) before 10m (28 MHz).
                        freq1 = Utilities.AdifBandToFrequency(((FistsAwardQsosListViewItem)x).Qso.Band);
                        freq2 = Utilities.AdifBandToFrequency(((FistsAwardQsosListViewItem)y).Qso.Band);

                        // Two different band names that map to the same frequency tie, and their
                        // names do not break the tie.
                        if (freq1 < freq2)
                        {
                            retval = -1;
                        }
                        else if (freq1 > freq2)
                        {
                            retval = 1;
                        }
                        else
                        {
                            retval = 0;
                        }
                    }

                    break;

                case FistsAwardQsosListColumnId.Member:
                    {
                        // -1 (no number, shown empty) sorts before every real number when
                        // ascending.
                        int mem1 = ((FistsAwardQsosListViewItem)x).Qso.MemberNo;
                        int mem2 = ((FistsAwardQsosListViewItem)y).Qso.MemberNo;

                        if (mem1 < mem2)
                        {
                            retval = -1;
                        }
                        else if (mem1 > mem2)
                        {
                            retval = 1;
                        }
                        else
                        {
                            retval = 0;
                        }
                    }

                    break;

                // As with Member, -1 marks no number and is shown empty, so those rows come first
                // when ascending.
                case FistsAwardQsosListColumnId.Cc:
                    {
                        int CcNo1 = ((FistsAwardQsosListViewItem)x).Qso.CcNo;
                        int CcNo2 = ((FistsAwardQsosListViewItem)y).Qso.CcNo;

                        if (CcNo1 < CcNo2)
                        {
                            retval = -1;
                        }
                        else if (CcNo1 > CcNo2)
                        {
                            retval = 1;
                        }
                        else
                        {
                            retval = 0;
                        }
                    }

                    break;

                // Sorts the raw State value, while the cell shows UsaStates.GetDisplayState of it.
                // The order therefore follows the stored values, not the shown text.
                case FistsAwardQsosListColumnId.State:
                    // string.Compare is culture-sensitive and case-sensitive. A null sorts before
                    // any string, including an empty one.
                    retval = string.Compare(((FistsAwardQsosListViewItem)x).Qso.State, ((FistsAwardQsosListViewItem)y).Qso.State);
                    break;

                // NightmareKey is the same text the AlphaNumeric cell shows, compared under the
                // same string.Compare rules as State.
                case FistsAwardQsosListColumnId.AlphaNumeric:
                    retval = string.Compare(((FistsAwardQsosListViewItem)x).Qso.Callsign.NightmareKey, ((FistsAwardQsosListViewItem)y).Qso.Callsign.NightmareKey);
                    break;

                // AreaCode, Name, Qth and Prefix compare exactly the strings their cells show, so
                // sorted order matches the visible text.
                case FistsAwardQsosListColumnId.AreaCode:
                    retval = string.Compare(((FistsAwardQsosListViewItem)x).Qso.AreaCode, ((FistsAwardQsosListViewItem)y).Qso.AreaCode);
                    break;

                case FistsAwardQsosListColumnId.Name:
                    retval = string.Compare(((FistsAwardQsosListViewItem)x).Qso.Name, ((FistsAwardQsosListViewItem)y).Qso.Name);
                    break;

                case FistsAwardQsosListColumnId.Qth:
                    retval = string.Compare(((FistsAwardQsosListViewItem)x).Qso.Qth, ((FistsAwardQsosListViewItem)y).Qso.Qth);
                    break;

                case FistsAwardQsosListColumnId.Prefix:
                    retval = string.Compare(((FistsAwardQsosListViewItem)x).Qso.Callsign.Prefix, ((FistsAwardQsosListViewItem)y).Qso.Callsign.Prefix);
                    break;

                case FistsAwardQsosListColumnId.TxPower:
                    {
                        double pow1 = ((FistsAwardQsosListViewItem)x).Qso.TxPower;
                        // Zero power shows empty but still sorts by its value. A NaN compares
                        // equal to everything here.
                        double pow2 = ((FistsAwardQsosListViewItem)y).Qso.TxPower;

                        if (pow1 < pow2)
                        {
                            retval = -1;
                        }
                        else if (pow1 > pow2)
                        {
                            retval = 1;
                        }
                        else
                        {
                            retval = 0;
                        }
                    }

                    break;

                // Same rule as TxPower: zero or negative power shows empty but still sorts by
                // value, so those rows come first when ascending.
                case FistsAwardQsosListColumnId.RxPower:
                    {
                        double pow1 = ((FistsAwardQsosListViewItem)x).Qso.RxPower;
                        double pow2 = ((FistsAwardQsosListViewItem)y).Qso.RxPower;

                        if (pow1 < pow2)
                        {
                            retval = -1;
                        }
                        else if (pow1 > pow2)
                        {
                            retval = 1;
                        }
                        else
                        {
                            retval = 0;
                        }
                    }

                    break;

                // Points are compared as numbers, so 9 sorts before 10, although text order would
                // put "10" first.
                case FistsAwardQsosListColumnId.Points:
                    {
                        int points1 = ((FistsAwardQsosListViewItem)x).Qso.Points;
                        int points2 = ((FistsAwardQsosListViewItem)y).Qso.Points;

                        if (points1 < points2)
                        {
                            retval = -1;
                        }
                        else if (points1 > points2)
                        {
                            retval = 1;
                        }
                        else
                        {
                            retval = 0;
                        }
                    }

                    break;

                case FistsAwardQsosListColumnId.Duration:
                    {
                        // Sorts the stored Duration, not the capped text shown in the list-driven
                        // layout.
                        TimeSpan dur1 = ((FistsAwardQsosListViewItem)x).Qso.Duration;
                        TimeSpan dur2 = ((FistsAwardQsosListViewItem)y).Qso.Duration;

                        // The list-driven cell is computed from EndTime minus StartTime rather
                        // than from Duration. Sorted order follows Duration even where the two
                        // differ.
                        if (dur1 < dur2)
                        {
                            retval = -1;
                        }
                        else if (dur1 > dur2)
                        {
                            retval = 1;
                        }
                        else
                        {
                            retval = 0;
                        }
                    }

                    break;

                // Reports compare as text, not numbers: "339" sorts before "57" because '3' comes
                // before '5', and "59" sorts before "599" as its prefix.
                case FistsAwardQsosListColumnId.RstRcvd:
                    retval = string.Compare(((FistsAwardQsosListViewItem)x).Qso.RstRcvd, ((FistsAwardQsosListViewItem)y).Qso.RstRcvd);
                    break;

                case FistsAwardQsosListColumnId.RstSent:
                    retval = string.Compare(((FistsAwardQsosListViewItem)x).Qso.RstSent, ((FistsAwardQsosListViewItem)y).Qso.RstSent);
                    break;

                case FistsAwardQsosListColumnId.Gridsquare:
                    retval = string.Compare(((FistsAwardQsosListViewItem)x).Qso.Gridsquare, ((FistsAwardQsosListViewItem)y).Qso.Gridsquare);
                    break;

                case FistsAwardQsosListColumnId.Mode:
                    retval = string.Compare(((FistsAwardQsosListViewItem)x).Qso.Mode, ((FistsAwardQsosListViewItem)y).Qso.Mode);
                    break;

                case FistsAwardQsosListColumnId.Freq:
                    {
                        // Raw value, so two rows whose text rounds to the same six decimals can
                        // still sort apart.
                        double freq1 = ((FistsAwardQsosListViewItem)x).Qso.Freq;
                        double freq2 = ((FistsAwardQsosListViewItem)y).Qso.Freq;

                        if (freq1 < freq2)
                        {
                            retval = -1;
                        }
                        else if (freq1 > freq2)
                        {
                            retval = 1;
                        }
                        else
                        {
                            retval = 0;
                        }
                    }

                    break;

                // Age is compared as an int, and both layouts show it as its plain number.
                case FistsAwardQsosListColumnId.Age:
                    {
                        int age1 = ((FistsAwardQsosListViewItem)x).Qso.Age;
                        int age2 = ((FistsAwardQsosListViewItem)y).Qso.Age;

                        if (age1 < age2)
                        {
                            retval = -1;
                        }
                        else if (age1 > age2)
                        {
                            retval = 1;
                        }
                        else
                        {
                            retval = 0;
                        }
                    }

                    break;

                // Explain, QslMsg and MyGridsquare compare the same strings their cells show,
                // under string.Compare's culture rules.
                case FistsAwardQsosListColumnId.Explain:
                    retval = string.Compare(((FistsAwardQsosListViewItem)x).Qso.Explain, ((FistsAwardQsosListViewItem)y).Qso.Explain);
                    break;

                case FistsAwardQsosListColumnId.QslMsg:
                    retval = string.Compare(((FistsAwardQsosListViewItem)x).Qso.QslMsg, ((FistsAwardQsosListViewItem)y).Qso.QslMsg);
                    break;

                case FistsAwardQsosListColumnId.MyGridsquare:
                    retval = string.Compare(((FistsAwardQsosListViewItem)x).Qso.MyGridsquare, ((FistsAwardQsosListViewItem)y).Qso.MyGridsquare);
                    break;

                // In the flag-driven layout a negative distance is shown as its number rather than
                // empty, but it sorts the same way in both.
                case FistsAwardQsosListColumnId.Distance:
                    {
                        // Negative distances, shown empty in the list-driven layout, sort before
                        // zero.
                        double dist1 = ((FistsAwardQsosListViewItem)x).Qso.Distance;
                        double dist2 = ((FistsAwardQsosListViewItem)y).Qso.Distance;

                        if (dist1 < dist2)
                        {
                            retval = -1;
                        }
                        else if (dist1 > dist2)
                        {
                            retval = 1;
                        }
                        else
                        {
                            retval = 0;
                        }
                    }

                    break;

                // Zero or negative multipliers show empty in both layouts but still sort by value,
                // so they come first when ascending.
                case FistsAwardQsosListColumnId.Multiplier:
                    {
                        int mult1 = ((FistsAwardQsosListViewItem)x).Qso.Multiplier;
                        int mult2 = ((FistsAwardQsosListViewItem)y).Qso.Multiplier;

                        if (mult1 < mult2)
                        {
                            retval = -1;
                        }
                        else if (mult1 > mult2)
                        {
                            retval = 1;
                        }
                        else
                        {
                            retval = 0;
                        }
                    }

                    break;

                // SubPoints is a plain int compare, and both layouts show the number as it is,
                // including zero and negatives.
                case FistsAwardQsosListColumnId.SubPoints:
                    {
                        int subp1 = ((FistsAwardQsosListViewItem)x).Qso.SubPoints;
                        int subp2 = ((FistsAwardQsosListViewItem)y).Qso.SubPoints;

                        if (subp1 < subp2)
                        {
                            retval = -1;
                        }
                        else if (subp1 > subp2)
                        {
                            retval = 1;
                        }
                        else
                        {
                            retval = 0;
                        }
                    }

                    break;

                // The flag-driven layout shows double.MinValue as its number, while the
                // list-driven layout shows it empty. Both sort at the bottom of the range.
                case FistsAwardQsosListColumnId.Temperature:
                    {
                        double temp1 = ((FistsAwardQsosListViewItem)x).Qso.Temperature;
                        double temp2 = ((FistsAwardQsosListViewItem)y).Qso.Temperature;

                        // -273.15 is mapped to double.MinValue so it sorts together with
                        // double.MinValue, below every real reading when ascending.
                        if (temp1 == -273.15)
                        {
                            temp1 = double.MinValue;
                        }

                        if (temp2 == -273.15)
                        {
                            temp2 = double.MinValue;
                        }

                        // After mapping, -273.15 and double.MinValue tie. The equality test
                        // matches only that exact double, so a computed value a tiny step away
                        // keeps its own place. A NaN is neither less nor greater and ties with
                        // every reading.
                        if (temp1 < temp2)
                        {
                            retval = -1;
                        }
                        else if (temp1 > temp2)
                        {
                            retval = 1;
                        }
                        else
                        {
                            retval = 0;
                        }
                    }

                    break;

                case FistsAwardQsosListColumnId.Country:
                    retval = string.Compare(((FistsAwardQsosListViewItem)x).Qso.Country, ((FistsAwardQsosListViewItem)y).Qso.Country);
                    break;

                case FistsAwardQsosListColumnId.Dxcc:
                    {
                        int dxcc1 = ((FistsAwardQsosListViewItem)x).Qso.Dxcc;
                        int dxcc2 = ((FistsAwardQsosListViewItem)y).Qso.Dxcc;

                        // Negative numbers, shown empty, sort first when ascending.
                        if (dxcc1 < dxcc2)
                        {
                            retval = -1;
                        }
                        else if (dxcc1 > dxcc2)
                        {
                            retval = 1;
                        }
                        else
                        {
                            retval = 0;
                        }
                    }

                    break;

                // Comment is a text column like Name. A null comment sorts before an empty one,
                // which sorts before any text when ascending.
                case FistsAwardQsosListColumnId.Comment:
                    retval = string.Compare(((FistsAwardQsosListViewItem)x).Qso.Comment, ((FistsAwardQsosListViewItem)y).Qso.Comment);
                    break;
            }

            // Descending only flips the sign, so ties stay ties in both directions.
            return (ascending ? retval : -retval);
        }
    }
}

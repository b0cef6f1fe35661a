/*
 * Loads QSO records from a tab-separated text resource into a dictionary keyed by start time, band
 * and callsign. It publishes that dictionary through the static BrilavanQsos field, which stays
 * null until LoadBrilavanQsos has run.
 */
using System;
using System.Collections.Generic;

namespace QuavaVan.FistsAwards
{
    class BrilavanQso
    {
        internal DateTime StartTime;
        internal DateTime EndTime;
        internal String Band;
        internal String Callsign;
        internal String Name;
        internal String Qth;
        internal Int32 MemberNo;
        internal Int32 CcNo;
        internal String State;
        internal Double TxPower;
        internal Double RxPower;

        private BrilavanQso() { }

        internal BrilavanQso(DateTime startTime, DateTime endTime, string band, string callsign, string name, string qth, int memberNo, int ccNo, string state, double txPower, double rxPower)
        {
            this.StartTime = startTime;
            this.EndTime = endTime;
            this.Band = band;
            this.Callsign = callsign;
            this.Name = name;
            this.Qth = qth;
            this.MemberNo = memberNo;
            this.CcNo = ccNo;
            this.State = state;
            this.TxPower = txPower;
            this.RxPower = rxPower;
        }

        /// <summary>
        /// Copies the same eleven fields from an award QSO, storing its callsign as the ToString()
        /// text.
        /// </summary>
        internal BrilavanQso(FistsAwardQso qso) : this(qso.StartTime, qso.EndTime, qso.Band, qso.Callsign.ToString(), qso.Name, qso.Qth, qso.MemberNo, qso.CcNo, qso.State, qso.TxPower, qso.RxPower) { }

        /// <summary>
        /// Only the start instant (as its 64-bit ToBinary value), band and callsign form the key,
        /// so two records differing in just name or power collide.
        /// </summary>
        internal String GetBrilavanQsoKey()
        {
            return String.Format("{0}|{1}|{2}", this.StartTime.ToBinary(), this.Band, this.Callsign);
        }
    }

	class BrilavanQsoList
	{
		/// <summary>
		/// Zero-based positions of the eleven tab-separated fields in each resource line, in
		/// constructor parameter order.
		/// </summary>
		private const Int32 ColStartTime = 0;
		private const Int32 ColEndTime = 1;
		private const Int32 ColBand = 2;
		private const Int32 ColCallsign = 3;
		private const Int32 ColName = 4;
		private const Int32 ColQth = 5;
		private const Int32 ColMemberNo = 6;
		private const Int32 ColCcNo = 7;
		private const Int32 ColState = 8;
		private const Int32 ColTxPwr = 9;
		private const Int32 ColRxPwr = 10;

        static internal void LoadBrilavanQsos()
        {
            // The dictionary is assigned only after every line parses. A bad number
            // (FormatException), a line with fewer than eleven columns (IndexOutOfRangeException)
            // or a duplicate key from Add (ArgumentException) leaves BrilavanQsos as it was.
            Dictionary<String, BrilavanQso> qsos = new Dictionary<String, BrilavanQso>(MaxBrilavanQsos);

            String[] allQsos = QuavaVan.Properties.Resources.BrilavanQsos.Split(Nl, StringSplitOptions.RemoveEmptyEntries);
            foreach (String onQso in allQsos)
            {
                String[] columns = onQso.Split(Tab);
                if (columns.Length == 0)
                    continue;

                // Times are stored as raw tick counts, so new DateTime(ticks) restores them with
                // Kind Unspecified.
                BrilavanQso qso = new BrilavanQso(new DateTime(Int64.Parse(columns[ColStartTime])), new DateTime(Int64.Parse(columns[ColEndTime])), columns[ColBand], columns[ColCallsign], columns[ColName], columns[ColQth], Int32.Parse(columns[ColMemberNo]), Int32.Parse(columns[ColCcNo]), columns[ColState], Double.Parse(columns[ColTxPwr], Utilities.AdifNumberFormatInfo), Double.Parse(columns[ColRxPwr], Utilities.AdifNumberFormatInfo));
                qsos.Add(qso.GetBrilavanQsoKey(), qso);
            }

            BrilavanQsoList.BrilavanQsos = qsos;
        }

        /// <summary>
        /// Sets only the initial capacity; more records still load.
        /// </summary>
        private static readonly Int32 MaxBrilavanQsos = 2048;
        private static readonly Char[] Tab = new Char[] { '\t' };
        private static readonly String[] Nl = new String[] { "\r\n" };

        internal static Dictionary<String, BrilavanQso> BrilavanQsos = null;
	}
}

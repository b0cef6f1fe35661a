/*
 * Holds one logged QSO with its contact, station, signal, location and scoring fields. It is built
 * through either a full constructor or a shorter one that fills the remaining fields with empty
 * strings, zeros and a Dxcc of -1. A static counter shared by all instances hands each new QSO a
 * key, and Clone copies the fields while giving the copy the original's key and winding the
 * counter back. Gridsquare and MyGridsquare are stored upper-cased, and ConfirmedToString turns
 * the combinable Confirmed flags into a short label.
 */
using System;

namespace QuavaVan
{
    public class FistsAwardQso
    {
        /// <summary>
        /// Flags values combine, so Confirmed can hold both bits at once (value 3).
        /// </summary>
        [Flags]
        public enum FlcConfirmed { None = 0, ValidFromDate = 1, MemberNumber = 2 }

        /// <summary>
        /// Each constructor takes the current value as the key and then increments it, so keys run
        /// 0, 1, 2 and so on in creation order across all instances.
        /// </summary>
        private static int nextQsoKey = 0;

        private int key;
        public int Key { get { return key; } }

        public Callsign Callsign;
        public DateTime StartTime;
        public DateTime EndTime;
        public TimeSpan Duration;
        public string Band;
        public double Freq;
        public Callsign MyCallsign;
        public string RstRcvd;
        public string RstSent;
        public double TxPower;
        public double RxPower;
        public string Name;
        public string Qth;
        public int Dxcc;
        public string MyCountry;
        public string State;
        public int MemberNo;
        public int CcNo;
        public string AreaCode;
        public int Points;
        public string Comment;
        public string StationCallsign;
        public string OperatorCallsign;
        public string OwnerCallsign;
        private string gridsquare;
        public string Mode;
        public int Age;
        public FistsAmContestDetails AmContestDetails;
        public string Explain;
        public string QslMsg;
        private string myGridsquare;
        public int Distance;
        public int Multiplier;
        public int SubPoints;
        public double Temperature;
        public string Country;
        public string PropMode;
        public FlcConfirmed Confirmed;
        public int MyDxcc;

        public string ConfirmedToString()
        {
            // MemberNumber alone gives "Status", ValidFromDate alone gives "Date", both give
            // "Status+Date", and None gives an empty string.
            string confirmed = string.Empty;

            if ((Confirmed & FlcConfirmed.MemberNumber) != FlcConfirmed.None)
                confirmed = "Status";
            if ((Confirmed & FlcConfirmed.ValidFromDate) != FlcConfirmed.None)
            {
                if (confirmed.Length > 0)
                    confirmed += "+";
                confirmed += "Date";
            }

            return confirmed;
        }

        public string Gridsquare
        {
            get { return gridsquare; }
            // ToUpper is called on the value directly, so assigning null throws
            // NullReferenceException; both constructors assign through this setter, so a null
            // gridsquare argument makes construction fail.
            set { gridsquare = value.ToUpper(); }
        }

        public string MyGridsquare
        {
            get { return myGridsquare; }
            set { myGridsquare = value.ToUpper(); }
        }

        public class FistsAmContestDetails
        {
            public string StateProvinceCountry;
            public int FistsMemberNo;
            public double RxPwr;

            public FistsAmContestDetails(string stateCountry, int fistsMemberNo, double rxPwr)
            {
                StateProvinceCountry = stateCountry;
                FistsMemberNo = fistsMemberNo;
                RxPwr = rxPwr;
            }
        }

        public uint TxPowerMilliwatts
        {
            get
            {
                // TxPower is in watts and is scaled to milliwatts, then truncated: 0.5 W gives 500
                // and 2.0005 W gives 2000, while zero or negative power gives 0.
                return TxPower > 0 ? (uint)(TxPower * 1000) : 0;
            }
        }

        public FistsAwardQso(Callsign callsign, DateTime startTime, DateTime endTime, TimeSpan duration, string band, double freq, Callsign myCallsign,
                             string rstRcvd, string rstSent, double txPower, double rxPower, string name, string qth, int dxcc, string myCountry, string state,
                             int memberNo, int ccNo, string areaCode, string comment, string stationCallsign, string operatorCallsign, string ownerCallsign,
                             string gridsquare, string mode, int age, FistsAmContestDetails amContestDetails)
        {
            key = nextQsoKey++;
            Callsign = callsign;
            StartTime = startTime;
            EndTime = endTime;
            Duration = duration;
            Band = band;
            Freq = freq;
            MyCallsign = myCallsign;
            RstRcvd = rstRcvd;
            RstSent = rstSent;
            TxPower = txPower;
            RxPower = rxPower;
            Name = name;
            Qth = qth;
            Dxcc = dxcc;
            MyCountry = myCountry;
            State = state;
            MemberNo = memberNo;
            CcNo = ccNo;
            AreaCode = areaCode;
            Comment = comment;
            StationCallsign = stationCallsign;
            OperatorCallsign = operatorCallsign;
            OwnerCallsign = ownerCallsign;
            Gridsquare = gridsquare;
            Mode = mode;
            Age = age;
            AmContestDetails = amContestDetails;
            // Points and MyDxcc are not parameters and stay 0, and Multiplier starts at -1 and
            // Temperature at double.MinValue, as in the shorter constructor.
            Explain = string.Empty;
            QslMsg = string.Empty;
            MyGridsquare = string.Empty;
            Distance = 0;
            Multiplier = -1;
            SubPoints = 0;
            Temperature = double.MinValue;
            Country = string.Empty;
            PropMode = string.Empty;
            Confirmed = FlcConfirmed.None;
        }

        public FistsAwardQso(Callsign callsign, DateTime startTime, string band, double freq, string rstSent, string stationCallsign, string mode, string qslMsg)
        {
            key = nextQsoKey++;
            Callsign = callsign;
            StartTime = startTime;
            // Only a start time is supplied, so EndTime takes Utilities.Year1900 and Duration is
            // zero; the other fields this form has no data for become null, empty or zero.
            EndTime = Utilities.Year1900;
            Duration = TimeSpan.Zero;
            Band = band;
            Freq = freq;
            MyCallsign = null;
            RstRcvd = string.Empty;
            RstSent = rstSent;
            TxPower = 0;
            RxPower = 0;
            Name = string.Empty;
            Qth = string.Empty;
            Dxcc = -1;
            MyCountry = string.Empty;
            State = string.Empty;
            MemberNo = 0;
            CcNo = 0;
            AreaCode = string.Empty;
            Comment = string.Empty;
            StationCallsign = stationCallsign;
            OperatorCallsign = string.Empty;
            OwnerCallsign = string.Empty;
            Gridsquare = string.Empty;
            Mode = mode;
            Age = 0;
            AmContestDetails = null;
            Explain = string.Empty;
            QslMsg = qslMsg;
            MyGridsquare = string.Empty;
            Distance = 0;
            Multiplier = -1;
            SubPoints = 0;
            Temperature = double.MinValue;
            Country = string.Empty;
            PropMode = string.Empty;
            Confirmed = FlcConfirmed.None;
        }

        public FistsAwardQso Clone()
        {
            // The constructor copies only its parameters, and gridsquare is already upper-cased,
            // so passing it through the setter again changes nothing. The AmContestDetails
            // instance is passed as-is, so the original and the clone share it.
            FistsAwardQso clone = new FistsAwardQso(Callsign, StartTime, EndTime, Duration, Band, Freq, MyCallsign,
                                                    RstRcvd, RstSent, TxPower, RxPower, Name, Qth, Dxcc, MyCountry, State,
                                                    MemberNo, CcNo, AreaCode, Comment, StationCallsign, OperatorCallsign, OwnerCallsign,
                                                    gridsquare, Mode, Age, AmContestDetails);

            // Fields the constructor does not take or resets are copied afterwards, and
            // myGridsquare is written to the field directly, bypassing its setter.
            clone.Points = Points;
            clone.Explain = Explain;
            clone.QslMsg = QslMsg;
            clone.myGridsquare = myGridsquare;
            clone.Distance = Distance;
            clone.Multiplier = Multiplier;
            clone.SubPoints = SubPoints;
            clone.Temperature = Temperature;
            clone.Country = Country;
            clone.PropMode = PropMode;
            clone.Confirmed = Confirmed;
            clone.MyDxcc = MyDxcc;

            clone.key = key;        // Give the clone a chance to be SQO-same as us
            // The constructor call above consumed a new key, and decrementing hands it back. For
            // example, with the counter at 5, cloning a QSO with key 2 first assigns 5 and moves
            // the counter to 6; the clone then takes key 2 and the counter returns to 5, so the
            // next new QSO also gets 5.
            nextQsoKey--;

            return clone;
        }
    }
}

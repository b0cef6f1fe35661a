/*
 * Holds the settings of one RSGB HF contest entry and builds its Cabrillo 2.0 log as text. A
 * converter sends in QSO lines through AddQso, which appends them in call order to a body. It also
 * asks Worked for duplicate checks, which go through a Utilities object owned by this instance.
 * Reading Cabrillo joins a header formatted from the current field values, the body and a fixed
 * footer, so TotalPoints and the other fields should be set before it is read.
 */
using System;

namespace QuavaVan
{
    /// <summary>
    /// Common info about an RSGB HF Contest
    /// </summary>
    public class RsgbHfContest
    {
        public string Title;
        public RsgbHfContestId ContestId;
    }

    /// <summary>
    /// Information about an RSGB HF contest instance entered by the operator
    /// </summary>
    public class RsgbHfContestInstance
    {
        public string CabrilloTitle;
        public RsgbHfContest Contest;
        public DateTime Start;
        public DateTime End;
        public RsgbHfContestOperatorCategory OperatorCategory;
        public RsgbHfContestModeCategory ModeCategory;
        public RsgbHfContestPowerCategory PowerCategory;
        public string[] Bands;
        public string Name;
        /// <summary>
        /// Address and Soapbox must be non-null when Cabrillo is read, because their properties
        /// iterate them; an empty array adds no lines.
        /// </summary>
        public string [] Address;
        public string Club;
        public string [] Soapbox;
        /// <summary>
        /// Read into CLAIMED-SCORE each time the header is built.
        /// </summary>
        public int TotalPoints;
        public string EntrantCallsign;
        /// <summary>
        /// Worked calls this object, one per contest instance, rather than any converter's own
        /// Utilities.
        /// </summary>
        private Utilities utils = new Utilities();
        /// <summary>
        /// Starts null, and string concatenation treats null as empty, so a log with no QSOs reads
        /// as header plus footer.
        /// </summary>
        private string cabrilloBody;

        /// <summary>
        /// Checks to see if the callsign, band, and mode have been worked on this contest before
        /// Due to the nature of this particular contest, the band, mode, and callsign must ALL match.
        /// </summary>
        /// <param name="callsign">Callsign of the station worked</param>
        /// <param name="band">Band of the QSO</param>
        /// <param name="mode">Mode of the QSO</param>
        /// <returns>True if the combination has been seen before, false otherwise.</returns>
        public bool Worked(
            Callsign callsign,
            string band,
            string mode)
        {
            // Builds a second argument such as '80m|PH' for Ssb. Because it uses
            // CabrilloModeCategory, QSOs in different sub-modes of one category share a key.
            return utils.WorkedMaxOncePerBand(callsign, band + "|" + CabrilloModeCategory);
        }

        /// <summary>
        /// Add a QSO to the contest log
        /// </summary>
        /// <param name="qso"></param>
        public void AddQso(string qso)
        {
            // Each call appends one whole line, and the caller supplies its CRLF ending.
            cabrilloBody += qso;
        }

        /// <summary>
        /// An operator category with no case maps to an empty string, which leaves an extra space
        /// in the CATEGORY line.
        /// </summary>
        private string cabrilloOperatorCategory
        {
            get
            {
                string s;
                switch (OperatorCategory)
                {
                    case RsgbHfContestOperatorCategory.SingleOp:
                        s = "SINGLE-OP";
                        break;
                    case RsgbHfContestOperatorCategory.MultiOp:
                        s = "MULTI-OP";
                        break;
                    case RsgbHfContestOperatorCategory.Swl:
                        s = "SWL";
                        break;
                    case RsgbHfContestOperatorCategory.Checklog:
                        s = "CHECKLOG";
                        break;
                    default:
                        s = "";
                        break;
                }
                return s;
            }
        }

        /// <summary>
        /// Public so the converter can use it in duplicate keys and messages; Ssb is written as PH.
        /// </summary>
        public string CabrilloModeCategory
        {
            get
            {
                string s;
                switch (ModeCategory)
                {
                    case RsgbHfContestModeCategory.Cw:
                        s = "CW";
                        break;
                    case RsgbHfContestModeCategory.Ssb:
                        s = "PH";
                        break;
                    case RsgbHfContestModeCategory.Data:
                        s = "DATA";
                        break;
                    case RsgbHfContestModeCategory.Mixed:
                        s = "MIXED";
                        break;
                    default:
                        s = "";
                        break;
                }
                return s;
            }
        }

        /// <summary>
        /// Only Qrp and Low have text; any other power category yields an empty string.
        /// </summary>
        private string cabrilloPowerCategory
        {
            get
            {
                string s;
                switch (PowerCategory)
                {
                    case RsgbHfContestPowerCategory.Qrp:
                        s = "QRP";
                        break;
                    case RsgbHfContestPowerCategory.Low:
                        s = "LOW";
                        break;
                    default:
                        s = "";
                        break;
                }
                return s;
            }
        }

        /// <summary>
        /// Writes one 'ADDRESS: ' line per array entry, each ending in CRLF, in array order.
        /// </summary>
        private string cabrilloAddress
        {
            get
            {
                string s = "";
                foreach (string address in Address)
                {
                    s += "ADDRESS: " + address + "\r\n";
                }
                return s;
            }
        }

        private string cabrilloSoapbox
        {
            get
            {
                string s = "";
                foreach (string sb in Soapbox)
                {
                    s += "SOAPBOX: " + sb + "\r\n";
                }
                return s;
            }
        }

        public string Cabrillo
        {
            get
            {
                return cabrilloHeader + cabrilloBody + cabrilloFooter;
            }
        }

        public string cabrilloHeader
        {
            get
            {
                // With SingleOp, Cw and Low the CATEGORY line reads 'SINGLE-OP CW LOW'. The
                // address and soapbox blocks carry their own line endings, so {5} and {7} get no
                // CRLF of their own.
                return String.Format(
                    "START-OF-LOG: 2.0\r\n"
                        + "CONTEST: {0}\r\nCALLSIGN: {1} \r\nCATEGORY: {2}\r\nCLAIMED-SCORE: {3}\r\n"
                        + "NAME: {4}\r\n{5}" + "CLUB: {6}\r\n{7}",
                    CabrilloTitle,
                    EntrantCallsign,
                    string.Format("{0} {1} {2}", cabrilloOperatorCategory, CabrilloModeCategory, cabrilloPowerCategory),
                    TotalPoints.ToString(),
                    Name,
                    cabrilloAddress,
                    Club,
                    cabrilloSoapbox);
            }
        }

        public string cabrilloFooter
        {
            get
            {
                return "END-OF-LOG: \r\n";
            }
        }
    }
}

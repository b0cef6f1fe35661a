/*
 * Plain data holder for one entry's cover sheet. Contest, section, date and band are typed values,
 * power is a double, the two antenna heights are integers and every other field is a string. It
 * has no checks or defaults of its own, so each field starts at its type's default.
 */
namespace QuavaVan
{
    /// <summary>
    /// Cover sheet of an RSGB VHF contest entry (the EDI header fields)
    /// </summary>
    public class RsgbVhfContestCoverSheet
    {
        /// <summary>
        /// Left unset, this is C50MHzTrophyContest, the first member of RsgbContestId, rather than
        /// an empty value.
        /// </summary>
        public RsgbContestId ContestId;
        public RsgbContestSection Section;
        public RsgbContestDate Date;
        public RsgbContestBand Band;
        public string PCall;
        public string PWWLo;
        public string PExch;
        public string PAdr1;
        public string PAdr2;
        public string PClub;
        public string RName;
        public string RCall;
        public string RAdr1;
        public string RAdr2;
        public string RPoCo;
        public string RCity;
        public string RCoun;
        public string RPhon;
        public string RHBbs;
        public string MOpe1;
        public string MOpe2;
        public string STxEq;
        public double SPowe;
        public string SRxEq;
        public string SAnte;
        public int SAntHAgl;
        public int SAntHAsl;
        public string Remarks;
    }
}

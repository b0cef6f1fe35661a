namespace QuavaVan
{
    /// <summary>
    /// RSGB VHF contests known to RsgbContest
    /// </summary>
    public enum RsgbContestId
    {
        C50MHzTrophyContest,
        C50MHzUkac,
        C70MHzTrophyContest,
        C70MHzCumulativesContest,
        C70MHzUkac,
        C70MHzSecondContest,
        C50MHzSecondContest,
        C144MHzCWMarconi,
        C70MHzContestCW,
        C432MHzUkac,
        C50MHzContestCW
    }

    public enum RsgbContestBandId { B50MHz, B70MHz, B144MHz, B432MHz }

    /// <summary>
    /// Scoring rules of the RSGB VHF contests (points per km, and the multipliers used)
    /// </summary>
    public enum RsgbScoringRule { RSGBStandard, KM, M1, M2, M3, M4, M5 }

    public enum RsgbHfContestId { Rsgb80mClubChampionship2012 }

    public enum RsgbHfContestOperatorCategory { SingleOp, MultiOp, Swl, Checklog }

    public enum RsgbHfContestModeCategory { Cw, Ssb, Data, Mixed }

    public enum RsgbHfContestPowerCategory { Qrp, Low, High }
}

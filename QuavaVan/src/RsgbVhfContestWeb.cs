/*
 * Small value types describing RSGB VHF contests: a section with an abbreviation and a display
 * title, a start date shown as a long date, and a band. The band converts between an
 * RsgbContestBandId and its text name in both directions for four bands and throws on any other.
 */
using System;

namespace QuavaVan
{
    /// <summary>
    /// Describes a contest section
    /// </summary>
    public struct RsgbContestSection
    {
        public string Abbreviation;
        public string Title;
        public RsgbContestSection(string abbreviation, string title)
        {
            Abbreviation = abbreviation;
            Title = title;
        }
        public override string ToString()
        {
            return Title;
        }
    }

    /// <summary>
    /// Describes a contest start date (helper for Get Contest web service)
    /// </summary>
    public struct RsgbContestDate
    {
        public DateTime StartDate;
        public override string ToString()
        {
            // Formatted with the current culture's long date pattern.
            return StartDate.ToLongDateString();
        }
    }

    /// <summary>
    /// Describes a contest band (helper for Get Contest web service)
    /// </summary>
    public struct RsgbContestBand
    {
        public RsgbContestBandId BandId;
        public RsgbContestBand(RsgbContestBandId bandId)
        {
            BandId = bandId;
        }
        /// <summary>
        /// Throws for any name that BandIdFromBandName rejects.
        /// </summary>
        public RsgbContestBand(string bandName)
        {
            BandId = BandIdFromBandName(bandName);
        }
        public override string ToString()
        {
            return BandNameFromBandId(BandId);
        }
        public static RsgbContestBandId BandIdFromBandName(string name)
        {
            // Matching ignores case but not spacing: '144 mhz' gives B144MHz while '144MHz'
            // throws, and a null name throws at ToUpperInvariant.
            RsgbContestBandId id = RsgbContestBandId.B50MHz;
            switch (name.ToUpperInvariant())
            {
                case "50 MHZ":
                    id = RsgbContestBandId.B50MHz;
                    break;
                case "70 MHZ":
                    id = RsgbContestBandId.B70MHz;
                    break;
                case "144 MHZ":
                    id = RsgbContestBandId.B144MHz;
                    break;
                case "432 MHZ":
                    id = RsgbContestBandId.B432MHz;
                    break;
                default:
                    throw new Exception(string.Format("Band {0} is not valid for RSGB VHF Contests", name));
            }
            return id;
        }
        /// <summary>
        /// Produces the mixed-case form, so BandIdFromBandName(BandNameFromBandId(id)) returns id
        /// for all four bands.
        /// </summary>
        public static string BandNameFromBandId(RsgbContestBandId id)
        {
            string name="";
            switch (id)
            {
                case RsgbContestBandId.B50MHz:
                    name = "50 MHz";
                    break;
                case RsgbContestBandId.B70MHz:
                    name = "70 MHz";
                    break;
                case RsgbContestBandId.B144MHz:
                    name = "144 MHz";
                    break;
                case RsgbContestBandId.B432MHz:
                    name = "432 MHz";
                    break;
                default:
                    throw new Exception(string.Format("Band {0} is not valid for RSGB VHF Contests", id.ToString()));
            }
            return name;
        }
    }
}

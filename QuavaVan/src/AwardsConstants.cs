using System;
using System.Globalization;

namespace QuavaVan
{
    /// <summary>
    /// Values shared with the club's award service: the award identifiers sent with an
    /// application, the band as a number and the "no date" value.
    /// </summary>
    public static class AwardsConstants
    {
        public enum AwardId
        {
            None,
            CenturyBasic, CenturySilver, CenturyGold, CenturyDiamond,
            Platinum, Platinum250, Platinum500,
            RCC, _1xQRP, _2xQRP, NANFA, Millionaire, WAS, Prefix, Spectrum,
            FDUDownUnder, FDUDownUnderPrestige, FDUGold25, FDUGold50, FDUGold75, FDUNightmare, FDUFiveDayQrpQsos
        }

        public static readonly DateTime Year1900 = new DateTime(1900, 1, 1);

        /// <summary>
        /// Band name as a wavelength in metres, e.g. "40m" gives 40 and "70cm" gives 0.7; -1 if not a band.
        /// </summary>
        public static float BandToFloat(string band)
        {
            string b = band.Trim().ToLowerInvariant();
            float scale = 1f;
            if (b.EndsWith("mm"))
            {
                scale = 0.001f;
            }
            else if (b.EndsWith("cm"))
            {
                scale = 0.01f;
            }
            string number = b.TrimEnd('m', 'c');
            if (!float.TryParse(number, NumberStyles.Float, CultureInfo.InvariantCulture, out float value))
            {
                return -1;
            }
            return value * scale;
        }
    }
}

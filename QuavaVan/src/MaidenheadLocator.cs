/*
 * Turns a 4- or 6-character locator into the latitude and longitude of its square's centre, in
 * radians. Distance then applies the spherical law of cosines on a 6371 km sphere. Input is
 * trimmed and upper-cased first, and anything else throws ArgumentException.
 */
using System;

namespace QuavaVan
{
    /// <summary>
    /// Maidenhead (QTH) locator arithmetic
    /// </summary>
    internal static class MaidenheadLocator
    {
        private const double EarthRadiusKm = 6371.0;

        /// <summary>
        /// Great-circle distance in km between the centres of two 4 or 6 character locators.
        /// </summary>
        public static double Distance(string locator1, string locator2)
        {
            ToLatLong(locator1, out double lat1, out double lon1);
            ToLatLong(locator2, out double lat2, out double lon2);
            double a = Math.Sin(lat1) * Math.Sin(lat2) + Math.Cos(lat1) * Math.Cos(lat2) * Math.Cos(lon2 - lon1);
            // Clamping stops rounding from pushing the cosine past ±1, where Acos would return
            // NaN. Identical locators give 0.
            return EarthRadiusKm * Math.Acos(Math.Max(-1.0, Math.Min(1.0, a)));
        }

        /// <summary>
        /// Centre of the locator square, in radians. Throws for a malformed locator.
        /// </summary>
        private static void ToLatLong(string locator, out double lat, out double lon)
        {
            string loc = locator.Trim().ToUpperInvariant();
            if ((loc.Length != 4 && loc.Length != 6)
                || loc[0] < 'A' || loc[0] > 'R' || loc[1] < 'A' || loc[1] > 'R'
                || !char.IsDigit(loc[2]) || !char.IsDigit(loc[3])
                || (loc.Length == 6 && (loc[4] < 'A' || loc[4] > 'X' || loc[5] < 'A' || loc[5] > 'X')))
            {
                throw new ArgumentException("Invalid locator: " + locator);
            }
            // The field letter A–R picks a 20° longitude or 10° latitude band counted from -180 or
            // -90, and the digit adds 2° or 1°. For "JO01", lon = 9·20−180+0 = 0 and lat =
            // 14·10−90+1 = 51.
            double lonDeg = (loc[0] - 'A') * 20 - 180 + (loc[2] - '0') * 2;
            double latDeg = (loc[1] - 'A') * 10 - 90 + (loc[3] - '0');
            if (loc.Length == 6)
            {
                // The subsquare letter A–X splits the square into 24 steps of 2/24° longitude and
                // 1/24° latitude. Adding half a step moves to the centre.
                lonDeg += (loc[4] - 'A') * (2.0 / 24) + 1.0 / 24;
                latDeg += (loc[5] - 'A') * (1.0 / 24) + 0.5 / 24;
            }
            else
            {
                // Half of the 2°×1° square, so "JO01" centres at 1°E, 51.5°N.
                lonDeg += 1.0;
                latDeg += 0.5;
            }
            lat = latDeg * Math.PI / 180;
            lon = lonDeg * Math.PI / 180;
        }
    }
}

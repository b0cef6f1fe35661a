using System;
using System.Globalization;   // for NumberFormatInfo

namespace AdifUtilities
{
    /// <summary>
    /// Holds an immutable latitude or longitude. It keeps both the numeric value and the exact text
    /// it was parsed from, so output can reproduce the input format.
    /// </summary>
    public sealed class Location
    {
        double asNumber;
        bool latitude;
        string originalData;

        /// <summary>
        /// Instances are created only by TryParse. Both constructors are private.
        /// </summary>
        Location()
        {
            throw new ArgumentException("Parameterless constructor is not allowed", "AdifUtilities.Location");
        }

        Location(double d, bool latitude, string originalData)
        {
            this.latitude = latitude;
            this.asNumber = d;
            this.originalData = originalData;
        }

        public bool Latitude
        {
            get { return latitude; }
        }

        /// <summary>
        /// Returns a string suitable for saving in an ADIF file as a Latitude or a Longitude e.g. N012 31.100 or W017 20.500
        /// </summary>
        public string AsAdifString
        {
            get
            {
                // Text that already starts with a letter (the ADIF compass form) is returned
                // unchanged. Only numeric input is converted.
                if (char.IsLetter(originalData[0]))
                    return originalData;
                else
                {
                    char compass = ' ';
                    double value = asNumber;
                    if (latitude)
                    {
                        if (value < 0)
                        {
                            compass = 'S';
                            value = -value;
                        }
                        else
                        {
                            compass = 'N';
                        }
                    }
                    else
                    {
                        // This matches TryParse, which stores W180 as +180. A longitude of -180 is
                        // written as E180, the same as +180.
                        if (value == -180)
                        {
                            compass = 'E';
                            value = 180;
                        }
                        else if (value < 0)
                        {
                            compass = 'W';
                            value = -value;
                        }
                        else
                        {
                            compass = 'E';
                        }
                    }
                    // For example, 20.5 gives degrees 20 and minutes 30. The output is "N020
                    // 30.000", and the "000" format zero-pads the degrees to three digits.
                    int deg = (int)Math.Floor(value);
                    double min = Math.Round((value - deg) * 60, 3, MidpointRounding.AwayFromZero);
                    if (min >= 60)
                    {
                        deg++;
                        min = 0;
                    }
                    return compass.ToString() + deg.ToString("000") + " " + min.ToString("00.000", NumberFormatInfo.InvariantInfo);
                }
            }
        }

        /// <summary>
        /// Returns a string suitable for saving in an ADIF file as a Latitude or a Longitude e.g. 3.123450 or -17.345010
        /// </summary>
        public string AsAdifNumber
        {
            get
            {
                // This is the reverse of AsAdifString: compass-form input is converted to a
                // decimal, and numeric input is returned unchanged.
                if (char.IsLetter(originalData[0]))
                    return asNumber.ToString("0.000000", NumberFormatInfo.InvariantInfo);
                else
                    return originalData;
            }
        }


        public override bool Equals(object obj)
        {
            Location other = obj as Location;
            if (other == null)
                return false;
            // Equality compares only the value and the axis, not the original text. "N020 30.000"
            // equals a latitude parsed from "20.5".
            return latitude == other.latitude && this.asNumber == other.asNumber;
        }

        public bool Equals(Location obj)
        {
            if (obj == null)
                return false;
            return latitude == obj.latitude && this.asNumber == obj.asNumber;
        }

        public override int GetHashCode()
        {
            // Truncating toward zero keeps equal values on equal hashes. For example, 20.5 and
            // 20.9 share hash 20.
            return (int)asNumber;
        }

        public static bool TryParse(string s, bool latitude, out Location loc)
        {
            // given a string attempt to parse it as a number e.g. -93.234567 (negatives are South and West).
            // If successful then return a Location in loc else return false
            bool result = false;
            loc = null;

            double d;
            // Only a leading sign and a decimal point are allowed, using the invariant culture.
            // Exponents, spaces and thousands separators fail.
            result = double.TryParse(s, System.Globalization.NumberStyles.AllowLeadingSign | System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.CultureInfo.InvariantCulture.NumberFormat, out d);
            if (result)
            {
                // The range includes both ends: -90 to 90 for latitude and -180 to 180 for
                // longitude. Out-of-range values fail, and loc stays null.
                result = (d >= (latitude ? -90.0 : -180.0)) && (d <= (latitude ? 90.0 : 180.0));
                if (result)
                    loc = new Location(d, latitude, s);
            }
            return result;
        }

        /// <summary>
        /// TryParse - given a Location in Adif format, tries to convert to a number, and tells whether that number is a Latitude (true) or Longitude (false)
        /// Input can be something like N019 40.000
        /// </summary>
        /// <param name="s"> input location in Adif format</param>
        /// <param name="loc"> the Location, which includes a "Latitude" boolean showing whether it's a Latitude (true) or a Longitude (false) </param>
        /// <returns> success or failure </returns>
        public static bool TryParse(string s, out Location loc)
        {
            // given a string attempt to parse it as a Latitude or a Longitude.  If successful then return a Location in loc else return false
            // Valid Latitudes and Longitudes are a compass direction followed by degrees and minutes e.g. N025 32.900 
            bool result = false;
            bool latitude = false;
            double doubleResult = double.NaN;
            char compass = ' ';

            // Only the fixed 11-character layout is accepted: compass, 3 degree digits, a space,
            // then minutes as 2 digits, a point and 3 digits. For example, "N025 32.900".
            if (s.Length == 11)
            {
                // The compass letter may be in either case. The original text keeps the case the
                // user gave.
                compass = char.ToUpperInvariant(s[0]);
                string deg = s.Substring(1, 3);
                string minutes = s.Substring(5, 6);
                char space = s[4];
                char point = s[7];

                int degInt;
                double minutesDouble;

                if (space == ' ' && point == '.' && int.TryParse(deg, NumberStyles.None, CultureInfo.InvariantCulture.NumberFormat, out degInt) && double.TryParse(minutes, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture.NumberFormat, out minutesDouble))
                {
                    switch (compass)
                    {
                        case 'N':
                        case 'S':
                            latitude = true;
                            // Minutes must be below 60. At exactly 90 degrees they must be zero,
                            // so "N090 00.000" passes and "N090 00.100" fails.
                            if (degInt <= 90 && ((degInt != 90 || minutesDouble == 0) && minutesDouble < 60))
                            {
                                // For example, N025 32.900 gives 25 + 32.9/60 = 25.548333. S gives
                                // the negative of that.
                                doubleResult = degInt + minutesDouble / 60;
                                if (compass == 'S')
                                    doubleResult = -doubleResult;
                                result = true;
                            }
                            break;
                        case 'E':
                        case 'W':
                            latitude = false;
                            if (degInt <= 180 && ((degInt != 180 || minutesDouble == 0) && minutesDouble < 60))
                            {
                                doubleResult = degInt + minutesDouble / 60;
                                result = true;
                                if (compass == 'W')
                                    doubleResult = -doubleResult;
                                // W180 and E180 are the same meridian, so both are stored as +180.
                                if (doubleResult == -180)
                                    doubleResult = 180;
                                result = true;
                            }
                            break;
                    }
                }
            }

            if (result)
                loc = new Location(doubleResult, latitude, s);
            else
                loc = null;

            return result;
        }
    }
}

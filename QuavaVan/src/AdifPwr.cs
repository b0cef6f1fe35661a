using System;
using System.Linq;
using ControlLibrary;

namespace QuavaVan
{
    /// <summary>
    /// ADIF enumeration for transmit power references
    /// </summary>
    public class AdifPwr
    {
        /// <summary>
        /// Convert the UI string to a double, range checked
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static double StringToDb(string value)
        {
            double power = Utilities.PowerStringToDouble(value);

            // IF this is out of bounds - range check it
            if ((power < 0) || (power > 10000))
            {
                // The valid range is 0 to 10000 inclusive and anything outside becomes 0, e.g. -5
                // or 10001 gives 0, while 10000 is kept.
                power = 0;
            }

            return power;
        }

        public static double Normalize(double value)
        {
            //normalize data read back from the db
            if ((value < 0) || (value > 10000))
            {
                // Same 0 to 10000 bound as StringToDb.
                value = 0;
            }

            return value;
        }
    }
}

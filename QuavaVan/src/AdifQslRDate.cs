using System;
using ControlLibrary;

namespace QuavaVan
{
    /// <summary>
    /// =dbo.[QSO].QSLRECVD 'Y' 'I'
    /// </summary>
    public class AdifQslRDate
    {
        /// <summary>
        /// Ensures the QSLRDATE is valid --
        /// the datetime must not be before 1/1/1900:00:00:00
        /// the supplied QSLRECVD must be valid.
        /// </summary>
        public static DateTime StringToDb(DateTime value, string qslRcvd)
        {
            // if the qslRcvd is invalid or the value is basically "null" db value
            if ((qslRcvd.LastIndexOfAny(AdifQslRDate.dateValidValues) < 0) || (value < Utilities.Year1900))
            {
                // Set it to equal the "null" set by database default value
                value = Utilities.Year1900;
            }
            return value;
        }

        /// <summary>
        ///  Y or I
        /// </summary>
        public static char[] dateValidValues = new char[] { 'Y', 'I' };
    }
}

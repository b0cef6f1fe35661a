using System;
using ControlLibrary;

namespace QuavaVan
{
    /// <summary>
    /// =dbo.[QSO].QSLSENT 'Y' 'Q' 'I'
    /// </summary>
    public class AdifQslSDate
    {
        /// <summary>
        /// Ensures the QSLSDATE is valid --
        /// the datetime must not be before 1/1/1900:00:00:00
        /// the supplied QSLSENT must be valid.
        /// </summary>
        public static DateTime StringToDb(DateTime value, string qslSent)
        {
            // if the qslSent is invalid or the value is basically "null" db value
            if ((qslSent.LastIndexOfAny(AdifQslSDate.dateValidValues) < 0) || (value < Utilities.Year1900))
            {
                value = Utilities.Year1900;
            }
            return value;
        }

        /// <summary>
        ///  Y, Q or I
        /// </summary>
        public static char[] dateValidValues = new char[] { 'Y', 'Q', 'I' };
    }
}

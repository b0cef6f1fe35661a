using System;




namespace QuavaVan.FistsActivities
{
    class MechanicalKeyDaysConverter : KeyTypeConverter
    {
        protected MechanicalKeyDaysConverter() { }

        /// <summary>
        /// Create an instance of the Converter for the specified year.  This allows for rule changes from year to year
        /// </summary>
        /// <param name="year">Year for which we want a conversion</param>
        /// <returns>an appropriate class for the given year</returns>
        public static KeyTypeConverter Create(int year)
        {
            // Reject activities before 2016
            if (year >= 2025)
            {
                // USBs disallowed from 2025
                return new KeyTypeConverter_2025(new string[] { "SK", "SS", "BUG", "FAB" });
            }
            if (year >= 2023)
            {
                return new MechanicalKeyWeekConverter_2023();
            }

            if (year >= 2021)
            {
                return new MechanicalKeyDaysConverter_2021();
            }

            if (year >= 2020)
            {
                return new MechanicalKeyDaysConverter_2020();
            }

            if (year >= 2016)
            {
                return new MechanicalKeyDaysConverter_2016();
            }
            return null;
        }
    }
}

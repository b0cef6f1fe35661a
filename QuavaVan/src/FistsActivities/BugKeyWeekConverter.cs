/*
 * From 2025 on, Create returns a KeyTypeConverter_2025 set up with "BUG" and "FAB"; earlier years
 * get null.
 */
using System.Windows.Forms;

namespace QuavaVan.FistsActivities
{
    class BugKeyWeekConverter : KeyTypeConverter
    {
        protected BugKeyWeekConverter() { }

        public static new KeyTypeConverter Create(int year)
        {
            if (year >= 2025)
            {
                return new KeyTypeConverter_2025(new[] { "BUG", "FAB" });
            }
            else { return null; }     
        }
    }
}


/*
 * Three factories that each pick the 2025 sprint converter with its own accepted key set: bug keys
 * (BUG, FAB), straight keys (SK, SS), or all mechanical keys (the four together). Any year before
 * 2025 gives null, so callers must check for null before calling Convert.
 */
namespace QuavaVan.FistsActivities
{
    internal class BugKey24HourSprintsConverter : KeyTypeConverter
    {
        protected BugKey24HourSprintsConverter() : base() { }

        public static KeyType24HourSprintsConverter Create(int year)
        {
            KeyType24HourSprintsConverter converter;

            if (year < 2025)
            {
                converter = null;
            }
            else
            {
                converter = new KeyType24HourSprintsConverter_2025(new string[] {"BUG", "FAB"});
            }

            return converter;
        }
    }

    internal class StraightKey24HourSprintsConverter : KeyTypeConverter
    {
        protected StraightKey24HourSprintsConverter() : base() { }

        public static KeyType24HourSprintsConverter Create(int year)
        {
            KeyType24HourSprintsConverter converter;

            if (year < 2025)
            {
                converter = null;
            }
            else
            {
                converter = new KeyType24HourSprintsConverter_2025(new string[] { "SK", "SS" });
            }

            return converter;
        }
    }

    internal class MechanicalKey24HourSprintsConverter : KeyTypeConverter
    {
        protected MechanicalKey24HourSprintsConverter() : base() { }

        public static KeyType24HourSprintsConverter Create(int year)
        {
            KeyType24HourSprintsConverter converter;

            if (year < 2025)
            {
                converter = null;
            }
            else
            {
                // This set joins the straight and bug sets, so a QSO made with any of these four
                // keys is accepted.
                converter = new KeyType24HourSprintsConverter_2025(new string[] { "SK", "SS", "BUG", "FAB" });
            }

            return converter;
        }
    }
}

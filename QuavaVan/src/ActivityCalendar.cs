/*
 * Holds a versioned set of activity groups and finds a group by key or one activity by key and
 * year. Activity lookups first check a lazily built, process-wide map of disabled activities read
 * from application settings. A key disabled from a given year hides that year and every later one.
 * If reading that map throws, the stored setting is cleared and the activity counts as enabled.
 */
using System;
using System.Collections.Generic;

namespace QuavaVan
{
    public partial class ActivityCalendar
    {
        public int Version;
        public DateTime LastUpdated;
        public ActivityGroup[] Groups;

        public static int FistsCalendarVersion
        {
            get
            {
                // Parsed once and cached: the version string is split on "$", "Revision", ":" and
                // spaces with empty entries dropped, and the first remaining token is parsed as an
                // integer.
                if (intCalendarVersion <= 0)
                {
                    var sa = vssCalendarVersion.Split(new string[] { "$", "Revision", ":", " " }, System.StringSplitOptions.RemoveEmptyEntries);
                    intCalendarVersion = int.Parse(sa[0]);
                }

                return intCalendarVersion;
            }
        }

        private ActivityCalendar()
        {
        }


        public ActivityCalendar(int version, DateTime lastUpdated, ActivityGroup[] activities)
        {
            this.Version = version;
            this.LastUpdated = lastUpdated;
            this.Groups = activities;
        }


        /// <summary>
        /// Linear search that returns the first group with a matching key, or null when none
        /// matches.
        /// </summary>
        public ActivityGroup GetActivityGroup(string key)
        {
            ActivityGroup a = null;
            foreach (ActivityGroup ag in this.Groups)
            {
                if (ag.Key == key)
                {
                    a = ag;
                    break;
                }
            }

            return a;
        }

        public FistsActivity GetActivity(string key, int year, bool showAll)
        {
            FistsActivity a = null;

            // Yields null when the key is disabled for this year, when the year is before 2013 and
            // showAll is false, or when the group has no activity for that year.
            if (IsActivityEnabled(key, year))
            {
                if ((year >= 2013) || (showAll))
                {
                    foreach (ActivityGroup ag in this.Groups)
                    {
                        if (ag.Key == key)
                        {
                            foreach (FistsActivity fa in ag.Activities)
                            {
                                if (fa.Year == year)
                                {
                                    a = fa;
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            return a;
        }

        #region Activity Disable/Restoration
        internal static Dictionary<string, int> ActivityDisables
        {
            get
            {
                // Built on first access from a setting of comma-separated "key&year" pairs. For
                // example, "A&2015" disables A for 2015 onward. A duplicate key or a pair without
                // "&" throws here, and the map stays unbuilt.
                if (_activityDisables == null)
                {
                    Properties.Settings settings = Properties.Settings.Default;
                    Dictionary<string, int> disables = new Dictionary<string, int>();

                    if (!string.IsNullOrEmpty(settings.ActivityDisables))
                    {
                        foreach (string sa in settings.ActivityDisables.Split(new char[] { ',' }))
                        {
                            string[] sb = sa.Split(new char[] { '&' });
                            disables.Add(  //activity key, year to disable FROM
                                sb[0],
                                int.Parse(sb[1]));
                        }
                    }

                    _activityDisables = disables;
                }

                return _activityDisables;
            }
        }

        private static bool IsActivityEnabled(string activityKey, int year)
        {
            bool isEnabled = true;

            try
            {
                if (ActivityDisables.ContainsKey(activityKey))
                {
                    if (year >= ActivityDisables[activityKey])
                    {
                        isEnabled = false;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Log("ActivityCalendar.IsActivityEnabled", ex);
                // Clearing the in-memory setting means the next access builds an empty map. Save
                // failures are swallowed.
                try
                {
                    Properties.Settings settings = Properties.Settings.Default;
                    settings.ActivityDisables = string.Empty;
                    settings.Save();
                }
                catch { }
            }
            return isEnabled;
        }
        #endregion

    }
}

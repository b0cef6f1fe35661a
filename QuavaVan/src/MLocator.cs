using System;
using System.Collections.Generic;

namespace QuavaVan
{
    /// <summary>
    /// One instance is shared per upper-cased locator text, and the class keeps reference equality,
    /// which is what lets distanceCeilingCache find an earlier result. Both caches are plain
    /// dictionaries with no locking and no eviction; they grow with every new locator and pair.
    /// </summary>
    internal class MLocator
    {
        /// <summary>
        /// A locator cache to save extracting the locators repeatedly
        /// </summary>
        private static readonly Dictionary<string, MLocator> locatorCache = new Dictionary<string, MLocator>(1000);

        /// <summary>
        /// Save distance calculations to avoid repeated calculation
        /// </summary>
        private readonly Dictionary<MLocator, int> distanceCeilingCache = new Dictionary<MLocator, int>(1000);

        /// <summary>
        /// The locator value
        /// </summary>
        private readonly string value;

        /// <summary>
        /// It's private, use GetMLocator.
        /// 
        /// Only creates a locator if the <paramref name="value"/> is valid.
        /// </summary>
        /// <param name="value"></param>
        /// <remarks>
        /// This could be done better by some validation on the value and throwing an exception if it's invalid.
        /// 
        /// This could be merged into one static method and the other checks in GetMLocator
        /// </remarks>
        private MLocator(string value)
        {
            this.value = value;
        }

        /// <summary>
        /// Convenient for testing and logging
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return this.value;
        }

        /// <summary>
        /// Validate a given locator and return a representative <see cref="MLocator"/> if it's valid. Otherwise null.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        /// <remarks>
        /// Uses the <see cref="Utilities"/> <see cref="Utilities.IsValidLocator(string)"/> to validate the locator.
        /// </remarks>
        public static MLocator GetMLocator(string value)
        {
            // Upper-casing first makes "io91" and "IO91" share one cached instance. A null value
            // throws here.
            value = value.ToUpper();
            MLocator locator;

            if (locatorCache.TryGetValue(value, out locator))
            {
                return locator;
            }

            // Invalid values are never cached, so they are validated again on every call.
            if (Utilities.IsValidLocator(value))
            {
                // Will always be valid by this point
                locator = new MLocator(value);
                locatorCache.Add(value, locator);
            }
            else
            {
                locator = null;
            }

            return locator;
        }

        /// <summary>
        /// Transforms the locator into a 6-character locator by adding defaults.
        /// 
        /// This is to enable nice comparision of locators made up of 2, 4 or 6 characters
        /// 
        /// e.g.
        /// AA == AA44LL
        /// AA44 == AA44LL
        /// </summary>
        /// <returns></returns>
        private string Get6CharacterLocator()
        {
            // Pads a 2 or 4 character locator to 6, so "IO" becomes "IO44LL" and "IO91" becomes
            // "IO91LL". '4' and 'L' lie near the middle of the 0-9 and A-X ranges. Only the first
            // 6 characters of a longer locator are used.
            char[] loc = new char[6];

            int i = 0;
            // The four NULs give a 2-character value enough characters to reach position 6; a NUL
            // marks a position to fill with its default.
            string valueWithEnd = this.value + '\0' + '\0' + '\0' + '\0';

            // To speed things up, I could just transfer characters a block run at a time (e.g. "this.value.substring(i), if (i == 1) loc[i] = '4';") but this is clearer...
            foreach (char c in valueWithEnd)
            {
                switch (i)
                {
                    case 0:
                    case 1:
                        loc[i] = c;
                        break;
                    case 2:
                    case 3:
                        if (c == 0)
                        {
                            loc[i] = '4';
                        }
                        else
                        {
                            loc[i] = c;
                        }
                        break;
                    case 4:
                    case 5:
                        if (c == 0)
                        {
                            loc[i] = 'L';
                        }
                        else
                        {
                            loc[i] = c;
                        }
                        break;
                }

                i += 1;
                if (i == 6)
                {
                    break;
                }
            }

            return new string(loc);
        }

        /// <summary>
        /// Returns ceiling distance in km between two locators rounded up.
        /// -1 if one locator starts with the other or the distance can't be calculated
        /// </summary>
        /// <param name="mLoc"></param>
        /// <returns>Distance ceiling. May be -1</returns>
        /// <remarks>
        /// Distances are cached locally for speedup
        /// </remarks>
        private int GetDistanceCeilingInt(MLocator mLoc)
        {
            // Each instance caches results keyed by the other locator, so a-to-b and b-to-a are
            // worked out and stored separately. A -1 result is cached as well.
            if (this.distanceCeilingCache.TryGetValue(mLoc, out int distanceCeiling))
            {
                return distanceCeiling;
            }

            try
            {
                // When one locator starts with the other, e.g. IO91 and IO91WM, the result is -1.
                // Identical locators of equal length still go through the distance calculation.
                if (mLoc.value.Length != this.value.Length &&
                    ((mLoc.value.Length > this.value.Length && mLoc.value.Substring(0, this.value.Length) == this.value) ||
                    (this.value.Length > mLoc.value.Length && this.value.Substring(0, mLoc.value.Length) == mLoc.value)))
                {
                    // If the locator lengths are different and the longest includes a portion of the shortest, then we can't say they are the same
                    distanceCeiling = -1;
                }
                else
                {
                    // Easiest to make comparison casting to 6 character locator (e.g. AA12 == AA12LL)
                    distanceCeiling = (int)(Math.Ceiling(MaidenheadLocator.Distance(this.Get6CharacterLocator(), mLoc.Get6CharacterLocator())));
                }
            }
            catch
            {
                // Shouldn't happen but just in case call it no distance
                distanceCeiling = -1;
            }

            this.distanceCeilingCache.Add(mLoc, distanceCeiling);

            return distanceCeiling;
        }

        /// <summary>
        /// Like <see cref="GetDistanceCeilingInt"/> but returns a string and takes strings as locator parameters
        /// </summary>
        /// <param name="myLoc"></param>
        /// <param name="loc"></param>
        /// <returns></returns>
        public static string GetDistanceCeilingString(string myLoc, string loc, bool kilometres)
        {
            // Empty when either locator is invalid or the distance is -1. Otherwise the result is
            // whole kilometres rounded up, or miles when kilometres is false.
            string distance = string.Empty;

            MLocator myLocator = MLocator.GetMLocator(myLoc);
            if (myLocator != null)
            {
                MLocator locator = MLocator.GetMLocator(loc);
                if (locator != null)
                {
                    int ceilingKm = myLocator.GetDistanceCeilingInt(locator);
                    if (ceilingKm > 0 && !kilometres)
                    {
                        // Miles are truncated after the kilometres were rounded up, e.g. 101 km
                        // times 0.6213712 is 62.76, which gives "62".
                        ceilingKm = (int)(ceilingKm * 0.6213712f);
                    }

                    if (ceilingKm >= 0)
                    {
                        distance = ceilingKm.ToString();
                    }
                }
            }

            return distance;
        }

        /// <summary>
        /// Like <see cref="GetDistanceCeilingString"/> but returns int
        /// </summary>
        /// <param name="myLoc"></param>
        /// <param name="loc"></param>
        /// <returns></returns>
        public static int GetDistanceCeilingInt(string myLoc, string loc)
        {
            // -1 covers both an invalid locator and the prefix case, so callers cannot tell them
            // apart.
            int distance = -1;

            MLocator myLocator = MLocator.GetMLocator(myLoc);
            if (myLocator != null)
            {
                MLocator locator = MLocator.GetMLocator(loc);
                if (locator != null)
                {
                    distance = myLocator.GetDistanceCeilingInt(locator);
                }
            }

            return distance;
        }

        /// <summary>
        /// Returns (non-integer) distance between two locators.
        /// </summary>
        /// <param name="mLoc"></param>
        /// <returns></returns>
        /// <remarks>
        /// This is not cached, because it's only used for the 2 metre WLs
        /// 
        /// If the locators have different lengths and the longest starts with the shortest, -1 is returned,
        /// e.g. FR20 vs FR2001, as these can't _reasonably_ be considered far enough apart.
        /// </remarks>
        public double GetTwoMetreDistance(MLocator mLoc)
        {
            // Unlike GetDistanceCeilingInt, this returns the unrounded distance and caches
            // nothing; any exception also gives -1.
            try
            {
                if (mLoc.value.Length != this.value.Length)
                {
                    if ((mLoc.value.Length > this.value.Length && mLoc.value.Substring(0, this.value.Length) == this.value) ||
                        (this.value.Length > mLoc.value.Length && this.value.Substring(0, mLoc.value.Length) == mLoc.value))
                    {
                        // If the locator lengths are different and the longest includes a portion of the shortest, then we can't say they are the same
                        return -1;
                    }
                }

                return MaidenheadLocator.Distance(this.Get6CharacterLocator(), mLoc.Get6CharacterLocator());
            }
            catch
            {
                return -1;
            }
        }
    }
}

/*
 * Maps string hole tags to HoleTagsEnum members and their integer values. The Safe overloads turn
 * an unparsable tag into 0, while the plain ones throw ArgumentException. The collection overloads
 * add up the value of each tag, so several flag tags combine into one number.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cosmos.XApi
{
    public static class HoleTags
    {
        public static bool Contains(IEnumerable<string> tags, HoleTagsEnum tag)
        {
            // A null tag list counts as not containing the tag.
            if (tags == null)
                return false;

            return tags.Contains(tag.ToString());
        }

        public static int GetFlagValueSafe(IEnumerable<string> tags)
        {
            return tags.Select(x => GetFlagValueSafe(x)).Sum();
        }

        public static int GetFlagValueSafe(string tag)
        {
            if (!Enum.TryParse(tag, out HoleTagsEnum enumValue))
            {
                return 0;
            }

            return (int)enumValue;
        }

        public static int GetFlagValue(IEnumerable<string> tags)
        {
            return tags.Select(x => GetFlagValue(x)).Sum();
        }

        public static int GetFlagValue(string tag)
        {
            if (Enum.TryParse(tag, out HoleTagsEnum enumValue))
            {
                return (int)enumValue;
            }

            throw new ArgumentException();
        }
    }
}

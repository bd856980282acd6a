/*
 * Walks both strings together, comparing whole digit runs by their numeric size and every other
 * character one at a time, case-insensitively in the current culture.
 */
using System;

namespace Calnoza.Utils
{
    /// <summary>
    /// Compares strings the way people read them: runs of digits by their number ("H2" before
    /// "H10"), the rest without regard to case.
    /// </summary>
    public static class StringLogicalComparer
    {
        public static int Compare(string s1, string s2)
        {
            // Null sorts before any string, and two nulls are equal.
            if (s1 == null) return s2 == null ? 0 : -1;
            if (s2 == null) return 1;

            int i = 0, j = 0;
            while (i < s1.Length && j < s2.Length)
            {
                if (char.IsDigit(s1[i]) && char.IsDigit(s2[j]))
                {
                    int si = i, sj = j;
                    while (i < s1.Length && char.IsDigit(s1[i])) i++;
                    while (j < s2.Length && char.IsDigit(s2[j])) j++;
                    // Leading zeros are dropped, so "007" and "7" tie and the walk goes on. After
                    // that, a longer run is the larger number. Runs are compared as text, never
                    // parsed, so any length works.
                    string n1 = s1.Substring(si, i - si).TrimStart('0');
                    string n2 = s2.Substring(sj, j - sj).TrimStart('0');
                    if (n1.Length != n2.Length) return n1.Length < n2.Length ? -1 : 1;
                    int c = string.CompareOrdinal(n1, n2);
                    if (c != 0) return c < 0 ? -1 : 1;
                }
                else
                {
                    int c = string.Compare(s1[i].ToString(), s2[j].ToString(), StringComparison.CurrentCultureIgnoreCase);
                    if (c != 0) return c;
                    i++;
                    j++;
                }
            }
            // One string has run out. The one with less left sorts first, so "a" comes before
            // "a1".
            return (s1.Length - i).CompareTo(s2.Length - j);
        }
    }
}

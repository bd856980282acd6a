namespace Galmevo.SPCommon
{
    using Galmevo.CommonDesign;
    using Galmevo.EVLibrary;
    using System.Collections.Generic;
    using System.Linq;
    using System;
    using System.Text.RegularExpressions;

    /// <summary>
    /// This class defines all blast properties that is common to blast entity
    /// between SP version.
    /// </summary>
    public abstract partial class SPBaseBlast : BaseEntityOwner, INodeOwner, IHoleOwner, IScalePrint
    {
        #region Find methods

        /// <summary>
        /// Finds the next hole by that matches the EBS Init ID provided, within the visible maps and searching each
        /// hole's initiating elements. If the blast map has selected holes, the next hole matching the ID will be
        /// selected (if it can be found). If no holes are selected, the first hole matching the ID will be selected.
        /// </summary>
        /// <param name="ebsInitID">The EBS Init ID of the hole to be found.</param>
        /// <param name="allowWildcards">Boolean flag to determine whether the init ID string should include support for
        /// wildcards, which include: '@' = ANY LETTER, '%' ANY DIGIT, '*' ANY SET OF CHARACTERS, '?'</param>
        /// <param name="visibleOnly">Boolean flag to indicate whether to return hole search results for only hole that are visible in the current main window.</param>
        /// <returns>The 1-based position of the selected hole among the matching holes (zero if no hole was found), and the number of matching holes.</returns>
        public Tuple<int, int> FindNextMatchingHoleByEBSInitID(string ebsInitID, bool allowWildcards = false, bool visibleOnly = false, FindHoleMode findType = FindHoleMode.ByEBSInitID)
        {
            // Find the hole(s) that have the matching EBS Init ID.
            List<BaseHole> matchingHoles;

            // Collect every hole that matches, across the whole blast (or only the visible holes).
            // The count of this full list is what goes back to the caller as the total.
            switch (findType)
            {
                case FindHoleMode.ByEBSInitID:
                    matchingHoles = FindMatchingHolesByEBSInitID(ebsInitID, allowWildcards, null, visibleOnly);
                    break;
                case FindHoleMode.ByWirelessBoosterID:
                    matchingHoles = this.FindMatchingHolesByWirelessBoosterID(ebsInitID, allowWildcards, null, visibleOnly);
                    break;
                case FindHoleMode.ByWirelessDrxID:
                    matchingHoles = this.FindMatchingHolesByWirelessDrxID(ebsInitID, allowWildcards, null, visibleOnly);
                    break;

                default:
                    matchingHoles = FindMatchingHolesByEBSInitID(ebsInitID, allowWildcards, null, visibleOnly);
                    break;
            }

            // Take the total before the list is cut down to the holes after the current selection.
            // The caller needs the full number of matches, not the number that remain.
            int matchingCount = matchingHoles.Count;
            int foundIndex = -1;

            // Each case must search the selected holes with the same matcher used for the full
            // list. Otherwise a selected hole could be missing from the full list and never serve
            // as the place to step from.
            switch (findType)
            {
                case FindHoleMode.ByEBSInitID:
                default:
                    // FindMatchingHoles sorts its results with the same ID ordering as the full
                    // list. Reversing them means the selected match that sorts last is checked
                    // first, so the next step always moves on from the furthest selected match.
                    foreach (BaseHole selectedHole in this.FindMatchingHolesByEBSInitID(ebsInitID, allowWildcards, this.Selected().OfType<BaseHole>(), visibleOnly).AsEnumerable().Reverse())
                    {
                        // foundIndex is the 0-based position of that selected hole in the full
                        // sorted list.
                        foundIndex = matchingHoles.LastIndexOf(selectedHole);
                        if (foundIndex >= 0)
                        {
                            // Only cut the list when at least one match comes after the selected
                            // hole. Example: 5 matches, selected hole at index 1, so Skip(2)
                            // leaves the matches at indexes 2, 3 and 4.
                            if (matchingHoles.Count > foundIndex + 1)
                            {
                                matchingHoles = matchingHoles.Skip(foundIndex + 1).ToList();
                            }
                            else
                            {
                                // The selected hole is the last match. Keeping the full list and
                                // resetting to -1 makes the search wrap round to the first match.
                                foundIndex = -1;
                            }

                            // Stop at the furthest selected match. Earlier selected holes do not
                            // affect where the next step goes.
                            break;
                        }
                    }

                    break;
                case FindHoleMode.ByWirelessBoosterID:
                    foreach (BaseHole selectedHole in this.FindMatchingHolesByWirelessBoosterID(ebsInitID, allowWildcards, this.Selected().OfType<BaseHole>(), visibleOnly).AsEnumerable().Reverse())
                    {
                        foundIndex = matchingHoles.LastIndexOf(selectedHole);
                        if (foundIndex >= 0)
                        {
                            if (matchingHoles.Count > foundIndex + 1)
                            {
                                matchingHoles = matchingHoles.Skip(foundIndex + 1).ToList();
                            }
                            else
                            {
                                foundIndex = -1;
                            }

                            break;
                        }
                    }

                    break;
                case FindHoleMode.ByWirelessDrxID:
                    foreach (BaseHole selectedHole in this.FindMatchingHolesByWirelessDrxID(ebsInitID, allowWildcards, this.Selected().OfType<BaseHole>(), visibleOnly).AsEnumerable().Reverse())
                    {
                        foundIndex = matchingHoles.LastIndexOf(selectedHole);
                        if (foundIndex >= 0)
                        {
                            if (matchingHoles.Count > foundIndex + 1)
                            {
                                matchingHoles = matchingHoles.Skip(foundIndex + 1).ToList();
                            }
                            else
                            {
                                foundIndex = -1;
                            }

                            break;
                        }
                    }

                    break;
            }

            // All current selection is cleared, not only holes, so exactly one hole is left
            // selected after the step.
            this.SelectNone();

            // The list is either the full match list (nothing selected, or wrapping round) or only
            // the matches after the selected hole. Its first entry is the hole to select.
            var nextSelectedHole = matchingHoles.FirstOrDefault();
            if (nextSelectedHole == null)
            {
                // No hole matched at all, so report position zero.
                foundIndex = 0;
            }
            else
            {
                // Convert to the 1-based position of the new hole. Example: selected at index 1
                // gives 1 + 2 = 3, which is the 1-based position of index 2. When nothing was
                // selected, or the search wrapped, -1 + 2 = 1.
                foundIndex += 2;
                nextSelectedHole.Selected = true;
            }

            return new Tuple<int, int>(foundIndex, matchingCount);
        }

        /// <summary>
        /// Finds the next hole by that matches the Wireless Booster ID provided, within the visible maps and searching each
        /// hole's initiating elements. If the blast map has selected holes, the next hole matching the ID will be
        /// selected (if it can be found). If no holes are selected, the first hole matching the ID will be selected.
        /// </summary>
        /// <param name="ebsInitID">The Wireless Booster ID of the hole to be found.</param>
        /// <param name="allowWildcards">Boolean flag to determine whether the init ID string should include support for
        /// wildcards, which include: '@' = ANY LETTER, '%' ANY DIGIT, '*' ANY SET OF CHARACTERS, '?'</param>
        /// <param name="visibleOnly">Boolean flag to indicate whether to return hole search results for only hole that are visible in the current main window.</param>
        /// <returns>The 1-based position of the selected hole among the matching holes (zero if no hole was found), and the number of matching holes.</returns>
        public Tuple<int, int> FindNextMatchingHoleByWirelessBoosterID(string ebsInitID, bool allowWildcards = false, bool visibleOnly = false)
        {
            // Find the hole(s) that have the matching Wireless Booster ID.
            var matchingHoles = FindMatchingHolesByWirelessBoosterID(ebsInitID, allowWildcards, null, visibleOnly);
            // The total comes from the full match list, before any Skip below.
            int matchingCount = matchingHoles.Count;
            int foundIndex = -1;

            // Selected holes are filtered with the booster matcher and sorted. They are walked
            // from the last one backwards so the step starts after the furthest selected match.
            foreach (BaseHole selectedHole in this.FindMatchingHolesByWirelessBoosterID(ebsInitID, allowWildcards, this.Selected().OfType<BaseHole>(), visibleOnly).AsEnumerable().Reverse())
            {
                foundIndex = matchingHoles.LastIndexOf(selectedHole);
                if (foundIndex >= 0)
                {
                    if (matchingHoles.Count > foundIndex + 1)
                    {
                        // Example: 4 matches, selected at index 2, so only index 3 remains and the
                        // position reported is 2 + 2 = 4.
                        matchingHoles = matchingHoles.Skip(foundIndex + 1).ToList();
                    }
                    else
                    {
                        // Selected hole is the last match, so wrap round to the first match and
                        // report position 1.
                        foundIndex = -1;
                    }

                    break;
                }
            }

            // Clears every selection, so only the hole found next stays selected.
            this.SelectNone();

            var nextSelectedHole = matchingHoles.FirstOrDefault();
            if (nextSelectedHole == null)
            {
                foundIndex = 0;
            }
            else
            {
                // Turns the 0-based index of the previous hole into the 1-based position of the
                // next one (index + 1, then + 1 for the step).
                foundIndex += 2;
                nextSelectedHole.Selected = true;
            }

            return new Tuple<int, int>(foundIndex, matchingCount);
        }

        /// <summary>
        /// Finds the next hole by that matches the Wireless DRX ID provided, within the visible maps and searching each
        /// hole's initiating elements. If the blast map has selected holes, the next hole matching the ID will be
        /// selected (if it can be found). If no holes are selected, the first hole matching the ID will be selected.
        /// </summary>
        /// <param name="ebsInitID">The Wireless DRX ID of the hole to be found.</param>
        /// <param name="allowWildcards">Boolean flag to determine whether the init ID string should include support for
        /// wildcards, which include: '@' = ANY LETTER, '%' ANY DIGIT, '*' ANY SET OF CHARACTERS, '?'</param>
        /// <param name="visibleOnly">Boolean flag to indicate whether to return hole search results for only hole that are visible in the current main window.</param>
        /// <returns>The 1-based position of the selected hole among the matching holes (zero if no hole was found), and the number of matching holes.</returns>
        public Tuple<int, int> FindNextMatchingHoleByWirelessDrxID(string ebsInitID, bool allowWildcards = false, bool visibleOnly = false)
        {
            // Find the hole(s) that have the matching Wireless DRX ID.
            var matchingHoles = FindMatchingHolesByWirelessDrxID(ebsInitID, allowWildcards, null, visibleOnly);
            // The total is the number of all matches, taken before the list is cut down.
            int matchingCount = matchingHoles.Count;
            int foundIndex = -1;

            // Walking the sorted selected matches from the end makes the furthest selected match
            // the one the step moves on from.
            foreach (BaseHole selectedHole in this.FindMatchingHolesByWirelessDrxID(ebsInitID, allowWildcards, this.Selected().OfType<BaseHole>(), visibleOnly).AsEnumerable().Reverse())
            {
                foundIndex = matchingHoles.LastIndexOf(selectedHole);
                if (foundIndex >= 0)
                {
                    if (matchingHoles.Count > foundIndex + 1)
                    {
                        matchingHoles = matchingHoles.Skip(foundIndex + 1).ToList();
                    }
                    else
                    {
                        // Wrap round: the full list stays, and -1 + 2 reports position 1.
                        foundIndex = -1;
                    }

                    break;
                }
            }

            // Clears every selection before the single next hole is selected.
            this.SelectNone();

            var nextSelectedHole = matchingHoles.FirstOrDefault();
            if (nextSelectedHole == null)
            {
                foundIndex = 0;
            }
            else
            {
                // Example: selected at index 0 of 3 matches gives 0 + 2 = 2, the position of the
                // second match.
                foundIndex += 2;
                nextSelectedHole.Selected = true;
            }

            return new Tuple<int, int>(foundIndex, matchingCount);
        }

        /// <summary>
        /// Finds the next hole with no charge, selecting the next empty hole in this blast map.
        /// </summary>
        /// <param name="visibleOnly">Boolean flag to indicate whether to return hole search results for only hole that are visible in the current main window.</param>
        /// <returns>The 1-based position of the selected hole among the empty holes (zero if no hole was found), and the number of empty holes.</returns>
        public Tuple<int, int> FindNextEmptyHole(bool visibleOnly = false)
        {
            // Find the hole(s) that are empty.
            var matchingHoles = FindEmptyHoles(null, visibleOnly);
            // Total number of empty holes, taken before the list is cut down.
            int matchingCount = matchingHoles.Count;
            int foundIndex = -1;

            // Empty holes among the current selection, in sorted order and walked from the last,
            // so the step moves on from the furthest one.
            foreach (BaseHole selectedHole in FindEmptyHoles(this.Selected().OfType<BaseHole>(), visibleOnly).AsEnumerable().Reverse())
            {
                foundIndex = matchingHoles.LastIndexOf(selectedHole);
                if (foundIndex >= 0)
                {
                    if (matchingHoles.Count > foundIndex + 1)
                    {
                        matchingHoles = matchingHoles.Skip(foundIndex + 1).ToList();
                    }
                    else
                    {
                        // The last empty hole is selected, so the search wraps round to the first
                        // and reports 1.
                        foundIndex = -1;
                    }

                    break;
                }
            }

            // Clears all selection so only the next empty hole is left selected.
            this.SelectNone();

            var nextSelectedHole = matchingHoles.FirstOrDefault();
            if (nextSelectedHole == null)
            {
                foundIndex = 0;
            }
            else
            {
                foundIndex += 2;
                nextSelectedHole.Selected = true;
            }

            return new Tuple<int, int>(foundIndex, matchingCount);
        }

        /// <summary>
        /// Finds the next hole with charge, selecting the next loaded hole in this blast map.
        /// </summary>
        /// <param name="visibleOnly">Boolean flag to indicate whether to return hole search results for only hole that are visible in the current main window.</param>
        /// <returns>The 1-based position of the selected hole among the loaded holes (zero if no hole was found), and the number of loaded holes.</returns>
        public Tuple<int, int> FindNextHoleWithChargingData(bool visibleOnly = false)
        {
            // Find the hole(s) that are loaded.
            var matchingHoles = FindHolesWithChargingData(null, visibleOnly);
            // Total number of loaded holes, taken before the list is cut down.
            int matchingCount = matchingHoles.Count;
            int foundIndex = -1;

            // Loaded holes among the selection, walked from the furthest in sorted order.
            foreach (BaseHole selectedHole in FindHolesWithChargingData(this.Selected().OfType<BaseHole>(), visibleOnly).AsEnumerable().Reverse())
            {
                foundIndex = matchingHoles.LastIndexOf(selectedHole);
                if (foundIndex >= 0)
                {
                    if (matchingHoles.Count > foundIndex + 1)
                    {
                        matchingHoles = matchingHoles.Skip(foundIndex + 1).ToList();
                    }
                    else
                    {
                        // Wrap round to the first loaded hole, reported as position 1.
                        foundIndex = -1;
                    }

                    break;
                }
            }

            this.SelectNone();

            var nextSelectedHole = matchingHoles.FirstOrDefault();
            if (nextSelectedHole == null)
            {
                foundIndex = 0;
            }
            else
            {
                foundIndex += 2;
                nextSelectedHole.Selected = true;
            }

            return new Tuple<int, int>(foundIndex, matchingCount);
        }

        /// <summary>
        /// Finds the next hole with a misfire attached, selecting the next hole that has a misfire detected.
        /// </summary>
        /// <param name="visibleOnly">Boolean flag to indicate whether to return hole search results for only hole that are visible in the current main window.</param>
        /// <returns>The 1-based position of the selected hole among the misfired holes (zero if no hole was found), and the number of misfired holes.</returns>
        public Tuple<int, int> FindNextMisfiredHole(bool visibleOnly = false)
        {
            // Find the hole(s) that contain misfires.
            var matchingHoles = FindMisfiredHoles(null, visibleOnly);
            // Total number of misfired holes, taken before the list is cut down.
            int matchingCount = matchingHoles.Count;
            int foundIndex = -1;

            // Misfired holes among the selection, walked from the furthest in sorted order.
            foreach (BaseHole selectedHole in FindMisfiredHoles(this.Selected().OfType<BaseHole>(), visibleOnly).AsEnumerable().Reverse())
            {
                foundIndex = matchingHoles.LastIndexOf(selectedHole);
                if (foundIndex >= 0)
                {
                    if (matchingHoles.Count > foundIndex + 1)
                    {
                        matchingHoles = matchingHoles.Skip(foundIndex + 1).ToList();
                    }
                    else
                    {
                        // Wrap round to the first misfired hole, reported as position 1.
                        foundIndex = -1;
                    }

                    break;
                }
            }

            this.SelectNone();

            var nextSelectedHole = matchingHoles.FirstOrDefault();
            if (nextSelectedHole == null)
            {
                foundIndex = 0;
            }
            else
            {
                foundIndex += 2;
                nextSelectedHole.Selected = true;
            }

            return new Tuple<int, int>(foundIndex, matchingCount);
        }

        /// <summary>
        /// Finds the next hole that contains initiators which don't have timings programmed to them, selecting the next hole that has unprogrammed surface initiators.
        /// </summary>
        /// <param name="visibleOnly">Boolean flag to indicate whether to return hole search results for only hole that are visible in the current main window.</param>
        /// <returns>The 1-based position of the selected hole among the matching holes (zero if no hole was found), and the number of matching holes.</returns>
        public Tuple<int, int> FindNextHoleWithUnprogrammedEBSInits(bool visibleOnly = false)
        {
            // Find the hole(s) that contain unprogrammed surface initiators.
            var matchingHoles = FindHolesWithUnprogrammedEBSInits(null, visibleOnly);
            // Total number of holes with unprogrammed surface initiators, taken before the list is
            // cut down.
            int matchingCount = matchingHoles.Count;
            int foundIndex = -1;

            // Selected holes that match, walked from the furthest in sorted order.
            foreach (BaseHole selectedHole in FindHolesWithUnprogrammedEBSInits(this.Selected().OfType<BaseHole>(), visibleOnly).AsEnumerable().Reverse())
            {
                foundIndex = matchingHoles.LastIndexOf(selectedHole);
                if (foundIndex >= 0)
                {
                    if (matchingHoles.Count > foundIndex + 1)
                    {
                        matchingHoles = matchingHoles.Skip(foundIndex + 1).ToList();
                    }
                    else
                    {
                        // Wrap round to the first matching hole, reported as position 1.
                        foundIndex = -1;
                    }

                    break;
                }
            }

            this.SelectNone();

            var nextSelectedHole = matchingHoles.FirstOrDefault();
            if (nextSelectedHole == null)
            {
                foundIndex = 0;
            }
            else
            {
                foundIndex += 2;
                nextSelectedHole.Selected = true;
            }

            return new Tuple<int, int>(foundIndex, matchingCount);
        }

        /// <summary>
        /// Finds the next hole that doesn't contain initiators, selecting the next hole that has no surface initiator.
        /// </summary>
        /// <param name="visibleOnly">Boolean flag to indicate whether to return hole search results for only hole that are visible in the current main window.</param>
        /// <returns>The 1-based position of the selected hole among the matching holes (zero if no hole was found), and the number of matching holes.</returns>
        public Tuple<int, int> FindNextHoleWithNoInitiators(bool visibleOnly = false)
        {
            // Find the hole(s) that contain no initiators.
            var matchingHoles = FindHolesWithNoInitiators(null, visibleOnly);
            // Total number of holes without initiators, taken before the list is cut down.
            int matchingCount = matchingHoles.Count;
            int foundIndex = -1;

            // Selected holes that match, walked from the furthest in sorted order.
            foreach (BaseHole selectedHole in FindHolesWithNoInitiators(this.Selected().OfType<BaseHole>(), visibleOnly).AsEnumerable().Reverse())
            {
                foundIndex = matchingHoles.LastIndexOf(selectedHole);
                if (foundIndex >= 0)
                {
                    if (matchingHoles.Count > foundIndex + 1)
                    {
                        matchingHoles = matchingHoles.Skip(foundIndex + 1).ToList();
                    }
                    else
                    {
                        // Wrap round to the first matching hole, reported as position 1.
                        foundIndex = -1;
                    }

                    break;
                }
            }

            this.SelectNone();

            var nextSelectedHole = matchingHoles.FirstOrDefault();
            if (nextSelectedHole == null)
            {
                foundIndex = 0;
            }
            else
            {
                foundIndex += 2;
                nextSelectedHole.Selected = true;
            }

            return new Tuple<int, int>(foundIndex, matchingCount);
        }

        /// <summary>
        /// Finds the holes in this blast that match the given hole ID and (optionally) is within a given collection of holes.
        /// </summary>
        /// <param name="holeID">The hole ID of the hole to be found.</param>
        /// <param name="allowWildcards">Boolean flag to determine whether the init ID string should include support for
        /// wildcards, which include: '@' = ANY LETTER, '%' ANY DIGIT, '*' ANY SET OF CHARACTERS, '?'</param>
        /// <param name="restrictedSet">An (optional) collection to search within. If not specified, all holes will be searched.</param>
        /// <param name="visibleOnly">Boolean flag to indicate whether to return hole search results for only hole that are visible in the current main window.</param>
        /// <returns>A list of BaseHoles.</returns>
        private List<BaseHole> FindMatchingHolesByID(string holeID, bool allowWildcards = false, IEnumerable<BaseHole> restrictedSet = null, bool visibleOnly = false)
        {
            // Lower-casing has no effect on matching, because both branches below compare
            // case-insensitively. Trimming does matter: surrounding spaces in the typed ID would
            // otherwise stop any match.
            holeID = holeID?.Trim().ToLower();

            Func<BaseHole, bool> pred;

            // The regex is built only when wildcards are allowed and a wildcard character is
            // actually present. Otherwise the value is compared as a plain string, so characters
            // such as '.' in an ID are taken literally.
            if (allowWildcards && holeID.ContainsAny("@", "%", "*", "?"))
            {
                // Each character becomes a regex piece and every other character is escaped. The ^
                // and $ anchors make the pattern cover the whole ID. Example: "A%" becomes ^A\d+$,
                // which matches "A12" but not "A" or "XA12".
                var rgx = new Regex($"^{string.Join(string.Empty, holeID.Select(x => x switch {
                    '@' => "[a-z]+",
                    '%' => @"\d+",
                    '*' => ".*",
                    '?' => ".",
                    _ => Regex.Escape(x.ToString())
                }))}$", RegexOptions.IgnoreCase);

                // A hole matches only when its own hole ID fits the whole pattern.
                pred = x => rgx.IsMatch(x.HoleID);
            }
            else
            {
                // Exact match, ignoring case.
                pred = x => string.Equals(x.HoleID, holeID, StringComparison.OrdinalIgnoreCase);
            }

            return FindMatchingHoles(pred, restrictedSet, visibleOnly);
        }

        /// <summary>
        /// Finds the holes in this blast that match the given ID and (optionally) is within a given collection of holes.
        /// </summary>
        /// <param name="ebsInitID">The EBS Init ID of the hole to be found.</param>
        /// <param name="allowWildcards">Boolean flag to determine whether the init ID string should include support for
        /// wildcards, which include: '@' = ANY LETTER, '%' ANY DIGIT, '*' ANY SET OF CHARACTERS, '?'</param>
        /// <param name="restrictedSet">An (optional) collection to search within. If not specified, all holes will be searched.</param>
        /// <param name="visibleOnly">Boolean flag to indicate whether to return hole search results for only hole that are visible in the current main window.</param>
        /// <returns>A list of BaseHoles.</returns>
        private List<BaseHole> FindMatchingHolesByEBSInitID(string ebsInitID, bool allowWildcards = false, IEnumerable<BaseHole> restrictedSet = null, bool visibleOnly = false, FindHoleMode findType = FindHoleMode.ByEBSInitID)
        {
            // Trimmed so that spaces around the typed ID do not stop a match. The case of the ID
            // is kept, since comparisons ignore case.
            ebsInitID = ebsInitID?.Trim();

            Func<BaseHole, bool> pred;

            if (allowWildcards && ebsInitID.ContainsAny("@", "%", "*", "?"))
            {
                // The pattern is anchored at both ends, so the lazy ".*?" used for '*' matches the
                // same IDs a greedy ".*" would. Example: "12*" matches "123" and "12", but not
                // "0123".
                var rgx = new Regex($"^{string.Join(string.Empty, ebsInitID.Select(x => x switch {
                    '@' => "[a-z]+",
                    '%' => @"\d+",
                    '*' => ".*?",
                    '?' => ".",
                    _ => Regex.Escape(x.ToString())
                }))}$", RegexOptions.IgnoreCase);

                // findType picks which set of IDs on each hole is tested. A hole matches when any
                // one of its IDs fits the pattern.
                switch (findType)
                {
                    case FindHoleMode.ByEBSInitID: 
                        pred = x => GetSurfaceInitIDs(x).Any(y => rgx.IsMatch(y));
                        break;
                    case FindHoleMode.ByWirelessBoosterID:
                        pred = x => GetSurfaceWirelessBoosterIDs(x).Any(y => rgx.IsMatch(y));
                        break;
                    case FindHoleMode.ByWirelessDrxID:
                        pred = x => GetSurfaceWirelessDrxIDs(x).Any(y => rgx.IsMatch(y));
                        break;
                    // A mode this method does not handle gives an empty result rather than a match
                    // on every hole.
                    default:
                        return new List<BaseHole>();
                }
            }
            else
            {
                switch (findType)
                {
                    case FindHoleMode.ByEBSInitID:
                        // Exact match against any one of the hole's surface initiator IDs,
                        // ignoring case.
                        pred = x => GetSurfaceInitIDs(x).Any(y => string.Equals(y, ebsInitID, StringComparison.OrdinalIgnoreCase));
                        break;
                    case FindHoleMode.ByWirelessBoosterID:
                        pred = x => GetSurfaceWirelessBoosterIDs(x).Any(y => string.Equals(y, ebsInitID, StringComparison.OrdinalIgnoreCase));
                        break;
                    case FindHoleMode.ByWirelessDrxID:
                        pred = x => GetSurfaceWirelessDrxIDs(x).Any(y => string.Equals(y, ebsInitID, StringComparison.OrdinalIgnoreCase));
                        break;

                    default:
                        // A mode this method does not handle gives an empty result.
                        return new List<BaseHole>();
                } // end switch
            }

            // Results are sorted by hole ID, so the next-hole stepping keeps a fixed order.
            return FindMatchingHoles(pred, restrictedSet, visibleOnly);
        }

        /// <summary>
        /// Finds the holes with the Wireless DRX ID (matching whichever hole DRX needs a timing) in this blast that match the given predicate and is within a given collection of holes.
        /// </summary>
        /// <param name="id">The ID of the hole to be found.</param>
        /// <param name="allowWildcards">Boolean flag to determine whether the init ID string should include support for
        /// wildcards, which include: '@' = ANY LETTER, '%' ANY DIGIT, '*' ANY SET OF CHARACTERS, '?'</param>
        /// <param name="restrictedSet">An (optional) collection to search within. If not specified, all holes will be searched.</param>
        /// <param name="visibleOnly">Boolean flag to indicate whether to return hole search results for only hole that are visible in the current main window.</param>
        /// <returns>A list of BaseHoles.</returns>
        private List<BaseHole> FindMatchingHolesByWirelessDrxID(string id, bool allowWildcards = false, IEnumerable<BaseHole> restrictedSet = null, bool visibleOnly = false)
        {
            // Trimmed so that spaces around the typed ID do not stop a match.
            id = id?.Trim();

            Func<BaseHole, bool> pred;

            if (allowWildcards && id.ContainsAny("@", "%", "*", "?"))
            {
                // Same wildcard mapping as the other ID searches. The whole DRX ID must fit the
                // pattern.
                var rgx = new Regex($"^{string.Join(string.Empty, id.Select(x => x switch {
                    '@' => "[a-z]+",
                    '%' => @"\d+",
                    '*' => ".*?",
                    '?' => ".",
                    _ => Regex.Escape(x.ToString())
                }))}$", RegexOptions.IgnoreCase);

                // A hole matches when any one of its DRX IDs fits the pattern.
                pred = x => GetWirelessDrxIDs(x).Any(y => rgx.IsMatch(y));
            }
            else
            {
                pred = x => GetWirelessDrxIDs(x).Any(y => string.Equals(y, id, StringComparison.OrdinalIgnoreCase));
            }

            return FindMatchingHoles(pred, restrictedSet, visibleOnly);
        }

        /// <summary>
        /// Finds the holes with the Wireless Booster ID in this blast that match the given predicate and is within a given collection of holes.
        /// </summary>
        /// <param name="id">The ID of the hole to be found.</param>
        /// <param name="allowWildcards">Boolean flag to determine whether the init ID string should include support for
        /// wildcards, which include: '@' = ANY LETTER, '%' ANY DIGIT, '*' ANY SET OF CHARACTERS, '?'</param>
        /// <param name="restrictedSet">An (optional) collection to search within. If not specified, all holes will be searched.</param>
        /// <param name="visibleOnly">Boolean flag to indicate whether to return hole search results for only hole that are visible in the current main window.</param>
        /// <returns>A list of BaseHoles.</returns>
        private List<BaseHole> FindMatchingHolesByWirelessBoosterID(string id, bool allowWildcards = false, IEnumerable<BaseHole> restrictedSet = null, bool visibleOnly = false)
        {
            // Trimmed so that spaces around the typed ID do not stop a match.
            id = id?.Trim();

            Func<BaseHole, bool> pred;

            if (allowWildcards && id.ContainsAny("@", "%", "*", "?"))
            {
                // Same wildcard mapping as the other ID searches. The whole booster ID must fit
                // the pattern.
                var rgx = new Regex($"^{string.Join(string.Empty, id.Select(x => x switch
                {
                    '@' => "[a-z]+",
                    '%' => @"\d+",
                    '*' => ".*?",
                    '?' => ".",
                    _ => Regex.Escape(x.ToString())
                }))}$", RegexOptions.IgnoreCase);

                // A hole matches when any one of its booster IDs fits the pattern.
                pred = x => GetWirelessBoosterIDs(x).Any(y => rgx.IsMatch(y));
            }
            else
            {
                pred = x => GetWirelessBoosterIDs(x).Any(y => string.Equals(y, id, StringComparison.OrdinalIgnoreCase));
            }

            return FindMatchingHoles(pred, restrictedSet, visibleOnly);
        }

        /// <summary>
        /// Finds the holes in this blast that match the given predicate and (optionally) is within a given collection of holes.
        /// </summary>
        /// <param name="predicate">The predicate to search for.</param>
        /// <param name="restrictedSet">An (optional) collection to search within. If not specified, all holes will be searched.</param>
        /// <param name="visibleOnly">Boolean flag to indicate whether to return hole search results for only hole that are visible in the current main window.</param>
        /// <returns>A list of BaseHoles.</returns>
        /// <exception cref="ArgumentNullException">Thrown if the predicate is null.</exception>
        public List<BaseHole> FindMatchingHoles(Func<BaseHole, bool> predicate, IEnumerable<BaseHole> restrictedSet = null, bool visibleOnly = false)
        {
            if (predicate == null)
            {
                throw new ArgumentNullException(nameof(predicate));
            }

            // With no restricted set, all holes in the blast are searched. The filtering is
            // deferred until ToList below, so the visible check runs only on holes that already
            // meet the predicate.
            var foundActualHoles = (restrictedSet ?? this.Holes()).Where(predicate);
            if (visibleOnly)
            {
                foundActualHoles = foundActualHoles.Where(x => x.IsVisible());
            }

            // Results are copied to a new list and sorted with BaseHole.BaseHoleIDComparison. The
            // next-hole methods depend on the full list and the selected subset having this same
            // order when they compare positions.
            var foundHoles = foundActualHoles.ToList();
            foundHoles.Sort(BaseHole.BaseHoleIDComparison);
            return foundHoles;
        }

        /// <summary>
        /// Find holes that fall within at least one of the selected polygons in this blast map.
        /// </summary>
        /// <param name="visibleOnly">Boolean flag to indicate whether to return hole search results for only hole that are visible in the current main window.</param>
        /// <returns>A list of BaseHoles.</returns>
        public List<BaseHole> FindHolesWithinSelectedPolygons(bool visibleOnly = false)
        {
            // Only selected polygons of the SelectionPolygon type count. Other selected polylines
            // are ignored.
            var polygons = this.Selected().OfType<PolylineClass>().Where(x => x.PolylineType == PolylineClassType.Polygon).ToList();

            // A hole is included when it lies inside at least one such polygon, within the
            // standard tolerance. With no selection polygons the result is empty. Unlike
            // FindMatchingHoles, this list is not sorted.
            return Holes().Where(x => !visibleOnly || x.IsVisible()).Where(x => polygons.Any(y => EVGeometricAlgor.Is2DPtInside(y.CoordsList, x.Coords, EVDelStruct.ISPOINTINSIDE_TOLERANCE))).ToList();
        }

        /// <summary>
        /// Find empty holes in the blast map, including within a (optional) collection of restricted holes.
        /// </summary>
        /// <param name="restrictedSet">An (optional) collection to search within. If not specified, all holes will be searched.</param>
        /// <param name="visibleOnly">Boolean flag to indicate whether to return hole search results for only hole that are visible in the current main window.</param>
        /// <returns>A list of matching BaseHoles.</returns>
        private List<BaseHole> FindEmptyHoles(IEnumerable<BaseHole> restrictedSet = null, bool visibleOnly = false)
        {
            // The emptiness test is left to the hole's loading, and the results come back sorted
            // by hole ID.
            var result = this.FindMatchingHoles(x => x.Loading.IsHoleEmpty(), restrictedSet, visibleOnly);

            return result;
        }

        /// <summary>
        /// Find loaded holes in the blast map, including within a (optional) collection of restricted holes.
        /// </summary>
        /// <param name="restrictedSet">An (optional) collection to search within. If not specified, all holes will be searched.</param>
        /// <param name="visibleOnly">Boolean flag to indicate whether to return hole search results for only hole that are visible in the current main window.</param>
        /// <returns>A list of matching BaseHoles.</returns>
        private List<BaseHole> FindHolesWithChargingData(IEnumerable<BaseHole> restrictedSet = null, bool visibleOnly = false)
        {
            // Only holes with actual charging data are counted as loaded.
            var result = this.FindMatchingHoles(x => x.HasActualChargingData(), restrictedSet, visibleOnly);

            return result;
        }

        /// <summary>
        /// Find misfired holes in the blast map, including within a (optional) collection of restricted holes.
        /// </summary>
        /// <param name="restrictedSet">An (optional) collection to search within. If not specified, all holes will be searched.</param>
        /// <param name="visibleOnly">Boolean flag to indicate whether to return hole search results for only hole that are visible in the current main window.</param>
        /// <returns>A list of matching BaseHoles.</returns>
        private List<BaseHole> FindMisfiredHoles(IEnumerable<BaseHole> restrictedSet = null, bool visibleOnly = false)
        {
            // Holes with at least one misfire, sorted by hole ID.
            var result = this.FindMatchingHoles(x => x.ContainsMisfire(), restrictedSet, visibleOnly);

            return result;
        }
        
        #endregion
    }
}

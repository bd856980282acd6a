/*
 * Walks the blast's nodes once and tallies holes into a dictionary that starts at zero for every
 * CountHoleTypes key, so callers can index any key without a missing-key check. Nodes that are not
 * BaseHole are skipped.
 */
using System;
using System.Collections.Generic;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;

namespace Galmevo.SPTunnels
{
    public partial class SPTBlast
    {
        /// <summary>
        /// The hole counts of the quantities summary, one entry for every CountHoleTypes key.
        /// Dummy holes (hole type -1) count in nHoles and nDummy only.
        /// </summary>
        public Dictionary<CountHoleTypes, int> CountHoles()
        {
            var counts = new Dictionary<CountHoleTypes, int>();
            foreach (CountHoleTypes key in Enum.GetValues(typeof(CountHoleTypes)))
                counts[key] = 0;

            foreach (BaseNode node in _Nodes)
            {
                BaseHole hole = node as BaseHole;
                if (hole == null) continue;

                counts[CountHoleTypes.nHoles]++;
                // Dummy holes stop here, so they never reach nBlast or the charge, connection and
                // lead-in counts.
                if (hole.HoleType == -1)
                {
                    counts[CountHoleTypes.nDummy]++;
                    continue;
                }

                counts[CountHoleTypes.nBlast]++;
                // Every blast hole lands in exactly one of nCharged and nNotFire, so nBlast =
                // nCharged + nNotFire.
                if (hole.Charges.Length > 0)
                    counts[CountHoleTypes.nCharged]++;
                else
                    counts[CountHoleTypes.nNotFire]++;
                if (hole.IsDisconnected())
                    counts[CountHoleTypes.nNotConn]++;
                // A hole with EBS counts in nIkon, and also in nNoLogger when its origin node has
                // no lead-in; the hole's own lead-in is not checked. Any other hole counts in
                // nNoLeadin only when neither it nor its origin node has a lead-in.
                if (hole.ContainsEBS())
                {
                    counts[CountHoleTypes.nIkon]++;
                    if (hole.OriginNode?.Leadin == null)
                        counts[CountHoleTypes.nNoLogger]++;
                }
                else if (hole.Leadin == null && hole.OriginNode?.Leadin == null)
                    counts[CountHoleTypes.nNoLeadin]++;
                if (hole.IsRedrilled)
                    counts[CountHoleTypes.nRedrillOf]++;
            }
            return counts;
        }
    }
}

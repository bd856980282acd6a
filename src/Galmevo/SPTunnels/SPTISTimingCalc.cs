/*
 * Computes blast firing times, replacing the inherited calculation with a simple pass when the
 * blast has no ties and deferring to the base calculation otherwise. The simple pass starts every
 * node at the maximum firing time and fires loaded holes at zero when the first initiation point
 * has a selector.
 */
using System.Collections.Generic;

using C5;

using Galmevo.SPCommon;
using Galmevo.CommonDesign;

using Galmevo.SPTunnels.Entities;
using Galmevo.SPTunnels.Classes;

namespace Galmevo.SPTunnels
{
    public class SPTISTimingCalc : SPISTimingCalc
    {
        public SPTISTimingCalc()
        { 
        }

        protected override void DoCalculation(List<string> problems)
        {
            // With no ties there is nothing for the base calculation to propagate through, so the
            // simple pass is used instead.
            if (_Blast.Ties.Count == 0)
            {
                DoSimpleTiming();
                return;
            }
            
            base.DoCalculation(problems);
        }

        /// <summary>
        /// Each loaded hole becomes its own origin. Holes whose first initiation point has no
        /// selector keep the maximum time.
        /// </summary>
        private void DoSimpleTiming()
        {
            // Mainly ebs stuff
            foreach (BaseNode e in _Blast.Nodes)
            {
                e.MeanTime = BaseNode.MAX_FIRING_TIME;
                e.NominalTime = BaseNode.MAX_FIRING_TIME;
                if (e is SPTHole)
                {
                    SPTHole hole = e as SPTHole;
                    if ((hole.Loading != null) && (hole.Loading.NumInitPoints > 0))
                    {
                        hole.OriginNode = e;

                        if (hole.Loading.InitPoints[0].Selector != null)
                        {
                            // EBS holes only get the zero start time; other holes also compute
                            // their in-hole timing from that zero.
                            if (hole.ContainsEBS())
                            {
                                hole.MeanTime = 0.0;
                                hole.NominalTime = hole.MeanTime;
                            }
                            else
                            {
                                hole.MeanTime = 0.0;
                                hole.NominalTime = hole.MeanTime;
                                hole.CalcInholeTiming();
                            }
                        }
                    }
                }
            }

            return;
        }

    }
}

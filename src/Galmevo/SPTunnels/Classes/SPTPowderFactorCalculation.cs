/*
 * Runs the breakout calculation with hole-by-hole firing and indexes each resulting event by its
 * hole, so HoleArea gives the void area each hole added when it fired, or 0 for unknown holes.
 */
#region Using Directives

using System.Collections.Generic;

#endregion

namespace Galmevo.SPTunnels.Classes
{
    public class SPTPowderFactorCalculation : SPTBreakoutCalculation
    {
        // member variables
        private readonly Dictionary<Entities.SPTHole, BreakoutEvent> _Results = new Dictionary<Entities.SPTHole, BreakoutEvent>();


        public SPTPowderFactorCalculation()
        {
            _Calculator.FireCommonDelaysTogether = false;
        }

        public override bool FireCommonDelaysTogether
        {
            // Assignments are ignored so the constructor's false stays in force; events are then
            // sorted by time and never merged, leaving one point per event.
            set {}
        }

        public override void DoCalculation(List<string> problems)
        {
            base.DoCalculation(problems);

            // keep a copy of the results indexed by hole.
            _Results.Clear();
            foreach (BreakoutEvent ev in _Calculator.Events)
            {
                // Without grouping, each event's single point carries the hole passed to AddEvent.
                _Results.Add(ev._Points[0]._data as Entities.SPTHole, ev);
            }
        }

        public double HoleArea(Entities.SPTHole hole)
        {
            if (_Results.ContainsKey(hole))
            {
                return _Results[hole]._Area;
            }
            return 0;
        }
    }

}

/*
 * Measures, for every non-void hole, the distance from its toe point to the nearest other toe
 * point, using a Delaunay triangulation of all toe points. Update reruns this only when timing is
 * invalidated. The results are read per hole through MinimumBurden or summarised by MinSpacing and
 * MaxSpacing, and the triangulation stays available through Delaunay.
 */
#region Using Directives

using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using Galmevo.SPCommon;
using System;
using System.Collections.Generic;

#endregion

namespace Galmevo.SPTunnels.Classes
{
    public class SPTBurdenCalculation : ICalculation
    {
        // member variables
        private SPBaseBlast _Blast;
        /// <summary>
        /// Null until the first calculation runs.
        /// </summary>
        private EVDelaunay _Delaunay;
        /// <summary>
        /// Keyed by hole and rebuilt from scratch on each calculation.
        /// </summary>
        private Dictionary<Entities.SPTHole, double> _Burdens= new Dictionary<Entities.SPTHole, double>();

        public SPTBurdenCalculation()
        {
        }

        public EVDelaunay Delaunay
        {
            get
            {
                return _Delaunay;
            }
        }
        public double MinimumBurden(Entities.SPTHole hole)
        {
            // Holes left out of the calculation, such as void holes, and any hole before the first
            // run read as 0.
            if(_Burdens.ContainsKey(hole))
            {
                return _Burdens[hole];
            }
            return 0;
        }
        public double MinSpacing
        {
            get
            {
                double min = double.MaxValue;
                // With no holes the loop leaves the sentinel untouched and 0 is returned instead
                // of double.MaxValue; MaxSpacing does the same with double.MinValue.
                foreach (double dist in _Burdens.Values)
                {
                    min = Math.Min(min, dist);
                }
                if (min != double.MaxValue) return min;
                return 0;
            }
        }
        public double MaxSpacing
        {
            get
            {
                double max = double.MinValue;
                foreach (double dist in _Burdens.Values)
                {
                    max = Math.Max(max, dist);
                }
                if (max != double.MinValue) return max;
                return 0;
            }
        }
        private void DoCalculation(List<string> problems)
        {
            // first construct an array of points for our delaunay
            List<Tagged3DVectorPayload> pts = new List<Tagged3DVectorPayload>();
            foreach (BaseNode node in _Blast.Nodes)
            {
                // Void holes are excluded, so they get no burden and are never anyone's nearest
                // neighbour.
                if (node is Entities.SPTHole && ((node as Entities.SPTHole).IsVoidHole() == false))
                {
                    pts.Add(new Tagged3DVectorPayload((node as Entities.SPTHole).ToePt, node));
                }
            }

            // create the Delaunay triangulation
            _Delaunay = new EVDelaunay(pts);
            
            // now find the nearest neighbour for each point, using the toe point as the centre
            _Burdens.Clear();
            for (int i = 0; i < _Delaunay.NumPoints; i++)
            {
                double dist = _Delaunay.FindDistanceToNearestNeighbour(i);
				// Each Delaunay point carries its hole as payload, which maps the distance back to
				// that hole.
				_Burdens.Add((_Delaunay.GetPt(i) as Tagged3DVectorPayload)._Payload as Entities.SPTHole,dist);
            }
        }
        #region ICalculation Members

        /// <summary>
        /// Do the update calculation.  Called when Owner is invalidated with the appropriate event.
        /// </summary>
        public void Update(IInvalidationSet mask, List<string> problems)
        {
            if (mask.IsInvalid(SPInvalidationSet.INVLD_TIMING))
            {
                DoCalculation(problems);
            }
        }
        public IEntityOwner Owner
        {
            get { return _Blast; }
            // The owner must be an SPBaseBlast; any other owner makes the cast throw.
            set { _Blast = (SPBaseBlast)value; }
        }

        #endregion
    }
}

/*
 * Rebuilds a timing triangulation whenever the timing invalidation is set, using the firing-charge
 * tip of each hole that returns one, valued by the charge's nominal time when the design uses
 * nominal times only and by its mean time otherwise.
 */
using System.Collections.Generic;
using Galmevo.EVLibrary;
using Galmevo.CommonDesign;
using Galmevo.CommonDesign.Classes;

namespace Galmevo.SPCommon
{
    public class SPISDelaunayCalc : BaseCalculation
    {
        private SPBaseBlast _Blast;
        /// <summary>
        /// A single instance lives as long as the calculator; each calculation feeds it again
        /// rather than replacing it.
        /// </summary>
        private EVIETimingDelaunay _Delaunay = new EVIETimingDelaunay();

        public SPISDelaunayCalc()
        {
            
        }

        public EVIETimingDelaunay Delaunay { get { return _Delaunay; } }

        protected override void DoCalculation(List<string> problems)
        {
            T3DRectPrism bounds = new T3DRectPrism();
            List<T3DScalarValue> pts = new List<T3DScalarValue>();

            foreach(BaseNode i in _Blast.Nodes)
            {
                if(i is BaseHole)
                {
                    T3DVector tipPt;
                    ChargeInfo ci;
                    (i as BaseHole).GetFiringCharge(out tipPt, out ci);
                    if(tipPt != null)
                    {
                        bounds.Include(tipPt);
                        pts.Add(new T3DScalarValue(tipPt.X, tipPt.Y, tipPt.Z, _Blast.SPDesignData.UseNomTimesOnly ? ci.NomTime : ci.MeanTime));
                    }
                }
            }
            // The data range is the XY box of the included tips; with no tips the prism is left as
            // constructed.
            _Delaunay.SetDataRange(bounds.MinX, bounds.MinY, bounds.MaxX, bounds.MaxY, 0d);
            _Delaunay.AddPoints(pts);
        }

        public override void Update(IInvalidationSet mask, List<string> problems)
        {
            if (mask.IsInvalid(SPInvalidationSet.INVLD_TIMING))
            {
                StartCalculation(problems);
            }
        }

        public override IEntityOwner Owner { get { return _Blast; } set { _Blast = (SPBaseBlast)value; } }
    }
}

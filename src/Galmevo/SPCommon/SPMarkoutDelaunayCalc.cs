/*
 * Builds a Delaunay triangulation over the collar coordinates of the blast's holes, tagging each
 * vertex with its hole, and exposes it through MarkoutDelaunay. Update reruns it only when the
 * markout flag is set.
 */
using System.Collections.Generic;
using System.Linq;
using Galmevo.CommonDesign;
using Galmevo.CommonDesign.Classes;
using Galmevo.EVLibrary;

namespace Galmevo.SPCommon
{
    public class SPMarkoutDelaunayCalc : BaseCalculation
    {
        private SPBlast _Blast;
        private EVDelaunay _MarkoutDelaunay;

        public SPMarkoutDelaunayCalc()
        {
        }

        /// <summary>
        /// Null until the first calculation has run.
        /// </summary>
        public EVDelaunay MarkoutDelaunay => _MarkoutDelaunay;

        protected override void DoCalculation(List<string> problems)
        {
            _MarkoutDelaunay = new EVDelaunay(_Blast.Holes().Select(x => new Tagged3DVectorPayload(x.Coords, x)).ToList());
        }

        public override void Update(IInvalidationSet mask, List<string> problems)
        {
            if (mask.IsInvalid(SPInvalidationSet.INVLD_MARKOUT))
            {
                StartCalculation(problems);
            }
        }

        public override IEntityOwner Owner
        {
            get => _Blast;
            // The cast throws for any owner that is not an SPBlast. DoCalculation reads _Blast, so
            // the owner must be set before a calculation starts.
            set => _Blast = (SPBlast)value;
        }
    }
}

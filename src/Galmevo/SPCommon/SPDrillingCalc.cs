/*
 * Reruns the redrill check on every hole of the blast when drill surfaces change and the design
 * setting allows redrilling on surface updates. However many holes fail, only one problem is
 * added, naming the last failing hole in node order.
 */
using System.Collections.Generic;
using System.Linq;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;

namespace Galmevo.SPCommon
{
    public class SPDrillingCalc : BaseCalculation
    {
        SPBlast _Blast;

        public SPDrillingCalc()
        {
        }

        protected override void DoCalculation(List<string> problems)
        {
            bool isRedrillProblem = false;
            string holeId = "";
            foreach (SPHole hole in _Blast.Nodes.OfType<SPHole>())
            {
                // CheckForReDrill is called on every hole, so one failure does not stop the
                // remaining holes from being checked.
                if (!hole.CheckForReDrill(true))
                {
                    holeId = hole.HoleID;
                    isRedrillProblem = true;
                }
            }
            if (isRedrillProblem)
            {
                problems.Add(string.Format(Properties.StrResources.stReDrillCalcProblem, holeId));
            }
        }

        public override void Update(IInvalidationSet mask, List<string> problems)
        {
            if (mask.IsInvalid(SPInvalidationSet.INVLD_DRILLSURFACES))
            {
                if (BlastContext.Context.SPDesignData.RedrillOnSurfaceUpdate)
                {
                    StartCalculation(problems);
                }
            }
        }

        public override IEntityOwner Owner
        {
            get
            {
                return _Blast;
            }
            set
            {
                _Blast = (SPBlast)value;
            }
        }
    }
}

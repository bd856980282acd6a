/*
 * Recalculates the strata intercepts of every SP hole when the intercept flag is set. It then
 * re-checks drill-to-floor holes drilled to a strata surface and reapplies strata-dependent
 * loading rules. A hole whose intercepts fail does not stop the loop; it only marks that a problem
 * occurred.
 */
using System.Collections.Generic;
using System.Linq;
using Galmevo.CommonDesign;
using Galmevo.CommonDesign.Classes;
using Galmevo.EVLibrary;
using Galmevo.SPCommon.Properties;

namespace Galmevo.SPCommon
{
    public class SPStrataInterceptCalc : BaseCalculation
    {
        private SPBlast _Blast;

        public SPStrataInterceptCalc()
        {
        }

        protected override void DoCalculation(List<string> problems)
        {
            bool bHasProblem = false;

            foreach (var hole in _Blast.Holes().OfType<SPHole>())
            {
                // The hole is marked before anything changes, but a snapshot is made only when the
                // loading rules use strata.
                hole.MarkForSnapshot();
                bool bInterceptsOK = hole.CalcIntercepts();
                if (!bInterceptsOK)
                    bHasProblem = true;

                // Only a hole whose own intercepts were calculated is checked for re-drill.
                if (bInterceptsOK && (hole.DrillMethod == DrillingMethodType.DrillToFloor) &&
                    SPSurfaceMgr.IsStrataSurface(SPSurfaceMgr.DrillSurfIndexToID(hole.DrillSurface)))
                    hole.CheckForReDrill(true);

                // Rules are reapplied to every hole, including one whose intercepts failed,
                // whenever the loading rules use strata.
                if (BlastContext.Context.SPDesignData.LoadingRules.RulesUseStrata())
                {
                    hole.ReapplyRules(false, true);
                    hole.MakeSnapshot(HoleUpdateSource.StrataCalc, null, null, null, false);
                }
            }

            // Only one message is added, however many holes failed.
            if (bHasProblem)
                problems.Add(StrResources.stStrtaCalcProblem);
        }

        public override void Update(IInvalidationSet mask, List<string> problems)
        {
            if (mask.IsInvalid(SPInvalidationSet.INVLD_INTERCEPTS))
            {
                StartCalculation(problems);
            }
        }

        public override IEntityOwner Owner
        {
            get => _Blast;
            set => _Blast = (SPBlast)value;
        }

    }
}

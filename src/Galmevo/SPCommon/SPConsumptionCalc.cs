/*
 * Recalculates blast consumption totals when quantities change or holes are added or deleted: the
 * shared RMConsumption is cleared, then the owning blast fills it. Result returns that same
 * instance, so readers see its contents change after each recalculation.
 */
using System.Collections.Generic;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using Galmevo.RMLibrary;

namespace Galmevo.SPCommon
{
    public class SPConsumptionCalc : BaseCalculation
    {
        private SPBaseBlast _Blast;
        /// <summary>
        /// Created once in the constructor and reused across recalculations.
        /// </summary>
        private readonly RMConsumption consumption;

        public SPConsumptionCalc()
        {
            consumption = new RMConsumption();
        }

        public RMConsumption Result
        {
            get
            {
                return consumption;
            }
        }

        protected override void DoCalculation(List<string> problems)
        {
            consumption.Clear();
            _Blast.UpdateConsumption(consumption, false);
        }

        public override void Update(IInvalidationSet mask, List<string> problems)
        {
            if (mask.IsInvalid(SPInvalidationSet.INVLD_QUANTITIES) || mask.IsInvalid(SPInvalidationSet.INVLD_ADDDELETE))
            {
                StartCalculation(problems);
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
                _Blast = (SPBaseBlast)value;
            }
        }
    }
}

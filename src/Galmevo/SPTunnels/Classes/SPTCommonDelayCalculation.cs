/*
 * Keeps the blast's common-delay data current by handing recalculation to its CommonDelayMgr
 * whenever common-delay, add/delete or timing changes are invalidated.
 */
using Galmevo.EVLibrary;
using System.Collections.Generic;

namespace Galmevo.SPTunnels.Classes
{
    public class SPTCommonDelayCalculation : ICalculation
    {
        private SPTBlast _Blast;

        public SPTCommonDelayCalculation()
        {
        }

        /// <summary>
        /// Setting an owner that is not an SPTBlast makes the cast throw.
        /// </summary>
        public IEntityOwner Owner { get => _Blast; set => _Blast = (SPTBlast)value; }

        public void Update(IInvalidationSet mask, List<string> problems)
        {
            if (mask.IsInvalid(SPInvalidationSet.INVLD_COMMONDELAY) ||
                mask.IsInvalid(SPInvalidationSet.INVLD_ADDDELETE) ||
                mask.IsInvalid(SPInvalidationSet.INVLD_TIMING))
            {
                DoCalculation(problems);
            }
        }

        private void DoCalculation(List<string> problems)
        {
            _Blast.CommonDelayMgr.DoCalculation(problems);
        }
    }
}

using System.Collections.Generic;
using System.Linq;
using Galmevo.EVLibrary;

namespace Galmevo.SPCommon
{
    /// <summary>
    /// The calculation of the profile workbox: when entities of its owner move, the burden data of
    /// each profile shown by an editable profile line is worked out again.
    /// </summary>
    public class SPProfileCalculation : BaseCalculation
    {
        private IEntityOwner _Owner;

        public override IEntityOwner Owner { get { return _Owner; } set { _Owner = value; } }

        public override void Update(IInvalidationSet mask, List<string> problems)
        {
            if (mask.IsInvalid(SPInvalidationSet.INVLD_COORDS))
                StartCalculation(problems);
        }

        protected override void DoCalculation(List<string> problems)
        {
            if (_Owner == null)
                return;
            foreach (SPProfilePolylineClass line in _Owner.Entities().OfType<SPProfilePolylineClass>())
            {
                if (line.Profile != null)
                    line.Profile.CalcEditVertBurdenData(line.IsDevProfile);
            }
        }
    }
}

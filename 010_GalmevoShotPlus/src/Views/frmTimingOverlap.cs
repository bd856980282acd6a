using System;
using Galmevo.EVLibrary;

namespace Galmevo.ShotPlus
{
    /// <summary>
    /// Floating window showing the blast in plan, for holes firing close together in time.
    /// </summary>
    public class frmTimingOverlap : FloatingViewForm
    {
        public frmTimingOverlap() : base("Timing Overlap")
        {
        }

        protected override void SetViewDirection()
        {
            glControl.Perspective = false;
            glControl.SetViewPlanDown();
        }
    }
}

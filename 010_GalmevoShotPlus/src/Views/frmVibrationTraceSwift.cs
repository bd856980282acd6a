using System;
using Galmevo.EVLibrary;

namespace Galmevo.ShotPlus
{
    /// <summary>
    /// Floating window showing the blast in plan, beside which the vibration traces are read.
    /// </summary>
    public class frmVibrationTraceSwift : FloatingViewForm
    {
        public frmVibrationTraceSwift() : base("Vibration Trace")
        {
        }

        protected override void SetViewDirection()
        {
            glControl.Perspective = false;
            glControl.SetViewPlanDown();
        }
    }
}

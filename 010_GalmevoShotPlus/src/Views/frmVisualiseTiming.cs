using System;
using Galmevo.EVLibrary;

namespace Galmevo.ShotPlus
{
    /// <summary>
    /// Floating window showing the blast in plan, so the firing order of its holes and ties can be
    /// followed beside the main view.
    /// </summary>
    public class frmVisualiseTiming : FloatingViewForm
    {
        public frmVisualiseTiming() : base("Visualise Timing")
        {
        }

        protected override void SetViewDirection()
        {
            glControl.Perspective = false;
            glControl.SetViewPlanDown();
        }
    }
}

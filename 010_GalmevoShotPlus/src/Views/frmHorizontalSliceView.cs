using System;
using Galmevo.EVLibrary;

namespace Galmevo.ShotPlus
{
    /// <summary>
    /// Floating window showing the blast in plan, looking straight down.
    /// </summary>
    public class frmHorizontalSliceView : FloatingViewForm
    {
        public frmHorizontalSliceView() : base("Horizontal Slice View")
        {
        }

        protected override void SetViewDirection()
        {
            glControl.Perspective = false;
            glControl.SetViewPlanDown();
        }
    }
}

using System;
using Galmevo.EVLibrary;

namespace Galmevo.ShotPlus
{
    /// <summary>
    /// Floating window showing the blast side on, for the loading of the holes down their length.
    /// </summary>
    public class frmSingleHoleView : FloatingViewForm
    {
        public frmSingleHoleView() : base("Single Hole View")
        {
        }

        protected override void SetViewDirection()
        {
            glControl.Perspective = false;
            glControl.SetViewElevSliceDir(0);
        }
    }
}

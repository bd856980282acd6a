using Galmevo.EVLibrary;
using Galmevo.SPCommon;

namespace Galmevo.ShotPlus
{
    /// <summary>
    /// Floating window showing the blast side on, so its rows of holes are seen in elevation. The
    /// window is itself the view the blast updates.
    /// </summary>
    public class frmRowView : FloatingViewForm, IDataView
    {
        public frmRowView() : base("Row View")
        {
        }

        /// <summary>The blast shown.</summary>
        public SPBlast Blast
        {
            get => DataOwner as SPBlast;
            set
            {
                DataOwner = value;
                // A window already shown sets its view up here, as OnShown does for one shown with its
                // blast: once the caller has drawn the blast in it, so that ZoomAll fits its objects.
                if (Visible && value != null)
                    BeginInvoke(new System.Windows.Forms.MethodInvoker(() => { InitialiseView(); ZoomAll(); }));
            }
        }

        protected override void SetViewDirection()
        {
            glControl.Perspective = false;
            glControl.SetViewElevSliceDir(0);
        }

        #region IDataView Members

        public ToolManager ToolManager
        {
            get => glControl.ToolManager;
            set => glControl.ToolManager = value;
        }

        public void Update(IInvalidationSet mask) => glControl.Update(mask);

        public void RefreshView() => glControl.RefreshView();

        #endregion
    }
}

using Galmevo.EVLibrary;

namespace Galmevo.ShotPlus
{
    /// <summary>
    /// Floating window with a perspective 3D view of the blast, turned with the view tools to fly
    /// through it. The window is itself the view the blast updates.
    /// </summary>
    public class frmFlyThroughView : FloatingViewForm, IDataView
    {
        public frmFlyThroughView() : base("Fly Through View")
        {
        }

        protected override void SetViewDirection()
        {
            glControl.Perspective = true;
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

using System.Drawing;
using Galmevo.EVLibrary;
using OpenTK.Graphics.OpenGL;

namespace Galmevo.ShotPlus
{
    /// <summary>
    /// Floating window showing the whole blast in plan, with the part the main view shows framed.
    /// </summary>
    public class frmOverviewWindow : FloatingViewForm
    {
        private T3DVector[] _MainCorners;

        public frmOverviewWindow() : base("Overview")
        {
            glControl.AfterRender += DrawMainViewFrame;
        }

        protected override void SetViewDirection()
        {
            glControl.Perspective = false;
            glControl.SetViewPlanDown();
        }

        /// <summary>Takes the ground area the main view shows, and draws the overview again.</summary>
        public void SetViewportProperties(EVOpenGLControl mainView)
        {
            if (mainView == null || mainView.Width == 0 || mainView.Height == 0)
                return;
            _MainCorners = new[]
            {
                mainView.ScreenToWorld(new Point(0, 0)),
                mainView.ScreenToWorld(new Point(mainView.Width, 0)),
                mainView.ScreenToWorld(new Point(mainView.Width, mainView.Height)),
                mainView.ScreenToWorld(new Point(0, mainView.Height)),
            };
            glControl.RefreshView();
        }

        private void DrawMainViewFrame(EVOpenGLControl view)
        {
            if (_MainCorners == null)
                return;
            GL.Color3(Color.Red);
            GL.Begin(PrimitiveType.LineLoop);
            foreach (var corner in _MainCorners)
                GL.Vertex3(view.WorldToVector3(corner));
            GL.End();
        }
    }
}

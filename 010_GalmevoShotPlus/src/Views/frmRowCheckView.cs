using System;
using System.Drawing;
using System.Linq;
using Calnoza.WinForms;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using Galmevo.SPCommon;
using OpenTK.Graphics.OpenGL;

namespace Galmevo.ShotPlus
{
    /// <summary>
    /// Floating window checking a row of holes: it looks square onto the line from the first to the
    /// last selected hole, and the main view shows that line while the window is open.
    /// </summary>
    public class frmRowCheckView : FloatingViewForm
    {
        private static readonly TimeSpan ERROR_SAMPLING_PERIOD = TimeSpan.FromMinutes(1);

        /// <summary>When drawing the section last failed and was logged; null: the next error is logged.</summary>
        private static DateTime? lastErrorLogged;

        public frmRowCheckView() : base("Row Check View")
        {
        }

        /// <summary>Logs the next drawing error again, whenever it comes.</summary>
        public static void ResetErrorSampling()
        {
            lastErrorLogged = null;
        }

        /// <summary>The collars of the first and last selected hole, or null with fewer than two selected.</summary>
        private Tuple<T3DVector, T3DVector> SectionLine()
        {
            var holes = (DataOwner as SPBlast)?.Holes().Where(h => h.Selected).ToList();
            if (holes == null || holes.Count < 2)
                return null;
            return Tuple.Create(holes.First().DesignCoords, holes.Last().DesignCoords);
        }

        protected override void SetViewDirection()
        {
            glControl.Perspective = false;
            var line = SectionLine();
            if (line == null)
            {
                glControl.SetViewElevSliceDir(0);
                return;
            }
            // Square onto the line: the view looks across the bearing of the row.
            double bearing = Math.Atan2(line.Item2.X - line.Item1.X, line.Item2.Y - line.Item1.Y);
            glControl.Origin = new T3DVector((line.Item1.X + line.Item2.X) / 2, (line.Item1.Y + line.Item2.Y) / 2, (line.Item1.Z + line.Item2.Z) / 2);
            glControl.SetViewElevSliceDir(Math.PI / 2.0 - bearing);
        }

        /// <summary>Draws the checked row's line on the main view.</summary>
        public void DrawSection(EVOpenGLControl mainView)
        {
            try
            {
                var line = SectionLine();
                if (line == null)
                    return;
                GL.Color3(Color.Magenta);
                GL.Begin(PrimitiveType.Lines);
                GL.Vertex3(mainView.WorldToVector3(line.Item1));
                GL.Vertex3(mainView.WorldToVector3(line.Item2));
                GL.End();
            }
            catch (Exception ex)
            {
                // A failure while drawing is logged at most once a sampling period.
                DateTime now = DateTime.Now;
                if (!lastErrorLogged.HasValue || now.Subtract(lastErrorLogged.Value) > ERROR_SAMPLING_PERIOD)
                {
                    AppUtils.LogSession(string.Format("An error occurred drawing the row check section:{0}{1}", Environment.NewLine, ex));
                    lastErrorLogged = now;
                }
            }
        }
    }
}

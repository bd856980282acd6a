using Calnoza.WinForms;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using Galmevo.SPCommon.Forms;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;

namespace Galmevo.SPCommon.Reporting
{
    /// <summary>
    /// Renders timing calculation modes (bounds, contours, first movement, burden relief, blast data)
    /// on a print page.
    /// </summary>
    public class TimingViewEntityOwner : IScalePrint
    {
        private readonly SPBlast _Blast;
        private readonly EVOpenGLControl _glControl;
        private readonly frmTimingCalculation.TimingCalculationMode _Mode;
        private readonly bool _ShowNorth;
        private Region _SavedClip;

        /// <summary>
        /// Constructor
        /// </summary>
        public TimingViewEntityOwner(SPBlast blast, EVOpenGLControl glControl, frmTimingCalculation.TimingCalculationMode mode, bool showNorth)
        {
            _Blast = blast;
            _glControl = glControl;
            _Mode = mode;
            _ShowNorth = showNorth;
        }

        /// <summary>
        /// Renders content on print page
        /// </summary>
        public void PrintRender(Graphics gr, Rectangle rect, IScalePrintViewport viewport, float screenPrint)
        {
            // clip to bounds region for all modes
            GraphicsPath clipPath = null;
            // A null or empty bounds list leaves clipPath null, so SetClip applies no clip and the
            // overlays draw over the whole rect.
            List<EVPolyline> bounds = _Blast.UserBlastBounds();
            if (bounds != null && bounds.Count > 0)
            {
                clipPath = new GraphicsPath();
                foreach (EVPolyline bound in bounds)
                {
                    List<Point> pts = new List<Point>();
                    foreach (T3DVector v in bound.CoordsList)
                    {
                        pts.Add(viewport.WorldToRect(v, rect));
                    }
                    // Each boundary goes in as its own open figure; SetClip fills the path, so the
                    // clip covers the area inside every boundary.
                    clipPath.StartFigure();
                    clipPath.AddLines(pts.ToArray());
                }
            }

            // draw north indicator (before clip — spans full page)
            if (_ShowNorth)
            {
                // Fixed 100x100 box inset 10 from the top-left corner; the burden relief offset of
                // 120 below covers this 10 + 100 span plus a margin.
                Rectangle northRect = new Rectangle(rect.Left + 10, rect.Top + 10, 100, 100);
                frmPrintMgrToolBox.PrintNorth(gr, northRect, viewport);
            }

            // pre-render burden relief diagram (before clip — holes are drawn on top)
            if (_Mode == frmTimingCalculation.TimingCalculationMode.BurdenRelief)
            {
                // leave room for north indicator above
                frmTimingCalculation.PrePrintRenderBurdenRelief(gr, rect, viewport, _Blast.DelaunayCalc,
                    _ShowNorth ? 120 : 0);
            }

            // apply clip for world-coordinate overlay content
            SetClip(gr, clipPath);

            // draw timing overlay on top
            switch (_Mode)
            {
                case frmTimingCalculation.TimingCalculationMode.TimingContours:
                    frmTimingCalculation.PrintRenderTimingContours(gr, rect, viewport, _Blast.DelaunayCalc,
                        AppUtils.UserData.asBool("TimingCalculation/AutoContour", true),
                        AppUtils.UserData.asDouble("TimingCalculation/ContourInterval", 100));
                    break;

                case frmTimingCalculation.TimingCalculationMode.FirstMovement:
                    frmTimingCalculation.PrintRenderFirstMovement(gr, rect, viewport, _Blast.DelaunayCalc, _glControl,
                        AppUtils.UserData.asDouble("TimingCalculation/ArrowSize", 2));
                    break;

                // Only the slope overlay is drawn here; the relief diagram itself was drawn before
                // the clip was applied.
                case frmTimingCalculation.TimingCalculationMode.BurdenRelief:
                    frmTimingCalculation.PrintRenderBurdenRelief(gr, rect, viewport, _Blast.DelaunayCalc,
                        AppUtils.UserData.asDouble("TimingCalculation/MaxSlope", -1));
                    break;
            }

            // release clip for holes (drawn without clipping so edge holes aren't cut off)
            RestoreClip(gr);

            // when showing only collars, draw only the visible holes
            bool showCollars = AppUtils.UserData.asBool(
                string.Format("TimingCalculation/{0}/ShowCollarsOnly", _Mode), true);

            // The setting key includes the mode name, so each timing mode keeps its own choice and
            // defaults to true.
            if (showCollars)
            {
                // Only visible holes are drawn, so holes hidden in the view are also left off the
                // printed page.
                foreach (BaseHole hole in _Blast.Nodes.OfType<BaseHole>().Where(x => x.IsVisible()))
                    hole.PrintRender(gr, rect, viewport, screenPrint);
            }
            else
            {
                // draw blast overlay (toes, collars, labels) on top
                _Blast.PrintRender(gr, rect, viewport, screenPrint);
            }
        }

        /// <summary>
        /// Saves the current clip only when a path is applied, so RestoreClip puts back exactly
        /// what was replaced and does nothing after an unclipped pass.
        /// </summary>
        private void SetClip(Graphics gr, GraphicsPath path)
        {
            if (path != null)
            {
                // Graphics.Clip returns a copy, so the saved region does not change when SetClip
                // narrows the clip.
                _SavedClip = gr.Clip;
                gr.SetClip(path);
            }
            else
                _SavedClip = null;
        }

        /// <summary>
        /// Clears the saved region on every call, so a second call cannot reapply a clip from an
        /// earlier render.
        /// </summary>
        private void RestoreClip(Graphics gr)
        {
            if (_SavedClip != null)
                gr.Clip = _SavedClip;
            _SavedClip = null;
        }

        /// <summary>
        /// Called after each page is printed. Not used for timing prints.
        /// </summary>
        /// <returns>Always null.</returns>
        public object GetAfterPrintRenderData()
        {
            return null;
        }
    }
}

/*
 * Draws a hole with simple screen-space symbols: a circle at the collar, a cross at the grade
 * point, a dashed design track, a blue deviation polyline, red charges with gray gaps, red actual
 * decks and text labels. A visibility option set decides which parts appear. The first constructor
 * builds a default set with collar, grade and design track. The second constructor takes a set
 * from its caller. Picking follows the same set, using the design track line and small screen
 * rectangles at the collar and grade. The owner, when it is a blast, supplies label offsets and
 * angle.
 */
using System;
using System.Linq;
using System.Text;
using Calnoza.Utils;
using OpenTK.Graphics.OpenGL;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using QuateLio;
using System.Drawing;

namespace Galmevo.SPCommon
{
    /// <summary>
    /// View object for simple hole
    /// </summary>
    public class SPSimpleHoleViewObj : EVBaseViewObject, IViewObject
    {
        const int HOLE_RADIUS = 3; // 3 is the radius for the graphics drawing of the hole.

        /// <summary>
        /// The second constructor keeps the caller's set object, so changes the caller makes to it
        /// later change what this object draws and picks.
        /// </summary>
        private Set<SPHoleVisibilityType> _VisibilityOptions;

        BaseHole _Hole { get { return (BaseHole)Entity; } }
        /// <summary>
        /// This is null when the entity is a BaseHole but not an SPHole. Boretrak deviation drawing
        /// is then off.
        /// </summary>
        SPHole _SPHole { get { return Entity as SPHole; } }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="entity">hole object related to this view object</param>
        /// <param name="viewer">interface to viewer</param>
        public SPSimpleHoleViewObj(SPHole entity, IDataView viewer) 
        {
            Entity = entity;
            Viewer = viewer;
            _VisibilityOptions = this.DefaultVisibilityOptions();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="entity">hole object related to this view object</param>
        /// <param name="viewer">interface to viewer</param>
        /// <param name="visibilityOptions">visibility options by passed in reference</param>
        public SPSimpleHoleViewObj(BaseHole entity, IDataView viewer, Set<SPHoleVisibilityType> visibilityOptions) 
        {
            Entity = entity;
            Viewer = viewer;
            _VisibilityOptions = visibilityOptions;
        }

        private Set<SPHoleVisibilityType> DefaultVisibilityOptions() 
        {
            Set<SPHoleVisibilityType> options = new Set<SPHoleVisibilityType>();
            options.Add(SPHoleVisibilityType.HoleCollar);
            options.Add(SPHoleVisibilityType.GradePoint);
            options.Add(SPHoleVisibilityType.HoleDesignTrack);
            return options;
        }
        
        /// <summary>
        /// Returns null when there is no owner or the owner is not an SPBaseBlast. Labels are then
        /// drawn with no offset and no angle.
        /// </summary>
        private SPBaseBlast Blast 
        {
            get 
            {
                if(Entity.Owner == null) 
                    return null;
                return Entity.Owner as SPBaseBlast;
            }
        }

        /// <summary>
        /// Frozen holes cannot be picked. Collar and grade are picked through 6 by 6 pixel
        /// rectangles centred on their screen points. For example, a collar at (100,50) gives a
        /// rectangle at (97,47) with size 6 by 6. Rectangles are drawn only when WorldToGLScreen
        /// succeeds.
        /// </summary>
        public override void DrawForPicking() 
        {
            if(_Hole.Layer.Frozen)
                return;
            glControl.AddSelectName(this);
            if (_VisibilityOptions.Contains(SPHoleVisibilityType.HoleDesignTrack)) 
            {
                GL.Begin(PrimitiveType.Lines);
                GL.Vertex3(glControl.WorldToVector3(_Hole.DesignCoords ?? _Hole.Coords));
                T3DVector p = _Hole.DesignToe ?? _Hole.ToePt;
                // The toe vertex is shifted by the view origin directly rather than through
                // WorldToVector3.
                GL.Vertex3(p.X - glControl.Origin.X, p.Y - glControl.Origin.Y, p.Z - glControl.Origin.Z);
                GL.End();
            }
            if (_VisibilityOptions.Contains(SPHoleVisibilityType.HoleCollar))
            {
                Point p = new Point();
                if (glControl.WorldToGLScreen(_Hole.Coords.X, _Hole.Coords.Y, _Hole.Coords.Z, out p)) 
                {
                    var rc = new Rectangle(p.X - HOLE_RADIUS, p.Y - HOLE_RADIUS, 2 * HOLE_RADIUS, 2 * HOLE_RADIUS);
                    glControl.DrawSelectionRectangle(rc);
                }
            }
            if (_VisibilityOptions.Contains(SPHoleVisibilityType.GradePoint))
            {
                Point p = new Point();
                if (glControl.WorldToGLScreen(_Hole.GradePt.X, _Hole.GradePt.Y, _Hole.GradePt.Z, out p))
                {
                    var rc = new Rectangle(p.X - HOLE_RADIUS, p.Y - HOLE_RADIUS, 2 * HOLE_RADIUS, 2* HOLE_RADIUS);
                    glControl.DrawSelectionRectangle(rc);
                }
            }
        }


        public override void Draw(Set<ViewObjectMode> mode) {
            GL.Color3(glControl.GetColor(_Hole.Layer.LayerColor));
            GL.LineWidth(1);
            GL.Disable(EnableCap.LineStipple);
            if (_VisibilityOptions.Contains(SPHoleVisibilityType.HoleCollar))
            {
                DrawHole(_Hole.Coords);
            }
            if (_VisibilityOptions.Contains(SPHoleVisibilityType.GradePoint))
            {
                DrawGrade(_Hole.GradePt);
            }

            // Deviation drawing needs both the option and boretrak data. The resulting flag is
            // also passed to every GetPointDownHole call below.
            var boretrakAvailable = _SPHole?.HasBoretrakData() ?? false;
            bool holeDeviationChecked = _VisibilityOptions.Contains(SPHoleVisibilityType.HoleDeviation) && boretrakAvailable;
            // The dashed design track appears for the design track option, or for Charges when the
            // hole has no charges, or for the dipped track option, or when deviation is shown. It
            // falls back to Coords and ToePt when design values are null.
            if (_VisibilityOptions.Contains(SPHoleVisibilityType.HoleDesignTrack) || (_VisibilityOptions.Contains(SPHoleVisibilityType.Charges) && _Hole.Charges.Length == 0) 
                || _VisibilityOptions.Contains(SPHoleVisibilityType.DippedTrack) || holeDeviationChecked) 
            {
                glControl.SetLineStyle(BaseLayer.LayerLineStyle.Dashed);
                GL.Begin(PrimitiveType.Lines);
                GL.Vertex3(glControl.WorldToVector3(_Hole.DesignCoords ?? _Hole.Coords));
                GL.Vertex3(glControl.WorldToVector3(_Hole.DesignToe ?? _Hole.ToePt));
                GL.End();
                glControl.SetLineStyle(BaseLayer.LayerLineStyle.Solid);
            }
            // The measured path is drawn on top as a blue width-2 strip through each TrakPolyline
            // point. The width is then reset to 1.
            if (holeDeviationChecked) 
            {
                GL.Color3(glControl.GetColor(Color.Blue));
                GL.LineWidth(2);
                GL.Begin(PrimitiveType.LineStrip);
                foreach (var pt1 in _SPHole.Boretrack.TrakPolyline) 
                {
                    GL.Vertex3(glControl.WorldToVector3(pt1));
                }
                GL.End();
                GL.LineWidth(1);
            }
            GL.Disable(EnableCap.LineStipple);
            
           


            #region Charge track
            // Stemming above the first charge is drawn gray only when that charge starts below
            // 0.01. Each charge is drawn red, each gap between consecutive charges gray, and the
            // stretch from the last charge to the hole length gray. Every strip samples depth in
            // 0.5 steps and then adds its exact end.
            if (_Hole.Charges.Length > 0 && _VisibilityOptions.Contains(SPHoleVisibilityType.Charges))
            {
                GL.LineWidth(2);
                if (_Hole.Charges[0].StartDepth > 0.01)
                {
                    GL.Color3(glControl.GetColor(Color.Gray));
                    GL.Begin(PrimitiveType.LineStrip);
                    GL.Vertex3(glControl.WorldToVector3(_Hole.GetPointDownHole(0, holeDeviationChecked)));
                    // Stopping samples 0.5 short of the end leaves a final piece longer than 0.5
                    // and at most 1.0. For example, a charge from 2.0 to 3.2 gives samples 2.0 and
                    // 2.5, then the exact 3.2.
                    for (double j3 = 0; j3 < _Hole.Charges[0].StartDepth - 0.5; j3 += 0.5)
                    {
                        GL.Vertex3(glControl.WorldToVector3(_Hole.GetPointDownHole(j3, holeDeviationChecked)));
                    }
                    GL.Vertex3(glControl.WorldToVector3(_Hole.GetPointDownHole
                                                            (_Hole.Charges[0].StartDepth, holeDeviationChecked)));
                    GL.End();
                }
                for (int j4 = 0; j4 < _Hole.Charges.Length; j4++)
                {
                    GL.Color3(glControl.GetColor(Color.Red));
                    GL.Begin(PrimitiveType.LineStrip);
                    for (double j3 = _Hole.Charges[j4].StartDepth;
                        j3 < _Hole.Charges[j4].EndDepth - 0.5; j3 += 0.5)
                    {
                        GL.Vertex3(glControl.WorldToVector3(_Hole.GetPointDownHole(j3, holeDeviationChecked)));
                    }
                    GL.Vertex3(glControl.WorldToVector3(_Hole.GetPointDownHole
                                                       (_Hole.Charges[j4].EndDepth, holeDeviationChecked)));
                    GL.End();
                    // A gray gap is drawn only between charges, never after the last one. The tail
                    // after the last charge is handled separately below.
                    if(j4 != _Hole.Charges.Length - 1)
                    {
                        GL.Color3(glControl.GetColor(Color.Gray));
                        GL.Begin(PrimitiveType.LineStrip);
                        for (double j5 = _Hole.Charges[j4].EndDepth;
                            j5 < _Hole.Charges[j4 + 1].StartDepth - 0.5; j5 += 0.5)
                        {
                            GL.Vertex3(glControl.WorldToVector3(_Hole.GetPointDownHole(j5, holeDeviationChecked)));
                        }
                        GL.Vertex3(glControl.WorldToVector3(_Hole.GetPointDownHole
                                                           (_Hole.Charges[j4 + 1].StartDepth, holeDeviationChecked)));
                        GL.End();
                    }
                }
                // The gray tail is drawn only when the last charge ends above the full hole
                // length.
                if (_Hole.Charges[_Hole.Charges.Length - 1].EndDepth < _Hole.Length)
                {
                    GL.Color3(glControl.GetColor(Color.Gray));
                    GL.Begin(PrimitiveType.LineStrip);
                    for (double j6 = _Hole.Charges[_Hole.Charges.Length - 1].EndDepth;
                        j6 < _Hole.Length - 0.5; j6 += 0.5)
                    {
                        GL.Vertex3(glControl.WorldToVector3(_Hole.GetPointDownHole(j6, holeDeviationChecked)));
                    }
                    GL.Vertex3(glControl.WorldToVector3(_Hole.GetPointDownHole
                                                       (_Hole.Length, holeDeviationChecked)));
                    GL.End();
                }
                GL.LineWidth(1);
            }
            #endregion

            #region Actual charge track
            // Each actual deck is sampled from DeckStart in 0.5 steps while below DeckEnd. DeckEnd
            // is added only if the loop counter stopped more than 0.1 away from it. For example, a
            // deck from 1.0 to 2.2 samples 1.0, 1.5 and 2.0, the counter stops at 2.5, and 2.2 is
            // then added.
            if (_VisibilityOptions.Contains(SPHoleVisibilityType.ActualChargeTrack))
            {
                GL.Color3(glControl.GetColor(Color.Red));
                GL.Disable(EnableCap.LineStipple);
                GL.LineWidth(2);
                foreach (var deck in _Hole.ActualLoading.Decks)
                {
                    GL.Begin(PrimitiveType.LineStrip);
                    double i = deck.DeckStart;
                    for (; i < deck.DeckEnd; i += 0.5)
                    {
                        GL.Vertex3(glControl.WorldToVector3(_Hole.GetPointDownHole(i, holeDeviationChecked)));
                    }
                    if(Math.Abs(i - deck.DeckEnd) > 0.1)
                    {
                        GL.Vertex3(glControl.WorldToVector3(_Hole.GetPointDownHole(deck.DeckEnd, holeDeviationChecked)));
                    }
                    GL.End();
                }
                GL.LineWidth(1);
            }
            #endregion

            #region Text labels
            // Labels are skipped in thumbnail mode. The right block holds the hole ID and, with
            // the Depth option, the length in display units.
            if (_Hole.Layer.ShowLabels && !mode.Contains(ViewObjectMode.Thumbnail))
            {
                var leftTextBlock = TextBlock.CreateLeftBlock();
                var foreColor = glControl.GetColor(Color.Black);
                var backColor = glControl.BackColor;
                var rightTextBlock = TextBlock.CreateRightBlock();
                rightTextBlock.Add(_Hole.HoleID, foreColor, backColor);
                if (_VisibilityOptions.Contains(SPHoleVisibilityType.Depth))
                {
                    var depth = UnitsMgr.Convert(_Hole.Length, UnitType.Depth);
                    var depthFormat = String.Format(Properties.StrResources.stFrontRowDepthFormat, depth, UnitsMgr.UnitStr(UnitType.Depth));
                    rightTextBlock.Add(depthFormat, foreColor, backColor);
                }
                Point p = new Point();
                if (glControl.WorldToGLScreen(_Hole.Coords.X, _Hole.Coords.Y, _Hole.Coords.Z, out p))
                {
                    if (Blast != null) 
                    {
                        // Offsets scale with the size of an "A" glyph. A width of 8 and a
                        // TextXOffset of 3 give 8*3/2 = 12 pixels. The left block is shifted by +x
                        // and the right block by -x, with the same y offset and angle.
                        var sizef = glControl.MeasureString("A");
                        int displacementx = Convert.ToInt32(sizef.Width * Convert.ToSingle(Blast.HoleVisibilityMgr.TextXOffset)/2.0);
                        int displacementy = Convert.ToInt32(sizef.Height * Convert.ToSingle(Blast.HoleVisibilityMgr.TextYOffset)/2.0);
                        leftTextBlock.Draw(glControl, p, displacementx, displacementy, Blast.HoleVisibilityMgr.TextAngle);
                        rightTextBlock.Draw(glControl, p, -displacementx, displacementy, Blast.HoleVisibilityMgr.TextAngle);
                    }
                    else 
                    {
                        leftTextBlock.Draw(glControl, p, 0, 0, 0.0);
                        rightTextBlock.Draw(glControl, p, 0, 0, 0.0);
                    }
                }
            }
            #endregion
        }

        private void DrawHole(T3DVector p) 
        {
            // The collar is drawn in 2D screen space as a circle of HOLE_RADIUS pixels. It is
            // skipped when the point cannot be projected.
            glControl.Prepare2DGraphics();
            Point pt;
            if(glControl.WorldToGLScreen(p.X, p.Y, p.Z, out pt)) 
            {
                glControl.DrawCircle2D(pt.X, pt.Y, HOLE_RADIUS, false);
            }
            glControl.End2DGraphics();
        }

        private void DrawGrade(T3DVector p)
        {
            glControl.Prepare2DGraphics();
            Point pt;
            if (glControl.WorldToGLScreen(p.X, p.Y, p.Z, out pt))
            {
                // The cross arms reach 2.5 pixels each way from the grade point, so the cross is 5
                // pixels wide and 5 pixels tall.
                GL.Begin(PrimitiveType.Lines);
                GL.Vertex2(pt.X - 2.5, pt.Y);
                GL.Vertex2(pt.X + 2.5, pt.Y);
                GL.Vertex2(pt.X, pt.Y - 2.5);
                GL.Vertex2(pt.X, pt.Y + 2.5);
                GL.End();
            }
            glControl.End2DGraphics();
        }
    }
}

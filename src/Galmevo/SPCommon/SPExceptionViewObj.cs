/*
 * Draws one blast hole in an exception view as a coloured collar indicator, a state bitmap or a
 * pie showing its exceptions, with optional track, toe outline and text legend. The constructor
 * fixes the mode, submode, visibility flags and draw elements, and Draw combines them each frame
 * with the owning blast's user settings. In Voronoi mode, collar and toe indicators use the hole's
 * polygons from the blast's volume calculation instead of circles, falling back to a circle when
 * no polygon is available. DrawForPicking emits selection geometry for each part the blast's
 * visibility manager shows. Labels sit just below the indicator, offset by its pixel radius.
 */
using Galmevo.SPCommon.Classes;
using Calnoza.Utils;
using OpenTK.Graphics.OpenGL;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using Galmevo.SPCommon.HoleTracking;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Galmevo.SPCommon
{
    public partial class SPExceptionViewObj : EVBaseViewObject, IViewObject
    {
        /// <summary>
        /// Exception kind being displayed; it selects the drawing branch in Draw and is passed as
        /// an int to the hole's colour, trend and legend lookups.
        /// </summary>
        readonly SPHoleException				_Mode;
        /// <summary>
        /// Used only when building the legend text.
        /// </summary>
        readonly int							_SubMode;
        readonly bool							_VoronoiMode;
        readonly bool							_ShowAbandoned;
        readonly bool							_ShowNotDrilled;
        readonly bool                           _ShowPotentialMisfire;
        /// <summary>
        /// Bit flags choosing which parts Draw renders: collar, track, toe, indicator and label.
        /// </summary>
        readonly DrawElements					_DrawElements;
        readonly string							_StrataName = "";

        /// <summary>
        /// Entity must be assigned before the settings are read, because Blast is derived from
        /// Entity.Owner.
        /// </summary>
        public SPExceptionViewObj(SPHole entity, IDataView viewer, SPHoleException mode, int submode, bool voronoiMode, bool showAbandoned, bool showNotDrilled, DrawElements drawElements, string strataName, bool showPotentialMisfire) {
            Entity = entity;
            Viewer = viewer;
            _Mode = mode;
            _SubMode = submode;
            _DrawElements = drawElements;
            this._StrataName = strataName;
		    SPUserSettings ius = (Blast as SPBlast).UserSettings;
            // Misfire modes are recognised by their position between MisfireGTZeroSec and
            // MisfireLT20Sec in the enum, so the order of those enum members matters here and in
            // Draw.
            bool forceCollar = (_Mode == SPHoleException.HoleState) || ((_Mode >= SPHoleException.MisfireGTZeroSec) && (_Mode <= SPHoleException.MisfireLT20Sec)) ||
                (_Mode == SPHoleException.PowderFactor && (SPExceptionViewException.PowderFactorColourMode)ius.ExceptionPowderFactorMode == SPExceptionViewException.PowderFactorColourMode.MinMax) ||
                (_Mode == SPHoleException.EnergyFactor && (SPExceptionViewException.EnergyFactorColourMode)ius.ExceptionEnergyFactorMode == SPExceptionViewException.EnergyFactorColourMode.MinMax);
            this._VoronoiMode = voronoiMode && !forceCollar;     // no Voronoi for HoleState, misfire and MinMax factor modes
            this._ShowAbandoned = showAbandoned;
            this._ShowNotDrilled = showNotDrilled;
            this._ShowPotentialMisfire = showPotentialMisfire;
        }

        /// <summary>
        /// Hides the base member and casts Entity, giving null when Entity is not an SPHole.
        /// </summary>
        new public SPHole _Hole {
            get {
                return Entity as SPHole;
            }
        }

        /// <summary>
        /// Null when the owner is not an SPBaseBlast; Draw and DrawForPicking then draw nothing.
        /// </summary>
        protected SPBaseBlast Blast {
            get { return Entity.Owner as SPBaseBlast; }
        }
		
        /// <summary>
        /// Registers this object as the current selection name, then draws rectangles and lines
        /// under it, so a click on any visible part picks this hole. Holes that are hidden or on a
        /// frozen layer add nothing.
        /// </summary>
        public override void DrawForPicking() {
            if (Blast == null || !_Hole.IsVisible() || _Hole.Layer.Frozen)
                return;
            // Must come before any geometry, or the shapes below would not be tied to this object.
            glControl.AddSelectName(this, null);
            Point pz = new Point();
            if (glControl.WorldToGLScreen(_Hole.Coords, out pz)) {
                // A square 2 * HOLE_RADIUS pixels wide, centred on the projected collar; it is
                // drawn only when the projection succeeds.
                Rectangle r = new Rectangle(pz.X - HOLE_RADIUS, pz.Y - HOLE_RADIUS, HOLE_RADIUS * 2, HOLE_RADIUS * 2);
                glControl.DrawSelectionRectangle(r);
            }

            // The design track is drawn only when both the design collar and the design toe exist.
            if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.HoleDesignTrack) && _Hole.DesignCoords != null && _Hole.DesignToe != null) {
                GL.Begin(PrimitiveType.Lines);
                GL.Vertex3(glControl.WorldToVector3(_Hole.DesignCoords));
                T3DVector desTk = _Hole.DesignToe;
                GL.Vertex3(glControl.WorldToVector3(desTk));
                GL.End();
            }
            if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.HoleDeviation)) {
                if (_Hole.HasBoretrakData()) {
                    // Begins at the actual collar, then follows the surveyed polyline point by
                    // point.
                    GL.Begin(PrimitiveType.LineStrip);
                    GL.Vertex3(glControl.WorldToVector3(_Hole.Coords));
                    foreach (T3DVector l in _Hole.Boretrack.TrakPolyline) {
                        GL.Vertex3(glControl.WorldToVector3(l));
                    }
                    GL.End();
                }
            }

            if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.DippedTrack)) {
                // The dipped track, from the collar to ToePt, is drawn only when a measured length
                // is recorded.
                if (_Hole.MeasuredLength != null) {
                    GL.Begin(PrimitiveType.Lines);
                    GL.Vertex3(glControl.WorldToVector3(_Hole.Coords));
                    T3DVector Tk = _Hole.ToePt;
                    GL.Vertex3(glControl.WorldToVector3(Tk));
                    GL.End();
                }

            }
            if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.HoleCollar)) {
                // Prefers the design collar and falls back to the actual collar when there is no
                // design point.
                if (glControl.WorldToGLScreen(_Hole.DesignCoords ?? _Hole.Coords, out pz)) {
                    Rectangle r = new Rectangle(pz.X - HOLE_RADIUS, pz.Y - HOLE_RADIUS, HOLE_RADIUS * 2, HOLE_RADIUS * 2);
                    glControl.DrawSelectionRectangle(r);
                }

            }
            if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.ActualHoleCollar)) {
                if (glControl.WorldToGLScreen(_Hole.Coords, out pz)) {
                    Rectangle r = new Rectangle(pz.X - HOLE_RADIUS, pz.Y - HOLE_RADIUS, HOLE_RADIUS * 2, HOLE_RADIUS * 2);
                    glControl.DrawSelectionRectangle(r);
                }

            }
            if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.GradePoint)) {
                if (glControl.WorldToGLScreen(_Hole.GradePt.X, _Hole.GradePt.Y, _Hole.GradePt.Z,
                    out pz)) {
                    Rectangle r = new Rectangle(pz.X - HOLE_RADIUS, pz.Y - HOLE_RADIUS, HOLE_RADIUS * 2, HOLE_RADIUS * 2);
                    glControl.DrawSelectionRectangle(r);
                }
            }
            // A null snapshot skips the drilled track even when that track type is visible.
            HoleParamsSnapshot drilledState = _Hole.LoadingTracking.GetAsDrilledState();
            if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.HoleDrilledTrack) && drilledState != null) {
                GL.Begin(PrimitiveType.Lines);
                GL.Vertex3(glControl.WorldToVector3(drilledState.Coords));
                GL.Vertex3(glControl.WorldToVector3(drilledState.ToePt));
                GL.End();
            }
        }
		protected float			ExceptionCircleMultiplier = 0.0075f;

        /// <summary>
        /// Radius is in metres and diameter and rp are in pixels; for example, a setting of 0.5 m
        /// at 40 pixels per metre gives a diameter of 40 px and rp of 20, so the label sits 15 px
        /// below the collar centre.
        /// </summary>
        public override void Draw(Set<ViewObjectMode> mode) {
            if (Blast == null) return;
		    SPUserSettings ius = (Blast as SPBlast).UserSettings;
            // In Voronoi mode the indicator is a polygon, so the fixed 1 m radius only sizes the
            // fallback circle and the label offsets.
            float radius = _VoronoiMode ? 1 : (float)(Blast as SPBlast).UserSettings.ExceptionIndicatorSize;
            float diameter = Convert.ToSingle(glControl.PixelsPerMetre() * radius * 2);
            SizeF h = new SizeF(diameter, diameter); int rp = Convert.ToInt32(glControl.PixelsPerMetre() * radius);
            Point labelPt = Point.Empty;
            bool doLabel = _DrawElements.HasFlag(DrawElements.Label);
            // The collar circle and the toe outline are drawn only in Voronoi mode; the
            // non-short-circuit & gives the same result as && for these bools.
            if (_DrawElements.HasFlag(DrawElements.Collar) & _VoronoiMode)
                DrawHole(_Hole.Coords);
            if (_DrawElements.HasFlag(DrawElements.Track))
                DrawHoleTrack();
            if (_DrawElements.HasFlag(DrawElements.Toe) & _VoronoiMode)
                DrawToeIndicator();
            if (_DrawElements.HasFlag(DrawElements.Indicator)) {
                bool drewCosmosState = false;
                // Outside Voronoi mode, not-drilled takes precedence over abandoned when both are
                // shown; when neither flag is on, a hole in either state gets the generic state
                // bitmap instead.
                if (!_VoronoiMode) {
                    if (_ShowNotDrilled && _Hole.NotDrilled == true) {
                        DrawBitmap3D(glControl, _Hole.Coords, radius, ((SPHole)_Hole).GetNotDrilledStateIndex());
                        // doLabel stays true only if the collar projects to the screen, and
                        // labelPt receives that screen point.
                        doLabel &= glControl.WorldToGLScreen(_Hole.Coords, out labelPt);
                        if (doLabel)
                            labelPt.Offset(0, rp - 5);
                        drewCosmosState = true;
                    } else if (_ShowAbandoned && _Hole.IsAbandoned == true) {
                        DrawBitmap3D(glControl, _Hole.Coords, radius, ((SPHole)_Hole).GetAbandonedStateIndex());
                        doLabel &= glControl.WorldToGLScreen(_Hole.Coords, out labelPt);
                        if (doLabel)
                            labelPt.Offset(0, rp - 5);
                        drewCosmosState = true;
                    } else if (!_ShowAbandoned && !_ShowNotDrilled && (_Hole.IsAbandoned == true || _Hole.NotDrilled == true)) {
                        DrawBitmap3D(glControl, _Hole.Coords, radius, ((SPHole)_Hole).GetCosmosStateIndex());
                        doLabel &= glControl.WorldToGLScreen(_Hole.Coords, out labelPt);
                        if (doLabel)
                            labelPt.Offset(0, rp - 5);
                        drewCosmosState = true;
                    }
                } else {
                    // Such holes draw no indicator, so their Voronoi cell stays blank.
                    if (_Hole.IsAbandoned == true || _Hole.NotDrilled == true)
                        drewCosmosState = true;             // Voronoi blank for abandoned AND NotDrilled
                }
                if (!drewCosmosState) {
                    // A positive HoleException means an exception applies; zero or less leads to
                    // the ghost collar in the else branch.
                    if (_Hole.HoleException > 0) {
                        // Blending stays on until the end of this branch so that fills using
                        // COLLAR_INDICATOR_ALPHA blend with what is beneath them.
                        glControl.SetBlendOn();
                        if (_Mode == SPHoleException.LoadingAccuracy || _Mode == SPHoleException.LoadingAccuracyMass) {
                            // In the loading accuracy modes HoleException is a bit mask; for
                            // example, a value of 5 (binary 101) gives two set bits and so a
                            // two-slice pie coloured by GetLoadingExceptionColor(0) and (1). The
                            // argument is the slice position, not the bit number.
                            int exceptionCount = CountBits(_Hole.HoleException);
                            if (exceptionCount == 1) {
                                DrawCollarIndicator(radius, _Hole.GetLoadingExceptionColor(0));  // 1st exception indicator color
                            } else {
                                // draw a pie with one slice coloured per exception
                                glControl.DrawPie(_Hole.Coords, radius, exceptionCount, Enumerable.Range(0, exceptionCount).Select(x => _Hole.GetLoadingExceptionColor(x)).ToArray(), Color.Black);
                            }
                            doLabel &= glControl.WorldToGLScreen(_Hole.Coords, out labelPt);
                            labelPt.Offset(0, rp - 5);
                        } else if (_Mode == SPHoleException.HoleState) {
                            // HoleState is drawn as a screen-space bitmap h pixels square between
                            // Prepare2DGraphics and End2DGraphics; the label offset of diameter/2
                            // - 5 equals rp - 5 apart from rounding.
                            glControl.Prepare2DGraphics();
                            DrawBitmap(glControl, _Hole.Coords, h, ((SPHole)_Hole).GetCosmosStateIndex());
                            glControl.End2DGraphics();
                            doLabel &= glControl.WorldToGLScreen(_Hole.Coords, out labelPt);
                            if (doLabel)
                                labelPt.Offset(0, (int)diameter / 2 - 5);
                        } else if (_Mode >= SPHoleException.MisfireGTZeroSec && _Mode <= SPHoleException.MisfireLT20Sec) {
                            // In the misfire modes the exception value itself serves as the bitmap
                            // index.
                            int exceptionIndex = _Hole.HoleException;
                            if (exceptionIndex != -1) {
                                glControl.Prepare2DGraphics();
                                DrawBitmap(glControl, _Hole.Coords, h, exceptionIndex);
                                glControl.End2DGraphics();
                                doLabel &= glControl.WorldToGLScreen(_Hole.Coords, out labelPt);
                                if (doLabel)
                                    labelPt.Offset(0, (int)diameter / 2 - 5);
                            }
                        } else {
                            // A collar filled with the background colour, plus a bearing mark;
                            // when Angle is zero the bearing is passed as null.
                            if (_Mode == SPHoleException.DrillingBearing) {
                                // draw ghost collar
                                DrawCollarIndicator(radius, glControl.GetBackgroundColor());
                                DrawBearingIndicator(_Hole.Coords, radius, Color.Black, _Hole.Angle != 0 ? _Hole.Bearing : (double?)null);
                                doLabel &= glControl.WorldToGLScreen(_Hole.Coords, out labelPt);
                                labelPt.Offset(0, rp - 5);
                            } else if (_Mode == SPHoleException.PowderFactor) {
                                double design = _Hole.DesignPowderFactor();
                                double actual = _Hole.ActualPowderFactor();

                                // Design or Actual mode colours the whole collar from that one
                                // factor within the configured min and max. The remaining MinMax
                                // mode draws a two-slice pie, design first and actual second; the
                                // constructor disables Voronoi for MinMax, so the pie is always at
                                // the collar point.
                                if ((SPExceptionViewException.PowderFactorColourMode)ius.ExceptionPowderFactorMode == SPExceptionViewException.PowderFactorColourMode.Design)
                                    DrawCollarIndicator(radius, (Color)GetColorFromRange(ius.ExceptionPowderFactorMin, ius.ExceptionPowderFactorMax, design, BaseHole.ExceptionColoursBlastIQ));
                                else if ((SPExceptionViewException.PowderFactorColourMode)ius.ExceptionPowderFactorMode == SPExceptionViewException.PowderFactorColourMode.Actual)
                                    DrawCollarIndicator(radius, (Color)GetColorFromRange(ius.ExceptionPowderFactorMin, ius.ExceptionPowderFactorMax, actual, BaseHole.ExceptionColoursBlastIQ));
                                else {
                                    glControl.DrawPie(_Hole.Coords, radius, 2, new Color[] { 
                                        Color.FromArgb(COLLAR_INDICATOR_ALPHA, GetColorFromRange(ius.ExceptionPowderFactorMin, ius.ExceptionPowderFactorMax, design, BaseHole.ExceptionColoursBlastIQ)),
                                        Color.FromArgb(COLLAR_INDICATOR_ALPHA, GetColorFromRange(ius.ExceptionPowderFactorMin, ius.ExceptionPowderFactorMax, actual, BaseHole.ExceptionColoursBlastIQ)) }, Color.Black);
                                }

                                doLabel &= glControl.WorldToGLScreen(_Hole.Coords, out labelPt);
                                labelPt.Offset(0, rp - 5);
                            } else if (_Mode == SPHoleException.EnergyFactor) {
                                // Same colour scheme as powder factor, using the energy factor
                                // values and limits.
                                double design = _Hole.DesignEnergyFactor();
                                double actual = _Hole.ActualEnergyFactor();

                                if ((SPExceptionViewException.EnergyFactorColourMode)ius.ExceptionEnergyFactorMode == SPExceptionViewException.EnergyFactorColourMode.Design)
                                    DrawCollarIndicator(radius, (Color)GetColorFromRange(ius.ExceptionEnergyFactorMin, ius.ExceptionEnergyFactorMax, design, BaseHole.ExceptionColoursBlastIQ));
                                else if ((SPExceptionViewException.EnergyFactorColourMode)ius.ExceptionEnergyFactorMode == SPExceptionViewException.EnergyFactorColourMode.Actual)
                                    DrawCollarIndicator(radius, (Color)GetColorFromRange(ius.ExceptionEnergyFactorMin, ius.ExceptionEnergyFactorMax, actual, BaseHole.ExceptionColoursBlastIQ));
                                else {
                                    glControl.DrawPie(_Hole.Coords, radius, 2, new Color[] {   
                                        Color.FromArgb(COLLAR_INDICATOR_ALPHA, GetColorFromRange(ius.ExceptionEnergyFactorMin, ius.ExceptionEnergyFactorMax, design, BaseHole.ExceptionColoursBlastIQ)),
                                        Color.FromArgb(COLLAR_INDICATOR_ALPHA, GetColorFromRange(ius.ExceptionEnergyFactorMin, ius.ExceptionEnergyFactorMax, actual, BaseHole.ExceptionColoursBlastIQ)) }, Color.Black);
                                }

                                doLabel &= glControl.WorldToGLScreen(_Hole.Coords, out labelPt);
                                labelPt.Offset(0, rp - 5);
                            } else if (_Mode == SPHoleException.PenetrationRate) {
                                // A hole with no penetration rate gets a ghost collar in the
                                // background colour instead of a range colour.
                                DrawCollarIndicator(radius, !_Hole.PenetrationRate.HasValue ? glControl.GetBackgroundColor() : (Color)GetColorFromRange(ius.ExceptionPenetrationRateMin, ius.ExceptionPenetrationRateMax,
                                    _Hole.PenetrationRate.Value, BaseHole.ExceptionColoursBlastIQ));

                                doLabel &= glControl.WorldToGLScreen(_Hole.Coords, out labelPt);
                                labelPt.Offset(0, rp - 5);
                            } else {
                                // Every remaining mode takes its fill colour from the hole's own
                                // per-mode exception colour.
                                Color fillColor = _Hole.ExceptionColour((int)_Mode);
                                DrawCollarIndicator(radius, fillColor);
                                doLabel &= glControl.WorldToGLScreen(_Hole.Coords, out labelPt);
                                labelPt.Offset(0, rp - 5);
                                // The temperature modes add a trend mark sized by the pixel radius
                                // rp.
                                if (_Mode == SPHoleException.TemperatureAll || _Mode == SPHoleException.TemperatureTrend)
                                    DrawTrendIndicator(_Hole.Coords, rp, Color.Black, _Hole.ExceptionTrend((int)_Mode));
                                if (_Mode == SPHoleException.DrillingVarianceXY && _Hole.DesignCoords != null && _Hole.DesignToe != null) {
                                    // The design collar is marked when either the collar setting
                                    // or the tolerance setting is on; otherwise the design toe is
                                    // marked.
                                    T3DVector vec = ((Blast as SPBlast).UserSettings.ExceptionDrillingVarianceCollar || (Blast as SPBlast).UserSettings.ExceptionDrillingVarianceUseTolerances)
                                        ? _Hole.DesignCoords : _Hole.DesignToe;
                                    DrawDesignPoint(vec);
                                }
                            }
                        }
                        glControl.SetBlendOff();
                    } else {
                        // For HoleState and misfire modes with no exception, the ghost collar
                        // shrinks to 26/32 of the diameter; for example, 32 px becomes 26 px, rp
                        // becomes 13, and radius is converted back to metres by dividing by pixels
                        // per metre.
                        if (_Mode == SPHoleException.HoleState ||
                            (_Mode >= SPHoleException.MisfireGTZeroSec && _Mode <= SPHoleException.MisfireLT20Sec)) {
                            // Issue 84514: Show Misfire status with correct indicator size
                            float modDiameter = diameter * 26 / (32);
                            // radius in pixel
                            rp = Convert.ToInt32(modDiameter / 2);
                            // radius in metre
                            radius = Convert.ToSingle(rp / glControl.PixelsPerMetre());
                        }
                        DrawCollarIndicator(radius, glControl.GetBackgroundColor());    // make ghost collar indicators in the background colour
                        doLabel &= glControl.WorldToGLScreen(_Hole.Coords, out labelPt);
                        labelPt.Offset(0, rp - 5);
                    }
                }
            }
            if (doLabel) {
                // The legend text depends on the mode and submode and is drawn at the screen point
                // chosen by whichever branch ran.
                TextBlock legend = _Hole.GetExceptionLegendText(glControl.GetColor(Color.Black), glControl.BackColor, (int)_Mode, _SubMode);
                legend.Draw(glControl, labelPt, 0, 0, 0);
            }
        }

        /// <summary>
        /// Draws only in Voronoi mode, outlining the hole's toe polygon from the volume calculation
        /// in the layer colour; without an SPBlast owner or a polygon it draws nothing.
        /// </summary>
        private void DrawToeIndicator() {
            if (_VoronoiMode) {
                SPBlast blast = Entity.Owner as SPBlast;
                if (blast != null) {
                    IEnumerable<T3DVector> vertices = blast.VolumeCalc.GetActualToePolygon(_Hole);
                    if (vertices != null) {
                        glControl.DrawUnfilledPolygon(vertices.ToList(), glControl.GetColor(_Hole.Layer.LayerColor));
                    }
                }
            }
        }

        /// <summary>
        /// Shortcut for the hole's own collar, with the layer colour as the border.
        /// </summary>
        private void DrawCollarIndicator(float radius, Color fillColor) {
            DrawCollarIndicator(_Hole.Coords, radius, _Hole.Layer.LayerColor, fillColor);
        }

        /// <summary>
        /// In Voronoi mode this fills the collar polygon and returns early; otherwise, or when the
        /// owner is not an SPBlast or no polygon is returned, it draws a smooth world-space circle
        /// of the given radius. Both fills use COLLAR_INDICATOR_ALPHA.
        /// </summary>
        private void DrawCollarIndicator(T3DVector coords, float radius, Color borderColor, Color fillColor) {
            if (_VoronoiMode) {
                SPBlast blast = Entity.Owner as SPBlast;
                if (blast != null) {
                    IEnumerable<T3DVector> vertices = blast.VolumeCalc.GetActualCollarPolygon(_Hole);
                    if (vertices != null) {
                        glControl.DrawFilledConvexPolygon(vertices.ToList(), glControl.GetColor(borderColor), Color.FromArgb(COLLAR_INDICATOR_ALPHA, fillColor));
                        return;
                    }
                }
            }
            glControl.DrawSmoothWorldCircleFillBound(glControl.WorldToVector3(coords), radius, glControl.GetColor(borderColor), Color.FromArgb(COLLAR_INDICATOR_ALPHA, fillColor));
        }

        /// <summary>
        /// Draws the legend on its own, outside Draw; the projection result is not checked, and
        /// only outside Voronoi mode is the label offset below the indicator, so Voronoi labels sit
        /// at the collar centre.
        /// </summary>
        public void DrawLabel() {
            Point labelPt = Point.Empty;
            glControl.WorldToGLScreen(_Hole.Coords, out labelPt);
            TextBlock legend = _Hole.GetExceptionLegendText(glControl.GetColor(Color.Black), glControl.BackColor, (int)_Mode, _SubMode);
            if (!_VoronoiMode) {
                float radius = (float)(Blast as SPBlast).UserSettings.ExceptionIndicatorSize;
                int rp = Convert.ToInt32(glControl.PixelsPerMetre() * radius);
                labelPt.Offset(0, rp - 5);
            }
            legend.Draw(glControl, labelPt, 0, 0, 0);
        }

        /// <summary>
        /// The grip is placed at the collar, and the layer's locked state is passed along with it.
        /// </summary>
        public override void ShowSelection() {
            glControl.DrawGrip(_Hole.Coords, Entity.Layer.Locked);
        }

        /// <summary>
        /// Nothing is drawn while stretching or dragging.
        /// </summary>
        public override void DrawStretchOutline(int gripIndex, T3DVector offset) {
        }

        public override void DrawDragOutline(T3DVector offset) {
        }

        /// <summary>
        /// Only the collar point counts toward the extents; tracks, toes and polygons do not
        /// enlarge them.
        /// </summary>
        public override void GetExtents(T3DRectPrism rect) {
            rect.Include(_Hole.Coords);
        }
		
        /// <summary>
        /// Draws a screen-space circle HOLE_RADIUS pixels across, only when the point projects to
        /// the screen; 2D mode is always ended after it.
        /// </summary>
        private void DrawHole(T3DVector p) {
            glControl.Prepare2DGraphics();
            Point picP = new Point();
            if(glControl.WorldToGLScreen(p.X, p.Y, p.Z, out picP))
                glControl.DrawCircle2D(picP.X, picP.Y,  HOLE_RADIUS, false);
            glControl.End2DGraphics();                   
        }

    }
}

/*
 * Draws one hole for the volume view and reads hole parameters back from its tracking history.
 * PrintRenderVolume paints the collar circle, hole track, grade cross, the collar, toe and
 * downhole polygons that the owning blast's VolumeCalc supplies, and a label, straight onto a
 * Graphics surface. PrintRenderVolumeHiddenLabel paints only the collar circle and label.
 * PrintRenderVolumeHidden returns the same kinds of geometry as world-space HiddenDrawableLine
 * segments instead of drawing them. The parameter getters query _Tracking for Loaded history of
 * one parameter type and take its first or last entry, and GetTemperatureTrend grades the
 * temperature history against the blast's user settings.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Xml.Serialization;
using Calnoza.Utils.IO;
using DevExpress.XtraPrinting;
using Galmevo.CommonDesign;
using Galmevo.SPCommon.Classes;
using Galmevo.CommonDesign.Classes;
using Galmevo.EVLibrary;
using Galmevo.EVLibrary.Classes;
using QuateLio;
using Galmevo.CommonDesign.Interfaces;
using Galmevo.CommonDesign.Initiation;
using Calnoza.Utils;
using Galmevo.SPCommon.HoleTracking;
using static Galmevo.SPCommon.SPVolumeViewObj;

namespace Galmevo.SPCommon
{
    /// <summary>
    /// Represents a single hole
    /// </summary>
    public partial class SPHole : BaseHole, ILoadingRulesHoleData, IInitiationRulesHoleData, IBlastHoleData, IHoleLoading, IHoleSnapshotData, IHoleParameters, IVoronoiHole
    {
        /// <summary>
        /// Paints in screen space: every world point goes through viewport.WorldToRect into rect.
        /// Nothing is drawn when the hole has no owner or is not visible.
        /// </summary>
        public void PrintRenderVolume(Graphics gr, Rectangle rect, Galmevo.EVLibrary.IScalePrintViewport viewport, float screenPrint, VolumeViewDisplayOptions options)
        {
            if (Owner == null || !IsVisible())
                return;

            var blast = Owner as SPBlast;

            // The collar circle's radius is one millimetre in display units. When screenPrint is 0
            // it grows by 2.5 times, so a radius of 4 becomes 10.
            var holeDia = GraphicsUnitConverter.Convert(1, GraphicsUnit.Millimeter, GraphicsUnit.Display);

            if (screenPrint == 0)
                holeDia *= 2.5f;

            // Half the arm length of the grade-point cross, so each arm spans 2 mm in total.
            var holeNameSize = GraphicsUnitConverter.Convert(1, GraphicsUnit.Millimeter, GraphicsUnit.Display);

            // Both collar and toe depend on the display options, so the track and the label anchor
            // follow the same choice of points.
            var start = VolumeGetCollarCoord(options);
            var end = VolumeGetToeCoord(options);

            // draw hole
            var startPoint = viewport.WorldToRect(start, rect);
            // The bounding box is centred on the collar point, with side 2·holeDia+1. With holeDia
            // 4 at (100,50), the box is 9×9 starting at (96,46).
            gr.DrawEllipse(Pens.Black, startPoint.X - holeDia, startPoint.Y - holeDia, (2 * holeDia) + 1, (2 * holeDia) + 1);
            gr.DrawLine(Pens.DarkGray, viewport.WorldToRect(start, rect), viewport.WorldToRect(end, rect));

            // draw grade point if present
            if (blast != null && blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.GradePoint))
            {
                // A plus sign at GradePt, drawn only when the owning blast shows grade points.
                var gradePoint = viewport.WorldToRect(GradePt, rect);
                gr.DrawLine(Pens.Black, gradePoint.X - holeNameSize, gradePoint.Y, gradePoint.X + holeNameSize, gradePoint.Y);
                gr.DrawLine(Pens.Black, gradePoint.X, gradePoint.Y - holeNameSize, gradePoint.X, gradePoint.Y + holeNameSize);
            }

            IEnumerable<T3DVector> polyline;

            // Each flag is tested separately, so any mix of collar, toe and downhole polygons can
            // be drawn. A null polygon from VolumeCalc is skipped.
            if (options.HasFlag(VolumeViewDisplayOptions.Collar))
            {
                polyline = blast.VolumeCalc.GetCollarPolygon(this);
                if (polyline != null)
                    gr.DrawPolygon(Pens.Black, polyline.ToArray().Select(x => viewport.WorldToRect(x, rect)).ToArray());
            }

            if (options.HasFlag(VolumeViewDisplayOptions.Toe))
            {
                polyline = blast.VolumeCalc.GetToePolygon(this);
                if (polyline != null)
                    gr.DrawPolygon(Pens.Black, polyline.ToArray().Select(x => viewport.WorldToRect(x, rect)).ToArray());
            }

            if (options.HasFlag(VolumeViewDisplayOptions.Downhole))
            {
                polyline = blast.VolumeCalc.GetDownHolePolygon(this);
                if (polyline != null)
                    gr.DrawPolygon(Pens.Black, polyline.ToArray().Select(x => viewport.WorldToRect(x, rect)).ToArray());
            }

            // The label block is built and rendered whenever the layer shows labels. The hole ID
            // is added only when HoleLabels is visible; otherwise an empty block is still passed
            // to PrintRender.
            if (Layer.ShowLabels)
            {
                // build up holeName label
                var holeName = TextBlock.CreateRightBlock();
                if ((Owner as SPBlast).HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.HoleLabels))
                {
                    holeName.Add(HoleID, Color.Blue, Color.White);
                }

                Point point;

                // The label is anchored at the toe only when the collar is hidden and the grade
                // point is shown. In every other combination it sits at the collar.
                if (!(Owner as SPBlast).HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.HoleCollar) && (Owner as SPBlast).HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.GradePoint))
                {
                    point = viewport.WorldToRect(end, rect);
                }
                else
                {
                    point = viewport.WorldToRect(start, rect);
                }

                // The label offsets are in half-character units, measured from the letter A in the
                // print font. With a width of 8 and TextXOffset 3, moveXBy is 8·3/2 = 12, which is
                // passed as -12. Convert.ToInt32 rounds to the nearest integer.
                var oneLetterSize = gr.MeasureString("A", viewport.TextPrintFont);
                int moveXBy = Convert.ToInt32((oneLetterSize.Width * Convert.ToSingle((Owner as SPBaseBlast).HoleVisibilityMgr.TextXOffset)) / 2d);
                int moveYBy = Convert.ToInt32((oneLetterSize.Height * Convert.ToSingle((Owner as SPBaseBlast).HoleVisibilityMgr.TextYOffset)) / 2d);

                holeName.PrintRender(gr, viewport, point, -moveXBy, moveYBy, (Owner as SPBaseBlast).HoleVisibilityMgr.TextAngle, screenPrint);
            }
        }

        /// <summary>
        /// A reduced form of PrintRenderVolume that draws only the collar circle and the label,
        /// with no track line, grade cross or polygons. The toe is still computed because the label
        /// may be anchored there.
        /// </summary>
        public void PrintRenderVolumeHiddenLabel(Graphics gr, Rectangle rect, Galmevo.EVLibrary.IScalePrintViewport viewport, float screenPrint, VolumeViewDisplayOptions options)
        {
            if (Owner == null || !IsVisible())
                return;

            var blast = Owner as SPBlast;

            var holeDia = GraphicsUnitConverter.Convert(1, GraphicsUnit.Millimeter, GraphicsUnit.Display);

            if (screenPrint == 0)
                holeDia *= 2.5f;

            var holeNameSize = GraphicsUnitConverter.Convert(1, GraphicsUnit.Millimeter, GraphicsUnit.Display);

            var start = VolumeGetCollarCoord(options);
            var end = VolumeGetToeCoord(options);

            // draw hole
            var startPoint = viewport.WorldToRect(start, rect);
            gr.DrawEllipse(Pens.Black, startPoint.X - holeDia, startPoint.Y - holeDia, (2 * holeDia) + 1, (2 * holeDia) + 1);

            // Label placement and offsets work exactly as in PrintRenderVolume, so a change to one
            // label path should be made in both.
            if (Layer.ShowLabels)
            {
                // build up holeName label
                var holeName = TextBlock.CreateRightBlock();
                if ((Owner as SPBlast).HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.HoleLabels))
                {
                    holeName.Add(HoleID, Color.Blue, Color.White);
                }
                Point point;
                if (!(Owner as SPBlast).HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.HoleCollar) && (Owner as SPBlast).HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.GradePoint))
                {
                    point = viewport.WorldToRect(end, rect);
                }
                else
                {
                    point = viewport.WorldToRect(start, rect);
                }

                var oneLetterSize = gr.MeasureString("A", viewport.TextPrintFont);
                int moveXBy = Convert.ToInt32((oneLetterSize.Width * Convert.ToSingle((Owner as SPBaseBlast).HoleVisibilityMgr.TextXOffset)) / 2d);
                int moveYBy = Convert.ToInt32((oneLetterSize.Height * Convert.ToSingle((Owner as SPBaseBlast).HoleVisibilityMgr.TextYOffset)) / 2d);

                holeName.PrintRender(gr, viewport, point, -moveXBy, moveYBy, (Owner as SPBaseBlast).HoleVisibilityMgr.TextAngle, screenPrint);
            }
        }

        /// <summary>
        /// Returns world-space segments instead of drawing. Every segment is tagged with the hole
        /// ID and its role. The list is empty when the hole has no owner or is not visible.
        /// </summary>
        public List<HiddenDrawableLine> PrintRenderVolumeHidden(VolumeViewDisplayOptions options)
        {
            List<HiddenDrawableLine> returnList = new List<HiddenDrawableLine>();

            if (Owner == null || !IsVisible())
                return returnList;

            var blast = Owner as SPBlast;

            // Half-arm of the grade cross in world units, so the cross spans 0.4 along X and along
            // Y at the grade point's Z.
            var width = 0.2;

            var start = VolumeGetCollarCoord(options);
            var end = VolumeGetToeCoord(options);

            // hole track
            returnList.Add(new HiddenDrawableLine(Color.DarkGray, HoleID + " hole track", 1, start, end));

            // draw grade point if present
            if (blast != null && blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.GradePoint))
            {
                // Two segments make up the grade cross: one along X and one along Y, both at
                // GradePt.Z.
                returnList.Add(new HiddenDrawableLine(Color.Black, HoleID + " grade pt", 1, new T3DVector(GradePt.X - width, GradePt.Y, GradePt.Z), new T3DVector(GradePt.X + width, GradePt.Y, GradePt.Z)));
                returnList.Add(new HiddenDrawableLine(Color.Black, HoleID + " grade pt", 1, new T3DVector(GradePt.X, GradePt.Y - width, GradePt.Z), new T3DVector(GradePt.X, GradePt.Y + width, GradePt.Z)));
            }

            // collar, toe and downhole in/out polygons
            IEnumerable<T3DVector> polyline;

            if (options.HasFlag(VolumeViewDisplayOptions.Collar))
            {
                polyline = blast.VolumeCalc.GetCollarPolygon(this);
                if (polyline != null)
                    returnList.AddRange(new EVPolyline(true, polyline).LineSegments().Select(x => new HiddenDrawableLine(Color.Black, HoleID + " collar polygon", 1, x.Item1, x.Item2)).ToList());
            }
            if (options.HasFlag(VolumeViewDisplayOptions.Toe))
            {
                polyline = blast.VolumeCalc.GetToePolygon(this);
                if (polyline != null)
                    returnList.AddRange(new EVPolyline(true, polyline).LineSegments().Select(x => new HiddenDrawableLine(Color.Black, HoleID + " toe polygon", 1, x.Item1, x.Item2)).ToList());
            }
            
            if (options.HasFlag(VolumeViewDisplayOptions.Downhole))
            {
                polyline = blast.VolumeCalc.GetDownHolePolygon(this);
                if (polyline != null)
                    returnList.AddRange(new EVPolyline(true, polyline).LineSegments().Select(x => new HiddenDrawableLine(Color.Black, HoleID + " down hole polygon", 1, x.Item1, x.Item2)).ToList());
            }

            // Segments come back in a fixed order: track, grade cross, then collar, toe and
            // downhole polygons.
            return returnList;
        }
        #region IHoleParameters Members

        #region IHoleParameters Members

        /// <summary>
        /// Takes the first Angle entry of the Loaded history. It returns null when there is none.
        /// </summary>
        public double? GetInitialDip()
        {
            // Loop through Tracking History to find the first recorded Dip value
            double? result = _Tracking.GetParameterHistory(HoleModeQuery.Loaded, HoleParamType.Angle, false).FirstOrDefault()?.Value;

            // Return value or undef
            return result;
        }

        /// <summary>
        /// Uses the same Angle history as GetActualAngle, so the two always return the same value.
        /// </summary>
        public double? GetFinalDip()
        {
            // Loop through Tracking History to find the last recorded Dip value
            var result = _Tracking.GetParameterHistory(HoleModeQuery.Loaded, HoleParamType.Angle, false).LastOrDefault()?.Value;

            // Return value or undef
            return result;
        }

        /// <summary>
        /// Any subMode other than 0 or 1, including negative values, falls through to
        /// MeasuredLength.
        /// </summary>
        public double? GetDrillingAccuracyLength(int subMode)
        {
            switch (subMode)
            {
                case 0: // Drilickof/Firing
                    return this.DrilledLength;
                case 1: // First Hole
                    return this.FirstLength;
                case 2: // Drilling Accuracy
                default:
                    return MeasuredLength;
            }
        }

        /// <summary>
        /// Turns the first WaterStart recording into Length minus the recorded value. With Length
        /// 12 and a recording of 4, the result is 8. With no recordings it returns 0.
        /// </summary>
        private double GetInitialDepthToWater()
        {
            // Loop thru tracking history to find first 'Depth to Water' (Collar to Water) recording
            var trackings = _Tracking.GetParameterHistory(HoleModeQuery.Loaded, HoleParamType.WaterStart, false);
            if (trackings.Count == 0)
                return 0;

            // Value.Value reads the recording's nullable value directly, so a recording without a
            // value throws InvalidOperationException.
            return Length - trackings[0].Value.Value;
        }

        /// <summary>
        /// Same calculation as GetInitialDepthToWater but uses the newest WaterStart recording.
        /// </summary>
        private double GetFinalWater()
        {
            // Loop thru tracking history to find last 'Depth to Water' (Collar to Water) recording
            var trackings = _Tracking.GetParameterHistory(HoleModeQuery.Loaded, HoleParamType.WaterStart, false);
            if (trackings.Count == 0)
                return 0;

            return Length - trackings.Last().Value.Value;
        }

        /// <summary>
        /// Length minus the first WetSides recording, or 0 when there is none. With Length 15 and a
        /// recording of 6, the result is 9.
        /// </summary>
        private double GetInitialWetSides()
        {
            // Loop thru tracking history to find first 'Interval to Wet' (Collar to WetStart) recording
            var trackings = _Tracking.GetParameterHistory(HoleModeQuery.Loaded, HoleParamType.WetSides, false);
            if (trackings.Count == 0)
                return 0;

            return Length - trackings[0].Value.Value;
        }

        /// <summary>
        /// Same calculation as GetInitialWetSides but uses the newest WetSides recording.
        /// </summary>
        private double GetFinalWetSides()
        {
            // Loop thru tracking history to find last 'Interval to Wet' (Collar to WetStart) recording
            var trackings = _Tracking.GetParameterHistory(HoleModeQuery.Loaded, HoleParamType.WetSides, false);
            if (trackings.Count == 0)
                return 0;

            return Length - trackings.Last().Value.Value;
        }

        public double? GetActualAngle()
        {
            // Loop through Tracking History to find the last recorded Angle value
            var result = _Tracking.GetParameterHistory(HoleModeQuery.Loaded, HoleParamType.Angle, false).LastOrDefault()?.Value;

            // Return value or undef
            return result;
        }

        /// <summary>
        /// Takes the last Bearing entry of the Loaded history, or null when there is none.
        /// </summary>
        public double? GetActualBearing()
        {
            // Loop through Tracking History to find the last recorded Bearing value
            var result = _Tracking.GetParameterHistory(HoleModeQuery.Loaded, HoleParamType.Bearing, false).LastOrDefault()?.Value;

            // Return value or undef
            return result;
        }

        /// <summary>
        /// Each axis takes its own last recorded value. The result is null only when all three axes
        /// have no history; a missing axis is filled from Coords. With only X recorded as 105, the
        /// result is (105, Coords.Y, Coords.Z).
        /// </summary>
        public T3DVector GetActualCoords()
        {
            // Loop through Tracking History and gather final Easting, Northing and RL coordinate values
            var east = _Tracking.GetParameterHistory(HoleModeQuery.Loaded, HoleParamType.X, false).LastOrDefault()?.Value;
            var north = _Tracking.GetParameterHistory(HoleModeQuery.Loaded, HoleParamType.Y, false).LastOrDefault()?.Value;
            var rl = _Tracking.GetParameterHistory(HoleModeQuery.Loaded, HoleParamType.Z, false).LastOrDefault()?.Value;

            // Setup result
            // NOTE: if any of these values are null, assume collar remains unchanged
            T3DVector result = null;
            if (east != null || north != null || rl != null)
            {
                result = new T3DVector(east ?? Coords.X, north ?? Coords.Y, rl ?? Coords.Z);
            }

            // Return value or undef
            return result;
        }

        /// <summary>
        /// Works like GetActualCoords but uses the ToeX, ToeY and ToeZ histories, and fills missing
        /// axes from ToePt.
        /// </summary>
        public T3DVector GetActualToeCoords()
        {
            // Loop through Tracking History and gather final ToeEast, ToeNorth and ToeRL coordinate values
            var east = _Tracking.GetParameterHistory(HoleModeQuery.Loaded, HoleParamType.ToeX, false).LastOrDefault()?.Value;
            var north = _Tracking.GetParameterHistory(HoleModeQuery.Loaded, HoleParamType.ToeY, false).LastOrDefault()?.Value;
            var rl = _Tracking.GetParameterHistory(HoleModeQuery.Loaded, HoleParamType.ToeZ, false).LastOrDefault()?.Value;

            // Setup result
            // NOTE: if any of these values are null, assume toe remains unchanged
            T3DVector result = null;
            if (east != null || north != null || rl != null)
            {
                result = new T3DVector(east ?? ToePt.X, north ?? ToePt.Y, rl ?? ToePt.Z);
            }

            // Return value or undef
            return result;
        }

        /// <summary>
        /// Reads the last DippedLength entry. It returns null when the hole has no such recording.
        /// </summary>
        public double? GetDrillLength()
        {
            // Loop through Tracking History to find the last recorded Measured Length value
            var result = _Tracking.GetParameterHistory(HoleModeQuery.Loaded, HoleParamType.DippedLength, false).LastOrDefault()?.Value;

            // Return value or undef
            return result;
        }

        /// <summary>
        /// Returns a trend code. 0 means no history or no entry far enough back. 1 means the latest
        /// reading is below the threshold. 2 means too few readings or too small a rise. 3 means
        /// the rise over the period exceeds the configured degrees. The below-threshold test runs
        /// first, so it wins over the count check.
        /// </summary>
        private int GetTemperatureTrend()
        {
            var history = HasHistory(SPHoleException.TemperatureTrend);
            if (history.Count == 0)
                return 0;

            var current = history[history.Count - 1]._Value;
            // The threshold base is the lowest Temperature among all holes of the owning blast
            // that have one, not just this hole's readings.
            var min = (Owner as SPBlast).Holes().OfType<SPHole>().Where(x => x.Temperature != null).Min(x => (double)x.Temperature);
            // The threshold is either an absolute temperature or an offset from that minimum. With
            // a minimum of 20 and a relative value of 5, the threshold is 25, and a latest reading
            // of 24 returns 1.
            var threshold = (Owner as SPBlast).UserSettings.ExceptionTemperatureTrendIsAbsoluteTemp
                ? (Owner as SPBlast).UserSettings.ExceptionTemperatureTrendAbsoluteTemp
                : min + (Owner as SPBlast).UserSettings.ExceptionTemperatureTrendRelativeTemp;

            // If the temperature is below the minimum
            if (current < threshold)
            {
                return 1;
            }

            if (history.Count < (Owner as SPBlast).UserSettings.ExceptionTemperatureTrendMinMeasurements)
            {
                return 2;
            }
            else
            {
                var lastItem = history[history.Count - 1];
                // Picks the last entry in list order whose timestamp is at least Period days
                // before the latest one. With the latest at day 10 (40°), entries at day 8 (35°)
                // and day 6 (30°), and Period 3, day 6 is chosen and the rise is 10.
                var diffItem = history.LastOrDefault(x => (lastItem._Timestamp.Subtract(x._Timestamp)).TotalDays >= ((Owner as SPBlast).UserSettings.ExceptionTemperatureTrendPeriod));

                if (diffItem == null)
                    return 0;

                // The rise must strictly exceed ExceptionTemperatureTrendDegrees. A rise equal to
                // it returns 2.
                if (((lastItem._Value - diffItem._Value) > (Owner as SPBlast).UserSettings.ExceptionTemperatureTrendDegrees))
                {
                    return 3;
                }
                else
                {
                    return 2;
                }
            }
        }

        #endregion // IHoleParameters Members

        #region IHoleSnapshotData

        /// <summary>
        /// The exception state is stored as an int, so clearing it writes the integer value of
        /// SPHoleException.None.
        /// </summary>
        public override void ClearHoleException()
        {
            _HoleException = (int)SPHoleException.None;
        }

        #endregion // IHoleSnapshotData
    }
}
#endregion

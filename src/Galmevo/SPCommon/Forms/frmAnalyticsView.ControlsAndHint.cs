/*
 * Binds the exception-analysis settings panel to the owner's UserSettings and drives the hover
 * hint over the 3D view. SetControls copies stored settings into the editors, converting them into
 * display units, while _Loading is raised so the change handlers do not write back. GetControls
 * does the reverse. The editor and checkbox change handlers run GetControls before SetUnits and
 * SetHoleExceptions, so recomputed exceptions see the new settings. Hovering the GL view runs a
 * timer that restarts on each mouse move beyond a 3×3 pixel box, so ShowHint fires only once the
 * cursor rests. It then picks the exception object under the cursor and shows either a text
 * summary of drilling accuracy or depth, or a chart image of the hole's history.
 */
using Galmevo.SPCommon.Classes;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using Galmevo.CommonDesign;
using OpenTK.Graphics.OpenGL;
using Calnoza.WinForms;
using Calnoza.Utils;
using QuateLio;
using Galmevo.EVLibrary;
using Galmevo.SPCommon.Properties;
using DevExpress.XtraCharts;
using GemBox.Spreadsheet;

namespace Galmevo.SPCommon.Forms
{
    public partial class frmAnalyticsView : XtraForm, IFloatingWindow, IDataView, INotifyObserver, IFormTranslationCheck, IScalePrint
    {
        /// <summary>
        /// Pushes the stored settings into the editors; stored values are in internal units and
        /// UnitsMgr.Convert turns them into the user's display units, the reverse of GetControls.
        /// </summary>
        private void SetControls()
        {
            // Control properties may only be touched on the thread that created them, so a call
            // from another thread is marshalled through a blocking Invoke and the original call
            // ends here.
            if (InvokeRequired)
            {
                Invoke(new Action(SetControls));
                return;
            }

            // Raised for the whole load: the change handlers check _Loading and return early,
            // otherwise each editor assignment below would fire GetControls and write a
            // half-loaded mix of old and new values back into the settings.
            _Loading = true;

            // Loading Accuracy
            spinLoadingAccuracyTolerancePC.Value = (decimal)_DataOwner.UserSettings.ExceptionLoadingTolerancePc;
            // The percent tolerance above needs no conversion, while the weight tolerance is
            // converted to the display deck-weight unit.
            spinLoadingAccuracyToleranceKg.Value = (decimal)UnitsMgr.Convert(_DataOwner.UserSettings.ExceptionLoadingToleranceKg, UnitType.DeckWeight);
            chkShowTolerance.Checked = _DataOwner.UserSettings.ExceptionLoadingShowTols;
            chkShowHorizonTolerances.Checked = _DataOwner.UserSettings.ExceptionLoadingShowHorzTols;

            // Powder factor/Energy factor
            spinPowderFactorMin.Value = (decimal)UnitsMgr.Convert(_DataOwner.UserSettings.ExceptionPowderFactorMin, UnitType.Density);
            spinPowderFactorMax.Value = (decimal)UnitsMgr.Convert(_DataOwner.UserSettings.ExceptionPowderFactorMax, UnitType.Density);
            // Clamps a negative stored mode to the first option, so a stored -1 selects index 0
            // instead of leaving the group with no selection.
            radioGroupPowderFactorMode.SelectedIndex = Math.Max(0, _DataOwner.UserSettings.ExceptionPowderFactorMode);
            spinEnergyFactorMin.Value = (decimal)UnitsMgr.Convert(_DataOwner.UserSettings.ExceptionEnergyFactorMin, UnitType.EnergyFactor);
            spinEnergyFactorMax.Value = (decimal)UnitsMgr.Convert(_DataOwner.UserSettings.ExceptionEnergyFactorMax, UnitType.EnergyFactor);
            radioGroupEnergyFactorMode.SelectedIndex = Math.Max(0, _DataOwner.UserSettings.ExceptionEnergyFactorMode);

            // Collar Proximity
            spinThreshold.Value = (decimal)UnitsMgr.Convert(_DataOwner?.ExceptionCollarAccuracyThreshold ?? 5d, UnitType.Length);

            // Recharge
            spinRechargeMin.Value = (decimal)UnitsMgr.Convert(_DataOwner.UserSettings.ExceptionRechargeMin, UnitType.Length);
            spinRechargeMax.Value = (decimal)UnitsMgr.Convert(_DataOwner.UserSettings.ExceptionRechargeMax, UnitType.Length);
            // Index 0 means per hour and index 1 per day; GetControls maps index 1 back to true.
            radioRechargeUnit.SelectedIndex = _DataOwner.UserSettings.ExceptionRechargeInDays ? 1 : 0;

            // Indicater Size
            SetIndicatorSize(_DataOwner.UserSettings.ExceptionIndicatorSize);

            // Dip Temperature
            spinWarmTemperature.EditValue = UnitsMgr.Convert(_DataOwner.UserSettings.DipTemperatureWarm, UnitType.Temperature);
            spinHotTemperature.EditValue = UnitsMgr.Convert(_DataOwner.UserSettings.DipTemperatureHot, UnitType.Temperature);
            spinExtremeTemperature.EditValue = UnitsMgr.Convert(_DataOwner.UserSettings.DipTemperatureExtreme, UnitType.Temperature);

            // Penetration Rate
            spinPenetrationRateMin.EditValue = UnitsMgr.Convert(_DataOwner.UserSettings.ExceptionPenetrationRateMin, UnitType.PenetrationRate);
            spinPenetrationRateMax.EditValue = UnitsMgr.Convert(_DataOwner.UserSettings.ExceptionPenetrationRateMax, UnitType.PenetrationRate);

            // Temperature
            checkAbsoluteTemperature.Checked = _DataOwner.UserSettings.ExceptionTemperatureTrendIsAbsoluteTemp;
            // The two checkboxes are set as opposites so exactly one of absolute and above-ambient
            // is ticked after loading; only the absolute flag is stored.
            checkTemperatureAboveAmbient.Checked = !checkAbsoluteTemperature.Checked;

            spinTrendAbsoluteTemperature.EditValue = UnitsMgr.Convert(_DataOwner.UserSettings.ExceptionTemperatureTrendAbsoluteTemp, UnitType.Temperature);
            spinTrendRelativeTemperature.EditValue = UnitsMgr.Convert(_DataOwner.UserSettings.ExceptionTemperatureTrendRelativeTemp, UnitType.Temperature);
            // Measurement count and period are plain integers and are not unit-converted.
            spinTempTrendMinMeasurements.EditValue = _DataOwner.UserSettings.ExceptionTemperatureTrendMinMeasurements;
            spinTempTrendTempChange.EditValue = UnitsMgr.Convert(_DataOwner.UserSettings.ExceptionTemperatureTrendDegrees, UnitType.Temperature);
            spinTempTrendTimePeriod.EditValue = _DataOwner.UserSettings.ExceptionTemperatureTrendPeriod;

            colorTempTrendColorAmbient.Color = _DataOwner.UserSettings.ExceptionTemperatureTrendAmbientColor;
            colorTempTrendColorStable.Color = _DataOwner.UserSettings.ExceptionTemperatureTrendStableColor;
            colorTempTrendColorUnstable.Color = _DataOwner.UserSettings.ExceptionTemperatureTrendUnstableColor;

            colorPickCold.Color = _DataOwner.UserSettings.DipTemperatureColdColor;
            colorPickWarm.Color = _DataOwner.UserSettings.DipTemperatureWarmColor;
            colorPickHot.Color = _DataOwner.UserSettings.DipTemperatureHotColor;
            colorPickExtreme.Color = _DataOwner.UserSettings.DipTemperatureExtremeColor;

            // Update the Recharge Strings
            labelUnitStr1.Text = labelUnitStr2.Text = UnitsMgr.UnitStr(UnitType.Length) + "/" + (radioRechargeUnit.SelectedIndex == 0 ? StrResources.stHour : StrResources.stDay);

            double minDepth = _DataOwner.UserSettings.ExceptionDrillDepthMin;
            double maxDepth = _DataOwner.UserSettings.ExceptionDrillDepthMax;
            // Keeps the two ends of the range editor apart: when min and max are closer than 0.1
            // the max becomes min + 0.2, e.g. min 1.0 and max 1.05 give 1.0 and 1.2. Only the
            // editor gets the widened value until GetControls reads it back.
            if (Math.Abs(maxDepth - minDepth) < 0.1)
            {
                maxDepth = minDepth + 0.2;
            }

            ucToleranceRangeEditor1.MinTolerance = minDepth;
            ucToleranceRangeEditor1.MaxTolerance = maxDepth;
            comboDrillDepthCompare.SelectedIndex = _DataOwner.UserSettings.ExceptionDrillDepthCompareIndex;

            // Drilling Accuracy
            spinDrillingVarianceThreshold.Value = (decimal)UnitsMgr.Convert(_DataOwner.UserSettings.ExceptionDrillingVariance, UnitType.Length);
            // The checkbox is the inverse of the stored collar flag, so unticked means the
            // variance is taken at the collar.
            checkDrillingVarianceAtToe.Checked = !_DataOwner.UserSettings.ExceptionDrillingVarianceCollar;
            checkUseHoleTypeTolerances.Checked = _DataOwner.UserSettings.ExceptionDrillingVarianceUseTolerances;
            // A stored mode of -1 selects the third option (index 2); since GetControls stores the
            // index, a later save writes 2 instead of -1.
            radioGroupDrillingAccuracyMode.SelectedIndex = _DataOwner.UserSettings.ExceptionDrillingAccuracyMode == -1 ? 2 : _DataOwner.UserSettings.ExceptionDrillingAccuracyMode;
            comboDrillingAccuracyMode.SelectedIndex = _DataOwner.UserSettings.ExceptionDrillingAccuracyType;

            // Runs while _Loading is still raised, so any editor changes it makes are not written
            // back.
            PopulateGammaData();

            _Loading = false;
        }

        /// <summary>
        /// Reads each editor into the settings, turning displayed values back into internal units
        /// with ConvertExternal.
        /// </summary>
        private void GetControls()
        {
            // Loading Accuracy 
            _DataOwner.UserSettings.ExceptionLoadingToleranceKg = UnitsMgr.ConvertExternal(Convert.ToDouble(spinLoadingAccuracyToleranceKg.Value), UnitType.DeckWeight);
            _DataOwner.UserSettings.ExceptionLoadingTolerancePc = Convert.ToDouble(spinLoadingAccuracyTolerancePC.Value);
            _DataOwner.UserSettings.ExceptionLoadingUserTolerances = checkLoadingAccuracyUserDefinedTolerances.Checked;
            _DataOwner.UserSettings.ExceptionLoadingShowTols = chkShowTolerance.Checked;
            // Index 0 of each compare-to combo stores true (compare against design); any other
            // index stores false.
            _DataOwner.UserSettings.ExceptionLoadingIsDesign = comboLoadingAccuracyCompareTo.SelectedIndex == 0;
            _DataOwner.UserSettings.ExceptionLoadingShowHorzTols = chkShowHorizonTolerances.Checked;
            _DataOwner.UserSettings.ExceptionHorizonIsDesign = comboHorizonAccuracyCompareTo.SelectedIndex == 0;

            _DataOwner.UserSettings.ExceptionPowderFactorMin = UnitsMgr.ConvertExternal(Convert.ToDouble(spinPowderFactorMin.Value), UnitType.Density);
            _DataOwner.UserSettings.ExceptionPowderFactorMax = UnitsMgr.ConvertExternal(Convert.ToDouble(spinPowderFactorMax.Value), UnitType.Density);
            _DataOwner.UserSettings.ExceptionPowderFactorMode = radioGroupPowderFactorMode.SelectedIndex;

            _DataOwner.UserSettings.ExceptionEnergyFactorMin = UnitsMgr.ConvertExternal(Convert.ToDouble(spinEnergyFactorMin.Value), UnitType.EnergyFactor);
            _DataOwner.UserSettings.ExceptionEnergyFactorMax = UnitsMgr.ConvertExternal(Convert.ToDouble(spinEnergyFactorMax.Value), UnitType.EnergyFactor);
            _DataOwner.UserSettings.ExceptionEnergyFactorMode = radioGroupEnergyFactorMode.SelectedIndex;

            _DataOwner.UserSettings.ExceptionPenetrationRateMin = UnitsMgr.ConvertExternal(Convert.ToDouble(spinPenetrationRateMin.Value), UnitType.PenetrationRate);
            _DataOwner.UserSettings.ExceptionPenetrationRateMax = UnitsMgr.ConvertExternal(Convert.ToDouble(spinPenetrationRateMax.Value), UnitType.PenetrationRate);

            // Collar Proximity 
            _DataOwner.ExceptionCollarAccuracyThreshold = UnitsMgr.ConvertExternal(Convert.ToDouble(spinThreshold.Value), UnitType.Length);
            // Index 1 stores false; any other index, including no selection (-1), stores true.
            _DataOwner.ExceptionCollarAccuracyIsMinimum = !(radioCollarProximityThresholdType.SelectedIndex == 1);

            // Recharge
            _DataOwner.UserSettings.ExceptionRechargeMin = UnitsMgr.ConvertExternal(Convert.ToDouble(spinRechargeMin.Value), UnitType.Length);
            _DataOwner.UserSettings.ExceptionRechargeMax = UnitsMgr.ConvertExternal(Convert.ToDouble(spinRechargeMax.Value), UnitType.Length);
            _DataOwner.UserSettings.ExceptionRechargeInDays = radioRechargeUnit.SelectedIndex == 1;

            // Indicater Size
            _DataOwner.UserSettings.ExceptionIndicatorSize = GetIndicatorSize();

            // Drill Depth
            _DataOwner.UserSettings.ExceptionDrillDepthMin = ucToleranceRangeEditor1.MinTolerance;
            _DataOwner.UserSettings.ExceptionDrillDepthMax = ucToleranceRangeEditor1.MaxTolerance;
            _DataOwner.UserSettings.ExceptionDrillDepthCompareIndex = comboDrillDepthCompare.SelectedIndex;

            _DataOwner.UserSettings.DipTemperatureWarm = UnitsMgr.ConvertExternal(Convert.ToDouble(spinWarmTemperature.Value), UnitType.Temperature);
            _DataOwner.UserSettings.DipTemperatureHot = UnitsMgr.ConvertExternal(Convert.ToDouble(spinHotTemperature.Value), UnitType.Temperature);
            _DataOwner.UserSettings.DipTemperatureExtreme = UnitsMgr.ConvertExternal(Convert.ToDouble(spinExtremeTemperature.Value), UnitType.Temperature);

            _DataOwner.UserSettings.DipTemperatureColdColor = colorPickCold.Color;
            _DataOwner.UserSettings.DipTemperatureWarmColor = colorPickWarm.Color;
            _DataOwner.UserSettings.DipTemperatureHotColor = colorPickHot.Color;
            _DataOwner.UserSettings.DipTemperatureExtremeColor = colorPickExtreme.Color;

            // Temperature
            _DataOwner.UserSettings.ExceptionTemperatureTrendIsAbsoluteTemp = checkAbsoluteTemperature.Checked;
            _DataOwner.UserSettings.ExceptionTemperatureTrendAbsoluteTemp = UnitsMgr.ConvertExternal(Convert.ToDouble(spinTrendAbsoluteTemperature.Value), UnitType.Temperature);
            _DataOwner.UserSettings.ExceptionTemperatureTrendRelativeTemp = UnitsMgr.ConvertExternal(Convert.ToDouble(spinTrendRelativeTemperature.Value), UnitType.Temperature);

            // Convert.ToInt32 rounds the decimal spin value to the nearest integer, with halves
            // going to the even number.
            _DataOwner.UserSettings.ExceptionTemperatureTrendMinMeasurements = Convert.ToInt32(spinTempTrendMinMeasurements.Value);
            // Like the other temperature settings, this value is converted back with
            // ConvertExternal, the inverse of the Convert call in SetControls.
            _DataOwner.UserSettings.ExceptionTemperatureTrendDegrees = UnitsMgr.ConvertExternal(Convert.ToDouble(spinTempTrendTempChange.Value), UnitType.Temperature);
            _DataOwner.UserSettings.ExceptionTemperatureTrendPeriod = Convert.ToInt32(spinTempTrendTimePeriod.Value);

            _DataOwner.UserSettings.ExceptionTemperatureTrendAmbientColor = colorTempTrendColorAmbient.Color;
            _DataOwner.UserSettings.ExceptionTemperatureTrendStableColor = colorTempTrendColorStable.Color;
            _DataOwner.UserSettings.ExceptionTemperatureTrendUnstableColor = colorTempTrendColorUnstable.Color;

            // Drilling Accuracy.
            _DataOwner.UserSettings.ExceptionDrillingVariance = UnitsMgr.ConvertExternal(Convert.ToDouble(spinDrillingVarianceThreshold.Value), UnitType.Length);                        
            // Inverse of the checkbox, as in SetControls: ticking the toe option stores false for
            // the collar flag.
            _DataOwner.UserSettings.ExceptionDrillingVarianceCollar = !checkDrillingVarianceAtToe.Checked;            
            _DataOwner.UserSettings.ExceptionDrillingVarianceUseTolerances = checkUseHoleTypeTolerances.Checked;
            _DataOwner.UserSettings.ExceptionDrillingAccuracyMode = radioGroupDrillingAccuracyMode.SelectedIndex;
            _DataOwner.UserSettings.ExceptionDrillingAccuracyType = comboDrillingAccuracyMode.SelectedIndex;
            // Packs the three visibility checkboxes into a bit mask: underdrill 1, within
            // tolerance 2, overdrill 4, so ticking underdrill and overdrill stores 5 and ticking
            // all three stores 7.
            var drillingAccuracyShow =
                (checkDrillingAccuracyUnderdrill.Checked ? 1 : 0) +
                (checkDrillingAccuracyWithinTolerance.Checked ? 2 : 0) +
                (checkDrillingAccuracyOverdrill.Checked ? 4 : 0);
            _DataOwner.UserSettings.ExceptionDrillingAccuracyShow = drillingAccuracyShow;
            // Like the collar threshold, this flag is stored on the data owner rather than in
            // UserSettings.
            _DataOwner.ExceptionDrillingAccuracyShowVariance = checkDrillingAccuracyShowVariance.Checked;
        }

        /// <summary>
        /// Shared handler for the exception editors. Settings are written first so SetUnits and
        /// SetHoleExceptions compute from the new values, then the GL view is invalidated to redraw
        /// and the enable state is updated.
        /// </summary>
        private void editor_EditValueChanged(object sender, EventArgs e)
        {
            if (_Loading)
            {
                return;
            }

            // Only the accuracy-type combo renames the show checkboxes, and this happens before
            // the settings are read.
            if (sender == comboDrillingAccuracyMode)
            {
                SetDrillingAccuracyShow();
            }

            GetControls();
            SetUnits();
            SetHoleExceptions();
            glControl.InvalidateView();
            UpdateEnableState();
        }

        /// <summary>
        /// Type index 0 uses the under/overdrill labels and any other index uses redrill/backfill,
        /// matching the tolerance pair GetDrillingAccuracyToolTip lists for the same type.
        /// </summary>
        private void SetDrillingAccuracyShow()
        {
            if (comboDrillingAccuracyMode.SelectedIndex == 0)
            {
                checkDrillingAccuracyUnderdrill.Text = StrResources.stUnderdrill;
                checkDrillingAccuracyOverdrill.Text = StrResources.stOverdrill;
            }
            else
            {
                checkDrillingAccuracyUnderdrill.Text = StrResources.stRedrill;
                checkDrillingAccuracyOverdrill.Text = StrResources.stBackfill;
            }
        }

        /// <summary>
        /// Same steps as editor_EditValueChanged, but ends with RefreshView instead of invalidating
        /// the GL control.
        /// </summary>
        private void chkShowTolerance_CheckedChanged(object sender, EventArgs e)
        {
            if (_Loading)
            {
                return;
            }

            GetControls();
            SetUnits();
            SetHoleExceptions();
            UpdateEnableState();
            RefreshView();
        }

        /// <summary>
        /// Runs the same steps as chkShowTolerance_CheckedChanged for the horizon tolerance
        /// checkbox.
        /// </summary>
        private void chkShowHorizonTolerances_CheckedChanged(object sender, EventArgs e)
        {
            if (_Loading)
            {
                return;
            }

            GetControls();
            SetUnits();
            SetHoleExceptions();
            UpdateEnableState();
            RefreshView();
        }

        /// <summary>
        /// Only refreshes the list box choices; settings and exceptions are not recomputed here.
        /// </summary>
        private void radioGroupCategory_SelectedIndexChanged(object sender, EventArgs e)
        {
            PopulateListboxSelection();
        }

        /// <summary>
        /// Fires while the track bar is still moving, with the pending value in e.NewValue, so
        /// indicator size in the view changes live during the drag. It has no _Loading check and
        /// updates only this one setting without recomputing exceptions.
        /// </summary>
        private void repositoryItemTrackBar1_EditValueChanging(object sender, ChangingEventArgs e)
        {
            _DataOwner.UserSettings.ExceptionIndicatorSize = GetIndicatorSize(Convert.ToDouble(e.NewValue));
            glControl.InvalidateView();
        }

        private void glControl_MouseHover(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Fires each interval while the cursor is over the view; once a hint is shown, later ticks
        /// do nothing until HideHint clears _HintVisible.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            if (!_HintVisible)
            {
                ShowHint();
            }
        }

        /// <summary>
        /// Pairs with the unsubscription in MouseLeave so the hint mouse-move handler only runs
        /// while the cursor is over the view.
        /// </summary>
        private void glControl_MouseEnter(object sender, EventArgs e)
        {
            timer1.Start();
            glControl.MouseMove += panelEditView_HintMouseMove;
            glControl.Focus();
        }

        private void glControl_MouseLeave(object sender, EventArgs e)
        {
            timer1.Stop();
            glControl.MouseMove -= panelEditView_HintMouseMove;
        }

        /// <summary>
        /// Acts only when no mouse button is held, so dragging in the view does not reset the hint
        /// timer.
        /// </summary>
        private void panelEditView_HintMouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.None)
            {
                Point pt = glControl.PointToClient(Cursor.Position);
                // A 3×3 pixel box centred on the cursor; if the last hint position is still inside
                // it the cursor counts as resting. E.g. cursor (100,100) gives a box from (99,99)
                // to (101,101), so a stored (101,100) is inside and nothing changes.
                Rectangle location = new Rectangle(pt.X - 1, pt.Y - 1, 1 + 2, 1 + 2);
                if (!location.Contains(_HintLastPos))
                {
                    // Stop then Start restarts the interval, so the tick and ShowHint come only
                    // after the cursor stays put for a full interval after its last real move.
                    timer1.Stop();
                    timer1.Start();
                    _HintLastPos = pt;

                    if (_HintVisible)
                    {
                        HideHint();
                    }
                }
            }
        }

        /// <summary>
        /// Title text for the history chart. Compare index 0 or 3 counts as drilled depth and every
        /// other index as dipped depth; exception types without a case get an empty title, leaving
        /// only the bracketed hole ID.
        /// </summary>
        private string ChartTitle()
        {
            switch (_ExceptionType)
            {
                case SPHoleException.DrillingHoleDepth:
                    switch (_DataOwner.UserSettings.ExceptionDrillDepthCompareIndex)
                    {
                        case 0:
                        case 3:
                            return StrResources.stExceptionDrilledHoleDepth;
                        default:
                            return StrResources.stExceptionDippedHoleDepth;
                    }
                case SPHoleException.TemperatureAll:
                case SPHoleException.TemperatureTrend:
                    return StrResources.stExceptionHoleTemperature;
                case SPHoleException.WaterDepth:
                    return StrResources.stExceptionAmountWater;
                default:
                    return "";
            }
        }

        private void ShowHint()
        {
            // Picks what lies under _LastMouseLocation in the GL view; nothing is shown unless the
            // hit is an exception view object.
            bool res = glControl.TestPickObject(_LastMouseLocation.X, _LastMouseLocation.Y, out var picked, out var pid,
                false);
            var exVo = picked as SPExceptionViewObj;
            if (!res || exVo == null)
                return;

            ToolTipItem tt;
            if (_ExceptionType == SPHoleException.DrillingAccuracy)
            {
                tt = new ToolTipItem()
                {
                    Text = GetDrillingAccuracyToolTip(exVo._Hole)
                };
            }
            else if (_ExceptionType == SPHoleException.DrillingHoleDepth)
            {
                tt = new ToolTipItem()
                {
                    Text = GetHoleDepthVarianceToolTip(exVo._Hole)
                };
            }
            else
            {
                // Other exception types show a chart of the hole's recorded history for this type;
                // with no history no hint appears and _HintVisible stays false, so the next timer
                // tick tries again.
                var list = exVo._Hole.HasHistory(_ExceptionType);
                if (list == null || list.Count == 0)
                    return;
                tt = new ToolTipItem()
                {
                    Image = GetChartImage(exVo._Hole, list)
                };
            }

            // AutoHide is off, so the hint stays until HideHint is called from the mouse-move
            // handler.
            var args = new ToolTipControllerShowEventArgs()
            {
                AutoHide = false,
            };

            // Tooltip at 'best location'
            SuperToolTip superToolTip = new SuperToolTip();
            superToolTip.Items.Add(tt);
            args.SuperTip = superToolTip;

            args.ToolTipType = ToolTipType.SuperTip;
            args.ShowBeak = true;
            args.Rounded = true;
            // Chooses the quadrant by comparing the cursor's screen point with half the form's
            // width and height, and opens toward the opposite side: right and below gives TopLeft,
            // left and above gives BottomRight. The four conditions cover every case, so exactly
            // one location is set.
            Point screenPt = PointToScreen(_LastMouseLocation);
            Point center = new Point(Width / 2, Height / 2);
            if (screenPt.X > center.X && screenPt.Y > center.Y)
            {
                args.ToolTipLocation = ToolTipLocation.TopLeft;
            }

            if (screenPt.X > center.X && screenPt.Y <= center.Y)
            {
                args.ToolTipLocation = ToolTipLocation.BottomLeft;
            }

            if (screenPt.X <= center.X && screenPt.Y > center.Y)
            {
                args.ToolTipLocation = ToolTipLocation.TopRight;
            }

            if (screenPt.X <= center.X && screenPt.Y <= center.Y)
            {
                args.ToolTipLocation = ToolTipLocation.BottomRight;
            }

            toolTipController1.ShowHint(args, screenPt);
            // Set after showing, so later timer ticks stop retrying and the next move out of the
            // box calls HideHint.
            _HintVisible = true;
        }

        private void HideHint()
        {
            toolTipController1.HideHint();
            _HintVisible = false;
        }

        /// <summary>
        /// Builds the hint image by binding the history to series 0 of chartControl1 and rendering
        /// the control into a new bitmap of its own size, which the caller places in the tooltip.
        /// </summary>
        private Bitmap GetChartImage(SPHole selectedHole, List<SPHole.ExceptionHistoryItem> chartHistory)
        {
            // Generate Chart Image
            chartControl1.Titles[0].Text = "[" + selectedHole.HoleID + "] " + ChartTitle();
            var s1 = chartControl1.Series[0];
            s1.DataSource = chartHistory;
            // Series members are bound by name, so the history items' _Timestamp and _Value
            // members supply the x and y values.
            s1.ArgumentDataMember = "_Timestamp";
            s1.ValueDataMembers.AddRange(new[] { "_Value" });
            s1.DateTimeSummaryOptions.MeasureUnit = DateTimeMeasureUnit.Minute;
            s1.DateTimeSummaryOptions.MeasureUnitMultiplier = 1;

            XYDiagram diagram = chartControl1.Diagram as XYDiagram;
            diagram.AxisX.DateTimeScaleOptions.MeasureUnit = DateTimeMeasureUnit.Day;
            diagram.AxisX.DateTimeScaleOptions.MeasureUnitMultiplier = 1;
            // The x-axis unit follows the span from the first to the last item, so the list is
            // taken to be in time order: over a day uses days, over an hour hours, otherwise
            // minutes. E.g. readings from 08:00 to 11:30 span 3.5 hours and get an hourly axis; a
            // single item keeps days.
            if (chartHistory.Count == 1)
            {
                diagram.AxisX.DateTimeScaleOptions.MeasureUnit = DateTimeMeasureUnit.Day;
                diagram.AxisX.DateTimeScaleOptions.MeasureUnitMultiplier = 1;
            }
            else
            {
                TimeSpan duration = chartHistory[chartHistory.Count - 1]._Timestamp -
                                    chartHistory[0]._Timestamp;
                if (duration > new TimeSpan(1, 0, 0, 0))
                {
                    diagram.AxisX.DateTimeScaleOptions.MeasureUnit = DateTimeMeasureUnit.Day;
                    diagram.AxisX.DateTimeScaleOptions.MeasureUnitMultiplier = 1;
                }
                else if (duration > new TimeSpan(0, 1, 0, 0))
                {
                    diagram.AxisX.DateTimeScaleOptions.MeasureUnit = DateTimeMeasureUnit.Hour;
                    diagram.AxisX.DateTimeScaleOptions.MeasureUnitMultiplier = 1;
                }
                else
                {
                    diagram.AxisX.DateTimeScaleOptions.MeasureUnit = DateTimeMeasureUnit.Minute;
                    diagram.AxisX.DateTimeScaleOptions.MeasureUnitMultiplier = 1;
                }
            }

            Bitmap quoteBmp = new Bitmap(chartControl1.Width, chartControl1.Height);
            // DrawToBitmap paints the chart's current state, with the title and data set above,
            // into the new bitmap.
            chartControl1.DrawToBitmap(quoteBmp, chartControl1.Bounds);
            return quoteBmp;
        }

        /// <summary>
        /// Builds the drilling accuracy hint: the design depth, the length chosen by the accuracy
        /// mode with its variance, then the hole type's two tolerances for the current accuracy
        /// type.
        /// </summary>
        private string GetDrillingAccuracyToolTip(SPHole hole)
        {
            // Null values show as a dash instead of a number.
            string GetNullableTooltip(double? val)
            {
                return val == null ? "-" : UnitsMgr.DisplayStrWithUnits(val.Value, UnitType.Length, "F1");
            }

            double length;
            // The adjusted design length is used only when the global setting asks for it and the
            // hole has one; otherwise the plain design length is used.
            if (BlastContext.Context.SPDesignData.CalcTolerancesUsingAdjDesignLength && hole.AdjustedDesignLength != null)
            {
                length = (double)hole.AdjustedDesignLength;
            }
            else
            {
                length = (double)hole.DesignLength;
            }

            var designDepth = length;
            var drilledDepth = GetNullableTooltip(hole.DrilledLength);
            var firstLength = GetNullableTooltip(hole.FirstLength);
            var pDipLength = GetNullableTooltip(hole.MeasuredLength);
            var ret = new StringBuilder();

            ret.AppendLine($"{StrResources.stDesignDepth} {UnitsMgr.DisplayStrWithUnits(designDepth, UnitType.Length, "F1")}");
            // Mode 0 compares drilled length, 1 first length and 2 dipped (measured) length.
            // Variance is measured minus design, so design 10.0 and drilled 10.4 give 0.4, and a
            // shorter hole gives a negative value. A missing measurement prints a dash and no
            // variance line. Any other mode adds nothing beyond the design depth.
            switch (_DataOwner.UserSettings.ExceptionDrillingAccuracyMode)
            {
                case 0:
                    ret.AppendLine($"{StrResources.stDrilledDepth} {drilledDepth}");
                    if (hole.DrilledLength != null)
                    {
                        ret.AppendLine($"{StrResources.stVariance} {UnitsMgr.DisplayStrWithUnits((double)hole.DrilledLength - designDepth, UnitType.Length, "F1")}");
                    }

                    break;
                case 1:
                    ret.AppendLine($"{StrResources.stFirstLength} {firstLength}");
                    if (hole.FirstLength != null)
                    {
                        ret.AppendLine($"{StrResources.stVariance} {UnitsMgr.DisplayStrWithUnits((double)hole.FirstLength - designDepth, UnitType.Length, "F1")}");
                    }

                    break;
                case 2:
                    ret.AppendLine($"{StrResources.stDippedLength} {pDipLength}");
                    if (hole.MeasuredLength != null)
                    {
                        ret.AppendLine($"{StrResources.stVariance} {UnitsMgr.DisplayStrWithUnits((double)hole.MeasuredLength - designDepth, UnitType.Length, "F1")}");
                    }

                    break;
            }

            // Accuracy type 0 lists under/overdrill tolerances and any other type lists
            // redrill/backfill, matching the checkbox labels from SetDrillingAccuracyShow. The
            // hole's type indexes the defaults' HoleTypes table, and a null tolerance prints as a
            // dash.
            if (_DataOwner.UserSettings.ExceptionDrillingAccuracyType == 0)
            {
                ret.AppendLine($"{StrResources.stUnderdrillTolerance} {GetNullableTooltip(_DataOwner.SPDesignData.HoleDefaults.HoleTypes[hole.HoleType].UnderdrillTolerance)}");
                ret.AppendLine($"{StrResources.stOverdrillTolerance} {GetNullableTooltip(_DataOwner.SPDesignData.HoleDefaults.HoleTypes[hole.HoleType].OverdrillTolerance)}");
            }
            else
            {
                ret.AppendLine($"{StrResources.stRedrillTolerance} {GetNullableTooltip(_DataOwner.SPDesignData.HoleDefaults.HoleTypes[hole.HoleType].RedrillTolerance)}");
                ret.AppendLine($"{StrResources.stBackfillTolerance} {GetNullableTooltip(_DataOwner.SPDesignData.HoleDefaults.HoleTypes[hole.HoleType].BackfillTolerance)}");
            }

            return ret.ToString();
        }
    }
}

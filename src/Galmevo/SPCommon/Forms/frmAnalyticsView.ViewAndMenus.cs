/*
 * Drives the hole-exception analytics view: it sets up the OpenGL view tools, maps the chosen
 * exception type to its options tab, and draws labels, legends and the MWD heatmap around each
 * render. Picking a category fills the selection list with exception types, and picking an entry
 * runs SetExceptionType, recomputes exceptions and refreshes the view. The handlers share the
 * form's fields: _ExceptionType, the display toggles (_ShowLabels, _ZoneOfInfluence,
 * _ShowAbandoned, _ShowNotDrilled) and _mwdValueHeatmap. UpdateEnableState runs after most changes
 * to keep control states consistent with those fields. SetAllTools must run before
 * SetExceptionType, because SetExceptionType writes the title of the print tool that SetAllTools
 * creates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Calnoza.WinForms;
using C5;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraCharts;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraPrinting;
using DevExpress.XtraTab;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using Galmevo.SPCommon.Classes;
using Galmevo.SPCommon.Tools;
using Galmevo.SPReporting;
using QuateLio;
using Galmevo.WinForms;
using Galmevo.SPCommon.Properties;

namespace Galmevo.SPCommon.Forms
{
    /// <summary>
    /// A Form to display hole exception analytics in a 3D view.
    /// </summary>
    public partial class frmAnalyticsView : DevExpress.XtraEditors.XtraForm, IFloatingWindow, IDataView, INotifyObserver, IFormTranslationCheck, IScalePrint
    {
        #region Public event handlers

        #region GLControl

        /// <summary>
        /// Registers every view tool with _ToolManager and gives it the tools popup menu. Viewport
        /// changes from glControl are forwarded to the manager. The select tool becomes both the
        /// default and the starting tool.
        /// </summary>
        private void SetAllTools()
        {
            _ToolManager.ContextMenu = popupMenuTools;
            glControl._ViewportChanged += _ToolManager.ViewportChanged;
            // The print manager tool.
            _PrintMgrTool = MakePrintMgrTool();
            // _PrintMgrTool is also kept in a field, because SetExceptionType later rewrites its
            // Title.
            _ToolManager.AddTool(_PrintMgrTool);
            // Select
            _ToolManager.AddTool(new SPSectionViewSelectTool(mnuMainSelect, false, false, false, false));
            // Zoom
            _ToolManager.AddTool(new EVZoomTool(mnuZoomTool));
            _ToolManager.AddTool(new EVZoomInTool(mnuZoomInTool));
            _ToolManager.AddTool(new EVZoomOutTool(mnuZoomOutTool));
            _ToolManager.AddTool(new EVUndoZoomTool(mnuUndoZoomTool));
            _ToolManager.AddTool(new EVRotateViewsTool(mnuRotateViewsTool));
            _ToolManager.AddTool(new EVPanTool(mnuPanTool));
            _ToolManager.AddTool(new EVZoomAllTool(mnuZoomAllTool));
            _ToolManager.AddTool(new EVNorthTool(mnuMainRotateNorth));
            _ToolManager.AddTool(new EVRotate3DTool(mnu3DRotateTool));

            // ToolFromButton finds the tool registered with mnuMainSelect, so this line must come
            // after that tool is added.
            _ToolManager.DefaultTool = _ToolManager.ToolFromButton(mnuMainSelect);
            _ToolManager.CurrentTool = _ToolManager.DefaultTool;
        }

        // Make the print manager tool and set up its settings.
        private SPPrintMgrTool MakePrintMgrTool()
        {
            // The print tool gets the PrintRenderBeta and AfterPrintRenderBeta callbacks and this
            // form. Its Title starts as the form caption until SetExceptionType replaces it.
            SPPrintMgrTool result = new SPPrintMgrTool(mnuMainPrint, null, PrintRenderBeta, AfterPrintRenderBeta, this)
            {
                Title = Text
            };
            return result;
        }


        /// <summary>
        /// Recomputes which option controls are enabled or visible from _ExceptionType,
        /// _ZoneOfInfluence and the tolerance check boxes. It also turns off glControl zooming on
        /// every call.
        /// </summary>
        private void UpdateEnableState()
        {
            glControl.Zoomable = ZoomMode.None;

            //TSDrillingVariance
            bool varianceEnabled = !checkUseHoleTypeTolerances.Checked || _ExceptionType == SPHoleException.DrillingVarianceZ;
            labelControl15.Enabled = varianceEnabled;
            spinDrillingVarianceThreshold.Enabled = varianceEnabled;
            labelUnitStr12.Enabled = varianceEnabled;
            checkDrillingVarianceAtToe.Enabled = varianceEnabled;
            // The per-hole-type tolerance option only applies to DrillingVarianceXY; for Z it is
            // also hidden by SetExceptionType.
            checkUseHoleTypeTolerances.Enabled = _ExceptionType == SPHoleException.DrillingVarianceXY;
            btnDrillingVarianceSetTolerances.Enabled = _ExceptionType == SPHoleException.DrillingVarianceXY && checkUseHoleTypeTolerances.Checked;

            // The indicator size control shows whenever zone of influence is off. With it on, it
            // shows only for PowderFactor or EnergyFactor in MinMax colour mode. For example, zone
            // of influence with HoleType hides it.
            bool showSizeControl = !_ZoneOfInfluence
                                   || (_ExceptionType == SPHoleException.PowderFactor && _DataOwner.UserSettings.ExceptionPowderFactorMode == (int)SPExceptionViewException.PowderFactorColourMode.MinMax)
                                   || (_ExceptionType == SPHoleException.EnergyFactor && _DataOwner.UserSettings.ExceptionEnergyFactorMode == (int)SPExceptionViewException.EnergyFactorColourMode.MinMax);
            mnuMainIndicatorSize.Visibility = showSizeControl ? BarItemVisibility.Always : BarItemVisibility.Never;
            
            //TSLoadingAccuracy
            labelControl8.Enabled = checkLoadingAccuracyUserDefinedTolerances.Checked;
            spinLoadingAccuracyTolerancePC.Enabled = checkLoadingAccuracyUserDefinedTolerances.Checked;
            spinLoadingAccuracyToleranceKg.Enabled = checkLoadingAccuracyUserDefinedTolerances.Checked;
            labelUnitStr15.Enabled = checkLoadingAccuracyUserDefinedTolerances.Checked;
        }

        /// <summary>
        /// Stores the new type, shows its options tab (or hides the tab control when the type has
        /// none) and retitles the print tool.
        /// </summary>
        private void SetExceptionType(SPHoleException exceptionType)
        {
            // Leaving MwdValue for another type returns the view to plan-down unless it is already
            // aligned with the Z axis. Staying on or arriving at MwdValue leaves the view alone.
            if (_ExceptionType == SPHoleException.MwdValue
                && exceptionType != SPHoleException.MwdValue
                && glControl.AxisAlignment() != ViewAlignmentType.ZAxis)
            {
                glControl.SetViewPlanDown();
            }
            _ExceptionType = exceptionType;
            switch (_ExceptionType)
            {
                case SPHoleException.LoadingAccuracyMass:
                    tabControlOptions.SelectedTabPage = TSLoadingAccuracy;
                    tabControlOptions.Visible = true;
                    // For mass accuracy, _MaxDecks holds the charge count from GetMaxCharges; the
                    // horizon case below uses GetMaxDecks. An unselected selector (-1) defaults to
                    // the first entry, 0.
                    _MaxDecks = _DataOwner.GetMaxCharges();
                    if (ucChargeSelector.SelectedDeck == -1)
                    {
                        ucChargeSelector.SelectedDeck = 0;
                    }
                    // Called directly with a null EventArgs, so this handler must not depend on
                    // its event argument.
                    radioGroupLoadingAccuracyType_SelectedIndexChanged(this, null);
                    break;
                case SPHoleException.LoadingAccuracy:
                    tabControlOptions.SelectedTabPage = TSHorizonAccuracy;
                    tabControlOptions.Visible = true;
                    _MaxDecks = _DataOwner.GetMaxDecks();
                    // The horizon selector is told to list every deck, not only charges, and its
                    // DeckCount is set after any default selection.
                    ucDeckSelector.ChargesOnly = false;
                    if (ucDeckSelector.SelectedDeck == -1)
                    {
                        ucDeckSelector.SelectedDeck = 0;
                    }
                    ucDeckSelector.DeckCount = _MaxDecks;
                    // Also called directly with a null EventArgs.
                    cbxHorizonLoadingMode_SelectedIndexChanged(this, null);
                    break;
                case SPHoleException.PowderFactor:
                    tabControlOptions.SelectedTabPage = TSPowderFactor;
                    tabControlOptions.Visible = true;
                    break;
                case SPHoleException.EnergyFactor:
                    tabControlOptions.SelectedTabPage = TSEnergyFactor;
                    tabControlOptions.Visible = true;
                    break;
                case SPHoleException.PenetrationRate:
                    tabControlOptions.SelectedTabPage = TSPenetrationRate;
                    tabControlOptions.Visible = true;
                    break;
                case SPHoleException.WaterRecharge:
                    tabControlOptions.SelectedTabPage = TSWaterRecharge;
                    tabControlOptions.Visible = true;
                    break;
                case SPHoleException.CollarProximity:
                    tabControlOptions.SelectedTabPage = TSProximity;
                    tabControlOptions.Visible = true;
                    break;
                case SPHoleException.MwdValue:
                    tabControlOptions.SelectedTabPage = TSProfileMap;
                    tabControlOptions.Visible = true;
                    break;
                case SPHoleException.TemperatureAll:
                    tabControlOptions.SelectedTabPage = TSTemperature;
                    tabControlOptions.Visible = true;
                    break;
                case SPHoleException.TemperatureTrend:
                    tabControlOptions.SelectedTabPage = TSTemperatureTrend;
                    tabControlOptions.Visible = true;
                    break;
                case SPHoleException.DrillingHoleDepth:
                    tabControlOptions.SelectedTabPage = TSDrillDepth;
                    tabControlOptions.Visible = true;
                    break;
                // XY and Z share the TSDrillingVariance page. The tolerance check box and button
                // are shown only for XY.
                case SPHoleException.DrillingVarianceXY:
                    checkUseHoleTypeTolerances.Visible = true;
                    btnDrillingVarianceSetTolerances.Visible = true;
                    tabControlOptions.SelectedTabPage = TSDrillingVariance;
                    tabControlOptions.Visible = true;
                    break;
                case SPHoleException.DrillingVarianceZ:
                    checkUseHoleTypeTolerances.Visible = false;
                    btnDrillingVarianceSetTolerances.Visible = false;
                    tabControlOptions.SelectedTabPage = TSDrillingVariance;
                    tabControlOptions.Visible = true;
                    break;
                case SPHoleException.DrillingAccuracy:
                    tabControlOptions.SelectedTabPage = TSDrillingAccruacy;
                    tabControlOptions.Visible = true;
                    break;
                case SPHoleException.StrataDefinition:
                    tabControlOptions.SelectedTabPage = TSStrataDefinition;
                    tabControlOptions.Visible = true;
                    break;
                // Types in the selection list with no case here are HoleType, MaterialType,
                // WaterDepth, DrillingBearing, DrillingDiameter and DrillingDrillToMethod. For
                // these, the options panel is hidden.
                default:
                    tabControlOptions.Visible = false;
                    break;
            }
            // Looks up the list entry whose payload is the current type. If the current category
            // does not contain it, the title falls back to the plain view name; otherwise the
            // entry's Data is appended after a colon.
            ListItemHelper<SPHoleException> helper = (ListItemHelper<SPHoleException>)ListItemHelperBase<string, SPHoleException>.FindHelperInList(listBoxSelection.Items, _ExceptionType);
            _PrintMgrTool.Title = (helper == null ? StrResources.stExceptionView : StrResources.stExceptionView + ": " + helper.Data);
        }




        /// <summary>
        /// Overlay pass after the scene is drawn. It does nothing until a data owner is set.
        /// </summary>
        private void AfterRender(EVOpenGLControl openGLControl)
        {
            if (_DataOwner == null)
                return;
            // yOff is passed by ref so each legend call continues from where the previous one
            // stopped.
            int yOff;
            if (_ShowLabels)
            {
                // Hole Labels
                List<SPHole> holes = (from h in _DataOwner.Holes().OfType<SPHole>() where h.IsVisible() && ((_ShowAbandoned || !h.IsAbandoned) && (_ShowNotDrilled || !h.NotDrilled)) select h).ToList();
                foreach (SPHole hole in holes)
                {
                    // Requests a view object that draws only the label element. The gamma trace
                    // name is the selected list item as a string, or null when nothing or a
                    // non-string is selected.
                    var ev = hole.GetExceptionViewObject(openGLControl, (int)_ExceptionType, GetSubMode(), _ZoneOfInfluence, _ShowAbandoned, _ShowNotDrilled,
                                                   SPExceptionViewObj.DrawElements.Label, listboxGammaTraceNames.SelectedItem as string, false) as SPExceptionViewObj;
                    ev.DrawLabel();
                }
            }
            // Legend
            yOff = 0;
            // The exception legend starts at offset 0.
            SPExceptionViewObj.RenderLegend(openGLControl, ref yOff, _ExceptionType, GetSubMode(), 
                _DataOwner.UserSettings, _ZoneOfInfluence, _ShowNotDrilled, _ShowAbandoned, false);
            // ready for the hole legend.
            yOff -= SPExceptionViewObj.LEGEND_LINE_HEIGHT;
            if (_ShowLabels)
                SPExceptionViewObj.RenderHoleLegend(openGLControl, ref yOff, _ExceptionType);
            // Draw hole indicator slider
            SPExceptionViewObj.RenderHoleIndicator(openGLControl, ref yOff, _ExceptionType);

            // Hole Counts
            yOff = openGLControl.Height;
            // Hole counts start again from the control height, independent of where the legends
            // ended.
            SPExceptionViewObj.RenderHoleCounts(openGLControl, ref yOff, _DataOwner.HoleExceptionHoleCount);
        }

        /// <summary>
        /// Draws the MWD heatmap when one exists. The spinElevation handler creates it, and it is
        /// disposed when the selection moves off MwdValue.
        /// </summary>
        private void BeforeRender(EVOpenGLControl openGLControl)
        {
            if (_DataOwner == null)
                return;
            if (_mwdValueHeatmap != null)
                _mwdValueHeatmap.Draw();
        }

        /// <summary>
        /// Rebuilds the selection list for the category radio index: 0 is additional data, 1 is
        /// drilling, 2 is loading, and any other index leaves the list empty. Each entry pairs a
        /// resource string with the SPHoleException payload that
        /// listBoxSelection_SelectedIndexChanged and SetExceptionType read back.
        /// </summary>
        private void PopulateListboxSelection()
        {
            listBoxSelection.Items.Clear();

            switch (radioGroupCategory.SelectedIndex)
            {
                case 0: //Additional Data

                    listBoxSelection.Items.Add(new ListItemHelper<SPHoleException>(StrResources.stExceptHoleType, SPHoleException.HoleType));
                    listBoxSelection.Items.Add(new ListItemHelper<SPHoleException>(StrResources.stExceptMaterialType, SPHoleException.MaterialType));
                    listBoxSelection.Items.Add(new ListItemHelper<SPHoleException>(StrResources.stExceptTemperature, SPHoleException.TemperatureAll));
                    listBoxSelection.Items.Add(new ListItemHelper<SPHoleException>(StrResources.stExceptTemperatureTrend, SPHoleException.TemperatureTrend));
                    listBoxSelection.Items.Add(new ListItemHelper<SPHoleException>(StrResources.stExceptWaterDepth, SPHoleException.WaterDepth));
                    listBoxSelection.Items.Add(new ListItemHelper<SPHoleException>(StrResources.stExceptWaterRecharge, SPHoleException.WaterRecharge));
                    listBoxSelection.Items.Add(new ListItemHelper<SPHoleException>(StrResources.stExceptStrataDefinition, SPHoleException.StrataDefinition));
                    break;
                case 1: // Drilling

                    listBoxSelection.Items.Add(new ListItemHelper<SPHoleException>(StrResources.stExceptDrillAccuracy, SPHoleException.DrillingAccuracy));
                    listBoxSelection.Items.Add(new ListItemHelper<SPHoleException>(StrResources.stExceptCollarProximity, SPHoleException.CollarProximity));
                    listBoxSelection.Items.Add(new ListItemHelper<SPHoleException>(StrResources.stExceptDrillingHoleDepth, SPHoleException.DrillingHoleDepth));
                    listBoxSelection.Items.Add(new ListItemHelper<SPHoleException>(StrResources.stExceptDrillingBearing, SPHoleException.DrillingBearing));
                    listBoxSelection.Items.Add(new ListItemHelper<SPHoleException>(StrResources.stExceptDrillingDiameter, SPHoleException.DrillingDiameter));
                    listBoxSelection.Items.Add(new ListItemHelper<SPHoleException>(StrResources.stExceptDrillingDrillToMethod, SPHoleException.DrillingDrillToMethod));
                    listBoxSelection.Items.Add(new ListItemHelper<SPHoleException>(StrResources.stExceptDrillingVarianceXY, SPHoleException.DrillingVarianceXY));
                    listBoxSelection.Items.Add(new ListItemHelper<SPHoleException>(StrResources.stExceptDrillingVarianceZ, SPHoleException.DrillingVarianceZ));
                    listBoxSelection.Items.Add(new ListItemHelper<SPHoleException>(StrResources.stExceptPenetrationRate, SPHoleException.PenetrationRate));
                    break;
                case 2: // Loading

                    listBoxSelection.Items.Add(new ListItemHelper<SPHoleException>(StrResources.stExceptLoadAccuracyHorizon, SPHoleException.LoadingAccuracy));
                    listBoxSelection.Items.Add(new ListItemHelper<SPHoleException>(StrResources.stExceptLoadAccuracyMass, SPHoleException.LoadingAccuracyMass));
                    listBoxSelection.Items.Add(new ListItemHelper<SPHoleException>(StrResources.stExceptPowderFactor, SPHoleException.PowderFactor));
                    listBoxSelection.Items.Add(new ListItemHelper<SPHoleException>(StrResources.stExceptEnergyFactor, SPHoleException.EnergyFactor));
                    listBoxSelection.Items.Add(new ListItemHelper<SPHoleException>(StrResources.stExceptProfileLog, SPHoleException.MwdValue));
                    break;
            }

        }

        /// <summary>
        /// Bounds the elevation spinner by the lowest toe Z and the highest collar Z over all
        /// holes, converted to display length units. The minimum is rounded down and the maximum
        /// up; for example, -12.3 and 45.6 give -13 and 46.
        /// </summary>
        private void SetMwdLimits()
        {
            double min = double.MaxValue;
            double max = double.MinValue;
            foreach (BaseHole hole in _DataOwner.Holes())
            {
                min = Math.Min(min, hole.ToePt.Z);
                max = Math.Max(max, hole.Coords.Z);
            }
            // With no holes, min is still double.MaxValue, so the spinner limits stay as they
            // were.
            if (min == double.MaxValue) return;
            spinElevation.Properties.MinValue = (decimal)Math.Floor(UnitsMgr.Convert(min, UnitType.Length));
            spinElevation.Properties.MaxValue = (decimal)Math.Ceiling(UnitsMgr.Convert(max, UnitType.Length));
        }

        #endregion

        #region Event handlers where most of the work is passed to a different class

        private void mnuMainCopy_ItemClick(object sender, ItemClickEventArgs e)
        {
            glControl.CopyToClipboard();
        }

        #endregion

        #region Changing values in derived properties

        /// <summary>
        /// The collars-only toggle is saved to user data so it can be restored later, and the view
        /// is redrawn.
        /// </summary>
        private void repositoryItemCheckEdit1_EditValueChanged(object sender, EventArgs e)
        {
            CheckEdit edit = sender as CheckEdit;
            _ShowCollarsOnly = edit.Checked;
            AppUtils.UserData.SetValue("ExceptionView/ShowCollarsOnly", _ShowCollarsOnly);
            glControl.InvalidateView();
        }

        /// <summary>
        /// The labels toggle is likewise saved to user data; AfterRender reads _ShowLabels.
        /// </summary>
        private void repositoryItemCheckEdit3_EditValueChanged(object sender, EventArgs e)
        {
            CheckEdit edit = sender as CheckEdit;
            _ShowLabels = edit.Checked;
            AppUtils.UserData.SetValue("ExceptionView/ShowLabels", _ShowLabels);
            glControl.InvalidateView();
        }

        /// <summary>
        /// Turning zone of influence on forces abandoned and not-drilled holes off and disables
        /// both menu items. Turning it off re-enables the items but leaves them unchecked.
        /// </summary>
        private void repositoryItemCheckEdit2_EditValueChanged(object sender, EventArgs e)
        {
            CheckEdit edit = sender as CheckEdit;
            _ZoneOfInfluence = edit.Checked;

            mnuShowAbandoned.Enabled = !_ZoneOfInfluence;
            mnuShowNotDrilled.Enabled = !_ZoneOfInfluence;

            if (_ZoneOfInfluence)
            {
                _ShowAbandoned = false;
                mnuShowAbandoned.EditValue = _ShowAbandoned;
                _ShowNotDrilled = false;
                mnuShowNotDrilled.EditValue = _ShowNotDrilled;
            }
            glControl.InvalidateView();
            // Indicator size visibility depends on _ZoneOfInfluence, so enable state is
            // recomputed.
            UpdateEnableState();
        }

        /// <summary>
        /// Neither this toggle nor the abandoned one below is saved to user data.
        /// </summary>
        private void repositoryItemCheckEdit4_EditValueChanged(object sender, EventArgs e)
        {
            CheckEdit edit = sender as CheckEdit;
            _ShowNotDrilled = edit.Checked;
            glControl.InvalidateView();
            UpdateEnableState();
        }

        private void repositoryItemCheckEdit5_EditValueChanged(object sender, EventArgs e)
        {
            CheckEdit edit = sender as CheckEdit;
            _ShowAbandoned = edit.Checked;
            glControl.InvalidateView();
            UpdateEnableState();
        }

        #endregion

        #region Set view

        /// <summary>
        /// Without data, the view simply goes plan-down and zooms to fit. Otherwise the plan slice
        /// direction comes from the blast bearing when it is in use. Failing that, it comes from
        /// the selected baseline (or the first one) plus a quarter turn, so a baseline angle of 0
        /// gives π/2. With no baselines the direction is 0.
        /// </summary>
        private void mnuViewResetOrientation_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (_DataOwner == null)
            {
                glControl.SetViewPlanDown();
                glControl.ZoomAll();
                return;
            }
            if (_DataOwner.UseBlastBearing)
            {
                // Each branch pushes the transformer before changing the view and then refreshes
                // immediately.
                glControl.PushTransformer();
                glControl.SetViewPlanSliceDir(_DataOwner.BlastBearing);
                glControl.RefreshViewImmediate();
            }
            else
            {
                if (_DataOwner.Baselines.Count > 0)
                {
                    SPBaseline baseline = (_DataOwner.Baselines.FirstOrDefault(x => x.Selected) ?? _DataOwner.Baselines[0]) as SPBaseline;
                    glControl.PushTransformer();
                    glControl.SetViewPlanSliceDir(baseline.HorizontalAngle + (Math.PI / 2));
                    glControl.RefreshViewImmediate();
                }
                else
                {
                    glControl.PushTransformer();
                    glControl.SetViewPlanSliceDir(0);
                    glControl.RefreshViewImmediate();
                }
            }
        }

        /// <summary>
        /// Copies the viewport from the parent window; without one, it does nothing.
        /// </summary>
        private void mnuMainCopyViewSetting_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (_ParentWindow == null)
                return;
            glControl.SetViewportFromOther(_ParentWindow);
            glControl.InvalidateView();
        }

        private void mnuSynchroniseViews_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Synchronisation follows the toggle button's pressed state.
            SetSynchroniseViews(mnuSynchroniseViews.Down);
        }

        #endregion

        #region Change font magnification

        private void mnuTextBigger_ItemClick(object sender, ItemClickEventArgs e)
        {
            glControl.IncreaseFontSize();
        }

        private void mnuTextSmaller_ItemClick(object sender, ItemClickEventArgs e)
        {
            glControl.DecreaseFontSize();
        }

        #endregion

        #region Image export

        private void mnuViewPlanView_ItemClick(object sender, ItemClickEventArgs e)
        {
            glControl.SetViewPlanDown();
        }
        #endregion

        #endregion

        /// <summary>
        /// Records the cursor position. In MwdValue mode, the status bar shows the heatmap value
        /// under the cursor to one decimal, or blank for negative values such as -1.
        /// </summary>
        private void glControl_MouseMove(object sender, MouseEventArgs e)
        {
            _LastMouseLocation = e.Location;
            if (_ExceptionType == SPHoleException.MwdValue && _mwdValueHeatmap != null)
            {
                T3DVector posn = glControl.ScreenToWorld(e.Location);
                double value = _mwdValueHeatmap.GetValue(posn);
                mnuStatusMouseCoords.Caption = value >= 0 ? value.ToString("f1") : "";
            }

            // Bring the measurement tool's workbox to front whenever it is being used
            var toolProvider = Calnoza.WinForms.AppUtils.MainForm as Classes.IHasToolManager;
            var toolManager = toolProvider?.GetToolManager();
            var ruleTool = toolManager?.CurrentTool as SPHoleMeasurementTool;
            if (ruleTool?.Workbox.Visible == true)
                ruleTool.Workbox.BringToFront();
        }

        /// <summary>
        /// Ignores a cleared selection (-1). GetControls runs before the type changes. Proximity
        /// calculation is switched on only for CollarProximity, and only when the flag actually
        /// changes. MWD limits are set when entering MwdValue; otherwise any heatmap is disposed
        /// and nulled, so BeforeRender and MouseMove stop using it. Exceptions are then recomputed
        /// and the view redrawn before enable state is refreshed.
        /// </summary>
        private void listBoxSelection_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (listBoxSelection.SelectedIndex == -1) return;
            GetControls();
            SetExceptionType(((ListItemHelper<SPHoleException>)listBoxSelection.Items[listBoxSelection.SelectedIndex]).Payload);
            if (_ExceptionType == SPHoleException.CollarProximity)
            {
                if (!_DataOwner.ProximityCalc.Enabled)
                    _DataOwner.ProximityCalc.Enabled = true;
            }
            else
            {
                if (_DataOwner.ProximityCalc.Enabled)
                    _DataOwner.ProximityCalc.Enabled = false;
            }
            if (_ExceptionType == SPHoleException.MwdValue)
            {
                SetMwdLimits();
            }
            else
            {
                if (_mwdValueHeatmap != null)
                {
                    _mwdValueHeatmap.Dispose();
                    _mwdValueHeatmap = null;
                }
            }

            SetHoleExceptions();
            InvalidateView();
            RefreshView();
            UpdateEnableState();
        }

        private void btnHoleMeasurementTool_Click(object sender, EventArgs e)
        {
            // Asks for the hole measurement tool by type through a posted notification instead of
            // touching the tool manager directly.
            var message = new NotificationSelectTool();
            message._Tool = typeof(SPHoleMeasurementTool);
            NotificationMgr.PostNotification(message);
        }

        private void tabControlOptions_SelectedPageChanged(object sender, TabPageChangedEventArgs e)
        {
            // The temperature trend page has its own enable logic, which runs only when that page
            // becomes selected.
            UpdateEnableState();
            if (e.Page == TSTemperatureTrend)
                UpdateTemperatureTrendEnableState();
        }

        /// <summary>
        /// Skipped while _Loading. The spinner value is converted from display units to internal
        /// length and stored on the data owner. The old heatmap is then disposed and replaced by
        /// one built for that elevation.
        /// </summary>
        private void spinElevation_EditValueChanged(object sender, EventArgs e)
        {
            if (_Loading)
                return;
            double val = UnitsMgr.ConvertExternal(Convert.ToDouble(spinElevation.Value), UnitType.Length);
            _DataOwner.ExceptionMwdElevation = val;
            if (_mwdValueHeatmap != null)
                _mwdValueHeatmap.Dispose();
            _mwdValueHeatmap = MwdValueHeatmap.FromBlast(glControl, _DataOwner, val);
            glControl.InvalidateView();
            UpdateEnableState();
        }


        /// <summary>
        /// Writes unit suffixes onto the option labels. The recharge labels combine the length unit
        /// with per hour (radio index 0) or per day (any other index).
        /// UIEditControlsMgr.SetUIEditors then runs over the form.
        /// </summary>
        private void SetUnits()
        {
            string strHour = StrResources.stHour;
            string strDay = StrResources.stDay;

            labelUnitStr1.Text = UnitsMgr.UnitStr(UnitType.Length) + "/" + (radioRechargeUnit.SelectedIndex == 0 ? strHour : strDay);
            labelUnitStr2.Text = labelUnitStr1.Text;
            labelUnitStr3.Text = UnitsMgr.UnitStr(UnitType.Percentage);
            labelUnitStr4.Text = UnitsMgr.UnitStr(UnitType.Percentage);
            labelUnitStr5.Text = UnitsMgr.UnitStr(UnitType.Length);
            labelUnitStr6.Text = UnitsMgr.UnitStr(UnitType.Length);
            labelUnitStr7.Text = UnitsMgr.UnitStr(UnitType.Length);
            labelUnitStr8.Text = UnitsMgr.UnitStr(UnitType.Length);
            labelUnitStr9.Text = UnitsMgr.UnitStr(UnitType.Length);
            labelUnitStr12.Text = UnitsMgr.UnitStr(UnitType.Length);
            labelUnitStr13.Text = UnitsMgr.UnitStr(UnitType.PF);
            labelUnitStr14.Text = UnitsMgr.UnitStr(UnitType.PF);
            labelUnitStr15.Text = UnitsMgr.UnitStr(UnitType.SignedPercentage);
            labelUnitStr16.Text = UnitsMgr.UnitStr(UnitType.Length);
            labelUnitStr17.Text = UnitsMgr.UnitStr(UnitType.Length);
            labelUnitStr18.Text = UnitsMgr.UnitStr(UnitType.Length);
            labelUnitStr19.Text = UnitsMgr.UnitStr(UnitType.EnergyFactor);
            labelUnitStr20.Text = UnitsMgr.UnitStr(UnitType.EnergyFactor);

            UIEditControlsMgr.SetUIEditors(this);
        }

        private void SetIndicatorSize(double size)
        {
            // Maps a size to the trackbar integer as (size - 0.5) × 2; for example, 2.0 gives 3.
            // Convert.ToInt32 rounds half to even, so 0.75 gives 0.5, which rounds to 0.
            mnuMainIndicatorSize.EditValue = Convert.ToInt32((size - 0.5) * 2);
        }

        private double GetIndicatorSize()
        {
            // Reads the trackbar's current EditValue and converts it through the overload below.
            return GetIndicatorSize(Convert.ToDouble(mnuMainIndicatorSize.EditValue));
        }

        // Inverse of SetIndicatorSize.
        private double GetIndicatorSize(double trackbarValue)
        {
            // For example, trackbar 0 gives 0.5 and trackbar 3 gives 2.0, so sizes step by 0.5.
            return trackbarValue / 2 + 0.5;
        }
    }
}

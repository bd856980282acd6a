/*
 * Draws the fragmentation results map in an OpenGL control and handles the form's map, graph, tab
 * and mapping-settings events. BeforeRender fills each map result as either a Voronoi cell from a
 * Delaunay triangulation of the active holes or a filled circle. In zone-of-influence mode it can
 * clip that fill with a stencil mask built from the blast bounds. AfterRender then overlays hole
 * labels, the optional hole legend and the graduated colour legend. BuildDelaunay fills _Delaunay,
 * _DelaunayLookup and _BlastBounds, which polygon lookup, masking and mouse hit-testing read;
 * until it has run, shapes fall back to circles. Mapping settings are loaded into the popup when
 * it opens and written back to _ModelData.Results on Apply, which also marks the blast dirty and
 * repopulates the map.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;
using DevExpress.Utils;
using Calnoza.WinForms;
using Galmevo.EVLibrary;
using Galmevo.EVLibrary.Classes;
using Galmevo.CommonDesign;
using Galmevo.RMLibrary.Classes;
using QuateLio;
using Galmevo.WinForms;
using Galmevo.SPCommon.Properties;
using Rectangle = System.Drawing.Rectangle;
using DevExpress.XtraBars;
using DevExpress.XtraCharts;
using DevExpress.XtraCharts.Printing;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using OpenTK.Graphics.OpenGL;
namespace Galmevo.SPCommon.Fragmentation
{
    public partial class frmFragmentationMap : DevExpress.XtraEditors.XtraForm, IEntityOwner
    {
        #region Graduated Legend

        /// <summary>
        /// Draw a graduated legend at the bottom left corner of the graphics area.
        /// The legend shows a gradient between the finest and coarsest colors,
        /// labelled with the fine and coarse captions and, in the middle, the
        /// value being mapped.
        /// </summary>
        private void DrawGraduatedLegend()
        {
            // A null or empty mapResults is treated the same way, and no legend is drawn.
            if (mapResults?.Any() == true)
            {
                double maxPassing, minPassing;
                GetResultRange(out maxPassing, out minPassing);

                // Set the legend's text labels
                string strFinest = StrResources.stFine;
                string strCoarsest = StrResources.stCoarse;
                // In percentage-passing mode a MappingPercentagePassing of 50 gives "P50".
                // Otherwise the label is "% < " followed by MappingSizePassing in display units,
                // formatted with no decimals.
                string strMiddle = _ModelData.Results.MappingMode == FragmentationMappingMode.PercentagePassing ?
                    string.Format("P{0:f0}", _ModelData.Results.MappingPercentagePassing) :
                    string.Format("% < {0}", QuateLio.UnitsMgr.DisplayStrWithUnits(_ModelData.Results.MappingSizePassing, UnitType.FragmentationMeasure, "f0"));

                var stringHeight = glControl.MeasureString("A");
                // The step is 1.4 times the text height, rounded by Convert.ToInt32. A text height
                // of 10 gives 14, so legendHeight becomes 42.
                int legendGraduation = Convert.ToInt32(stringHeight.Height * 1.4f);  // Space the number labels out to be a bit clearer

                int legendHeight = (3 * legendGraduation); // all vertical results fit onto the legend height
                int legendLeft = 50;
                int legendWidth = 15;
                // The legend's vertical position depends on _LeftTopLegendOffset, which
                // AfterRender resets to 50 and DrawHoleLegend may change just before this method
                // runs. With a 600 px control and offset 50, legendTop is 530.
                int legendTop = glControl.Height - (_LeftTopLegendOffset) - 20;

                // Passed through glControl.GetColor in the same way as the other drawing colours
                // in this file.
                Color blackBrush = glControl.GetColor(Color.Black);

                // Disable antialiasing and GL_BLEND.
                glControl.Prepare2DGraphics();

                // Support gradient rendering across non-polygonal shapes.
                GL.PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Fill);

                // Draw the legend
                SPExceptionViewObj.GradVertical(new Rectangle(legendLeft, legendTop, legendWidth, legendHeight), _FinestColor, _CoarsestColor);
                // All three labels sit two legend widths (30 px) right of the bar's left edge.
                // With top 530, height 42 and graduation 14: the fine label is at y=572 (bar
                // bottom), the coarse label at 540, and the middle label at 530+(42+14-4)/2=556,
                // using integer division.
                glControl.DrawString(strFinest, new System.Drawing.Point(
                    legendLeft + (2 * legendWidth),
                    legendTop + legendHeight), blackBrush);
                glControl.DrawString(strCoarsest, new System.Drawing.Point(
                    legendLeft + (2 * legendWidth),
                    legendTop + legendGraduation - 4), blackBrush);
                glControl.DrawString(strMiddle, new System.Drawing.Point(
                    legendLeft + (2 * legendWidth),
                    legendTop + (legendHeight + legendGraduation - 4) / 2), blackBrush);

                // Closes the 2D drawing state opened by Prepare2DGraphics above, so later 3D
                // drawing is not left in that state.
                glControl.End2DGraphics();
            }
        }

        #endregion

        #region Map Rendering

        /// <summary>
        /// Render a map result.
        /// </summary>
        /// <param name="result">The result to render</param>
        private void DrawMapResult(MapResult result)
        {
            // A result with no hole has no position to draw at, so it is skipped entirely.
            if (result.Hole == null)
                return;

            // Try to get a polygon shape to draw
            var vertices = GetPolygonVectors(result);

            // The result's colour is converted once here and used by both the polygon branch and
            // the circle branch.
            Color color = glControl.GetColor(result.Color);
            // If we've got a polygon shape to draw, draw that
            if (vertices != null && vertices.Any())
            {
                // Polygons are currently being rendered a bit off for some
                // reason. Let's move them closer to the camera a bit as a hacky
                // workaround for this.
                T3DVector zOffset = new T3DVector(0, 0, -1);
                // Select is lazy, so the -1 Z shift is applied as DrawPolygon enumerates the
                // vertices; the vertices returned by GetPolygonVectors are not modified.
                IEnumerable<T3DVector> correctedVertices = vertices.Select(v => v + zOffset);

                // A result with no stippling setting is drawn solid.
                glControl.DrawPolygon(correctedVertices, color, result.Stippling ?? OpenGLPolygonStipple.StippleType.None);
            }
            // Otherwise, draw a crude circle instead.
            else
            {
                // The circle size scales with the blast's average hole diameter, so every circle
                // in a blast has the same size.
                float diameter = (float)_Blast.AverageDiameter * MAP_CIRCLE_DIAMETER_MULTIPLIER;

                // Blending is switched on only around the smooth fill and switched off again, so
                // drawing that follows is not blended. The circle centre is pushed -10 in Z from
                // the hole coordinates.
                glControl.SetBlendOn();
                glControl.DrawSmoothWorldCircleFill(glControl.WorldToVector3(result.Hole.Coords.Add(0, 0, -10)), diameter, color);
                glControl.SetBlendOff();
            }
        }

        /// <summary>
        /// Checks which shape mode (Circle or Zone of Influence) is being used,
        /// and retrieves the polygon vertices for the corresponding shape type
        /// using the given result.
        /// </summary>
        /// <param name="result">The result for which to retrieve vertices.</param>
        /// <returns>
        /// The polygon vertices for a result, or null if no polygon shape
        /// was requested to be drawn.
        /// </returns>
        private IEnumerable<T3DVector> GetPolygonVectors(MapResult result)
        {
            // Only zone-of-influence mode can produce a polygon. It also needs a built
            // triangulation and the hole in _DelaunayLookup; every other case returns null, which
            // makes DrawMapResult draw a circle.
            switch (_ModelData.Results.MappingDisplayMode)
            {
                case FragmentationMappingDisplayMode.Circle:
                    return null;
                case FragmentationMappingDisplayMode.ZoneOfInfluence:
                    return _Delaunay != null && _DelaunayLookup.ContainsKey(result.Hole) ? _Delaunay.GetVoronoiPolygon(_DelaunayLookup[result.Hole]) : null;
            }

            return null;
        }
    
        /// <summary>
        /// Copy display data out of the data model and vice versa.
        /// </summary>
        private void UpdateScreenData()
        {
            // The defaults are applied first, so the colours are valid when Results is null. In
            // that case _FinestSize and _CoarsestSize keep their previous values.
            _FinestColor = Color.FromArgb((int)FragmentationResultSet.DEFAULT_MAPPING_FINESTCOLOR);
            _CoarsestColor = Color.FromArgb((int)FragmentationResultSet.DEFAULT_MAPPING_COARSESTCOLOR);

            if (_ModelData.Results != null)
            {
                _FinestColor = Color.FromArgb(_ModelData.Results.MappingFinestColor);
                _CoarsestColor = Color.FromArgb(_ModelData.Results.MappingCoarsestColor);
                _FinestSize = _ModelData.Results.MappingFinestSize;
                _CoarsestSize = _ModelData.Results.MappingCoarsestSize;
            }

            // Keeps the toolbar colour editors in step with the colours the map uses.
            mnuFinestColor.EditValue = _FinestColor;
            mnuCoarsestColor.EditValue = _CoarsestColor;
            UpdateModelCalculatedAt();
        }

        /// <summary>
        /// Update the cached 'Model calculated at' timestamp.
        /// </summary>
        private void UpdateModelCalculatedAt()
        {
            // The format is the year, abbreviated month name, day and 24-hour time. The string is
            // cached so the tab-change handler can show it without reformatting.
            modelCalculatedAt = _ModelData.CalculatedAt.ToString("yyyy-MMM-dd HH:mm");
        }

        private void UpdateEnableState()
        {
            // Runs first, so every enable-state refresh also re-runs the CRC comparison that
            // drives the results-tab warning.
            ShowInvalidModelWarningIfApplicable();

            // Chained assignments enable each spinner and its label together from one radio or
            // check state.
            spinPercentagePassing.Enabled = lblPercentagePassing.Enabled = radPercentagePassingMode.Checked;
            spinSizePassing.Enabled = lblSizePassing.Enabled = radSizePassingMode.Checked;
            spinSpacing.Enabled = lblSpacingUnit.Enabled = !checkRatio.Checked;
            spinRatio.Enabled = checkRatio.Checked;

            // Parameters
            grpSpecifyParameters.Enabled = radSpecifyParameters.Checked;

            // Configure data pairs
            btnConfigureDataPairs.Enabled = radCalibrateFromData.Checked;

            // Calulate from rock
            btnCalculateFromRock.Enabled = radCalculateFromRock.Checked;
            // These three controls follow the calculate-from-rock choice together.
            labelControl15.Enabled = radCalculateFromRock.Checked; // deviation is only relevant if drilling rock
            editSDDrillAccuracy.Enabled = radCalculateFromRock.Checked;
            labelUnitStr16.Enabled = radCalculateFromRock.Checked;

            // Buttons
            btnSaveBaseCase.Enabled = editDescription.Text.Trim() != "";
            // Calculation needs a base case, so the button stays disabled until one exists.
            btnCalculate.Enabled = _ModelData.BaseCase != null;

            // Results Graph options
            chartResultsGraph.Legend.Visibility = chartResultsGraph.Series.Count > 1 ? DefaultBoolean.True : DefaultBoolean.False;
            // The legend and the remove-curve item appear only when the chart has more than one
            // series.
            mnuToolsRemoveFragmentationCurve.Enabled = chartResultsGraph.Series.Count > 1;
        }

        /// <summary>
        /// Set whether the close button and the results map toolbar items can be clicked.
        /// </summary>
        /// <param name="preventInteraction">
        /// True = cannot click & false = can click
        /// </param>
        private void PreventInteractionWhilstCalculating(bool preventInteraction)
        {
            btnClose.Enabled = !preventInteraction;
            // Every item linked on the results-map toolbar is toggled, not only selected ones.
            foreach (BarItemLink barItemLink in barResultsMap.ItemLinks)
            {
                barItemLink.Item.Enabled = !preventInteraction;
            }
        }

        /// <summary>
        /// Determine whether the fragmentation prediction model has results computed
        /// </summary>
        private bool DataModelHasResults()
        {
            // Either detailed per-hole results or summary results count. The null-conditional
            // chain returns false when Results or either list is null.
            return _ModelData.Results?.Results?.Any() == true || _ModelData.Results?.SummaryResults?.Any() == true;
        }

        /// <summary>
        /// Determine whether any of the stuff the fragmentation prediction model depends upon has changed
        /// </summary>
        private bool HasBlastDesignChangedSinceModelWasCalculated()
        {
            // With no results, or with material types not all specified, this reports no change,
            // so no warning is shown.
            if (!DataModelHasResults())
                return false;

            if (!AllMaterialTypesSpecified())
                return false;

            // The calculator is disposed by the using block once the blast's CRC has been
            // compared.
            using (FragmentationCalculator cal = new FragmentationCalculator())
            {
                return cal.HasCRCChanged(_Blast);
            }
        }

        /// <summary>
        /// Show a warning icon & text in the UI if the fragmentation prediction model's results are invalid
        /// </summary>
        private void ShowInvalidModelWarningIfApplicable()
        {
            // The map and graph tabs always carry the same tooltip and icon, set together through
            // chained assignments.
            if (HasBlastDesignChangedSinceModelWasCalculated())
            {
                TSResultsMap.Tooltip = TSResultsGraph.Tooltip = StrResources.stBlastDesignChangedSincePredictionModelCalculatedWarning;
                TSResultsMap.TooltipIconType = TSResultsGraph.TooltipIconType = ToolTipIconType.Warning;
                TSResultsMap.Image = TSResultsGraph.Image = DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider.GetErrorIconInternal(DevExpress.XtraEditors.DXErrorProvider.ErrorType.Warning);
            }
            else
            {
                // Clearing the tooltip and image removes the warning when the results are current
                // again.
                TSResultsMap.Tooltip = TSResultsGraph.Tooltip = null;
                TSResultsMap.TooltipIconType = TSResultsGraph.TooltipIconType = ToolTipIconType.Information;
                TSResultsMap.Image = TSResultsGraph.Image = null;
            }
        }

        /// <summary>
        /// Any state other than zone-of-influence being checked maps to Circle.
        /// </summary>
        private FragmentationMappingDisplayMode GetSelectedDisplayMode()
        {
            if (radZoneOfInfluenceDisplayMode.Checked)
                return FragmentationMappingDisplayMode.ZoneOfInfluence;
            else
                return FragmentationMappingDisplayMode.Circle;
        }

        private void SetSelectedDisplayMode(FragmentationMappingDisplayMode mode)
        {
            // Mode values other than the two handled here leave both radio buttons unchanged.
            switch (mode)
            {
                case FragmentationMappingDisplayMode.Circle:
                    radCircleDisplayMode.Checked = true;
                    return;
                case FragmentationMappingDisplayMode.ZoneOfInfluence:
                    radZoneOfInfluenceDisplayMode.Checked = true;
                    return;
            }
        }

        /// <summary>
        /// Any state other than size-passing being checked maps to PercentagePassing.
        /// </summary>
        private FragmentationMappingMode GetSelectedMappingMode()
        {
            if (radSizePassingMode.Checked)
                return FragmentationMappingMode.SizePassing;
            else
                return FragmentationMappingMode.PercentagePassing;
        }

        /// <summary>
        /// Mode values other than the two handled here leave both radio buttons unchanged.
        /// </summary>
        private void SetSelectedMappingMode(FragmentationMappingMode mode)
        {
            switch (mode)
            {
                case FragmentationMappingMode.PercentagePassing:
                    radPercentagePassingMode.Checked = true;
                    return;
                case FragmentationMappingMode.SizePassing:
                    radSizePassingMode.Checked = true;
                    return;
            }
        }
        #endregion

        #region gl Control Drawing
        /// <summary>
        /// Called before the scene is drawn. It fills the result shapes so that hole symbols and
        /// labels drawn later appear on top of them.
        /// </summary>
        private void BeforeRender(EVOpenGLControl openGLControl)
        {
            if (mapResults == null)
                return;

            // We use OpenGL to draw outlines but not the actual 
            // contents of the result shapes. Thus instead of
            // drawing stencils, we draw solid backgrounds then
            // 'mask' the result polygons out of those backgrounds.

            // If we're drawing ZOI shapes, we use the blast bounds to mask
            // so the shapes don't render out of the blast bounds
            bool maskWithBlastBounds = (_ModelData.Results.MappingDisplayMode == FragmentationMappingDisplayMode.ZoneOfInfluence) && _BlastBounds?.Count > 0;

            // The bounds polygons are drawn into stencil mask value 1. activateMask then restricts
            // the result fills to inside those bounds.
            if (maskWithBlastBounds)
            {
                // Hole bounds mask
                EVOpenGLControl.beginMask(maskvalue: 1);

                foreach (var bound in _BlastBounds)
                    glControl.DrawFilledPolygon(bound.CoordsList, Color.Red);

                EVOpenGLControl.endMask();
                EVOpenGLControl.activateMask(maskvalue: 1);
            }

            foreach (var result in mapResults)
                DrawMapResult(result);

            // disableMask is called only when the mask was set up, keeping begin, activate and
            // disable balanced.
            if (maskWithBlastBounds)
                EVOpenGLControl.disableMask();
        }

        /// <summary>
        /// Called after the scene is drawn, so labels and legends appear on top of the map fill.
        /// </summary>
        private void AfterRender(EVOpenGLControl openGLControl)
        {
            bool showLayerAndNATFlags = false;
            bool showCustomerBlastLabels = false;
            // Hole diameters are shown only in zone-of-influence mode. In circle mode the filled
            // circle already marks each hole.
            bool showDiameter = _ModelData.Results.MappingDisplayMode == FragmentationMappingDisplayMode.ZoneOfInfluence;
            if (_Blast != null)
            foreach (var hole in _Blast.Holes().OfType<SPHole>().Where(h => h.IsVisible()))
            {
                // A new view object is created for each visible SPHole on every frame, and only
                // its label element is drawn.
                new SPFragmentationHoleViewObj(hole, openGLControl, showDiameter, showLayerAndNATFlags, showCustomerBlastLabels, SPFragmentationHoleViewObj.DrawElements.Label, Color.Transparent).DrawLabel();
            }

            // Draw Hole legend
            _LeftTopLegendOffset = 50;
            // The offset is reset to 50 on every frame before DrawHoleLegend may change it by ref.
            // DrawGraduatedLegend must run after it, because it reads the updated value.
            if (_Blast != null && _Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.HoleLegend) )
            {
                SPHoleViewObj.DrawHoleLegend(_Blast, glControl, ref _LeftTopLegendOffset);
            }
            DrawGraduatedLegend();
        }

        /// <summary>
        /// Draws each triangulation edge as an immediate-mode blue line between world positions. It
        /// does nothing when no triangulation exists.
        /// </summary>
        private void DrawDelaunay()
        {
            if (_Delaunay == null)
                return;

            GL.Color3(glControl.GetColor(Color.Blue));

            GL.Begin(PrimitiveType.Lines);
            foreach (var segment in _Delaunay.TriangleEdges())
            {
                GL.Vertex3(glControl.WorldToVector3(segment.Start));
                GL.Vertex3(glControl.WorldToVector3(segment.End));
            }
            GL.End();
        }
        #endregion

        #region Delaunay
        /// <summary>
        /// Rebuilds the triangulation, its hole-to-point-index lookup and the cached blast bounds
        /// from the current blast. With no blast, only _Delaunay is cleared.
        /// </summary>
        private void BuildDelaunay()
        {
            if (_Blast == null)
            {
                _Delaunay = null;
                return;
            }
            // The bounds are cached here for BeforeRender's stencil mask in zone-of-influence
            // mode.
            _BlastBounds = _Blast.GetBlastBounds(true);
            _Delaunay = new EVDelaunay((IEnumerable<ICoordinate>)_Blast.GetActiveHoleList(false));
            // The lookup is cleared before refilling, because point indices belong to the
            // triangulation just built.
            _DelaunayLookup.Clear();
            for (int i = 0; i < _Delaunay.NumPoints; i++)
            {
                // Points that are not Tagged3DVectorPayload, or whose payload is not an SPHole,
                // are left out. Only holes with an entry can get a Voronoi polygon.
                var pt = _Delaunay.GetPt(i) as Tagged3DVectorPayload;
                var hole = pt?._Payload as SPHole;
                if (hole != null)
                {
                    _DelaunayLookup.Add(hole, i);
                }
            }
        }

        /// <summary>
        /// Maps a world position to the hole whose triangulation point is nearest. In circle mode
        /// this still picks the nearest hole, even when the pointer is outside every circle.
        /// </summary>
        private SPHole GetHoleFromCoord(T3DVector v)
        {
            if (_ModelData == null || _ModelData.Results == null)
                return null;
            
            switch (_ModelData.Results.MappingDisplayMode)
            {
                case FragmentationMappingDisplayMode.Circle:
                case FragmentationMappingDisplayMode.ZoneOfInfluence:
                    int index = _Delaunay.FindIndexOfNearest(v);

                    // A negative index means no nearest point was found.
                    if (index < 0)
                        return null;

                    var result = _Delaunay.GetPt(index);
                    var voronoiPayload = result as Tagged3DVectorPayload;
                    return voronoiPayload?._Payload as SPHole;
            }

            return null;
        }
        #endregion

        #region Events

        /// <summary>
        /// Shows the world coordinates under the mouse pointer together with the mapped value of
        /// the nearest hole, with units.
        /// </summary>
        private void glControl_MouseMove(object sender, MouseEventArgs e)
        {
            T3DVector v = glControl.ScreenToWorld(e.X, e.Y);

            // Show the hole's ENM reduced in the bottom left corner if applicable
            SPHole hole = GetHoleFromCoord(v);
            // The unknown text is used both when no hole is found and when the results hold no
            // value for that hole.
            string displayEnm = Galmevo.SPCommon.Properties.StrResources.stUnknown;
            if (hole != null)
            {
                displayEnm = _ModelData?.Results?.GetValueForHoleWithUnits(hole.Guid);
            }

            if (displayEnm == null)
            {
                displayEnm = Galmevo.SPCommon.Properties.StrResources.stUnknown;
            }

            lblMouseCoordinates.Text = UIEditControlsMgr.ShowCoords(null, v.X, v.Y, v.Z) + "  " + displayEnm;
        }

        private void glControl_Load(object sender, EventArgs e)
        {
            // _FormLoaded gates the Paint and Resize handlers, so they do not touch OpenGL before
            // the viewport is set up.
            _FormLoaded = true;
            glControl.SetupViewport();
        }

        private void glControl_Paint(object sender, PaintEventArgs e)
        {
            // Paint messages that arrive before the control has loaded are ignored.
            if (!_FormLoaded)
                return;

            // Render the map.
            glControl.DoPaint();
        }

        private void glControl_Resize(object sender, EventArgs e)
        {
            if (!_FormLoaded)
                return;

            // The viewport is resized first and then invalidated, so the next paint uses the new
            // size.
            glControl.ResizeWindow();
            glControl.Invalidate();
        }

        private void mnuCopyMap_ItemClick(object sender, ItemClickEventArgs e)
        {
            glControl.CopyToClipboard();
        }

        private void mnuPrintMap_ItemClick(object sender, ItemClickEventArgs e)
        {
            glControl.PrintPreviewBitmap(printingSystem1, this);
        }

        private void mnuViewResetOrientation_ItemClick(object sender, ItemClickEventArgs e)
        {
            // With no blast, the view falls back to plan view with everything zoomed into view.
            if (_Blast == null)
            {
                this.glControl.SetViewPlanDown();
                this.glControl.ZoomAll();
                return;
            }

            // The blast bearing takes priority. Otherwise the selected baseline is used, then the
            // first baseline, and finally a slice direction of 0.
            if (_Blast.UseBlastBearing)
            {
                //Z view down is oriented perpendicular to the blast bearing for use in Blast Build.
                glControl.PushTransformer();
                glControl.SetViewPlanSliceDir(_Blast.BlastBearing);
                glControl.RefreshViewImmediate(null);
                return;
            }

            SPBaseline baseLine;

            if (_Blast.Baselines.Count > 0)
            {
                // The selected baseline wins, otherwise the first one is used.
                baseLine = (_Blast.Baselines.FirstOrDefault(x => x.Selected) ?? _Blast.Baselines[0]) as SPBaseline;
            }
            else
            {
                //If no baseline defined set view down to 0 degrees.
                glControl.PushTransformer();
                glControl.SetViewPlanSliceDir(0);
                glControl.RefreshViewImmediate(null);
                return;
            }

            glControl.PushTransformer();
            // The view is rotated a quarter turn from the baseline angle. A baseline angle of 0
            // gives a slice direction of π/2.
            glControl.SetViewPlanSliceDir(baseLine.HorizontalAngle + Math.PI / 2.0);
            glControl.RefreshViewImmediate(null);
        }

        /// <summary>
        /// Leave the calculating page and go back to the setup page
        /// </summary>
        private void btnCloseCalculating_Click(object sender, System.EventArgs e)
        {
            //Hide the calculating page and show the setup page
            TSCalculating.PageVisible = false;
            xtraTabControl1.SelectedTabPage = TSSetup; //just added only because the map tab steals the page away.
            xtraTabControl1.ShowTabHeader = DefaultBoolean.True;
        }

        private void mnuViewPlanView_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.glControl.SetViewPlanDown();
        }

        private void xtraTabControl1_SelectedPageChanged(object sender, DevExpress.XtraTab.TabPageChangedEventArgs e)
        {
            // The two labels are shown on either results tab. The coordinate text is cleared on
            // entry, so a stale hover value is not shown.
            bool resultsPanel = xtraTabControl1.SelectedTabPage == TSResultsMap || xtraTabControl1.SelectedTabPage == TSResultsGraph;

            lblCalculatedAt.Visible = lblMouseCoordinates.Visible = resultsPanel;

            if (resultsPanel)
            {
                lblCalculatedAt.Text = modelCalculatedAt;
                lblMouseCoordinates.Text = string.Empty;
            }
        }

        /// <summary>
        /// Clear the calculated results and go back to the start
        /// </summary>
        private void mnuClearResults_ItemClick(object sender, ItemClickEventArgs e)
        {
            //Set tab pages
            _CalculationsOK = false;
            // Clears the stored results, hides both results tabs and returns to the setup page.
            // The enable-state refresh then finds no results and clears the warning; finally the
            // blast is marked dirty and a project-changed notification is posted.
            _ModelData.ClearResults();

            TSResultsMap.PageVisible = TSResultsGraph.PageVisible = false;
            xtraTabControl1.SelectedTabPage = TSSetup;
            xtraTabControl1.MakePageVisible(TSSetup);

            UpdateEnableState();

            //Update design
            _Blast.IsDirty = true;
            NotificationMgr.PostNotification(new NotificationProjectChanged());
        }

        private void xtraTabControl1_SelectedPageChanging(object sender, DevExpress.XtraTab.TabPageChangingEventArgs e)
        {
        }

        private void btnBackToSetup_Click(object sender, EventArgs e)
        {
            //Hide the error page and show the setup page
            TSError.PageVisible = false;
            xtraTabControl1.SelectedTabPage = TSSetup; //still needed as the map page steals the display
            xtraTabControl1.ShowTabHeader = DefaultBoolean.True;
        }

        /// <summary>
        /// Apply the particular graphing mode when a Toolbar button is clicked.
        /// </summary>
        private void chkGraphingMode_CheckedChanged(object sender, ItemClickEventArgs e)
        {
            // _ManualSet suppresses this handler while the check state is being set from code.
            if (_ManualSet)
                return;

            // The chart is chosen by the current tab. On any other tab the click has no effect.
            if (xtraTabControl1.SelectedTabPage == TSSetup)
            {
                ApplyGraphingMode(chartSwebrecResults);
            }
            else if (xtraTabControl1.SelectedTabPage == TSResultsGraph)
            {
                ApplyGraphingMode(chartResultsGraph);
            }
        }

        private void mnuPrintGraph_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Zoom size mode scales the chart to fit the printed page.
            chartResultsGraph.OptionsPrint.SizeMode = PrintSizeMode.Zoom;
            chartResultsGraph.ShowPrintPreview();
        }

        private void mnuCopyGraph_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Renders the chart's client area into a bitmap of the chart's size and puts the
            // bitmap on the clipboard.
            Bitmap bmp = new Bitmap(chartResultsGraph.Width, chartResultsGraph.Height);
            chartResultsGraph.DrawToBitmap(bmp, chartResultsGraph.ClientRectangle);
            Clipboard.SetImage(bmp);
        }

        private void radMappingMode_CheckedChanged(object sender, EventArgs e)
        {
            // enable the appropriate menu
            UpdateEnableState();
        }

        private void radDisplayMode_CheckedChanged(object sender, EventArgs e)
        {
            // The display-mode change is shown at once. _ModelData.Results.MappingDisplayMode is
            // written only when Apply is clicked.
            PopulateMapData();
            glControl.InvalidateView();
        }

        /// <summary>
        /// Loads the popup from _ModelData.Results, converting the size-passing value into display
        /// units. Copies of the current colours, sizes and indicator size are kept in the _Save
        /// fields.
        /// </summary>
        private void popupMappingSettings_Popup(object sender, EventArgs e)
        {
            // Set the display values accordingly 
            spinPercentagePassing.EditValue = _ModelData.Results.MappingPercentagePassing;
            spinSizePassing.EditValue = QuateLio.UnitsMgr.Convert(_ModelData.Results.MappingSizePassing, UnitType.FragmentationMeasure);
            SetSelectedMappingMode(_ModelData.Results.MappingMode);
            SetSelectedDisplayMode(_ModelData.Results.MappingDisplayMode);

            colorEditFinest.EditValue = _FinestColor;
            colorEditCoarsest.EditValue = _CoarsestColor;

            _SaveFinestColor = _FinestColor;
            _SaveCoarsestColor = _CoarsestColor;

            spinFineSize.EditValue = _FinestSize;
            spinCoarseSize.EditValue = _CoarsestSize;

            _SaveFinestSize = _FinestSize;
            _SaveCoarsestSize = _CoarsestSize;

            // Indicator Size
            _SaveFragmentationIndicatorSize = SetIndicatorSize(_Blast.UserSettings.FragmentationIndicatorSize);
            clickableTrackBarControl1.Value = _SaveFragmentationIndicatorSize;

            // Cleared on every opening; Apply sets it to true before hiding the popup.
            _UserCloseSettingsPopup = false;
        }

        private void btnMappingSettingsApply_Click(object sender, EventArgs e)
        {
            // The flag is set before HidePopup is called.
            _UserCloseSettingsPopup = true; // Close the popmenu and dont save the previous file 
            popupMappingSettings.HidePopup();
            _ModelData.Results.MappingMode = GetSelectedMappingMode();
            _ModelData.Results.MappingDisplayMode = GetSelectedDisplayMode();
            _ModelData.Results.MappingPercentagePassing = Convert.ToDouble(spinPercentagePassing.Value);

            // ConvertExternal takes the spinner value from display units back to the stored unit,
            // the counterpart of the Convert call when the popup opens.
            _ModelData.Results.MappingSizePassing = QuateLio.UnitsMgr.ConvertExternal((double)spinSizePassing.Value, UnitType.FragmentationMeasure);
            // Colours are stored as ARGB integers, which UpdateScreenData turns back into colours
            // with Color.FromArgb.
            _ModelData.Results.MappingFinestColor = (_FinestColor).ToArgb();
            _ModelData.Results.MappingCoarsestColor = _CoarsestColor.ToArgb();

            _ModelData.Results.MappingFinestSize = _FinestSize;
            _ModelData.Results.MappingCoarsestSize = _CoarsestSize;

            // Marking the blast dirty and posting the notification records the new settings as a
            // project change.
            _Blast.IsDirty = true;
            NotificationMgr.PostNotification(new NotificationProjectChanged());
            // The export-results tooltip is refreshed so it reflects the settings just applied.
            SetExportResultsTooltip(); // Need to update the tool tip to show 

            // The map is repopulated and redrawn straight away with the applied settings.
            PopulateMapData();
            glControl.InvalidateView();

        }

        private void repShowCollarsOnly_EditValueChanged(object sender, EventArgs e)
        {
            var cChecked = sender as CheckEdit;
            // The sender is expected to be a CheckEdit. The flag only changes what is drawn, so
            // the view is invalidated without repopulating the map.
            _ShowCollarsOnly = cChecked.Checked;
            glControl.InvalidateView();
        }

        private void mnuTextBigger_ItemClick(object sender, ItemClickEventArgs e)
        {
            glControl.IncreaseFontSize();
        }

        private void mnuTextSmaller_ItemClick(object sender, ItemClickEventArgs e)
        {
            glControl.DecreaseFontSize();
        }

        private void repFinestColor_ColorChanged(object sender, EventArgs e)
        {
            // A colour change is applied to the map at once. It reaches _ModelData.Results only
            // when Apply writes _FinestColor.
            _FinestColor = (sender as ColorPickEdit).Color;
            PopulateMapData();
            glControl.InvalidateView();
        }

        private void repCoarsestColor_ColorChanged(object sender, EventArgs e)
        {
            // A colour change is applied to the map at once. It reaches _ModelData.Results only
            // when Apply writes _CoarsestColor.
            _CoarsestColor = (sender as ColorPickEdit).Color;
            PopulateMapData();
            glControl.InvalidateView();
        }

        private void repColorPicker_CustomDisplayText(object sender, CustomDisplayTextEventArgs e)
        {
            Color color = (Color)e.Value;
            // Shown as #RRGGBB with alpha omitted. R=255, G=128 and B=0 display as "#FF8000".
            e.DisplayText = $"#{color.R:X2}{color.G:X2}{color.B:X2}";
        }
        #endregion

        #region IEntityOwner

        /// <summary>
        /// The map form has no selectable entities. Each IEntityOwner query here returns false or
        /// 0, and the other members do nothing.
        /// </summary>
        public bool IsSelected(BaseEntity entity)
        {
            return false;
        }

        public bool SelectNone(bool? redraw = null)
        {
            return false;
        }

        public bool SelectAll(bool? redraw = null)
        {
            return false;
        }

        public bool Select(BaseEntity entity, bool clearPreviousSelection = true, bool? redraw = null)
        {
            return false;
        }

        public bool Deselect(BaseEntity entity, bool? redraw = null)
        {
            return false;
        }

        public bool SelectRange(IEnumerable<BaseEntity> entities, bool clearPreviousSelection = true, bool? redraw = null)
        {
            return false;
        }

        public bool DeselectRange(IEnumerable<BaseEntity> entities, bool? redraw = null)
        {
            return false;
        }

        public void SelectInvert(bool? redraw = null)
        {
        }

        public void SelectLike(bool? redraw = null)
        {
        }

        public void SelectExact(bool? redraw = null)
        {
        }

        public void InvertSelection(BaseEntity entity, bool? redraw = null)
        {
        }

        public void InvertSelection(IEnumerable<BaseEntity> entities, bool? redraw = null)
        {
        }

        public int SelectionCount
        {
            get { return 0; }
        }

        public void Cut()
        {
        }

        public void Copy()
        {
        }

        public void Paste()
        {
        }

        public void Delete(bool allowUndo = true)
        {
        }

        public void Group()
        {
        }

        public void UnGroup()
        {
        }

        public void Edit(ToolManager manager, IViewObject editViewObj, int grip)
        {
        }

        public bool PasteAvailable()
        {
            return false;
        }
        #endregion
    }
}

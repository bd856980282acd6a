/*
 * Keeps the profile tool's screen in step with the selected blasthole. It paints and colours the
 * burden grid, sets tooltips and enabled states, recalculates the hole's profile and redraws the
 * 3D view. When the tool closes, it commits or aborts the undo transaction. ChangeSelectedHole is
 * the main path: it loads the chart and depth spinners and makes sure a profile exists, then calls
 * UpdateScreenData, RedrawScreen and UpdateEnableState in that order. Most methods share
 * SelectedHole, _Face, _Profile and the checkHoleDevData checkbox, which decides whether deviation
 * data is used. UpdateEnableState enables controls from the hole's state, and
 * LockControlsNonDesign runs after it and can only switch them off again.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraPrinting;
using Calnoza.WinForms;
using Galmevo.CommonDesign;
using Microsoft.Win32;
using Galmevo.EVLibrary;
using QuateLio;
using Galmevo.WinForms;
using Font = System.Drawing.Font;

namespace Galmevo.SPCommon
{
    /// <summary>
    /// Profile tool workbox.
    /// </summary>
    public partial class frmProfileToolWorkbox : XtraForm, IFormTranslationCheck, INotifyObserver
    {
        /// <summary>
        /// Walks the decks in list order and picks a brush for the first deck whose DeckEnd is at
        /// or below the given depth, so the decks must be ordered by increasing end depth. Example:
        /// a stemming deck ending at 3.0 and a bulk deck ending at 10.0 give a vertical firebrick
        /// hatch at depth 5. A depth past the last deck, or a loading with no decks, gets a plain
        /// background brush. The caller owns the returned brush and must dispose it.
        /// </summary>
        private Brush BrushFromLoading(HoleLoading hl, double depth)
        {
            var att = hl;
            foreach(var dash in att.Decks)
            {
                if (depth <= dash.DeckEnd)
                {
                    switch (dash.ExplosiveType())
                    {
                        // Empty decks and unknown types use the grid's own back colour, so those
                        // cells look blank.
                        case DeckExplosiveType.Empty:
                            return new SolidBrush(gridControl1.BackColor);

                        case DeckExplosiveType.AirBagDeck:
                            return new SolidBrush(Color.Gray);

                        case DeckExplosiveType.BulkStemming:
                            return new SolidBrush(Color.White);

                        // Bulk and coupled packaged decks share the vertical hatch; decoupled
                        // packaged decks and primers share the red diagonal hatch.
                        case DeckExplosiveType.Bulk:
                            return new HatchBrush(HatchStyle.Vertical, Color.Firebrick, gridControl1.BackColor);

                        case DeckExplosiveType.CoupledPackaged:
                            return new HatchBrush(HatchStyle.Vertical, Color.Firebrick, gridControl1.BackColor);

                        case DeckExplosiveType.DecoupledPackaged:
                            return new HatchBrush(HatchStyle.ForwardDiagonal, Color.Red, gridControl1.BackColor);

                        case DeckExplosiveType.PackagedPrimer:
                            return new HatchBrush(HatchStyle.ForwardDiagonal, Color.Red, gridControl1.BackColor);

                        default:
                            return new SolidBrush(gridControl1.BackColor);
                    }
                }
            }
            return new SolidBrush(gridControl1.BackColor);
        }

        /// <summary>
        /// The loading column is painted entirely from BrushFromLoading. Every other column only
        /// gets fore and back colours, so the grid still draws the cell text itself.
        /// </summary>
        private void gridView1_CustomDrawCell(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
        {
            // Without burden points there is no row data to index, so every cell is drawn with
            // default appearance.
            if (_BurdenPoints == null || _BurdenPoints.Count == 0)
            {
                return;
            }

            var hl = SelectedHole;
            // These local functions read the design limits only when called, which happens after
            // the null check on hl below.
            bool fnTestMinBurden(double l) { return l < hl.GetDesignData().MinBurden; }
            bool fnTestMaxBurden(double l) { return l > hl.GetDesignData().MaxBurden; }

            if (hl == null)
            {
                return;
            }

            var view = sender as DevExpress.XtraGrid.Views.Grid.GridView;
            if (view == null)
            {
                return;
            }
            // The row handle is converted to a data source index so that _BurdenPoints is read for
            // the right record even when the grid's visible order differs from the list.
            int rowindex = view.GetDataSourceRowIndex(e.RowHandle);
            var brec = _BurdenPoints[rowindex];
            if (e.Column == gridColumnLoading)
            {
                // The using block disposes the GDI brush. Setting e.Handled stops the grid's
                // default drawing from painting over the fill.
                using (Brush brBack = BrushFromLoading(hl.FinalLoading, brec.Dist))
                {
                    e.Graphics.FillRectangle(brBack, e.Bounds);
                    e.Handled = true;
                }
            }
            else
            {
                // definitely below burden
                if (Convert.ToDouble(e.CellValue) < 0.0)
                {
                    // Matching fore and back colours hides the negative value behind a plain
                    // yellow cell.
                    e.Appearance.ForeColor = Color.Yellow;
                    e.Appearance.BackColor = Color.Yellow;
                }
                else
                {
                    if (e.Column == gridColumnDist)
                    {
                        // highlight relevant distance in the grid

                        double l = hl.Length;
                        // The effective length is the design length minus the design subdrill, but
                        // only when both are set; otherwise the measured length is used. Example:
                        // DesignLength 12 and DesignSubDrill 1.5 give l = 10.5.
                        if (hl.DesignLength != null)
                        {
                            if (hl.DesignSubDrill != null)
                            {
                                l = hl.DesignLength.Value - hl.DesignSubDrill.Value;
                            }
                        }
                        double d = brec.Dist;
                        // A stemming depth of zero falls back to the design stemming.
                        double s = hl.StemmingDepth() == 0 ? hl.GetDesignData().Stemming : hl.StemmingDepth();
                        // Distances at or above the stemming depth, or at or beyond the effective
                        // length, are marked navy on white. Example: with s = 3 and l = 10.5,
                        // distances 2 and 11 are marked and 5 keeps the default look.
                        if (d <= s || d >= l)
                        {
                            e.Appearance.ForeColor = Color.Navy;
                            e.Appearance.BackColor = Color.White;
                        }
                    }
                    else if (e.Column == gridColumnPerp)
                    {
                        // The maximum is tested first, so only values that are not over the
                        // maximum can be flagged as under the minimum. Example: with MinBurden 3
                        // and MaxBurden 5, 5.5 is navy, 2.5 is yellow and 4 keeps the default.
                        if (fnTestMaxBurden(brec.Burden))
                        {
                            e.Appearance.ForeColor = Color.White;
                            e.Appearance.BackColor = Color.Navy;
                        }
                        else if (fnTestMinBurden(brec.Burden))
                        {
                            e.Appearance.ForeColor = Color.Maroon;
                            e.Appearance.BackColor = Color.Yellow;
                        }
                    }
                    else if (e.Column == gridColumnAbs)
                    {
                        if (fnTestMaxBurden(brec.VertMinDist))
                        {
                            e.Appearance.ForeColor = Color.White;
                            e.Appearance.BackColor = Color.Navy;
                        }
                        else if (fnTestMinBurden(brec.VertMinDist))
                        {
                            e.Appearance.ForeColor = Color.Maroon;
                            e.Appearance.BackColor = Color.Yellow;
                        }
                    }
                    else if (e.Column == gridColumn3D)
                    {
                        // Values above 9000 are hidden by setting the text colour to the cell's
                        // back colour.
                        if (brec.AbsVertMinDist > 9000.0)
                        {
                            e.Appearance.ForeColor = e.Appearance.BackColor;
                        }
                        else
                        if (fnTestMaxBurden(brec.AbsVertMinDist))
                        {
                            e.Appearance.ForeColor = Color.White;
                            e.Appearance.BackColor = Color.Navy;
                        }
                        else if (fnTestMinBurden(brec.AbsVertMinDist) && (brec.AbsVertMinDist > 0.0))
                        {
                            e.Appearance.ForeColor = Color.Maroon;
                            e.Appearance.BackColor = Color.Yellow;
                        }
                    }
                }
            }
        }




        void mnuViewResetOrientation_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Resetting the orientation reuses the view radio handler, so the view is rebuilt
            // exactly as for a view change.
            radioBlastholeView_SelectedIndexChanged(sender, e);
        }

        private void btnCalculate_Click(object sender, EventArgs e)
        {
            if (SelectedHole != null)
            {
                // Clearing ProfileIsCalced makes CalculateProfile recompute the hole's profile
                // instead of reusing the stored one.
                SelectedHole.ProfileIsCalced = false;
            }
            DoCalculate();
        }

        private void SetToolTips()
        {
            // The step sizes are formatted into the text once, in display units with one decimal.
            // A later change to the deltas or units needs another call.
            btnMoveAngleLeft.ToolTip = string.Format(Properties.StrResources.stProfileAngleDownHint, UnitsMgr.DisplayStrWithUnits(_AngleDelta, UnitType.Angle, "f1"));
            btnMoveAngleLeftLarge.ToolTip = string.Format(Properties.StrResources.stProfileAngleDownHint, UnitsMgr.DisplayStrWithUnits(_AngleDeltaLarge, UnitType.Angle, "f1"));
            btnMoveAngleRight.ToolTip = string.Format(Properties.StrResources.stProfileAngleUpHint, UnitsMgr.DisplayStrWithUnits(_AngleDelta, UnitType.Angle, "f1"));
            btnMoveAngleRightLarge.ToolTip = string.Format(Properties.StrResources.stProfileAngleUpHint, UnitsMgr.DisplayStrWithUnits(_AngleDeltaLarge, UnitType.Angle, "f1"));
            btnMoveHoleLeft.ToolTip = string.Format(Properties.StrResources.stProfileMoveLeftHint, UnitsMgr.DisplayStrWithUnits(_MoveDelta, UnitType.Length, "f1"));
            btnMoveHoleLeftLarge.ToolTip = string.Format(Properties.StrResources.stProfileMoveLeftHint, UnitsMgr.DisplayStrWithUnits(_MoveDeltaLarge, UnitType.Length, "f1"));
            btnMoveHoleRight.ToolTip = string.Format(Properties.StrResources.stProfileMoveRightHint, UnitsMgr.DisplayStrWithUnits(_MoveDelta, UnitType.Length, "f1"));
            btnMoveHoleRightLarge.ToolTip = string.Format(Properties.StrResources.stProfileMoveRightHint, UnitsMgr.DisplayStrWithUnits(_MoveDeltaLarge, UnitType.Length, "f1"));
        }

        /// <summary>
        /// Holes with actual data cannot be nudged or re-angled here; the buttons are disabled and
        /// the warning shown instead. This runs last in UpdateEnableState so it can only further
        /// disable the controls enabled there.
        /// </summary>
        private void LockControlsNonDesign()
        {
            var hl = SelectedHole;
            // d is true when adjusting is allowed. Having no selected hole counts as allowed, so
            // the warning stays hidden when nothing is selected.
            bool d = hl == null || !hl.HasActualData();
            btnMoveUp.Enabled &= d;
            btnMoveDown.Enabled &= d;
            btnMoveHoleLeft.Enabled &= d;
            btnMoveHoleLeftLarge.Enabled &= d;
            btnMoveHoleRight.Enabled &= d;
            btnMoveHoleRightLarge.Enabled &= d;
            btnMoveAngleLeft.Enabled &= d;
            btnMoveAngleLeftLarge.Enabled &= d;
            btnMoveAngleRight.Enabled &= d;
            btnMoveAngleRightLarge.Enabled &= d;
            labelNonDesignWarning.Visible = !d;

        }

        void UpdateTable()
        {
            // Screen data is refreshed before enable state, so the controls reflect the hole that
            // has just been shown.
            UpdateScreenData();
            UpdateEnableState();
        }

        void DoCalculate()
        {
            // Without both a face and a hole there is nothing to measure against, so the tab and
            // view stay unchanged.
            if ((_Face == null) || (SelectedHole == null))
            {
                return;
            }

            tabViews.SelectedTabPageIndex = 1;

            // CalculateProfile sets _Profile, which UpdateScreenData reads, so these calls must
            // stay in this order.
            this.CalculateProfile();
            this.UpdateScreenData();
            this.RedrawScreen();
        }

        private void SetAllTools()
        {
            // Each tool is bound to its menu item. Viewport changes on the GL control are
            // forwarded to the manager so the tools can react to zoom and pan.
            _ToolManager.ContextMenu = popupMenuTools;
            glControl._ViewportChanged += _ToolManager.ViewportChanged;
            
            _ToolManager.AddTool(new SelectTool(mnuSelectTool));
            _ToolManager.AddTool(MakePrintMgrTool());
            _ToolManager.AddTool(new EVZoomAllTool(mnuZoomAllTool));
            _ToolManager.AddTool(new EVPanTool(mnuZoomPan));
            _ToolManager.AddTool(new EVZoomAllTool(mnuZoomAllTool));
            _ToolManager.AddTool(new EVZoomInTool(mnuZoomInTool));
            _ToolManager.AddTool(new EVZoomOutTool(mnuZoomOutTool));
            _ToolManager.AddTool(new EVUndoZoomTool(mnuUndoZoomTool));
            _ToolManager.AddTool(new EVRotate3DTool(mnuZoom3DRotate));
            _ToolManager.AddTool(new MeasurementTool(mnuMeasure, false, false));
            _ToolManager.AddTool(new EVGridTool(mnuGrid));

            // The default tool is looked up by its menu item, so the select tool must be added
            // before this line runs.
            _ToolManager.DefaultTool = _ToolManager.ToolFromButton(mnuSelectTool);
            _ToolManager.CurrentTool = _ToolManager.DefaultTool;
        }

        private Tools.SPPrintMgrTool MakePrintMgrTool()
        {
            // The print tool is given the two render callbacks and the owning form, and takes the
            // form's caption as its title.
            var mgrRet = new Tools.SPPrintMgrTool(mnuPrint, null, PrintRenderBeta, AfterPrintRenderBeta, this)
            {
                Title = this.Text
            };
            return mgrRet;
        }

        private void Finalise()
        {
            // In translation check mode the undo transaction is left as it is and no prompt is
            // shown.
            if (_TransCheck)
            {
                return;
            }
            if (_UserCancelled)
            {
                // Only the result 1, the discard button, aborts the transaction. Any other result
                // falls through to the commit below.
                if (MessageBoxEnh.Show(this, Properties.StrResources.stProfileOnCancel, Properties.StrResources.stConfirmation, null, MessageBoxIcon.Exclamation,
                                  new MessageBoxEnhButton[] 
			                       { new MessageBoxEnhButton(Properties.StrResources.stMarkoutDiscardChanges, 1, Properties.StrResources.stMarkoutDiscardChanges, true, false),
                                     new MessageBoxEnhButton(Properties.StrResources.stMarkoutSaveChanges, 2, Properties.StrResources.stMarkoutSaveChanges, false, false) }) == 1)
                {
                    // the user cancelled and chose to discard the changes
                    BlastContext.Context.UndoManager.AbortTransaction();
                    // After aborting, everything is invalidated so the views redraw from the
                    // restored data.
                    BlastContext.Context.Invalidate(SPInvalidationSet.INVLD_ALL);
                    BlastContext.Context.RefreshViews(false);
                    return;
                }
            }
            // The normal path and the save choice both commit, refresh the views and flag the
            // blast as modified.
            BlastContext.Context.UndoManager.CommitTransaction();
            BlastContext.Context.RefreshViews(false);
            BlastContext.Context.SetModified();
        }

        private void PopulateHoleList()
        {
            // The list is rebuilt in the blast's hole order. Holes without an ID get the "no ID"
            // caption but still carry the hole object.
            comboHoleIDs.Properties.Items.Clear();
            List<SPHole> holes = _Blast.GetOrderedHoleList();
            foreach (SPHole h in holes)
            {
                comboHoleIDs.Properties.Items.Add(new ListItemHelper<SPHole>(string.IsNullOrEmpty(h.HoleID) ? Properties.StrResources.stNoID : h.HoleID, h));
            }

            // The first entry is selected only when the blast has at least one hole.
            if (comboHoleIDs.Properties.Items.Count > 0)
            {
                comboHoleIDs.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Returns false for a null hole, or when the user declines to move to a hole in another
        /// row. Otherwise it records the hole's row in _RowID and returns true.
        /// </summary>
        private bool TestRowChange(SPHole hole)
        {
            if (hole == null)
            {
                return false;
            }
            if (hole.Row != null)
            {
                // An empty _RowID means no row has been chosen yet, so the first hole with a row
                // is accepted without a prompt.
                if (_RowID != "" && string.Compare(_RowID, hole.RowID) != 0)
                {
                    if (XtraMessageBox.Show(this, Properties.StrResources.stProfileChangeRows, Properties.StrResources.stConfirmation, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    {
                        return false;
                    }
                }
                _RowID = hole.RowID;
            }
            else
            {
                // A hole with no row clears _RowID, so the next hole that has a row is accepted
                // without a prompt.
                _RowID = "";
            }
            return true;
        }

        private void UpdateEnableState()
        {
            var hl = SelectedHole;
            // Main adjustments need a hole that has no deviation data and an unlocked collar.
            SetMainAdjustmentsEnabled(hl != null && !hl.HasBoretrakData() && !hl.CollarLocked);
            spinSliceDir.Enabled = hl != null && radioAdjustments.SelectedIndex == 2;
            btnSetSliceDir.Enabled = hl != null && radioAdjustments.SelectedIndex == 2; 
            // Slicing from the face needs deviation data and an available face surface.
            btnSliceFromFace.Enabled = hl != null && hl.HasBoretrakData() && _Blast.SurfaceMgr.FaceSurfaceAvailable;

            // Up and down moves only require an unlocked collar; deviation data does not block
            // them here.
            btnMoveUp.Enabled = hl != null && !hl.CollarLocked;
            btnMoveDown.Enabled = hl != null && !hl.CollarLocked;
            labelMoveDelta.Visible = (hl != null);
            // Indices 0 and 1 show the move step as a length, and 2 and 3 show the bearing step as
            // an angle. Any other index leaves the label text unchanged.
            switch(radioAdjustments.SelectedIndex)
            {
                case 0:
                    labelMoveDelta.Text = UnitsMgr.DisplayStr(_MoveDelta, UnitType.Length, "f1");
                    break;
                case 1:
                    labelMoveDelta.Text = UnitsMgr.DisplayStr(_MoveDelta, UnitType.Length, "f1");
                    break;
                case 2:
                    labelMoveDelta.Text = UnitsMgr.DisplayStr(_BearingDelta, UnitType.Angle, "f1");
                    break;
                case 3:
                    labelMoveDelta.Text = UnitsMgr.DisplayStr(_BearingDelta, UnitType.Angle, "f1");
                    break;
            }
            btnMoveHoleLeft.Enabled = hl != null && !hl.HasBoretrakData() && !hl.CollarLocked;
            btnMoveHoleRight.Enabled = hl != null && !hl.HasBoretrakData() && !hl.CollarLocked;
            btnMoveAngleLeft.Enabled = hl != null && !hl.HasBoretrakData() && !hl.CollarLocked;
            btnMoveAngleRight.Enabled = hl != null && !hl.HasBoretrakData() && !hl.CollarLocked;
            btnMoveHoleLeftLarge.Enabled = hl != null && !hl.HasBoretrakData() && !hl.CollarLocked;
            btnMoveHoleRightLarge.Enabled = hl != null && !hl.HasBoretrakData() && !hl.CollarLocked;
            btnMoveAngleLeftLarge.Enabled = hl != null && !hl.HasBoretrakData() && !hl.CollarLocked;
            btnMoveAngleRightLarge.Enabled = hl != null && !hl.HasBoretrakData() && !hl.CollarLocked;
            checkHoleDevData.Enabled = hl != null && hl.HasBoretrakData();
            btnEditLoading.Enabled = hl != null;

            // The grid menu button mirrors whether the GL control is currently showing its grid.
            mnuGrid.Down = glControl.ShowGrid;
            // This must run last so its &= can clear controls enabled above.
            LockControlsNonDesign();
        }

        private void ChangeSelectedHole()
        {
            var hl = SelectedHole;
            // The loading chart is bound to the new hole, which may be null, and redrawn right
            // away.
            loadingChart1.Loading = hl;
            loadingChart1.Refresh();
            checkHoleDevData.Enabled = hl != null && hl.HasBoretrakData();
            labelHoleTypeWarning.Visible = (hl != null) && (hl.HoleType != 0);

            if (hl != null)
            {
                // Each depth spinner's maximum is set before its value, so the stemming depth is
                // checked against this hole's length rather than the previous hole's.
                spinAtDepth.Properties.MaxValue = Convert.ToDecimal(hl.Length);
                spinAtDepth.Value = Convert.ToDecimal(hl.StemmingDepth());
                spinAtDepth2.Properties.MaxValue = Convert.ToDecimal(hl.Length);
                spinAtDepth2.Value = Convert.ToDecimal(hl.StemmingDepth());
                spinAtDepth3.Properties.MaxValue = Convert.ToDecimal(hl.Length);
                spinAtDepth3.Value = Convert.ToDecimal(hl.StemmingDepth());

                SetViewport();
                // With no base or vertical profile the profile is calculated. A stored profile
                // missing its triangulation is rebuilt, but only when it is not already marked
                // calculated.
                if ((hl.BaseProfile == null) || (hl.BaseProfile.VertProfile == null))
                {
                    // could be a fresh blasthole?
                    this.CalculateProfile();
                }
                else
                {
                    if ((hl.BaseProfile.Delaunay == null) && !hl.ProfileIsCalced)
                    {
                        hl.RebuildProfile();
                    }
                }
                // If the chosen profile still has no editable vertical points, the profile is
                // calculated again and the calculation tab is shown.
                SetProfile(checkHoleDevData.Checked && checkHoleDevData.Enabled);
                if ((_Profile == null) || (_Profile.EditVertProfileCount == 0))
                {
                    // always calc because the hole might not be in the profile at all (and so would be blank)
                    tabViews.SelectedTabPageIndex = 1;
                    this.CalculateProfile();
                }
            }
            this.UpdateScreenData();
            this.RedrawScreen();
            this.UpdateEnableState();
            // The blast selection is made to match the tool: other holes are deselected and this
            // one is selected, and the views are refreshed only when the selection changes.
            if (hl != null && !hl.Selected)
            {
                _Blast.SelectNone();
                hl.Selected = true;
                _Blast.RefreshViews(false);
            }
        }

        private string CaptionOrNA(string caption, bool condition)
        {
            // Returns the caption when the condition holds, otherwise the "not available" text.
            return condition ? caption : Properties.StrResources.stNotAvailable;
        }

        /// <summary>
        /// Draws a red warning in the centre of the GL view for any non-zero hole type, matching
        /// labelHoleTypeWarning set in ChangeSelectedHole.
        /// </summary>
        private void AfterRender_HoleTypeWarning(EVOpenGLControl glControl)
        {
            if (SelectedHole != null)
            {
                if (SelectedHole.HoleType != 0)
                {
                    glControl.DrawStringCentred(Properties.StrResources.stProfileToolHoleTypeWarning, new Point(glControl.Width / 2, glControl.Height / 2), Color.Red);
                }
            }
        }

        private void UpdateScreenData()
        {
            SPHole hl = SelectedHole;
            // With no hole selected, the labels keep their previous text.
            if (hl == null)
            {
                return;
            }
            // Average hole data uses deviation data only when the checkbox is both checked and
            // enabled.
            hl.CalculateAverageHoleData(checkHoleDevData.Checked && checkHoleDevData.Enabled);
            this.SetDataPointers();

            SPProfileRecord Profile = null;

            // Statistics come from the edited burden array when it has entries, otherwise from the
            // plain vertical burden statistics. With no profile at all, Profile stays null.
            if (_Profile != null)
            {
                if (_Profile.EditVertBurdenArray.Count > 0)
                {
                    Profile = _Profile.EditVertBurdenStat;
                }
                else
                {
                    Profile = _Profile.VertBurdenStat;
                }
            }

            // The burden grid is shown only when edited burden entries exist.
            gridControl1.Visible = (_Profile != null) && (_Profile.EditVertBurdenArray.Count > 0);

            labelEasting.Text = UIEditControlsMgr.DecimalFormatStr("COORD", hl.Coords.X, UnitType.Length);
            labelNorthing.Text = UIEditControlsMgr.DecimalFormatStr("COORD", hl.Coords.Y, UnitType.Length);
            labelElevation.Text = UIEditControlsMgr.DecimalFormatStr("COORD", hl.Coords.Z, UnitType.Length);
            labelDesignBurden.Text = UIEditControlsMgr.DecimalFormatStr("MEASURE", hl.GetDesignData().Burden, UnitType.Length);
            labelMinTolBurden.Text = UIEditControlsMgr.DecimalFormatStr("MEASURE", hl.GetDesignData().MinBurden, UnitType.Length);
            labelMaxTolBurden.Text = UIEditControlsMgr.DecimalFormatStr("MEASURE", hl.GetDesignData().MaxBurden, UnitType.Length);
            labelDrillDepth.Text = UIEditControlsMgr.DecimalFormatStr("HOLE_LENGTH", hl.Length, UnitType.Length);
            labelBenchHeight.Text = hl.DesignBenchHeight != null ? UIEditControlsMgr.DecimalFormatStr("HOLE_LENGTH", hl.DesignBenchHeight.Value, UnitType.Length) : "";
            spinSliceDir.EditValue = UnitsMgr.Convert(hl.SliceDir, UnitType.Angle);
            labelSliceDirection.Text = UIEditControlsMgr.DecimalFormatStr("BEARING", hl.SliceDir, UnitType.Bearing);

            // Without vertical profile points the burden, depth and area labels show "not
            // available" instead of reading Profile.
            if (_Profile == null || _Profile.VertProfileCount == 0)
            {
                labelMinBurden.Text = Properties.StrResources.stNotAvailable;
                labelMinBurden.Text = Properties.StrResources.stNotAvailable;
                labelMinDepth.Text = Properties.StrResources.stNotAvailable;
                labelMaxBurden.Text = Properties.StrResources.stNotAvailable;
                labelMaxDepth.Text = Properties.StrResources.stNotAvailable;
                labelArea.Text = Properties.StrResources.stNotAvailable;
            }
            else
            {
                labelMinBurden.Text = UIEditControlsMgr.DecimalFormatStr("MEASURE", Profile.MinPBurden, UnitType.Length);
                labelMinDepth.Text = UIEditControlsMgr.DecimalFormatStr("HOLE_LENGTH", Profile.MinPBDepth, UnitType.Length);
                labelMaxBurden.Text = UIEditControlsMgr.DecimalFormatStr("MEASURE", Profile.MaxPBurden, UnitType.Length);
                labelMaxDepth.Text = UIEditControlsMgr.DecimalFormatStr("HOLE_LENGTH", Profile.MaxPBDepth, UnitType.Length);
                labelArea.Text = UIEditControlsMgr.DecimalFormatStr("HOLE_AREA", Profile.Area, UnitType.Area);
            }

            double ToMarkDist;
            double ToMarkSide;
            // Returns the hole's markout offsets along the row and to the side of it.
            hl.GetMarkoutOffsets(out ToMarkDist, out ToMarkSide);
            labelDistanceAlongRow.Text = UIEditControlsMgr.DecimalFormatStr("MEASURE", ToMarkDist, UnitType.Length);
            labelRowOffset.Text = UIEditControlsMgr.DecimalFormatStr("COORD", ToMarkSide, UnitType.Length);

            // The measured angle is shown only when deviation data exists and is in use. Otherwise
            // the design angle is shown, or an empty label if there is none.
            if (hl.HasBoretrakData() && checkHoleDevData.Checked && checkHoleDevData.Enabled)
            {
                this.labelDrillAngle.Text = UIEditControlsMgr.DecimalFormatStr("HOLE_ANGLE", hl.Angle, UnitType.Angle);
            }
            else
            {
                this.labelDrillAngle.Text = hl.DesignAngle != null ? UIEditControlsMgr.DecimalFormatStr("HOLE_ANGLE", hl.DesignAngle.Value, UnitType.Angle) : "";
            }

            if (Profile == null)
            {
                labelAverageBurden.Text = Properties.StrResources.stNotAvailable;
            }
            else
            {
                labelAverageBurden.Text = UIEditControlsMgr.DecimalFormatStr("MEASURE", Profile.AvgBurden, UnitType.Length);
            }

            // Refreshing the data source redraws the grid, so gridView1_CustomDrawCell runs again
            // with the current limits.
            gridControl1.RefreshDataSource();
        }

        private void CalculateProfile()
        {
            if ((SelectedHole == null)||(_Face == null))
            {
                return;
            }
            // The profile is recomputed only when it is not already calculated. Deviation data is
            // used only if the checkbox is checked, the checkbox is enabled and the hole has that
            // data.
            if (!SelectedHole.ProfileIsCalced)
            {
                SelectedHole.CalculateProfile(_Face, checkHoleDevData.Checked && checkHoleDevData.Enabled && SelectedHole.HasBoretrakData(), true);
            }
            // SetProfile runs even without recalculation, so _Profile follows the current checkbox
            // state.
            SetProfile(checkHoleDevData.Checked && checkHoleDevData.Enabled); 
        }

        private void RedrawScreen()
        {
            this.PrepareScreenObjects();
            // Layers are invalidated after the screen objects are prepared, so the refresh draws
            // the new objects.
            _DataOwner.LayerManager.Invalidate(SPInvalidationSet.INVLD_LAYERS);
            _DataOwner.RefreshViews(false);
        }
    }
}

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.XtraEditors;

using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using QuateLio;

namespace Galmevo.SPCommon
{
    /// <summary>
    /// The handlers the workbox designer wires that act on the selected hole: the step down, the
    /// slice direction, the depth spinners, loading, delete and print buttons, and the refresh timer
    /// that redraws the main views once the user stops adjusting.
    /// </summary>
    public partial class frmProfileToolWorkbox
    {
        /// <summary>(Re)starts the refresh timer; the main views are redrawn when it ticks.</summary>
        private void StartTimer()
        {
            timer1.Stop();
            timer1.Start();
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            timer1.Stop();
            if (BlastContext.Context != null)
                BlastContext.Context.RefreshViews(false);
        }

        private void btnMoveDown_Click(object sender, EventArgs e)
        {
            SPHole selected = SelectedHole;
            if (selected == null)
                return;
            StartTimer();
            BlastContext.Context.UndoManager.MarkForEditUndo(selected);
            switch (radioAdjustments.SelectedIndex)
            {
                case 0:
                    selected.ModifyCollarElevation(-_MoveDelta);
                    break;
                case 1:
                    selected.ModifyDepth(-_MoveDelta);
                    break;
                case 2:
                    selected.ModifySliceDir(-_BearingDelta);
                    SetViewport();
                    break;
                case 3:
                    selected.ModifyBearing(-_BearingDelta);
                    break;
            }
            if (checkAuto.Checked)
                DoCalculate();
            UpdateScreenData();
            RedrawScreen();
        }

        private void radioAdjustments_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_Loading)
                return;
            UpdateEnableState();
        }

        private void spinAtDepth_EditValueChanged(object sender, EventArgs e)
        {
            if (_Loading)
                return;
            RedrawScreen();
        }

        /// <summary>Sets the slice direction of the selected hole to the value typed in the spinner.</summary>
        private void btnSetSliceDir_Click(object sender, EventArgs e)
        {
            SPHole selected = SelectedHole;
            if (selected == null)
                return;
            StartTimer();
            BlastContext.Context.UndoManager.MarkForEditUndo(selected);
            selected.SliceDir = UnitsMgr.ConvertExternal(Convert.ToDouble(spinSliceDir.EditValue), UnitType.Angle);
            SetViewport();
            if (checkAuto.Checked)
                DoCalculate();
            UpdateScreenData();
            RedrawScreen();
        }

        /// <summary>
        /// Points the slice direction of the selected hole at the nearest face vertex (in plan), so
        /// the profile is cut towards the face.
        /// </summary>
        private void btnSliceFromFace_Click(object sender, EventArgs e)
        {
            SPHole selected = SelectedHole;
            if (selected == null || _Face == null)
                return;
            double search = Math.Max(selected.GetDesignData().MaxBurden, selected.Burden) * PROFILE_FLAG_MULTIPLIER;
            _Face.DistanceFromLineToVertex(selected.Coords, selected.ToePt, search, out List<DistanceLineToVertexResultVal> results);
            DistanceLineToVertexResultVal nearest = null;
            if (results != null)
                foreach (DistanceLineToVertexResultVal res in results)
                    if (res.InsideSeg && (nearest == null || res.PerpDist < nearest.PerpDist))
                        nearest = res;
            if (nearest == null)
                return;
            T3DVector facePt = _Face.GetWorldPoint(nearest.VertexIndex);
            StartTimer();
            BlastContext.Context.UndoManager.MarkForEditUndo(selected);
            // bearing clockwise from north (+Y) towards the face point
            selected.SliceDir = Math.PI / 2 - Math.Atan2(facePt.Y - selected.Coords.Y, facePt.X - selected.Coords.X);
            SetViewport();
            selected.ProfileIsCalced = false;
            DoCalculate();
            UpdateScreenData();
            RedrawScreen();
        }

        /// <summary>Edits the loading of the selected hole with the blast's loading dialog.</summary>
        private void btnEditLoading_Click(object sender, EventArgs e)
        {
            SPHole selected = SelectedHole;
            if (selected == null)
                return;
            _Blast.SelectNone();
            selected.Selected = true;
            _Blast.EditLoading(false);
            loadingChart1.Loading = selected;
            loadingChart1.Refresh();
            UpdateScreenData();
            RedrawScreen();
            StartTimer();
        }

        /// <summary>Deletes the selected hole from the blast and moves on to the next one in the list.</summary>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            SPHole selected = SelectedHole;
            if (selected == null)
                return;
            if (XtraMessageBox.Show(this, Properties.StrResources.stDeleteHoles + " " + selected.HoleID + "?", Properties.StrResources.stConfirmation,
                    MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
                return;
            int index = comboHoleIDs.SelectedIndex;
            _Blast.SelectNone();
            selected.Selected = true;
            _Blast.Delete(true);
            _Blast.Invalidate(SPInvalidationSet.INVLD_ADDDELETE);
            _Loading = true;
            PopulateHoleList();
            _Loading = false;
            _LastSelected = Math.Min(index, comboHoleIDs.Properties.Items.Count - 1);
            comboHoleIDs.SelectedIndex = _LastSelected;
            StartTimer();
        }

        private void btnPrint_Click(object sender, EventArgs e)
        {
            _ToolManager.ToolFromButton(mnuPrint)?.OnClick();
        }

        /// <summary>Hints the loading column of the burden grid with the deck at that row's depth.</summary>
        private void toolTipController1_GetActiveObjectInfo(object sender, DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            SPHole selected = SelectedHole;
            if (e.SelectedControl != gridControl1 || selected == null)
                return;
            var hit = gridView1.CalcHitInfo(e.ControlMousePosition);
            if (!hit.InRowCell || hit.Column != gridColumnLoading)
                return;
            if (gridView1.GetRow(hit.RowHandle) is BurdenValRec rec)
            {
                e.Info = new DevExpress.Utils.ToolTipControlInfo(rec, ExplosiveNameFromLoading(selected.Loading, rec.Dist), "", true,
                    DevExpress.Utils.ToolTipIconType.None);
            }
        }

        /// <summary>Prints the workbox entities (hole, profiles, markers) onto the page.</summary>
        public void PrintRenderBeta(Graphics gr, Rectangle marginBounds, IScalePrintViewport viewport, IEntityOwner entityOwner, float pixelPerM)
        {
            foreach (BaseEntity item in entityOwner.Entities())
                item.PrintRender(gr, marginBounds, viewport, pixelPerM);
        }

        public void AfterPrintRenderBeta(Graphics gr, RectangleF rect, IScalePrintViewport viewport, float textSize, int logoHeight, bool screenPrint, int startY)
        {
            // The grid is printed only when it is showing on screen.
            if (glControl.ShowGrid)
                glControl.GridObject.PrintPlanar(gr, rect, glControl, glControl);
        }
    }
}

/*
 * Provides design tools for a blast editor. A tool manager starts each tool through OnClick, ends
 * it through Closing and resets it through ClearProject, and passes it mouse, render and selection
 * events in between. Several tools open a modeless workbox owned by the main form and keep it in a
 * field so that render and selection events can be forwarded to it. ClearProject drops that
 * reference, so the next activation builds a workbox for the new project. The grade peg and hole
 * labelling tools act on mouse input directly and wrap their peg and hole edits in undo
 * transactions, with hole labelling driven by a small state machine spread across MouseDown,
 * MouseMove and MouseUp.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using DevExpress.XtraBars;
using GemBox.Spreadsheet;
using QuateLio;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using Calnoza.WinForms;

namespace Galmevo.SPCommon
{
    /// <summary>
    /// Keeps one fill polygon workbox across activations, and hides it rather than closing it, so
    /// its settings survive until ClearProject.
    /// </summary>
    public class SPFillPolygonTool : SelectTool
    {
        /// <summary>
        /// Created on the first OnClick and set back to null by ClearProject.
        /// </summary>
        private Galmevo.SPCommon.Forms.frmFillPolygonWorkbox _Workbox;

        public SPFillPolygonTool()
        {
            this._ToolType = ToolMode.Design;
            this._ToolName = Properties.StrResources.stFillPolygonTool;
            this._ToolHint = Properties.StrResources.stFillPolygonToolHint;
        }

        public SPFillPolygonTool(BarButtonItem button)
            : base(button)
        {
            this._ToolType = ToolMode.Design;
            this._ToolName = Properties.StrResources.stFillPolygonTool;
            this._ToolHint = Properties.StrResources.stFillPolygonToolHint;
        }

        public override void OnClick()
        {
            // The first activation builds the workbox and binds it to the current entity owner and
            // to this tool. Later activations reuse it and only refresh it.
            if (_Workbox == null)
            {
                _Workbox = new Galmevo.SPCommon.Forms.frmFillPolygonWorkbox();
                _Workbox.Owner = AppUtils.MainForm;
                _Workbox.DataOwner = _Manager.EntityOwner;
                _Workbox.Tool = this;
            }
            else
            {
                // On reactivation the existing workbox is refreshed by these three calls, in this
                // order, before it is shown again. A newly built workbox skips them.
                _Workbox.CheckExistingSettings();
                _Workbox.CheckStartingSelection();
                _Workbox.CalculateHolePositions();
            }
            _Workbox.Show();
        }

        /// <summary>
        /// Only hides the workbox, so the same instance and its state are still there for the next
        /// OnClick.
        /// </summary>
        public override void Closing()
        {
            if (_Workbox != null)
                _Workbox.Hide();
        }

        /// <summary>
        /// Dropping the reference makes the next OnClick build a workbox bound to the new project's
        /// entity owner instead of the old one.
        /// </summary>
        public override void ClearProject()
        {
            //If you have clean up any tool data on clear project such as panel locations, reset it here.
            _Workbox = null;
        }

        /// <summary>
        /// Forwards the render pass to the workbox. It dereferences _Workbox, so it expects OnClick
        /// to have run since the last ClearProject.
        /// </summary>
        public override void AfterRender(EVOpenGLControl glcontrol) {
            _Workbox.AfterRender();
        }

        /// <summary>
        /// Passes selection changes on to the workbox, with the same expectation that OnClick has
        /// already created it.
        /// </summary>
        protected override void SelectionChanged() {
            _Workbox.UpdateSelection();
        }

    }

    /// <summary>
    /// Opens the flyrock calculator from a multi-select tool. Unlike the fill polygon tool, it
    /// closes and discards its form on Closing.
    /// </summary>
    public class SPFlyrockCalculatorTool : EVBaseSelectTool
    {
        Galmevo.SPCommon.Forms.frmFlyrockCalculator _Workbox;

        public SPFlyrockCalculatorTool()
            : base()
        {
            this._ToolType = ToolMode.Design;
            this._ToolName = Properties.StrResources.stFlyrockCalculatorTool;
            this._ToolHint = Properties.StrResources.stFlyrockCalculatorToolHint;
            this._AllowMultipleSelect = true;
        }

        public SPFlyrockCalculatorTool(BarButtonItem button)
            : base(button)
        {
            this._ToolType = ToolMode.Design;
            this._ToolName = Properties.StrResources.stFlyrockCalculatorTool;
            this._ToolHint = Properties.StrResources.stFlyrockCalculatorToolHint;
            this._AllowMultipleSelect = true;
        }

        public override void OnClick()
        {
            // Before the calculator opens, two layers looked up by ID are made visible. A layer
            // that is missing, or that is not a BaseLayer, is skipped.
            BaseLayer expectedCountLayer = Manager.EntityOwner.LayerManager.LayerByID(39) as BaseLayer;
            if (expectedCountLayer != null)
            {
                expectedCountLayer.Visible = true;
            }

            BaseLayer averageHoleEnergyLayer = Manager.EntityOwner.LayerManager.LayerByID(1008) as BaseLayer;
            if (averageHoleEnergyLayer != null)
            {
                averageHoleEnergyLayer.Visible = true;
            }

            // The warning box is modal, so the calculator is created and shown only after the user
            // dismisses it, and this happens on every activation.
            DevExpress.XtraEditors.XtraMessageBox.Show(Properties.StrResources.stFlyrockDisclaimer, Properties.StrResources.stWarning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            // Reuses a form that is still held; otherwise it builds one bound to the blast, this
            // tool and the OpenGL edit view. The as casts give null when the owner is not an
            // SPBlast or the view is not an EVOpenGLControl.
            _Workbox = (_Workbox == null) ? new Galmevo.SPCommon.Forms.frmFlyrockCalculator(Manager.EntityOwner as SPBlast, this, _Manager.EditView as Galmevo.EVLibrary.EVOpenGLControl) : _Workbox;
            _Workbox.Owner = AppUtils.MainForm;
            _Workbox.Show();
        }

        /// <summary>
        /// Closes the form and clears the field, so the next OnClick always creates a fresh
        /// calculator.
        /// </summary>
        public override void Closing()
        {
            if (_Workbox != null)
            {
                _Workbox.Close();
                _Workbox = null;
            }
            base.Closing();
        }

        public override void ClearProject()
        {
            // If you have clean up any tool data on clear project such as panel locations, reset it here.
            _Workbox = null;
        }
    }

    /// <summary>
    /// Activating this tool only raises a callback supplied by whoever created it. Without a
    /// callback, OnClick does nothing.
    /// </summary>
    public class SPFrontRowTool : BaseTool
    {
        DevExpress.XtraBars.ItemClickEventHandler _Callback;

        public SPFrontRowTool()
            : base()
        {
            this._ToolType = ToolMode.Design;
            this._ToolName = Properties.StrResources.stFrontRowViewTool;
            this._ToolHint = Properties.StrResources.stFrontRowViewToolHint;
        }

        public SPFrontRowTool(BarButtonItem button)
            : base(button)
        {
            this._ToolType = ToolMode.Design;
            this._ToolName = Properties.StrResources.stFrontRowViewTool;
            this._ToolHint = Properties.StrResources.stFrontRowViewToolHint;
        }

        public SPFrontRowTool(BarButtonItem button, DevExpress.XtraBars.ItemClickEventHandler callback)
            : base(button)
        {
            this._ToolType = ToolMode.Design;
            this._ToolName = Properties.StrResources.stFrontRowViewTool;
            this._ToolHint = Properties.StrResources.stFrontRowViewToolHint;
            this._Callback = callback;
        }

        /// <summary>
        /// Clears the popup and adds nothing, so this tool's right-click menu is empty.
        /// </summary>
        public override void PopulatePopupMenu(DevExpress.XtraBars.PopupMenu popup)
        {
            popup.ClearLinks();
        }

        public override void OnClick()
        {
            if (_Callback != null)
            {
                // Raises the callback as if the toolbar button had been clicked, building the
                // click arguments from the button's first link. That link must exist whenever a
                // callback is set.
                _Callback(this._Button, new DevExpress.XtraBars.ItemClickEventArgs(_Button, _Button.Links[0]));
            }
        }
    }

    /// <summary>
    /// Gamma profile dialog tool that allows multiple selection and shows an arrow cursor. It does
    /// not set a tool type in its constructors.
    /// </summary>
    public class SPGammaProfileTool : EVBaseSelectTool
    {
        Galmevo.SPCommon.Forms.frmGammaLogDlg _WorkBox = null;

        public SPGammaProfileTool()
            : base()
        {
            this._ToolName = Properties.StrResources.stGammaProfileTool;
            this._ToolHint = Properties.StrResources.stGammaProfileToolHint;
            this._AllowMultipleSelect = true;
        }

        public SPGammaProfileTool(BarButtonItem button)
            : base(button)
        {
            this._ToolName = Properties.StrResources.stGammaProfileTool;
            this._ToolHint = Properties.StrResources.stGammaProfileToolHint;
            this._AllowMultipleSelect = true;
        }

        public override Cursor Cursor
        {
            get
            {
                return Cursors.Arrow;
            }
        }

        public override void OnClick()
        {
            // A new dialog is created on every activation, replacing any earlier reference, and is
            // bound to the blast and to this tool.
            _WorkBox = new Galmevo.SPCommon.Forms.frmGammaLogDlg(Manager.EntityOwner as SPBlast, this);
            _WorkBox.Owner = AppUtils.MainForm;
            _WorkBox.Show();
        }

        /// <summary>
        /// Results are saved only when AutoClose is false. The dialog is then closed, and base
        /// closing runs last.
        /// </summary>
        public override void Closing()
        {
            if (_WorkBox != null)
            {
                if (_WorkBox.AutoClose == false)
                {
                    //not if double clicked:
                    _WorkBox.SaveResults();
                }
                _WorkBox.Close();
            }
            base.Closing();
        }

        public override void ClearProject()
        {
            // If you have clean up any tool data on clear project such as panel locations, reset it here.
            _WorkBox = null;
        }

        public override void OnSingleObjectSelect(BaseEntity entity)
        {
            base.OnSingleObjectSelect(entity);
            // After base selection handling, the selected entity is handed to the dialog as its
            // hole. An entity that is not an SPHole arrives as null.
            _WorkBox.SelectedHole = entity as SPHole;
        }
    }

    /// <summary>
    /// Places grade pegs where the user left-clicks, using the ID, bearing and percent gathered by
    /// a dialog when the tool is activated.
    /// </summary>
    public class GradePegTool : BaseTool
    {
        /// <summary>
        /// Created once per tool instance and passed by ref to the dialog. The dialog may replace
        /// the instance, and the values entered persist here between activations and for every peg
        /// placed afterwards.
        /// </summary>
        SPGradePegDesignData _GradePegData = new SPGradePegDesignData();

        public GradePegTool()
            : base()
        {
            this._ToolType = ToolMode.Design;
            this._ToolName = Properties.StrResources.stGradePegTool;
            this._ToolHint = Properties.StrResources.stGradePegToolHint;
        }

        public GradePegTool(BarButtonItem button)
            : base(button)
        {
            this._ToolType = ToolMode.Design;
            this._ToolName = Properties.StrResources.stGradePegTool;
            this._ToolHint = Properties.StrResources.stGradePegToolHint;
        }

        public override Cursor Cursor
        {
            get
            {
                // Each read of the property builds a new cursor from the embedded resource bytes.
                System.IO.Stream resStream = new System.IO.MemoryStream(Properties.Resources.GradePegTool);
                return new Cursor(resStream);
            }
        }

        /// <summary>
        /// Rebuilds the right-click menu on every call, with a close-tool entry, a coordinates
        /// check item, two view entries added through SafeAddPopupItem and a final close-menu
        /// entry.
        /// </summary>
        public override void PopulatePopupMenu(DevExpress.XtraBars.PopupMenu popup)
        {
            popup.ClearLinks();

            DevExpress.XtraBars.BarItem menuItem = new DevExpress.XtraBars.BarButtonItem(_Manager._BarManager, Properties.StrResources.stCloseTool);
            menuItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuClose_Click);
            popup.AddItem(menuItem);

            // The check item is recreated with each rebuild. BeforePopup then sets its tick from
            // the manager's ShowCoordinates just before the menu appears.
            _mnuCoords = new DevExpress.XtraBars.BarCheckItem(_Manager._BarManager, false);
            _mnuCoords.Caption = Properties.StrResources.stCoordsBox;
            _mnuCoords.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuCoords_Click);
            popup.AddItem(_mnuCoords);
            SafeAddPopupItem(popup, "mnuViewSetBlastOrientation");
            SafeAddPopupItem(popup, "mnuViewResetOrientation", "mnuViewBlastView");

            menuItem = new DevExpress.XtraBars.BarButtonItem(_Manager._BarManager, Properties.StrResources.stCloseMenu);
            popup.AddItem(menuItem);
        }

        public override void BeforePopup(DevExpress.XtraBars.PopupMenu menu)
        {
            _mnuCoords.Checked = _Manager.ShowCoordinates;
        }

        /// <summary>
        /// Only the left button places a peg. Other buttons do nothing here.
        /// </summary>
        public override void MouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                T3DVector pt = new T3DVector();
                // The click is converted to world coordinates, then passed with the screen
                // location to SnapToTarget before MarkPoint creates the peg at the resulting
                // point.
                _Manager.EditView.ScreenToWorld(e.Location.X, e.Location.Y, pt);
                SnapToTarget(e.Location, pt);
                MarkPoint(pt);
            }
        }

        /// <summary>
        /// Snapping is skipped while the manager, its edit view or its entity owner is missing.
        /// </summary>
        public override void MouseStill(MouseEventArgs e)
        {
            if (_Manager == null ||
                _Manager.EditView == null ||
                _Manager.EntityOwner == null)
                return;
            base.MouseStill(e);
            SnapToTarget(e.Location);
        }

        /// <summary>
        /// These empty overrides do not call the base, so pegs are placed only through MouseDown.
        /// </summary>
        public override void MouseMove(MouseEventArgs e)
        {
        }

        public override void MouseUp(MouseEventArgs e)
        {
        }

        public override void MouseClick(MouseEventArgs e)
        {
        }

        public override void OnClick()
        {
            // The elevation comes from the first BasePoint in the order Selected() yields them.
            // With no selected point, the previous elevation is kept; it starts at 0.
            foreach (BaseEntity ent in _Manager.EntityOwner.Selected())
            {
                if (ent is BasePoint)
                {
                    _GradePegData._Elevation = (ent as BasePoint).Coords.Z;
                    break;
                }
            }

            //Ask the user for additional details about the clicked point (ID, Grade)
            if (Forms.frmAddGradePegClassDlg.Execute(AppUtils.MainForm, ref _GradePegData) == false)
            {
                // A cancelled dialog asks the manager to close the tool. The statements below
                // still run afterwards.
                _Manager.CloseTool(this);
            }

            // The mouse reference point is set to the world position of the view's top-left pixel,
            // with its Z replaced by the chosen elevation.
            T3DVector loc = new T3DVector();
            _Manager.EditView.ScreenToWorld(0, 0, loc);
            loc.Z = _GradePegData._Elevation;
            _Manager.SetMouseRefPoint(loc, false);
        }

        public override void MarkPoint(T3DVector coords)
        {
            //Create a grade peg at the clicked location
            _Manager.EntityOwner.UndoManager.BeginTransaction(Properties.StrResources.stAddGradePeg);
            // The peg goes on the owner's layer with ID 19. That layer is made visible below so
            // the new peg shows.
            SPGradePegClass bit = new SPGradePegClass(coords, _Manager.EntityOwner.LayerManager.LayerByID(19));
            // An empty ID falls back to a label built from the peg's Z, formatted by UnitsMgr as a
            // length with one decimal place (format f1).
            if (_GradePegData._ID == "")
            {
                bit.ID = String.Format(Properties.StrResources.stElevationShort,
                    UnitsMgr.DisplayStrWithUnits(coords.Z, UnitType.Length, "f1"));
            }
            else
            {
                bit.ID = _GradePegData._ID;
            }
            bit.Percent = _GradePegData._Percent;
            bit.Bearing = _GradePegData._Bearing;
            bit.Layer.Visible = true;

            _Manager.EntityOwner.AddEntity(bit, false);
            // The peg is added and then marked for add-undo, both inside the transaction, so a
            // single undo removes it.
            _Manager.EntityOwner.UndoManager.MarkForAddUndo(bit);
            _Manager.EntityOwner.UndoManager.CommitTransaction();
            // Moves the edit view's reference point onto the new peg before the views are
            // refreshed.
            _Manager.EditView.SetMouseRefPoint(coords);
            _Manager.EntityOwner.RefreshViews(false);
        }
    }

    /// <summary>
    /// Holds the values collected by the grade peg dialog. _ID starts as "A" and every number
    /// starts at 0.
    /// </summary>
    public class SPGradePegDesignData
    {
        public String _ID = "A";
        public double _Elevation = 0;
        public double _Grade = 0;
        public double _Bearing = 0;
        public double _Percent = 0;
    }

    /// <summary>
    /// Drill-holes-between-lines tool. Its workbox is stored as a plain Form and cast back to the
    /// concrete type each time it is used.
    /// </summary>
    public class SPHoleBetweenLinesTool : SelectTool
    {
        private Form _Workbox = null;

        public SPHoleBetweenLinesTool()
            : base()
        {
            this._ToolType = ToolMode.Design;
            this._ToolName = Properties.StrResources.stDrillHolesBetweenLinesTool;
            this._ToolHint = Properties.StrResources.stDrillHolesBetweenLinesToolHint;
        }

        public SPHoleBetweenLinesTool(BarButtonItem button)
            : base(button)
        {
            this._ToolType = ToolMode.Design;
            this._ToolName = Properties.StrResources.stDrillHolesBetweenLinesTool;
            this._ToolHint = Properties.StrResources.stDrillHolesBetweenLinesToolHint;
        }

        /// <summary>
        /// The workbox is built once and given the tool and the current blast; each click takes
        /// the lines already selected and shows it.
        /// </summary>
        public override void OnClick()
        {
            if (_Workbox == null)
            {
                _Workbox = new Galmevo.SPCommon.Forms.frmDrillHolesBetweenLines();
                _Workbox.Owner = AppUtils.MainForm;
                (_Workbox as Galmevo.SPCommon.Forms.frmDrillHolesBetweenLines).Tool = this;
                (_Workbox as Galmevo.SPCommon.Forms.frmDrillHolesBetweenLines).Blast = this._Manager.EntityOwner as SPBlast;
            }
            (_Workbox as Galmevo.SPCommon.Forms.frmDrillHolesBetweenLines).UpdateSelection();
            _Workbox.Show();
        }

        /// <summary>
        /// Hiding keeps the workbox, with its Tool and Blast bindings, for the next activation.
        /// </summary>
        public override void Closing()
        {
            if (_Workbox != null)
                _Workbox.Hide();
        }

        public override void ClearProject()
        {
            // If you have clean up any tool data on clear project such as panel locations, reset it here.
            _Workbox = null;
        }

        /// <summary>
        /// Render and selection events are forwarded through the cast. Both expect a workbox
        /// already created by OnClick.
        /// </summary>
        public override void AfterRender(EVOpenGLControl glcontrol) {
            (_Workbox as Galmevo.SPCommon.Forms.frmDrillHolesBetweenLines).AfterRender();
        }

        protected override void SelectionChanged() {
            (_Workbox as Galmevo.SPCommon.Forms.frmDrillHolesBetweenLines).UpdateSelection();
        }

    }

    /// <summary>
    /// Labels holes in three ways. Ctrl+click on a hole copies its ID into the workbox. A plain
    /// click labels one hole. A drag from one hole followed by a click on another labels each
    /// visible hole along the line between them.
    /// </summary>
    public class SPHoleLabellingTool : BaseTool
    {
        /// <summary>
        /// Tracks the current stage of the click and drag sequence. It moves from EmptyState
        /// through Hole1Defined, LabellingRow and Hole2Defined, then back to EmptyState.
        /// </summary>
        HoleLabellingState _ToolState = HoleLabellingState.EmptyState;
        int _LastY;
        /// <summary>
        /// Screen position of the press that defined _Hole1. It is used for the drag threshold and
        /// as the start of the rubber band.
        /// </summary>
        int _HoleX, _HoleY;
        Galmevo.CommonDesign.BaseHole _Hole1 = null;
        DevExpress.XtraBars.BarItem _ShowWorkboxMenu = null;
        Form _Workbox = null;

        /// <summary>
        /// -32768 means no drag position has been recorded yet. It is set back to that value after
        /// each labelling.
        /// </summary>
        int _LastX = -32768;
        /// <summary>
        /// Two screen points, from the first hole's press position to the current cursor.
        /// AfterRender draws them during a row drag.
        /// </summary>
        List<System.Drawing.Point> _PolyCoords = new List<System.Drawing.Point>();

        public SPHoleLabellingTool()
            : base()
        {
            this._ToolType = ToolMode.Design;
            this._ToolName = Properties.StrResources.stHoleLabellingTool;
            this._ToolHint = Properties.StrResources.stHoleLabellingToolHint;
        }

        public SPHoleLabellingTool(BarButtonItem button)
            : base(button)
        {
            this._ToolType = ToolMode.Design;
            this._ToolName = Properties.StrResources.stHoleLabellingTool;
            this._ToolHint = Properties.StrResources.stHoleLabellingToolHint;
        }

        public override Cursor Cursor
        {
            get
            {
                System.IO.Stream resStream = new System.IO.MemoryStream(Properties.Resources.HoleLabel);
                return new Cursor(resStream);
            }
        }

        public override void PopulatePopupMenu(DevExpress.XtraBars.PopupMenu popup)
        {
            popup.ClearLinks();

            DevExpress.XtraBars.BarItem menuItem = new DevExpress.XtraBars.BarButtonItem(_Manager._BarManager, Properties.StrResources.stCloseTool);
            menuItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuClose_Click);
            popup.AddItem(menuItem);

            popup.AddItem(_Manager._BarManager.Items["mnuViewAll"]);
            popup.AddItem(_Manager._BarManager.Items["mnuZoomAllTool"]);
            popup.AddItem(_Manager._BarManager.Items["mnuZoomInTool"]);
            popup.AddItem(_Manager._BarManager.Items["mnuZoomOutTool"]);
            popup.AddItem(_Manager._BarManager.Items["mnuUndoZoomTool"]);

            _ShowWorkboxMenu = new DevExpress.XtraBars.BarButtonItem(_Manager._BarManager, Properties.StrResources.stShowLabelWB);
            _ShowWorkboxMenu.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuShowWorkbox_Click);
            popup.AddItem(_ShowWorkboxMenu);

            SafeAddPopupItem(popup, "mnuViewSetBlastOrientation");
            SafeAddPopupItem(popup, "mnuViewResetOrientation", "mnuViewBlastView");

            menuItem = new DevExpress.XtraBars.BarButtonItem(_Manager._BarManager, Properties.StrResources.stCloseMenu);
            popup.AddItem(menuItem).BeginGroup = true;
        }

        /// <summary>
        /// Disables the show-workbox entry while the workbox is visible. While no workbox exists,
        /// the entry is left unchanged.
        /// </summary>
        public override void BeforePopup(DevExpress.XtraBars.PopupMenu menu)
        {
            if (_ShowWorkboxMenu != null)
            {
                if (_Workbox != null)
                {
                    _ShowWorkboxMenu.Enabled = !_Workbox.Visible;
                }
            }
        }

        public override void MouseClick(MouseEventArgs e)
        {
        }

        public override void MouseDown(MouseEventArgs e)
        {
            // Finds the nearest node to the cursor. Anything that is not a BaseHole becomes null,
            // so a press away from holes leaves EmptyState unchanged.
            Galmevo.CommonDesign.BaseHole hole = SPLeadinTool.FindNearestNode(_Manager, e.X, e.Y, true, false) as Galmevo.CommonDesign.BaseHole;
            switch (_ToolState)
            {
                case HoleLabellingState.EmptyState:
                    if (hole != null)
                    {
                        // Ctrl+click only copies the hole's ID into the workbox and stays in
                        // EmptyState. Later labels start from that ID, because labelling reads the
                        // workbox ID.
                        if (IsControlDown() && hole != null)
                        {
                            if ((_Workbox != null))
                            {
                                (_Workbox as Galmevo.SPCommon.Forms.frmHoleLabelWorkbox).HoleID = hole.HoleID;
                            }
                        }
                        else
                        {
                            // A plain press on a hole records the hole and its screen position.
                            // Whether this becomes a single label or the start of a row depends on
                            // whether the mouse moves before release.
                            _ToolState = HoleLabellingState.Hole1Defined;
                            _Hole1 = hole;
                            _HoleX = e.X;
                            _HoleY = e.Y;
                            SetProgressStatus(0.0, Properties.StrResources.stRowLabelStart);
                        }
                    }
                    break;
                case HoleLabellingState.Hole1Defined:
                    break;
                // After a drag, the next press on any hole moves to Hole2Defined. The hole that
                // ends the row is taken on the following MouseUp.
                case HoleLabellingState.LabellingRow:
                    if ((hole != null) && (hole != null))
                    {
                        _ToolState = HoleLabellingState.Hole2Defined;
                    }
                    break;
                case HoleLabellingState.Hole2Defined:
                    break;
            }
        }

        public override void MouseMove(MouseEventArgs e)
        {
            switch (_ToolState)
            {
                case HoleLabellingState.EmptyState:
                    break;
                case HoleLabellingState.Hole1Defined:
                    // Moving more than 4 pixels on either axis turns the press into a row drag.
                    // For example, going from (100,100) to (103,105) qualifies, because the Y
                    // change of 5 exceeds 4.
                    if (Math.Abs(e.X - _HoleX) > 4 || Math.Abs(e.Y - _HoleY) > 4)
                    {
                        _ToolState = HoleLabellingState.LabellingRow;
                    }
                    break;
                case HoleLabellingState.LabellingRow:
                    if (_LastX != -32768)
                    {
                        _PolyCoords.Clear();
                        _PolyCoords.Add(new System.Drawing.Point(_HoleX, _HoleY));
                        _PolyCoords.Add(new System.Drawing.Point(_LastX, _LastY));
                    }
                    // Rebuilds the rubber band from the first hole's press point to the cursor,
                    // then redraws immediately so AfterRender shows it.
                    _PolyCoords.Clear();
                    _PolyCoords.Add(new System.Drawing.Point(_HoleX, _HoleY));
                    _PolyCoords.Add(new System.Drawing.Point(e.X, e.Y));
                    _LastX = e.X;
                    _LastY = e.Y;
                    _Manager.EditView.RefreshViewImmediate(null);
                    break;
                case HoleLabellingState.Hole2Defined:
                    break;
            }
        }

        public override void MouseUp(MouseEventArgs e)
        {
            Galmevo.CommonDesign.BaseHole hole = SPLeadinTool.FindNearestNode(_Manager, e.X, e.Y, true, false) as Galmevo.CommonDesign.BaseHole;
            switch (_ToolState)
            {
                case HoleLabellingState.EmptyState:
                    break;
                // A release without a drag labels _Hole1 with the workbox ID in one undo
                // transaction, provided the cursor is over some hole. Either way the state returns
                // to EmptyState.
                case HoleLabellingState.Hole1Defined:
                    if (hole != null && (hole != null))
                    {
                        _Manager.EntityOwner.UndoManager.BeginTransaction(Properties.StrResources.stHoleLabelUndo);
                        _Manager.EntityOwner.UndoManager.MarkForEditUndo(_Hole1);
                        // Timing is invalidated on the entity owner after the ID change, still
                        // inside the transaction.
                        _Hole1.HoleID = (_Workbox as Galmevo.SPCommon.Forms.frmHoleLabelWorkbox).HoleID;
                        _Manager.EntityOwner.Invalidate(SPInvalidationSet.INVLD_TIMING);
                        _Manager.EntityOwner.UndoManager.CommitTransaction();
                        if ((_Workbox != null))
                        {
                            string holeName = (_Workbox as Galmevo.SPCommon.Forms.frmHoleLabelWorkbox).HoleID;
                            // The workbox ID is replaced by the result of ChangeHoleIDHole,
                            // applied to it with the integer step from editStep, so the next hole
                            // labelled receives that new ID.
                            holeName = BaseHole.ChangeHoleIDHole(holeName, Convert.ToInt32((_Workbox as Galmevo.SPCommon.Forms.frmHoleLabelWorkbox).editStep.Value));
                            (_Workbox as Galmevo.SPCommon.Forms.frmHoleLabelWorkbox).HoleID = holeName;
                        }
                        _Hole1.InvalidateDisplay();
                        _Manager.EntityOwner.RefreshViews(false);
                        _Manager.EntityOwner.IsDirty = true;
                        _LastX = -32768;
                    }
                    _ToolState = HoleLabellingState.EmptyState;
                    break;
                case HoleLabellingState.LabellingRow:
                    break;
                case HoleLabellingState.Hole2Defined:
                    // The row is applied only when the release is over a hole other than _Hole1.
                    // Otherwise the tool stays in Hole2Defined and the next release is tried
                    // again.
                    if (hole != null && hole != _Hole1)
                    {
                        SetRow(_Hole1, hole);
                        _Manager.EntityOwner.RefreshViews(false);
                        _Manager.EntityOwner.IsDirty = true;
                        _LastX = -32768;
                        _ToolState = HoleLabellingState.EmptyState;
                        _Manager.EntityOwner.RefreshViews(false);
                    }
                    break;
            }
        }

        /// <summary>
        /// Draws the rubber band only during LabellingRow, and only once it holds at least two
        /// points.
        /// </summary>
        public override void AfterRender(EVOpenGLControl glcontrol)
        {
            if (_Manager == null || _Manager.EditView == null)
                return;
            Galmevo.EVLibrary.EVOpenGLControl _EditView = (Galmevo.EVLibrary.EVOpenGLControl)_Manager.EditView;

            if (_ToolState == HoleLabellingState.LabellingRow)
            {
                if (_PolyCoords.Count > 1)
                {
                    _EditView.DrawPolyline(_PolyCoords, 1);
                }
            }
        }

        /// <summary>
        /// Shows the workbox again, owned by the main form, if it has been hidden.
        /// </summary>
        private void mnuShowWorkbox_Click(object sender, EventArgs e)
        {
            if (!(_Workbox.Visible))
            {
                _Workbox.Show(AppUtils.MainForm);
            }
        }

        /// <summary>
        /// The workbox is created once per project and shown on every activation. Hole labels are
        /// switched on and layer 2 is made visible so that labelling results can be seen.
        /// </summary>
        public override void OnClick()
        {
            if ((_Workbox == null))
            {
                _Workbox = new Galmevo.SPCommon.Forms.frmHoleLabelWorkbox();
                _Workbox.Owner = AppUtils.MainForm;
                (_Workbox as Galmevo.SPCommon.Forms.frmHoleLabelWorkbox).Tool = this;
            }
            _Workbox.Show(AppUtils.MainForm);

            SetProgressStatus(0.0, Properties.StrResources.stHoleLabelLeftLabel);
            (_Manager.EntityOwner as SPBaseBlast).HoleVisibilityMgr.SetVisible(SPHoleVisibilityType.HoleLabels, true);
            EnsureLayerVisible(2, true);
        }

        public override void Closing()
        {
            if ((_Workbox != null))
            {
                _Workbox.Hide();
            }
        }

        /// <summary>
        /// Collects node1, node2 and every visible hole lying within AutoConnectDist of the plan
        /// line between them and strictly between their projections. It sorts them by distance from
        /// node1, then gives them workbox IDs in that order, all inside one undo transaction.
        /// </summary>
        private void SetRow(BaseHole node1, BaseHole node2)
        {
            //Label the holes between node1 and node2, assuming these points
            //are on a line.

            SPBaseBlast blast = this._Manager.EntityOwner as SPBaseBlast;

            _Manager.EntityOwner.UndoManager.BeginTransaction(Properties.StrResources.stHoleLabelRowUndo);

            List<BaseHole> holes = new List<BaseHole>();
            // distances[k] holds the along-line distance of holes[k], and holesCount keeps the two
            // in step.
            double[] distances = new double[blast.Nodes.Count];
            int holesCount = 0;
            double node1Dist, node2Dist, node3Dist;
            double lineDist = 0, diffAlongLine, diffOffLine;

            if (node1 != node2)
            {
                holesCount++;
                holes.Add(node1);
                distances[holesCount - 1] = 0;

                // Direction from node1 to node2 in plan only. Z is forced to 0, so elevation
                // differences are ignored.
                node1Dist = node2.Coords.X - node1.Coords.X;
                node2Dist = node2.Coords.Y - node1.Coords.Y;
                node3Dist = 0;

                lineDist = Math.Sqrt(node1Dist * node1Dist + node2Dist * node2Dist + node3Dist * node3Dist);
                // Normalised to a unit vector. If the two holes share X and Y, the vector stays
                // zero, no other hole passes the along-line test, and only node1 and node2 are
                // labelled.
                if (lineDist != 0.0)
                {
                    node1Dist = node1Dist / lineDist;
                    node2Dist = node2Dist / lineDist;
                    node3Dist = node3Dist / lineDist;
                }
                else
                {
                    node1Dist = 0;
                    node2Dist = 0;
                    node3Dist = 0;
                }
                // Squared distances are compared, so no square root is needed for each hole.
                double squareDistance = Math.Pow(BlastContext.Context.SPDefaultValues.AutoConnectDist, 2);

                foreach (BaseNode cnode in blast.Nodes)
                {
                    if (cnode is BaseHole)
                    {
                        BaseHole curHole = cnode as BaseHole;

                        if (cnode != node1 && cnode != node2 && curHole.IsVisible())
                        {
                            double offsetX = curHole.Coords.X - node1.Coords.X;
                            double offsetY = curHole.Coords.Y - node1.Coords.Y;
                            double offsetZ = 0;

                            // Squared length of the cross product of the offset and the unit
                            // direction, which is the squared perpendicular distance to the line.
                            // For example, with node1 at (0,0), node2 at (10,0) and a hole at
                            // (4,0.5), the result is 0.25. With AutoConnectDist 1 (squared 1),
                            // that hole qualifies.
                            diffOffLine = Math.Pow(offsetX * node2Dist - offsetY * node1Dist, 2) +
                                          Math.Pow(offsetZ * node1Dist - offsetX * node3Dist, 2) +
                                          Math.Pow(offsetY * node3Dist - offsetZ * node2Dist, 2);

                            if (diffOffLine <= squareDistance)
                            {
                                diffAlongLine = offsetX * node1Dist + offsetY * node2Dist + offsetZ * node3Dist;

                                // The dot product gives the distance along the line. The hole at
                                // (4,0.5) projects to 4, which lies inside (0,10), so it is kept.
                                // Holes at or beyond either end are dropped.
                                if (diffAlongLine > 0 && diffAlongLine < lineDist)
                                {
                                    holesCount++;
                                    holes.Add(curHole);
                                    distances[holesCount - 1] = diffAlongLine;
                                }
                            }
                        }
                    }
                }
            }

            // node2 is always appended last with the full line length. When node1 equals node2, it
            // is the only entry.
            holesCount++;
            holes.Add(node2);
            distances[holesCount - 1] = lineDist;

            //Sort 'holes' into the order it appears along the line.
            if (holesCount > 1)
            {
                // Selection sort on distances, swapping holes in step. Interior holes lie strictly
                // between 0 and lineDist, so node1 stays first and node2 ends last.
                for (int i = 0; i < holesCount - 1; i++)
                {
                    int jMin = i;
                    BaseHole curHole;

                    for (int j = i + 1; j < holesCount; j++)
                    {
                        if (distances[jMin] > distances[j])
                        {
                            jMin = j;
                        }
                    }

                    // lineDist is reused as the swap temporary. It is not read after the sort.
                    lineDist = distances[i];
                    distances[i] = distances[jMin];
                    distances[jMin] = lineDist;

                    curHole = holes[i];
                    holes[i] = holes[jMin];
                    holes[jMin] = curHole;
                }
            }

            // Holes take IDs in line order starting from node1. Each one gets the workbox's
            // current ID, and the workbox ID is then passed through ChangeHoleIDHole with the step
            // before the next hole.
            foreach (BaseHole node in holes)
            {
                _Manager.EntityOwner.UndoManager.MarkForEditUndo(node);
                node.HoleID = (_Workbox as Galmevo.SPCommon.Forms.frmHoleLabelWorkbox).HoleID;
                if ((_Workbox != null))
                {
                    string holeName = (_Workbox as Galmevo.SPCommon.Forms.frmHoleLabelWorkbox).HoleID;
                    holeName = BaseHole.ChangeHoleIDHole(holeName, Convert.ToInt32((_Workbox as Galmevo.SPCommon.Forms.frmHoleLabelWorkbox).editStep.Value));
                    (_Workbox as Galmevo.SPCommon.Forms.frmHoleLabelWorkbox).HoleID = holeName;
                }
                node.InvalidateDisplay();
            }

            blast.UndoManager.CommitTransaction();
        }

        /// <summary>
        /// The next OnClick creates a new workbox.
        /// </summary>
        public override void ClearProject()
        {
            _Workbox = null;
        }
    }
}

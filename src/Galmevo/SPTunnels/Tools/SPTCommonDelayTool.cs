/*
 * Design tool that links pairs of holes in the current blast with common-delay entities, chaining
 * clicks so each end hole becomes the start of the next link. A left click finds the nearest hole.
 * The first hole starts a pending link with a navy rubber-band line, and each further hole is
 * passed with the previous one to Connect. Connect asks the blast's common-delay manager to
 * validate the pair and supply a delay, then adds the entity on layer 35 as one undo step.
 * Clicking where no hole is found resets the chain, sounds mark start, success and rejection, and
 * menu items add or clear the common-delay text under undo.
 */
using System;
using System.Collections.Generic;
using Galmevo.EVLibrary;
using Galmevo.SPTunnels.Entities;
using Galmevo.SPTunnels.Properties;
using DevExpress.XtraBars;
using System.Drawing;
using System.Windows.Forms;
using QuateLio;
using Galmevo.SPCommon;

namespace Galmevo.SPTunnels.Tools
{
    public class SPTCommonDelayTool : BaseTool
    {
        /// <summary>
        /// True while a start hole is pending.
        /// </summary>
        private bool _Started;
        /// <summary>
        /// Start hole of the pending link. It is replaced by the clicked hole after every connect
        /// attempt.
        /// </summary>
        private SPTHole _Node1;
        private int _XStart;
        private int _YStart;
        private int _X;
        private int _Y;
        protected BarButtonItem _mnuCancel;

        public SPTCommonDelayTool()
            : base()
        {
            _ToolType = ToolMode.Design;
            _ToolName = strResources.stCommonDelayTool;
            _ToolHint = strResources.stCommonDelayToolHint;

        }

        public SPTCommonDelayTool(BarBaseButtonItem button)
            : base(button)
        {
            _ToolType = ToolMode.Design;
            _ToolName = strResources.stCommonDelayTool;
            _ToolHint = strResources.stCommonDelayToolHint;
        }

        #region BaseTool_Members

        public override System.Windows.Forms.Cursor Cursor
        {
            get
            {
                System.IO.Stream myStream = new System.IO.MemoryStream(Properties.Resources.SPCommonDelayTool);
                return new System.Windows.Forms.Cursor(myStream);
            }
        }

        public override void PopulatePopupMenu(PopupMenu popup)
        {
            popup.ClearLinks();

            BarItem menuItem = new BarButtonItem(_Manager._BarManager, strResources.stCloseTool);
            menuItem.ItemClick += new ItemClickEventHandler(mnuClose_Click);
            popup.AddItem(menuItem);

            _mnuCancel = new BarButtonItem(_Manager._BarManager, strResources.stCancelEntry);
            _mnuCancel.ItemClick += new ItemClickEventHandler(mnuCancelEntry_Click);
            popup.AddItem(_mnuCancel);

            menuItem = new BarButtonItem(_Manager._BarManager, strResources.stCommonDelayAddText);
            menuItem.ItemClick += new ItemClickEventHandler(mnuAddText_Click);
            popup.AddItem(menuItem);

            menuItem = new BarButtonItem(_Manager._BarManager, strResources.stCommonDelayClearText);
            menuItem.ItemClick += new ItemClickEventHandler(mnuClearText_Click);
            popup.AddItem(menuItem);

            menuItem = new BarButtonItem(_Manager._BarManager, strResources.stCloseMenu);
            popup.AddItem(menuItem);
        }

        /// <summary>
        /// Replaces the text by clearing the existing text before adding new text, both inside a
        /// single undo transaction. Does nothing when the owner is not a blast.
        /// </summary>
        private void mnuAddText_Click(object sender, EventArgs e)
        {
            SPTBlast blast = _Manager.EntityOwner as SPTBlast;
            if (blast == null)
            {
                return;
            }
   
            blast.UndoManager.BeginTransaction(strResources.stCommonDelayAddText);
            blast.CommonDelayMgr.ClearText();
            blast.CommonDelayMgr.AddText();
            blast.UndoManager.CommitTransaction();

            _Manager.EntityOwner.RefreshViews();
        }

        /// <summary>
        /// Removes the common-delay text as a single undo step. Does nothing when the owner is not
        /// a blast.
        /// </summary>
        private void mnuClearText_Click(object sender, EventArgs e)
        {
            SPTBlast blast = _Manager.EntityOwner as SPTBlast;
            if (blast == null)
            {
                return;
            }

            blast.UndoManager.BeginTransaction(strResources.stCommonDelayClearText);
            blast.CommonDelayMgr.ClearText();
            blast.UndoManager.CommitTransaction();

            _Manager.EntityOwner.RefreshViews();
        }

        private void mnuCancelEntry_Click(object sender, EventArgs e)
        {
            OnCancelEntry(false);
        }

        /// <summary>
        /// Does nothing when no link is pending. Otherwise it drops the start hole and repaints so
        /// the rubber-band line disappears.
        /// </summary>
        public override void OnCancelEntry(bool esc)
        {
            if (_Started)
            {
                _Started = false;
                SetProgressStatus(0, "");
                _Manager.EditView.RefreshViewImmediate(null);
            }
        }

        /// <summary>
        /// Called when a click finds no hole: it ends the pending chain, restores the start prompt
        /// and removes the rubber-band line.
        /// </summary>
        private void ResetTool()
        {
            _Started = false;
            SetProgressStatus(0, strResources.stCommonDelayToolStart);
            _Manager.EditView.RefreshViewImmediate(null);
        }

        public override void OnClick()
        {
            SetProgressStatus(0, strResources.stCommonDelayTool);
            // Layer 35 holds the common-delay entities that Connect creates.
            EnsureLayerVisible(35, true);
        }

        public override void Closing()
        {
            _Started = false;
            SetProgressStatus(0, "");
        }

        public override void MouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Any result that is not a hole, including null, counts as a miss and resets the
                // tool.
                SPTHole hole = SPLeadinTool.FindNearestNode(_Manager, e.Location.X, e.Location.Y,false, false) as SPTHole;
                if (hole == null)
                {
                    ResetTool();
                    return;
                }

                if (!_Started)
                {
                    _Started = true;
                    SetProgressStatus(0, strResources.stCommonDelayToolEnd);
                    
                    _XStart = e.Location.X;
                    _YStart = e.Location.Y;
                    _Node1 = hole;

                    // The sound listener is set from the current view's position, centre and up
                    // vector before the start sound plays at the hole's location.
                    SoundManager.SetListener(_Manager.EditView.WorldViewer.ToSoundLocation(), _Manager.EditView.CentreView.ToSoundLocation(), _Manager.EditView.UpVector.ToSoundLocation());
                    SoundManager.PlaySound("StartTie.WAV", hole.Coords.ToSoundLocation());
                }
                else
                {
                    _XStart = -1;
                    if (Connect(_Node1, hole))
                    {
                        SoundManager.PlaySound("EndTie.WAV", hole.Coords.ToSoundLocation());
                    }
                    else
                    {
                        SoundManager.PlaySound("ErrTie.WAV", hole.Coords.ToSoundLocation());
                    }
                    _Manager.EditView.RefreshViewImmediate(null);
                    // Whether or not the link succeeded, the clicked hole becomes the start of the
                    // next link. Example: clicking holes A, B and C in turn tries A–B and then
                    // B–C.
                    _Node1 = hole;
                    _XStart = e.Location.X;
                    _YStart = e.Location.Y;
                    _Manager.EntityOwner.RefreshViews();
                }
            }
        }

        /// <summary>
        /// Draws the pending link in navy, in screen coordinates, from the start click to the
        /// latest mouse position.
        /// </summary>
        public override void AfterRender(EVOpenGLControl control)
        {
            if (!_Started)
            {
                return;
            }

            System.Collections.Generic.List<Point> points = new System.Collections.Generic.List<Point>();
            points.Add(new Point(_XStart, _YStart));
            points.Add(new Point(_X, _Y));

            _Manager.EditView.DrawPolyline(points, 1, Color.Navy);
        }

        public override void MouseMove(MouseEventArgs e)
        {
            if (_Started)
            {
                // There is no axis locking here; the line follows the raw cursor.
                _X = e.Location.X;
                _Y = e.Location.Y;

                _Manager.EditView.RefreshViewImmediate(null);
            }
        }
        #endregion

        /// <summary>
        /// Returns false without changing anything when the owner is not a blast or the
        /// common-delay manager rejects the pair. Otherwise it adds one entity carrying the delay
        /// returned by the manager, with the holes in click order, in a single undo transaction,
        /// then refreshes the views.
        /// </summary>
        private bool Connect(SPTHole aPt, SPTHole bPt)
        {
            SPTBlast blast = _Manager.EntityOwner as SPTBlast;
            if (blast == null)
            {
                return false;
            }
            int delay;
            if (!blast.CommonDelayMgr.Validate(aPt, bPt, out delay))
                return false;

            _Manager.EntityOwner.UndoManager.BeginTransaction(strResources.stCommonDelayUndo);
            ILayer layer = _Manager.EntityOwner.LayerManager.LayerByID(35);
            SPTCommonDelayClass cd = new SPTCommonDelayClass(aPt, bPt, layer, delay);
            _Manager.EntityOwner.AddEntity(cd);

            _Manager.EntityOwner.UndoManager.MarkForAddUndo(cd);
            cd.InvalidateDisplay();
            EnsureLayerVisible(35, true);
            _Manager.EntityOwner.UndoManager.CommitTransaction();
            _Manager.EntityOwner.RefreshViews();
                        
            return true;
        }
    }
}

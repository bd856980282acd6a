/*
 * Gives consecutive EBS times to a row of holes picked with two clicks. The first left click on a
 * hole anchors the row, and AfterRender then draws a rubber-band line from that hole to the mouse.
 * The second click calls SetTimes, which collects the visible nodes near the segment between the
 * two holes, orders them by distance from the first hole, and gives each hole the next time from
 * the shared toolbar inside one undo transaction. _Started, _Node1 and the anchor fields carry
 * state between the two clicks. Finishing the row, cancelling or reactivating the tool resets
 * them.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using Galmevo.EVLibrary;
using Galmevo.SPCommon.Forms;
using Galmevo.CommonDesign;
using Calnoza.WinForms;
using Galmevo.SPCommon.Properties;
using C5;
using QuateLio;
using Calnoza.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using Galmevo.RMLibrary;
using DevExpress.XtraPrinting;
using DevExpress.XtraCharts;
using DevExpress.Utils;
using DevExpress.XtraCharts.Printing;
using System.Drawing.Drawing2D;

namespace Galmevo.SPCommon
{     
    /// <summary>
    /// EBS tool to set time on a row
    /// </summary>
    public class SPEBSRowSetTool : BaseTool
    {        
        /// <summary>
        /// Toolbar that supplies times through GetNextTime and SetTime. Only the two-argument
        /// constructor sets it, and OnClick, Closing and SetTimes all use it.
        /// </summary>
        private ucEBSToolBar _ToolBar;

        /// <summary>
        /// True between the first and second click of a row; while it is set, _Node1 is the start
        /// of the row.
        /// </summary>
        private bool _Started;
        private BaseNode _Node1;

        /// <summary>
        /// Latest mouse position in screen pixels, updated only while a row is started. An _Xstart
        /// of -1 means there is no anchor.
        /// </summary>
        private int _X;
        private int _Y;
        private int _Xstart = -1;
        private int _Ystart = -1;

        public SPEBSRowSetTool() : base()
        {
            _ToolType = ToolMode.Design;
            _ToolName = StrResources.stEBSRowSetTool;
            _ToolHint = StrResources.stEBSRowSetToolHint;
        }


        public SPEBSRowSetTool(BarButtonItem button, ucEBSToolBar toolbar) : base(button)
        {
            _ToolType = ToolMode.Design;
            _ToolName = StrResources.stEBSRowSetTool;
            _ToolHint = StrResources.stEBSRowSetToolHint;
            _ToolBar = toolbar;
        }


        public override Cursor Cursor
        {
            get
            {
                MemoryStream ms = new MemoryStream(Resources.SPEBSRowSetTool);
                return new Cursor(ms);
            }
        }


        public override void PopulatePopupMenu(PopupMenu popup)
        {
            popup.ClearLinks();

            BarItem item;

            item = new BarButtonItem(_Manager._BarManager, StrResources.stCloseTool);
            item.ItemClick += mnuClose_Click;
            popup.AddItem(item);
            
            item = new BarButtonItem(_Manager._BarManager, StrResources.stEBSOptionsMnu);
            item.ItemClick += new ItemClickEventHandler(mnuEBSOptions_Click);
            popup.AddItem(item);
            
            SafeAddPopupItem(popup, "mnuViewSetBlastOrientation");
            SafeAddPopupItem(popup, "mnuViewResetOrientation", "mnuViewBlastView");

            item = new BarButtonItem(_Manager._BarManager, StrResources.stCloseMenu);
            popup.AddItem(item);
        }

        private void mnuEBSOptions_Click(object sender, EventArgs e)
        {
            // Opens the application settings editor for the EBS settings group.
            Calnoza.WinForms.AppSettingsMgr.EditData("EBS");
        }

        public override void OnClick()
        {
            base.OnClick();

            // The toolbar is synced before its dock panel, the toolbar's grandparent control, is
            // shown, so it reflects the current data.
            _ToolBar.Sync();

            (_ToolBar.Parent.Parent as DockPanel).Visibility = DockVisibility.Visible;
            (_Manager.EntityOwner as SPBlast).HoleVisibilityMgr.SetVisible(SPHoleVisibilityType.InholeNominal, true);
            // Any half-built row left from an earlier activation is dropped.
            _Started = false;
            _Xstart = -1;

            EnsureLayerVisible((int)SPLayerType.Holes, true);

            NotificationMgr.PostNotification(new  NotifyEBSToolState(_ToolBar.DisplayHoleView));  
        }

        public override void OnCancelEntry(bool esc)
        {
            // Cancel only drops an unfinished row, and the immediate refresh removes the
            // rubber-band line.
            if (_Started)
            {
                _Started = false;
                _Xstart = -1;
                _Manager.EditView.RefreshViewImmediate(null);
            }
        }


        public override void MouseDown(MouseEventArgs e)
        {
            SPBlast blast = _Manager.EntityOwner as SPBlast;
            if(blast==null)
            {
                return;
            }

            // Whether grade points are shown with collars hidden is passed to FindNearestNode, so
            // picking matches what is drawn.
            bool linChartvisble = blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.GradePoint) && !blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.HoleCollar);
            BaseNode node = SPLeadinTool.FindNearestNode(_Manager, e.Location.X, e.Location.Y, true, linChartvisble);
            if (node == null)
            {
                return;
            }

            SPHole hole = node as SPHole;

            // Strata timing needs the feature, the design setting and a non-zero active horizon.
            // With horizon 0 the hole's plain program time is used.
            bool strata = SPFeatures.StrataBlasting && blast.SPDesignData.EBSStrataTiming && blast.ActiveHorizon != 0;

            if (e.Button == MouseButtons.Left && node != null && node is SPHole)
            {
                // Ctrl+click copies the hole's time into the toolbar, but only before a row is
                // started, and undefined or negative times are ignored. Execution then carries on,
                // so the same click also anchors a new row.
                if (IsControlDown() && !_Started )
                { 
                    double time = node.ProgramTime;

                    if (strata)
                    {
                        time = hole.GetHorizonEBSFirstTime((node.Owner as SPBlast).ActiveHorizon);
                    }

                    if (time != ISResource.EBS_UNDEF_TIME && time >= 0)
                    {
                        _ToolBar.SetTime(time);
                    }
                }

                if (hole != null)
                { 
                    if (_Started)
                    {
                        // The second click times the row and refreshes the views. It then posts a
                        // hover notice for the end hole so its display shows the new time, and
                        // clears the row state.
                        SetTimes(_Node1, node);
                        hole.Owner.RefreshViews(false);
                        NotificationMgr.PostNotification(new NotifyMouseOverHole(hole));
                        _Started = false;
                        _Xstart = -1;
                        _Manager.EditView.RefreshViewImmediate(null);
                    }
                    else
                    {
                        // The first click stores the start hole and the screen anchor for the
                        // rubber-band line.
                        _Node1 = node;
                        _Started = true;
                        _Xstart = e.Location.X;
                        _Ystart = e.Location.Y;
                    }
                }
            }
        }

        public override void MouseMove(MouseEventArgs e)
        {            
            base.MouseMove(e);
            SPBaseBlast blast = _Manager.EntityOwner as SPBaseBlast;
            if (blast==null)
            {
                return;
            }
            bool linChartvisble = blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.GradePoint) && !blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.HoleCollar);
            BaseNode node = SPLeadinTool.FindNearestNode(_Manager, e.Location.X, e.Location.Y, true, linChartvisble);

            // A hole under the cursor is reported and an empty spot clears the hover; a node that
            // is not a hole posts nothing.
            if (node != null && node is SPHole)
            {
                NotificationMgr.PostNotification(new NotifyMouseOverHole(node as SPHole));
            }

            if (node == null)
            {
                NotificationMgr.PostNotification(new NotifyMouseOverHole(null));
            }

            // While a row is started, the mouse position is tracked and the view redrawn so that
            // AfterRender's line follows the cursor.
            if (_Started)
            {  
                _X = e.Location.X;
                _Y = e.Location.Y;
                _Manager.EditView.RefreshViewImmediate(null);
            }
        }

        public override void AfterRender(EVOpenGLControl glcontrol)
        {
            if (!_Started)
            {
                return;
            }

            // Rubber-band line from the first click to the current mouse position, in screen
            // coordinates, drawn with width 1.
            List<Point> pts = new List<Point>();
            pts.Add(new Point(_Xstart, _Ystart));
            pts.Add(new Point(_X, _Y));

            _Manager.EditView.DrawPolyline(pts, 1);           
        }

        public override void Closing()
        {
            base.Closing();
            // Saves the toolbar defaults, hides its dock panel and tells listeners that the EBS
            // tool is off.
            _ToolBar.SaveDefaults();
            (_ToolBar.Parent.Parent as DockPanel).Visibility = DockVisibility.Hidden;
            NotificationMgr.PostNotification(new NotifyEBSToolState(false));
        }

        /// <summary>
        /// Collects node1, node2 and every visible node near the segment between them, then sets
        /// their times along it. Distances are measured in plan only, because every z difference is
        /// set to zero.
        /// </summary>
        private void SetTimes(BaseNode node1, BaseNode node2)
        {
            SPBlast blast = _Manager.EntityOwner as SPBlast;            

            _Manager.EntityOwner.UndoManager.BeginTransaction(StrResources.stUndoEBSSetRow);
            try
            {
                bool strata = SPFeatures.StrataBlasting && blast.SPDesignData.EBSStrataTiming && blast.ActiveHorizon != 0;

                int nodeCount = blast.Nodes.Count;
                // Holds at most every node plus the two ends; since both ends are left out of the
                // loop, found never exceeds nodeCount.
                double[] dists = new double[nodeCount];
                List<BaseNode> list = new List<BaseNode>();
                int found = 1;
                // Direction from node1 to node2 in XY; after normalising it is a unit vector, and
                // hyp is the plan length.
                double xd = node2.Coords.X - node1.Coords.X;
                double yd = node2.Coords.Y - node1.Coords.Y;
                double zd = 0;

                double hyp = Math.Sqrt(xd * xd + yd * yd + zd * zd);
                if (hyp != 0)
                {  // Normalize
                    xd /= hyp;
                    yd /= hyp;
                    zd /= hyp;  // The zd will be zero though.
                }
                else
                {
                    // If the same spot is clicked twice, the direction is zero and every other
                    // node gets dot 0. No node then counts as between the ends, so only the two
                    // end entries are listed.
                    xd = 0;
                    yd = 0;
                    zd = 0;
                }

                list.Add(node1);
                dists[found - 1] = 0;

                // The tolerance is squared so that it can be compared with squared distances
                // without a square root per node.
                double distTol = BlastContext.Context.SPDefaultValues.AutoConnectDist * BlastContext.Context.SPDefaultValues.AutoConnectDist;
                for (int i = 0; i < nodeCount; i++)
                {
                    BaseNode node = blast.Nodes[i];
                    if ((node != node1) && (node != node2)
                        && node.IsVisible())
                    {                    
                        double xr = node.Coords.X - node1.Coords.X;
                        double yr = node.Coords.Y - node1.Coords.Y;
                        double zr = 0;

                        // The squared length of the cross product of the offset with the unit
                        // direction equals the squared distance from the node to the line.
                        // Example: node1 at (0,0), node2 at (10,0) and AutoConnectDist 2 give
                        // distTol 4. A node at (4,1.5) then has distLine 2.25 and dot 4, so it
                        // joins the row at distance 4.
                        double distLine = Math.Pow((xr * yd - yr * xd), 2.0) + Math.Pow((zr * xd - xr * zd), 2.0) + Math.Pow((yr * zd - zr * yd), 2.0);

                        if (distLine <= distTol)
                        {
                            double dot = xr * xd + yr * yd + zr * zd;

                            // dot is the node's position along the line, and the strict bounds
                            // keep only nodes between the ends. For example, a node at (12,0) has
                            // dot 12, which is not below 10, so it is dropped.
                            if (dot > 0 && dot < hyp)
                            {
                                found++;
                                list.Add(node);
                                dists[found - 1] = dot;
                            }
                        }
                    }
                }

                // node2 goes last at distance hyp; dists and list stay matched by index.
                found++;
                list.Add(node2);
                dists[found - 1] = hyp;

                // Sort in order of distance
                if (found > 2)
                {
                    // Selection sort on dists that swaps the list entries too. The end nodes keep
                    // their places, because every middle distance lies strictly between 0 and hyp.
                    for (int x = 0; x < found - 1; x++)
                    {
                        int imin = x;

                        for (int y = x + 1; y < found; y++)
                        {
                            if (dists[imin] > dists[y])
                            {
                                imin = y;
                            }
                        }

                        double swapDist = dists[x];
                        dists[x] = dists[imin];
                        dists[imin] = swapDist;


                        BaseNode swapNode = list[x];
                        list[x] = list[imin];
                        list[imin] = swapNode;
                    }
                }
                
                bool last = false;
                // Holes are timed in distance order, and nodes that are not holes use up no time.
                // GetNextTime can set last, which stops the row early.
                for (int i = 0; i < list.Count; i++)
                {
                    SPHole hole = list[i] as SPHole;

                    if (hole != null)
                    {
                        _Manager.EntityOwner.UndoManager.MarkForEditUndo(hole);

                        // Without strata, the shared context horizon is forced to 0 before each
                        // hole's horizon is set to manual.
                        if (!strata)
                        {
                            BlastContext.Context.ActiveHorizon = 0;     // For none strata always set hm
                        }

                        hole.SetHorizonToManual(BlastContext.Context.ActiveHorizon);

                        hole.ProgramTime = _ToolBar.GetNextTime(ref last, hole.Loading.MaxOffset);

                        hole.Invalidate(SPInvalidationSet.INVLD_TIMING);
                        hole.InvalidateDisplay();

                        if (last)
                        {
                            break;
                        }
                    }
                }
            }
            catch
            {
                // The transaction is aborted and the exception rethrown, so a failure leaves no
                // partial undo record.
                _Manager.EntityOwner.UndoManager.AbortTransaction();
                throw;
            }
            finally
            {
                // On success the transaction is still open and is committed here. The blast timing
                // is invalidated whether or not an exception occurred.
                if (_Manager.EntityOwner.UndoManager.InTransaction())
                {
                    _Manager.EntityOwner.UndoManager.CommitTransaction();
                }

                blast.Invalidate(SPInvalidationSet.INVLD_TIMING);
            }
        }
    }
}

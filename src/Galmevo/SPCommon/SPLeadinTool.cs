/*
 * A design tool that attaches lead-ins, each carrying a delay time, to nodes clicked on the view.
 * OnClick sets layer visibility and asks for the delay through a dialog, closing the tool if the
 * dialog returns false. The popup menu lets the delay be changed later through the same dialog. A
 * left click picks the nearest visible, selectable node and adds the lead-in through
 * SPLeadin.AddToNode, refreshing only when that call reports success. The static nearest-node and
 * nearest-hole searches are public and are also called by other tools, such as the in-hole det
 * loading tool.
 */
using System;
using System.IO;
using System.Windows.Forms;

using DevExpress.XtraBars;

using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using QuateLio;
using Galmevo.SPCommon.Properties;

namespace Galmevo.SPCommon
{
    /// <summary>
    /// The SPLeadin tool
    /// </summary>
    public class SPLeadinTool : BaseTool
    {
        /// <summary>
        /// Half-width in screen pixels of the square around the cursor in which a node counts as a
        /// hit, so the square is 32 pixels across.
        /// </summary>
        const int HOLE_SELECT_BOXSIZE = 16;

        /// <summary>
        /// The delay set by the dialog in OnClick or by the popup menu item, passed unchanged to
        /// each lead-in added.
        /// </summary>
        double _DelayTime;

        /// <summary>
        /// Default constructor
        /// </summary>
        public SPLeadinTool()
        {
            _ToolType = ToolMode.Design;
            _ToolName = StrResources.stLeadinTool;
            _ToolHint = StrResources.stLeadinToolHint;
        }

        /// <summary>
        /// Constructor for global tools
        /// </summary>
        public SPLeadinTool(BarButtonItem button)
            : base(button)
        {
            _ToolType = ToolMode.Design;
            _ToolName = StrResources.stLeadinTool;
            _ToolHint = StrResources.stLeadinToolHint;
        }

        /// <summary>
        /// Cursor used with this tool
        /// </summary>
        public override Cursor Cursor
        {
            get
            {
                Stream cursorStream = new MemoryStream(Properties.Resources.SPLeadin);
                return new Cursor(cursorStream);
            }
        }

        /// <summary>
        /// Populate the popup menu with options specific to this tool
        /// </summary>
        /// <param name="popup">The popup menu to write into</param>
        public override void PopulatePopupMenu(PopupMenu popup)
        {
            popup.ClearLinks();
            BarItem item = new BarButtonItem(_Manager._BarManager, StrResources.stCloseTool);
            item.ItemClick += new ItemClickEventHandler(this.mnuClose_Click);
            popup.AddItem(item);
            item = new BarButtonItem(_Manager._BarManager, StrResources.stSetLeadinDelay);
            item.ItemClick += new ItemClickEventHandler(mnuDelay_Click);
            popup.AddItem(item);
            SafeAddPopupItem(popup, "mnuViewSetBlastOrientation");
            SafeAddPopupItem(popup, "mnuViewResetOrientation", "mnuViewBlastView");
            item = new BarButtonItem(_Manager._BarManager, StrResources.stCloseMenu);
            popup.AddItem(item);
        }

        public override void MouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Any visible, selectable node qualifies, not only holes, and hole toes are not
                // tested.
                BaseNode node = FindNearestNode(_Manager, e.Location.X, e.Location.Y, false, false);
                // The views are refreshed only when AddToNode reports that a lead-in was added.
                if (node != null && SPLeadin.AddToNode(_Manager.EntityOwner as SPBaseBlast, node, _DelayTime)) _Manager.EntityOwner.RefreshViews();
            }
        }

        /// <summary>
        /// Start the tool
        /// </summary>
        public override void OnClick()
        {
            // Layers 2 and 91 (the points to pick) and 8 are shown while this tool is in use.
            EnsureLayerVisible(2, false);
            EnsureLayerVisible(91, false);
            EnsureLayerVisible(8, true);
            // The delay is passed by ref so the dialog edits the stored value; a false result
            // closes the tool.
            if (!Forms.frmEditLeadinDlg.ExecuteTool(Calnoza.WinForms.AppUtils.MainForm, ref _DelayTime))
                _Manager.CloseTool(this);
        }

        private void mnuDelay_Click(object sender, System.EventArgs e)
        {
            Forms.frmEditLeadinDlg.ExecuteTool(Calnoza.WinForms.AppUtils.MainForm, ref _DelayTime);
        }

        #region Utilities

        /// <summary>
        /// Returns the node nearest to screen point (x, y) whose projected position lies within
        /// HOLE_SELECT_BOXSIZE pixels on both axes, or null if there is none. Nearness is the
        /// squared pixel distance. With checkToes set, each hole's grade point is also tested, and
        /// the hole wins if that point is the nearest. The owner must implement INodeOwner.
        /// </summary>
        public static BaseNode FindNearestNode(ToolManager mgr, int x, int y, bool holesOnly, bool checkToes)
        {
            // This is the starting squared-distance limit. The box caps offsets at 16 on each
            // axis, so the largest possible squared distance is 512. Because 512 is under 1000,
            // every hit inside the box can win.
            double dist = 1000.0;
            BaseNode ret = null;
            // The cast assumes the entity owner implements INodeOwner.
            foreach (BaseNode o in (mgr.EntityOwner as INodeOwner).Nodes())
            {
                if (o.IsVisible() && !o.UnSelectable)
                {
                    if (o is BaseHole || !holesOnly)
                    {
                        float ptx, pty;
                        // Nodes that cannot be projected to the screen are skipped.
                        if (mgr.EditView.WorldToScreen(o.Coords, out ptx, out pty))
                        {
                            if (ptx >= x - HOLE_SELECT_BOXSIZE && ptx <= x + HOLE_SELECT_BOXSIZE && pty >= y - HOLE_SELECT_BOXSIZE && pty <= y + HOLE_SELECT_BOXSIZE)
                            {
                                double newdist = Math.Pow(Convert.ToDouble(x - ptx), 2) + Math.Pow(Convert.ToDouble(y - pty), 2);
                                if (newdist < dist)
                                {
                                    dist = newdist;
                                    ret = o;
                                }
                            }
                        }
                    }
                }
                // When checkToes is set, each hole's grade point is tested independently of the
                // visibility and selectability checks above, against the same running nearest
                // distance.
                if (o is BaseHole && checkToes)
                {
                    float ptx, pty;
                    if (mgr.EditView.WorldToScreen((o as BaseHole).GradePt, out ptx, out pty))
                    {
                        if (ptx >= x - HOLE_SELECT_BOXSIZE && ptx <= x + HOLE_SELECT_BOXSIZE && pty >= y - HOLE_SELECT_BOXSIZE && pty <= y + HOLE_SELECT_BOXSIZE)
                        {
                            double newdist = Math.Pow(Convert.ToDouble(x - ptx), 2) + Math.Pow(Convert.ToDouble(y - pty), 2);
                            if (newdist < dist)
                            {
                                dist = newdist;
                                ret = o;
                            }
                        }
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Works like FindNearestNode, but only holes count and each hole is tested at a single
        /// point: ToePt when checkToes is set, otherwise Coords. For example, with the cursor at
        /// (100,100), a hole projected at (110,105) is inside the box with squared distance 125. A
        /// second hole at (96,98) gives 20 and is returned instead.
        /// </summary>
        public static BaseHole FindNearestHole(INodeOwner owner, IEditView EditView, int x, int y, bool checkToes)
        {
            double dist = 1000.0;
            BaseHole ret = null;
            foreach (BaseNode o in owner.Nodes())
            {
                if (o.IsVisible() && !o.UnSelectable && o is BaseHole)
                {
                    float ptx, pty;
                    BaseHole h = (o as BaseHole);
                    if (EditView.WorldToScreen(checkToes ? h.ToePt : h.Coords, out ptx, out pty))
                    {
                        if (ptx >= x - HOLE_SELECT_BOXSIZE && ptx <= x + HOLE_SELECT_BOXSIZE && pty >= y - HOLE_SELECT_BOXSIZE && pty <= y + HOLE_SELECT_BOXSIZE)
                        {
                            double newdist = Math.Pow(Convert.ToDouble(x - ptx), 2) + Math.Pow(Convert.ToDouble(y - pty), 2);
                            if (newdist < dist)
                            {
                                dist = newdist;
                                ret = o as BaseHole;
                            }
                        }
                    }
                }
            }
            return ret;
        }
        #endregion
    }
}

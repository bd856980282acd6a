/*
 * Shows an SPTProject as a tree of up to three levels (root, categories, items) and turns tree
 * clicks and a right-click menu into requests for an ISPTProjectMessageHandler. SetControls builds
 * the nodes from the project and the ViewModes set. It tags the root and each category node with a
 * negative constant and each child with its zero-based position in the project's list. The other
 * handlers read these tags back through TargetFromNode to name the target and, for children, pass
 * the tag on as the item index. Blast children can be reordered through comboSort and hidden
 * through comboFilter, whose round-type entries UpdateFilter rebuilds from the project. ViewModes
 * must be assigned before a non-null Project, because the Project setter rebuilds at once and
 * reads it.
 */
#region Namespace Imports

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Calnoza.Utils;
using Galmevo.SPTunnels.Classes;
using Galmevo.SPTunnels.Properties;

#endregion

namespace Galmevo.SPTunnels.Forms
{
    //---------------------------------------------------------------------------

    public partial class ucProjectManager : XtraUserControl, Calnoza.WinForms.IucTranslationCheck
    {
        /// <summary>
        /// Each value that ViewModes contains makes SetControls add one category node under the
        /// root. Coordinates and Overview both add a node tagged PROJECT_VIEW_NODE, so those two
        /// nodes resolve to the same request target.
        /// </summary>
        public enum ViewMode
        {
            Header,
            Overview,
            Section,
            Coordinates,
            Blasts,
            Cuts,
            Profiles,
            Monitors,
            Contour
        }

        /// <summary>
        /// Tags for the root and category nodes. They are negative so they cannot match a child
        /// tag, which counts up from zero. The level-1 comparison in treeList1_CompareNodeValues
        /// orders categories by these values, from HEADER_NODE (-9) to VIBRATION_NODE (-2).
        /// </summary>
        private const int ROOT_NODE = -10;
        private const int HEADER_NODE = -9;
        private const int PROJECT_VIEW_NODE = -8;
        private const int SECTION_NODE = -7;
        private const int CONTOUR_NODE = -6;
        private const int BLASTS_NODE = -5;
        private const int CUTS_NODE = -4;
        private const int PROFILES_NODE = -3;
        private const int VIBRATION_NODE = -2;

        //---------------------------------------------------------------------------

        private SPTProject _Project;
        /// <summary>
        /// Receives every request, double-click and menu-visibility query. While it is null,
        /// HandleMainFormRequest and the double-click drop their requests, and no blast is painted
        /// as current.
        /// </summary>
        private ISPTProjectMessageHandler _Handler;
        /// <summary>
        /// Read by SetControls to decide which category nodes to build; a mode that is absent
        /// leaves out its node and all its children.
        /// </summary>
        private Set<ViewMode> _ViewModes;
        /// <summary>
        /// Focus saved while the popup menu opens on an already selected node, so that
        /// popupMenu1_CloseUp can put it back; _NeedRestoreFocused says whether that saved value is
        /// live.
        /// </summary>
        private TreeListNode _SavedFocused;
        private bool _NeedRestoreFocused;

        /// <summary>
        /// Hidden from the designer's property grid; the value is set at run time.
        /// </summary>
        [Browsable(false)]
        public SPTProject Project
        {
            get { return _Project; }
            set
            {
                // Assigning rebuilds the whole tree, then rebuilds the round-type filter list,
                // which also reapplies the filter. A null project clears the tree, and
                // UpdateFilter then returns without touching the combo.
                _Project = value;
                SetControls();
                UpdateFilter();
            }
        }
        
        [Browsable(false)]
        public ISPTProjectMessageHandler Handler
        {
            get { return _Handler; }
            set { _Handler = value; }
        }

        [Browsable(false)]
        public Set<ViewMode> ViewModes
        {
            get { return _ViewModes; }
            set { _ViewModes = value; }
        }

        public ucProjectManager()
        {
            InitializeComponent();
        }

        private void ucProjectManager_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// With rebuild, all nodes are recreated from the project and FilterNodes is not run here.
        /// Otherwise the existing nodes stay in place, are re-sorted by the current comboSort
        /// choice and are repainted. This picks up changed chainages, names or current blast.
        /// </summary>
        public void RefreshView(bool rebuild)
        {
            if (rebuild)
                SetControls();
            else
            {
                treeList1.BeginSort();
                treeList1.EndSort();
                treeList1.Refresh();
            }
        }

        private void SetControls()
        {
            // A null project empties the tree and returns before BeginUnboundLoad, so no load
            // bracket is left open.
            if (_Project == null)
            {
                treeList1.ClearNodes();
                return;
            }

            // BeginUnboundLoad and EndUnboundLoad bracket every append, so the tree processes the
            // whole batch once instead of after each node.
            treeList1.BeginUnboundLoad();
            treeList1.ClearNodes();

            // An empty or null title falls back to the resource string.
            string s = string.IsNullOrEmpty(_Project.FileHeader.Title) ? strResources.stProject : _Project.FileHeader.Title;
            TreeListNode root = treeList1.AppendNode(new object[] { s }, null, ROOT_NODE);

            if (_ViewModes.Contains(ViewMode.Header))
                treeList1.AppendNode(new object[] { strResources.stProjectHeader }, root, HEADER_NODE);
            if (_ViewModes.Contains(ViewMode.Coordinates))
            {
                treeList1.AppendNode(new object[] { strResources.stTunnelLine }, root, PROJECT_VIEW_NODE);
            }
            if (_ViewModes.Contains(ViewMode.Overview))
                treeList1.AppendNode(new object[] { strResources.stProjectOverview }, root, PROJECT_VIEW_NODE);
            if (_ViewModes.Contains(ViewMode.Section))
                treeList1.AppendNode(new object[] { strResources.stTunnelSection }, root, SECTION_NODE);
            if (_ViewModes.Contains(ViewMode.Contour))
                treeList1.AppendNode(new object[] { strResources.stTunnelContour }, root, CONTOUR_NODE);
            if (_ViewModes.Contains(ViewMode.Blasts))
            {
                TreeListNode blasts = treeList1.AppendNode(new object[] { strResources.stProjectBlasts }, root, BLASTS_NODE);
                // Child tags restart at 0 under each category, so blast 3 and cut 3 both carry tag
                // 3; the parent's tag tells them apart. For blasts, the tag is later passed as the
                // index to RoundType, Chainage, BlastName and IsCurrentBlast, so it follows the
                // order of BlastNames.
                int tag = 0;
                foreach (string name in _Project.BlastNames())
                {
                    treeList1.AppendNode(new object[] { name }, blasts, tag);
                    tag++;
                }
            }
            if (_ViewModes.Contains(ViewMode.Cuts))
            {
                TreeListNode cuts = treeList1.AppendNode(new object[] { strResources.stProjectCuts }, root, CUTS_NODE);
                int tag = 0;
                foreach (string name in _Project.CutNames())
                {
                    treeList1.AppendNode(new object[] { name }, cuts, tag);
                    tag++;
                }
            }
            if (_ViewModes.Contains(ViewMode.Profiles))
            {
                TreeListNode profiles = treeList1.AppendNode(new object[] { strResources.stProjectProfiles }, root, PROFILES_NODE);
                int tag = 0;
                foreach (string name in _Project.ProfileNames())
                {
                    treeList1.AppendNode(new object[] { name }, profiles, tag);
                    tag++;
                }
            }
            if (_ViewModes.Contains(ViewMode.Monitors))
            {
                TreeListNode vibration = treeList1.AppendNode(new object[] { strResources.stVibrationMonitors }, root, VIBRATION_NODE);
                int tag = 0;
                foreach (var monitor in _Project.VibrationMonitors())
                {
                    // Monitor children show the monitor's ID as their text, while their tag is
                    // still the position in VibrationMonitors.
                    treeList1.AppendNode(new object[] { (monitor as SPCommon.SPMonitorPointClass).ID }, vibration, tag);
                    tag++;
                }
            }

            // Expanding here matters because AllowExpandOnDblClick is off in the designer; a
            // double-click goes to treeList1_DoubleClick instead of collapsing a branch.
            treeList1.ExpandAll();
            treeList1.EndUnboundLoad();
        }

        /// <summary>
        /// Rebuilds the filter choices as two fixed entries followed by each distinct non-blank
        /// round type among the blasts, and keeps the previous choice where it still exists.
        /// </summary>
        public void UpdateFilter()
        {
            if (_Project == null)
                return;

            List<string> rounds = new List<string>();

            for (int i = 0; i < _Project.BlastCount; i++)
            {
                string s = _Project.RoundType(i);

                // Round types are trimmed before the blank test and before being listed, so "  A "
                // is listed as "A".
                if (s.Trim() != "")
                    rounds.Add(s.Trim());
            }

            // Sorting ignores case, but the duplicate pass below compares with ==, which is exact.
            // Round types "B", "a", "B" sort to "a", "B", "B" and end as "a", "B", whereas "a" and
            // "A" would both stay.
            rounds.Sort(StringComparer.OrdinalIgnoreCase);

            int x = 0;
            // After a removal x is not advanced, so the next copy slides into position x and is
            // compared again; a run of three equal entries therefore collapses to one.
            while (x < (rounds.Count - 1))
            {
                if (rounds[x] == rounds[x + 1])
                    rounds.RemoveAt(x);
                else
                    x++;
            }

            // Clearing Items loses the current choice, so the text is saved here and written back
            // afterwards.
            string text = comboFilter.Text;

            comboFilter.Properties.Items.Clear();
            // These two fixed entries take indices 0 and 1. treeList1_FilterNode reads 0 as show
            // every blast and 1 as show only blasts with an empty round type; listed round types
            // start at index 2.
            comboFilter.Properties.Items.Add(strResources.stNoFilter);
            comboFilter.Properties.Items.Add(strResources.stNoRoundType);
            
            foreach (string s in rounds)
                comboFilter.Properties.Items.Add(s);

            comboFilter.Text = text;
            // When the restored text matches no item, for example because its round type no longer
            // exists, the filter falls back to index 0 and every blast is shown.
            if (comboFilter.SelectedIndex == -1)
                comboFilter.SelectedIndex = 0;

            // Runs treeList1_FilterNode over the current nodes so that the restored choice takes
            // effect on the tree.
            treeList1.FilterNodes();
        }

        private void HandleMainFormRequest(MainFormRequest request, MainFormRequestTarget target)
        {
            HandleMainFormRequest(request, target, null);
        }

        private void HandleMainFormRequest(MainFormRequest request, MainFormRequestTarget target, object data)
        {
            // With no handler the request is dropped silently.
            if (_Handler != null)
                _Handler.HandleMainFormRequest(request, target, data);
        }

        //-----------------------------------------------------------------------

        #region User Interface Event Handlers

        private SolidBrush GetSolidBrush(Color systemColor)
        {
            // Resolves the colour through the tree's look and feel so that drawing follows the
            // active skin; each call returns a new brush.
            return new SolidBrush(DevExpress.LookAndFeel.LookAndFeelHelper.GetSystemColor(this.treeList1.LookAndFeel, systemColor));
        }

        /// <summary>
        /// Custom painting covers two cases, the current blast and selected nodes. Any other node
        /// keeps the tree's default painting, because e.Handled stays false.
        /// </summary>
        private void treeList1_CustomDrawNodeCell(object sender, CustomDrawNodeCellEventArgs e)
        {
            TreeList tl = sender as TreeList;
            Rectangle r;
            SolidBrush brush;
            StringFormat fmt;

            // The ParentNode null check keeps the root, which has no parent, out of the tag cast.
            // Only blast children are tested for being current, and only when a handler exists.
            if (e.Node != null && e.Node.ParentNode != null && ((int)e.Node.ParentNode.Tag == BLASTS_NODE) && (_Handler != null) && _Handler.IsCurrentBlast((int)e.Node.Tag))
            {
                // Paint the blast being edited with a red background
                brush = GetSolidBrush(Color.Red);
                e.Graphics.FillRectangle(brush, e.Bounds);

                // The text rectangle starts at the content's left edge and is only as wide as the
                // measured text plus one pixel; the StringFormat centres the text vertically
                // within it.
                r = new Rectangle(e.EditViewInfo.ContentRect.Left, e.EditViewInfo.ContentRect.Top,
                                  Convert.ToInt32(e.Graphics.MeasureString(e.CellText, e.Appearance.Font).Width + 1), e.EditViewInfo.ContentRect.Height);
                brush = GetSolidBrush(SystemColors.HighlightText);

                fmt = new StringFormat();
                fmt.LineAlignment = StringAlignment.Center;
                e.Graphics.DrawString(e.CellText, e.Appearance.Font, brush, r, fmt);

                e.Handled = true;
            }
            else if (tl.Selection.Contains(e.Node))
            {
                // A selected node gets a window-coloured background across the whole cell and a
                // highlight box only behind its text, so the selection looks like a highlighted
                // label, not a full-width band.
                brush = GetSolidBrush(SystemColors.Window);
                e.Graphics.FillRectangle(brush, e.Bounds);

                brush = GetSolidBrush(SystemColors.Highlight);
                r = new Rectangle(e.EditViewInfo.ContentRect.Left, e.EditViewInfo.ContentRect.Top,
                                  Convert.ToInt32(e.Graphics.MeasureString(e.CellText, e.Appearance.Font).Width + 1), e.EditViewInfo.ContentRect.Height);
                e.Graphics.FillRectangle(brush, r);

                brush = GetSolidBrush(SystemColors.HighlightText);

                fmt = new StringFormat();
                fmt.LineAlignment = StringAlignment.Center;
                e.Graphics.DrawString(e.CellText, e.Appearance.Font, brush, r, fmt);

                e.Handled = true;
            }
        }

        /// <summary>
        /// Picks the node icon by level. The root gets image 8, a category gets the image for its
        /// tag, and a child gets its parent category's image. Only even indices are used, which are
        /// the entries whose keys in imageCollection1 lack the _disabled suffix. Section and
        /// contour share image 14.
        /// </summary>
        private void treeList1_GetSelectImage(object sender, GetSelectImageEventArgs e)
        {
            if (e.Node.Level == 0)
                e.NodeImageIndex = 8;
            else if (e.Node.Level == 1)
            {
                switch ((int)e.Node.Tag)
                {
                    case HEADER_NODE:
                        e.NodeImageIndex = 6;
                        break;
                    case PROJECT_VIEW_NODE:
                        e.NodeImageIndex = 2;
                        break;
                    case SECTION_NODE:
                        e.NodeImageIndex = 14;
                        break;
                    case CONTOUR_NODE:
                        e.NodeImageIndex = 14;
                        break;
                    case BLASTS_NODE:
                        e.NodeImageIndex = 4;
                        break;
                    case VIBRATION_NODE:
                        e.NodeImageIndex = 0;
                        break;
                    case CUTS_NODE:
                        e.NodeImageIndex = 10;
                        break;
                    case PROFILES_NODE:
                        e.NodeImageIndex = 12;
                        break;
                }
            }
            else if (e.Node.Level == 2)
            {
                switch ((int)e.Node.ParentNode.Tag)
                {
                    case BLASTS_NODE:
                        e.NodeImageIndex = 4;
                        break;
                    case VIBRATION_NODE:
                        e.NodeImageIndex = 0;
                        break;
                    case CUTS_NODE:
                        e.NodeImageIndex = 10;
                        break;
                    case PROFILES_NODE:
                        e.NodeImageIndex = 12;
                        break;
                }
            }
        }

        /// <summary>
        /// Gives category nodes a state image matching their select image; the root and children
        /// get none from this handler.
        /// </summary>
        private void treeList1_GetStateImage(object sender, GetStateImageEventArgs e)
        {
            if (e.Node.Level == 1)
            {
                switch ((int)e.Node.Tag)
                {
                    case HEADER_NODE:
                        e.NodeImageIndex = 6;
                        break;
                    case PROJECT_VIEW_NODE:
                        e.NodeImageIndex = 2;
                        break;
                    case SECTION_NODE:
                        e.NodeImageIndex = 14;
                        break;
                    case CONTOUR_NODE:
                        e.NodeImageIndex = 14;
                        break;
                    case BLASTS_NODE:
                        e.NodeImageIndex = 4;
                        break;
                    case VIBRATION_NODE:
                        e.NodeImageIndex = 0;
                        break;
                    case CUTS_NODE:
                        e.NodeImageIndex = 10;
                        break;
                    case PROFILES_NODE:
                        e.NodeImageIndex = 12;
                        break;
                }
            }
        }

        private void treeList1_DoubleClick(object sender, EventArgs e)
        {
            // The hit test uses the current mouse position converted to tree coordinates, because
            // EventArgs carries no location.
            var ti = treeList1.CalcHitInfo(treeList1.PointToClient(Control.MousePosition));    
            // Only a hit on a cell or a state image counts, so double-clicks on empty space or on
            // other parts of the tree do nothing.
            if (ti.HitInfoType != HitInfoType.Cell && ti.HitInfoType != HitInfoType.StateImage)
                return;

            var node = ti.Node;
            // Only children send data: their tag, which is the item's index in its category list.
            // The level tells the handler whether the node is the root, a category or a child.
            object data = (node.Level == 2) ? node.Tag : null;
            if (_Handler != null)
                _Handler.HandleDoubleClick(node.Level, TargetFromNode(node), data);
        }

        private void treeList1_MouseDown(object sender, MouseEventArgs e)
        {

        }

        private void treeList1_MouseUp(object sender, MouseEventArgs e)
        {
            TreeList tl = sender as TreeList;

            // The menu opens only on a right-button release with no modifier keys while the tree
            // is in its regular state, not while it is in any other state.
            if (e.Button == MouseButtons.Right && ModifierKeys == Keys.None
                && tl.State == TreeListState.Regular)
            {
                // Reset first, so a focus saved on an earlier right-click is not restored when
                // this popup closes.
                _NeedRestoreFocused = false;

                Point p = tl.PointToClient(Control.MousePosition);
                TreeListHitInfo hi = tl.CalcHitInfo(p);

                if (hi.HitInfoType == HitInfoType.Cell)
                {
                    // Right-clicking a node that is already selected keeps a multi-selection
                    // intact. It only moves focus to that node while the menu is open, because the
                    // menu and its actions read FocusedNode.
                    if (hi.Node.Selected)
                    {
                        _SavedFocused = tl.FocusedNode;
                        tl.FocusedNode = hi.Node;
                        _NeedRestoreFocused = true;
                    }
                    else
                    {
                        // Right-clicking an unselected node replaces the whole selection with that
                        // node.
                        tl.Selection.Clear();
                        tl.FocusedNode = hi.Node;
                        hi.Node.Selected = true;
                    }
                }

                // The menu is shown even when the click misses every cell. popupMenu1_BeforePopup
                // then works from whichever node has focus, and cancels the menu if no node does.
                popupMenu1.ShowPopup(Control.MousePosition);
            }
        }

        private void popupMenu1_CloseUp(object sender, EventArgs e)
        {
            if (_NeedRestoreFocused)
                treeList1.FocusedNode = _SavedFocused;
        }

        private DevExpress.XtraBars.BarItemVisibility FromBool(bool b)
        {
            return b ? DevExpress.XtraBars.BarItemVisibility.Always : DevExpress.XtraBars.BarItemVisibility.Never;
        }

        /// <summary>
        /// Maps a root or category tag to a request target. Any other value, including a child's
        /// non-negative tag, maps to None.
        /// </summary>
        private MainFormRequestTarget TargetFromNode(int tag)
        {
            if (tag == ROOT_NODE)
                return MainFormRequestTarget.Project;
            else if (tag == HEADER_NODE)
                return MainFormRequestTarget.Header;
            else if (tag == PROJECT_VIEW_NODE)
                return MainFormRequestTarget.Coordinates;
            else if (tag == SECTION_NODE)
                return MainFormRequestTarget.Section;
            else if (tag == CONTOUR_NODE)
                return MainFormRequestTarget.Contour;
            else if (tag == BLASTS_NODE)
                return MainFormRequestTarget.Blast;
            else if (tag == CUTS_NODE)
                return MainFormRequestTarget.Cut;
            else if (tag == PROFILES_NODE)
                return MainFormRequestTarget.Profile;
            else if (tag == VIBRATION_NODE)
                return MainFormRequestTarget.Monitor;
            else
                return MainFormRequestTarget.None;
        }

        /// <summary>
        /// Children take their parent's target, so a blast child and the blasts category both yield
        /// Blast and differ only by level. For nodes built by SetControls, levels 0 to 2 all map to
        /// a target other than None.
        /// </summary>
        private MainFormRequestTarget TargetFromNode(TreeListNode node)
        {
            if (node.Level == 0)
                return MainFormRequestTarget.Project;
            else if (node.Level == 1)
                return TargetFromNode((int)node.Tag);
            else if (node.Level == 2)
                return TargetFromNode((int)node.ParentNode.Tag);
            return MainFormRequestTarget.None;
        }

        /// <summary>
        /// Each item is shown only when the handler's MenuVisible allows it for the focused node's
        /// level and target. For a blast child, further rules based on the current blast and the
        /// selection size are combined in with &amp;.
        /// </summary>
        private void popupMenu1_BeforePopup(object sender, CancelEventArgs e)
        {
            if (treeList1.FocusedNode == null)
            {
                e.Cancel = true;
                return;
            }

            var target = TargetFromNode(treeList1.FocusedNode);
            // On None, the item visibilities from the previous popup are left as they were.
            if (target == MainFormRequestTarget.None)
                return;

            if (target == MainFormRequestTarget.Blast && treeList1.FocusedNode.Level == 2)
            {
                // Edit is offered only on the current blast and Open only on any other blast;
                // both, like Duplicate, require a single selection.
                bool isCurrentBlast = (_Handler != null) && _Handler.IsCurrentBlast((int)treeList1.FocusedNode.Tag);

                popupEditItem.Visibility = FromBool(_Handler.MenuVisible(treeList1.FocusedNode.Level, MainFormRequest.Edit, target) & isCurrentBlast & (treeList1.Selection.Count == 1));
                popupOpenItem.Visibility = FromBool(_Handler.MenuVisible(treeList1.FocusedNode.Level, MainFormRequest.Open, target) & !isCurrentBlast & (treeList1.Selection.Count == 1));
                popupDuplicateItem.Visibility = FromBool(_Handler.MenuVisible(treeList1.FocusedNode.Level, MainFormRequest.Duplicate, target) & (treeList1.Selection.Count == 1));

                // A single delete also needs more than one blast in the project, so the last blast
                // is never offered for deletion. A multi-selection delete is offered only when no
                // selected blast is current. For example, with blast 2 current, selecting blasts 1
                // and 2 hides Delete.
                if (treeList1.Selection.Count == 1)
                    popupDeleteItem.Visibility = FromBool(_Handler.MenuVisible(treeList1.FocusedNode.Level, MainFormRequest.Delete, target) & (_Project.BlastCount > 1) & !isCurrentBlast);
                else
                {
                    bool hasCurrentBlast = false;
                    foreach (TreeListNode n in treeList1.Selection)
                    {
                        if (_Handler != null && _Handler.IsCurrentBlast((int)n.Tag))
                            hasCurrentBlast = true;
                    }
                    popupDeleteItem.Visibility = FromBool(_Handler.MenuVisible(treeList1.FocusedNode.Level, MainFormRequest.Delete, target) & !hasCurrentBlast);
                }
            }
            else
            {
                popupEditItem.Visibility = FromBool(_Handler.MenuVisible(treeList1.FocusedNode.Level, MainFormRequest.Edit, target));
                popupDeleteItem.Visibility = FromBool(_Handler.MenuVisible(treeList1.FocusedNode.Level, MainFormRequest.Delete, target));
                popupOpenItem.Visibility = FromBool(_Handler.MenuVisible(treeList1.FocusedNode.Level, MainFormRequest.Open, target));
                popupDuplicateItem.Visibility = FromBool(_Handler.MenuVisible(treeList1.FocusedNode.Level, MainFormRequest.Duplicate, target));
            }

            // Add, Import and AddToPlan depend on the handler alone, whatever the selection.
            popupAddItem.Visibility = FromBool(_Handler.MenuVisible(treeList1.FocusedNode.Level, MainFormRequest.Add, target));
            popupImportItem.Visibility = FromBool(_Handler.MenuVisible(treeList1.FocusedNode.Level, MainFormRequest.Import, target));
            popupAddToPlanItem.Visibility = FromBool(_Handler.MenuVisible(treeList1.FocusedNode.Level, MainFormRequest.AddToPlan, target));
        }

        #endregion

        #region Popup Menu Event Handlers

        /// <summary>
        /// Unlike the other items, Open passes the focused node's tag at every level, so on the
        /// root or a category the handler receives the negative constant.
        /// </summary>
        private void popupOpenItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            var target = TargetFromNode(treeList1.FocusedNode);
            if (target != MainFormRequestTarget.None)
                HandleMainFormRequest(MainFormRequest.Open, target, (int)treeList1.FocusedNode.Tag);
        }

        private void popupAddItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            var target = TargetFromNode(treeList1.FocusedNode);
            if (target != MainFormRequestTarget.None)
                HandleMainFormRequest(MainFormRequest.Add, target);
        }

        private void popupEditItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            var target = TargetFromNode(treeList1.FocusedNode);
            object data = (treeList1.FocusedNode.Level == 2) ? treeList1.FocusedNode.Tag : null;

            if (target != MainFormRequestTarget.None)
                HandleMainFormRequest(MainFormRequest.Edit, target, data);
        }

        private void popupDeleteItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            var target = TargetFromNode(treeList1.FocusedNode);
            // One selected node sends its tag if it is a child, or null otherwise. A larger
            // selection, which treeList1_SelectionChanged limits to blast children, sends their
            // tags as an int array such as {1, 3}. A selection with no level-2 nodes sends
            // nothing.
            if (treeList1.Selection.Count == 1)
            {
                object data = (treeList1.FocusedNode.Level == 2) ? treeList1.FocusedNode.Tag : null;
                if (target != MainFormRequestTarget.None)
                    HandleMainFormRequest(MainFormRequest.Delete, target, data);
            }
            else
            {
                int[] index = treeList1.Selection.Where(x => x.Level == 2).Select(x => (int)x.Tag).ToArray();
                if (target != MainFormRequestTarget.None && index.Length > 0)
                    HandleMainFormRequest(MainFormRequest.Delete, target, index);
            }
        }

        private void popupImportItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            var target = TargetFromNode(treeList1.FocusedNode);
            object data = (treeList1.FocusedNode.Level == 2) ? treeList1.FocusedNode.Tag : null;

            if (target != MainFormRequestTarget.None)
                HandleMainFormRequest(MainFormRequest.Import, target, data);
        }

        private void popupDuplicateItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            var target = TargetFromNode(treeList1.FocusedNode);
            object data = (treeList1.FocusedNode.Level == 2) ? treeList1.FocusedNode.Tag : null;

            if (target != MainFormRequestTarget.None)
                HandleMainFormRequest(MainFormRequest.Duplicate, target, data);
        }

        private void popupAddToPlanItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            var target = TargetFromNode(treeList1.FocusedNode);
            object data = (treeList1.FocusedNode.Level == 2) ? treeList1.FocusedNode.Tag : null;

            if (target != MainFormRequestTarget.None)
                HandleMainFormRequest(MainFormRequest.AddToPlan, target, data);
        }

        #endregion

        #region Sorting and Filtering

        /// <summary>
        /// Orders two blast tags by the comboSort choice: index 0 by tag, which is project order; 1
        /// by chainage; 2 by name, ignoring case. No choice (-1) or any other index falls back to
        /// tag order.
        /// </summary>
        private int Compare(int tag1, int tag2)
        {
            if (comboSort.SelectedIndex == 0)
            {
                return (tag1.CompareTo(tag2));
            }
            else if (comboSort.SelectedIndex == 1)
            {
                return (_Project.Chainage(tag1).CompareTo(_Project.Chainage(tag2)));
            }
            else if (comboSort.SelectedIndex == 2)
            {
                return (string.Compare(_Project.BlastName(tag1), _Project.BlastName(tag2), StringComparison.OrdinalIgnoreCase));
            }
            return (tag1.CompareTo(tag2));
        }

        private void treeList1_CompareNodeValues(object sender, CompareNodeValuesEventArgs e)
        {
            // Only sibling pairs are ordered here: blast children through Compare, and category
            // nodes by tag. Children of cuts, profiles and monitors, and any mixed pair, leave
            // e.Result unchanged.
            if (e.Node1.Level == 2 && e.Node2.Level == 2 && (int)e.Node1.ParentNode.Tag == BLASTS_NODE && (int)e.Node2.ParentNode.Tag == BLASTS_NODE)
                e.Result = Compare((int)e.Node1.Tag, (int)e.Node2.Tag);
            else if (e.Node1.Level == 1 && e.Node2.Level == 1)
                e.Result = ((int)e.Node1.Tag).CompareTo((int)e.Node2.Tag);
        }

        private void comboSort_SelectedIndexChanged(object sender, EventArgs e)
        {
            // An empty BeginSort/EndSort pair makes the tree re-sort, which calls
            // treeList1_CompareNodeValues with the new choice.
            treeList1.BeginSort();
            treeList1.EndSort();
        }

        private void comboFilter_SelectedIndexChanged(object sender, EventArgs e)
        {
            treeList1.FilterNodes();
        }

        private void treeList1_FilterNode(object sender, FilterNodeEventArgs e)
        {
            // Visibility is decided only for blast children; every other node is left to the
            // tree's default filtering.
            if (e.Node.Level == 2 && (int)e.Node.ParentNode.Tag == BLASTS_NODE)
            {
                if (comboFilter.SelectedIndex == 0)
                {
                    e.Node.Visible = true;
                    e.Handled = true;
                }
                else if (comboFilter.SelectedIndex == 1)
                {
                    // Index 1 shows only blasts whose untrimmed round type is exactly "", so a
                    // round type made only of spaces is hidden here too.
                    e.Node.Visible = _Project.RoundType((int)e.Node.Tag).Equals("");
                    e.Handled = true;
                }
                else
                {
                    // From index 2 on, a blast is shown only when its untrimmed round type equals
                    // the chosen text exactly, case included.
                    e.Node.Visible = _Project.RoundType((int)e.Node.Tag).Equals(comboFilter.Text);
                    e.Handled = true;
                }
            }
        }

        #endregion

        #region IucTranslationCheck Members

        /// <summary>
        /// Reports a single translation view; ShowTranslationView has nothing to switch for it.
        /// </summary>
        public int GetNumTranslationViews()
        {
            return 1;
        }

        public void ShowTranslationView(int view)
        {

        }

        #endregion

        /// <summary>
        /// For compatibility with other selection types (eg. DataGridView or ListView/Blasts)
        /// a selection set that has multiple blasts and other nodes exludes other nodes and keeps only
        /// the blasts.
        /// 
        /// That means that if the user just selects a single item normally, after clicking on the second
        /// item, the first one is de-selected immediately, which follows the same behaviour as DataGridView
        /// and ListView.
        /// 
        /// If they select a single node, then ctrl-click to extend the selection, we only allow the extensions 
        /// to be clicks on other blasts, not on headers etc. (If the extension is anything else, the clicked item
        /// replaces the current selection).
        /// 
        /// See also Project task #1118 (and Project.selectionMode)
        ///          Project task #1119
        /// </summary>
        private void treeList1_SelectionChanged(object sender, EventArgs e)
        {
            // A selection of one node or none needs no pruning.
            if (treeList1.Selection.Count <= 1)
                return;

            List<TreeListNode> others = new List<TreeListNode>();

            foreach (TreeListNode n in treeList1.Selection)
            {
                // Anything that is not a child of the blasts category counts as other, including
                // cut, profile and monitor children.
                if (n.Level != 2 || (int)n.ParentNode.Tag != BLASTS_NODE)
                    others.Add(n);
            }

            // For example, header, blast 2 and blast 5 lose the header and keep both blasts.
            // Header plus section, with no blast, is cut down to the last node in the selection.
            if (others.Count == treeList1.Selection.Count)
            {
                // Didn't contain a single blast, so remove all but the last one...
                while (treeList1.Selection.Count > 1)
                    treeList1.Selection.RemoveAt(0);
            }
            else
            {
                // Remove others from selection list
                foreach (TreeListNode o in others)
                    treeList1.Selection.Remove(o);
            }
        }

    }

    //---------------------------------------------------------------------------
}

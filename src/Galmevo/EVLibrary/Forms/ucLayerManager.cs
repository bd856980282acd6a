/*
 * Shows the owner's layer groups as top nodes with their layers beneath. Each node is ticked from
 * its Visible flag and tagged with its group or layer. FillTree rebuilds the whole tree when
 * DataOwner is set, on RefreshView, or on an Update whose mask is null or touches layers or layer
 * properties. A user tick sets Visible on the tagged object, then invalidates the layers and
 * redraws the owner's views.
 */
using System;
using System.Windows.Forms;

namespace Galmevo.EVLibrary.Forms
{
    /// <summary>
    /// A view of the layers of its data owner, grouped: ticking a layer or group shows it, clearing
    /// the tick hides it, and the owner's views are redrawn. It is refilled when the owner's layers
    /// change.
    /// </summary>
    public class ucLayerManager : UserControl, IDataView
    {
        private readonly TreeView _Tree = new TreeView();
        private IEntityOwner _DataOwner;
        /// <summary>
        /// Set during FillTree, since setting Checked on a node raises AfterCheck, and the handler
        /// must ignore those calls.
        /// </summary>
        private bool _Filling;

        public ucLayerManager()
        {
            _Tree.Dock = DockStyle.Fill;
            _Tree.CheckBoxes = true;
            _Tree.HideSelection = false;
            _Tree.AfterCheck += Tree_AfterCheck;
            Controls.Add(_Tree);
        }

        public string UniqueID { get; set; }

        public ToolManager ToolManager { get; set; }

        public IEntityOwner DataOwner
        {
            get { return _DataOwner; }
            set
            {
                _DataOwner = value;
                FillTree();
            }
        }

        public void Update(IInvalidationSet mask)
        {
            // A null mask counts as everything having changed.
            if (mask == null || mask.IsInvalid(SPInvalidationSet.INVLD_LAYERS) || mask.IsInvalid(SPInvalidationSet.INVLD_LAYERPROPS))
                FillTree();
        }

        public void RefreshView()
        {
            FillTree();
        }

        private void FillTree()
        {
            _Filling = true;
            _Tree.BeginUpdate();
            try
            {
                _Tree.Nodes.Clear();
                ILayerManager manager = _DataOwner?.LayerManager;
                // Returning inside the try still runs the finally, so EndUpdate and the reset of
                // _Filling happen with no manager as well, and the tree is left empty.
                if (manager == null) return;
                foreach (ILayerGroup group in manager.Groups)
                {
                    TreeNode groupNode = _Tree.Nodes.Add(group.Name);
                    groupNode.Tag = group;
                    groupNode.Checked = group.Visible;
                    foreach (ILayer layer in group.Layers)
                    {
                        TreeNode layerNode = groupNode.Nodes.Add(layer.Name);
                        layerNode.Tag = layer;
                        layerNode.Checked = layer.Visible;
                        // Layer names are drawn in the layer's own colour.
                        layerNode.ForeColor = layer.LayerColor;
                    }
                    groupNode.Expand();
                }
            }
            finally
            {
                _Tree.EndUpdate();
                _Filling = false;
            }
        }

        private void Tree_AfterCheck(object sender, TreeViewEventArgs e)
        {
            if (_Filling) return;
            // Ticking a group sets only the group's Visible flag; its layer nodes keep their own
            // ticks.
            if (e.Node.Tag is ILayer layer)
                layer.Visible = e.Node.Checked;
            else if (e.Node.Tag is ILayerGroup group)
                group.Visible = e.Node.Checked;
            else
                return;
            // Nodes exist only after a fill that found a manager, and setting DataOwner always
            // refills, so _DataOwner is set whenever this line runs.
            _DataOwner.LayerManager.Invalidate(SPInvalidationSet.INVLD_LAYERS);
            _DataOwner.RefreshViews();
        }
    }
}

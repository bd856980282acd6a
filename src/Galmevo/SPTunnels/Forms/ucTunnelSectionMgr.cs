/*
 * Shows the project's blasts as a read-only tree and moves the tunnel view to a blast's scan when
 * its node is focused. Setting Project rebuilds the tree. FillTree tags each blast node with its
 * index in Project.Blasts, and the focus handler reads that tag back to find the blast and its
 * scan. The tree must be rebuilt whenever Blasts changes so that the tags stay aligned with the
 * list.
 */
using System;
using System.Windows.Forms;
using Calnoza.WinForms;
using DevExpress.Utils;
using DevExpress.XtraTreeList.Nodes;
using Galmevo.SPTunnels.Entities;
using DevExpress.XtraTreeList;


namespace Galmevo.SPTunnels.Forms
{
    public partial class ucTunnelSectionMgr : DevExpress.XtraEditors.XtraUserControl, IucTranslationCheck, INotifyObserver
    {
        /// <summary>
        /// Negative tags mark the two fixed nodes so they cannot be mistaken for blast indices,
        /// which start at 0.
        /// </summary>
        const int ROOT_NODE = -1;
        const int BLASTS_NODE = -2;
        frmTunnelView _TunnelViewForm = null;
        SPTProject _Project = null;

        public ucTunnelSectionMgr()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The underlying SPT project;
        /// </summary>
        public SPTProject Project
        {
            get { return _Project; }
            set { _Project = value; FillTree(); }
        }


        /// <summary>
        /// The overall tunnel view form.
        /// </summary>
        public frmTunnelView TunnelViewForm
        {
            get { return _TunnelViewForm; }
            set { _TunnelViewForm = value; }
        }

        private void FillTree()
        {
            treeList1.BeginUnboundLoad();
            try
            {
                // Clearing comes before the null check, so assigning a null project leaves an
                // empty tree.
                treeList1.ClearNodes();

                if (_Project == null)
                    return;

                string tunnelName = String.IsNullOrEmpty(_Project.FileHeader.Title) ? Properties.strResources.stProject : _Project.FileHeader.Title;
                TreeListNode tunnelNode = treeList1.AppendNode(new object[] { tunnelName }, null, ROOT_NODE);

                TreeListNode blastsNode = this.treeList1.AppendNode(new object[] { Properties.strResources.stProjectBlasts }, tunnelNode, BLASTS_NODE);
                int iIndex = 0;
                foreach (var b in _Project.Blasts)
                {
                    // The third argument is the node tag: with three blasts the tags are 0, 1 and
                    // 2, matching their positions in Blasts.
                    TreeListNode Node = this.treeList1.AppendNode(new object[] { b._Name }, blastsNode, iIndex++);                    
                }
                tunnelNode.Expanded = true;
                blastsNode.Expanded = true;
                foreach (DevExpress.XtraTreeList.Nodes.TreeListNode node in blastsNode.Nodes)
                    node.Expanded = false;                
            }
            finally
            {
                // Runs in finally so that the early return for a null project still ends the
                // unbound load.
                treeList1.EndUnboundLoad();
            }
        }

        private void ucTunnelSectionMgr_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Implementation of the IucTranslationCheck.GetNumTranslationViews.
        /// </summary>
        public int GetNumTranslationViews()
        {
            return 1;
        }

        /// <summary>
        /// Implementation of the IucTranslationCheck.ShowTranslationView.
        /// </summary>
        public void ShowTranslationView(int view)
        {
        }

        public void Notification(NotificationMessage anObject)
        {
        }

        private void treeList1_FocusedNodeChanged(object sender, DevExpress.XtraTreeList.FocusedNodeChangedEventArgs e)
        {
            if (e.Node == null)
                return;
            // Level 0 is the project node and level 1 the blasts node, so only blast nodes reach
            // the lookup.
            if (e.Node.Level == 2)
            {
                int iscanIndex = (int)e.Node.Tag;
                SPTTunnelScanEntity spte = _Project.GetScan(_Project.Blasts[iscanIndex]._Guid);
                // A blast with no scan, or a scan entity with no scan data, leaves the view where
                // it is.
                if (spte == null || spte.Scan == null)
                    return;
                _TunnelViewForm.SetDistance(spte.Scan.DistanceAlongLine);
            }
        }
    }
}

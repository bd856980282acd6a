using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Nodes.Operations;

namespace Galmevo.SPTunnels.Exports {
    class TreeListOperationFindNodeByText : TreeListOperation {
        TreeListNode foundNode;
        TreeListColumn column;
        string substr;
        public TreeListOperationFindNodeByText(TreeListColumn column, string substr) {
            foundNode = null;
            this.column = column;
            this.substr = substr;
        }
        public override void Execute(TreeListNode node) {
            // This assumes every visited node has a non-null value in the column.
            string value = node[column].ToString();

            // Only the first match is kept, later matches are ignored; children
            // are no longer visited once something has been found.
            if (foundNode == null && value.StartsWith(substr)) {
                foundNode = node;
            }
        }
        public override bool NeedsVisitChildren(TreeListNode node) {
            return foundNode == null;
        }
        public TreeListNode Node { get { return foundNode; } }
    }
}

using Calnoza.Utils;

namespace Galmevo.EVLibrary.Classes
{
    /// <summary>An octree of positioned leaves (e.g. triangle midpoints) for finding what lies near a point.</summary>
    public class Octree
    {
        private readonly OctreeNode _Root;
        private readonly bool _AllowDuplicates;

        /// <param name="bounds">The box the tree covers; leaves outside it are not added.</param>
        /// <param name="maxItems">Leaves a cell holds before it splits.</param>
        /// <param name="minSize">Cells are not split below this size.</param>
        /// <param name="allowDuplicates">Whether a leaf at the very position of another is added.</param>
        public Octree(OctreeBox bounds, int maxItems, double minSize, bool allowDuplicates)
        {
            _Root = new OctreeNode(bounds, maxItems, minSize);
            _AllowDuplicates = allowDuplicates;
        }

        public OctreeBox TreeBounds => _Root.Bounds;

        public bool AddNode(IOctreeLeaf leaf)
        {
            if (!_AllowDuplicates && _Root.Contains(leaf.X, leaf.Y, leaf.Z)) return false;
            return _Root.Add(leaf);
        }

        public int NodeCount()
        {
            return _Root.Count();
        }

        /// <summary>The deepest cell holding the point, or null when the point is outside the tree.</summary>
        public OctreeNode FindNode(double x, double y, double z)
        {
            return _Root.FindNode(x, y, z);
        }
    }
}

/*
 * Stores point leaves in a box that splits into eight equal octants on demand. A node is either a
 * leaf cell with a list of leaves, or an inner cell with eight children and an empty list. Add,
 * Contains and FindNode walk down by picking the child on the point's side of each midplane, while
 * Count, isEmpty and the nearest-leaf search visit every child. All nodes of one tree share the
 * item limit and minimum size, which are passed down when a cell splits.
 */
using System.Collections.Generic;
using Calnoza.Utils;

namespace Galmevo.EVLibrary.Classes
{
    /// <summary>A cell of an octree: holds its leaves until it has more than maxItems, then splits into eight children.</summary>
    public class OctreeNode
    {
        /// <summary>
        /// A cell that gets more leaves than this splits, so a cell holds at most this many unless
        /// it is too small to split.
        /// </summary>
        private readonly int _MaxItems;
        /// <summary>
        /// A cell splits only while every half-side is at least this size, which bounds the depth
        /// even when many leaves share one point.
        /// </summary>
        private readonly double _MinSize;
        private List<IOctreeLeaf> _Leaves = new List<IOctreeLeaf>();
        /// <summary>
        /// Null until Split. Once set, _Leaves stays empty and every leaf lives in a child.
        /// </summary>
        private OctreeNode[] _Children;

        public OctreeBox Bounds { get; }

        public OctreeNode(OctreeBox bounds, int maxItems, double minSize)
        {
            Bounds = bounds;
            _MaxItems = maxItems;
            _MinSize = minSize;
        }

        /// <summary>True when neither this cell nor any cell below it holds a leaf.</summary>
        public bool isEmpty()
        {
            if (_Children == null) return _Leaves.Count == 0;
            foreach (OctreeNode child in _Children)
                if (!child.isEmpty()) return false;
            return true;
        }

        public int Count()
        {
            if (_Children == null) return _Leaves.Count;
            int count = 0;
            foreach (OctreeNode child in _Children) count += child.Count();
            return count;
        }

        public bool Add(IOctreeLeaf leaf)
        {
            // Returns false and stores nothing when the point lies outside this cell's box.
            if (!Bounds.pointWithinBounds(leaf.X, leaf.Y, leaf.Z)) return false;
            if (_Children != null) return ChildAt(leaf.X, leaf.Y, leaf.Z).Add(leaf);

            _Leaves.Add(leaf);
            // For example, with maxItems 4 the fifth leaf triggers the split, provided that
            // halving the box leaves every side at least minSize; otherwise the cell keeps all
            // five.
            if (_Leaves.Count > _MaxItems && (Bounds.Right - Bounds.Left) / 2 >= _MinSize
                && (Bounds.Front - Bounds.Back) / 2 >= _MinSize && (Bounds.Top - Bounds.Bottom) / 2 >= _MinSize)
                Split();
            return true;
        }

        /// <summary>True when a leaf at exactly this position is held.</summary>
        public bool Contains(double x, double y, double z)
        {
            if (!Bounds.pointWithinBounds(x, y, z)) return false;
            // Matching uses exact equality of coordinates, so a point that differs from a leaf by
            // rounding is not reported.
            if (_Children != null) return ChildAt(x, y, z).Contains(x, y, z);
            foreach (IOctreeLeaf leaf in _Leaves)
                if (leaf.X == x && leaf.Y == y && leaf.Z == z) return true;
            return false;
        }

        /// <summary>The deepest cell holding the point, or null when the point is outside.</summary>
        public OctreeNode FindNode(double x, double y, double z)
        {
            if (!Bounds.pointWithinBounds(x, y, z)) return null;
            if (_Children == null) return this;
            return ChildAt(x, y, z).FindNode(x, y, z);
        }

        /// <summary>The leaf of this cell (and the cells below it) nearest to the point, or null when empty.</summary>
        public IOctreeLeaf GetNode(double x, double y, double z)
        {
            IOctreeLeaf best = null;
            double bestDist = double.MaxValue;
            // Distances stay squared throughout, so no square root is taken; best stays null when
            // no leaf is held.
            Nearest(x, y, z, ref best, ref bestDist);
            return best;
        }

        private void Nearest(double x, double y, double z, ref IOctreeLeaf best, ref double bestDist)
        {
            if (_Children != null)
            {
                foreach (OctreeNode child in _Children)
                    if (child.BoxDistSq(x, y, z) < bestDist) child.Nearest(x, y, z, ref best, ref bestDist);
                return;
            }
            foreach (IOctreeLeaf leaf in _Leaves)
            {
                double dx = leaf.X - x, dy = leaf.Y - y, dz = leaf.Z - z;
                double d = dx * dx + dy * dy + dz * dz;
                if (d < bestDist)
                {
                    bestDist = d;
                    best = leaf;
                }
            }
        }

        private double BoxDistSq(double x, double y, double z)
        {
            // On each axis this is the gap from the point to the nearer face, or zero where the
            // point lies between the faces; a point inside the box gives zero.
            double dx = x < Bounds.Left ? Bounds.Left - x : x > Bounds.Right ? x - Bounds.Right : 0;
            double dy = y < Bounds.Back ? Bounds.Back - y : y > Bounds.Front ? y - Bounds.Front : 0;
            double dz = z < Bounds.Bottom ? Bounds.Bottom - z : z > Bounds.Top ? z - Bounds.Top : 0;
            return dx * dx + dy * dy + dz * dz;
        }

        private double MidX => (Bounds.Left + Bounds.Right) / 2;
        private double MidY => (Bounds.Back + Bounds.Front) / 2;
        private double MidZ => (Bounds.Bottom + Bounds.Top) / 2;

        private OctreeNode ChildAt(double x, double y, double z)
        {
            // Bit 1 marks the upper X half, bit 2 the upper Y half and bit 4 the upper Z half,
            // matching Split. A point above the middle in X and Z only goes to child 1 + 4 = 5,
            // and a coordinate exactly on a midplane goes to the lower half.
            int i = (x > MidX ? 1 : 0) + (y > MidY ? 2 : 0) + (z > MidZ ? 4 : 0);
            return _Children[i];
        }

        private void Split()
        {
            _Children = new OctreeNode[8];
            for (int i = 0; i < 8; i++)
            {
                double minX = (i & 1) == 0 ? Bounds.Left : MidX, maxX = (i & 1) == 0 ? MidX : Bounds.Right;
                double minY = (i & 2) == 0 ? Bounds.Back : MidY, maxY = (i & 2) == 0 ? MidY : Bounds.Front;
                double minZ = (i & 4) == 0 ? Bounds.Bottom : MidZ, maxZ = (i & 4) == 0 ? MidZ : Bounds.Top;
                // OctreeBox takes the maximum before the minimum on each axis, in the order X, Y,
                // Z.
                _Children[i] = new OctreeNode(new OctreeBox(maxX, minX, maxY, minY, maxZ, minZ), _MaxItems, _MinSize);
            }
            // The old list is detached before re-adding so the leaves land in children; a child
            // may split again during this loop.
            List<IOctreeLeaf> leaves = _Leaves;
            _Leaves = new List<IOctreeLeaf>();
            foreach (IOctreeLeaf leaf in leaves) ChildAt(leaf.X, leaf.Y, leaf.Z).Add(leaf);
        }
    }
}

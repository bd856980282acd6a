using System.Collections.Generic;

namespace Galmevo.RMLibrary
{
    /// <summary>
    /// The resource regions read from the flags cache file, each with the id of its parent
    /// region. A region whose parent id names no region (e.g. -1) is a top region.
    /// </summary>
    public class RegionTree
    {
        private class Region
        {
            public int Id;
            public string Name;
            public int ParentId;
            public Region Parent;
            public readonly List<Region> Children = new List<Region>();
        }

        private readonly List<Region> _Regions = new List<Region>();

        public bool HasData
        {
            get { return _Regions.Count > 0; }
        }

        public void AddRegion(int id, string name, int parentId)
        {
            _Regions.Add(new Region { Id = id, Name = name, ParentId = parentId });
        }

        /// <summary>
        /// Links each region to its parent by the parent id.
        /// </summary>
        public void PrepareLinks()
        {
            Dictionary<int, Region> byId = new Dictionary<int, Region>();
            foreach (Region region in _Regions)
            {
                region.Parent = null;
                region.Children.Clear();
                if (!byId.ContainsKey(region.Id))
                {
                    byId.Add(region.Id, region);
                }
            }
            foreach (Region region in _Regions)
            {
                Region parent;
                if (region.ParentId != region.Id && byId.TryGetValue(region.ParentId, out parent))
                {
                    region.Parent = parent;
                    parent.Children.Add(region);
                }
            }
        }

        /// <summary>
        /// False when two regions share an id or a name, or the parent links form a loop. depth
        /// gives the number of levels (1 when every region is a top region).
        /// </summary>
        public bool Validate(out int depth)
        {
            depth = 0;
            HashSet<int> ids = new HashSet<int>();
            HashSet<string> names = new HashSet<string>();
            foreach (Region region in _Regions)
            {
                if (!ids.Add(region.Id) || !names.Add(region.Name))
                {
                    return false;
                }
            }
            foreach (Region region in _Regions)
            {
                int levels = 1;
                for (Region r = region.Parent; r != null; r = r.Parent)
                {
                    levels++;
                    if (levels > _Regions.Count)
                    {
                        depth = 0;
                        return false;
                    }
                }
                if (levels > depth)
                {
                    depth = levels;
                }
            }
            return true;
        }

        private Region Find(string name)
        {
            return _Regions.Find(r => r.Name == name);
        }

        /// <summary>
        /// The name of the region's parent, or "" for a top region or a region not in the tree.
        /// </summary>
        public string FindParent(string name)
        {
            Region region = Find(name);
            if (region == null || region.Parent == null)
            {
                return "";
            }
            return region.Parent.Name;
        }

        /// <summary>
        /// A region is a leaf when no region has it as parent.
        /// </summary>
        public bool RegionIsLeaf(string name)
        {
            Region region = Find(name);
            return region == null || region.Children.Count == 0;
        }

        public IEnumerable<string> LeafRegions()
        {
            foreach (Region region in _Regions)
            {
                if (region.Children.Count == 0)
                {
                    yield return region.Name;
                }
            }
        }
    }
}

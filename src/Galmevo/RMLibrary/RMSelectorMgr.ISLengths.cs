using System.Collections.Generic;

namespace Galmevo.RMLibrary
{
    public partial class RMSelectorMgr
    {
        /// <summary>
        /// Fills lengths with every stocked length of the product and delay of resource (same
        /// name, delay and tie type), the resource itself included, shortest first.
        /// </summary>
        public void GetISLengthResources(ISResource resource, List<ISResource> lengths)
        {
            foreach (BaseResource res in Resources())
            {
                ISResource item = res as ISResource;
                if (item != null && item.Name == resource.Name && item.DelayNum == resource.DelayNum &&
                    item.TieType == resource.TieType && !lengths.Contains(item))
                {
                    lengths.Add(item);
                }
            }
            if (!lengths.Contains(resource))
            {
                lengths.Add(resource);
            }
            lengths.Sort((a, b) => a.UnitLength.CompareTo(b.UnitLength));
        }
    }
}

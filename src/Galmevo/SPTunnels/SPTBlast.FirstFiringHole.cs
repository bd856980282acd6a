using System.Collections.Generic;
using Galmevo.CommonDesign;

namespace Galmevo.SPTunnels
{
    public partial class SPTBlast
    {
        /// <summary>
        /// The index (IndexValue) of the hole that fires first, by firing sequence; on equal
        /// sequence the earlier hole in the list wins. 0 when the list is empty.
        /// </summary>
        private int FirstFiringHole(List<BaseHole> holes)
        {
            BaseHole first = null;
            foreach (BaseHole hole in holes)
            {
                if (first == null || hole.HoleFiringSequence < first.HoleFiringSequence)
                    first = hole;
            }
            return first == null ? 0 : first.IndexValue;
        }
    }
}

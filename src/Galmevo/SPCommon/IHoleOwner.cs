using System.Collections.Generic;
using Galmevo.CommonDesign;

namespace Galmevo.SPCommon
{
    /// <summary>
    /// An entity owner that holds holes.
    /// </summary>
    public interface IHoleOwner
    {
        IEnumerable<BaseHole> Holes();
    }
}

using System.Collections.Generic;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;

namespace Galmevo.SPCommon
{
    /// <summary>
    /// An entity owner whose nodes (holes and other connection points) can be walked and picked.
    /// </summary>
    public interface INodeOwner
    {
        IEnumerable<BaseNode> Nodes();

        BaseHole FindNearestHole(IEditView EditView, int x, int y);
    }
}

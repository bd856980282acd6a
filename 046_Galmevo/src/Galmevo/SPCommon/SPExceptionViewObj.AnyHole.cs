using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using Galmevo.SPCommon.Classes;

namespace Galmevo.SPCommon
{
    public partial class SPExceptionViewObj
    {
        /// <summary>
        /// A view object of any kind of hole (the tunnel holes' derive from it): every element is
        /// drawn, the label only when showLabels is set; no Voronoi cells.
        /// </summary>
        public SPExceptionViewObj(BaseHole entity, IDataView viewer, SPHoleException mode, bool showLabels)
        {
            Entity = entity;
            Viewer = viewer;
            _Mode = mode;
            _DrawElements = showLabels ? DrawElements.All : DrawElements.All & ~DrawElements.Label;
        }
    }
}

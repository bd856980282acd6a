using Galmevo.EVLibrary;
using Galmevo.EVLibrary.Classes;
using Galmevo.EVLibrary.ViewObjects;

namespace Galmevo.SPCommon.ViewObjects
{
    /// <summary>
    /// Class to handle the display of Surface objects.
    /// </summary>
    public class SPObjectMeshViewObject : EVMeshViewObject
    {
        /// <summary>
        /// Constructor requires a viewer instance as well as an instance of the surface object for which this object
        /// will be a delegate.
        /// </summary>
        /// <param name="surface">Reference to data surface delegate.</param>
        /// <param name="viewer">Reference the the viewer rendering the display.</param>
        public SPObjectMeshViewObject(EVObjectMeshClass surface, IDataView viewer) : base(surface, viewer) { }

        /// <summary>
        /// The outline is empty, so stretching and dragging show no preview for this surface.
        /// </summary>
        public override void DrawStretchOutline(int gripIndex, T3DVector offset)
        {
        }

        public override void DrawDragOutline(T3DVector offset)
        {
        }

        /// <summary>
        /// Extents come from the surface entity itself instead of the base mesh view object.
        /// </summary>
        public override void GetExtents(T3DRectPrism rect)
        {
            ((BaseEntity)_Surface).GetExtents(rect);
        }

        /// <summary>
        /// Join is never done on this surface, and CanJoin returns false for every grip.
        /// </summary>
        public override bool Join(int mouseX, int mouseY, int targetGrip, ref T3DVector coords)
        {
            return false;
        }

        public override bool CanJoin(int grip)
        {
            return false;
        }
    }
}

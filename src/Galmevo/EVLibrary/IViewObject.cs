/*
 * A drawable view of one entity. It draws for a set of ViewObjectMode values, outlines drags and
 * stretches by an offset, and reports its extents.
 */
using Calnoza.Utils;

namespace Galmevo.EVLibrary
{
    public interface IViewObject
    {
        IDataView Viewer { get; set; }

        // draw
        void Draw(Set<ViewObjectMode> mode);
        void ShowSelection();
        void DrawStretchOutline(int gripIndex, T3DVector offset);
        void DrawDragOutline(T3DVector offset);

        void GetExtents(T3DRectPrism rect);

        BaseEntity Entity { get; }
        EVBaseGroupViewObj Group { get; set; }
    }
}

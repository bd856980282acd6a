/*
 * Shows a group entity by building a view object for each of its entities at construction and
 * handing drawing to them, with each member's Group set to this object. The selection frame comes
 * from the group entity's own world extents projected to the screen. DrawDragOutline draws that
 * frame moved by the same offset as the members' outlines.
 */
using System.Collections.Generic;
using System.Drawing;
using Calnoza.Utils;

namespace Galmevo.EVLibrary
{
    /// <summary>
    /// Draws a group entity by drawing its entities' view objects; when selected, a frame
    /// (DrawGroup) round them.
    /// </summary>
    public class EVBaseGroupViewObj : EVBaseViewObject
    {
        /// <summary>
        /// Filled only by the constructor, so entities added to the group later get no view object
        /// here until a new group view object is built.
        /// </summary>
        private readonly List<IViewObject> _Members = new List<IViewObject>();

        public EVBaseGroupViewObj(BaseGroupEntity group, IDataView viewer)
        {
            Entity = group;
            Viewer = viewer;
            foreach (BaseEntity entity in group.SubEntities)
            {
                IViewObject member = entity.GetViewObject(viewer);
                // Entities with no view object for this viewer are skipped rather than stored as
                // null.
                if (member == null) continue;
                member.Group = this;
                _Members.Add(member);
            }
        }

        public IEnumerable<IViewObject> Members => _Members;

        public override void Draw(Set<ViewObjectMode> mode)
        {
            // In selection mode the group registers itself for picking before its members draw in
            // the same mode; nothing is registered when there is no OpenGL control.
            if (mode.Contains(ViewObjectMode.Selection))
                glControl?.AddSelectName(this);
            foreach (IViewObject member in _Members)
                member.Draw(mode);
        }

        public override void ShowSelection()
        {
            DrawGroup(new T3DVector(0, 0, 0));
        }

        public override void DrawDragOutline(T3DVector offset)
        {
            foreach (IViewObject member in _Members)
                member.DrawDragOutline(offset);
            DrawGroup(offset);
        }

        /// <summary>The frame round the group's entities, moved by offset.</summary>
        protected virtual void DrawGroup(T3DVector offset)
        {
            EVOpenGLControl view = glControl;
            // Without an OpenGL control there is nothing to draw on, and GetExtents is never
            // reached.
            if (view == null) return;
            Point min = new Point(), max = new Point();
            GetExtents(offset, ref min, ref max);
            view.DrawSelectRectangle(Rectangle.FromLTRB(min.X, min.Y, max.X, max.Y));
        }

        /// <summary>The screen box of the group's extents moved by offset.</summary>
        protected void GetExtents(T3DVector offset, ref Point min, ref Point max)
        {
            var rect = new T3DRectPrism();
            Entity.GetExtents(rect);
            EVOpenGLControl view = glControl;
            // Both corners are projected and then ordered, because projection need not keep the
            // world minimum corner at the screen minimum.
            Point a = view.WorldToScreen(rect.MinPt.Add(offset));
            Point b = view.WorldToScreen(rect.MaxPt.Add(offset));
            min = new Point(System.Math.Min(a.X, b.X), System.Math.Min(a.Y, b.Y));
            max = new Point(System.Math.Max(a.X, b.X), System.Math.Max(a.Y, b.Y));
        }
    }
}

using System;
using System.Drawing;
using Calnoza.Utils;

namespace Galmevo.EVLibrary
{
    /// <summary>
    /// Base of the objects that draw one entity in one view. The defaults draw nothing;
    /// each entity's view object overrides what it shows.
    /// </summary>
    public abstract class EVBaseViewObject : IViewObject
    {
        public IDataView Viewer { get; set; }
        public BaseEntity Entity { get; set; }
        public EVBaseGroupViewObj Group { get; set; }

        /// <summary>Set by a view object that draws behind the others (ties true, surfaces false).</summary>
        protected bool _BackgroundDraw;

        /// <summary>The OpenGL view this object draws into, when its viewer is one.</summary>
        public EVOpenGLControl glControl { get { return Viewer as EVOpenGLControl; } }

        public ILayer Layer { get { return Entity.Layer; } }

        public virtual bool Stretchable { get { return true; } }

        public int NumGrips { get { return Entity.GripCount(); } }

        public virtual void Draw(Set<ViewObjectMode> mode) { }
        public virtual void ShowSelection() { }
        public virtual void DrawSelection() { ShowSelection(); }
        /// <summary>Draws the object for picking (the view's selection pass); by default its Draw in selection mode.</summary>
        public virtual void DrawForPicking() { Draw(new Set<ViewObjectMode>(ViewObjectMode.Selection)); }
        public virtual void DrawStretchOutline(int gripIndex, T3DVector offset) { }
        public virtual void DrawDragOutline(T3DVector offset) { }
        public virtual void DrawRotateOutline(double offset, T3DVector normal, T3DTransform trans) { }
        public virtual void GetExtents(T3DRectPrism rect) { Entity.GetExtents(rect); }
        public virtual bool CanJoin(int grip) { return false; }
        public virtual bool Join(int mouseX, int mouseY, int targetGrip, ref T3DVector coords) { return false; }
        public virtual void FreeGlResources() { }

        /// <summary>Frees the OpenGL resources the object holds; the view calls it when it closes.</summary>
        public virtual void Dispose() { FreeGlResources(); }

        /// <summary>Objects that can be drawn in one batch with others of their kind.</summary>
        public virtual bool AccelerateDraw() { return false; }
        public virtual void DrawFast(Set<ViewObjectMode> mode, ref int flags) { Draw(mode); }
        public virtual void CloseDrawFast(ref int flags) { }

        /// <summary>How many pixels from a grip's centre the mouse may be and still hit it.</summary>
        protected const int GripTolerance = 4;

        /// <summary>Index of the grip under the mouse, or -1 when none is.</summary>
        public virtual int CheckGrips(int mouseX, int mouseY)
        {
            EVOpenGLControl view = glControl;
            if (view == null) return -1;
            int index = 0;
            foreach (T3DVector grip in Entity.Grips())
            {
                Point p = view.WorldToScreen(grip);
                if (Math.Abs(p.X - mouseX) <= GripTolerance && Math.Abs(p.Y - mouseY) <= GripTolerance) return index;
                index++;
            }
            return -1;
        }
    }
}

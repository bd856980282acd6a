using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Calnoza.Utils;

namespace Galmevo.EVLibrary
{
    /// <summary>
    /// A view the tools work in: turns mouse positions into world points and back, draws the
    /// tools' rubber bands, picks the objects under the mouse and passes on the mouse and keys.
    /// </summary>
    public interface IEditView
    {
        Cursor ViewCursor { get; set; }
        T3DVector ScreenNormal { get; }
        T3DVector UpVector { get; }
        T3DVector WorldViewer { get; }
        T3DVector CentreView { get; }
        bool ShowAxes { get; set; }
        bool ShowGrid { get; set; }
        bool ShowGridLabels { get; set; }
        bool SnapToGrid { get; set; }
        Set<ViewObjectMode> ViewMode { get; }

        void RefreshViewImmediate(Region region = null);
        void ScreenToWorld(int xs, int ys, T3DVector position);
        T3DVector ScreenToWorld(int xs, int ys);
        T3DVector ScreenToWorld(Point p);
        Point WorldToScreen(T3DVector p);
        OpenTK.Vector3 WorldToScreen(double x, double y, double z);
        bool WorldToScreen(T3DVector coords, out float xs, out float ys);
        bool CheckPointInClipBox(T3DVector pt);
        bool WorldToScreen(double x, double y, double z, out Point point);
        bool SetMouseRefPoint(T3DVector refPoint);
        bool SetMouseRefPoint(T3DVector refPoint, bool moveCursor);
        void SnapPointToGrid(T3DVector point);
        void DrawPolyline(List<Point> coords, int mode);
        void DrawPolyline(List<Point> coords, int mode, Color color);
        void DrawPolyline(List<Point> coords, int mode, Color color, BaseLayer.LayerLineStyle lineStyle);
        void DrawCircle(Point centre, int radius, Color color, float lineWidth);
        void DrawTapeMeasure(Point p1, Point p2);
        void DrawSelectRectangle(Rectangle r);
        void ZoomAll();
        void ZoomIn();
        void ZoomOut();
        void UndoZoom();
        void ZoomToRect(Rectangle dragRect);

        /// <summary>The view object drawn under the mouse and the data it gave with its pick name.</summary>
        bool TestPickObject(int x, int y, out object picked, out object data, bool selectedOnly);

        /// <summary>The selected view object with a grip under the mouse, and that grip's index.</summary>
        bool TestGripObject(int x, int y, out object picked, out int grip);

        bool Focus();

        event MouseEventHandler MouseDown;
        event MouseEventHandler MouseMove;
        event MouseEventHandler MouseWheel;
        event EventHandler MouseLeave;
        event MouseEventHandler MouseUp;
        event MouseEventHandler MouseClick;
        event EventHandler DoubleClick;
        event KeyPressEventHandler KeyPress;
        event KeyEventHandler KeyDown;
        event KeyEventHandler KeyUp;
    }
}

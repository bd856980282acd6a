namespace Galmevo.EVLibrary;

using System.Collections.Generic;
using System.Drawing;
using OpenTK.Graphics.OpenGL;

// Members the main window calls on the view: world-coordinate polylines and the data-spread check.
public partial class EVOpenGLControl
{
    /// <summary>How DrawPolyline joins world points: an open strip or a closed loop.</summary>
    public enum OpenGLLineDrawTypes
    {
        Simple,
        ClosedLine
    }

    /// <summary>Data that spans more than this (metres) in plan holds objects far from the rest.</summary>
    public const double DataExceedanceLimit = 100000.0;

    /// <summary>
    /// True when the view objects' data extents span more than DataExceedanceLimit in X or Y,
    /// i.e. some objects lie far away from the rest of the data.
    /// </summary>
    public bool DataExceedance
    {
        get
        {
            UpdateExtents();
            if (_DataExtents.IsEmpty) return false;
            return _DataExtents.MaxX - _DataExtents.MinX > DataExceedanceLimit
                || _DataExtents.MaxY - _DataExtents.MinY > DataExceedanceLimit;
        }
    }

    /// <summary>Draws a polyline given in world coordinates.</summary>
    public void DrawPolyline(List<T3DVector> coords, OpenGLLineDrawTypes drawType, Color color)
    {
        if (coords == null || coords.Count == 0) return;
        GL.Color3(color);
        GL.LineWidth(1f);
        GL.Begin(drawType == OpenGLLineDrawTypes.ClosedLine ? PrimitiveType.LineLoop : PrimitiveType.LineStrip);
        foreach (T3DVector pt in coords)
            GL.Vertex3(((IGLConverter)this).WorldToVector3(pt));
        GL.End();
    }
}

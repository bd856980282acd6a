using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text.RegularExpressions;
using OpenTK;
using OpenTK.Graphics.OpenGL;

namespace Galmevo.EVLibrary
{
    /// <summary>The view switches the forms set (background, grid, zoom, grade line) and a few drawing helpers of the view objects.</summary>
    public partial class EVOpenGLControl
    {
        private bool _GradeLineActive;

        /// <summary>Draws on black instead of white; black drawing colours turn white.</summary>
        public bool BlackBackground
        {
            get { return _BlackBackground; }
            set
            {
                _BlackBackground = value;
                BackColor = value ? Color.Black : Color.White;
                Invalidate();
            }
        }

        /// <summary>Whether the view shows its grid.</summary>
        public EVGridMode GridMode
        {
            get { return ShowGrid ? EVGridMode.Simple : EVGridMode.None; }
            set { ShowGrid = value != EVGridMode.None; }
        }

        /// <summary>The grid spacing in metres.</summary>
        public double SimpleGridSpacing
        {
            get { return _GridObject.SimpleGridSpacing; }
            set { _GridObject.SimpleGridSpacing = value; Invalidate(); }
        }

        /// <summary>Whether the view can be reached with the Tab key.</summary>
        public bool AllowTabSelected
        {
            get { return TabStop; }
            set { TabStop = value; }
        }

        /// <summary>How the mouse wheel zooms the view.</summary>
        public ZoomMode Zoomable
        {
            get { return _Zoomable; }
            set { _Zoomable = value; }
        }

        /// <summary>Shows the no-data message instead of the data.</summary>
        public bool NoDataToDisplay
        {
            get { return _NoDataToDisplay; }
            set { _NoDataToDisplay = value; Invalidate(); }
        }

        public EVGradeLineObject GradeLineObject
        {
            get { return _GradeLineObject; }
            set { _GradeLineObject = value; Invalidate(); }
        }

        /// <summary>Whether the grade line object is drawn.</summary>
        public bool GradeLineActive
        {
            get { return _GradeLineActive; }
            set { _GradeLineActive = value; Invalidate(); }
        }

        /// <summary>The OpenGL version of the current context (0.0 when none can be read).</summary>
        public static Version GetGLVersion()
        {
            string s = GL.GetString(StringName.Version);
            Match m = Regex.Match(s ?? "", @"^(\d+)\.(\d+)");
            return m.Success ? new Version(int.Parse(m.Groups[1].Value), int.Parse(m.Groups[2].Value)) : new Version(0, 0);
        }

        /// <summary>True when the GL screen point lies inside the view.</summary>
        public bool PtInScreen(Point p)
        {
            return p.X >= 0 && p.X <= Width && p.Y >= 0 && p.Y <= Height;
        }

        /// <summary>As DrawString with a box and centring (the text printer keeps its own glyph cache).</summary>
        public void DrawStringCached(string s, PointF p, Color color, Color background, float size, bool boxed, bool centre)
        {
            DrawString(s, p, color, background, size, boxed, centre);
        }

        /// <summary>The outline of a polygon of world points.</summary>
        public void DrawUnfilledPolygon(List<T3DVector> coords, Color color)
        {
            GL.Color4(color);
            GL.Begin(PrimitiveType.LineLoop);
            foreach (T3DVector p in coords) GL.Vertex3(WorldToVector3(p));
            GL.End();
        }

        /// <summary>A convex polygon of world points filled with one colour and outlined with another.</summary>
        public void DrawFilledConvexPolygon(List<T3DVector> coords, Color borderColor, Color fillColor)
        {
            GL.Color4(fillColor);
            GL.Begin(PrimitiveType.Polygon);
            foreach (T3DVector p in coords) GL.Vertex3(WorldToVector3(p));
            GL.End();
            DrawUnfilledPolygon(coords, borderColor);
        }

        /// <summary>A filled circle in the XY plane around a GL point, with an outline in another colour.</summary>
        public void DrawSmoothWorldCircleFillBound(Vector3 p, float r, Color borderColor, Color fillColor)
        {
            DrawSmoothWorldCircleFill(p, r, fillColor);
            GL.Color4(borderColor);
            GL.Begin(PrimitiveType.LineLoop);
            for (int k = 0; k < 18; k++)
                GL.Vertex3(p.X + SmoothCircleData[k, 0] * r, p.Y + SmoothCircleData[k, 1] * r, p.Z);
            GL.End();
        }

        /// <summary>A circle around a world point facing the eye: filled with innerColor (unless empty), outlined with color.</summary>
        public void DrawPerpendicularCircle(T3DVector p, double r, Color color, Color innerColor)
        {
            Vector3 c = WorldToVector3(p);
            Vector3 eye = _Viewport.EyeLine;
            if (eye.LengthSquared == 0) eye = Vector3.UnitZ;
            Vector3 right = Vector3.Cross(eye, _Viewport.EyeUpVector);
            if (right.LengthSquared == 0) right = Vector3.UnitX;
            right = Vector3.Normalize(right);
            Vector3 up = Vector3.Normalize(Vector3.Cross(right, eye));
            float rf = (float)r;

            if (innerColor != Color.Empty)
            {
                GL.Color4(innerColor);
                GL.Begin(PrimitiveType.Polygon);
                for (int k = 0; k < 18; k++)
                    GL.Vertex3(c + right * (float)SmoothCircleData[k, 0] * rf + up * (float)SmoothCircleData[k, 1] * rf);
                GL.End();
            }
            GL.Color4(color);
            GL.Begin(PrimitiveType.LineLoop);
            for (int k = 0; k < 18; k++)
                GL.Vertex3(c + right * (float)SmoothCircleData[k, 0] * rf + up * (float)SmoothCircleData[k, 1] * rf);
            GL.End();
        }
    }
}

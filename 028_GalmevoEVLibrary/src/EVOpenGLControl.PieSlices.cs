using System;
using System.Drawing;
using OpenTK.Graphics.OpenGL;

namespace Galmevo.EVLibrary
{
	public partial class EVOpenGLControl
	{
		/// <summary>
		/// A full circle cut into count equal slices, slice i filled with colors[i] (starting at
		/// angle 0 and going anticlockwise), then the rim and the slice edges drawn in outline.
		/// </summary>
		public void DrawPie(T3DVector centre, double radius, int count, Color[] colors, Color outline)
		{
			if (count <= 0 || colors == null)
				return;
			double slice = 2 * Math.PI / count;
			for (int i = 0; i < count && i < colors.Length; i++)
				DrawPie(centre, radius, i * slice, (i + 1) * slice, colors[i]);

			var c = WorldToVector3(centre);
			GL.LineWidth(1.0f);
			GL.Color4(outline);
			GL.Begin(PrimitiveType.LineLoop);
			for (int i = 0; i < 36; i++)
				GL.Vertex3(c.X + Math.Cos(i * Math.PI / 18) * radius, c.Y + Math.Sin(i * Math.PI / 18) * radius, c.Z);
			GL.End();
			GL.Begin(PrimitiveType.Lines);
			for (int i = 0; i < count && count > 1; i++)
			{
				GL.Vertex3(c.X, c.Y, c.Z);
				GL.Vertex3(c.X + Math.Cos(i * slice) * radius, c.Y + Math.Sin(i * slice) * radius, c.Z);
			}
			GL.End();
		}
	}
}

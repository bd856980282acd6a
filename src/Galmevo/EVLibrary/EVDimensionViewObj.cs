using System;
using QuateLio;
using OpenTK.Graphics.OpenGL;
using System.Drawing;
using Calnoza.WinForms;
using Calnoza.Utils;
using System.Windows.Forms;

namespace Galmevo.EVLibrary
{
	/// <summary>
	/// Draws a dimension either as a screen-space line with end marks and a distance label, or as a
	/// single world-space line when picking.
	/// </summary>
	public class EVDimensionViewObj : EVBaseViewObject, IViewObject
	{
		private EVDimensionClass _Dimension { get { return Entity as EVDimensionClass; } }

		public EVDimensionViewObj(EVDimensionClass dim, IDataView viewer)
		{
			Entity = dim;
			Viewer = viewer;
		}

		//
		// Draw the dimension
		//
		public override void Draw(Set<ViewObjectMode> mode)
		{
			//
			// Set the line width
			//
			GL.Color3(glControl.GetColor(Layer.LayerColor));
			GL.LineWidth(1);

			//
			// If in selection mode, draw a line instead
			//
			if(mode.Contains(ViewObjectMode.Selection))
			{
				if(!Layer.Frozen)
				{
					glControl.AddSelectName(this);
					GL.Begin(PrimitiveType.Lines);
					// Picking uses a plain world-space line so the whole span between the two
					// points is selectable, not just the label or end marks.
					GL.Vertex3((glControl as IGLConverter).WorldToVector3(_Dimension.Coords));
					GL.Vertex3((glControl as IGLConverter).WorldToVector3(_Dimension.EndCoords));
					GL.End();
				}
				// Returns before DrawDimension so nothing is drawn twice into the pick buffer, and
				// frozen layers are drawn nothing at all.
				return;
			}

			// Thumbnails skip the text, so the dimension is drawn as a line with end marks only.
			DrawDimension(!mode.Contains(ViewObjectMode.Thumbnail));

			//
			// Show the selection
			//
			if(_Dimension.Selected)
				ShowSelection();
		}

		//
		// Show the current selection for the dimension
		//
		public override void ShowSelection()
		{
			//
			// Draw the grip
			//
			GL.Disable(EnableCap.DepthTest);
			glControl.Prepare2DGraphics();
			glControl.DrawGrip(_Dimension.Coords, Layer.Locked);
			glControl.DrawGrip(_Dimension.EndCoords, Layer.Locked);
			glControl.End2DGraphics();
			GL.Enable(EnableCap.DepthTest);
		}

		//
		// Stretch outline function, called whilst stretching
		//
		public override void DrawStretchOutline(int gripIndex, T3DVector offset)
		{
			// Set initial line width
			GL.Color3(glControl.GetColor(Layer.LayerColor));
			GL.LineWidth(1);

			T3DVector t = new T3DVector(_Dimension.Coords);
			// Grip 0 moves the start point and grip 1 the end point; any other index draws the
			// dimension unchanged.
			if(gripIndex == 0) t.AddVector(offset);

			T3DVector n = new T3DVector(_Dimension.EndCoords);
			if(gripIndex == 1) n.AddVector(offset);

			// Draw dimension
			GL.Begin(PrimitiveType.Lines);
			GL.Vertex3((glControl as IGLConverter).WorldToVector3(t));
			GL.Vertex3((glControl as IGLConverter).WorldToVector3(n));
			GL.End();
		}

		//
		// Draw dragging outline
		//
		public override void DrawDragOutline(T3DVector offset)
		{
			// Set initial line width
			GL.Color3(glControl.GetColor(Layer.LayerColor));
			GL.LineWidth(1);

			// Work out where the offset has moved the dimension to
			T3DVector t = new T3DVector(_Dimension.Coords);
			t.AddVector(offset);

			T3DVector n = new T3DVector(_Dimension.EndCoords);
			n.AddVector(offset);

			// Draw dimension
			GL.Begin(PrimitiveType.Lines);
			GL.Vertex3((glControl as IGLConverter).WorldToVector3(t));
			GL.Vertex3((glControl as IGLConverter).WorldToVector3(n));
			GL.End();
		}

		//
		// Expand a rect prism to include this viewobject
		//
		public override void GetExtents(T3DRectPrism rect)
		{
			rect.Include(_Dimension.Coords);
			rect.Include(_Dimension.EndCoords);
		}

		/// <summary>
		/// Grips 0 and 1 snap to the exact end points; any other grip snaps to the nearest point on
		/// the dimension to the mouse.
		/// </summary>
		public override bool Join(int mouseX, int mouseY, int targetGrip, ref T3DVector coords)
		{
			if (targetGrip == 0)
			{
				coords.AssignData(_Dimension.Coords);
			}
			else if(targetGrip == 1)
			{
				coords.AssignData(_Dimension.EndCoords);
			}
			else
			{
				Point pt1, pt2;
				glControl.WorldToScreen(_Dimension.Coords.X, _Dimension.Coords.Y, _Dimension.Coords.Z, out pt1);
				glControl.WorldToScreen(_Dimension.EndCoords.X, _Dimension.EndCoords.Y, _Dimension.EndCoords.Z, out pt2);

				T3DVector clientCoords1 = new T3DVector(pt1.X, pt1.Y, 0);
				T3DVector clientCoords2 = new T3DVector(pt2.X, pt2.Y, 0);
				T3DVector clientCoordsMousepos = new T3DVector(mouseX, mouseY, 0);
				double frac;
				// The closest point is found in screen space, and frac is its position along the
				// segment from the first to the second point.
				EVGeometricAlgor.FindClosestApproachSegment(clientCoordsMousepos, clientCoords1, clientCoords2, coords, out frac);
				frac = glControl.WorldFraction(_Dimension.Coords, _Dimension.EndCoords, frac);
				// Uses frac to interpolate in world space, so the result lies on the 3D segment.
				// For example frac 0.25 from X 10 to X 30 gives X 15.
				coords.X = _Dimension.Coords.X + frac * (_Dimension.EndCoords.X - _Dimension.Coords.X);
				coords.Y = _Dimension.Coords.Y + frac * (_Dimension.EndCoords.Y - _Dimension.Coords.Y);
				coords.Z = _Dimension.Coords.Z + frac * (_Dimension.EndCoords.Z - _Dimension.Coords.Z);
			}
			return true;
		}

		public override bool CanJoin(int grip)
		{
			return true;
		}

		#region Members

		//
		// Draw the dimension in 2D graphics mode
		//
		private readonly float HEAD_SIZE = 4;
		private readonly float LINE_SIZE = 10;

		private void DrawDimension(bool tryDrawText)
		{
			glControl.Prepare2DGraphics();

			// The finally keeps Prepare2DGraphics and End2DGraphics paired, even on the early
			// returns when a point cannot be projected to the screen.
			try
			{
				Point pt1, pt2;
				if (!glControl.WorldToGLScreen(_Dimension.Coords.X, _Dimension.Coords.Y, _Dimension.Coords.Z, out pt1))
					return;
				if(!glControl.WorldToGLScreen(_Dimension.EndCoords.X, _Dimension.EndCoords.Y, _Dimension.EndCoords.Z, out pt2))
					return;
				if(tryDrawText)
				{
					double len = EVGeometricAlgor.Distance3D(_Dimension.Coords, _Dimension.EndCoords);
					string str;
					// Feet-and-inches display uses a fixed "f2" format; every other unit uses the
					// user's decimal-place setting, with 1 as the default.
					if (!UnitsMgr.IsMetric && UnitsMgr.ImperialFeetAndInches)
						str = UnitsMgr.DisplayStrWithUnits(len, UnitType.Length, "f2");
					else
					{
						int decimals = AppUtils.UserData.asInteger("Tunnels/DimensionsDecimalPlaces", 1);
						str = UnitsMgr.DisplayStrWithUnits(len, UnitType.Length, String.Format("F{0:d}", decimals));
					}
					DrawWithText(pt1, pt2, str);
				}
				else
					DrawSimpleNoText(pt1, pt2);
			}
			finally
			{
				glControl.End2DGraphics();
			}
		}

		private void DrawSimpleNoText( Point p1, Point p2 )
		{
			float dx = p2.X - p1.X;
			float dy = p2.Y - p1.Y;
			float len = (float) Math.Sqrt(dx * dx + dy * dy);
			// A zero screen length would divide by zero in the end marks, so a dimension seen
			// end-on draws nothing.
			if (len == 0) return;

			// Draw the line
			glControl.SetLineStyle(Layer.LineStyle);
			GL.Begin(PrimitiveType.Lines);
			GL.Vertex2(p1.X, p1.Y);
			GL.Vertex2(p2.X, p2.Y);
			GL.End();
			glControl.ResetLineStyle();

			// Draw the "X" arrows on either end
			GL.Begin(PrimitiveType.Lines);
			// (-dy, dx)/len is the unit perpendicular, so each end mark is a tick HEAD_SIZE pixels
			// either side of the end point, 8 pixels long in all.
			GL.Vertex2(p2.X - HEAD_SIZE * dy / len, p2.Y + HEAD_SIZE * dx / len);
			GL.Vertex2(p2.X + HEAD_SIZE * dy / len, p2.Y - HEAD_SIZE * dx / len);

			GL.Vertex2(p1.X - HEAD_SIZE * dy / len, p1.Y + HEAD_SIZE * dx / len);
			GL.Vertex2(p1.X + HEAD_SIZE * dy / len, p1.Y - HEAD_SIZE * dx / len);
			GL.End();
		}

		private void DrawAdvanced( Point p1, Point p2, string s )
		{
			float dx = p2.X - p1.X;
			float dy = p2.Y - p1.Y;
			float len = (float) Math.Sqrt(dx * dx + dy * dy);
			if (len == 0) return;
			// Normalised here so later offsets are in whole pixels; for example a 30-by-40 span
			// gives dx 0.6 and dy 0.8.
			dx /= len;
			dy /= len;

			PointF mid = new PointF((p1.X + p2.X) / 2f, (p1.Y + p2.Y) / 2f);

			// Draw the lines on either end
			GL.Begin(PrimitiveType.Lines);
			GL.Vertex2(p1.X - dy * LINE_SIZE, p1.Y + dx * LINE_SIZE);
			GL.Vertex2(p1.X + dy * LINE_SIZE, p1.Y - dx * LINE_SIZE);

			// Extension stubs run LINE_SIZE pixels outward beyond each end point, and the
			// arrowheads point outward from the ends.
			GL.Vertex2(p1.X - dx * LINE_SIZE, p1.Y - dy * LINE_SIZE);
			GL.Vertex2(p1.X, p1.Y);

			// Draw the arrows at p1
			GL.Vertex2(p1.X - dy * HEAD_SIZE - dx * HEAD_SIZE, p1.Y + dx * HEAD_SIZE - dy * HEAD_SIZE);
			GL.Vertex2(p1.X, p1.Y);

			GL.Vertex2(p1.X + dy * HEAD_SIZE - dx * HEAD_SIZE, p1.Y - dx * HEAD_SIZE - dy * HEAD_SIZE);
			GL.Vertex2(p1.X, p1.Y);

			GL.Vertex2(p2.X - dy * LINE_SIZE, p2.Y + dx * LINE_SIZE);
			GL.Vertex2(p2.X + dy * LINE_SIZE, p2.Y - dx * LINE_SIZE);

			GL.Vertex2(p2.X + dx * LINE_SIZE, p2.Y + dy * LINE_SIZE);
			GL.Vertex2(p2.X, p2.Y);
	
			// .. and at p2
			GL.Vertex2(p2.X + dy * HEAD_SIZE + dx * HEAD_SIZE, p2.Y - dx * HEAD_SIZE + dy * HEAD_SIZE);
			GL.Vertex2(p2.X, p2.Y);

			GL.Vertex2(p2.X - dy * HEAD_SIZE + dx * HEAD_SIZE, p2.Y + dx * HEAD_SIZE + dy * HEAD_SIZE);
			GL.Vertex2(p2.X, p2.Y);

			GL.End();

			// Place text
			RectangleF rect = glControl.MeasureString(s);
			SizeF disp;

			// A slope over 5 to 1 counts as mainly vertical or mainly horizontal; other angles
			// shift the label half a LINE_SIZE off the line's perpendicular.
			if (Math.Abs(dy) > 5*Math.Abs(dx))		// Mainly vertical dimension
				disp = new SizeF(LINE_SIZE / 2, rect.Height / 2);
			else if (Math.Abs(dx) > 5 * Math.Abs(dy))	// Mainly horizontal dimension
				disp = new SizeF(-rect.Width / 2, -LINE_SIZE / 2);
			else
				disp = new SizeF(( dy * LINE_SIZE - rect.Width)/ 2, (-dx * LINE_SIZE - rect.Height) / 2);

			glControl.DrawString(s, Point.Round(mid + disp), glControl.GetColor(Layer.LayerColor));
		}

		private void DrawWithText(Point p1, Point p2, String s)
		{
			float dx = p2.X - p1.X;		// Point to point - X component
			float dy = p2.Y - p1.Y;		// .. and Y component
			float len = (float) Math.Sqrt(dx * dx + dy * dy);
			if (len == 0) return;

			RectangleF rect = glControl.MeasureString(s);
			// Compares the label's diagonal with the screen length. If the label could not fit
			// between the ends, the dimension is drawn without an inline gap.
			if (Math.Sqrt(rect.Width * rect.Width + rect.Height * rect.Height) >= Math.Sqrt(dx * dx + dy * dy))
			{
				// Text is too big for room - display dimension anyway
				if (_Dimension.AdvancedMode)
					DrawAdvanced(p1, p2, s);
				else
					DrawSimpleNoText(p1, p2);
				return;
			}

			// Draw the text
			glControl.DrawString(s, new Point(Convert.ToInt32(p1.X + p2.X - rect.Width) / 2, Convert.ToInt32(p1.Y + p2.Y + rect.Height) / 2), glControl.GetColor(Layer.LayerColor));

			// Work out the distance from the centre of the text where the line needs to have a gap for the text
			double ix, iy;
			// dx and dy are not normalised here; only their direction matters to
			// GetRectIntercepts.
			GetRectIntercepts(rect, dx, dy, out ix, out iy);

			// Draw the line from p1 to (-ix,-iy) relative to centre, next draw from (ix,iy) relative to centre to p2
			glControl.SetLineStyle(Layer.LineStyle);
			GL.Begin(PrimitiveType.Lines);
			GL.Vertex2(p1.X, p1.Y);
			// The line is broken around the midpoint by ±(ix, iy), leaving a gap where the label
			// is drawn.
			GL.Vertex2(p1.X + 0.5 * dx - ix, p1.Y + 0.5 * dy - iy);
			GL.Vertex2(p1.X + 0.5 * dx + ix, p1.Y + 0.5 * dy + iy);
			GL.Vertex2(p2.X, p2.Y);
			GL.End();
			glControl.ResetLineStyle();

			// Draw the arrowheads
			GL.Begin(PrimitiveType.Lines);
			GL.Vertex2(p2.X - HEAD_SIZE * dy / len, p2.Y + HEAD_SIZE * dx / len);
			GL.Vertex2(p2.X + HEAD_SIZE * dy / len, p2.Y - HEAD_SIZE * dx / len);

			GL.Vertex2(p1.X - HEAD_SIZE * dy / len, p1.Y + HEAD_SIZE * dx / len);
			GL.Vertex2(p1.X + HEAD_SIZE * dy / len, p1.Y - HEAD_SIZE * dx / len);
			GL.End();
		}

		// Calculate the distances you need to go along the projection from the point to the edge of the outside of the rectangle
		void GetRectIntercepts(RectangleF rect, double a, double b, out double xx, out double yy)
		{
			// Compares slopes to decide whether a ray from the centre leaves the rectangle through
			// the top/bottom or the sides. For example a 100-by-20 box hit along (1, 1) exits the
			// top at x 10, y 10.
			if (Math.Abs(b) * rect.Width > Math.Abs(a) * rect.Height)	// Line strikes top/bottom edge
			{
				xx = a * rect.Height / (2 * b);
				yy = rect.Height / 2;
			}
			else
			{
				xx = rect.Width / 2;
				yy = b * rect.Width / (2 * a);
			}

			// Flips the result when the direction points toward negative x or y, so (xx, yy)
			// always points the same way as (a, b).
			if (a * rect.Height < -b * rect.Width)
			{
				xx = -xx;
				yy = -yy;
			}
		}

		#endregion
	}
}

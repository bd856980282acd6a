using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using Calnoza.Utils;
using OpenTK.Graphics.OpenGL;

using Galmevo.EVLibrary;
using static Galmevo.EVLibrary.BaseLayer;
using QuateLio;

#region SPCommon namespace
#if !WWW // excludes from WWW
namespace Galmevo.SPCommon
{
	public class SPEBSTimingLineViewObj : EVBaseViewObject, IViewObject
	{
		private SPEBSTimingLine _TimingLine { get { return (SPEBSTimingLine) Entity; } }

		private SPBlast Blast
		{
			get { return Entity.Owner == null ? null : Entity.Owner as SPBlast; }
		}

		public SPEBSTimingLineViewObj(SPEBSTimingLine entity, IDataView viewer)
		{
			Entity = entity;
			Viewer = viewer;
		}

		/// <summary>
		/// Draw the view object for picking
		/// </summary>
		public override void DrawForPicking()
		{
			if (!_TimingLine.Layer.Frozen)
			{
				glControl.AddSelectName(this);
				GL.Begin(BeginMode.LineStrip);
				foreach (T3DVector coord in _TimingLine.CoordsList)
				{
					GL.Vertex3(glControl.WorldToVector3(coord));
				}
				GL.End();
				if (_TimingLine.Style == EBSTimingLineStyle.EBS_AdvBurn && _TimingLine.CoordsList.Count > 1)
				{
					GL.Begin(BeginMode.LineStrip);
					T3DVector dir = _TimingLine.CoordsList[1] - _TimingLine.CoordsList[0];
					dir.Normalize();
					dir.Scale(20);
					T3DVector end1 = new T3DVector(dir);
					end1.Rotate(T3DVector.ZUnitVector, Math.PI / 2 + _TimingLine.Angle1 * Math.PI / 180.0);
					end1.AddVector(_TimingLine.CoordsList[0]);
					GL.Vertex3(end1.X - glControl.Origin.X, end1.Y - glControl.Origin.Y, end1.Z - glControl.Origin.Z);
					GL.Vertex3(_TimingLine.CoordsList[0].X - glControl.Origin.X, _TimingLine.CoordsList[0].Y - glControl.Origin.Y, _TimingLine.CoordsList[0].Z - glControl.Origin.Z);
					T3DVector end2 = new T3DVector(dir);
					end2.Rotate(T3DVector.ZUnitVector, -(Math.PI / 2 + _TimingLine.Angle2 * Math.PI / 180.0));
					end2.AddVector(_TimingLine.CoordsList[0]);
					GL.Vertex3(end2.X - glControl.Origin.X, end2.Y - glControl.Origin.Y, end2.Z - glControl.Origin.Z);
					GL.End();

					Point start, finish;
					glControl.WorldToGLScreen(end1, out start);
					glControl.WorldToGLScreen(_TimingLine.CoordsList[0], out finish);
					double deltaX1 = -end1.X + _TimingLine.CoordsList[0].X;
					double deltaY1 = -end1.Y + _TimingLine.CoordsList[0].Y;
					float xDist = finish.X - start.X;
					float yDist = finish.Y - start.Y;
					float pixeldist = (float) Math.Sqrt((xDist*xDist) + (yDist*yDist));
					if (pixeldist != 0)
					{
						xDist = xDist/pixeldist;
						yDist = yDist/pixeldist;
						double cosine1 = Math.Cos(0.017453292519943295*_TimingLine.Angle1);
						string label = UnitsMgr.Convert(_TimingLine.BurdenRelief/cosine1, UnitType.Length).ToString("f1") +
						               " ";
						label = " " + label + " ";
						RectangleF txtSize = glControl.MeasureString(label);
						float xfinish = (start.X + finish.X)/2;
						float yfinish = (start.Y + finish.Y)/2;
						float xoff = xDist*txtSize.Width/2;
						float yoff = yDist*txtSize.Width/2;
						float xoff1 = -yDist*txtSize.Height;
						float yoff1 = xDist*txtSize.Height;
						T3DVector dummy = new T3DVector();
						GL.Begin(BeginMode.LineStrip);
						glControl.ScreenToWorld((int) (xfinish + xoff), (int) (yfinish + yoff), dummy);
						GL.Vertex3(glControl.WorldToVector3(dummy));
						glControl.ScreenToWorld((int) (xfinish + xoff - xoff1), (int) (yfinish + yoff - yoff1), dummy);
						GL.Vertex3(glControl.WorldToVector3(dummy));
						glControl.ScreenToWorld((int) (xfinish - xoff1*3/2), (int) (yfinish - yoff1*3/2), dummy);
						GL.Vertex3(glControl.WorldToVector3(dummy));
						glControl.ScreenToWorld((int) (xfinish - xoff - xoff1), (int) (yfinish - yoff - yoff1), dummy);
						GL.Vertex3(glControl.WorldToVector3(dummy));
						glControl.ScreenToWorld((int) (xfinish - xoff), (int) (yfinish - yoff), dummy);
						GL.Vertex3(glControl.WorldToVector3(dummy));
						GL.End();
					}

					glControl.WorldToGLScreen(end2, out finish);
					glControl.WorldToGLScreen(_TimingLine.CoordsList[0], out start);
					deltaX1 = -_TimingLine.CoordsList[0].X + end2.X;
					deltaY1 = -_TimingLine.CoordsList[0].Y + end2.Y;
					xDist = finish.X - start.X;
					yDist = finish.Y - start.Y;
					pixeldist = (float)Math.Sqrt((xDist * xDist) + (yDist * yDist));
					if (pixeldist != 0)
					{
						xDist = xDist / pixeldist;
						yDist = yDist / pixeldist;
						double cosine2 = Math.Cos(0.017453292519943295 * _TimingLine.Angle2);
						string label = UnitsMgr.Convert(_TimingLine.BurdenRelief / cosine2, UnitType.Length).ToString("f1") + " ";
						label = " " + label + " ";
						RectangleF txtSize = glControl.MeasureString(label);
						float xfinish = (start.X + finish.X) / 2;
						float yfinish = (start.Y + finish.Y) / 2;
						float xoff = xDist * txtSize.Width / 2;
						float yoff = yDist * txtSize.Width / 2;
						float xoff1 = -yDist * txtSize.Height;
						float yoff1 = xDist * txtSize.Height;
						T3DVector dummy = new T3DVector();
						GL.Begin(BeginMode.LineStrip);
						glControl.ScreenToWorld((int)(xfinish + xoff), (int)(yfinish + yoff), dummy);
						GL.Vertex3(glControl.WorldToVector3(dummy));
						glControl.ScreenToWorld((int)(xfinish + xoff - xoff1), (int)(yfinish + yoff - yoff1), dummy);
						GL.Vertex3(glControl.WorldToVector3(dummy));
						glControl.ScreenToWorld((int)(xfinish - xoff1 * 3 / 2), (int)(yfinish - yoff1 * 3 / 2), dummy);
						GL.Vertex3(glControl.WorldToVector3(dummy));
						glControl.ScreenToWorld((int)(xfinish - xoff - xoff1), (int)(yfinish - yoff - yoff1), dummy);
						GL.Vertex3(glControl.WorldToVector3(dummy));
						glControl.ScreenToWorld((int)(xfinish - xoff), (int)(yfinish - yoff), dummy);
						GL.Vertex3(glControl.WorldToVector3(dummy));
						GL.End();
					}
				}
			}
		}

		/// <summary>
		/// Draw the view object
		/// </summary>
		public override void Draw(Set<ViewObjectMode> mode)
		{
			Color color = _TimingLine.DisplayColor;
			GL.LineWidth(3);
			glControl.SetLineStyle(LayerLineStyle.Solid);
			GL.Color3(color);
			if (_TimingLine.Style == EBSTimingLineStyle.EBS_AdvBurn)
			{
				GL.Color3(Color.Red);
				glControl.DrawCircle(glControl.WorldToScreen(_TimingLine.CoordsList[0]), 5, Color.Red, 2);
				GL.LineStipple(1, 0xF0F0);
				GL.Enable(EnableCap.LineStipple);
				GL.Begin(BeginMode.LineStrip);
				foreach (T3DVector coord in _TimingLine.CoordsList)
				{
					GL.Vertex3(coord.X - glControl.Origin.X, coord.Y - glControl.Origin.Y, coord.Z - glControl.Origin.Z);
				}
				GL.End();
				GL.Disable(EnableCap.LineStipple);
				GL.Color3(color);
				if (_TimingLine.CoordsList.Count > 1)
				{
					GL.Begin(BeginMode.LineStrip);
					T3DVector end1 = new T3DVector(_TimingLine.AngleEnd1);
					T3DVector end2 = new T3DVector(_TimingLine.AngleEnd2);
					GL.Vertex3(end1.X - glControl.Origin.X, end1.Y - glControl.Origin.Y, end1.Z - glControl.Origin.Z);
					GL.Vertex3(_TimingLine.CoordsList[0].X - glControl.Origin.X, _TimingLine.CoordsList[0].Y - glControl.Origin.Y, _TimingLine.CoordsList[0].Z - glControl.Origin.Z);
					GL.Vertex3(end2.X - glControl.Origin.X, end2.Y - glControl.Origin.Y, end2.Z - glControl.Origin.Z);
					GL.End();
					glControl.Prepare2DGraphics();
					Point start, finish;
					glControl.WorldToGLScreen(end1, out start);
					glControl.WorldToGLScreen(_TimingLine.CoordsList[0], out finish);
					double deltaX1 = -end1.X + _TimingLine.CoordsList[0].X;
					double deltaY1 = -end1.Y + _TimingLine.CoordsList[0].Y;
					float xDist = finish.X - start.X;
					float yDist = finish.Y - start.Y;
					float pixeldist = (float) Math.Sqrt((xDist*xDist) + (yDist*yDist));
					if (pixeldist != 0)
					{
						xDist = xDist/pixeldist;
						yDist = yDist/pixeldist;
						double cosine1 = Math.Cos(0.017453292519943295*_TimingLine.Angle1);
						string label = UnitsMgr.Convert(_TimingLine.BurdenRelief/cosine1, UnitType.Length).ToString("f0") +
						               " ";
						label = " " + label + " ";
						RectangleF txtSize = glControl.MeasureString(label);
						float xfinish = (start.X + finish.X)/2;
						float yfinish = (start.Y + finish.Y)/2;
						float xoff = xDist*txtSize.Width/2;
						float yoff = yDist*txtSize.Width/2;
						float xoff1 = -yDist*txtSize.Height;
						float yoff1 = xDist*txtSize.Height;
						GL.Begin(BeginMode.LineStrip);
						GL.Vertex2(xfinish + xoff, yfinish + yoff);
						GL.Vertex2(xfinish + xoff - xoff1, yfinish + yoff - yoff1);
						GL.Vertex2(xfinish - xoff1*3/2, yfinish - yoff1*3/2);
						GL.Vertex2(xfinish - xoff - xoff1, yfinish - yoff - yoff1);
						GL.Vertex2(xfinish - xoff, yfinish - yoff);
						GL.End();
						T3DVector pt = T3DVector.FindIntermediate(end1, _TimingLine.CoordsList[0], 0.5);
						glControl.DrawString(label, pt, color, null, -Math.Atan2(deltaY1, deltaX1), Galmevo.EVLibrary.TextPrinter.Graphics.TextAlignment.Center, Galmevo.EVLibrary.TextPrinter.Graphics.TextAlignment.Center);
					}
					glControl.WorldToGLScreen(end2, out finish);
					glControl.WorldToGLScreen(_TimingLine.CoordsList[0], out start);
					deltaX1 = -_TimingLine.CoordsList[0].X + end2.X;
					deltaY1 = -_TimingLine.CoordsList[0].Y + end2.Y;
					xDist = finish.X - start.X;
					yDist = finish.Y - start.Y;
					pixeldist = (float)Math.Sqrt((xDist * xDist) + (yDist * yDist));
					if (pixeldist != 0)
					{
						xDist = xDist / pixeldist;
						yDist = yDist / pixeldist;
						double cosine2 = Math.Cos(0.017453292519943295 * _TimingLine.Angle2);
						string label = UnitsMgr.Convert(_TimingLine.BurdenRelief / cosine2, UnitType.Length).ToString("f0") + " ";
						label = " " + label + " ";
						RectangleF txtSize = glControl.MeasureString(label);
						float xfinish = (start.X + finish.X) / 2;
						float yfinish = (start.Y + finish.Y) / 2;
						float xoff = xDist * txtSize.Width / 2;
						float yoff = yDist * txtSize.Width / 2;
						float xoff1 = -yDist * txtSize.Height;
						float yoff1 = xDist * txtSize.Height;
						GL.Begin(BeginMode.LineStrip);
						GL.Vertex2(xfinish + xoff, yfinish + yoff);
						GL.Vertex2(xfinish + xoff - xoff1, yfinish + yoff - yoff1);
						GL.Vertex2(xfinish - xoff1 * 3 / 2, yfinish - yoff1 * 3 / 2);
						GL.Vertex2(xfinish - xoff - xoff1, yfinish - yoff - yoff1);
						GL.Vertex2(xfinish - xoff, yfinish - yoff);
						GL.End();
						T3DVector pt = T3DVector.FindIntermediate(end2, _TimingLine.CoordsList[0], 0.5);
						glControl.DrawString(label, pt, color, null, -Math.Atan2(deltaY1, deltaX1), Galmevo.EVLibrary.TextPrinter.Graphics.TextAlignment.Center, Galmevo.EVLibrary.TextPrinter.Graphics.TextAlignment.Center);
					}
					glControl.End2DGraphics();
				}
				GL.LineWidth(1);
				return;
			}
			List<T3DVector> list = new List<T3DVector>();
			list.AddRange(_TimingLine.CoordsList);
			if (_TimingLine.ReverseOrder)
			{
				list.Reverse();
			}
			
			GL.Begin(BeginMode.LineStrip);
			foreach (T3DVector coord in list)
			{
				GL.Vertex3(coord.X - glControl.Origin.X, coord.Y - glControl.Origin.Y, coord.Z - glControl.Origin.Z);
			}
			GL.End();

			glControl.Prepare2DGraphics();

			Point start2;
			Point finish2;
			for (int i = 0; i < list.Count - 1; i++)
			{
				glControl.WorldToGLScreen(list[i], out start2);
				glControl.WorldToGLScreen(list[i + 1], out finish2);
				double deltaX = list[i + 1].X - list[i].X;
				double deltaY = list[i + 1].Y - list[i].Y;
				float xDist = finish2.X - start2.X;
				float yDist = finish2.Y - start2.Y;
				float pixelDist = (float) Math.Sqrt((xDist*xDist) + (yDist*yDist));
				if (pixelDist != 0)
				{
					xDist = xDist/pixelDist;
					yDist = yDist/pixelDist;
					string label = UnitsMgr.Convert(_TimingLine.GetRelief(i), UnitType.Length).ToString("f1");
					label = " " + label + " ";
					RectangleF txtSize = glControl.MeasureString(label);
					float xFinish = (start2.X + finish2.X)/2;
					float yFinish = (start2.Y + finish2.Y)/2;
					float xOff = xDist*txtSize.Width/2;
					float yOff = yDist*txtSize.Width/2;
					float xOff1 = -yDist*txtSize.Height;
					float yOff1 = xDist*txtSize.Height;
					GL.Begin(BeginMode.LineStrip);
					GL.Vertex2(xFinish + xOff, yFinish + yOff);
					GL.Vertex2(xFinish + xOff - xOff1, yFinish + yOff - yOff1);
					GL.Vertex2(xFinish - xOff1*3/2, yFinish - yOff1*3/2);
					GL.Vertex2(xFinish - xOff - xOff1, yFinish - yOff - yOff1);
					GL.Vertex2(xFinish - xOff, yFinish - yOff);
					GL.End();
					T3DVector pt = T3DVector.FindIntermediate(list[i], list[i + 1], 0.5);
					glControl.DrawString(label, pt, color, null, -Math.Atan2(deltaY, deltaX), Galmevo.EVLibrary.TextPrinter.Graphics.TextAlignment.Center, Galmevo.EVLibrary.TextPrinter.Graphics.TextAlignment.Center);
					if (_TimingLine.Style == EBSTimingLineStyle.EBS_BurnLine)
					{
						GL.Begin(BeginMode.LineStrip);
						GL.Vertex2(xFinish + xOff, yFinish + yOff);
						GL.Vertex2(xFinish + xOff + xOff1, yFinish + yOff + yOff1);
						GL.Vertex2(xFinish + xOff1*3/2, yFinish + yOff1*3/2);
						GL.Vertex2(xFinish - xOff + xOff1, yFinish - yOff + yOff1);
						GL.Vertex2(xFinish - xOff, yFinish - yOff);
						GL.End();
						glControl.DrawString(label, pt, color, null, -Math.Atan2(deltaY, deltaX), Galmevo.EVLibrary.TextPrinter.Graphics.TextAlignment.Center, Galmevo.EVLibrary.TextPrinter.Graphics.TextAlignment.Far);
						GL.Begin(BeginMode.LineLoop);
						GL.Vertex2(finish2.X, finish2.Y);
						xOff1 /= 3;
						yOff1 /= 3;
						GL.Vertex2(finish2.X - xOff + xOff1, finish2.Y - yOff + yOff1);
						GL.Vertex2(finish2.X - xOff - xOff1, finish2.Y - yOff - yOff1);
						GL.End();
					}
				}
			}
			GL.LineWidth(1);
			glControl.End2DGraphics();
		}

		/// <summary>
		/// Show info
		/// </summary>
		public override void ShowSelection()
		{
			foreach (T3DVector coord in _TimingLine.CoordsList)
			{
				glControl.DrawGrip(coord, Entity.Layer.Locked);
			}
			if (_TimingLine.CoordsList.Count > 1 && _TimingLine.Style == EBSTimingLineStyle.EBS_AdvBurn)
			{
				T3DVector dir = _TimingLine.CoordsList[1] - _TimingLine.CoordsList[0];
				dir.Normalize();
				dir.Scale(20);
				T3DVector end1 = new T3DVector(dir);
				end1.Rotate(T3DVector.ZUnitVector, Math.PI / 2 + _TimingLine.Angle1 * Math.PI / 180.0);
				end1.AddVector(_TimingLine.CoordsList[0]);
				glControl.DrawGrip(end1, Entity.Layer.Locked);
				T3DVector end2 = new T3DVector(dir);
				end2.Rotate(T3DVector.ZUnitVector, -(Math.PI / 2 + _TimingLine.Angle2 * Math.PI / 180.0));
				end2.AddVector(_TimingLine.CoordsList[0]);
				GL.Vertex3(end2.X - glControl.Origin.X, end2.Y - glControl.Origin.Y, end2.Z - glControl.Origin.Z);
				glControl.DrawGrip(end2, Entity.Layer.Locked);
				if (_TimingLine.FocusedGrip > -1)
				{
					GL.Color3(Color.Blue);
					GL.LineWidth(1);
					Point start;
					if (glControl.WorldToGLScreen(_TimingLine.CoordsList[_TimingLine.FocusedGrip].X, _TimingLine.CoordsList[_TimingLine.FocusedGrip].Y,
					                              _TimingLine.CoordsList[_TimingLine.FocusedGrip].Z, out start))
					{
						GL.Begin(BeginMode.LineLoop);
						GL.Vertex2(start.X - 12, start.Y - 12);
						GL.Vertex2(start.X + 12, start.Y - 12);
						GL.Vertex2(start.X + 12, start.Y + 12);
						GL.Vertex2(start.X - 12, start.Y + 12);
						GL.End();
						GL.LineWidth(2);
						if (_TimingLine.FocusedGrip < _TimingLine.CoordsList.Count - 1)
						{
							GL.DepthRange(0, 0.9);
							T3DVector second = _TimingLine.CoordsList[(_TimingLine.FocusedGrip + 1)%_TimingLine.CoordsList.Count];
							Point finish;
							glControl.WorldToGLScreen(second.X, second.Y, second.Z, out finish);
							GL.Begin(BeginMode.Lines);
							GL.Vertex2(start.X, start.Y);
							GL.Vertex2(finish.X, finish.Y);
							GL.End();
							GL.DepthRange(0, 1);
						}
						GL.LineWidth(1);
					}
				}
			}
		}

		/// <summary>
		/// a preview of what the object would look like if grip with index index was changed by the given offset.
		/// </summary>
		/// <param name="gripIndex">index of the grip being changed</param>
		/// <param name="offset">range of offset that the grip moved</param>
		public override void DrawStretchOutline(int gripIndex, T3DVector offset)
		{
			GL.Color3(glControl.GetColor(_TimingLine.Layer.LayerColor));
			GL.LineWidth(1);
			if (gripIndex < _TimingLine.CoordsList.Count)
			{
				glControl.SetLineStyle(LayerLineStyle.Dashed);
				GL.Begin(BeginMode.LineStrip);
				for (int i = 0; i < _TimingLine.CoordsList.Count; i++)
				{
					T3DVector coord = _TimingLine.CoordsList[i];
					if (i == gripIndex)
					{
						GL.Vertex3(coord.X + offset.X - glControl.Origin.X, coord.Y + offset.Y - glControl.Origin.Y, coord.Z + offset.Z - glControl.Origin.Z);
					}
					else
					{
						GL.Vertex3(coord.X - glControl.Origin.X, coord.Y - glControl.Origin.Y, coord.Z - glControl.Origin.Z);
					}
				}
				GL.End();
			}
			else if (gripIndex == _TimingLine.CoordsList.Count)
			{
				glControl.SetLineStyle(LayerLineStyle.Dashed);
				GL.Begin(BeginMode.LineStrip);
				T3DVector coord = _TimingLine.CoordsList[0];
				GL.Vertex3(coord.X - glControl.Origin.X, coord.Y - glControl.Origin.Y, coord.Z - glControl.Origin.Z);
				coord = _TimingLine.AngleEnd1;
				GL.Vertex3(coord.X + offset.X - glControl.Origin.X, coord.Y + offset.Y - glControl.Origin.Y, coord.Z + offset.Z - glControl.Origin.Z);
				GL.End();
			}
			else if (gripIndex == _TimingLine.CoordsList.Count + 1)
			{
				glControl.SetLineStyle(LayerLineStyle.Dashed);
				GL.Begin(BeginMode.LineStrip);
				T3DVector coord = _TimingLine.CoordsList[0];
				GL.Vertex3(coord.X - glControl.Origin.X, coord.Y - glControl.Origin.Y, coord.Z - glControl.Origin.Z);
				coord = _TimingLine.AngleEnd2;
				GL.Vertex3(coord.X + offset.X - glControl.Origin.X, coord.Y + offset.Y - glControl.Origin.Y, coord.Z + offset.Z - glControl.Origin.Z);
				GL.End();
			}
			glControl.SetLineStyle(LayerLineStyle.Solid);
		}

		/// <summary>
		/// a preview of what the object would look like if the whole object was moved by the given offset.
		/// </summary>
		/// <param name="offset">range of offset that the object was dragged by</param>
		public override void DrawDragOutline(T3DVector offset)
		{
			GL.Color3(glControl.GetColor(_TimingLine.Layer.LayerColor));
			GL.LineWidth(1);
			glControl.SetLineStyle(LayerLineStyle.Dashed);
			GL.Begin(BeginMode.LineStrip);
			foreach (T3DVector coord in _TimingLine.CoordsList)
			{
				GL.Vertex3(coord.X + offset.X - glControl.Origin.X, coord.Y + offset.Y - glControl.Origin.Y, coord.Z + offset.Z - glControl.Origin.Z);
			}
			GL.End();
			glControl.SetLineStyle(LayerLineStyle.Solid);
		}

		/// <summary>
		/// Adds the extents of the object to the given prism.
		/// This is used for BoundingRect.
		/// </summary>
		/// <param name="rect">prism to update.</param>
		public override void GetExtents(T3DRectPrism rect)
		{
			foreach (T3DVector coord in _TimingLine.CoordsList)
			{
				rect.Include(coord);
			}
		}
	}
}
#endif
#endregion

/*
 * Draws one blast hole in the OpenGL view for the volume display: a small collar circle, a grey
 * collar-to-toe track, an optional grade cross, the collar, toe and downhole polygons from the
 * owning blast's VolumeCalc chosen by option flags, and an optional hole-ID label. The same flags
 * also choose whether collar and toe come from design, adjusted or actual coordinates, through
 * GetDesignMode, GetCollarCoord and GetToeCoord. Draw and DrawForPicking both return early when
 * the hole's owner is not an SPBlast.
 */
using System;
using System.Collections.Generic;
using Galmevo.EVLibrary;
using OpenTK.Graphics.OpenGL;
using System.Drawing;
using QuateLio;
using Calnoza.Utils;

namespace Galmevo.SPCommon
{
	public class SPVolumeViewObj : EVBaseViewObject, IViewObject
	{
		/// <summary>
		/// Bit flags that are combined: Collar, Toe and Downhole each add a polygon, while Design,
		/// Adjusted and Actuals only steer GetDesignMode.
		/// </summary>
		[Flags]
		public enum VolumeViewDisplayOptions
		{
			None = 0,
			Collar = 1,
			Toe = 2,
			Downhole = 4,
			Design = 8,
			Adjusted = 16,
			Actuals = 32,
			/// <summary>
			/// Selected is 1 | 32 = 33, so it draws the collar polygon and positions the hole with
			/// actual coordinates.
			/// </summary>
			Selected = Collar | Actuals
		}

		private const int HOLE_RADIUS = 3;
		/// <summary>
		/// Set once in the constructor and read on every draw.
		/// </summary>
		VolumeViewDisplayOptions _Options;

		/// <summary>
		/// Null when Entity is not an SPHole; the drawing code dereferences it without a check.
		/// </summary>
		private SPHole _Hole
		{
			get 
			{ 
				return Entity as SPHole; 
			} 
		}

		/// <summary>
		/// Null when the hole's owner is not an SPBlast, which is the case both draw methods test
		/// first.
		/// </summary>
		private SPBlast Blast
		{
			get
			{
				return Entity.Owner as SPBlast;
			}
		}

		public SPVolumeViewObj(SPHole entity, IDataView viewer, VolumeViewDisplayOptions options)
		{
			Entity = entity;
			Viewer = viewer;
            _Options = options;
		}

		/// <summary>
		/// Draws only the circle and the track, with no colour or labels, so clicks can resolve to
		/// this object; invisible holes and holes on frozen layers cannot be picked.
		/// </summary>
		public override void DrawForPicking()
		{
			if (Blast == null || !_Hole.IsVisible())
				return;

			if (!_Hole.Layer.Frozen)
			{
				// The select name is registered before any geometry so that the following
				// primitives are tagged with this view object.
				glControl.AddSelectName(this, null);

				T3DVector collar = GetCollarCoord();
				T3DVector toe = GetToeCoord();

				DrawHole(collar);
				DrawTrack(collar, toe);
			}
		}

		/// <summary>
		/// Line state is reset first so a stipple or width left by another object does not carry
		/// into this hole; labels are skipped in thumbnail mode.
		/// </summary>
		public override void Draw(Set<ViewObjectMode> mode)
		{
			if (Blast == null)
				return;

			T3DVector collar = GetCollarCoord();
			T3DVector toe = GetToeCoord();

			GL.Color3(glControl.GetColor(_Hole.Layer.LayerColor));
			GL.LineWidth(1.0f);
			GL.Disable(EnableCap.LineStipple);
			glControl.SetLineStyle(BaseLayer.LayerLineStyle.Solid);

			DrawHole(collar);
			DrawTrack(collar, toe);

			// The grade cross needs both the GradePoint visibility setting and the AdvDrilling
			// feature.
			if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.GradePoint) && SPFeatures.AdvDrilling)
				DrawGrade(_Hole.GradePt);

			// The polygons set no colour of their own and take the GL colour that DrawTrack or
			// DrawGrade last set. A null polygon from VolumeCalc is skipped.
			if (_Options.HasFlag(VolumeViewDisplayOptions.Collar))
			{
				IEnumerable<T3DVector> p = Blast.VolumeCalc.GetCollarPolygon(_Hole);
				if (p != null)
				{
					GL.Begin(PrimitiveType.LineLoop);
					foreach (T3DVector v in p)
					{
						GL.Vertex3(glControl.WorldToVector3(v));
					}
					GL.End();
				}
			}

            if (_Options.HasFlag(VolumeViewDisplayOptions.Toe))
			{
				IEnumerable<T3DVector> p = Blast.VolumeCalc.GetToePolygon(_Hole);
				if (p != null)
				{
					GL.Begin(PrimitiveType.LineLoop);
					foreach (T3DVector v in p)
					{
						GL.Vertex3(glControl.WorldToVector3(v));
					}
					GL.End();
				}
			}

			if (_Options.HasFlag(VolumeViewDisplayOptions.Downhole))
			{
				IEnumerable<T3DVector> p = Blast.VolumeCalc.GetDownHolePolygon(_Hole);
				if (p != null)
				{
					GL.Begin(PrimitiveType.LineLoop);
					foreach (T3DVector v in p)
					{
						GL.Vertex3(glControl.WorldToVector3(v));
					}
					GL.End();
				}
			}

			// The text block is still drawn when HoleLabels is hidden; it is then empty.
			if (_Hole.Layer.ShowLabels && !mode.Contains(ViewObjectMode.Thumbnail))
			{
				Color textColor = glControl.GetColor(Color.Blue);
				TextBlock tb = TextBlock.CreateRightBlock();
				if (Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.HoleLabels))
				{
					tb.Add(_Hole.HoleID, textColor, glControl.BackColor);
				}

                Point pixels = default(Point);
                // The label is anchored at the toe only when the collar is hidden and the grade
                // point is shown; otherwise it is anchored at the collar. No label is drawn if
                // that point does not project onto the screen.
                bool haveScreenCoords = (!Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.HoleCollar) &&
                     Blast.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.GradePoint)) ?
                     glControl.WorldToGLScreen(toe, out pixels) :
                     glControl.WorldToGLScreen(collar, out pixels);

                if (haveScreenCoords)
                {
                    RectangleF size = glControl.MeasureString("A");
                    // Offsets are in half character cells. For example, an "A" 8 px wide with
                    // TextXOffset 1.5 gives 8 * 1.5 / 2 = 6 px.
                    int xOffset = Convert.ToInt32((size.Width * Convert.ToSingle(Blast.HoleVisibilityMgr.TextXOffset)) / 2.0);
                    int yOffset = Convert.ToInt32((size.Height * Convert.ToSingle(Blast.HoleVisibilityMgr.TextYOffset)) / 2.0);

                    tb.Draw(glControl, pixels, xOffset, yOffset, Blast.HoleVisibilityMgr.TextAngle);
                }
            }
		}

		public override void DrawStretchOutline(int gripIndex, T3DVector offset)
		{
		}

		public override void DrawDragOutline(T3DVector offset)
		{
		}

		/// <summary>
		/// Only the hole's Coords are included, whatever the design mode, so toe and polygon points
		/// can lie outside the reported extents.
		/// </summary>
		public override void GetExtents(T3DRectPrism rect)
		{
			rect.Include(_Hole.Coords);   // don't want to extend with label
		}

		/// <summary>
		/// Adjusted wins over Actuals when both flags are set; with neither set, Design is used,
		/// even if the Design flag itself is clear.
		/// </summary>
		private SPVolumeInstance.VolumeMode GetDesignMode()
		{
			if(_Options.HasFlag(VolumeViewDisplayOptions.Adjusted))
				return SPVolumeInstance.VolumeMode.Adjusted;
			else if (_Options.HasFlag(VolumeViewDisplayOptions.Actuals))
				return SPVolumeInstance.VolumeMode.Actual;
			else
				return SPVolumeInstance.VolumeMode.Design;
		}

		/// <summary>
		/// Depending on option, the collar might be designed, adjusted or actual
		/// </summary>
		private T3DVector GetCollarCoord()
		{
			// Design and Actual fall back to the hole's current Coords when their own coordinates
			// are null; Adjusted always uses Coords.
			switch(GetDesignMode())
			{
				case SPVolumeInstance.VolumeMode.Design:
					return _Hole.DesignCoords ?? _Hole.Coords;
				case SPVolumeInstance.VolumeMode.Adjusted:
					return _Hole.Coords;
				case SPVolumeInstance.VolumeMode.Actual:
					return _Hole.GetActualCoords() ?? _Hole.Coords;
			}

			// GetDesignMode only returns the three handled modes; this return keeps every path
			// returning a value.
			return _Hole.Coords;
		}

		/// <summary>
		/// Depending on option, the toe might be designed, adjusted or actual
		/// </summary>
		private T3DVector GetToeCoord()
		{
			// Same mode handling as GetCollarCoord, with ToePt as the fallback and as the adjusted
			// toe.
			switch (GetDesignMode())
			{
				case SPVolumeInstance.VolumeMode.Design:
					return _Hole.DesignToe ?? _Hole.ToePt;
				case SPVolumeInstance.VolumeMode.Adjusted:
                    return _Hole.ToePt;

                case SPVolumeInstance.VolumeMode.Actual:
					return _Hole.GetActualToeCoords() ?? _Hole.ToePt;
			}

			return _Hole.ToePt;
		}

		/// <summary>
		/// The circle is drawn in 2D screen space, so HOLE_RADIUS is a fixed pixel size at any
		/// zoom; the 2D mode is ended even when the point is off screen.
		/// </summary>
		private void DrawHole(T3DVector p)
		{
			glControl.Prepare2DGraphics();

			Point coord = default(Point);
			if (glControl.WorldToGLScreen(p.X, p.Y, p.Z, out coord))
			{
				glControl.DrawCircle2D(coord.X, coord.Y, HOLE_RADIUS, false);
			}

			glControl.End2DGraphics();
		}

		/// <summary>
		/// The track is drawn in world space, and the DarkGray colour stays current for later
		/// drawing.
		/// </summary>
		private void DrawTrack(T3DVector p1, T3DVector p2)
		{
			GL.Color3(glControl.GetColor(Color.DarkGray));
			GL.Begin(PrimitiveType.LineStrip);
			GL.Vertex3(glControl.WorldToVector3(p1));
			GL.Vertex3(glControl.WorldToVector3(p2));
			GL.End();
		}

		/// <summary>
		/// Draws a black plus sign with arms reaching 2.5 px each side of the projected grade
		/// point, in 2D screen space.
		/// </summary>
		private void DrawGrade(T3DVector p)
		{
			GL.Color3(Color.Black);
			glControl.Prepare2DGraphics();

			Point coord = default(Point);
			if (glControl.WorldToGLScreen(p, out coord))
			{
				GL.Begin(PrimitiveType.Lines);
				GL.Vertex2(coord.X - 2.5, coord.Y);
				GL.Vertex2(coord.X + 2.5, coord.Y);
				GL.Vertex2(coord.X, coord.Y - 2.5);
				GL.Vertex2(coord.X, coord.Y + 2.5);
				GL.End();
			}

			glControl.End2DGraphics();
		}
	}
}

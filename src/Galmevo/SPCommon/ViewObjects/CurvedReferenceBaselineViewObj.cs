/*
 * Renders a curved reference baseline through OpenGL: its reference point, reference line and
 * polygon, its rows as dashed blue lines, and circles for the holes to add. Picking, selection
 * grips, extents and the stretch preview all read the same entity through _Baseline on every call.
 * Draw and DrawForPicking both use DrawBaseline, which sets its own point size and line width and
 * resets both to 1 at the end. DrawStretchOutline redraws the same geometry but moves only the
 * vertex whose grip index is being dragged.
 */
using System.Drawing;
using Calnoza.Utils;
using Galmevo.EVLibrary;
using Galmevo.SPCommon.Entities;
using OpenTK.Graphics.OpenGL;

namespace Galmevo.SPCommon.ViewObjects;

public class CurvedReferenceBaselineViewObj : EVBaseViewObject, IViewObject
{
	protected const int HOLE_RADIUS = 3;

	private CurvedReferenceBaseline _Baseline => base.Entity as CurvedReferenceBaseline;

	public CurvedReferenceBaselineViewObj(CurvedReferenceBaseline baseline, IDataView viewer)
	{
		base.Entity = baseline;
		base.Viewer = viewer;
	}

	public override void DrawForPicking()
	{
		// Baselines on frozen layers are left out of the pick pass, so they can't be picked. Rows
		// and hole circles are never drawn for picking.
		if (!_Baseline.Layer.Frozen)
		{
			base.glControl.AddSelectName(this);
			DrawBaseline();
		}
	}

	public override void Draw(Set<ViewObjectMode> mode)
	{
		GL.Color3(base.glControl.GetColor(_Baseline.Layer.LayerColor));
		base.glControl.SetLineStyle(base.Entity.Layer.LineStyle);
		DrawBaseline();
		GL.Color3(base.glControl.GetColor(Color.Blue));
		GL.LineWidth(1f);
		(base.Viewer as EVOpenGLControl)?.SetLineStyle(BaseLayer.LayerLineStyle.Dashed);
		foreach (EVPolyline row in _Baseline.Rows)
		{
			GL.Begin(PrimitiveType.LineStrip);
			foreach (T3DVector coords in row.CoordsList)
			{
				GL.Vertex3(base.glControl.WorldToVector3(coords));
			}
			GL.End();
		}
		(base.Viewer as EVOpenGLControl)?.SetLineStyle(BaseLayer.LayerLineStyle.Solid);
		// A depth range of 0 to 0.999 draws the hole circles just in front of geometry at equal
		// depth. The full range is restored after the loop.
		GL.DepthRange(0.0, 0.999);
		foreach (CurvedReferenceBaselineHoleToAdd item in _Baseline.HolesToAdd)
		{
			// The radius is 3 pixels in world units. At 100 pixels per metre it is 3 / 100 = 0.03
			// m.
			base.glControl.DrawPerpendicularCircle(item._Coords, 3.0 / base.glControl.PixelsPerMetre(), base.glControl.GetColor(Color.Black), Color.Empty);
		}
		GL.DepthRange(0.0, 1.0);
	}

	public override void ShowSelection()
	{
		foreach (T3DVector o in _Baseline.Grips())
		{
			base.glControl.DrawGrip(o, base.Entity.Layer.Locked);
		}
	}

	public override void GetExtents(T3DRectPrism rect)
	{
		_Baseline.GetExtents(rect);
	}

	/// <summary>
	/// No grip of this baseline is offered for joining.
	/// </summary>
	public override bool CanJoin(int grip)
	{
		return false;
	}

	/// <summary>
	/// Dragging the whole baseline shows no preview outline.
	/// </summary>
	public override void DrawDragOutline(T3DVector offset)
	{
	}

	/// <summary>
	/// Grip indices run in order: reference point (if any) first, then reference line vertices,
	/// then polygon vertices. partStartIndex holds the index where the current part starts.
	/// </summary>
	public override void DrawStretchOutline(int gripIndex, T3DVector offset)
	{
		// The colour follows the entity's choice for the control's black-and-white and
		// layer-colour settings.
		GL.Color3(base.glControl.GetColor(base.Entity.GetColor(base.glControl.BlackAndWhite, base.glControl.UseLayerColor)));
		// Example: with a reference point and a 3-vertex reference line, grip 0 is the point and
		// grips 1 to 3 are the line vertices. Polygon vertices then start at 4, so grip 5 moves
		// polygon vertex 1.
		int partStartIndex = 0;
		if (_Baseline.ReferencePoint != null)
		{
			if (gripIndex == 0)
			{
				GL.Vertex3(base.glControl.WorldToVector3(_Baseline.ReferencePoint + offset));
			}
			else
			{
				GL.Vertex3(base.glControl.WorldToVector3(_Baseline.ReferencePoint));
			}
			partStartIndex++;
		}
		if (_Baseline.ReferenceLine != null)
		{
			GL.Begin(PrimitiveType.LineStrip);
			for (int i = 0; i < _Baseline.ReferenceLine.CoordsList.Count; i++)
			{
				T3DVector lineVertex = _Baseline.ReferenceLine.CoordsList[i];
				// Only the vertex whose index matches the dragged grip gets the offset. Every
				// other vertex is drawn where it is, so the preview shows that one vertex moved.
				if (i + partStartIndex == gripIndex)
				{
					GL.Vertex3(base.glControl.WorldToVector3(lineVertex + offset));
				}
				else
				{
					GL.Vertex3(base.glControl.WorldToVector3(lineVertex));
				}
			}
			GL.End();
			// Adding the line's vertex count makes the polygon's first vertex the next grip index.
			partStartIndex += _Baseline.ReferenceLine.CoordsList.Count;
		}
		if (_Baseline.Polygon != null)
		{
			// LineLoop joins the last polygon vertex back to the first one.
			GL.Begin(PrimitiveType.LineLoop);
			for (int j = 0; j < _Baseline.Polygon.CoordsList.Count; j++)
			{
				T3DVector polygonVertex = _Baseline.Polygon.CoordsList[j];
				if (j + partStartIndex == gripIndex)
				{
					GL.Vertex3(base.glControl.WorldToVector3(polygonVertex + offset));
				}
				else
				{
					GL.Vertex3(base.glControl.WorldToVector3(polygonVertex));
				}
			}
			GL.End();
		}
	}

	private void DrawBaseline()
	{
		if (_Baseline.ReferencePoint != null)
		{
			GL.PointSize(4f);
			GL.Begin(PrimitiveType.Points);
			GL.Vertex3(base.glControl.WorldToVector3(_Baseline.ReferencePoint));
			GL.End();
		}
		if (_Baseline.ReferenceLine != null)
		{
			GL.LineWidth(2f);
			GL.Begin(PrimitiveType.LineStrip);
			foreach (T3DVector coords in _Baseline.ReferenceLine.CoordsList)
			{
				GL.Vertex3(base.glControl.WorldToVector3(coords));
			}
			GL.End();
		}
		if (_Baseline.Polygon != null)
		{
			GL.LineWidth(2f);
			GL.Begin(PrimitiveType.LineLoop);
			foreach (T3DVector polygonCoords in _Baseline.Polygon.CoordsList)
			{
				GL.Vertex3(base.glControl.WorldToVector3(polygonCoords));
			}
			GL.End();
		}
		// Setting both back to 1 stops the 4-pixel points and 2-pixel lines from carrying over
		// into whatever draws next.
		GL.PointSize(1f);
		GL.LineWidth(1f);
	}
}

/*
 * Renders a baseline entity through OpenGL, along with its rows and the holes to add, and gives
 * the viewer picking, selection grips and extents. The entity sits in the base Entity field and is
 * read back through _Baseline on every call, so each draw shows its current reference point,
 * reference line, polygon, rows and holes. Draw and DrawForPicking both use DrawBaseline, which
 * ends by setting point size and line width back to 1 for whatever draws next.
 */
using System.Drawing;
using Calnoza.Utils;
using Galmevo.EVLibrary;
using Galmevo.SPCommon.Entities;
using OpenTK.Graphics.OpenGL;

namespace Galmevo.SPCommon.ViewObjects;

public class BaselineExtraViewObj : EVBaseViewObject, IViewObject
{
	protected const int HOLE_RADIUS = 3;

	private BaselineExtra _Baseline => base.Entity as BaselineExtra;

	public BaselineExtraViewObj(BaselineExtra baseline, IDataView viewer)
	{
		base.Entity = baseline;
		base.Viewer = viewer;
	}

	public override void DrawForPicking()
	{
		// Baselines on frozen layers draw nothing into the pick pass, so they can't be picked.
		// Only the reference geometry is drawn for picking, never the rows or hole circles.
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
		// A depth range of 0 to 0.999 draws the hole circles slightly in front of other geometry
		// at the same depth, so that geometry doesn't hide them. The full range is restored right
		// after.
		GL.DepthRange(0.0, 0.999);
		foreach (CurvedReferenceBaselineHoleToAdd item in _Baseline.HolesToAdd)
		{
			// The radius is 3 pixels converted to world units. At 50 pixels per metre it is 3 / 50
			// = 0.06 m, so the circles keep the same screen size at any zoom.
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

	public override bool CanJoin(int grip)
	{
		return false;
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
			foreach (T3DVector coords2 in _Baseline.Polygon.CoordsList)
			{
				GL.Vertex3(base.glControl.WorldToVector3(coords2));
			}
			GL.End();
		}
		GL.PointSize(1f);
		GL.LineWidth(1f);
	}
}

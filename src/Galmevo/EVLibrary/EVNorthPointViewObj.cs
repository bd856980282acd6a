/*
 * Draws a north-point symbol in OpenGL: an arrow outline turned by the entity's bearing and scaled
 * by its radius, plus an N-shaped mark along the bearing axis. Normal drawing, stretch previews
 * and drag previews all go through DrawNorthPoint. It takes an offset for a moved copy and a
 * bearing, so a stretch can preview a new angle before anything is changed. In selection mode the
 * object registers a pick name before drawing, and frozen layers are skipped.
 */
using System;
using System.Linq;
using System.Text;
using Calnoza.Utils;
using Calnoza.WinForms;
using QuateLio;
using Galmevo.WinForms;

using OpenTK.Graphics.OpenGL;

namespace Galmevo.EVLibrary
{
  public class EVNorthPointViewObj : EVBaseViewObject, IViewObject
  {
    private NorthPointClass _NorthPoint { get { return (NorthPointClass)Entity; } }

    public EVNorthPointViewObj(NorthPointClass northPoint, IDataView viewer)
    {
      Entity = northPoint;
      Viewer = viewer;
    }

    public override void Draw(Set<ViewObjectMode> mode)
    {
      // A pick name is added first so the outline drawn next can be hit-tested; a frozen layer
      // draws nothing in this mode.
      if (mode.Contains(ViewObjectMode.Selection))
      {
        if (!Layer.Frozen)
        {
          glControl.AddSelectName(this);
          DrawNorthPoint(new T3DVector(), _NorthPoint.Bearing);
        }
      }
      else
      {
        DrawNorthPoint(new T3DVector(), _NorthPoint.Bearing);
        if (_NorthPoint.Selected)
          ShowSelection();
      }
    }

    public override void ShowSelection()
    {
      DrawGrips();
    }

    /// <summary>
    /// Grip 0 moves the whole symbol by offset. Any other grip rotates it: the bearing tip is moved
    /// by offset and pulled back onto a circle of the entity's radius. Its horizontal angle becomes
    /// the previewed bearing, which is drawn at the unmoved position and posted as a status message
    /// with no decimals.
    /// </summary>
    public override void DrawStretchOutline(int gripIndex, T3DVector offset)
    {
      if (gripIndex == 0)
      {
        DrawNorthPoint(offset, _NorthPoint.Bearing);
        return;
      }
      PolarVector pv = new PolarVector();
      pv.AssignFromAngles(this._NorthPoint.Bearing, Math.PI / 2, this._NorthPoint.Radius);
      T3DVector end = new T3DVector();
      pv.GetEndPoint(end);
      end.AddVector(offset);
      end.Normalize();
      end.Scale(this._NorthPoint.Radius);
      pv.AssignEnd(end);
      DrawNorthPoint(new T3DVector(), pv.HorzAngle());
      NotificationMgr.PostNotification(new NotificationStatusProgress(0, string.Format(Galmevo.EVLibrary.Properties.strResources.stBearingEquals, UnitsMgr.Convert(pv.HorzAngle(), UnitType.Bearing).ToString("f0"))));
    }

    public override void DrawDragOutline(T3DVector offset)
    {
      DrawNorthPoint(offset, _NorthPoint.Bearing);
    }

    public override void GetExtents(T3DRectPrism rect)
    {
      // The box spans Coords plus or minus the radius in X and Y only; Z stays at the Coords
      // value.
      T3DVector v = new T3DVector(_NorthPoint.Radius, _NorthPoint.Radius, 0);
      rect.Include(_NorthPoint.Coords.Add(v));
      rect.Include(_NorthPoint.Coords.Sub(v));
    }

    //------- EV Specific Methods & Events

    private void DrawNorthPoint(T3DVector offset, double newBearing)
    {
      // The unit arrow points along +Y: tip at (0,1), head corners at (±1,0.2), and a shaft one
      // unit wide reaching y=-1. It is scaled by the radius about Coords.
      double[] X = new double[] {0,1,0.5,0.5,-0.5,-0.5,-1 };
      double[] Y = new double[] {1, 0.2, 0.2, -1, -1, 0.2, 0.2 };

      GL.Color3(glControl.GetColor(Layer.LayerColor));
      GL.LineWidth(3.0f);
      glControl.SetLineStyle(BaseLayer.LayerLineStyle.Solid);

      T3DVector p = new T3DVector();

      glControl.SetLineStyle(Layer.LineStyle);
      GL.Begin(PrimitiveType.LineLoop);

      for (int i = 0; i < X.Length; i++)
      {
        // This rotates by -bearing, which is clockwise from +Y. For bearing π/2 the tip (0,1) maps
        // to (1,0), pointing along +X.
        double tmpX = X[i] * System.Math.Cos(-newBearing) - Y[i] * System.Math.Sin(-newBearing);
        double tmpY = X[i] * System.Math.Sin(-newBearing) + Y[i] * System.Math.Cos(-newBearing);
        p.AssignValues(_NorthPoint.Coords.X + _NorthPoint.Radius * tmpX,
                       _NorthPoint.Coords.Y + _NorthPoint.Radius * tmpY,
                       _NorthPoint.Coords.Z);
        p.AddVector(offset);
        GL.Vertex3(glControl.WorldToVector3(p));
      }
      GL.End();

      PolarVector pv = new PolarVector();
      pv.AssignStart(_NorthPoint.Coords);
      pv.AssignFromAngles(newBearing, Math.PI / 2, this._NorthPoint.Radius);
      T3DVector end = new T3DVector();
      pv.GetEndPoint(end);
      T3DVector start = new T3DVector();
      // start is the point opposite the bearing, so dx and dy run across the symbol toward the
      // tip.
      pv.AssignFromAngles(newBearing + Math.PI, Math.PI / 2, this._NorthPoint.Radius);
      pv.GetEndPoint(start);
      double dx = end.X - start.X, dy = end.Y - start.Y, dz = end.Z - start.Z;
      double length = Math.Sqrt(dx * dx + dy * dy + dz * dz);
      // If the axis is shorter than 0.1, no letter mark is drawn.
      if (length < 0.1)
        return;
      GL.Begin(PrimitiveType.Lines);
      // Three segments form an N. Its two side strokes sit 0.1 of the axis length to the left and
      // right of the axis and run from 10% to 30% of the way from start; a diagonal joins them.
      // (-dy,dx) is the axis turned left.
      end.AssignValues(start.X + 0.1 * dx - 0.1 * dy, start.Y + 0.1 * dy + 0.1 * dx, start.Z);
      p = new T3DVector(start.X + 0.3 * dx - 0.1 * dy, start.Y + 0.3 * dy + 0.1 * dx, start.Z);
      GL.Vertex3(glControl.WorldToVector3(end.Add(offset)));
      GL.Vertex3(glControl.WorldToVector3(p.Add(offset)));
      end.AssignValues(start.X + 0.1 * dx + 0.1 * dy, start.Y + 0.1 * dy - 0.1 * dx, start.Z);
      GL.Vertex3(glControl.WorldToVector3(end.Add(offset)));
      GL.Vertex3(glControl.WorldToVector3(p.Add(offset)));
      p.AssignValues(start.X + 0.3 * dx + 0.1 * dy, start.Y + 0.3 * dy - 0.1 * dx, start.Z);
      GL.Vertex3(glControl.WorldToVector3(end.Add(offset)));
      GL.Vertex3(glControl.WorldToVector3(p.Add(offset)));
      GL.End();
      GL.LineWidth(1.0f);
      glControl.ResetLineStyle();
    }

    private void DrawGrips()
    {
      glControl.Prepare2DGraphics();
      glControl.DrawGrip(_NorthPoint.EndPoint(), this.Layer.Locked);
      glControl.End2DGraphics();
    }
  } // EVNorthPointViewObj
} // Galmevo.EVLibrary

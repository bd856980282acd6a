/*
 * Draws a point entity as a cross, square, dot or triangle, chosen by its layer, with an optional
 * label and a selection grip. A fast batched path lets DrawFast and CloseDrawFast share an int of
 * bit flags across many points. Line width, 2D mode and an open GL point batch are then set up
 * once and closed once rather than per point. Labelled points outside overview mode fall back to
 * the full Draw. The stretch and drag previews redraw the symbol at Coords plus the offset.
 */
using System;
using System.Linq;
using Calnoza.Utils;
using Calnoza.WinForms;
using QuateLio;
using Galmevo.WinForms;

using OpenTK.Graphics.OpenGL;

namespace Galmevo.EVLibrary
{
  public class EVPointViewObj : EVBaseViewObject, IViewObject
  {
    private PointClass _Point { get { return (PointClass)Entity; } }

    public EVPointViewObj(PointClass point, IDataView viewer)
    {
      Entity = point;
      Viewer = viewer;
    }

    public override bool AccelerateDraw()
    {
      return true;
    }

    /// <summary>
    /// Unlike ShowSelection, this does not wrap the grip in Prepare2DGraphics and End2DGraphics.
    /// </summary>
    public override void DrawSelection()
    {
      glControl.DrawGrip(_Point.Coords, Layer.Locked);
    }

    /// <summary>
    /// Bits in flags: 2 means line width and point size are set, 4 means 2D graphics are prepared,
    /// and 8 means a GL point batch is open. Each bit is added once and then left alone while the
    /// flag stays set.
    /// </summary>
    public override void DrawFast(Set<ViewObjectMode> mode, ref int flags)
    {
      if (mode.Contains(ViewObjectMode.Selection))
      {
        if (!Layer.Frozen)
        {
          glControl.AddSelectName(this);
          GL.Begin(PrimitiveType.Points);
          // The vertex is placed relative to glControl.Origin by subtracting it by hand.
          GL.Vertex3(_Point.Coords.X - glControl.Origin.X,
                     _Point.Coords.Y - glControl.Origin.Y,
                     _Point.Coords.Z - glControl.Origin.Z);
          GL.End();
        }
      }
      else
      {
        // A label needs DrawString, which the raw batch cannot do, so the full Draw runs instead.
        if (Layer.ShowLabels && !mode.Contains(ViewObjectMode.Overview))
        {
          Draw(mode);
          return;
        }
        GL.Color3(glControl.GetColor(Entity.GetColor(glControl.BlackAndWhite, glControl.UseLayerColor)));
        if ((flags & 2) == 0)
        {
          GL.LineWidth(1.0f);
          GL.PointSize(2.0f);
          flags += 2;
        }
        // Cross, square and triangle are drawn in 2D mode; Dot uses a point batch instead, so only
        // one of bits 4 and 8 is set for a given style.
        if ((flags & 4) == 0 && Layer.PointStyle != BaseLayer.LayerPointStyle.Dot)
        {
          glControl.Prepare2DGraphics();
          flags += 4;
        }
        if ((flags & 8) == 0 && Layer.PointStyle == BaseLayer.LayerPointStyle.Dot)
        {
          // The batch opened here stays open across later points until CloseDrawFast ends it.
          GL.Begin(PrimitiveType.Points);
          flags += 8;
        }
        switch (Layer.PointStyle)
        {
          case BaseLayer.LayerPointStyle.Cross: glControl.DrawStandardCrossRaw(_Point.Coords); break;
          case BaseLayer.LayerPointStyle.Square: glControl.DrawStandardSquareRaw(_Point.Coords); break;
          case BaseLayer.LayerPointStyle.Dot: GL.Vertex3(glControl.WorldToVector3(_Point.Coords)); break;
          case BaseLayer.LayerPointStyle.Triangle: glControl.DrawStandardTriangleRaw(_Point.Coords); break;
        }
      }
    }

    /// <summary>
    /// The point batch is ended before leaving 2D mode. Bit 2 is never cleared here, so later calls
    /// with the same flags skip resetting the width and size.
    /// </summary>
    public override void CloseDrawFast(ref int flags)
    {
      if ((flags & 8) != 0)
      {
        GL.End();
        flags -= 8;
      }
      if ((flags & 4) != 0)
      {
        glControl.End2DGraphics();
        flags -= 4;
      }
    }

    public override void Draw(Set<ViewObjectMode> mode)
    {
      GL.Color3(glControl.GetColor(Entity.GetColor(glControl.BlackAndWhite, glControl.UseLayerColor)));
      GL.LineWidth(1.0f);
      if (mode.Contains(ViewObjectMode.Selection))
      {
        if (!Layer.Frozen)
        {
          glControl.AddSelectName(this);
          GL.Begin(PrimitiveType.Points);
          GL.Vertex3(_Point.Coords.X - glControl.Origin.X,
                     _Point.Coords.Y - glControl.Origin.Y,
                     _Point.Coords.Z - glControl.Origin.Z);
          GL.End();
        }
      }
      else
      {
        DrawPoint(_Point.Coords);
        if (Layer.ShowLabels && !mode.Contains(ViewObjectMode.Overview))
        {
          string s;
          // Only null falls back to formatted coordinates; any non-null text, even empty, is drawn
          // as it stands.
          if (_Point.DisplayText == null)
            s = UIEditControlsMgr.ShowCoords(null, _Point.Coords.X, _Point.Coords.Y, _Point.Coords.Z); 
          else
            s = _Point.DisplayText;
          glControl.DrawString(s, _Point.Coords.X, _Point.Coords.Y, _Point.Coords.Z, glControl.GetColor(Layer.LayerColor));
        }
        if (_Point.Selected)
          ShowSelection();
      }
    }

    public override void ShowSelection()
    {
      glControl.Prepare2DGraphics();
      glControl.DrawGrip(_Point.Coords, Layer.Locked);
      glControl.End2DGraphics();
    }

    public override void DrawStretchOutline(int gripIndex, T3DVector offset)
    {
      GL.Color3(glControl.GetColor(Entity.GetColor(glControl.BlackAndWhite, glControl.UseLayerColor)));
      GL.LineWidth(1.0f);
      DrawPoint(T3DVector.Add(this._Point.Coords, offset));
    }

    public override void DrawDragOutline(T3DVector offset)
    {
      GL.Color3(glControl.GetColor(Entity.GetColor(glControl.BlackAndWhite, glControl.UseLayerColor)));
      GL.LineWidth(1.0f);
      DrawPoint(T3DVector.Add(this._Point.Coords, offset));
    }

    public override void GetExtents(T3DRectPrism rect)
    {
      rect.Include(this._Point.Coords);
    }

    /// <summary>
    /// Join ignores the mouse position and grip, and always snaps to the point's own coordinates.
    /// </summary>
    public override bool Join(int mouseX, int mouseY, int targetGrip, ref T3DVector coords)
    {
      coords.AssignData(_Point.Coords);
      return true;
    }

    public override bool CanJoin(int grip)
    {
      return true;
    }

    //------- EV Specific Methods & Events

    private void DrawPoint(T3DVector p)
    {
      // A style outside these four cases draws nothing.
      switch (Layer.PointStyle)
      {
        case BaseLayer.LayerPointStyle.Cross: glControl.DrawStandardCross(p); break;
        case BaseLayer.LayerPointStyle.Square: glControl.DrawStandardSquare(p); break;
        case BaseLayer.LayerPointStyle.Dot:
          GL.PointSize(2.0f);
          GL.Begin(PrimitiveType.Points);
            // The Dot style draws at p, like the other styles.
            GL.Vertex3(glControl.WorldToVector3(p));
          GL.End();
          break;
        case BaseLayer.LayerPointStyle.Triangle: glControl.DrawStandardTriangle(p); break;
      }
    }
  } // EVPointViewObj
} // Galmevo.EVLibrary

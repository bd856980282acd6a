/*
 * Draws per-hole exception indicators twice over: once into the live OpenGL view through the
 * instance's glControl, and once onto a GDI+ Graphics for printing, where an IScalePrintViewport
 * maps world coordinates into the target rectangle. The paired Draw and Print methods for trend
 * lines and bearing arrows build the same shapes around a hole position p with size r, so a shape
 * change usually has to be made in both. The GL methods turn on line width, texturing or
 * depth-test changes and set them back before returning, so later drawing sees the usual state.
 * Shared helpers give fills a fixed alpha, pick a colour from a value range and print the hole
 * legend text block.
 */
using Galmevo.SPCommon.Classes;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using OpenTK.Graphics.OpenGL;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using Galmevo.SPCommon.Properties;

namespace Galmevo.SPCommon;

public partial class SPExceptionViewObj : EVBaseViewObject, IViewObject
{
    /// <summary>
    /// Fills rect with a two-colour vertical gradient; both colours pass through the viewport's
    /// print-colour check and then get the shared indicator alpha.
    /// </summary>
    public static void PrintGradVertical(Graphics gr, IScalePrintViewport viewport, Rectangle rect, Color colorBottom,
        Color colorTop)
    {
        using (var brush = new LinearGradientBrush(rect, Translucent(viewport.CheckPrintColor(colorBottom)),
                   Translucent(viewport.CheckPrintColor(colorTop)), LinearGradientMode.Vertical))
        {
            gr.FillRectangle(brush, rect);
        }
    }

    public static void DrawCircle(Graphics gr, IScalePrintViewport viewport, RectangleF circleRect, Color color)
    {
        using (var brush = new SolidBrush(Translucent(viewport.CheckPrintColor(color))))
        {
            gr.FillEllipse(brush, circleRect);
        }
    }

    /// <summary>
    /// Keeps the RGB of inColor and swaps only its alpha for COLLAR_INDICATOR_ALPHA, so every
    /// translucent fill in this class has the same see-through level.
    /// </summary>
    public static Color Translucent(Color inColor)
    {
        return Color.FromArgb(COLLAR_INDICATOR_ALPHA, inColor);
    }

    /// <summary>
    /// Prints one legend entry at legendTop and moves legendTop down past it, so a caller can stack
    /// several legends by passing the same variable in turn.
    /// </summary>
    public static void PrintRenderHoleLegend(Graphics gr, RectangleF rect, ref int legendTop,
        SPHoleException exceptionType, int subMode, bool blackAndWhite, float fontHeight)
    {
        // The temporary viewport is disposed at the end, and with it the font made below.
        using (var viewport = new IdentityViewport())
        {
            viewport.TextPrintFont = new Font(viewport.TextPrintFont.FontFamily, fontHeight);
            viewport.BlackAndWhite = blackAndWhite;

            // The height of one "X" serves as the line height for both the cursor position and the
            // legendTop step.
            var size = gr.MeasureString("X", viewport.TextPrintFont);
            var charHeight = size.Height;

            var backColour = viewport.CheckPrintColor(Color.Blue);
            var foreColour = Color.White;

            // The Hole ID line comes first, and then at most one line for the exception value;
            // HoleType, MaterialType, HoleState and ToeBurden add nothing, so their block has one
            // line.
            var textBlock = TextBlock.CreateTopBlock();

            textBlock.Add(StrResources.stHoleLegendHoleID, backColour, foreColour);

            switch (exceptionType)
            {
                case SPHoleException.TemperatureAll:
                    textBlock.Add(StrResources.stHoleLegendTemperature, backColour, foreColour);
                    break;
                case SPHoleException.TemperatureTrend:
                    textBlock.Add(StrResources.stHoleLegendTemperatureTrend, backColour, foreColour);
                    break;
                case SPHoleException.DrillingAccuracy:
                    // Drilling accuracy adds its variance line only when the current blast has it
                    // turned on; if it is off the block keeps just the Hole ID line.
                    if ((BlastContext.Context as SPBlast).ExceptionDrillingAccuracyShowVariance)
                        textBlock.Add(StrResources.stHoleLegendDrillingVariance, backColour, foreColour);
                    break;
                case SPHoleException.WaterDepth:
                    textBlock.Add(StrResources.stHoleLegendWater, backColour, foreColour);
                    break;
                case SPHoleException.WaterRecharge:
                    textBlock.Add(StrResources.stHoleLegendWaterRecharge, backColour, foreColour);
                    break;
                case SPHoleException.PowderFactor:
                    textBlock.Add(StrResources.stExceptPowderFactor, backColour, foreColour);
                    break;
                case SPHoleException.EnergyFactor:
                    textBlock.Add(StrResources.stExceptEnergyFactor, backColour, foreColour);
                    break;
                case SPHoleException.StemmingAccuracy:
                    textBlock.Add(StrResources.stExceptStemmingAccuracy, backColour, foreColour);
                    break;
                case SPHoleException.CollarProximity:
                    textBlock.Add(StrResources.stExceptDistToNearest, backColour, foreColour);
                    break;
                case SPHoleException.MwdValue:
                    textBlock.Add(StrResources.stExceptMwdValue, backColour, foreColour);
                    break;
                case SPHoleException.LoadingAccuracy:
                {
                    // Loading accuracy joins the horizontal tolerance text to the value label when
                    // the user setting asks for it, so both still print as one line.
                    var valueText = StrResources.stExceptTolLoadValue;
                    if ((BlastContext.Context as SPBlast).UserSettings.ExceptionLoadingShowHorzTols)
                        valueText += StrResources.stExceptTolValue;
                    textBlock.Add(valueText, backColour, foreColour);
                    break;
                }
                case SPHoleException.LoadingAccuracyMass:
                {
                    var valueText = StrResources.stExceptTolMassValue;
                    if ((BlastContext.Context as SPBlast).UserSettings.ExceptionLoadingShowHorzTols)
                        valueText += StrResources.stExceptTolValue;
                    textBlock.Add(valueText, backColour, foreColour);
                    break;
                }
                case SPHoleException.HoleType:
                    break;
                case SPHoleException.MaterialType:
                    break;
                case SPHoleException.HoleState:
                    break;
                case SPHoleException.ToeBurden:
                    break;
            }

            // The block sits two line heights in from the left edge and (items + 1) line heights
            // below legendTop, e.g. charHeight 12, two items and legendTop 100 put the cursor at y
            // 136.
            var cursor = new PointF(rect.Left + 2 * charHeight, legendTop + (textBlock.Items.Count + 1) * charHeight);

            textBlock.PrintRender(gr, viewport, Point.Truncate(cursor));
            // A 9x9 black circle is drawn around the cursor point to stand for a hole next to its
            // legend text.
            gr.DrawEllipse(Pens.Black, cursor.X - 4, cursor.Y - 4, 9, 9);

            // Moves by the same (items + 1) line heights as the cursor offset, truncated to int;
            // in the example above legendTop goes from 100 to 136.
            legendTop += (int)((textBlock.Items.Count + 1) * charHeight);
        }
    }

    /// <summary>
    /// Draws texture index as a screen-space quad of the given size centred on the projected world
    /// point; with no texture provider it draws nothing.
    /// </summary>
    static void DrawBitmap(EVOpenGLControl glControl, T3DVector coords, SizeF size, int index)
    {
        if (glControl.TextureProvider == null)
            return;

        float x;
        float y;

        // Draws only when the projection succeeds; e.g. a point at screen (200, 150) with size
        // 16x16 gives the rectangle from (192, 142) to (208, 158).
        if (glControl.WorldToGLScreen(coords, out x, out y))
            DrawBitmap(glControl, new RectangleF(new PointF(x - (size.Width / 2), y - (size.Height / 2)), size), index);
    }

    static void DrawBitmap(EVOpenGLControl glControl, RectangleF rect, int index)
    {
        if (glControl.TextureProvider == null)
            return;

        // Color3 drops alpha, so this sets the current colour to white (the RGB of
        // Color.Transparent), which under the default modulate mode leaves the texture's own
        // colours as they are.
        GL.Color3(Color.Transparent);

        GL.Enable(EnableCap.Texture2D);
        GL.BindTexture(TextureTarget.Texture2D, glControl.TextureProvider.GetStateTexture(index));
        // Fill mode is forced so the quad is solid even if wireframe mode was left on.
        GL.PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Fill);
        GL.Begin(PrimitiveType.Quads);

        // The rect's top edge gets texture v = 1 and its bottom edge v = 0.
        GL.TexCoord2(0f, 1f);
        GL.Vertex2(rect.Left, rect.Top);

        GL.TexCoord2(1f, 1f);
        GL.Vertex2(rect.Right, rect.Top);

        GL.TexCoord2(1f, 0f);
        GL.Vertex2(rect.Right, rect.Bottom);

        GL.TexCoord2(0f, 0f);
        GL.Vertex2(rect.Left, rect.Bottom);

        GL.End();

        GL.Disable(EnableCap.Texture2D);
    }

    /// <summary>
    /// Draws texture index as a flat quad in world space, 2 * radius wide, centred on centre and
    /// lying in the horizontal plane, turned to face the camera's heading.
    /// </summary>
    void DrawBitmap3D(EVOpenGLControl glControl, T3DVector centre, float radius, int index)
    {
        if (glControl.TextureProvider == null)
            return;

        var upVector = glControl.UpVector;
        // The cross product of up and eye vectors gives the screen-right direction in world space.
        var rightVector = T3DVector.CrossProduct(glControl.UpVector, glControl.EyeVector);

        // When the up vector is nearly +Z (within 0.01), its XY part would be close to zero and
        // could not be normalised, so the world X and Y axes are used instead; otherwise both
        // vectors are flattened onto XY and normalised.
        var rightTunit = Math.Abs(1 - upVector.Z) < 0.01 ? T3DVector.XUnitVector : new T3DVector(rightVector.X, rightVector.Y, 0).Normalized();
        var upTunit = Math.Abs(1 - upVector.Z) < 0.01 ? T3DVector.YUnitVector : new T3DVector(upVector.X, upVector.Y, 0).Normalized();

        var right = radius * rightTunit;
        var up = radius * upTunit;

        GL.Color3(Color.Transparent);

        GL.Enable(EnableCap.Texture2D);
        GL.BindTexture(TextureTarget.Texture2D, glControl.TextureProvider.GetStateTexture(index));
        GL.PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Fill);
        GL.Begin(PrimitiveType.Quads);

        // The corners go centre-right-up, centre+right-up, centre+right+up, centre-right+up, with
        // texture v = 1 on the down side, the same as the 2D overload.
        GL.TexCoord2(0f, 1f);
        GL.Vertex3(glControl.WorldToVector3(centre - right - up));

        GL.TexCoord2(1f, 1f);
        GL.Vertex3(glControl.WorldToVector3(centre + right - up));

        GL.TexCoord2(1f, 0f);
        GL.Vertex3(glControl.WorldToVector3(centre + right + up));
        GL.TexCoord2(0f, 0f);

        GL.Vertex3(glControl.WorldToVector3(centre - right + up));
        GL.End();

        GL.Disable(EnableCap.Texture2D);
    }

    /// <summary>
    /// Draws a 3-pixel screen-space line through p: a 45° diagonal for Up or Down or a horizontal
    /// line for Level, each 2r long; None draws nothing.
    /// </summary>
    public void DrawTrendIndicator(T3DVector p, float r, Color fillColor, TrendLine trendLine)
    {
        if (trendLine == TrendLine.None)
            return;

        const float Cos45 = 0.7071f;

        GL.LineWidth(3);
        GL.Color4(glControl.GetColor(fillColor));

        // The line is built in 2D screen coordinates from here until End2DGraphics, so r is in
        // screen units and not world units.
        glControl.Prepare2DGraphics();

        // Both ends start at the same projected point and are then pushed apart in opposite
        // directions.
        glControl.WorldToGLScreen(p, out var xStart, out var yStart);
        glControl.WorldToGLScreen(p, out var xEnd, out var yEnd);

        switch (trendLine)
        {
            // Down runs from (-0.7071r, +0.7071r) to (+0.7071r, -0.7071r) around p; Up uses the
            // other diagonal.
            case TrendLine.Down:
                xStart = xStart + (r * -Cos45);
                yStart = yStart + (r * Cos45);

                xEnd = xEnd + (r * Cos45);
                yEnd = yEnd + (r * -Cos45);
                break;
            case TrendLine.Level:
                xStart = xStart - r;
                xEnd = xEnd + r;
                break;
            case TrendLine.Up:
                xStart = xStart + (r * -Cos45);
                yStart = yStart + (r * -Cos45);

                xEnd = xEnd + (r * Cos45);
                yEnd = yEnd + (r * Cos45);
                break;
            default:
                return;
        }

        // With depth test off, the line draws over scene geometry; it is turned back on after the
        // 2D mode ends.
        GL.Disable(EnableCap.DepthTest);
        GL.Begin(PrimitiveType.Lines);
        GL.Vertex2(xStart, yStart);
        GL.Vertex2(xEnd, yEnd);
        GL.End();

        glControl.End2DGraphics();
        GL.Enable(EnableCap.DepthTest);
        GL.LineWidth(1);
    }

    /// <summary>
    /// The print version of DrawTrendIndicator: the line is 5 pixels wide and its ends come from
    /// the viewport's mapping of p into rect.
    /// </summary>
    static void PrintTrendIndicator(Graphics gr, Rectangle rect, IScalePrintViewport viewport, T3DVector p, float r,
        Color fillColor, TrendLine trendLine)
    {
        if (trendLine == TrendLine.None)
            return;

        const float Cos45 = 0.7071f;

        var start = (PointF)viewport.WorldToRect(p, rect);
        var end = (PointF)viewport.WorldToRect(p, rect);

        switch (trendLine)
        {
            // The Y signs are the mirror of the GL version because GDI+ y grows downward, so on
            // paper Down runs from upper-left to lower-right.
            case TrendLine.Down:
                start.X = start.X + (r * -Cos45);
                start.Y = start.Y + (r * -Cos45);

                end.X = end.X + (r * Cos45);
                end.Y = end.Y + (r * Cos45);
                break;
            case TrendLine.Level:
                start.X = start.X - r;
                end.X = end.X + r;
                break;
            case TrendLine.Up:
                start.X = start.X + (r * -Cos45);
                start.Y = start.Y + (r * Cos45);

                end.X = end.X + (r * Cos45);
                end.Y = end.Y + (r * -Cos45);
                break;
            default:
                return;
        }

        using (var pen = new Pen(fillColor, 5))
        {
            gr.DrawLine(pen, start, end);
        }
    }

    /// <summary>
    /// Draws an arrow through p pointing along bearing (radians, measured from +Y toward +X), or a
    /// 3-pixel dot when there is no bearing.
    /// </summary>
    public void DrawBearingIndicator(T3DVector p, float r, Color drawColor, double? bearing)
    {
        if (bearing != null)
        {
            // draw bearing indicator (GL)
            GL.Color4(drawColor);
            GL.LineWidth(3);

            double sin = Math.Sin(bearing.Value);
            double cos = Math.Cos(bearing.Value);

            // The shaft runs from p - r*(sin, cos) to p + r*(sin, cos), so bearing 0 gives a line
            // along +Y with its head at p + (0, r).
            var backV = p + (r * new T3DVector(-sin, -cos, 0));
            var frontV = p + (r * new T3DVector(sin, cos, 0));

            GL.Disable(EnableCap.DepthTest);

            GL.Begin(PrimitiveType.Lines);
            GL.Vertex3(glControl.WorldToVector3(backV));
            GL.Vertex3(glControl.WorldToVector3(frontV));
            GL.End();

            GL.LineWidth(2);

            GL.Begin(PrimitiveType.Lines);

            // Each barb is the heading turned by +135° or -135° and scaled by 1.4r; for bearing 0
            // the barbs end about 0.99r behind and 0.99r to each side of the tip.
            GL.Vertex3(glControl.WorldToVector3(frontV + (1.4f * r *
                                                          new T3DVector
                                                              ((0.7071f * -sin) - (0.7071f * cos),
                                                               (0.7071f * sin) - (0.7071f * cos), 0))));
            GL.Vertex3(glControl.WorldToVector3(frontV));

            GL.Vertex3(glControl.WorldToVector3(frontV + (1.4f * r *
                                                          new T3DVector
                                                              ((0.7071f * -sin) + (0.7071f * cos),
                                                               (0.7071f * -sin) - (0.7071f * cos), 0))));
            GL.Vertex3(glControl.WorldToVector3(frontV));

            GL.End();

            GL.Enable(EnableCap.DepthTest);
            GL.LineWidth(1);
        }
        else
        {
            // no bearing so just draw a dot
            GL.PointSize(3);
            GL.Color4(drawColor);

            GL.Begin(PrimitiveType.Points);
            GL.Vertex3(glControl.WorldToVector3(p));
            GL.End();

            GL.PointSize(1);
        }
    }

    /// <summary>
    /// The print version of DrawBearingIndicator: the same shaft and barb geometry at p's height,
    /// mapped through the viewport and drawn with a 5-pixel pen.
    /// </summary>
    static void PrintBearingIndicator(Graphics gr, Rectangle rect, IScalePrintViewport viewport, T3DVector p, float r,
        Color drawColor, double? bearing)
    {
        if (bearing != null)
        {
            // draw bearing indicator
            double sin = Math.Sin(bearing.Value);
            double cos = Math.Cos(bearing.Value);

            var backV = p + (r * new T3DVector(-sin, -cos, 0));
            var frontV = p + (r * new T3DVector(sin, cos, 0));

            var front = (PointF)viewport.WorldToRect(frontV, rect);

            using (var pen = new Pen(drawColor, 5))
            {
                gr.DrawLine(pen, (PointF)viewport.WorldToRect(backV, rect), front);

                var left = (PointF)viewport.WorldToRect(
                    new T3DVector(frontV.X + (1.4f * r *
                                              ((0.7071f * -sin) - (0.7071f * cos))),
                                  frontV.Y + (1.4f * r *
                                              ((0.7071f * sin) - (0.7071f * cos))), p.Z), rect);
                gr.DrawLine(pen, left, front);

                var rigth = (PointF)viewport.WorldToRect(
                    new T3DVector(frontV.X + (1.4f * r *
                                              ((0.7071f * -sin) + (0.7071f * cos))),
                                  frontV.Y + (1.4f * r *
                                              ((0.7071f * -sin) - (0.7071f * cos))), p.Z), rect);
                gr.DrawLine(pen, rigth, front);
            }
        }
        else
        {
            // With no bearing, a 10x10 filled circle is drawn with its top-left corner at the
            // projected point.
            using (var brush = new SolidBrush(drawColor))
            {
                var pos = viewport.WorldToRect(p, rect);
                gr.FillEllipse(brush, new Rectangle(pos, new Size(10, 10)));
            }
        }
    }

    /// <summary>
    /// Maps val onto colors: values at or below min take the first colour, values at or above max
    /// take the last, and values in between take the inner colours in even steps.
    /// </summary>
    static Color GetColorFromRange(double min, double max, double val, Color[] colors)
    {
        // Values above 900 and values of exactly 0 come back as white before any range check.
        if (val > 900 || val == 0)
            return Color.White;

        if (val <= min)
            return colors[0];

        if (val >= max)
            return colors[colors.Length - 1];

        // Sets the range to at least 0.05 so an equal or near-equal min and max cannot give a zero
        // or tiny divisor.
        double area = Math.Max(0.05, max - min);

        // For min 1, max 5, val 3 and six colours: (3-1)*4/4 = 2, ceiling 2, so colors[2]; values
        // strictly inside the range land on indices 1 to Length-2.
        int colIndex = Convert.ToInt32(Math.Ceiling((val - min) * (colors.Length - 2) / area));
        // The clamp keeps the index inside the array; an empty colors array still throws here or
        // at the checks above.
        return colors[Math.Max(0, Math.Min(colIndex, colors.Length - 1))];
    }

    /// <summary>
    /// Outlines the hole's actual toe polygon in black, but only in Voronoi mode, when the hole
    /// belongs to an SPBlast and the volume calculation returns a polygon; otherwise it prints
    /// nothing.
    /// </summary>
    static void PrintToeIndicator(Graphics gr, Rectangle rect, IScalePrintViewport viewport, SPHole hole,
        bool voronoiMode)
    {
        if (voronoiMode)
        {
            var blast = hole.Owner as SPBlast;

            if (blast != null)
            {
                var polygon = blast.VolumeCalc.GetActualToePolygon(hole);

                if (polygon != null)
                {
                    gr.DrawPolygon(Pens.Black, polygon.Select(x => viewport.WorldToRect(x, rect)).ToArray());
                }
            }
        }
    }

    /// <summary>
    /// Prints the hole's collar area as a translucent filled shape with a border: its Voronoi
    /// collar polygon when one is available, and otherwise a circle of radius world units around
    /// the collar.
    /// </summary>
    static void PrintCollarIndicator(Graphics gr, Rectangle rect, IScalePrintViewport viewport, SPHole hole, float radius, Color fillColor, Color borderColor,
        bool voronoiMode)
    {
        var collar = hole.Coords;
        if (voronoiMode)
        {
            var blast = hole.Owner as SPBlast;

            if (blast != null)
            {
                var polygon = blast.VolumeCalc.GetCollarPolygon(hole);

                if (polygon != null)
                {
                    using (Brush brush = new SolidBrush(Translucent(fillColor)))
                        gr.FillPolygon(brush, polygon.Select(x => viewport.WorldToRect(x, rect)).ToArray());
                    using (var pen = new Pen(borderColor))
                        gr.DrawPolygon(pen, polygon.Select(x => viewport.WorldToRect(x, rect)).ToArray());
                    // The return skips the circle; a missing blast or polygon falls through to the
                    // circle even in Voronoi mode.
                    return;
                }
            }
        }

        // Not voronoi. Just draw a circle, using existing geometry
        var circlePoly = new T3DVector[SmoothCircleData.GetLength(0)];

        // Each row of SmoothCircleData holds a unit X,Y offset, scaled by radius and added to the
        // collar position at the collar's height.
        for (var arcPixel = 0;
             arcPixel < SmoothCircleData.GetLength(0);
             arcPixel++)
        {
            circlePoly[arcPixel] = new T3DVector(
                                                 collar.X + (SmoothCircleData[arcPixel, 0] * radius),
                                                 collar.Y + (SmoothCircleData[arcPixel, 1] * radius),
                                                 collar.Z);
        }

        // The same projected points are filled and then outlined, so the border lies over the
        // translucent fill.
        using (Brush brush = new SolidBrush(Translucent(fillColor)))
            gr.FillPolygon(brush, circlePoly.Select(x => viewport.WorldToRect(x, rect)).ToArray());
        using (var pen = new Pen(borderColor))
            gr.DrawPolygon(pen, circlePoly.Select(x => viewport.WorldToRect(x, rect)).ToArray());
    }
}

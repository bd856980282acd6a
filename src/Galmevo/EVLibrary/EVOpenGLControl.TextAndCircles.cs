/*
 * Draws text labels, circles and triangles on this OpenGL control. World points are projected to
 * window coordinates with gluProject, using the cached model-view, projection and viewport
 * matrices, and then flipped against the control's Height. The text itself goes through the text
 * printer: each overload calls Begin, moves to the label origin, optionally fills a background
 * quad over the measured bounding box so the text lands on top of it, then calls Print and End,
 * and every GL.Translate and GL.Rotate is issued between Begin and End. The rotated overloads
 * chain from a world point through DrawString(Vector3), which subtracts the view's Z rotation,
 * into DrawStringTrue, which applies the alignment and rotation. The shape methods build polygons
 * from CircleData or SmoothCircleData rows scaled by the radius; the stippled variants add an
 * offset outline pass, and two helpers switch alpha blending on and off.
 */
using System.Linq;
using System;
using OpenTK;
using OpenTK.Graphics.OpenGL;
using OpenTK.Graphics;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;
using Galmevo.EVLibrary.TextPrinter;
using Galmevo.EVLibrary.TextPrinter.Graphics;
using DevExpress.XtraPrinting;

namespace Galmevo.EVLibrary
{
	public partial class EVOpenGLControl : GLControl, IEditView, IDataView, IScalePrintViewport, IPrintable
	{
        /// <summary>
        /// Draws an unrotated label whose bounding-box origin sits at the projected world point (x,
        /// y, z), with a filled background quad behind it; the text is always left at the measured
        /// origin, with no alignment adjustment.
        /// </summary>
        public void DrawString(string s, double x, double y, double z, Color color, Color background)
        {
		    // Convert the world co-ordinates to screen
            Vector3 screen;
            // The coordinate origin is subtracted while the values are still doubles and only then
            // cast to float, so large world coordinates lose less precision than casting first
            // would.
            OpenGLHelperClass.gluProject(new Vector3((float)(x - _CoordinateOrigin.X),
                                                     (float)(y - _CoordinateOrigin.Y), 
                                                     (float)(z - _CoordinateOrigin.Z)), _ModelViewMatrix, _ProjectionMatrix, _ViewportMatrix, out screen);

            // gluProject returns y measured from the bottom of the viewport; this measures it from
            // the opposite edge of the control instead, the same flip the Point overloads apply
            // with Height - p.Y.
            screen.Y = Height - screen.Y;

            _TextPrinter.Begin();
            // GL.Translate multiplies the current matrix, so the quad and the text below are both
            // positioned relative to the projected point.
            GL.Translate(screen);

            TextExtents te = _TextPrinter.Measure(s, _TextPrintFont);

            // draw background first
            GL.Color3(background);

            // The quad uses the four corners of the measured bounding box in the translated frame,
            // and it is drawn before Print so the glyphs end up on top of it.
            GL.PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Fill);
            GL.Begin(PrimitiveType.Quads);

            GL.Vertex2(te.BoundingBox.Left,  te.BoundingBox.Top);
            GL.Vertex2(te.BoundingBox.Left,  te.BoundingBox.Bottom);
            GL.Vertex2(te.BoundingBox.Right, te.BoundingBox.Bottom);
            GL.Vertex2(te.BoundingBox.Right, te.BoundingBox.Top);

            GL.End();
            _TextPrinter.Print(s, _TextPrintFont, color, System.Drawing.RectangleF.Empty, _TextPrinterOptions);
            _TextPrinter.End();
        }

        /// <summary>
        /// Draws a string.
        /// </summary>
        /// <param name="s">The string.</param>
        /// <param name="p">The point of origin.</param>
        /// <param name="color">The color.</param>
        public void DrawString(string s, T3DVector p, Color color, Color? background, double angle, TextPrinter.Graphics.TextAlignment horizAlignment, TextPrinter.Graphics.TextAlignment vertAlignment)
        {
            Vector3 screen;
            // World point to screen: the point is projected with the same three cached matrices as
            // the rest of the file, the y value is flipped, and the result goes to the
            // screen-space overload, which compensates for the view's Z rotation.
            OpenGLHelperClass.gluProject(WorldToVector3(p), _ModelViewMatrix, _ProjectionMatrix, _ViewportMatrix, out screen);
            screen.Y = Height - screen.Y;

            DrawString(s, screen, color, background, angle, horizAlignment, vertAlignment);
        }

        /// <summary>
        /// Draws a true string in the global coordinate system.
        /// </summary>
        /// <param name="s">The string.</param>
        /// <param name="p">The point of origin.</param>
        /// <param name="color">The color.</param>
        public void DrawStringTrue(string s, T3DVector p, Color color, Color? background, double angle, TextPrinter.Graphics.TextAlignment horizAlignment, TextPrinter.Graphics.TextAlignment vertAlignment)
        {
            Vector3 screen;
            // Unlike DrawString, this passes the screen point to DrawStringTrue directly, so the
            // angle is used as given, with no correction for the viewport's Z rotation.
            OpenGLHelperClass.gluProject(WorldToVector3(p), _ModelViewMatrix, _ProjectionMatrix, _ViewportMatrix, out screen);
            screen.Y = Height - screen.Y;

            DrawStringTrue(s, screen, color, background, angle, horizAlignment, vertAlignment);
        }

        /// <summary>
        /// Private counterpart of the T3DVector overload that takes raw coordinates; it also ends
        /// in DrawString(Vector3) and so gets the same Z-rotation compensation.
        /// </summary>
        private void DrawString(string s, double x, double y, double z, Color color, Color? background, double angle, TextPrinter.Graphics.TextAlignment horizAlignment, TextPrinter.Graphics.TextAlignment vertAlignment)
        {
            Vector3 screen;
            OpenGLHelperClass.gluProject(WorldToVector3(x, y, z), _ModelViewMatrix, _ProjectionMatrix, _ViewportMatrix, out screen);
            screen.Y = Height - screen.Y;

            DrawString(s, screen, color, background, angle, horizAlignment, vertAlignment);
        }

        /// <summary>
        /// Draws the string at position screen depending on screen matrix 
        /// </summary>
        /// <param name="s">The string.</param>
        /// <param name="screen">The screen coords at which to draw.</param>
        /// <param name="color">The color.</param>
        public void DrawString(string s, Vector3 screen, Color color, Color? background, double angle, TextPrinter.Graphics.TextAlignment horizAlignment, TextPrinter.Graphics.TextAlignment vertAlignment)
        {
            // The angle is measured relative to the rotated view. For example, with a view Z
            // rotation of 0.3 rad and a requested angle of 0.5 rad, DrawStringTrue receives 0.2
            // rad.
            double zAngle = _Viewport.GetZRotateAngle();
            angle -= zAngle;
            DrawStringTrue(s, screen, color, background, angle, horizAlignment, vertAlignment);
        }


        /// <summary>
        /// Draws the string at position screen depending on screen matrix 
        /// </summary>
        /// <param name="s">The string.</param>
        /// <param name="screen">The screen coords at which to draw.</param>
        /// <param name="color">The color.</param>
        public void DrawStringTrue(string s, Vector3 screen, Color color, Color? background, double angle, TextPrinter.Graphics.TextAlignment horizAlignment, TextPrinter.Graphics.TextAlignment vertAlignment)
        {
            // Vector multiplication for new origin
            float sin   = (float)Math.Sin(angle);     // sin of angle
            // angle is in radians here; it is converted to degrees only at GL.Rotate below. sin
            // and cos give the text direction (cos, sin) and are used to move the origin along it.
            float cos   = (float)Math.Cos(angle);     // cos of angle

            _TextPrinter.Begin();
            TextExtents te = _TextPrinter.Measure(s, _TextPrintFont);

            // Horizontal alignment moves the origin along the text direction. Near nudges it one
            // unit forward. Center moves it back half the box width: with width 40 at angle 0 that
            // is X -= 20, and at pi/2 it is Y -= 20. Far moves it back the full width plus one
            // unit. Any other value leaves the origin unchanged.
            switch (horizAlignment)
            {
                case TextPrinter.Graphics.TextAlignment.Near:
                    screen.X += cos;
                    screen.Y += sin;
                    break;
                case TextPrinter.Graphics.TextAlignment.Center:
                    screen.X -= te.BoundingBox.Width * cos / 2; // half width
                    screen.Y -= te.BoundingBox.Width * sin / 2; // half width
                    break;
                case TextPrinter.Graphics.TextAlignment.Far:
                    screen.X -= te.BoundingBox.Width * cos + 1;
                    screen.Y -= te.BoundingBox.Width * sin + 1;
                    break;
            }

            // Vertical alignment moves the origin perpendicular to the text direction. At angle 0,
            // Near adds 1 to Y, Center subtracts half the box height (height 14 gives Y -= 7) and
            // Far subtracts the height plus one. At other angles the same amounts are split
            // between X and Y by sin and cos.
            switch (vertAlignment)
            {
                case TextPrinter.Graphics.TextAlignment.Near:
                    screen.X += sin;
                    screen.Y += cos;
                    break;
                case TextPrinter.Graphics.TextAlignment.Center:
                    screen.X += te.BoundingBox.Height * sin / 2; // half height
                    screen.Y -= te.BoundingBox.Height * cos / 2; // half height
                    break;
                case TextPrinter.Graphics.TextAlignment.Far:
                    screen.X += te.BoundingBox.Height * sin + 1;
                    screen.Y -= te.BoundingBox.Height * cos + 1;
                    break;
            }

            // Translating before rotating makes the aligned origin the pivot, so the background
            // quad and the text both turn about that point.
            GL.Translate(screen);

            // GL.Rotate takes degrees: pi/2 rad becomes 90.
            GL.Rotate((float)(angle * 180 / Math.PI), Vector3.UnitZ);

            // draw background first
            if (background != null)
            {
                // A null background skips the quad entirely, leaving only the glyphs over whatever
                // is already drawn.
                GL.Color3(background.Value);

                GL.PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Fill);
                GL.Begin(PrimitiveType.Quads);

                GL.Vertex2(te.BoundingBox.Left,  te.BoundingBox.Top);
                GL.Vertex2(te.BoundingBox.Left,  te.BoundingBox.Bottom);
                GL.Vertex2(te.BoundingBox.Right, te.BoundingBox.Bottom);
                GL.Vertex2(te.BoundingBox.Right, te.BoundingBox.Top);

                GL.End();
            }

            // Print runs after the optional quad so the text is drawn over the background.
            _TextPrinter.Print(s, _TextPrintFont, color, System.Drawing.RectangleF.Empty, _TextPrinterOptions);
            _TextPrinter.End();
        }

        /// <summary>
        /// Projects the world point, moves it back by half the measured width and height, and then
        /// rotates by the requested angle less the view's Z rotation (both in radians), drawing a
        /// background quad under the text.
        /// </summary>
        public void DrawStringCentred(string s, double x, double y, double z, Color color, Color background, double angle)
        {
            // Convert the world co-ordinates to screen
            Vector3 screen;
            OpenGLHelperClass.gluProject(new Vector3((float)(x - _CoordinateOrigin.X),
                                                     (float)(y - _CoordinateOrigin.Y), 
                                                     (float)(z - _CoordinateOrigin.Z)), _ModelViewMatrix, _ProjectionMatrix, _ViewportMatrix, out screen);

            screen.Y = Height - screen.Y;
            double zAngle = _Viewport.GetZRotateAngle();

            _TextPrinter.Begin();
            TextExtents te = _TextPrinter.Measure(s, _TextPrintFont);

            // half width and height
            screen.X -= te.BoundingBox.Width/2;
            screen.Y -= te.BoundingBox.Height/2;

            GL.Translate(screen);

            // The rotation happens after the half-extent shift, so the pivot is the shifted point,
            // the box's corner, not its centre. For a non-zero angle the label therefore swings
            // away from the projected point.
            GL.Rotate((angle - zAngle) * 180 / Math.PI, 0.0, 0.0, 1.0);

            // draw background first
            GL.Color3(background);

            GL.PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Fill);
            GL.Begin(PrimitiveType.Quads);

            GL.Vertex2(te.BoundingBox.Left,  te.BoundingBox.Top);
            GL.Vertex2(te.BoundingBox.Left,  te.BoundingBox.Bottom);
            GL.Vertex2(te.BoundingBox.Right, te.BoundingBox.Bottom);
            GL.Vertex2(te.BoundingBox.Right, te.BoundingBox.Top);

            GL.End();

            _TextPrinter.Print(s, _TextPrintFont, color, System.Drawing.RectangleF.Empty, _TextPrinterOptions);
            _TextPrinter.End();
        }
		
        /// <summary>
        /// Takes a screen point with no world projection and no view-rotation compensation. It
        /// translates to (x, Height - y), rotates by angle converted from radians to degrees, and
        /// only then shifts by half the box size, so the text turns about its own centre. No
        /// background is drawn.
        /// </summary>
        public void DrawStringCentredAbsAngle(string s, float x, float y, Color color, double angle)
        {
            _TextPrinter.Begin();
            TextExtents te = _TextPrinter.Measure(s, _TextPrintFont);

            // half width and height
            GL.Translate(x, Height - y, 0.0f);
            GL.Rotate((angle) * 180 / Math.PI, 0.0, 0.0, 1.0);
            // Because this shift comes after the rotation, it runs along the rotated axes; that is
            // what keeps the pivot at the box centre.
            GL.Translate(-te.BoundingBox.Width/2, -te.BoundingBox.Height/2, 0.0f);

            _TextPrinter.Print(s, _TextPrintFont, color, System.Drawing.RectangleF.Empty, _TextPrinterOptions);
            _TextPrinter.End();
        }

        /// <summary>
        /// Centres the text on the point by subtracting half the measured width and height after
        /// the Height - p.Y flip; it draws no background and no rotation.
        /// </summary>
        public void DrawStringCentred(string s, System.Drawing.Point p, Color color)
        {
            _TextPrinter.Begin();
            TextExtents te = _TextPrinter.Measure(s, _TextPrintFont);

            Vector3 screen = new Vector3(p.X - te.BoundingBox.Width/2, Height - p.Y - te.BoundingBox.Height/2, 0);

            GL.Translate(screen);

            _TextPrinter.Print(s, _TextPrintFont, color, System.Drawing.RectangleF.Empty, _TextPrinterOptions);
            _TextPrinter.End();
        }

        /// <summary>
        /// Same as the rotated centred overload but with no rotation: the projected point becomes
        /// the centre of the bounding box, with a background quad underneath.
        /// </summary>
        public void DrawStringCentred(string s, double x, double y, double z, Color color, Color background)
        {
            // Convert the world co-ordinates to screen
            Vector3 screen;
            OpenGLHelperClass.gluProject(new Vector3((float)(x - _CoordinateOrigin.X),
                                                     (float)(y - _CoordinateOrigin.Y), 
                                                     (float)(z - _CoordinateOrigin.Z)), _ModelViewMatrix, _ProjectionMatrix, _ViewportMatrix, out screen);

            screen.Y = Height - screen.Y;

            _TextPrinter.Begin();
            TextExtents te = _TextPrinter.Measure(s, _TextPrintFont);

            // half width and height
            screen.X -= te.BoundingBox.Width/2;
            screen.Y -= te.BoundingBox.Height/2;
            GL.Translate(screen);

            // draw background first
            GL.Color3(background);

            GL.PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Fill);
            GL.Begin(PrimitiveType.Quads);

            GL.Vertex2(te.BoundingBox.Left,  te.BoundingBox.Top);
            GL.Vertex2(te.BoundingBox.Left,  te.BoundingBox.Bottom);
            GL.Vertex2(te.BoundingBox.Right, te.BoundingBox.Bottom);
            GL.Vertex2(te.BoundingBox.Right, te.BoundingBox.Top);

            GL.End();
            
            _TextPrinter.Print(s, _TextPrintFont, color, System.Drawing.RectangleF.Empty, _TextPrinterOptions);
            _TextPrinter.End();
        }

        /// <summary>
        /// Draws plain text with the bounding-box origin at a point given in control coordinates,
        /// after the Height - p.Y flip; no measuring and no background.
        /// </summary>
        public void DrawString(string s, System.Drawing.Point p, Color color)
        {
            // Move to where we want to plot this string, (flip y value first)
            Vector3 screen = new Vector3(p.X, Height - p.Y, 0);

            _TextPrinter.Begin();
            GL.Translate(screen);

            _TextPrinter.Print(s, _TextPrintFont, color, System.Drawing.RectangleF.Empty, _TextPrinterOptions);
            _TextPrinter.End();
        }

        /// <summary>
        /// Like the previous overload but with a background fill. Here the four box corners are
        /// sent as a Polygon, not as Quads; for a single rectangle the filled area is the same.
        /// </summary>
        public void DrawString(string s, System.Drawing.Point p, Color color, Color background)
        {
            // Move to where we want to plot this string, (flip y value first)
            Vector3 screen = new Vector3(p.X, Height - p.Y, 0);

            _TextPrinter.Begin();
            GL.Translate(screen);

            TextExtents te = _TextPrinter.Measure(s, _TextPrintFont);
            // draw background first
            GL.Color3(background);

            GL.PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Fill);
            GL.Begin(PrimitiveType.Polygon);

            GL.Vertex2(te.BoundingBox.Left,  te.BoundingBox.Top);
            GL.Vertex2(te.BoundingBox.Left,  te.BoundingBox.Bottom);
            GL.Vertex2(te.BoundingBox.Right, te.BoundingBox.Bottom);
            GL.Vertex2(te.BoundingBox.Right, te.BoundingBox.Top);

            GL.End();

            _TextPrinter.Print(s, _TextPrintFont, color, System.Drawing.RectangleF.Empty, _TextPrinterOptions);
            _TextPrinter.End();
        }

        /// <summary>
        /// Draws a column of labels that share one origin. The frame is translated to the flipped
        /// point, rotated, and shifted once by (dx, dy); then each string is printed and the frame
        /// moves by offset along its y axis. color and background are indexed in step with strs, so
        /// both must hold at least strs.Length entries.
        /// </summary>
        public void DrawString(string[] strs, System.Drawing.Point p, double angle, double dx, double dy, double offset, Color[] color, Color[] background)
        {
            // Move to where we want to plot this string, (flip y value first)
            Vector3 screen = new Vector3(p.X, Height - p.Y, 0);

            _TextPrinter.Begin();
            GL.Translate(screen);
            if (angle != 0){
                // Unlike the other overloads, angle is passed to GL.Rotate unconverted, so here it
                // is in degrees. Zero skips the call.
                GL.Rotate(angle, 0, 0, 1);
            }

            // offset between tick labels
            GL.Translate(dx, dy, 0);

            for(int i = 0; i < strs.Length; i++)
            {
                string s = strs[i];
                // Each label is measured on its own. The background quad is skipped when its
                // colour equals the control's BackColor, because such a fill would match what is
                // already behind it.
                TextExtents te = _TextPrinter.Measure(s, _TextPrintFont);

                // draw background first
                if (background[i] != BackColor)
                {
                    GL.Color3(background[i]);

                    GL.PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Fill);
                    GL.Begin(PrimitiveType.Polygon);

                    GL.Vertex2(te.BoundingBox.Left,  te.BoundingBox.Top);
                    GL.Vertex2(te.BoundingBox.Left,  te.BoundingBox.Bottom);
                    GL.Vertex2(te.BoundingBox.Right, te.BoundingBox.Bottom);
                    GL.Vertex2(te.BoundingBox.Right, te.BoundingBox.Top);

                    GL.End();
                }

                _TextPrinter.Print(s, _TextPrintFont, color[i], System.Drawing.RectangleF.Empty, _TextPrinterOptions);
                // The translations accumulate on the current matrix, so label i sits i * offset
                // below the first one in the rotated frame, plus the shared dx, dy shift.
                GL.Translate(0, offset, 0);
            }
            _TextPrinter.End();
        }


        //an extra one for boxed and centred tick marks
        public void DrawString(string s, PointF p, Color color, Color background, float size, bool boxed, bool centre)
        {
            // A new Font of the given size, in the family of the shared print font, is built on
            // each call, and measuring uses it too, so the box matches the printed size and not
            // _TextPrintFont.
            Font f = new Font(_TextPrintFont.FontFamily, size);
            TextExtents te = _TextPrinter.Measure(s, f);
            Vector3 screen;

            // With centre set, the point becomes the centre of the box after the Height - p.Y
            // flip, with one extra unit of downward shift in Y; otherwise the point is the box
            // origin.
            if (centre)
                screen = new Vector3(p.X - te.BoundingBox.Width/2, Height - p.Y - te.BoundingBox.Height/2 - 1, 0);
            else
                screen = new Vector3(p.X , Height - p.Y, 0);

            _TextPrinter.Begin();
             GL.Translate(screen);

            if (boxed)
            {
                // Draw the background first
                GL.Color3(background);
                GL.PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Fill);
                GL.Begin(PrimitiveType.Polygon);


                // The fill sits at z 0.01 and the outline at z 0.02, so the outline is layered
                // above the fill. The LineStrip repeats the first corner as a fifth vertex to
                // close the rectangle.
                GL.Vertex3(te.BoundingBox.Left,  te.BoundingBox.Top, 0.01);
                GL.Vertex3(te.BoundingBox.Left,  te.BoundingBox.Bottom, 0.01);
                GL.Vertex3(te.BoundingBox.Right, te.BoundingBox.Bottom, 0.01);
                GL.Vertex3(te.BoundingBox.Right, te.BoundingBox.Top, 0.01);

                GL.End();
				
                // Draw a line around to make it a box and then we can see it in dark DNS
                GL.Color3(color);
                GL.Begin(PrimitiveType.LineStrip);

                GL.Vertex3(te.BoundingBox.Left,  te.BoundingBox.Top, 0.02);
                GL.Vertex3(te.BoundingBox.Left,  te.BoundingBox.Bottom, 0.02);
                GL.Vertex3(te.BoundingBox.Right, te.BoundingBox.Bottom, 0.02);
                GL.Vertex3(te.BoundingBox.Right, te.BoundingBox.Top, 0.02);
                GL.Vertex3(te.BoundingBox.Left,  te.BoundingBox.Top, 0.02);

                GL.End();
            }
            else
            {
                // Unboxed labels get a fill only when the background colour differs from the text
                // colour; a fill in the text's own colour would leave the glyphs invisible against
                // it.
                if (background != color)
                {
                    // draw background first
                    GL.Color3(background);
                    GL.PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Fill);
                    GL.Begin(PrimitiveType.Polygon);


                    GL.Vertex3(te.BoundingBox.Left,  te.BoundingBox.Top, 0.01);
                    GL.Vertex3(te.BoundingBox.Left,  te.BoundingBox.Bottom, 0.01);
                    GL.Vertex3(te.BoundingBox.Right, te.BoundingBox.Bottom, 0.01);
                    GL.Vertex3(te.BoundingBox.Right, te.BoundingBox.Top, 0.01);

                    GL.End();
                }
            }

            _TextPrinter.Print(s, f, color, System.Drawing.RectangleF.Empty, _TextPrinterOptions);

			_TextPrinter.End();

        }

        /// <summary>
        /// Measures the bounding box of a string to be used in DrawString().
        /// </summary>
        /// <param name="s">The string.</param>
        /// <returns>The bounding box.</returns>
        public RectangleF MeasureString(string s)
        {
            // Measures with _TextPrintFont, so the result matches the overloads that print with
            // that font but not the sized overload above, which builds its own font.
            TextExtents te = _TextPrinter.Measure(s, _TextPrintFont);
            return te.BoundingBox;
        }

        //Draw Circle
        public void DrawCircle2D(float x, float y, float r, bool fill)
        {
            // Draw filled
            if (fill)
                GL.PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Fill);
            else
                GL.PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Line);

            // Uses the first nine rows of CircleData scaled by r around (x, y), with a 0.5 offset
            // on both axes and DRAW_GRIP_Z_OFFSET as depth. When unfilled, the same polygon is
            // rasterised as outline edges.
            GL.Begin(PrimitiveType.Polygon);

            for(int k=0; k<9; k++)
                GL.Vertex3(x+CircleData[k,0]*r+0.5, y+CircleData[k,1]*r+0.5, DRAW_GRIP_Z_OFFSET);

            GL.End();
            // Only the outline case changed the polygon mode, so only that case restores Fill
            // afterwards.
            if (!fill)
                GL.PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Fill);

        }

		public void DrawWorldCircle(Vector3 p, float r)
		{
			// Sets no polygon mode or colour, so the nine-vertex polygon is drawn with whatever
			// fill mode and colour the caller left current.
			GL.Begin(PrimitiveType.Polygon);

			for(int k=0; k<9; k++)
				GL.Vertex3(p.X+CircleData[k,0]*r,p.Y+CircleData[k,1]*r, p.Z);

			GL.End();
		}

		public void DrawWorldCircleFill(Vector3 p, float r)
		{
			// Forces Fill mode and leaves it set after returning.
			GL.PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Fill);
			GL.Begin(PrimitiveType.Polygon);

			for(int k=0; k<9; k++)
				GL.Vertex3(p.X+CircleData[k,0]*r,p.Y+CircleData[k,1]*r, p.Z);

			GL.End();
		}

		public void DrawSmoothWorldCircleFill(Vector3 p, float r, Color color)
		{
			// Draw a poly filled circle
			GL.Color4(color);

			// Uses nineteen SmoothCircleData rows for a finer outline than the nine-row version.
			// Color4 carries the colour's alpha, which only shows as translucency while blending
			// is on (see SetBlendOn).
			GL.Begin(PrimitiveType.Polygon);

			for(int k=0; k<19; k++)
				GL.Vertex3(p.X+SmoothCircleData[k,0]*r,p.Y+SmoothCircleData[k,1]*r, p.Z);

			GL.End();
		}

		/// <summary>
		/// Fills the circle through the given stipple mask and then traces its outline in solid
		/// lines. OpenGL's polygon stipple is a 32x32 bit pattern, so the array should hold 128
		/// bytes. The method ends with stippling off and Fill mode set, whatever state it started
		/// in.
		/// </summary>
		public void DrawSmoothWorldCircleFill(Vector3 p, float r, Color color, byte[] stipple)
		{
			// Draw a stippled poly filled circle
			GL.Color4(color);
			GL.Enable (EnableCap.PolygonStipple);
			GL.PolygonStipple(stipple);

			GL.Begin(PrimitiveType.Polygon);

			for(int k=0; k<19; k++)
				GL.Vertex3(p.X+SmoothCircleData[k,0]*r,p.Y+SmoothCircleData[k,1]*r, p.Z);

			GL.End();

			// Remove the stipple from the polygon mode
			GL.Disable (EnableCap.PolygonStipple);

			// And reset line attributes back to normal and draw the line segments
			GL.PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Line);
			// The negative polygon offset pulls the outline slightly toward the viewer in depth,
			// so the edge is not hidden by the fill drawn at the same z.
			GL.Enable( EnableCap.PolygonOffsetLine );
			GL.PolygonOffset(-1.0f, -1.0f);
			ResetLineStyle();
			GL.LineWidth(1.0f);
			// Color3 sets alpha to 1, so the outline is opaque even when the fill colour has
			// transparency.
			GL.Color3(color);
			GL.Begin(PrimitiveType.Polygon);
			for(int k=0; k<19; k++)
				GL.Vertex3(p.X+SmoothCircleData[k,0]*r,p.Y+SmoothCircleData[k,1]*r, p.Z);
			GL.End();
			GL.Disable( EnableCap.PolygonOffsetLine );
			// The line offset is disabled and Fill mode restored so that later polygons are not
			// drawn as offset outlines.
			GL.PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Fill);
		}
        /// <summary>
        /// Draws a stippled triangle with the same fill-then-outline passes as the stippled circle.
        /// angle is in degrees. sinAngle holds cos(angle) and cosAngle holds -sin(angle). At angle
        /// 0 the vertices are (X, Y+r), (X-0.87r, Y-0.5r) and (X+0.87r, Y-0.5r): an equilateral
        /// triangle with its apex up, inscribed in radius r (0.87 is about sin 60 degrees).
        /// Positive angles turn it counter-clockwise.
        /// </summary>
        public void DrawWorldTriangleFill(Vector3 p, float r, Color color, byte[] stipple, float angle)
        {
            // Draw a stippled poly filled triangle
            GL.Color4(color);
            GL.Enable (EnableCap.PolygonStipple);
            GL.PolygonStipple(stipple);

            // Align with angle (in degrees)
            float sinAngle      = (float) Math.Cos(angle * Math.PI / 180.0);
            float cosAngle      =-(float) Math.Sin(angle * Math.PI / 180.0);

            GL.Begin(PrimitiveType.Polygon);

            GL.Vertex3(p.X + cosAngle*r, p.Y + sinAngle*r, p.Z);
            GL.Vertex3(p.X - 0.87f*r*sinAngle - 0.5f*r*cosAngle, p.Y + 0.87f*r*cosAngle - 0.5f*r*sinAngle, p.Z);
            GL.Vertex3(p.X + 0.87f*r*sinAngle - 0.5f*r*cosAngle, p.Y - 0.87f*r*cosAngle - 0.5f*r*sinAngle, p.Z);

            GL.End();

            // Remove the stipple from the polygon mode
            GL.Disable (EnableCap.PolygonStipple);

            // And reset line attributes back to normal and draw the line segments
            GL.PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Line);
            GL.Enable( EnableCap.PolygonOffsetLine );
            GL.PolygonOffset(-1.0f, -1.0f);
            ResetLineStyle();
            GL.LineWidth(1.0f);
            GL.Color3(color);
            GL.Begin(PrimitiveType.Polygon);
            GL.Vertex3(p.X + cosAngle*r, p.Y + sinAngle*r, p.Z);
            GL.Vertex3(p.X - 0.87f*r*sinAngle - 0.5f*r*cosAngle, p.Y + 0.87f*r*cosAngle - 0.5f*r*sinAngle, p.Z);
            GL.Vertex3(p.X + 0.87f*r*sinAngle - 0.5f*r*cosAngle, p.Y - 0.87f*r*cosAngle - 0.5f*r*sinAngle, p.Z);
            GL.End();
            GL.Disable( EnableCap.PolygonOffsetLine );
            GL.PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Fill);
        }
		/// <summary>
		/// Sets up necessary state for trasparency
		/// </summary>
		public void SetBlendOn()
		{
			// Standard alpha blending: result = src * a + dst * (1 - a). A colour with alpha 0.25
			// adds a quarter of its own colour to three quarters of what is already drawn.
			GL.Enable(EnableCap.Blend);
			GL.BlendFunc(BlendingFactorSrc.SrcAlpha, BlendingFactorDest.OneMinusSrcAlpha);
		}

		/// <summary>
		/// Resets trasparency state
		/// </summary>
		public void SetBlendOff()
		{
			// Only blending is disabled; the blend function set by SetBlendOn stays as it was for
			// the next enable.
			GL.Disable(EnableCap.Blend);
		}



    }
}

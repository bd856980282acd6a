/*
 * Draws the control's overlays (the view-extent box, orientation axes, frame rate and free memory)
 * and renders the view objects. It also converts points between world coordinates, GL-local
 * coordinates (world minus _CoordinateOrigin) and window pixels. A world point reaches the screen
 * through WorldToVector3 and then a projection with the cached model-view, projection and viewport
 * matrices; the inverse routines unproject a pixel onto the near plane, then carry it along the
 * view direction to a chosen plane. Methods named with GLScreen use OpenGL's bottom-up Y, and the
 * others use the window's top-down Y. Overlays are drawn between Prepare2DGraphics and
 * End2DGraphics, which must be paired.
 */
using Calnoza.Utils;
using System.Drawing;
using System.Collections.Generic;
using System;
using System.ComponentModel;
using TextPrinter = Galmevo.EVLibrary.TextPrinter.Graphics.TextPrinter;
using System.Diagnostics;
using System.Reflection;
using System.Linq;

using OpenTK.Graphics.OpenGL;
using OpenTK;

using System.Text;
using System.Windows.Forms;
using OpenTK.Graphics;
using C5;

using GL = OpenTK.Graphics.OpenGL.GL;
using MatrixMode = OpenTK.Graphics.OpenGL.MatrixMode;
using Capability = OpenTK.Graphics.OpenGL.EnableCap;
using DevExpress.XtraPrinting;
using QuateLio;
using Galmevo.EVLibrary.TextPrinter;

namespace Galmevo.EVLibrary {
    public partial class EVOpenGLControl : GLControl, IEditView, IDataView, IScalePrintViewport, IPrintable {
        /// <summary>
        /// Rebuilds the printable document whenever the page settings change, so the preview
        /// matches the new settings.
        /// </summary>
        private void printingSystem1_PageSettingsChanged(object sender, EventArgs e) {
            this.CreateDocument(sender as PrintingSystem);
        }

        /// <summary>
        /// Rebuilds the printable document after a margin change, in the same way as a
        /// page-settings change.
        /// </summary>
        private void printingSystem1_AfterMarginsChange(object sender, MarginsChangeEventArgs e) {
            this.CreateDocument(sender as PrintingSystem);
        }

        /// <summary>
        /// Creates the link's document between Begin and End on the given printing system; the
        /// sender cast above supplies that system.
        /// </summary>
        private void CreateDocument(PrintingSystem printingSystem1) {
            printingSystem1.Begin();
            this._PrintableComponentLink.CreateDocument();
            printingSystem1.End();
        }
        #region IEditView Members
        /// <summary>
        /// Outlines the four ViewExtents corners in red as a closed loop in window pixels, then
        /// marks their centre with a cross whose arms are 5% of the box width and height. Corners 0
        /// to 3 are used in order, so the corner order sets the loop shape. Example: p1.X=100,
        /// p2.X=300 gives crossW=10 and xMid=200.
        /// </summary>
        private void DisplayViewExtents() {
            // No extents means nothing is drawn and no 2D mode is entered.
            if (ViewExtents == null) return;
            GL.Color3(Color.Red);
            this.Prepare2DGraphics();
            GL.Begin(PrimitiveType.LineLoop);
            Point p1;
            WorldToGLScreen(ViewExtents[0].X, ViewExtents[0].Y, ViewExtents[0].Z, out p1);
            GL.Vertex2(p1.X, p1.Y);
            Point p2;
            WorldToGLScreen(ViewExtents[1].X, ViewExtents[1].Y, ViewExtents[1].Z, out p2);
            GL.Vertex2(p2.X, p2.Y);
            Point p3;
            WorldToGLScreen(ViewExtents[2].X, ViewExtents[2].Y, ViewExtents[2].Z, out p3);
            GL.Vertex2(p3.X, p3.Y);
            Point p4;
            WorldToGLScreen(ViewExtents[3].X, ViewExtents[3].Y, ViewExtents[3].Z, out p4);
            GL.Vertex2(p4.X, p4.Y);
            GL.End();

            //Now a cross at the centre of the extents
            int crossW = Convert.ToInt32(0.05 * (p2.X - p1.X));
            // The height comes from corners 2 and 3 while the width comes from corners 1 and 2, so
            // the cross assumes that corner order.
            int crossH = Convert.ToInt32(0.05 * (p3.Y - p2.Y));
            int xMid = (p1.X + p2.X) / 2;
            int yMid = (p2.Y + p3.Y) / 2;
            GL.Begin(PrimitiveType.Lines);
            GL.Vertex2(xMid - crossW, yMid);
            GL.Vertex2(xMid + crossW, yMid);
            GL.Vertex2(xMid, yMid - crossH);
            GL.Vertex2(xMid, yMid + crossH);
            GL.End();
            this.End2DGraphics();
        }


        /// <summary>
        /// Draws a small orientation triad in a 100×100 pixel area at the bottom-left, then labels
        /// the axis ends as X, Y and Z. The triad is seen from the current eye direction at
        /// distance 15 toward the origin, so it rotates with the view but ignores zoom and pan.
        /// Both matrix stacks are pushed and later popped, and the full-window viewport is
        /// restored, so the main scene's matrices are left as they were.
        /// </summary>
        private void DisplayAxes() {
            int[] viewPort;
            Matrix4 projection;
            Vector3 resultX, resultY, resultZ; //Screen coordinates of the axis ends

            //Save the current OpenGL state
            GL.MatrixMode(MatrixMode.Projection);
            GL.PushMatrix();
            // A 3×3 orthographic volume with near 3 and far 20 holds the triad, which is viewed
            // from 15 units away.
            projection = Matrix4.CreateOrthographic(3f, 3f, 3f, 20f);
            GL.LoadMatrix(ref projection);

            GL.MatrixMode(MatrixMode.Modelview);
            GL.PushMatrix();
            Vector3 eyePoint = new Vector3(0, 0, 0);
            Vector3 vect3 = Vector3.Subtract(_Viewport.EyePoint, _Viewport.CentreView);
            vect3.Normalize();
            // Only the direction from CentreView to EyePoint is kept; normalising and scaling by
            // 15 fixes the camera distance whatever the real eye distance is.
            Matrix4 modelView = Matrix4.LookAt(Vector3.Multiply(vect3, 15f), eyePoint, _Viewport.EyeUpVector);
            GL.LoadMatrix(ref modelView);
            GL.Viewport(0, 0, 100, 100);
            float scale = 0.8f;
            GL.Scale(scale, scale, scale);
            // These values must match the GL.Viewport call above, or the projected label positions
            // would not line up with the drawn triad.
            viewPort = new[] { 0, 0, 100, 100 }; //Port 0,0 is bottom left of OpenGL window

            // Project the axis end points to get the screen location of the axis labels.
            OpenGLHelperClass.gluProject(Vector3.UnitX,
                   modelView, projection, viewPort, out resultX);
            // The labels are projected with the unscaled model-view, while the display list below
            // is drawn after the 0.8 scale, so the labels sit beyond the drawn axis ends.
            OpenGLHelperClass.gluProject(Vector3.UnitY,
                   modelView, projection, viewPort, out resultY);
            OpenGLHelperClass.gluProject(Vector3.UnitZ,
                   modelView, projection, viewPort, out resultZ);
            // The matrices are popped in the reverse order of the pushes, and the viewport is
            // reset to the control size, before the labels are drawn in 2D.
            GL.CallList(this.AXES_DISPLAY_LIST);

            //Restore the OpenGL Model view matrix again.
            GL.MatrixMode(MatrixMode.Modelview);
            GL.PopMatrix();
            GL.Viewport(0, 0, this.Width, this.Height);
            GL.MatrixMode(MatrixMode.Projection);
            GL.PopMatrix();
            GL.MatrixMode(MatrixMode.Modelview);
            GL.LineWidth(1);

            // One measurement of "X" is used to centre all three labels.
            Galmevo.EVLibrary.TextPrinter.Graphics.TextExtents textExtents = _TextPrinter.Measure("X", _TextPrintFont);
            this.Prepare2DGraphics();
            _TextPrinter.Begin();
            resultX.X -= textExtents.BoundingBox.Width / 2;
            // Moves the label left by half its width, and converts its Y with Height - y, offset
            // by half its height. Example: Height 400, projected y 80, text height 12 gives 314.
            resultX.Y = this.Height - resultX.Y - textExtents.BoundingBox.Height / 2;
            GL.Translate(resultX);
            _TextPrinter.Print("X", _TextPrintFont, Color.Red);
            _TextPrinter.End();

            _TextPrinter.Begin();
            // ys points down in OpenGL world.
            resultY.X -= textExtents.BoundingBox.Width / 2; //Centre align the text.
            resultY.Y = this.Height - resultY.Y - textExtents.BoundingBox.Height / 2; //Centre align the text. Swap for OpenGL windows.
            GL.Translate(resultY);
            _TextPrinter.Print("Y", _TextPrintFont, Color.Green);
            _TextPrinter.End();

            _TextPrinter.Begin();
            resultZ.X -= textExtents.BoundingBox.Width / 2;
            resultZ.Y = this.Height - resultZ.Y - textExtents.BoundingBox.Height / 2;
            GL.Translate(resultZ);
            _TextPrinter.Print("Z", _TextPrintFont, Color.Blue);
            _TextPrinter.End();
            this.End2DGraphics();
            CheckError("after DisplayAxes");
        }

        /// <summary>
        /// Prints the grid by delegating to the grid object, which also receives this control.
        /// </summary>
        public void PrintGrid(Graphics gr, RectangleF rect, IScalePrintViewport viewport) {
            _GridObject.Print(gr, rect, viewport, this);
        }
        /// <summary>
        /// Draws the axis triad onto a GDI+ page for printing, using the same camera setup as
        /// DisplayAxes. The 100 pixel size is converted to document units and used as the
        /// projection viewport. The triad origin is placed at the rectangle's bottom-left, raised
        /// by offsetFromBase. Projected Y is subtracted because GDI+ Y grows downward while the
        /// projection's Y grows upward.
        /// </summary>
        public void PrintAxes(Graphics gr, RectangleF rect, bool blackAndWhite, double offsetFromBase) {
            float outerSize = 100;
            float size = GraphicsUnitConverter.Convert(outerSize, GraphicsUnit.Pixel, GraphicsUnit.Document);

            Matrix4 projection;
            Vector3 origin;
            Vector3 result;
            Vector3 eyePoint = new Vector3(0, 0, 0);
            Vector3 vect3 = Vector3.Subtract(_Viewport.EyePoint, _Viewport.CentreView);
            vect3.Normalize();

            projection = Matrix4.CreateOrthographic(3f, 3f, 3f, 20f);
            Matrix4 modelView = Matrix4.LookAt(Vector3.Multiply(vect3, 15f), eyePoint, _Viewport.EyeUpVector);
            int[] viewPort = new[] { 0, 0, (int)size, (int)size }; //Port 0,0 is bottom left of OpenGL window
            // Projecting the origin gives the triad centre inside the viewport; each axis line
            // runs from that centre to its projected unit end.
            OpenGLHelperClass.gluProject(Vector3.Zero, modelView, projection, viewPort, out origin);

            PointF xy0 = new PointF(rect.Left, rect.Bottom - (float)offsetFromBase);
            SizeF textSize = gr.MeasureString("X", _TextPrintFont);
            PointF ptAxesOriginPixels = new PointF(xy0.X + origin.X, xy0.Y - origin.Y);

            OpenGLHelperClass.gluProject(Vector3.UnitX, modelView, projection, viewPort, out result);
            gr.DrawLine(Pens.Red, ptAxesOriginPixels, new PointF(xy0.X + result.X, xy0.Y - result.Y));
            // The label sits at 1.25 times the axis vector from the origin, centred by half the
            // measured text size. Example: an axis end 40 units right of the origin gives a label
            // centre 50 units right.
            gr.DrawString("X", _TextPrintFont, Brushes.Red,
                new PointF(ptAxesOriginPixels.X + (result.X - origin.X) * 1.25f - textSize.Width / 2,
                    ptAxesOriginPixels.Y - (result.Y - origin.Y) * 1.25f - textSize.Height / 2));
            OpenGLHelperClass.gluProject(Vector3.UnitY, modelView, projection, viewPort, out result);
            gr.DrawLine(Pens.Green, ptAxesOriginPixels, new PointF(xy0.X + result.X, xy0.Y - result.Y));
            gr.DrawString("Y", _TextPrintFont, Brushes.Green,
                new PointF(ptAxesOriginPixels.X + (result.X - origin.X) * 1.25f - textSize.Width / 2,
                    ptAxesOriginPixels.Y - (result.Y - origin.Y) * 1.25f - textSize.Height / 2));
            OpenGLHelperClass.gluProject(Vector3.UnitZ, modelView, projection, viewPort, out result);
            gr.DrawLine(Pens.Blue, ptAxesOriginPixels, new PointF(xy0.X + result.X, xy0.Y - result.Y));
            gr.DrawString("Z", _TextPrintFont, Brushes.Blue,
                new PointF(ptAxesOriginPixels.X + (result.X - origin.X) * 1.25f - textSize.Width / 2,
                    ptAxesOriginPixels.Y - (result.Y - origin.Y) * 1.25f - textSize.Height / 2));
        }
        /// <summary>
        /// Shows frames per second in red near the right edge, 5 pixels in and at Y 0. The value is
        /// 1000 divided by the stopwatch's elapsed milliseconds. Example: 40 ms gives "25.00".
        /// </summary>
        private void DisplayFramesPerSec() {
            this.Prepare2DGraphics();
            // The Math.Max clamp stops a division by zero when less than 1 ms has elapsed, capping
            // the display at 1000.
            double frames = 1000.0 / Math.Max(_Stopwatch.ElapsedMilliseconds, 1);
            string s = frames.ToString("f2");
            Galmevo.EVLibrary.TextPrinter.Graphics.TextExtents textExtents = _TextPrinter.Measure(s, _TextPrintFont);
            _TextPrinter.Begin();
            GL.Translate(this.Width - textExtents.BoundingBox.Width - 5, 0, 0);
            _TextPrinter.Print(s, _TextPrintFont, Color.Red, RectangleF.Empty, _TextPrinterOptions);
            _TextPrinter.End();
            this.End2DGraphics();
        }
        /// <summary>
        /// Shows the value from the memory performance counter in whole megabytes, 5 pixels from
        /// the right edge, at the vertical edge opposite the frame-rate text. Nothing is drawn when
        /// no counter exists.
        /// </summary>
        private void DisplayAvailableRAM() {
            if (ramCounter == null)
                return;
            this.Prepare2DGraphics();
            string s = $"{ramCounter.NextValue():N0} Mb";
            Galmevo.EVLibrary.TextPrinter.Graphics.TextExtents textExtents = _TextPrinter.Measure(s, _TextPrintFont);
            _TextPrinter.Begin();
            GL.Translate(this.Width - textExtents.BoundingBox.Width - 5, this.Height - textExtents.BoundingBox.Height - 2, 0);
            _TextPrinter.Print(s, _TextPrintFont, Color.Red, RectangleF.Empty, _TextPrinterOptions);
            _TextPrinter.End();
            this.End2DGraphics();
        }
        #endregion
        #region Geometry drawing functions
        /// <summary>
        /// Fills a polygon given in world coordinates by tessellating it into triangles. The
        /// vertices are shifted by Origin into GL-local coordinates before tessellation. If
        /// triangulation fails, nothing is drawn and no GL state is changed.
        /// </summary>
        public void DrawFilledPolygon(List<T3DVector> coords, Color fillColor) {
            List<int> indices;
            Vector3[] vertices = new Vector3[coords.Count];
            OpenGLPolygonTessellatorLibTess tessellator;

            // Calculate the vertices for the polygon always in clockwise direction
            if (EVGeometricAlgor.PolygonIsClockwise(coords)) {
                for (int i = 0; i < coords.Count; i++) {
                    vertices[coords.Count - i - 1] = new Vector3((float)(coords[i].X - Origin.X), (float)(coords[i].Y - Origin.Y), (float)(coords[i].Z - Origin.Z));
                }
            } else {
                for (int i = 0; i < coords.Count; i++) {
                    vertices[i] = new Vector3((float)(coords[i].X - Origin.X), (float)(coords[i].Y - Origin.Y), (float)(coords[i].Z - Origin.Z));
                }
            }

            tessellator = new OpenGLPolygonTessellatorLibTess();
            if (tessellator.Triangulate(vertices)) {
                indices = tessellator.Indices;
                // The tessellator's vertex array replaces the local one, because the indices refer
                // to the tessellator's vertices, and it may hold vertices the input did not.
                vertices = tessellator.Vertices;

                GL.Color3(fillColor);
                GL.PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Fill);
                GL.Begin(PrimitiveType.Triangles);
                foreach (int i in indices) {
                    GL.Vertex3(vertices[i]);
                }
                GL.End();
            }
        }
        #endregion
        #region Data display functions
        /// <summary>
        /// Draws every view object that passes the filters. The filters are: selected only when
        /// selectedOnly is set, and not UnSelectable when notFrozen is set. When _RevDrawOrder is
        /// true the forward list _ViewObjects is walked, otherwise the reversed list
        /// _RevViewObjects. Selection mode calls DrawForPicking instead of Draw. The select names
        /// are cleared first.
        /// </summary>
        private void RenderData(Set<ViewObjectMode> mode, bool selectedOnly, bool notFrozen) {
            //Collect all the vertex indices into single arrays according to the Primitive Lookup Type.
            //This allows for more efficient rendering
            ClearSelectNames();
            if (_RevDrawOrder) {
                foreach (EVBaseViewObject v in _ViewObjects) {
                    if ((!selectedOnly || v.Entity.Selected) && (!notFrozen || !v.Entity.UnSelectable)) {
                        if (mode.Contains(ViewObjectMode.Selection)) v.DrawForPicking(); else v.Draw(mode);
                    }
                }
            } else {
                foreach (EVBaseViewObject v in _RevViewObjects) {
                    if ((!selectedOnly || v.Entity.Selected) && (!notFrozen || !v.Entity.UnSelectable)) {
                        if (mode.Contains(ViewObjectMode.Selection)) v.DrawForPicking(); else v.Draw(mode);
                    }
                }
            }
        }
        /// <summary>
        /// Draws all view objects without filtering and batches consecutive accelerated objects. A
        /// batch continues while each object shares the previous one's Layer instance and has the
        /// previous object's type or a derived type. iByteOffset is passed by ref, so each DrawFast
        /// continues where the last one stopped. Example: A and B on layer L1 with the same type
        /// share one batch; C on L2 makes B close that batch and resets the offset to 0.
        /// </summary>
        private void RenderDataFast(Set<ViewObjectMode> mode) {
            EVBaseViewObject prevv = null;
            int iByteOffset = 0;

            //Collect all the vertex indices into single arrays according to the Primitive Lookup Type.
            //This allows for more efficient rendering
            ClearSelectNames();
            if (_RevDrawOrder) {
                foreach (EVBaseViewObject v in _ViewObjects) {
                    if (prevv != null) {
                        // The cast to object forces a reference comparison of the layers, so two
                        // equal but distinct layer objects still split a batch.
                        if ((object)prevv.Entity.Layer != (object)v.Entity.Layer || !prevv.GetType().IsAssignableFrom(v.GetType())) {
                            prevv.CloseDrawFast(ref iByteOffset);
                            iByteOffset = 0;
                            prevv = null;
                        }
                    }
                    if (v.AccelerateDraw()) {
                        v.DrawFast(mode, ref iByteOffset);
                        prevv = v;
                    } else {
                        // A non-accelerated object is drawn on its own. It breaks the batch, so
                        // any open batch is closed first, then the previous object and the byte
                        // offset are reset.
                        if (prevv != null)
                            prevv.CloseDrawFast(ref iByteOffset);
                        v.Draw(mode);
                        prevv = null;
                        iByteOffset = 0;
                    }
                }
                // The last open batch must be closed after the loop, or its accumulated data would
                // never be flushed.
                if (prevv != null) {
                    prevv.CloseDrawFast(ref iByteOffset);
                }
            } else {
                // This branch is the same batching, walking the reversed list.
                foreach (EVBaseViewObject v in _RevViewObjects) {
                    if (prevv != null) {
                        if ((object)prevv.Entity.Layer != (object)v.Entity.Layer || !prevv.GetType().IsAssignableFrom(v.GetType())) {
                            prevv.CloseDrawFast(ref iByteOffset);
                            iByteOffset = 0;
                            prevv = null;
                        }
                    }
                    if (v.AccelerateDraw()) {
                        v.DrawFast(mode, ref iByteOffset);
                        prevv = v;
                    } else {
                        if (prevv != null)
                            prevv.CloseDrawFast(ref iByteOffset);
                        v.Draw(mode);
                        prevv = null;
                        iByteOffset = 0;
                    }
                }
                if (prevv != null) {
                    prevv.CloseDrawFast(ref iByteOffset);
                }
            }
        }
        #endregion

        /// <summary>
        /// Treats two vectors as parallel when the absolute cosine of their angle is within tol of
        /// 1, so opposite directions count too. A zero-length vector always gives false. Example:
        /// (1,0,0) and (-2,0,0) give |−2/2|=1, so the result is true.
        /// </summary>
        public bool IsParallel(Vector3 v1, Vector3 v2, double tol) {
            double mag = v1.Length * v2.Length;
            if (mag == 0) return false;
            double ang = Math.Abs((Vector3.Dot(v1, v2) / mag));
            return (Math.Abs(ang - 1) < tol);
        }

        /// <summary>
        /// Disposes and clears the view objects only when called from Dispose(), not from the
        /// finaliser path, and then lets GLControl release its context.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                foreach (EVBaseViewObject v in _ViewObjects) {
                    v.Dispose();
                }
                _ViewObjects.Clear();
            }
            base.Dispose(disposing);
        }
        #region Free OpenGL Resources
        /// <summary>
        /// Releases the GL resources of each view object, the display lists from _DisplayListBase
        /// and the texture provider's resources. GL.DeleteLists acts on the current context, so
        /// this context should be current when the method is called.
        /// </summary>
        public void FreeGlResources() {
            foreach (EVBaseViewObject v in _ViewObjects) {
                v.FreeGlResources();
            }
            GL.DeleteLists(_DisplayListBase, _NumberDisplayLists);
            _TextureProvider?.FreeGlResources();
        }
        #endregion
        #region View objects
        /// <summary>
        /// Rebuilds both view-object lists from the custom _GetViewObjects delegate if one is set,
        /// otherwise from the owner. The old objects' GL resources are freed first. Null entries
        /// are skipped. With no owner, both lists stay empty and ProjectionChanged is not called.
        /// _CoordinateOrigin is refreshed before the objects are requested.
        /// </summary>
        private void GetViewObjects() {
            this._RevViewObjects.Clear();
            foreach (EVBaseViewObject v in this._ViewObjects) {
                v.FreeGlResources();
            }
            this._ViewObjects.Clear();
            if (_Owner == null)
                return;
            _CoordinateOrigin = _Owner.CoordinateOrigin();
            if (_GetViewObjects != null) {
                foreach (EVBaseViewObject v in _GetViewObjects(this)) {
                    if (v != null)
                        _RevViewObjects.Add(v);
                }
            } else {
                foreach (EVBaseViewObject v in _Owner.ViewObjects(this)) {
                    if (v != null)
                        _RevViewObjects.Add(v);
                }
            }
            //Order the view objects so that the first drawn objects are the last in the chain
            //We do this so the first drawn objects appear at the end of the view object list
            //and have the highest priority when selecting data
            for (int j = _RevViewObjects.Count - 1; j > -1; j--) {
                // _ViewObjects ends up as the exact reverse of _RevViewObjects; RenderData and
                // RenderDataFast choose between the two lists.
                _ViewObjects.Add(_RevViewObjects[j]);
            }
            // Runs once the lists and the coordinate origin are in place, so the projection setup
            // sees the new objects.
            ProjectionChanged();
        }
        #endregion
        /// <summary>
        /// Counts _FlashState down by one each tick and restarts the timer while the count is above
        /// zero, invalidating each time. Ticks are ignored when the timer has no
        /// SynchronizingObject. Starting from 3, this gives three more repaints after
        /// FlashMouseLocation's own.
        /// </summary>
        private void OnFlashTimer(object source, System.Timers.ElapsedEventArgs e) {
            if (_FlashTimer.SynchronizingObject != null) {
                if (_FlashState > 0) {
                    _FlashState--;
                    _FlashTimer.Start();
                    Invalidate();
                }
            }
        }

        [Browsable(false)]
        public Cursor ViewCursor {
            get { return Cursor; }
            set { Cursor = value; }
        }
        #region IEditView Members
        /// <summary>
        /// Sets the reference point and moves the cursor onto it; always returns true.
        /// </summary>
        public bool SetMouseRefPoint(T3DVector refPoint) {
            SetMouseRefPoint(refPoint, true);
            return true;
        }
        /// <summary>
        /// Stores a copy of the point as the reference used by GLScreenToWorld. It projects the
        /// point to top-down client pixels and, if asked, moves the cursor there in desktop
        /// coordinates. The projection's visibility result is not checked, and the method always
        /// returns true.
        /// </summary>
        public bool SetMouseRefPoint(T3DVector refPoint, bool moveCursor) {
            _ReferencePoint.AssignData(refPoint);
            WorldToScreen(refPoint.X, refPoint.Y, refPoint.Z, out Point p);
            if (moveCursor)
                Cursor.Position = PointToScreen(p);
            return true;
        }
        /// <summary>
        /// Starts a three-step flash at the given point; a call while a flash is running is
        /// ignored.
        /// </summary>
        public void FlashMouseLocation(T3DVector coords) {
            if (_FlashState > 0) return;
            _FlashState = 3;
            _FlashCoords.AssignData(coords);
            Invalidate();
            _FlashTimer.Start();
        }
        /// <summary>
        /// Resets the reference plane to pass through the coordinate origin.
        /// </summary>
        public void InitialiseMouseReference() {
            _ReferencePoint.AssignData(_CoordinateOrigin);
        }
        #endregion

        //You can give 'z' from -0.01f to 1.0f, where 0.0f is on the near plane and 1.0f is on the far plane.
        public Vector3 WorldToScreen(double x, double y, double z) {
            // Returns the raw projection: X and Y in viewport pixels with Y measured upward, and Z
            // as the depth.
            Vector3 vec = WorldToVector3(x, y, z);
            OpenGLHelperClass.gluProject(vec, _ModelViewMatrix, _ProjectionMatrix, _ViewportMatrix, out var result);
            return result;
        }
        /// <summary>
        /// Projects a world point to top-down window pixels. X and Y are clamped to ±int.MaxValue/2
        /// so that later integer conversions cannot overflow. It returns false when the projection
        /// reports 0, giving (-1,-1). Otherwise the result is true only when the depth lies between
        /// -0.01 and 1. Example: Height 500 and projected Y 120 give ys=380.
        /// </summary>
        public bool WorldToScreen(double x, double y, double z, out float xs, out float ys) {
            Vector3 vec = WorldToVector3(x, y, z);
            if (OpenGLHelperClass.gluProject(vec, _ModelViewMatrix, _ProjectionMatrix, _ViewportMatrix, out Vector3 result) == 0) {
                xs = -1;
                ys = -1;
                return false;
            }
            const float limit = int.MaxValue / 2;
            if (result.X > 0)
                xs = Math.Min(result.X, limit);
            else
                xs = Math.Max(result.X, -limit);
            if (result.Y > 0)
                ys = Height - Math.Min(result.Y, limit - Height);
            else
                ys = Height - Math.Max(result.Y, -limit + Height);
            return result.Z <= 1 && result.Z >= -0.01;
        }
        /// <summary>
        /// Returns the bottom-up Y by undoing the flip that WorldToScreen applied.
        /// </summary>
        public bool WorldToGLScreen(T3DVector vect, out float xs, out float ys) {
            bool result = WorldToScreen(vect.X, vect.Y, vect.Z, out xs, out ys);
            ys = Height - ys;
            return result;
        }
        /// <summary>
        /// Returns (-1,-1) when the point is not visible, so callers cannot tell that case from a
        /// real point at (-1,-1).
        /// </summary>
        public Point WorldToScreen(T3DVector p) {
            return WorldToScreen(p.X, p.Y, p.Z, out var point) ? point : new Point(-1, -1);
        }
        /// <summary>
        /// Rounds to integer GL pixels with Convert.ToInt32, which rounds halves to even, and flips
        /// Y back to bottom-up. Failure gives (-1,-1).
        /// </summary>
        public bool WorldToGLScreen(T3DVector vect, out Point point) {
            bool result = WorldToScreen(vect.X, vect.Y, vect.Z, out float x, out float y);
            if (!result || Math.Abs(x) > int.MaxValue || Math.Abs(y) > int.MaxValue) {
                point = new Point(-1, -1);
                return false;
            } else {
                point = new Point(Convert.ToInt32(x), Height - Convert.ToInt32(y));
            }
            return result;
        }
        public bool WorldToGLScreen(double x, double y, double z, out Point point) {
            bool result = WorldToScreen(x, y, z, out float xs, out float ys);
            // On failure this overload returns (0,0), not the (-1,-1) that the T3DVector overload
            // returns.
            point = result ? new Point(ConvertToInt32(xs, true), Height - ConvertToInt32(ys, true)) : new Point();
            return result;
        }
        public bool WorldToGLScreen(double x, double y, double z, out float xs, out float ys) {
            bool result = WorldToScreen(x, y, z, out xs, out ys);
            ys = Height - ys;
            return result;
        }
        public bool WorldToScreen(double x, double y, double z, out Point point) {
            bool result = WorldToScreen(x, y, z, out float xs, out float ys);
            // The point is filled even when the result is false, using the clamped coordinates.
            point = new Point(ConvertToInt32(xs, true), ConvertToInt32(ys, true));
            return result;
        }
        public bool WorldToScreen(T3DVector coords, out float xs, out float ys) {
            return WorldToScreen(coords.X, coords.Y, coords.Z, out xs, out ys);
        }
        /// <summary>
        /// The fraction along the world segment a to b whose projection lies at fraction t of the
        /// screen segment between the projections of a and b. A perspective view does not space
        /// points evenly along a line, so the two fractions differ there.
        /// </summary>
        public double WorldFraction(T3DVector a, T3DVector b, double t) {
            // The screen positions of both ends are used regardless of their visibility flags.
            WorldToScreen(a, out float sx, out float sy);
            WorldToScreen(b, out float ex, out float ey);
            double dx = ex - sx, dy = ey - sy, len2 = dx * dx + dy * dy;
            // A segment that projects to a single pixel point gives no screen direction, so t is
            // returned unchanged.
            if (len2 == 0.0) return t;
            double lo = 0.0, hi = 1.0;
            // Bisects on u, projecting the world point at u and measuring its screen progress as a
            // dot product along the screen segment divided by the squared length. This assumes the
            // progress grows with u. Thirty halvings narrow the interval to about 1e-9. In an
            // orthographic view, t=0.5 converges to u=0.5.
            for (int i = 0; i < 30; i++) {
                double u = (lo + hi) / 2.0;
                WorldToScreen(a.X + u * (b.X - a.X), a.Y + u * (b.Y - a.Y), a.Z + u * (b.Z - a.Z), out float px, out float py);
                if (((px - sx) * dx + (py - sy) * dy) / len2 < t) lo = u; else hi = u;
            }
            return (lo + hi) / 2.0;
        }
        /// <summary>
        /// Converts a bottom-up GL pixel to a world point on the plane through _ReferencePoint that
        /// is perpendicular to the view direction. The pixel is first unprojected onto the near
        /// plane.
        /// </summary>
        public void GLScreenToWorld(int xs, int ys, out double x, out double y, out double z) {
            if (_Viewport.Perspective) {
                Vector3 point1, point2, point3, point4;
                float view_vector_projection;
                OpenGLHelperClass.gluUnProject(xs, ys, 0f, _ModelViewMatrix, _ProjectionMatrix, _ViewportMatrix, out point1);
                point3 = Vector3.Subtract(_Viewport.CentreView, _Viewport.EyePoint);
                point2 = Vector3.Subtract(point1, _Viewport.EyePoint);
                point4 = new Vector3((float)(_ReferencePoint.X - _CoordinateOrigin.X), (float)(_ReferencePoint.Y - _CoordinateOrigin.Y), (float)(_ReferencePoint.Z - _CoordinateOrigin.Z));
                point4 = Vector3.Subtract(point4, _Viewport.EyePoint);
                // The reference point's depth along the view direction. Dividing it by NearClip
                // scales the eye-to-near-plane ray out to that depth. Example: NearClip 1 and
                // depth 50 lengthen the ray 50 times.
                view_vector_projection = Vector3.Dot(point3, point4) / point3.Length;
                point2 = Vector3.Multiply(point2, (float)view_vector_projection / (float)_Viewport.NearClip);
                x = _Viewport.EyePoint.X + point2.X + _CoordinateOrigin.X;
                y = _Viewport.EyePoint.Y + point2.Y + _CoordinateOrigin.Y;
                z = _Viewport.EyePoint.Z + point2.Z + _CoordinateOrigin.Z;
            } else {
                Vector3 translated_point, ref_point, translated_reference;
                double v_squared, vector_dot_prod, t, temp;
                OpenGLHelperClass.gluUnProject(xs, ys, 0f, _ModelViewMatrix, _ProjectionMatrix, _ViewportMatrix, out translated_point);
                ref_point = new Vector3((float)(_ReferencePoint.X - _CoordinateOrigin.X), (float)(_ReferencePoint.Y - _CoordinateOrigin.Y), (float)(_ReferencePoint.Z - _CoordinateOrigin.Z));
                v_squared = (double)_Viewport.EyeLine.LengthSquared;
                temp = -(double)Vector3.Dot(_Viewport.EyeLine, ref_point);
                vector_dot_prod = (double)Vector3.Dot(_Viewport.EyeLine, translated_point) + temp;
                // t is the distance of the unprojected point from the reference plane, measured in
                // EyeLine lengths. Subtracting t·EyeLine slides the point along the view line onto
                // that plane.
                t = vector_dot_prod / v_squared;
                translated_reference = new Vector3((float)(translated_point.X - _Viewport.EyeLine.X * t),
                    (float)(translated_point.Y - _Viewport.EyeLine.Y * t),
                    (float)(translated_point.Z - _Viewport.EyeLine.Z * t));
                // This branch adds _Viewport.WorldOrigin, whereas the perspective branch adds
                // EyePoint and _CoordinateOrigin.
                x = translated_reference.X + _Viewport.WorldOrigin.X;
                y = translated_reference.Y + _Viewport.WorldOrigin.Y;
                z = translated_reference.Z + _Viewport.WorldOrigin.Z;
            }
        }
        public void GLScreenToWorld(int xs, int ys, T3DVector position) {
            GLScreenToWorld(xs, ys, out double x, out double y, out double z);
            position.AssignValues(x, y, z);
        }
        public void ScreenToWorld(int xs, int ys, out double x, out double y, out double z) {
            // Window Y grows downward, so it is flipped to GL's bottom-up Y before the conversion.
            GLScreenToWorld(xs, Height - ys, out x, out y, out z);
        }
        public void ScreenToWorld(int xs, int ys, T3DVector position) {
            ScreenToWorld(xs, ys, out double x, out double y, out double z);
            position.AssignValues(x, y, z);
        }
        public T3DVector ScreenToWorld(int xs, int ys) {
            ScreenToWorld(xs, ys, out double x, out double y, out double z);
            return new T3DVector(x, y, z);
        }
        public T3DVector ScreenToWorld(Point p) {
            return ScreenToWorld(p.X, p.Y);
        }
        /// <summary>
        /// Returns a GL-local point just beyond the near plane under the pixel; no coordinate
        /// origin is added. Perspective pushes the point 1% farther from the eye, and orthographic
        /// moves it by −0.01 EyeLine.
        /// </summary>
        public void GLScreenToClipPlane(int xs, int ys, out Vector3 v) {
            if (_Viewport.Perspective) {
                OpenGLHelperClass.gluUnProject(xs, ys, 0f, _ModelViewMatrix, _ProjectionMatrix, _ViewportMatrix, out v);
                Vector3 v2 = Vector3.Subtract(v, _Viewport.EyePoint);
                v2 = Vector3.Multiply(v2, 1.01f);
                v = Vector3.Add(v2, _Viewport.EyePoint);
            } else {
                OpenGLHelperClass.gluUnProject(xs, ys, 0f, _ModelViewMatrix, _ProjectionMatrix, _ViewportMatrix, out v);
                Vector3 v2 = Vector3.Multiply(_Viewport.EyeLine, -0.01f);
                v = Vector3.Add(v, v2);
            }
        }
        public void ScreenToViewPlane(int xs, int ys, T3DVector point) {
            ScreenToViewPlane(xs, ys, out double x, out double y, out double z);
            point.X = x;
            point.Y = y;
            point.Z = z;
        }
        /// <summary>
        /// Takes a top-down window pixel and flips it itself. Perspective scales the near-plane ray
        /// by EyeDistance/NearClip. Orthographic drops the point along EyeLine onto the plane
        /// through CentreView. _CoordinateOrigin is added to return world coordinates.
        /// </summary>
        public void ScreenToViewPlane(int xs, int ys, out double x, out double y, out double z) {
            ys = Height - ys;
            if (_Viewport.Perspective) {
                OpenGLHelperClass.gluUnProject(xs, ys, 0f, _ModelViewMatrix, _ProjectionMatrix, _ViewportMatrix, out Vector3 d);
                Vector3 point1 = Vector3.Subtract(d, _Viewport.EyePoint);
                point1 = Vector3.Multiply(point1, (float)_Viewport.EyeDistance / (float)_Viewport.NearClip);
                x = _Viewport.EyePoint.X + point1.X + _CoordinateOrigin.X;
                y = _Viewport.EyePoint.Y + point1.Y + _CoordinateOrigin.Y;
                z = _Viewport.EyePoint.Z + point1.Z + _CoordinateOrigin.Z;
            } else {
                double v_squared, temp, vector_dot_prod, t;
                OpenGLHelperClass.gluUnProject(xs, ys, 0f, _ModelViewMatrix, _ProjectionMatrix, _ViewportMatrix, out Vector3 transformed_point);
                v_squared = (double)_Viewport.EyeLine.LengthSquared;
                temp = -(double)Vector3.Dot(_Viewport.EyeLine, _Viewport.CentreView);
                vector_dot_prod = (double)Vector3.Dot(_Viewport.EyeLine, transformed_point) + temp;
                t = vector_dot_prod / v_squared;
                Vector3 point1 = new Vector3((float)(transformed_point.X - _Viewport.EyeLine.X * t),
                    (float)(transformed_point.Y - _Viewport.EyeLine.Y * t),
                    (float)(transformed_point.Z - _Viewport.EyeLine.Z * t));
                x = point1.X + _CoordinateOrigin.X;
                y = point1.Y + _CoordinateOrigin.Y;
                z = point1.Z + _CoordinateOrigin.Z;
            }
        }
        /// <summary>
        /// Subtracting the origin in double before casting to float keeps the float values small
        /// when world coordinates are large.
        /// </summary>
        public void WorldToVector3(T3DVector vect3D, ref Vector3 vect3) {
            vect3.X = (float)(vect3D.X - _CoordinateOrigin.X);
            vect3.Y = (float)(vect3D.Y - _CoordinateOrigin.Y);
            vect3.Z = (float)(vect3D.Z - _CoordinateOrigin.Z);
        }
        public Vector3 WorldToVector3(T3DVector vect3D) {
            return new Vector3((float)(vect3D.X - _CoordinateOrigin.X),
                (float)(vect3D.Y - _CoordinateOrigin.Y),
                (float)(vect3D.Z - _CoordinateOrigin.Z));
        }
        public void WorldToVector3(double x, double y, double z, ref Vector3 vect3) {
            vect3.X = (float)(x - _CoordinateOrigin.X);
            vect3.Y = (float)(y - _CoordinateOrigin.Y);
            vect3.Z = (float)(z - _CoordinateOrigin.Z);
        }
        public Vector3 WorldToVector3(double x, double y, double z) {
            return new Vector3((float)(x - _CoordinateOrigin.X),
                (float)(y - _CoordinateOrigin.Y),
                (float)(z - _CoordinateOrigin.Z));
        }
        /// <summary>
        /// Adds the origin back in double, which is the inverse of WorldToVector3 apart from float
        /// rounding.
        /// </summary>
        public void Vector3ToWorld(Vector3 vect3, out double x, out double y, out double z) {
            x = vect3.X + _CoordinateOrigin.X;
            y = vect3.Y + _CoordinateOrigin.Y;
            z = vect3.Z + _CoordinateOrigin.Z;
        }
        public void Vector3ToWorld(Vector3 vect3, T3DVector vect3D) {
            vect3D.X = vect3.X + _CoordinateOrigin.X;
            vect3D.Y = vect3.Y + _CoordinateOrigin.Y;
            vect3D.Z = vect3.Z + _CoordinateOrigin.Z;
        }
        public T3DVector Vector3ToWorld(Vector3 vect3) {
            return new T3DVector(vect3.X + _CoordinateOrigin.X,
                vect3.Y + _CoordinateOrigin.Y,
                vect3.Z + _CoordinateOrigin.Z);
        }
        #region 2D graphics
        /// <summary>
        /// Switches to a pixel orthographic projection with (0,0) at the bottom-left and identity
        /// model-view, pushing both matrix stacks. When a debugger is attached, a nested call
        /// throws, so every call needs a matching End2DGraphics.
        /// </summary>
        public void Prepare2DGraphics() {
            GL.MatrixMode(MatrixMode.Projection);
            GL.PushMatrix();
            GL.LoadIdentity();
            GL.Ortho(0, Width, 0, Height, -1, 1);
            GL.MatrixMode(MatrixMode.Modelview);
            GL.PushMatrix();
            GL.LoadIdentity();
            if (Debugger.IsAttached && _2DMode) {
                throw new InvalidOperationException("Already in 2D mode");
            }
            _2DMode = true;
        }
        /// <summary>
        /// Replays END_2D_GRAPHICS_LIST rather than popping the matrices here. When debugging, a
        /// call without a preceding Prepare2DGraphics throws.
        /// </summary>
        public void End2DGraphics() {
            GL.CallList(END_2D_GRAPHICS_LIST);
            if (Debugger.IsAttached && !_2DMode) {
                throw new InvalidOperationException("Already cleared 2D mode");
            }
            _2DMode = false;
        }
        #endregion

        public void ToggleGrid() {
            ShowGrid = !ShowGrid;
            Invalidate();
        }

        public void IncreaseFontSize() {
            // The size only grows while it is below 24, so 23 becomes 24 and 24 stays 24; the font
            // family is kept.
            if (_TextPrintFont.Size < 24.0f) {
                _TextPrintFont = new Font(_TextPrintFont.FontFamily, _TextPrintFont.Size + 1);
                Invalidate();
            }
        }
        public void DecreaseFontSize() {
            // The size only shrinks while it is above 4, so the smallest reachable size is 4 when
            // starting from a whole-number size.
            if (_TextPrintFont.Size > 4) {
                _TextPrintFont = new Font(_TextPrintFont.FontFamily, _TextPrintFont.Size - 1);
                Invalidate();
            }
        }
    }
}

/*
 * Renders and captures the 3D view of an OpenTK GL control that acts as an edit, data and
 * printable view. A viewport state object holds eye point, view centre, up vector and clip
 * settings. SetupViewport turns these into a projection matrix, and Draw (reached through DoPaint)
 * loads that matrix with the model-view matrix before painting. A frame shows either a "no data"
 * message or the view objects, selection highlights, grid, axes, grade line, render hooks, tool
 * overlay and a flashing marker, then swaps buffers. Screen capture repaints and reads the
 * framebuffer back into a bitmap. The 2D helpers bracket their drawing with
 * Prepare2DGraphics/End2DGraphics and flip y with Height - y, because window coordinates grow
 * downward while GL coordinates grow upward.
 */
using System;

using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows.Forms;

using QuateLio;
using Calnoza.Utils;

using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;
using OpenTK.Platform;
using OpenTK.Platform.Windows;
using Calnoza.WinForms;
using static OpenTK.Platform.Utilities;
using DevExpress.XtraPrinting;

namespace Galmevo.EVLibrary
{
    public partial class EVOpenGLControl : OpenTK.GLControl, IEditView, IDataView, IScalePrintViewport, IPrintable
    {
        #region properties

        /// <summary>
        /// The setter only stores the value. The DefaultValue attribute tells the designer what
        /// counts as default but does not set the field.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DefaultValue(10f), Browsable(false)]
        public float MinimumZoomSize
        {
            get { return _MinimumZoomSize; }
            set { _MinimumZoomSize = value; }
        }

        [Browsable(false)]
        public int ScreenHeight
        {
            get { return this.Height; }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public T3DVector Origin
        {
            get { return _CoordinateOrigin; }
            set { _CoordinateOrigin = value; }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public T3DVector ScreenNormal
        {
            get 
            {
                // Points from the view centre toward the eye and is not normalised. For example,
                // eye (0,0,10) and centre (0,0,0) give (0,0,10), whose length is the eye distance.
                var normal = Vector3.Subtract(_Viewport.EyePoint, _Viewport.CentreView);
                return new T3DVector(normal.X, normal.Y, normal.Z);
            }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public T3DVector UpVector
        {
            get { return new T3DVector(_Viewport.EyeUpVector.X, _Viewport.EyeUpVector.Y, _Viewport.EyeUpVector.Z); }
            set 
            { 
                // Components are narrowed to float. ProjectionChanged is then called so that
                // whatever depends on the view orientation picks up the new up vector.
                _Viewport.EyeUpVector = new Vector3((float)value.X, (float)value.Y, (float)value.Z);
                this.ProjectionChanged();
            }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public T3DVector EyeVector
        {
            get { return new T3DVector(_Viewport.EyePoint.X, _Viewport.EyePoint.Y, _Viewport.EyePoint.Z); }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public T3DVector CentreView
        {
            get { return new T3DVector(_Viewport.CentreView.X, _Viewport.CentreView.Y, _Viewport.CentreView.Z); }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public T3DVector WorldCentre
        {
            // Unlike EyeVector and CentreView, which report the viewport's local coordinates as
            // they are, this converts the centre back into world coordinates.
            get { return Viewport.ConvertFromLocal(Viewport.CentreView); }

        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public T3DVector WorldViewer
        {
            get { return Viewport.ConvertFromLocal(Viewport.EyePoint); }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public Point ScreenCentre
        {
            get { return new Point(Width / 2, Height / 2); }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public EVOpenGLControlState Viewport
        {
            get { return _Viewport; }
            set { _Viewport = value; }
        }
        [Browsable(false)]
        public bool Perspective
        {
            // Reads false when no viewport state is attached. The setter likewise does nothing in
            // that case, so it never posts a projection notification without a viewport.
            get { return _Viewport != null && _Viewport.Perspective; }
            set 
            {
                if (_Viewport != null)
                {
                    // The projection matrix is rebuilt right away so the next frame uses the new
                    // mode, and listeners are then notified of the projection change.
                    _Viewport.Perspective = value;
                    SetupViewport();
                    NotificationMgr.PostNotification(new NotificationOpenGLChangeProjection(this));
                }
            }
        }
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<EVBaseViewObject> ViewObjects
        {
            get { return _ViewObjects; }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public AfterRenderDelegate BeforeRender
        {
            get { return _BeforeRender; }
            set { _BeforeRender = value; }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public AfterRenderDelegate AfterRender
        {
            get { return _AfterRender; }
            set { _AfterRender = value; }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public GetViewObjectsDelegate GetViewObjectsDelegate
        {
            get { return _GetViewObjects; }
            set {_GetViewObjects = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public float PrintFontSize
        {
            get { return _TextPrintFont.Size; }
            set
            {
                // A new font is built only when the size actually changes. Building it from the
                // family name and a size gives a regular-style font, so the current style is not
                // carried over.
                if (_TextPrintFont.Size != value)
                    _TextPrintFont = new Font(_TextPrintFont.FontFamily.Name, value);
            }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public FontStyle PrintFontStyle
        {
            get { return _TextPrintFont.Style; }
            set
            {
                // This Font constructor keeps the prototype's family and size and replaces only
                // the style.
                if (_TextPrintFont.Style != value)
                    _TextPrintFont = new Font(_TextPrintFont, value);
            }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public bool SupportsNonPowerOfTwo
        {
            get { return _SupportsNonPowerOfTwo; }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public int MaxTextureSize
        {
            get { return _MaxTextureSize; }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public ITextureProvider TextureProvider
        {
            get { return _TextureProvider; }
            set { _TextureProvider = value; }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public bool TunnelsMode 
        { 
            get { return _TunnelsMode; } 
            set 
            { 
                // Only stored here; nothing in this file reads it.
                _TunnelsMode = value; 
            } 
        }

        #endregion

        /// <summary>
        /// Takes world points, converts each with WorldToVector3 and emits them as one GL polygon.
        /// Color3 ignores the colour's alpha.
        /// </summary>
        public void DrawPolygon(IEnumerable<T3DVector> points, Color color, OpenGLPolygonStipple.StippleType stipple = OpenGLPolygonStipple.StippleType.None)
        {
            OpenTK.Graphics.OpenGL.GL.Color3(color);
            if (stipple != OpenGLPolygonStipple.StippleType.None)
            {
                // Stippling is switched on only for this polygon and off again afterwards, so
                // later fills are not patterned.
                OpenTK.Graphics.OpenGL.GL.Enable(EnableCap.PolygonStipple);
                OpenTK.Graphics.OpenGL.GL.PolygonStipple(OpenGLPolygonStipple.Stipple(stipple));
            }

            OpenTK.Graphics.OpenGL.GL.Begin(PrimitiveType.Polygon);
            foreach (var point in points)
                OpenTK.Graphics.OpenGL.GL.Vertex3(WorldToVector3(point));
            OpenTK.Graphics.OpenGL.GL.End();

            if (stipple != OpenGLPolygonStipple.StippleType.None)
                OpenTK.Graphics.OpenGL.GL.Disable(EnableCap.PolygonStipple);
        }

        public float Dpi()
        {
            // Reports the horizontal resolution of a temporary Graphics object, which is disposed
            // before returning.
            using (Graphics g = this.CreateGraphics())
            {
                return g.DpiX;
            }
        }

        public void SnapPointToGrid(T3DVector point)
        {
            _GridObject.SnapPointToGrid(this, point);
        }

        public void SaveTextPrintFont()
        {
            // There is a single save slot, so a second save before a restore overwrites the first.
            _SaveTextPrintFont = _TextPrintFont;
        }
        public void RestoreTextPrintFont()
        {
            _TextPrintFont = _SaveTextPrintFont;
        }
        public void SetTextPrintFont(float size, FontStyle style)
        {
            // Keeps the current family and replaces both size and style in one step.
            _TextPrintFont = new Font(_TextPrintFont.FontFamily, size, style);
        }
        public void SetClipPlanes(double nearClip, double farClip)
        {
            // Near and far are stored already multiplied by Z_COMPRESSION. This matches
            // SetupViewport, which scales z by the same factor before the orthographic projection,
            // and CheckPointInClipBox, which compares in the same units.
            _Viewport.NearClipOrtho = nearClip * Z_COMPRESSION;
            _Viewport.FarClipOrtho = farClip * Z_COMPRESSION;
            SetupViewport();
            // Subscribers to _ViewportChanged are told after the projection has been rebuilt, so
            // they see the new clip range.
            if (_ViewportChanged != null)
                _ViewportChanged(this);
        }
        public bool CheckPointInClipBox(T3DVector pt)
        {
            if (pt == null)
                return false;

            // The eye-space depth is scaled like the stored planes, and both bounds are inclusive.
            // For example, with near 1 and far 10, a point 5 units ahead gives 5×Z_COMPRESSION,
            // which lies between 1×Z_COMPRESSION and 10×Z_COMPRESSION, so the result is true.
            double w = WorldToClipZ(pt) * Z_COMPRESSION;
            return w >= _Viewport.NearClipOrtho && w <= _Viewport.FarClipOrtho;
        }

        public double WorldToClipZ(T3DVector pt)
        {
            Vector3 v3 = WorldToVector3(pt);
            Vector4 v4 = new Vector4(v3, 1);
            // Only the model-view matrix is applied, so the result is an eye-space depth, not a
            // projected one.
            v4 = OpenTK.Vector4.Transform(v4, _ModelViewMatrix);
            // In eye space the camera looks down -Z, so negating gives a positive distance for
            // points in front of the eye. For example, an eye-space z of -5 returns 5. The
            // assignment changes only the local copy.
            return (v4.Z *= -1);
        }

        public T3DTransform GetTransform()
        {
            return _Viewport.GetTransform();
        }
        /// <summary>
        /// Passed to GetThumbnailImage as its abort delegate.
        /// </summary>
        public bool ThumbnailCallback()
        {
            return true;
        }


        public Image GetThumbnail()
        {
            try
            {
                // The thumbnail is always 128×128, whatever the control's aspect ratio. Any
                // failure, including a missing GL context, returns null.
                Image image = GetScreenBitmap().GetThumbnailImage(128, 128, new Image.GetThumbnailImageAbort(ThumbnailCallback), System.IntPtr.Zero);
                return image;
            }
            catch
            {
                return null;
            }
        }

        public void CopyToClipboard()
        {
            Clipboard.SetImage(GetScreenBitmap());
        }
        public Bitmap GetScreenBitmap()
        {
            // Repaints first so that the pixels read back reflect the current state.
            DoPaint();

            return GetScreenBitmapNoPaint();
        }
        private Bitmap GetScreenBitmapNoPaint()
        {
            // ReadPixels needs a current GL context, so without one this throws before any bitmap
            // is allocated.
            if (GraphicsContext.CurrentContext == null)
                throw new GraphicsContextMissingException();
            Bitmap bmp = new Bitmap(Width, Height);
            // Requests 24-bit RGB so that GL's BGR byte triples match GDI+'s in-memory order,
            // which is blue, green, red. GDI+ pads rows to 4 bytes, which matches GL's default
            // pack alignment of 4.
            System.Drawing.Imaging.BitmapData data = bmp.LockBits(this.ClientRectangle,
                System.Drawing.Imaging.ImageLockMode.WriteOnly, System.Drawing.Imaging.PixelFormat.Format24bppRgb);

            GL.ReadPixels(0, 0, Width, Height, OpenTK.Graphics.OpenGL.PixelFormat.Bgr, PixelType.UnsignedByte, data.Scan0);
            bmp.UnlockBits(data);

            // GL returns rows starting at the bottom. Rotate180FlipX is the same as a vertical
            // flip, which puts the top row first.
            bmp.RotateFlip(RotateFlipType.Rotate180FlipX);
            return bmp;
        }

        public void SetupViewport()
        {
            // The perspective branch uses ViewAngle as the vertical field of view in radians and
            // Width/Height as the aspect ratio. A zero height would make the aspect infinite.
            if (_Viewport.Perspective)
                _ProjectionMatrix = Matrix4.CreatePerspectiveFieldOfView((float)_Viewport.ViewAngle, (float)this.Width / this.Height,
                        (float)_Viewport.NearClip, (float)_Viewport.FarClip);
            else
            {
				// Orthographic width and height come from ViewportXScale/ViewportYScale in world
				// units, with the already-compressed near and far planes.
				_ProjectionMatrix = Matrix4.CreateOrthographic((float)ViewportXScale(), (float)ViewportYScale(),
						(float)_Viewport.NearClipOrtho, (float)_Viewport.FarClipOrtho);
				// OpenTK multiplies row vectors, so the z scale is applied to eye-space vertices
				// before the orthographic matrix. Depths are therefore compressed by the same
				// factor used for the stored clip planes.
				_ProjectionMatrix = Matrix4.Mult(Matrix4.CreateScale(1, 1, Z_COMPRESSION), _ProjectionMatrix);
            }

            // Records the pixel rectangle in GL viewport order: x, y, width, height.
            _ViewportMatrix[0] = 0; _ViewportMatrix[1] = 0; _ViewportMatrix[2] = this.Width; _ViewportMatrix[3] = this.Height;
        }
        
        public void ResizeWindow()
        {
            // Must run after a size change; otherwise the perspective aspect ratio and
            // orthographic extent stay at the old size.
            SetupViewport();
            if (_ViewportChanged != null)
                _ViewportChanged(this);
        }

        public void SetViewportFromOther(EVOpenGLControl parentGlControl)
        {
            // Copies the other control's viewport state, rebuilds this control's projection for
            // its own size, and then announces the change.
            _Viewport.SetFromOtherViewport(parentGlControl.Viewport);
            SetupViewport();
            ProjectionChanged();
        }

        public void DoPaint()
        {
            try
            {
                // Makes this control's context current so the GL calls in Draw reach it and not
                // another control. Any exception is caught and dropped, so a failed frame does not
                // reach the caller.
                MakeCurrent();
                Draw();
            }
            catch (Exception e)
            {
                e.ToString();
            }
        }
        private void Draw()
        {
            // Skipped in the designer, so no GL work runs at design time.
            if (DesignMode)
                return;

            _Stopwatch.Start();
            // Read on every frame, so a change to this setting shows on the next paint.
            _UseLayerColor = AppUtils.UserData.asBool("General/UseLayerColors", false); 

            // Logs errors left over from GL calls made before this frame, so they are not blamed
            // on the drawing below.
            CheckError("begin draw");

            OpenTK.Graphics.OpenGL.GL.ClearColor(this.BackColor);
            OpenTK.Graphics.OpenGL.GL.Clear(ClearBufferMask.ColorBufferBit | ClearBufferMask.DepthBufferBit | ClearBufferMask.StencilBufferBit);

            OpenTK.Graphics.OpenGL.GL.Enable(EnableCap.DepthTest);
            OpenTK.Graphics.OpenGL.GL.Enable(EnableCap.Blend);
            // Standard alpha blending: each source pixel is weighted by its alpha and the
            // framebuffer by one minus that alpha.
            OpenTK.Graphics.OpenGL.GL.BlendFunc(BlendingFactorSrc.SrcAlpha, BlendingFactorDest.OneMinusSrcAlpha);
            OpenTK.Graphics.OpenGL.GL.RenderMode(RenderingMode.Render);

            OpenTK.Graphics.OpenGL.GL.Viewport(0, 0, Width, Height);

            OpenTK.Graphics.OpenGL.GL.MatrixMode(OpenTK.Graphics.OpenGL.MatrixMode.Projection);
            // Loads the matrices from their fields. The projection comes from SetupViewport, so a
            // stale projection shows until that method runs.
            OpenTK.Graphics.OpenGL.GL.LoadMatrix(ref _ProjectionMatrix);
            OpenTK.Graphics.OpenGL.GL.MatrixMode(OpenTK.Graphics.OpenGL.MatrixMode.Modelview);
            OpenTK.Graphics.OpenGL.GL.LoadMatrix(ref _ModelViewMatrix);

            if (_Owner == null || _NoDataToDisplay)
            {
                Prepare2DGraphics();

                RectangleF ext = this.MeasureString(Galmevo.EVLibrary.Properties.strResources.stNoDataToDisplay);

                // Centres the text on the control and adds the control's Left and Top. For
                // example, with Left and Top at 0, a 400×300 control and a 100×20 text extent, the
                // point is (150, 140). Convert.ToInt16 rounds to the nearest value.
                DrawString(Galmevo.EVLibrary.Properties.strResources.stNoDataToDisplay, new Point(
                    Convert.ToInt16((Left + ((Width) / 2) - (ext.Width / 2))), 
                    Convert.ToInt16((Top + ((Height) / 2) - (ext.Height / 2)))), Color.Red);

                End2DGraphics();
            }
            else
            {
                if (_BeforeRender != null)
                    _BeforeRender(this);

                // Cleared before each render so that grip overlap data reflects only the current
                // frame.
                _GripOverlap.Clear();

                RenderDataFast(_ViewMode);

                // Selection highlights are left out of thumbnail and overview renders.
                if (!_ViewMode.Contains(ViewObjectMode.Thumbnail) && !_ViewMode.Contains(ViewObjectMode.Overview))
                {
                    Prepare2DGraphics();
                    // When _RevDrawOrder is set the selection pass walks _ViewObjects; otherwise
                    // it walks _RevViewObjects. In both cases only entities marked Selected draw.
                    if (_RevDrawOrder)
                    {
                        foreach (var rde in _ViewObjects)
                        {
                            if (rde.Entity.Selected)
                                rde.DrawSelection();
                        }
                    }
                    else
                    {
                        foreach (var rde in _RevViewObjects)
                        {
                            if (rde.Entity.Selected)
                                rde.DrawSelection();
                        }
                    }
                    End2DGraphics();
                }

                // The grid is drawn on every frame that has data. Axes, grade line and overview
                // extents follow only when their flags or modes are set.
                _GridObject.DisplayGrid(this);

                if (_ShowAxes)
                    DisplayAxes();

                if (_GradeLineObject != null && _GradeLineActive)
                    _GradeLineObject.Draw(this);

                if (_ViewMode.Contains(ViewObjectMode.Overview))
                    DisplayViewExtents();

                // The caller's hook and then the tool manager run after the scene, so their
                // overlays are drawn over it.
                if (_AfterRender != null)
                    _AfterRender(this);

                if (_ToolManager != null)
                    _ToolManager.AfterRender(this);

                // Only odd positive flash states draw, so stepping _FlashState makes the marker
                // blink. The square grows with the state: state 1 gives a half-size of 7 (14 px
                // square) and state 3 gives 9 (18 px).
                if (_FlashState > 0 && _FlashState % 2 == 1)
                {
                    Prepare2DGraphics();
                    OpenTK.Graphics.OpenGL.GL.Color3(Color.Blue);
                    OpenTK.Graphics.OpenGL.GL.LineWidth(2f);
                    Point pt;
                    // The marker is drawn only when the flash point projects onto the screen.
                    if (WorldToGLScreen(_FlashCoords, out pt))
                    {
                        int i = 6 + _FlashState;
                        // Mapping depth into [0, 0.9] places the square in front of anything
                        // written into the rest of the depth range. The full range is restored
                        // straight afterwards.
                        OpenTK.Graphics.OpenGL.GL.DepthRange(0, 0.9);
                        OpenTK.Graphics.OpenGL.GL.Begin(PrimitiveType.LineLoop);
                        OpenTK.Graphics.OpenGL.GL.Vertex2(pt.X - i, pt.Y - i);
                        OpenTK.Graphics.OpenGL.GL.Vertex2(pt.X + i, pt.Y - i);
                        OpenTK.Graphics.OpenGL.GL.Vertex2(pt.X + i, pt.Y + i);
                        OpenTK.Graphics.OpenGL.GL.Vertex2(pt.X - i, pt.Y + i);
                        OpenTK.Graphics.OpenGL.GL.End();
                        OpenTK.Graphics.OpenGL.GL.DepthRange(0, 1);
                    }
                    End2DGraphics();
                    OpenTK.Graphics.OpenGL.GL.LineWidth(1f);
                }
            }

            OpenTK.Graphics.OpenGL.GL.Flush();
            // Flush sends the queued commands, and SwapBuffers presents the finished back buffer.
            this.SwapBuffers();
        }
        public static bool CheckError(string s)
        {
            bool ok = true;
            // GetError returns one pending error flag per call, so the loop drains them all until
            // NoError. Each one is logged with the caller's label.
            for (OpenTK.Graphics.OpenGL.ErrorCode er = OpenTK.Graphics.OpenGL.GL.GetError(); er != OpenTK.Graphics.OpenGL.ErrorCode.NoError; er = OpenTK.Graphics.OpenGL.GL.GetError())
            {
                ok = false;
                AppUtils.LogError(string.Format("OpenGL error [{0}] {1}", s, er.ToString()));
            }
            return ok;
        }
        /// <summary>
        /// Draws a grey dotted outline of a window-space rectangle and restores solid lines
        /// afterwards.
        /// </summary>
        public void DrawSelectRectangle(Rectangle r)
        {
            Prepare2DGraphics();

            OpenTK.Graphics.OpenGL.GL.Color3(0.5, 0.5, 0.5);
            SetLineStyle(BaseLayer.LayerLineStyle.Dotted);
            OpenTK.Graphics.OpenGL.GL.LineWidth(1f);

            OpenTK.Graphics.OpenGL.GL.Begin(PrimitiveType.LineLoop);
            // The y values are flipped from window coordinates, and the outline is drawn at z = 1.
            OpenTK.Graphics.OpenGL.GL.Vertex3(r.Left, this.Height - r.Top, 1);
            OpenTK.Graphics.OpenGL.GL.Vertex3(r.Right, this.Height - r.Top, 1);

            OpenTK.Graphics.OpenGL.GL.Vertex3(r.Right, this.Height - r.Bottom, 1);
            OpenTK.Graphics.OpenGL.GL.Vertex3(r.Left, this.Height - r.Bottom, 1);
            OpenTK.Graphics.OpenGL.GL.End();

            SetLineStyle(BaseLayer.LayerLineStyle.Solid);
            End2DGraphics();
        }

        public Color GetColor(ILayer layer)
        {
            return GetColor(layer.LayerColor);
        }
        public Color GetColor(Color color)
        {
            // On a black background, pure black turns white so it stays visible. The test compares
            // ARGB values, so a translucent black keeps its colour.
            if (_BlackBackground)
            {
                if (color.ToArgb() == Color.Black.ToArgb())
                    return Color.White;
            }
            // Black-and-white mode converts to grey only when the black-background rule has not
            // already returned.
            if (_BlackAndWhite)
                return QuateLio.Utilities.ColorToGray(color);
            return color;
        }
        /// <summary>The colour the view is cleared to.</summary>
        public Color GetBackgroundColor()
        {
            return BackColor;
        }

        /// <summary>Draws the text at a world point.</summary>
        public void DrawString(string s, T3DVector p, Color color)
        {
            DrawString(s, p.X, p.Y, p.Z, color);
        }

        /// <summary>
        /// The counterpart for fills: on a black background, pure white becomes black. It is then
        /// greyed in black-and-white mode.
        /// </summary>
        public Color GetBackgroundColor(Color color)
        {
            if (_BlackBackground)
            {
                if (color.ToArgb() == Color.White.ToArgb())
                    return Color.Black;
            }
            if (_BlackAndWhite)
                return QuateLio.Utilities.ColorToGray(color);
            return color;
        }

        public static DashStyle DashStyleFromLayerLineStyle(BaseLayer.LayerLineStyle style)
        {
            // Any style without a case here, Solid included, maps to DashStyle.Solid.
            switch (style)
            {
                case BaseLayer.LayerLineStyle.Dashed:
                    return DashStyle.Dash;
                case BaseLayer.LayerLineStyle.Dotted:
                    return DashStyle.Dot;
                case BaseLayer.LayerLineStyle.DotDash:
                    return DashStyle.DashDot;
                default:
                    return DashStyle.Solid;
            }
        }
        public static Pen CustomDashPen(Color color, float width, BaseLayer.LayerLineStyle style)
        {
            // GDI+ dash lengths are multiples of the pen width. For example, a width of 2 with the
            // dashed pattern gives 40-unit dashes and 40-unit gaps. The caller owns the returned
            // pen.
            Pen pen = new Pen(color, width);
            switch (style)
            {
                case BaseLayer.LayerLineStyle.Dashed:
                    float[] da = { 20, 20 };
                    pen.DashStyle = DashStyle.Custom;
                    pen.DashPattern = da;
                    return pen;
                case BaseLayer.LayerLineStyle.Dotted:
                    float[] dd = { 5, 5 };
                    pen.DashStyle = DashStyle.Custom;
                    pen.DashPattern = dd;
                    return pen;
                case BaseLayer.LayerLineStyle.DotDash:
                    float[] ddd = { 5, 10, 20, 10 };
                    pen.DashStyle = DashStyle.Custom;
                    pen.DashPattern = ddd;
                    return pen;
                default:
                    return pen;
            }
        }
        public void SetLineStyle(BaseLayer.LayerLineStyle style)
        {
            // Each non-solid style enables stippling with its own 16-bit pattern and a repeat
            // factor of 1. The stipple stays enabled until Solid or ResetLineStyle turns it off,
            // so callers must reset it.
            switch (style)
            {
                case BaseLayer.LayerLineStyle.Dashed:
                    OpenTK.Graphics.OpenGL.GL.LineStipple(1, 0xC0C0);
                    OpenTK.Graphics.OpenGL.GL.Enable(EnableCap.LineStipple);
                    break;
                case BaseLayer.LayerLineStyle.Dotted:
                    OpenTK.Graphics.OpenGL.GL.LineStipple(1, 0xAAAA);
                    OpenTK.Graphics.OpenGL.GL.Enable(EnableCap.LineStipple);
                    break;
                case BaseLayer.LayerLineStyle.DotDash:
                    OpenTK.Graphics.OpenGL.GL.LineStipple(1, 0x4F4F);
                    OpenTK.Graphics.OpenGL.GL.Enable(EnableCap.LineStipple);
                    break;
                default:
                    OpenTK.Graphics.OpenGL.GL.Disable(EnableCap.LineStipple);
                    break;
            }
        }

        public void ResetLineStyle()
        {
            OpenTK.Graphics.OpenGL.GL.Disable(EnableCap.LineStipple);
        }

        public void DrawTapeMeasure(Point p1, Point p2)
        {
            int i = 2;
            double dx = p2.X - p1.X;
            double dy = p2.Y - p1.Y;
            double len = Math.Sqrt(dx * dx + dy * dy);
            // Segments of 2 px or less are skipped. This also avoids dividing by a zero length.
            if (len <= 2)
                return;

            // (dx, dy) becomes the unit direction, and (-dy, dx) scaled by i = 2 gives the
            // perpendicular offset that sets the tape's 4 px width.
            dx /= len;
            dy /= len;

            OpenTK.Graphics.OpenGL.GL.Color3(Color.Navy);
            OpenTK.Graphics.OpenGL.GL.LineWidth(1f);
            // Depth testing is turned off so the tape draws over the scene, and it is turned back
            // on before returning.
            OpenTK.Graphics.OpenGL.GL.Disable(EnableCap.DepthTest);

            Prepare2DGraphics();

            OpenTK.Graphics.OpenGL.GL.Begin(PrimitiveType.LineLoop);
            OpenTK.Graphics.OpenGL.GL.Vertex2(p1.X - dy * i, this.Height - (p1.Y + dx * i));
            OpenTK.Graphics.OpenGL.GL.Vertex2(p2.X - dy * i, this.Height - (p2.Y + dx * i));
            OpenTK.Graphics.OpenGL.GL.Vertex2(p2.X + dy * i, this.Height - (p2.Y - dx * i));
            OpenTK.Graphics.OpenGL.GL.Vertex2(p1.X + dy * i, this.Height - (p1.Y - dx * i));
            OpenTK.Graphics.OpenGL.GL.End();

            double step = 5;
            double o = 5;            
            OpenTK.Graphics.OpenGL.GL.Begin(PrimitiveType.Lines);
            // A cross tick is placed every 5 px, strictly before the end point. For example, from
            // (0,0) to (20,0) the ticks fall at 5, 10 and 15.
            while (step < len)
            {
                OpenTK.Graphics.OpenGL.GL.Vertex2(p1.X + dx * step - dy * i, this.Height - (p1.Y + dy * step + dx * i));
                OpenTK.Graphics.OpenGL.GL.Vertex2(p1.X + dx * step + dy * i, this.Height - (p1.Y + dy * step - dx * i));
                step += o;
            }
            OpenTK.Graphics.OpenGL.GL.End();
            OpenTK.Graphics.OpenGL.GL.Enable(EnableCap.DepthTest);
            End2DGraphics();
        }

        public void FillPolygon(List<Point> coords, Color color)
        {
            OpenTK.Graphics.OpenGL.GL.Disable(EnableCap.DepthTest);
            Prepare2DGraphics();

            OpenTK.Graphics.OpenGL.GL.Color3(color);
            // The fill mode is left as Fill after returning.
            OpenTK.Graphics.OpenGL.GL.PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Fill);

            OpenTK.Graphics.OpenGL.GL.Begin(PrimitiveType.Polygon);
            for (int i = 0; i < coords.Count; i++)
                OpenTK.Graphics.OpenGL.GL.Vertex2(coords[i].X, this.Height - coords[i].Y);
            OpenTK.Graphics.OpenGL.GL.End();
            End2DGraphics();
            OpenTK.Graphics.OpenGL.GL.Enable(EnableCap.DepthTest);
        }

        public void DrawPolyline(List<Point> coords, int mode)
        {
            DrawPolyline(coords, mode, Color.Gray);
        }
        public void DrawPolyline(List<Point> coords, int mode, Color color)
        {
            DrawPolyline(coords, mode, color, BaseLayer.LayerLineStyle.Dashed);
        }
        public void DrawPolyline(List<Point> coords, int mode, Color color, BaseLayer.LayerLineStyle lineStyle)
        {
            OpenTK.Graphics.OpenGL.GL.Disable(EnableCap.DepthTest);
            Prepare2DGraphics();
            OpenTK.Graphics.OpenGL.GL.Color3(color);
            OpenTK.Graphics.OpenGL.GL.LineWidth(1f);
            // Mode 0 draws a 5 px cross at each point. Mode 1 draws an open line strip, and any
            // other value draws a closed loop. Both line modes use the given style and restore
            // solid lines afterwards.
            if (mode == 0)
            {
                OpenTK.Graphics.OpenGL.GL.Begin(PrimitiveType.Lines);
                for (int i = 0; i < coords.Count; i++)
                {
                    OpenTK.Graphics.OpenGL.GL.Vertex2(coords[i].X - 2.5, this.Height - coords[i].Y);
                    OpenTK.Graphics.OpenGL.GL.Vertex2(coords[i].X + 2.5, this.Height - coords[i].Y);
                    OpenTK.Graphics.OpenGL.GL.Vertex2(coords[i].X, this.Height - coords[i].Y - 2.5);
                    OpenTK.Graphics.OpenGL.GL.Vertex2(coords[i].X, this.Height - coords[i].Y + 2.5);
                }
                OpenTK.Graphics.OpenGL.GL.End();
            }
            else if (mode == 1)
            {
                SetLineStyle(lineStyle);

                OpenTK.Graphics.OpenGL.GL.Begin(PrimitiveType.LineStrip);
                for (int i = 0; i < coords.Count; i++)
                {
                    OpenTK.Graphics.OpenGL.GL.Vertex2(coords[i].X, this.Height - coords[i].Y);
                }
                OpenTK.Graphics.OpenGL.GL.End();

                SetLineStyle(BaseLayer.LayerLineStyle.Solid);
            }
            else
            {
                SetLineStyle(lineStyle);
                OpenTK.Graphics.OpenGL.GL.Begin(PrimitiveType.LineLoop);
                for (int i = 0; i < coords.Count; i++)
                {
                    OpenTK.Graphics.OpenGL.GL.Vertex2(coords[i].X, this.Height - coords[i].Y);
                }
                OpenTK.Graphics.OpenGL.GL.End();
                
                SetLineStyle(BaseLayer.LayerLineStyle.Solid);
            }
            End2DGraphics();
            OpenTK.Graphics.OpenGL.GL.Enable(EnableCap.DepthTest);
        }

    }
}

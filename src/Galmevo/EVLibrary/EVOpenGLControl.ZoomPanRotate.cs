/*
 * Drives the camera of an OpenGL view control: zooming, panning, rotating, fitting the view to the
 * data, undoing view changes, picking objects with the OpenGL selection buffer, and drawing a
 * print-preview overlay and projected labels. The camera state lives in _Viewport. The zoom
 * methods, SetCentreView and ZoomTo first push a clone of it onto _ViewportStack through
 * PushTransformer, so UndoZoom can restore it; the pan and rotate methods do not. Orthographic
 * mode changes OrthoScale and then needs SetupViewport, while perspective mode changes
 * EyeDistance. Most changes finish with ProjectionChanged, Invalidate and the _ViewportChanged
 * callback.
 */
namespace Galmevo.EVLibrary;

using Galmevo.EVLibrary.Properties;
using System;
using System.Drawing;
using System.Linq;
using Calnoza.Utils;
using Calnoza.WinForms;
using DevExpress.XtraPrinting;
using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;

public partial class EVOpenGLControl : GLControl, IEditView, IDataView, IScalePrintViewport, IPrintable
{
    /// <summary>
    /// Draws the print-preview overlay in 2D window space: a light-gray frame around printArea, a
    /// caption under it, and one outline for each entry in boxes. The rectangles use top-down
    /// window coordinates, so every Y is flipped with Height minus y for OpenGL's bottom-up axis.
    /// </summary>
    public void DrawPrintPreview(Rectangle printArea, Rectangle[] boxes, string caption)
    {
        // Disable depth test
        GL.Disable(EnableCap.DepthTest);

        // Disable line stipple
        GL.Disable(EnableCap.LineStipple);

        // Solid lines are set here so that a dashed layer style left from earlier drawing cannot
        // break up the frame.
        SetLineStyle(BaseLayer.LayerLineStyle.Solid);

        Prepare2DGraphics();

        // Draw drop shadow around the printable area
        GL.Color3(Color.LightGray);
        // The 12-pixel lines are centred 6 pixels outside each edge, so each one spans from the
        // edge out to 12 pixels beyond it.
        GL.LineWidth(12.0f);
        GL.Begin(PrimitiveType.Lines);
        GL.Vertex2(printArea.Left - 6, Height - printArea.Top + 6);
        GL.Vertex2(printArea.Right + 6, Height - printArea.Top + 6);

        GL.Vertex2(printArea.Left - 6, Height - printArea.Bottom - 6);
        GL.Vertex2(printArea.Right + 6, Height - printArea.Bottom - 6);

        // The vertical lines reach 12 pixels past the top and bottom, which is the outer edge of
        // the thick horizontal lines, so the four strips meet at the corners.
        GL.Vertex2(printArea.Left - 6, Height - printArea.Top + 12);
        GL.Vertex2(printArea.Left - 6, Height - printArea.Bottom - 12);

        GL.Vertex2(printArea.Right + 6, Height - printArea.Top + 12);
        GL.Vertex2(printArea.Right + 6, Height - printArea.Bottom - 12);
        GL.End();

        // Caption
        var size = MeasureString(strResources.stPrintArea);

        // A null caption falls back to the default print-area text. Centring still uses the width
        // measured from that default text, so a different caption is placed by that width.
        if (caption == null)
        {
            caption = strResources.stPrintArea;
        }

        // The caption is centred on the print area and drawn at its bottom edge, converted to
        // OpenGL Y.
        DrawString(caption, new Point(((printArea.Right + printArea.Left) - (int)size.Width) / 2, Height - printArea.Bottom), Color.Black);

        // Draw each slice's printable area
        foreach (var slice in boxes)
        {
            GL.LineWidth(2.0f);
            // Each box is sent as a polygon whose first vertex is repeated at the end to close the
            // outline.
            GL.Begin(PrimitiveType.Polygon);
            GL.Vertex2(slice.Left, Height - slice.Top);
            GL.Vertex2(slice.Right, Height - slice.Top);
            GL.Vertex2(slice.Right, Height - slice.Bottom);
            GL.Vertex2(slice.Left, Height - slice.Bottom);
            GL.Vertex2(slice.Left, Height - slice.Top);
            GL.End();
        }

        // Depth testing is switched back on after the 2D drawing ends. Line stipple stays
        // disabled.
        End2DGraphics();

        // Enable depth test
        GL.Enable(EnableCap.DepthTest);
    }

    /// <summary>
    /// Returns the name of the nearest object in the pick region rect, or -1 when nothing is hit.
    /// The method renders the scene in OpenGL select mode through a pick matrix built from rect and
    /// the stored viewport, and restores the projection matrix afterwards.
    /// </summary>
    public int SelectAt(Rectangle rect, bool selectedOnly)
    {
        // Stays -1 when there are no hits. It also stays -1 on buffer overflow, because RenderMode
        // then returns -1 and the loop below does not run.
        var picked = -1;

        // Set up the select buffer
        GL.SelectBuffer(BUF_SIZE, _SelectBuffer);

        // Set up the context for selection
        GL.RenderMode(RenderingMode.Select);
        GL.InitNames();
        // A placeholder name is pushed so that RenderData can replace the top of the name stack
        // with each object's id.
        GL.PushName(0);

        GL.MatrixMode(MatrixMode.Projection);
        GL.PushMatrix();

        GL.LoadIdentity();
        // The pick matrix is applied before the stored projection, so only geometry inside rect
        // produces hits.
        OpenGLHelperClass.gluPickMatrix(rect.Left, rect.Top, rect.Width, rect.Height, _ViewportMatrix);

        GL.MultMatrix(ref _ProjectionMatrix);

        GL.MatrixMode(MatrixMode.Modelview);
        GL.PointSize(2.0f);
        // Only the Selection view mode is rendered, optionally limited to selected objects, so
        // that names are loaded for the hits.
        RenderData(new Set<ViewObjectMode>(ViewObjectMode.Selection), selectedOnly, true);

        GL.Flush();

        GL.MatrixMode(MatrixMode.Projection);
        GL.PopMatrix();

        GL.MatrixMode(MatrixMode.Modelview);
        GL.Flush();

        // Restore mode
        var hitCount = GL.RenderMode(RenderingMode.Render);

        uint minDepth = uint.MaxValue;
        for (var i = 0; i < hitCount; i++)
        {
            // Each hit record is read as 4 ints with the nearest depth at offset 1 and the name at
            // offset 3, so this assumes one name per hit; the hit nearest the eye wins.
            var depth = (uint)_SelectBuffer[i * 4 + 1];
            // Because the test uses >=, a later hit with equal depth replaces an earlier one.
            if (minDepth >= depth)
            {
                minDepth = depth;
                picked = _SelectBuffer[i * 4 + 3];
            }
        }
        return picked;
    }

    /// <summary>
    /// Zooms so the dragged screen rectangle fills the view. Drags under 20 pixels in either
    /// dimension are ignored and are not pushed onto the undo stack.
    /// </summary>
    public void ZoomToRect(Rectangle dragRect)
    {
        // Zooming in too far
        if ((dragRect.Width < 20) || (dragRect.Height < 20))
        {
            return;
        }

        PushTransformer();

        if (Perspective)
        {
            // In perspective mode the drag centre is mapped to the view plane and becomes the new
            // world centre.
            ScreenToViewPlane((dragRect.Left + dragRect.Right) / 2, (dragRect.Top + dragRect.Bottom) / 2, out var centreX, out var centreY, out var centreZ);

            _Viewport.WorldCentre.AssignValues(centreX, centreY, centreZ);

            // These are integer divisions. For an 800x600 control and a 200x100 drag, 800/200 = 4
            // is less than 600/100 = 6, so EyeDistance is scaled by 100/600.
            if ((Width / dragRect.Width) < (Height / dragRect.Height))
            {
                _Viewport.EyeDistance = _Viewport.EyeDistance * dragRect.Height / Height;
            }
            else
            {
                _Viewport.EyeDistance = _Viewport.EyeDistance * dragRect.Width / Width;
            }
        }
        else
        {
            // The drag centre is flipped to bottom-up Y and unprojected at depth 0 into the
            // model-view space.
            var x = (float)((dragRect.Left + dragRect.Right) / 2);
            var y = (float)(Height - ((dragRect.Top + dragRect.Bottom) / 2));

            OpenGLHelperClass.gluUnProject(x, y, 0, _ModelViewMatrix, _ProjectionMatrix, _ViewportMatrix, out var unprojectedPt);

            // These lines project the unprojected point along EyeLine onto the plane through
            // CentreView perpendicular to EyeLine: p - EyeLine * (EyeLine·p - EyeLine·CentreView)
            // / |EyeLine|². The result stays correct even when EyeLine is not unit length.
            var eyeLineLengthSquared = _Viewport.EyeLine.LengthSquared;
            var eyeLineOffset = -Vector3.Dot(_Viewport.EyeLine, _Viewport.CentreView);
            var unprojectedLineOffset = Vector3.Dot(_Viewport.EyeLine, unprojectedPt) + eyeLineOffset;
            var linePt = new Vector3((float)(unprojectedPt.X - (_Viewport.EyeLine.X * unprojectedLineOffset / eyeLineLengthSquared)),
                                       (float)(unprojectedPt.Y - (_Viewport.EyeLine.Y * unprojectedLineOffset / eyeLineLengthSquared)),
                                       (float)(unprojectedPt.Z - (_Viewport.EyeLine.Z * unprojectedLineOffset / eyeLineLengthSquared)));

            // The projected point is relative to _CoordinateOrigin, so the origin is added back to
            // get world coordinates.
            _Viewport.WorldCentre.AssignValues(linePt.X + _CoordinateOrigin.X, linePt.Y + _CoordinateOrigin.Y, linePt.Z + _CoordinateOrigin.Z);

            // This cross-multiplication compares the aspect ratios without integer division. For a
            // 200x100 drag in 800x600, 200*600 = 120000 is greater than 100*800 = 80000, so
            // OrthoScale is multiplied by 200/800 = 0.25.
            if ((dragRect.Width * Height) > (dragRect.Height * Width))
            {
                // Range horizontally limited
                _Viewport.OrthoScale = _Viewport.OrthoScale * dragRect.Width / Width;
            }
            else
            {
                // Range vertically limited
                _Viewport.OrthoScale = _Viewport.OrthoScale * dragRect.Height / Height;
            }

            SetupViewport();
        }

        ProjectionChanged();
        _ViewportChanged?.Invoke(this);
    }

    /// <summary>
    /// Shifts the world centre by delta without pushing an undo state.
    /// </summary>
    public void MoveCentreBy(T3DVector delta)
    {
        _Viewport.WorldCentre = _Viewport.WorldCentre.Add(delta);

        ProjectionChanged();
        Invalidate();
        _ViewportChanged?.Invoke(this);
    }

    /// <summary>
    /// Orthographic viewport pan operation, to be performed when the 
    /// middle mouse button is dragged.  deltaX and deltaY provide 
    /// mouse distance travelled.
    /// </summary>
    public void Pan(double deltaX, double deltaY)
    {
        // Throws in perspective mode, so callers must use this only for an orthographic view.
        if (Perspective)
        {
            throw new Exception ("Perhaps the code above is correct for perspective mode?");
        }

        // The pixel deltas are turned into world units through OrthoScale / Height. With
        // OrthoScale 100 and Height 500, a 50-pixel drag passes 10 to OrthoPan.
        _Viewport.OrthoPan(deltaX * _Viewport.OrthoScale / Height, deltaY * _Viewport.OrthoScale / Height);

        ProjectionChanged();
        Invalidate();
        _ViewportChanged?.Invoke(this);
    }

    /// <summary>
    /// Recentres on centre. Perspective mode gets a fixed eye distance of 200, while orthographic
    /// mode keeps OrthoScale and rebuilds the viewport. The body matches ZoomTo.
    /// </summary>
    public void SetCentreView(T3DVector centre)
    {
        PushTransformer();
        _Viewport.WorldCentre = centre;
        // WorldOrigin is read and written back unchanged right after WorldCentre is set. The zoom
        // methods repeat the same step.
        var updateWorldOrigin = _Viewport.WorldOrigin;
        _Viewport.WorldOrigin = updateWorldOrigin;

        if (Perspective)
        {
            _Viewport.EyeDistance = 200;
        }
        else
        {
            SetupViewport();
        }
        ProjectionChanged();
        Invalidate();
        _ViewportChanged?.Invoke(this);
    }

    /// <summary>
    /// Writes a label and the three vector components to the console.
    /// </summary>
    private void DebugOutput(string s, Vector3 v)
    {
        Console.WriteLine($@"{s}  {v.X}  {v.Y}  {v.Z}");
    }

    /// <summary>
    /// Orthographic rotation that throws in perspective mode. AppUtils.Full3DRotate picks free
    /// rotation. Otherwise the rotation is constrained about world Y in tunnels mode, or about
    /// world Z in other modes.
    /// </summary>
    public void Rotate(double deltaX, double deltaY)
    {
        if (Perspective)
        {
            throw new Exception("Perhaps the code above is correct for perspective mode?");
        }


        if (AppUtils.Full3DRotate)
        {
            _Viewport.OrthoRotate(deltaX, deltaY);
        }
        else
        {
            _Viewport.OrthoRotateConstrained(deltaX, deltaY, _TunnelsMode ? Vector3.UnitY : Vector3.UnitZ);
        }

        ProjectionChanged();
        Invalidate();
        _ViewportChanged?.Invoke(this);
    }

    /// <summary>
    /// Perspective viewport rotate operation, to be performed when the 
    /// middle mouse button is dragged.  dragRect provides mouse distance travelled.
    /// </summary>
    public void RotateConstrained(double deltaX, double deltaY)
    {
        // At 500 pixels per radian, a 250-pixel drag turns the view by 0.5 radians. Vertical drag
        // drives the tilt (rotateX) and horizontal drag drives the turn about Z (rotateY).
        var sensitivity = 500;
        float rotateX = (float)(deltaY / sensitivity);
        float rotateY = (float)(deltaX / sensitivity);

        // Find the right axis for rotation about Z
        var vec = Vector3.Subtract(_Viewport.EyePoint, _Viewport.CentreView);
        var distance = vec.Length;
        Vector3 tiltAxis;
        // This test holds when vec lies within about 2.6 degrees of the Z axis (acos 0.999).
        // There, a cross product with Z would be close to zero, so the tilt axis is taken from the
        // current up vector instead.
        if (Math.Abs(Vector3.Dot(Vector3.UnitZ, vec)) > (0.999 * vec.Length))
        {
            // We are *exactly* along the Z direction.
            // Need to rotate about a vector perpendicular to our current up direction.
            tiltAxis = Vector3.Cross(_Viewport.EyeUpVector, vec);
            tiltAxis.Normalize();
            var zPositive = (vec.Z > 0);
            vec = Vector3.Transform(vec,
                               Quaternion.FromAxisAngle(tiltAxis, -rotateX));
            _Viewport.EyePoint = Vector3.Add(_Viewport.CentreView, vec);

            // Now rotate up direction about the Z.
            var mat = Matrix4.CreateRotationZ(-rotateY);
            tiltAxis = Vector3.Transform(tiltAxis, mat.ExtractRotation(true));
            // A negative Z on vec × tiltAxis means the derived up vector would point downward. The
            // eye is therefore placed on the Z axis on the side it started from, with the up
            // vector rebuilt from the rotated tilt axis.
            if (Vector3.Cross(vec, tiltAxis).Z < 0.0f)
            {
                // We would end up upside down, so reset again
                // First go along the Z
                if (zPositive)
                {
                    vec = Vector3.Multiply(Vector3.UnitZ, distance);
                    _Viewport.EyeUpVector = Vector3.Cross(vec, tiltAxis);
                }
                else
                {
                    vec = Vector3.Multiply(Vector3.UnitZ, -distance);
                    _Viewport.EyeUpVector = Vector3.Cross(vec, tiltAxis);
                }
                // Then continue the rotation about the Z
                _Viewport.EyePoint = Vector3.Add(_Viewport.CentreView, vec);

            }
            else
            {
                _Viewport.EyeUpVector = Vector3.Cross(vec, tiltAxis);
            }
        }
        else
        {
            tiltAxis = Vector3.Cross(Vector3.UnitZ, vec);
            tiltAxis.Normalize();

            // First rotate about the horizontal axis
            Matrix4 rot = Matrix4.Mult(Matrix4.CreateFromAxisAngle(tiltAxis, -rotateX),
                                 Matrix4.CreateFromAxisAngle(Vector3.UnitZ, -rotateY));
            vec = Vector3.Transform(vec, rot.ExtractRotation(true));
            // In this branch the upside-down case snaps the eye onto the Z axis and returns early,
            // leaving EyeUpVector unchanged. This method never calls ProjectionChanged or raises
            // the viewport event itself.
            if (Vector3.Cross(vec, tiltAxis).Z < 0.0f)
            {
                // We would end up upside down, so reset again
                // First go along the Z
                if (vec.Z > 0)
                {
                    vec = Vector3.Multiply(Vector3.UnitZ, distance);
                }
                else
                {
                    vec = Vector3.Multiply(Vector3.UnitZ, -distance);
                }
                // Then continue the rotation about the Z
                _Viewport.EyePoint = Vector3.Add(_Viewport.CentreView, vec);
                return;
            }

            _Viewport.EyePoint = Vector3.Add(_Viewport.CentreView, vec);
            _Viewport.EyeUpVector = Vector3.Cross(vec, tiltAxis);
        }
    }

    /// <summary>
    /// Rolls the camera about its eye line by tilting the up vector sideways. With sensi at 1,
    /// deltaX is used directly: adding 0.1 of the perpendicular axis and normalising turns the up
    /// vector by atan(0.1), about 0.0997 radians.
    /// </summary>
    public void RotateZ(double deltaX)
    {
        var sensi = 1;

        var orthVector = Vector3.Subtract(_Viewport.EyePoint, _Viewport.CentreView);
        var distance = orthVector.Length;

        // Axis of rotation is perpendicular to these
        var rotAxis = Vector3.Cross(orthVector, _Viewport.EyeUpVector);
        rotAxis.Normalize();

        rotAxis = Vector3.Multiply(rotAxis, (float)(deltaX / sensi));
        _Viewport.EyeUpVector = Vector3.Add(_Viewport.EyeUpVector, rotAxis);
        _Viewport.EyeUpVector.Normalize();

        ProjectionChanged();
        Invalidate();
        _ViewportChanged?.Invoke(this);
    }

    /// <summary>
    /// Updates the drawing extents.  Forces re-calc.
    /// </summary>
    public void UpdateExtents()
    {
        // _DataExtents is rebuilt from scratch, so any earlier changes to it, such as the Z
        // flattening in ResetView or the inflation in ZoomAll, are discarded.
        _DataExtents.Clear();

        foreach (var viewObject in _ViewObjects)
        {
            viewObject.GetExtents(_DataExtents);
        }
    }

    /// <summary>
    /// Zoom by the required amount (multiply current scale by amount).
    /// </summary>
    public void Zoom(double amount, Point mouseLocation)
    {
        PushTransformer();

        if (_Viewport.Perspective)
        {
            var mouse = new T3DVector();
            ScreenToWorld(mouseLocation.X, mouseLocation.Y, mouse);

            // The new centre is amount*centre + (1-amount)*mouse, which keeps the point under the
            // cursor fixed. For amount 0.8, centre x 0 and mouse x 100, the new x is 20.
            var mm_amount = 1 - amount;

            _Viewport.WorldCentre.AssignValues(
                ((float)(amount * _Viewport.WorldCentre.X + (mm_amount * mouse.X))),
                ((float)(amount * _Viewport.WorldCentre.Y + (mm_amount * mouse.Y))),
                ((float)(amount * _Viewport.WorldCentre.Z + (mm_amount * mouse.Z))));

            // In perspective mode the eye distance is recomputed from the current eye line length
            // rather than from EyeDistance.
            _Viewport.EyeDistance = (float)(_Viewport.EyeLine.Length * amount);
        }
        else
        {
            // The centre moves toward the mouse only when _Zoomable is Full. In any other mode the
            // orthographic scale changes about the current centre.
            if (_Zoomable == ZoomMode.Full)
            {
                var mouse = new T3DVector();
                ScreenToViewPlane(mouseLocation.X, mouseLocation.Y, mouse);

                var mm_amount = 1 - amount;

                _Viewport.WorldCentre.AssignValues(
                      ((float)(amount * _Viewport.WorldCentre.X + (mm_amount * mouse.X))),
                      ((float)(amount * _Viewport.WorldCentre.Y + (mm_amount * mouse.Y))),
                      ((float)(amount * _Viewport.WorldCentre.Z + (mm_amount * mouse.Z))));
                var updateWorldOrigin = _Viewport.WorldOrigin;
                _Viewport.WorldOrigin = updateWorldOrigin;
            }

            _Viewport.OrthoScale *= amount;

            SetupViewport();
        }
        ProjectionChanged();
        Invalidate();
        _ViewportChanged?.Invoke(this);
    }

    public void ZoomTo(T3DVector centre)
    {
        PushTransformer();

        _Viewport.WorldCentre = centre;
        var updateWorldOrigin = _Viewport.WorldOrigin;
        _Viewport.WorldOrigin = updateWorldOrigin;

        if (Perspective)
        {
            _Viewport.EyeDistance = 200;
        }
        else
        {
            SetupViewport();
        }
        ProjectionChanged();
        Invalidate();
        _ViewportChanged?.Invoke(this);
    }

    /// <summary>
    /// Zoom by the required amount (multiply current scale by amount).
    /// </summary>
    public void Zoom(double amount)
    {
        PushTransformer();

        if (_Viewport.Perspective)
        {
            _Viewport.EyeDistance *= amount;
        }
        else
        {
            _Viewport.OrthoScale *= amount;

            SetupViewport();
        }
        ProjectionChanged();
        Invalidate();
        _ViewportChanged?.Invoke(this);
    }

    /// <summary>
    /// Zoom in by 25%.
    /// </summary>
    public void ZoomIn()
    {
        PushTransformer();

        if (_Viewport.Perspective)
        {
            _Viewport.EyeDistance *= 0.8;
        }
        else
        {
            _Viewport.OrthoScale *= 0.8;

            SetupViewport();
        }
        ProjectionChanged();
        Invalidate();
        _ViewportChanged?.Invoke(this);
    }

    /// <summary>
    /// Zoom out by 20%.
    /// </summary>
    public void ZoomOut()
    {
        PushTransformer();

        if (_Viewport.Perspective)
        {
            _Viewport.EyeDistance *= 1.2;
        }
        else
        {
            _Viewport.OrthoScale *= 1.2;

            SetupViewport();
        }
        ProjectionChanged();
        Invalidate();
        _ViewportChanged?.Invoke(this);
    }

    /// <summary>
    /// Zooms so the data fills the viewport.
    /// </summary>
    public void ZoomAll()
    {
        UpdateExtents();
        PushTransformer();

        _Viewport.WorldCentre = new T3DVector(0.5 * (_DataExtents.MinX + _DataExtents.MaxX),
                                            0.5 * (_DataExtents.MinY + _DataExtents.MaxY),
                                            0.5 * (_DataExtents.MinZ + _DataExtents.MaxZ));
        var updateWorldOrigin = _Viewport.WorldOrigin;
        _Viewport.WorldOrigin = updateWorldOrigin;

        if (_Viewport.Perspective)
        {
            ZoomAllPerspective();
        }
        else
        {
            // A NaN eye point is replaced by a point one unit along +Z from the centre, so LookAt
            // below gets a valid direction.
            if (float.IsNaN(_Viewport.EyePoint.X))
            {
                _Viewport.EyePoint = Vector3.Add(new Vector3(0.0f, 0.0f, 1.0f), _Viewport.CentreView);
            }

            _Viewport.EyeDistance = 5000;

            _Viewport.NearClipOrtho = 1;
            _Viewport.FarClipOrtho = 9999;

            // The model-view matrix is rebuilt here because CheckExtent reads it. All eight
            // corners of the data box are transformed into eye space and merged into viewExtent,
            // which sizes the fit.
            _ModelViewMatrix = Matrix4.LookAt(_Viewport.EyePoint, _Viewport.CentreView, _Viewport.EyeUpVector);
            var viewExtent = new T3DRectPrism();
            CheckExtent(viewExtent, _DataExtents.MaxX, _DataExtents.MaxY, _DataExtents.MaxZ);
            CheckExtent(viewExtent, _DataExtents.MaxX, _DataExtents.MinY, _DataExtents.MaxZ);
            CheckExtent(viewExtent, _DataExtents.MinX, _DataExtents.MaxY, _DataExtents.MaxZ);
            CheckExtent(viewExtent, _DataExtents.MinX, _DataExtents.MinY, _DataExtents.MaxZ);
            CheckExtent(viewExtent, _DataExtents.MaxX, _DataExtents.MaxY, _DataExtents.MinZ);
            CheckExtent(viewExtent, _DataExtents.MaxX, _DataExtents.MinY, _DataExtents.MinZ);
            CheckExtent(viewExtent, _DataExtents.MinX, _DataExtents.MaxY, _DataExtents.MinZ);
            CheckExtent(viewExtent, _DataExtents.MinX, _DataExtents.MinY, _DataExtents.MinZ);
            ZoomAllOrtho(viewExtent);
            SetupViewport();
        }
        ProjectionChanged();
        Invalidate();
        _ViewportChanged?.Invoke(this);
    }

    /// <summary>
    /// Fits the orthographic view to the given dataExtents. The inflation below changes
    /// _DataExtents only, not dataExtents. In perspective mode the method returns right after
    /// recentring, without calling ProjectionChanged, Invalidate or the viewport event.
    /// </summary>
    public void ZoomAll(T3DRectPrism dataExtents)
    {
        UpdateExtents();
        if ((_DataExtents.XExtent < 1) || (_DataExtents.YExtent < 1))
        {
            _DataExtents.Inflate(0.5);
        }

        PushTransformer();

        _Viewport.WorldCentre = dataExtents.Centre();
        var updateWorldOrigin = _Viewport.WorldOrigin;
        _Viewport.WorldOrigin = updateWorldOrigin;

        if (_Viewport.Perspective)
        {
            return;
        }

        if (float.IsNaN(_Viewport.EyePoint.X))
        {
            _Viewport.EyePoint = Vector3.Add(new Vector3(0.0f, 0.0f, 1.0f), _Viewport.CentreView);
        }

        _Viewport.EyeDistance = 5000;

        _Viewport.NearClipOrtho = 1;
        _Viewport.FarClipOrtho = 9999;

        _ModelViewMatrix = Matrix4.LookAt(_Viewport.EyePoint, _Viewport.CentreView, _Viewport.EyeUpVector);
        var viewExtent = new T3DRectPrism();
        CheckExtent(viewExtent, dataExtents.MaxX, dataExtents.MaxY, dataExtents.MaxZ);
        CheckExtent(viewExtent, dataExtents.MaxX, dataExtents.MinY, dataExtents.MaxZ);
        CheckExtent(viewExtent, dataExtents.MinX, dataExtents.MaxY, dataExtents.MaxZ);
        CheckExtent(viewExtent, dataExtents.MinX, dataExtents.MinY, dataExtents.MaxZ);
        CheckExtent(viewExtent, dataExtents.MaxX, dataExtents.MaxY, dataExtents.MinZ);
        CheckExtent(viewExtent, dataExtents.MaxX, dataExtents.MinY, dataExtents.MinZ);
        CheckExtent(viewExtent, dataExtents.MinX, dataExtents.MaxY, dataExtents.MinZ);
        CheckExtent(viewExtent, dataExtents.MinX, dataExtents.MinY, dataExtents.MinZ);
        ZoomAllOrtho(viewExtent);
        SetupViewport();

        ProjectionChanged();
        Invalidate();
        _ViewportChanged?.Invoke(this);
    }

    /// <summary>
    /// Transforms one world point into eye space and widens viewExtent with it. WorldOrigin is
    /// subtracted before the transform and added back after, so the matrix works on origin-relative
    /// values.
    /// </summary>
    private void CheckExtent(T3DRectPrism viewExtent, double x, double y, double z)
    {
        var vect = new Vector4((float)(x - _Viewport.WorldOrigin.X), (float)(y - _Viewport.WorldOrigin.Y), (float)(z - _Viewport.WorldOrigin.Z), 1.0f);
        vect = Vector4.Transform(vect, _ModelViewMatrix);
        viewExtent.Include(new T3DVector(Convert.ToDouble(vect.X) + _Viewport.WorldOrigin.X, Convert.ToDouble(vect.Y) + _Viewport.WorldOrigin.Y, Convert.ToDouble(vect.Z) + _Viewport.WorldOrigin.Z));
    }

    /// <summary>
    /// Returns the screen diagonal in pixels divided by the world distance between the top-left and
    /// bottom-right corners. An 800x600 view (diagonal 1000) covering 200 units gives 5. A distance
    /// under 0.0001 also returns 5, which avoids dividing by zero.
    /// </summary>
    public double PixelsPerMetre()
    {
        var topLeft = ScreenToWorld(0, 0);
        var bottomRight = ScreenToWorld(Width, Height);
        var distance = T3DVector.Distance3D(topLeft, bottomRight);

        return Math.Abs(distance) < 0.0001
            ? 5
            : (Math.Sqrt((Width * Width) + (Height * Height)) / distance);
    }

    /// <summary>
    /// OrthoScale spans the shorter side of the control, and the longer side is scaled by the
    /// aspect ratio. For 800x600 with OrthoScale 330, the X range is 440 and the Y range is 330.
    /// </summary>
    public double ViewportXScale()
    {
        return Width > Height ? (_Viewport.OrthoScale * Width / Height) : (_Viewport.OrthoScale);
    }

    public double ViewportYScale()
    {
        return Width > Height ? (_Viewport.OrthoScale) : (_Viewport.OrthoScale * Height / Width);
    }

    /// <summary>
    /// Sets OrthoScale to fit extents with a 10% margin, never below _MinimumZoomSize. For 800x600
    /// and a 400x100 box, 400/800 = 0.5 beats 100/600, so the scale becomes 400*1.1*600/800 = 330.
    /// The visible X range is then 330*800/600 = 440, or 1.1 times 400.
    /// </summary>
    private void ZoomAllOrtho(T3DRectPrism extents)
    {
        if (Width > Height)
        {
            if ((extents.MaxX - extents.MinX) / Width > (extents.MaxY - extents.MinY) / Height)
            {
                _Viewport.OrthoScale = Math.Max(_MinimumZoomSize, (extents.MaxX - extents.MinX) * 1.1 * Height / Width);
            }
            else
            {
                _Viewport.OrthoScale = Math.Max(_MinimumZoomSize, (extents.MaxY - extents.MinY) * 1.1);
            }
        }
        else
        {
            if ((extents.MaxX - extents.MinX) / Width > (extents.MaxY - extents.MinY) / Height)
            {
                _Viewport.OrthoScale = Math.Max(_MinimumZoomSize, (extents.MaxX - extents.MinX) * 1.1);
            }
            else
            {
                _Viewport.OrthoScale = Math.Max(_MinimumZoomSize, (extents.MaxY - extents.MinY) * 1.1 * Width / Height);
            }
        }
    }

    /// <summary>
    /// Calculate a new eyepoint to fit a candidate for the eyeline
    /// </summary>
    /// <returns>Returns the new distance to the eye</returns>
    private double CalculateNewEyePoint(T3DVector candidate, Vector3 axisToProject)
    {
        // Returns EyeDistance minus the candidate's depth term plus the distance needed to fit its
        // sideways offset along axisToProject within half the view angle. ViewAngle is in radians
        // because Math.Tan is used.
        var candidateLocal = _Viewport.ConvertToLocal(candidate);
        var orthVector = Vector3.Subtract(candidateLocal, _Viewport.EyePoint);        // Distance between the candidate and eyepoint

        // The projected distance between the candidate and the eyepoint along the eyeline (= depth).
        var projectedDistance = Math.Abs(Vector3.Dot(orthVector, _Viewport.EyeLine)) / _Viewport.EyeDistance;  // N.B. We assume that Eyeline is normalised.

        // Calculate the point which the candidate will be projected to along the eyeline with perspective correction.
        var projectedPoint = Vector3.Add(_Viewport.EyePoint, Vector3.Multiply(Vector3.Normalize(_Viewport.EyeLine), -(float)projectedDistance));

        // calculating the negative distance of other axis orthogonal to the EyeLine rotating in projected point.
        var distanceOrthogonalAxis = Vector3.Subtract(candidateLocal, projectedPoint);

        // calculating the distance to stretch the point further to fit in the view.
        var distanceCameraStretch = Vector3.Dot(axisToProject, distanceOrthogonalAxis);

        // calculating how wide the view is at the depth of our candidate.
        var distanceViewDepth = distanceCameraStretch / Math.Tan(_Viewport.ViewAngle / 2);

        // The distance away we must go at the depth of the point to fit in the view.
        return _Viewport.EyeDistance - projectedDistance + distanceViewDepth;
    }

    private void ZoomAllPerspective()
    {
        // Calculate the direction of our camera.
        var cameraDirection = Vector3.Cross(_Viewport.EyeLine, _Viewport.EyeUpVector);
        cameraDirection.Normalize();

        var extentsArray = GetProjectedExtents();

        // The largest required distance over the four candidates wins, so every candidate fits.
        var newEyeDistance = CalculateNewEyePoint(extentsArray[0], cameraDirection);
        newEyeDistance = Math.Max(newEyeDistance, CalculateNewEyePoint(extentsArray[1], cameraDirection));
        newEyeDistance = Math.Max(newEyeDistance, CalculateNewEyePoint(extentsArray[2], cameraDirection));
        newEyeDistance = Math.Max(newEyeDistance, CalculateNewEyePoint(extentsArray[3], cameraDirection));

        _Viewport.EyeDistance = newEyeDistance;
    }

    /// <summary>
    /// Returns the four grips that lie furthest left, right, down and up on screen, in that order.
    /// Null grips are skipped. When there are no grips at all, all four entries are null.
    /// </summary>
    private T3DVector[] GetProjectedExtents()
    {
        var grips = new T3DVector[4];
        var projectedExtents = new T3DRectPrism();

        var pointsTested = 0;
        foreach (var viewObj in _ViewObjects)
        {
            foreach (var grip in viewObj.Entity.Grips())
            {
                if (grip == null)
                {
                    continue;
                }

                // Project the grips in the viewport?
                WorldToScreen(grip.X, grip.Y, grip.Z, out var projectedPt);

                // The first grip seeds all four slots, and later grips are compared against the
                // extents of the points before them.
                if (pointsTested == 0)
                {
                    // Set to the first point.
                    grips[0] = new T3DVector(grip);
                    grips[1] = new T3DVector(grip);
                    grips[2] = new T3DVector(grip);
                    grips[3] = new T3DVector(grip);
                }
                else
                {
                    // New extents?
                    if (projectedPt.X < projectedExtents.MinX)
                    {
                        grips[0].AssignData(grip);
                    }
                    if (projectedPt.X > projectedExtents.MaxX)
                    {
                        grips[1].AssignData(grip);
                    }
                    if (projectedPt.Y < projectedExtents.MinY)
                    {
                        grips[2].AssignData(grip);
                    }
                    if (projectedPt.Y > projectedExtents.MaxY)
                    {
                        grips[3].AssignData(grip);
                    }
                }
                // Include runs after the comparisons, so a grip is checked against the extents of
                // the earlier points only.
                projectedExtents.Include(projectedPt);
                pointsTested++;
            }
        }
        return grips;
    }

    public void ClearViewportStack()
    {
        _ViewportStack.Clear();
    }

    /// <summary>
    /// Saves a clone of the current camera state so that UndoZoom can return to it. Call it before
    /// changing _Viewport.
    /// </summary>
    public void PushTransformer()
    {
        _ViewportStack.Push((EVOpenGLControlState)_Viewport.Clone());
    }

    /// <summary>
    /// Restores the most recently pushed camera state and does nothing when the stack is empty. In
    /// orthographic mode the viewport is rebuilt, because OrthoScale may have changed.
    /// </summary>
    public void UndoZoom()
    {
        if (_ViewportStack.Count == 0)
        {
            return;
        }

        _Viewport.AssignData(_ViewportStack.Pop());

        if (!_Viewport.Perspective)
        {
            SetupViewport();
        }

        ProjectionChanged();
        Invalidate();
        _ViewportChanged?.Invoke(this);
    }

    /// <summary>
    /// Clears undo history and refreshes the extents. When the data spans more than 1 unit in both
    /// X and Y, the view is centred on it. Otherwise a new default state is built, and only that
    /// path uses the perspective argument. The resulting state is pushed, so UndoZoom can return to
    /// the reset view.
    /// </summary>
    public void ResetView(bool perspective)
    {
        _ViewportStack.Clear();
        UpdateExtents();

        if ((_DataExtents.MaxX - _DataExtents.MinX > 1) && (_DataExtents.MaxY - _DataExtents.MinY > 1))
        {
            _Viewport.CentreView = new Vector3((float)((_DataExtents.MinX + _DataExtents.MaxX) / 2),
                                             (float)((_DataExtents.MinY + _DataExtents.MaxY) / 2),
                                             (float)((_DataExtents.MinZ + _DataExtents.MaxZ) / 2));

            // Set EyePoint to preserve our exact bearing
            _DataExtents.MinPt.Z = 0.0;
            _DataExtents.MaxPt.Z = 0.0;
            _Viewport.EyeUpVector = Vector3.UnitY;
            _Viewport.EyeDistance = EVGeometricAlgor.Distance3D(_DataExtents.MinPt, _DataExtents.MaxPt);
            _Viewport.UpdateEyePosition(Math.PI / 2, 0);

            PushTransformer();
        }
        else
        {
            _Viewport = new EVOpenGLControlState(perspective);

            PushTransformer();
        }
        ProjectionChanged();
        _ViewportChanged?.Invoke(this);
    }

    /// <summary>
    /// Resets the view to look over the Y axis, and so that we are looking at the entire data.
    /// Note this may only be called when the camera is in isocentric mode.
    /// </summary>
    public void ResetViewYAxis()
    {
        if (_Owner == null)
        {
            return;
        }

        _ViewportStack.Clear();
        UpdateExtents();

        // Set EyePoint to preserve our exact bearing
        _Viewport.CentreView = new Vector3((float)((_DataExtents.MinX + _DataExtents.MaxX) / 2),
                                         (float)((_DataExtents.MinY + _DataExtents.MaxY) / 2),
                                         (float)((_DataExtents.MinZ + _DataExtents.MaxZ) / 2));
        _Viewport.EyeUpVector = Vector3.UnitZ;
        _Viewport.EyeDistance = Math.Max(5000, EVGeometricAlgor.Distance3D(_DataExtents.MinPt, _DataExtents.MaxPt) * 3);
        _Viewport.UpdateEyePosition(0, Math.PI / 2);
        ProjectionChanged();
    }

    /// <summary>
    /// Same as the overload without arguments, but passes bearing as the second angle to
    /// UpdateEyePosition instead of π/2.
    /// </summary>
    public void ResetViewYAxis(double bearing)
    {
        if (_Owner == null)
        {
            return;
        }

        _ViewportStack.Clear();
        UpdateExtents();

        // Set EyePoint to preserve our exact bearing
        _Viewport.CentreView = new Vector3((float)((_DataExtents.MinX + _DataExtents.MaxX) / 2),
                                         (float)((_DataExtents.MinY + _DataExtents.MaxY) / 2),
                                         (float)((_DataExtents.MinZ + _DataExtents.MaxZ) / 2));
        _Viewport.EyeUpVector = Vector3.UnitZ;
        _Viewport.EyeDistance = Math.Max(5000, EVGeometricAlgor.Distance3D(_DataExtents.MinPt, _DataExtents.MaxPt) * 3);
        _Viewport.UpdateEyePosition(0, bearing);
        ProjectionChanged();
    }

    /// <summary>
    /// Returns the names of all objects hit within rect, in hit order, using a 4096-int selection
    /// buffer. Hit records are read as 4 ints with the name at offset 3, so one name per hit is
    /// assumed.
    /// </summary>
    public int[] SelectAllIn(Rectangle rect)
    {
        var entityCount = 4096;
        var selectionBuff = new int[entityCount];

        GL.SelectBuffer(entityCount, selectionBuff);
        GL.RenderMode(RenderingMode.Select);
        GL.InitNames();
        GL.PushName(0);

        GL.MatrixMode(MatrixMode.Projection);
        GL.PushMatrix();
        GL.LoadIdentity();
        // Because of this function's design, need translate selection pos
        OpenGLHelperClass.gluPickMatrix(rect.Left + rect.Width / 2, Height - rect.Top - rect.Height / 2, rect.Width, rect.Height, _ViewportMatrix);

        GL.MultMatrix(ref _ProjectionMatrix);

        GL.MatrixMode(MatrixMode.Modelview);

        RenderData(new Set<ViewObjectMode>(ViewObjectMode.Selection), false, true);

        GL.Flush();
        GL.MatrixMode(MatrixMode.Projection);
        GL.PopMatrix();
        GL.Flush();

        // restore mode
        var hitCount = GL.RenderMode(RenderingMode.Render);

        // RenderMode returns -1 when the selection buffer overflows, and that case yields an empty
        // array.
        if (hitCount == -1)
        {
            hitCount = 0;
        }

        var buf = new int[hitCount];
        for (var i = 0; i < hitCount; i++)
        {
            buf[i] = selectionBuff[i * 4 + 3];
        }
        return buf;
    }

    /// <summary>
    /// Projects a world point, taken relative to _CoordinateOrigin, to window coordinates and
    /// prints s there.
    /// </summary>
    public void DrawString(string s, double x, double y, double z, Color color)
    {
        OpenGLHelperClass.gluProject(new Vector3((float)(x - _CoordinateOrigin.X), (float)(y - _CoordinateOrigin.Y), (float)(z - _CoordinateOrigin.Z)), _ModelViewMatrix, _ProjectionMatrix, _ViewportMatrix, out var pt);

        // gluProject gives a bottom-up Y, while the text printer places text from the top, so Y is
        // flipped.
        pt.Y = Height - pt.Y;

        _TextPrinter.Begin();
        GL.Translate(pt);
        _TextPrinter.Print(s, _TextPrintFont, color, RectangleF.Empty, _TextPrinterOptions);
        _TextPrinter.End();
    }
}

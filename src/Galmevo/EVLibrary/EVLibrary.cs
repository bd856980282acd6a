/*
 * Supplies immediate-mode OpenGL helpers for projecting and unprojecting points, building a pick
 * matrix and drawing spheres, cones and stippled crosses, plus part of an OpenGL view control and
 * a store of polygon stipple patterns. The control rebuilds its view objects when Update finds the
 * owner needs it, and repaints only when RefreshView finds a pending redraw. For printing,
 * SetPrintScale or SetPrintRegion set the scales that WorldToRect and ScreenToRect use, and the
 * DevExpress printing link places the control's screen image as an image brick. Static stencil
 * helpers are meant to be called in a fixed order to clip drawing to a mask, and the explicit
 * IEditView members pass input events through to the control. CreateCross reads stipple patterns
 * that OpenGLPolygonStipple.Initialize has to load first.
 */
using System;
using System.Collections.Generic;
using System.Text;
using OpenTK.Graphics.OpenGL;
using OpenTK;
using QuateLio;
using System.Drawing;
using DevExpress.XtraPrinting;
using System.ComponentModel;
using System.Windows.Forms;

namespace Galmevo.EVLibrary
{
	#region Classes

    /// <summary>
    /// Additional methods for OpenGL.
	/// </summary>
    public static class OpenGLHelperClass
    {
        /// <summary>
        /// Projects object point v1 to window coordinates: it transforms by modelview then
        /// projection, does the perspective divide, then maps into the viewport. viewport is {x, y,
        /// width, height}. Returns 1 on success, or 0 with a zero vector when the clip W is zero.
        /// </summary>
        public static int gluProject(Vector3 v1, Matrix4 m4modelview, Matrix4 m4projection, int[] viewport, out Vector3 windowCoordinate)
        {
           Vector4 v = new Vector4(v1, 1.0f);
		   
		    // OpenTK's Vector4.Transform treats v as a row vector, so modelview has to be applied
		    // before projection; swapping the two lines would compose the matrices in the wrong
		    // order.
		    v = Vector4.Transform(v, m4modelview);
            v = Vector4.Transform(v, m4projection);
		
            // A W of zero cannot be divided by, so the method reports failure instead of producing
            // infinities.
            if (v.W == 0.0)
		    {
			    windowCoordinate = new Vector3();
                return 0;
			}
		    v *= (1.0f/v.W);

            // Maps normalized device coordinates from [-1,1] into the viewport and depth into
            // [0,1]. Example: viewport {0,0,800,600} and NDC (0.5, -1, 0) give window (600, 0,
            // 0.5).
            windowCoordinate = new Vector3((float)((v.X * 0.5 + 0.5) * viewport[2] + viewport[0]), (float)((v.Y * 0.5 + 0.5) * viewport[3] + viewport[1]), (float)((1.0 + v.Z) * 0.5));

            return 1;
        }

        public static Version OpenGlVersion {get;set;}  = new Version(1, 0);

        /// <summary>
        /// Multiplies the current OpenGL matrix by one that scales and shifts the width x height
        /// region centered on window point (x, y) so it fills the viewport. width and height must
        /// be non-zero, since they divide every scale and offset term.
        /// </summary>
        public static void gluPickMatrix(float x,float y,float width,float height,int[] viewport)
        {
            float[] mat = new float[16];

      	// mat is filled column-major (index row + column*4), which is the layout GL.MultMatrix
      	// expects, so column 3 holds the translation. Example: viewport {0,0,800,600}, x=400,
      	// width=10 gives X scale 80 and X offset (800+2*(0-400))/10 = 0, so a pick at the center
      	// needs no shift.
      	mat[0+0*4]=viewport[2]/width;	
		mat[0+1*4]=0.0f;
		mat[0+2*4]=0.0f;
		mat[0+3*4]=(viewport[2]+2.0f*(viewport[0]-x))/width;

		mat[1+0*4]=0.0f;
		mat[1+1*4]=viewport[3]/height;
		mat[1+2*4]=0.0f;
		mat[1+3*4]=(viewport[3]+2.0f*(viewport[1]-y))/height;

		mat[2+0*4]=0.0f;
		mat[2+1*4]=0.0f;
		mat[2+2*4]=1.0f;
		mat[2+3*4]=0.0f;

		mat[3+0*4]=0.0f;
		mat[3+1*4]=0.0f;
		mat[3+2*4]=0.0f;
		mat[3+3*4]=1.0f;

          GL.MultMatrix(mat);
        }

        // Window Coords defined from 0,0 at bottom left of viewport across to viewport.width, viewport.height
        // Determine View Coords from Window Coords
        public static int gluUnProject(
            float winx, float winy, float winz,
            Matrix4 m4modelview, Matrix4 m4projection, 
            int[] viewport, 
            out Vector3 objectCoordinate)
        {
            // Fails with 0 and a zero vector when the modelview's bottom-right element is zero,
            // before any matrix work is done.
            if (m4modelview.M44 == 0.0)
            {
                objectCoordinate = new Vector3();
                return 0; ;
            }
            // Matrix4 is an OpenTK struct passed by value, so transposing here leaves the caller's
            // matrices untouched. The transposes put both matrices into column form, so
            // projection*modelview is the combined transform.
            m4projection.Transpose();
            m4modelview.Transpose();

            Matrix4 finalMatrix = Matrix4.Mult(m4projection, m4modelview);
            try
            {
                // A singular combined matrix makes Invert throw; the catch turns that into a 0
                // result instead of an exception.
                finalMatrix.Invert();
            }
            catch (Exception)
            {
                objectCoordinate = new Vector3();
                return 0;
            }

            // Reverses gluProject's viewport mapping into normalized device coordinates. Example:
            // viewport {0,0,800,600} and window (600, 0, 0.5) give (0.5, -1, 0), with W set to 1
            // for the homogeneous transform.
            Vector4 input = new Vector4(
                (float)((winx - viewport[0]) / viewport[2] * 2.0 - 1.0),
                (float)((winy - viewport[1]) / viewport[3] * 2.0 - 1.0),
                (float)(2.0 * winz - 1.0), 1.0f);

            // Transposing back restores row-vector form, so Vector4.Transform applies the inverse
            // of modelview followed by projection.
            finalMatrix.Transpose();
            Vector4 output = Vector4.Transform(input, finalMatrix);

            if (output.W == 0.0)
            {
                objectCoordinate = new Vector3();
                return 0;
            }

            // Perspective divide, with the W check above guarding it; new Vector3(output) then
            // keeps X, Y and Z and drops W.
            output *= (1.0f / output.W);

            objectCoordinate = new Vector3(output);

            return 1;
        }

		/// <summary>
		/// Draws a sphere around center in immediate mode as latitude bands, each one a triangle
		/// strip with normals and texture coordinates. precision sets the number of longitude
		/// segments, and half of it sets the number of bands. It opens its own GL.Begin/End pairs,
		/// so it must be called outside one.
		/// </summary>
		public static void DrawSphere(Vector3 center, float radius, int precision)
		{			
			//inits local variables & parameters sent
			Vector3 vNormal, vVertex;
			int i, j;
			double UnitX = 0, UnitY = 0, UnitZ = 0, PI = Math.PI, Angle = 0;	

            // Rounds precision up to an even number before the minimum-8 clamp below, so 5 becomes
            // 6 and then 8, and 9 becomes 10. An even count makes precision/2 bands span exactly
            // from -90 to +90 degrees.
            if (precision % 2 > 0)
            {
                precision += 1;
            }
			
			//We'll generate a negative radius as the invert
			if (radius < 0)
				radius = radius * -1;

			//None radius to draw radius
			if (radius == 0.0f)
				radius = 1.0f;

			//Precision below 8 is none sense
			if (precision < 8)
				precision = 8;

			// One angular step is 2*pi/precision for both latitude and longitude. Example:
			// precision 8 gives a 45-degree step, 4 bands starting at -90, -45, 0 and 45 degrees,
			// and 9 vertex pairs per strip.
			double PIoverTwo = PI / 2.0;			
			double Unit = 1.0 / (System.Convert.ToDouble(precision));
			double PIover32 = 2.0 * PI * Unit;

            // Each band runs from latitude Angle at the bottom to Angle2 at the top.
            for (i = 0; i < precision/2; i++)
            {
                Angle = System.Convert.ToDouble(i) * PIover32 - PIoverTwo;
                double Angle2 = System.Convert.ToDouble(i + 1) * PIover32 - PIoverTwo;

                GL.Begin(PrimitiveType.TriangleStrip);
                // j runs up to precision inclusive, so the last column repeats the first position
                // at 360 degrees with texture U of 1. This closes the seam without wrapping the
                // texture coordinates.
                for (j = 0; j <= precision; j++)
                {
                    double sequence = System.Convert.ToDouble(j);
                    double Sequence_g = sequence * PIover32;

                    // The unit vector for a latitude/longitude pair is the normal. Scaled by
                    // radius and offset by center, the same vector gives the vertex.
                    UnitX = Math.Cos(Angle2) * Math.Cos(Sequence_g);
                    UnitY = Math.Sin(Angle2);
                    UnitZ = Math.Cos(Angle2) * Math.Sin(Sequence_g);

                    vNormal.X = Convert.ToSingle(UnitX);
                    vNormal.Y = Convert.ToSingle(UnitY);
                    vNormal.Z = Convert.ToSingle(UnitZ);

                    vVertex.X = center.X + (radius * vNormal.X);
                    vVertex.Y = center.Y + (radius * vNormal.Y);
                    vVertex.Z = center.Z + (radius * vNormal.Z);

                    GL.Normal3(vNormal);
                    // V goes from 0 at the south pole to 2*(precision/2)/precision = 1 at the
                    // north pole, and U = j/precision goes from 0 to 1 around the sphere.
                    GL.TexCoord2(sequence * Unit, 2.0 * (i + 1) * Unit);
                    GL.Vertex3(vVertex);

                    // Pairing the top vertex with the bottom vertex at each j makes each
                    // consecutive pair form the band's triangles.
                    UnitX = Math.Cos(Angle) * Math.Cos(Sequence_g);
                    UnitY = Math.Sin(Angle);
                    UnitZ = Math.Cos(Angle) * Math.Sin(Sequence_g);

                    vNormal.X = Convert.ToSingle(UnitX);
                    vNormal.Y = Convert.ToSingle(UnitY);
                    vNormal.Z = Convert.ToSingle(UnitZ);

                    vVertex.X = center.X + (radius * vNormal.X);
                    vVertex.Y = center.Y + (radius * vNormal.Y);
                    vVertex.Z = center.Z + (radius * vNormal.Z);

                    GL.Normal3(vNormal);
                    GL.TexCoord2(sequence * Unit, 2.0 * i * Unit);
                    GL.Vertex3(vVertex);
                }
                GL.End();
            }
		}

        /// <summary>
        /// Draws a cone or cylinder surface as a quad strip between p1 (radius r1) and p2 (radius
        /// r2), sweeping the angle from theta1 to theta2 in m steps. m must be positive, because it
        /// divides the sweep and the texture U coordinate.
        /// </summary>
        /// <summary>A whole cone (all the way round).</summary>
        public static void CreateCone(T3DVector p1, T3DVector p2, double r1, double r2, int m)
        {
            // Full sweep from 0 to 2*pi, so the last ring position coincides with the first.
            CreateCone(p1, p2, r1, r2, m, 0, 2 * System.Math.PI);
        }

        public static void CreateCone(T3DVector p1, T3DVector p2, double r1, double r2, int m, double theta1, double theta2)
        {
            double mf = Convert.ToDouble(m);

            // Axis vector pointing from p2 to p1. The next steps build two unit vectors that are
            // perpendicular to it and span the plane of the circle.
            T3DVector DirectionP = new T3DVector(Convert.ToDouble(p1.X - p2.X), Convert.ToDouble(p1.Y - p2.Y), Convert.ToDouble(p1.Z - p2.Z));
            T3DVector PerpPoint = new T3DVector(DirectionP);
            // Nudges the copy so it is no longer parallel to the axis. Adding Y could only leave
            // it parallel when X and Z are both zero, so that case adds X instead.
            if (DirectionP.X == 0.0 && DirectionP.Z == 0.0)
            {
                DirectionP.X += 1.0;
            }
            else
            {
                DirectionP.Y += 1.0;
            }
            // The first cross product is perpendicular to the axis, and crossing the axis with it
            // gives a second vector perpendicular to both. When p1 equals p2 the axis is zero,
            // both results are zero, Normalise leaves them zero, and every vertex lands on p1 or
            // p2.
            T3DVector DirNorm = CROSSPROD(PerpPoint, DirectionP);
            PerpPoint = CROSSPROD(PerpPoint, DirNorm);
            Normalise(PerpPoint);
            Normalise(DirNorm);
            T3DVector EndSide = new T3DVector();

            GL.Begin(PrimitiveType.QuadStrip);
            // m+1 positions so that both ends of the sweep are emitted. Example: m=4 over 0..2*pi
            // gives angles 0, pi/2, pi, 3pi/2 and 2pi.
            for (int i1 = 0; i1 <= m; i1++)
            {
                double i = Convert.ToDouble(i1);
                double delta = theta1 + (i * (theta2 - theta1) / mf);
                DirectionP.X = Math.Cos(delta) * PerpPoint.X + Math.Sin(delta) * DirNorm.X;
                DirectionP.Y = Math.Cos(delta) * PerpPoint.Y + Math.Sin(delta) * DirNorm.Y;
                DirectionP.Z = Math.Cos(delta) * PerpPoint.Z + Math.Sin(delta) * DirNorm.Z;
                Normalise(DirectionP);

                // Each step emits the p2 rim point with texture V 1, then the p1 rim point with V
                // 0. Both use the radial direction as the normal, which does not account for the
                // slope when r1 and r2 differ.
                EndSide.X = p2.X + r2 * DirectionP.X;
                EndSide.Y = p2.Y + r2 * DirectionP.Y;
                EndSide.Z = p2.Z + r2 * DirectionP.Z;
                GL.Normal3(DirectionP.X, DirectionP.Y, DirectionP.Z);
                GL.TexCoord2(i / mf, 1.0);
                GL.Vertex3(EndSide.X, EndSide.Y, EndSide.Z);

                EndSide.X = p1.X + r1 * DirectionP.X;
                EndSide.Y = p1.Y + r1 * DirectionP.Y;
                EndSide.Z = p1.Z + r1 * DirectionP.Z;
                GL.Normal3(DirectionP.X, DirectionP.Y, DirectionP.Z);
                GL.TexCoord2(i / mf, 0.0);
                GL.Vertex3(EndSide.X, EndSide.Y, EndSide.Z);

            }
            GL.End();
        }

        /// <summary>
        /// Right-handed cross product a x b. The result is perpendicular to both inputs and is zero
        /// when they are parallel.
        /// </summary>
        public static T3DVector CROSSPROD(T3DVector a, T3DVector b)
        {
            return new T3DVector(a.Y * b.Z - a.Z * b.Y, a.Z * b.X - a.X * b.Z, a.X * b.Y - a.Y * b.X); // Cross product between two vectors
        }

        /// <summary>
        /// Divides c's components by its length. A zero-length vector is left as it is, which
        /// avoids dividing by zero.
        /// </summary>
        public static void Normalise(T3DVector c)
        {
            double axisLength = c.X * c.X + c.Y * c.Y + c.Z * c.Z; // finds the axis length
            if (axisLength != 0.0)
            {
                axisLength = Math.Sqrt(axisLength);
                c.X /= axisLength;
                c.Y /= axisLength;
                c.Z /= axisLength;
            }
        }

        /// <summary>
        /// Draws three textured quads that cross on the axis from p2 to p1, each with half-width
        /// r1: one spanned by the axis and PerpPoint, one spanned by the axis and DirNorm, and one
        /// square across the midpoint, all with polygon stippling enabled.
        /// </summary>
        public static void CreateCross(T3DVector p1, T3DVector p2, double r1)
        {
            // Same perpendicular-basis construction as CreateCone, except that the two side
            // vectors are brought to length r1.
            T3DVector DirectionP = new T3DVector(Convert.ToDouble(p1.X - p2.X), Convert.ToDouble(p1.Y - p2.Y), Convert.ToDouble(p1.Z - p2.Z));
            T3DVector PerpPoint = new T3DVector(DirectionP);
            if (DirectionP.X == 0.0 && DirectionP.Z == 0.0)
            {
                DirectionP.X += 1.0;
            }
            else
            {
                DirectionP.Y += 1.0;
            }
            T3DVector DirNorm = CROSSPROD(PerpPoint, DirectionP);
            PerpPoint = CROSSPROD(PerpPoint, DirNorm);
            PerpPoint.Normalize();
            PerpPoint.Scale(r1);
            DirNorm.Normalize();
            DirNorm.Scale(r1);
            T3DVector PointerP = new T3DVector();

            // Each read of Stipple50 advances to the next pattern in OpenGLPolygonStipple, so
            // successive crosses alternate between patterns. That list must already be filled by
            // Initialize. Stippling is switched off again after GL.End.
            GL.Enable(EnableCap.PolygonStipple);
            GL.PolygonStipple(OpenGLPolygonStipple.Stipple50);
            GL.Begin(PrimitiveType.Quads);
            // First quad: corners p2 - PerpPoint, p2 + PerpPoint, p1 + PerpPoint and p1 -
            // PerpPoint, with texture V running from 1 at p2 to 0 at p1.
            PointerP.AssignData(p2);
            PointerP.SubVector(PerpPoint);
            GL.TexCoord2(0.0f, 1.0f);
            GL.Vertex3(PointerP.X, PointerP.Y, PointerP.Z);
            PointerP.AssignData(p2);
            PointerP.AddVector(PerpPoint);
            GL.TexCoord2(1.0f, 1.0f);
            GL.Vertex3(PointerP.X, PointerP.Y, PointerP.Z);
            PointerP.AssignData(p1);
            PointerP.AddVector(PerpPoint);
            GL.TexCoord2(1.0f, 0.0f);
            GL.Vertex3(PointerP.X, PointerP.Y, PointerP.Z);
            PointerP.AssignData(p1);
            PointerP.SubVector(PerpPoint);
            GL.TexCoord2(0.0f, 0.0f);
            GL.Vertex3(PointerP.X, PointerP.Y, PointerP.Z);
            // Second quad: the same corners, but offset along DirNorm instead of PerpPoint.
            PointerP.AssignData(p2);
            PointerP.SubVector(DirNorm);
            GL.TexCoord2(0.0f, 1.0f);
            GL.Vertex3(PointerP.X, PointerP.Y, PointerP.Z);
            PointerP.AssignData(p2);
            PointerP.AddVector(DirNorm);
            GL.TexCoord2(1.0f, 1.0f);
            GL.Vertex3(PointerP.X, PointerP.Y, PointerP.Z);
            PointerP.AssignData(p1);
            PointerP.AddVector(DirNorm);
            GL.TexCoord2(1.0f, 0.0f);
            GL.Vertex3(PointerP.X, PointerP.Y, PointerP.Z);
            PointerP.AssignData(p1);
            PointerP.SubVector(DirNorm);
            GL.TexCoord2(0.0f, 0.0f);
            GL.Vertex3(PointerP.X, PointerP.Y, PointerP.Z);
            // Third quad lies at the midpoint in the plane of DirNorm and PerpPoint, both
            // perpendicular to the axis. Starting at mid + DirNorm - PerpPoint, it adds
            // 2*PerpPoint, subtracts 2*DirNorm, then subtracts 2*PerpPoint, tracing a square
            // around the axis.
            PointerP = T3DVector.FindIntermediate(p1, p2, 0.5);
            PointerP.AddVector(DirNorm);
            PointerP.SubVector(PerpPoint);
            GL.TexCoord2(0.0f, 1.0f);
            GL.Vertex3(PointerP.X, PointerP.Y, PointerP.Z);
            PointerP.AddVector(PerpPoint);
            PointerP.AddVector(PerpPoint);
            GL.TexCoord2(1.0f, 1.0f);
            GL.Vertex3(PointerP.X, PointerP.Y, PointerP.Z);
            PointerP.SubVector(DirNorm);
            PointerP.SubVector(DirNorm);
            GL.TexCoord2(1.0f, 0.0f);
            GL.Vertex3(PointerP.X, PointerP.Y, PointerP.Z);
            PointerP.SubVector(PerpPoint);
            PointerP.SubVector(PerpPoint);
            GL.TexCoord2(0.0f, 0.0f);
            GL.Vertex3(PointerP.X, PointerP.Y, PointerP.Z);
            GL.End();
            GL.Disable(EnableCap.PolygonStipple);
        }
    }

    public partial class EVOpenGLControl : OpenTK.GLControl, IEditView, IDataView, IScalePrintViewport, IPrintable
    {
        /// <summary>
        /// Each value is a single bit, so values can be combined with bitwise OR.
        /// </summary>
        public enum AccelerateDrawFlags
        {
            Color       = 0x0001,
            LineWidth   = 0x0002,
            Is2DGraphics= 0x0004,
            DrawMode    = 0x0008,
            LoadIdentity= 0x0010,
            PointSize = 0x0020,
        }

        #region Public Attributes

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IEntityOwner DataOwner
        {
            get
            {
                return _Owner;
            }

            set
            {
                _Owner = value;
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ToolManager ToolManager
        {
            get
            {
                return _ToolManager;
            }

            set
            {
                _ToolManager = value;
            }
        }

        /// <summary>
        /// Asks the owner whether the mask needs the view objects rebuilt; if so, reloads them and
        /// marks a redraw, while a selection-only change just marks a redraw. _Update is
        /// overwritten on every call, but _ReDraw is only ever set here, so several calls before
        /// RefreshView add up to one redraw. DataOwner must be set, since NeedsUpdate is called on
        /// it directly.
        /// </summary>
        public void Update(IInvalidationSet mask) 
        {
            IEntityOwner owner = _Owner;
            _Update = owner.NeedsUpdate(mask);
            if (_Update)
            {
                GetViewObjects();
                _ReDraw = true;
            }
            else if (mask.IsInvalid(SPInvalidationSet.INVLD_SELECTION))
            {
                _ReDraw = true;
            }
        }
        
        /// <summary>
        /// Forces a full invalidation pass and repaints at once, without waiting for RefreshView.
        /// _ReDraw stays set until the next RefreshView clears it.
        /// </summary>
        public void InvalidateView() 
        {
            Update(SPInvalidationSet.INVLD_ALL);
            Invalidate();
        }
        
        /// <summary>
        /// Paired with Update: turns a pending redraw into one Invalidate and clears both flags, so
        /// repeated calls with no new Update do nothing.
        /// </summary>
        public void RefreshView()
        {
            if (_ReDraw)
            {
				Invalidate();
            }
            _ReDraw = false;
            _Update = false;
        }

        public void RefreshViewImmediate(Region region = null)
        {
			// A null region means the whole view, as Control.Invalidate(Region) takes it on .NET;
			// Mono's Invalidate(Region) does not accept null.
			if (region == null) Invalidate(); else Invalidate(region);
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// The order matters. The viewport takes the new angles, the projection is rebuilt from it,
        /// and only then do the repaint and the _ViewportChanged notification run, so listeners see
        /// the new view. The null-conditional call skips the notification when nothing is
        /// subscribed.
        /// </summary>
        public void SetEyeAngles(double angle, double bearing)
        {
            _Viewport.UpdateEyePosition(angle, bearing);
            ProjectionChanged();
            Invalidate();
            _ViewportChanged?.Invoke(this);
        }

        public void GetEyeAngles(ref double angle, ref double bearing)
        {
            _Viewport.GetEyeAngles(out angle, out bearing);
        }
        #endregion PublicMethods
        #region Private Attributes
        #endregion Private Attributes

        #region Printing Routines

        /// <summary>
        /// Divisor that SetPrintScale uses when it fits to paper (printScale 0).
        /// </summary>
        static readonly double DEFAULT_PRINT_SCALE = 3.125;

        /// <summary>
        /// Maps a world point into the printed rectangle. It projects the point with WorldToScreen,
        /// takes its offset from the center of the print region (the whole control when
        /// _PrinterScreenRect is empty), scales by _PrintScale and centers the result in rect.
        /// Example: Width 800, x 500, _PrintScale 2 and rect 0 to 1000 wide give X (500 - 400) * 2
        /// + 500 = 700. The centers use integer division, so an odd size drops half a pixel.
        /// </summary>
        public Point WorldToRect(T3DVector coords, Rectangle rect)
        {
            float x, y;
            WorldToScreen(coords, out x, out y);
            if (_PrinterScreenRect.IsEmpty)
            {
                return new Point(Convert.ToInt32((x - Width / 2) * _PrintScale + (rect.Left + rect.Right) / 2),
                    Convert.ToInt32((y - Height / 2) * _PrintScale + (rect.Top + rect.Bottom) / 2));
            }
            return new Point(Convert.ToInt32((x - (_PrinterScreenRect.Left + _PrinterScreenRect.Right) / 2) * _PrintScale + (rect.Left + rect.Right) / 2),
                Convert.ToInt32((y - (_PrinterScreenRect.Top + _PrinterScreenRect.Bottom) / 2) * _PrintScale + (rect.Top + rect.Bottom) / 2));
        }

        /// <summary>
        /// Same mapping as WorldToRect, for a point that is already in screen coordinates.
        /// </summary>
        public Point ScreenToRect(PointF ps, Rectangle rect)
        {
            if (_PrinterScreenRect.IsEmpty)
            {
                return new Point(Convert.ToInt32((ps.X - Width / 2) * _PrintScale + (rect.Left + rect.Right) / 2), 
					Convert.ToInt32((ps.Y - Height / 2) * _PrintScale + (rect.Top + rect.Bottom) / 2));
            }
            return new Point(Convert.ToInt32((ps.X - (_PrinterScreenRect.Left + _PrinterScreenRect.Right) / 2) * _PrintScale + (rect.Left + rect.Right) / 2), 
				Convert.ToInt32((ps.Y - (_PrinterScreenRect.Top + _PrinterScreenRect.Bottom) / 2) * _PrintScale + (rect.Top + rect.Bottom) / 2));
        }

        /// <summary>
        /// Stores the brick graphics that DrawBrick uses. Only the "Detail" area gets content: the
        /// control's screen image, sized to the page.
        /// </summary>
        public void CreateArea(string areaName, BrickGraphics graph)
        {
            _BrickGraph = graph;
            if (areaName.Equals("Detail"))
            {
				DrawBrick(new RectangleF(new PointF(), graph.ClientPageSize));
            }
        }

        /// <summary>
        /// The IPrintable members from here on either do nothing or report that intersected bricks,
        /// property editors and help are not supported.
        /// </summary>
        public void AcceptChanges()
        {
        }

        [Browsable(false)]
        public bool CreatesIntersectedBricks 
        {
            get 
            {
                return false;
            }
        }

        public void Finalize(PrintingSystemBase ps, LinkBase link)
        {
        }

        public bool HasPropertyEditor()
        {
            return false;
        }

        public void Initialize(PrintingSystemBase ps, LinkBase link)
        {
            _PrintableComponentLink = link;
        }

        [Browsable(false)]
        public UserControl PropertyEditorControl 
        {
            get 
            {
                // Returns a new, empty control on every read.
                return new UserControl();
            }
        }

        public void RejectChanges()
        {
        }

        public void ShowHelp()
        {
        }

        public bool SupportsHelp()
        {
            return false;
        }

        /// <summary>
        /// Wraps the control's screen bitmap in an image brick and fits it into rect at the
        /// top-left corner, keeping the control's aspect ratio. Example: a control of 800x400 in a
        /// 400x400 rect gives 800/400 = 2, which exceeds 400/400 = 1, so the brick is 400 wide and
        /// 400*400/800 = 200 high.
        /// </summary>
        private IBrick DrawBrick(RectangleF rect)
        {
            ImageBrick brick = new ImageBrick
            {
                Image  = GetScreenBitmap()
            };
            if ((Width / rect.Width) > (Height / rect.Height))
            {
                return _BrickGraph.DrawBrick(brick, new RectangleF(0, 0, rect.Width, (Height * rect.Width / Width)));
            }
            return _BrickGraph.DrawBrick(brick, new RectangleF(0, 0, (Width * rect.Height / Height), rect.Height));
        }

        /// <summary>
        /// Throws NotFiniteNumberException for NaN or infinity. With truncateIfNecessary the value
        /// is clamped to the int range; without it, Convert.ToInt32 throws OverflowException for
        /// out-of-range values. In range, Convert.ToInt32 rounds halves to the even neighbour, so
        /// 2.5 gives 2 and 3.5 gives 4.
        /// </summary>
        private int ConvertToInt32(double value, bool truncateIfNecessary = true)
        {
            if (double.IsNaN(value) || double.IsInfinity(value))
            {
                throw new NotFiniteNumberException(value);
            }
            if (truncateIfNecessary)
            {
                if (value <= int.MinValue)
                {
                    return int.MinValue;
                }
                if (value >= int.MaxValue)
                {
                    return int.MaxValue;
                }
            }
            return Convert.ToInt32(value);
        }

		public static int NUM_CIRCLE_SEGMENTS = 9;
		public static int NUM_SMOOTH_CIRCLE_SEGMENTS = 19;

        /// <summary>
        /// Set together with _PrintScale by SetPrintScale and SetPrintRegion.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public double UserScale
        {
            get
            {
                return _UserScale;
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public double PrintScale
        {
            get
            {
                return _PrintScale;
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public double ZRotateAngle
        {
            get
            {
                return _Viewport.GetZRotateAngle();
            }
        }
        
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Font TextPrintFont
        {
            get
            {
                return _PrinterFont;
            }

            set
            {
                _PrinterFont = value;
            }
        }

        /// <summary>
        /// Replaces only the font family and keeps the size of the current _TextPrintFont, so that
        /// field must already hold a font.
        /// </summary>
        public void SetTextPrintFont(string fontName)
        {
            _TextPrintFont  = new Font(fontName,_TextPrintFont.Size);
        }

        /// <summary>
        /// Sets both print scales. A printScale of 0 means fit to paper: _PrintScale becomes the
        /// paper-to-control ratio of whichever side limits the fit, and _UserScale is derived from
        /// the viewport's ortho scale. Otherwise _UserScale takes the given scale and _PrintScale
        /// is derived from it and the ortho scale. Both derived values divide by the control's
        /// smaller side.
        /// </summary>
        public void SetPrintScale(double printScale, Size paperSize)
        {
			// 1000 millimetres expressed in GDI+ document units of 1/300 inch, about 11811.
			float zoomScale = GraphicsUnitConverter.Convert(1000f, GraphicsUnit.Millimeter, GraphicsUnit.Document);
			if (printScale == 0.0f)
            {
                // Compares aspect ratios to find the limiting side. Example: paper 2000x3000
                // (ratio 0.67) and a control of 800x600 (ratio 1.33): the paper is narrower, so
                // width limits and _PrintScale = 2000 / 800 = 2.5.
                double paperRatio = ((double)paperSize.Width / (double)paperSize.Height);
                double controlRatio = ((double) Width / (double) Height);
                if (paperRatio < controlRatio)
                {
                    _PrintScale = (double)paperSize.Width / (double) Width;
                }
                else
                {
                    _PrintScale = (double) paperSize.Height / (double) Height;
                }
                if (Width < Height) 
                {
                    _UserScale = _Viewport.OrthoScale * zoomScale / Width / DEFAULT_PRINT_SCALE;
                }
                else
                {
                   _UserScale = _Viewport.OrthoScale * zoomScale / Height / DEFAULT_PRINT_SCALE;
                }
                
            }
            else
            {
                if (Width < Height)
                {
                    _PrintScale = _Viewport.OrthoScale * zoomScale / Width / printScale;
                }
                else
                {
                    _PrintScale = _Viewport.OrthoScale * zoomScale / Height / printScale;
                }
                _UserScale = printScale;
            }
        }
        
        /// <summary>
        /// Prints only screenRect, scaled so its width fills marginBounds. An empty screenRect
        /// clears the region, so WorldToRect and ScreenToRect fall back to the whole control, and
        /// both scales stay unchanged.
        /// </summary>
        public void SetPrintRegion(Rectangle screenRect, Rectangle marginBounds, double scale)
        {
            _PrinterScreenRect = screenRect;
            if (!screenRect.IsEmpty)
            {
                _PrintScale = (double)marginBounds.Width / (double)screenRect.Width;
                _UserScale = scale;
            }
        }
        #endregion Printing

        #region BlackAndWhite
        /// <summary>
        /// With BlackAndWhite on, colors are converted to gray for printing; otherwise they are
        /// returned unchanged.
        /// </summary>
        public virtual Color CheckPrintColor(Color color)
         {
			if (BlackAndWhite)
			{
				return QuateLio.Utilities.ColorToGray(color);
			}
			return color;
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool UseLayerColor
        {
            get 
            {
                return _UseLayerColor;
            }
            set 
            {
                _UseLayerColor = value;
            }
        }
        #endregion BlackAndWhite

        #region Stencil/Mask Extension Methods

        // clear all stencil masks
        public static void clearMask()
        {
            // Resets every stencil value to the stencil clear value. Typical order: clearMask,
            // beginMask(v), draw the mask shape, endMask, activateMask(v), draw the clipped
            // content, disableMask.
            GL.Clear(ClearBufferMask.StencilBufferBit);
        }

        // start forming a mask (use maskvalue if > 1 simultaneous masks is desired)
        public static void beginMask(int maskvalue)
        {
            // Color and depth writes are switched off, so the mask shape writes only the stencil
            // buffer and leaves the image and depth buffer untouched.
            GL.ColorMask(false, false, false, false);
            GL.DepthMask(false);

            GL.Enable(EnableCap.StencilTest);

            // The test always passes and all three cases replace the stored value with maskvalue,
            // so every pixel the mask shape covers is set even if it fails the depth test.
            GL.StencilFunc(StencilFunction.Always, maskvalue, 0xFFFFFFFF);
            GL.StencilOp(StencilOp.Replace, StencilOp.Replace,
                StencilOp.Replace);
        }

        // end mask formation
		public static void endMask()
		{
			// Keep stops later drawing from changing the stencil. The test stays enabled with the
			// Always function, so nothing is clipped until activateMask.
			GL.StencilOp(StencilOp.Keep, StencilOp.Keep, StencilOp.Keep);

			GL.ColorMask(true, true, true, true);
			GL.DepthMask(true);
		}

        // activate a new mask (different / same depth layer)
        public static void activateMask(int maskvalue)
        {
            GL.Enable(EnableCap.StencilTest);
            // Pixels pass only where the stored stencil value equals maskvalue, with all bits
            // compared.
            GL.StencilFunc(StencilFunction.Equal, maskvalue, 0xFFFFFFFF);
        }

        // disable masking
        public static void disableMask()
        {
            GL.Disable(EnableCap.StencilTest);
        }

        #endregion Stencil/Mask Extension Methods

        #region IEditView

        /// <summary>
        /// As an explicit implementation, this is reachable only through an IEditView reference. It
        /// forwards to Control.Focus, which reports whether focus was taken.
        /// </summary>
        bool IEditView.Focus()
        {
            return base.Focus();
        }

        /// <summary>
        /// Each IEditView event hands subscriptions straight to the control's own event, so
        /// handlers fire with the control's events and can be removed through either path.
        /// </summary>
        event MouseEventHandler IEditView.MouseDown
        {
            add
            {
                this.MouseDown += value;
            }
            remove
            {
                this.MouseDown -= value;
            }
        }

        event MouseEventHandler IEditView.MouseMove
        {
            add
            {
                this.MouseMove += value;
            }
            remove
            {
                this.MouseMove -= value;
            }
        }

        event MouseEventHandler IEditView.MouseWheel
        {
            add
            {
                this.MouseWheel += value;
            }
            remove
            {
                this.MouseWheel -= value;
            }
        }

        event EventHandler IEditView.MouseLeave
        {
            add
            {
                this.MouseLeave += value;
            }
            remove
            {
                this.MouseLeave -= value;
            }
        }

        event MouseEventHandler IEditView.MouseUp
        {
            add
            {
                this.MouseUp += value;
            }
            remove
            {
                this.MouseUp -= value;
            }
        }

        event MouseEventHandler IEditView.MouseClick
        {
            add
            {
                this.MouseClick += value;
            }
            remove
            {
                this.MouseClick -= value;
            }
        }

        event EventHandler IEditView.DoubleClick
        {
            add
            {
                this.DoubleClick += value;
            }
            remove
            {
                this.DoubleClick -= value;
            }
        }

        event KeyPressEventHandler IEditView.KeyPress
        {
            add
            {
                this.KeyPress += value;
            }
            remove
            {
                this.KeyPress -= value;
            }
        }

        event KeyEventHandler IEditView.KeyDown
        {
            add
            {
                this.KeyDown += value;
            }
            remove
            {
                this.KeyDown -= value;
            }
        }

        event KeyEventHandler IEditView.KeyUp
        {
            add
            {
                this.KeyUp += value;
            }
            remove
            {
                this.KeyUp -= value;
            }
        }

        #endregion IEditView
    }

    public class OpenGLPolygonStipple
    {
        /// <summary>
        /// The private constructor means the only instance is the one created in Nested.
        /// </summary>
        private OpenGLPolygonStipple() {}

        public static OpenGLPolygonStipple Instance
        {
            get 
            {
                return Nested.OpenGLPolygonStipple;
            }
        }

        public enum StippleType
        {
            None,
            Stipple25,
            Stipple50,
            Stipple75,
            Form1
        }

        /// <summary>
        /// Each list holds 128-byte patterns of 32x32 bits, the size GL.PolygonStipple reads.
        /// </summary>
        List<byte[]> _Stipples25 = new List<byte[]>();
        List<byte[]> _Stipples50 = new List<byte[]>();
        List<byte[]> _Stipples75 = new List<byte[]>();

        /// <summary>
        /// Start at -1 so that the first read returns element 0.
        /// </summary>
        int _Index25 = -1;
        int _Index50 = -1;
        int _Index75 = -1;

        /// <summary>
        /// The empty static constructor stops the runtime from initializing the field early, so the
        /// instance is created on first access to Nested.
        /// </summary>
        class Nested
        {
            static Nested() { }
            internal static readonly OpenGLPolygonStipple OpenGLPolygonStipple = new OpenGLPolygonStipple();
        }

        public static byte[] Stipple25 
        {
            get 
            {
                // Each read advances to the next pattern and wraps. Example: with 8 patterns,
                // reads return 0 to 7 and then 0 again. With an empty list the modulo divides by
                // zero and throws, so Initialize must run first.
                Instance._Index25 = (Instance._Index25 + 1) % Instance._Stipples25.Count;
                return Instance._Stipples25[Instance._Index25];
            }
        }

        public static byte[] Stipple50
        {
            get
            {
                Instance._Index50 = (Instance._Index50 + 1) % Instance._Stipples50.Count;
                return Instance._Stipples50[Instance._Index50];
            }
        }

        public static byte[] Stipple75
        {
            get
            {
                Instance._Index75 = (Instance._Index75 + 1) % Instance._Stipples75.Count;
                return Instance._Stipples75[Instance._Index75];
            }
        }

        /// <summary>
        /// Each MakeArray call adds one pattern to the 25 list and one to the 75 list, giving 8 in
        /// each, and the Make50Stipple calls add 2 to the 50 list. Calling this again appends the
        /// same patterns a second time.
        /// </summary>
        public static void Initialize()
        {
            MakeArray( 8, 1, 4, 2);
            MakeArray( 4, 8, 2, 1);
            MakeArray( 2, 4, 1, 8);
            MakeArray( 1, 2, 8, 4);
            MakeArray( 1, 8, 2, 4);
            MakeArray( 8, 4, 1, 2);
            MakeArray( 4, 2, 8, 1);
            MakeArray( 2, 1, 4, 8 );

            Make50Stipple(10, 5, 10, 5);
            Make50Stipple(5, 10, 5, 10);
        }

        public static byte[] Stipple(StippleType stipple)
        {
            // None and Form1 fall through to an empty array.
            switch (stipple)
            {
                case StippleType.Stipple25:
                    return OpenGLPolygonStipple.Stipple25;
                case StippleType.Stipple50:
                    return OpenGLPolygonStipple.Stipple50;
                case StippleType.Stipple75:
                    return OpenGLPolygonStipple.Stipple75;
            }
            return new byte[0];
        }

        /// <summary>
        /// Builds a pattern from four 4-bit values, one per row. Each row is 4 bytes, and the block
        /// of 4 rows repeats 8 times to make 32 rows. Multiplying by 17 copies a value into both
        /// halves of its byte, so 8 becomes 0x88. The second array uses 15 - a, the bit complement,
        /// so its set bits are exactly those cleared in the first.
        /// </summary>
        public static void MakeArray(byte a0, byte a1, byte a2, byte a3)
        {
            byte[] array = new byte[128];
            for (int j = 0; j < 8; j++)
            {
                for (int i = 0; i < 4; i++)
                {
                    // j*16 selects the 4-row block, i the byte within a row, and +4, +8 and +12
                    // the second, third and fourth rows.
                    array[j * 16 + i] = (byte) (a0  * 17);
                    array[j * 16 + i + 4] = (byte)(a1 * 17);
                    array[j * 16 + i + 8] = (byte)(a2 * 17);
                    array[j * 16 + i + 12] = (byte)(a3 * 17);
                }
            }
            Instance._Stipples25.Add(array);

            array = new byte[128];
            for (int j = 0; j < 8; j++)
            {
                for (int i = 0; i < 4; i++)
                {
                    array[j * 16 + i] = (byte)((15 - a0) * 17);
                    array[j * 16 + i + 4] = (byte)((15 - a1) * 17);
                    array[j * 16 + i + 8] = (byte)((15 - a2) * 17);
                    array[j * 16 + i + 12] = (byte)((15 - a3) * 17);
                }
            }
            Instance._Stipples75.Add(array);
        }

        /// <summary>
        /// Same layout as MakeArray but without the complement pattern; the result is added to the
        /// 50 list.
        /// </summary>
        public static void Make50Stipple(byte a0, byte a1, byte a2, byte a3)
        {
            byte[] array = new byte[128];
            for (int j = 0; j < 8; j++)
            {
                for (int i = 0; i < 4; i++)
                {
                    array[j * 16 + i] = (byte)(a0 * 17);
                    array[j * 16 + i + 4] = (byte)(a1 * 17);
                    array[j * 16 + i + 8] = (byte)(a2 * 17);
                    array[j * 16 + i + 12] = (byte)(a3 * 17);
                }
            }
            Instance._Stipples50.Add(array);
        }
    }
	#endregion Classes
}

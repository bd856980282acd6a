/*
 * Draws pie-shaped fills and screen-space grip markers with immediate-mode OpenGL, snaps the
 * viewport to fixed orientations by testing the current eye line and right vector against the
 * world axes, records selection names, draws text as a textured quad, and opens a print preview.
 * Every view-changing method calls PushTransformer before it touches _Viewport and calls
 * ProjectionChanged afterwards, which rebuilds _ModelViewMatrix from the eye point, centre and up
 * vector. Only RotateViews, RotateViewsTunnels and SetViewByIndex also raise _ViewportChanged and
 * call Invalidate. Grip drawing shares the _GripOverlap dictionary, keyed by screen point, and
 * selection drawing shares _SelectionData, whose indexes are the GL names loaded during a pick
 * pass.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using DevExpress.XtraPrinting;
using OpenTK;
using OpenTK.Graphics.OpenGL;
using OpenTK.Graphics;

using Galmevo.EVLibrary;


namespace Galmevo.EVLibrary
{
	// This class is our OpenGL control object. It performs all OpenGL drawing.
	public partial class EVOpenGLControl : GLControl, IEditView, IDataView, IScalePrintViewport, IPrintable
	{
		// Data

		private class SelectData
		{
			/// <summary>
			/// The picked object and its data; the pair sits in _SelectionData at the index that
			/// AddSelectName passes to GL.LoadName.
			/// </summary>
			public object obj;
			public object data;

			public SelectData( object anObject, object itsData )
			{
				obj = anObject; data = itsData;
			}
		};

		#region Format helper methods
		/// <summary>
		/// Fills one sector as a single polygon: arc vertices from startAng to endAng in 10 degree
		/// steps, then the centre, which OpenGL closes back to the first arc vertex.
		/// </summary>
		public void DrawPie(T3DVector centre, double radius, double startAng, double endAng, Color color)
		{
			double stepAngle = Math.PI / 180 * 10;
			// The vertex count is taken from the raw angles, before the wrapping below; for
			// example, 0 to pi/2 gives (pi/2)/(pi/18) = 9, so the loop emits 10 arc points at 0,
			// 10, ... 90 degrees.
			int n = Convert.ToInt32( ( endAng - startAng ) / stepAngle ); // no. of vertices in pie
			//
			GL.Color4( color );
			GL.PolygonMode( MaterialFace.FrontAndBack, PolygonMode.Fill );

			GL.Begin( PrimitiveType.Polygon );

			var c = WorldToVector3( centre );

			// Wraps the angles so the sweep always runs anticlockwise from start to end; for
			// example, start -pi/4 and end pi/4 become 7pi/4 and 9pi/4.
			if ( startAng < 0 ) // limit to 0 - 2*pi range
			{
				startAng += 2 * Math.PI;
			}
			if ( endAng < startAng )
			{
				endAng += 2 * Math.PI;
			}

			var angle = startAng;
			for ( int i = 0; i < n + 1; i++ ) // start at point centre and make a fan to endAngle
			{
				GL.Vertex3( c.X + Math.Cos( angle ) * radius, c.Y + Math.Sin( angle ) * radius, c.Z );
				angle += stepAngle;
				// Clamping to endAng means any further iterations repeat the end point instead of
				// running past it.
				angle = Math.Min( endAng, angle ); // limit to end angle (eg. for radius = 0)
			}
			// Adding the centre last turns the arc into a closed wedge rather than a chord
			// segment.
			GL.Vertex3( c.X, c.Y, c.Z );
			GL.End();
		}
		/// <summary>
		/// Same sector fill, but patterned with the given stipple, which GL.PolygonStipple reads as
		/// a 32 by 32 bit mask; afterwards the arc is traced again as a solid 1 pixel line.
		/// </summary>
		public void DrawPie(T3DVector centre, double radius, double startAng, double endAng, Color color, byte[] stipple)
		{
			double stepAngle = Math.PI / 180 * 10;
			int n = Convert.ToInt32( ( endAng - startAng ) / stepAngle ); // no. of vertices in pie

			GL.Color4( color );
			GL.Enable( EnableCap.PolygonStipple );
			GL.PolygonStipple( stipple );

			GL.PolygonMode( MaterialFace.FrontAndBack, PolygonMode.Fill );

			GL.Begin( PrimitiveType.Polygon );

			var c = WorldToVector3( centre );

			if ( startAng < 0 ) // limit to 0 - 2*pi range
			{
				startAng += 2 * Math.PI;
			}
			if ( endAng < startAng )
			{
				endAng += 2 * Math.PI;
			}

			var angle = startAng;
			for ( int i = 0; i < n + 1; i++ ) // start at point centre and make a fan to endAngle
			{
				GL.Vertex3( c.X + Math.Cos( angle ) * radius, c.Y + Math.Sin( angle ) * radius, c.Z );
				angle += stepAngle;
				angle = Math.Min( endAng, angle ); // limit to end angle (eg. for radius = 0)
			}
			GL.Vertex3( c.X, c.Y, c.Z );
			GL.End();

			// Stipple is switched off before the outline, so the line strip and any later polygons
			// are not masked.
			GL.Disable( EnableCap.PolygonStipple );
			ResetLineStyle();

// now add the line that is omitted using the stipple                 
			GL.Enable( EnableCap.PolygonOffsetLine );
			GL.PolygonOffset( -1.0f, -1.0f );			// move line closer for no overlap

			GL.LineWidth( 1.0f );
			GL.Color3( color );

			// The strip reuses the wrapped angles and the same n, so it traces only the curved rim
			// and not the two radii.
			GL.Begin( PrimitiveType.LineStrip );

			angle = startAng;
			for ( int i = 0; i < n + 1; i++ ) // start at point centre and make a fan to endAngle
			{
				GL.Vertex3( c.X + Math.Cos( angle ) * radius, c.Y + Math.Sin( angle ) * radius, c.Z );
				angle += stepAngle;
				angle = Math.Min( endAng, angle ); // limit to end angle (eg. for radius = 0)
			}
			GL.End();

			GL.Disable( EnableCap.PolygonOffsetLine );
		}

		/// <summary>
		/// A full circle cut into count equal slices, slice i filled with colors[i] (anticlockwise
		/// from angle 0), then outlined (rim and slice edges) in the outline colour.
		/// </summary>
		public void DrawPie(T3DVector centre, double radius, int count, Color[] colors, Color outline)
		{
			// A count below 1 draws nothing; colors must hold at least count entries, one per
			// slice.
			if ( count < 1 ) return;
			// For example, count 4 gives slice = pi/2, so slices span 0-90, 90-180, 180-270 and
			// 270-360 degrees and each is filled by the first overload.
			double slice = 2 * Math.PI / count;
			for ( int i = 0; i < count; i++ )
				DrawPie( centre, radius, i * slice, ( i + 1 ) * slice, colors[i] );

			var c = WorldToVector3( centre );
			GL.LineWidth( 1.0f );
			GL.Color4( outline );
			GL.Begin( PrimitiveType.LineLoop );
			// The rim is always a 36-segment loop at 10 degree steps, whatever the slice count.
			for ( int i = 0; i < 36; i++ )
				GL.Vertex3( c.X + Math.Cos( i * Math.PI / 18 ) * radius, c.Y + Math.Sin( i * Math.PI / 18 ) * radius, c.Z );
			GL.End();
			// Dividing edges are drawn from the centre to each slice start angle, but only when
			// there are at least two slices.
			if ( count > 1 )
			{
				GL.Begin( PrimitiveType.Lines );
				for ( int i = 0; i < count; i++ )
				{
					GL.Vertex3( c.X, c.Y, c.Z );
					GL.Vertex3( c.X + Math.Cos( i * slice ) * radius, c.Y + Math.Sin( i * slice ) * radius, c.Z );
				}
				GL.End();
			}
		}

		/// <summary>
		/// Projects the world point to GL screen coordinates and draws the solid grip there; if
		/// WorldToGLScreen returns false, nothing is drawn, and _GripOverlap is neither read nor
		/// updated.
		/// </summary>
		public void DrawGripFilled(T3DVector p, bool locked)
		{
			Point point;
			if ( WorldToGLScreen( p.X, p.Y, p.Z, out point ) )
			{
				var color = locked ? GetColor( GRIP_LOCKED_COLOR ) : GetColor( GRIP_COLOR );
				GL.Color3( color );

				GL.MatrixMode( MatrixMode.Modelview );
				// The modelview is replaced by a bare translation to the projected point, so the
				// display list is placed in those screen coordinates; push and pop restore the
				// caller's matrix.
				GL.PushMatrix();
				GL.LoadIdentity();
				GL.Translate( point.X, point.Y, DRAW_GRIP_Z_OFFSET );
				GL.CallList( SOLID_GRIP_DISPLAY_LIST );

				GL.MatrixMode( MatrixMode.Modelview );
				GL.PopMatrix();
			}
		}

		/// <summary>
		/// Projects the point and draws a grip whose fill depends on overlap: the first grip drawn
		/// at a screen point is hollow and recorded with count 1, and every later grip landing on
		/// the same pixel is drawn solid and increments the count, so coincident grips show filled.
		/// </summary>
		public void DrawGrip(T3DVector p, bool locked)
		{
			Color color = locked ? GetColor( GRIP_LOCKED_COLOR ) : GetColor( GRIP_COLOR );
			GL.Color3( color );

			Point point;
			if ( WorldToGLScreen( p.X, p.Y, p.Z, out point ) )
			{
				if ( _GripOverlap.ContainsKey( point ) ) {
					GL.MatrixMode( MatrixMode.Modelview );
					GL.PushMatrix();
					GL.LoadIdentity();
					GL.Translate( point.X, point.Y, DRAW_GRIP_Z_OFFSET );
					GL.CallList( SOLID_GRIP_DISPLAY_LIST );

					GL.MatrixMode( MatrixMode.Modelview );
					GL.PopMatrix();
					_GripOverlap[point]++;
				}
				else {
					GL.MatrixMode( MatrixMode.Modelview );
					GL.PushMatrix();
					GL.LoadIdentity();
					GL.Translate( point.X, point.Y, DRAW_GRIP_Z_OFFSET );
					GL.CallList( HOLLOW_GRIP_DISPLAY_LIST );

					GL.MatrixMode( MatrixMode.Modelview );
					GL.PopMatrix();
					_GripOverlap.Add( point, 1 );
				}
			}
		}

		
		
		/// <summary>
		/// Screen-point form of the grip overlap rule; the hollow grip is drawn with line width 2,
		/// and the width is put back to 1 afterwards.
		/// </summary>
		public void DrawGrip(Point gripCentre, bool locked) {
			Color color = GetColor( GRIP_COLOR );
			if (locked)
				color = GetColor( GRIP_LOCKED_COLOR );
			GL.Color3( color );
			if ( _GripOverlap.ContainsKey( gripCentre) ) {
				GL.MatrixMode( MatrixMode.Modelview );
				GL.PushMatrix();
				GL.LoadIdentity();
				GL.Translate( gripCentre.X, gripCentre.Y, DRAW_GRIP_Z_OFFSET );
				GL.CallList( SOLID_GRIP_DISPLAY_LIST );

				GL.MatrixMode( MatrixMode.Modelview );
				GL.PopMatrix();
				_GripOverlap[gripCentre]++;
			}
			else {
				GL.MatrixMode( MatrixMode.Modelview );
				GL.PushMatrix();
				
				GL.LineWidth( 2.0f );
				GL.LoadIdentity();
				GL.Translate( gripCentre.X, gripCentre.Y, DRAW_GRIP_Z_OFFSET );
				
				GL.CallList( HOLLOW_GRIP_DISPLAY_LIST );

				GL.MatrixMode( MatrixMode.Modelview );
				GL.PopMatrix();
				_GripOverlap.Add( gripCentre, 1 );
				GL.LineWidth( 1.0f );
			}
		}
		#endregion

		#region Update view methods (panning, rotating, zooming)

		/// <summary>
		/// Categories that RotateViews sorts the current orientation into; each one maps to a fixed
		/// orientation in its switch.
		/// </summary>
		private enum ViewType
		{
			Skew,
			SkewPlan,
			Plan,
			Elev,
			YAxisPlus,
			XAxisMinus,
			YAxisMinus,
			XAxisPlus
		}
		/// <summary>
		/// Normalises the eye line and tests it against X, then Y, then Z with the loose tolerance
		/// 0.1; the first match is returned, and no match means Skewed.
		/// </summary>
		public ViewAlignmentType AxisAlignment()
		{
			const double EPSILON = 0.1;
			Vector3 eyeLine = new Vector3( _Viewport.EyeLine );
			eyeLine.Normalize();

			if (IsParallel (Vector3.UnitX, eyeLine, EPSILON))
				return ViewAlignmentType.XAxis;		// can only be one at a time

			if (IsParallel (Vector3.UnitY, eyeLine, EPSILON))
				return ViewAlignmentType.YAxis;

			if (IsParallel (Vector3.UnitZ, eyeLine, EPSILON))
				return ViewAlignmentType.ZAxis;

			return ViewAlignmentType.Skewed;
		}

		/// <summary>
		/// Snaps the view to a fixed orientation chosen from how the current eye line and right
		/// vector (up crossed with eye line) lie against the world axes; tunnels mode uses its own
		/// table instead.
		/// </summary>
		public void RotateViews()
		{
			if ( _TunnelsMode )
			{
				RotateViewsTunnels();
				return;
			}

			PushTransformer();
			ViewType viewType;
			Vector3 eyeLine = new Vector3( _Viewport.EyeLine );
			eyeLine.Normalize();
			Vector3 eyeRightVector = Vector3.Cross( _Viewport.EyeUpVector, eyeLine );
			eyeRightVector.Normalize();

			// A tight tolerance, so only near-exact axis alignments leave the Skew category.
			const double EPSILON = 0.001;

			// Check for skew.
			if ( !IsParallel( Vector3.UnitX, eyeLine, EPSILON ) && !IsParallel( Vector3.UnitY, eyeLine, EPSILON ) && !IsParallel( Vector3.UnitZ, eyeLine, EPSILON ) )
			{
				viewType = EVOpenGLControl.ViewType.Skew;
			}
			// Check for skew plan.
			else if ( IsParallel( Vector3.UnitZ, eyeLine, EPSILON ) && !IsParallel( Vector3.UnitX, eyeRightVector, EPSILON ) && !IsParallel( Vector3.UnitY, eyeRightVector, EPSILON ) )
			{
				viewType = EVOpenGLControl.ViewType.SkewPlan;
			}
			// Check for plan.
			else if ( IsParallel( Vector3.UnitZ, eyeLine, EPSILON ) && ( IsParallel( Vector3.UnitX, eyeRightVector, EPSILON ) || IsParallel( Vector3.UnitY, eyeRightVector, EPSILON ) ) )
			{
				viewType = EVOpenGLControl.ViewType.Plan;
			}
			// Check for elev.
			else if ( IsParallel( Vector3.UnitZ, eyeRightVector, EPSILON ) && !IsParallel( Vector3.UnitX, eyeRightVector, EPSILON ) && !IsParallel( Vector3.UnitY, eyeRightVector, EPSILON ) )
			{
				viewType = EVOpenGLControl.ViewType.Elev;
			}
			// Check for Y axis +, X axis pos -> Y axis +
			else if ( IsParallel( Vector3.UnitY, eyeLine, EPSILON ) && Math.Abs( Vector3.Dot( Vector3.UnitX, eyeRightVector ) - 1 ) < EPSILON )
			{
				viewType = EVOpenGLControl.ViewType.YAxisPlus;
			}
			// Check for Y Axis +, X axis neg -> Y axis -
			else if ( IsParallel( Vector3.UnitY, eyeLine, EPSILON ) && Math.Abs( Vector3.Dot( Vector3.UnitX, eyeRightVector ) + 1 ) < EPSILON )
			{
				viewType = EVOpenGLControl.ViewType.YAxisMinus;
			}
			// Check for Z Axis +, Y axis pos -> X axis -
			else if ( IsParallel( Vector3.UnitX, eyeLine, EPSILON ) && Math.Abs( Vector3.Dot( Vector3.UnitY, eyeRightVector ) - 1 ) < EPSILON )
			{
				viewType = EVOpenGLControl.ViewType.XAxisMinus;
			}
			// Check for Z Axis -, Y axis pos -> X axis +
			else if ( IsParallel( Vector3.UnitX, eyeLine, EPSILON ) && Math.Abs( Vector3.Dot( Vector3.UnitY, eyeRightVector ) + 1 ) < EPSILON )
			{
				viewType = EVOpenGLControl.ViewType.XAxisPlus;
			}
			// else default to skew
			else
			{
				viewType = EVOpenGLControl.ViewType.Skew;
			}

			switch ( viewType )
			{
				case EVOpenGLControl.ViewType.Skew:
					// A skewed view whose eye line has a Z component below 0.1 resets to the X/Y
					// orientation; otherwise the right vector is flattened into the XY plane, and
					// the new up is Z crossed with it, which keeps the current heading.
					if ( Vector3.Dot( eyeLine, Vector3.UnitZ ) < 0.1 )
					{
						_Viewport.SetOrientation( Vector3.UnitX, Vector3.UnitY );
					}
					else
					{
						Vector3 temp = new Vector3( eyeRightVector ) { Z = 0 };
						Vector3 newUp = Vector3.Cross( Vector3.UnitZ, temp );
						_Viewport.SetOrientation( temp, newUp );
					}
					break;
				case EVOpenGLControl.ViewType.SkewPlan:
					// Skew plan keeps the current right vector and passes the eye line as the
					// second vector.
					_Viewport.SetOrientation( eyeRightVector, eyeLine );
					break;
				case EVOpenGLControl.ViewType.Elev:
					_Viewport.SetOrientation( Vector3.UnitX, Vector3.UnitY );
					break;
				case EVOpenGLControl.ViewType.Plan:
					_Viewport.SetOrientation( Vector3.UnitX, Vector3.UnitZ );
					break;
				case EVOpenGLControl.ViewType.YAxisPlus:
					_Viewport.SetOrientation( Vector3.Multiply( Vector3.UnitY, -1 ), Vector3.UnitZ );
					break;
				case EVOpenGLControl.ViewType.XAxisPlus:
					_Viewport.SetOrientation( Vector3.Multiply( Vector3.UnitX, -1 ), Vector3.UnitZ );
					break;
				case EVOpenGLControl.ViewType.YAxisMinus:
					_Viewport.SetOrientation( Vector3.UnitY, Vector3.UnitZ );
					break;
				case EVOpenGLControl.ViewType.XAxisMinus:
					_Viewport.SetOrientation( Vector3.UnitX, Vector3.UnitY );
					break;
				default:
					Debug.Assert( false, "Unknown view type" );
					break;
			}

			// Rebuilds the modelview matrix, notifies any _ViewportChanged listener, then queues a
			// repaint.
			ProjectionChanged();
			_ViewportChanged?.Invoke( this );

			Invalidate();
		}

		/// <summary>
		/// Orientation categories used only by RotateViewsTunnels.
		/// </summary>
		private enum TunnelsViewType
		{
			ZAxisMinus,
			XAxisMinus,
			ZAxisPlus,
			Top,
			Plan,
			Skew
		}
		/// <summary>
		/// Tunnels-mode variant: each category requires all three of right vector, up and eye line
		/// to match signed axes (dot product within 0.001 of +1 or -1), so direction matters as
		/// well as alignment; anything else becomes Skew, which resets to the X/Y orientation.
		/// </summary>
		private void RotateViewsTunnels()
		{
			PushTransformer();
			TunnelsViewType viewType;
			var eyeLine = new Vector3( _Viewport.EyeLine );
			eyeLine.Normalize();
			var eyeRightVector = Vector3.Cross( _Viewport.EyeUpVector, eyeLine );
			eyeRightVector.Normalize();
			// EyeUpVector is used without normalising, so the up tests match only when it already
			// has unit length.
			var eyeUp = _Viewport.EyeUpVector;

			const double EPSILON = 0.001;

			// Check for plan.
			if ( Math.Abs( Vector3.Dot( Vector3.UnitX, eyeRightVector ) - 1 ) < EPSILON && Math.Abs( Vector3.Dot( Vector3.UnitY, eyeUp ) - 1 ) < EPSILON && Math.Abs( Vector3.Dot( Vector3.UnitZ, eyeLine ) - 1 ) < EPSILON )
			{
				viewType = EVOpenGLControl.TunnelsViewType.Plan;
			}
			// Check for z axis -
			else if ( Math.Abs( Vector3.Dot( Vector3.UnitX, eyeLine ) - 1 ) < EPSILON && Math.Abs( Vector3.Dot( Vector3.UnitY, eyeUp ) - 1 ) < EPSILON && Math.Abs( Vector3.Dot( Vector3.UnitZ, eyeRightVector ) + 1 ) < EPSILON )
			{
				viewType = EVOpenGLControl.TunnelsViewType.ZAxisMinus;
			}
			// Check for XAxisMinus.
			else if ( Math.Abs( Vector3.Dot( Vector3.UnitX, eyeRightVector ) + 1 ) < EPSILON && Math.Abs( Vector3.Dot( Vector3.UnitY, eyeUp ) - 1 ) < EPSILON && Math.Abs( Vector3.Dot( Vector3.UnitZ, eyeLine ) + 1 ) < EPSILON )
			{
				viewType = EVOpenGLControl.TunnelsViewType.XAxisMinus;
			}
			// Check for ZAxisPlus.
			else if ( Math.Abs( Vector3.Dot( Vector3.UnitX, eyeLine ) + 1 ) < EPSILON && Math.Abs( Vector3.Dot( Vector3.UnitY, eyeUp ) - 1 ) < EPSILON && Math.Abs( Vector3.Dot( Vector3.UnitZ, eyeRightVector ) - 1 ) < EPSILON )
			{
				viewType = EVOpenGLControl.TunnelsViewType.ZAxisPlus;
			}
			else if ( Math.Abs( Vector3.Dot( Vector3.UnitX, eyeRightVector ) - 1 ) < EPSILON && Math.Abs( Vector3.Dot( Vector3.UnitY, eyeLine ) - 1 ) < EPSILON && Math.Abs( Vector3.Dot( Vector3.UnitZ, eyeUp ) + 1 ) < EPSILON )
			{
				viewType = EVOpenGLControl.TunnelsViewType.Top;
			}
			// else default to skew.
			else
			{
				viewType = EVOpenGLControl.TunnelsViewType.Skew;
			}

			switch ( viewType )
			{
				case EVOpenGLControl.TunnelsViewType.Skew:
					_Viewport.SetOrientation( Vector3.UnitX, Vector3.UnitY );
					break;
				case EVOpenGLControl.TunnelsViewType.Plan:
					_Viewport.SetOrientation( Vector3.Multiply( Vector3.UnitZ, -1 ), Vector3.UnitY );
					break;
				case EVOpenGLControl.TunnelsViewType.ZAxisMinus:
					_Viewport.SetOrientation( Vector3.Multiply( Vector3.UnitX, -1 ), Vector3.UnitY );
					break;
				case EVOpenGLControl.TunnelsViewType.XAxisMinus:
					_Viewport.SetOrientation( Vector3.UnitZ, Vector3.UnitY );
					break;
				case EVOpenGLControl.TunnelsViewType.ZAxisPlus:
					_Viewport.SetOrientation( Vector3.UnitX, Vector3.Multiply( Vector3.UnitZ, -1 ) );
					break;
				case EVOpenGLControl.TunnelsViewType.Top:
					_Viewport.SetOrientation( Vector3.UnitX, Vector3.UnitY );
					break;
				default:
					Debug.Assert( false, "Unknown view type" );
					break;
			}

			ProjectionChanged();
			_ViewportChanged?.Invoke( this );
			Invalidate();
		}

		/// <summary>
		/// Maps indexes 1 to 5 to fixed orientations; out-of-range values return before
		/// PushTransformer, so they leave no entry and raise no notification.
		/// </summary>
		public void SetViewByIndex(int index)
		{
			// Ignore indices out of range.
			if ( index < 1 || index > 5 ) return;

			PushTransformer();
			switch ( index )
			{
				case 1:
					_Viewport.SetOrientation( Vector3.UnitX, Vector3.UnitY );
					break;
				case 2:
					_Viewport.SetOrientation( Vector3.Multiply( Vector3.UnitY, -1 ), Vector3.UnitZ );
					break;
				case 3:
					_Viewport.SetOrientation( Vector3.Multiply( Vector3.UnitX, -1 ), Vector3.UnitZ );
					break;
				case 4:
					_Viewport.SetOrientation( Vector3.UnitY, Vector3.UnitZ );
					break;
				case 5:
					_Viewport.SetOrientation( Vector3.UnitX, Vector3.UnitZ );
					break;
				default:
					Debug.Assert( false, "Unknown view type" );
					break;
			}

			ProjectionChanged();
			_ViewportChanged?.Invoke( this );

			Invalidate();
		}
		/// <summary>
		/// This method and the following view setters call ProjectionChanged but neither raise
		/// _ViewportChanged nor call Invalidate.
		/// </summary>
		public void SetViewPlanDown()
		{
			PushTransformer();
			_Viewport.SetViewPlanDown();
			ProjectionChanged();
		}
		public void SetViewElevSliceDir(double bearing)
		{
			PushTransformer();
			_Viewport.SetViewElevationSliceDir( bearing );
			ProjectionChanged();
			
		}
		public void UpdateEyePosition(double eyeElevation, double eyeBearing )
		{
			PushTransformer();
			_Viewport.UpdateEyePosition( eyeElevation, eyeBearing );
			ProjectionChanged();
		}
		/// <summary>
		/// Bearing is in radians; the two vectors are perpendicular unit vectors in the XY plane,
		/// for example bearing 0 gives (1,0,0) and (0,1,0), and bearing pi/2 gives (0,-1,0) and
		/// (1,0,0).
		/// </summary>
		public void SetViewPlanSliceDir(double bearing)
		{
			PushTransformer();

			_Viewport.SetOrientation(
				new Vector3( (float)Math.Cos( bearing ), (float)-Math.Sin( bearing ), 0 ),
				new Vector3( (float)Math.Sin( bearing ), (float)Math.Cos( bearing ), 0 ) );

			ProjectionChanged();
		}
		/// <summary>
		/// Same flattening rule as the Skew branch of RotateViews: when the eye line's Z component
		/// is above 0.10, the current heading is kept in a plan orientation; otherwise the
		/// viewport's own plan-down view is used.
		/// </summary>
		public void SetViewPlanSkew()
		{
			PushTransformer();

			Vector3 eyeLine = new Vector3( _Viewport.EyeLine );
			eyeLine.Normalize();
			Vector3 eyeRightVector = Vector3.Cross( _Viewport.EyeUpVector, eyeLine );
			eyeRightVector.Normalize();

			if ( Vector3.Dot( eyeLine, Vector3.UnitZ ) > 0.10 )
			{
				eyeRightVector.Z = 0;
				Vector3 newUp = Vector3.Cross( Vector3.UnitZ, eyeRightVector );
				_Viewport.SetOrientation( eyeRightVector, newUp );
				ProjectionChanged();
			}
			else
			{
				_Viewport.SetViewPlanDown();
				ProjectionChanged();
			}
		}
		#endregion

		#region Selection drag methods

		public void ClearSelectNames()
		{
			_SelectionData.Clear();
		}

		/// <summary>
		/// The GL name loaded is the new entry's index, so a pick hit's name indexes straight back
		/// into _SelectionData; ClearSelectNames restarts the numbering at 0.
		/// </summary>
		public void AddSelectName(object anObject, object data)
		{
			_SelectionData.Add( new SelectData( anObject, data ) );
			GL.LoadName( _SelectionData.Count - 1 );
		}

		/// <summary>
		/// Maps the four GL screen corners through GLScreenToClipPlane and fills them as one black
		/// quad, in the order left-bottom, left-top, right-top, right-bottom.
		/// </summary>
		public void DrawSelectionRectangle(Rectangle glbounds)
		{
			GL.Color3( Color.Black );
			GL.PolygonMode( MaterialFace.FrontAndBack, PolygonMode.Fill );

			GL.Begin( PrimitiveType.Quads );

			Vector3 vertex;
			GLScreenToClipPlane( glbounds.Left, glbounds.Bottom, out vertex );
			GL.Vertex3( vertex );
			GLScreenToClipPlane( glbounds.Left, glbounds.Top, out vertex );
			GL.Vertex3( vertex );
			GLScreenToClipPlane( glbounds.Right, glbounds.Top, out vertex );
			GL.Vertex3( vertex );
			GLScreenToClipPlane( glbounds.Right, glbounds.Bottom, out vertex );
			GL.Vertex3( vertex );

			GL.End();
		}

		/// <summary>
		/// Only entities that are selected and not immobile get a drag outline at the given offset.
		/// </summary>
		public void DrawDragOutlines(T3DVector offset)
		{
			foreach (var viewObject in _ViewObjects) {
				if ( viewObject.Entity.Selected && !viewObject.Entity.Immobile ) {
					viewObject.DrawDragOutline( offset );
				}
			}
		}

		/// <summary>
		/// Same filter as DrawDragOutlines; the grip index selects which handle is being stretched.
		/// </summary>
		public void DrawStretchOutlines(T3DVector offset, int grip)
		{
			foreach (var viewObject in _ViewObjects) {
				if ( viewObject.Entity.Selected && !viewObject.Entity.Immobile ) {
					viewObject.DrawStretchOutline ( grip, offset );
				}
			}
		}
		#endregion

		#region Paint 3D methods

		/// <summary>
		/// Rasterises the text into a bitmap, uploads it as a temporary RGBA texture, and draws it
		/// as a blended quad whose top-left corner is at coords, running along xAxis and down along
		/// upVector; the out values give the world extent of the text itself.
		/// </summary>
		public void RenderText(string stringToRender, Font font, Color color, T3DVector coords, T3DVector normal,
							   T3DVector upVector, double lineHeight, out double upSize, out T3DVector xAxis)
		{
			const int width = 1024;
			const int height = 500;

			var backColor = Color.FromArgb( 0, Color.White );

			var textBitmap = new Bitmap( width, height, System.Drawing.Imaging.PixelFormat.Format32bppArgb );

			SizeF size;
			int numLines;

			using ( var g = Graphics.FromImage( textBitmap ) )
			{
				// Measuring with a 1024 pixel layout width wraps long text, and the line count is
				// the measured height divided by the height of one "A", rounded.
				size = g.MeasureString( stringToRender, font, textBitmap.Width );
				numLines = Convert.ToInt32( Math.Round( size.Height / g.MeasureString( "A", font ).Height ) );
			}
			
			// The bitmap is padded up to power-of-two sides for the texture; for example, a 300 by
			// 40 measurement gives 512 by 64.
			var size2 = new Size( Convert.ToInt32( MathHelper.NextPowerOfTwo( size.Width ) ), 
								  Convert.ToInt32( MathHelper.NextPowerOfTwo( size.Height ) ) );

			textBitmap.Dispose();
			textBitmap = new Bitmap( (int)size2.Width, (int)size2.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb );
			using ( var g = Graphics.FromImage( textBitmap ) )
			{
				var brush = new SolidBrush( color );
				g.Clear( backColor );
				g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
				g.DrawString( stringToRender, font, brush, 0, 0 );
				brush.Dispose();
			}

			#region OpenGL texture set up

			GL.Enable( EnableCap.Texture2D );
			var texId = GL.GenTexture();
			GL.BindTexture( TextureTarget.Texture2D, texId );
			GL.TexParameter( TextureTarget.Texture2D, TextureParameterName.TextureMagFilter, (int)TextureMagFilter.Linear );
			GL.TexParameter( TextureTarget.Texture2D, TextureParameterName.TextureMinFilter, (int)TextureMinFilter.Linear );

			var data = textBitmap.LockBits(
					new Rectangle( 0, 0, textBitmap.Width, textBitmap.Height ),
					System.Drawing.Imaging.ImageLockMode.ReadOnly,
					System.Drawing.Imaging.PixelFormat.Format32bppArgb );
			GL.TexImage2D( TextureTarget.Texture2D, 0, PixelInternalFormat.Rgba, textBitmap.Width, textBitmap.Height, 0,
						   OpenTK.Graphics.OpenGL.PixelFormat.Bgra, PixelType.UnsignedByte, data.Scan0 );
			textBitmap.UnlockBits( data );

			#endregion

			// Scales so that the measured text height spans numLines * lineHeight world units; for
			// example, 2 lines, lineHeight 1.5, measured height 40 and texture height 64 give
			// upSize = 64*1.5*2/40 = 4.8, and xSize = 512*4.8/64 = 38.4 keeps the pixel aspect.
			upSize = (float)( textBitmap.Height * lineHeight * numLines / size.Height );
			var xSize = (float)(textBitmap.Width * upSize / textBitmap.Height);
			// The baseline direction is upVector crossed with normal; up is not normalised, so
			// upVector needs unit length for upSize to be a true world height.
			xAxis = upVector.CrossProduct( normal);
			xAxis.Normalize();

			var up = new T3DVector( upVector );
			up.Scale( upSize );
			xAxis.Scale( xSize );

			GL.Color4( GetColor( color ) );
			GL.Enable( EnableCap.Blend );
			GL.BlendFunc( BlendingFactorSrc.SrcAlpha, BlendingFactorDest.OneMinusSrcAlpha );

			GL.Begin( PrimitiveType.Quads );

			// Texture row 0 is the bitmap's top row, so t = 0 sits at coords and t = 1 sits one
			// up-vector below.
			GL.TexCoord2( 0.0f, 1.0f );
			GL.Vertex3( coords.X - up.X, coords.Y - up.Y, coords.Z - up.Z );
			GL.TexCoord2( 1.0f, 1.0f );
			GL.Vertex3( coords.X - up.X + xAxis.X, coords.Y - up.Y + xAxis.Y, coords.Z - up.Z + xAxis.Z );
			GL.TexCoord2( 1.0f, 0.0f );
			GL.Vertex3( coords.X + xAxis.X, coords.Y + xAxis.Y, coords.Z + xAxis.Z );
			GL.TexCoord2( 0.0f, 0.0f );
			GL.Vertex3( coords.X, coords.Y, coords.Z );

			GL.End();

			GL.Disable( EnableCap.Blend );
			GL.Disable( EnableCap.Texture2D );
			// The texture is created and deleted on every call.
			GL.DeleteTexture( texId );

			// Shrinks the outputs from the padded quad to the text's own extent; in the example,
			// upSize becomes 4.8*40/64 = 3.0 and xAxis becomes 38.4*300/512 = 22.5 long.
			upSize *= size.Height / size2.Height;
			xAxis.Scale( size.Width / size2.Width );
			textBitmap.Dispose();
		}
		#endregion

		/// <summary>
		/// Converts the four client corners, (0,0), (W-1,0), (W-1,H-1) and (0,H-1) in GL screen
		/// coordinates, into world points in that order.
		/// </summary>
		public T3DVector[] GetVisibleExtents()
		{
			var extents = new T3DVector[] { new T3DVector(), new T3DVector(), new T3DVector(), new T3DVector() };
			GLScreenToWorld( 0, 0, extents[0] );
			GLScreenToWorld( Width - 1, 0, extents[1] );
			GLScreenToWorld( Width - 1, Height - 1, extents[2] );
			GLScreenToWorld( 0, Height - 1, extents[3] );
			return extents;
		}

		public void ProjectionChanged()
		{
			// The coordinate origin is copied into the viewport before the eye point, centre and
			// up vector are read for the look-at matrix.
			_Viewport.WorldOrigin = _CoordinateOrigin;
			_ModelViewMatrix = Matrix4.LookAt( _Viewport.EyePoint, _Viewport.CentreView, _Viewport.EyeUpVector );
		}

		#region IPrintable Members

		/// <summary>
		/// Paints the view, sets the preview to fit to page, and shows the component link's preview
		/// dialog; the page-settings and margin handlers are attached only around that dialog call
		/// and detached after it returns.
		/// </summary>
		public void PrintPreviewBitmap(PrintingSystem printingSystem1, IWin32Window parentWindow)
		{
			DoPaint();
			printingSystem1.PreviewFormEx.PrintControl.ExecCommand( PrintingSystemCommand.FitToPage );

			printingSystem1.PageSettingsChanged += printingSystem1_PageSettingsChanged;
			printingSystem1.AfterMarginsChange += printingSystem1_AfterMarginsChange;

			var link = new PrintableComponentLink( printingSystem1 );
			link.Component = this;
			link.ShowPreviewDialog( parentWindow );

			printingSystem1.PageSettingsChanged -= printingSystem1_PageSettingsChanged;
			printingSystem1.AfterMarginsChange -= printingSystem1_AfterMarginsChange;
		}

		#endregion
	}
}

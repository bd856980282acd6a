/*
 * Draws a tunnel scan entity's five section sets, either as shaded triangle meshes or as plain
 * closed outlines, plus an optional face surface. The project's Shell visibility flag picks the
 * mode. Meshes are built once in the constructor by stitching each pair of neighbouring profiles
 * into a band of triangles, while the outline mode reads the section lists again on every draw.
 * The shared base surface sets up lighting and maps layer opacity to wireframe, stippled or solid
 * fill, then lets a subclass emit the triangles. A static legend draws one colour key per section
 * type using the same public colour fields as Draw, so changing a field changes both.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;
using Galmevo.EVLibrary;
using Galmevo.EVLibrary.Classes;
using Galmevo.SPTunnels.Classes;
using Galmevo.SPTunnels.Entities;
using Calnoza.Utils;

namespace Galmevo.SPTunnels.ViewObjects
{
	/// <summary>
	/// SPTTunnelScanViewObj extends ViewObject, adding instructions on how to draw and select a SPTTunnelScanEntity
	/// </summary>
	public class SPTTunnelScanViewObj: EVBaseViewObject, IViewObject
	{
		/// <summary>
		/// These static fields are shared by Draw and DrawColourLegend; the face colour below is
		/// not part of the legend.
		/// </summary>
		public static System.Drawing.Color PROFILE_COLOR = System.Drawing.Color.Red;
		public static System.Drawing.Color DESIGNED_COLOR = System.Drawing.Color.Green;
		public static System.Drawing.Color ASDRILLED_COLOR = System.Drawing.Color.DarkMagenta;
		public static System.Drawing.Color BLASTED_COLOR = System.Drawing.Color.Blue;
		public static System.Drawing.Color SHOTCRETE_COLOR = System.Drawing.Color.Orange;
		private System.Drawing.Color  FACE_COLOR = System.Drawing.Color.Cyan;

		/// <summary>
		/// Each mesh field is null when its section list is empty, which is why Draw checks for
		/// null before drawing it.
		/// </summary>
		TunnelScanMeshSurface _ProfileSurface;

		TunnelScanMeshSurface _DesignedSurface;

		TunnelScanMeshSurface _AsDrilledSurface;

		TunnelScanMeshSurface _BlastedSurface;

		TunnelScanMeshSurface _ShotcreteSurface;

		/// <summary>
		/// Stays null when the blasted scan has no face, so the face is then skipped in both modes.
		/// </summary>
		TunnelScanDelaunaySurface _FaceSurface;

		SPTTunnelScanEntity _Scan { get { return Entity as SPTTunnelScanEntity; } }

		/// <summary>
		/// Draw reads visibility flags through this, so it requires the viewer's data owner to be
		/// an SPTProject.
		/// </summary>
		SPTProject _Project { get { return Viewer.DataOwner as SPTProject; } }

		/// <summary>
		/// Constructor - assigns derived data entity, and data display area on screen
		/// </summary>
		/// <param name="scan">Data to display</param>
		/// <param name="viewer">owner of this view</param>
		public SPTTunnelScanViewObj(SPTTunnelScanEntity scan, IDataView viewer)
		{
			Entity = scan;
			Viewer = viewer;

			// The meshes are fixed from here on; only the outline mode in Draw reflects later
			// contents of the section lists.
			_ProfileSurface = MakeSurface(_Scan.Scan.ExtrudedSections);
			_DesignedSurface = MakeSurface(_Scan.Scan.DesignedSections);
			_AsDrilledSurface = MakeSurface(_Scan.Scan.AsDrilledSections);
			_BlastedSurface = MakeSurface(_Scan.Scan.BlastedSections);
			_ShotcreteSurface = MakeSurface(_Scan.Scan.ShotcreteSections);

			if (_Scan.Scan.BlastedScan.Face != null)
			{
				_FaceSurface = new TunnelScanDelaunaySurface(_Scan.Scan.BlastedScan.Face);
			}
		}

		/// <summary>
		/// Draw the object in different modes
		/// </summary>
		/// <param name="mode">The draw mode</param>
		public override void Draw(Set<ViewObjectMode> mode)
		{
			// The Shell flag selects lit meshes; otherwise each visible section set is drawn as
			// line loops.
			if(_Project.ProjectVisibilityMgr.IsVisible(SPTProjectVisibilityType.Shell))
			{
				if(_Project.ProjectVisibilityMgr.IsVisible(SPTProjectVisibilityType.SectionProfile) && 	_ProfileSurface != null)
				{
					_ProfileSurface.Draw(glControl, PROFILE_COLOR, ((BaseLayer)_Scan.Layer).Opacity);
				}
				if(_Project.ProjectVisibilityMgr.IsVisible(SPTProjectVisibilityType.SectionDesigned) && _DesignedSurface != null)
				{
					_DesignedSurface.Draw(glControl, DESIGNED_COLOR, ((BaseLayer)_Scan.Layer).Opacity);
				}
				if(_Project.ProjectVisibilityMgr.IsVisible(SPTProjectVisibilityType.SectionAsDrilled) && _AsDrilledSurface != null)
				{
					_AsDrilledSurface.Draw(glControl, ASDRILLED_COLOR, ((BaseLayer)_Scan.Layer).Opacity);
				}
				if(_Project.ProjectVisibilityMgr.IsVisible(SPTProjectVisibilityType.SectionBlasted) &&  _BlastedSurface != null)
				{
					_BlastedSurface.Draw(glControl, BLASTED_COLOR, ((BaseLayer)_Scan.Layer).Opacity);
				}
				if(_Project.ProjectVisibilityMgr.IsVisible(SPTProjectVisibilityType.SectionShotcrete) && _ShotcreteSurface != null)
				{
					_ShotcreteSurface.Draw(glControl, SHOTCRETE_COLOR, ((BaseLayer)_Scan.Layer).Opacity);
				}
			}
			else
			{
				// No null checks are needed here because an empty section list simply draws
				// nothing.
				if(_Project.ProjectVisibilityMgr.IsVisible(SPTProjectVisibilityType.SectionProfile))
				{
					DrawProfiles(PROFILE_COLOR, _Scan.Scan.ExtrudedSections);
				}

				if(_Project.ProjectVisibilityMgr.IsVisible(SPTProjectVisibilityType.SectionDesigned))
				{
					DrawProfiles(DESIGNED_COLOR, _Scan.Scan.DesignedSections);
				}

				if(_Project.ProjectVisibilityMgr.IsVisible(SPTProjectVisibilityType.SectionAsDrilled))
				{
					DrawProfiles(ASDRILLED_COLOR, _Scan.Scan.AsDrilledSections);
				}

				if(_Project.ProjectVisibilityMgr.IsVisible(SPTProjectVisibilityType.SectionBlasted))
				{
					DrawProfiles(BLASTED_COLOR, _Scan.Scan.BlastedSections);
				}

				if(_Project.ProjectVisibilityMgr.IsVisible(SPTProjectVisibilityType.SectionShotcrete))
				{
					DrawProfiles(SHOTCRETE_COLOR, _Scan.Scan.ShotcreteSections);
				}
			}

			// The face is drawn after either branch, so it appears in both shell and outline
			// modes.
			if (_Project.ProjectVisibilityMgr.IsVisible(SPTProjectVisibilityType.Face) && _FaceSurface != null)
			{
				_FaceSurface.Draw(glControl, FACE_COLOR, ((BaseLayer)_Scan.Layer).Opacity);
			}
		}

		/// <summary>
		/// Do nothing
		/// </summary>
		public override void ShowSelection()
		{
		}

		/// <summary>
		/// Determine the extents of the object in world space
		/// </summary>
		/// <param name="rect">the cumulative extents</param>
		public override void GetExtents(
			T3DRectPrism rect)
		{
			_Scan.GetExtents(rect);
		}

		private void DrawProfiles(
			System.Drawing.Color color,
			List<SPTTunnelScanProfile> profiles)
		{
			// The colour is set once, and every profile drawn by the loop uses it.
			GL.Color3(glControl.GetColor(color));
			foreach (SPTTunnelScanProfile p in profiles)
			{
				DrawProfile(p);
			}
		}

		private void DrawProfile(
			SPTTunnelScanProfile profile)
		{
			// LineLoop joins the last point of the profile back to its first, closing the section
			// outline.
			GL.Begin(PrimitiveType.LineLoop);
			foreach (T3DVector v in profile.Profile)
			{
				GL.Vertex3(glControl.WorldToVector3(v));
			}
			GL.End();
		}

		/// <summary>
		/// All profile vertices are appended in order to one list, so profile i starts at the sum
		/// of the earlier profile sizes; e.g. sizes 4, 5 and 3 give starts 0, 4 and 9. Each
		/// neighbouring pair is then stitched into triangles. A single profile yields vertices but
		/// no triangles.
		/// </summary>
		private TunnelScanMeshSurface MakeSurface(
			List<SPTTunnelScanProfile> profiles)
		{
			if(profiles.Count == 0) { return null; }

			List<T3DVector> verts = new List<T3DVector>();
			foreach (SPTTunnelScanProfile profile in profiles)
			{
				foreach (T3DVector v in profile.Profile)
				{
					verts.Add(v);
				}
			}

			List<EVMeshTriRef> triangleReferences = new List<EVMeshTriRef>();
			int vertexCursor = 0;
			// There are Count minus 1 neighbouring pairs; with sizes 4, 5 and 3 the pairs use
			// offsets (0, 4) and (4, 9).
			for (int i = 0; i < profiles.Count - 1; i++)
			{
				SPTTunnelScanProfile profile1 = profiles[i];
				SPTTunnelScanProfile profile2 = profiles[i + 1];

				int vertexOffset1 = vertexCursor;
				int vertexOffset2 = vertexOffset1 + profile1.Profile.Count;

				MakeSurface(profile1, profile2, vertexOffset1, vertexOffset2, triangleReferences);

				// The second profile of this pair becomes the first profile of the next pair.
				vertexCursor = vertexOffset2;
			}

			return new TunnelScanMeshSurface(verts, triangleReferences);
		}

		/// <summary>
		/// Walks around both closed profiles at once. Each step emits one triangle and moves one
		/// step along one profile, choosing whichever new edge is shorter, so a pair with n1 and n2
		/// vertices gives n1 + n2 triangles.
		/// </summary>
		private void MakeSurface(
			SPTTunnelScanProfile profile1,
			SPTTunnelScanProfile profile2,
			int vertexOffset1,
			int vertexOffset2,
			List<EVMeshTriRef> tri)
		{
			int p1 = 0;
			// Starting profile2 at its vertex nearest to profile1's vertex 0 lines the two loops
			// up, so the band does not twist.
			int p2 = -1;
			{
				// set p2 to closest vertex in profile2 to vertex 0 in profile1
				double best = double.MaxValue;
				for (int i = 0; i < profile2.Profile.Count; i++)
				{
					double dist = T3DVector.Distance3D(profile2.Profile[i], profile1.Profile[p1]);
					if (dist < best)
					{
						best = dist;
						p2 = i;
					}
				}
			}

			int count1 = 0;
			int count2 = 0;
			// Each pass increments exactly one counter, so the loop ends after every vertex of
			// both profiles has been stepped past once; with 4 and 5 vertices it runs 9 times.
			while (count1 < profile1.Profile.Count || count2 < profile2.Profile.Count)
			{
				// The modulo wraps the last vertex back to index 0, which closes the band around
				// the loop.
				int next1 = (p1 + 1) % profile1.Profile.Count;
				int next2 = (p2 + 1) % profile2.Profile.Count;

				bool adv1; // which profile to advance to next
				// When adv1 is true, the code steps along profile2, not profile1. Once profile1 is
				// used up, only profile2 can still move, and the reverse holds in the next branch.
				if (count1 == profile1.Profile.Count)
				{
					adv1 = true;
				}
				else if (count2 == profile2.Profile.Count)
				{
					adv1 = false;
				}
				else
				{
					// Compares the two candidate edges p1 to next2 and next1 to p2; e.g. lengths
					// 1.2 and 1.5 set adv1 to true, giving triangle (p1, next2, p2) and moving p2.
					adv1 = T3DVector.Distance3D(profile1.Profile[p1], profile2.Profile[next2]) <
						T3DVector.Distance3D(profile1.Profile[next1], profile2.Profile[p2]);
				}

				if (adv1)
				{
					// The offsets turn local profile indices into indices in the combined vertex
					// list that the mesh is built from.
					tri.Add(new EVMeshTriRef(p1 + vertexOffset1, next2 + vertexOffset2, p2 + vertexOffset2));
					p2 = next2;
					count2++;
				}
				else
				{
					tri.Add(new EVMeshTriRef(p1 + vertexOffset1, next1 + vertexOffset1, p2 + vertexOffset2));
					p1 = next1;
					count1++;
				}
			}
		}

		/// <summary>
		/// Draw the colour legend
		/// </summary>
		public static void DrawColourLegend(
			EVOpenGLControl glControl)
		{
			// The legend starts 100 pixels in from the width and 20 from the height, and y drops
			// by one text height for each entry.
			int x = glControl.Width - 100;
			int y = glControl.Height - 20;

			RectangleF rect = glControl.MeasureString("A");

			glControl.Prepare2DGraphics();

			DrawOneLine(glControl, PROFILE_COLOR, Properties.strResources.stScanTypeProfile, x, y);
			y -= Convert.ToInt32(rect.Height);

			DrawOneLine(glControl, DESIGNED_COLOR, Properties.strResources.stScanTypeDesigned, x, y);
			y -= Convert.ToInt32(rect.Height);

			DrawOneLine(glControl, ASDRILLED_COLOR, Properties.strResources.stScanTypeAsDrilled, x, y);
			y -= Convert.ToInt32(rect.Height);

			DrawOneLine(glControl, BLASTED_COLOR, Properties.strResources.stScanTypeBlasted, x, y);
			y -= Convert.ToInt32(rect.Height);

			DrawOneLine(glControl, SHOTCRETE_COLOR, Properties.strResources.stScanTypeShotcrete, x, y);
			y -= Convert.ToInt32(rect.Height);

			glControl.End2DGraphics();
		}

		/// <summary>
		/// Draws a 10-pixel colour swatch and starts the label 20 pixels to its right, shifted half
		/// a text height in y.
		/// </summary>
		private static void DrawOneLine(
			EVOpenGLControl glControl,
			System.Drawing.Color col,
			string s,
			int x,
			int y)
		{
			GL.Color3(glControl.GetColor(col));

			GL.Begin(PrimitiveType.Lines);
			GL.Vertex2(x, y);
			GL.Vertex2(x + 10, y);
			GL.End();

			RectangleF rect = glControl.MeasureString("A");
			glControl.DrawString(s, new Point(x + 20, y + Convert.ToInt32(rect.Height) / 2), glControl.GetColor(col));
		}
	}

	/// <summary>
	/// Draw sets the colour, lighting, polygon mode and stipple, calls the subclass's
	/// DrawTriangles, and then turns the lighting and stipple back off.
	/// </summary>
	abstract class TunnelScanBaseSurface
	{
		/// <summary>
		/// This should be derived to draw the actual triangles using
		/// glVertex3.
		/// </summary>
		/// <param name="glControl">The control.</param>
		protected abstract void DrawTriangles(EVOpenGLControl glControl);

		/// <summary>
		/// Draws the Surface
		/// </summary>
		/// <param name="glControl">The control.</param>
		public void Draw(EVOpenGLControl glControl, System.Drawing.Color color, double opacity)
		{
			GL.Color3(glControl.GetColor(color));
			GL.LineWidth(1);
			glControl.SetLineStyle(Galmevo.EVLibrary.BaseLayer.LayerLineStyle.Solid);

			// set up lighting for this surface to make it look 3d

			// light comes from behind your right shoulder

			Vector3 vUp = new Vector3(glControl.Viewport.EyeUpVector);
			vUp.Normalize();
			Vector3 vCross = Vector3.Cross(glControl.Viewport.EyeLine, glControl.Viewport.EyeUpVector);

			vCross.Normalize();

			// The light sits at the eye point, moved EyeDistance along the unit up vector and
			// EyeDistance along the unit vector from the cross product of the eye line and the up
			// vector.
			Vector3 lightvector = Vector3.Add(Vector3.Add(new Vector3(glControl.Viewport.EyePoint), Vector3.Multiply(vUp, (float)glControl.Viewport.EyeDistance)), Vector3.Multiply(vCross, (float)glControl.Viewport.EyeDistance));

			GL.Enable(EnableCap.Lighting);

			float[] ambient = {0.2f, 0.2f, 0.2f, 1};
			GL.LightModel(LightModelParameter.LightModelAmbient, ambient);
			GL.LightModel(LightModelParameter.LightModelLocalViewer, 0);
			// Two-sided lighting lights triangles whichever way their computed normals point.
			GL.LightModel(LightModelParameter.LightModelTwoSide, 1);

			GL.Enable(EnableCap.Light0);
			GL.Light(LightName.Light0, LightParameter.Position, new Vector4(lightvector));
			GL.Light(LightName.Light0, LightParameter.Diffuse, (Color4)color);
			GL.Light(LightName.Light0, LightParameter.Ambient, (Color4)color);

			// Allow transparency for different opacity values
			// Use both line drawing and polygon stipples

			// Opacity conditions
			bool showStipple = opacity >= 20d && opacity < 80d;
			// Opacity below 20 draws wireframe, 20 to below 80 draws a fill with a 25, 50 or 75
			// percent stipple, and 80 or more draws a solid fill; e.g. 45 gives a fill with
			// Stipple50.
			bool showLine = opacity >= 20d;

			if (showLine)
			{
				GL.PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Fill);
			}
			else
			{
				GL.PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Line);
			}

			if (showStipple)
			{
				GL.Enable(EnableCap.PolygonStipple);

				if (opacity < 40)
				{
					GL.PolygonStipple(OpenGLPolygonStipple.Stipple25);
				}
				else if (opacity < 60)
				{
					GL.PolygonStipple(OpenGLPolygonStipple.Stipple50);
				}
				else if (opacity < 80)
				{
					GL.PolygonStipple(OpenGLPolygonStipple.Stipple75);
				}
			}

			DrawTriangles(glControl);

			GL.Disable(EnableCap.Lighting);
			GL.Disable(EnableCap.Light0);

			if (showStipple)
			{
				GL.Disable(EnableCap.PolygonStipple);
			}

			// Reports any OpenGL error raised while the surface was drawn.
			EVOpenGLControl.CheckError("after TunnelScanSimpleSurface.Draw");
		}

		protected TunnelScanBaseSurface() { }
	}


	/// <summary>
	/// Draws only triangles that are both valid and visible, each with the normal taken from its
	/// world plane equation.
	/// </summary>
	class TunnelScanDelaunaySurface : TunnelScanBaseSurface
	{
		/// <summary>
		/// Draws the Delaunay Surface.
		/// </summary>
		/// <param name="glControl">The control.</param>
		protected override void DrawTriangles(EVOpenGLControl glControl)
		{
			GL.Begin(PrimitiveType.Triangles);

			double a = 0, b = 0, c = 0, d = 0;

			foreach (DelTriangle t in _Delaunay.Triangles)
			{
				if (t.IsValid() && t.IsVisible())
				{
					t.GetWorldPlaneEq(ref a, ref b, ref c, ref d);

					GL.Normal3(a, b, c);

					// The triangle's corners are read through indices 1 to 3, and negative vertex
					// references are skipped.
					for (int v = 1; v < 4; v++)
					{
						if (t.GetV(v) >= 0)
						{
							T3DVector t1 = _Delaunay.GetWorldPoint(t.GetV(v));
							// Points are sent relative to the control's origin, the same shift the
							// mesh surface applies.
							GL.Vertex3(
								t1.X - glControl.Origin.X,
								t1.Y - glControl.Origin.Y,
								t1.Z - glControl.Origin.Z);
						}
					}
				}
			}
			GL.End();
		}

		/// <summary>
		/// initializes a new <see cref="TunnelScanDelaunaySurface"/> instance.
		/// </summary>
		/// <param name="delaunay">The delaunay.</param>
		public TunnelScanDelaunaySurface(
			EVDelaunay delaunay)
		{
			_Delaunay = delaunay;
		}

		private EVDelaunay _Delaunay;
	}

	/// <summary>
	/// Holds one shared vertex list and triangles that index into it by position, in the form built
	/// by SPTTunnelScanViewObj.MakeSurface.
	/// </summary>
	class TunnelScanMeshSurface : TunnelScanBaseSurface
	{
		private List<T3DVector> _Vertices = new List<T3DVector>();

		private List<EVMeshTriRef> _Faces = new List<EVMeshTriRef>();

		/// <summary>
		/// initializes a new <see cref="TunnelScanMeshSurface"/> instance.
		/// </summary>
		/// <param name="vertices">The vertices.</param>
		/// <param name="faces">The faces.</param>
		public TunnelScanMeshSurface(
			List<T3DVector> vertices,
			List<EVMeshTriRef> faces)
		{
			// The lists passed in are stored as given and replace the empty lists the fields start
			// with.
			_Vertices = vertices;
			_Faces = faces;
		}

		/// <summary>
		/// Draws the Triangle Surface.
		/// </summary>
		/// <param name="glControl">The control.</param>
		protected override void DrawTriangles(EVOpenGLControl glControl)
		{
			GL.Begin(PrimitiveType.Triangles);

			for (int tri = 0; tri < _Faces.Count; tri++)
			{
				EVMeshTriRef t = _Faces[tri];

				T3DVector a = _Vertices[t._Vertices[0]];
				T3DVector b = _Vertices[t._Vertices[1]];
				T3DVector c = _Vertices[t._Vertices[2]];

				// The normal comes from (b − a) × (c − a), so the vertex order chosen by the
				// stitching decides which way it faces.
				T3DVector normal = T3DVector.CrossProduct(b.Sub(a), c.Sub(a));
				normal.Normalize();

				GL.Normal3(normal.X, normal.Y, normal.Z);

				GL.Vertex3(a.X - glControl.Origin.X, a.Y - glControl.Origin.Y, a.Z - glControl.Origin.Z);
				GL.Vertex3(b.X - glControl.Origin.X, b.Y - glControl.Origin.Y, b.Z - glControl.Origin.Z);
				GL.Vertex3(c.X - glControl.Origin.X, c.Y - glControl.Origin.Y, c.Z - glControl.Origin.Z);
			}

			GL.End();
		}
	}
}

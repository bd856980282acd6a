/*
 * Tests for the EVLibrary geometry and editing code: UTM conversion, polyline offset and search
 * along, Delaunay and Voronoi surfaces, meshes, triangles, a median filter, DXF output and map
 * data save and load. Several tests add entities to the default layer of a BaseEntityOwner and
 * show an EVOpenGLControl in a 200 by 200 form through ShowView. They then drive it with screen
 * points from WorldToScreen to read rendered pixels, pick entities, or feed mouse events to tools
 * run by a ToolManager. Those tests show real forms and render with OpenGL. One test answers a
 * modal dialog from a timer that ticks on the message loop.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using OpenTK.Graphics.OpenGL;
using Galmevo.EVLibrary;
using Galmevo.EVLibrary.Classes;
using Galmevo.EVLibrary.Coordinates;
using Xunit;

namespace Galmevo.Tests
{
    public class EVLibraryTests
    {
        [Fact]
        public void LatitudeLongitudeToUtmAndBack()
        {
            // Perth, zone 50 south.
            var utm = new EVUTMCalc(50, false);
            // Latitude comes before longitude, in degrees. South of the equator the northing
            // includes a false northing, which puts Perth between 6464000 and 6466000.
            utm.GeoToUTM(-31.9523, 115.8613, out double easting, out double northing);
            Assert.InRange(easting, 391000, 393000);
            Assert.InRange(northing, 6464000, 6466000);

            // The inverse must return the input to five decimal places of a degree.
            utm.UtmToGeo(easting, northing, out double lat, out double lon);
            Assert.Equal(-31.9523, lat, 5);
            Assert.Equal(115.8613, lon, 5);
        }

        [Fact]
        public void UtmOfTheCentralMeridianOnTheEquatorIsTheFalseOrigin()
        {
            // Zone 31 spans 0 to 6 degrees east, so 3 degrees east is its central meridian, and
            // the second argument here asks for the northern hemisphere.
            var utm = new EVUTMCalc(31, true);
            // On the central meridian at the equator the easting is the 500000 m false easting.
            // With no false northing in the north, the northing is 0.
            utm.GeoToUTM(0.0, 3.0, out double easting, out double northing);
            Assert.Equal(500000.0, easting, 3);
            Assert.Equal(0.0, northing, 3);
        }

        [Fact]
        public void PolylineOffsetToTheRightKeepsTheDistance()
        {
            // An L: east 10 m, then north 10 m; its right side is south, then east.
            var line = new EVPolyline(false, new[] { new T3DVector(0, 0, 5), new T3DVector(10, 0, 5), new T3DVector(10, 10, 5) });
            // Offsets the open L by 2 m, and the third argument true selects the right-hand side.
            EVPolyline offset = PolylineOffset.CreateLine(line, 2, true);

            Assert.NotNull(offset);
            Assert.False(offset.Closed);
            Assert.True(offset.CoordsList.Count >= 2);
            var probe = new T3DVector();
            foreach (T3DVector p in offset.CoordsList)
            {
                // FindClosestApproachSegment returns the distance to a segment and writes the
                // closest point into probe, which is not checked here.
                double d1 = EVGeometricAlgor.FindClosestApproachSegment(p, line.CoordsList[0], line.CoordsList[1], probe, out _);
                double d2 = EVGeometricAlgor.FindClosestApproachSegment(p, line.CoordsList[1], line.CoordsList[2], probe, out _);
                // Every offset vertex must stay about 2 m from both legs, with 0.1 m of slack, so
                // no vertex may cut back toward the corner.
                Assert.True(Math.Min(d1, d2) > 1.9);
                // On the line 2 m south of the first leg or 2 m east of the second (mitred corner at 12, -2).
                Assert.True(Math.Abs(p.Y + 2) < 0.01 || Math.Abs(p.X - 12) < 0.01, p.ToString());
                // The offset is made in plan and keeps the input height of 5.
                Assert.Equal(5, p.Z, 6);
                // Right of the line: below the first leg or east of the second.
                Assert.True(p.Y < 0 || p.X > 10);
            }
        }

        [Fact]
        public void PointsAreTriangulatedIntoASurfaceCoveringTheirHull()
        {
            // A 10 x 10 square with two points inside: the hull's area is 100.
            var points = new[]
            {
                new T3DVector(0, 0, 1), new T3DVector(10, 0, 2), new T3DVector(10, 10, 3), new T3DVector(0, 10, 4),
                new T3DVector(4, 5, 5), new T3DVector(7, 3, 6), new T3DVector(4, 5, 9)
            };
            // Two inputs share the plan position (4, 5), which is why the surface counts 6 points
            // and not 7.
            var surface = new EVDelaunay(points, true);

            Assert.Equal(6, surface.NumPoints);
            // A triangulation of n points with h on the hull has 2n - h - 2 triangles.
            Assert.Equal(2 * 6 - 4 - 2, surface.Triangles.Count);
            double area = 0;
            foreach (DelTriangle t in surface.Triangles)
            {
                Assert.True(t.IsValid());
                var tri = new System.Collections.Generic.List<T3DVector> { surface.GetWorldPoint(t.GetV(1)), surface.GetWorldPoint(t.GetV(2)), surface.GetWorldPoint(t.GetV(3)) };
                // Each triangle's plan area must be positive, so all triangles come out with one
                // winding and none is degenerate.
                double a = EVGeometricAlgor.Get2DArea(tri);
                Assert.True(a > 0);
                area += a;
            }
            // The triangles tile the hull without gaps or overlaps, so their areas add up to the
            // 10 x 10 square.
            Assert.Equal(100, area, 6);
            // The surface carries the points' heights: halfway along the bottom edge Z is 1.5.
            Assert.True(surface.CalcElevation(5, 0, out double z));
            // (5, 0) lies on the edge from (0,0,1) to (10,0,2), so linear interpolation gives 1.5.
            Assert.Equal(1.5, z, 6);
            // (11, 5) lies outside the hull, where no triangle holds it, so no elevation is found.
            Assert.False(surface.CalcElevation(11, 5, out _));
        }

        /// <summary>
        /// Shows the form, then lets Application.DoEvents handle the pending show and layout
        /// messages before the owner attaches the view. ZoomAll then fits the owner's entities into
        /// the 200 by 200 client area, so a world point maps to a pixel inside the view.
        /// </summary>
        private static EVOpenGLControl ShowView(Form form, BaseEntityOwner owner)
        {
            // The view reads the user's display settings, as in the program.
            TestPreferences.Fresh("EVLibraryTests");
            var view = new EVOpenGLControl { Dock = DockStyle.Fill, BackColor = Color.White };
            form.ClientSize = new Size(200, 200);
            form.Controls.Add(view);
            form.Show();
            Application.DoEvents();
            owner.AttachView(view);
            view.InvalidateView();
            view.ZoomAll();
            return view;
        }

        [Fact]
        public void OpenGLViewDrawsALineIntoItsFrame()
        {
            var owner = new BaseEntityOwner();
            ILayer layer = owner.LayerManager.DefaultLayer;
            layer.LayerColor = Color.Red;
            var line = new PolylineClass(PolylineClassType.Polyline, layer, new[] { new T3DVector(0, 50, 0), new T3DVector(100, 50, 0) });
            owner.AddEntity(line, true);
            owner.SelectNone(false);

            using (var form = new Form())
            {
                EVOpenGLControl view = ShowView(form, owner);
                // The frame is read back after the scene is drawn, before it is shown.
                int red = -1;
                // The callback runs after the scene is drawn and before the buffers swap, so it
                // reads the back buffer.
                view.AfterRender = gl =>
                {
                    Point mid = gl.WorldToScreen(new T3DVector(50, 50, 0));
                    var pixels = new byte[gl.Width * 3];
                    GL.ReadBuffer(ReadBufferMode.Back);
                    // OpenGL counts rows from the bottom and screen Y from the top, so the row
                    // under the line's midpoint is Height - 1 - mid.Y.
                    GL.ReadPixels(0, gl.Height - 1 - mid.Y, gl.Width, 1, OpenTK.Graphics.OpenGL.PixelFormat.Rgb, PixelType.UnsignedByte, pixels);
                    red = 0;
                    for (int x = 0; x < gl.Width; x++)
                        if (pixels[3 * x] > 200 && pixels[3 * x + 1] < 80 && pixels[3 * x + 2] < 80) red++;
                };
                view.DoPaint();

                // ZoomAll fits the 100 m line across the view, so more than half the pixels on its
                // row should be red.
                Assert.True(red > view.Width / 2, "red pixels on the line's row: " + red);
            }
        }

        [Fact]
        public void PointAddedToALayerIsPickedAtItsPlace()
        {
            var owner = new BaseEntityOwner();
            ILayer layer = owner.LayerManager.DefaultLayer;
            var a = new PointClass(new T3DVector(10, 10, 0), layer);
            var b = new PointClass(new T3DVector(90, 80, 0), layer);
            owner.AddEntity(a, true);
            owner.AddEntity(b, true);
            owner.SelectNone(false);
            Assert.Contains(a, layer.Entities());

            using (var form = new Form())
            {
                EVOpenGLControl view = ShowView(form, owner);
                Point at = view.WorldToScreen(b.Coords);

                // A pick at b's own pixel must return the view object that wraps b.
                Assert.True(view.TestPickObject(at.X, at.Y, out object picked, out _, false));
                Assert.Same(b, ((EVBaseViewObject)picked).Entity);
                Point between = view.WorldToScreen(new T3DVector(50, 45, 0));
                // The world point (50, 45) lies far from both points in screen terms, so nothing
                // is picked.
                Assert.False(view.TestPickObject(between.X, between.Y, out _, out _, false));
            }
        }

        [Fact]
        public void SelectToolSelectsThePointClickedOn()
        {
            var owner = new BaseEntityOwner();
            ILayer layer = owner.LayerManager.DefaultLayer;
            var a = new PointClass(new T3DVector(10, 10, 0), layer);
            var b = new PointClass(new T3DVector(90, 80, 0), layer);
            owner.AddEntity(a, true);
            owner.AddEntity(b, true);
            owner.SelectNone(false);

            using (var form = new Form())
            using (var bars = new DevExpress.XtraBars.BarManager())
            {
                EVOpenGLControl view = ShowView(form, owner);
                // The manager gets the owner, the view, a bar manager and the parent form before
                // the tool is added and made current.
                var manager = new ToolManager { EntityOwner = owner, EditView = view, _BarManager = bars, _ParentForm = form };
                var tool = new SelectTool();
                manager.AddTool(tool);
                manager.CurrentTool = tool;

                Point at = view.WorldToScreen(a.Coords);
                var click = new MouseEventArgs(MouseButtons.Left, 1, at.X, at.Y, 0);
                // A full click is a press followed by a release at the same pixel.
                tool.MouseDown(click);
                tool.MouseUp(click);

                Assert.True(owner.IsSelected(a));
                Assert.False(owner.IsSelected(b));
                // The click selects only a, and b stays unselected.
                Assert.Equal(1, owner.SelectionCount);
            }
        }

        /// <summary>The world point the view puts under a screen point, as a tool reads a click.</summary>
        private static T3DVector WorldAt(EVOpenGLControl view, Point at)
        {
            var world = new T3DVector();
            view.ScreenToWorld(at.X, at.Y, world);
            return world;
        }

        [Fact]
        public void CircleDrawnByItsToolIsWrittenToDxfWithItsCentreRadiusAndColour()
        {
            var owner = new BaseEntityOwner();
            ILayer layer = owner.LayerManager.DefaultLayer;
            layer.LayerColor = Color.Red;
            // The two corner points give ZoomAll an extent from (0,0) to (100,100) for the clicks
            // to land in.
            owner.AddEntity(new PointClass(new T3DVector(0, 0, 0), layer), true);
            owner.AddEntity(new PointClass(new T3DVector(100, 100, 0), layer), true);
            owner.SelectNone(false);

            using (var form = new Form())
            using (var bars = new DevExpress.XtraBars.BarManager())
            {
                EVOpenGLControl view = ShowView(form, owner);
                var manager = new ToolManager { EntityOwner = owner, EditView = view, _BarManager = bars, _ParentForm = form };
                var tool = new CircleTool();
                manager.AddTool(tool);
                manager.CurrentTool = tool;

                Point centre = view.WorldToScreen(new T3DVector(50, 50, 0));
                Point rim = view.WorldToScreen(new T3DVector(80, 50, 0));
                // The expected centre and rim are taken back through ScreenToWorld from the
                // clicked pixels, because the tool reads the click and not the exact world points
                // (50,50) and (80,50), which pixel rounding moves.
                T3DVector c = WorldAt(view, centre);
                T3DVector r = WorldAt(view, rim);
                tool.MouseDown(new MouseEventArgs(MouseButtons.Left, 1, centre.X, centre.Y, 0));
                // The first press sets the centre and the second sets a point on the rim, which
                // adds the circle to the layer.
                tool.MouseDown(new MouseEventArgs(MouseButtons.Left, 1, rim.X, rim.Y, 0));

                CircleClass circle = layer.Entities().OfType<CircleClass>().Single();
                double radius = Math.Sqrt((r.X - c.X) * (r.X - c.X) + (r.Y - c.Y) * (r.Y - c.Y) + (r.Z - c.Z) * (r.Z - c.Z));
                Assert.Equal(radius, circle.Radius, 6);

                var sb = new System.Text.StringBuilder();
                EVDxfHelper.Initialise();
                Assert.True(EVDxfHelper.WriteDXFEntity(sb, circle, false));
                // DXF text alternates a group code line and a value line, separated here by CRLF.
                string[] lines = sb.ToString().Split(new[] { "\r\n" }, StringSplitOptions.None);
                var groups = new System.Collections.Generic.Dictionary<int, string>();
                // Maps each group code to its value, and a later repeat of a code would overwrite
                // an earlier one.
                for (int i = 0; i + 1 < lines.Length; i += 2) groups[int.Parse(lines[i].Trim())] = lines[i + 1];
                Assert.Equal("CIRCLE", groups[0]);
                // Group 62 is the colour number, and 1 is red in the DXF colour index that matches
                // the layer colour.
                Assert.Equal("1", groups[62]);
                // Groups 10 and 20 hold the centre X and Y and group 40 holds the radius, all
                // written with a dot decimal, so they are parsed with the invariant culture.
                Assert.Equal(c.X, double.Parse(groups[10], System.Globalization.CultureInfo.InvariantCulture), 6);
                Assert.Equal(c.Y, double.Parse(groups[20], System.Globalization.CultureInfo.InvariantCulture), 6);
                Assert.Equal(radius, double.Parse(groups[40], System.Globalization.CultureInfo.InvariantCulture), 6);
            }
        }

        [Fact]
        public void DxfObjectAxesOfATiltedNormalAreAnOrthonormalFrameAroundIt()
        {
            var normal = new T3DVector(1, 2, 2);
            // The normal (1, 2, 2) has length 3, so the object Z axis should map to (1/3, 2/3,
            // 2/3).
            T3DTransMatrix m = EVDxfHelper.CalcArbitraryAxes(normal);
            var z = new T3DVector(0, 0, 1);
            m.ApplyTo(z);
            Assert.Equal(1.0 / 3, z.X, 9);
            Assert.Equal(2.0 / 3, z.Y, 9);
            Assert.Equal(2.0 / 3, z.Z, 9);
            var x = new T3DVector(1, 0, 0);
            m.ApplyTo(x);
            // The object X axis lies in the world XY plane for a normal away from the Z axis.
            Assert.Equal(0, x.Z, 9);
            // The X axis must be perpendicular to the normal, and with Z at 0 its plan length must
            // be 1.
            Assert.Equal(0, x.X * z.X + x.Y * z.Y + x.Z * z.Z, 9);
            Assert.Equal(1, Math.Sqrt(x.X * x.X + x.Y * x.Y), 9);
        }

        [Fact]
        public void DimensionToolMeasuresBetweenTwoClicks()
        {
            var owner = new BaseEntityOwner();
            ILayer layer = owner.LayerManager.DefaultLayer;
            owner.AddEntity(new PointClass(new T3DVector(0, 0, 0), layer), true);
            owner.AddEntity(new PointClass(new T3DVector(100, 100, 0), layer), true);
            owner.SelectNone(false);

            using (var form = new Form())
            using (var bars = new DevExpress.XtraBars.BarManager())
            {
                EVOpenGLControl view = ShowView(form, owner);
                var manager = new ToolManager { EntityOwner = owner, EditView = view, _BarManager = bars, _ParentForm = form };
                var tool = new MeasurementTool(null, true, layer);
                manager.AddTool(tool);
                manager.CurrentTool = tool;

                Point a = view.WorldToScreen(new T3DVector(10, 20, 0));
                Point b = view.WorldToScreen(new T3DVector(40, 60, 0));
                T3DVector wa = WorldAt(view, a);
                T3DVector wb = WorldAt(view, b);
                tool.MouseDown(new MouseEventArgs(MouseButtons.Left, 1, a.X, a.Y, 0));
                // A move between the two presses, as a user would make it, with no button held.
                tool.MouseMove(new MouseEventArgs(MouseButtons.None, 0, b.X, b.Y, 0));
                tool.MouseDown(new MouseEventArgs(MouseButtons.Left, 1, b.X, b.Y, 0));

                EVDimensionClass dim = layer.Entities().OfType<EVDimensionClass>().Single();
                // From (10,20) to (40,60) is sqrt(30^2 + 40^2) = 50 m. The exact check uses the
                // pixel-rounded world points, and the range allows for that rounding.
                Assert.Equal(EVGeometricAlgor.Distance3D(wa, wb), dim.Length, 6);
                Assert.InRange(dim.Length, 49, 51);
                // Clearing the current tool takes the measurement tool off the view before the
                // forms are closed.
                manager.CurrentTool = null;
                // the workbox the tool keeps for reuse goes with its window, as when the program closes
                foreach (Form left in Application.OpenForms.Cast<Form>().Where(f => f != form).ToList()) left.Dispose();
            }
        }

        [Fact]
        public void VoronoiRegionOfAPointInAGridIsTheSquareHalfwayToItsNeighbours()
        {
            var points = new System.Collections.Generic.List<T3DVector>();
            for (int i = -1; i <= 1; i++)
                for (int j = -1; j <= 1; j++)
                    points.Add(new T3DVector(10 * i + 0.01 * j, 10 * j, 0));
            var surface = new EVDelaunay(points, true);
            // The centre is found by position because the surface's point numbering is not assumed
            // to follow the input order.
            int centre = Enumerable.Range(0, surface.NumPoints).Single(k => Math.Abs(surface.GetPt(k).X) < 1 && Math.Abs(surface.GetPt(k).Y) < 1);

            var region = surface.GetVoronoiPolygon(centre, out var tris);

            // The region has one vertex for each triangle around the centre point.
            Assert.Equal(tris.Count, region.Count);
            // Neighbours 10 m away put the cell edges about 5 m out, which gives a 10 x 10 square
            // of area 100. The jitter moves the vertices only slightly.
            Assert.Equal(100, EVGeometricAlgor.Get2DArea(region), 1);
            Assert.All(region, v => Assert.InRange(Math.Max(Math.Abs(v.X), Math.Abs(v.Y)), 4.9, 5.1));
            Assert.Equal(10, surface.FindDistanceToNearestNeighbour(centre), 1);
        }
    
        [Fact]
        public void RotatedSurfaceOfAVerticalFaceHasTheTrianglesOfTheFlatOne()
        {
            // Plan points (x, y, height) stood up on a face along world X and Z, seen from in front.
            var flatPts = new System.Collections.Generic.List<T3DVector>
            {
                new T3DVector(0, 0, 0.1), new T3DVector(4, 0, 0.3), new T3DVector(8, 1, 0.2), new T3DVector(1, 3, 0.5),
                new T3DVector(5, 4, 0.4), new T3DVector(9, 5, 0.1), new T3DVector(2, 7, 0.3), new T3DVector(6, 8, 0.2)
            };
            // Maps each plan point (x, y, h) to world (100 + x, 50 - h, 20 + y), so plan Y becomes
            // world Z and height is measured toward negative world Y.
            var facePts = flatPts.Select(p => new T3DVector(100 + p.X, 50 - p.Z, 20 + p.Y)).ToList();
            var flat = new EVDelaunay(flatPts);

            var face = new EVRotatedDelaunay(facePts, new T3DVector(104, -10, 24), new T3DVector(104, 0, 24), new T3DVector(0, 0, 1), false);

            // Each triangle becomes its three vertex numbers in sorted order, so the comparison
            // ignores where a triangle starts and its winding. It does depend on both surfaces
            // numbering the points as the input lists do.
            Func<EVDelaunay, System.Collections.Generic.HashSet<string>> tris = d => new System.Collections.Generic.HashSet<string>(
                d.Triangles.Select(t => string.Join(",", new[] { t.GetV(1), t.GetV(2), t.GetV(3) }.OrderBy(v => v))));
            Assert.Equal(flat.NumValidTri, face.NumValidTri);
            Assert.True(tris(flat).SetEquals(tris(face)));
            for (int i = 0; i < facePts.Count; i++)
                Assert.True(face.GetWorldPoint(i).Equals(facePts[i], 1e-9));
            var copy = (EVRotatedDelaunay)face.Clone();
            // A clone must carry the world points as well, checked here on the last one.
            Assert.True(copy.WorldPoints().Last().Equals(facePts.Last(), 1e-9));
        }

        // A closed square (perimeter 40): 35 m along lies on the closing edge from (0,10) back to
        // (0,0), 5 m down it, heading south.
        [Fact]
        public void ClosedPolylineFindsAPointOnItsClosingEdge()
        {
            var square = new EVPolyline(true, new[] { new T3DVector(0, 0, 0), new T3DVector(10, 0, 0), new T3DVector(10, 10, 0), new T3DVector(0, 10, 0) });

            // FindPointAlong also returns the heading at that point in radians.
            T3DVector p = square.FindPointAlong(35, out double angle);

            Assert.NotNull(p);
            Assert.True(p.Equals(new T3DVector(0, 5, 0), 1e-9), p.ToString());
            Assert.Equal(-Math.PI / 2, angle, 9);
        }

        // An arc as the DXF reader makes it, a quarter turn from 0 to 90 degrees: its points run
        // from the start angle to the end angle itself.
        [Fact]
        public void ArcPointsRunFromItsStartAngleToItsEndAngle()
        {
            ILayer layer = new BaseEntityOwner().LayerManager.DefaultLayer;
            // Centre, unit normal, radius 50 and the layer, followed by the start and end angles
            // in radians.
            var arc = new CircleClass(new T3DVector(0, 0, 0), new T3DVector(0, 0, 1).Normalized(), 50, layer, 0, Math.PI / 2);

            // The first and last points are a quarter turn apart: 50 * sqrt(2) from each other.
            Assert.True(arc.GetVertex(0).Equals(new T3DVector(50, 0, 0), 1e-3), arc.GetVertex(0).ToString());
            // The chord of a quarter turn at radius 50 is 50 * sqrt(2), about 70.711, compared to
            // three decimals.
            Assert.Equal(50 * Math.Sqrt(2), T3DVector.Distance3D(arc.GetVertex(0), arc.GetVertex(arc.VertexCount - 1)), 3);
        }

        // A steady rise has no spikes to remove: each filtered value stays the sample's own.
        [Fact]
        public void MedianFilterLeavesASteadyRiseInPlace()
        {
            double[] raw = { 1, 2, 3, 4, 5, 6, 7, 8 };

            // With reflection every value is kept, the two end samples included.
            Assert.Equal(raw, MedianFilter.Filter(raw, 2));
            // Without reflection the two end samples see a mirrored window; the inner ones keep their value.
            Assert.Equal(raw.Skip(1).Take(6), MedianFilter.FilterNoReflection(raw, 1).Skip(1).Take(6));
        }

        // A copy of a surface (as copy and paste makes it) spans the same box as the surface.
        [Fact]
        public void CopiedMeshHasTheExtentsOfItsSource()
        {
            // Two triangles cover a 10 by 20 rectangle whose corner heights run from 1 to 4.
            var vertices = new System.Collections.Generic.List<T3DVector> { new T3DVector(0, 0, 1), new T3DVector(10, 0, 2), new T3DVector(10, 20, 3), new T3DVector(0, 20, 4) };
            var faces = new System.Collections.Generic.List<EVMeshTriRef> { new EVMeshTriRef(0, 1, 2), new EVMeshTriRef(0, 2, 3) };
            var mesh = new EVConnectedMesh(vertices, faces);

            var copy = (EVConnectedMesh)mesh.Clone();

            var box = new T3DRectPrism();
            copy.GetExtents(box);
            Assert.True(box.Valid);
            Assert.True(box.MinPt.Equals(new T3DVector(0, 0, 1), 1e-9), box.MinPt.ToString());
            Assert.True(box.MaxPt.Equals(new T3DVector(10, 20, 4), 1e-9), box.MaxPt.ToString());
            // The convex hull of the copy is the rectangle's four corners.
            Assert.Equal(4, copy.GetConvexHull().Count);
        }

        // A point just outside the first edge (p1 to p2) is outside that edge, as the out-edge
        // overload names it, and inside the other two.
        [Fact]
        public void PointOutsideATriangleEdgeIsOutsideThatEdgeOnly()
        {
            var tri = new SimpleTriangle(new T3DVector(0, 0, 0), new T3DVector(10, 0, 0), new T3DVector(0, 10, 0));
            var p = new T3DVector(5, -1, 0);

            // (5, -1) lies below the edge from (0,0) to (10,0), and the out parameter names that
            // edge as 0.
            Assert.False(tri.IsWithin(p, out int edge));
            Assert.Equal(0, edge);
            // This overload tests the point against one edge only, so it fails for edge 0 and
            // passes for edges 1 and 2.
            Assert.False(tri.IsWithin(p, edge));
            Assert.True(tri.IsWithin(p, 1));
            Assert.True(tri.IsWithin(p, 2));
        }

        // An arc saved into map data and loaded back keeps its start and sweep angles.
        [Fact]
        public void MapArcKeepsItsAnglesThroughSaveAndLoad()
        {
            var map = new Galmevo.Blis.Coordinates.MapData();
            map.Add("Arcs", new Galmevo.Blis.Coordinates.CircleObject(new Galmevo.Blis.Coordinates.Vector3D(0, 0, 0), Color.Red,
                new Galmevo.Blis.Coordinates.Vector3D(0, 0, 1), 5, Galmevo.Blis.Coordinates.LineType.Solid, 1, 30, 90));
            var stream = new System.IO.MemoryStream();
            map.BinarySave(new System.IO.BinaryWriter(stream));
            // The stream is rewound so the load reads from the first byte that was saved.
            stream.Position = 0;

            var loaded = new Galmevo.Blis.Coordinates.MapData();
            loaded.BinaryLoad(new System.IO.BinaryReader(stream));

            var arc = (Galmevo.Blis.Coordinates.CircleObject)loaded["Arcs"].Items[0];
            Assert.Equal(30, arc.StartAngle);
            Assert.Equal(90, arc.SweepAngle);
            Assert.Equal(5, arc.Radius);
        }

        // Moving the origin to (100, 0, 0) at scale 2 puts a point 10 m east of the origin 20 m
        // east of the new place.
        [Fact]
        public void TransformCoordinatesScalesAboutTheNewLocation()
        {
            var owner = new BaseEntityOwner();
            var point = new PointClass(new T3DVector(10, 0, 0), owner.LayerManager.DefaultLayer);
            owner.AddEntity(point, true);
            // The point is selected so the transform applies to it.
            owner.Select(point, true, false);

            using (var timer = new System.Windows.Forms.Timer { Interval = 200 })
            {
                // TransformCoordinates opens a modal dialog and waits. This timer ticks on the UI
                // thread inside that dialog's message loop, and returns until the dialog is open.
                timer.Tick += (s, e) =>
                {
                    Form dialog = Application.OpenForms.OfType<Galmevo.EVLibrary.Forms.frmTransformCoordsDlg>().FirstOrDefault();
                    if (dialog == null)
                        return;
                    // Stopped first so later ticks cannot act on the dialog again.
                    timer.Stop();
                    // The boxes are taken in the order of the dialog's Controls collection, which
                    // this test relies on.
                    TextBox[] boxes = dialog.Controls.OfType<TextBox>().ToArray();
                    boxes[0].Text = "100";
                    boxes[4].Text = "2";
                    // Setting DialogResult closes the modal dialog, which lets
                    // TransformCoordinates continue with the values entered.
                    dialog.DialogResult = DialogResult.OK;
                };
                timer.Start();
                owner.TransformCoordinates(new T3DVector(0, 0, 0));
            }

            // The point is 10 m east of the origin, scaled by 2 to 20 m, and placed after the new
            // origin at 100, which gives 120.
            Assert.True(point.Coords.Equals(new T3DVector(120, 0, 0), 1e-9), point.Coords.ToString());
        }

        // Of two points one above the other, a pick from above takes the upper one, nearer the eye.
        [Fact]
        public void PickTakesTheNearerOfTwoStackedPoints()
        {
            var owner = new BaseEntityOwner();
            ILayer layer = owner.LayerManager.DefaultLayer;
            var low = new PointClass(new T3DVector(10, 10, 0), layer);
            var high = new PointClass(new T3DVector(10, 10, 20), layer);
            owner.AddEntity(low, true);
            owner.AddEntity(high, true);
            // A third point far away gives ZoomAll an extent, so the stacked pair does not fill
            // the view.
            owner.AddEntity(new PointClass(new T3DVector(90, 80, 0), layer), true);
            owner.SelectNone(false);

            using (var form = new Form())
            {
                EVOpenGLControl view = ShowView(form, owner);
                Point at = view.WorldToScreen(high.Coords);

                // Both points project to the same pixel from above, and the pick returns the one
                // at Z 20, nearer the eye.
                Assert.True(view.TestPickObject(at.X, at.Y, out object picked, out _, false));
                Assert.Same(high, ((EVBaseViewObject)picked).Entity);
            }
        }
}
}

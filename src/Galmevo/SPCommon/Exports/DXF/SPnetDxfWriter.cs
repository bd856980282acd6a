/*
 * Exports a list of entities to a DXF file through the netDxf library. WriteDXF first builds one
 * DXF layer per distinct sanitised layer name, then converts each entity with the ToNetDxf
 * extension, which picks a converter by the entity's type; the converter returns zero or more DXF
 * entities, or null to skip the entity. Positions and lengths go through UnitsMgr depth conversion
 * and angles through angle conversion, while normals are passed unconverted. The surface export
 * mode is kept in a static field that WriteDXF sets and the surface and mesh converters read, so
 * it must be set before those run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using Calnoza.Utils;
using Calnoza.WinForms;
using netDxf;
using netDxf.Header;
using netDxf.Tables;
using netDxf.Entities;
using Galmevo.EVLibrary;
using Galmevo.EVLibrary.Classes;
using QuateLio;
using Galmevo.WinForms;


namespace Galmevo.SPCommon.Exports.DXF
{
    static class SPnetDxfWriter
    {
		/// <summary>
		/// Shared by the surface and mesh converters, whose extension-method signature has no room
		/// for the mode.
		/// </summary>
		static SPDxfWriter.SurfaceExportMode _SurfaceExportMode;
		
		public static void WriteDXF(string filename, List<BaseEntity> list, SPDxfWriter.DxfExportFormat dxfExportFormat, SPDxfWriter.SurfaceExportMode surfaceExportMode, out int numWritten)
		{
			DxfDocument dxf = new DxfDocument(FromShotplusVersion(dxfExportFormat));
			EVDxfHelper.Initialise();

			// When this user setting is true, items take the layer colour (ByLayer); otherwise
			// each gets its own DrawingColor.
			bool useLayerColours = AppUtils.UserData.asBool("General/UseLayerColors", false);

			_SurfaceExportMode = surfaceExportMode;

			Dictionary<string, Layer> layers = new Dictionary<string, Layer>(); //For speed
			// The first entity seen with a given sanitised name decides that layer's colour and
			// lineweight; later entities with the same name reuse it.
			foreach (var item in list)
			{
				string layerName = EVDxfHelper.ValidDxfLayerName(item.Layer.Name);
				if (!layers.ContainsKey(layerName))
				{
					var dlayer = new netDxf.Tables.Layer(layerName);
					dlayer.Color.Index = (short)EVDxfHelper.GetBestColor(item.Layer.LayerColor);
					dlayer.Lineweight = GetLineweight(item.Layer.LineWeight);

					layers.Add(layerName, dlayer);
				}
			}

			// Counts source entities converted, not DXF entities: a hole adds one here but three
			// entities to the file.
			numWritten = 0;
			foreach (var item in list)
			{
				var nitem = item.ToNetDxf();
				// Types with no converter, and converters that decline (such as a zero-length
				// dimension), are skipped and not counted.
				if (nitem == null)
					continue;

				++numWritten;

				// The lookup must sanitise the name exactly as the first pass did, or the key will
				// be missing.
				var layer = layers[EVDxfHelper.ValidDxfLayerName(item.Layer.Name)];
				foreach (var subitem in nitem)
					subitem.Layer = layer;

				if (!useLayerColours)
				{
					var c = new AciColor(item.DrawingColor);
					foreach (var subitem in nitem)
						subitem.Color = c;
				}
				else
				{
					foreach (var subitem in nitem)
						subitem.Color = AciColor.ByLayer;
				}
				
				dxf.Entities.Add(nitem);
			}

			dxf.Save(filename);
		}

		public static void ReadDxf(string filename, BaseEntityOwner owner)
        {
	        var version = DxfDocument.CheckDxfFileVersion(filename, out var isBinary);
	        if (version < DxfVersion.AutoCad2000)
		        return;

	        var dxf = DxfDocument.Load(filename);
		}
		#region version helpers

		/// <summary>
		/// Every listed format, and any unlisted one through the default case, yields AutoCad2000.
		/// </summary>
		private static netDxf.Header.DxfVersion FromShotplusVersion(SPDxfWriter.DxfExportFormat format)
		{
			switch (format)
			{
				default:
				case SPDxfWriter.DxfExportFormat.AutoCad2000:
					return netDxf.Header.DxfVersion.AutoCad2000;
				case SPDxfWriter.DxfExportFormat.AutoCad2004:
					return netDxf.Header.DxfVersion.AutoCad2000;
				case SPDxfWriter.DxfExportFormat.AutoCad2007:
					return netDxf.Header.DxfVersion.AutoCad2000;
				case SPDxfWriter.DxfExportFormat.AutoCad2010:
					return netDxf.Header.DxfVersion.AutoCad2000;
				case SPDxfWriter.DxfExportFormat.AutoCad2013:
					return netDxf.Header.DxfVersion.AutoCad2000;
				case SPDxfWriter.DxfExportFormat.AutoCad2018:
					return netDxf.Header.DxfVersion.AutoCad2000;
			}
		}
		#endregion version helpers

		#region conversion helpers
		/// <summary>
		/// Each coordinate is converted as a depth value, so positions land in the display unit
		/// system.
		/// </summary>
		private static netDxf.Vector3 ToVector3(T3DVector p)
		{
			return new netDxf.Vector3(
				UnitsMgr.Convert(p.X, UnitType.Depth),
				UnitsMgr.Convert(p.Y, UnitType.Depth),
				UnitsMgr.Convert(p.Z, UnitType.Depth));
		}
		
		/// <summary>
		/// Used for normals, which are unit directions and must not be scaled by unit conversion.
		/// </summary>
		private static netDxf.Vector3 ToVector3Raw(T3DVector p)
		{
			return new netDxf.Vector3(p.X, p.Y, p.Z);
		}

		#endregion conversion helpers
		
		/// <summary>
		/// The first matching type test wins; an unmatched type returns null, which WriteDXF skips.
		/// </summary>
		public static IEnumerable<EntityObject> ToNetDxf(this BaseEntity entity)
		{
			if (entity is SPHole hole)
				return SPHoleToNetDxf(hole);

			if (entity is PointClass point)
				return PointClassToNetDxf(point);

			if (entity is PolylineClass polyline)
				return PolylineClassToNetDxf(polyline);
			
			if (entity is CircleClass circle)
				return CircleClassToNetDxf(circle);

			if (entity is EVDimensionClass dimension)
				return DimensionClassToNetDxf(dimension);
			
			if (entity is SPSurfaceClass surface)
				return SurfaceClassToNetDxf(surface);
			
			if (entity is EVConnectedMesh mesh)
				return ConnectedMeshToNetDxf(mesh);

			if (entity is TextClass text)
				return TextClassToNetDxf(text);
				
			return null;
		}

		static IEnumerable<EntityObject> SPHoleToNetDxf(SPHole hole)
		{
			return new EntityObject[]
			{
				new netDxf.Entities.Text
				{
					// The label sits 0.3 model units along X from Coords, offset before unit
					// conversion; the line runs from Coords to ToePt.
					Position = ToVector3(hole.Coords + new T3DVector(0.3, 0, 0)),
					Value = hole.HoleID,
					Height = 1,
				},
				new netDxf.Entities.Point
				{
					Position = ToVector3(hole.Coords),
				},
				new netDxf.Entities.Line
				{
					StartPoint = ToVector3(hole.Coords), 
					EndPoint = ToVector3(hole.ToePt),
				}
			};
		}
		
		static IEnumerable<EntityObject> PointClassToNetDxf(PointClass point)
		{
			return new EntityObject[]
			{
				new netDxf.Entities.Point
				{
					Position = ToVector3(point.Coords),
				}
			};
		}
		
		static IEnumerable<EntityObject> PolylineClassToNetDxf(PolylineClass polyline)
		{
			// Polyline and Circle both become 3D polylines through the same vertices, differing
			// only in being open or closed; Points gives one DXF point per vertex; other types
			// return null.
			switch (polyline.PolylineType)
			{
				case PolylineClassType.Polyline:
					var plineSeq = new Polyline3D { IsClosed = false };
					plineSeq.Lineweight = GetLineweight(polyline.Layer.LineWeight);
					plineSeq.Vertexes.AddRange(polyline.CoordsList.Select(x => ToVector3(x)));
					return new EntityObject[] { plineSeq };
				
				case PolylineClassType.Circle:
					var pline = new Polyline3D { IsClosed = true };
					pline.Lineweight = GetLineweight(polyline.Layer.LineWeight);
					pline.Vertexes.AddRange(polyline.CoordsList.Select(x => ToVector3(x)));
					return new EntityObject[] { pline };

				case PolylineClassType.Points:
					return polyline.CoordsList.Select(x => new netDxf.Entities.Point { Position = ToVector3(x) }).ToArray();
				
				default:
					return null;
			}
		}
		
		static IEnumerable<EntityObject> CircleClassToNetDxf(CircleClass circle)
		{
			// A full circle needs StartAngle exactly 0 and EndAngle within 0.001 of 2π; any other
			// span is written as an arc with its angles converted.
			if (circle.StartAngle == 0 && Math.Abs(circle.EndAngle - 2 * Math.PI) < 0.001)
			{
				return new EntityObject[]
				{
					new netDxf.Entities.Circle
					{
						Center = ToVector3(circle.Coords),
						Radius = UnitsMgr.Convert(circle.Radius, UnitType.Depth),
						Normal = ToVector3Raw(circle.Normal.Normalized()),
					}
				};
			}

			return new EntityObject[]
			{
				new netDxf.Entities.Arc
				{
					Center = ToVector3(circle.Coords),
					Radius = UnitsMgr.Convert(circle.Radius, UnitType.Depth),
					StartAngle = UnitsMgr.Convert(circle.StartAngle, UnitType.Angle),
					EndAngle = UnitsMgr.Convert(circle.EndAngle, UnitType.Angle),
					Normal = ToVector3Raw(circle.Normal.Normalized()),
				}
			};
		}
		
		static IEnumerable<EntityObject> TextClassToNetDxf(TextClass text)
		{
			return new EntityObject[]
			{
				new netDxf.Entities.Text
				{
					// Rotation is 2π minus the bearing before angle conversion; for example a
					// bearing of π/2 gives 3π/2.
					Position = ToVector3(text.Coords),
					Height = text.TextSize,
					Normal = ToVector3Raw(text.Normal.Normalized()),
					Rotation = UnitsMgr.Convert(2 * Math.PI - text.Bearing, UnitType.Angle),
					Value = text.Text.Trim(),
				}
			};
		}
		
		static IEnumerable<EntityObject> DimensionClassToNetDxf(EVDimensionClass dimension)
		{
			// The arrowheads use the plan direction only. Example: from (0,0) to (3,4) gives len
			// 5, dx 0.6, dy 0.8. Ends with equal X and Y give len 0 and are skipped even if their
			// Z differs.
			double dx = dimension.EndCoords.X - dimension.Coords.X;
			double dy = dimension.EndCoords.Y - dimension.Coords.Y;
			double len = Math.Sqrt(dx * dx + dy * dy);
			if (len == 0)
				return null;
			dx /= len;
			dy /= len;

			T3DVector mptxt = T3DVector.FindIntermediate(dimension.Coords, dimension.EndCoords, 0.5);
			double dist = EVGeometricAlgor.Distance3D(dimension.Coords, dimension.EndCoords);
			// The label shows the 3D distance between the ends, though the arrow direction above
			// is taken in plan.
			var displayText = !UnitsMgr.IsMetric && UnitsMgr.ImperialFeetAndInches ?
				UnitsMgr.DisplayStrWithUnits(dist, UnitType.Depth, "f2") : UIEditControlsMgr.ShowMeasure("{0}{1}", dist);
			
			return new EntityObject[]
			{
				new netDxf.Entities.Line
				{
					StartPoint = ToVector3(dimension.Coords),
					EndPoint = ToVector3(dimension.EndCoords),
				},
				new netDxf.Entities.Line
				{
					StartPoint = ToVector3(dimension.EndCoords),
					EndPoint = ToVector3(dimension.EndCoords.Add(
						EVDimensionClass.DXF_HEAD_SIZE * (-dx - dy * EVDimensionClass.DXF_HEAD_RAKE),
						EVDimensionClass.DXF_HEAD_SIZE * (dx * EVDimensionClass.DXF_HEAD_RAKE - dy),
						0)),
				},
				new netDxf.Entities.Line
				{
					StartPoint = ToVector3(dimension.EndCoords),
					EndPoint = ToVector3(dimension.EndCoords.Add(
						EVDimensionClass.DXF_HEAD_SIZE * (-dx + dy * EVDimensionClass.DXF_HEAD_RAKE),
						EVDimensionClass.DXF_HEAD_SIZE * (-dx * EVDimensionClass.DXF_HEAD_RAKE - dy),
						0)),
				},
				new netDxf.Entities.Line
				{
					StartPoint = ToVector3(dimension.Coords),
					EndPoint = ToVector3(dimension.Coords.Add(
						EVDimensionClass.DXF_HEAD_SIZE * (dx - dy * EVDimensionClass.DXF_HEAD_RAKE),
						EVDimensionClass.DXF_HEAD_SIZE * (dx * EVDimensionClass.DXF_HEAD_RAKE + dy),
						0)),
				},
				new netDxf.Entities.Line
				{
					StartPoint = ToVector3(dimension.Coords),
					EndPoint = ToVector3(dimension.Coords.Add(
						EVDimensionClass.DXF_HEAD_SIZE * (dx + dy * EVDimensionClass.DXF_HEAD_RAKE),
						EVDimensionClass.DXF_HEAD_SIZE * (-dx * EVDimensionClass.DXF_HEAD_RAKE + dy),
						0)),
				},
				new netDxf.Entities.Text
				{
					Position = ToVector3(mptxt), 
					Value = displayText,
					Height = EVDimensionClass.DXF_TEXT_HEIGHT,
					Rotation = UnitsMgr.Convert(2.5 * Math.PI - dimension.Bearing, UnitType.Angle),
					Alignment = netDxf.Entities.TextAlignment.BottomCenter,
				}
			};
		}


		#region Surface

		static IEnumerable<EntityObject> SurfaceClassToNetDxf(SPSurfaceClass surface)
		{
			// In PolyfaceMesh mode the whole surface becomes one mesh; otherwise each valid
			// triangle becomes its own closed three-vertex 3D polyline. Invalid triangles are left
			// out in both modes.
			if (_SurfaceExportMode == SPDxfWriter.SurfaceExportMode.PolyfaceMesh)
			{
				return new EntityObject[]
				{
					new netDxf.Entities.PolyfaceMesh(
						surface.Delaunay.WorldPoints().Select(x => ToVector3(x)),
						surface.Delaunay.Triangles.Where(x => x.IsValid()).Select(x => new PolyfaceMeshFace(
							new short[] { (short)(x.GetV(1) + 1), (short)(x.GetV(2) + 1), (short)(x.GetV(3) + 1) }))),
				};
			}
			else // faces
			{
				return surface.Delaunay.Triangles.Where(x => x.IsValid())
					.Select(x => new netDxf.Entities.Polyline3D(new[]
					{
						ToVector3(surface.Delaunay.GetWorldPoint(x.GetV(1))),
						ToVector3(surface.Delaunay.GetWorldPoint(x.GetV(2))),
						ToVector3(surface.Delaunay.GetWorldPoint(x.GetV(3))),
					}, isClosed: true))
					.ToArray();
			}
		}
		
		static IEnumerable<EntityObject> ConnectedMeshToNetDxf(EVConnectedMesh mesh)
		{
			// Same two modes as surfaces, but every face is written with no validity filter, and
			// face vertex indices point into CoordsList from 0.
			if (_SurfaceExportMode == SPDxfWriter.SurfaceExportMode.PolyfaceMesh)
			{
				return new EntityObject[]
				{
					new netDxf.Entities.PolyfaceMesh(
						mesh.CoordsList.Select(x => ToVector3(x)),
						mesh.Faces.Select(x => new PolyfaceMeshFace(
							new short[] { (short)(x._Vertices[0] + 1), (short)(x._Vertices[1] + 1), (short)(x._Vertices[2] + 1) }))),
				};
			}
			else // faces
			{
				return mesh.Faces
					.Select(x => new netDxf.Entities.Polyline3D(new[]
					{
						ToVector3(mesh.CoordsList[x._Vertices[0]]),
						ToVector3(mesh.CoordsList[x._Vertices[1]]),
						ToVector3(mesh.CoordsList[x._Vertices[2]]),
					}, isClosed: true))
					.ToArray();
			}
		}
		#endregion Surface

		/// <summary>
		/// Matches the float exactly: 0, 2 and 3 map to their own weights, while 1 and any other
		/// value, such as 1.5, give W50.
		/// </summary>
		private static netDxf.Lineweight GetLineweight(float weight)
		{
			switch (weight)
			{
				case 0:
					return netDxf.Lineweight.W0;
				
				default:
				case 1:
					return netDxf.Lineweight.W50;
				
				case 2:
					return netDxf.Lineweight.W100;
				
				case 3:
					return netDxf.Lineweight.W158;
			}
		}
	}
}

/*
 * Imports a DXF file, loaded with netDxf, into a BaseEntityOwner by turning each supported DXF
 * entity kind into one of the application's own point, polyline, mesh, circle or text entities.
 * The static ReadDXF builds a private reader that holds the options and counters, loads the
 * document and runs the instance ReadDXF. That method first fills _LayerTable from the DXF layer
 * table, then adds all entities inside one undo transaction, and aborts the transaction and
 * rethrows on any failure. Every entity gets its layer through SetLayer, which reuses an existing
 * layer with the decoded name or creates one and records it for FixLayerColours. Coordinates are
 * scaled and converted by the units manager, and entity kinds that are not supported are only
 * counted into a message.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using static Calnoza.WinForms.AppUtils;
using netDxf;
using netDxf.Entities;
using netDxf.Tables;
using Galmevo.EVLibrary;
using Galmevo.EVLibrary.Classes;
using Galmevo.SPCommon.Properties;
using QuateLio;

namespace Galmevo.SPCommon.Imports.DXF
{
  /// <summary>
  /// Each instance serves a single import: the constructor is private, and only the static ReadDXF
  /// creates one and reads its counters.
  /// </summary>
  public class SPnetDxfReader
  {
    /// <summary>
    /// Multiplies every raw DXF coordinate before unit conversion; 1.0 leaves coordinates unscaled.
    /// </summary>
    private double _ScaleFactor = 1.0;

    private BaseEntityOwner _Owner;
    /// <summary>
    /// Keyed by the trimmed DXF layer name and filled before any entity is read, so the grouped
    /// paths can index it directly by the same trimmed key.
    /// </summary>
    private readonly Dictionary<string, EVDxfHelper.DXFLayerDef> _LayerTable = new Dictionary<string, EVDxfHelper.DXFLayerDef>();
    /// <summary>
    /// One line per unsupported entity kind found; the static ReadDXF joins these lines under a
    /// header.
    /// </summary>
    private readonly List<string> _Missing = new List<string>();
    /// <summary>
    /// Counts only layers that SetLayer creates; layers that already exist are reused without being
    /// counted.
    /// </summary>
    private int _NewLayers;
    /// <summary>
    /// Grows only when points are added one by one; a grouped point set counts as one entity
    /// instead.
    /// </summary>
    private int _NewPoints;
    private int _NewEntities;
    private bool _ProcessPointsAsGroup;
    private bool _ProcessLinesAsGroup;
    /// <summary>
    /// Layers created by this import, kept so FixLayerColours touches only those layers.
    /// </summary>
    private readonly List<ILayer> _NewLayerList = new List<ILayer>();

    /// <summary>
    /// Returns true and fills the counts on success; missing is empty unless unsupported kinds were
    /// found. Any exception, from loading or from importing, yields false, zero counts and the
    /// format-not-supported message.
    /// </summary>
    public static bool ReadDXF(string filename, BaseEntityOwner owner, bool processPointsAsGroup, bool processLinesAsGroup, SPDxfReader.DxfPointFilter filter, out int nEntities, out int nPoints, out int nLayers, out string missing, double scaleFactor = 1.0)
    {
      var reader = new SPnetDxfReader { _ProcessPointsAsGroup = processPointsAsGroup, _ProcessLinesAsGroup = processLinesAsGroup, _ScaleFactor = scaleFactor };
      try
      {
        var doc = DxfDocument.Load(filename);
        reader.ReadDXF(doc, owner);
        nEntities = reader._NewEntities;
        nPoints = reader._NewPoints;
        nLayers = reader._NewLayers;
        // For example, a file with arcs and splines gives the header line, a blank-free newline,
        // then "N Arcs not imported" and "N Splines not imported" on their own lines.
        missing = reader._Missing.Count == 0 ? string.Empty : string.Join(Environment.NewLine, StrResources.stDxfImportNotSupported, string.Join(Environment.NewLine, reader._Missing));
        return true;
      }
      catch (Exception)
      {
        nEntities = 0;
        nPoints = 0;
        nLayers = 0;
        missing = StrResources.stDXFImportFormatNotSupported;
      }

      return false;
    }

    /// <summary>
    /// Runs EVDxfHelper.Initialise before any import work that uses the helper's layer decoding.
    /// </summary>
    private SPnetDxfReader()
    {
      EVDxfHelper.Initialise();
    }

    /// <summary>
    /// The layer table is read before the transaction starts, because SetLayer needs its line
    /// style, weight and colour data the first time it creates a layer. Entity kinds are then added
    /// in a fixed order, starting with 3D polylines, points and polygon meshes.
    /// </summary>
    private void ReadDXF(DxfDocument doc, BaseEntityOwner owner)
    {
      _Owner = owner;

      ReadLayerTable(doc);

      // Starting transaction
      _Owner.UndoManager.BeginTransaction(StrResources.stDXFUndoImport);

      // Every failure after BeginTransaction ends in AbortTransaction instead of
      // CommitTransaction.
      try
      {
        ProcessPolylines(doc.Entities.Polylines3D);
        ProcessPoints(doc.Entities.Points);
        ProcessFace3d(doc.Entities.PolygonMeshes);

        foreach (var circle in doc.Entities.Circles)
          AddCircle(circle);

        foreach (var text in doc.Entities.Texts)
          AddText(text);

        foreach (var polyfaceMesh in doc.Entities.PolyfaceMeshes)
          AddPolyfaceMesh(polyfaceMesh);

        foreach (var mesh in doc.Entities.Meshes)
          AddMesh(mesh);

        foreach (var line in doc.Entities.Lines)
          AddLine(line);

        foreach (var polyline in doc.Entities.Polylines2D)
          AddLwPolyline(polyline);

        foreach (var solid in doc.Entities.Solids)
          AddSolid(solid);

        // Fix layer colours
        FixLayerColours();
        // Commit transaction
        _Owner.UndoManager.CommitTransaction();

        // Track missing entities
        if (doc.Entities.Arcs.Any())
          _Missing.Add($"{doc.Entities.Arcs.Count()} Arcs not imported");
        // Unsupported kinds are only counted, each non-empty kind adding one line to _Missing;
        // arcs are checked above in the same way.
        if (doc.Entities.Dimensions.Any())
          _Missing.Add($"{doc.Entities.Dimensions.Count()} Dimensions not imported");
        if (doc.Entities.Ellipses.Any())
          _Missing.Add($"{doc.Entities.Ellipses.Count()} Ellipses not imported");
        if (doc.Entities.MLines.Any())
          _Missing.Add($"{doc.Entities.MLines.Count()} MLines not imported");
        if (doc.Entities.MTexts.Any())
          _Missing.Add($"{doc.Entities.MTexts.Count()} MTexts not imported");
        if (doc.Entities.Shapes.Any())
          _Missing.Add($"{doc.Entities.Shapes.Count()} Shapes not imported");
        if (doc.Entities.Splines.Any())
          _Missing.Add($"{doc.Entities.Splines.Count()} Splines not imported");
      }
      catch (Exception)
      {
        _Owner.UndoManager.AbortTransaction();
        // call rethrow from here to keep the stack frame intact where the error was thrown
        // pass error up for calling UI to decide what to do.
        throw;
      }
    }

    /// <summary>
    /// In grouped mode, one CompositePolyline is built per trimmed layer name, and each member
    /// EVPolyline keeps its own closed flag. Otherwise each polyline goes through AddPolyline.
    /// Grouped entities take the layer colour only; the entity colours are not applied.
    /// </summary>
    private void ProcessPolylines(IEnumerable<Polyline3D> polylines)
    {
      if (this._ProcessLinesAsGroup)
      {
        var dictionary = new Dictionary<string, List<EVPolyline>>();
        foreach (var polyLine in polylines)
        {
          // Trimmed so that the key matches the trimmed keys written by ReadLayerTable.
          var layerName = ((TableObject)polyLine.Layer).Name.Trim();
          if (!dictionary.ContainsKey(layerName))
            dictionary.Add(layerName, new List<EVPolyline>());
          dictionary[layerName]
            .Add(new EVPolyline(polyLine.IsClosed,
              polyLine.Vertexes.Select(x => this.FromVector3(x.X, x.Y, x.Z))));
        }

        foreach (var keyValuePair in dictionary)
        {
          var compositePolyline =
            new CompositePolyline(
              this.SetLayer(keyValuePair.Key, this._LayerTable[keyValuePair.Key].Color), keyValuePair.Value);
          this._Owner.AddEntity(compositePolyline, true);
          this._Owner.UndoManager.MarkForAddUndo(compositePolyline);
          // One count per layer group, so five polylines spread over two layers add 2 to
          // _NewEntities.
          ++this._NewEntities;
        }
      }
      else
      {
        foreach (var polyLine in polylines)
          AddPolyline(polyLine);
      }
    }

    /// <summary>
    /// In grouped mode, all points of a layer go into a single PolylineClass of type Points.
    /// Otherwise AddPoint adds each point separately and counts it in _NewPoints.
    /// </summary>
    private void ProcessPoints(IEnumerable<netDxf.Entities.Point> points)
    {
      if (_ProcessPointsAsGroup)
      {
        var dictionary = new Dictionary<string, List<T3DVector>>();
        foreach (var point in points)
        {
          var layerName = ((TableObject)point.Layer).Name.Trim();
          if (!dictionary.ContainsKey(layerName))
            dictionary.Add(layerName, new List<T3DVector>());
          dictionary[layerName]
            .Add(FromVector3(point.Position));
        }

        foreach (var keyValuePair in dictionary)
        {
          var polylineClass =
            new PolylineClass(PolylineClassType.Points,
              SetLayer(keyValuePair.Key, _LayerTable[keyValuePair.Key].Color));
          polylineClass.CoordsList.AddRange(keyValuePair.Value);
          _Owner.AddEntity(polylineClass, true);
          _Owner.UndoManager.MarkForAddUndo(polylineClass);
          // For example, 100 points on one layer add 1 to _NewEntities and nothing to _NewPoints.
          ++_NewEntities;
        }
      }
      else
      {
        foreach (var point in points)
          AddPoint(point);
      }
    }

    /// <summary>
    /// Polygon meshes are always grouped by layer, whatever the grouping flags say. A mesh whose M
    /// or N is below 2 adds no cells, but its layer key is still created, so that layer still gets
    /// a composite.
    /// </summary>
    private void ProcessFace3d(IEnumerable<PolygonMesh> faces)
    {
      var dictionary = new Dictionary<string, List<EVPolyline>>();
      foreach (var face3d in faces)
      {
        var layerName = ((TableObject)face3d.Layer).Name.Trim();
        if (!dictionary.ContainsKey(layerName))
            dictionary.Add(layerName, new List<EVPolyline>());

        // Each mesh cell becomes a closed four-corner polyline. The fourth vertex is appended
        // after construction. The vertexes come M rows of N, so cell (i, j) has corners
        // i*N+j, i*N+j+1, (i+1)*N+j+1 and (i+1)*N+j.
        var n = face3d.N;
        // With M=3 and N=2 there are two cells, and cell (1,0) uses vertexes 2, 3, 5 and 4.
        for (var i = 0; i < face3d.M - 1; i++)
          for (var j = 0; j < n - 1; j++)
          {
            var polyline = new EVPolyline(true, new[]
            {
              FromVector3(face3d.Vertexes[i * n + j]),
              FromVector3(face3d.Vertexes[i * n + j + 1]),
              FromVector3(face3d.Vertexes[(i + 1) * n + j + 1])
            });
            polyline.CoordsList.Add(FromVector3(face3d.Vertexes[(i + 1) * n + j]));
            dictionary[layerName].Add(polyline);
          }
      }

      foreach (var keyValuePair in dictionary)
      {
        var compositePolyline =
          new CompositePolyline(SetLayer(keyValuePair.Key, _LayerTable[keyValuePair.Key].Color), keyValuePair.Value);
        _Owner.AddEntity(compositePolyline, true);
        _Owner.UndoManager.MarkForAddUndo(compositePolyline);
        ++_NewEntities;
      }
    }

    /// <summary>
    /// Faces with other than three or four indexes are skipped without being reported.
    /// </summary>
    private void AddPolyfaceMesh(PolyfaceMesh polyfaceMesh)
    {
      // Vertexes are converted in their stored order, so a zero-based index k in tris refers to
      // the k-th converted vertex.
      List<T3DVector> vertices = polyfaceMesh.Vertexes.Select(x => FromVector3(x.X, x.Y, x.Z)).ToList();
      List<EVMeshTriRef> tris = new List<EVMeshTriRef>();
      foreach (var face in polyfaceMesh.Faces)
        if (face.VertexIndexes.Length == 3)
        {
          // Face indexes are one-based; a negative index marks an invisible edge and its absolute
          // value is used. A face with any zero index among its first three is dropped.
          if (face.VertexIndexes[0] != 0 && face.VertexIndexes[1] != 0 && face.VertexIndexes[2] != 0)
            tris.Add(new EVMeshTriRef(Math.Abs(face.VertexIndexes[0]) - 1, Math.Abs(face.VertexIndexes[1]) - 1,
              Math.Abs(face.VertexIndexes[2]) - 1));
        }
        else if (face.VertexIndexes.Length == 4)
        {
          // A quad needs its first three indexes non-zero, the same test a triangle must pass.
          if (face.VertexIndexes[0] != 0 &&
              face.VertexIndexes[1] != 0 &&
              face.VertexIndexes[2] != 0)
          {
            tris.Add(new EVMeshTriRef(Math.Abs(face.VertexIndexes[0]) - 1, Math.Abs(face.VertexIndexes[1]) - 1,
              Math.Abs(face.VertexIndexes[2]) - 1));
            // A quad is split along its 0–2 diagonal. For example, indexes 1,2,3,4 give triangles
            // (0,1,2) and (0,2,3). When the fourth index repeats the first, or is zero,
            // only the first triangle is kept.
            if (Math.Abs(face.VertexIndexes[0]) != Math.Abs(face.VertexIndexes[3]) &&
                face.VertexIndexes[3] != 0)
              tris.Add(new EVMeshTriRef(Math.Abs(face.VertexIndexes[0]) - 1, Math.Abs(face.VertexIndexes[2]) - 1,
                Math.Abs(face.VertexIndexes[3]) - 1));
          }
        }

      // Every vertex is passed on, including any that no kept face refers to.
      var entity = new EVConnectedMesh(vertices, tris);
      entity.Layer = SetLayer(((TableObject)polyfaceMesh.Layer).Name.Trim(), LayerColor(polyfaceMesh.Layer));
      // DrawingColor is set only when the entity colour differs from white; a white entity keeps
      // the default that EVConnectedMesh gives it.
      if (polyfaceMesh.Color.ToColor().ToArgb() != Color.White.ToArgb())
        entity.DrawingColor = polyfaceMesh.Color.ToColor();
      _Owner.AddEntity(entity, true);
      _Owner.UndoManager.MarkForAddUndo(entity);
      ++_NewEntities;
    }

    /// <summary>
    /// Unlike polyface faces, these indexes are used as they are, with no absolute value and no
    /// minus one. Quads are split along the 0–2 diagonal, and faces of any other size are dropped.
    /// </summary>
    private void AddMesh(Mesh mesh)
    {
      var vertices = mesh.Vertexes.Select(x => FromVector3(x)).ToList();
      var tris = new List<EVMeshTriRef>();
      foreach (var face in mesh.Faces)
      {
        if (face.Length == 3)
        {
          tris.Add(new EVMeshTriRef(face[0], face[1], face[2]));
        }
        else if (face.Length == 4)
        {
          tris.Add(new EVMeshTriRef(face[0], face[1], face[2]));
          tris.Add(new EVMeshTriRef(face[0], face[2], face[3]));
        }
      }
      var entity = new EVConnectedMesh(vertices, tris);
      entity.Layer = SetLayer(((TableObject)mesh.Layer).Name.Trim(), LayerColor(mesh.Layer));
      if (mesh.Color.ToColor().ToArgb() != Color.White.ToArgb())
        entity.DrawingColor = mesh.Color.ToColor();
      _Owner.AddEntity(entity, true);
      _Owner.UndoManager.MarkForAddUndo(entity);
      ++_NewEntities;
    }

    /// <summary>
    /// The text lies in the XY plane with its normal fixed to +Z. The up vector comes from the
    /// converted rotation: 0 gives (0, 1, 0), and a quarter turn gives (-1, 0, 0), so the text
    /// turns anticlockwise.
    /// </summary>
    private void AddText(netDxf.Entities.Text text)
    {
      var textClass = new TextClass(FromVector3(text.Position),
        SetLayer(((TableObject)text.Layer).Name, LayerColor(text.Layer))) { Text = text.Value, TextSize = text.Height };
      textClass.Normal = new T3DVector(0.0, 0.0, 1.0);
      // The converted value is used as radians by Math.Sin and Math.Cos below.
      var radians = UnitsMgr.ConvertExternal(text.Rotation, UnitType.Angle);
      textClass.UpVector = new T3DVector(Math.Sin(-radians), Math.Cos(-radians), 0.0);
      if (text.Color.ToColor().ToArgb() != Color.White.ToArgb())
        textClass.DrawingColor = text.Color.ToColor();
      _Owner.AddEntity(textClass, true);
      _Owner.UndoManager.MarkForAddUndo(textClass);
      ++_NewEntities;
    }

    /// <summary>
    /// The raw layer name is passed on here, and SetLayer trims it before looking up the layer.
    /// </summary>
    private void AddCircle(Circle circle)
    {
      var circleClass =
        new CircleClass(FromVector3(circle.Center), FromVector3(circle.Normal), circle.Radius,
          SetLayer(circle.Layer.Name, LayerColor(circle.Layer)));
      if (circle.Color.ToColor().ToArgb() != Color.White.ToArgb())
        circleClass.DrawingColor = circle.Color.ToColor();
      _Owner.AddEntity(circleClass, true);
      _Owner.UndoManager.MarkForAddUndo(circleClass);
      ++_NewEntities;
    }

    /// <summary>
    /// Unlike the other Add methods, this always sets DrawingColor, white included, and counts into
    /// _NewPoints rather than _NewEntities.
    /// </summary>
    private void AddPoint(netDxf.Entities.Point point)
    {
      var pointClass = new PointClass(FromVector3(point.Position),
        SetLayer(((TableObject)point.Layer).Name, LayerColor(point.Layer))) { DrawingColor = point.Color.ToColor() };
      _Owner.AddEntity(pointClass, true);
      _Owner.UndoManager.MarkForAddUndo(pointClass);
      ++_NewPoints;
    }

    /// <summary>
    /// Each DXF line becomes an open two-vertex polyline.
    /// </summary>
    private void AddLine(Line line)
    {
      var polylineClass = new PolylineClass(PolylineClassType.Polyline,
        SetLayer(((TableObject)line.Layer).Name, LayerColor(line.Layer)));
      polylineClass.CoordsList.Add(FromVector3(line.StartPoint));
      polylineClass.CoordsList.Add(FromVector3(line.EndPoint));
      if (line.Color.ToColor().ToArgb() != Color.White.ToArgb())
        polylineClass.DrawingColor = line.Color.ToColor();
      _Owner.AddEntity(polylineClass, true);
      _Owner.UndoManager.MarkForAddUndo(polylineClass);
      ++_NewEntities;
    }

    private void AddPolyline(Polyline3D polyline)
    {
      var polylineClass = new PolylineClass(polyline.IsClosed ? PolylineClassType.Polygon : PolylineClassType.Polyline,
        SetLayer(((TableObject)polyline.Layer).Name, LayerColor(polyline.Layer)));
      polylineClass.CoordsList.AddRange(polyline.Vertexes.Select(x => FromVector3(x.X, x.Y, x.Z)));
      if (polyline.Color.ToColor().ToArgb() != Color.White.ToArgb())
        polylineClass.DrawingColor = polyline.Color.ToColor();
      _Owner.AddEntity(polylineClass, true);
      _Owner.UndoManager.MarkForAddUndo(polylineClass);
      ++_NewEntities;
    }

    /// <summary>
    /// The 2D vertexes take the polyline's Elevation as z. A non-white colour goes through
    /// CheckColor, so only the black-to-white swap can apply here.
    /// </summary>
    private void AddLwPolyline(Polyline2D polyline)
    {
      var polylineClass = new PolylineClass(polyline.IsClosed ? PolylineClassType.Polygon : PolylineClassType.Polyline,
        SetLayer(((TableObject)polyline.Layer).Name, LayerColor(polyline.Layer)));
      polylineClass.CoordsList.AddRange(polyline.Vertexes.Select(x => FromVector2(x.Position, polyline.Elevation)));
      if (polyline.Color.ToColor().ToArgb() != Color.White.ToArgb())
        polylineClass.DrawingColor = CheckColor(polyline.Color.ToColor());
      _Owner.AddEntity(polylineClass, true);
      _Owner.UndoManager.MarkForAddUndo(polylineClass);
      ++_NewEntities;
    }

    /// <summary>
    /// The four corners are kept in their stored order as one polygon, with Elevation as z.
    /// </summary>
    private void AddSolid(Solid solid)
    {
      var polylineClass = new PolylineClass(PolylineClassType.Polygon,
        SetLayer(((TableObject)solid.Layer).Name, LayerColor(solid.Layer)));
      polylineClass.CoordsList.Add(FromVector2(solid.FirstVertex, solid.Elevation));
      polylineClass.CoordsList.Add(FromVector2(solid.SecondVertex, solid.Elevation));
      polylineClass.CoordsList.Add(FromVector2(solid.ThirdVertex, solid.Elevation));
      polylineClass.CoordsList.Add(FromVector2(solid.FourthVertex, solid.Elevation));
      if (solid.Color.ToColor().ToArgb() != Color.White.ToArgb())
        polylineClass.DrawingColor = solid.Color.ToColor();
      _Owner.AddEntity(polylineClass, true);
      _Owner.UndoManager.MarkForAddUndo(polylineClass);
      ++_NewEntities;
    }

    /// <summary>
    /// Scales first and converts second, on each axis. For example, a scale of 0.001 and x = 2500
    /// pass 2.5 to ConvertExternal.
    /// </summary>
    private T3DVector FromVector3(double x, double y, double z)
    {
      return new T3DVector(UnitsMgr.ConvertExternal(x * _ScaleFactor, UnitType.Length),
        UnitsMgr.ConvertExternal(y * _ScaleFactor, UnitType.Length),
        UnitsMgr.ConvertExternal(z * _ScaleFactor, UnitType.Length));
    }

    /// <summary>
    /// Same conversion as the three-double overload, applied to a netDxf Vector3.
    /// </summary>
    private T3DVector FromVector3(Vector3 p)
    {
      return new T3DVector(UnitsMgr.ConvertExternal(p.X * _ScaleFactor, UnitType.Length),
        UnitsMgr.ConvertExternal(p.Y * _ScaleFactor, UnitType.Length),
        UnitsMgr.ConvertExternal(p.Z * _ScaleFactor, UnitType.Length));
    }

    /// <summary>
    /// Takes x and y from the 2D point and uses the elevation as z, with all three scaled and
    /// converted alike.
    /// </summary>
    private T3DVector FromVector2(Vector2 p, double elevation)
    {
      return new T3DVector(UnitsMgr.ConvertExternal(p.X * _ScaleFactor, UnitType.Length),
        UnitsMgr.ConvertExternal(p.Y * _ScaleFactor, UnitType.Length),
        UnitsMgr.ConvertExternal(elevation * _ScaleFactor, UnitType.Length));
    }

    /// <summary>
    /// Looks the layer up by its decoded, trimmed name, and returns an existing layer unchanged.
    /// Otherwise it creates the layer in group 101, ensuring that group exists, and applies the
    /// line style and weight from _LayerTable when the name is found there. It then sets the colour
    /// through CheckColor, makes the layer visible, records it and counts it.
    /// </summary>
    private ILayer SetLayer(string layerName, Color layerColor)
    {
      var layerByName = _Owner.LayerManager.LayerByName(EVDxfHelper.DecodeSpaces(layerName.Trim()));
      if (layerByName == null)
      {
        // Checked before EnsureGroupExists, because after that call the group always exists; only
        // a group created by this call is made visible.
        var exists = _Owner.LayerManager.GroupByID(101) != null;
        var groupByIdOrCreate = _Owner.LayerManager.EnsureGroupExists(101, StrResources.stImportLayerGroupName, 800);
        layerByName = groupByIdOrCreate.CreateLayer(0, EVDxfHelper.DecodeSpaces(layerName.Trim()));
        layerByName.PointStyle = BaseLayer.LayerPointStyle.Cross;
        layerByName.ShowLabels = false;
        EVDxfHelper.DXFLayerDef dxfLayerDef;
        if (_LayerTable.TryGetValue(layerName, out dxfLayerDef))
        {
          layerByName.LineStyle = dxfLayerDef.LineStyle;
          layerByName.LineWeight = dxfLayerDef.LineWeight;
        }

        layerByName.LayerColor = CheckColor(layerColor);
        layerByName.Visible = true;
        _NewLayerList.Add(layerByName);
        ++_NewLayers;
        if (!exists)
          layerByName.Group.Visible = true;
      }
      return layerByName;
    }

    /// <summary>
    /// Runs inside the transaction, before the commit. For each new BaseLayer that holds entities,
    /// if every entity has the same DrawingColor, that colour becomes the layer colour. For
    /// example, three red entities make the layer red, while one blue among them leaves the layer
    /// colour as it was.
    /// </summary>
    private void FixLayerColours()
    {
      foreach (var olayer in _NewLayerList.OfType<BaseLayer>().Where(x => x.Entities().Any()))
      {
        var color = olayer.Entities().First().DrawingColor.ToArgb();
        if (olayer.Entities().All(x => x.DrawingColor.ToArgb() == color))
          olayer.LayerColor = Color.FromArgb(color);
      }
    }

    /// <summary>
    /// Swaps black for white when the user's BlackBackground setting is on, and white for black
    /// when it is off; the setting counts as off when it is absent. Any other colour is returned
    /// unchanged.
    /// </summary>
    private Color CheckColor(Color color)
    {
      if (color.ToArgb() == Color.Black.ToArgb() && UserData.asBool("General/BlackBackground", false))
        return Color.White;
      if (color.ToArgb() == Color.White.ToArgb() && !UserData.asBool("General/BlackBackground", false))
        return Color.Black;
      return color;
    }

    /// <summary>
    /// When two DXF layers trim to the same name, the first one read wins and the later one is
    /// ignored.
    /// </summary>
    private void ReadLayerTable(DxfDocument doc)
    {
      foreach (Layer layer in doc.Layers)
      {
        var key = layer.Name.Trim();
        var drawingColor = LayerColor(layer);
        if (!_LayerTable.ContainsKey(key))
          _LayerTable.Add(key, new EVDxfHelper.DXFLayerDef(GetLineStyle(layer.Linetype), drawingColor, GetLineweight(layer.Lineweight)));
      }
    }

    /// <summary>
    /// A true colour is used directly; otherwise the ACI index, cast to byte, is looked up in
    /// netDxf's AciColor.IndexRgb table.
    /// </summary>
    private Color LayerColor(Layer layer)
    {
      if (layer.Color.UseTrueColor)
        return layer.Color.ToColor();
      var numArray = AciColor.IndexRgb[(byte)layer.Color.Index];
      return Color.FromArgb(numArray[0], numArray[1], numArray[2]);
    }

    /// <summary>
    /// Only the three netDxf predefined linetypes compared here map to a style; every other
    /// linetype is drawn solid.
    /// </summary>
    private static BaseLayer.LayerLineStyle GetLineStyle(Linetype lineType)
    {
      if (lineType == Linetype.DashDot)
        return BaseLayer.LayerLineStyle.DotDash;
      if (lineType == Linetype.Dot)
        return BaseLayer.LayerLineStyle.Dotted;
      if (lineType == Linetype.Dashed)
        return BaseLayer.LayerLineStyle.Dashed;
      return BaseLayer.LayerLineStyle.Solid;
    }

    /// <summary>
    /// Maps DXF lineweights onto the range 0 to 3. The four exact cases are handled first, and
    /// other values go by their numeric size.
    /// </summary>
    private static int GetLineweight(Lineweight weight)
    {
      switch (weight)
      {
        case Lineweight.W0:
          return 0;
        case Lineweight.W50:
          return 1;
        case Lineweight.W100:
          return 2;
        case Lineweight.W158:
          return 3;
        // For example, 35 gives 1, 70 gives 2 and 140 gives 3. Values of 50 or below, negatives
        // included, give 1, and anything above 158 also falls back to 1.
        default:
          var weightValue = (int)weight;
          if (weightValue <= 50)
            return 1;
          if (weightValue <= 100)
            return 2;
          if (weightValue <= 158)
            return 3;
          return 1;
      }
    }
  }
}

using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Calnoza.Utils.IO;
using QuateLio;
using static QuateLio.UndoManager;

namespace Galmevo.EVLibrary
{
    /// <summary>
    /// A line through points on a layer: loose points, an open polyline or a closed polygon
    /// (PolylineType); every point is a grip.
    /// </summary>
    [XSerializable]
    public class PolylineClass : BasePolyline
    {
        public PolylineClass() : this(PolylineClassType.Polyline)
        {
        }

        public PolylineClass(PolylineClassType type) : base(type)
        {
        }

        /// <summary>A polygon (closed line) or polyline on the layer through copies of the line's points.</summary>
        public PolylineClass(ILayer layer, EVPolyline line)
            : this(line.Closed ? PolylineClassType.Polygon : PolylineClassType.Polyline, layer)
        {
            CoordsList = line.CoordsList.Select(p => new T3DVector(p)).ToList();
        }

        public PolylineClass(PolylineClassType type, ILayer layer) : this(type)
        {
            Layer = layer;
        }

        public PolylineClass(PolylineClassType type, ILayer layer, IEnumerable<T3DVector> coords) : this(type, layer)
        {
            foreach (T3DVector p in coords) CoordsList.Add(new T3DVector(p));
        }

        public override object Clone()
        {
            var clone = new PolylineClass(PolylineType);
            clone.AssignData(this, AssignDataType.Clone);
            return clone;
        }
    }

    /// <summary>
    /// What every line through points has: its kind, its points (each a grip), its place in a
    /// timing order, drawing and XML.
    /// </summary>
    public class BasePolyline : BaseEntity, ICoordinateList
    {
        private List<T3DVector> _CoordsList = new List<T3DVector>();

        public BasePolyline() : this(PolylineClassType.Polyline)
        {
        }

        public BasePolyline(PolylineClassType type)
        {
            PolylineType = type;
        }

        public PolylineClassType PolylineType { get; set; }

        public List<T3DVector> CoordsList { get => _CoordsList; set => _CoordsList = value ?? new List<T3DVector>(); }

        /// <summary>The number of points of the line.</summary>
        public int Count => _CoordsList.Count;

        /// <summary>The line's place among the timing lines and holes it orders.</summary>
        public int PolyOrder { get; set; }

        public bool Closed => PolylineType == PolylineClassType.Polygon;

        /// <summary>Text drawn at the line when its layer shows labels.</summary>
        public string DisplayText { get; set; }

        /// <summary>The grip being edited, drawn highlighted; -1 for none.</summary>
        public int FocusedGrip { get; set; } = -1;

        /// <summary>Length along the points (back to the first for a polygon).</summary>
        public double Length
        {
            get
            {
                double len = 0;
                for (int i = 1; i < _CoordsList.Count; i++) len += T3DVector.Distance3D(_CoordsList[i - 1], _CoordsList[i]);
                if (Closed && _CoordsList.Count > 2) len += T3DVector.Distance3D(_CoordsList[_CoordsList.Count - 1], _CoordsList[0]);
                return len;
            }
        }

        /// <summary>The line as an EVPolyline over the same points.</summary>
        private EVPolyline AsEVPolyline() => new EVPolyline(Closed, _CoordsList);

        public double LineLength() => AsEVPolyline().LineLength();

        /// <summary>The point at dist along the line, with the direction of the segment there; null off the line.</summary>
        public PolarVector FindPointAlong(double dist)
        {
            EVPolyline line = AsEVPolyline();
            T3DVector p = line.FindPointAlong(dist, out _);
            if (p == null) return null;
            line.GetAngles(dist, out int segment, out _, out _, out _);
            PolarVector v = new PolarVector(_CoordsList[segment], _CoordsList[segment + 1]);
            v.AssignStart(p);
            return v;
        }

        public T3DVector GetStartOfSegment(double dist) => AsEVPolyline().GetStartOfSegment(dist);

        public void GetAngles(double dist, out int segment, out double horzAngle, out double elevAngle, out double length)
        {
            AsEVPolyline().GetAngles(dist, out segment, out horzAngle, out elevAngle, out length);
        }

        public T3DTransform MakeLCSTransform(double distance) => AsEVPolyline().MakeLCSTransform(distance);

        public double GetDistanceAlongSegment(double dist) => AsEVPolyline().GetDistanceAlongSegment(dist);

        /// <summary>True where pt lies inside the outline in plan, or within tol of its edge.</summary>
        public bool Is2DPointInside(T3DVector pt, double tol) => EVGeometricAlgor.Is2DPtInside(_CoordsList, pt, tol);

        /// <summary>Adds points along each segment, one a metre, draped onto the bench surface where it lies below them.</summary>
        public void AddIntermediatePoints(Galmevo.CommonDesign.ISurfaceMgr surfaces)
        {
            const double spacing = 1.0;
            var result = new List<T3DVector>();
            for (int i = 0; i < _CoordsList.Count; i++)
            {
                T3DVector a = _CoordsList[i];
                result.Add(a);
                if (i == _CoordsList.Count - 1 && !Closed) break;
                if (i == _CoordsList.Count - 1 && _CoordsList.Count < 3) break;
                T3DVector b = _CoordsList[(i + 1) % _CoordsList.Count];
                int steps = (int)Math.Floor(T3DVector.Distance3D(a, b) / spacing);
                for (int k = 1; k < steps; k++)
                {
                    T3DVector q = T3DVector.FindIntermediate(a, b, (double)k / steps);
                    surfaces?.DrapePointOnBench(q);
                    result.Add(q);
                }
            }
            _CoordsList = result;
        }

        public override T3DVector GetOrigin() => _CoordsList.Count > 0 ? _CoordsList[0] : new T3DVector(0, 0, 0);

        public override IEnumerable<T3DVector> Grips() => _CoordsList;

        public override int GripCount() => _CoordsList.Count;

        public override T3DVector GetGrip(int grip) => grip >= 0 && grip < _CoordsList.Count ? _CoordsList[grip] : GetOrigin();

        public override IEnumerable<Classes.SimpleLineSegment> GetLineSegments()
        {
            if (PolylineType == PolylineClassType.Points) yield break;
            for (int i = 1; i < _CoordsList.Count; i++)
                yield return new Classes.SimpleLineSegment(_CoordsList[i - 1], _CoordsList[i]);
            if (Closed && _CoordsList.Count > 2)
                yield return new Classes.SimpleLineSegment(_CoordsList[_CoordsList.Count - 1], _CoordsList[0]);
        }

        /// <summary>Moves one point (grip), or the whole line when grip is -1.</summary>
        public override void Move(T3DVector offset, int grip)
        {
            base.Move(offset, grip);
            if (grip >= 0 && grip < _CoordsList.Count)
                _CoordsList[grip].AddOffset(offset.X, offset.Y, offset.Z);
            else
                foreach (T3DVector p in _CoordsList) p.AddOffset(offset.X, offset.Y, offset.Z);
        }

        public override void TransformMove(T3DTransform aMoveTrans, double scale, double angle, T3DTransform rotate, bool provUndo)
        {
            base.TransformMove(aMoveTrans, scale, angle, rotate, provUndo);
            foreach (T3DVector p in _CoordsList) aMoveTrans.ApplyTransform(p);
        }

        public override IViewObject GetViewObject(IDataView viewer)
        {
            return viewer is EVOpenGLControl ? new EVPolylineViewObj(this, viewer) : null;
        }

        public override string GetStatusString()
        {
            return (Closed ? Galmevo.EVLibrary.Properties.strResources.stPolygonTool : Galmevo.EVLibrary.Properties.strResources.stPolyLineTool)
                + " (" + _CoordsList.Count + ")";
        }

        public override void AddInformation(List<string> info, int grip)
        {
            if (grip >= 0 && grip < _CoordsList.Count) info.Add(_CoordsList[grip].asCoordsText());
            if (!string.IsNullOrEmpty(DisplayText)) info.Add(DisplayText);
            base.AddInformation(info, grip);
        }

        public override void AssignData(object anObj, AssignDataType assignType)
        {
            if (!(anObj is BasePolyline other))
                throw new ArgumentException("Attempted AssignData from non BasePolyline object");
            base.AssignData(anObj, assignType);
            PolylineType = other.PolylineType;
            DisplayText = other.DisplayText;
            PolyOrder = other.PolyOrder;
            _CoordsList = other._CoordsList.Select(p => new T3DVector(p)).ToList();
        }

        public override object Clone()
        {
            var clone = new BasePolyline(PolylineType);
            clone.AssignData(this, AssignDataType.Clone);
            return clone;
        }

        public override void ReadXml(XmlReader reader)
        {
            base.ReadXml(reader);
            if (reader is XmlExtendedReader xr)
            {
                PolylineType = (PolylineClassType)xr.ReadInt("Type", (int)PolylineClassType.Polyline);
                DisplayText = xr.ReadString("Text", null);
                PolyOrder = xr.ReadInt("PolyOrder", 0);
                _CoordsList.Clear();
                xr.ReadList("Points", _CoordsList);
            }
        }

        public override void WriteXml(XmlWriter writer)
        {
            base.WriteXml(writer);
            if (writer is XmlExtendedWriter xw)
            {
                xw.WriteValue("Type", (int)PolylineType);
                xw.WriteValue("Text", DisplayText);
                xw.WriteValue("PolyOrder", PolyOrder);
                xw.WriteList("Points", _CoordsList);
            }
        }
    }
}

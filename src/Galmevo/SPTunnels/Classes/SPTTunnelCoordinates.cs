/*
 * Holds a tunnel's project line (an ordered 3D polyline), a starting chainage and a flag choosing
 * local or world coordinates, and converts between blast-local and world positions. Chainage is a
 * blast's DistanceAlongLine plus the starting chainage. GetValidTransform builds _Transform from
 * the point, bearing and dip found on the project line at a blast's distance, plus that blast's
 * camber and tunnel line offset; the TransformPoint and InvTransformPoint methods then apply it,
 * or copy points unchanged in local mode. Several methods find a position by walking the polyline
 * segment by segment and subtracting each segment's length from the remaining distance. Reading,
 * writing and copying cover only the project line, the flag and the starting chainage, never the
 * transforms.
 */
using System;
using System.Collections.Generic;

using Galmevo.EVLibrary;

namespace Galmevo.SPTunnels.Classes
{
    [Calnoza.Utils.IO.XSerializable]
    public class SPTTunnelCoordinates : System.Xml.Serialization.IXmlSerializable, ICloneable
    {
        /// <summary>
        /// Added to DistanceAlongLine to give chainage, e.g. a start of 100 and a distance of 25
        /// give chainage 125.
        /// </summary>
        private double _StartingChainage = 0;
        private bool _UseLocalCoordinates = true;
        /// <summary>
        /// All distances along the line are measured from its first vertex.
        /// </summary>
        private List<T3DVector> _ProjectLine = new List<T3DVector>();
        private T3DTransform _Transform = new T3DTransform();		// takes local coords to world
        /// <summary>
        /// Touched only by SaveTransform and RestoreTransform.
        /// </summary>
        private T3DTransform _SaveTransform = new T3DTransform();		// for undo

        public SPTTunnelCoordinates()
        {
        }

        /// <summary>
        /// Returns the live list, so callers' changes alter this object's line directly.
        /// </summary>
        public List<T3DVector> ProjectLine
        {
            get { return _ProjectLine; }
        }

        public bool UseLocalCoordinates
        {
            get { return _UseLocalCoordinates; }
            set { _UseLocalCoordinates = value; }
        }

        public double StartingChainage
        {
            get { return _StartingChainage; }
            set { _StartingChainage = value; }
        }

        public T3DTransform Transform
        {
            get { return _Transform; }
        }

        public double Chainage(SPTBlast blast)
        {
            return Chainage(blast.BlastCoordinates);
        }

        /// <summary>
        /// Converts a distance along the line into chainage by adding the starting chainage.
        /// </summary>
        public double Chainage(SPTBlastCoordinates coords)
        {
            return coords.DistanceAlongLine + _StartingChainage;
        }

        public void SetChainage(SPTBlast blast, double chainage)
        {
            SetChainage(blast.BlastCoordinates, chainage);
        }

        /// <summary>
        /// Inverse of Chainage: chainage 125 with a start of 100 stores 25; a chainage below the
        /// start stores a negative distance.
        /// </summary>
        public void SetChainage(SPTBlastCoordinates coords, double chainage)
        {
            coords.DistanceAlongLine = chainage - _StartingChainage;
        }

        public void SaveTransform()
        {
            // Copies into the existing save object; since GetValidTransform can replace _Transform
            // with a new instance, RestoreTransform writes into whichever instance is current at
            // that time.
            _SaveTransform.AssignData(_Transform, QuateLio.UndoManager.AssignDataType.Clone);
        }

        public void RestoreTransform()
        {
            _Transform.AssignData(_SaveTransform, QuateLio.UndoManager.AssignDataType.Clone);
        }

        public bool GetValidTransform(SPTBlastCoordinates blastCoordinates)
        {
            // In local mode, or with no coordinates, a fresh transform replaces the old one and
            // the call always succeeds.
            if (_UseLocalCoordinates || blastCoordinates == null)
            {
                _Transform = new T3DTransform();
                _Transform.ReadyToUse();
                return true;
            }

            // Unlike the local or null branch, a failed origin lookup leaves the previous
            // _Transform in place; success is detected by a new transform having been built.
            T3DTransform previousTransform = _Transform;
            CalculateTransform(blastCoordinates);
            // Reference comparison: CalculateTransform assigns a new instance only when
            // GetProjectOrigin succeeds.
            return _Transform != previousTransform;
        }

        public bool IsValidTransform(SPTBlastCoordinates blastCoordinates)
        {
            if (_UseLocalCoordinates)
                return true;

            if (blastCoordinates == null)
                return false;

            double projectLength = EVGeometricAlgor.Get3DLength(_ProjectLine);
            // Checks against the total line length, not chainage, and on failure also resets the
            // caller's distance to the start of the line.
            if (blastCoordinates.DistanceAlongLine > projectLength)
            {
                blastCoordinates.DistanceAlongLine = 0; // force it to be valid i.e. violation of chainage
                return false;
            }

            return true;
        }

        public void TransformPoint(T3DVector aPt, T3DVector ResPt)
        {
            // Local mode copies the point unchanged, so _Transform is ignored whatever it holds.
            if (_UseLocalCoordinates)
                ResPt.AssignData(aPt);
            else
                ResPt.AssignData(_Transform.Transform(aPt));
        }

        public T3DVector TransformPoint(T3DVector aPt)
        {
            if (_UseLocalCoordinates)
                return new T3DVector(aPt);
            return _Transform.Transform(aPt);
        }

        /// <summary>
        /// Maps a world point back into local coordinates with the inverse of _Transform.
        /// </summary>
        public void InvTransformPoint(T3DVector aPt, T3DVector ResPt)
        {
            if (_UseLocalCoordinates)
                ResPt.AssignData(aPt);
            else
                ResPt.AssignData(_Transform.Invert(aPt));
        }

        public T3DVector InvTransformPoint(T3DVector aPt)
        {
            if (_UseLocalCoordinates)
                return new T3DVector(aPt);
            return _Transform.Invert(aPt);
        }

        /// <summary>
        /// Grows the caller's extents by the line's vertices only; an empty line leaves them
        /// unchanged.
        /// </summary>
        public void GetExtents(T3DRectPrism extents)
        {
            foreach (T3DVector pt in _ProjectLine)
                extents.Include(pt);
        }

        /// <summary>
        /// Returns true with the point and the direction of the segment containing the distance;
        /// e.g. for vertices (0,0,0), (10,0,0), (10,10,0) and distance 15, the first segment leaves
        /// 5, the second gives ratio 0.5, origin (10,5,0) and bearing 0.
        /// </summary>
        public bool GetProjectOrigin(double distanceAlongLine, T3DVector origin, out double bearing, out double dip)
        {
            if (_ProjectLine.Count < 2)
            {
                bearing = 0;
                dip = 0;
                return false;
            }

            double dist = distanceAlongLine;
            double outDip = 0;
            double outBearing = 0;

            for (int i = 0; i < _ProjectLine.Count - 1; i++)
            {
                T3DVector startPt = _ProjectLine[i];
                T3DVector endPt = _ProjectLine[i + 1];
                double dX = endPt.X - startPt.X;
                double dY = endPt.Y - startPt.Y;
                double dZ = endPt.Z - startPt.Z;
                double length = Math.Sqrt(dX * dX + dY * dY + dZ * dZ);

                // Remembers the direction of the last segment longer than the tolerance, used for
                // zero-length segments and when the distance runs past the end.
                if (length > 0.0001) // save bearing
                {
                    outDip = Math.Atan2(dZ, Math.Sqrt(dX * dX + dY * dY));
                    outBearing = CalcBearing(dX, dY);
                }

                // A negative distance passes this test on the first segment, giving a negative
                // ratio and an origin extrapolated before the first vertex.
                if (dist <= length)
                {
                    // A zero-length segment returns its start point with the previous segment's
                    // direction.
                    if (Math.Abs(length) < 0.0001)
                    {
                        origin.AssignData(startPt);
                        bearing = outBearing;
                        dip = outDip;
                        return true;
                    }
                    double ratio = dist / length;
                    origin.AssignValues(startPt.X + dX * ratio, startPt.Y + dY * ratio, startPt.Z + dZ * ratio);
                    bearing = CalcBearing(dX, dY);
                    dip = Math.Atan2(dZ, Math.Sqrt(dX * dX + dY * dY));
                    return true;
                }

                dist -= length;
            }

            // Past the end of the line: the last vertex and the last direction are returned, but
            // with false.
            bearing = outBearing;
            dip = outDip;
            if (_ProjectLine.Count > 0)
                origin.AssignData(_ProjectLine[_ProjectLine.Count - 1]);
            return false;
        }

        /// <summary>
        /// Same walk as GetProjectOrigin, but returns null both for fewer than two vertices and for
        /// a distance past the end.
        /// </summary>
        public PolarVector GetProjectOriginVector(double distanceAlongLine)
        {
            if (_ProjectLine.Count < 2)
                return null;

            double dist = distanceAlongLine;
            PolarVector vec = new PolarVector();
            for (int i = 0; i < _ProjectLine.Count - 1; i++)
            {
                T3DVector startPt = _ProjectLine[i];
                T3DVector endPt = _ProjectLine[i + 1];
                double dX = endPt.X - startPt.X;
                double dY = endPt.Y - startPt.Y;
                double dZ = endPt.Z - startPt.Z;
                double length = Math.Sqrt(dX * dX + dY * dY + dZ * dZ);

                // The direction goes into the vector's own components while StartPt
                // keeps the position; a zero-length segment keeps the previous direction.
                if (length > 0.0001) // save bearing
                    vec.AssignValues(new T3DVector(dX, dY, dZ));

                if (dist <= length)
                {
                    if (Math.Abs(length) < 0.0001)
                    {
                        vec.StartPt.AssignData(startPt);
                        return vec;
                    }
                    double ratio = dist / length;
                    vec.StartPt.AssignValues(startPt.X + dX * ratio, startPt.Y + dY * ratio, startPt.Z + dZ * ratio);
                    return vec;
                }

                dist -= length;
            }

            return null;
        }

        public void SetProjectLine(IEnumerable<T3DVector> points)
        {
            // Refills the same list instance, so references taken from ProjectLine stay attached.
            _ProjectLine.Clear();
            _ProjectLine.AddRange(points);
        }

        public T3DVector ProjectCentre()
        {
            if (_ProjectLine == null || _ProjectLine.Count == 0)
                return new T3DVector();

            if (_ProjectLine.Count == 1)
                return new T3DVector(_ProjectLine[0]);

            // Uses only the first and last vertices, so interior vertices do not move the centre.
            return T3DVector.FindIntermediate(_ProjectLine[0], _ProjectLine[_ProjectLine.Count - 1], 0.5);
        }

        public T3DVector PointAlongLine(double chainage)
        {
            EVPolyline pl = new EVPolyline(false, _ProjectLine);

            double offset;
            return pl.FindPointAlong(chainage, out offset);
        }

        /// <summary>
        /// Builds the piece of line between two distances: the start intercept, the vertices after
        /// its segment up to the end segment, then the end intercept; for (0,0,0), (10,0,0),
        /// (10,10,0) with 5 and 15 this gives (5,0,0), (10,0,0), (10,5,0).
        /// </summary>
        public List<T3DVector> PartialLine(double d0, double d1)
        {
            List<T3DVector> pts = new List<T3DVector>();
            if (_ProjectLine.Count < 2)
                return pts;

            int i0, i1;
            T3DVector pt0 = FindIntercept(d0, out i0);
            // A negative or past-the-end distance makes the whole result empty.
            if (pt0 == null)
                return pts;
            T3DVector pt1 = FindIntercept(d1, out i1);
            if (pt1 == null)
                return pts;

            pts.Add(pt0);
            // If d0 lies after d1, the loop adds nothing and only the two intercepts are returned.
            if (i0 != i1)
                for (int i = i0 + 1; i <= i1; i++)
                    pts.Add(_ProjectLine[i]);
            pts.Add(pt1);

            // An intercept landing exactly on a vertex would repeat it, so points within 0.01 are
            // merged.
            EVGeometricAlgor.RemoveDuplicates(pts, 0.01);

            return pts;
        }

        /// <summary>
        /// Builds the same rotation chain as CalculateTransform but without the tunnel line offset,
        /// returning a new transform and leaving _Transform untouched; on failure the returned
        /// transform has not had ReadyToUse called.
        /// </summary>
        public T3DTransform CalculateTransformLocal(SPTBlastCoordinates blastCoordinates)
        {
            double dip;
            double bearing;
            T3DVector origin = new T3DVector();
            if (GetProjectOrigin(blastCoordinates.DistanceAlongLine, origin, out bearing, out dip))
            {
                T3DTransform transform = new T3DTransform();
                transform.RotateAboutX(Math.PI / 2);
                transform.RotateAboutY(-blastCoordinates.Camber);
                transform.RotateAboutX(dip);
                transform.RotateAboutZ(-bearing);
                transform.Translate(origin.X, origin.Y, origin.Z);
                transform.ReadyToUse();
                return transform;
            }
            return new T3DTransform();
        }
        
        private T3DVector FindIntercept(double d0, out int iSegment)
        {
            double dist = d0;

            // Unlike GetProjectOrigin, negative distances are rejected, with segment index -1.
            if (d0 < 0)
            {
                iSegment = -1;
                return null;
            }

            for (int i = 0; i < _ProjectLine.Count - 1; i++)
            {
                T3DVector startPt = _ProjectLine[i];
                T3DVector endPt = _ProjectLine[i + 1];
                double dX = endPt.X - startPt.X;
                double dY = endPt.Y - startPt.Y;
                double dZ = endPt.Z - startPt.Z;
                double length = Math.Sqrt(dX * dX + dY * dY + dZ * dZ);

                if (dist <= length)
                {
                    // A near-zero segment uses ratio 0 to avoid dividing by its length.
                    double ratio = length < 0.00001 ? 0 : dist / length;
                    iSegment = i;
                    return new T3DVector(startPt.X + dX * ratio, startPt.Y + dY * ratio, startPt.Z + dZ * ratio);
                }

                dist -= length;
            }
            // Past the end, the index is set to the vertex count and no point is returned.
            iSegment = _ProjectLine.Count;
            return null;
        }

        /// <summary>
        /// Angle measured clockwise from the +Y axis: (0,1) gives 0, (1,0) gives pi/2, and (-1,0)
        /// gives -pi/2.
        /// </summary>
        private double CalcBearing(double a, double b)
        {
            return Math.PI / 2 - Math.Atan2(b, a);
        }

        /// <summary>
        /// Order matters: shift by the negative tunnel line offset in X and Y, turn by pi/2 about
        /// X, apply camber, dip and bearing, then move to the line point; on failure _Transform
        /// keeps its old instance, which GetValidTransform relies on.
        /// </summary>
        private void CalculateTransform(SPTBlastCoordinates blastCoordinates)
        {
            double dip;
            double bearing;
            T3DVector origin = new T3DVector();
            if (GetProjectOrigin(blastCoordinates.DistanceAlongLine, origin, out bearing, out dip))
            {
                _Transform = new T3DTransform();
                _Transform.Translate(-blastCoordinates.TunnelLineOffset.X, -blastCoordinates.TunnelLineOffset.Y, 0);
                _Transform.RotateAboutX(Math.PI / 2);
                _Transform.RotateAboutY(-blastCoordinates.Camber);
                _Transform.RotateAboutX(dip);
                _Transform.RotateAboutZ(-bearing);
                _Transform.Translate(origin.X, origin.Y, origin.Z);
                _Transform.ReadyToUse();
            }
        }

        #region IXmlSerializable Members

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(System.Xml.XmlReader reader)
        {
            // The reader must be the extended reader; the read order matches WriteXml.
            Calnoza.Utils.IO.XmlExtendedReader extendedReader = reader as Calnoza.Utils.IO.XmlExtendedReader;
            extendedReader.ReadList("ProjectLine", _ProjectLine);
            _UseLocalCoordinates = extendedReader.ReadBool("UseLocalCoordinates", _UseLocalCoordinates);
            _StartingChainage = extendedReader.ReadDouble("StartingChainage", _StartingChainage);
        }

        public void WriteXml(System.Xml.XmlWriter writer)
        {
            // The writer must be the extended writer; the transforms are not written.
            Calnoza.Utils.IO.XmlExtendedWriter extendedWriter = writer as Calnoza.Utils.IO.XmlExtendedWriter;
            extendedWriter.WriteList("ProjectLine", _ProjectLine);
            extendedWriter.WriteValue("UseLocalCoordinates", _UseLocalCoordinates);
            extendedWriter.WriteValue("StartingChainage", _StartingChainage);
        }

        #endregion IXmlSerializable Members

        #region ICloneable Members

        /// <summary>
        /// Copies through AssignData, so the clone gets its own copy of the line while both of its
        /// transforms start fresh.
        /// </summary>
        public object Clone()
        {
            SPTTunnelCoordinates obj = new SPTTunnelCoordinates();
            obj.AssignData(this);
            return obj;
        }

        #endregion

        #region Assignable Members

        public void AssignData(object anObj, QuateLio.UndoManager.AssignDataType assignType)
        {
            SPTTunnelCoordinates obj = anObj as SPTTunnelCoordinates;
            if (obj == null)
                throw new ArgumentException("Attempted AssignData from non SPTTunnelCoordinates object");

            // Assigns a new list, so references taken earlier from ProjectLine no longer follow
            // this object, unlike with SetProjectLine.
            _ProjectLine = Calnoza.Utils.CalnozaUtils.DeepCloneList(obj._ProjectLine);
            _UseLocalCoordinates = obj._UseLocalCoordinates;
            _StartingChainage = obj._StartingChainage;
        }
        public void AssignData(object anObj)
        {
            AssignData(anObj, QuateLio.UndoManager.AssignDataType.Clone);
        }

        /// <summary>
        /// Replaces only the project line; the flag and starting chainage keep their values.
        /// </summary>
        public void AssignFromWorld(SPTWorldCoordinates world)
        {
            _ProjectLine = Calnoza.Utils.CalnozaUtils.DeepCloneList(world.ProjectLine);
        }
        #endregion

    }
}

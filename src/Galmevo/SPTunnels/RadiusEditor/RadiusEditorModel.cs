/*
 * Keeps an ordered chain of circular segments describing a tunnel profile, recomputes it after
 * edits and exports it as text, as a point list or as an IREDES profile line table. Calculate
 * places the first segment, chains each later one to its predecessor's end, merges their extents
 * and then notifies the view. Segments call back into Calculate when their own properties change,
 * so one pass keeps them consistent. With the mirror flag set, exports append the chain reflected
 * across x = 0 in reverse order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using Galmevo.EVLibrary;
using Galmevo.SPCommon.IREDES;

namespace Galmevo.SPTunnels.RadiusEditor
{
    public class RadiusEditorModel
    {
        /// <summary>
        /// User degrees are multiplied by ANGLE_DIRECTION and user Y values by Y_DIRECTION before
        /// storage, so public and stored signs differ; an unconstrained first segment starts at 270
        /// degrees.
        /// </summary>
        public static int START_ANGLE         = 270;
        public static int ANGLE_DIRECTION     = -1;
        public static int Y_DIRECTION         = -1;

        /// <summary>
        /// Largest positive gap allowed between a segment's radius and its centre's distance from
        /// the previous end; see Valid.
        /// </summary>
        public static double RADIUS_ERROR     = 0.1;
        public static double DEFAULT_RADIUS   = 5.0;
        public static double DEFAULT_DEGREES  = 30.0;
        public static double SOLVE_TARGET     = 0.000001;
        public static int    SOLVE_ITERATIONS = 10;

        private RadiusEditorView _View;
        private ArrayList _Segments;
        /// <summary>
        /// Null until Calculate first runs.
        /// </summary>
        private Extent _Extent;
        private bool _Mirror;

        public RadiusEditorModel(RadiusEditorView view)
        {
            _View = view;
            _Segments = new ArrayList();
            _Mirror = false;
        }

        public Extent Extent
        {
            get
            {
                return _Extent;
            }
        }

        public ArrayList Segments
        {
            get
            {
                return _Segments;
            }
        }

        /// <summary>
        /// The first segment is centred at the origin; a later one is centred DEFAULT_RADIUS along
        /// the line from the previous end toward the previous centre, so its circle passes through
        /// that end and touches the previous arc there.
        /// </summary>
        public void AddDefault()
        {
            if (_Segments.Count == 0)
            {
                _Segments.Add(new Segment(this, false, 0, 0, DEFAULT_RADIUS, DEFAULT_DEGREES));
            }
            else
            {
                Segment previous = SegmentAt(_Segments.Count - 1);
                double dx = previous.CentreX - previous.EndX;
                double dy = previous.CentreY - previous.EndY;
                double len = Math.Sqrt(dx*dx+dy*dy);

                // The previous end sits on its centre, so no direction exists; nothing is added
                // and no recalculation runs.
                if (len < 0.0001) return;

                dx /= len;
                dy /= len;
                double r = DEFAULT_RADIUS;
                // Built in public Y, then multiplied by Y_DIRECTION because the constructor takes
                // stored Y. If the previous radius is also 5, the centres coincide and
                // Segment.Calculate continues from the previous end angle.
                _Segments.Add(new Segment(this, false, previous.EndX+dx*r, Y_DIRECTION*(previous.EndY+dy*r), DEFAULT_RADIUS, DEFAULT_DEGREES));
            }
            Calculate();
        }

        /// <summary>
        /// Later segments then chain to the removed one's predecessor; a bad index throws before
        /// recalculating.
        /// </summary>
        public void Delete(int idx)
        {
            _Segments.RemoveAt(idx);
            Calculate();
        }

        public bool Mirror
        {
            get
            {
                return _Mirror;
            }
            set
            {
                _Mirror = value;
                Calculate();
            }

        }

        public void Calculate()
        {
            Calculate(true);
        }

        /// <summary>
        /// Only positive radius errors are tested, so an end lying outside the next circle does not
        /// fail it.
        /// </summary>
        public bool Valid
        {
            get
            {
                if (_Segments.Count == 0) return false;

                foreach (Segment s in _Segments)
                {
                    if (s.RadiusError > RADIUS_ERROR) return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Needs at least one segment, since the last one is fetched before the mirror test.
        /// Unmirrored, e.g. three 70-degree arcs whose last end reaches x = 0 qualify, since 210
        /// exceeds 180.
        /// </summary>
        public bool CompletedLoop
        {
            get
            {
                Segment s = SegmentAt(_Segments.Count-1);

                if (_Mirror) return true;

                double degrees = 0;
                foreach(Segment ss in _Segments)
                {
                    degrees += ss.Degrees;
                }
                return s.EndX <= 0.05 && degrees > 180;
            }
        }

        /// <summary>
        /// Needs at least one segment. Unmirrored with several segments, the last end must lie
        /// right of x = 0, or left of it with the summed ArcLength below the last radius's
        /// circumference; an end exactly at 0 fails both tests.
        /// </summary>
        public bool CanAddRow
        {
            get
            {
                Segment s = SegmentAt(_Segments.Count - 1);

                if (_Mirror)
                {
                    return s.EndX < SegmentAt(0).StartX;
                }

                if (_Segments.Count == 1) return true;
                // Multi-point
                List<T3DVector> pts = new List<T3DVector>();

                double degrees = 0;
                foreach (Segment ss in _Segments)
                {
                    pts.Add(new T3DVector(ss.StartX, ss.StartY, 0.0));
                    degrees += ss.ArcLength;
                }
                T3DVector c = EVGeometricAlgor.Centroid(pts);

                return s.EndX > 0 || 
                      (s.EndX < 0 && degrees < 2 * Math.PI * s.Radius);
            }
        }

        /// <summary>
        /// Runs in list order because each segment's start depends on the previous end; the extent
        /// is then rebuilt from scratch.
        /// </summary>
        public void Calculate(bool updateView)
        {
            // Recalculates all values in a particular radius map layout
            for (int i = 0; i < _Segments.Count; i++)
            {
                Segment s = (Segment)_Segments[i];
                if (i == 0)
                {
                    s.First();
                }
                else
                {
                    s.Calculate((Segment)_Segments[i - 1], i);
                }
            }

            if (_Segments.Count == 0)
            {
                // With no segments the extent falls back to a 200 by 200 square around the origin.
                _Extent = new Extent(-100.0, 100.0, -100.0, 100.0);
            }
            else
            {
                _Extent = new Extent(((Segment)_Segments[0]).Extent);
                for (int i = 1; i < _Segments.Count; i++)
                {
                    _Extent.Add(((Segment)_Segments[i]).Extent);
                }
            }

            // Widens X to cover the reflected half that exports add.
            if (_Mirror)
            {
                _Extent = _Extent.Mirror();
            }

            if (updateView)
            {
                _View.ModelChanged();
            }
        }

        /// <summary>
        /// Writes the public centre Y and degrees; Load reverses those sign flips.
        /// </summary>
        public void Save(TextWriter target)
        {
            target.WriteLine("Mirror=" + _Mirror.ToString());
            for (int i = 0; i < _Segments.Count; i++)
            {
                Segment s = (Segment)_Segments[i];

                // Fields are index, centre X, centre Y, radius, degrees, and -1 for straight or 0
                // for arc. Numbers use the invariant culture's format, and Load parses them the same
                // way.
                target.WriteLine(String.Format(CultureInfo.InvariantCulture, "{0},{1},{2},{3},{4},{5}", i, s.CentreX, s.CentreY, s.Radius, s.Degrees, s.Straight ? "-1" : "0"));
            }

            target.Flush();
        }

        /// <summary>
        /// Reads until end of stream; the mirror line may appear anywhere, and segment lines are
        /// appended in file order.
        /// </summary>
        public static RadiusEditorModel Load(StreamReader src, RadiusEditorView view, bool updateView)
        {
            RadiusEditorModel model = new RadiusEditorModel(view);
            while (true)
            {
                string line = src.ReadLine();
                if (line == null) break;
                if (line.StartsWith("Mirror="))
                {
                    string[] parts1 = line.Split(new char[] { '=' });
                    if (parts1.Length > 1)
                    {
                        model._Mirror = Convert.ToBoolean(parts1[1]);
                    }
                    else
                    {
                        model._Mirror = false;
                    }
                }
                else
                {
                    string[] parts = line.Split(new char[] { ',' });
                    // Needs at least six comma fields, or indexing throws; the leading index is
                    // ignored. Multiplying by Y_DIRECTION restores stored Y, and the constructor
                    // flips the degrees back.
                    model._Segments.Add(new Segment(model, parts[5] == "-1", double.Parse(parts[1], CultureInfo.InvariantCulture), Y_DIRECTION*double.Parse(parts[2], CultureInfo.InvariantCulture), double.Parse(parts[3], CultureInfo.InvariantCulture), double.Parse(parts[4], CultureInfo.InvariantCulture)));
                }
            }

            // Segments are built unchained, so this chains them and sets the extent.
            model.Calculate(updateView);
            return model;
        }

        /// <summary>
        /// Deep copy by a Save and Load round trip; it shares the view but does not notify it.
        /// </summary>
        public RadiusEditorModel Copy()
        {
            System.IO.StringWriter sw = new StringWriter();
            Save(sw);
            bool saveMirror = _Mirror;
            byte[] byteArray = Encoding.ASCII.GetBytes(sw.ToString());
            MemoryStream stream = new MemoryStream(byteArray);
            RadiusEditorModel model = Load(new StreamReader(stream), _View, false);
            model._Mirror = saveMirror;

            return model;
        }


        public override bool Equals(object model)
        {
            if (model == null || !(model is RadiusEditorModel))
            {
                return false;
            }
            RadiusEditorModel m2 = (RadiusEditorModel)model;

            // Requires _Extent on both models, which is set only by Calculate.
            return _View.Equals(m2._View) && _Extent.Equals(m2._Extent) && _Mirror == m2._Mirror && SegmentsEqual(m2._Segments);
        }

        public override int GetHashCode()
        {
            // Only the count, which equal models always share, so the hash agrees with Equals.
            return _Segments.Count;
        }

        private bool SegmentsEqual(ArrayList s)
        {
            if (s.Count != _Segments.Count) return false;

            for (int i=0; i < s.Count; i++)
            {
                // Segment.Equals compares defining values, not derived points.
                if (!s[i].Equals(_Segments[i])) return false;
            }
            return true;
        }

        public Segment SegmentAt(int i)
        {
            return (Segment)_Segments[i];
        }

        /// <summary>
        /// The first segment in list order whose slice holds the world point wins; -1 means none.
        /// </summary>
        public int SelectedSegment(double x, double y)
        {
            for (int i = 0; i < _Segments.Count; i++)
            {
                Segment s = (Segment)_Segments[i];
                if (s.Contains(x, y))
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Produces public coordinates. Straight segments add their start, and arcs add a point
        /// every 2 degrees; every segment then adds its end, so a 30-degree arc yields 16 rotated
        /// points plus its end.
        /// </summary>
        public void BuildProfile(List<T3DVector> profile)
        {
            profile.Clear();
            if (_Segments.Count == 0) return;

            foreach (Segment s in _Segments)
            {
                if (s.Straight)
                {
                    profile.Add(new T3DVector(s.StartX, s.StartY, 0.0));
                }
                else
                {
                    double x, y, degrees = 0.0;
                    // The do-while adds the start even when Degrees is zero or negative.
                    do
                    {
                        EVGeometricAlgor.RotatePointAroundCentre(s.StartX, s.StartY, s.CentreX, s.CentreY, (degrees * Math.PI / 180.0), out x, out y);
                        profile.Add(new T3DVector(x, y, 0.0));
                        degrees += 2.0;
                    }
                    while (degrees <= s.Degrees);
                }
                profile.Add(new T3DVector(s.EndX, s.EndY, 0.0));
            }

            if (!_Mirror) return;

            Segment seg = (Segment)_Segments[_Segments.Count - 1];
            // A point at the reflected last end bridges the axis when that end lies more than 0.1
            // from x = 0.
            if (Math.Abs(seg.EndX) > 0.1)
            {
                profile.Add(new T3DVector(-seg.EndX, seg.EndY, 0.0));
            }

            for (int i = _Segments.Count - 1; i >= 0; --i)
            {
                seg = (Segment)_Segments[i];
                if (seg.Straight)
                {
                    profile.Add(new T3DVector(-seg.EndX, seg.EndY, 0.0));
                }
                else
                {
                    double x, y, degrees = 0.0;
                    do
                    {
                        // Rotates the reflected end around the reflected centre, so each arc is
                        // traced from its far end.
                        EVGeometricAlgor.RotatePointAroundCentre(-seg.EndX, seg.EndY, -seg.CentreX, seg.CentreY, (degrees * Math.PI / 180.0), out x, out y);
                        profile.Add(new T3DVector(x, y, 0.0));
                        degrees += 2.0;
                    }
                    while (degrees <= seg.Degrees);
                }
            }
        }

        /// <summary>
        /// Lines are numbered from 1, each linking to the next id, with the last linking back to 1;
        /// e.g. three unmirrored segments give links 2, 3, 1.
        /// </summary>
        public void SaveProfileToIredesProfile(IredesProfileLineTable aPoly)
        {
        // Saves the map layout to the IREDES table
            aPoly.Line.Clear();
            if (_Segments.Count == 0) return;

            int id = 0;
            Segment s = null;
            IredesProfileLineType line = null;
            foreach (Segment ss in _Segments)
            {
                s = ss;
                id++;
                line = new IredesProfileLineType();
                line._LineSegID = id;
                // Profile X and Y fill the first and third values, with the second set to 0.
                line._StartPoint.AssignValues(s.StartX, 0.0, s.StartY);
                line._EndPoint.AssignValues(s.EndX, 0.0, s.EndY);
                line._LinkNumber = id + 1;

                if (s.Straight)
                {
                    line._InvertedRadius = 0.0;
                }
                else
                {
                    // E.g. radius 5 gives -0.2.
                    line._InvertedRadius = -1.0 / s.Radius;
                }
                aPoly.Line.Add(line);
            }

            if (!Mirror)
            {
                if (line != null)
                {
                    line._LinkNumber = 1;
                }
                return;
            }
            s = (Segment)_Segments[_Segments.Count - 1];
            // With three segments, this bridging straight line gets id 4 and link 5.
            if (Math.Abs(s.EndX) > 0.1)
            {
                id++;
                line = new IredesProfileLineType();
                line._LineSegID = id;
                line._StartPoint.AssignValues(s.EndX, 0.0, s.EndY);
                line._EndPoint.AssignValues(-s.EndX, 0.0, s.EndY);
                line._LinkNumber = id + 1;
                line._InvertedRadius = 0.0;
                aPoly.Line.Add(line);
            }

            line = null;
            for (int i = _Segments.Count - 1; i >= 0; --i)
            {
                id++;
                s = (Segment)_Segments[i];
                line = new IredesProfileLineType();
                line._LineSegID = id;
                // Start and end are swapped so each reflected line runs onward from the previous
                // one; e.g. ids 5, 6, 7 link to 6, 7, 1.
                line._StartPoint.AssignValues(-s.EndX, 0.0, s.EndY);
                line._EndPoint.AssignValues(-s.StartX, 0.0, s.StartY);
                line._LinkNumber = id + 1;
                if (s.Straight)
                {
                    line._InvertedRadius = 0.0;
                }
                else
                {
                    line._InvertedRadius = -1.0 / s.Radius;
                }
                aPoly.Line.Add(line);
            }

            if (line != null)
            {
                line._LinkNumber = 1;
            }
        }

    }
}

/*
 * Holds the ordered list of segments that form a closed profile and keeps them joined. Calculate
 * sets each segment's end to the next segment's start, wrapping the last back to the first, then
 * unions their boxes into the model's extent and notifies the view. AddDefault, Delete and a
 * successful Load all end in Calculate. The model is written to and read from a plain text format,
 * which Copy also uses to clone itself. It can also be turned into a sampled point polyline or an
 * IREDES profile line table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Galmevo.EVLibrary;
using System.IO;
using Galmevo.SPCommon.IREDES;
using DevExpress.XtraEditors;
using Galmevo.SPTunnels.Properties;
using System.Globalization;

namespace Galmevo.SPTunnels.RadiusEditor
{
    public class RadiusSegmentEditorModel
    {
        private RadiusSegmentEditorView _View;
        private List<RadiusSegment> _Segments;
        private Extent _Extent;
        /// <summary>
        /// Public and not readonly, so any change to it affects every later AddDefault.
        /// </summary>
        public static double DEFAULT_RADIUS = 5.0;

        public RadiusSegmentEditorModel(RadiusSegmentEditorView view)
        {
            _View     = view;
            _Segments = new List<RadiusSegment>();
        }

        public Extent Extent { get { return _Extent; } }
        public List<RadiusSegment> Segments { get { return _Segments; } }

        public void AddDefault()
        {
            // An empty model gets a 4 by 4 square around the origin, walked counter-clockwise.
            // Each side bulges outward because its centre lies inside the square.
            if (_Segments.Count == 0)
            {
                _Segments.Add(new RadiusSegment(this, +2,  2, -2,  2, DEFAULT_RADIUS));
                _Segments.Add(new RadiusSegment(this, -2,  2, -2, -2, DEFAULT_RADIUS));
                _Segments.Add(new RadiusSegment(this, -2, -2, +2, -2, DEFAULT_RADIUS));
                _Segments.Add(new RadiusSegment(this, +2, -2, +2,  2, DEFAULT_RADIUS));
            }
            else
            {
                RadiusSegment last = _Segments[_Segments.Count - 1];
                // The new segment starts and ends at the last end point, which alone would be an
                // error (d < 0.1). Calculate then sets its end to the first segment's start, so
                // the loop closes through it.
                _Segments.Add(new RadiusSegment(this, last.EndX, last.EndY, last.EndX, last.EndY, DEFAULT_RADIUS));
            }
            Calculate();
        }

        public void Delete(int idx)
        {
            // An index outside the list throws ArgumentOutOfRangeException. After a removal,
            // Calculate reconnects the removed segment's neighbours.
            _Segments.RemoveAt(idx);
            Calculate();
        }

        public void Calculate()
        {
            Calculate(true);
        }

        public bool Valid
        {
            get
            {
                // An empty model is invalid, as is one where any segment failed its centre
                // calculation.
                if (_Segments.Count == 0)
                    return false;
                foreach (RadiusSegment segment in _Segments)
                {
                    if (segment.RadiusError)
                        return false;
                }
                return true;
            }
        }

        public bool CanAddRow
        {
            get
            {
                return true;
            }
        }

        public void Calculate(bool updateView)
        {
            // fix up all segment end points to ensure they are the same as the next segments start points
            
            for (int idx = 0; idx < _Segments.Count; ++idx)
            {
                RadiusSegment current = _Segments[idx];
                // The modulo wraps the last segment to the first, closing the ring. With a single
                // segment, its end becomes its own start, which is an error unless the radius is
                // zero.
                RadiusSegment next = _Segments[(idx+1) % _Segments.Count];
                current.EndX = next.StartX;
                current.EndY = next.StartY;
            }

            // now calculate bounding box
            
            if (_Segments.Count == 0)
            {
                // Without segments, a fixed box from -100 to 100 on both axes is used.
                _Extent = new Extent(-100, 100, -100, 100);
            }
            else
            {
                // Starts from the first segment's box and grows it with each later one.
                _Extent = new Extent(_Segments[0].Extent);

                for (int i = 1; i < _Segments.Count; ++i)
                    _Extent.Add(_Segments[i].Extent);
            }

            if (updateView)
                _View.ModelChanged();
        }

        public void Save(TextWriter target)
        {
            // Load requires this header line. One comma-separated line follows per segment: start
            // x, start y, end x, end y and radius. Each value has three decimals in the invariant
            // culture, so the comma never serves as a decimal separator.
            target.WriteLine("RadiusSegmentEditor");

            CultureInfo ci = CultureInfo.InvariantCulture;

            for (int idx = 0; idx < _Segments.Count; ++idx)
            {
                RadiusSegment s = _Segments[idx];
                target.WriteLine(string.Format("{0},{1},{2},{3},{4}", s.StartX.ToString("f3", ci), s.StartY.ToString("f3", ci),
                                                                      s.EndX.ToString("f3", ci), s.EndY.ToString("f3", ci),
                                                                      s.Radius.ToString("f3", ci)));
            }
            target.Flush();
        }

        public static RadiusSegmentEditorModel Load(StreamReader src, RadiusSegmentEditorView view, bool updateView)
        {
            CultureInfo ci = CultureInfo.InvariantCulture;
            string line;
            char[] delim = {','};
            RadiusSegmentEditorModel model = new RadiusSegmentEditorModel(view);

            // A missing or wrong header shows a message and returns an empty model without running
            // Calculate, so no extent is computed and the view is not notified.
            if (((line = src.ReadLine()) == null) || (line != "RadiusSegmentEditor"))
            {
                XtraMessageBox.Show(strResources.stInvalidFileRadiusSegment);
                return model;
            }

            while ((line = src.ReadLine()) != null)
            {
                // A line with fewer than five fields or a non-numeric value makes the indexing or
                // double.Parse throw. The end values read here are later replaced by Calculate.
                string[] fields = line.Split(delim);
                model._Segments.Add(new RadiusSegment   (model, double.Parse(fields[0], ci), double.Parse(fields[1], ci),
                                                                double.Parse(fields[2], ci), double.Parse(fields[3], ci),
                                                                double.Parse(fields[4], ci)));
            }

            model.Calculate(updateView);
            return model;
        }

        public RadiusSegmentEditorModel Copy()
        {
            // Cloning goes through Save and Load, so every value in the copy is rounded to three
            // decimals. The copy shares this model's view but does not notify it.
            StringWriter sw = new StringWriter();
            Save(sw);

            MemoryStream ms;
            ms = new MemoryStream(Encoding.ASCII.GetBytes(sw.ToString()));

            RadiusSegmentEditorModel model = Load(new StreamReader(ms), _View, false);
            return model;
        }

        public override bool Equals(object model)
        {
            if ((model == null) || (!(model is RadiusSegmentEditorModel)))
                return false;

            RadiusSegmentEditorModel m = (RadiusSegmentEditorModel)model;

            // Segments compare by start point and radius only, per RadiusSegment.Equals, and both
            // models must also have equal views and extents.
            return _View.Equals(m._View) &&
                   _Extent.Equals(m._Extent) &&
                   SegmentsEqual(m._Segments);
        }

        public override int GetHashCode()
        {
            // Uses only the segment count, which models that compare equal always share.
            return _Segments.Count;
        }

        private bool SegmentsEqual(List<RadiusSegment> s)
        {
            if (s.Count != _Segments.Count)
                return false;
            for (int i = 0; i < s.Count; ++i)
            {
                if (! s[i].Equals(_Segments[i]))
                    return false;
            }
            return true;
        }

        public int SelectedSegment(double x, double y)
        {
            int res = -1;

            for (int i = 0; i < _Segments.Count; ++i)
            {
                // The first segment whose arc lies near (x, y) wins, and -1 means no hit.
                if (_Segments[i].Contains(x, y))
                {
                    res = i;
                    break;
                }
            }

            return res;
        }

        public void BuildProfile(List<T3DVector> profile)
        {
            double x2, y2, angle;
            // The caller's list is reused and is cleared first.
            profile.Clear();

            if (_Segments.Count == 0)
                return;

            foreach(RadiusSegment s in _Segments)
            {
                // Arcs are sampled every 5 degrees from angle 0 up to and including the sweep. For
                // example, a sweep of 0.823 rad (47.2 degrees) gives ten samples at 0, 5, ..., 45
                // degrees before the end point is appended. A segment with no positive radius
                // contributes only its end point.
                if (s.Radius > 0)
                {
                    angle = 0;
                    do
                    {
                        EVGeometricAlgor.RotatePointAroundCentre(s.StartX, s.StartY, s.CentreX, s.CentreY, angle, out x2, out y2);
                        profile.Add(new T3DVector(x2, y2, 0));
                        angle += (5 * Math.PI / 180);
                    } while (angle <= s.SweepAngle);
                }
                profile.Add(new T3DVector(s.EndX, s.EndY, 0));
            }
        }
        public void SaveProfileToIredesProfile(IredesProfileLineTable aPoly)
        {
            // Cleared before the empty check, so an empty model leaves an empty table.
            aPoly.Line.Clear();
            IredesProfileLineType line = null;
            if (_Segments.Count == 0)
                return;

            int linkNumber = 0;

            foreach (RadiusSegment s in _Segments)
            {
                linkNumber++;
                line = new IredesProfileLineType();
                line._LineSegID = linkNumber;
                // The profile's y goes into the third coordinate, with 0 in the second.
                line._StartPoint.AssignValues(s.StartX, 0, s.StartY);
                line._EndPoint.AssignValues(s.EndX, 0, s.EndY);
                // Each line links to the next by its number. After the loop, the last line is set
                // back to 1 to close the ring.
                line._LinkNumber = linkNumber + 1;
                if (s.Radius == 0)
                {
                    line._InvertedRadius = 0;
                }
                else
                {
                    // Stored as the negated reciprocal: radius 5 gives -0.2, while straight
                    // segments get 0.
                    line._InvertedRadius = -1 / s.Radius;
                }
                aPoly.Line.Add(line);
            }
            if(line != null)
                line._LinkNumber = 1;
        }
    }
}

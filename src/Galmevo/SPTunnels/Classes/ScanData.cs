#region Using directives

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Calnoza.Utils;
using Calnoza.Utils.IO;
using Galmevo.EVLibrary;
using QuateLio;
using Calnoza.WinForms;

#endregion

namespace Galmevo.SPTunnels.Classes
{
	/// <summary>
	/// Blast tunnel scan data - a simple collection of x,y,z points
	/// along with a collection of section slices, which grow as required.
	/// </summary>
	[XSerializable]
	public class ScanData : ICloneable, IXmlSerializable
	{
		#region Private Instance Variables

		SPTTunnelScan _Parent;
		/// <summary>
		/// Raw points in world coordinates. They are not serialised: WriteXml only writes the face
		/// and the profiles.
		/// </summary>
		readonly List<T3DVector> _Points = new List<T3DVector>();
		/// <summary>
		/// Must stay the same length as _Points and in the same order. AddPoints is the only method
		/// that fills both.
		/// </summary>
		readonly List<T3DVector> _XPoints = new List<T3DVector>(); //< Same as _Points (but transformed)
		List<SPTTunnelScanProfile> _Profiles = new List<SPTTunnelScanProfile>();
		EVRotatedDelaunay _BlastedFace;

        /// <summary>
        /// Passed as the delta to both CreateProfileNew calls when a slice is profiled.
        /// </summary>
        double SLICE_DELAUNAY_DELTA = 0.05;    //< Delta of 5 cm to use to smooth out outlying points

		#endregion

		#region Constructors

		/// <summary>
		/// Empty Constructor
		/// </summary>
		public ScanData()
		{
		}

		/// <summary>
		/// See Base.Constructor
		/// </summary>
		public ScanData(SPTTunnelScan parent)
		{
			_Parent = parent;
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// Accessor for parent
		/// </summary>
		public SPTTunnelScan Parent
		{
			get { return _Parent; }
			set { _Parent = value; }
		}

		/// <summary>
		/// List of calculated profiles
		/// </summary>
		public List<SPTTunnelScanProfile> Profiles
		{
			get { return _Profiles; }
		}

		/// <summary>
		/// Accessor for the blasted face Delaunay
		/// </summary>
		public EVRotatedDelaunay Face
		{
			get { return _BlastedFace; }
			set { _BlastedFace = value; }
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Returns the number of points here
		/// </summary>
		public int PointCount()
		{
			return _Points.Count;
		}

		/// <summary>
		/// Accessor for points
		/// </summary>
		public void AddPoints(List<T3DVector> points)
		{
			_Points.Clear();
			_Points.AddRange(points);
            _XPoints.Clear();
            // _Parent must be set before this call, because every point goes through its line
            // transform.
            foreach (var pt in points) _XPoints.Add(_Parent.LineVectorTransform.Invert(pt));           
        }

		/// <summary>
		/// Get the extents of the point cloud
		/// </summary>
		/// <param name="rect"></param>
		public void GetExtents(T3DRectPrism rect)
		{
			foreach (T3DVector pt in _Points)
				rect.Include(pt);
		}

		/// <summary>
		/// Clear out the sections (not the raw points)
		/// </summary>
		public void ClearSections()
		{
			_BlastedFace = null;
			_Profiles.Clear();
		}

        /// <summary>
        /// Assign data
        /// </summary>
        /// <param name="anObj"></param>
        public void AssignData(object anObj)
        {
            AssignData(anObj, UndoManager.AssignDataType.Clone);
        }

		/// <summary>
		/// Clone the given object, and do a deep copy of all containers.
		/// Any contained lists of objects get stripped and re-created too.
		/// </summary>
		/// <param name="anObj"></param>
		public void AssignData(object anObj, UndoManager.AssignDataType assignType)
		{
			var scan = anObj as ScanData;
			if (scan == null)
				throw new ArgumentException("Attempted AssignData from non ScanData object");
			// Raw points are not copied, so a clone has no points, and GetSections on it produces
			// no profiles.
			_Parent = scan._Parent;

			_Profiles = CalnozaUtils.DeepCloneList(scan._Profiles);		//< Profiles are cloneable
			if (scan._BlastedFace == null)
				_BlastedFace = null;
			else
				_BlastedFace = (EVRotatedDelaunay)scan._BlastedFace.Clone();	//< Clone the face
		}

		/// <summary>
		/// Calculate sections based on a blast design. All values and input are in world coords
		/// </summary>
		/// <param name="scanType"></param>
		/// <param name="designStart"></param>
		/// <param name="designEnd"></param>
		/// <param name="scanSliceWidth"></param>
		public void GetSections(SPTTunnelScanProfileType scanType, double designStart, double designEnd, double scanSliceWidth)
		{
			_Profiles.Clear();	//< Clear out profiles

			// Profiles are cleared first, so a scan with no points ends up with an empty profile
			// list instead of keeping old ones.
			if (_Points.Count == 0) return;	//< Can't get any sections if don't have any points, and might have deleted raw data

            using (var progress = new QuateLio.Forms.frmProgressBar())
            {
                progress.IsProgress = true;
                progress.CanCancel = false;
                progress.FormCaption = Properties.strResources.stCalculating;
	            progress.MarqueeText = Properties.strResources.stCalculating;
                progress.Show();                

            	double dist = designStart;
            	// Slices are centred on designStart, designStart + width, and so on, up to
            	// designEnd. Floating-point steps can leave out the final slice. A width of zero
            	// or less never ends the loop.
            	while (dist <= designEnd)
            	{
					// The distance is negated because InternalGetProfile compares it against
					// transformed Z values, which run negative along the line.
					var points = GetProfile(-dist, scanSliceWidth);
					if (points != null && points.Count > 0)
					{
						var profile = new SPTTunnelScanProfile(dist, points, scanType,
																   _Parent.DistanceAlongLine,
																   _Parent.BlastGuid);
						_Profiles.Add(profile);
					}

					dist += scanSliceWidth;
                    // When designStart equals designEnd there is no range to divide by, so the
                    // progress is shown as complete.
                    progress.Progress = designEnd != designStart
                        ? Convert.ToInt32((dist - designStart) * 100 / (designEnd - designStart))
                        : 100;
                    // Pumps messages so the progress form repaints during a long loop on the UI
                    // thread.
                    Application.DoEvents();
            	}
            }
		}

		/// <summary>
		/// Compute face from cloud
		/// </summary>
		public void CreateFace(double designEnd)
		{
			if (_Points.Count == 0)
			{
				_BlastedFace = null;
				return;
			}

            using (var progress = new QuateLio.Forms.frmProgressBar())
            {
                progress.IsMarquee = true;
                progress.CanCancel = false;
                progress.FormCaption = Properties.strResources.stCalculating;
                progress.MarqueeText = Properties.strResources.stCalculating;
                progress.Show();
                Application.DoEvents();

                var pts = new List<T3DVector>();
                foreach (var cushionPt in _Points)
                {                    
                    T3DVector pt = _Parent.TunnelLine.InvTransformPoint(cushionPt);
                    // Keeps only points beyond the design end in line coordinates, where Z below
                    // -designEnd means further along, and keeps them in world coordinates.
                    if (pt.Z < -designEnd) pts.Add(cushionPt);
                }
                _BlastedFace = new EVRotatedDelaunay(pts, null, null, 0.1, _Parent.LineVector.StartPt, _Parent.LineVector.EndPoint(), _Parent.LineUpVector, true);
            }
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Return a profile around a design section.
		/// </summary>
		private List<T3DVector> GetProfile(double dist, double scanSliceWidth)
		{
			var cushionPts = InternalGetProfile(dist, scanSliceWidth);

			if (cushionPts != null && cushionPts.Count > 0)
			{
				var pts = new List<T3DVector>();
				// Slice points come back in line space and are transformed again into world
				// coordinates.
				foreach (var cushionPt in cushionPts)
					pts.Add(_Parent.LineVectorTransform.Transform(cushionPt));

                return pts;
            }

			return null;
		}

        /// <summary>
        /// Helper class for above method. Transform to cloud world, and delaunay in X.
        /// </summary>
        private List<T3DVector> InternalGetProfile(double dist, double scanSliceWidth)
        {
            var cushionPts = new List<T3DVector>();

            foreach (var pt in _XPoints)                     
                if (pt.Z >= dist - scanSliceWidth / 2 && pt.Z < dist + scanSliceWidth / 2)
                    cushionPts.Add(new T3DVector(pt));               //< Travels in X

            if (cushionPts.Count == 0) return cushionPts;    //< If none, then no section

            // Convert to cylindrical coordinates around the centre of mass - because need a closed path for delaunay
            T3DVector centreOfMass = EVGeometricAlgor.CentreOfMass(cushionPts);

            foreach (var pt in cushionPts)
            {
                // Only Y is centred. X is left as is, so the pole of the angle sits at x = 0 on
                // the line axis.
                pt.Y -= centreOfMass.Y;
                double angle = Math.Atan2(pt.X, pt.Y);
                double radius = Math.Sqrt(pt.X * pt.X + pt.Y * pt.Y);
                // Stored as X = angle, Y = distance along the line, Z = radius, which gives the
                // Delaunay a height-field in angle space.
                pt.AssignValues(angle, pt.Z, radius);
            }

            // Remove outliers and smooth out
            cushionPts = (new EVDelaunay(cushionPts, false)).RemoveOutliers(0.20);
            if (cushionPts.Count == 0) return cushionPts;    //< If none, then insufficient data
            EVDelaunay delaunay = new EVDelaunay(cushionPts, false);

            // Profile it - NOTE: this will return a profile of only one of the two sides
            var delaunayPoints = new List<T3DVector>();
            var centrePt = new T3DVector(0, dist, 0);
            // Angles come from Atan2(X, Y), so pi/2 is the +X side and 3pi/2 is the -X side.
            delaunay.CreateProfileNew(centrePt, Math.PI / 2, SLICE_DELAUNAY_DELTA, delaunayPoints);

            // Get other half optimised around 3/2 pi
            var delaunayPoints3 = new List<T3DVector>();
            delaunay.CreateProfileNew(centrePt, 3 * Math.PI / 2, SLICE_DELAUNAY_DELTA, delaunayPoints3);

            // Add to first delaunay
            for (int i = 1; i < delaunayPoints3.Count; i++)
                delaunayPoints.Insert(0, delaunayPoints3[i]);

            // Convert back to Cartesian coords, accounting for the offest in Y
            foreach (var pt in delaunayPoints)
                pt.AssignValues(pt.Z * (Math.Sin(pt.X)), pt.Z * Math.Cos(pt.X) + centreOfMass.Y, pt.Y);

            return delaunayPoints;
        }

		#endregion

		/// <summary>
		/// Clones the object and returns a copy of this object to the caller.
		/// Values are not changed, but they can be, so a 'deep' copy is used.
		/// </summary>
		/// <returns>A clone of the object as an instance of Object.</returns>
		public object Clone()
		{
			var clone = new ScanData();
			clone.AssignData(this);

			return clone;
		}

		/// <summary>
		/// Get the schema <c>null</c>
		/// </summary>
		/// <returns>XmlSchema</returns>
		public XmlSchema GetSchema()
		{
			return null;
		}

		/// <summary>
		/// Attempts to deserialize the object using the provided reader. Reads its properties in the 
		/// same order they are written using the WriteXml method.
		/// </summary>
		/// <param name="reader">XmlReader opened with XmlExtendedReader</param>
		public void ReadXml(XmlReader reader)
		{
			var xmlreader = reader as XmlExtendedReader;

			// Reads must stay in the same order as WriteXml. The face is rebuilt only when both a
			// transform and points were stored.
			var transform = (T3DTransform)xmlreader.ReadObjectValue("BlastedFaceTransform");
			var points = new List<Tagged3DVector>();
			xmlreader.ReadList("BlastedFacePoints", points);
			if (transform != null && points.Count > 0)
				_BlastedFace = new EVRotatedDelaunay(transform, points, .1);

			xmlreader.ReadList("Profiles", _Profiles);
		}
		
		/// <summary>
		/// Called when xmlSerializer is invoked - be sure this is the correct order as ReadXml above.
		/// </summary>
		/// <param name="writer"></param>
		public void WriteXml(XmlWriter writer)
		{
			var xmlwriter = writer as XmlExtendedWriter;

			// A null transform is written when there is no face, so ReadXml leaves _BlastedFace
			// null.
			xmlwriter.WriteValue("BlastedFaceTransform", _BlastedFace != null ? _BlastedFace.Transformer : null);
			var points = new List<Tagged3DVector>();
			if (_BlastedFace != null)
				points.AddRange(_BlastedFace.WorldPoints());
			xmlwriter.WriteList("BlastedFacePoints", points);

			xmlwriter.WriteList("Profiles", _Profiles);		//< Profiles are writeable
		}
	}}

/*
 * Holds one blast's tunnel cross-sections of five kinds and compares them: designed sections cut
 * from the planned holes, as-drilled sections cut from the surveyed holes, extruded sections
 * copied from a profile, and blasted and shotcrete sections held in two ScanData objects.
 * SetCoordinates must supply the tunnel line and blast coordinates, and SetupLineVector or
 * SetCalcEndpoints must set the offset range, before sections are built; sections are then sampled
 * every slice width from the start offset to the end offset. Profiles are kept in world
 * coordinates and moved into the tunnel-local frame with InvTransformPoint before any ray, area or
 * clip work. CalculateMetrics pairs sections by offset and turns their differences into the
 * summary metrics, and ReportData and the XML methods read those results.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using System.Xml;
using System.Xml.Schema;
using Calnoza.Utils;
using Calnoza.Utils.IO;
using Galmevo.EVLibrary;
using Galmevo.EVLibrary.Classes;
using Galmevo.SPTunnels.Entities;
using static QuateLio.UndoManager;
using Galmevo.CommonDesign;
using Galmevo.SPReporting.Classes;
using QuateLio;
using Galmevo.SPTunnels.Classes;

namespace Galmevo.SPTunnels.Classes
{
	//------------------------------------------------------
	[XSerializable]
	public class SPTTunnelScan: IXmlSerializable, ICloneable
	{
		public static string REPORT_NAME = "TunnelScan";

		/// <summary>
		/// Set true by the clear and section-building methods; only the IsDirty setter clears it,
		/// and AssignData copies it.
		/// </summary>
		private bool						_IsDirty = false;
		/// <summary>
		/// Set by SetCoordinates; the section builders, comparisons, area methods and
		/// LineVectorTransform all call through it, so it must be set before any of them run.
		/// </summary>
		private SPTTunnelCoordinates		_TunnelLine = null;
		private SPTBlastCoordinates			_BlastCoordinates = null;
		/// <summary>
		/// Extruded, designed and as-drilled sections are held here directly, while blasted and
		/// shotcrete sections live inside the ScanData objects.
		/// </summary>
		private List<SPTTunnelScanProfile>	_Extruded = new List<SPTTunnelScanProfile>();
		private List<SPTTunnelScanProfile>	_Designed = new List<SPTTunnelScanProfile>();
		private List<SPTTunnelScanProfile>	_AsDrilled = new List<SPTTunnelScanProfile>();
		/// <summary>
		/// One entry per paired section offset, rebuilt by CalculateMetrics and read by ReportData;
		/// it is not serialized or copied by AssignData.
		/// </summary>
		private List<SPTTunnelScanProfileMetric> _Metrics = new List<SPTTunnelScanProfileMetric>();

		/// <summary>
		/// The only value that Equals and GetHashCode compare, so it acts as the scan's identity.
		/// </summary>
		private Guid						_BlastGuid = Guid.Empty;
		/// <summary>
		/// Tunnel direction at the blast, scaled to the end offset by SetupLineVector; while it is
		/// null, blasted and shotcrete volumes come out as 0.
		/// </summary>
		private PolarVector					_LineVector = null;
		private T3DVector					_LineUpVector = null;
		private T3DTransform				_LineVectorTransform = null;
		/// <summary>
		/// Starts equal to the line vector. It is the plane normal for cutting design and
		/// as-drilled sections and for measuring their areas.
		/// </summary>
		private PolarVector					_DesignVector = null;
		/// <summary>
		/// Offset range that every section loop steps through, start and end included.
		/// </summary>
		private double						_DesignStart = 0.0;
		private double						_DesignEnd = 0.0;

		private ScanData					_BlastedScan = null;
		private ScanData					_ShotcreteScan = null;

		/// <summary>
		/// Both floor settings are refreshed from the blast's user settings on every
		/// CalculateVolume call.
		/// </summary>
		private bool						_LimitVolumeToHeightAboveFloor = false;
		private double						_HeightAboveFloor = 0.0;

		//-------------------------------------------------------
		private double						_UnderbreakMetric = 0.0;
		/// <summary>
		/// CalculateMetrics fills these. Underbreak averages negative differences and so is zero or
		/// negative; overbreak averages positive ones and so is zero or positive.
		/// </summary>
		private double						_OverbreakMetric = 0.0;
		private double						_SmoothnessMetric = 0.0;
		private double						_LongitudinalVariation = 0.0;
		/// <summary>
		/// Absolute volume difference between the two compared types, and that difference as a
		/// percentage of the second type's volume.
		/// </summary>
		private double _DeltaVolume = 0.0;
		private double _DeltaVolumePercent = 0.0;

		//-------------------------------------------------------
		public SPTTunnelScan()
		{
			// Both ScanData objects are created with this scan as parent, so BlastedSections and
			// ShotcreteSections can read their lists straight away.
			_BlastedScan = new ScanData(this);
			_ShotcreteScan = new ScanData(this);
		}

		//-------------------------------------------------------
		public SPTTunnelScan(Guid blastGuid)
		{
			// The supplied guid becomes the identity used by Equals and GetHashCode.
			_BlastGuid = blastGuid;
			_BlastedScan = new ScanData(this);
			_ShotcreteScan = new ScanData(this);
		}

		//-------------------------------------------------------
		public double DistanceAlongLine
		{
			get
			{
				// Returns 0 until SetCoordinates has supplied blast coordinates.
				if (_BlastCoordinates != null)
					return _BlastCoordinates.DistanceAlongLine;
				return 0.0;
			}
		}

		//-------------------------------------------------------
		public SPTTunnelCoordinates TunnelLine
		{
			get { return _TunnelLine; }
		}

		//-------------------------------------------------------
		public List<SPTTunnelScanProfile> DesignedSections
		{
			get { return _Designed; }
		}

		//-------------------------------------------------------
		public List<SPTTunnelScanProfile> AsDrilledSections
		{
			get { return _AsDrilled; }
		}

		//-------------------------------------------------------
		public List<SPTTunnelScanProfile> ExtrudedSections
		{
			get { return _Extruded; }
		}

		//-------------------------------------------------------
		public List<SPTTunnelScanProfile> BlastedSections
		{
			get { return _BlastedScan.Profiles; }
		}

		//-------------------------------------------------------
		public List<SPTTunnelScanProfile> ShotcreteSections
		{
			get { return _ShotcreteScan.Profiles; }
		}

		//-------------------------------------------------------
		public bool IsDirty
		{
			get { return _IsDirty; }
			set { _IsDirty = value; }
		}

		//-------------------------------------------------------
		public Guid BlastGuid
		{
			get { return _BlastGuid; }
			set { _BlastGuid = value; }
		}

		//-------------------------------------------------------
		public double UnderbreakMetric
		{
			get { return _UnderbreakMetric; }
			set { _UnderbreakMetric = value; }
		}

		//-------------------------------------------------------
		public double OverbreakMetric
		{
			get { return _OverbreakMetric; }
			set { _OverbreakMetric = value; }
		}

		//-------------------------------------------------------
		public double SmoothnessMetric
		{
			get { return _SmoothnessMetric; }
			set { _SmoothnessMetric = value; }
		}

		//-------------------------------------------------------
		public double LongitudinalVariation
		{
			get { return _LongitudinalVariation; }
			set { _LongitudinalVariation = value; }
		}

		//-------------------------------------------------------
		public double DeltaVolume
		{
			get { return _DeltaVolume; }
			set { _DeltaVolume = value; }
		}

		//-------------------------------------------------------
		public double DeltaVolumePercent
		{
			get { return _DeltaVolumePercent; }
			set { _DeltaVolumePercent = value; }
		}

		//-------------------------------------------------------
		public PolarVector LineVector
		{
			get { return _LineVector; }
		}

		//-------------------------------------------------------
		public T3DVector LineUpVector
		{
			get { return _LineUpVector; }
		}

		//-------------------------------------------------------
		public T3DTransform LineVectorTransform
		{
			get
			{
				// Computed on first read and cached; SetupLineVector recomputes it, so the cache
				// follows the latest setup. TunnelLine must already be set.
				if (_LineVectorTransform == null)
					_LineVectorTransform = _TunnelLine.CalculateTransformLocal(_BlastCoordinates);
				return _LineVectorTransform;
			}
		}

		//-------------------------------------------------------
		public ScanData BlastedScan
		{
			get { return _BlastedScan; }
		}

		//-------------------------------------------------------
		public ScanData ShotcreteScan
		{
			get { return _ShotcreteScan; }
		}

		//-------------------------------------------------------
		public double HeightAboveFloor
		{
			get { return _HeightAboveFloor; }
			set { _HeightAboveFloor = value; }
		}


		//*************************************************************************
		//*************************************************************************


		//-------------------------------------------------------
		public void SetCoordinates(SPTTunnelCoordinates tunnelLine, SPTBlastCoordinates blastCoordinates)
		{
			_TunnelLine = tunnelLine;
			_BlastCoordinates = blastCoordinates;
			// Called only for its effect on the tunnel line; its return value is not used.
			_TunnelLine.GetValidTransform(_BlastCoordinates);
		}

		//-------------------------------------------------------
		public override int GetHashCode()
		{
			// Hashes only the guid, which matches Equals; scans with default-constructed
			// Guid.Empty all share a hash.
			return _BlastGuid.GetHashCode();
		}

		//-------------------------------------------------------
		public override bool Equals(object obj)
		{
			SPTTunnelScan a = obj as SPTTunnelScan;
			if (a == null)
				return false;

			// Section contents play no part: two scans with the same blast guid are equal.
			return _BlastGuid.Equals(a.BlastGuid);
		}

		//-------------------------------------------------------
		public void SetLinks()
		{
			// Points both ScanData objects back at this scan, for example after they have been
			// replaced by clones.
			_BlastedScan.Parent = this;
			_ShotcreteScan.Parent = this;
		}

		//-------------------------------------------------------
		public void GetExtents(T3DRectPrism rect)
		{
			// Grows the caller's rectangle with both scans' extents, so the rectangle can collect
			// extents across several scans.
			_BlastedScan.GetExtents(rect);
			_ShotcreteScan.GetExtents(rect);
		}


		//******************************************************
		public void ClearSections()
		{
			// Clears every section list but leaves _Metrics and the summary metric values as they
			// are.
			_Extruded.Clear();
			_Designed.Clear();
			_AsDrilled.Clear();
			_BlastedScan.ClearSections();
			_ShotcreteScan.ClearSections();
			_IsDirty = true;
		}

		//-------------------------------------------------------
		public void ClearSection(SPTTunnelScanProfileType profileType)
		{
			// Extruded and the total types match no case, so for them only the dirty flag changes.
			switch(profileType)
			{
				case SPTTunnelScanProfileType.AsDrilled:
					_AsDrilled.Clear();
					break;
				case SPTTunnelScanProfileType.Blasted:
					_BlastedScan.ClearSections();
					break;
				case SPTTunnelScanProfileType.Designed:
					_Designed.Clear();
					break;
				case SPTTunnelScanProfileType.Shotcrete:
					_ShotcreteScan.ClearSections();
					break;
			}
			_IsDirty = true;
		}

		//-------------------------------------------------------
		public void GetScanData(ScanData scan, SPTTunnelScanProfileType scanType, double scanSliceWidth)
		{
			// Builds the sections, then a face at the end offset. The face's triangles outside the
			// last section are then hidden. That section is found at the negated end offset,
			// within FindProfile's 0.1 tolerance.
			scan.GetSections(scanType, _DesignStart, _DesignEnd, scanSliceWidth);
			scan.CreateFace(_DesignEnd);
			if ((scan.Face != null) && (scan.Profiles.Count > 0))
			{
				SPTTunnelScanProfile lastProfile = FindProfile(scan.Profiles, -_DesignEnd);
				if (lastProfile != null)
				{
					scan.Face.HideExternalTriangles(lastProfile.Profile);
				}
			}

			// The dirty flag is set only when at least one section was produced.
			if (scan.Profiles.Count > 0)
				_IsDirty = true;
		}

		//----------------------------------------------------------
		public void GetBlastedSections(double scanSliceWidth)
		{
			// Builds sections only: no face is made and the dirty flag is not touched.
			_BlastedScan.GetSections(SPTTunnelScanProfileType.Blasted, _DesignStart, _DesignEnd, scanSliceWidth);
		}

		//-------------------------------------------------------
		public void GetExtrudedSections(TunnelProfileObject profile, double ScanSliceWidth)
		{
			// Clearing first means a null profile leaves the list empty, not stale.
			_Extruded.Clear();
			if (profile == null)
				return;

			// The bound is inclusive, so start 0, end 3 and width 0.5 give 7 sections at 0, 0.5 …
			// 3.0. Width must be positive or the loop never ends.
			for (double i = _DesignStart; i <= _DesignEnd; i += ScanSliceWidth)
			{
				List<T3DVector> coords = GetExtrudedProfile(profile, i);
				if ((coords != null) && (coords.Count > 0))
				{
					// Each section records its offset, the blast's distance along the line and the
					// blast guid.
					SPTTunnelScanProfile sectionProfile = new SPTTunnelScanProfile(i, coords, SPTTunnelScanProfileType.Blasted, _BlastCoordinates.DistanceAlongLine, _BlastGuid);
					_Extruded.Add(sectionProfile);
				}
			}
		}

		//-------------------------------------------------------
		public void GetShotcreteSections(double scanSliceWidth)
		{
			_ShotcreteScan.GetSections(SPTTunnelScanProfileType.Blasted, _DesignStart, _DesignEnd, scanSliceWidth);
		}

		//-------------------------------------------------------
		public void GetDesignSections(IEnumerable<BaseHole> holes, double scanSliceWidth)
		{
			// Rebuilt from scratch each time. An offset where no hole crosses the section plane
			// gives an empty hull and adds no section.
			_Designed.Clear();
			for (double i = _DesignStart; i <= _DesignEnd; i += scanSliceWidth)
			{
				List<T3DVector> coords = GetDesignProfile(holes, i);
				if ((coords != null) && (coords.Count > 0))
					_Designed.Add(new SPTTunnelScanProfile(i, coords, SPTTunnelScanProfileType.Designed, _BlastCoordinates.DistanceAlongLine, _BlastGuid));
			}
			if (_Designed.Count > 0)
				_IsDirty = true;
		}

		//-------------------------------------------------------
		public void GetAsDrilledSections(IEnumerable<IAsDrilled> holes, 
						double scanSliceWidth, 
						double scanSectionSmoothness)
		{
			// Same stepping as the design sections. The smoothness value is passed on to the
			// concave hull that shapes each section.
			_AsDrilled.Clear();
			for (double i = _DesignStart; i <= _DesignEnd; i += scanSliceWidth)
			{
				List<T3DVector> coords = GetAsDrilledProfile(holes, i, scanSectionSmoothness);
				if ((coords != null) && (coords.Count > 0))
					_AsDrilled.Add(new SPTTunnelScanProfile(i, coords, SPTTunnelScanProfileType.AsDrilled, _BlastCoordinates.DistanceAlongLine, _BlastGuid));
			}
			if (_AsDrilled.Count > 0)
				_IsDirty = true;
		}

		//-------------------------------------------------------
		public SPTTunnelScanProfile FindProfile(SPTTunnelScanProfileType atype, double d)
		{
			// BlastedTotal, ShotcreteTotal and None match no case and give null.
			switch (atype)
			{
				case SPTTunnelScanProfileType.Designed:
					return FindProfile(_Designed, d);
				case SPTTunnelScanProfileType.AsDrilled:
					return FindProfile(_AsDrilled, d);
				case SPTTunnelScanProfileType.Blasted:
					return FindProfile(_BlastedScan.Profiles, d);
				case SPTTunnelScanProfileType.Extruded:
					return FindProfile(_Extruded, d);
				case SPTTunnelScanProfileType.Shotcrete:
					return FindProfile(_ShotcreteScan.Profiles, d);
			}
			return null;
		}

		//-------------------------------------------------------
		public SPTTunnelScanProfile FindProfile(List<SPTTunnelScanProfile> sections, double d)
		{
			// Returns the first section whose offset is within 0.1 of d; with offsets 0, 0.5 and
			// 1.0, d = 0.95 returns the 1.0 section. With slices closer than 0.2, two sections can
			// match and the earlier one wins.
			foreach (SPTTunnelScanProfile section in sections)
			{
				if (Math.Abs(section.Offset - d) < 0.1)
					return section;
			}
			return null;
		}

		//-------------------------------------------------------
		public double CalculateVolume(SPTTunnelScanProfileType volType, SPTBlast blast)
		{
			// The floor settings are stored before dispatching so that CalcVolumeFromSections,
			// CalcVolumeFromSurface and CalcVolumeOfFace all see the current blast's values. Each
			// section-based case builds its sections first if its list is empty.
			_LimitVolumeToHeightAboveFloor = blast.UserSettings.ScanHeightFromFloorVolume;
			_HeightAboveFloor = blast.UserSettings.ScanHeightFromFloor;
			switch (volType)
			{
				case SPTTunnelScanProfileType.Designed:
					return CalcDesignedVolume(blast.Holes(), blast.UserSettings.ScanSliceWidth);

				case SPTTunnelScanProfileType.AsDrilled:
					return CalcAsDrilledVolume(blast.TunnelScanAsDrilledHoles(), blast.UserSettings.ScanSliceWidth, blast.UserSettings.ScanSectionSmoothness);

				case SPTTunnelScanProfileType.Blasted:
					return CalcBlastedVolume(blast.UserSettings.ScanSliceWidth);

				case SPTTunnelScanProfileType.BlastedTotal:
					return CalcBlastedTotalVolume(blast.UserSettings.ScanSliceWidth);

				case SPTTunnelScanProfileType.Extruded:
					// The extruded volume comes from the face and end planes, not from sections.
					return CalcExtrudedVolume(blast.FacePlane, blast.EndPlane, blast.Profile);

				case SPTTunnelScanProfileType.Shotcrete:
					return CalcShotcreteVolume(blast.UserSettings.ScanSliceWidth);

				case SPTTunnelScanProfileType.ShotcreteTotal:
					return CalcShotcreteTotalVolume(blast.UserSettings.ScanSliceWidth);

			}
			return 0.0;
		}

		//-------------------------------------------------------
		private SPTTunnelScanProfile GetSection(List<SPTTunnelScanProfile> list, double offset)
		{
			// Same 0.1 offset tolerance as FindProfile, so the two lookups agree.
			foreach (SPTTunnelScanProfile section in list)
			{
				if (Math.Abs(section.Offset - offset) < 0.1)
					return section;
			}
			return null;
		}

		//-------------------------------------------------------
		public SPTTunnelScanProfile GetSection(SPTTunnelScanProfileType atype, int index)
		{
			// Out-of-range indices return null instead of throwing.
			List<SPTTunnelScanProfile> list = GetCollection(atype);
			if (index >= 0 && index < list.Count)
				return list[index];
			return null;
		}

		//-------------------------------------------------------
		public SPTTunnelScanProfile GetSection(SPTTunnelScanProfileType atype, double offset)
		{
			return GetSection(GetCollection(atype), offset);
		}

		//-------------------------------------------------------
		public List<SPTTunnelScanProfile> GetCollection(SPTTunnelScanProfileType atype)
		{
			// Returns the live lists, not copies, so callers that change them change the scan. The
			// total types and None give null.
			switch (atype)
			{
				case SPTTunnelScanProfileType.AsDrilled:
					return _AsDrilled;
				case SPTTunnelScanProfileType.Blasted:
					return _BlastedScan.Profiles;
				case SPTTunnelScanProfileType.Designed:
					return _Designed;
				case SPTTunnelScanProfileType.Extruded:
					return _Extruded;
				case SPTTunnelScanProfileType.Shotcrete:
					return _ShotcreteScan.Profiles;
			}
			return null;
		}

		//-------------------------------------------------------
		public List<SPTTunnelScan.SectionComparison> CompareSections(SPTTunnelScanProfile leftSection, 
			SPTTunnelScanProfile rightSection, T3DVector midPt, double offset, double scanHeightFromFloor)
		{
			// Casts rays from midPt in the local frame, every 0.15 radians (42 rays), and records
			// the distance from one section's edge to the other's along each ray. Points are
			// changed back to world coordinates for drawing.
			List<SPTTunnelScan.SectionComparison> results = new List<SectionComparison>();
			if ((leftSection == null) || (rightSection == null))
				return results;

			List<T3DVector> leftProfile = new List<T3DVector>();
			foreach (T3DVector pt in leftSection.Profile)
			{
				leftProfile.Add(TunnelLine.InvTransformPoint(pt));
			}

			List<T3DVector> rightProfile = new List<T3DVector>();
			foreach (T3DVector pt in rightSection.Profile)
			{
				rightProfile.Add(TunnelLine.InvTransformPoint(pt));
			}

			// Only scan-derived sections are filtered by floor height; designed, as-drilled and
			// extruded edges are kept at any height.
			bool isLeftSplice = ((leftSection.SectionType == SPTTunnelScanProfileType.Blasted) || (leftSection.SectionType == SPTTunnelScanProfileType.Shotcrete));
			bool isRightSplice = ((rightSection.SectionType == SPTTunnelScanProfileType.Blasted) || (rightSection.SectionType == SPTTunnelScanProfileType.Shotcrete));

			// World position of midPt at this offset, used as the origin of each comparison's
			// _Projection vector.
			T3DVector localProjection = TunnelLine.TransformPoint(new T3DVector(midPt.X, midPt.Y, offset));
			for (double angle = 0.0; angle < 2.0 * Math.PI; angle += 0.15)
			{
				double cos = Math.Cos(angle);
				double sin = Math.Sin(angle);

				double leftDist = leftProfile.DistanceToIntercept(midPt, cos, sin);
				double rightDist = rightProfile.DistanceToIntercept(midPt, cos, sin);
				// A ray that misses either profile returns double.MaxValue and is skipped.
				if ((leftDist == double.MaxValue) || (rightDist == double.MaxValue))
					continue;

				// Gaps under 0.01 are too small to report and are dropped.
				if (Math.Abs(leftDist - rightDist) < 0.01)
					continue;

				if (isLeftSplice && ((midPt.Y + (sin * leftDist)) <= scanHeightFromFloor))
					continue;

				if (isRightSplice && ((midPt.Y + (sin * rightDist)) <= scanHeightFromFloor))
					continue;

				T3DVector leftPoint = new T3DVector(midPt.X + (cos * leftDist), midPt.Y + (sin * leftDist), offset);
				T3DVector rightPoint = new T3DVector(midPt.X + (cos * rightDist), midPt.Y + (sin * rightDist), offset);
				// The label sits 0.15 beyond the farther hit. Its Z comes from the right profile's
				// first local point.
				double length = Math.Max(leftDist, rightDist) + 0.15;
				T3DVector textPoint = new T3DVector(midPt.X + (cos * length), midPt.Y + (sin * length), rightProfile[0].Z);

				SectionComparison comparison = new SectionComparison();
				{
					// Positive when the right section's edge lies farther from midPt than the left
					// section's edge.
					comparison._Distance = rightDist - leftDist;
					comparison._LeftPoint = TunnelLine.TransformPoint(leftPoint);
					comparison._RightPoint = TunnelLine.TransformPoint(rightPoint);
					comparison._TextPoint = TunnelLine.TransformPoint(textPoint);
					comparison._Projection = TunnelLine.TransformPoint(leftPoint) - localProjection;
					comparison._LocalProjection = new T3DVector(cos, sin, 0.0);
				}
				results.Add(comparison);
			}
			return results;
		}

		//-------------------------------------------------------
		public void CalculateMetrics(
			SPTTunnelScanProfileType type1, 
			SPTTunnelScanProfileType type2, 
			SPTBlast blast)
		{
			// Everything is reset first, so an early return leaves all metrics at zero and
			// _Metrics empty.
			_LongitudinalVariation = 0.0;
			_OverbreakMetric = 0.0;
			_SmoothnessMetric = 0.0;
			_UnderbreakMetric = 0.0;
			_DeltaVolume = 0.0;
			_DeltaVolumePercent = 0.0;
			_Metrics.Clear();
			if (blast.Profile == null)
				return;

			if ((type1 == SPTTunnelScanProfileType.None) || (type2 == SPTTunnelScanProfileType.None))
				return;

			// Centroid of the blast's profile, used as the origin of the rays for every section
			// pair.
			T3DVector planCentroid = EVGeometricAlgor.Centroid(blast.Profile.CoordsList);
			double sum;
			int total;
			List<SPTTunnelScanProfile> collection = GetCollection(type1);
			foreach (SPTTunnelScanProfile section in collection)
			{
				// Pairs by offset within 0.1; a type1 section with no type2 partner adds no
				// metric.
				SPTTunnelScanProfile section2 = GetSection(type2, section.Offset);
				if (section2 == null)
					continue;

				List<T3DVector> profile1 = new List<T3DVector>();
				foreach (T3DVector pt in section.Profile)
				{
					profile1.Add(TunnelLine.InvTransformPoint(pt));
				}

				List<T3DVector> profile2 = new List<T3DVector>();
				foreach (T3DVector pt in section2.Profile)
				{
					profile2.Add(TunnelLine.InvTransformPoint(pt));
				}

				List<double> differences = new List<double>();
				// 63 rays at 0.1-radian steps, from 0 to 6.2.
				for (double angle = 0.0; angle < 2.0 * Math.PI; angle += 0.1)
				{
					double cos = Math.Cos(angle);
					double sin = Math.Sin(angle);

					double right = EVGeometricAlgor.DistanceToIntercept(profile1, planCentroid, cos, sin);
					double left = EVGeometricAlgor.DistanceToIntercept(profile2, planCentroid, cos, sin);
					if ((right == double.MaxValue) || (left == double.MaxValue))
						continue;

					// Only Blasted hits at or below the floor height are excluded here; Shotcrete
					// is not filtered.
					if ((type1 == SPTTunnelScanProfileType.Blasted) && ((planCentroid.Y + (sin * right)) <= blast.UserSettings.ScanHeightFromFloor))
						continue;

					if ((type2 == SPTTunnelScanProfileType.Blasted) && ((planCentroid.Y + (sin * left)) <= blast.UserSettings.ScanHeightFromFloor))
						continue;

					// Type2 distance minus type1 distance, so a positive value means type2 reaches
					// farther out from the centroid than type1.
					double difference = left - right;
					differences.Add(difference);
				}

				SPTTunnelScanProfileMetric metric = new SPTTunnelScanProfileMetric(section.Offset, type1, type2);
				//--------------------------
				total = 0;
				sum = 0.0;
				foreach (double difference in differences)
				{
					if (difference < 0.0)
					{ 
						total++;
						sum += difference;
					}
				}
				// Mean of the negative differences only; with differences −0.2, −0.4 and 0.3,
				// underbreak is −0.3 and overbreak is 0.3.
				metric.Underbreak = (total == 0) ? 0.0 : (sum / total);

				//--------------------------
				total = 0;
				sum = 0.0;
				foreach (double difference in differences)
				{
					if (difference > 0.0)
					{
						total++;
						sum += difference;
					}
				}
				metric.Overbreak = (total == 0) ? 0.0 : (sum / total);

				//--------------------------
				total = 0;
				sum = 0.0;
				// Mean absolute change between neighbouring rays, with no wrap from the last ray
				// to the first; differences 0.1, 0.3 and 0.2 give (0.2 + 0.1) / 2 = 0.15.
				for (int i = 0; i < (differences.Count - 1); i++)
				{
					total++;
					sum += Math.Abs(differences[i + 1] - differences[i]);
				}
				metric.Smoothness = (total == 0) ? 0.0 : (sum / total);

				_Metrics.Add(metric);
			}

			//----------------------------------------------
			sum = 0.0;
			total = 0;
			// Sections whose overbreak is exactly zero are left out so they don't pull the average
			// down.
			foreach (SPTTunnelScanProfileMetric metric in _Metrics)
			{
				if (metric.Overbreak == 0.0)
					continue;
				total++;
				sum += metric.Overbreak;
			}
			double average = (total == 0) ? 0.0 : (sum / total);
			sum = 0.0;
			total = 0;
			foreach (SPTTunnelScanProfileMetric metric in _Metrics)
			{
				if (metric.Overbreak == 0.0)
					continue;

				total++;
				sum += Math.Pow(metric.Overbreak - average, 2);
			}
			// Population standard deviation of the nonzero per-section overbreaks: 0.2 and 0.4
			// give a mean of 0.3 and sqrt((0.01 + 0.01) / 2) = 0.1.
			double longMetric = (total == 0) ? 0.0 : Math.Sqrt(sum / total);
			_LongitudinalVariation = longMetric;

			//----------------------------------------------
			sum = 0.0;
			total = 0;
			foreach (SPTTunnelScanProfileMetric metric in _Metrics)
			{
				if (metric.Overbreak == 0.0)
					continue;

				total++;
				sum += metric.Overbreak;
			}
			_OverbreakMetric = (total == 0) ? 0.0 : (sum / total);

			//----------------------------------------------
			sum = 0.0;
			total = 0;
			foreach (SPTTunnelScanProfileMetric metric in _Metrics)
			{
				if (metric.Underbreak == 0.0)
					continue;

				total++;
				sum += metric.Underbreak;
			}
			_UnderbreakMetric = (total == 0) ? 0.0 : (sum / total);

			//----------------------------------------------
			sum = 0.0;
			total = 0;
			foreach (SPTTunnelScanProfileMetric metric in _Metrics)
			{
				if (metric.Smoothness == 0.0)
					continue;

				total++;
				sum += metric.Smoothness;
			}
			_SmoothnessMetric = (total == 0) ? 0.0 : (sum / total);

			//----------------------------------------------------
			double vol1 = CalculateVolume(type1, blast);
			double vol2 = CalculateVolume(type2, blast);
			_DeltaVolume = Math.Abs(vol1 - vol2);
			// A zero second volume gives 0 percent instead of dividing by zero; volumes 110 and
			// 100 give a delta of 10, which is 10%.
			_DeltaVolumePercent = (vol2 == 0.0) ? 0.0 : (_DeltaVolume * 100.0 / vol2);
		}

		//-------------------------------------------------------
		public void SetupLineVector(double scanCalcStart, double scanCalcEnd)
		{
			// Refreshes the cached transform along with the vectors, so LineVectorTransform
			// matches the new setup.
			_LineVectorTransform = _TunnelLine.CalculateTransformLocal(_BlastCoordinates);
			_LineVector = _TunnelLine.GetProjectOriginVector(_BlastCoordinates.DistanceAlongLine);
			_LineVector.Normalize();
			// The line vector's length becomes the end offset, so its tip lies at the far end of
			// the range.
			_LineVector.Length = scanCalcEnd;

			// len is the horizontal length of the line direction, so the line must not be
			// vertical. (−Y, X, 0) / len is the horizontal unit vector at right angles to it, and
			// crossing the line with it gives the up vector.
			double len = Math.Sqrt((_LineVector.X * _LineVector.X) + (_LineVector.Y * _LineVector.Y));
			T3DVector cross = new T3DVector((-1.0 * _LineVector.Y) / len, _LineVector.X / len, 0.0);
			_LineUpVector = _LineVector.CrossProduct(cross);
			_LineUpVector.Normalize();

			_DesignVector = _LineVector.Clone() as PolarVector;
			_DesignStart = scanCalcStart;
			_DesignEnd = scanCalcEnd;
		}

		//-------------------------------------------------------
		public void SetCalcEndpoints(double scanCalcStart, double scanCalcEnd)
		{
			// Changes only the offset range; the line and design vectors keep their last setup.
			_DesignStart = scanCalcStart;
			_DesignEnd = scanCalcEnd;
		}

		//-------------------------------------------------------
		public RPTTunnelScan ReportData()
		{
			RPTTunnelScan report = new RPTTunnelScan();
			// Each length metric is converted through UnitsMgr to display units. Delta volumes are
			// not part of the report.
			report.Underbreak = UnitsMgr.Convert(_UnderbreakMetric, UnitType.Length);
			report.Overbreak = UnitsMgr.Convert(_OverbreakMetric, UnitType.Length);
			report.Smoothness = UnitsMgr.Convert(_SmoothnessMetric, UnitType.Length);
			report.Longitudinal = UnitsMgr.Convert(_LongitudinalVariation, UnitType.Length);

			foreach (SPTTunnelScanProfileMetric metric in _Metrics)
			{
				RPTTunnelScanProfile profile = new RPTTunnelScanProfile();
				// Offsets are negated for the report.
				profile.Offset = -UnitsMgr.Convert(metric.Offset, UnitType.Length);
				profile.Overbreak = UnitsMgr.Convert(metric.Overbreak, UnitType.Length);
				profile.Underbreak = UnitsMgr.Convert(metric.Underbreak, UnitType.Length);
				profile.Smoothness = UnitsMgr.Convert(metric.Smoothness, UnitType.Length);
				report.Profiles.Add(profile);
			}

			return report;
		}


		//-------------------------------------------------------
		private double CalcDesignedVolume(IEnumerable<BaseHole> holes, double scanSliceWidth)
		{
			// Existing designed sections are reused as they are, even if the slice width has
			// changed since they were built.
			if (_Designed.Count == 0)
				GetDesignSections(holes, scanSliceWidth);
			return CalcVolumeFromSections(_Designed, _DesignVector, scanSliceWidth);
		}

		//-------------------------------------------------------
		private double CalcAsDrilledVolume(IEnumerable<IAsDrilled> asDrilled, double scanSliceWidth, double scanSectionSmoothness)
		{
			if (_AsDrilled.Count == 0)
				GetAsDrilledSections(asDrilled, scanSliceWidth, scanSectionSmoothness);
			return CalcVolumeFromSections(_AsDrilled, _DesignVector, scanSliceWidth);
		}

		//-------------------------------------------------------
		private double CalcBlastedVolume(double scanSliceWidth)
		{
			if (_BlastedScan.Profiles.Count == 0)
				GetBlastedSections(scanSliceWidth);
			// Blasted and shotcrete areas are measured against the line vector, while design and
			// as-drilled areas use the design vector.
			return CalcVolumeFromSections(_BlastedScan.Profiles, _LineVector, scanSliceWidth);
		}

		//-------------------------------------------------------
		private double CalcShotcreteVolume(double scanSliceWidth)
		{
			if (_ShotcreteScan.Profiles.Count == 0)
				GetShotcreteSections(scanSliceWidth);
			return CalcVolumeFromSections(_ShotcreteScan.Profiles, _LineVector, scanSliceWidth);
		}

		//-------------------------------------------------------
		private double CalcBlastedTotalVolume(double scanSliceWidth)
		{
			if (_BlastedScan.Profiles.Count == 0)
				GetBlastedSections(scanSliceWidth);
			// Adds the volume between the face surface and the end of the range to the volume of
			// the sections.
			return CalcVolumeFromSections(_BlastedScan.Profiles, _LineVector, scanSliceWidth) +
				CalcVolumeOfFace(_BlastedScan);
		}

		//-------------------------------------------------------
		private double CalcShotcreteTotalVolume(double scanSliceWidth)
		{
			if (_ShotcreteScan.Profiles.Count == 0)
				GetShotcreteSections(scanSliceWidth);
			return CalcVolumeFromSections(_ShotcreteScan.Profiles, _LineVector, scanSliceWidth) +
				CalcVolumeOfFace(_ShotcreteScan);
		}

		//-------------------------------------------------------
		private double CalcExtrudedVolume(SPTEndPlane facePlane, SPTEndPlane endPlane, TunnelProfileObject profile)
		{
			// Volume under the face-plane drape minus volume under the end-plane drape of the same
			// profile outline.
			return CalcVolumeFromSurface(facePlane, profile) - CalcVolumeFromSurface(endPlane, profile);
		}

		//-------------------------------------------------------
		private double CalcVolumeFromSurface(SPTEndPlane plane, TunnelProfileObject profile)
		{
			if (profile == null)
				return 0.0;

			List<T3DVector> points = new List<T3DVector>();
			// Resamples the outline at a minimum spacing of 0.25, then drapes copies of the points
			// onto the plane, leaving the profile's own points unchanged.
			foreach (T3DVector pt in profile.CoordsList.GetPolygonMinSpacing(0.25))
			{
				T3DVector draped = new T3DVector(pt);
				plane.DrapePointOnSurface(draped);
				points.Add(draped);
			}

			EVDelaunay del = new EVDelaunay(points, false);
			del.HideTriangles((List<T3DVector>)null);

			if (_LimitVolumeToHeightAboveFloor)
				return del.CalcRawVolumeAboveY(0, _HeightAboveFloor + _BlastCoordinates.TunnelLineOffset.Y);

			return del.CalcVolume(0.0);
		}

		//-------------------------------------------------------
		private double CalcVolumeFromSections(List<SPTTunnelScanProfile> profiles, PolarVector vec, double scanSliceWidth)
		{
			// Trapezoidal rule: area of every section, with the first and last halved, times the
			// slice width. Areas 10, 12 and 14 at width 0.5 give (5 + 12 + 7) × 0.5 = 12. A single
			// section is halved once.
			if (vec == null)
				return 0.0;

			double total = 0.0;
			if (_LimitVolumeToHeightAboveFloor)
			{
				foreach (SPTTunnelScanProfile profile in profiles)
				{
					List<T3DVector> polyCoords = new List<T3DVector>();
					foreach (T3DVector pt in profile.Profile)
					{
						polyCoords.Add(TunnelLine.InvTransformPoint(pt));
					}
					// Clipped in the local frame, where Y is height and sections lie in XY, so the
					// area is taken against the Z axis.
					List<T3DVector> clippedPloygon = GetPolygonAboveLine(polyCoords, _HeightAboveFloor);
					double area = Polygon3DArea(T3DVector.ZUnitVector, clippedPloygon);
					if ((profile == profiles[0]) || (profile == profiles[profiles.Count - 1]))
						area *= 0.5;
					total += area;
				}
			}
			else
			{
				foreach (SPTTunnelScanProfile profile in profiles)
				{
					// Without floor clipping, the world-space profile is measured against the
					// components of the supplied vector.
					double area = Polygon3DArea(new T3DVector(vec.a, vec.b, vec.c), profile.Profile);
					if ((profile == profiles[0]) || (profile == profiles[profiles.Count - 1]))
						area *= 0.5;
					total += area;
				}
			}
			return total * scanSliceWidth;
		}

		//-------------------------------------------------------
		private double CalcVolumeFromSections(List<SPTTunnelScanProfile> profiles, PolarVector vec, double maxDist, double scanSliceWidth)
		{
			// Keeps only sections at or before maxDist, then applies the same trapezoidal sum.
			List<SPTTunnelScanProfile> limitedProfiles = new List<SPTTunnelScanProfile>();
			foreach (SPTTunnelScanProfile profile in profiles)
			{
				if (profile.Offset <= maxDist)
					limitedProfiles.Add(profile);
			}

			return CalcVolumeFromSections(limitedProfiles, vec, scanSliceWidth);
		}

		//-------------------------------------------------------
		public double CalcVolumeOfFace(ScanData scan)
		{
			if (scan.Face == null)
				return 0.0;		// nothing to calculate

			// Point on the line at the end of the range, moved into the face's own frame; its Z is
			// the base the face volume is measured from.
			T3DVector end = _LineVector.GetPointAtDist(Math.Abs(_DesignEnd));
			scan.Face.Transformer.ApplyTransform(end);

			if (_LimitVolumeToHeightAboveFloor)
				return Math.Abs(((EVDelaunay)scan.Face).CalcRawVolumeAboveY(end.Z, _HeightAboveFloor));
			else
				return Math.Abs(scan.Face.CalcRawVolume(end.Z));
		}

		//-------------------------------------------------------
		private class BinRecord
		{
			/// <summary>
			/// Starts at double.MaxValue so that any measured distance is smaller.
			/// </summary>
			public double				_MinDist = double.MaxValue;
			public List<T3DVector>		_Points = new List<T3DVector>();
			public override string ToString()
			{
				return string.Format("Dist={0:f1} Count={1:d}", _MinDist, _Points.Count);
			}
		}

		//-------------------------------------------------------
		public class SectionComparison
		{
			/// <summary>
			/// Right distance minus left distance along the ray, as computed in CompareSections.
			/// </summary>
			public double			_Distance;
			public T3DVector		_LeftPoint;
			public T3DVector		_RightPoint;
			public T3DVector		_TextPoint;
			public T3DVector		_Projection;		// vector from cloud center to computed point
			public T3DVector		_LocalProjection;	// drawn at the half-width line in the local coords
		}

		//-------------------------------------------------------
		// use the shoelace formula to fina the area
		public static double Polygon3DArea(T3DVector vec, List<T3DVector> points)
		{
			// Sums the cross products of neighbouring vertices, with the first vertex moved to the
			// origin. The dot product with vec, halved, is the area. For the unit square
			// (0,0),(1,0),(1,1),(0,1) and vec = Z, the crosses sum to (0,0,2) and the area is 1.
			// The result scales with vec's length.
			if (points.Count == 0)
				return 0.0;

			List<T3DVector> ptsOffset = new List<T3DVector>();
			foreach (T3DVector v in points)
				ptsOffset.Add(T3DVector.Subtract(v, points[0]));

			T3DVector sum = new T3DVector();
			int p1 = 0;
			for (int i = 0; i < ptsOffset.Count; i++)
			{
				p1 = (i + 1) % ptsOffset.Count;
				sum.AddVector(T3DVector.CrossProduct(ptsOffset[i], ptsOffset[p1]));
			}

			return Math.Abs(sum.DotProduct(vec) / 2.0);
		}

		//-------------------------------------------------------
		private static void Dump(List<T3DVector> points)
		{
			StringBuilder txt = new StringBuilder();
			foreach (T3DVector v in points)
				txt.AppendLine(string.Format("{0:f3}, {1:f3}, {2:f3}", v.X, v.Y, v.Z));
			File.WriteAllText(@"c:\projects\shotplussuite\test data\evlibrary.tests\polygon.txt", txt.ToString());
		}

		//-------------------------------------------------------
		private List<T3DVector> GetAsDrilledProfile(IEnumerable<IAsDrilled> asDrilledHoles, double dist, double scanSectionSmoothness)
		{
			// Each section is the plane through the design-line point at dist, with the design
			// vector as its normal. Every hole that crosses it adds one point to the section
			// outline.
			T3DVector premul = _DesignVector.GetPointAtDist(dist);
			List<T3DVector> pointCloud = new List<T3DVector>();
			foreach (IAsDrilled hole in asDrilledHoles)
			{
				T3DVector startPt = TunnelLine.TransformPoint(hole.AsDrilledCoords);
				T3DVector endPt = TunnelLine.TransformPoint(hole.AsDrilledToePt);
				T3DVector direction = endPt.Sub(startPt);
				double length = direction.Magnitude();
				direction.Normalize();

				// A hole almost parallel to the section plane has no usable crossing and is
				// skipped.
				double D = _DesignVector.DotProduct(direction);
				if (Math.Abs(D) < 0.000001)
					continue;

				double N = _DesignVector.X * (premul.X - startPt.X) + _DesignVector.Y * (premul.Y - startPt.Y) + _DesignVector.Z * (premul.Z - startPt.Z);
				const double EXTEND_DIST = 0.02;
				// Where the plane cuts the hole, as a distance from the collar; the design
				// vector's length cancels between N and D. For a 3 m hole, crossings at −0.01 and
				// 3.01 are kept, and one at 3.05 is dropped.
				double dMul = N / D;

				if (dMul >= (-EXTEND_DIST) && dMul <= (EXTEND_DIST + length))
					pointCloud.Add(TunnelLine.InvTransformPoint(T3DVector.FindIntermediateAtStepFull(startPt, endPt, dMul)));
			}

			// The outline is a concave hull in the local frame, shaped by the smoothness value;
			// null means no outline could be made.
			List<T3DVector> polygonList = EVDelaunay.GetConcaveHull_LongestEdge(pointCloud, scanSectionSmoothness);
			if (polygonList == null)
				return null;

			List<T3DVector> returnList = new List<T3DVector>();
			foreach (T3DVector pt in polygonList)
				returnList.Add(TunnelLine.TransformPoint(pt));

			return returnList;
		}

		//-------------------------------------------------------
		private List<T3DVector> GetExtrudedProfile(TunnelProfileObject profile, double dist)
		{
			if (profile == null)
				return new List<T3DVector>();

			List<T3DVector> coords = new List<T3DVector>();
			foreach (T3DVector pt in profile.CoordsList)
			{
				T3DVector zPt = new T3DVector(pt);
				// The section at offset dist is the profile shifted to local Z = −dist.
				zPt.Z -= dist;
				coords.Add(TunnelLine.TransformPoint(zPt));
			}
			return coords;
		}

		//-------------------------------------------------------
		private List<T3DVector> GetDesignProfile(IEnumerable<BaseHole> holes, double dist)
		{
			T3DVector premul = _DesignVector.GetPointAtDist(dist);
			List<T3DVector> pointCloud = new List<T3DVector>();
			foreach (BaseHole hole in holes)
			{
				T3DVector startPt = TunnelLine.TransformPoint(hole.Coords);
				T3DVector endPt = TunnelLine.TransformPoint(hole.ToePt);
				T3DVector direction = endPt - startPt;
				direction.Normalize();

				double denominator = _DesignVector.DotProduct(direction);
				if (Math.Abs(denominator) < 0.000001)
					continue;

				const double EXTEND_DIST = 0.02;
				double variable = _DesignVector.DotProduct(premul - startPt) / denominator;
				// Uses the hole's stored Length, not the measured collar-to-toe distance, as the
				// far limit.
				if (variable >= (-EXTEND_DIST) && variable <= (EXTEND_DIST + hole.Length))
					pointCloud.Add(TunnelLine.InvTransformPoint(T3DVector.FindIntermediateAtStepFull(startPt, endPt, variable)));
			}

			// ConvexHull: all points to the left of the profile, no concave points
			List<T3DVector> convexHull = EVGeometricAlgor.CreateConvexHull(pointCloud);
			foreach (T3DVector pt in convexHull)
				TunnelLine.TransformPoint(pt, pt);
			return convexHull;
		}


		//*******************************************************
		//*******************************************************



		//-------------------------------------------------------
		#region IXmlSerializable Members

		//-------------------------------------------------------
		public XmlSchema GetSchema()
		{
			return null;
		}

		//-------------------------------------------------------
		public void ReadXml(XmlReader reader)
		{
			// The reader must be an XmlExtendedReader, and values are read in the same order that
			// WriteXml writes them.
			XmlExtendedReader xr = reader as XmlExtendedReader;
			xr.ReadList("AsDrilled", _AsDrilled);
			xr.ReadList("Blasted", _BlastedScan.Profiles);
			xr.ReadList("Designed", _Designed);
			// The flat face entries are read first; a face rebuilt from a stored transform and
			// points replaces this one.
			_BlastedScan.Face = xr.ReadObjectValue("BlastedFace") as EVRotatedDelaunay;

			_UnderbreakMetric = xr.ReadDouble("UnderbreakMetric", _UnderbreakMetric);
			_OverbreakMetric = xr.ReadDouble("OverbreakMetric", _OverbreakMetric);
			_SmoothnessMetric = xr.ReadDouble("SmoothnessMetric", _SmoothnessMetric);
			_LongitudinalVariation = xr.ReadDouble("LongitudinalVariation", _LongitudinalVariation);

			T3DTransform tx = xr.ReadObjectValue("BlastedFaceTransform") as T3DTransform;
			List<Tagged3DVector> points = new List<Tagged3DVector>();
			xr.ReadList("BlastedFacePoints", points);
			if ((tx != null) && (points.Count > 0))
				_BlastedScan.Face = new EVRotatedDelaunay(tx, points, 0.1);

			xr.ReadList("AfterCrete", _ShotcreteScan.Profiles);

			// A stored ScanData object replaces everything read into the flat Blasted and
			// BlastedFace entries.
			ScanData test = xr.ReadObjectValue("BlastedScan") as ScanData;
			if (test != null)
				_BlastedScan = test;
			// Parent is reset whether the ScanData object was kept or replaced by the one read.
			_BlastedScan.Parent = this;

			test = xr.ReadObjectValue("ShotcreteScan") as ScanData;
			if (test != null)
				_ShotcreteScan = test;
			_ShotcreteScan.Parent = this;

			_BlastGuid = xr.ReadGuid("Guid");

			xr.ReadList("Extruded", _Extruded);
		}

		//-------------------------------------------------------
		public void WriteXml(XmlWriter writer)
		{
			// Writes empty lists and nulls under the flat Blasted, face and AfterCrete keys so the
			// element order matches ReadXml. The scan data itself goes in the BlastedScan and
			// ShotcreteScan values.
			XmlExtendedWriter xw = writer as XmlExtendedWriter;
			xw.WriteList("AsDrilled", _AsDrilled);
			xw.WriteList("Blasted", new List<SPTTunnelScanProfile>());
			xw.WriteList("Designed", _Designed);
			xw.WriteValue("BlastedFace", null);

			xw.WriteValue("UnderbreakMetric", _UnderbreakMetric);
			xw.WriteValue("OverbreakMetric", _OverbreakMetric);
			xw.WriteValue("SmoothnessMetric", _SmoothnessMetric);
			xw.WriteValue("LongitudinalVariation", _LongitudinalVariation);
			xw.WriteValue("BlastedFaceTransform", null);
			xw.WriteList("BlastedFacePoints", new List<Tagged3DVector>());

			xw.WriteList("AfterCrete", new List<SPTTunnelScanProfile>());
			xw.WriteValue("BlastedScan", _BlastedScan);
			xw.WriteValue("ShotcreteScan", _ShotcreteScan);

			xw.WriteValue("Guid", _BlastGuid);

			xw.WriteList("Extruded", _Extruded);
		}

		#endregion

		#region ICloneable Members

		//-------------------------------------------------------
		public void AssignData(object anObj)
		{
			AssignData(anObj, AssignDataType.Clone);
		}

		//-------------------------------------------------------
		public void AssignData(object anObj, AssignDataType assignType)
		{
			SPTTunnelScan src = anObj as SPTTunnelScan;
			// Only another SPTTunnelScan is accepted; anything else throws ArgumentException.
			if (src == null)
				throw new ArgumentException("Attempted AssignData from non SPTTunnelScan object");

			_BlastGuid = src._BlastGuid;

			_IsDirty = src._IsDirty;
			// Section lists are deep-cloned. The tunnel line, coordinates, vectors, offset range,
			// floor settings, delta volumes and _Metrics are not copied, so a copy needs
			// SetCoordinates and SetupLineVector before any geometric call.
			_Extruded = src._Extruded.DeepCloneList();
			_AsDrilled = src._AsDrilled.DeepCloneList();
			_Designed = src._Designed.DeepCloneList();
			_UnderbreakMetric = src._UnderbreakMetric;
			_OverbreakMetric = src._OverbreakMetric;
			_SmoothnessMetric = src._SmoothnessMetric;
			_LongitudinalVariation = src._LongitudinalVariation;

			_BlastedScan = src._BlastedScan.Clone() as ScanData;
			// Parent on the copied ScanData objects is not set here; SetLinks sets it.
			_ShotcreteScan = src._ShotcreteScan.Clone() as ScanData;
		}

		//-------------------------------------------------------
		public object Clone()
		{
			SPTTunnelScan newScan = new SPTTunnelScan();
			newScan.AssignData(this);
			return newScan;
		}

		//-------------------------------------------------------
		private void MakeSurface(SPTTunnelScanProfile profile1, SPTTunnelScanProfile profile2, 
								int vertexOffset1, int vertexOffset2, 
								List<EVMeshTriRef> tri)
		{
			// assume we're starting off with the right rings
			// pick two verticies, one on each ring, to be the start ends of the first line segment
			// advance one end of a vertex on one ring, and draw a line from that vertted to the end
			//  of the vertex on the other ring.   pick the vertex that forms the shortest line (dist wise)
			// repeat in a loop

			int vertex1 = 0;		// the start of the line on ring 1
			// Stays −1 only when the second ring is empty. Otherwise it becomes the second-ring
			// vertex closest to the first ring's vertex 0.
			int vertex2 = -1;		// the start of the line on ring 2

			// find the vertex on ring 2 closest to ring 1's start
			double closestLength = double.MaxValue;
			for (int i = 0; i < profile2.Profile.Count; i++)
			{
				double len = T3DVector.Distance3D(profile2.Profile[i], profile1.Profile[vertex1]);
				if (len < closestLength)
				{ 
					closestLength = len;
					vertex2 = i;
				}
			}

			int ptOffset = 0;
			int ptOther = 0;
			// Walks both rings once around, adding one triangle per step, so rings of 4 and 6
			// points give 10 triangles. Each step advances the ring whose new diagonal is shorter,
			// and once one ring is used up the other finishes.
			while ((ptOffset < profile1.Profile.Count) || (ptOther < profile2.Profile.Count))
			{ 
				int nextVert1 = (vertex1 + 1) % profile1.Profile.Count;
				int nextVert2 = (vertex2 + 1) % profile2.Profile.Count;

				bool useNextVertex1;
				if (ptOffset == profile1.Profile.Count)
					useNextVertex1 = true;
				else if (ptOther == profile2.Profile.Count)
					useNextVertex1 = false;
				else
					useNextVertex1 = T3DVector.Distance3D(profile1.Profile[vertex1], profile2.Profile[nextVert2]) <
						T3DVector.Distance3D(profile1.Profile[nextVert1], profile2.Profile[vertex2]);

				if (useNextVertex1)
				{ 
					// Advancing ring 2: the triangle joins the current ring-1 vertex to two
					// consecutive ring-2 vertices.
					tri.Add(new EVMeshTriRef(vertex1 + vertexOffset1, nextVert2 + vertexOffset2, vertex2 + vertexOffset2));
					vertex2 = nextVert2;
					ptOther++;
				}
				else
				{
					tri.Add(new EVMeshTriRef(vertex1 + vertexOffset1, nextVert1 + vertexOffset1, vertex2 + vertexOffset2));
					vertex1 = nextVert1;
					ptOffset++;
				}
			}
		}

		//-------------------------------------------------------
		public EVConnectedMesh MakeSurface(List<SPTTunnelScanProfile> profiles)
		{ 
			if (profiles.Count == 0)
				return null;

			// All rings' points go into one vertex list, in profile order. vertexOffset1 and
			// vertexOffset2 mark where each ring starts, so triangle indices point into this list.
			List<T3DVector> vertex = new List<T3DVector>();
			foreach (SPTTunnelScanProfile profile in profiles)
			{
				foreach (T3DVector pt in profile.Profile)
					vertex.Add(pt);
			}

			List<EVMeshTriRef> tri = new List<EVMeshTriRef>();
			int vertexOffset1 = 0;
			// Triangles join only neighbouring profiles, so a single profile gives a mesh with
			// vertices but no triangles.
			for (int i = 0; i < (profiles.Count - 1); i++)
			{
				SPTTunnelScanProfile profile1 = profiles[i];
				SPTTunnelScanProfile profile2 = profiles[i + 1];
				int vertexOffset2 = vertexOffset1 + profile1.Profile.Count;
				MakeSurface(profile1, profile2, vertexOffset1, vertexOffset2, tri);
				vertexOffset1 = vertexOffset2;
			}

			return new EVConnectedMesh(vertex, tri);
		}

		//-------------------------------------------------------
		private List<T3DVector> GetPolygonAboveLine(List<T3DVector> subjectPoly, double heightAboveFloor)
		{
			if ((subjectPoly == null) || (subjectPoly.Count == 0))
				return new List<T3DVector>();

			// Bounding box of the polygon in the local frame, where Y is height.
			T3DRectPrism rect = new T3DRectPrism();
			foreach (T3DVector pt in subjectPoly)
				rect.Include(pt);

			// A floor below the whole polygon keeps all of it, and a floor above it keeps nothing;
			// both cases return new lists.
			if (heightAboveFloor < rect.MinPt.Y)
				return new List<T3DVector>(subjectPoly);

			if (heightAboveFloor > rect.MaxPt.Y)
				return new List<T3DVector>();

			// The clip rectangle runs from the floor line down to 5 below the lowest point and 5
			// past each side, so subtracting it removes everything under the floor.
			rect.MinPt.X -= 5.0;
			rect.MaxPt.X += 5.0;
			rect.MinPt.Y -= 5.0;
			List<T3DVector> clipPoly = new List<T3DVector>();
			clipPoly.Add(new T3DVector(rect.MinPt.X, heightAboveFloor, 0.0));
			clipPoly.Add(new T3DVector(rect.MaxPt.X, heightAboveFloor, 0.0));
			clipPoly.Add(new T3DVector(rect.MaxPt.X, rect.MinPt.Y, 0.0));
			clipPoly.Add(new T3DVector(rect.MinPt.X, rect.MinPt.Y, 0.0));
			List<List<T3DVector>> results = Galmevo.EVLibrary.Clipper.ClipperInterface.Difference(subjectPoly, clipPoly);
			if (results.Count == 0)
				return new List<T3DVector>(); 

			// Only the first result polygon is returned; any other pieces are dropped.
			return results[0];
		}

		//-------------------------------------------------------
		public bool HasProfiles(SPTTunnelScanProfileType profile)
		{ 
			// Total types and None have no list of their own and give false.
			switch (profile)
			{
				case SPTTunnelScanProfileType.Extruded:
					return _Extruded.Count > 0;

				case SPTTunnelScanProfileType.Designed:
					return _Designed.Count > 0;

				case SPTTunnelScanProfileType.AsDrilled:
					return _AsDrilled.Count > 0;

				case SPTTunnelScanProfileType.Blasted:
					return _BlastedScan.Profiles.Count > 0;

				case SPTTunnelScanProfileType.Shotcrete:
					return _ShotcreteScan.Profiles.Count > 0;
			}

			return false;
		}

		//-------------------------------------------------------
		public void CalculateAreas(SPTTunnelScanProfile leftSection, SPTTunnelScanProfile rightSection, out double underArea, out double overArea, out double underAreaFloor, out double overAreaFloor)
		{
			// Outputs start at zero, so any early return reports no difference.
			overArea = 0;
			underArea = 0;
			overAreaFloor = 0;
			underAreaFloor = 0;

			if ((leftSection == null) || (leftSection.Profile == null) || (leftSection.Profile.Count == 0))
				return;

			if ((rightSection == null) || (rightSection.Profile == null) || (rightSection.Profile.Count == 0))
				return;

			// Transform poliglns
			List<T3DVector> leftProfile = new List<T3DVector>();
			foreach (T3DVector pt in leftSection.Profile)
			{
				leftProfile.Add(TunnelLine.InvTransformPoint(pt));
			}

			List<T3DVector> rightProfile = new List<T3DVector>();
			foreach (T3DVector pt in rightSection.Profile)
			{
				rightProfile.Add(TunnelLine.InvTransformPoint(pt));
			}

			// If point are intersected, calculate areas
			List<List<T3DVector>> intersectionPoly = Galmevo.EVLibrary.Clipper.ClipperInterface.Intersection(leftProfile, rightProfile);
			// Areas are computed only when the two profiles overlap in exactly one polygon.
			if (intersectionPoly.Count != 1)
				return;

			double areaIntersect = Math.Abs(EVGeometricAlgor.Get2DArea(intersectionPoly[0]));
			// Under is the left area outside the overlap, and over is the right area outside it:
			// left 20, right 22 and overlap 19 give under 1 and over 3.
			underArea = Math.Abs(EVGeometricAlgor.Get2DArea(leftProfile)) - areaIntersect;
			overArea = Math.Abs(EVGeometricAlgor.Get2DArea(rightProfile)) - areaIntersect;

			// Uses _HeightAboveFloor as last set through HeightAboveFloor or CalculateVolume.
			List<T3DVector> leftProfileAboveFloor = GetPolygonAboveLine(leftProfile, _HeightAboveFloor);
			List<T3DVector> rightProfileAboveFloor = GetPolygonAboveLine(rightProfile, _HeightAboveFloor);
			if ((leftProfileAboveFloor.Count == 0) || (rightProfileAboveFloor.Count == 0))
				return;

			intersectionPoly = Galmevo.EVLibrary.Clipper.ClipperInterface.Intersection(leftProfileAboveFloor, rightProfileAboveFloor);
			if (intersectionPoly.Count != 1)
				return;

			double areaIntersectFloor = Math.Abs(EVGeometricAlgor.Get2DArea(intersectionPoly[0]));
			underAreaFloor = Math.Abs(EVGeometricAlgor.Get2DArea(leftProfileAboveFloor)) - areaIntersectFloor;
			overAreaFloor = Math.Abs(EVGeometricAlgor.Get2DArea(rightProfileAboveFloor)) - areaIntersectFloor;
		}

		//-------------------------------------------------------
		public double SliceWidth()
		{
			// Slice width is inferred from the first two extruded offsets, otherwise from the
			// designed ones: offsets 0.0 and 0.5 give 0.5. With fewer than two sections in both
			// lists it is 0.
			if (_Extruded.Count > 1)
				return _Extruded[1].Offset - _Extruded[0].Offset;
			if (_Designed.Count > 1)
				return _Designed[1].Offset - _Designed[0].Offset;
			return 0.0;
		}

		#endregion
	}
}

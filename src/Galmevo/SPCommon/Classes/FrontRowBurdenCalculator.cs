using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Galmevo.EVLibrary;
using Galmevo.EVLibrary.Classes;
using QuateLio;
using Galmevo.CommonDesign;
using System.Drawing;

namespace Galmevo.SPCommon.Classes
{
	/// <summary>
	/// Performs the calculations to determine the existing burden at each hole using slices
	/// </summary>
	public class FrontRowBurdenCalculator
	{
		// colours for display
		private static readonly Color MIN_COLOR = Color.Red;
		private static readonly Color NOM_COLOR = Color.Yellow;
		private static readonly Color MAX_COLOR = Color.Blue;

		/// <summary>
		/// The slice thickness in metres
		/// </summary>
		public static readonly double SLICE_THICKNESS = 0.5;

		/// <summary>
		/// The blast this analyser belongs to
		/// </summary>
		private SPBlast _Blast;
		/// <summary>
		/// Whether to use the boretrak or the planned
		/// </summary>
		private bool _UseBoretrak;

		/// <summary>
		/// The face surface
		/// </summary>
		private SPSurfaceClass _FaceSurface;

		/// <summary>
		/// The separate horizontal levels
		/// </summary>
		private readonly List<FrontRowBurdenLevel> _Levels = new List<FrontRowBurdenLevel>();

		/// <summary>
		/// The holes to analyse
		/// </summary>
		private List<SPHole> _OrderedHoleList;

		/// <summary>
		/// Default constructor
		/// </summary>
		public FrontRowBurdenCalculator() { }

		/// <summary>
		/// Creates the calculator for the specified holes
		/// </summary>
		public FrontRowBurdenCalculator(SPBlast blast, bool useBoretrak, IEnumerable<SPHole> holeList)
		{
			this._Blast = blast;
			this._UseBoretrak = useBoretrak;

			this._FaceSurface = _Blast?.SurfaceMgr.SurfaceByID(SPSurfaceType.BlastFace) as SPSurfaceClass;

			FindOrderedHoleList(holeList);

			CreateLevels();
		}

		#region Properties

		public SPSurfaceClass FaceSurface
		{
			get { return this._FaceSurface; }
		}

		public List<FrontRowBurdenLevel> Levels
		{
			get { return this._Levels; }
		}

		public List<SPHole> OrderedHoleList
		{
			get { return this._OrderedHoleList; }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Perform whatever calculations are necessary to determine what holes to display
		/// </summary>
		public void DoCalculation()
		{
		}

		/// <summary>
		/// Gets the centre polygon of the hole for the specified level
		/// </summary>
		/// <param name="hole"></param>
		/// <param name="level"></param>
		/// <returns></returns>
		public List<T3DVector> GetRegion(SPHole hole, FrontRowBurdenLevel level)
		{
			return level.GetRegion(hole);
		}

		/// <summary>
		/// Gets the colour for the specified hole and level
		/// </summary>
		/// <param name="hole"></param>
		/// <param name="level"></param>
		/// <returns></returns>
		public Color GetColor(SPHole hole, FrontRowBurdenLevel level)
		{
			var polygon = GetRegion(hole, level);
			if (null == polygon)
				return Color.Empty;
			// Area of the hole's slice polygon, taken as positive whatever the vertex winding,
			// scaled by the cosine of the hole angle.
			var area = Math.Abs(EVGeometricAlgor.Get2DArea(polygon)) * Math.Cos(hole.Angle);

			var areaMin = GetDesignMinArea();
			var areaMax = GetDesignMaxArea();
			// The first and last holes in the face order have a neighbour on one side only, so
			// their design band is halved to match.
			if (IsEndHole(hole))
			{
				areaMin *= 0.5;
				areaMax *= 0.5;
			}

			// Below the minimum area is red, from the minimum up to but not including the maximum
			// is yellow, and at or above the maximum is blue.
			if (area < areaMin)
				return MIN_COLOR;
			if (area < areaMax)
				return NOM_COLOR;
			return MAX_COLOR;
		}

		/// <summary>
		/// Checks if the hole is an end hole
		/// </summary>
		/// <param name="hole"></param>
		/// <returns></returns>
		public bool IsEndHole(SPHole hole)
		{
			// Requires the ordered list to hold at least one hole, otherwise indexing throws.
			return hole == _OrderedHoleList[0] || hole == _OrderedHoleList[_OrderedHoleList.Count - 1];
		}

		/// <summary>
		/// Gets the minimum front row design area
		/// </summary>
		/// <returns></returns>
		public double GetDesignMinArea()
		{
			var designData = _Blast.SPDesignData.HoleDefaults.FrontRowDesignData();
			// Design area per hole is spacing times burden; for example 4 m spacing and 3 m
			// minimum burden gives 12 square metres.
			return designData.Spacing * designData.MinBurden;
		}

		/// <summary>
		/// Gets the nominal front row design area
		/// </summary>
		/// <returns></returns>
		public double GetDesignNomArea()
		{
			var designData = _Blast.SPDesignData.HoleDefaults.FrontRowDesignData();
			return designData.Spacing * designData.Burden;
		}

		/// <summary>
		/// Gets the maximum front row design area
		/// </summary>
		/// <returns></returns>
		public double GetDesignMaxArea()
		{
			var designData = _Blast.SPDesignData.HoleDefaults.FrontRowDesignData();
			return designData.Spacing * designData.MaxBurden;
		}

		/// <summary>
		/// Gets the hole's displaced volume
		/// </summary>
		/// <param name="hole"></param>
		/// <returns></returns>
		public double GetVolume(SPHole hole)
		{
			var sum = 0d;
			foreach (var level in _Levels)
			{
				// Each level adds its area times the 0.5 m slice thickness, so 12 square metres on
				// each of 10 levels gives 60 cubic metres. A level without this hole adds zero.
				sum += level.GetArea(hole) * SLICE_THICKNESS;
			}
			return sum;
		}

		/// <summary>
		/// Creates a FrontRowBurdenCalculator
		/// </summary>
		/// <param name="blast"></param>
		/// <param name="useBoretrak"></param>
		/// <returns></returns>
		public static FrontRowBurdenCalculator Create(SPBlast blast, bool useBoretrak)
		{
			// Sets only the blast, flag and face surface; the ordered hole list and levels stay
			// empty until filled separately.
			var retval = new FrontRowBurdenCalculator();
			retval._Blast = blast;
			retval._UseBoretrak = useBoretrak;

			retval._FaceSurface = retval._Blast?.SurfaceMgr.SurfaceByID(SPSurfaceType.BlastFace) as SPSurfaceClass;

			return retval;
		}

		/// <summary>
		/// Orders the holes by position along the orthogonally smoothed line parallel to the boundary
		/// </summary>
		/// <param name="holeList"></param>
		public void FindOrderedHoleList(IEnumerable<SPHole> holeList)
		{
			// Must run before CreateLevels, which passes this list to every level.
			_OrderedHoleList = FindOrderedHoleList(holeList, _UseBoretrak, _FaceSurface);
		}

		/// <summary>
		/// Find the reference contour parallel to the face boundary near the holes
		/// </summary>
		/// <param name="holeList"></param>
		/// <param name="faceSurface"></param>
		/// <returns></returns>
		public static EVPolyline FindReferenceContour(IEnumerable<SPHole> holeList, bool useBoretrak, SPSurfaceClass faceSurface, out double elevation)
		{
			elevation = 0;
			// With no holes there is no reference contour and the elevation stays zero.
			if (holeList.Count() == 0 || null == faceSurface)
				return null;
			var bottomElev = holeList.Min(x => x.Coords.Z);
			var topElev = holeList.Max(x => x.ToePt.Z);

			// Returns null unless the lowest collar is at least 1 m above the highest toe, so the
			// holes share a vertical band.
			if (bottomElev - topElev < 1)
				return null;

			// Contours are taken halfway between the highest toe and the lowest collar, where
			// every hole is present.
			elevation = (topElev + bottomElev) / 2;

			var startVal = elevation;
			var holeLocations = holeList.Select(x => x.CalculatePointAtElevation(startVal, useBoretrak)).ToList();

			var contours = faceSurface.Delaunay.CalcContoursSinglePass(elevation, bottomElev, bottomElev - topElev);

			// gather all the overlapping line segments together
			var referenceLine = new EVPolyline(false, contours[0].ContiguousLine());
			var normal = new T3DVector();

			// try and improve this contour and find the one which minimises error
			var badness = SumOfDistances(holeLocations, referenceLine);
			var bestLine = referenceLine;

			T3DVector centroid;

			// The regression normal gives the direction in which the contour is shifted sideways.
			OrthogonalLinearRegression2D.Solve(referenceLine.CoordsList, out normal, out centroid);

			// see if we can move the contour along the normal towards or away from the holes
			{
				var offset = 8.1;
				// Offsets step by 0.5 m from 8.1 down to -7.9, 33 trials; the unshifted line is
				// kept unless one of them lowers the summed distance.
				while (offset >= -8.0)
				{
					var testLine = referenceLine.CoordsList.Select(x => x + offset * normal).ToList();
					var polyLine = new EVPolyline(false, testLine);
					var polyBadness = SumOfDistances(holeLocations, polyLine);
					if (polyBadness < badness)
					{
						badness = polyBadness;
						bestLine = polyLine;
					}
					offset -= 0.5;
				}
			}

			return bestLine;
		}

		/// <summary>
		/// Orders the holes by position along the orthogonally smoothed line parallel to the boundary
		/// </summary>
		/// <param name="holeList"></param>
		/// <param name="useBoretrak"></param>
		/// <param name="faceSurface"></param>
		/// <returns></returns>
		private static List<SPHole> FindOrderedHoleList(IEnumerable<SPHole> holeList, bool useBoretrak, SPSurfaceClass faceSurface)
		{
			var reference = FindReferenceContour(holeList, useBoretrak, faceSurface, out var elevation);
			if (null == reference)
				return holeList.ToList();

			// order the holes by position along the contour
			return holeList.OrderBy(x => reference.FindDistanceAlongToClosestApproach(x.CalculatePointAtElevation(elevation, useBoretrak))).ToList();
		}

		private static double SumOfDistances(List<T3DVector> holeLocations, EVPolyline faceContour)
		{
			var sum = 0.0;
			foreach (var point in holeLocations)
			{
				// Holes with no point at the reference elevation add nothing to the total.
				if (null != point)
				{
					var closest = faceContour.FindClosestApproach(point, out var distAlong);
					sum += T3DVector.Distance2D(point, closest);
				}
			}
			return sum;
		}

		/// <summary>
		/// Create and populate the level sets
		/// </summary>
		private void CreateLevels()
		{
			_Levels.Clear();

			// can't do anything but leave
			if (null == this._Blast || null == this._FaceSurface)
				return;

			var bottomElev = this._FaceSurface.Delaunay.WorldPoints().Min(x => x.Z);
			var topElev = this._FaceSurface.Delaunay.WorldPoints().Max(x => x.Z);

			// A face less than 1 m tall produces no levels.
			if (topElev - bottomElev < 1)
				return;

			Utilities.ScaleData(bottomElev, topElev, 100, out double v1, out double v2, out int v3, out int v4);
			v1 = UnitsMgr.ConvertExternal(v1, UnitType.Length);
			v2 = UnitsMgr.ConvertExternal(v2, UnitType.Length);

			var levelDelta = SLICE_THICKNESS;

			// Elevations are snapped outward to whole multiples of the slice thickness, so 101.3
			// to 108.7 becomes 101.0 to 109.0.
			bottomElev = Math.Floor(bottomElev / levelDelta) * levelDelta;
			levelDelta = SLICE_THICKNESS;
			topElev = Math.Ceiling(topElev / levelDelta) * levelDelta;

			// need contours at specified intervals
			var defaultContours = _FaceSurface.Delaunay.CalcContoursSinglePass(bottomElev, topElev, levelDelta);

			// for each contour below the top hole
			foreach (var contour in defaultContours)
			{
				// gather all the overlapping line segments together
				var contourline = contour.ContiguousLine();

				// Contours with no usable line are skipped rather than producing an empty level.
				if (null == contourline || contourline.Count == 0)
					continue;

				// create the record
				var level = FrontRowBurdenLevel.Create(contour.Level, _UseBoretrak, _OrderedHoleList, contourline);
				// Levels above every hole's grade point come back null and are left out.
				if (null != level)
					_Levels.Add(level);
			}
		}

		private void DumpContours(List<ContourLevel> defaultContours)
		{
			var builder = new StringBuilder();
			foreach (var contour in defaultContours)
			{
				builder.AppendLine($"Contour {contour.Level:F2}");
				foreach (var line in contour._Lines)
				{
					builder.AppendLine(String.Join(Environment.NewLine, line.Line.Select(x => $"{x.X:F3}\t{x.Y:F3}\t{x.Z:F3}")));
					builder.AppendLine();
				}
			}
			// Puts the text on the Windows clipboard, which needs an STA thread.
			Clipboard.SetText(builder.ToString());
		}
		#endregion
	}
}

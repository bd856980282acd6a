/*
 * Builds a colour heatmap of MWD profile values sampled at one elevation across a blast's holes.
 * FromBlast first sets the colour range from the spread of all profile values. It then collects
 * one tagged point per usable hole and triangulates those points. GetPayload interpolates a value
 * inside a triangle, and GetColor turns a value into a hue.
 */
using Galmevo.EVLibrary;
using Galmevo.EVLibrary.Classes;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Galmevo.SPCommon.Classes
{
	public class MwdValueHeatmap : DelaunayHeatmap
	{
		private double _MinValue = double.MaxValue;
		private double _MaxValue = double.MinValue;

		public MwdValueHeatmap(EVOpenGLControl glcontrol, byte alpha) : base(glcontrol, alpha)
		{
		}

		public static MwdValueHeatmap FromBlast(EVOpenGLControl glcontrol, SPBlast blast, double elevation)
		{
			var heatmap = new MwdValueHeatmap(glcontrol, 32) { 
				_MinValue = double.MaxValue,
				_MaxValue = double.MinValue
			};
			var vals = new List<double>();
			foreach (var hole in blast.Holes().OfType<SPHole>().Select(x => x.GetMWDProfileData()).Where(x => x != null).Select(x => x.Data))
			{
				vals.AddRange(hole.Select(x => x.Value));
			}
			if (vals.Count == 0)
			{
				return null;
			}
			vals.Sort();
			// The range uses the 10th and 90th percentiles of the sorted values, so the extreme
			// tails do not stretch the colours; with 50 values, min is vals[5] and max is
			// vals[45].
			heatmap._MinValue = vals[(int)(vals.Count * 0.1)];
			heatmap._MaxValue = vals[(int)(vals.Count * 0.9)];

			var vecs = new List<Tagged3DVectorPayload>();
			foreach (SPHole hole in blast.Holes())
			{
				var profile = hole.GetMWDProfileData();
				if (profile != null)
				{
					// A null value fails the >= 0 test, so holes with no reading at that depth are
					// dropped along with negative readings.
					var val = (double?)hole.GetProfile(hole.Coords.Z - elevation);
					if (val >= 0)
					{
						var point = hole.CalculatePointAtElevation(elevation, true);
						if (point != null)
						{
							vecs.Add(new Tagged3DVectorPayload(point, val));
						}
					}
				}
			}

			// A triangulation needs at least three points, so fewer points yield no heatmap.
			if (vecs.Count < 3)
			{
				return null;
			}

			heatmap.Delaunay = new EVDelaunay(vecs, heatmap.GetPayload);

			return heatmap;
		}

		/// <summary>
		/// Get the interpolated value at a point
		/// </summary>
		public double GetValue(T3DVector p)
		{
			Delaunay.GetSurroundingVertices(p, out var tri);
			if (tri == null)
			{
				// -1 marks a point outside the triangulation, or a triangle whose corners lack
				// numeric payloads.
				return -1;
			}
			return (GetPayload(p, tri) as double?).GetValueOrDefault(-1);
		}

		protected override Color GetColor(T3DVector p)
		{
			if (!(p is Tagged3DVectorPayload data))
			{
				return Color.Empty;
			}
			var val = data._Payload as double?;
			if (!val.HasValue)
			{
				return Color.Empty;
			}
			// A value at _MaxValue gives hue 0 and one at _MinValue gives hue 240; values outside
			// the range are clamped to those ends. Example: min 10, max 30 and value 25 give
			// (30-25)/20 = 0.25, a hue of 60.
			var hue = Math.Min(Math.Max((_MaxValue - val.Value) / (_MaxValue - _MinValue), 0), 1);

			//go from blue to red
			return ColorFromHSV(hue * 240, 1, 1, _Alpha);
		}

		private object GetPayload(T3DVector p, DelTriangle tri)
		{
			// Barycentric weights blend the three corner values: weights 0.5, 0.25 and 0.25 over
			// values 10, 20 and 30 give 5 + 5 + 7.5 = 17.5.
			tri.CalcBarycentricCoords(p, out var b1, out var b2, out var b3);

			var p1d = (tri.GetP(1) as Tagged3DVectorPayload)?._Payload as double?;
			var p2d = (tri.GetP(2) as Tagged3DVectorPayload)?._Payload as double?;
			var p3d = (tri.GetP(3) as Tagged3DVectorPayload)?._Payload as double?;
			if (!p1d.HasValue || !p2d.HasValue || !p3d.HasValue)
			{
				return null;
			}
			// Interpolate
			return (b1 * p1d.Value) + (b2 * p2d.Value) + (b3 * p3d.Value);
		}
	}
}

/*
 * Measures how close each pair of neighbouring holes comes, sampling down the shallower hole of
 * each pair. For holes[i] and holes[i+1] the constructor picks the shallower hole and steps down
 * it from the collar or from the bottom of stemming. Each step gives a DistanceDetail holding the
 * shallow-hole point, the deep-hole point at the same elevation, and their separation. Depending
 * on allSteps it keeps every valid step or only the closest one, plus an optional toe sample. The
 * design-track flag decides, in both classes, whether design or measured coordinates are used.
 */
using Galmevo.EVLibrary;
using System;
using System.Collections.Generic;

namespace Galmevo.SPCommon.Classes
{
    public class DistanceCalculator
    {
        private const double STEP_DEFAULT = 0.5;
        /// <summary>
        /// Used for negative steps only; zero was already replaced by STEP_DEFAULT above, so it
        /// never reaches here.
        /// </summary>
        private const double STEP_DEFAULT_NEGATIVE = 1.0;
        /// <summary>
        /// Best sample so far for the current pair when allSteps is false; reset to an invalid
        /// detail for each pair so one pair's minimum never carries into the next.
        /// </summary>
        private DistanceDetail _Detail;
        private List<DistanceDetail> _Distances;
        // If true, use the design points, rather than the collar measurement points.
        private readonly bool _DesignTrack;

        public List<DistanceDetail> Distances
        {
            get
            {
                return _Distances;
            }
        }

        public DistanceCalculator(List<SPHole> holes, bool allSteps, double step, bool designTrack,
            bool includeToe, bool includeStemming)
        {
            _DesignTrack = designTrack;
            // A non-positive increment would never let the sampling loops reach endDepth, so zero
            // becomes 0.5 and a negative step becomes 1.0.
            if (step == 0)
            {
                step = STEP_DEFAULT;
            }
            if (step <= 0)
            {
                step = STEP_DEFAULT_NEGATIVE;
            }

            _Distances = new List<DistanceDetail>();

            // Each hole is compared only with its successor, so holes A, B and C give the pairs
            // A-B and B-C, never A-C; fewer than two holes leave Distances empty.
            for (int i = 0; i < holes.Count - 1; i++)
            {
                // Shallow Hole - stepping up the Deep Hole
                SPHole shallowHole;
                double shallowHoleDepth;
                SPHole deepHole;
                double deepHoleDepth;
                bool reversed;
                // Determine the shallow holes
                if (GetHoleDepth(holes[i]) > GetHoleDepth(holes[i + 1]))
                {
                    shallowHole = holes[i + 1];
                    shallowHoleDepth = GetHoleDepth(holes[i + 1]);
                    deepHole = holes[i];
                    deepHoleDepth = GetHoleDepth(holes[i]);
                    reversed = true;
                }
                else
                {
                    shallowHole = holes[i];
                    shallowHoleDepth = GetHoleDepth(holes[i]);
                    deepHole = holes[i + 1];
                    deepHoleDepth = GetHoleDepth(holes[i + 1]);
                    reversed = false;
                }

                double endDepth;
                // With Boretrak data: depth 12, DesignSubDrill 1 and Length 10 give 11 > 10, so
                // endDepth = 10 - 1 = 9. Depth 10 gives 9 > 10 false, so endDepth is 10. A null
                // DesignSubDrill makes the comparison false, so endDepth is the depth.
                if (shallowHole.HasBoretrakData())
                {
                    endDepth = shallowHoleDepth - shallowHole.DesignSubDrill > shallowHole.Length ?
                        shallowHole.Length - (shallowHole.DesignSubDrill ?? 0) :
                        shallowHoleDepth;
                }
                else
                {
                    // Without Boretrak data: design length (or measured length) minus design
                    // subdrill, e.g. 15 - 1.5 = 13.5.
                    endDepth = (shallowHole.DesignLength ?? shallowHole.Length) - (shallowHole.DesignSubDrill ?? 0);
                }

                if (allSteps)
                {
                    // The bound is exclusive, so stemming 3, endDepth 4.2 and step 0.5 sample 3,
                    // 3.5 and 4.0 but not 4.2.
                    for (double j = includeStemming ? 0 : shallowHole.StemmingDepth(); j < endDepth; j += step)
                    {
                        var detail = new DistanceDetail(shallowHole, deepHole, j, reversed, _DesignTrack);
                        if (detail.IsValid(includeStemming))
                        {
                            _Distances.Add(detail);
                        }
                    }
                }
                else
                {
                    _Detail = new DistanceDetail();
                    for (double j = includeStemming ? 0 : shallowHole.StemmingDepth(); j < endDepth; j += step)
                    {
                        var distance = new DistanceDetail(shallowHole, deepHole, j, reversed, _DesignTrack);
                        // Invalid samples carry double.MaxValue and lose the strict comparison, so
                        // they never become the best.
                        if (distance.Distance < _Detail.Distance)
                        {
                            _Detail = distance;
                        }
                    }
                    // A toe sample at least as close replaces the best. A farther one is added on
                    // its own ahead of the best, so best 2.3 and toe 3.1 give [3.1, 2.3], while
                    // toe 1.8 gives [1.8].
                    if (includeToe)
                    {
                        var distance = new DistanceDetail(shallowHole, deepHole, endDepth, reversed, _DesignTrack);
                        if (distance.IsValid(includeStemming))
                        {
                            if (distance.Distance > _Detail.Distance)
                            {
                                _Distances.Add(distance);
                            }
                            else
                            {
                                _Detail = distance;
                            }
                        }
                    }
                    // Skipped when no step produced a valid point, so a pair can add nothing.
                    if (_Detail.IsValid(includeStemming))
                    {
                        _Distances.Add(_Detail);
                    }
                }
            }
        }

        /// <summary>
        /// Design track uses design length, falling back to measured length; otherwise the hole's
        /// own depth calculation, told whether Boretrak data exists.
        /// </summary>
        private double GetHoleDepth(SPHole hole)
        {
            return _DesignTrack
                ? (hole.DesignLength ?? hole.Length)
                : hole.GetHoleDepth(hole.HasBoretrakData());
        }

        private bool CalculateBestDistance(SPHole from, SPHole to, double depth, bool reversed)
        {
            var distance = new DistanceDetail(from, to, depth, reversed, _DesignTrack);
            if (distance.Distance < _Detail.Distance)
            {
                _Detail = distance;
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// FromHole and ToHole follow the original list order, while From is always on the shallow hole
    /// and To on the deep one.
    /// </summary>
    public class DistanceDetail
    {
        private double _Distance;
        private readonly T3DVector _From;
        private readonly SPHole _FromHole;
        private readonly T3DVector _To;
        private readonly SPHole _ToHole;
        private readonly double _Depth;
        private readonly bool _Reversed;

        /// <summary>
        /// Invalid seed for the minimum search: double.MaxValue is larger than any real distance.
        /// </summary>
        public DistanceDetail()
        {
            SetInvalid();
        }

        /// <summary>
        /// from must be the shallow hole; reversed swaps only which hole is reported as FromHole or
        /// ToHole, never where the points are taken.
        /// </summary>
        public DistanceDetail(SPHole from, SPHole to, double depth, bool reversed, bool designTrack)
        {
            if (reversed)
            {
                _FromHole = to;
            }
            else
            {
                _FromHole = from;
            }

            // Find the "from" and "to" coordinates
            _From = designTrack
                ? GetDesignPointDownHole(from, depth)
                : from.GetDesignPointDownHole(depth, from.HasBoretrakData());
            // An invalid sample keeps default Depth, reversed flag and ToHole; IsValid tests the
            // distance first, so they are not read.
            if (_From == null)
            {
                SetInvalid();
                return;
            }

            if (reversed)
            {
                _ToHole = from;
            }
            else
            {
                _ToHole = to;
            }

            _To = designTrack
                ? CalculatePointAtElevation(to, _From.Z)
                : to.CalculatePointAtElevation(_From.Z, !designTrack);
            if (_To == null)
            {
                SetInvalid();
                return;
            }

            _Distance = _From.MagnOfDifference(_To);

            _Depth = depth;
            _Reversed = reversed;
        }

        private T3DVector GetDesignPointDownHole(SPHole hole, double depth)
        {
            return T3DVector.FindIntermediateAtStep(hole.DesignCoords ?? hole.Coords, hole.DesignToe ?? hole.ToePt, depth);
        }

        private T3DVector CalculatePointAtElevation(SPHole hole, double elevation)
        {
            var bhCoords = hole.DesignCoords ?? hole.Coords;
            var toeCoords = hole.DesignToe ?? hole.ToePt;
            // Elevations outside collar-to-toe give null, as do holes with under 0.001 vertical
            // extent, which would divide by nearly zero below.
            if (elevation > bhCoords.Z || Math.Abs(bhCoords.Z - toeCoords.Z) < 0.001 || elevation < toeCoords.Z)
            {
                return null;
            }
            // Fraction from collar to toe: collar Z 100, toe Z 85 and elevation 94 give 6 / 15 =
            // 0.4.
            return T3DVector.FindIntermediate(bhCoords, toeCoords, (bhCoords.Z - elevation) / (bhCoords.Z - toeCoords.Z));
        }

        private void SetInvalid()
        {
            _Distance = double.MaxValue;
        }

        public bool IsValid(bool includeStemming)
        {
            // The shallow hole's stemming is checked: ToHole when reversed, FromHole otherwise.
            // The 0.001 tolerance absorbs step rounding, so depth 2.9995 against stemming 3 still
            // passes.
            return _Distance < double.MaxValue && _Depth + 0.001 >= (_Reversed
                ? (includeStemming ? 0 : _ToHole.StemmingDepth())
                : (includeStemming ? 0 : _FromHole.StemmingDepth()));
        }

        public double Distance
        {
            get
            {
                return _Distance;
            }
        }

        public T3DVector From
        {
            get
            {
                return _From;
            }
        }

        public T3DVector To
        {
            get
            {
                return _To;
            }
        }

        public double Depth
        {
            get
            {
                return _Depth;
            }
        }

        public SPHole FromHole
        {
            get
            {
                return _FromHole;
            }
        }

        public SPHole ToHole
        {
            get
            {
                return _ToHole;
            }
        }
    }
}

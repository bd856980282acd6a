/*
 * Slices the blast's holes into horizontal levels 0.5 apart, from the lowest to the highest collar
 * or toe elevation, and keeps a Delaunay triangulation of the hole points found at each level.
 * When enabled, Update rebuilds the levels after changes to coordinates, additions or deletions,
 * or markout, or after being switched on. The proximity searches walk the triangulation edges
 * joining two hole-tagged points and keep those shorter, or longer, than the blast's collar
 * accuracy threshold. SetHoleExceptions flags both holes of each kept edge from the last
 * calculation.
 */
using Galmevo.SPCommon.Classes;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Galmevo.SPCommon
{
    public class SPHoleProximityCalc : BaseCalculation
    {
        SPBaseBlast _Blast;
        private const double STEP_SIZE = 0.5;

        /// <summary>
        /// Ascending by elevation: Item1 is the level's Z and Item2 triangulates the hole points
        /// found at that level; cleared and refilled by each calculation.
        /// </summary>
        private List<Tuple<double, EVDelaunay>> _Levels = new List<Tuple<double, EVDelaunay>>();

        private bool _NeedsUpdate;

        public SPHoleProximityCalc()
        {
            // Starts disabled, so there are no levels and both searches yield nothing until
            // Enabled is set true and Update has calculated.
            this.Enabled = false;
        }

        /// <summary>
        /// Setting an owner that is not an SPBaseBlast throws an InvalidCastException from the
        /// cast.
        /// </summary>
        public override IEntityOwner Owner { get{return _Blast;} set{_Blast = (SPBaseBlast)value;} }

        private bool _Enabled;

        /// <summary>While off, Update skips the level triangulations; switching it on rebuilds them at the next Update.</summary>
        public bool Enabled
        {
            get { return _Enabled; }
            set { if (value && !_Enabled) _NeedsUpdate = true; _Enabled = value; }
        }

        public override void Update(IInvalidationSet mask, List<string> problems)
        {
            if (!_Enabled)
                return;
            // _NeedsUpdate forces a rebuild after Enabled goes from false to true, since changes
            // made while disabled were skipped by the early return.
            if(mask.IsInvalid(SPInvalidationSet.INVLD_COORDS) || mask.IsInvalid(SPInvalidationSet.INVLD_ADDDELETE) || mask.IsInvalid(SPInvalidationSet.INVLD_MARKOUT) || _NeedsUpdate)
            {
                StartCalculation(problems);
            }
        }
        protected override void DoCalculation(List<string> problems)
        {
            // Seeded with opposite extremes; with no holes the loop start becomes +Infinity and
            // its bound -Infinity, so no levels are built.
            double minExcZ = double.MaxValue;
            double maxExcZ = double.MinValue;

            foreach (BaseHole hole in _Blast.Holes())
            {
                minExcZ = Math.Min(minExcZ, hole.Coords.Z);
                minExcZ = Math.Min(minExcZ, hole.ToePt.Z);
                maxExcZ = Math.Max(maxExcZ, hole.Coords.Z);
                maxExcZ = Math.Max(maxExcZ, hole.ToePt.Z);
            }

            _Levels.Clear();
            // Snaps the range outward to the 0.5 grid with an exclusive upper bound: Z from 101.3
            // to 110.2 gives levels 101.0, 101.5 … 110.0, nineteen in all, while all holes at
            // exactly 100.0 give none. Adding 0.5 is exact in binary, so levels don't drift.
            for (double level = Math.Floor(minExcZ / STEP_SIZE) * STEP_SIZE; level < Math.Ceiling(maxExcZ / STEP_SIZE) * STEP_SIZE; level += STEP_SIZE)
            {
                var levelPts = new List<Tagged3DVectorPayload>();
                foreach (BaseHole hole in _Blast.Holes())
                {
                    // Holes that return no point at this elevation are left out, so each
                    // triangulation covers only the holes found at that level.
                    T3DVector p = hole.CalculatePointAtElevation(level, true);
                    if(p != null)
                    {
                        levelPts.Add(new Tagged3DVectorPayload(p, hole));
                    }
                }

                _Levels.Add(new Tuple<double, EVDelaunay>(level, new EVDelaunay(levelPts)));
            }

            _NeedsUpdate = false;
        }

        /// <summary>
        /// Returns the kept edges that touch the given hole; a pair that stays neighbours across
        /// several levels is reported once per level.
        /// </summary>
        public IEnumerable<HoleProximityEvent> FindProximateHoles(SPHole hole)
        {
            // As an iterator, this runs only when the result is enumerated, so mode and threshold
            // are read then and the levels are those from the last calculation.
            bool minimum = (_Blast as SPBlast).ExceptionCollarAccuracyIsMinimum;

            foreach (Tuple<double, EVDelaunay> levelTri in _Levels)
            {
                foreach (Tuple<T3DVector, T3DVector> e in levelTri.Item2.UniqueEdgeList())
                {
                    if (e.Item1 is Tagged3DVectorPayload)
                    {
                        var ltvec = e.Item1 as Tagged3DVectorPayload;
                        var leftHole = ltvec._Payload as SPHole;
                        if (leftHole != null)
                        {
                            if (e.Item2 is Tagged3DVectorPayload)
                            {
                                var rtvec = e.Item2 as Tagged3DVectorPayload;
                                var rightHole = rtvec._Payload as SPHole;
                                if (rightHole != null)
                                {
                                    // Reference comparison: the given hole must itself be one of
                                    // the edge's endpoint payloads.
                                    if(hole == leftHole || hole == rightHole)
                                    {
                                        // Minimum mode keeps pairs strictly closer than the
                                        // threshold, the other mode pairs strictly farther apart;
                                        // a pair exactly at the threshold is never kept.
                                        if (minimum)
                                        {
                                            if (T3DVector.Distance3D(ltvec, rtvec) < (_Blast as SPBlast).ExceptionCollarAccuracyThreshold)
                                            {
                                                yield return new HoleProximityEvent { _LeftHole = ltvec._Payload as SPHole, _RightHole = rtvec._Payload as SPHole, _Distance = T3DVector.Distance3D(ltvec, rtvec), _Level = levelTri.Item1 };
                                            }
                                        }
                                        else
                                        {
                                            if (T3DVector.Distance3D(ltvec, rtvec) > (_Blast as SPBlast).ExceptionCollarAccuracyThreshold)
                                            {
                                                yield return new HoleProximityEvent { _LeftHole = ltvec._Payload as SPHole, _RightHole = rtvec._Payload as SPHole, _Distance = T3DVector.Distance3D(ltvec, rtvec), _Level = levelTri.Item1 };
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same distance test over every edge of every level, without requiring SPHole payloads or
        /// a particular hole.
        /// </summary>
        private IEnumerable<HoleProximityEvent> FindProximateHoles()
        {
            foreach (Tuple<double, EVDelaunay> levelTri in _Levels)
            {
                foreach (Tuple<T3DVector, T3DVector> e in levelTri.Item2.UniqueEdgeList())
                {
                    if (e.Item1 is Tagged3DVectorPayload)
                    {
                        var ltvec = e.Item1 as Tagged3DVectorPayload;
                        if (e.Item2 is Tagged3DVectorPayload)
                        {
                            var rtvec = e.Item2 as Tagged3DVectorPayload;

                            if ((_Blast as SPBlast).ExceptionCollarAccuracyIsMinimum)
                            {
                                if (T3DVector.Distance3D(ltvec, rtvec) < (_Blast as SPBlast).ExceptionCollarAccuracyThreshold)
                                {
                                    yield return new HoleProximityEvent { _LeftHole = ltvec._Payload as SPHole, _RightHole = rtvec._Payload as SPHole, _Distance = T3DVector.Distance3D(ltvec, rtvec), _Level = levelTri.Item1 };
                                }
                            }
                            else
                            {
                                if (T3DVector.Distance3D(ltvec, rtvec) > (_Blast as SPBlast).ExceptionCollarAccuracyThreshold)
                                {
                                    yield return new HoleProximityEvent { _LeftHole = ltvec._Payload as SPHole, _RightHole = rtvec._Payload as SPHole, _Distance = T3DVector.Distance3D(ltvec, rtvec), _Level = levelTri.Item1 };
                                }
                            }
                        }
                    }
                }
            }
        }

        public void SetHoleExceptions(SPHoleException exceptionType, int selectedDeck, int submode)
        {
            var events = this.FindProximateHoles();
            // A hole on several kept edges or levels has SetHoleException called once per event.
            foreach (var evt in events)
            {
                evt._LeftHole.SetHoleException((int)exceptionType, submode);
                evt._RightHole.SetHoleException((int)exceptionType, submode);
            }
        }
    }

    /// <summary>
    /// One kept edge: the holes at its ends, the 3D distance between their level points, and the
    /// level's elevation.
    /// </summary>
    public class HoleProximityEvent
    {
        public SPHole _LeftHole { get; set; }
        public SPHole _RightHole { get; set; }
        public double _Distance { get; set; }
        public double _Level { get; set; }

    }
}

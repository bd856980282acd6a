/*
 * Works out, for each hole of a blast, how far the blast face surface lies in front of it and what
 * the smallest burden is along its charged length. DoCalculation clears every cache and resets
 * each hole's calced flag. It then samples face vertices near each hole's collar-to-toe line,
 * storing the samples per hole and, for each face vertex, the sample from the hole that is
 * relatively closest. GetDeviationBurden works lazily: it builds a face profile down the boretrack
 * in a hole-local frame, measures the face's horizontal offset at fixed steps, and takes the
 * minimum inside explosive decks. Both paths read _Face, which only DoCalculation assigns, so
 * their results depend on a calculation having run first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;

namespace Galmevo.SPCommon
{
    public class SPBurdenDistanceCalc : BaseCalculation
    {
        /// <summary>
        /// Owning blast, set through Owner; it supplies the holes, the surface manager and the user
        /// settings.
        /// </summary>
        SPBlast _Blast;
        /// <summary>
        /// Blast face surface found by DoCalculation; it stays null until then, or when the blast
        /// has no face, and a null face makes GetDeviationBurden return -1.
        /// </summary>
        private SPSurfaceClass _Face;
                
        /// <summary>
        /// For each face vertex index, holds the in-segment sample whose PerpDist divided by its
        /// hole's MaxBurden is smallest over all holes, so each vertex keeps its relatively nearest
        /// hole.
        /// </summary>
        private readonly Dictionary<int, DistanceLineToVertexResultVal> _DistToFace = new Dictionary<int, DistanceLineToVertexResultVal>();
        public Dictionary<int, DistanceLineToVertexResultVal> DistToFace
        {
            get 
            {
                return _DistToFace; 
            }
        }

        /// <summary>
        /// Face-vertex samples per hole Guid, filled by DoCalculation and refreshed by
        /// GetDistanceFromLineToVertex.
        /// </summary>
        private readonly Dictionary<Guid, List<DistanceLineToVertexResultVal>> _DistLineToVertex = new Dictionary<Guid, List<DistanceLineToVertexResultVal>>();
        public Dictionary<Guid, List<DistanceLineToVertexResultVal>> DistLineToVertex
        {
            get
            {
                return _DistLineToVertex;
            }
        }

        /// <summary>
        /// Cache of FindMinBurden results per hole Guid; cleared at the start of each
        /// DoCalculation.
        /// </summary>
        private readonly Dictionary<Guid, double> _MinDeviationBurden = new Dictionary<Guid, double>();

        public SPBurdenDistanceCalc()
        {
        }

        /// <summary>
        /// Computes a hole's minimum burden once and serves later calls from the cache until the
        /// next DoCalculation; failure values such as -1 are cached as well.
        /// </summary>
        public double GetDeviationBurden(SPHole hole)
        {
            if (_MinDeviationBurden.ContainsKey(hole.Guid))
            {
                return _MinDeviationBurden[hole.Guid];
            }
            double debMinBurden = FindMinBurden(hole);
            _MinDeviationBurden.Add(hole.Guid, debMinBurden);
            return debMinBurden;
        }

        public List<DistanceLineToVertexResultVal> GetDistanceFromLineToVertex(SPHole hole)
        {
            // Returns the cached samples only while the hole still has its calced flag set.
            // Otherwise it recomputes and replaces any entry already stored for the Guid.
            if (_DistLineToVertex.ContainsKey(hole.Guid) && hole.DistToFaceIsCalced) return _DistLineToVertex[hole.Guid];
            // Search reach is the maximum design burden scaled by the profile search setting, e.g.
            // a MaxBurden of 4 and a ProfileSearch of 1.5 give 6.
            double distForward = hole.GetDesignData().MaxBurden * _Blast.UserSettings.ProfileSearch;
            List<DistanceLineToVertexResultVal> samples;
            _Face.Delaunay.DistanceFromLineToVertex(hole.Coords, hole.ToePt, distForward, out samples);
            hole.DistToFaceIsCalced = true;
            _DistLineToVertex[hole.Guid] = samples;
            return samples;
        }

        /// <summary>
        /// Rebuilds every result from scratch. Clearing the caches and resetting each hole's flag
        /// first means the Where filter below lets every hole through, and
        /// GetDistanceFromLineToVertex will not return samples from an earlier run.
        /// </summary>
        protected override void DoCalculation(List<string> problems)
        {
            _DistToFace.Clear();
            _DistLineToVertex.Clear();
            _MinDeviationBurden.Clear();
            foreach (SPHole calcedHole in _Blast.Holes().OfType<SPHole>())
            {
                calcedHole.DistToFaceIsCalced = false;
            }

            // Face 
            _Face = _Blast.SurfaceMgr.SurfaceByID(SPSurfaceType.BlastFace) as SPSurfaceClass;
            // Without a face the dictionaries stay empty, and GetDeviationBurden resolves to -1
            // for every hole.
            if (_Face == null)
            {
                return;
            }
            // for each hole - calc and store distance to face.
            foreach (SPHole hole in _Blast.Holes().OfType<SPHole>().Where(x => !x.DistToFaceIsCalced))
            {
                double depthMin = hole.GetDesignData().MinBurden;
                double depthMax = hole.GetDesignData().MaxBurden;
                double depthNom = hole.GetDesignData().Burden;
                // Uses the same reach and arguments as GetDistanceFromLineToVertex, so both
                // produce the same samples for a hole.
                double distForward = hole.GetDesignData().MaxBurden*_Blast.UserSettings.ProfileSearch;
                List<DistanceLineToVertexResultVal> samples;
                _Face.Delaunay.DistanceFromLineToVertex(hole.Coords,hole.ToePt,distForward,out samples);
                hole.DistToFaceIsCalced = true;
                // add to database
                if (_DistLineToVertex.ContainsKey(hole.Guid))
                {
                    _DistLineToVertex[hole.Guid] = samples;
                }
                else
                {
                     _DistLineToVertex.Add(hole.Guid, samples);
                }

                // loop through data to get the burden when its inside near distance
                if (samples != null)
                {
                    foreach (DistanceLineToVertexResultVal dcvalue in samples)
                    {
                        // Only samples that fall within the hole's segment take part in the
                        // per-vertex comparison. The design burdens are stamped on them so the
                        // ratio below, and later readers, can use them.
                        if (dcvalue.InsideSeg)
                        {
                            dcvalue.MinBurden = depthMin;
                            dcvalue.MaxBurden = depthMax;
                            dcvalue.NomBurden = depthNom;
                            if (_DistToFace.ContainsKey(dcvalue.VertexIndex))
                            {
                                DistanceLineToVertexResultVal prevVal =_DistToFace[dcvalue.VertexIndex];
                                // Compares distance relative to each hole's maximum burden. A
                                // vertex 3 from a hole with MaxBurden 4 (ratio 0.75) loses to one
                                // 4 from a hole with MaxBurden 6 (ratio 0.67); on a tie the
                                // earlier hole stays.
                                if (dcvalue.PerpDist / dcvalue.MaxBurden < prevVal.PerpDist / prevVal.MaxBurden)
                                {
                                    _DistToFace[dcvalue.VertexIndex] = dcvalue;
                                }
                            }
                            else
                            {
                                _DistToFace.Add(dcvalue.VertexIndex, dcvalue);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Recalculates only when the profile distance flag is set in the mask; other changes leave
        /// the cached results in place.
        /// </summary>
        public override void Update(IInvalidationSet mask, List<string> problems)
        {
            if (mask.IsInvalid(SPInvalidationSet.INVLD_PROFILEDIST_CALC))
            {
                StartCalculation(problems);
            }
        }

        /************************************************************************************************
         * Profile Burden
        ************************************************************************************************/
        /// <summary>
        /// Get the minimum burden based on the surface and boresample data
        /// </summary>
        /// <param name="hole"></param>
        /// <remarks>When looking down the hole vertically, this is the burden of the door</remarks>
        /// <returns>Burden on door</returns>
        private double FindMinBurden(SPHole hole)
        {
            double minBurden;

            // The profile point count returned by CalcProfile is discarded; only the out minimum
            // is used, and it is -1 when no profile can be built.
            CalcProfile(hole, _Face?.Delaunay, out minBurden);

            return minBurden;
        }   

        /// <summary>
        /// Returns the number of profile points. It sets minBurden to -1 and returns 0 when the
        /// face is missing, when the hole has no boretrack data, or when no local face can be built
        /// around the hole.
        /// </summary>
        private int CalcProfile(SPHole hole, EVDelaunay face, out double minBurden)
        {
            // check face is valid
            if (face == null || !hole.HasBoretrakData())
            {
                minBurden = -1;
                return 0;
            }

            EVDelaunay localFace = SetFaceDelaunay(face, hole);
            if (localFace == null)
            {
                minBurden = -1;
                return 0;
            }
            
            // now setup the array of points from the bottom of the hole up
            T3DVector bot = hole.GetDesignPointDownHole(0.0, false);
            // list of polylist points
            List<T3DVector> profilePoly = new List<T3DVector>();
            // start with bottom hole point before local transform
            profilePoly.Add(bot);
            // clear up
            bot = null;

            List<T3DVector> polyVector;
            // The profile is stepped in boretrack rod lengths, with 0.5 used when the rod length
            // is zero.
            double segIncr = hole.Boretrack.RodLength;
            if (segIncr == 0.0)
            {
                segIncr = 0.5;  // so we dont strike a divide bt zero error
            }
            double totSeg = hole.GetHoleDepth(true);
            double start = 0;    
            T3DVector aPt = hole.GetDesignPointDownHole(start, true);
            if (aPt != null)
            {
                profilePoly.Add(aPt);
            }
            double stop = segIncr;
            // For example, depth 10 and rod length 3 give segments 0–3, 3–6 and 6–9 in this loop,
            // then 9–10 after it. The loop runs once even when the hole is shorter than one rod,
            // and segments with a missing end point are skipped.
            do
            {
                bot = hole.GetDesignPointDownHole(start, true);
                aPt = hole.GetDesignPointDownHole(stop, true);
                if (bot != null && aPt != null)
                {
                    localFace.CreateProfileSegmentNew(bot, aPt, out polyVector);
                    foreach (T3DVector vec in polyVector)
                    {
                        profilePoly.Add(vec);
                    }
                }
                start += segIncr;
                stop += segIncr;
            } while (stop < totSeg);

            // The last segment runs from the last loop start to the full depth, so the profile
            // covers the whole hole.
            stop = totSeg;
            bot = hole.GetDesignPointDownHole(start, true);
            aPt = hole.GetDesignPointDownHole(stop, true);
            if (bot != null && aPt != null)
            {
                localFace.CreateProfileSegmentNew(bot, aPt, out polyVector);
                foreach (T3DVector vec in polyVector)
                {
                    profilePoly.Add(vec);
                }
            }

            if (profilePoly.Count == 0)
            {
                minBurden = -1;
                return 0;
            }

            // Only explosive decks, taken as depth ranges from DeckStart to DeckEnd, bound the
            // search for the minimum burden.
            List<BurdenValRec> burdPtsArray = new List<BurdenValRec>();
            // we need to get the bench decks for the profile negate the top '-' loadings
            var decks = hole.Loading.Decks.Where(x => !x.IsNonExplosive).Select(x => new RangeDouble() { min = x.DeckStart, max = x.DeckEnd }).ToList();
    
            SPProfileRecord totRecord;
            // The statistics record is discarded here; only the sampled burdens in burdPtsArray
            // feed GetMaxMinValues.
            CalcProfileBurdenInfo(hole, profilePoly, burdPtsArray, decks, out totRecord);

            GetMaxMinValues(burdPtsArray, decks, out minBurden);
         
            return profilePoly.Count;
        }

        /// <summary>
        /// Depth interval along the hole; the comparisons that use it treat both ends as inclusive.
        /// </summary>
        private struct RangeDouble
        {
            public double min;
            public double max;
        }

        /// <summary>
        /// Samples the face profile at fixed depths down the hole and fills burdPtsArray with one
        /// record per step. It then records in statRecord the smallest and largest valid burden
        /// inside explosive decks.
        /// </summary>
        private void CalcProfileBurdenInfo(SPHole hole, List<T3DVector> profilePoly, List<BurdenValRec> burdPtsArray, List<RangeDouble> decks, out SPProfileRecord statRecord)
        {
            statRecord = new SPProfileRecord();
            // local static record which we fill up as we go
            // time saving booleans
            bool downHole = true;
            SPBlast blast = hole.Owner as SPBlast;
            // The step between samples is the StepDownHole setting, with 0.5 used when it is zero.
            double rodLen = blast.UserSettings.StepDownHole;
            if (rodLen == 0.0)
            {
                rodLen = 0.5;  // so we dont strike a divide bt zero error
            }

            // start at toe if gradept is null
            double totSeg = hole.GradePt == null ? hole.Length : T3DVector.Distance3D(hole.Coords,hole.GradePt);  
            // calc number of segments
            int countSeg = Convert.ToInt32(totSeg / rodLen) + 2;  // plus two so we dont get array overun

            // The sample count is the length to the grade point (or the hole length when there is
            // none) divided by the step, rounded to nearest, plus two; e.g. 10 at step 0.5 gives
            // 22 samples at depths 0.5 to 11.0.
            if (countSeg == 0)
            {
                return;
            }
            // create array of burden pts and initialize
            for (int i = 0; i < countSeg; i++)
            {
                burdPtsArray.Add(new BurdenValRec());
            }
            T3DVector aPt;
            T3DTransform holeTransform = GetLocationTransformer(hole);
            // Profile points and each sample go through the same hole-local transform, so the test
            // below can treat local Z as height and local Y as horizontal offset from the hole.
            List<T3DVector> polyPts = profilePoly.Select(x => holeTransform.Transform(x)).ToList();
            double lastburden = 0;  // initial min burden just for rodlen down
            double depthAlongHole = 0;
            for (int i = 0; i < countSeg; i++)
            {
                if (i > 0)
                {
                    lastburden = burdPtsArray[i - 1].Burden;
                }
                // Sample i sits at (i + 1) steps down the hole.
                depthAlongHole += rodLen;
                burdPtsArray[i].Dist = depthAlongHole;
                burdPtsArray[i].AbsVertMinDist = 9999;
                aPt = holeTransform.Transform(hole.GetDesignPointDownHole(burdPtsArray[i].Dist, downHole));
                bool intersects = false;
                T3DVector A, B;
                A = null;
                B = null;
                int testIndex = 0;
                double k = 0;
                // Scans consecutive profile points for the first pair whose heights bracket the
                // sample's height; k is the fraction of the way from A to B. For example, A.Z 0,
                // B.Z -2 and a sample Z of -0.5 give k 0.25. A level pair counts only when it lies
                // exactly at the sample's height.
                if (polyPts.Count > 1)
                {
                    do
                    {
                        A = polyPts[testIndex];
                        B = polyPts[testIndex + 1];
                        if (B.Z - A.Z != 0)
                        {
                            k = (A.Z - aPt.Z) / (A.Z - B.Z);
                            intersects = k >= 0 && k <= 1;
                        }
                        else { intersects = B.Z == aPt.Z; }
                        testIndex++;  // as we have an extra point in polyline array, tst only to 2 less than array size
                    } while (!intersects && testIndex != (polyPts.Count - 1));
                }
                if (intersects)
                {
                    // Burden is the profile's interpolated Y at that height minus the sample's Y;
                    // with A.Y 3, B.Y 5 and k 0.25 the face is at 3.5.
                    burdPtsArray[i].Burden = (A.Y + (k * (B.Y - A.Y)) - aPt.Y);
                    lastburden = burdPtsArray[i].Burden;
                    // horizontal
                    CalcProfileBurdenInfo_SetProfileMin(polyPts, burdPtsArray[i], aPt);
                }
                else
                {
                    // -999 marks a sample with no profile crossing at its height; the minimum
                    // searches skip it.
                    burdPtsArray[i].Burden = -999;
                    burdPtsArray[i].VertMinDist = -999;
                    burdPtsArray[i].AbsVertMinDist = -999;
                }
            }

            // now set the averages and min and max values
            statRecord.MinPBurden = 999;
            // The minimum starts at 999 and the maximum at 0, so -999 samples can never become the
            // maximum and are excluded from the minimum explicitly.
            statRecord.MaxPBurden = 0;
            int burdArrayPos = 0;
            int deckArrayPos = 0;
            // Walks samples and decks together in depth order. A sample shallower than the current
            // deck is skipped, a deck already passed is dropped, and a sample inside the deck is
            // counted. This relies on decks being listed from shallowest to deepest.
            while (burdArrayPos < burdPtsArray.Count && deckArrayPos < decks.Count)
            {
                BurdenValRec burdVal = burdPtsArray[burdArrayPos];
                RangeDouble deck = decks[deckArrayPos];
                if (burdVal.Dist < deck.min)
                {
                    burdArrayPos++;
                }
                else if (burdVal.Dist > deck.max)
                {
                    deckArrayPos++;
                }
                else
                {
                    if (burdVal.Burden < statRecord.MinPBurden && burdVal.Burden != -999)
                    {
                        statRecord.MinPBurden = burdVal.Burden;
                        statRecord.MinPBDepth = burdVal.Dist;
                    }
                    if (burdVal.Burden > statRecord.MaxPBurden)
                    {
                        statRecord.MaxPBurden = burdVal.Burden;
                        statRecord.MaxPBDepth = burdVal.Dist;
                    }
                    burdArrayPos++;
                }
            }
        }

        /// <summary>
        /// Sets VertMinDist to the smallest 3D distance from the sample to any transformed profile
        /// point, or to 9999 when there are no points.
        /// </summary>
        private void CalcProfileBurdenInfo_SetProfileMin(List<T3DVector> profilePoly, BurdenValRec burdPts, T3DVector aPt)
        {
            double distance = double.MaxValue;
            foreach (T3DVector pt in profilePoly)
            {
                distance = Math.Min(distance, T3DVector.Distance3D(aPt, pt));
            }
            if (distance < double.MaxValue)
            {
                burdPts.VertMinDist =  distance;
            }
            else
            {
                burdPts.VertMinDist= 9999;
            }
        }

        /// <summary>
        /// Builds a face surface local to one hole. It keeps face vertices found within the hole's
        /// nominal burden times ProfileSearch, but only those on the non-negative Y side in the
        /// hole-local frame. These are wrapped in an EVRotatedDelaunay centred on the hole's
        /// mid-point, with arm and face directions taken from the hole's slice direction and angle.
        /// Returns null when the search gives no sample list.
        /// </summary>
        private EVDelaunay SetFaceDelaunay(EVDelaunay aface, SPHole hole)
        {
            if (aface == null)
            {
                return null;
            }
            double measureGridBurdMultiple = _Blast.UserSettings.ProfileSearch;
            double distForward = hole.GetDesignData().Burden * measureGridBurdMultiple;
            List<DistanceLineToVertexResultVal> samples;
            // This overload takes the search distance first, and it uses the nominal burden where
            // DoCalculation uses the maximum burden.
            aface.DistanceFromLineToVertex(distForward, hole.Coords, hole.ToePt, out samples);
            if (samples == null)
            {
                return null;
            }
            T3DTransform localT = GetLocationTransformer(hole);

            List<T3DVector> vertexList = new List<T3DVector>();
            for (int i = 0; i < (samples.Count); i++)
            {
                // The side test uses local coordinates, but the stored point is the world point.
                T3DVector pt = aface.GetWorldPoint(samples[i].VertexIndex);
                T3DVector localPt = localT.Transform(pt);
                if (localPt.Y >= 0)
                    vertexList.Add(pt);
            }
            T3DVector facePt = T3DVector.FindIntermediate(hole.Coords, hole.ToePt, 0.5);
            PolarVector arm = new PolarVector(hole.SliceDir, EVDelStruct.VECHORIZ-hole.Angle, 1.0);
            arm.StartPt.AssignData(facePt);
            PolarVector face = new PolarVector(hole.SliceDir, hole.Angle, 1.0);

            return new EVRotatedDelaunay(vertexList, facePt, arm.EndPoint(), face, false);
        }

        /// <summary>
        /// Hole-local frame: the collar is moved to the origin, then the frame is rotated about Z
        /// by the slice direction and about X by minus the hole angle, and ReadyToUse is called
        /// before it is returned.
        /// </summary>
        private T3DTransform GetLocationTransformer(SPHole hole)
        {
            T3DTransform ret = new T3DTransform();
            ret.Translate(-hole.Coords.X, -hole.Coords.Y, -hole.Coords.Z);
            ret.RotateAboutZ(hole.SliceDir);
            ret.RotateAboutX(-hole.Angle);
            ret.ReadyToUse();
            return ret;
        }

        /// <summary>
        /// Returns the smallest valid burden among samples whose depth falls inside an explosive
        /// deck, or 0 when there are no decks or no valid sample matches.
        /// </summary>
        private void GetMaxMinValues(List<BurdenValRec> array, List<RangeDouble> decks, out double minBurden)
        {
            double bitRadius = _Blast.UserSettings.StepDownHole;
            double depth = 0;
            minBurden = double.MaxValue;
            int currDeck = 0;
            if (decks.Count == 0)
            {
                minBurden = 0;
                return;
            }
            RangeDouble deck = decks[currDeck];

            foreach (BurdenValRec rec in array)
            {
                // Depth is rebuilt as (index + 1) times StepDownHole, which matches the sample
                // depths when that setting is non-zero. For example, with step 0.5 and a deck from
                // 2 to 4, the samples at 2.0 through 4.0 are candidates.
                depth = depth + bitRadius;

                if (depth >= deck.min && depth <= deck.max && rec.Burden < minBurden && rec.Burden != -999)
                {
                    minBurden = rec.Burden;
                }

                // Once past the deck's bottom, it moves to the next deck without retesting the
                // current sample against it, and it stops after the last deck.
                if (depth > deck.max)
                {
                    currDeck++;
                    if (currDeck > decks.Count - 1)
                    {
                        break;
                    }
                    deck = decks[currDeck];
                }
            }
            if (minBurden == double.MaxValue)
            {
                minBurden = 0;
            }
        }

        /// <summary>
        /// The setter casts to SPBlast, so an owner of any other type throws InvalidCastException.
        /// </summary>
        public override IEntityOwner Owner
        {
            get
            {
                return _Blast;
            }
            set
            {
                _Blast = (SPBlast)value;
            }
        }
    }
}

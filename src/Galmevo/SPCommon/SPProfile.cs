/*
 * Builds and analyses a burden profile for one blast hole: the distance from the hole line to the
 * free face, sampled down the hole. CalcProfile runs the pipeline: SetFaceDelaunay picks face
 * vertices near the hole into a local triangulation, the hole is walked in steps to collect a
 * world-space polyline, CalcProfileBurdenInfo converts that polyline into per-depth burden
 * records, and FindShortestBurden2 finds the nearest triangulation vertex at each depth and keeps
 * the close approaches. An edited copy of the vertical profile sits beside the computed one, and
 * only that copy is written to XML. Everything else is recomputed from the owning SPHole, which
 * must be set through Hole or SetOwner before any calculation runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.Windows.Forms;
using Calnoza.Utils;
using Calnoza.Utils.IO;
using Calnoza.WinForms;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using Galmevo.SPCommon.Properties;

namespace Galmevo.SPCommon
{
	/// <summary>
	/// Holds the triangulation, the vertical profiles and the burden records of one hole. Most
	/// calculations read the owning hole, its design data and the user settings of its SPBlast.
	/// </summary>
	[XSerializable]
    public class SPProfile : IXmlSerializable, ICloneable
	{
        /// <summary>
        /// Reached through Owner for the blast settings and the dirty flag. AssignData does not
        /// copy it, so a clone has no owner until one is set.
        /// </summary>
        private SPHole _Hole;				// the hole structure that owns this profile
		/// <summary>
		/// Built by SetFaceDelaunay from nearby face vertices, or cloned from the base profile for
		/// a boretrak ply. Null after ClearProfile, and CalcProfile returns 0 in that case.
		/// </summary>
		private EVRotatedDelaunay _Delaunay;	// profile triangulation

		/// <summary>
		/// Used as AvgBurden by CalcProfileBurdenInfo when at most one burden record exists and the
		/// hole's row is not an SPRow.
		/// </summary>
		private double _DefaultBurden;			// saved copy of the hole burden, used if burden can't be calculated

		/// <summary>
		/// World-space polyline from CalcProfile, starting at the collar point and followed by the
		/// segment points the triangulation returns for each step down the hole.
		/// </summary>
		private List<T3DVector> _VertProfile;	// profile along the vertical
		/// <summary>
		/// Set to null by ClearProfile and deep-copied by AssignData; nothing else in this class
		/// reads or writes it.
		/// </summary>
		private List<T3DVector> _HorizontalProfile; // profile at 90 degrees to the angle
		/// <summary>
		/// Deep copy of _VertProfile unless a list was supplied through AddEditVertProfile or read
		/// from XML. Burden records are computed from this list, not from _VertProfile.
		/// </summary>
		private List<T3DVector> _EditVertProfile; // profile editted by the users along the vertical

		/// <summary>
		/// Filled by CalcProfileBurdenInfo with one record per stepDownHole, in ascending Dist. The
		/// lookup methods depend on that order.
		/// </summary>
		private List<BurdenValRec> _EditVertBurdenArray = new List<BurdenValRec>();
		/// <summary>
		/// Cleared, copied and read as a fallback when the edited array is empty; nothing in this
		/// class adds records to it.
		/// </summary>
		private List<BurdenValRec> _VertBurdenDataArray = new List<BurdenValRec>();

		/// <summary>
		/// Replaced as a whole by CalcProfileBurdenInfo through its out parameter, which writes
		/// straight into this field.
		/// </summary>
		private SPProfileRecord _EditVertBurdenStat = new SPProfileRecord();
		private SPProfileRecord _VertBurdenStat = new SPProfileRecord();

		/// <summary>
		/// Rebuilt by FindShortestBurden2 for each calculation; ClearProfile leaves it as it is.
		/// </summary>
		private List<BurdenExceedanceRec> _BurdenExceedance = new List<BurdenExceedanceRec>();

		// some global sp variables for internal use
		public double MinBurden = 0.0; // minimum burden
		/// <summary>
		/// MinBurden, MinDepth and MinDirection are copied by AssignData but never set or read
		/// elsewhere in this class.
		/// </summary>
		public double MinDepth = 0.0; // z value
		public double MinDirection = 0.0;

		/// <summary>
		/// Initialises the default constructor for SPProfile Class
		/// </summary>
		public SPProfile()
        {
        }

        /// <summary>
        /// Setting the hole also caches the hole's design burden, unlike a plain field write. The
        /// setter reads GetDesignData on the new value, so the value must not be null.
        /// </summary>
        public SPHole Hole
        {
            get { return _Hole; }
            set
            {
                _Hole = value;
                // Without design data the previously cached default burden stays in place.
                if (_Hole.GetDesignData() != null)
                {
                    _DefaultBurden = _Hole.GetDesignData().Burden;
                }
            }
        }

        public EVRotatedDelaunay Delaunay => _Delaunay;

        public List<T3DVector> EditVertProfile => _EditVertProfile;

        public List<T3DVector> VertProfile => _VertProfile;

        public List<BurdenValRec> VertBurdenDataArray => _VertBurdenDataArray;
        public List<BurdenValRec> EditVertBurdenArray => _EditVertBurdenArray;


		public SPProfileRecord EditVertBurdenStat => _EditVertBurdenStat;

		public SPProfileRecord VertBurdenStat => _VertBurdenStat;

		public int EditVertProfileCount => _EditVertProfile?.Count ?? 0;
		public int VertProfileCount => _VertProfile?.Count ?? 0;

		public List<BurdenExceedanceRec> BurdenExceedance => _BurdenExceedance;

		/// <summary>
		/// toString
		/// </summary>
		/// <returns></returns>
		public override string ToString()
        {
            // Gives the default type name; there is no profile-specific text.
            return base.ToString();
        }

		/// <summary>
		/// AssignData
		/// </summary>
		/// <param name="anObj"></param>
		/// <exception cref="Exception"></exception>
		public virtual void AssignData(object anObj)
        {
            SPProfile temp = anObj as SPProfile;
            if (temp == null)
            {
                // Any object that is not an SPProfile is rejected, null included.
                throw new Exception("SPProfile.AssignData anObj is not a SPProfile");
            }
            // Clearing first means a source with no triangulation leaves _Delaunay null here, not
            // the old value.
            ClearProfile(true);

            if (temp._Delaunay != null)
            {
				_Delaunay = (EVRotatedDelaunay)temp._Delaunay.Clone();
            }

            _VertBurdenDataArray = CalnozaUtils.DeepCloneList(temp._VertBurdenDataArray);
            _VertBurdenStat = (SPProfileRecord)temp._VertBurdenStat.Clone();

            _EditVertBurdenArray = CalnozaUtils.DeepCloneList(temp._EditVertBurdenArray);
            _EditVertBurdenStat = (SPProfileRecord)temp._EditVertBurdenStat.Clone();

            // Null profile lists stay null, because readers such as EditVertProfileCount and
            // CreateEditVertBurdenProfile treat null as "no profile".
            _VertProfile = temp._VertProfile == null ? null : CalnozaUtils.DeepCloneList(temp._VertProfile);
            _HorizontalProfile = temp._HorizontalProfile == null ? null : CalnozaUtils.DeepCloneList(temp._HorizontalProfile);
            _EditVertProfile = temp._EditVertProfile == null ? null : CalnozaUtils.DeepCloneList(temp._EditVertProfile);
            _DefaultBurden = temp._DefaultBurden;
            MinBurden = temp.MinBurden;
            MinDepth = temp.MinDepth;
            MinDirection = temp.MinDirection;
        }

		/// <summary>
		/// GetEditProfileBurden
		/// </summary>
		/// <param name="burdenType"></param>
		/// <returns></returns>
		public IEnumerable<T3DVector> GetEditProfileBurden(BurdenValRec.BurdenType burdenType)
        {
	        
	        if ( burdenType == BurdenValRec.BurdenType.Unspecified )
	        {
		        
		        foreach (var pt in EditVertProfile)
		        {
		            yield return pt;		            
		        }
		        yield break;
	        }
            // Direction of the hole, built from the collar, the slice direction, the angle
            // measured from PI, and the hole length. GetPointAtDist then gives points along the
            // hole at each record's Dist.
            var vec = new PolarVector(_Hole.Coords, _Hole.SliceDir, (Math.PI - _Hole.Angle) , _Hole.Length);
	        
            // get normal 
            var lenIJ = Math.Sqrt(vec.a * vec.a + vec.b * vec.b);
            // (di, dj, lenIJ) is perpendicular to the hole direction (a, b, c) and lies in the
            // vertical plane that contains it: the dot product −a²c/len − b²c/len + c·len is zero.
            // When the horizontal part is below 0.01 the hole is near vertical. The normal then
            // falls back to the horizontal slice direction (sin, cos), and its Z part lenIJ·burden
            // is almost zero.
            var di = Math.Abs(lenIJ) < .01 ? Math.Sin(_Hole.SliceDir) : -vec.a * vec.c / lenIJ;
            var dj = Math.Abs(lenIJ) < .01 ? Math.Cos(_Hole.SliceDir) : -vec.b * vec.c / lenIJ;
            
            foreach( var row in EditVertBurdenArray )
            {	
                var burden = row.GetBurden(burdenType);
                var normal = vec.GetPointAtDist(row.Dist);
                
                // The burden distance is laid off along the normal from the point on the hole at
                // that record's depth.
                yield return normal.Add(di * burden, dj * burden, lenIJ * burden);
            }
        }

		/// <summary>
		/// GetProfileBurden
		/// </summary>
		/// <param name="burdenType"></param>
		/// <returns></returns>
		public IEnumerable<T3DVector> GetProfileBurden( BurdenValRec.BurdenType burdenType)
        {
	        if ( burdenType == BurdenValRec.BurdenType.Unspecified )
	        {
		        foreach (var pt in VertProfile)
		        {
		            yield return pt;		            
		        }
		        yield break;
	        }
            var vec = new PolarVector(_Hole.Coords, _Hole.SliceDir, (Math.PI - _Hole.Angle), _Hole.Length);
	        
            // get normal 
            var lenIJ = Math.Sqrt(vec.a * vec.a + vec.b * vec.b);
            var di = Math.Abs(lenIJ) < .01 ? Math.Sin(_Hole.SliceDir) : -vec.a * vec.c / lenIJ;
            var dj = Math.Abs(lenIJ) < .01 ? Math.Cos(_Hole.SliceDir) : -vec.b * vec.c / lenIJ;
            
            foreach (var row in VertBurdenDataArray)
            {
                
                var burden = row.GetBurden(burdenType);
                var normal = vec.GetPointAtDist(row.Dist);
                
                yield return normal.Add(di * burden, dj * burden, lenIJ * burden);
            }
        }

		/// <summary>
		/// SetOwner
		/// </summary>
		/// <param name="hole"></param>
		/// <param name="clearProfiles"></param>
		public void SetOwner(SPHole hole, bool clearProfiles)
        {
            _Hole = hole;
            if (clearProfiles)
            {
                ClearProfile(true);
            }
            _DefaultBurden = _Hole.GetDesignData().Burden;
        }

		/// <summary>
		/// AddEditVertProfile
		/// </summary>
		/// <param name="col"></param>
		public void AddEditVertProfile(List<T3DVector> col)
        {
            _EditVertProfile = col;
            _Hole.Owner.IsDirty = true;
        }

		/// <summary>
		/// CalcEditVertBurdenData
		/// </summary>
		/// <param name="isBoreTrak"></param>
		public void CalcEditVertBurdenData(bool isBoreTrak)
        {
            ClearEditVertBurdenData();
            if (_EditVertProfile == null)
            {
                CreateEditVertBurdenProfile();
            }
            if (_EditVertProfile != null)
            {
	            // An exception thrown during the calculation is swallowed. The records added so
	            // far stay in the array, and the stat field already holds the fresh record created
	            // at the start of CalcProfileBurdenInfo.
	            try
	            {
		            CalcProfileBurdenInfo(_EditVertProfile, _EditVertBurdenArray, out _EditVertBurdenStat);
				}
	            catch (InvalidOperationException)
	            {
		            //no nothing
	            }
	            catch (DivideByZeroException)
                {
	                //just do nothing
                }

		        // Vertices further than twice the design burden are ignored. For example, a burden
		        // of 3 gives a search radius of 6.
		        var shortestDist = _Hole.GetDesignData().Burden * 2;
                FindShortestBurden2(shortestDist, isBoreTrak);
            }
        }

		/// <summary>
		/// CalcProfile
		/// </summary>
		/// <param name="face"></param>
		/// <returns></returns>
        public int CalcProfile(EVDelaunay face, bool isBoreTrak, bool clearEditedProfiles)
        {
            // remove the old data
            ClearProfile(clearEditedProfiles);
            // True only when a boretrak ply is being calculated and the hole actually has boretrak
            // survey data. In that case the walk follows the surveyed path in rod-length steps.
            var isBTPly = isBoreTrak && _Hole.HasBoretrakData();  // the current ply is boretrak, the copybase and we have bt data

            // The copy base is the profile that other plies clone their triangulation from. It
            // always builds its own triangulation from the face.
            var isCopyBase = (_Hole.BaseProfile == this);


            if (isCopyBase)
            {
                // this is a copybase, on changes worldCeiling to be redone for all assigned holes
                SetFaceDelaunay(face);
            }
            else if (isBTPly && _Hole?.BaseProfile?.Delaunay != null)
            {
                //this is a bt ply with bt data make copy of active ply.
                _Delaunay = (EVRotatedDelaunay)_Hole.BaseProfile.Delaunay.Clone();
            }
            else
            {
                //Normal ply or bt ply with no BT data.
                SetFaceDelaunay(face); //regen
            }

            // SetFaceDelaunay leaves this null when there is no face or no vertices were found
            // within range of the hole.
            if (_Delaunay == null)
            {
                return 0;
            }

            // now that we have the profile, change it to be on the hole plane

            //Calc row of burden points:
            //Get Local start then,
            T3DVector curPt = _Hole.GetDesignPointDownHole(0.0, false);
            // save the list as T3D vectors and then calc a list for the 2d Data
            var profilePoly = new List<T3DVector>();
            // The collar point always starts the polyline, so the returned count is at least 1
            // once a triangulation exists.
            profilePoly.Add(curPt);
            curPt = null;

            List<T3DVector> segmentResults;
            double holeDepth;

            //get length of hole
            if (isBTPly)
            {
                // Boretrak steps follow the rod length. A zero rod length falls back to 0.5 so the
                // loop below still advances.
                holeDepth = _Hole.Boretrack.RodLength;
                if (holeDepth == 0)
                {
                    holeDepth = 0.5;
                }
            }
            else
            {
                holeDepth = _Hole.GetHoleDepth(false);
            }

            double gradeDepth;
            //get length of hole
            if (isCopyBase)
            {
                // The copy base walks the full hole length; other plies walk to the depth that
                // GetHoleDepth(true) returns.
                gradeDepth = _Hole.Length;
            }
            else
            {
	            gradeDepth = _Hole.GetHoleDepth(true);
            }

            // now loop from i current to i next, this bit is the same in the burdenpts count function
            T3DVector nextPt;
            // The design walk uses 1-unit steps. For example, with gradeDepth 10.4 the loop covers
            // 0→1 up to 9→10 and stops when iNext reaches 11; the closing segment below then runs
            // 10→10.4. With gradeDepth 1 or less the loop still runs 0→1 once.
            if (!isBTPly || isCopyBase)
            {
                var holeLength = 0.0;
                nextPt = _Hole.GetDesignPointDownHole(holeLength, false);
                if (nextPt != null)
                {
                    profilePoly.Add(nextPt);
                }

                if (curPt != null)
                {
					_Delaunay.CreateProfileSegmentNew(curPt, nextPt, out segmentResults); // note profileseg actually returns p1 === curpt and p2 = nextpt ... +/- road bounds
					foreach (T3DVector seg in segmentResults)
                    {
                        profilePoly.Add(seg);
                    }
                }
                var iNext = 1.0;

                // Each segment from curPt to nextPt asks the triangulation for the profile points
                // along that stretch of hole, and they are appended in walk order.
                do
                {
                    curPt = _Hole.GetDesignPointDownHole(holeLength, false);
                    nextPt = _Hole.GetDesignPointDownHole(iNext, false);
                    if (curPt != null && nextPt != null)
                    {
						_Delaunay.CreateProfileSegmentNew(curPt, nextPt, out segmentResults); // note profileseg actually returns p1 === curpt and p2 = nextpt ... +/- road bounds
						foreach (T3DVector seg in segmentResults)
                        {
                            profilePoly.Add(seg);
                        }
                    }
                    holeLength++;
                    iNext++;
                } while (iNext < gradeDepth);

                //find the last 1 at the grade depth
                iNext = gradeDepth;
                curPt = _Hole.GetDesignPointDownHole(holeLength, false);
                nextPt = _Hole.GetDesignPointDownHole(iNext, false);
                if (curPt != null && nextPt != null)
                {
					_Delaunay.CreateProfileSegmentNew(curPt, nextPt, out segmentResults); // note profileseg actually returns p1 === curpt and p2 = nextpt ... +/- road bounds
					foreach (T3DVector seg in segmentResults)
                    {
                        profilePoly.Add(seg);
                    }
                }
            }
            else
            {
                //boretrak 
                var holeLength = 0.0;                
                nextPt = _Hole.GetDesignPointDownHole(holeLength, false);
                if (nextPt != null)
                {
                    profilePoly.Add(nextPt);
                }
                if (curPt != null)
                {
					_Delaunay.CreateProfileSegmentNew(curPt, nextPt, out segmentResults); // note profileseg actually returns p1 === curpt and p2 = nextpt ... +/- road bounds
					foreach (T3DVector seg in segmentResults)
                    {
                        profilePoly.Add(seg);
                    }
                }
                // The boretrak walk uses rod-length steps along the surveyed path (the true flag).
                // For example, with rod length 3 and gradeDepth 10 the steps are 0→3, 3→6 and 6→9,
                // and the closing segment is 9→10.
                var iNext = holeDepth;

                do
                {
                    curPt = _Hole.GetDesignPointDownHole(holeLength, true);
                    nextPt = _Hole.GetDesignPointDownHole(iNext, true);
                    if (curPt != null && nextPt != null)
                    {
						_Delaunay.CreateProfileSegmentNew(curPt, nextPt, out segmentResults); // note profileseg actually returns p1 === curpt and p2 = nextpt ... +/- road bounds
						foreach (T3DVector seg in segmentResults)
                        {
                            profilePoly.Add(seg);
                        }
                    }
                    holeLength += holeDepth;
                    iNext += holeDepth;
                } while (iNext < gradeDepth);

                iNext = gradeDepth;
                curPt = _Hole.GetDesignPointDownHole(holeLength, true);
                nextPt = _Hole.GetDesignPointDownHole(iNext, true);
                if (curPt != null && nextPt != null)
                {
					_Delaunay.CreateProfileSegmentNew(curPt, nextPt, out segmentResults); // note profileseg actually returns p1 === curpt and p2 = nextpt ... +/- road bounds
					foreach (T3DVector seg in segmentResults)
                    {
                        profilePoly.Add(seg);
                    }
                }
            }
            //if isbt, only do the bt depth, else do the original thing.
            // calc means convert the world points into something on the hole plane, that can be used to find the dia for the
            // burden points! and convert the resulting diameter into burden values 
            // note sets up vertprofile
            if (profilePoly.Count > 0)
            {
                // The profile is stored before the burden data is calculated, because
                // CalcEditVertBurdenData copies the edited profile from _VertProfile when none
                // exists.
                AddVertProfile(profilePoly);
                CalcEditVertBurdenData(isBoreTrak); // extract the burden data from the profile...
            }
            else
            {
	            if (_Delaunay.NumPoints == 0)
	            {
		            MessageBox.Show(StrResources.stProfileNoVerticesFound);
	            }
            }

            return profilePoly.Count;
        }

		/// <summary>
		/// QSValidityTest
		/// </summary>
		/// <param name="maxDist"></param>
		/// <returns></returns>
		public bool QSValidityTest(double maxDist)
        {
            if ((_VertProfile == null) || (_VertProfile.Count < 2))
            {
                return true;
            }
            for (int i = 0; i < _VertProfile.Count - 1; i++)
            {

                if( T3DVector.Distance3D(_VertProfile[i], _VertProfile[i+1]) > maxDist )
                {
                    return false;
                }
            }
            return true;
        }

		/// <summary>
		/// GetProfileBurden
		/// </summary>
		/// <param name="depth"></param>
		/// <returns></returns>
		public double GetProfileBurden(double depth)
        {
            double val;
            int iNext;
            // note depth is timesN, interpolate between the 2 nearest values

            if (depth < 0.0 || _EditVertBurdenArray.Count == 0)
            {
                return -1;
            }

            // following steps up until a depth is greater than what is required
            for (iNext = 0; iNext < _EditVertBurdenArray.Count; iNext++)
            {
                // The scan stops at the first record deeper than the request. This relies on Dist
                // being in ascending order.
                val = _EditVertBurdenArray[iNext].Dist;
                if (val > depth)
                {
                    break;
                }
            }

            // special cases
            if (iNext == 0)
            {
                // A depth above the first record clamps to the first record.
                return _EditVertBurdenArray[0].AbsVertMinDist;
            }

            if (iNext >= _EditVertBurdenArray.Count)
            {
                // A depth at or beyond the last record clamps to the last record.
                return _EditVertBurdenArray[_EditVertBurdenArray.Count - 1].AbsVertMinDist;
            }

            // standard interpolation
            var diff = _EditVertBurdenArray[iNext].Dist - _EditVertBurdenArray[iNext - 1].Dist;
            if (diff == 0)
            {
                // When two records share a Dist, a divisor of 1 keeps the formula finite.
                diff = 1; // bid to avoid a div by 0 below
            }
            var interpolate = (depth - _EditVertBurdenArray[iNext - 1].Dist) / diff;
            return _EditVertBurdenArray[iNext].AbsVertMinDist * interpolate +
                   _EditVertBurdenArray[iNext - 1].AbsVertMinDist * (1 - interpolate);
        }

		/// <summary>
		/// GetBurdenAtDepth
		/// </summary>
		/// <param name="depth"></param>
		/// <returns></returns>
		public double GetBurdenAtDepth(double depth)
        {
            if (_EditVertBurdenArray.Count == 0)
            {
                return 0.0;
            }
            int i = 0;
            double v;
            do
            {
                v = _EditVertBurdenArray[i].Dist;
                i++;
            } while (v <= depth && i < _EditVertBurdenArray.Count);

            if (i < _EditVertBurdenArray.Count)
            {
                return _EditVertBurdenArray[i].Burden;
            }
            else
            {
                return EditVertBurdenArray[i - 1].Burden;
            }
        }

		/// <summary>
		/// Used by View Profile Function
		/// </summary>
		/// <param name="atype"></param>
		/// <param name="series"></param>
		public void GetProfileGraphData(int atype, List<XYPoint> series)
        {
            series.Clear();

            List<BurdenValRec> array;
            
            if (_EditVertBurdenArray.Count > 0)
            {
                array = _EditVertBurdenArray;
            }
            else
            {
                array = VertBurdenDataArray;
            }

            if (array.Count == 0)
            {
                return;
            }
            switch (atype)
            {
                case 0:
                    foreach (var row in array)
                    {
                        // Only positive values are plotted, so the -999 off-surface markers and
                        // zero values are left out.
                        if (row.Burden > 0.0)
                        {
                            var p = new XYPoint(row.Dist, row.Burden);
                            series.Add(p);
                        }
                    }
                    break;
                case 1:
                    foreach (var row in array)
                    {
                        if (row.VertMinDist > 0.0)
                        {
                            var p = new XYPoint(row.Dist, row.VertMinDist);
                            series.Add(p);
                        }
                    }
                    break;
                case 2:
                    foreach (var row in array)
                    {
                        if (row.AbsVertMinDist > 0.0)
                        {
                            var p = new XYPoint(row.Dist, row.AbsVertMinDist);
                            series.Add(p);
                        }
                    }
                    break;
            }
        }

		/// <param name="series"></param>
		public void GetProfileBurdenData(List<BurdenPoint> series)
        {
            List<BurdenValRec> array;

            series.Clear();
            if (_EditVertBurdenArray.Count > 0)
            {
                array = _EditVertBurdenArray;
            }
            else
            {
                array = VertBurdenDataArray;
            }
            if (array.Count == 0)
            {
                return;
            }
            foreach (var row in array)
            {
                var p = new BurdenPoint(row.Dist, row.Burden, row.AbsVertMinDist, row.VertMinDist);
                series.Add(p);
            }
        }

		// Private methods

		/// <summary>
		/// AddVertProfile
		/// </summary>
		/// <param name="col"></param>
		private void AddVertProfile(List<T3DVector> col)
        {
            _VertProfile = col;
        }

		/// <summary>
		/// CalcProfileBurdenInfo_SegmentCalc
		/// </summary>
		/// <param name="P1"></param>
		/// <param name="P2"></param>
		/// <param name="offset"></param>
		/// <param name="depthCount"></param>
		/// <param name="burden"></param>
		private void CalcProfileBurdenInfo_SegmentCalc(T3DVector P1, T3DVector P2, double offset, double depthCount, out double burden)
        {
            double m;
            double ayVal;
            double azVal;

            if (P1.Y - P2.Y == 0) // horizontal line
            {
                burden = (P1.Z + P2.Z) * 0.5; // use average
                return;
            }

            m = (P1.Z - P2.Z) / (P1.Y - P2.Y);
            ayVal = P1.Z - m * P1.Y;
            azVal = m * depthCount + ayVal;
            burden = azVal - offset;
        }

		/// <summary>
		/// CalcProfileBurdenInfo_SetProfileMin
		/// </summary>
		/// <param name="profilePoly"></param>
		/// <param name="burdPts"></param>
		private void CalcProfileBurdenInfo_SetProfileMin(List<T3DVector> profilePoly, BurdenValRec burdPts, T3DVector aPt)
        {
            var val = Double.MaxValue;
            foreach (var horzPt in profilePoly)
            {
                val = Math.Min(val, T3DVector.Distance3D(aPt, horzPt));
            }
            if (val < Double.MaxValue)
            {
                burdPts.VertMinDist = val;
            }
            else
            {
                burdPts.VertMinDist = 9999;
            }
        }

		/// <summary>
		/// Transforms worldpoints to the hole coordinate system
		/// </summary>
		/// <param name="hole"></param>
		/// <returns></returns>
		private T3DTransform GetLocationTransformer(SPHole hole)
        {
            T3DTransform retVal = new T3DTransform();
            retVal.Translate( -hole.Coords.X, -hole.Coords.Y, -hole.Coords.Z);
            retVal.RotateAboutZ( hole.SliceDir );
            retVal.RotateAboutX( -hole.Angle );
            retVal.ReadyToUse();

            return retVal;
        }

		/// <summary>
		/// CalcProfileBurdenInfo
		/// </summary>
		/// <param name="profilePoly"></param>
		/// <param name="burdPtsArray"></param>
		/// <param name="statRecord"></param>
		private void CalcProfileBurdenInfo(List<T3DVector> profilePoly, List<BurdenValRec> burdPtsArray, out SPProfileRecord statRecord)
        {
            double depthCount;

            int borDataCount;

            double sumArea = 0.0;
            double areaCount = 0.0;
            double sumBurden = 0.0;

            // create the record object to return...
            statRecord = new SPProfileRecord();

            if (_Hole == null)
            {
                return;
            }

            // Hole points are taken along the deviated path only when this is the hole's
            // DevProfile.
            bool isDevHole = _Hole.DevProfile == this;

            //Calc row of burden points:

            depthCount = 0.0;
            sumArea = 0.0;

            // The profile ends at the grade point when there is one, otherwise at the full hole
            // length. Burden statistics only count depths between the stemming depth and this end.
            var profileEnd = _Hole.GradePt != null ? T3DVector.Distance3D(_Hole.Coords, _Hole.GradePt) : _Hole.Length;
            var profileStart = _Hole.StemmingDepth();
            double stepDownHole = ((_Hole.Owner as SPBlast).UserSettings).StepDownHole;
            if (stepDownHole == 0.0f)
            {
                stepDownHole = 0.5; //just incase!
            }

            // Two records are added beyond the rounded step count, so sampling runs a little past
            // the profile end. For example, end 10 with step 0.5 gives 22 records at Dist 0.5 to
            // 11.0.
            borDataCount = System.Convert.ToInt32(profileEnd / stepDownHole) + 2;

            if (borDataCount == 0)
            {
                return;
            }

            for (int i = 0; i < borDataCount; i++)
            {
                burdPtsArray.Add(new BurdenValRec());
            }

            // create list of vertical profile in terms of hole dimensions to accelerate the calcs
            var holeTransform = GetLocationTransformer(_Hole);


            //Origonal profile poly is in the world, transform it to be relative to the hole.
            var profilePolyLocal = profilePoly.Select(x => holeTransform.Transform(x)).ToList();


            double lastBurden = 0.0;
            for (int i = 0; i < borDataCount; i++)
            {
                if (i > 0)
                {
                    lastBurden = burdPtsArray[i - 1].Burden;
                }
                // Records start one step below the collar and not at zero, because depthCount is
                // incremented before it is stored.
                depthCount += stepDownHole;
                burdPtsArray[i].Dist = depthCount;
                burdPtsArray[i].AbsVertMinDist = 9999;

                //get the current point on the plan of the hole(0,y,z)
                //BUT this is relative to the World coords, not hole ...
                var currentHolePoint = holeTransform.Transform(_Hole.GetDesignPointDownHole(burdPtsArray[i].Dist, isDevHole));

                var found = false;
                T3DVector startPoint = null, endPoint = null;
                var j = 0;
                //find any 2 points that the hole line to the grade point intersects with
                //in the profile generated from the delunary triangulation and road boundaries
                double ftemp = 0;
                if (profilePolyLocal.Count > 1)
                {
                    // Looks for the first profile segment whose Z range contains the hole point's
                    // Z. ftemp is the fraction along that segment, and the segment counts only
                    // when ftemp is between 0 and 1. A flat segment matches only when its Z equals
                    // the hole point's Z exactly.
                    do
                    {
                        //handle cases of -ive y, +ive y etc. for correct pt extrapolation
                        startPoint = profilePolyLocal[j];
                        endPoint = profilePolyLocal[j + 1];

                        if ((endPoint.Z - startPoint.Z) != 0)
                        {
                             ftemp = (startPoint.Z - currentHolePoint.Z) / (startPoint.Z - endPoint.Z);
                            found = ftemp >= 0 && ftemp <= 1;
                        }
                        else
                        {
                            found = endPoint.Z == currentHolePoint.Z;
                        }

                        j++;
                    } while (!found && j != (profilePolyLocal.Count - 1));
                }
                if (found)
                {
                    //hole burden is the Y vector! find it as offset from the hole line in local coords system
                    burdPtsArray[i].Burden = startPoint.Y + ftemp * (endPoint.Y - startPoint.Y) - currentHolePoint.Y;

                    if (depthCount >= profileStart && depthCount <= profileEnd)
                    {
                        // Area is added as a trapezoid only when this burden and the previous one
                        // are both positive. For example, burdens 3 and 4 with step 0.5 add
                        // 0.5·7·0.5 = 1.75.
                        if (burdPtsArray[i].Burden > 0 && lastBurden > 0)
                        {
                            sumArea += 0.5 * (burdPtsArray[i].Burden + lastBurden) * stepDownHole;
                            areaCount++;
                        }
                    }

                    lastBurden = burdPtsArray[i].Burden;
                    //calc min dist from hole line to perimeter
                    CalcProfileBurdenInfo_SetProfileMin(profilePolyLocal, burdPtsArray[i], currentHolePoint);
                }
                else
                {
                    //Point not found, it's off the surface, 
                    burdPtsArray[i].Burden = -999;
                    // -999 marks a depth whose level the profile never reaches. The statistics and
                    // the chart code skip these records.
                    burdPtsArray[i].VertMinDist = -999;
                    burdPtsArray[i].AbsVertMinDist = -999;
                }
            }

			// Starts at 999 and 0, so a range with no valid burden keeps these values and depth
			// fields that were never set.
			statRecord.MinPBurden = 999;
            statRecord.MaxPBurden = 0;

            // burdpts go for the length of the hole, always.
            for( int i = 0; i < borDataCount; i++ )
            {
	            if( ( burdPtsArray[i].Dist >= profileStart ) && ( burdPtsArray[i].Dist <= profileEnd ) )
	            {					
					if ((burdPtsArray[i].Burden < statRecord.MinPBurden) && (burdPtsArray[i].Burden != -999))
					{
						statRecord.MinPBurden = burdPtsArray[i].Burden;
						statRecord.MinPBDepth = burdPtsArray[i].Dist;
					}
					if (burdPtsArray[i].Burden > statRecord.MaxPBurden)
					{
						statRecord.MaxPBurden = burdPtsArray[i].Burden;
						statRecord.MaxPBDepth = burdPtsArray[i].Dist;
					}
					if (i != 0)
					{
						// Sums the change in burden from the previous record at each depth in
						// range. The total is the net change used for the angle correction.
						sumBurden += burdPtsArray[i].Burden - burdPtsArray[i - 1].Burden;
					}
				}
            }
            if (borDataCount > 1)
            {
                if (areaCount != 0)
                {
                    // Average burden is area divided by the length that was covered. One trapezoid
                    // with area 1.75 over step 0.5 gives 3.5.
                    statRecord.AvgBurden = sumArea / (areaCount * stepDownHole);
                }
                statRecord.Area = sumArea;
            }
            else
            {
                // With a single record there is no area to measure. The row burden is used when
                // available, otherwise the cached default.
                if ((_Hole.Row != null) && (_Hole.Row is SPRow))
                {
                    statRecord.AvgBurden = (_Hole.Row as SPRow).Burden;
                }
                else
                {
                    statRecord.AvgBurden = _DefaultBurden;
                }
                statRecord.Area = Math.Abs(profileEnd - profileStart)*statRecord.AvgBurden;
            }


            if ( profileEnd - _Hole.StemmingDepth() != 0.0)
            {
                // Gives in degrees the tilt that the net burden change makes over the charged
                // length. For example, a change of 2 over 10 gives atan(0.2) ≈ 11.3°.
                statRecord.AngleCorr =
                    Math.Atan(sumBurden / ( profileEnd - _Hole.StemmingDepth())) * 180 / Math.PI;
            }
            else
            {
                statRecord.AngleCorr = 0.0;
            }
        }

		/// <summary>
		/// FindShortestBurden2
		/// </summary>
		/// <param name="search"></param>
		/// <param name="isBoreTrak"></param>
		private void FindShortestBurden2(double search, bool isBoreTrak)
        {
            double isDistance;

            // With no triangulation, no vertices or a zero-length hole, the records keep their
            // existing AbsVertMinDist and the exceedance list keeps its contents.
            if ((_Delaunay == null) || (_Delaunay.NumPoints == 0) || (_Hole.Length == 0))
            {
                return;
            }
            _BurdenExceedance.Clear();
            for (int i = 0; i < _EditVertBurdenArray.Count; i++)
            {
                // 9999 means "nothing within range". Records with no hit keep this value.
                _EditVertBurdenArray[i].AbsVertMinDist = 9999;
            }
            for (int i = 0; i < _EditVertBurdenArray.Count; i++)
            {
                var curPt = _Hole.GetDesignPointDownHole(_EditVertBurdenArray[i].Dist, isBoreTrak);
                var minDistance = 9999.0;
                var minPointVal = new T3DVector();
                
                // Outside the triangulation no vertex is searched. minDistance stays 9999, so the
                // record is added only if search is at least 9999, with the collar as its point.
                if (_Delaunay.PointWithinValid(curPt))
                {
                    // Checks every vertex in turn, so the cost grows with vertex count times
                    // record count.
                    for (int j = 0; j < _Delaunay.NumPoints; j++)
                    {
                        var nextPt = _Delaunay.GetWorldPoint(j);

                        isDistance = T3DVector.Distance3D(curPt, nextPt);

                        if (isDistance < minDistance && isDistance < search)
                        {
                            minDistance = isDistance;
                            minPointVal.AssignData(nextPt);
                        }
                    }
                }
                else
                {
                    minPointVal.AssignData(_Hole.Coords);
                }
                if (minDistance <= search)
                {
                    _EditVertBurdenArray[i].AbsVertMinDist = minDistance;
                    var aRec = new BurdenExceedanceRec();
                    aRec.Depth = _EditVertBurdenArray[i].Dist;
                    aRec.Burden = minDistance;
                    aRec.BurdenPoint = minPointVal;
                    _BurdenExceedance.Add(aRec);
                }
            }
            // Sorted with BurdenExceedanceRec's own comparison before the neighbour pass below,
            // which only compares adjacent entries.
            _BurdenExceedance.Sort();
            int k = 0;

            // remove any that are too close to each other 1 m = 20
            while (k < (_BurdenExceedance.Count - 1))
            {
                // When the next entry's point Z is less than the current Z plus 0.2, one of the
                // two is removed. The one with the smaller burden is kept; on a tie the later
                // entry survives. k advances only when nothing was removed, so a kept entry is
                // checked again against its new neighbour.
                if (_BurdenExceedance[k + 1].BurdenPoint.Z < (_BurdenExceedance[k].BurdenPoint.Z + 0.2))
                {
                    if (_BurdenExceedance[k].Burden < _BurdenExceedance[k + 1].Burden)
                    {
                        _BurdenExceedance.RemoveAt(k + 1);
                    }
                    else
                    {
                        _BurdenExceedance.RemoveAt(k);
                    }
                }
                else
                {
                    k++;
                }
            }
        }

		// Public methods

		/// <summary>
		/// ClearDelaunay
		/// </summary>
		public void ClearDelaunay()
        {
            _Delaunay = null;
        }

		/// <summary>
		/// ClearProfile
		/// </summary>
		/// <param name="clearEditedProfiles"></param>
		public void ClearProfile(bool clearEditedProfiles)
        {
            _Delaunay = null;
            _VertProfile = null;
            _HorizontalProfile = null;
            if (clearEditedProfiles)
            {
                _EditVertProfile = null;
            }
            _VertBurdenDataArray.Clear();
            if (clearEditedProfiles)
            {
                _EditVertBurdenArray.Clear();
            }
        }

		/// <summary>
		/// ClearEditVertBurdenData
		/// </summary>
		public void ClearEditVertBurdenData()
        {
            _EditVertBurdenArray.Clear();
        }

		/// <summary>
		/// CreateEditVertBurdenProfile
		/// </summary>
		public void CreateEditVertBurdenProfile()
        {
            ClearEditVertBurdenData();
            _EditVertProfile = null;
            if (_VertProfile == null)
            {
                return;
            }
            _EditVertProfile = CalnozaUtils.DeepCloneList(_VertProfile);
        }

		/// <summary>
		/// UpdateProfiles
		/// </summary>
		/// <param name="isBoreTrak"></param>
		private void UpdateProfiles(bool isBoreTrak)
        {
            CalcEditVertBurdenData(isBoreTrak);
        }

		/// <summary>
		/// SetMaxMinValues
		/// </summary>
		/// <param name="maxBurden"></param>
		/// <param name="maxBurdenDepth"></param>
		/// <param name="minBurden"></param>
		/// <param name="minBurdenDepth"></param>
		public void SetMaxMinValues(out double maxBurden, out double maxBurdenDepth, out double minBurden, out double minBurdenDepth,
            double stemVal, double gradeVal)
        {
            minBurden = 0.0;
            maxBurden = 0.0;
            minBurdenDepth = 0.0;
            maxBurdenDepth = 0.0;
            if (stemVal > gradeVal)
            {
                return;
            }
            if (_EditVertBurdenArray == null)
            {
                if (_VertBurdenDataArray != null)
                {
                    GetMaxMinValues(this._VertBurdenDataArray, out minBurden, out minBurdenDepth, out maxBurden, out maxBurdenDepth,
                        stemVal, gradeVal);
                }
            }
            else
            {
                GetMaxMinValues(this._EditVertBurdenArray, out minBurden, out minBurdenDepth, out maxBurden, out maxBurdenDepth,
                    stemVal, gradeVal);
            }
        }

		/// <summary>
		/// GetMaxMinValues
		/// </summary>
		/// <param name="array"></param>
		/// <param name="minBurden"></param>
		/// <param name="minBurdenDepth"></param>
		/// <param name="maxBurden"></param>
		/// <param name="maxBurdenDepth"></param>
		private void GetMaxMinValues(List<BurdenValRec> array, out double minBurden, out double minBurdenDepth, out double maxBurden, out double maxBurdenDepth,
            double stemVal, double gradeVal)
        {
            minBurden = 0.0;
            maxBurden = 0.0;
            minBurdenDepth = 0.0;
            maxBurdenDepth = 0.0;
            // Reads the blast settings through the owner, so an owner that is not an SPBlast fails
            // here.
            double stepD = ((this._Hole.Owner) as SPBlast).UserSettings.StepDownHole;

            // only calculate between stem and tip distances
            double current = 0;
            minBurden = System.Double.MaxValue;
            maxBurden = System.Double.MinValue;
            for (int i = 0; i < array.Count; i++)
            {
                current = current + stepD;
                if ((current >= stemVal) && (current <= gradeVal))
                {
                    if (array[i].Burden > maxBurden)
                    {
                        maxBurden = array[i].Burden;
                        maxBurdenDepth = current;
                    }
                    if ((array[i].Burden < minBurden) && (array[i].Burden != -999))
                    {
                        minBurden = array[i].Burden;
                        minBurdenDepth = current;
                    }
                }

            }

            if (minBurden == System.Double.MaxValue)
            {
                minBurden = 0.0;
            }
            if (maxBurden == System.Double.MinValue)
            {
                maxBurden = 0.0;
            }
        }

		/// <summary>
		/// SetFaceDelaunay
		/// </summary>
		/// <param name="aface"></param>
		private void SetFaceDelaunay(EVDelaunay aface)
        {
            List<DistanceLineToVertexResultVal> distanceResults;

            if (aface == null)
            {
                ClearProfile(true);
                return;
            }

			// ProfileSearch comes from the hole's blast, then from the current context blast, and
			// finally from the built-in default.
			var userSettings = (_Hole.Owner as SPBlast)?.UserSettings;

			if (null == userSettings)
			{
				userSettings = (BlastContext.Context as SPBlast)?.UserSettings;

			}

			var cutOff = (userSettings != null) ? userSettings.ProfileSearch : SPUserSettings.DEF_ProfileSearch;

			// Search radius along the collar–toe line. For example, design burden 4 and
			// ProfileSearch 3 give 12.
			var totalBurden = _Hole.GetDesignData().Burden * cutOff;

			aface.DistanceFromLineToVertex(totalBurden, _Hole.Coords, _Hole.ToePt, out distanceResults);
			if (distanceResults == null)
            {
                ClearProfile(true);
                return;
            }

            // now convert the world face results into hole results...

            //origonal code converts worldpt face results, into a hole profile, based on 2 profiles 90deg apart.
            var holeProfileTransform = GetLocationTransformer(_Hole); //Standard Hole Transtormer
            var pointsOfInterest = new List<T3DVector>();

            for (int i = 0; i < distanceResults.Count; i++)
            {
                var worldPt = aface.GetWorldPoint(distanceResults[i].VertexIndex);

                var transformedPt = holeProfileTransform.Transform(worldPt);

                
                // Only vertices with local Y ≥ 0 are kept, meaning those on the burden side of the
                // hole plane. The world positions are stored, not the transformed ones.
                if (transformedPt.Y >= 0)
                {
                    //X+ Y+ quadrant only
                    pointsOfInterest.Add(worldPt);
                }

            }

            // The triangulation is centred on the middle of the collar–toe line. Its orientation
            // comes from one vector tilted from horizontal by the hole angle and one at the hole
            // angle, both in the slice direction.
            var midPoint = T3DVector.FindIntermediate(_Hole.Coords, _Hole.ToePt, 0.5);
            var worldFaceDelaunayOrgin = new PolarVector(_Hole.SliceDir, EVDelStruct.VECHORIZ - _Hole.Angle , 1);
	        worldFaceDelaunayOrgin.StartPt.AssignData(midPoint);

            var worldFaceDelaunayX = new PolarVector(_Hole.SliceDir, _Hole.Angle, 1.0);
            

            var profileDelaunay = new EVRotatedDelaunay(pointsOfInterest, midPoint, worldFaceDelaunayOrgin.EndPoint(), worldFaceDelaunayX, false);

            _Delaunay = profileDelaunay;
        }

		#region IXmlSerializable Members

		/// <summary>
		/// No schema is supplied; reading and writing are done by hand in ReadXml and WriteXml.
		/// </summary>
		public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Restores only the edited vertical profile. The reader must be an XmlExtendedReader.
        /// Everything else is rebuilt through CalcProfile.
        /// </summary>
        public void ReadXml(System.Xml.XmlReader reader)
        {
            var r = reader as XmlExtendedReader;

            _EditVertProfile = new List<T3DVector>();
            r.ReadList("EditVertProfile", _EditVertProfile);
            // An empty list is read back as null, which matches WriteXml writing an empty list for
            // a null profile.
            if (_EditVertProfile.Count == 0)
            {
                _EditVertProfile = null;
            }
        }

        /// <summary>
        /// Writes the edited profile as an empty list when it is null, so the element is always
        /// present. The writer must be an XmlExtendedWriter.
        /// </summary>
        public void WriteXml(System.Xml.XmlWriter writer)
        {
            var w = writer as XmlExtendedWriter;
            if (_EditVertProfile == null)
            {
                w.WriteList("EditVertProfile", new List<T3DVector>());
            }
            else
            {
                w.WriteList("EditVertProfile", _EditVertProfile);
            }
        }

		#endregion

		#region ICloneable implementation

		/// <summary>
		/// The copy is made through AssignData, so it has no owning hole and an empty exceedance
		/// list.
		/// </summary>
		public object Clone() 
		{
			var p = new SPProfile();
			p.AssignData(this);
			return p;
		}

		#endregion
    }
}

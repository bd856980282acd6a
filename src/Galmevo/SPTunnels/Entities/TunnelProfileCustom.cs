using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.Drawing;

using Galmevo.EVLibrary;
using Calnoza.Utils.IO;
using QuateLio;
using Galmevo.SPTunnels.Classes;
using Galmevo.SPTunnels.ViewObjects;
using Galmevo.SPTunnels.Properties;
using SPTunnels.Classes;

namespace Galmevo.SPTunnels.Entities
{
    ///<summary>
    ///An extension of TunnelProfileUser that allows a customised section
    ///to be created and used for loading. This is based on the idea of loading from
    ///a CAD file, but can be used for anything really.
    ///Currently has just been released aimed at the area between brow holes and the mat.
    ///</summary>
    [XSerializable]
    public class TunnelProfileCustom : TunnelProfileObject, IXmlSerializable
    {
        /// <summary>
        /// Index into _Points of the left floor point, or -1 when no floor markers are set.
        /// </summary>
        private int _FloorStart = -1;
        private int _FloorEnd = -1;

        /// <summary>
        /// Custom profiles report the stored floor indices directly, so callers see -1 when no
        /// markers are set.
        /// </summary>
        public override int StartPoint => _FloorStart;

        public override int EndPoint => _FloorEnd;

        /// <summary>
        /// Null rather than a point when unset; an index outside _Points would throw here.
        /// </summary>
        public override T3DVector LeftMarker => _FloorStart == -1 ? null : _Points[_FloorStart];

        public override T3DVector RightMarker => _FloorEnd == -1 ? null : _Points[_FloorEnd];

        ///<summary>
        ///Constructor, creates default starting profile.
        ///</summary>
        public TunnelProfileCustom()
        {
            _ProfileType = ProfileTypeEnum.Custom;
            InternalCreate();
        }

        /// <summary>
        /// Only empties the outline; the points come later from CreateProfileFromPolyObject or from
        /// base.ReadXml.
        /// </summary>
        public override void InternalCreate()
        {
            _ProfileType = ProfileTypeEnum.Custom;
            _Points.Clear();
        }

        protected override string ProfileOwnerTitle()
        {
            return strResources.stCustomProfile;
        }

        protected override Image GetThumbnail()
        {
            return Resources.No_image;
        }

        public override IViewObject GetViewObject(IDataView viewer)
        {
            if (viewer is EVOpenGLControl)
            {
                return new CustomProfileViewObj(this, viewer);
            }
            return null;
        }

        #region - IXmlSerializable implementation -------------------------
        /// <summary>
        /// The floor indices must be read before EnsureProfileLegitimate, which reorders _Points
        /// and then finds the marker points again by reference.
        /// </summary>
        public override void ReadXml(XmlReader reader)
        {
            base.ReadXml(reader);
            XmlExtendedReader extReader = reader as XmlExtendedReader;
            // The current values act as the defaults, so a file without these keys keeps -1.
            _FloorStart = extReader.ReadInt("FloorStart", _FloorStart);
            _FloorEnd = extReader.ReadInt("FloorEnd", _FloorEnd);
            _OwnerID = extReader.ReadGuid("OwnerID");
            _ProfileType = (ProfileTypeEnum)extReader.ReadEnum("ProfileType", typeof(ProfileTypeEnum));
            // A file that stores None as the profile type still loads as a custom profile.
            if (_ProfileType == ProfileTypeEnum.None)
            {
                _ProfileType = ProfileTypeEnum.Custom;
            }

            EnsureProfileLegitimate();
        }
        #endregion

        #region - XmlSerializable implementation ---------------------------
        public override void WriteXml(XmlWriter writer)
        {
            base.WriteXml(writer);
            XmlExtendedWriter extWriter = writer as XmlExtendedWriter;
            extWriter.WriteValue("FloorStart", _FloorStart);
            extWriter.WriteValue("FloorEnd", _FloorEnd);
            extWriter.WriteValue("OwnerID", _OwnerID);
            extWriter.WriteValue("ProfileType", _ProfileType);
        }
        #endregion

        public override object Clone()
        {
            TunnelProfileCustom result = new TunnelProfileCustom();
            result.AssignData(this, UndoManager.AssignDataType.Clone);
            return result;
        }

        /// <summary>
        /// The base copies the shared data; only the two floor indices are copied here, and they
        /// must point into the outline the base copied.
        /// </summary>
        public override void AssignData(object anObj, UndoManager.AssignDataType assignType)
        {
            if (!(anObj is TunnelProfileCustom))
            {
                throw new ArgumentException("Attempted AssignData from non TunnelProfileCustom object");
            }
            base.AssignData(anObj, assignType);
            var obj = anObj as TunnelProfileCustom;

            _FloorStart = obj._FloorStart;
            _FloorEnd = obj._FloorEnd;
        }

        /// <summary>
        /// No range check is made; the indices must be valid for _Points or the markers will throw
        /// on access.
        /// </summary>
        public void SetMarkers(int floorStart, int floorEnd)
        {
            _FloorStart = floorStart;
            _FloorEnd = floorEnd;
        }

        /// <summary>
        /// The marker points are captured before the list is reordered, so their new indices can be
        /// found afterwards by reference with IndexOf.
        /// </summary>
        private void EnsureProfileLegitimate()
        {
            T3DVector fs = _FloorStart == -1 ? null : _Points[_FloorStart];
            T3DVector fe = _FloorEnd == -1 ? null : _Points[_FloorEnd];

            //Ensure profile is listed in CCW, if not, reverse it
            if (EVGeometricAlgor.Get2DArea(_Points) > 0)
            {
                // A positive signed area is taken here as clockwise order; reversing makes the
                // outline counter-clockwise.
                _Points.Reverse();
            }

            //Put start point at CL
            for (int i = 1; i <= _FloorStart; i++)
            {
                // Rotates the list left once per step, so after _FloorStart steps the old index
                // _FloorStart sits at index 0. This uses the index from before any reversal.
                _Points.Add(_Points[0]);
                _Points.RemoveAt(0);
            }

            if (fs != null)
            {
                // Finds the same object again; the match is by reference unless T3DVector
                // overrides Equals.
                _FloorStart = _Points.IndexOf(fs);
            }

            else
            {
                _FloorStart = -1;
            }

            if (fe != null)
            {
                _FloorEnd = _Points.IndexOf(fe);
            }
            else
            {
                _FloorEnd = -1;
            }
        }

        //Create a custom profile from the stored Poly2DObject in CAD files
		public void CreateProfileFromPolyObject(SPTCustomProfileObject aPoly)
		{
			// Points are copied, so later changes here do not alter the CAD object.
			_Points.Clear();

			foreach (T3DVector pt in aPoly.CoordsList)
			{
				_Points.Add(new T3DVector(pt));
			}
			
			// Any negative index counts as unset; an index of Count or more throws.
			T3DVector fs = aPoly.StartPoint <= -1 ? null : _Points[aPoly.StartPoint];
			T3DVector fe = aPoly.EndPoint <= -1 ? null : _Points[aPoly.EndPoint];

			//Ensure profile is listed in CCW, if not, reverse it
			if (EVGeometricAlgor.Get2DArea(_Points) > 0)
			{
				_Points.Reverse();
			}

			//Put start point at CL
			for (int i = 1; i <= aPoly.StartPoint; i++)
			{
				_Points.Add(_Points[0]);
				_Points.RemoveAt(0);
			}

			if (fs != null)
			{
				_FloorStart = _Points.IndexOf(fs);
			}

			else
			{
				_FloorStart = -1;
			}

			if (fe != null)
			{
				_FloorEnd = _Points.IndexOf(fe);
			}
			else
			{
				_FloorEnd = -1;
			}
		}

		/// <summary>
		/// Works on the inner contour between the two floor markers, so both markers must be set;
		/// with -1 the _Points[...] lookups below throw.
		/// </summary>
		public override void GetPerimeterHoles(double DesiredSpacing, double OffsetFromSides, double OffsetFromFloor,
                double StopHeight, double LookOutAngle, double LookUpAngle, bool StopAt, double offsetAngle,
                List<PolarVector> aCol, out double AchievedSpacing)
        {
            AchievedSpacing = DesiredSpacing;

            //Ensure we have a reasonable value for stop height
            double profMaxHeight = ProfileMaxHeight();

            // Clamps the stop height to 1 cm below the crown so the climb ends before the top. For
            // example, a 6.0 crown gives at most 5.99.
            if (StopAt && StopHeight > profMaxHeight - 0.01)
            {
                StopHeight = profMaxHeight - 0.01;
            }

            //Calculate inner contour at offset from profile
            List<T3DVector> innerContCoords = new List<T3DVector>();
            // GetInnerContour returns nothing if the offset leaves no usable contour; then no
            // holes are added.
            GeometricCalculations.GetInnerContour(_Points, innerContCoords, OffsetFromSides, _FloorStart, _FloorEnd);

            if (innerContCoords.Count == 0)
            {
                return;
            }

            double innerPerimLength = GeometricCalculations.GetIncompletePerimeterLength(innerContCoords);

            //Find left and right start heights at floor - offset from floor
            double heightLeft = GeometricCalculations.GetHeightPointOnPerimeter(_Points[_FloorStart].Y + OffsetFromFloor, true, innerContCoords);
            double heightRight = GeometricCalculations.GetHeightPointOnPerimeter(_Points[_FloorEnd].Y + OffsetFromFloor, false, innerContCoords);

            // Combines the lookup and lookout tilts into one angle that caps how far a hole may
            // lean out sideways.
            double intersectAngle = Math.Atan2(Math.Sin(LookUpAngle), Math.Sin(LookOutAngle));

            // Iteration cap of twice the contour length over spacing. For example, a 20 m contour
            // at 0.5 m spacing gives 80, so a contour walk that never reaches StopHeight still
            // ends.
            int iMaxIter = Convert.ToInt32(GeometricCalculations.GetIncompletePerimeterLength(innerContCoords) * 2 / DesiredSpacing);
            
            
            // In StopAt mode each side climbs from the floor toward StopHeight on its own, and the
            // desired spacing is kept as it is.
            if (StopAt)
            {
                AchievedSpacing = DesiredSpacing;

                int iIter;
                double lookout;
                PolarVector p;

                //LHS
                double currIterDistance = 0.0;
                iIter = 0;
                
				do
                {
                    p = new PolarVector();

                    //Get point along perimeter using current position
                    if (!GeometricCalculations.GetPointAlongIncompletePerimeter(heightLeft + currIterDistance, innerContCoords, p.StartPt, 0.0, out lookout)
                        || (StopAt && p.StartPt.Y - _Points[_FloorStart].Y > StopHeight + 0.05))
                    {
                        break;
                    }

                    // Limits the left side's outward lean to the intersect angle.
                    if (lookout < -Math.PI / 2 + intersectAngle)
                    {
                        lookout = -Math.PI / 2 + intersectAngle;
                    }

                    //Assign polar vector from angles
                    p.AssignFromAngles(lookout, LookOutAngle, 1);

                    aCol.Add(p);

                    //Avoid infinite loop if total of inner contour is less than twice the spacing
                    //increment current distance by spacing to move onto next point
                    currIterDistance += AchievedSpacing;

                    //Avoid infinite loop due to error in algorithm which prevent looping to the right
                    //height
                    iIter++;
                  
                } while (p.StartPt.Y - _Points[_FloorStart].Y <= StopHeight + 0.01 && iIter <= iMaxIter);

                //RHS
                currIterDistance = 0;
                iIter = 0;
                do
                {
                    p = new PolarVector();

                    //Get point along perimeter using current position
                    if (!GeometricCalculations.GetPointAlongIncompletePerimeter(innerPerimLength - heightRight - currIterDistance, innerContCoords, p.StartPt, 0.0, out lookout)
                        || (StopAt && p.StartPt.Y - _Points[_FloorEnd].Y > StopHeight + 0.05))
                    {
                        break;
                    }

                    // Mirrors the left-side limit with the opposite sign.
                    if (lookout > Math.PI / 2 - intersectAngle)
                    {
                        lookout = Math.PI / 2 - intersectAngle;
                    }

                    //Assign polar vector from angles
                    p.AssignFromAngles(lookout, LookOutAngle, 1);

                    aCol.Add(p);

                    //Avoid infinite loop if total of inner contour is less than twice the spacing
                    //increment current distance by spacing to move onto next point
                    currIterDistance += AchievedSpacing;

                    //Avoid infinite loop due to error in algorithm which prevent looping to the right
                    //height
                    iIter++;
                }
                while (p.StartPt.Y - _Points[_FloorEnd].Y < StopHeight + 0.01 && iIter <= iMaxIter);
            }
            else
            {
                //Calculate the actual spacing of holes required to obtain this desired spacing
                //taking into account floor offsets
                double achievableRimLength = innerPerimLength - heightLeft - heightRight;

                // An exact zero would give zero holes and a division by zero below. A negative
                // length is not caught here.
                if (achievableRimLength == 0)
                {
                    return;
                }

                // Rounds to the nearest count, then keeps one more if that lands closer to the
                // wanted spacing. For example, 10.4 m at 0.8 m gives 13 holes at 0.8 m.
                int iNumHoles = Convert.ToInt32(achievableRimLength / DesiredSpacing);

                if (Math.Abs(achievableRimLength / iNumHoles - DesiredSpacing) >
                    Math.Abs(achievableRimLength / (iNumHoles + 1) - DesiredSpacing))
                {
                    iNumHoles += 1;
                }

                // This spacing fits a whole number of gaps between the two floor offsets. The loop
                // runs 0..iNumHoles, so holes land at both ends.
                AchievedSpacing = achievableRimLength / iNumHoles;

                //Move along perimeter spacing holes
                double currIterDistance = 0.0;

                //Find upper and lower X values on inner contour to allow us to find the difference
                //between X values to decide on profile width
                double maxX = double.MinValue;
                double minX = double.MaxValue;
                foreach (T3DVector pt in innerContCoords)
                {
                    minX = Math.Min(minX, pt.X);
                    maxX = Math.Max(maxX, pt.X);
                }

                //Get midpoint of extremes - this is our CL
                double profileCL = (maxX + minX) / 2;

                //Loop around perimeter
                for (int i = 0; i <= iNumHoles; i++)
                {
                    PolarVector p = new PolarVector();

                    //Get point along perimeter using current position
                    if (GeometricCalculations.GetPointAlongIncompletePerimeter(heightLeft + currIterDistance, innerContCoords, p.StartPt, 0.0, out double lookout))
                    {
                        // The StopAt test is never true here because this branch runs only when
                        // StopAt is false.
                        if (StopAt && p.StartPt.Y <= StopHeight + 0.05 || !StopAt)
                        {
                            //Limit lookout
                            if (Math.Abs(lookout) > Math.PI / 2 - intersectAngle)
                            {
                                lookout = Math.Sign(p.StartPt.X - profileCL) * (Math.PI / 2 - intersectAngle);
                            }

                            //Assign polar vector from angles
                            p.AssignFromAngles(lookout, LookOutAngle, 1);

                            aCol.Add(p);
                        }
                    }

                    currIterDistance += AchievedSpacing;
                }
            }
        }

        /// <summary>
        /// Here the contour is taken from _FloorEnd to _FloorStart, the reverse of the perimeter
        /// call, so it follows the floor rather than the walls and roof.
        /// </summary>
        public override void GetFloorHoles(double desiredSpacing, double offsetFromSides, double offsetFromFloor,
                double lookDownAngle, bool spacingAtToe, double holeLength, List<PolarVector> aCol, out double achievedSpacing)
        {
            achievedSpacing = desiredSpacing;

            //Calculate inner contour at offset from profile
            List<T3DVector> innerContCoords = new List<T3DVector>();
            GeometricCalculations.GetInnerContour(_Points, innerContCoords, offsetFromFloor, _FloorEnd, _FloorStart);

            if (innerContCoords.Count == 0)
            {
                return;
            }

            double offsetTheta;
            if (spacingAtToe)
            {
                // Toe shift is length × tan(lookDown) / √2. For example, a 4 m hole at 10° gives
                // about 0.50 m.
                offsetTheta = holeLength * Math.Sin(lookDownAngle) / Math.Cos(lookDownAngle) / Math.Sqrt(2);
            }
            else
            {
                offsetTheta = 0;
            }

            // The side offsets shorten the floor span and the toe shift lengthens it at both ends.
            double innerPerimLength = GeometricCalculations.GetIncompletePerimeterLength(innerContCoords) - 2 * offsetFromSides + 2 * offsetTheta;        
        
            if (innerPerimLength == 0)
            {
                return;
            }

            //Equally space holes
            int numHoles = Convert.ToInt32(innerPerimLength / desiredSpacing);
        
            if (Math.Abs(innerPerimLength / numHoles - desiredSpacing) > Math.Abs(innerPerimLength / (numHoles + 1) - desiredSpacing))
            {
                numHoles++;
            }
            achievedSpacing = innerPerimLength / numHoles;

            //Loop around perimeter
            for (int i = 0; i <= numHoles; i++)
            {
                PolarVector p = new PolarVector();

                // Holes are placed from offsetFromSides along the contour, moved back by the toe
                // shift so that the toes, not the collars, are evenly spaced.
                double distFromLHSModified = offsetFromSides + achievedSpacing * i - offsetTheta;

                if (spacingAtToe)
                {
                    //Tweak first and last holes to ensure they are within the tunnel
                    if (i == 0 && offsetFromFloor < 0.5)
                    {
                        distFromLHSModified += offsetTheta;
                    }

                    else if (i == numHoles && offsetFromFloor < 0.5)
                    {
                        distFromLHSModified -= offsetTheta;
                    }
                }

                //Get point along perimeter using current position
                if (GeometricCalculations.GetPointAlongIncompletePerimeter(distFromLHSModified, innerContCoords, p.StartPt, offsetFromSides, out double lookout))
                {
                    //Limit lookout
                    if (i == 0 && offsetFromFloor < 0.5)
                    {
                        // End holes near the floor lean diagonally outward (3π/4 and 5π/4). All
                        // other holes point straight down at π.
                        lookout = Math.PI * 3 / 4;
                    }

                    else if (i == numHoles && offsetFromFloor < 0.5)
                    {
                        lookout = Math.PI * 5 / 4;
                    }
                    else
                    {
                        lookout = Math.PI;
                    }

                    //Assign polar vector from angles
                    p.AssignFromAngles(lookout, lookDownAngle, 1);

                    aCol.Add(p);
                }
            }
        }
    }
}

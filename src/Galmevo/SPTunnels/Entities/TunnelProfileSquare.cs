#region Using Directives

using Calnoza.Utils.IO;
using Galmevo.EVLibrary;
using Galmevo.SPTunnels.Properties;
using QuateLio;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

#endregion

namespace Galmevo.SPTunnels.Entities
{
    /// <summary>
    /// Summary description for TunnelSquareProfile.
    /// </summary>
    [XSerializable]
    public class TunnelProfileSquare : TunnelProfileObject, IXmlSerializable
    {
        #region Constructors

        /// <summary>
        /// Creator for a square profile with default size
        /// </summary>
        public TunnelProfileSquare()
        {
            _ProfileType = ProfileTypeEnum.Square;
        }

        /// <summary>
        /// Creator for a square profile with specified size
        /// </summary>
        /// <param name="width"></param>
        /// <param name="height"></param>
        public TunnelProfileSquare(double width, double height) : this()
        {
            _Width = width;
            _Height = height;
            InternalCreate();
        }

        /// <summary>
        /// Create a new square profile. If inputs are invalid, null is returned
        /// </summary>
        /// <param name="width">Profile width in m</param>
        /// <param name="height">Profile height in m</param>
        /// <returns>The object if valid, null if not</returns>
        public static TunnelProfileSquare ValidateAndCreate(double width, double height)
        {
            // Zero or negative sizes give null rather than a profile; NaN passes this test because
            // every comparison with NaN is false.
            if (width <= 0 || height <= 0)
            {
                return null;
            }
            else
            {
                try
                {
                    return new TunnelProfileSquare(width, height);
                }
                #pragma warning disable 168
                catch (Exception)
                #pragma warning restore 168
                {
                    // Any failure while building the points also gives null, so callers need only
                    // one null check.
                    return null;
                }
            }
        }

        #endregion
        #region Public Members

        private double _Width = 5;
        private double _Height = 5;
        public override void InternalCreate()
        {
            // use floor centreline to start the square profile
            _Points.Clear();
            // The points run right floor corner, left floor corner, left roof corner, right roof
            // corner, with x centred on the floor centreline and y measured up from the floor.
            _Points.Add(new T3DVector(_Width / 2, 0, 0));
            _Points.Add(new T3DVector(-_Width / 2, 0, 0));
            _Points.Add(new T3DVector(-_Width / 2, _Height, 0));
            _Points.Add(new T3DVector(_Width / 2, _Height, 0));
        }

        #region Profile Start/End Points
        /// <summary>
        /// Access to start point of a profile, want polylines to be clockwise, so start is origin
        /// </summary>
        public override int StartPoint
        {
            // Index 1 is the left floor corner, so a walk from StartPoint to EndPoint passes
            // through both roof corners before reaching the right floor corner.
            get { return 1; }
        }
        /// <summary>
        /// Access to end point of a profile
        /// </summary>
        public override int EndPoint
        {
            get { return 0; }
        }
        #endregion

        #region LeftMarker, RightMarker Properties
        /// <summary>
        /// Return the location of the left bottom corner of a profile shape
        /// </summary>
        public override T3DVector LeftMarker
        {
            get { return new T3DVector(-_Width / 2, 0, 0); }
        }

        /// <summary>
        /// Return the location of the right bottom corner of a profile shape
        /// </summary>
        public override T3DVector RightMarker
        {
            get { return new T3DVector(_Width / 2, 0, 0); }
        }
        #endregion

        #region ProfileMaxHeight
        /// <summary>
        /// Return the maximum height of the profile
        /// </summary>
        /// <returns></returns>
        public override double ProfileMaxHeight()
        {
            return _Height;
        }
        #endregion

        #region IsPointInside
        /// <summary>
        /// Check to see if a point is inside a polyline. Points on the boundary are included.
        /// </summary>
        /// <param name="x">the x coordinate for the test</param>
        /// <param name="y">the y coordinate for the test</param>
        /// <returns>True if inside</returns>
        public override bool IsPointInside(double x, double y)
        {
            // The tolerance widens the whole width, so each side gains only half of it, while the
            // floor and the roof each gain the full tolerance.
            double wid = _Width + PTINSIDE_TOLERANCE;
            double ht = _Height + PTINSIDE_TOLERANCE;

            return (x >= -wid / 2) && (x <= wid / 2) && (y >= -PTINSIDE_TOLERANCE) && (y <= ht);
        }
        #endregion
        #region ProfileOwnerTitle

        protected override string ProfileOwnerTitle()
        {
            return string.Format(strResources.stSquareProfileFormat,
                                 UnitsMgr.Convert(_Width, UnitType.Length),
                                 UnitsMgr.Convert(_Height, UnitType.Length));
        }

        #endregion
        #region GetThumbnail

        /// <summary>
        /// Implement the GetThumbnail function to get a thumbnail image for the profile.
        /// </summary>
        /// <returns>An image of the profile.</returns>
        protected override System.Drawing.Image GetThumbnail()
        {
            return new Bitmap(Properties.Resources.square_profile);
        }
        #endregion

        #region ReadXml
        /// <summary>
        /// Read back in a saved profile's data.
        /// </summary>
        /// <param name="reader">The reader to load from</param>
        public override void ReadXml(XmlReader reader)
        {
            base.ReadXml(reader);

            // Read in the square profile's own data
            XmlExtendedReader extendedReader = reader as XmlExtendedReader;
            _Width = extendedReader.ReadDouble("Width", _Width);
            _Height = extendedReader.ReadDouble("Height", _Height);
            _OwnerID = extendedReader.ReadGuid("OwnerID");
            _ProfileType = (ProfileTypeEnum)extendedReader.ReadEnum("ProfileType", typeof(ProfileTypeEnum));
            // Files that hold no profile type read back as Undefined and are treated as square,
            // because this class only builds squares.
            if (_ProfileType == ProfileTypeEnum.None) _ProfileType = ProfileTypeEnum.Square;

            // the loop points aren't stored by design - they are recreated every time from the profile data members
            InternalCreate();

        }
        #endregion
        #region WriteXml
        /// <summary>
        /// Save this square profile's data.
        /// </summary>
        /// <param name="writer">The writer to save to.</param>
        public override void WriteXml(XmlWriter writer)
        {
            // save the base polyline's stuff
            base.WriteXml(writer);

            // save the square profile's own data
            XmlExtendedWriter extendedWriter = writer as XmlExtendedWriter;
            extendedWriter.WriteValue("Width", _Width);
            extendedWriter.WriteValue("Height", _Height);
            extendedWriter.WriteValue("OwnerID", _OwnerID);
            extendedWriter.WriteValue("ProfileType", _ProfileType);

            // the loop points aren't stored by design - they are recreated every time from the profile data members
        }

        #endregion
        #region Clone
        /// <summary>
        /// <para>Clone a copy of this profile.</para>
        /// <para>The clone is a duplicate of this profile and is usually added to the same owner</para>
        /// </summary>
        /// <returns>The newly cloned profile.</returns>
        public override object Clone()
        {
            // make a new square profile object
            TunnelProfileSquare result = new TunnelProfileSquare();

            // assign to that new object
            result.AssignData(this, UndoManager.AssignDataType.Clone);
            return result;
        }
        #endregion
        #region AssignData

        public override void AssignData(object anObj, UndoManager.AssignDataType assignType)
        {
            TunnelProfileSquare asg = anObj as TunnelProfileSquare;
            if (asg == null)
                throw new ArgumentException("Attempted AssignData from non TunnelProfileSquare object");

            // The base data is copied before the sizes; the points are not rebuilt here, so a
            // caller that changes the sizes relies on a later InternalCreate.
            base.AssignData(anObj, assignType);

            _Width = asg._Width;
            _Height = asg._Height;
        }
        #endregion
        #region AddInformation
        /// <summary>
        /// Add profile status information to the collected legend strings in preparation for
        /// displaying the overall status of the tunnel profile.
        /// </summary>
        /// <param name="info">An array of strings to which new information is aded.</param>
        /// <param name="grip">If >=0 then status information for the grip will also be added.</param>
        public override void AddInformation(List<string> info, int grip)
        {
            info.Add(String.Format(strResources.stSquareProfileStatus,
                UnitsMgr.Convert(_Width, UnitType.Length).ToString("f1"),
                UnitsMgr.Convert(_Height, UnitType.Length).ToString("f1")));

            base.AddInformation(info, grip);
        }
        #endregion
        #region Get Hole Positions

        /// <summary>
        /// Get an array of square hole positions in the 2D plane of the profile.
        /// This method is overridden from the parent class to allow automatic 'stagger'
        /// to be applied correctly around the square profile - there is a space in one corner.
        /// Also if the hole position is at the extreme extremities of the profile, then the look from angle
        /// is adjusted accordingly.
        /// Notes:
        /// 1. Starts at the left bottom corner of the square profile and ends at the right bottom corner.
        /// </summary>
        /// <param name="DesiredSpacing">The desired spacing between holes. This is a desired value and 
        /// positions may be adjusted so that complete covering occurs across the face of the profile.</param>
        /// <param name="OffsetFromSides">The distance that the first hole position is offset from the ends of the profile.</param>
        /// <param name="OffsetFromFloor">The distance that the hole is offset from the floor of the profile.</param>
        /// <param name="LookDownAngle"></param>
        /// <param name="SpacingAtToe">True if spacing is measured at toe</param>
        /// <param name="HoleLength"></param>
        /// <param name="aCol">The collection to add the positions to.</param>
        /// <param name="AchievedSpacing">The actual spacing achieved</param>
        public override void GetFloorHoles(double DesiredSpacing, double OffsetFromSides, double OffsetFromFloor,
            double LookDownAngle, bool SpacingAtToe, double HoleLength, List<PolarVector> aCol, out double AchievedSpacing)
        {
		    // convert these measurements to the bottom of the excavation according to the stagger offset chosen
		    double StaggerOffset;
		    // Stagger applies only to holes near the floor (offset under 0.5) and only when
		    // spacing is measured at the toe. It is the toe's sideways travel, HoleLength *
		    // tan(LookDownAngle), split over the 45 degree corner by dividing by sqrt 2.
		    if (SpacingAtToe && OffsetFromFloor < 0.5)
		    {
			    // Worked example: HoleLength 4 and LookDownAngle 0.1 rad give 4 * 0.1003 / 1.414,
			    // about 0.28 per side.
			    StaggerOffset = HoleLength * Math.Sin(LookDownAngle) / Math.Cos(LookDownAngle) / Math.Sqrt(2);
		    }
		    else
		    {
			    StaggerOffset = 0;
		    }

		    // Calculate the number holes and their spacing
		    double spaceLen =  _Width - 2 * OffsetFromSides + 2 * StaggerOffset;

		    // find out how many intervals to divide the space into
            int numIntervals = Convert.ToInt32(Math.Truncate(spaceLen / DesiredSpacing));
		    // if the desired spacing is closer to the next number of intervals, add a new one
		    // this always gets the number of intervals, spacings closest to the desired
		    if(Math.Abs(spaceLen / numIntervals - DesiredSpacing)
			    > Math.Abs(spaceLen / (numIntervals + 1) - DesiredSpacing))numIntervals++;
		    // calculate the new spacing
		    AchievedSpacing = (spaceLen / numIntervals);

		    // now go add the holes
            for (int i = 1; i <= numIntervals + 1; i++)
            {
                PolarVector pv = new PolarVector();
                pv.StartPt.X = -_Width / 2 - StaggerOffset + OffsetFromSides + AchievedSpacing * (i - 1);
                pv.StartPt.Y = OffsetFromFloor;
                pv.StartPt.Z = 0;

                // also must adjust the look angles for the outer most holes because they just stick out against the square
                double oAngle, tAngle;
                // The first and last floor holes near the floor point 45 degrees out into the
                // corners. Their collar is moved back by the stagger so that it sits at the side
                // offset.
                if ((i == 1) && (OffsetFromFloor < 0.5))
                {
                    if (SpacingAtToe)
                    {
                        pv.StartPt.X = pv.StartPt.X + StaggerOffset;
                    }
                    oAngle = -Math.PI * 3 / 4;
                    // Multiplying by sqrt 2 keeps the vertical drop the same along the 45 degree
                    // direction. Math.Asin gives NaN once sqrt 2 * sin(LookDownAngle) exceeds 1,
                    // which happens above 45 degrees.
                    tAngle = Math.Asin(Math.Sqrt(2) * Math.Sin(LookDownAngle));
                }
                else if ((i == numIntervals + 1) && (OffsetFromFloor < 0.5))
                {
                    if (SpacingAtToe)
                    {
                        pv.StartPt.X = pv.StartPt.X - StaggerOffset;
                    }
                    oAngle = Math.PI * 3 / 4;
                    tAngle = Math.Asin(Math.Sqrt(2) * Math.Sin(LookDownAngle));
                }
                else
                {
                    oAngle = Math.PI;
                    tAngle = LookDownAngle;
                }
                   
                // Floor holes get a length along the hole, HoleLength / cos, so their horizontal
                // reach equals HoleLength; wall and roof holes get a unit length instead.
                pv.AssignFromAngles(oAngle, tAngle, HoleLength / Math.Cos(LookDownAngle));
                aCol.Add(pv);
            }
        }
        /// <summary>
        /// Get an array of square hole positions in the 2D plane of the profile.
        /// This method is overridden from the parent class to allow automatic 'stagger'
        /// to be applied correctly around the square profile - there is a space in one corner.
        /// Also if the hole position is at the extreme extremities of the profile, then the look from angle
        /// is adjusted accordingly.
        /// Notes:
        /// 1. Starts at the left bottom corner of the square profile and ends at the right bottom corner.
        /// </summary>
        /// <param name="DesiredSpacing">The desired spacing between holes. This is a desired value and 
        /// positions may be adjusted so that complete covering occurs across the face of the profile.</param>
        /// <param name="OffsetFromSides">The distance that the first hole position is offset from the ends of the profile.</param>
        /// <param name="OffsetFromFloor">The distance that the hole is offset from the floor of the profile.</param>
        /// <param name="StopHeight">The height to stop generating holes at</param>
		/// <param name="LookoutAngle">The lookout angle at left and right sides of the tunnel</param>
        /// <param name="LookupAngle">The lookup angle at left and right sides of the tunnel</param>
        /// <param name="StopAt">True if we use a stop height</param>
        /// <param name="offsetAngle"></param>
        /// <param name="aCol">The collection to add the positions to.</param>
        /// <param name="AchievedSpacing">The achieved spacing along sides</param>
        public override void GetPerimeterHoles(double DesiredSpacing, double OffsetFromSides, double OffsetFromFloor,
            double StopHeight, double LookoutAngle, double LookupAngle, bool StopAt, double offsetAngle, List<PolarVector> aCol, out double AchievedSpacing)
        {
            // With a stop height the desired spacing is used as given and no intervals are fitted
            // to the wall height.
            if (StopAt)
            {
                // desired spacing is prescribed
                AchievedSpacing = DesiredSpacing;
            }
            else
            {
                // Calculate the number holes and their spacing
		        double spaceLen =  _Height - OffsetFromFloor - OffsetFromSides;

		        // find out how many intervals to divide the space into
                int numIntervals = Convert.ToInt32(spaceLen / DesiredSpacing);
		        // if the desired spacing is closer to the next number of intervals, add a new one
		        // this always gets the number of intervals, spacings closest to the desired
		        if(Math.Abs(spaceLen / numIntervals - DesiredSpacing)
			        > Math.Abs(spaceLen / (numIntervals + 1) - DesiredSpacing))numIntervals++;
		        // calculate the new spacing
		        AchievedSpacing = (spaceLen / numIntervals);
            }

            // calculate the angle for the start of the lookout limit
		    double lnchd_lim_angle = Math.Atan2(Math.Sin(LookupAngle), Math.Sin(LookoutAngle));

            // now go add the holes for left side
            for (double i = OffsetFromFloor; i <= _Height + 0.01; i += AchievedSpacing)
            {
                // The 0.05 slack keeps a hole that lands just above the stop height.
                if (((StopAt) && (i <= StopHeight + 0.05)) || (!StopAt))
                {
                    PolarVector pv = new PolarVector();
                    pv.StartPt.X = -_Width / 2 + OffsetFromSides;
                    pv.StartPt.Y = i;
                    pv.StartPt.Z = 0;
                    // adjust look angle if too close tofloor or when height is the same as profile height
                    double oAngle;
                    // Holes close to the side wall must look outward. A hole at roof height points
                    // 45 degrees into the roof corner; the others use the split lookout angle.
                    if (OffsetFromSides < MIN_OFFSET_SIDE_LOOKOUT)
                    {
                        if (Math.Abs(i - ProfileMaxHeight()) < 0.05)
                        {
                            oAngle = 0 - Math.PI / 4;
                        }
                        else
                        {
                            oAngle = 0 - Math.PI / 2 + lnchd_lim_angle;
                        }
                        pv.AssignFromAngles(oAngle, LookoutAngle, 1);
                    }
                    else
                    {
                        // Holes far enough from the wall look straight up along the profile, using
                        // the lookup angle.
                        oAngle = 0;
                        pv.AssignFromAngles(oAngle, LookupAngle, 1);
                    }
                    aCol.Add(pv);
                }
            }

            // now go add the holes for the right side
            for (double i = OffsetFromFloor; i <= _Height + 0.01; i += AchievedSpacing)
            {
                if (((StopAt) && (i <= StopHeight + 0.05)) || (!StopAt))
                {
                    PolarVector pv = new PolarVector();
                    pv.StartPt.X = _Width / 2 - OffsetFromSides;
                    pv.StartPt.Y = i;
                    pv.StartPt.Z = 0;
                    // adjust look angle if too close tofloor
                    double oAngle;
                    if (OffsetFromSides < MIN_OFFSET_SIDE_LOOKOUT)
                    {
                        if (Math.Abs(i - ProfileMaxHeight()) < 0.05)
                        {
                            oAngle = 0 + Math.PI / 4;
                        }
                        else
                        {
                            oAngle = Math.PI / 2 - lnchd_lim_angle;
                        }
                        pv.AssignFromAngles(oAngle, LookoutAngle, 1);
                    }
                    else
                    {
                        oAngle = 0;
                        pv.AssignFromAngles(oAngle, LookupAngle, 1);
                    }
                    aCol.Add(pv);
                }
            }
        }
        /// <summary>
        /// Get an array of square hole positions in the 2D plane of the profile.
        /// This method is overridden from the parent class to allow automatic 'stagger'
        /// to be applied correctly around the square profile - there is a space in one corner.
        /// Also if the hole position is at the extreme extremities of the profile, then the look from angle
        /// is adjusted accordingly.
        /// Notes:
        /// 1. Starts at the left bottom corner of the square profile and ends at the right bottom corner.
        /// </summary>
        /// <param name="DesiredSpacing">The desired spacing between holes. This is a desired value and 
        /// positions may be adjusted so that complete covering occurs across the face of the profile.</param>
        /// <param name="OffsetFromSides">The distance that the first hole position is offset from the ends of the profile.</param>
        /// <param name="OffsetFromCeiling">The distance that the hole is offset from the ceiling of the profile.</param>
        /// <param name="LookDownAngle"></param>
        /// <param name="SpacingAtToe">True if spacing is measured at toe</param>
        /// <param name="HoleLength"></param>
        /// <param name="aCol">The collection to add the positions to.</param>
        /// <param name="AchievedSpacing">The actual spacing achieved</param>
        public  void GetCeilingHoles(double DesiredSpacing, double OffsetFromSides, double OffsetFromCeiling,
            double LookDownAngle, bool SpacingAtToe, double HoleLength, List<PolarVector> aCol, out double AchievedSpacing)
        {
		    // convert these measurements to the bottom of the excavation according to the stagger offset chosen
		    double StaggerOffset;
		    // As for the floor, roof stagger applies only to holes near the ceiling (offset under
		    // 0.5) and only when spacing is measured at the toe.
		    if (SpacingAtToe && OffsetFromCeiling < 0.5)
		    {
			    StaggerOffset = HoleLength * Math.Sin(LookDownAngle) / Math.Cos(LookDownAngle) / Math.Sqrt(2);
		    }
		    else
		    {
			    StaggerOffset = 0;
		    }

		    // Calculate the number holes and their spacing
		    double spaceLen =  _Width - 2 * OffsetFromSides + 2 * StaggerOffset;

		    // find out how many intervals to divide the space into
            int numIntervals = Convert.ToInt32(spaceLen / DesiredSpacing);
		    // if the desired spacing is closer to the next number of intervals, add a new one
		    // this always gets the number of intervals, spacings closest to the desired
		    if(Math.Abs(spaceLen / numIntervals - DesiredSpacing)
			    > Math.Abs(spaceLen / (numIntervals + 1) - DesiredSpacing)) numIntervals++;
		    // calculate the new spacing
		    AchievedSpacing = (spaceLen / numIntervals);

		    // now go add the holes
            for (int i = 1; i <= numIntervals + 1; i++)
            {
                PolarVector pv = new PolarVector();
                pv.StartPt.X = -_Width / 2 - StaggerOffset + OffsetFromSides + AchievedSpacing * (i - 1);
                // Roof holes share one row that sits OffsetFromCeiling below the roof.
                pv.StartPt.Y = _Height - OffsetFromCeiling;
                pv.StartPt.Z = 0;

                // also must adjust the look angles for the outer most holes because they just stick out against the square
                double oAngle, tAngle;
                // The non-short-circuit & gives the same result here as &&, because both sides are
                // plain bool values.
                if (i == 1 & OffsetFromCeiling < 0.5)
                {
                    if (SpacingAtToe)
                    {
                        pv.StartPt.X = pv.StartPt.X + StaggerOffset;
                    }
                    // The roof corner holes point 45 degrees up into the corners, mirroring the
                    // floor corner holes at -3pi/4 and 3pi/4.
                    oAngle = 0 - Math.PI / 4;
                    tAngle = Math.Asin(Math.Sqrt(2) * Math.Sin(LookDownAngle));
                }
                else if ((i == numIntervals + 1) && (OffsetFromCeiling < 0.5))
                {
                    if (SpacingAtToe)
                    {
                        pv.StartPt.X = pv.StartPt.X - StaggerOffset;
                    }
                    oAngle = 0 + Math.PI / 4;
                    tAngle = Math.Asin(Math.Sqrt(2) * Math.Sin(LookDownAngle));
                }
                else
                {
                    oAngle = 0;
                    tAngle = LookDownAngle;
                }

                // Roof holes use a unit length, so HoleLength only affects the stagger.
                pv.AssignFromAngles(oAngle, tAngle, 1);
                aCol.Add(pv);
            }
        }
        #endregion
        #region GetStatusString

        /// <summary>
        /// Add profile information to the string.
        /// </summary>
        /// <returns></returns>
        public override string GetStatusString()
        {
            return String.Format(strResources.stSquareProfileStatus,
                UnitsMgr.Convert(_Width, UnitType.Length).ToString("f1"),
                UnitsMgr.Convert(_Height, UnitType.Length).ToString("f1"));
        }
        #endregion

        #endregion

    }
}

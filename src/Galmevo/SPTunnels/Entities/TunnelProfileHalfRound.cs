using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.Drawing;

using Galmevo.EVLibrary;
using Calnoza.Utils.IO;
using QuateLio;

using Galmevo.SPTunnels.Classes;

using Galmevo.SPTunnels.Properties;

namespace Galmevo.SPTunnels.Entities
{
	///<summary>
	///The Half round tunnel contains a rectangular profile with radius height at default
	///of half of the width, with height given on create.
	///</summary>
	[XSerializable]
    public class TunnelProfileHalfRound : TunnelProfileObject, IXmlSerializable
    {
		/// <summary>
		/// Half the tunnel width. The arc is centred at (0, _Height), so the crown is at _Height +
		/// _Radius.
		/// </summary>
		private double _Radius = 5.0;
		private double _Height = 5.0;

		///<summary>
		///Constructor, creates default starting profile.
		///</summary>
		public TunnelProfileHalfRound() : base()
        {
            _ProfileType = ProfileTypeEnum.HalfRound;
        }

		public TunnelProfileHalfRound(double radius, double height) : this()
		{
			_Radius = radius;
			_Height = height;
			InternalCreate();
		}

		/// <summary>
		/// Returns null instead of throwing for non-positive sizes or a failed build.
		/// </summary>
		public static TunnelProfileHalfRound ValidateAndCreate(double radius, double height)
		{
			if (radius <= 0 || height <= 0)
			{
				return null;
			}
			try
			{
				var result = new TunnelProfileHalfRound(radius, height);
				return result;
			}
			catch (Exception)
			{
				return null;
			}
		}

		///<summary>
		///Internal create method, constructs a rectanglular section topped by a curved
		///surface. The radius is half the width of the tunnel.
		///</summary>
		public override void InternalCreate()
        {
			_Points.Clear();

			//Construct rectangular section first
			_Points.Add(new T3DVector(_Radius, 0.0, 0.0));
			_Points.Add(new T3DVector(-_Radius, 0.0, 0.0));
			_Points.Add(new T3DVector(-_Radius, _Height, 0.0));

			//Now continue constructing half circle
			const int iNumPoints = 20;
			for (int i = 1; i <= iNumPoints; i++)
			{
				// Theta goes from just under π down to 0, from the left wall top over the crown. i
				// starts at 1 so the point at (-_Radius, _Height) is not added twice.
				double theta = Math.PI * (1.0 - ((double)i / (double)iNumPoints));
				_Points.Add(new T3DVector(_Radius * Math.Cos(theta), 
					_Height + _Radius * Math.Sin(theta), 0.0));
			}
		}

		///<summary>
		///Override since we don't use _FloorStart for half round profiles
		///</summary>
		public override int StartPoint => 1;

        ///<summary>
		///Override since we don't use _FloorEnd for half round profiles
		///</summary>
		public override int EndPoint => 0;

        ///<summary>
        ///Override since we don't use _FloorStart for half round profiles
        ///</summary>
        public override T3DVector LeftMarker
		{
			get { return new T3DVector(-_Radius, 0.0, 0.0); }
		}

        ///<summary>
        ///Override since we don't use _FloorEnd for half round profiles.
        ///</summary>
        public override T3DVector RightMarker
		{
			get { return new T3DVector(_Radius, 0.0, 0.0); }
		}

        ///<summary>
        ///Returns height of profile, adding radius at top, since this must be routed to that height.
        ///</summary>
        public override double ProfileMaxHeight()
        {
			return _Height + _Radius;
        }

		///<summary>
		///Returns information to do with this profile as a string.  This is a generic user
		///entered profile, so this describes the height of the profile and actual leftmost disatnce
		///</summary>
		public override string GetStatusString()
		{
            string result = string.Format(strResources.stHalfRoundProfileStatus, 
                UnitsMgr.Convert(_Height, UnitType.Length).ToString("f1"),
                UnitsMgr.Convert(_Radius, UnitType.Length).ToString("f1"));
			return result;
		}

		///<summary>
		///Tests whether point lies within the profile curve
		///</summary>
		///<param name="x">X coordinate of test point</param>
		///<param name="y">Y coordinate of test point</param>
		///<returns>True if inside or on curve of profile, within tolerance, false otherwise</returns>
		public override bool IsPointInside(double x, double y)
		{
			double radius = _Radius + PTINSIDE_TOLERANCE;
			double height = _Height + PTINSIDE_TOLERANCE;
			//Two cases we need to test for here, either below the tunnel arc area, or inside
			//the top arc area.
			if (( (x >= -radius) && (x <= radius) && (y >= -PTINSIDE_TOLERANCE)
				 && (y <= height)))
			{
				return true;
			}
			if (y > height && (Math.Sqrt(x*x + (y-_Height)*(y-_Height)) <= radius))
			{
				return true;
			}
			return false;
		}

        ///<summary>
        ///Presents main title plus width and height
        ///</summary>
        protected override string ProfileOwnerTitle()
        {
            return string.Format(strResources.stHalfRoundProfileFormat,
                UnitsMgr.Convert(_Height, UnitType.Length),
                UnitsMgr.Convert(_Radius, UnitType.Length));
        }

        ///<summary>
        ///Get thumbnail for this profile.
        ///</summary>
        protected override Image GetThumbnail()
        {
            return new Bitmap(Resources.half_roundprofile);
        }

        #region - IXmlSerializable implementation -------------------------
		///<summary>
		///Read object from XML
		///</summary>
        public override void ReadXml(XmlReader reader)
        {
            base.ReadXml(reader);
            XmlExtendedReader extReader = reader as XmlExtendedReader;

			_Height = extReader.ReadDouble("Height", _Height);
			_Radius = extReader.ReadDouble("Radius", _Radius);
			_OwnerID = extReader.ReadGuid("OwnerID");
			_ProfileType = (ProfileTypeEnum)extReader.ReadEnum("ProfileType", typeof(ProfileTypeEnum));
			if (_ProfileType == ProfileTypeEnum.None)
			{
				_ProfileType = ProfileTypeEnum.HalfRound;
			}
			InternalCreate();
		}
		#endregion

		#region - XmlSerializable implementation ---------------------------
		///<summary>
		///Write object to XML
		///</summary>
        public override void WriteXml(XmlWriter writer)
        {
            base.WriteXml(writer);
            XmlExtendedWriter extWriter = writer as XmlExtendedWriter;
			extWriter.WriteValue("Height", _Height);
			extWriter.WriteValue("Radius", _Radius);
			extWriter.WriteValue("OwnerID", _OwnerID);
			extWriter.WriteValue("ProfileType", _ProfileType);
		}
        #endregion

        ///<summary>
        ///Create a clone of this object
        ///</summary>
        public override object Clone()
		{
            TunnelProfileHalfRound result = new TunnelProfileHalfRound();
			result.AssignData(this, UndoManager.AssignDataType.Clone);
			return result;
		}

        ///<summary>
        ///Allows parameters of a given object to be assigned to an existing class
        ///</summary>
        ///<param name="anObj">Object to which parameters are to be assigned to</param>
        public override void AssignData(object anObj, UndoManager.AssignDataType assignType)
        {
            if (!(anObj is TunnelProfileHalfRound))
			{
                throw new ArgumentException("Attempted AssignData from non TunnelProfileHalfRound object");
			}
			base.AssignData(anObj, assignType);
            var obj = anObj as TunnelProfileHalfRound;

			_Radius = obj._Radius;
			_Height = obj._Height;
		}

		///<summary>
		///Uses tunnel profile half round routine to layout holes at a 
		///given spacing
		///</summary>
		///<param name="DesiredSpacing">Spacing of holes desired.</param>
		///<param name="OffsetFromSides">Offset of holes from edge of profile.</param>
		///<param name="OffsetFromFloor">Offset of holes from floor of profile on curve sections.</param>
		///<param name="LookDownAngle">Input look down angle of holes being drilled.</param>
		///<param name="SpacingAtToe">If true, spacing from toe is LookDown adjusted</param>
		///<param name="HoleLength">Hole length, used for calculating spacing at toe</param>
		///<param name="aCol">List of polar vector to which we will add founds holes</param>
		///<param name="AchievedSpacing">Ouput achieved spacing for sample holes.</param>
		///
		public override void GetFloorHoles(double DesiredSpacing, double OffsetFromSides, double OffsetFromFloor, 
            double LookDownAngle, bool SpacingAtToe, double HoleLength, List<PolarVector> aCol, out double AchievedSpacing)
        {
			//Adjust spacing to accomodate toe spacing if required (end holes near the floor only)
			double offsetTheta;
			if (SpacingAtToe && OffsetFromFloor < 0.5)
			{
				offsetTheta = HoleLength * Math.Sin(LookDownAngle) / Math.Cos(LookDownAngle) / Math.Sqrt(2.0);
			}
			else
			{
				offsetTheta = 0.0;
			}

			// Floor span is the width less both side offsets, plus the toe shift at each end.
			double profileDist = 2 * _Radius - 2 * OffsetFromSides + 2 * offsetTheta;
			//Calculate how many holes we need (start with 3 on CL), division must be exact though.
			int numHoles = Convert.ToInt32(profileDist / DesiredSpacing);
			if (Math.Abs((profileDist / numHoles) - DesiredSpacing) >
				Math.Abs(profileDist / (numHoles + 1) - DesiredSpacing))
			{
				numHoles += 1;
			}
			//We know exactly how many we need, and where they go....
			AchievedSpacing = profileDist / numHoles;

			//Loop around semicircle
			for (int i = 1; i <= numHoles+1; i++)
			{
				var p = new PolarVector();
				p.StartPt.X = _Radius + offsetTheta - OffsetFromSides - ((AchievedSpacing * (i - 1))) ;
				p.StartPt.Y = OffsetFromFloor;
				p.StartPt.Z = 0.0;

				double lookout;
				double lookdn;
				if (i == 1 && OffsetFromFloor < 0.5)
				{
					if (SpacingAtToe)
					{//If we're doing adjust at toe, start position must also be shifted
						p.StartPt.X -= offsetTheta;
					}
					//Still go straight down throug floor at this specific interval
					lookout = Math.PI * 3 / 4;
					// Corner holes lean diagonally at 45°. Scaling sin by √2 keeps their drop the
					// same as the middle holes. If LookDownAngle passes 45°, the Asin argument
					// goes above 1 and gives NaN.
					lookdn = Math.Asin(Math.Sqrt(2) * Math.Sin(LookDownAngle));
				}
				else if (i == numHoles + 1 && OffsetFromFloor < 0.5)
				{
					if (SpacingAtToe)
					{ //As above
						p.StartPt.X += offsetTheta;
					}
					lookout = Math.PI * 5 / 4;
					lookdn = Math.Asin(Math.Sqrt(2) * Math.Sin(LookDownAngle));
				}
				else
				{
					lookout = Math.PI;
					lookdn = LookDownAngle;
				}

				//Assign look angle, collar/toe, and add to collection
				p.AssignFromAngles(lookout, lookdn, 1.0);
				aCol.Add(p);
			}
		}

		///<summary>
		///Uses tunnel profile half round routine to layout holes at a given spacing
		///around the profile.
		///
		///Algorithm is a modification of a circle perimeter holes algorithm, where we use
		///OffsetFromFloor to specify how far from the start of height of the half circle
		///we are going up.
		///</summary>
		///<param name="DesiredSpacing">Spacing of holes desired.</param>
		///<param name="OffsetFromSides">Distance between holes and edge of profile.</param>
		///<param name="OffsetFromFloor">At what height do circular holes start?(From base of floor).</param>
		///<param name="StopHeight">Top height at which holes will stop.</param>
		///<param name="LookoutAngle">Angle of holes from vertical with spacing at collar</param>
		///<param name="LookupAngle">Angle of holes from vertical with spacing at toe</param>
		///<param name="StopAt">Will holes stop at stop height? T/F</param>
		///<param name="offsetAngle">Alignment of perimeter holes (current rotation theta)</param>
        ///<param name="aCol">List of polar vector to which we will add founds holes</param>
		///<param name="AchievedSpacing">Ouput achieved spacing for sample holes.</param>
		public override void GetPerimeterHoles(double DesiredSpacing, double OffsetFromSides, 
            double OffsetFromFloor, double StopHeight, double LookoutAngle, double LookupAngle, 
			bool StopAt, double offsetAngle, List<PolarVector> aCol, out double AchievedSpacing)
        {
			//Catch for small profiles - potential divide by zero later
			if (_Radius - OffsetFromSides < 0.01)
			{
				AchievedSpacing = DesiredSpacing;
				return;
			}

			//Ensure we have a reasonable value for stop height
			double profMaxHeight = ProfileMaxHeight();
			if (StopAt && StopHeight > profMaxHeight - 0.01)
			{
				StopHeight = profMaxHeight - 0.01;
			}

			if (!StopAt)
			{//If stop at is false, we can calculate the spacing up front
				//We know length of circular + height section, so calculate how many holes can go in this.
				//If offsetFromFloor is below the circle height, calculate accordingly
				double profileDist;
				// Below the springline the path is both walls above the offset plus the half
				// circle at the inner radius.
				if (OffsetFromFloor < _Height)
				{
					//Straight section plus arc to radius length
					profileDist = 2 * (_Height - OffsetFromFloor) + Math.PI * (_Radius - OffsetFromSides);
				}
				else
				{
					//Just arc, but ensure distances are still acceptable for operation
					if ((OffsetFromFloor - _Height) / (_Radius - OffsetFromSides) > 1)
					{
						AchievedSpacing = DesiredSpacing;
						return;
					}
					else
					{
						// This is the arc length left above the offset height on the inner radius.
						profileDist = (Math.PI - 2 * Math.Asin((OffsetFromFloor - _Height) / (_Radius - OffsetFromSides))) * (_Radius - OffsetFromSides);
					}
				}

				//Calculate how many holes we need (start with 3 on CL), division must be exact though.
				int numHoles = Convert.ToInt32(profileDist / DesiredSpacing);
				if (Math.Abs((profileDist / numHoles) - DesiredSpacing) >
					Math.Abs(profileDist / (numHoles + 1) - DesiredSpacing))
				{
					numHoles++;
				}
				//We know exactly how many we need, and where they go....
				AchievedSpacing = profileDist / numHoles;
			}
			else
			{
				//Assume desired spacing is ok
				AchievedSpacing = DesiredSpacing;
			}
			//Start LHS
			double intersectAngle = Math.Atan2(Math.Sin(LookupAngle), Math.Sin(LookoutAngle));

			//Do straight section first, six hole case
			double height = OffsetFromFloor;
			// Wall holes go up in steps of AchievedSpacing. The loop exits at the first height at
			// or above _Height, and the overshoot is used to start the arc.
			for (; height < _Height; height += AchievedSpacing)
			{
				if (StopAt && height <= StopHeight + 0.05 || !StopAt)
				{
					PolarVector p1 = new PolarVector();
					p1.StartPt.X = -_Radius + OffsetFromSides;
					p1.StartPt.Y = height;
					p1.StartPt.Z = 0;
					double lookFromVert;
					// With offsets below MIN_OFFSET_SIDE_LOOKOUT the wall holes lean outward.
					// Otherwise they point at 0 and use the lookup tilt.
					if (OffsetFromSides < MIN_OFFSET_SIDE_LOOKOUT)
					{
						lookFromVert = -Math.PI / 2 + intersectAngle;
						p1.AssignFromAngles(lookFromVert, LookoutAngle, 1);
					}
					else
					{
						lookFromVert = 0;
						p1.AssignFromAngles(lookFromVert, LookupAngle, 1);
					}
					aCol.Add(p1);
				}
			}
			// The overshoot past the springline becomes an arc distance, so the spacing carries on
			// evenly from wall to arc.
			double heightNext = height - _Height;

			//RHS of straight section
			height = OffsetFromFloor;
			for (; height < _Height; height += AchievedSpacing)
			{
				if (StopAt && height <= StopHeight + 0.05 || !StopAt)
				{
					PolarVector p2 = new PolarVector();
					p2.StartPt.X = _Radius - OffsetFromSides;
					p2.StartPt.Y = height;
					p2.StartPt.Z = 0;
					double lookFromVert;
					if (OffsetFromSides < MIN_OFFSET_SIDE_LOOKOUT)
					{
						lookFromVert = Math.PI / 2 - intersectAngle;
						p2.AssignFromAngles(lookFromVert, LookoutAngle, 1);
					}
					else
					{
						lookFromVert = 0;
						p2.AssignFromAngles(lookFromVert, LookupAngle, 1);
					}
					aCol.Add(p2);
				}
			}
			//Number of radians per arc, top cross sectional arc length / radius of profile 
			//in this section
			double deltaArc = AchievedSpacing / (_Radius - OffsetFromSides);
			//Base arc start position is equal to either the next arc position + achieved spacing/2, or
			//half way up the arc
			double arcStart;
			if (OffsetFromFloor > _Height)
			{
				// arcStart counts from -π/2 at the left springline up to 0 at the crown. Here it
				// starts where the arc reaches the floor offset height.
				arcStart = -Math.PI / 2 + Math.Asin((OffsetFromFloor - _Height) / (_Radius - OffsetFromSides));
			}
			else
			{
				arcStart = -Math.PI / 2 + (heightNext / (_Radius - OffsetFromSides));
			}
			//Move up via arcs
			for (; arcStart <= -0.001; arcStart += deltaArc)
			{
				height = (_Radius - OffsetFromSides) * Math.Cos(arcStart) + _Height;
				if (StopAt && height <= StopHeight + 0.05 || !StopAt)
				{
					PolarVector p1 = new PolarVector();
					//Left hand side 
					p1.StartPt.X = (_Radius - OffsetFromSides) * Math.Sin(arcStart);
					p1.StartPt.Y = height;
					p1.StartPt.Z = 0;
					double lookFromVert;
					// Near the springline the lean is held at the same limit used on the walls.
					if (OffsetFromSides < MIN_OFFSET_SIDE_LOOKOUT && arcStart < -Math.PI / 2 + intersectAngle)
					{
						lookFromVert = -Math.PI / 2 + intersectAngle;
					}
					else
					{
						lookFromVert = arcStart;
					}
					p1.AssignFromAngles(lookFromVert, LookoutAngle, 1);
					aCol.Add(p1);
					//Now add the RHS monitoring the first arc position
					p1 = new PolarVector();
					// The right side mirrors the left in X and in lean.
					p1.StartPt.X = -(_Radius - OffsetFromSides) * Math.Sin(arcStart);
					p1.StartPt.Y = height;
					p1.StartPt.Z = 0;
					p1.AssignFromAngles(-lookFromVert, LookoutAngle, 1);
					aCol.Add(p1);
				}
				//Moving up in this section corresonds to increasing arcStart position (if arcstart is -PI/2, it is pointing at the 
				//leftmost boundary)
			}

			//If the final holes ends up directly in the middle on the 0.0 axis, do not add through
			//the right side with a -0.0 axis angle
			if (Math.Abs(arcStart) < 0.001)
			{
				height = (_Radius - OffsetFromSides) * Math.Cos(arcStart) + _Height;
				if (StopAt && height <= StopHeight + 0.05 || !StopAt)
				{
					PolarVector p1 = new PolarVector();
					p1.StartPt.X = (_Radius - OffsetFromSides) * Math.Sin(arcStart);
					p1.StartPt.Y = height;
					p1.StartPt.Z = 0;
					double lookFromVert = arcStart;
					p1.AssignFromAngles(lookFromVert, LookoutAngle, 1);
					aCol.Add(p1);
				}
			}
		}
    }
}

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
using DevExpress.XtraEditors;

namespace Galmevo.SPTunnels.Entities
{
	///<summary>
	///Models an ellipsoidial tunnel profile with major and minor axes
	///given at creation time
	///</summary>
	[XSerializable]
	public class TunnelProfileEllipse : TunnelProfileObject, IXmlSerializable
	{
		/// <summary>
		/// Semi-axes, not full widths: the profile runs from -_Major to _Major in X and from
		/// -_Minor to _Minor in Y.
		/// </summary>
		private double _Major = 5.0;
		private double _Minor = 5.0;

		///<summary>
		///Constructor, creates default starting profile.
		///</summary>
		public TunnelProfileEllipse() : base()
		{
			_ProfileType = ProfileTypeEnum.Ellipse;
		}

		public TunnelProfileEllipse(double major, double minor) : this()
		{
			_Major = major;
			_Minor = minor;
			InternalCreate();
		}

		/// <summary>
		/// Returns null instead of throwing for non-positive axes or a failed build, so callers
		/// must check for null.
		/// </summary>
		public static TunnelProfileEllipse ValidateAndCreate(double major, double minor)
		{
			if (major <= 0 || minor <= 0)
			{
				return null;
			}
			try
			{
				var result = new TunnelProfileEllipse(major, minor);
				return result;
			}
			catch(Exception)
			{
				return null;
			}
		}

		///<summary>
		///Internal create method, clears points and constructs an ellipse
		///</summary>
		public override void InternalCreate()
		{
			//Accuracy of 9 degrees between points
			const double step = Math.PI / (2 * 10);
			_Points.Clear();
			// Steps of π/20 give 40 points. Starting at 3π/2 puts the first point at (-_Major, 0),
			// the left marker.
			for (double angle = 0; angle < 2 * Math.PI; angle += step)
			{
				_Points.Add(new T3DVector(_Major * Math.Sin(3 * Math.PI / 2 + angle),
					_Minor * Math.Cos(3 * Math.PI / 2 + angle), 0.0));
			}
		}

		///<summary>
		///Override since we don't use _FloorStart for ellipses
		///</summary>
		public override T3DVector LeftMarker
		{
			get { return new T3DVector(-_Major, 0.0, 0.0); }
		}

		///<summary>
		///Override since we don't use _FloorEnd for ellipses.
		///</summary>
		public override T3DVector RightMarker
		{
			get { return new T3DVector(_Major, 0.0, 0.0); }
		}

		///<summary>
		///Returns the minor axis since this shape is routed to the max height there.
		///</summary>
		public override double ProfileMaxHeight()
		{
			return _Minor;
		}

		///<summary>
		///Tests whether point lies within the ellipsois curve
		///</summary>
		///<param name="x">X coordinate of test point</param>
		///<param name="y">Y coordinate of test point</param>
		///<returns>True if inside or on curve of ellipse, within tolerance, false otherwise</returns>
		public override bool IsPointInside(double x, double y)
		{
			// The names are swapped against their use, but the result is right: X is scaled by
			// _Major and Y by _Minor, each widened by the tolerance.
			double maj = _Minor + PTINSIDE_TOLERANCE;
			double min = _Major + PTINSIDE_TOLERANCE;
			return (x / min) * (x / min) + (y / maj) * (y / maj) <= 1.0;
		}

		///<summary>
		///Presents main title plus radius of each vertice.
		///</summary>
		protected override string ProfileOwnerTitle()
		{
            return string.Format(strResources.stEllipseProfileFormat,
                    UnitsMgr.Convert(_Major, UnitType.Length),
                    UnitsMgr.Convert(_Minor, UnitType.Length));
		}

		///<summary>
		///Returns thumbnail version of ellipse.
		///</summary>
		protected override Image GetThumbnail()
		{
			return new Bitmap(Resources.round_profile);
		}

		#region - IXmlSerializable implementation -------------------------
		///<summary>
		///Read object from XML
		///</summary>
		public override void ReadXml(XmlReader reader)
		{
			base.ReadXml(reader);
			XmlExtendedReader extReader = reader as XmlExtendedReader;

			_Major = extReader.ReadDouble("Major", _Major);
			_Minor = extReader.ReadDouble("Minor", _Minor);
			_OwnerID = extReader.ReadGuid("OwnerID");
			_ProfileType = (ProfileTypeEnum)extReader.ReadEnum("ProfileType", typeof(ProfileTypeEnum));
			if (_ProfileType == ProfileTypeEnum.None)
			{
				_ProfileType = ProfileTypeEnum.Ellipse;
			}
			// The points are not stored; they are rebuilt from the axes after loading.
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
			extWriter.WriteValue("Major", _Major);
			extWriter.WriteValue("Minor", _Minor);
			extWriter.WriteValue("OwnerID", _OwnerID);
			extWriter.WriteValue("ProfileType", _ProfileType);
		}
		#endregion

		///<summary>
		///Create a clone of this object
		///</summary>
		public override object Clone()
		{
			TunnelProfileEllipse result = new TunnelProfileEllipse();
			result.AssignData(this, UndoManager.AssignDataType.Clone);
			return result;
		}

		///<summary>
		///Allows parameters of a given object to be assigned to an existing class
		///</summary>
		///<param name="anObj">Object to which parameters are to be assigned to</param>
		public override void AssignData(object anObj, UndoManager.AssignDataType assignType)
		{
			if (!(anObj is TunnelProfileEllipse))
			{
				throw new ArgumentException("Attempted AssignData from non TunnelProfileEllipse object");
			}
			base.AssignData(anObj, assignType);
			var obj = anObj as TunnelProfileEllipse;

			_Major = obj._Major;
			_Minor = obj._Minor;
		}

		///<summary>
		///Uses tunnel profile ellipsoid routine to layout holes at a given spacing around the profile
		///offset from edge at angle to profile as specified.
		///</summary>
		///<param name="DesiredSpacing">Spacing of holes desired.</param>
		///<param name="OffsetFromSides">distance between holes and edge of profile.</param>
		///<param name="OffsetFromFloor">Ignored for ellipse profile.</param>
		///<param name="StopHeight">Top height at which holes will stop.</param>
		///<param name="LookoutAngle">Angle of holes from vertical with spacing at collar</param>
		///<param name="LookupAngle">Angle of holes from vertical with spacing at toe</param>
		///<param name="StopAt">Will holes stop at stop height? T/F</param>
		///<param name="offsetAngle">Alignment of perimeter holes (current rotation theta)</param>
		///<param name="aCol">List of polar vector to which we will add founds holes</param>
		///<param name="AchievedSpacing">Ouput achieved spacing for sample holes.</param>
		public override void GetPerimeterHoles(double DesiredSpacing, double OffsetFromSides,
			double OffsetFromFloor, double StopHeight, double LookOutAngle, double LookUpAngle,
			bool StopAt, double offsetAngle, List<PolarVector> aCol, out double AchievedSpacing)
		{
			// Shows a dialog and adds no holes when the offset is larger than the minor semi-axis,
			// which would make the inner ellipse degenerate.
			if (OffsetFromSides > _Minor)
			{
				XtraMessageBox.Show(strResources.stProfileEllipseOffsetWarning);
				AchievedSpacing = DesiredSpacing;
				return;
			}
			double periLength = SPTEllipseCalc.GetPerimeterLength(_Major - OffsetFromSides, _Minor - OffsetFromSides);
			//Calculate how many holes we need (start with 3 on CL), division must be exact though.
			var numHoles = Convert.ToInt32(periLength / DesiredSpacing);
			if (System.Math.Abs((periLength / numHoles) - DesiredSpacing) >
				System.Math.Abs(periLength / (numHoles + 1) - DesiredSpacing))
			{
				numHoles++;
			}
			//We know exactly how many we need, and where they go....
			AchievedSpacing = periLength / numHoles;
			//sum up 
			double distFromRHS = SPTEllipseCalc.GetDistanceAroundPerimeter(_Major -OffsetFromSides,
				_Minor - OffsetFromSides, offsetAngle);
			for (int i = 0; i < numHoles; i++)
			{
				//Calculate distance from rhs for this point.
				double distRHS = i * periLength / numHoles + distFromRHS;
				// Wraps the distance into [0, periLength] so the starting offset can push holes
				// past the seam.
				if (distRHS < 0) distRHS += periLength;
				if (distRHS > periLength) distRHS -= periLength;

				//Get point around ellipsoid profile
				double yPoint, zPoint, lookPt;
				var p = new PolarVector();
				SPTEllipseCalc.GetPointAroundPerimeter(_Major -OffsetFromSides, _Minor - OffsetFromSides, 
					distRHS, out yPoint, out zPoint);
				if (StopAt && zPoint > StopHeight) continue;
				p.StartPt.X = yPoint;
				p.StartPt.Y = zPoint;
				p.StartPt.Z = 0;
				if (p.StartPt.X == 0)
				{
					// On the vertical axis atan2 is replaced by a plain up or down direction.
					if (p.StartPt.Y > 0) lookPt = 0.0; else lookPt = Math.PI;
				}
				else
				{
					// Aims the hole along the ray from the centre, as a bearing measured from
					// vertical.
					lookPt = EVGeometricAlgor.LimitAngle(Math.PI / 2 - Math.Atan2(p.StartPt.Y, p.StartPt.X));
				}

				//Assign look angle, collar/toe, and add to collection
				p.AssignFromAngles(lookPt, LookOutAngle, 1.0);
				aCol.Add(p);
			}
		}

		///<summary>
		///Returns information to do with this profile as a string.  This is a generic user
		///entered profile, so this describes the height of the profile and actual leftmost disatnce
		///</summary>
		public override string GetStatusString()
		{
			string result = string.Format(strResources.stEllipseProfileStatus, 
				UnitsMgr.Convert(_Major, UnitType.Length).ToString("f1"), 
				UnitsMgr.Convert(_Minor, UnitType.Length).ToString("f1"));
			return result;
		}
	}
}

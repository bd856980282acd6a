/*
 * Models a horseshoe tunnel profile whose outline is rebuilt from two fields, _Radius and _Height.
 * Each request creates a fresh Horseshoe or HorseshoeOffset calculator from the current field
 * values, and that calculator supplies the perimeter points, the markers, the maximum height and
 * the floor hole positions. Perimeter holes are placed along the offset horseshoe by distance
 * along its outline. After either dimension changes, InternalCreate must run so that _Points
 * matches them; the sized constructor and ReadXml both call it. XML reading and writing, and
 * AssignData, handle the two dimensions after the base class has dealt with the points, owner ID
 * and tag.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using QuateLio;
using Galmevo.EVLibrary;
using static QuateLio.UndoManager;
using QuateLio;
using Galmevo.SPTunnels.Properties;
using Galmevo.SPTunnels.Classes;
using static Galmevo.SPTunnels.Classes.SPTHorseshoeCalc;
using Calnoza.Utils.IO;
using System.Xml.Serialization;
using System.Xml;

namespace Galmevo.SPTunnels.Entities
{
    [XSerializable()]
    public class TunnelProfileHorseshoe : TunnelProfileObject, IXmlSerializable
    {
        /// <summary>
        /// Both dimensions default to 5 until a constructor, ReadXml or AssignData sets them.
        /// </summary>
        private double _Radius = 5;
        private double _Height = 5;

        /// <summary>
        /// Angular step of 5 degrees in radians, used when sampling the curved parts of the
        /// perimeter.
        /// </summary>
        private const double angStep = 5 * Math.PI / 180;

        /// <summary>
        /// Does not call InternalCreate, so _Points stays empty until ReadXml or AssignData fills
        /// it; Clone relies on this constructor.
        /// </summary>
        public TunnelProfileHorseshoe()
        {
            _ProfileType = ProfileTypeEnum.Horseshoe;
        }

        public TunnelProfileHorseshoe(double radius, double height)
        {
            _ProfileType = ProfileTypeEnum.Horseshoe;
            _Radius = radius;
            _Height = height;
            InternalCreate();
        }

        /// <summary>
        /// Returns null instead of throwing, both for a non-positive dimension and for any
        /// exception raised while building the perimeter.
        /// </summary>
        public static TunnelProfileHorseshoe ValidateAndCreate(double radius, double height)
        {
            if (radius <= 0 || height <= 0) return null;

            try
            {
                TunnelProfileHorseshoe obj = new TunnelProfileHorseshoe(radius, height);
                return obj;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Builds a new calculator on each call, so results always follow the current fields; note
        /// the argument order is height, then radius.
        /// </summary>
        private Horseshoe GetHorseshoe()
        {
            return new Horseshoe(_Height, _Radius);
        }

        private HorseshoeOffset GetHorseshoe(double offset)
        {
            return new HorseshoeOffset(_Height, _Radius, offset);
        }


        /// <summary>
        /// Clearing first prevents old points from staying in the list when the perimeter is
        /// rebuilt.
        /// </summary>
        public override void InternalCreate()
        {
            _Points.Clear();
            _Points.AddRange(GetHorseshoe().MakePerimeter(angStep));
        }

        /// <summary>
        /// Fixed indices replace the base lookup of the point nearest each marker: point 1 is the
        /// start and point 0 is the end.
        /// </summary>
        public override int StartPoint
        {
            get
            {
                return 1;
            }
        }

        public override int EndPoint
        {
            get
            {
                return 0;
            }
        }

        public override T3DVector LeftMarker
        {
            get
            {
                return GetHorseshoe().LeftMarker;
            }
        }

        public override T3DVector RightMarker
        {
            get
            {
                return GetHorseshoe().RightMarker;
            }
        }

        /// <summary>
        /// Taken from the calculator rather than from a scan of _Points, so it does not depend on
        /// the angular step.
        /// </summary>
        public override double ProfileMaxHeight()
        {
            return GetHorseshoe().ProfileMaxHeight();
        }

        protected override string ProfileOwnerTitle()
        {
            // Formats height first and then radius, both converted to display length units.
            return string.Format(strResources.stHorseshoeProfileFormat, UnitsMgr.Convert(_Height, UnitType.Length), UnitsMgr.Convert(_Radius, UnitType.Length));
        }

        protected override Image GetThumbnail()
        {
            return new Bitmap(Resources.horseshoe_profile);
        }

        public override void ReadXml(XmlReader reader)
        {
            base.ReadXml(reader);
            XmlExtendedReader r = reader as XmlExtendedReader;

            // Each value falls back to the current field when it is absent, so defaults survive
            // older files.
            _Radius = r.ReadDouble("Radius", _Radius);
            _Height = r.ReadDouble("Height", _Height);

            _OwnerID = r.ReadGuid("OwnerID");

            _ProfileType = (ProfileTypeEnum)(r.ReadEnum("ProfileType", typeof(ProfileTypeEnum)));

            //convert to new version of profiles (online v2.5)
            if (_ProfileType == ProfileTypeEnum.None)
            {
                _ProfileType = ProfileTypeEnum.Horseshoe;
            }

            // Rebuilds the points from the dimensions, replacing any points the base ReadXml
            // loaded.
            InternalCreate();
        }

        public override void WriteXml(XmlWriter writer)
        {
            base.WriteXml(writer);
            XmlExtendedWriter w = writer as XmlExtendedWriter;

            // Written in the same order as ReadXml reads them.
            w.WriteValue("Radius", _Radius);
            w.WriteValue("Height", _Height);

            w.WriteValue("OwnerID", _OwnerID);

            w.WriteValue("ProfileType", _ProfileType);
        }

        public override object Clone()
        {
            TunnelProfileHorseshoe obj = new TunnelProfileHorseshoe();
            obj.AssignData(this, AssignDataType.Clone);
            return obj;
        }

        public override void AssignData(object anObj, AssignDataType assignType)
        {
            TunnelProfileHorseshoe thatObj = anObj as TunnelProfileHorseshoe;

            // A profile of any other type is rejected before the base copy runs, so a failed call
            // leaves this object unchanged.
            if (thatObj == null) throw new ArgumentException("Attempted AssignData from non TunnelProfileHorseshoe object");

            base.AssignData(anObj, assignType);

            // The base call has already deep-copied the points, so no InternalCreate is needed
            // here.
            _Radius = thatObj._Radius;
            _Height = thatObj._Height;
        }

        public override void GetFloorHoles(double desiredSpacing, double offsetFromSides, double offsetFromFloor, double lookDownAngle, bool spacingAtToe, double holeLength, List<PolarVector> aCol, out double achievedSpacing)
        {
            Horseshoe shoe = GetHorseshoe();

            achievedSpacing = desiredSpacing;

            double extra_spacing;
            // The toe allowance applies only when holes start within 0.5 of the floor. It equals
            // holeLength·tan(angle)/√2; for example, length 3 and angle 0.1 rad give about
            // 3·0.1003/1.414 ≈ 0.213.
            if (spacingAtToe && offsetFromFloor < 0.5)
            {
                extra_spacing = holeLength * Math.Sin(lookDownAngle) / Math.Cos(lookDownAngle) / Math.Sqrt(2);
            }
            else
            {
                extra_spacing = 0;
            }

            // achievedSpacing is refreshed inside the loop, so it keeps the desired value if the
            // calculator returns no holes.
            foreach (T3DVector pt in shoe.GetFloorHoles(desiredSpacing, offsetFromSides, offsetFromFloor, extra_spacing))
            {
                achievedSpacing = shoe._AchievedSpacing;
                // Length holeLength/cos(angle) keeps the horizontal reach of each inclined hole
                // equal to holeLength; horizontal angle π points every hole the same way.
                PolarVector polar = new PolarVector(pt, Math.PI, lookDownAngle, holeLength / Math.Cos(lookDownAngle));
                aCol.Add(polar);
            }

            // Near the floor, the two end holes are swung to plus or minus 135 degrees so they fan
            // into the corners. Asin(√2·sin a) keeps the vertical drop of the diagonal hole equal
            // to that of the straight ones. If √2·sin a exceeds 1, for angles above 45 degrees,
            // the result is NaN. An empty list returns with the desired spacing.
            if (aCol.Count == 0) return;

            if (offsetFromFloor < 0.5)
            {
                aCol[0].AssignFromAngles(-3 * Math.PI / 4, Math.Asin(Math.Sqrt(2) * Math.Sin(lookDownAngle)), aCol[0].Length);
                aCol[aCol.Count - 1].AssignFromAngles(3 * Math.PI / 4, Math.Asin(Math.Sqrt(2) * Math.Sin(lookDownAngle)), aCol[aCol.Count - 1].Length);
            }


            // Moves the first hole toward +X and the last toward −X by the toe allowance, pulling
            // both ends inward.
            if (spacingAtToe)
            {
                aCol[0].StartPt.X += extra_spacing;
                aCol[aCol.Count - 1].StartPt.X -= extra_spacing;
            }
        }

        public override void GetPerimeterHoles(double DesiredSpacing, double OffsetFromSides, double OffsetFromFloor, double StopHeight, double LookoutAngle, double LookupAngle, bool StopAt, double offsetAngle, List<PolarVector> aCol, out double AchievedSpacing)
        {
            // Each guard shows a warning, reports the desired spacing and adds no holes.
            if (OffsetFromSides > _Radius - 0.1)
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(strResources.stProfileHorseshoeWarning1);
                AchievedSpacing = DesiredSpacing;
                return;
            }

            if (StopAt && StopHeight >= _Height + _Radius)
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(strResources.stProfileHorseshoeWarning2);
                AchievedSpacing = DesiredSpacing;
                return;
            }

            // Rejects side offsets at which 2R − offset is no longer greater than √(R² + H²).
            if (2 * _Radius - OffsetFromSides <= Math.Sqrt(_Radius * _Radius + _Height * _Height))
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(strResources.stProfileHorseshoeWarning3);
                AchievedSpacing = DesiredSpacing;
                return;
            }

            HorseshoeOffset horseshoe = GetHorseshoe(OffsetFromSides);

            double fromL;
            double baseL;
            double adjusteddlength;
            double length2 = 0;
            // Spacing covers the perimeter distance from the floor offset height up to the stop
            // height. The count is rounded, raised to at least 1, then increased by one if that
            // gives a spacing closer to the desired one. For example, length 10 and desired 3 give
            // count 3, because 3.33 is nearer to 3 than 2.5 is, so the spacing is 3.33.
            if (StopAt)
            {
                fromL = horseshoe.GetPerimeterLengthToHeight(OffsetFromFloor);
                length2 = horseshoe.GetPerimeterLengthToHeight(StopHeight);
                baseL = length2 - fromL;
                adjusteddlength = Convert.ToInt32(baseL / DesiredSpacing);
                if (adjusteddlength == 0) adjusteddlength = 1;
                if (Math.Abs(baseL / adjusteddlength - DesiredSpacing) > Math.Abs(baseL / (adjusteddlength + 1) - DesiredSpacing)) adjusteddlength += 1;
                AchievedSpacing = baseL / adjusteddlength;
                adjusteddlength *= 2;
            }
            else
            {
                // The floor offset is removed at both ends of the partial perimeter.
                // Convert.ToInt32 uses banker's rounding, so 2.5 becomes 2.
                baseL = horseshoe.GetPartialPerimeterLength();
                fromL = horseshoe.GetPerimeterLengthToHeight(OffsetFromFloor);
                baseL = baseL - 2 * fromL;
                adjusteddlength = Convert.ToInt32(baseL / DesiredSpacing);
                if (Math.Abs(baseL / adjusteddlength - DesiredSpacing) > Math.Abs(baseL / (adjusteddlength + 1) - DesiredSpacing)) adjusteddlength += 1;
                AchievedSpacing = baseL / adjusteddlength;
            }

            // A spacing below 0.1 is replaced by the desired spacing; in the StopAt loop this
            // value is also the step.
            if (Math.Abs(AchievedSpacing) < 0.1)
            {
                AchievedSpacing = DesiredSpacing;
            }

            double X;
            double Y;
            if (StopAt)
            {
                // The do-while places at least one pair. It walks in steps of AchievedSpacing
                // until the stop length plus a 0.1 tolerance is passed.
                double length = fromL;
                do
                {
                    PolarVector aPtPolar = new PolarVector();
                    horseshoe.GetPointAroundPerimeter(length, out X, out Y);
                    aPtPolar.StartPt.X = X;
                    aPtPolar.StartPt.Y = Y;
                    aPtPolar.StartPt.Z = 0;

                    double horzAngle;
                    // Aims holes outward from the origin: (1,0) gives π/2 and (0,1) gives 0.
                    if (aPtPolar.StartPt.X == 0)
                    {
                        if (aPtPolar.StartPt.Y > 0)
                        {
                            horzAngle = 0;
                        }
                        else
                        {
                            horzAngle = Math.PI;
                        } // A hole cannot point directly upward if it is supposed to spread from the roof
                    }
                    else
                    {
                        horzAngle = EVGeometricAlgor.LimitAngle((Math.PI / 2) - Math.Atan2(aPtPolar.StartPt.Y, aPtPolar.StartPt.X));
                    }
                    aPtPolar.AssignFromAngles(horzAngle, LookoutAngle, 1);

                    // hole on the right side
                    aCol.Add(aPtPolar);

                    // hole on the left side
                    PolarVector bPtPolar = (PolarVector)aPtPolar.Clone();
                    // Mirrors across the Y axis; 2π minus the angle mirrors the direction to
                    // match.
                    bPtPolar.StartPt.X = -bPtPolar.StartPt.X;
                    bPtPolar.AssignFromAngles(2 * Math.PI - aPtPolar.HorzAngle(), LookoutAngle, 1);
                    aCol.Add(bPtPolar);

                    length += AchievedSpacing;
                } while (length <= length2 + 0.1);
            }
            else
            {
                // Places adjusteddlength+1 holes evenly from fromL to fromL+baseL along one
                // continuous span, so the holes are not mirrored and both ends are included.
                for (int i = 0; i <= adjusteddlength; i++)
                {
                    double length = i * baseL / adjusteddlength + fromL;
                    PolarVector aPtPolar = new PolarVector();
                    horseshoe.GetPointAroundPerimeter(length, out X, out Y);
                    aPtPolar.StartPt.X = X;
                    aPtPolar.StartPt.Y = Y;
                    aPtPolar.StartPt.Z = 0;
                    double horzAngle;
                    if (aPtPolar.StartPt.X == 0)
                    {
                        if (aPtPolar.StartPt.Y > 0)
                        {
                            horzAngle = 0;
                        }
                        else
                        {
                            horzAngle = Math.PI;
                        } // A hole cannot point directly upward if it is supposed to spread from the roof
                    }
                    else
                    {
                        horzAngle = EVGeometricAlgor.LimitAngle((Math.PI / 2) - Math.Atan2(aPtPolar.StartPt.Y, aPtPolar.StartPt.X));
                    }
                    aPtPolar.AssignFromAngles(horzAngle, LookoutAngle, 1);

                    // hole on both sides
                    aCol.Add(aPtPolar);
                }
            }

        }

        public override string GetStatusString()
        {
            // Shows height first and then radius, each to one decimal place with units.
            return string.Format(strResources.stHorseshoeProfileStatus, UnitsMgr.DisplayStrWithUnits(_Height, UnitType.Length, "f1"), UnitsMgr.DisplayStrWithUnits(_Radius, UnitType.Length, "f1"));
        }

    }
}

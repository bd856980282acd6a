/*
 * Models a tunnel cross-section with vertical side walls under a circular arch roof, built from a
 * radius, a peak height and a floor width, and lays out drill holes on it. ValidateAndCreate
 * screens the three dimensions before the constructor calls InternalCreate, which turns them into
 * the _Points outline. ReadXml and AssignData also replace the same three fields, and ReadXml
 * rebuilds the outline after loading. The arc is centred at (0, _PeakHeight - _Radius), so its top
 * sits exactly at _PeakHeight; the outline, the point test and the hole layouts all rely on that
 * centre. Floor holes are spaced along the floor line, and perimeter holes along the wall-and-arch
 * outline through SPTArchRoofCalc.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;

using Calnoza.Utils.IO;

using DevExpress.XtraEditors;

using Galmevo.EVLibrary;
using Galmevo.SPTunnels.Classes;
using Galmevo.SPTunnels.Properties;
using QuateLio;

namespace Galmevo.SPTunnels.Entities
{
    [XSerializable]
    public class TunnelProfileArchRoof : TunnelProfileObject, IXmlSerializable
    {
        /// <summary>
        /// Defaults describe a profile 6 wide with a 6 peak and a 4.4 radius, and last only until a
        /// constructor or ReadXml replaces them. The radius must exceed half the width, or the
        /// square roots in InternalCreate and IsPointInside get a negative argument.
        /// </summary>
        double _Radius = 4.4;
        double _PeakHeight = 6;
        double _Width = 6;

        /// <summary>
        /// Builds no outline, so Clone and deserialisation can fill in the dimensions first.
        /// </summary>
        public TunnelProfileArchRoof() : base()
        {
            _ProfileType = ProfileTypeEnum.ArchRoof;
        }

        /// <summary>
        /// Chains to the parameterless constructor for the profile type, then builds the outline
        /// from the given dimensions.
        /// </summary>
        public TunnelProfileArchRoof(double radius, double height, double width) : this()
        {
            _Radius = radius;
            _PeakHeight = height;
            _Width = width;
            InternalCreate();
        }

        /// <summary>
        /// Returns null instead of throwing: for any non-positive dimension, for a radius no larger
        /// than half the width (the arc could not span the floor), or when construction throws.
        /// Example: width 6 needs a radius above 3, so radius 3 gives null.
        /// </summary>
        public static TunnelProfileArchRoof ValidateAndCreate(double radius, double height, double width)
        {
            // The peak height of the arch is defined by the location of the arch
            // ends (i.e. the profile width) and the radius.
            // It will be negative for an arch roof that has a maximum width greater than the radius*2
            // Attempting to create a TunnelProfileArchRoof object with a negative PeakHeight cause a
            // fatal crash of the ShotPlus system - DO NOT ALLOW A NEGATIVE PEAK HEIGHT!

            if (width <= 0 || height <= 0 || radius <= 0)
            {
                return null;
            }
            else if (radius <= (width / 2))
            {
                return null;
            }

            try
            {
                return new TunnelProfileArchRoof(radius, height, width);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Rebuilds _Points from the three dimensions: both floor corners, then the left wall top,
        /// then arc points every 5 degrees, then the right wall top. With the defaults this gives 3
        /// + 17 + 1 = 21 points.
        /// </summary>
        public override void InternalCreate()
        {
            double angStep = Math.PI / 36;
            double x, y;

            double offsetX = _Width / 2;
            // offsetY is the rise of the arc over the chord spanning the walls, so walls stop at
            // _PeakHeight - offsetY. Defaults: sqrt(19.36 - 9) ≈ 3.219, offsetY ≈ 1.181, wall top
            // ≈ 4.819.
            double offsetY = _Radius - Math.Sqrt(_Radius * _Radius - offsetX * offsetX);

            // Clearing first keeps repeated calls from appending a second outline. The order fixes
            // the indices: 0 is the right floor corner and 1 the left one, which StartPoint and
            // EndPoint return.
            _Points.Clear();
            _Points.Add(new T3DVector(offsetX, 0, 0));
            _Points.Add(new T3DVector(-offsetX, 0, 0));
            _Points.Add(new T3DVector(-offsetX, _PeakHeight - offsetY, 0));

            // Angle the arc subtends between the two wall tops: defaults give 2·asin(3/4.4) ≈
            // 1.500 rad, about 86 degrees.
            double endAngle = 2 * Math.Asin(_Width / 2 / _Radius);
            double ang = -angStep;

            do
            {
                x = -offsetX;
                y = _PeakHeight - offsetY;

                // Each pass rotates the left wall top by the current negative angle about the arc
                // centre (0, _PeakHeight - _Radius), the same centre IsPointInside uses.
                EVGeometricAlgor.RotatePointAroundCentre(x, y, 0, _PeakHeight - _Radius, ang, out x, out y);
                _Points.Add(new T3DVector(x, y, 0));
                ang -= angStep;
            } while (ang > -endAngle);
            // The loop stops before reaching endAngle (with the defaults, after 17 steps ≈ 1.484
            // rad), so the right wall top is added explicitly to close the arc exactly.
            _Points.Add(new T3DVector(offsetX, _PeakHeight - offsetY, 0));
        }

        /// <summary>
        /// Indices into _Points: 1 is (-W/2, 0) and 0 is (W/2, 0).
        /// </summary>
        public override int StartPoint { get { return 1; } }
        public override int EndPoint { get { return 0; } }

        /// <summary>
        /// Markers sit on the floor line at plus or minus the radius.
        /// </summary>
        public override T3DVector LeftMarker { get { return new T3DVector(-_Radius, 0, 0); } }
        public override T3DVector RightMarker { get { return new T3DVector(_Radius, 0, 0); } }

        /// <summary>
        /// The arc centre lies at _PeakHeight - _Radius, so its highest point is exactly
        /// _PeakHeight.
        /// </summary>
        public override double ProfileMaxHeight()
        {
            return _PeakHeight;
        }

        protected override string ProfileOwnerTitle()
        {
            return string.Format(strResources.stArchRoofProfileFormat,
                     UnitsMgr.Convert(_PeakHeight, UnitType.Length),
                     UnitsMgr.Convert(_Radius, UnitType.Length),
                     UnitsMgr.Convert(_Width, UnitType.Length));
        }

        protected override Image GetThumbnail()
        {
            return new Bitmap(Resources.archroofprofile);
        }

        /// <summary>
        /// Each dimension falls back to its current value when absent. The outline is rebuilt at
        /// the end because this class writes only the dimensions, not the points.
        /// </summary>
        public override void ReadXml(XmlReader reader)
        {
            base.ReadXml(reader);
            // Expects an XmlExtendedReader; the as cast yields null for any other reader type.
            var xReader = reader as XmlExtendedReader;

            _Radius = xReader.ReadDouble("Radius", _Radius);
            _PeakHeight = xReader.ReadDouble("PeakHeight", _PeakHeight);
            _Width = xReader.ReadDouble("Width", _Width);
            _OwnerID = xReader.ReadGuid("OwnerID");

            _ProfileType = (ProfileTypeEnum)xReader.ReadEnum("ProfileType", typeof(ProfileTypeEnum));


            if (_ProfileType == ProfileTypeEnum.None)
            {
                //using default from creator.  If it was None, it was stored using the old enum style
                _ProfileType = ProfileTypeEnum.ArchRoof;
            }

            InternalCreate();
        }

        /// <summary>
        /// Names and order match what ReadXml reads back, so change both together.
        /// </summary>
        public override void WriteXml(XmlWriter writer)
        {
            base.WriteXml(writer);
            var xWriter = writer as XmlExtendedWriter;
            xWriter.WriteValue("Radius", _Radius);
            xWriter.WriteValue("PeakHeight", _PeakHeight);
            xWriter.WriteValue("Width", _Width);
            xWriter.WriteValue("OwnerID", _OwnerID);

            xWriter.WriteValue("ProfileType", _ProfileType);
        }

        /// <summary>
        /// Starts from an empty instance and lets AssignData copy the base state and the
        /// dimensions.
        /// </summary>
        public override object Clone()
        {
            TunnelProfileObject res = new TunnelProfileArchRoof();
            res.AssignData(this, UndoManager.AssignDataType.Clone);
            return res;
        }

        /// <summary>
        /// Throws before base.AssignData runs, so a source of another profile type leaves this
        /// object untouched by this method.
        /// </summary>
        public override void AssignData(object anObj, UndoManager.AssignDataType assignType)
        {
            TunnelProfileArchRoof lProfile = (anObj as TunnelProfileArchRoof);
            if (lProfile == null) { throw new ArgumentException("Attempted AssignData from non TunnelProfileArchRoof object"); }

            base.AssignData(anObj, assignType);

            _Radius = lProfile._Radius;
            _PeakHeight = lProfile._PeakHeight;
            _Width = lProfile._Width;
        }

        /// <summary>
        /// Example with the defaults: (0, 5.9) is above the 4.819 wall top, yy = 4.3, and 18.49 ≤
        /// 19.36, so it is inside. (0, 6.1) gives 20.25 and is outside.
        /// </summary>
        public override bool IsPointInside(double x, double y)
        {
            // Rejects points outside the walls or below the floor before the wall and
            // arc tests.
            if (Math.Abs(x) > _Width / 2 || y < 0) return false;

            double offsetX = _Width / 2;
            double offsetY = _Radius - Math.Sqrt(_Radius * _Radius - offsetX * offsetX);

            if (y < _PeakHeight - offsetY)
                return true;            // Point is inside tall sides of tunnel

            // yy is the height above the arc centre, so the test is distance from the centre
            // against the radius.
            double yy = y - (_PeakHeight - _Radius);
            return (x * x + yy * yy <= (_Radius * _Radius));    // Is point within curved top radius segment?
        }

        public override void GetFloorHoles(double DesiredSpacing, double OffsetFromSides, double OffsetFromFloor,
            double LookDownAngle, bool SpacingAtToe, double HoleLength, List<PolarVector> aCol, out double AchievedSpacing)
        {
            // With spacing measured at the toe and holes near the floor (offset under 0.5), each end
            // hole is pushed out sideways by its toe displacement along a 45 degree lookout. That
            // displacement is HoleLength·tan(LookDownAngle)/√2.
            double offsetBack = (SpacingAtToe && OffsetFromFloor < 0.5) ? HoleLength * Math.Sin(LookDownAngle) / Math.Cos(LookDownAngle) / Math.Sqrt(2) : 0;
            double floatProfileWidth = (_Width - OffsetFromSides * 2 + 2 * offsetBack);
            // Convert.ToInt32 rounds halves to even. A result of 0 makes the next division
            // infinite, which the comparison then bumps to 1.
            int holeCount = Convert.ToInt32(floatProfileWidth / DesiredSpacing);

            // Moves to one more gap when that brings the spacing closer to the request. Example:
            // width 6, side offset 0.2, no offsetBack, spacing 1: 5.6 rounds to 6 gaps (0.933
            // spacing), and 7 gaps (0.8) is further off, so 6 stays.
            if (Math.Abs(floatProfileWidth / holeCount - DesiredSpacing) > Math.Abs(floatProfileWidth / (holeCount + 1) - DesiredSpacing))
                holeCount++;

            AchievedSpacing = floatProfileWidth / holeCount;

            // Places holeCount + 1 holes for holeCount gaps. In the example above that is 7 holes,
            // from x = 2.8 down to -2.8.
            for (int i = 1; i <= holeCount + 1; i++)
            {
                double horzLookout, vertLookdown;

                PolarVector aVect = new PolarVector();
                // Holes start at the right side and step left, so the width widened by offsetBack
                // spreads evenly.
                aVect.StartPt.X = _Width / 2 + offsetBack - OffsetFromSides - AchievedSpacing * (i - 1);
                aVect.StartPt.Y = OffsetFromFloor;
                aVect.StartPt.Z = 0;

                // The rightmost hole near the floor is pulled back to the side offset and aimed at
                // 3π/4, halfway between the π used for middle holes and the π/2 that the perimeter
                // code gives a point on +x.
                if (i == 1 && OffsetFromFloor < 0.5)
                {
                    if (SpacingAtToe) aVect.StartPt.X -= offsetBack;
                    horzLookout = 3 * Math.PI / 4;
                    // √2·sin(LookDownAngle) must stay at or below 1, meaning a look-down of at
                    // most π/4, for Asin to give a real angle.
                    vertLookdown = Math.Asin(Math.Sqrt(2) * Math.Sin(LookDownAngle));
                }
                else if (i == holeCount + 1 && OffsetFromFloor < 0.5)
                {
                    // The leftmost hole mirrors the first, aimed at 5π/4 toward the left corner.
                    if (SpacingAtToe) aVect.StartPt.X += offsetBack;
                    horzLookout = Math.PI + Math.PI / 4;
                    vertLookdown = Math.Asin(Math.Sqrt(2) * Math.Sin(LookDownAngle));
                }
                else
                {
                    // Middle holes, and all holes when OffsetFromFloor is 0.5 or more, point
                    // straight at π with the requested look-down.
                    horzLookout = Math.PI;
                    vertLookdown = LookDownAngle;
                }

                aVect.AssignFromAngles(horzLookout, vertLookdown, 1);
                aCol.Add(aVect);
            }
        }

        public override void GetPerimeterHoles(double DesiredSpacing, double OffsetFromSides, double OffsetFromFloor,
            double StopHeight, double LookoutAngle, double LookupAngle, bool StopAt, double offsetAngle, List<PolarVector> aCol, out double AchievedSpacing)
        {
            // Each rejected setting shows a warning, adds no holes and reports the requested
            // spacing as achieved.
            if (OffsetFromSides > _Radius - 0.1)
            {
                XtraMessageBox.Show(strResources.stProfileArchRoofWarning1);
                AchievedSpacing = DesiredSpacing;
                return;
            }
            if (StopAt && StopHeight >= _PeakHeight)
            {
                XtraMessageBox.Show(strResources.stProfileArchRoofWarning2);
                AchievedSpacing = DesiredSpacing;
                return;
            }

            int totalCount;
            double initLen;
            double tempLen = 0;
            double perimeterLength = 0;

            // With StopAt, spacing is worked out over one side only, from the floor-offset height
            // up to StopHeight, and each placed hole is mirrored.
            if (StopAt)
            {
                initLen = SPTArchRoofCalc.GetPerimeterLengthToHeight(
                              _Radius, _PeakHeight, _Width, OffsetFromSides, OffsetFromFloor);

                tempLen = SPTArchRoofCalc.GetPerimeterLengthToHeight(
                              _Radius, _PeakHeight, _Width, OffsetFromSides, StopHeight);

                double LimitLen = tempLen - initLen;

                totalCount = Convert.ToInt32(LimitLen / DesiredSpacing);
                // A zero count is raised to 1 so the divisions below stay finite.
                if (totalCount == 0) { totalCount = 1; }

                if (Math.Abs(LimitLen / totalCount - DesiredSpacing) >
                    Math.Abs(LimitLen / (totalCount + 1) - DesiredSpacing))
                    totalCount++;

                AchievedSpacing = LimitLen / totalCount;
                totalCount *= 2; // two sides and fixed spacing
            }
            else
            {
                perimeterLength = SPTArchRoofCalc.GetPartialPerimeterLength(
                                             _Radius, _PeakHeight, _Width, OffsetFromSides);

                initLen = SPTArchRoofCalc.GetPerimeterLengthToHeight(
                              _Radius, _PeakHeight, _Width, OffsetFromSides, OffsetFromFloor);
                // Drops the part below the floor offset on both sides, leaving the length that
                // runs up one wall, over the crown and down the other.
                perimeterLength -= 2 * initLen;  // take of Rock perimeter

                // A zero count makes the first division infinite, and the comparison then raises
                // it to 1.
                totalCount = Convert.ToInt32(perimeterLength / DesiredSpacing);
                if (Math.Abs(perimeterLength / totalCount - DesiredSpacing) >
                    Math.Abs(perimeterLength / (totalCount + 1) - DesiredSpacing))
                    totalCount++;

                AchievedSpacing = perimeterLength / totalCount;
            }

            // Spacing under 0.1 falls back to the requested value, which also keeps the StopAt
            // loop from taking tiny steps.
            if (Math.Abs(AchievedSpacing) < 0.1) { AchievedSpacing = DesiredSpacing; }

            double x, y, horzLookout;
            if (StopAt)
            {
                // Walks up one side from the floor-offset height, in steps of the achieved spacing
                // along the perimeter.
                double rim = initLen;
                do
                {
                    SPTArchRoofCalc.GetPointAroundPerimeter(_Radius, _PeakHeight, _Width,
                        OffsetFromSides, rim, out x, out y);

                    PolarVector aVect = new PolarVector();
                    aVect.StartPt.X = x;
                    aVect.StartPt.Y = y;
                    aVect.StartPt.Z = 0;
                    // Atan2 is not used on the vertical axis: straight up gets 0 and straight down
                    // gets π.
                    if (aVect.StartPt.X == 0) { horzLookout = aVect.StartPt.Y > 0 ? 0 : Math.PI; }
                    else
                    {
                        // π/2 - atan2(y, x) gives 0 straight up and π/2 toward +x, aiming each
                        // hole outward from the origin.
                        horzLookout = EVGeometricAlgor.LimitAngle(Math.PI / 2 - Math.Atan2(aVect.StartPt.Y, aVect.StartPt.X));
                    }
                    aVect.AssignFromAngles(horzLookout, LookoutAngle, 1);
                    aCol.Add(aVect);

                    // Opposite side
                    PolarVector bVect = (PolarVector)aVect.Clone();
                    bVect.StartPt.X = -bVect.StartPt.X;
                    // The opposite-side hole sits at -x with the horizontal angle reflected as 2π
                    // minus the first hole's angle.
                    bVect.AssignFromAngles(2 * Math.PI - aVect.HorzAngle(), LookoutAngle, 1);
                    aCol.Add(bVect);
                    // The loop test allows 0.1 past tempLen, so summed spacing error still lets
                    // the last hole land at StopHeight.
                    rim += AchievedSpacing;

                } while (rim <= tempLen + 0.1);
            }
            else
            {
                // Places totalCount + 1 holes evenly from initLen across the crown to the matching
                // height on the other side, with the spacing recomputed from the counts rather
                // than from AchievedSpacing.
                for (int i = 0; i <= totalCount; i++)
                {
                    double rim = i * perimeterLength / totalCount + initLen;
                    PolarVector aVect = new PolarVector();

                    SPTArchRoofCalc.GetPointAroundPerimeter(_Radius, _PeakHeight, _Width,
                        OffsetFromSides, rim, out x, out y);
                    aVect.StartPt.X = x;
                    aVect.StartPt.Y = y;
                    aVect.StartPt.Z = 0;
                    if (aVect.StartPt.X == 0)
                    {
                        horzLookout = aVect.StartPt.Y > 0 ? 0 : Math.PI;
                    }
                    else
                    {
                        horzLookout = EVGeometricAlgor.LimitAngle(Math.PI / 2 - Math.Atan2(aVect.StartPt.Y, aVect.StartPt.X));
                    }
                    aVect.AssignFromAngles(horzLookout, LookoutAngle, 1);
                    aCol.Add(aVect);
                }
            }
        }

        public override string GetStatusString()
        {
            return string.Format(strResources.stArchRoofProfileStatus,
                        UnitsMgr.DisplayStrWithUnits(_PeakHeight, UnitType.Length, "f1"),
                        UnitsMgr.DisplayStrWithUnits(_Radius, UnitType.Length, "f1"),
                        UnitsMgr.DisplayStrWithUnits(_Width, UnitType.Length, "f1"));
        }

    }
}

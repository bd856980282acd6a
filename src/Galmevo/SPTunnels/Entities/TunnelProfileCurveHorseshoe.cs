/*
 * Models a horseshoe-style tunnel section described by two heights, two radii and a width, and
 * hands all geometry to CurveHorseshoe and CurveHorseshoeOffset from SPTCurveHorseshoeCalc. Each
 * geometric query builds a fresh helper from the current five fields, so the outline, markers and
 * maximum height follow the latest values. InternalCreate stores the helper's perimeter in _Points
 * and runs after construction, ReadXml and AssignData. ValidateAndCreate and the perimeter-hole
 * guards reject settings that the helpers' ValidSettings refuse, before any geometry is computed.
 * The hole methods turn the helper's points into PolarVector holes, adjusting the corner floor
 * holes and mirroring perimeter angles on the negative-x side.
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
using static Galmevo.SPTunnels.Classes.SPTCurveHorseshoeCalc;
using Galmevo.SPTunnels.Properties;
using QuateLio;

namespace Galmevo.SPTunnels.Entities
{
    [XSerializable]
    public class TunnelProfileCurveHorseshoe : TunnelProfileObject, IXmlSerializable
    {
        /// <summary>
        /// Defaults hold only until a constructor, ReadXml or AssignData replaces them.
        /// </summary>
        double _Height1 = 5;
        double _Height2 = 2;
        double _Radius1 = 4;
        double _Radius2 = 4;
        double _Width = 4;
        /// <summary>
        /// A 5 degree step for the outline: 72 steps to a full turn.
        /// </summary>
        const double angStep = Math.PI / 36;

        public TunnelProfileCurveHorseshoe() : base()
        {
            _ProfileType = ProfileTypeEnum.HorseshoeCurve;
        }

        public TunnelProfileCurveHorseshoe(double height1, double height2, double radius1, double radius2, double width) : this()
        {
            _Radius1 = radius1;
            _Radius2 = radius2;
            _Height1 = height1;
            _Height2 = height2;
            _Width = width;
            InternalCreate();
        }

        /// <summary>
        /// Returns null instead of throwing for any non-positive value, for combinations
        /// CurveHorseshoe.ValidSettings rejects, or when construction throws.
        /// </summary>
        public static TunnelProfileCurveHorseshoe ValidateAndCreate(double height1, double height2, double radius1, double radius2, double width)
        {
            // The bottom height of the horseshoe is defined by the location of the horseshoe
            // ends (i.e. the profile width) and the curve radius.
            // The profile could be globally invalid (e.g. foo1: Width=21 mts, Radius=11 mts, BottomH=4.55)
            // or partially invalid (e.g. foo2: Width=21 mts, R1=11 mts, R2=.55 mts, BottomH=4.55).
            // Attempting to create a TunnelProfileHorseshoeCurve object as in the above samples
            // would cause a fatal crash of the ShotPlus system - DO NOT ALLOW INVALID SETTINGS!

            if (width <= 0 || height1 <= 0 || height2 <= 0 || radius1 <= 0 || radius2 <= 0)
            {
                return null;
            }
            if (!CurveHorseshoe.ValidSettings(height1, height2, radius1, radius2, width))
            {
                return null;
            }

            try
            {
                return new TunnelProfileCurveHorseshoe(height1, height2, radius1, radius2, width);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Built on every call and never cached, so changes to the fields take effect at once.
        /// </summary>
        CurveHorseshoe GetHorseshoe()
        {
            return new CurveHorseshoe(_Height1, _Height2, _Radius1, _Radius2, _Width);
        }

        /// <summary>
        /// Variant carrying an offset; GetPerimeterHoles passes the side offset as this value.
        /// </summary>
        CurveHorseshoeOffset GetHorseshoe(double offset)
        {
            return new CurveHorseshoeOffset(_Height1, _Height2, _Radius1, _Radius2, _Width, offset);
        }

        /// <summary>
        /// Clearing first replaces, rather than extends, any earlier outline.
        /// </summary>
        public override void InternalCreate()
        {
            _Points.Clear();
            _Points.AddRange(GetHorseshoe().MakePerimeter(angStep));
        }

        public override int StartPoint { get { return 1; } }
        public override int EndPoint { get { return 0; } }

        public override T3DVector LeftMarker { get { return GetHorseshoe().LeftMarker; } }
        public override T3DVector RightMarker { get { return GetHorseshoe().RightMarker; } }

        public override double ProfileMaxHeight()
        {
            return GetHorseshoe().ProfileMaxHeight();
        }

        protected override string ProfileOwnerTitle()
        {
            return string.Format(strResources.stCurveHorseshoeProfileFormat,
                        UnitsMgr.Convert(_Height1, UnitType.Length),
                        UnitsMgr.Convert(_Height2, UnitType.Length),
                        UnitsMgr.Convert(_Radius1, UnitType.Length),
                        UnitsMgr.Convert(_Radius2, UnitType.Length),
                        UnitsMgr.Convert(_Width, UnitType.Length));
        }

        protected override Image GetThumbnail()
        {
            return new Bitmap(Resources.horseshoe_profile);
        }

        /// <summary>
        /// Field names and read order mirror WriteXml, so change both together. The outline is
        /// rebuilt from the dimensions at the end.
        /// </summary>
        public override void ReadXml(XmlReader reader)
        {
            base.ReadXml(reader);
            var xReader = reader as XmlExtendedReader;

            _Radius1 = xReader.ReadDouble("Radius", _Radius1);
            _Radius2 = xReader.ReadDouble("Radius", _Radius2);
            _Height1 = xReader.ReadDouble("Height", _Height1);
            _Height2 = xReader.ReadDouble("Height", _Height2);
            _Width = xReader.ReadDouble("Width", _Width);
            _OwnerID = xReader.ReadGuid("OwnerID");
            _ProfileType = (ProfileTypeEnum)xReader.ReadEnum("ProfileType", typeof(ProfileTypeEnum));

            if (_ProfileType == ProfileTypeEnum.None)
            {
                //using default from creator.  If it was None, it was stored using the old enum style
                _ProfileType = ProfileTypeEnum.HorseshoeCurve;
            }

            InternalCreate();
        }

        public override void WriteXml(XmlWriter writer)
        {
            base.WriteXml(writer);
            var xWriter = writer as XmlExtendedWriter;

            xWriter.WriteValue("Radius", _Radius1);
            xWriter.WriteValue("Radius", _Radius2);
            xWriter.WriteValue("Height", _Height1);
            xWriter.WriteValue("Height", _Height2);
            xWriter.WriteValue("Width", _Width);
            xWriter.WriteValue("OwnerID", _OwnerID);

            xWriter.WriteValue("ProfileType", _ProfileType);
        }

        public override object Clone()
        {
            TunnelProfileObject res = new TunnelProfileCurveHorseshoe();
            res.AssignData(this, UndoManager.AssignDataType.Clone);
            return res;
        }

        /// <summary>
        /// Copies the dimensions after the base data and rebuilds the outline, so a clone's points
        /// match its dimensions.
        /// </summary>
        public override void AssignData(object anObj, UndoManager.AssignDataType assignType)
        {
            TunnelProfileCurveHorseshoe lProfile = (anObj as TunnelProfileCurveHorseshoe);
            if (lProfile == null) { throw new ArgumentException("Attempted AssignData from non TunnelProfileCurveHorseshoe object"); }

            base.AssignData(anObj, assignType);

            _Radius1 = lProfile._Radius1;
            _Radius2 = lProfile._Radius2;
            _Height1 = lProfile._Height1;
            _Height2 = lProfile._Height2;
            _Width = lProfile._Width;

            InternalCreate();
        }

        public override string GetStatusString()
        {
            return string.Format(strResources.stCurveHorseshoeProfileStatus,
                        UnitsMgr.DisplayStrWithUnits(_Height1, UnitType.Length, "f1"),
                        UnitsMgr.DisplayStrWithUnits(_Height2, UnitType.Length, "f1"),
                        UnitsMgr.DisplayStrWithUnits(_Radius1, UnitType.Length, "f1"),
                        UnitsMgr.DisplayStrWithUnits(_Radius2, UnitType.Length, "f1"),
                        UnitsMgr.DisplayStrWithUnits(_Width, UnitType.Length, "f1"));
        }

        /// <summary>
        /// Floor positions come from the helper, and only the holes added by this call are adjusted
        /// afterwards.
        /// </summary>
        public override void GetFloorHoles(double desiredSpacing, double offsetFromSides, double offsetFromFloor,
            double lookDownAngle, bool spacingAtToe, double holeLength, List<PolarVector> aCol, out double achievedSpacing)
        {
            CurveHorseshoe hs = GetHorseshoe();
            achievedSpacing = desiredSpacing;

            // Toe displacement of a corner hole: holeLength 3 at 0.1 rad gives 3·0.1003/1.414 ≈
            // 0.213. It is zero unless spacing is at the toe and the holes are within 0.5 of the
            // floor.
            double offsetBack = (spacingAtToe && offsetFromFloor < 0.5) 
                ? holeLength * Math.Sin(lookDownAngle) / Math.Cos(lookDownAngle) / Math.Sqrt(2)
                : 0;

            // aCol may already hold holes, so the index of the first new one is kept for the
            // corner fixes.
            int first = aCol.Count;
            foreach (T3DVector pt in hs.GetFloorHoles(desiredSpacing, offsetFromSides, offsetFromFloor, (double)offsetBack))
            {
                // Read inside the loop, so when the helper yields no points the result stays at
                // desiredSpacing.
                achievedSpacing = hs._AchievedSpacing;
                // Length holeLength / cos(lookDownAngle) makes the hole reach holeLength
                // horizontally: 3 at 0.2 rad gives about 3.06.
                PolarVector aVect = new PolarVector(pt, Math.PI, lookDownAngle, holeLength / Math.Cos(lookDownAngle));
                aCol.Add(aVect);
            }

            // The corner adjustments apply only to floor holes produced by this call.
            if (offsetFromFloor < 0.5 && aCol.Count > first) // outer holes dirting agains sides of Rock 
            {
                // The first and last new holes are turned toward their corners, at -3π/4 and 3π/4,
                // with the same steeper look-down as the arch profile. This needs lookDownAngle of
                // at most π/4 for Asin.
                aCol[first].AssignFromAngles(-3 * Math.PI / 4, Math.Asin(Math.Sqrt(2) * Math.Sin(lookDownAngle)), aCol[first].Length);

                aCol[aCol.Count - 1].AssignFromAngles(3 * Math.PI / 4, Math.Asin(Math.Sqrt(2) * Math.Sin(lookDownAngle)), aCol[aCol.Count - 1].Length);
            }

            // Moves the two corner collars inward by offsetBack; offsetBack is 0 when holes are
            // 0.5 or more above the floor, so nothing moves then.
            if (spacingAtToe && aCol.Count > first)
            {
                aCol[first].StartPt.X += (double)offsetBack;
                aCol[aCol.Count - 1].StartPt.X -= (double)offsetBack;
            }
        }

        public override void GetPerimeterHoles(double desiredSpacing, double offsetFromSides, double offsetFromFloor,
            double stopHeight, double lookoutAngle, double LookupAngle, bool stopAt, double offsetAngle, List<PolarVector> aCol, out double achievedSpacing)
        {
            // Any failed check shows a warning, adds no holes and reports the requested spacing as
            // achieved.
            if (offsetFromSides > _Radius1 - 0.1 || offsetFromSides > _Radius2 - 0.1)
            {
                XtraMessageBox.Show(strResources.stProfileHorseshoeWarning1);
                achievedSpacing = desiredSpacing;
                return;
            }
            if (stopAt && stopHeight >= _Height1 + _Height2)
            {
                XtraMessageBox.Show(strResources.stProfileHorseshoeWarning2);
                achievedSpacing = desiredSpacing;
                return;
            }
            // Checks that the side offset still leaves a buildable inset outline before
            // CurveHorseshoeOffset is used.
            if (!CurveHorseshoeOffset.ValidSettings(_Height1, _Height2, _Radius1, _Radius2, _Width, offsetFromSides))
            {
                XtraMessageBox.Show(strResources.stProfileInvalidConfiguration);
                achievedSpacing = desiredSpacing;
                return;
            }

            // The perimeter is inset by offsetFromSides, so the points come back already at the
            // collar positions.
            CurveHorseshoeOffset hs = GetHorseshoe(offsetFromSides);

            foreach (T3DVector pt in hs.GetPerimeterPoints(desiredSpacing, offsetFromFloor, stopAt, stopHeight))
            {
                double horz;
                // Atan2 is not used on the vertical axis: straight up gets 0 and straight down
                // gets π.
                if (pt.X == 0)
                {
                    horz = pt.Y > 0 ? 0 : Math.PI;
                }
                else
                {
                    // The angle is found from |x| and reflected for negative x, so the two sides
                    // match. (2, 2) gives π/4 and (-2, 2) gives 7π/4.
                    horz = EVGeometricAlgor.LimitAngle(Math.PI / 2 - Math.Atan2(pt.Y, Math.Abs(pt.X)));
                    if (pt.X < 0) horz = 2 * Math.PI - horz;
                }
                aCol.Add(new PolarVector(pt, horz, lookoutAngle, 1));
            }
            // Read after the loop, once the helper has produced all the points.
            achievedSpacing = hs._AchievedSpacing;
        }
    }
}

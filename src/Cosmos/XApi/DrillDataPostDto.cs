/*
 * Turns a hole's drilled data into a drill data post and compares stored drill data with such a
 * post. FromSPHole first rejects holes that fail IsValidToSend. It then picks one of three forms:
 * collar-toe when both drilled ends are known, collar-bearing when the drilled angle, bearing and
 * length are all set, and otherwise collar-bearing with the hole's non-drilled values filling any
 * gaps. AreEqual matches names and collar, then compares the two bearing forms field by field
 * within tolerances, or else reduces both sides to a toe position. IsCompleteDrillData stands
 * alone and is not called here.
 */
using System;
using System.Linq;
using System.Text;
using Cosmos.Holes.Contracts.Post;
using Cosmos.Holes.Contracts;

using QuateLio;

namespace Cosmos.XApi
{
    public static class DrillDataPostDto
    {
        /// <summary>
        /// Returns null when IsValidToSend fails or when neither a drilled length nor a drilled
        /// collar exists. The branch order sets priority: a hole with a drilled collar and toe
        /// always posts the collar-toe form, even if drilled angles are also set.
        /// </summary>
        internal static DrillDataPost FromSPHole(Galmevo.SPCommon.SPHole x)
        {
            if (!IsValidToSend(x))
                return null;

            if ((x.DrilledCoords != null) && (x.DrilledToe != null))
            {
                // Diameter prefers MeasuredDiameter over Diameter and is scaled by 1E-3, so 115
                // becomes 0.115. With no DrillDataUtc, TimeOccurred falls back to five minutes
                // before local now, converted to UTC.
                return new CollarToeDrillDataPost()
                {
                    Collar = PositionPostDto.FromT3DVector(x.DrilledCoords),

                    Diameter = (decimal)((x.MeasuredDiameter ?? x.Diameter) * 1E-3),

                    HoleName = x.HoleID,

                    RedrillOf = x.RedrillOf?.HoleID,

                    TimeOccurred = (x.DrillDataUtc ?? DateTime.Now.Subtract(TimeSpan.FromMinutes(5))).ToUniversalTime(),

                    Toe = PositionPostDto.FromT3DVector(x.DrilledToe),

                    Type = DrillDataType.Actual
                };
            }

            // Reached only without a drilled toe. Angle and bearing pass through UnitsMgr.Convert
            // with UnitType.Angle before being cast to decimal.
            if ((x.DrilledCoords != null) && x.DrilledAngle.HasValue && x.DrilledBearing.HasValue && x.DrilledLength.HasValue)
            {
                return new CollarBearingDrillDataPost()
                {
                    Angle = (decimal)QuateLio.UnitsMgr.Convert(x.DrilledAngle.Value, UnitType.Angle),

                    Bearing = (decimal)QuateLio.UnitsMgr.Convert(x.DrilledBearing.Value, UnitType.Angle),

                    Collar = PositionPostDto.FromT3DVector(x.DrilledCoords),

                    Diameter = (decimal)((x.MeasuredDiameter ?? x.Diameter) * 1E-3),

                    HoleName = x.HoleID,

                    Length = (decimal)x.DrilledLength.Value,

                    RedrillOf = x.RedrillOf?.HoleID,

                    TimeOccurred = (x.DrillDataUtc ?? DateTime.Now.Subtract(TimeSpan.FromMinutes(5))).ToUniversalTime(),

                    Type = DrillDataType.Actual
                };
            }

            // Partial drilled data: each missing drilled collar, angle, bearing or length is
            // replaced by Coords, Angle, Bearing or Length. For example, a hole with only
            // DrilledLength set posts that length with its Coords, Angle and Bearing.
            if ((x.DrilledLength != null) || (x.DrilledCoords != null))
            {
                return new CollarBearingDrillDataPost()
                {
                    Angle = (decimal)QuateLio.UnitsMgr.Convert(x.DrilledAngle ?? x.Angle, UnitType.Angle),

                    Bearing = (decimal)QuateLio.UnitsMgr.Convert(x.DrilledBearing ?? x.Bearing, UnitType.Angle),

                    Collar = PositionPostDto.FromT3DVector(x.DrilledCoords ?? x.Coords),

                    Diameter = (decimal)((x.MeasuredDiameter ?? x.Diameter) * 1E-3),

                    HoleName = x.HoleID,

                    Length = (decimal)(x.DrilledLength ?? x.Length),

                    RedrillOf = x.RedrillOf?.HoleID,

                    TimeOccurred = (x.DrillDataUtc ?? DateTime.Now.Subtract(TimeSpan.FromMinutes(5))).ToUniversalTime(),

                    Type = DrillDataType.Actual,
                };
            }

            // Nothing drilled was recorded, so no post is built.
            return null;
        }

        /// <summary>
        /// With both drilled ends set, the collar-to-toe distance must be at least 0.1, so ends
        /// 0.05 apart are rejected. Otherwise a drilled length below 0.1 is rejected. Holes with
        /// neither check pass.
        /// </summary>
        internal static bool IsValidToSend(Galmevo.SPCommon.SPHole x)
        {
            if ((x.DrilledCoords != null) && (x.DrilledToe != null))
                return (x.DrilledToe - x.DrilledCoords).Magnitude() >= 0.1;

            if (x.DrilledLength != null)
                return x.DrilledLength >= 0.1;

            return true;
        }

        /// <summary>
        /// True when drilled collar, angle, bearing and diameter are all null or all set, and false
        /// for any mix. This checks DrilledDiameter, not the MeasuredDiameter used by FromSPHole.
        /// </summary>
        internal static bool IsCompleteDrillData(Galmevo.SPCommon.SPHole x)
        {
            if (new object[] { x.DrilledCoords, x.DrilledAngle, x.DrilledBearing, x.DrilledDiameter }.All(y => y == null))
            {
                return true;
            }
            else if (new object[] { x.DrilledCoords, x.DrilledAngle, x.DrilledBearing, x.DrilledDiameter }.Any(y => y == null))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Hole name and redrill name must match exactly. The collar is compared within 0.001 only
        /// when the stored record has one.
        /// </summary>
        internal static bool AreEqual(Cosmos.Holes.Contracts.Get.DrillData data, DrillDataPost post)
        {
            // Angle is in degrees from vertical: the horizontal reach length·sin(angle) is split
            // by bearing into X (sin) and Y (cos), and length·cos(angle) is subtracted from Z. For
            // example, length 10, angle 90 and bearing 0 put the toe 10 along +Y at collar height,
            // while angle 0 puts it 10 straight down.
            Cosmos.Holes.Contracts.Get.Position ToeFromData(Cosmos.Holes.Contracts.Get.Position collar, double length, double angle, double bearing)
            {
                var dist2d = length * Math.Sin(angle * Math.PI / 180.0);

                return new Cosmos.Holes.Contracts.Get.Position()
                {
                    X = collar.X + (decimal)(dist2d * Math.Sin(bearing * Math.PI / 180.0)),

                    Y = collar.Y + (decimal)(dist2d * Math.Cos(bearing * Math.PI / 180.0)),

                    Z = collar.Z - (decimal)(length * Math.Cos(angle * Math.PI / 180.0))
                };
            }

            // Same geometry as ToeFromData, applied to the post-side position type.
            PositionPost ToeFromDataPost(PositionPost collar, double length, double angle, double bearing)
            {
                var dist2d = length * Math.Sin(angle * Math.PI / 180.0);

                return new Cosmos.Holes.Contracts.Post.PositionPost()
                {
                    X = collar.X + (decimal)(dist2d * Math.Sin(bearing * Math.PI / 180.0)),

                    Y = collar.Y + (decimal)(dist2d * Math.Cos(bearing * Math.PI / 180.0)),

                    Z = collar.Z - (decimal)(length * Math.Cos(angle * Math.PI / 180.0))
                };
            }

            if ((data.HoleName != post.HoleName) || (data.RedrillOfHoleName != post.RedrillOf))
                return false;

            if ((data.Collar != null) && !PositionDto.AreEqual(data.Collar, post.Collar, 0.001))
                return false;

            // When both sides are bearing forms, length must agree within 0.01, angle and bearing
            // within 0.1, and diameter within 0.001. An unset stored angle, bearing or diameter is
            // not compared.
            if (data is Cosmos.Holes.Contracts.Get.CollarBearingDrillData dataBearing && post is CollarBearingDrillDataPost postBearing)
            {
                if ((double)Math.Abs(dataBearing.Length - postBearing.Length) > 0.01)
                    return false;

                if (dataBearing.Angle.HasValue && (double)Math.Abs(dataBearing.Angle.Value - postBearing.Angle) > 0.1)
                    return false;

                if (dataBearing.Bearing.HasValue && (double)Math.Abs(dataBearing.Bearing.Value - postBearing.Bearing) > 0.1)
                    return false;

                if (data.Diameter.HasValue && ((double)Math.Abs(data.Diameter.Value - post.Diameter) > 0.001))
                    return false;

                return true;
            }

            // With mixed forms, both sides are reduced to a toe position and compared within
            // 0.001. A stored record missing its angle or bearing is not equal.
            Cosmos.Holes.Contracts.Get.Position dataPosn;
            if (data is Holes.Contracts.Get.CollarBearingDrillData b1 && data.Collar != null && b1.Angle.HasValue && b1.Bearing.HasValue)
                dataPosn = ToeFromData(data.Collar, (double)b1.Length, (double)b1.Angle.Value, (double)b1.Bearing.Value);
            else if (data is Holes.Contracts.Get.CollarToeDrillData b2)
                dataPosn = b2.Toe;
            else
                return false;

            PositionPost postPosn;
            // A bearing post without a collar cannot be reduced to a toe, so it counts as not
            // equal.
            if (post is Holes.Contracts.Post.CollarBearingDrillDataPost a1 && post.Collar != null)
                postPosn = ToeFromDataPost(post.Collar, (double)a1.Length, (double)a1.Angle, (double)a1.Bearing);
            else if (post is Holes.Contracts.Post.CollarToeDrillDataPost a2)
                postPosn = a2.Toe;
            else
                return false;

            return PositionDto.AreEqual(dataPosn, postPosn, 0.001);
        }
    }

}

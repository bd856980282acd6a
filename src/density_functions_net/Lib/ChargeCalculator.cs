/*
 * Fills the passed Hole from the charging inputs, runs Density.ProfileWithoutStemming on it, and
 * reads expansion and mass from one profile point into a ResultSet. One overload derives the
 * inclination from dip and dump in degrees and stores it in radians. The other takes the angle as
 * given and also sets the charge length. Both return false with null results when profiling fails
 * or no point fits.
 */
namespace density_functions_net.Lib
{
   using System;
   using System.Linq;

   public class ChargeCalculator
   {
      private static readonly double DipVerticalUp = 90;
      private static readonly double DumpVerticalUp = 90;
      private static readonly double DumpVerticalDown = 90;

      public static bool Calculate(
         Hole hole,
         double density,
         double diameter,
         double dip,
         double dump,
         double holeLength,
         double unchargedCollar,
         out ResultSet results
      )
      {
         double chargeLength = holeLength - unchargedCollar;

         // Shifts dip into a frame measured from vertical-down, so dip 30 gives (30 + 180 - 90) %
         // 360 = 120. C# % keeps the sign, so negative results fall in the -1 quadrant.
         double dipVD = (dip + 180 - DipVerticalUp) % 360;
         double quadrant = 90 < dipVD && dipVD < 270 ? 1 : dipVD < 90 || 270 < dipVD ? -1 : 0;
         // Dump is accepted only within 90 degrees either side of its quadrant's reference, then
         // offset by it, so dump 90 in quadrant 1 gives 0. Outside that window the result is NaN.
         double dumpVdVu = (quadrant < 0 ?
            DumpVerticalDown - 90 < dump && dump < DumpVerticalDown + 90 :
            0 < quadrant ? DumpVerticalUp - 90 < dump && dump < DumpVerticalUp + 90 : true) ?
               quadrant < 0 ? (dump - DumpVerticalDown) % 360 :
               0 < quadrant ? (dump - DumpVerticalUp) % 360 :
               0 : double.NaN;
         double holeAngleVdVu = Math.Atan(Math.Sqrt(Math.Pow(Math.Tan(dipVD * Math.PI / 180), 2) +Math.Pow(Math.Tan(dumpVdVu * Math.PI / 180), 2))) * 180 /Math.PI;
         // Continuing the example, atan(√(tan²120° + 0)) = 60, quadrant 1 gives 180 - 60 = 120,
         // and holeAngle becomes (120 - 180 + 90) % 360 = 30.
         double holeAngleVd = quadrant < 0 ? holeAngleVdVu : 0 < quadrant ? 180 - holeAngleVdVu : dipVD;
         double holeAngle = (holeAngleVd - 180 + DipVerticalUp) % 360;

         hole.Angle = holeAngleVd * Math.PI / 180;
         hole.Radius = diameter / 2;
         Console.WriteLine(hole.ToString());

         if (!Density.ProfileWithoutStemming(hole, false, out Segment[] segs))
         {
            results = null;
            return false;
         }

         // Takes the first point whose cumulative length reaches holeLength. The profile spans
         // hole.ChargeLength, which this overload leaves as the caller set it, so a shorter
         // profile gives null.
         Segment seg = segs.FirstOrDefault(x => holeLength <= x.Length);
         if (seg == null)
         {
            results = null;
            return false;
         }

         double expansionFactor = seg.ExpansionFactor;
         // Example: chargeLength 8 and factor 0.9 give 7.2 m, leaving a 2.8 m collar in a 10 m
         // hole.
         double ungassedCharge = chargeLength * expansionFactor;
         double ungassedCollar = holeLength - ungassedCharge;
         double finalChargeMass = chargeLength == 0 ? 0 : (diameter * diameter) * Math.PI / 4 * ungassedCharge * density;

         results = new ResultSet
         {
            chargeLength = chargeLength,
            dipVD = dipVD,
            dumpVdVu = dumpVdVu,
            expansionFactor = expansionFactor,
            finalChargeMass = finalChargeMass,
            holeAngle = holeAngle,
            holeAngleVd = holeAngleVd,
            holeAngleVdVu = holeAngleVdVu,
            ungassedCharge = ungassedCharge,
            ungassedCollar = ungassedCollar,
            exceedsCritical = seg.ExceedsCritical,
         };
         return true;
      }

      public static bool Calculate(
         Hole hole,
         double density,
         double diameter,
         double holeAngle,
         double holeLength,
         double unchargedCollar,
         out ResultSet results
      )
      {
         double chargeLength = holeLength - unchargedCollar;

         hole.Angle = holeAngle;
         hole.Radius = diameter / 2;
         hole.ChargeLength = chargeLength;
         if (!Density.ProfileWithoutStemming(hole, false, out Segment[] segs))
         {
            results = null;
            return false;
         }

         Segment seg = segs.LastOrDefault();
         if (seg == null)
         {
            results = null;
            return false;
         }

         double expansionFactor = seg.ExpansionFactor;
         double ungassedCharge = chargeLength * expansionFactor;
         double ungassedCollar = holeLength - ungassedCharge;
         // Mass comes from the profile's average density over the whole column rather than from a
         // supplied density.
         double finalChargeMass = chargeLength == 0 ? 0 : (diameter * diameter) * Math.PI / 4 * chargeLength * seg.AverageDensity;

         results = new ResultSet
         {
            chargeLength = chargeLength,
            expansionFactor = expansionFactor,
            finalChargeMass = finalChargeMass,
            averageDensity = seg.AverageDensity,
            holeAngle = holeAngle,
            ungassedCharge = ungassedCharge,
            ungassedCollar = ungassedCollar,
            exceedsCritical = seg.ExceedsCritical,
         };
         return true;
      }
   }
}

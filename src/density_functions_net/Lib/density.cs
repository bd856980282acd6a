/*
 * Builds a pressure and density profile down a charged column at equally spaced points, starting
 * from atmospheric pressure at the top. At each point a fixed nitrogen total is split by local
 * pressure into dissolved and gas parts, giving the bulk density. That density sets the pressure
 * step to the next point, and running sums give average density, mass, loaded length and expansion
 * factor. The single-segment overload wraps the array version with breakOnCritical on.
 */
namespace density_functions_net.Lib
{
   using System;

   public class Density
   {
      public static bool ProfileWithoutStemming(Hole hole, bool breakOnCritical, out Segment[] segs)
      {
         if (!IsValid(hole))
         {
            Console.WriteLine("Density.ProfileWithoutStemming invalid hole");
            segs = new Segment[0];
            return false;
         }

         // arrays of results for profiles
         segs = new Segment[hole.SegmentCount];
         // The first point sits at the top and the last at ChargeLength, so 10 m with 11 points
         // gives ΔL = 1 m. With one point the loop never runs.
         double ΔL = hole.ChargeLength / (hole.SegmentCount - 1);
         double area = Math.PI * Math.Pow(hole.Radius, 2);
         // Only the along-hole part of gravity loads the column: Angle 0 gives full g, π/2 gives
         // none.
         double gz = Physics.Gravity * Math.Cos(hole.Angle);

         // Total nitrogen is fixed here: what dissolves at the initial temperature and atmospheric
         // pressure, plus the gas filling the specific-volume gap between cup and maximum density.
         double molsN2AquInit = Physics.NitrSolAq(hole.InitTemp, hole.AtmosPrsr);
         double molsN2OilInit = Physics.NitrSolOil(hole.InitTemp, hole.AtmosPrsr);
         double molsN2EqInit = molsN2AquInit + molsN2OilInit;
         double dv0 = 1 / hole.CupDensity - 1 / hole.MaxDensity;
         double molsN2GasInit = Physics.MolesGas(hole.AtmosPrsr, dv0, hole.InitTemp);
         double molsN2 = molsN2EqInit + molsN2GasInit;

         double rho0 = hole.MaxDensity + (Physics.PC_THERMAL_EXPANSION * (hole.InitTemp - hole.FinalTemp));
         double v0 = 1 / rho0;
         // Wall yield stress adds a constant pressure gradient of 2σ/R per metre alongside the
         // weight term.
         double A0 = 2 * hole.YieldStress / hole.Radius;

         Segment seg = new Segment();
         seg.Index = 0;
         seg.Length = 0;
         seg.Pressure = hole.AtmosPrsr;
         seg.N2MolEq = Physics.NitrSolAq(hole.FinalTemp, hole.AtmosPrsr) + Physics.NitrSolOil(hole.FinalTemp, hole.AtmosPrsr);
         // Dissolved moles are capped at the total so gas moles never go negative.
         if (seg.N2MolEq > molsN2)
         {
            seg.N2MolEq = molsN2;
         }
         seg.N2MolGas = molsN2 - seg.N2MolEq;
         seg.SpecificVolGas = Physics.VolumeGas(seg.N2MolGas, seg.Pressure, hole.FinalTemp);
         seg.Density = 1 / (v0 + seg.SpecificVolGas);
         seg.DensitySum = 0; // rho integration results
         seg.AverageDensity = 1 / (seg.SpecificVolGas + v0);
         seg.Mass = 0;
         seg.LoadedLength = 0;
         seg.ExpansionFactor = 1;
         segs[0] = seg;

         for (int i = 1; i < hole.SegmentCount; i++)
         {
            seg = new Segment();
            seg.Index = i;
            seg.Length = i * ΔL;
            // Pressure is stepped down using the previous point's density, so each point depends
            // on the one above it.
            seg.Pressure = segs[i - 1].Pressure + (segs[i - 1].Density * gz + A0) * ΔL; // Pascal.Pa

            seg.N2MolEq = Physics.NitrSolAq(hole.FinalTemp, seg.Pressure) + Physics.NitrSolOil(hole.FinalTemp, seg.Pressure);
            // Deep down, dissolved moles can exceed the total, so they are clamped as at the top.
            if (seg.N2MolEq > molsN2)
            {
               seg.N2MolEq = molsN2;
            }
            seg.N2MolGas = molsN2 - seg.N2MolEq;
            seg.SpecificVolGas = Physics.VolumeGas(seg.N2MolGas, seg.Pressure, hole.FinalTemp);
            seg.Density = 1 / (v0 + seg.SpecificVolGas);

            if (0 < hole.CriticalDensity && hole.CriticalDensity < seg.Density)
            {
               // With breakOnCritical, every field becomes NaN. The NaN pressure then carries into
               // all deeper points, which the single-segment overload uses to find the last real
               // point.
               if (breakOnCritical)
               {
                  seg.Pressure = double.NaN;
                  seg.N2MolEq = double.NaN;
                  seg.N2MolGas = double.NaN;
                  seg.SpecificVolGas = double.NaN;
                  seg.Density = double.NaN;
                  seg.DensitySum = double.NaN;
                  seg.AverageDensity = double.NaN;
                  seg.Mass = double.NaN;
                  seg.LoadedLength = double.NaN;
                  seg.ExpansionFactor = double.NaN;
               }
               else
               {
                  seg.ExceedsCritical = true;
               }
            }

            // Trapezoid rule: densities 1000 and 1100 over a ΔL of 1 add 1050 to the running sum.
            seg.DensitySum = segs[i - 1].DensitySum + 0.5 * (seg.Density + segs[i - 1].Density) * ΔL;
            // Length is zero here only when ChargeLength is zero.
            seg.AverageDensity = seg.Length == 0 ? seg.Density : seg.DensitySum / seg.Length;
            seg.Mass = seg.DensitySum * area; // kg * sqr m
            // A LoadedDensity of zero passes validation and yields zero length instead of a
            // division by zero.
            seg.LoadedLength = hole.LoadedDensity == 0 ? 0 : seg.DensitySum / hole.LoadedDensity; //  kg/m3 / (kg/m3/m) = m
            seg.ExpansionFactor = seg.Length == 0 ? 1 : seg.LoadedLength / seg.Length; // m/m

            segs[i] = seg;
         }

         return true;
      }

      public static bool ProfileWithoutStemming(Hole hole, out Segment segment)
      {
         if (ProfileWithoutStemming(hole, true, out Segment[] segs))
         {
            Segment seg = segs[segs.Length - 1];
            // Walks up from the deepest point to the last one with a real pressure. The top point
            // is never set to NaN, so the search stops there at the latest.
            for (int i = segs.Length - 1; 0 <= i; --i)
            {
               seg = segs[i];
               if (!double.IsNaN(seg.Pressure))
                  break;
            }

            segment = new Segment
            {
               Length = seg.Length,
               Pressure = seg.Pressure,
               N2MolEq = seg.N2MolEq,
               N2MolGas = seg.N2MolGas,
               SpecificVolGas = seg.SpecificVolGas,
               Density = seg.Density,
               DensitySum = seg.DensitySum,
               AverageDensity = seg.AverageDensity,
               Mass = seg.Mass,
               LoadedLength = seg.LoadedLength,
               ExpansionFactor = seg.ExpansionFactor,
            };
            return true;
         }
         else
         {
            // On failure the shared Segment.Empty instance is returned, not a new one.
            segment = Segment.Empty;
            return false;
         }
      }

      /// <summary>
      /// Zero is allowed for LoadedDensity, CriticalDensity and YieldStress. CupDensity and
      /// MaxDensity must be positive because their reciprocals are taken.
      /// </summary>
      public static bool IsValid(Hole hole)
      {
         if (hole.SegmentCount < 1)
         {
            return false;
         }

         if (hole.ChargeLength < 0 || 50 < hole.ChargeLength)
         {
            return false;
         }

         if (hole.Radius <= 0)
         {
            return false;
         }

         if (hole.Angle < 0 || Math.PI < hole.Angle)
         {
            return false;
         }

         if (hole.InitTemp < 0 || 100 < hole.InitTemp)
         {
            return false;
         }

         if (hole.FinalTemp < 0 || 100 < hole.FinalTemp)
         {
            return false;
         }

         if (hole.AtmosPrsr <= 0)
         {
            return false;
         }

         if (hole.LoadedDensity < 0)
         {
            return false;
         }

         if (hole.CupDensity <= 0)
         {
            return false;
         }

         if (hole.MaxDensity <= 0)
         {
            return false;
         }

         if (hole.CriticalDensity < 0)
         {
            return false;
         }

         if (hole.YieldStress < 0)
         {
            return false;
         }

         return true;
      }
   }
}

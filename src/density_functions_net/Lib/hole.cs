namespace density_functions_net.Lib
{
   using System;

   /// <summary>
   /// COLUMN PROPERTY CLASS<br />
   /// </summary>
   public class Hole
   {
      // USER INPUT PROPERTIES -----------------
      /// <summary>class property number of equations</summary>
      public int SegmentCount;     // Ｎ [number]

      /// <summary>class property charging coloum length</summary>
      public double ChargeLength;  // L [meter]

      /// <summary>class property known coloum radius</summary>
      public double Radius;     // R [meter]

      /// <summary>class property borehole inclination angle rad +/-</summary>
      public double Angle;     // alpha    [radian]

      /// <summary>class property initial temperature</summary>
      public double InitTemp; // T_init   [celsius]

      /// <summary>class property final temperature</summary>
      public double FinalTemp; // T_final  [celsius]

      /// <summary>class property atmospheric pressure</summary>
      public double AtmosPrsr;   // P_atm     [Pa]

      /// <summary>double property final loaded bulk density</summary>
      public double LoadedDensity;      // rho_1    [kg/m3]

      /// <summary>double property cup bulk density</summary>
      public double CupDensity;      // rho_0    [kg/m3]

      /// <summary>double property crytal bulk density</summary>
      public double MaxDensity;      // rho_max  [kg/m3]

      /// <summary>double property critical bulk density</summary>
      public double CriticalDensity;      // rho_critical  [kg/m3]

      /// <summary>double property solid yield stress</summary>
      public double YieldStress;      // sigma_y [Pa]

      /// <summary>
      /// Renders Hole with one line per property.
      /// </summary>
      public override string ToString()
      {
         // Fixed precisions: values finer than the format shows, such as a small Angle, are
         // rounded in the output.
         return String.Join(Environment.NewLine, new string[]
         {
            String.Format("SegmentCount {0}", SegmentCount),
            String.Format("ChargeLength {0:F1}", ChargeLength),
            String.Format("Radius {0:F3}", Radius),
            String.Format("Angle {0:F2}", Angle),
            String.Format("InitTemp {0:F0}", InitTemp),
            String.Format("FinalTemp {0:F0}", FinalTemp),
            String.Format("AtmosPrsr {0:F0}", AtmosPrsr),
            String.Format("LoadedDensity {0:F2}", LoadedDensity),
            String.Format("CupDensity {0:F2}", CupDensity),
            String.Format("MaxDensity {0:F2}", MaxDensity),
            String.Format("CriticalDensity {0:F2}", CriticalDensity),
            String.Format("YieldStress {0:F0}", YieldStress),
         });
      }
   }
}

namespace density_functions_net.Lib
{
   using System;

   /// <summary>
   /// Gas, solubility and unit constants shared by the profile calculation; temperatures are in
   /// Celsius.
   /// </summary>
   public static class Physics
   {
      //------------ PHYSICAL CONSTANTS -----------
      public static double Gravity = 9.81;            // g [N/kg] or [m/s/s]

      public static double ZeroCelsius = 273.15;      // T_zero [C]

      public static double DensityWater = 1000;       // rho_water at 20 C [kg/m3]

      public static double PC_THERMAL_EXPANSION = 0.00075;  // αLe [kg/m3/K]

      public static double PC_GAS = 8.3619;  // PV=nkT  [Pa m3/K]

      public static double PC_MOL_FRAQ_AQ = 52.7;

      public static double PC_MOL_FRAQ_OIL = 0.446;

      public static double HenrysLawAq(
         double temp
      )
      {
         // The 101_350 factor is applied after the polynomial, so the polynomial stays in its
         // original units.
         return 101_350 * (52_900 + 1_670 * temp - 9.4 * Math.Pow(temp, 2));
         // do the formula before units adjustment so still consistent with spreadsheet.
         // approximate Henry's Law constant for water [(Pa/(n2moles/watermoles)]
      }

      public static double HenrysLawOil(
         double temp
      )
      {
         return 252_380_000 - 582_800 * temp;
         // approximate Henry's Law constant for FoD [(Pa/(n2moles/foodmoles)]
      }

      public static double NitrSolAq(
         double temp,
         double pressure
      )
      {
         // Dissolved moles grow linearly with pressure at a fixed temperature.
         return pressure * PC_MOL_FRAQ_AQ / HenrysLawAq(temp);
         // n2moles as equilibrium mols of N2 in aqueous solution per total mols of water
      }

      public static double NitrSolOil(
         double temp,
         double pressure
      )
      {
         return pressure * PC_MOL_FRAQ_OIL / HenrysLawOil(temp);
         // n2moles as equilibrium mols of N2 in DOO per total mols of DOO
      }

      public static double MolesGas(
         double pressure,
         double volume,
         double temp
      )
      {
         // Zero Celsius shifts Celsius to kelvin, e.g. 20 C gives 293.15 K.
         return pressure * volume / (PC_GAS * (ZeroCelsius + temp)); // n = pV / (RT)
      }

      /// <summary>Get VolumeGas</summary>
      public static double VolumeGas(
         double mols,
         double pressure,
         double temp
      )
      {
         // Pressure must be nonzero; the profile keeps it positive through AtmosPrsr > 0 and a
         // non-negative head.
         return mols * PC_GAS * (ZeroCelsius + temp) / pressure; // v = nkT/p
      }
   }
}

using System;

namespace SabFrag
{
   /// <summary>
   /// <para>An explosive loaded in the charges of a hole.</para>
   /// <para>Gases and shock energy must be expressed in same energy units.</para>
   /// </summary>
   public class Explosive
   {
      /// <summary>
      /// <para>The name of the explosive.</para>
      /// </summary>
      public string Name { get; set; }

      private double _density;

      /// <summary>
      /// <para>The density in kg/m³.</para>
      /// </summary>
      public double Density
      {
         get => _density;
         set
         {
            if (value < 0)
               throw new ArgumentOutOfRangeException(nameof(value), value, "Density cannot be negative.");
            _density = value;
         }
      }

      private double _shockEnergy;

      /// <summary>
      /// <para>The shock energy released by detonation in MJ/kg.</para>
      /// </summary>
      /// <exception cref="ArgumentOutOfRangeException">value is negative.</exception>
      public double ShockEnergy
      {
         get => _shockEnergy;
         set
         {
            if (value < 0)
               throw new ArgumentOutOfRangeException(nameof(value), value, "ShockEnergy cannot be negative.");
            _shockEnergy = value;
         }
      }

      private double _gasEnergy;

      /// <summary>
      /// <para>The gas energy released by detonation in MJ/kg.</para>
      /// </summary>
      /// <exception cref="ArgumentOutOfRangeException">value is negative.</exception>
      public double GasEnergy
      {
         get => _gasEnergy;
         set
         {
            if (value < 0)
               throw new ArgumentOutOfRangeException(nameof(value), value, "GasEnergy cannot be negative.");
            _gasEnergy = value;
         }
      }

      /// <summary>
      /// <para>The total energy released by detonation in MJ/kg.</para>
      /// </summary>
      public double TotalEnergy => ShockEnergy + GasEnergy;

      /// <summary>
      /// <para>The expected fragmentation factor of the explosive.</para>
      /// </summary>
      public double FragmentationFactor
      {
         get
         {
            // Cube root of S·G/(S+G); S = 1, G = 3 gives 0.75^(1/3) ≈ 0.909. The setters reject
            // negatives, so the base is never negative.
            double factor = Math.Pow((ShockEnergy * GasEnergy) / TotalEnergy, 1 / 3.0);
            // Both energies zero give 0/0; that NaN maps to 0 so mass-weighted sums stay finite.
            return double.IsNaN(factor) ? 0 : factor;
         }
      }
   }
}

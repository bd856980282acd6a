using System;

namespace SabFrag
{
   /// <summary>
   /// Explosive material.
   /// </summary>
   public class Charge : Deck
   {
      /// <summary>
      /// The default multiple of the mass of explosive in the charge considering rock confinement.
      /// </summary>
      public const double DefaultMassLoadFactor = 1;

      /// <summary>
      /// Holds an Explosive with zero density and energies, so mass stays 0 until they are set.
      /// </summary>
      public Charge() : this(new Explosive()) { }
      public Charge(Explosive explosive)
      {
         Explosive = explosive ?? throw new ArgumentNullException(nameof(explosive));
         // Set through the property so the non-negative check applies.
         MassLoadFactor = DefaultMassLoadFactor;
      }

      private Explosive _explosive;

      /// <summary>
      /// <para>The explosive loaded in the charge.</para>
      /// </summary>
      public Explosive Explosive
      {
         get => _explosive;
         // Never null, because mass and energy read it without checks.
         set => _explosive = value ?? throw new ArgumentNullException(nameof(value));
      }

      /// <summary>
      /// <para>A value to factor the load on the charge. A percentage of the total mass in the charge recommended to be considered on the fragmentation.</para>
      /// </summary>
      /// <exception cref="ArgumentOutOfRangeException">value is negative.</exception>
      public double MassLoadFactor
      {
         // Scales mass linearly: 3 m × 0.0314 m² × 800 kg/m³ × 1 gives 75.4 kg, and 0.5 halves it.
         get => _massLoadFactor;
         set
         {
            if (value < 0)
               throw new ArgumentOutOfRangeException(nameof(MassLoadFactor), "MassLoadFactor cannot be negative.");
            _massLoadFactor = value;
         }
      }

      /// <summary>
      /// <para>The fragmentation factor of the explosive.</para>
      /// </summary>
      public virtual double FragmentationFactor => Explosive.FragmentationFactor;

      /// <summary>
      /// <para>The effective energy provided by the explosive along the hole.</para>
      /// </summary>
      public virtual double RelativeEffectiveEnergy => Explosive.TotalEnergy * MassLoadFactor / Constants.EffectiveEnergyAnfo;

      /// <summary>
      /// Also scales RelativeEffectiveEnergy; TotalEnergy 4.6 with factor 1 gives 4.6 / 2.3 = 2.0.
      /// </summary>
      private double _massLoadFactor;

      /// <summary>
      /// <para>The explosive loaded in the charge.</para>
      /// <para>Cross section area and total length provided is converted to volume and then, to mass of explosive.</para>
      /// <para>Units: m², m, kg/m³.</para>
      /// </summary>
      /// <param name="area">The top sectional cross area area of the hole.</param>
      /// <param name="lengthAvailable">The available length from the top to the bottom of the hole to be caped with charges.</param>
      /// <returns>Mass of explosive, in kg.</returns>
      public virtual double GetExplosiveMass(double area, double lengthAvailable) => Math.Min(Length, Math.Max(0, lengthAvailable)) * area * Explosive.Density * MassLoadFactor;
   }
}

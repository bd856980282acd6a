using System;

namespace SabFrag
{
   /// <summary>
   /// <para>A rock is the material that is target of the blast.</para>
   /// </summary>
   public class Rock
   {
      public string Name { get; set; }

      /// <summary>
      /// The default rock mass description to define the geometry of rock joints and planes.
      /// </summary>
      public static readonly IRockMassDescription DefaultRockMassDescription = new Massive();

      /// <summary>
      /// <para>Value in kg/m³</para>
      /// </summary>
      private double _density;

      /// <summary>
      /// Density 2000 kg/m³ gives a density influence of 0; lower values subtract.
      /// </summary>
      public double Density
      {
         get => _density;
         set
         {
            if (value < 0)
               throw new ArgumentException("Density cannot be negative.", nameof(Density));
            _density = value;
         }
      }

      /// <summary>
      /// The Young's Modulus of the rock.
      /// </summary>
      private double _youngsModulus;

      /// <summary>
      /// Values of 50 or less use YoungsModulus/3 in HardnessFactor; above that,
      /// CompressionStrength/5 is used.
      /// </summary>
      public double YoungsModulus
      {
         get => _youngsModulus;
         set
         {
            if (value < 0)
               throw new ArgumentException("YoungsModulus cannot be negative.", nameof(YoungsModulus));
            _youngsModulus = value;
         }
      }

      /// <summary>
      /// The Uniaxial Compression Strength of the rock.
      /// </summary>
      private double _compressionStrength;

      public double CompressionStrength
      {
         get => _compressionStrength;
         set
         {
            if (value < 0)
               throw new ArgumentException("CompressionStrength cannot be negative.", nameof(CompressionStrength));
            _compressionStrength = value;
         }
      }

      /// <summary>
      /// <para>Description of the geometry of the rock mass.</para>
      /// </summary>
      private IRockMassDescription _rockMassDescription = DefaultRockMassDescription;

      /// <summary>
      /// <para>Description of the geometry of the rock mass.</para>
      /// </summary>
      public IRockMassDescription RockMassDescription
      {
         // Defaults to the one shared Massive instance, which holds no state.
         get => _rockMassDescription;
         set => _rockMassDescription = value ?? throw new ArgumentNullException(nameof(RockMassDescription));
      }

      /// <summary>
      /// <para>Gets the influence of the density of the rock in its breaking.</para>
      /// </summary>
      public double RockDensityInfluence => 25 * (Density / 1000) - 50;

      /// <summary>
      /// <para>Gets the influence of the Strength of the rock in its breaking.</para>
      /// </summary>
      public double HardnessFactor => YoungsModulus <= 50 ? YoungsModulus / 3 : CompressionStrength / 5;

      /// <summary>
      /// Massive (50), density 2600 (25 × 2.6 − 50 = 15) and YoungsModulus 30 (30/3 = 10) give 0.06
      /// × 75 = 4.5.
      /// </summary>
      public double GetRockQuality()
      {
         return 0.06 * (RockMassDescription.GetValue() + RockDensityInfluence + HardnessFactor);
      }
   }
}

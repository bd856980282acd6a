using System;

namespace SabFrag
{
   /// <summary>
   /// A bench is formed by many holes in parallels rows.
   /// </summary>
   public class Bench
   {

      /// <summary>
      /// Never null, because the setter rejects null, so GetRockQuality can always be called on it.
      /// </summary>
      private Rock _rock = new Rock();

      /// <summary>
      /// The rock of the bench.
      /// </summary>
      public Rock Rock
      {
         get => _rock;
         set => _rock = value ?? throw new ArgumentNullException(nameof(Rock));
      }

      /// <summary>
      /// <para>The length from the collar of the hole to the end of the bench.</para>
      /// <para>Units: m.</para>
      /// </summary>
      private double _width;

      public double Width
      {
         get => _width;
         set
         {
            if (value < 0)
               throw new ArgumentException("Width cannot be negative.", nameof(Width));
            _width = value;
         }
      }

      /// <summary>
      /// <para>The height from the toe to the crest.</para>
      /// <para>Units: m.</para>
      /// </summary>
      private double _height;

      /// <summary>
      /// Height divided by cos(FaceAngle) gives the first row's face length; 10 m at 0 rad gives 10
      /// m.
      /// </summary>
      public double Height
      {
         get => _height;
         set
         {
            if (value < 0)
               throw new ArgumentException("Height cannot be negative.", nameof(Height));
            _height = value;
         }
      }

      /// <summary>
      /// <para>The mean angle of the face of the bench measured from the horizon.</para>
      /// <para>Units: radians.</para>
      /// </summary>
      private double _faceAngle;

      /// <summary>
      /// Limited to 0..π/4, the same range Hole.GetCrossSection accepts for faceAngle.
      /// </summary>
      public double FaceAngle
      {
         get => _faceAngle;
         set
         {
            if ((0 > value) || (value > Math.PI / 4))
               throw new ArgumentException("FaceAngle must be between 0 and π/4 radians (0° and 45°).", nameof(FaceAngle));
            _faceAngle = value;
         }
      }

      /// <summary>
      /// Degree view of FaceAngle; 45 converts to π/4 ≈ 0.785 rad, the upper limit.
      /// </summary>
      public double FaceAngleDegree
      {
         get => FaceAngle / Math.PI * 180;
         set => FaceAngle = value * Math.PI / 180;
      }

      /// <summary>
      /// <para>The angle of the line of highest slope in the bench measure from the horizon.</para>
      /// <para>Units: radians.</para>
      /// </summary>
      private double _dip;

      /// <summary>
      /// Kept within ±π/4 because Hole.GetCrossSection rejects dips outside that range.
      /// </summary>
      public double Dip
      {
         get => _dip;
         set
         {
            if ((-Math.PI / 4 > value) || (value > Math.PI / 4))
               throw new ArgumentException("Dip must be between -π/4 and π/4 radians (-45° and 45°).", nameof(Dip));
            _dip = value;
         }
      }

      public double DipDegree
      {
         get => Dip / Math.PI * 180;
         set => Dip = value * Math.PI / 180;
      }

      /// <summary>
      /// <para>The height of the base seam relative to the toe.</para>
      /// <para>Units: m.</para>
      /// </summary>
      private double _seamHeight;

      public double SeamHeight
      {
         get => _seamHeight;
         set
         {
            if (value < 0)
               throw new ArgumentException("SeamHeight cannot be negative.", nameof(SeamHeight));
            _seamHeight = value;
         }
      }
   }
}

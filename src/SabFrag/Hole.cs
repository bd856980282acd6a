using System;
using System.Collections.Generic;
using System.Linq;

namespace SabFrag
{
   /// <summary>
   /// <para>A single hole with a number of rows of serial activation.</para>
   /// </summary>
   public class Hole
   {
      /// <summary>
      /// <para>The quantity of horizontal rows of holes with the same characteristics.</para>
      /// </summary>
      private int _rowCount;

      /// <summary>
      /// Number of identical rows this hole stands for; Scenario evaluates it that many times, and
      /// 0 skips it.
      /// </summary>
      public int RowCount
      {
         get => _rowCount;
         set
         {
            if (value < 0)
               throw new ArgumentException("RowCount cannot be negative.", nameof(RowCount));
            _rowCount = value;
         }
      }

      /// <summary>
      /// <para>The diameter of the blasthole.</para>
      /// <para>Units: m.</para>
      /// </summary>
      private double _diameter;

      public double Diameter
      {
         get => _diameter;
         set
         {
            if (value < 0)
               throw new ArgumentException("Diameter cannot be negative.", nameof(Diameter));
            _diameter = value;
         }
      }

      /// <summary>
      /// <para>The transversal surface of the blasthole.</para>
      /// <para>Units: m².</para>
      /// </summary>
      public double Area => Math.Atan(1) * Math.Pow(Diameter, 2);

      /// <summary>
      /// <para>The radians angle of the axis of the hole from the horizon.</para>
      /// </summary>
      private double _angle;

      public double Angle
      {
         get => _angle;
         set
         {
            if ((Math.PI / 4 < value) || (value < 0))
               throw new ArgumentException("Angle must be between 0 (0°) and π/4 (45°) radians.", nameof(Angle));
            _angle = value;
         }
      }

      public double AngleDegree
      {
         get => Angle / Math.PI * 180;
         set => Angle = value * Math.PI / 180;
      }

      /// <summary>
      /// <para>The average horizontal distance from the axis of the hole to its subsequent free face.</para>
      /// <para>Units: m.</para>
      /// </summary>
      private double _burden;

      public double Burden
      {
         get => _burden;
         set
         {
            if (value < 0)
               throw new ArgumentException("Burden cannot be negative.", nameof(Burden));
            _burden = value;
         }
      }

      /// <summary>
      /// <para>The mean horizontal distance from the axis of the hole to the one in the same row on the other side.</para>
      /// <para>Units: m.</para>
      /// </summary>
      private double _spacing;

      public double Spacing
      {
         get => _spacing;
         set
         {
            if (value < 0)
               throw new ArgumentException("Spacing cannot be negative.", nameof(Spacing));
            _spacing = value;
         }
      }

      private List<IDeck> _decks = new List<IDeck>();

      /// <summary>
      /// <para>Every charge or stemming sequence in the hole.</para>
      /// <para>The first item is the one closest to the collar, the last one closest to the bottom of the hole.</para>
      /// <para>Units: m, kg/m³.</para>
      /// </summary>
      public IEnumerable<IDeck> Decks
      {
         get => _decks;
         set
         {
            if (value == null)
               throw new ArgumentNullException(nameof(Decks));
            // The given sequence is copied, so later changes to the caller's collection do not
            // reach the hole.
            _decks = new List<IDeck>(value);
         }
      }

      /// <summary>
      /// <para>The stemming of the hole (from the collar to the first charge)</para>
      /// <para>Units: m.</para>
      /// </summary>
      public double Stemming
      {
         get
         {
            double stemming = 0;
            int i = 0;
            // Sums every deck above the first Charge; with no Charge it sums all decks.
            for (; i < _decks.Count && !(_decks[i] is Charge); i++)
               stemming += _decks[i].Length;

            // Walks back up from the first Charge, halving each non-Stemming deck until a Stemming
            // deck. Stemming 3, Air 2, Charge gives 3 + 2 − 1 = 4 m.
            for (i--; i >= 0 && !(_decks[i] is Stemming); i--)
               stemming -= _decks[i].Length / 2;

            return stemming;
         }
      }

      /// <summary>
      /// <para>The total length of the hole filled with charge.</para>
      /// <para>Units: m.</para>
      /// </summary>
      public double Charge => Decks?.OfType<Charge>().Sum(c => c.Length) ?? 0;

      /// <summary>
      /// <para>Gets the total mass of a row along the decks.</para>
      /// <para>Units: kg.</para>
      /// </summary>
      /// <param name="faceLength">The height of the area where the holes are expected to break the bench.</param>
      /// <returns>Mass of explosive in kg.</returns>
      public virtual double GetExplosiveMass(double faceLength)
      {
         if (faceLength < 0)
            throw new ArgumentOutOfRangeException(nameof(faceLength), "faceLength cannot be negative.");

         double mass = 0;
         double availableLength = faceLength;
         // Decks run collar to bottom, so each charge only gets the length of faceLength left
         // after every deck above it.
         foreach (IDeck deck in Decks)
         {
            // Area is Atan(1)·d² = π/4·d²; d = 0.2 m gives 0.0314 m².
            mass += (deck as Charge)?.GetExplosiveMass(Area, availableLength) ?? 0;
            // Every deck type consumes length, Stemming and Air included. faceLength 10, Stemming
            // 3, Charge 8 loads 7 m of the charge.
            availableLength -= deck.Length;
         }

         return mass;
      }

      /// <summary>
      /// <para>Gets the sum of the Fragmentation Factor of the charges of the hole weighted on the mass of explosive in each charge along the decks.</para>
      /// </summary>
      /// <param name="faceLength">The height of the area where the holes are expected to break the bench.</param>
      /// <returns>The weighted average Fragmentation Factor of the hole.</returns>
      public virtual double GetFragmentationFactor(double faceLength)
      {
         if (faceLength < 0)
            throw new ArgumentOutOfRangeException(nameof(faceLength), "faceLength cannot be negative.");

         double mass = 0;
         double factor = 0;

         double availableLength = faceLength;
         // Same length bookkeeping as GetExplosiveMass, so the weights match the mass it returns.
         foreach (IDeck deck in Decks)
         {
            if (deck is Charge charge)
            {
               double loaded = charge.GetExplosiveMass(Area, availableLength);
               mass += loaded;
               factor += charge.FragmentationFactor * loaded;
            }

            availableLength -= deck.Length;
         }

         // With no loaded mass this is 0/0, and the NaN is returned as 0.
         double frag = factor / mass;
         return double.IsNaN(frag) ? 0 : frag;
      }

      /// <summary>
      /// <para>The relative effective energy of the charge closest to the bottom of the hole.</para>
      /// </summary>
      public virtual double RelativeEffectiveEnergy => Decks.OfType<Charge>().LastOrDefault()?.RelativeEffectiveEnergy ?? 0;

      /// <summary>
      /// Gets the cross section of the rows of holes for its features.
      /// </summary>
      /// <param name="dip">Radians, the rise of the planes of jointing of the rock mass relative to the horizon.</param>
      /// <param name="faceLength">Meters, the height of the area where the holes are expected to break the bench.</param>
      /// <param name="faceAngle">Radians, the angle between the horizon and the bench face.</param>
      /// <returns>The cross section area of the row.</returns>
      public virtual RowCrossSection GetCrossSection(double dip, double faceLength, double faceAngle)
      {
         if ((-Math.PI / 4 > dip) || (dip > Math.PI / 4))
            throw new ArgumentException("dip must be between -π/4 and π/4 radians (-45° and 45°).", nameof(dip));

         if (faceLength < 0)
            throw new ArgumentException("Cannot be negative.", nameof(faceLength));

         if ((Math.PI / 4 < faceAngle) || (faceAngle < 0))
            throw new ArgumentException("Must be between 0 and π/4 (45°) radians.", nameof(faceAngle));

         RowCrossSection area = new RowCrossSection();

         double dipTangent = Math.Tan(dip);

         // With dip 0 this reduces to faceLength·cos(faceAngle)/cos(Angle); faceAngle = Angle = 0
         // gives faceLength itself.
         area.FaceLength = (Burden * dipTangent + faceLength * (Math.Cos(faceAngle) + dipTangent * Math.Sin(faceAngle))) / (Math.Cos(Angle) + dipTangent * Math.Sin(Angle));
         // Raised after the argument checks pass; callers see System.Exception, not
         // ArgumentException.
         if (area.FaceLength < 0)
            throw new Exception("FaceLength cannot be negative.");

         // With all angles and dip zero, gradeHDistance is 0 and gradeVDiference equals Burden, so
         // GradeBurden = Burden.
         double gradeHDistance = area.FaceLength * Math.Cos(Angle) - faceLength * Math.Cos(faceAngle);
         double gradeVDiference = Burden + faceLength * Math.Sin(faceAngle) - area.FaceLength * Math.Sin(Angle);
         gradeVDiference -= gradeHDistance * Math.Tan(Angle);

         area.GradeBurden = Math.Sqrt(Math.Pow(gradeVDiference, 2) + Math.Pow(gradeHDistance, 2));

         // In that zero-angle case Area = Burden·FaceLength, e.g. 5 m × 10 m = 50 m²; Abs keeps it
         // non-negative.
         area.Area = Math.Abs((gradeVDiference + Burden) * area.FaceLength * Math.Cos(Angle) / 2
                              + gradeHDistance * (faceLength * Math.Sin(faceAngle) - gradeVDiference) / 2);

         // For Angle = faceAngle = 0 this is Burden, because the second term vanishes.
         area.CrestBurden = Burden / (Math.Cos(Angle) + Math.Sin(Angle) * Math.Tan(faceAngle)) + Stemming * Math.Tan(faceAngle - Angle);
         if (area.CrestBurden < 0)
            throw new Exception("CrestBurden cannot be negative.");

         // With Angle 0 and Stemming above 0 this branch applies, giving CrestArea =
         // Burden·Stemming.
         if (Stemming * Math.Cos(Angle) - area.CrestBurden * Math.Sin(Angle) > 0)
            area.CrestArea = (area.CrestBurden * Stemming + Burden * (Stemming * Math.Cos(Angle) - area.CrestBurden * Math.Sin(Angle))) / 2;
         else
         {
            // Reached e.g. with Stemming 0; CrestBurden is recomputed as a distance, so it is not
            // negative here.
            double c = Stemming * Math.Cos(Angle);
            area.CrestBurden = Math.Sqrt(Math.Pow(c, 2d) + Math.Pow(Burden - Stemming * Math.Sin(Angle), 2));
            area.CrestArea = c * Burden / 2;
         }

         // In the zero-angle case BurdenAverage = Burden and BurdenVariance = 0.
         area.BurdenAverage = area.Area / area.FaceLength;
         area.BurdenVariance = Math.Pow(Burden - area.BurdenAverage, 2)
                               + Math.Abs(Angle - faceAngle) * area.FaceLength * (Burden - area.BurdenAverage + area.FaceLength * Math.Abs(Angle - faceAngle) / 3);

         // Diameter 0.2, Spacing = Burden = 5 and no variance: √0.16 / (2√2) ≈ 0.141.
         area.DrillDeviation = (Math.Sqrt(2 * Diameter * (Spacing + area.BurdenAverage) / Spacing / area.BurdenAverage + Math.Sqrt(area.BurdenVariance) / area.BurdenAverage) / (2 * Math.Sqrt(2)));

         return area;
      }

      /// <summary>
      /// <para>Get the quotient of the sum of the deviations of the current in the holes in comparison to the their mean.</para>
      /// <para>The deviations are calculated for every single charge multiple, times the length of the charge.</para>
      /// <para>Dimensionless value.</para>
      /// </summary>
      /// <param name="faceLength">The height of the area where the holes are expected to break the bench.</param>
      public virtual double GetMassDeviation(double faceLength)
      {
         double sum = 0;

         // Charged span is faceLength minus Stemming; mean is mass per metre of that span.
         double charge = faceLength - Stemming;
         double mean = GetExplosiveMass(faceLength) / charge;

         double length = 0;
         foreach (IDeck deck in Decks)
         {
            length += deck.Length;
            // Decks lying wholly inside the stemmed top are skipped.
            if (length <= Stemming)
               continue;
            // Only the part of the deck between Stemming and faceLength counts.
            double effective = Math.Max(0, Math.Min(length, faceLength) - Math.Max(Stemming, length - deck.Length));
            // Non-charge decks count with density 0.
            double density = deck is Charge c ? c.Explosive.Density * Area * c.MassLoadFactor : 0;
            sum += Math.Abs(mean - density) * effective / mean / charge;
         }

         return sum;
      }

      /// <summary>
      /// <para>Gets the blast result for the row of holes.</para>
      /// </summary>
      /// <param name="bench">The bench where the hole is placed.</param>
      /// <param name="faceLength">The length of the face of bench meant to be broken in the width of the row.</param>
      /// <param name="faceAngle">The angle of the face of the bench.</param>
      public virtual HoleBlastResult GetBlastResult(Bench bench, double faceLength, double faceAngle)
      {
         if (bench == null)
            throw new ArgumentNullException(nameof(bench));
         if (faceLength < 0)
            throw new ArgumentOutOfRangeException(nameof(faceLength), "Cannot be negative.");
         if ((Math.PI / 4 < faceAngle) || (faceAngle < 0))
            throw new ArgumentOutOfRangeException(nameof(faceAngle), "Must be between 0 and π/4 (45°) radians.");

         HoleBlastResult result = new HoleBlastResult();

         // Uses bench.Dip, so GetCrossSection throws when the bench dip is outside ±π/4.
         RowCrossSection cs = GetCrossSection(bench.Dip, faceLength, faceAngle);
         result.FaceLength = cs.FaceLength;

         result.SizeMax = cs.BurdenAverage + Spacing;
         result.Mass = GetExplosiveMass(faceLength);
         // Takes cs.FaceLength, while mass and fragmentation factor take the faceLength argument.
         result.MassDeviation = GetMassDeviation(cs.FaceLength);
         result.FragmentationFactor = GetFragmentationFactor(faceLength);
         // 1.07 equals Constants.ReeTnt; a RelativeEffectiveEnergy of 1.07 gives a factor of 1.
         result.KuzramEnergyFactor = Math.Pow(1.07 / RelativeEffectiveEnergy, 19 / 30.0);
         // Mass per volume of the row slice, Area × Spacing; 100 kg over 50 m² × 5 m gives 0.4.
         result.PFactor = result.Mass / cs.Area / Spacing;
         // 2.3 equals Constants.EffectiveEnergyAnfo.
         result.EnergyFactor = RelativeEffectiveEnergy * 2.3 * result.PFactor;
         // Product of a diameter term, a spacing-to-burden term, the charged share of the face,
         // exp(−DrillDeviation) and 1 − 0.3·tanh(MassDeviation); the last lies between 0.7 and 1
         // for non-negative MassDeviation.
         result.Bb = (2.2 - 14 * Math.Sqrt(cs.BurdenAverage * Spacing) / Diameter / 1000) * Math.Sqrt((1 + (Spacing / cs.BurdenAverage)) / 2) * (cs.FaceLength - Stemming) / cs.FaceLength * Math
                        .Exp(-cs.DrillDeviation) * (1 - 0.3 * Math.Tanh(result.MassDeviation));
         // Rx falls with PFactor to the power −0.8 and rises with the sixth root of
         // FragmentationFactor·Mass·1000.
         result.Rx = bench.Rock.GetRockQuality() * Math.Pow(result.PFactor, -0.8) * Math.Pow(result.FragmentationFactor * result.Mass * 1000, 1 / 6.0) * result.KuzramEnergyFactor;

         return result;
      }
   }
}

/*
 * Scales a measured baseline Swebrec distribution to predict variants: each scenario is reduced to
 * averaged factors by Scenario.GetSwebrecAdjustment, then every parameter is multiplied by the
 * variant-to-baseline ratio of its matching factor.
 */
using System.Collections.Generic;

namespace SabFrag
{
   public class SabFrag
   {
      /// <summary>
      /// Calculates the fragmentation result parameters defined by the Swebrec variant function.
      /// </summary>
      /// <param name="baseCaseSwebrec">The references to compare the variant to.</param>
      /// <param name="baseline">Baseline scenario parameters.</param>
      /// <param name="variant">Variant scenario parameters.</param>
      public static SwebrecParameters CalculateResult(SwebrecParameters baseCaseSwebrec, Scenario baseline, Scenario variant)
      {
         SwebrecAdjustment bAdj = baseline.GetSwebrecAdjustment();
         SwebrecAdjustment vAdj = variant.GetSwebrecAdjustment();

         return GetSwebrecParameters(baseCaseSwebrec, bAdj, vAdj);
      }

      /// <summary>
      /// Iterator body is deferred: the baseline adjustment is computed when enumeration starts,
      /// and each variant only when reached.
      /// </summary>
      public static IEnumerable<SwebrecParameters> CalculateResults(SwebrecParameters baseCaseSwebrec, Scenario baseline, IEnumerable<Scenario> variants)
      {
         SwebrecAdjustment bAdj = baseline.GetSwebrecAdjustment();

         foreach (var variant in variants)
         {
            SwebrecAdjustment vAdj = variant.GetSwebrecAdjustment();
            yield return GetSwebrecParameters(baseCaseSwebrec, bAdj, vAdj);
         }
      }

      public static SwebrecParameters GetSwebrecParameters(SwebrecParameters baselineSwebrec, SwebrecAdjustment baseline, SwebrecAdjustment variant)
      {
         // Example: X50 0.3 with baseline Rx 2 and variant Rx 3 gives 0.45; XMax also scales by
         // the row count ratio, and a zero baseline factor gives infinity or NaN, not an
         // exception.
         return new SwebrecParameters
                {
                   Beta = (baselineSwebrec.Beta * variant.Bb / baseline.Bb),
                   X50 = (baselineSwebrec.X50 * variant.Rx / baseline.Rx),
                   XMax = (baselineSwebrec.XMax * variant.Pmx / baseline.Pmx) * variant.RowCount / baseline.RowCount
                };
      }
   }
}

using System;

namespace SabFrag
{
   /// <summary>
   /// <para>A reference of the size distribution of the holes.</para>
   /// </summary>
   public class SwebrecFunction : IFitError
   {
      /// <summary>
      /// <para>The proportion of fragments retained (worse than) the target size.</para>
      /// </summary>
      public double Percentage { get; set; }

      /// <summary>
      /// <para>The target size of the fragments for the given percentage.</para>
      /// </summary>
      public double TargetPassingSize { get; set; }

      /// <summary>
      /// Gets the error compared to the reference size with the actual estimated percentage of fragments retained.
      /// </summary>
      /// <param name="swPrms">The result parameters of the Swebrec function.</param>
      /// <returns>The error.</returns>
      public double GetError(SwebrecParameters swPrms)
      {
         // Positive when the estimated size exceeds the target.
         return EstimatedPassingSize(swPrms) - TargetPassingSize;
      }

      private double EstimatedPassingSize(SwebrecParameters swPrms)
      {
         // ln x = ln XMax − ln(XMax/X50)·(1/P − 1)^(1/β); Percentage 0.5 gives X50 and 1 gives
         // XMax.
         return Math.Exp(Math.Log(swPrms.XMax) - Math.Log(swPrms.XMax / swPrms.X50) * Math.Pow(1 / Percentage - 1, 1 / swPrms.Beta));
      }
   }
}

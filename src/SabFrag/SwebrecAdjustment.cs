/*
 * Per-scenario factors from Scenario.GetSwebrecAdjustment; SabFrag divides variant values by
 * baseline values.
 */
namespace SabFrag
{
   public struct SwebrecAdjustment
   {
      public double Fragmentation { get; set; }
      public double Rx { get; set; }
      public double Bb { get; set; }
      public double Pmx { get; set; }
      public double RowCount { get; set; }
   }
}

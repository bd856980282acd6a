/*
 * Plain holder for a hole's mass, fragmentation factor and relative effective energy.
 */
namespace SabFrag
{
   public class HoleResult
   {
      public double Mass { get; set; }

      public double FragmentationFactor { get; set; }

      public double RelativeEffectiveEnergy { get; set; }
   }
}

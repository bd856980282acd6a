/*
 * Base for fixed transparency scores: Tight 1, Relaxed 1.5, GaugeFilled 2.
 */
namespace SabFrag
{
   public abstract class JointPlaneTransparency : IJointPlaneTransparency
   {
      public abstract double Value { get; }
   }
}

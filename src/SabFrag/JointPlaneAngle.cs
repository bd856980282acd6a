/*
 * Base for fixed angle scores: Into 20, Perpendicular 30, Away 40.
 */
namespace SabFrag
{
   public abstract class JointPlaneAngle : IJointPlaneAngle
   {
      public abstract double Value { get; }
   }
}

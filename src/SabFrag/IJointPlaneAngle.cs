/*
 * Joint orientation score; Jointed adds it to ten times the transparency.
 */
namespace SabFrag
{
   public interface IJointPlaneAngle
   {
      double Value { get; }
   }
}

/*
 * Joint transparency score; Jointed multiplies it by ten in its value.
 */
namespace SabFrag
{
   public interface IJointPlaneTransparency
   {
      double Value { get; }
   }
}

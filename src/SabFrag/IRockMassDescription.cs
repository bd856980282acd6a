/*
 * Rock mass score; Rock.GetRockQuality adds it to density and hardness terms.
 */
namespace SabFrag
{
   public interface IRockMassDescription
   {
      double GetValue();
   }
}

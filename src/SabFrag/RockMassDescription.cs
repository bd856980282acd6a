/*
 * Base for rock mass scores: Friable 10, Massive 50, Jointed computed.
 */
namespace SabFrag
{
   public abstract class RockMassDescription : IRockMassDescription
   {
      public abstract double GetValue();
   }
}

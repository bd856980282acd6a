/*
 * Holds shared constants; EffectiveEnergyAnfo divides explosive energy in
 * Charge.RelativeEffectiveEnergy.
 */
namespace SabFrag
{
   public static class Constants
   {
      public const double EffectiveEnergyAnfo = 2.3;

      public const double ReeTnt = 1.07;
   }
}

/*
 * Names three loose charge constraint modes as plain enum values.
 */
namespace SabFrag
{
   public enum LooseChargeConstraints
   {
      Full,
      Unitary,
      Free
   }
}

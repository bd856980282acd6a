/*
 * Parameter set for the air-contour calculation; it adds only constructors and a FromFile factory
 * to AirBParams.
 */
namespace MonteCarloLib
{
   public class AirConBParams : AirBParams
   {
      public AirConBParams()
      {

      }

      public AirConBParams(string workingDir)
         : base(workingDir)
      {
      }

      public static AirConBParams FromFile(string workingDir)
      {
         return new AirConBParams(workingDir);
      }

   }
}

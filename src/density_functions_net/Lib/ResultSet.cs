/*
 * Plain field container filled by ChargeCalculator.Calculate; each overload sets only some fields,
 * leaving the others at zero.
 */
namespace density_functions_net.Lib
{
   public class ResultSet
   {
      public double expansionFactor;
      public double ungassedCharge;
      public double ungassedCollar;
      public double finalChargeMass;
      public double averageDensity;
      public double holeAngle;
      public double chargeLength;
      public double dipVD;
      public double dumpVdVu;
      public double holeAngleVd;
      public double holeAngleVdVu;
      public bool exceedsCritical;
   }
}

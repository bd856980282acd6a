namespace SabFrag
{
   /// <summary>
   /// <para>Holds the results of a blast on a row area.</para>
   /// </summary>
   public class HoleBlastResult
   {

      /// <summary>
      /// Becomes the next row's faceLength in Scenario.GetSwebrecAdjustment.
      /// </summary>
      public double FaceLength { get; set; }

      /// <summary>
      /// <para>The sum of the average burden with the spacing of the row.</para>
      /// </summary>
      public double SizeMax { get; set; }

      public double Mass { get; set; }

      public double MassDeviation { get; set; }

      public double FragmentationFactor { get; set; }

      public double KuzramEnergyFactor { get; set; }
      /// <summary>
      /// Explosive mass divided by the row's cross-section area times spacing.
      /// </summary>
      public double PFactor { get; set; }

      public double EnergyFactor { get; set; }

      public double Rx { get; set; }

      public double Bb { get; set; }
   }
}

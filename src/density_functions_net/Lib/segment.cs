namespace density_functions_net.Lib
{
   using System;

   /// <summary>
   /// One integration point; sums and averages run from the top of the column to Length.
   /// </summary>
   public class Segment
   {
      // PUBLIC PROPERTIES ---------------------
      /// <summary>[number]</summary>
      /// <value>The index.</value>
      public int Index;

      /// <summary>[m]</summary>
      /// <value>The length.</value>
      public double Length;

      /// <summary>[N/m^2]</summary>
      public double Pressure;

      /// <summary>[mols N2/mols H2O] or [mols N2/mols DOO]</summary>
      public double N2MolEq;

      /// <summary>[mols N2 gas]</summary>
      public double N2MolGas;

      /// <summary>[m^3] volume / total mass</summary>
      public double SpecificVolGas;

      /// <summary>[kg/m^3] total mass (aq + oil + gas) / total volume</summary>
      public double Density;

      /// <summary>[kg]</summary>
      public double DensitySum;

      /// <summary>[kg/m^3]</summary>
      public double AverageDensity;

      /// <summary>[kg]</summary>
      public double Mass;

      /// <summary>[m] bulk loaded extent equivalent</summary>
      public double LoadedLength;

      /// <summary>[ratio] loaded length / length</summary>
      public double ExpansionFactor;

      /// <summary>[Boolean] whether the Density exceeds the critical Density</summary>
      public bool ExceedsCritical;

      /// <summary>
      /// Shared instance whose fields are public and mutable, so changes to it are seen by every
      /// holder.
      /// </summary>
      public static readonly Segment Empty = new Segment();

      public override string ToString()
      {
         return string.Format(
            "{0:F0}: {1:F2}",
            Length,
            ExpansionFactor
         );
      }
   }
}

namespace SabFrag
{
   /// <summary>
   /// Defines the fragmentation size distribution as defined in the Swebrec function.
   /// </summary>
   public struct SwebrecParameters
   {
      /// <summary>
      /// <para>The width of the size distribution.</para>
      /// </summary>
      public double Beta { get; set; }

      /// <summary>
      /// <para>The mean size dimension.</para>
      /// </summary>
      public double X50 { get; set; }

      /// <summary>
      /// <para>The maximum size.</para>
      /// </summary>
      public double XMax { get; set; }
   }
}

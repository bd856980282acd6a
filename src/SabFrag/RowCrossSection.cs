namespace SabFrag
{
   /// <summary>
   /// Filled by Hole.GetCrossSection with hole angle, face angle and dip already applied; lengths
   /// in metres, areas in square metres.
   /// </summary>
   public class RowCrossSection
   {
      /// <summary>
      /// Meters, the height of the area where the holes are expected to break the bench.
      /// </summary>
      public double FaceLength { get; set; }

      /// <summary>
      /// <para>Meters, the length of the line connecting the break line to the last charge of the row relative to the toe.</para>
      /// </summary>
      public double GradeBurden { get; set; }

      /// <summary>
      /// <para>Meters², the area between the break of the bench relative to the toe face to the cross section of the not broken rock.</para>
      /// </summary>
      public double Area { get; set; }

      /// <summary>
      /// <para>Meters, the length across uneffected area by the row relative to the crest of the bench from the the end of the bench.</para>
      /// </summary>
      public double CrestBurden { get; set; }

      /// <summary>
      /// <para>Meters², the area the crest cross section of the bench yet not broken by the row.</para>
      /// </summary>
      public double CrestArea { get; set; }

      /// <summary>
      /// <para>Mean distance between the break point and the cross section of not broken rock area.</para>
      /// </summary>
      public double BurdenAverage { get; set; }

      /// <summary>
      /// Square metres; zero when the hole angle equals the face angle and BurdenAverage equals
      /// Burden.
      /// </summary>
      public double BurdenVariance { get; set; }

      /// <summary>
      /// <para>The quantity of times the average burden the row can deviate from the plane through the collars of the holes.</para>
      /// </summary>
      public double DrillDeviation { get; set; }
   }
}

using System;

namespace SabFrag
{
   public class Scenario
   {
      public string Name { get; set; }
      private Rows _rows = new Rows();

      /// <summary>
      /// <para>The rows of holes of the scenario.</para>
      /// </summary>
      public Rows Rows
      {
         get => _rows;
         set => _rows = value ?? throw new ArgumentNullException(nameof(Rows));
      }

      private Bench _bench = new Bench();

      /// <summary>
      /// <para>The geometry of a bench.</para>
      /// </summary>
      public Bench Bench
      {
         get => _bench;
         set => _bench = value ?? throw new ArgumentNullException(nameof(Bench));
      }

      /// <summary>
      /// Gets the adjusting parameters based on the hole and bench characteristics.
      /// </summary>
      public SwebrecAdjustment GetSwebrecAdjustment()
      {
         var result = new SwebrecAdjustment();

         // The height of the row from the toe and face angle.
         double faceLength = Bench.Height / Math.Cos(Bench.FaceAngle);
         // The first row breaks the bench face itself.
         double faceAngle = Bench.FaceAngle;

         // The maximum size originated by the rows.
         double sizeMax = 0;

         // Evaluate every distinct row of holes in the scenario.
         foreach (Hole hole in Rows.Holes)
         {
            for (int i = 0; i < hole.RowCount; i++)
            {
               var br = hole.GetBlastResult(Bench, faceLength, faceAngle);

               result.Fragmentation += br.FragmentationFactor;
               result.Rx += br.Rx;
               result.Bb += br.Bb;

               // Keeps the largest SizeMax among all rows.
               sizeMax = Math.Max(sizeMax, br.SizeMax);

               // Each following row breaks the face the previous row left, so the order of Holes
               // changes the results.
               faceLength = br.FaceLength;
               faceAngle = hole.Angle;
            }
         }

         // Averages over all rows, counting each hole RowCount times.
         result.Fragmentation /= Rows.RowCount;

         result.Rx /= Rows.RowCount;
         result.Bb /= Rows.RowCount;

         // The actual maximum size in the rows on the scenario divided by the number of rows.
         result.Pmx = (sizeMax / 2) / Rows.RowCount;

         // Pmx is SizeMax halved per row; SizeMax 10 over 5 rows gives 1.
         result.RowCount = Rows.RowCount;

         // Applied after averaging, so Square yields 90% of the mean Bb.
         if (Rows.TimingPattern == TimingPattern.Square)
            result.Bb *= .9;

         return result;
      }
   }
}

using System;
using System.Collections.Generic;
using System.Linq;

namespace SabFrag
{
   /// <summary>
   /// Square multiplies the averaged Bb by 0.9 in Scenario.
   /// </summary>
   public enum TimingPattern
   {
      Square,
      Staggered
   }

   public class Rows
   {
      /// <summary>
      /// The timing pattern adopted on blasting.
      /// </summary>
      public TimingPattern TimingPattern { get; set; }

      /// <summary>
      /// <para>The sum of the quantity of horizontal decks or rows with the same characteristics.</para>
      /// </summary>
      public int RowCount => Holes?.Sum(h => h.RowCount) ?? 0;

      /// <summary>
      /// <para>The holes of the rows, each with its own characteristics.</para>
      /// </summary>
      private List<Hole> _holes = new List<Hole>();

      /// <summary>
      /// Holes with RowCount 2 and 3 give a Rows.RowCount of 5.
      /// </summary>
      public IEnumerable<Hole> Holes
      {
         get => _holes;
         set
         {
            if (value == null)
               throw new ArgumentNullException(nameof(Holes));
            // Null throws; otherwise the sequence is copied.
            _holes = new List<Hole>(value);
         }
      }
   }
}

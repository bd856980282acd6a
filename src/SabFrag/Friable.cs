namespace SabFrag
{
   /// <summary>
   /// <para>A friable rock mass, such as coal or salt.</para>
   /// </summary>
   public class Friable : RockMassDescription
   {
      /// <summary>
      /// Returned directly as the rock mass term in Rock.GetRockQuality.
      /// </summary>
      public override double GetValue()
      {
         return 10;
      }
   }
}

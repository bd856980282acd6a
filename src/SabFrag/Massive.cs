namespace SabFrag
{
   /// <summary>
   /// <para>A consistent and hard rock mass.</para>
   /// </summary>
   public class Massive : RockMassDescription
   {
      /// <summary>
      /// Default for every Rock; adds 50 before the 0.06 scaling.
      /// </summary>
      public override double GetValue()
      {
         return 50;
      }
   }
}

namespace SabFrag
{
   /// <summary>
   /// <para>A weakness plane that opens away from a face.</para>
   /// </summary>
   public class Away : JointPlaneAngle
   {
      /// <summary>
      /// Fixed score added to ten times transparency in Jointed.GetValue.
      /// </summary>
      public override double Value => 40;
   }
}

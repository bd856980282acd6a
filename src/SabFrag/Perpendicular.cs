namespace SabFrag
{
   /// <summary>
   /// <para>A weakness plane that open perpendicularly to a face.</para>
   /// </summary>
   public class Perpendicular : JointPlaneAngle
   {
      /// <summary>
      /// Fixed score added to ten times transparency in Jointed.GetValue.
      /// </summary>
      public override double Value => 30;
   }
}

namespace SabFrag
{
   /// <summary>
   /// <para>A joint plane opening into a face.</para>
   /// </summary>
   public class Into : JointPlaneAngle
   {
      /// <summary>
      /// Fixed score added to ten times transparency in Jointed.GetValue.
      /// </summary>
      public override double Value => 20;
   }
}

namespace SabFrag
{
   /// <summary>
   /// <para>A weakness plane that has a medium material separating the rock mass in it.</para>
   /// </summary>
   public class GaugeFilled : JointPlaneTransparency
   {
      /// <summary>
      /// Multiplied by ten in Jointed.GetValue, contributing 20.
      /// </summary>
      public override double Value => 2;
   }
}

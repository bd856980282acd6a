namespace SabFrag
{
   /// <summary>
   /// <para>A weakness plane that has provides a bit of freedom on the rock mass.</para>
   /// </summary>
   public class Relaxed : JointPlaneTransparency
   {
      /// <summary>
      /// Multiplied by ten in Jointed.GetValue, contributing 15.
      /// </summary>
      public override double Value => 1.5;
   }
}

namespace SabFrag
{
   /// <summary>
   /// <para>A weakness plane with rock shut together.</para>
   /// </summary>
   public class Tight : JointPlaneTransparency
   {
      /// <summary>
      /// Multiplied by ten in Jointed.GetValue, contributing 10.
      /// </summary>
      public override double Value => 1;
   }
}

using System;

namespace SabFrag
{
   /// <summary>
   /// Represents a weak plane or joint set in a rock mass. 
   /// </summary>
   public class Jointed : RockMassDescription
   {
      /// <summary>
      /// Both planes must be set first. Relaxed with Into gives 10 × 1.5 + 20 = 35.
      /// </summary>
      public override double GetValue() => 10 * JointPlaneTransparency.Value + JointPlaneAngle.Value;

      public IJointPlaneTransparency JointPlaneTransparency { get; set; }

      public IJointPlaneAngle JointPlaneAngle { get; set; }

      /// <summary>
      /// <para>The dimension of the biggest rock in the mass.</para>
      /// <para>In the same units used elsewhere in the model.</para>
      /// </summary>
      public double MaximumOversize { get; set; }

      /// <summary>
      /// <para>The dimension of a standard piece of rock across its seam, instead of its wideness.</para>
      /// <para>In the same units used elsewhere in the model.</para>
      /// </summary>
      public double JointSize { get; set; }

      /// <summary>
      /// <para>The maximum oversize dimension of the biggest rock in the mass.</para>
      /// <para>In the same units used elsewhere in the model.</para>
      /// </summary>
      [Obsolete]
      public double MaxSize
      {
         // MaxSize reads and writes MaximumOversize, so both names share one value.
         get => MaximumOversize;
         set => MaximumOversize = value;
      }
   }
}

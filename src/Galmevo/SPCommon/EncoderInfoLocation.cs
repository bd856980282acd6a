namespace Galmevo.SPCommon
{
  using Galmevo.CommonDesign;

  /// <summary>
    /// Container object for a hole with an Encoder number
    /// </summary>
    public class EncoderInfoLocation : System.IComparable
    {
        /// <summary>
        /// The Hole with an Encoder Number
        /// </summary>
        public SPHole StartHole { get; set; }

        /// <summary>
        /// The Horizon
        /// </summary>
        public int Horizon { get; set; }

        /// <summary>
        /// Charge Number holds
        /// </summary>
        public int ChargeNum { get; set; }

        /// <summary>
        /// Used as the last sort key, after horizon and charge number.
        /// </summary>
        public int NLinks { get; set; }

        /// <summary>
        /// Compares this EncoderInfoLocation to another to sort by Horizon, then by ChargeNumber if Horizon is the same, 
        /// then by NLinks if Horzion and ChargeNumber are the same
        /// </summary>
        public int CompareTo(object obj)
        {
            // Non-location objects sort as greater than this one.
            if (!(obj is EncoderInfoLocation other)) return -1;
            if (this.Horizon != other.Horizon)
            {
                return this.Horizon.CompareTo(other.Horizon);
            }

            if (this.ChargeNum != other.ChargeNum)
            {
                return this.ChargeNum.CompareTo(other.ChargeNum);
            }

            return this.NLinks.CompareTo(other.NLinks);
        }
    }
}

namespace Galmevo.SPCommon
{
    using System.Collections.Generic;
    using Galmevo.CommonDesign;

    /// <summary>
    /// EncoderInfo contains all information about a single Encoder Number
    /// </summary>
    public class EncoderInfo : System.IComparable
    {
        /// <summary>
        /// The Encoder Number
        /// </summary>
        public int EncoderId { get; set; }

        /// <summary>
        /// The list of holes using this Encoder Number
        /// </summary>
        public List<EncoderInfoLocation> Locations { get; set; }
        /// <summary>
        /// Constructor
        /// </summary>
        public EncoderInfo()
        {
            Locations = new List<EncoderInfoLocation>();
        }

        /// <summary>
        /// Equality and the hash use EncoderId alone.
        /// </summary>
        public override bool Equals(object obj)
        {
            return this.EncoderId == (obj as EncoderInfo)?.EncoderId;
        }

        public override int GetHashCode()
        {
            return this.EncoderId.GetHashCode();
        }

        ///<summary>
        /// Compares this EncoderInfo to another to sort by Encoder Number.
        ///</summary>
        public int CompareTo(object obj)
        {
            // Comparing with a null or non-EncoderInfo object compares against a null int?.
            return this.EncoderId.CompareTo((obj as EncoderInfo)?.EncoderId);
        }


    }
}

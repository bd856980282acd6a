namespace Galmevo.SPCommon
{
    using Galmevo.CommonDesign;

    /// <summary>
    /// Stores all information pertaining to a single initiation point
    /// </summary>
    public class EncoderInitPoint
    {
        /// <summary>
        /// The initiation point in space
        /// </summary>
        public InitiationPoint InitPt { get; set; }

        /// <summary>
        /// The specific hole containing the initiation point
        /// </summary>
        public SPHole Hole { get; set; }

        /// <summary>
        /// The deck number containing this initiation point
        /// </summary>
        public int DeckNum { get; set; }

        /// <summary>
        /// The charge number assigned to this initiation point.
        /// </summary>
        public int ChargeNum { get; set; }

        /// <summary>
        /// The index of the initiation point in the list of all initiation points in its charge.
        /// </summary>
        public int ChargeIndex { get; set; }

        /// <summary>
        /// The total number of detonators in this point's charge.
        /// </summary>
        public int DetInCharge { get; set; }

        /// <summary>
        /// The detonator number (Link number) of this initiation point.  If there are mutiple initation points for each link (doubling, tripling, etc...) only
        /// the first one will have a valid link number.
        /// </summary>
        public int DetNum { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="hole">The hole containing this initiation point</param>
        /// <param name="point">The actual point itself</param>
        /// <param name="deck">The deck the initiation point is on</param>
        /// <param name="charge">The charge the initiation point is in</param>
        /// <param name="detInCharge">The total number of detonators in this charge</param>
        /// <param name="index">The index of this initiation point in this charge</param>
        /// <param name="detnum">The detonator number (Link number) of this point.</param>
        public EncoderInitPoint(SPHole hole, InitiationPoint point, int deck, int charge, int detInCharge, int index, int detnum)
        {
            // Values are stored unchecked; nothing here ties the index to detInCharge.
            InitPt = point;
            Hole = hole;
            DeckNum = deck;
            ChargeNum = charge;
            DetInCharge = detInCharge;
            ChargeIndex = index;
            DetNum = detnum;
        }
    }
}

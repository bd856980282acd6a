using System;

namespace Galmevo.CommonDesign
{
    public partial class HoleLoadingDeck
    {
        /// <summary>
        /// A decoupled deck is charged by its string weight (weight per metre) rather than by the
        /// hole diameter.
        /// </summary>
        public bool UseStringWeight
        {
            get { return Decoupled; }
        }

        /// <summary>
        /// String weight of the deck in g/m.
        /// </summary>
        public double StringWeight
        {
            get { return KGSperMetre * 1000; }
        }

        /// <summary>
        /// Diameter (mm) of a full column of the deck's explosive that holds the string weight.
        /// Density is in g/cc, so 1000 turns it into kg/m3.
        /// </summary>
        public double StringWeightDiameter()
        {
            double density = Density;
            if (density <= 0) return 0;
            return Math.Sqrt(KGSperMetre / (PIdiv4 * density * 1000)) * 1000;
        }
    }
}

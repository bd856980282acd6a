using System;
using System.Linq;

namespace Galmevo.CommonDesign
{
    /// <summary>
    /// The checks a charging unit (MDCU) export makes on a loading: the unit pumps bulk product,
    /// the toe charge is the lowest explosive deck and the ejection charge the highest one.
    /// </summary>
    public partial class HoleLoading
    {
        // Density (g/cc) of the pumped product the minimum toe charge is worked out with.
        private const double MDCU_DENSITY = 1.2;

        /// <summary>True where the loading has explosive decks and all of them are bulk product.</summary>
        public bool IsValidMdcuLoading
        {
            get
            {
                var charges = _Decks.Where(x => !x.IsNonExplosive).ToList();
                return charges.Count > 0 && charges.All(x => !x.Explosive.Packaged);
            }
        }

        /// <summary>The explosive deck nearest the toe (decks run from the collar down).</summary>
        public HoleLoadingDeck MdcuToeCharge => _Decks.LastOrDefault(x => !x.IsNonExplosive);

        /// <summary>The explosive deck nearest the collar, the last one the unit ejects.</summary>
        public HoleLoadingDeck MdcuEjectionCharge => _Decks.FirstOrDefault(x => !x.IsNonExplosive);

        /// <summary>
        /// Least toe charge (kg) for a hole diameter (mm): a fully coupled charge over ten hole
        /// diameters (the buffer the SDOB uses) at the pumped density.
        /// </summary>
        public static double MdcuMinToeCharge(double diameter)
        {
            return Math.PI * (diameter * BUFFER_DIST / 1000.0) * Math.Pow(diameter / 2000.0, 2) * MDCU_DENSITY * 1000.0;
        }
    }
}

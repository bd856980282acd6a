using Galmevo.CommonDesign;

namespace Galmevo.ShotPlus
{
    /// <summary>
    /// A hole whose ID repeats the ID of another hole of the blast, as found by the duplicate ID check.
    /// </summary>
    public class DuplicateItem
    {
        public DuplicateItem(BaseHole hole)
        {
            Hole = hole;
        }

        /// <summary>The hole with the repeated ID.</summary>
        public BaseHole Hole { get; }

        /// <summary>The repeated ID.</summary>
        public string HoleID => Hole?.HoleID;
    }
}

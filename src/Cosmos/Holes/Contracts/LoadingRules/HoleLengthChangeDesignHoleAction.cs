/*
 * Hole action that pairs design ranges keyed by hole length with wet-sides settings. It shares
 * ChangeDesign precedence with ChangeDesignHoleAction but reports its own name.
 */
namespace Cosmos.Holes.Contracts.LoadingRules
{
    public class HoleLengthChangeDesignHoleAction : HoleAction
    {
        public override string Name => "HoleLengthChangeDesign";

        public override HoleActionPrecedence Precedence => HoleActionPrecedence.ChangeDesign;

        /// <summary>
        /// Each range gives start and end lengths and its decks; see ChangeDesignRange for how to
        /// set EndLength.
        /// </summary>
        public ChangeDesignRange[] Ranges { get; set; }

        public WetSides WetSides { get; set; }
    }

    public class HoleLengthChangeDesignHoleActionV4 : HoleActionV4
    {
        public override string Name => "HoleLengthChangeDesign";

        public override HoleActionPrecedence Precedence => HoleActionPrecedence.ChangeDesign;

        public ChangeDesignRangeV4[] Ranges { get; set; }

        /// <summary>
        /// The full and V4 forms use the same WetSides type.
        /// </summary>
        public WetSides WetSides { get; set; }
    }
}

/*
 * Hole action that carries a deck list for a design change, in full and V4 forms. Both forms
 * report the name "ChangeDesign" and ChangeDesign precedence.
 */
namespace Cosmos.Holes.Contracts.LoadingRules
{
    public class ChangeDesignHoleAction : HoleAction
    {
        /// <summary>
        /// A getter-only override: the setter inherited from HoleAction still compiles but never
        /// changes what Name returns.
        /// </summary>
        public override string Name => "ChangeDesign";

        public override HoleActionPrecedence Precedence => HoleActionPrecedence.ChangeDesign;

        public ChangeDesignDeck[] Decks { get; set; }
    }

    public class ChangeDesignHoleActionV4 : HoleActionV4
    {
        public override string Name => "ChangeDesign";

        public override HoleActionPrecedence Precedence => HoleActionPrecedence.ChangeDesign;

        public ChangeDesignDeckV4[] Decks { get; set; }
    }
}

/*
 * Hole action that carries initiator ranges; both forms report the name "ChangeInitiatorDesign"
 * and ChangeInitiatorDesign precedence, which differs from the deck-design actions.
 */
namespace Cosmos.Holes.Contracts.LoadingRules
{
    public class ChangeInitiatorDesignHoleAction : HoleAction
    {
        /// <summary>
        /// Overridden with a getter only, so assigning Name through the base setter has no effect
        /// on what this returns.
        /// </summary>
        public override string Name => "ChangeInitiatorDesign";

        public override HoleActionPrecedence Precedence => HoleActionPrecedence.ChangeInitiatorDesign;

        public ChangeDesignInitiatorRange[] Ranges { get; set; }
    }

    public class ChangeInitiatorDesignHoleActionV4 : HoleActionV4
    {
        public override string Name => "ChangeInitiatorDesign";

        public override HoleActionPrecedence Precedence => HoleActionPrecedence.ChangeInitiatorDesign;

        public ChangeDesignInitiatorRangeV4[] Ranges { get; set; }
    }
}

/*
 * Actions with Unknown precedence whose Name stays the settable base property, in full and V4
 * forms.
 */
namespace Cosmos.Holes.Contracts.LoadingRules
{
    public class InvalidHoleAction : HoleAction
    {
        public override HoleActionPrecedence Precedence => HoleActionPrecedence.Unknown;
    }

    public class InvalidHoleActionV4 : HoleActionV4
    {
        public override HoleActionPrecedence Precedence => HoleActionPrecedence.Unknown;
    }
}

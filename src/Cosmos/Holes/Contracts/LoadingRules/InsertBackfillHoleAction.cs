/*
 * Obsolete hole action named "InsertBackfill" that carries a product id and Unknown precedence.
 */
namespace Cosmos.Holes.Contracts.LoadingRules
{
    using System;

    [Obsolete]
    public class InsertBackfillHoleAction : HoleAction
    {
        public override string Name => "InsertBackfill";

        public override HoleActionPrecedence Precedence => HoleActionPrecedence.Unknown;

        public Guid ProductId { get; set; }
    }
}

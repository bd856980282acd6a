/*
 * Obsolete hole action named "TagHole" that carries one tag string and has Unknown precedence.
 */
namespace Cosmos.Holes.Contracts.LoadingRules
{
    using System;

    [Obsolete]
    public class TagHoleHoleAction : HoleAction
    {
        public override string Name => "TagHole";

        public override HoleActionPrecedence Precedence => HoleActionPrecedence.Unknown;

        public string Tag { get; set; }
    }
}

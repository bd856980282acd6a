/*
 * Pairs each type with the lower-case JSON names RuleContractResolver omits when writing it or its
 * subclasses; here, HoleAction's precedence.
 */
using System;
using System.Collections.Generic;
using Cosmos.Holes.Contracts.LoadingRules;

namespace Cosmos.Holes.Contracts.Serialization
{
    public static class SerializationConstants
    {
        public static readonly (Type type, HashSet<string> propertiesToIgnore)[] PropertiesToIgnore = new (Type, HashSet<string>)[]
        {
            (typeof(HoleAction), new HashSet<string> { "precedence" })
        };
    }
}

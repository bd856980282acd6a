/*
 * Treats an initiator position as valid when it is a defined enum value other than Unknown.
 */
using System;
using Cosmos.HoleLogic.Abstractions;

namespace Cosmos.HoleLogic.Calculators
{
    public static class InitiatorPositionExtensions
    {
        public static bool IsValid(this InitiatorPosition position)
        {
            return ((position != InitiatorPosition.Unknown) && (Enum.IsDefined(typeof(InitiatorPosition), position)));
        }
    }
}

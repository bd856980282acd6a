using System.Collections.Generic;
using Cosmos.HoleLogic.Abstractions;

namespace Cosmos.HoleLogic.Calculators.Models
{
    /// <summary>
    /// Depth and product found for one initiator; any tag means the calculation failed and the
    /// other values are not to be used.
    /// </summary>
    public class InitiatorCalculationResult
    {
        public decimal InitiatorDepth { get; set; }

        public InitiatorProduct InitiatorProduct { get; set; }

        public List<string> Tags { get; } = new List<string>();
    }
}

/*
 * Records a hole's actual state: amount of water and length of wet sides, diameter, length and
 * depths, collar, flags such as not drilled, abandoned or blocked, and a water-after-deck number.
 * Unlike HoleMeasured, the water and wet-sides amounts are not nullable and there is no copy
 * method.
 */
using System;

namespace Cosmos.HoleLogic.Abstractions
{
	public class HoleActual
    {
        public Decimal AmountOfWater { get; set; }

        public Decimal LengthOfWetSides { get; set; }

        public Decimal? Diameter { get; set; }

        public Decimal? Length { get; set; }

        public Decimal? DepthToWater { get; set; }

        public Decimal? DepthToWetSides { get; set; }

        public String Comment { get; set; }

        public Boolean NotDrilled { get; set; }

        public Boolean Abandoned { get; set; }

        public PositionOptionalZ Collar { get; set; }

	    public decimal? DepthToFirstIntercept { get; set; }

	    public Boolean? Wet { get; set; }

		public bool Blocked { get; set; }

		public bool? Breakthrough { get; set; }

		public int? WaterAfterDeck { get; set; }
	}
}

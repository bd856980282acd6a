namespace Cosmos.Holes.Contracts
{
	public enum DrillDataSchemaType
	{
		/// <summary>
		/// An unset value is 0, which reads as CollarBearing, not Unknown.
		/// </summary>
		Unknown = -1,

		// When you see `CollarBearing` use that instead of `Actual`.
		CollarBearing = 0,

		// When you see `CollarToe` use that instead of `AdjustedDesign`.
		CollarToe = 1
	}
}

/*
 * Carries density figures for a product together with temperatures, atmospheric pressure and yield
 * stress, plus a list of critical densities that each apply over a diameter range.
 */
using System.Collections.Generic;

namespace Cosmos.HoleLogic.Abstractions
{
	public class CalculatedDensity
	{
		public decimal MaxDensity { get; set; }

		public decimal TargetCupDensity { get; set; }

		public decimal LoadedDensity { get; set; }

		public decimal YieldStress { get; set; }

		public decimal InitialTemperature { get; set; }

		public decimal FinalTemperature { get; set; }

		public decimal AtmosphericPressure { get; set; }

		/// <summary>
		/// Created as an empty list on construction, so entries can be added to a new instance
		/// straight away.
		/// </summary>
		public List<CriticalDensity> CriticalDensities { get; set; } = new List<CriticalDensity>();
	}
}

using System;
using System.Linq;

namespace Galmevo.CommonDesign.Initiation
{
	/// <summary>
	/// Hole input data for selecting from initiation rules
	/// </summary>
	public class InitiationRulesHoleData : IInitiationRulesHoleData
	{
		/// <summary>
		/// Diameter in metres
		/// </summary>
		public double Diameter { get; set; }

		/// <summary>
		/// Hole type ID
		/// </summary>
		public int HoleType { get; set; }

		/// <summary>
		/// Nullable Temperature value. Null indicates cold holes.
		/// </summary>
		public double? Temperature { get; set; }

		/// <summary>
		/// Hole Intercept values for Detail option, from the 12 values from the bench pane
		/// </summary>
		public double[] Intercepts { get; set; }

		/// <summary>
		/// Default constructor
		/// </summary>
		public InitiationRulesHoleData()
		{
			Intercepts = new double[12];
		}

		/// <summary>
		/// Returns the initial rock logging intercept value (metres)
		/// </summary>
		/// <param name="intercept">Index of intercept (0 based, up to 12)</param>
		/// <returns>Metres value of the intercept</returns>
		public double GetIntercept(int intercept)
		{
			// Out of range indexes return -1000 as a no intercept value rather than throwing.
			if (intercept > -1 && intercept < Intercepts.Length)
				return Intercepts[intercept];
			return -1000;
		}

		internal InitiationRulesHoleData(IInitiationRulesHoleData source)
		{
			// Copies diameter, hole type and temperature, plus the 12 intercept values.
			AssignData(source);
			Intercepts = (source as InitiationRulesHoleData)?.Intercepts?.ToArray() ?? Enumerable.Range(0, 12).Select(source.GetIntercept).ToArray();
		}

		private void AssignData(IInitiationRulesHoleData source)
		{
			Diameter = source.Diameter;
			HoleType = source.HoleType;
			Temperature = source.Temperature;
		}
	}

}

using System;

namespace Galmevo.SPCommon
{
	/// <summary>
	/// Class to allow Material types to be added to a list
	/// </summary>
	internal class ListBoxMaterialType
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ListBoxMaterialType"/> class.
		/// </summary>
		/// <param name="materialTypeNumber">The 0 indexed material type</param>
		/// <param name="label">The label.</param>
		public ListBoxMaterialType(int materialTypeNumber, string label)
		{
			Label = label;
			Number = materialTypeNumber;

			// Material types map by name to MatType{n}, for example MatType2; a number with no
			// member leaves VisibilityType null.
			if (Enum.TryParse($"MatType{Number}", out SPHoleVisibilityType visType))
			{
				VisibilityType = visType;
			}

			// The flags name uses the "FlagsMaterialType" prefix, unlike the "MatType" prefix
			// above, so both enum names must exist for a type to get both options.
			if (Enum.TryParse($"FlagsMaterialType{Number}", out visType))
			{
				FlagsVisibilityType = visType;
			}
		}

		/// <summary>
		/// Gets the label.
		/// </summary>
		public string Label { get; }

		/// <summary>
		/// Gets the material type number.
		/// </summary>
		public int Number { get; }

		/// <summary>
		/// Gets the associated hole visibility type.
		/// </summary>
		public SPHoleVisibilityType? VisibilityType { get; }

		/// <summary>
		/// Gets the associated hole flag visibility type.
		/// </summary>
		public SPHoleVisibilityType? FlagsVisibilityType { get; }

		/// <summary>
		/// toString.
		/// </summary>
		/// <returns>System.String.</returns>
		public override string ToString()
		{
			return Label;
		}
	}
}

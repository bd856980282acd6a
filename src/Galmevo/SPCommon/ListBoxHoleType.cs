using System;

namespace Galmevo.SPCommon
{
	/// <summary>
	/// Class to allow hole types to be added to a list
	/// </summary>
	internal class ListBoxHoleType
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ListBoxHoleType"/> class.
		/// </summary>
		/// <param name="holeTypeNumber">The 0 indexed hole type</param>
		/// <param name="label">The label.</param>
		public ListBoxHoleType(int holeTypeNumber, string label)
		{
			Label = label;
			Number = holeTypeNumber;

			// The enum member is found by name, so type 3 maps to HoleType3; a number with no
			// matching member leaves VisibilityType null.
			if (Enum.TryParse($"HoleType{Number}", out SPHoleVisibilityType visType))
			{
				VisibilityType = visType;
			}

			// Same name lookup for the flags option, for example FlagsHoleType3; null when no
			// member has that name.
			if (Enum.TryParse($"FlagsHoleType{Number}", out visType))
			{
				FlagsVisibilityType = visType;
			}
		}

		/// <summary>
		/// Gets the label.
		/// </summary>
		public string Label { get; }

		/// <summary>
		/// Gets the 1 indexed hole type.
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

namespace Galmevo.SPCommon
{
	/// <summary>
	/// Helper class to remap survey profiles to a common profile.
	/// </summary>
	public class SPInstrumentLookup
	{
		/// <summary>
		/// Lookups the specified profile.
		/// </summary>
		/// <param name="profile">The profile.</param>
		/// <returns>System.Int32.</returns>
		public static int Lookup(int profile)
		{
			// Profiles pass through unchanged, so every instrument uses its own profile numbers as
			// the common ones.
			return profile;
		}
	}
}

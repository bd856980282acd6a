namespace Galmevo.SPCommon
{
	/// <summary>
	/// Class to allow encoders to be added to a list
	/// </summary>
	internal class ListBoxEncoder
	{
		/// <summary>
		/// Gets or sets the id.
		/// </summary>
		/// <value>The id.</value>
		public int Id { get; set; }

		/// <summary>
		/// toString.
		/// </summary>
		/// <returns>System.String.</returns>
		public override string ToString()
		{
			// Id 0 is the group for holes with no connection, so it shows the disconnected-holes
			// label instead of "GID 0".
			if (Id != 0) {
                return string.Format("GID {0}", Id);
			}
            return Properties.StrResources.stDisconnectedHoles;
		}
	}
}

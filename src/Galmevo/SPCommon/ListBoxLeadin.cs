using Galmevo.CommonDesign;

namespace Galmevo.SPCommon
{
	/// <summary>
	/// Class to allow Leadins to be added to a list
	/// </summary>
	internal class ListBoxLeadin
	{
		/// <summary>
		/// Gets or sets the leadin.
		/// </summary>
		/// <value>The leadin.</value>
		public SPEBSLeadin leadin { get; set; }

		/// <summary>
		/// toString.
		/// </summary>
		/// <returns>System.String.</returns>
		public override string ToString()
		{
			// A null leadin stands for holes with no lead-in and shares the disconnected-holes
			// label with the encoder list.
			if (leadin != null) {
				return BlastContext.Context.SPDefaultValues.EBSLoggerAbbrev(leadin.ID);
			}
            return Properties.StrResources.stDisconnectedHoles;
		}
	}
}

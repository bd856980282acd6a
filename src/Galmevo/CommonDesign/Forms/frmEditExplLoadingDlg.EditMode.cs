using System;

namespace Galmevo.CommonDesign.Forms
{
	public partial class frmEditExplLoadingDlg
	{
		/// <summary>
		/// Edit-mode flags the blast's loading edit passes in the options; they take bits above
		/// the EL_ options, so they never switch one of those on.
		/// </summary>
		[Flags]
		public enum EditMode
		{
			Loading = 4096,
			Calcs = 8192,
			HorizonLoadingRules = 16384,
			MinCoordLenRule = 32768,
			ConsolidateFBDecks = 65536,
		}
	}
}

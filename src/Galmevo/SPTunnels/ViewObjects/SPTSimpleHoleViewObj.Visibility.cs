using Calnoza.Utils;
using Galmevo.SPCommon;

namespace Galmevo.SPTunnels.ViewObjects
{
	internal partial class SPTSimpleHoleViewObj
	{
		/// <summary>
		/// The simple hole shows its collar, grade point and design track unless told otherwise.
		/// </summary>
		private Set<SPHoleVisibilityType> DefaultVisibilityOptions()
		{
			Set<SPHoleVisibilityType> options = new Set<SPHoleVisibilityType>();
			options.Add(SPHoleVisibilityType.HoleCollar);
			options.Add(SPHoleVisibilityType.GradePoint);
			options.Add(SPHoleVisibilityType.HoleDesignTrack);
			return options;
		}
	}
}

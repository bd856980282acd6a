/*
 * Declares eighteen printable profile items and a parameterless void callback for refreshing
 * screen data.
 */
namespace Galmevo.SPCommon.Printing
{
	// Items to print on the printed blast profile.
	public enum ProfilePrintOptions
	{
		/// <summary>
		/// Values are implicit, from GradeLevel as 0 to ChargeTrack as 17, so inserting a member
		/// renumbers later ones.
		/// </summary>
		GradeLevel,
		StemmingLevel,
		HoleDevData,
		ProfileLimits,
		MinMaxBurden,
		BurdenMarkers,
		FaceTriangles,
		FaceBurdenTriangles,
		HorizontalProfile,
		BurdenDistance,
		FixedDevProfile,
		EditDevProfile,
		FixedDesignProfile,
		EditDesignProfile,
		ShowGrid,
		BurdenAllDepths,
		StepDownBurden,
		ChargeTrack
	}

	public delegate void UpdateScreenDataCallback();
}

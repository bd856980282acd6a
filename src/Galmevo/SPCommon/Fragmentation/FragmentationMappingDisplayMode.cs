/*
 * Three display modes numbered from one, so a default value of zero names none of them.
 */
namespace Galmevo.SPCommon.Fragmentation
{
	public enum FragmentationMappingDisplayMode
	{
		Delaunay = 1,
		Circle = 2,
		ZoneOfInfluence = 3
	}
}

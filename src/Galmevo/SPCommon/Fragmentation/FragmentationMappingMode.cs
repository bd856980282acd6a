/*
 * Two mapping modes numbered from one, so a default value of zero names neither.
 */
namespace Galmevo.SPCommon.Fragmentation
{
	public enum FragmentationMappingMode
	{
		PercentagePassing = 1,
		SizePassing = 2
	}
}

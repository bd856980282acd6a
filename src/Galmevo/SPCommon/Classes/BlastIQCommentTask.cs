/*
 * Five task categories numbered 0 to 4; Design is the default value.
 */
namespace Galmevo.SPCommon.Classes
{
	public enum BlastIQCommentTask
	{
		Design,
		Drill,
		Measure,
		Load,
		Unknown
	}
}

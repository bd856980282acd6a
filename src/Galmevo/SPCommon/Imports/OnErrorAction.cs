/*
 * Defines three error responses as an enum: abort, ignore and ask.
 */
namespace Galmevo.SPCommon.Imports
{
	internal enum OnErrorAction { abort, ignore, ask };
}

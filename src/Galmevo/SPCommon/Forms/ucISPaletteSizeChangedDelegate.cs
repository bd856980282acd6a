/*
 * Signature for a parameterless void callback that carries no details about the change.
 */
namespace Galmevo.SPCommon.Forms
{
	public delegate void ucISPaletteSizeChangedDelegate();
}

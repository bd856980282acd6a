/*
 * Handler signature for events carrying MouseHookEventArgs.
 */
namespace Balloon.NET.Hooks {
	public delegate void MouseHookEventHandler(object sender, MouseHookEventArgs e);
}

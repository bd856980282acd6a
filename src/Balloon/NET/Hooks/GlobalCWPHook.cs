/*
 * Handler signature for events carrying CallWndProcHookEventArgs.
 */
namespace Balloon.NET.Hooks {
	public delegate void CallWndProcHookEventHandler(object sender, CallWndProcHookEventArgs e);
}

/*
 * Handler signature for events carrying CallWndProcRetHookEventArgs.
 */
namespace Balloon.NET.Hooks {
	public delegate void CallWndProcRetHookEventHandler(object sender, CallWndProcRetHookEventArgs e);
}

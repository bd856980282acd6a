/*
 * Handler signature for events carrying KeyBoardHookEventArgs.
 */
namespace Balloon.NET.Hooks {
	public delegate void KeyBoardHookEventHandler(object sender, KeyBoardHookEventArgs e);
}

/*
 * Server connection states that ShowConnectionStatusDelegate callbacks receive.
 */
namespace Calnoza.WinForms
{
  public enum ServerConnectionStatus
  {
	NoConnection,
	Connected,
	Sending,
	Handshake,
	Error
  }
}

/*
 * Callback signature that receives a ServerConnectionStatus value to display.
 */
namespace Calnoza.WinForms
{
  public delegate void ShowConnectionStatusDelegate(ServerConnectionStatus status);
}

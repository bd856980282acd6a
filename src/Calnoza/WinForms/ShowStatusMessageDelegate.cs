/*
 * Callback signature that receives a status message string to display.
 */
namespace Calnoza.WinForms
{
  public delegate void ShowStatusMessageDelegate(string message);
}

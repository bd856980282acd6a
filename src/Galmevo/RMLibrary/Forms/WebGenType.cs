/*
 * Distinguishes the WebGen100 and WebGen200 cases from NotWenGen.
 */
namespace Galmevo.RMLibrary.Forms
{
    public enum WebGenType { WebGen100, WebGen200, NotWenGen };
}

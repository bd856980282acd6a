/*
 * Time units from seconds down to microseconds; the default value is Seconds.
 */
namespace Galmevo.Common.Units
{
    public enum TimeUnit
    {
        Seconds,
        Milliseconds,
        Microseconds
    }
}

/*
 * One metric and one imperial mass unit; the default value is Kilograms.
 */
namespace Galmevo.Common.Units
{
    public enum MassUnit
    {
        Kilograms,
        Pounds
    }
}

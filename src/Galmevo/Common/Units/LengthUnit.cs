/*
 * Metric and imperial length units; the default, zero value is Meters.
 */
namespace Galmevo.Common.Units
{
    public enum LengthUnit
    {
        Meters,
        Millimeters,
        Inches,
        Feet
    }
}

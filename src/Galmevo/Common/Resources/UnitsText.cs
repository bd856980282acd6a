/*
 * Supplies the fixed English name and symbol of every unit the program can show, grouped by
 * quantity: area, length, mass, time and velocity. Each unit has a _Name and a _Symbol property,
 * and each getter returns a string literal, so the text never changes with culture and nothing
 * here needs setting up.
 */
namespace Galmevo.Common.Resources
{
    /// <summary>
    /// Names and symbols of the units.
    /// </summary>
    public static class UnitsText
    {
        /// <summary>
        /// Properties come in Name and Symbol pairs under one Quantity_Unit_ prefix, and a new unit
        /// needs both. Within each quantity the pairs are ordered alphabetically by unit.
        /// </summary>
        public static string Area_SquareFeet_Name { get { return "Square feet"; } }
        public static string Area_SquareFeet_Symbol { get { return "ft²"; } }
        public static string Area_SquareInches_Name { get { return "Square inches"; } }
        public static string Area_SquareInches_Symbol { get { return "in²"; } }
        public static string Area_SquareMeters_Name { get { return "Square meters"; } }
        public static string Area_SquareMeters_Symbol { get { return "m²"; } }
        public static string Area_SquareMillimeters_Name { get { return "Square millimeters"; } }
        public static string Area_SquareMillimeters_Symbol { get { return "mm²"; } }
        public static string Length_Feet_Name { get { return "Feet"; } }
        public static string Length_Feet_Symbol { get { return "ft"; } }
        public static string Length_Inches_Name { get { return "Inches"; } }
        public static string Length_Inches_Symbol { get { return "in"; } }
        public static string Length_Meters_Name { get { return "Meters"; } }
        public static string Length_Meters_Symbol { get { return "m"; } }
        public static string Length_Millimeters_Name { get { return "Millimeters"; } }
        public static string Length_Millimeters_Symbol { get { return "mm"; } }
        public static string Mass_Kilograms_Name { get { return "Kilograms"; } }
        public static string Mass_Kilograms_Symbol { get { return "kg"; } }
        public static string Mass_Pounds_Name { get { return "Pounds"; } }
        public static string Mass_Pounds_Symbol { get { return "lb"; } }
        public static string Time_Microseconds_Name { get { return "Microseconds"; } }
        /// <summary>
        /// The symbol uses the micro sign, so it needs a font and an output encoding that carry
        /// characters outside ASCII, as the superscript two in the area symbols does.
        /// </summary>
        public static string Time_Microseconds_Symbol { get { return "µs"; } }
        public static string Time_Milliseconds_Name { get { return "Milliseconds"; } }
        public static string Time_Milliseconds_Symbol { get { return "ms"; } }
        public static string Time_Seconds_Name { get { return "Seconds"; } }
        public static string Time_Seconds_Symbol { get { return "s"; } }
        public static string Velocity_FeetPerSecond_Name { get { return "Feet per second"; } }
        public static string Velocity_FeetPerSecond_Symbol { get { return "ft/s"; } }
        public static string Velocity_KilometersPerSecond_Name { get { return "Kilometers per second"; } }
        public static string Velocity_KilometersPerSecond_Symbol { get { return "km/s"; } }
        public static string Velocity_MetersPerSecond_Name { get { return "Meters per second"; } }
        public static string Velocity_MetersPerSecond_Symbol { get { return "m/s"; } }
        /// <summary>
        /// One millimetre per microsecond is 0.001 m over 0.000001 s, which is 1000 m/s, the same
        /// speed as one kilometre per second.
        /// </summary>
        public static string Velocity_MillimetersPerMicrosecond_Name { get { return "Millimeters per microsecond"; } }
        public static string Velocity_MillimetersPerMicrosecond_Symbol { get { return "mm/µs"; } }
    }
}

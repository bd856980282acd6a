/*
 * Converts masses between kilograms and pounds, always through kilograms, and returns the
 * localized symbol and name of each unit. Conversions throw NotImplementedException for any other
 * unit, while the text lookups throw ArgumentOutOfRangeException.
 */
using Galmevo.Common.Resources;

namespace Galmevo.Common.Units
{
    public static class Mass
    {
        /// <summary>
        /// The pound is defined as exactly 0.45359237 kilograms, so 10 pounds gives 4.5359237
        /// kilograms, subject to double rounding.
        /// </summary>
        public const double MassOfPound = 0.45359237;

        public static double ToSiUnit(MassUnit unit, double value)
        {
            switch (unit)
            {
                case MassUnit.Kilograms:
                    return value;
                case MassUnit.Pounds:
                    return value*MassOfPound;
                default:
                    throw new System.NotImplementedException(string.Format("Mass unit not handled '{0}'", unit));
            }
        }

        public static double FromSiUnit(MassUnit unit, double value)
        {
            switch (unit)
            {
                case MassUnit.Kilograms:
                    return value;
                case MassUnit.Pounds:
                    // Dividing by the same factor inverts ToSiUnit, so 1 kilogram gives about
                    // 2.2046 pounds.
                    return value/MassOfPound;
                default:
                    throw new System.NotImplementedException(string.Format("Mass unit not handled '{0}'", unit));
            }
        }

        public static string GetSymbolsText(MassUnit unit)
        {
            switch (unit)
            {
                case MassUnit.Kilograms:
                    return UnitsText.Mass_Kilograms_Symbol;
                case MassUnit.Pounds:
                    return UnitsText.Mass_Pounds_Symbol;

                default:
                    throw new System.ArgumentOutOfRangeException("unit");
            }
        }

        public static string GetNameText(MassUnit unit)
        {
            switch (unit)
            {
                case MassUnit.Kilograms:
                    return UnitsText.Mass_Kilograms_Name;
                case MassUnit.Pounds:
                    return UnitsText.Mass_Pounds_Name;

                default:
                    throw new System.ArgumentOutOfRangeException("unit");
            }
        }
    }
}

namespace QuateLio
{
    /// <summary>UnitsMgr conversions written on the value: internal to display units and back.</summary>
    public static class UnitsMgrExtensions
    {
        /// <summary>The internal value in the display units of its type.</summary>
        public static double Convert(this double value, UnitType type)
        {
            return UnitsMgr.Convert(value, type);
        }

        /// <summary>The internal value as display text with its unit, in the given number format.</summary>
        public static string DisplayStrWithUnits(this double value, UnitType type, string format)
        {
            return UnitsMgr.DisplayStrWithUnits(value, type, format);
        }

        /// <summary>The display-unit value in internal units.</summary>
        public static double ConvertExternal(this double value, UnitType type)
        {
            return UnitsMgr.ConvertExternal(value, type);
        }
    }
}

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

        /// <summary>The display-unit value in internal units.</summary>
        public static double ConvertExternal(this double value, UnitType type)
        {
            return UnitsMgr.ConvertExternal(value, type);
        }
    }
}

namespace Galmevo.ShotPlus
{
    /// <summary>String tests the main window uses.</summary>
    public static class StringExtensions
    {
        /// <summary>True when s holds something other than white space.</summary>
        public static bool IsNotBlank(this string s)
        {
            return !string.IsNullOrWhiteSpace(s);
        }
    }
}

namespace Galmevo.CommonDesign
{
    /// <summary>Number reading of edit box texts.</summary>
    public static class StringExtensions
    {
        /// <summary>The text as a whole number; 0 when it is empty or not a number.</summary>
        public static int ToInt(this string text)
        {
            int value;
            return int.TryParse(text, out value) ? value : 0;
        }
    }
}

namespace Galmevo.SPCommon
{
    /// <summary>Numeric tolerances of the blast model.</summary>
    public static class Constants
    {
        /// <summary>One gram in the weight unit of the loading (kg): explosive decks lighter than this count as empty.</summary>
        public const double PRECISION_GRAMS = 0.001;
    }
}

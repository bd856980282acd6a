namespace Galmevo.EVLibrary
{
    /// <summary>Layer ids to pass to <see cref="ILayerGroup.CreateLayer"/>.</summary>
    public static class ILayerType
    {
        /// <summary>A plain graphics layer: id 0 takes the next id free.</summary>
        public const int GeneralGraphics = 0;
    }
}

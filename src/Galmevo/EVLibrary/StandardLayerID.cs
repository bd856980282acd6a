namespace Galmevo.EVLibrary
{
    /// <summary>
    /// Ids of the standard layers a tunnel cut asks its layer manager for (the ids are those of
    /// <see cref="SPLayerDefs"/>; constants, so they pass as layer ids with or without a cast).
    /// </summary>
    public static class StandardLayerID
    {
        /// <summary>The holes (collars) layer.</summary>
        public const int Holes = SPLayerDefs.COLLAR_LAYER;
        /// <summary>The layer of the nodes (holes) whose labels are drawn with them: the collars layer.</summary>
        public const int NodeLaybels = SPLayerDefs.COLLAR_LAYER;
    }
}

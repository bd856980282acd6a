using Galmevo.EVLibrary;

namespace Galmevo.SPCommon
{
    /// <summary>
    /// Ids of the layer groups the blast offers when it asks for a layer to put new entities on
    /// (the ids are those of <see cref="SPLayerDefs"/>).
    /// </summary>
    public static class LayerGroups
    {
        /// <summary>The surfaces group.</summary>
        public const int SURFACE = SPLayerDefs.SURFACES_GROUP;
        /// <summary>The survey group that holds the drawing (polylines, points, text) layers.</summary>
        public const int DRAWING = SPLayerDefs.SURVEY_GROUP;
    }
}

using Galmevo.EVLibrary;

namespace Galmevo.SPCommon.Imports
{
    /// <summary>
    /// Layer and group ids the text importer puts imported holes and points on (the ids are those
    /// of <see cref="SPLayerDefs"/>).
    /// </summary>
    public enum LayerType
    {
        /// <summary>The holes (collars) layer.</summary>
        BlastHole = SPLayerDefs.COLLAR_LAYER,
        /// <summary>The group of layers made for imported files.</summary>
        BlastUserGroup = SPLayerDefs.IMPORT_GROUP,
        /// <summary>The sort order of that group.</summary>
        BlastUserPoints = SPLayerDefs.IMPORT_GROUP_ORDER
    }
}

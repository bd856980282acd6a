namespace Galmevo.SPCommon
{
    /// <summary>
    /// An entity owner holding the ties and pyrotechnic leadins of a surface firing network.
    /// </summary>
    public interface ITieOwner
    {
        void DeleteAllTies(bool performUndo);

        void DeleteAllPyroLeadins(bool performUndo);
    }
}

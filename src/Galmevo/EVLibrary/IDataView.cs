namespace Galmevo.EVLibrary
{
    /// <summary>
    /// A view attached to an entity owner: it takes the owner's data state and redraws itself.
    /// </summary>
    public interface IDataView
    {
        IEntityOwner DataOwner { get; set; }
        ToolManager ToolManager { get; set; }

        void Update(IInvalidationSet mask);
        void RefreshView();
    }
}

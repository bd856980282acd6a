namespace Cosmos.PlanMetadata.Contracts.Events
{
    /// <summary>
    /// The base event data.
    /// </summary>
    public abstract class EventSavedBase
    {
        /// <summary>
        /// The id of the object saved.
        /// </summary>
        public virtual string Id { get; set; }
    }
}

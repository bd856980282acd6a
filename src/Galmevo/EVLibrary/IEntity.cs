namespace Galmevo.EVLibrary
{
    /// <summary>Something drawn on a layer that selections compare with others.</summary>
    public interface IEntity
    {
        ILayer Layer { get; }

        /// <summary>Marks the parts of the entity named by the mask as out of date.</summary>
        void Invalidate(IInvalidationSet mask);
    }
}

namespace Galmevo.EVLibrary
{
    /// <summary>Something drawn on a layer that selections compare with others.</summary>
    public interface IEntity
    {
        ILayer Layer { get; }
    }
}

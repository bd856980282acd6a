namespace Galmevo.EVLibrary
{
    /// <summary>Something that stands at one point.</summary>
    public interface ICoordinate
    {
        T3DVector Coords { get; }
    }
}

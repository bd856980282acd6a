namespace Galmevo.EVLibrary
{
    /// <summary>Kind of a triangulation point: a super-triangle corner, a given point, a hole.</summary>
    public enum DelPointID
    {
        Original = 0,
        Super = 1,
        BLASTHOLE = 2,
    }
}

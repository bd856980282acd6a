using System.Collections.Generic;

namespace Galmevo.EVLibrary
{
    /// <summary>Something drawn through an ordered list of vertices.</summary>
    public interface ICoordinateList
    {
        List<T3DVector> CoordsList { get; }
    }
}

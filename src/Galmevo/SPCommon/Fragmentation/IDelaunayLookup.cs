using System;

namespace Galmevo.SPCommon.Fragmentation
{
	/// <summary>
	/// Gives area per hole from a Delaunay triangulation; a null result means no segment matched
	/// and callers must handle it.
	/// </summary>
	public interface IDelaunayLookup
	{
		/// <summary>
		/// Looks up the calculated area of the delaunay triangulation segment associated with the
		/// specified hole.
		/// </summary>
		/// <param name="hole">The hole for which to look up the associated area value</param>
		/// <returns>The area of the associated delaunay triangulation segment, or null if none found.</returns>
		Nullable<double> GetArea(SPHole hole);
	}
}

using System;

namespace Galmevo.EVLibrary
{
    /// <summary>Thrown when a Delaunay surface cannot be made or cut as asked.</summary>
    public class EDelaunay : Exception
    {
        public EDelaunay()
        {
        }

        public EDelaunay(string message)
            : base(message)
        {
        }

        public EDelaunay(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}

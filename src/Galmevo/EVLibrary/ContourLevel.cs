using System.Collections.Generic;
using System.Linq;

namespace Galmevo.EVLibrary
{
    /// <summary>The contour of a surface at one level: its lines, each a chain of points at that level.</summary>
    public class ContourLevel
    {
        public double Level;
        public List<ContourLine> _Lines = new List<ContourLine>();

        public ContourLevel(double level)
        {
            Level = level;
        }

        /// <summary>The longest of the lines as one run of points (a copy); empty when there is none.</summary>
        public List<T3DVector> ContiguousLine()
        {
            ContourLine longest = null;
            double best = -1;
            foreach (ContourLine line in _Lines)
            {
                double len = 0;
                for (int i = 1; i < line.Line.Count; i++)
                    len += T3DVector.Distance2D(line.Line[i - 1], line.Line[i]);
                if (len > best) { best = len; longest = line; }
            }
            return longest == null ? new List<T3DVector>() : longest.Line.Select(p => new T3DVector(p)).ToList();
        }
    }

    /// <summary>One chain of points of a contour.</summary>
    public class ContourLine
    {
        public List<T3DVector> Line = new List<T3DVector>();
    }
}

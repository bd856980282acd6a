using System;
using System.Collections.Generic;
using System.Linq;

namespace Galmevo.EVLibrary
{
    /// <summary>One line of a contour: its points in order.</summary>
    public class ContourLine
    {
        public ContourLine(List<T3DVector> line)
        {
            Line = line;
        }

        public List<T3DVector> Line { get; }
    }

    /// <summary>The contour lines of a surface at one elevation.</summary>
    public class ContourLevel
    {
        // Line ends closer than this in plan are joined.
        private const double JoinTolerance = 0.001;

        public ContourLevel(double level)
        {
            Level = level;
        }

        public double Level { get; }

        public List<ContourLine> _Lines = new List<ContourLine>();

        /// <summary>
        /// The lines joined end to end where their ends meet (either way round); the longest
        /// chain that results, or an empty list when the level has no line.
        /// </summary>
        public List<T3DVector> ContiguousLine()
        {
            return Chains(_Lines.Select(l => l.Line)).OrderByDescending(PlanLength).FirstOrDefault() ?? new List<T3DVector>();
        }

        /// <summary>The pieces joined end to end where their ends meet (either way round).</summary>
        internal static List<List<T3DVector>> Chains(IEnumerable<List<T3DVector>> lines)
        {
            var pieces = lines.Where(l => l != null && l.Count > 1).Select(l => new List<T3DVector>(l)).ToList();
            var chains = new List<List<T3DVector>>();
            Func<T3DVector, T3DVector, bool> same = (p, q) => Math.Abs(p.X - q.X) <= JoinTolerance && Math.Abs(p.Y - q.Y) <= JoinTolerance;
            while (pieces.Count > 0)
            {
                var chain = pieces[0];
                pieces.RemoveAt(0);
                bool grown = true;
                while (grown)
                {
                    grown = false;
                    for (int i = 0; i < pieces.Count; i++)
                    {
                        var s = pieces[i];
                        if (same(s[0], chain[chain.Count - 1])) chain.AddRange(s.Skip(1));
                        else if (same(s[s.Count - 1], chain[chain.Count - 1])) chain.AddRange(Enumerable.Reverse(s).Skip(1));
                        else if (same(s[s.Count - 1], chain[0])) chain.InsertRange(0, s.Take(s.Count - 1));
                        else if (same(s[0], chain[0])) chain.InsertRange(0, Enumerable.Reverse(s).Take(s.Count - 1));
                        else continue;
                        pieces.RemoveAt(i);
                        grown = true;
                        break;
                    }
                }
                chains.Add(chain);
            }
            return chains;
        }

        private static double PlanLength(List<T3DVector> line)
        {
            double len = 0;
            for (int i = 1; i < line.Count; i++)
                len += Math.Sqrt(Math.Pow(line[i].X - line[i - 1].X, 2) + Math.Pow(line[i].Y - line[i - 1].Y, 2));
            return len;
        }
    }
}

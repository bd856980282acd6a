namespace Galmevo.EVLibrary
{
    /// <summary>A vertex index of a triangulation with a distance to it.</summary>
    public class VertDist
    {
        public int Index;
        public double Dist;

        public VertDist(int index, double dist)
        {
            Index = index;
            Dist = dist;
        }
    }
}

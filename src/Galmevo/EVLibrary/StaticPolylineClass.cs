using QuateLio;
using static QuateLio.UndoManager;

namespace Galmevo.EVLibrary
{
    /// <summary>A polyline kept as a fixed base line (a tunnel's centre line) that other entities are placed along.</summary>
    public class StaticPolylineClass : PolylineClass
    {
        public StaticPolylineClass(PolylineClassType type) : base(type)
        {
        }

        public override object Clone()
        {
            var clone = new StaticPolylineClass(PolylineType);
            clone.AssignData(this, AssignDataType.Clone);
            return clone;
        }
    }
}

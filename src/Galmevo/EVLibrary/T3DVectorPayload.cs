namespace Galmevo.EVLibrary
{
    /// <summary>A point that carries the object it stands for; as an octree leaf it hands back that object.</summary>
    public class T3DVectorPayload : T3DVector
    {
        public object _Payload;

        public T3DVectorPayload(T3DVector p, object payload)
            : base(p)
        {
            _Payload = payload;
        }

        public override object LeafObject { get { return _Payload; } }
    }
}

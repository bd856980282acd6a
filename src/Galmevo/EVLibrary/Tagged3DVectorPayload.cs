namespace Galmevo.EVLibrary
{
    /// <summary>A point that carries the object it stands for (a hole, a node...), so a surface's point leads back to it.</summary>
    public class Tagged3DVectorPayload : Tagged3DVector
    {
        public object _Payload;

        public Tagged3DVectorPayload(T3DVector p, object payload)
            : base(p, DelPointID.Original)
        {
            _Payload = payload;
        }

        /// <summary>A copy of the point carrying the same object (the object itself is not copied).</summary>
        public override object Clone()
        {
            var v = new Tagged3DVectorPayload(this, _Payload);
            v.FieldID = FieldID;
            return v;
        }

        public object Payload
        {
            get { return _Payload; }
            set { _Payload = value; }
        }
    }
}

namespace Galmevo.EVLibrary
{
    /// <summary>
    /// An orthographic view: the world is turned by the view's transform, then shifted so Centre
    /// sits at the origin and scaled by ScaleFactor.
    /// </summary>
    public class T3DOrthoViewTrans : T3DBaseViewTrans
    {
        private readonly T3DTransform _Transform;

        public T3DOrthoViewTrans(T3DTransform transform)
        {
            _Transform = transform;
        }

        public T3DVector Centre { get; } = new T3DVector(0, 0, 0);

        public double ScaleFactor { get; set; } = 1.0;

        public override T3DVector Transform(T3DVector p)
        {
            T3DVector r = _Transform.Transform(p);
            return new T3DVector((r.X - Centre.X) * ScaleFactor, (r.Y - Centre.Y) * ScaleFactor, (r.Z - Centre.Z) * ScaleFactor);
        }

        public override T3DVector Invert(T3DVector p)
        {
            return _Transform.Invert(new T3DVector(p.X / ScaleFactor + Centre.X, p.Y / ScaleFactor + Centre.Y, p.Z / ScaleFactor + Centre.Z));
        }
    }
}

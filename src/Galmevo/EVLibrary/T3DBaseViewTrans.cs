namespace Galmevo.EVLibrary
{
    /// <summary>A transform from world coordinates into a view's coordinates and back.</summary>
    public abstract class T3DBaseViewTrans
    {
        public abstract T3DVector Transform(T3DVector p);

        public abstract T3DVector Invert(T3DVector p);

        /// <summary>Puts the view coordinates of src into dest.</summary>
        public void Transform(T3DVector src, T3DVector dest)
        {
            dest.AssignValues(Transform(src));
        }

        /// <summary>Puts the world coordinates of the view point src into dest.</summary>
        public void Invert(T3DVector src, T3DVector dest)
        {
            dest.AssignValues(Invert(src));
        }
    }
}

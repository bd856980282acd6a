namespace Galmevo.EVLibrary.Classes
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    // This class is used to contain the difference between the near and far clipping planes synonymous with OpenGL clipping.
    public class ZClippingPlanes
    {
        /// <summary>
        /// The parameterless constructor leaves both bounds at 0, so Within is then false for every
        /// point.
        /// </summary>
        private readonly double _Min;
        private readonly double _Max;

        // Creates a new instance of the ZClippingPlanes object.
        public ZClippingPlanes()
        {
        }

        // Creates a new instance of the ZClippingPlanes object, set to min and max in height.
        public ZClippingPlanes(double min, double max)
        {
            // The bounds are ordered here, so the arguments may come in either order.
            this._Min = System.Math.Min(min, max);
            this._Max = System.Math.Max(min, max);
        }

        // This method clips a line passed to the clip values defined in the instance parameters.
        public bool ClipLine(T3DVector p1, T3DVector p2, out T3DVector p3, out T3DVector p4)
        {
            // early exit things above or below the clipping region
            if ((p1.Z < this._Min) && (p2.Z < this._Min))
            {
                // A line wholly below or wholly above the band is rejected, with both outputs
                // null.
                p3 = p4 = null;
                return false;
            }

            if ((p1.Z > this._Max) && (p2.Z > this._Max))
            {
                p3 = p4 = null;
                return false;
            }

            // fastest option - return both originals.
            p3 = new T3DVector(p1);
            p4 = new T3DVector(p2);
            // The comparisons are strict, so an endpoint exactly on a bound goes to the
            // interpolation below, where its fraction is 0 or 1.
            if ((p1.Z > this._Min) && (p1.Z < this._Max) && (p2.Z > this._Min) && (p2.Z < this._Max))
            {
                return true;
            }

            if (p1.Z < this._Min)
            {
                // The fraction runs from p1 to p2 where Z meets the bound: p1.Z=0, p2.Z=10 and min
                // 2 give 0.2.
                p3 = T3DVector.FindIntermediate(p1, p2, (this._Min - p1.Z) / (p2.Z - p1.Z));
            }

            if (p2.Z < this._Min)
            {
                p4 = T3DVector.FindIntermediate(p1, p2, (this._Min - p1.Z) / (p2.Z - p1.Z));
            }

            if (p1.Z > this._Max)
            {
                p3 = T3DVector.FindIntermediate(p1, p2, (this._Max - p1.Z) / (p2.Z - p1.Z));
            }

            if (p2.Z > this._Max)
            {
                p4 = T3DVector.FindIntermediate(p1, p2, (this._Max - p1.Z) / (p2.Z - p1.Z));
            }

            return true;
        }

        public bool Within(T3DVector pt)
        {
            // Points exactly on either bound count as outside.
            return (pt.Z > this._Min) && (pt.Z < this._Max);
        }

        public bool AllWithin(IEnumerable<T3DVector> pts)
        {
            return pts.All(x => this.Within(x));
        }
    }
}

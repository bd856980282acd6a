using System;
using System.Collections.Generic;

namespace Galmevo.EVLibrary
{
    /// <summary>An axis-aligned box that grows to include points; empty until the first one.</summary>
    public class T3DRectPrism
    {
        public double MinX, MinY, MinZ, MaxX, MaxY, MaxZ;
        private bool _Empty = true;

        public T3DRectPrism()
        {
        }

        public T3DRectPrism(IEnumerable<T3DVector> points)
        {
            foreach (T3DVector p in points) Include(p);
        }

        public bool IsEmpty => _Empty;

        public T3DVector MinPt => new T3DVector(MinX, MinY, MinZ);
        public T3DVector MaxPt => new T3DVector(MaxX, MaxY, MaxZ);
        public T3DVector Centre() => new T3DVector((MinX + MaxX) / 2, (MinY + MaxY) / 2, (MinZ + MaxZ) / 2);

        public double Width => MaxX - MinX;
        public double Height => MaxY - MinY;
        public double Depth => MaxZ - MinZ;
        public double XExtent => MaxX - MinX;
        public double YExtent => MaxY - MinY;
        public double ZExtent => MaxZ - MinZ;

        /// <summary>The plan diagonal: the widest horizontal span of the box.</summary>
        public double HorizExtent => Math.Sqrt(XExtent * XExtent + YExtent * YExtent);

        /// <summary>True once a point has been included.</summary>
        public bool Valid => !_Empty;

        /// <summary>Puts the centre of the box into v.</summary>
        public void SetVectorToCentre(T3DVector v)
        {
            v.AssignValues((MinX + MaxX) / 2, (MinY + MaxY) / 2, (MinZ + MaxZ) / 2);
        }

        /// <summary>Grows the box by the distance on every side.</summary>
        public void Inflate(double distance)
        {
            MinX -= distance; MinY -= distance; MinZ -= distance;
            MaxX += distance; MaxY += distance; MaxZ += distance;
        }

        /// <summary>Includes a screen point as (X, Y, 0).</summary>
        /// <summary>Scales the box about its centre by factor (1.1 makes each side 10% longer).</summary>
        public void Dilate(double factor)
        {
            if (_Empty) return;
            double cx = (MinX + MaxX) / 2, cy = (MinY + MaxY) / 2, cz = (MinZ + MaxZ) / 2;
            double hx = (MaxX - MinX) / 2 * factor, hy = (MaxY - MinY) / 2 * factor, hz = (MaxZ - MinZ) / 2 * factor;
            MinX = cx - hx; MaxX = cx + hx;
            MinY = cy - hy; MaxY = cy + hy;
            MinZ = cz - hz; MaxZ = cz + hz;
        }

        /// <summary>True when the two boxes overlap in plan (X, Y); neither box is changed.</summary>
        public bool IntersectionXY(T3DRectPrism other)
        {
            if (_Empty || other == null || other._Empty) return false;
            return MinX <= other.MaxX && other.MinX <= MaxX && MinY <= other.MaxY && other.MinY <= MaxY;
        }

        public void Include(System.Drawing.Point p)
        {
            Include(p.X, p.Y, 0);
        }

        public void Clear()
        {
            _Empty = true;
            MinX = MinY = MinZ = MaxX = MaxY = MaxZ = 0;
        }

        public void Include(double x, double y, double z)
        {
            if (_Empty)
            {
                MinX = MaxX = x; MinY = MaxY = y; MinZ = MaxZ = z;
                _Empty = false;
                return;
            }
            if (x < MinX) MinX = x; if (x > MaxX) MaxX = x;
            if (y < MinY) MinY = y; if (y > MaxY) MaxY = y;
            if (z < MinZ) MinZ = z; if (z > MaxZ) MaxZ = z;
        }

        public void Include(T3DVector p)
        {
            if (p != null) Include(p.X, p.Y, p.Z);
        }

        public void Include(T3DRectPrism other)
        {
            if (other == null || other.IsEmpty) return;
            Include(other.MinX, other.MinY, other.MinZ);
            Include(other.MaxX, other.MaxY, other.MaxZ);
        }

        public void Include(System.Collections.Generic.IEnumerable<T3DVector> points)
        {
            foreach (T3DVector p in points) Include(p);
        }

        public void Include(ICoordinateList list)
        {
            foreach (T3DVector p in list.CoordsList) Include(p);
        }

        public bool Contains(T3DVector p)
        {
            return !_Empty && p.X >= MinX && p.X <= MaxX && p.Y >= MinY && p.Y <= MaxY && p.Z >= MinZ && p.Z <= MaxZ;
        }
    }
}

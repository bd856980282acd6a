/*
 * Holds an axis-aligned bounding rectangle with its centre and size derived on demand. It grows in
 * place to cover other rectangles and can return a copy widened to be symmetric about x = 0.
 * Because Add mutates, callers copy an extent through the copy constructor before accumulating
 * into it.
 */
using System;

namespace Galmevo.SPTunnels.RadiusEditor
{
    public class Extent
    {
        private double _MinX;
        private double _MinY;
        private double _MaxX;
        private double _MaxY;

        public double MinX
        {
            get
            {
                return _MinX;
            }
        }

        public double MaxX
        {
            get
            {
                return _MaxX;
            }
        }

        public double MinY
        {
            get
            {
                return _MinY;
            }
        }

        public double MaxY
        {
            get
            {
                return _MaxY;
            }
        }

        public double MidX
        {
            get
            {
                return (_MinX + _MaxX)/2.0;
            }
        }

        public double MidY
        {
            get
            {
                return (_MinY + _MaxY) / 2.0;
            }
        }

        public double RangeX
        {
            get
            {
                return _MaxX - _MinX;
            }
        }

        public double RangeY
        {
            get
            {
                return _MaxY - _MinY;
            }
        }

        /// <summary>
        /// Arguments come in the order X min, X max, Y min, Y max, and are stored as given.
        /// </summary>
        public Extent(double minx, double maxx, double miny, double maxy)
        {
            _MinX = minx;
            _MaxX = maxx;
            _MinY = miny;
            _MaxY = maxy;
        }

        public Extent(Extent extent)
        {
            _MinX = extent._MinX;
            _MaxX = extent._MaxX;
            _MinY = extent._MinY;
            _MaxY = extent._MaxY;
        }

        public override bool Equals(object extent)
        {
            if (extent == null || !(extent is Extent))
            {
                return false;
            }
            Extent e2 = (Extent)extent;

            // Exact double comparison, so bounds that differ only by rounding are unequal.
            return _MaxX == e2._MaxX && _MinX == e2._MinX && _MinY == e2._MinY && _MaxY == e2._MaxY;
        }

        public override int GetHashCode()
        {
            // Truncated sum of the four bounds, so equal extents hash alike; e.g. bounds 1.5, -1,
            // 0 and 2.6 give 3.
            return (int)(_MaxX + _MinX + _MinY + _MaxY);
        }


        /// <summary>
        /// Widens this extent in place to the union with the argument; the argument is not changed.
        /// </summary>
        public void Add(Extent extent)
        {
            if (extent._MinX < _MinX)
            {
                _MinX = extent._MinX;
            }

            if (extent._MaxX > _MaxX)
            {
                _MaxX = extent._MaxX;
            }

            if (extent._MinY < _MinY)
            {
                _MinY = extent._MinY;
            }

            if (extent._MaxY > _MaxY)
            {
                _MaxY = extent._MaxY;
            }
        }

        /// <summary>
        /// Returns a new extent whose X range covers both the original and its reflection across x
        /// = 0, with Y kept; e.g. X from 1 to 4 becomes -4 to 4, and X from -2 to 5 becomes -5 to
        /// 5.
        /// </summary>
        public Extent Mirror()
        {
            return new Extent(Math.Min(_MinX,-_MaxX), Math.Max(_MaxX,-_MinX), _MinY, _MaxY);
        }

    }
}

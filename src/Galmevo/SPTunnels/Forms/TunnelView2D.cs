/*
 * Serves an evenly spaced sample series (x = x0 + i·dx) to a chart as indexed PointPair values.
 * SetChartBounds maps a visible x range onto sample indices and decides whether that range holds
 * more samples than the chart may plot. When it does, the indexer and Count switch to a reduced
 * view where each point carries the max and min of a bucket of samples. Before SetChartBounds is
 * called, or on a copy, the indexer returns raw samples by index. GetYCoordinate interpolates
 * linearly between neighbouring samples.
 */
using System;

namespace Galmevo.SPTunnels.Forms
{
    //--------------------------------------------------------------------------------------------

    public class PointPair
    {
        /// <summary>
        /// Returned by GetXValue and GetYValue for out-of-range indices, and stored in _y2 for
        /// points that are not bucket summaries.
        /// </summary>
        public static double Missing = double.MaxValue;

        public double _x;
        public double _y1;
        /// <summary>
        /// Holds the bucket minimum when filtering, otherwise Missing.
        /// </summary>
        public double _y2;

        public PointPair(double x, double y1, double y2)
        {
            _x = x;
            _y1 = y1;
            _y2 = y2;
        }
    };


    //--------------------------------------------------------------------------------------------

    public class MyPointList
    {
        private readonly double _x0;
        public double DeltaX { get; private set; }
        private readonly double _xMax;

        private readonly double[] _y;

        private bool _isBounded;
        private int _xFirstIndex;
        private int _xLastIndex;
        private int _numPointsToPlot;
        private int _maxPlottedPoints;

        private readonly bool _plotAbsValues;

        private bool _isBeingFiltered;

        public bool IsBeingFiltered
        {
            get { return _isBeingFiltered; }
        }

        public MyPointList() : this(0, 0, new double[0], false)
        {
        }

        public MyPointList(double x0, double dx, double[] y, bool plotAbsValues)
        {
            _x0 = x0;
            DeltaX = dx;
            _y = y;
            _plotAbsValues = plotAbsValues;
            // For an empty array the index is -1, so _xMax becomes Missing.
            _xMax = GetXValue(y.Length - 1);
        }

        public MyPointList(MyPointList rhs)
        {
            _x0 = rhs._x0;
            _y = (double[])rhs._y.Clone();
            _plotAbsValues = rhs._plotAbsValues;
            DeltaX = rhs.DeltaX;
            _xMax = rhs._xMax;
        }

        public void SetChartBounds(double xMin, double xMax, int maxPlottedPoints)
        {
            _maxPlottedPoints = maxPlottedPoints;
            _xFirstIndex = GetXIndex(xMin);
            // The +1 keeps the sample just past xMax visible. With x0=0 and dx=0.5, xMin=1.2 gives
            // index 2 and xMax=3.1 gives 6+1=7, before clamping.
            _xLastIndex = GetXIndex(xMax) + 1;
            if (_xFirstIndex < 0)
                _xFirstIndex = 0;
            if (_xLastIndex > (_y.Length - 1))
                _xLastIndex = _y.Length - 1;
            if (_xLastIndex < _xFirstIndex)
                _xLastIndex = _xFirstIndex;

            // The clamping above leaves both indices non-negative with last ≥ first, so this
            // depends in practice on maxPlottedPoints.
            _isBounded = _xFirstIndex >= 0 && _xLastIndex >= 0 && maxPlottedPoints >= 0;
            _isBeingFiltered = false;

            if (_isBounded)
            {
                _numPointsToPlot = _xLastIndex - _xFirstIndex + 1;
                // With first=10 and last=2009, 2000 points against a cap of 500 turns filtering
                // on.
                _isBeingFiltered = _numPointsToPlot > maxPlottedPoints;
            }
        }

        public double? GetYCoordinate(double x)
        {
            double? yCoordinate = null;

            // The bounds are strict, so x exactly on the first or last sample returns null.
            // Because x < _xMax, xIndex+1 stays inside the array.
            if (_y.Length > 1 && x > _x0 && x < _xMax)
            {
                var xIndex = GetXIndex(x);
                var x0 = GetXValue(xIndex);
                var y0 = _plotAbsValues ? Math.Abs(_y[xIndex]) : _y[xIndex];
                var y1 = _plotAbsValues ? Math.Abs(_y[xIndex + 1]) : _y[xIndex + 1];
                // With y[2]=4, y[3]=6, dx=0.5 and x=1.2, x0=1.0 and the slope is 4, giving
                // 4+4·0.2=4.8.
                var dy = (y1 - y0) / DeltaX;
                yCoordinate = dy * (x - x0) + y0;
            }

            return yCoordinate;
        }

        private int GetXIndex(double x)
        {
            // The cast truncates toward zero, so an x less than one step below x0 maps to 0, not
            // -1.
            return (int)((x - _x0) / DeltaX);
        }

        private double GetXValue(int index)
        {
            if (index >= 0 && index < _y.Length)
            {
                return _x0 + DeltaX * index;
            }
            return PointPair.Missing;
        }

        private double GetYValue(int index)
        {
            if (index >= 0 && index < _y.Length)
            {
                return _y[index];
            }

            return PointPair.Missing;
        }

        private PointPair GetPointPair(int index)
        {
            double yValue = GetYValue(index);
            double xValue = GetXValue(index);
            if (_plotAbsValues)
                yValue = Math.Abs(yValue);
            return new PointPair(xValue, yValue, PointPair.Missing);
        }

        /// <summary>
        /// Returns the point data for a particular zero-based index value. If the index is out of
        /// range, the returned values are <see cref="PointPair.Missing"/>.
        /// </summary>
        /// <param name="index">A zero-based ordinal index into the plotted points.</param>
        /// <returns>A <see cref="PointPair"/> object containing the X and Y values
        /// </returns>
        public PointPair this[int index]
        {
            get
            {
                PointPair point = null;

                if (_isBounded)
                {
                    if (_isBeingFiltered)
                    {
                        // Scales the plotted index to a sample index. With 2000 points, a cap of
                        // 500 and first=10, index 3 maps to 22, and the loop scans samples 18 to
                        // 22.
                        index = _xFirstIndex + (int)(((double)index) * _numPointsToPlot / _maxPlottedPoints);
                        // At sample index 0 no bucket is built, and the raw sample is returned
                        // below.
                        if (index > 0)
                        {
                            double yMax = double.MinValue;
                            double yMin = double.MaxValue;
                            for (int i = index - _numPointsToPlot / _maxPlottedPoints; i <= index; i++)
                            {
                                if (i >= 0 && i < _y.Length)
                                {
                                    var sampleValue = _plotAbsValues ? Math.Abs(_y[i]) : _y[i];
                                    if (sampleValue > yMax)
                                        yMax = sampleValue;
                                    if (sampleValue < yMin)
                                        yMin = sampleValue;
                                }
                            }

                            // If the loop finds no in-range sample, yMax becomes Missing, and yMin
                            // stays at MaxValue, which equals Missing.
                            if (yMax == double.MinValue)
                                yMax = PointPair.Missing;

                            var xValue = GetXValue(index);
                            point = new PointPair(xValue, yMax, yMin);
                        }
                    }
                    else
                    {
                        // Shifts the index so that index 0 is the first visible sample.
                        index += _xFirstIndex;
                    }
                }

                return point ?? GetPointPair(index);
            }
        }

        /// <summary>
        /// The number of points to be plotted.
        /// </summary>
        public int Count
        {
            get
            {
                // The result is the smallest of the sample count, the visible count and the
                // plotting cap.
                int count = _y.Length;
                if (_isBounded)
                {
                    if (_numPointsToPlot < count)
                        count = _numPointsToPlot;

                    if (count > _maxPlottedPoints)
                        count = _maxPlottedPoints;
                }
                return count;
            }
        }

        public object Clone()
        {
            // Bounds are not copied, so the clone serves raw samples until SetChartBounds is
            // called on it.
            return new MyPointList(this);
        }
    }
}

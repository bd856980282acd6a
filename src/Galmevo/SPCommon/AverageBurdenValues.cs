/*
 * Computes, for one row of a baseline, how far that row's burden is from a design spacing measured
 * from the front row, using the rows' current burdens and average hole toe offsets. The
 * constructor works out every value at once, so the results go stale if burdens or offsets change
 * afterwards. The properties only read the stored results.
 */
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using Galmevo.SPCommon.Properties;

namespace Galmevo.SPCommon
{
    class AverageBurdenValues
    {

        double _DesignBurden;
        double _FrontRowOffset;
        double _FromRowOffset;
        double _FromRowToFrontRowBurden;
        double _FromRowToAlmostFrontRowBurden;
        double _Xdist;
        double _DeltaBurden;
        double _RecommendedBurden;

        public double FrontRowOffset { get { return _FrontRowOffset; } }
        public double FromRowOffset { get { return _FromRowOffset; } }
        public double FromRowToFrontRowBurden { get { return _FromRowToFrontRowBurden; } }
        public double FromRowToAlmostFrontRowBurden { get { return _FromRowToAlmostFrontRowBurden; } }
        public double Xdist { get { return _Xdist; } }
        public double DeltaBurden { get { return _DeltaBurden; } }
        public double RecommendedBurden { get { return _RecommendedBurden; } }

        public AverageBurdenValues(BaseBaseline baseline, int row, double holeBurden)
        {
            // Design distance from the front row is one hole burden per row step, so for row 0 it
            // is zero.
            _DesignBurden = holeBurden * row;

            _FrontRowOffset = -(baseline.Rows[0] as SPRow).GetAvgHolesToeOffset();
            _FromRowOffset = -(baseline.Rows[row] as SPRow).GetAvgHolesToeOffset();
            _FromRowToFrontRowBurden = 0;
            _FromRowToAlmostFrontRowBurden = 0;
            // Row 0's burden is never summed. Example with holeBurden 3, row 2, burdens 3 and 3,
            // front offset 0.5 and current offset 1.0: Xdist is 6.5, the almost-front sum is 3,
            // delta is 0.5 and recommended is 3.5.
            for (var i = 1; i <= row; i++)
            {
                var burden = (baseline.Rows[i] as SPRow).Burden;
                _FromRowToFrontRowBurden += burden; 
                if (i != row) // exclude last row as for Almost front row, hole burden is not added
                {
                    _FromRowToAlmostFrontRowBurden += burden;
                }
            }

            _Xdist = _DesignBurden + _FromRowOffset - _FrontRowOffset;
            // Delta is the amount the row's own burden must grow, or shrink if negative, so that
            // the summed burdens reach Xdist.
            _DeltaBurden = _Xdist - _FromRowToAlmostFrontRowBurden - (baseline.Rows[row] as SPRow).Burden;
            _RecommendedBurden = _Xdist - _FromRowToAlmostFrontRowBurden;
        }

        public double AverageBurden(BaseRow row)
        {
            return -(row as SPRow).GetAvgHolesToeOffset();
        }

    }

}

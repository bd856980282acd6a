using System;

namespace Galmevo.SPCommon.Fragmentation
{
    public partial class frmFragmentationMap
    {
        // The track bar holds steps of 0.5 from the smallest indicator size, 0.5:
        // step = (size - 0.5) * 2 and size = step / 2 + 0.5.
        private int SetIndicatorSize(double size)
        {
            return Convert.ToInt32((size - 0.5) * 2);
        }

        private double GetIndicatorSize(int trackbarValue)
        {
            return trackbarValue / 2.0 + 0.5;
        }
    }
}

/*
 * Holds markout measurements for holes as a list of records. Each record starts with every
 * distance and area at -1.0 and the nearest hole index at -1, so a negative value marks a
 * measurement that has not been filled in. The collection hands out its single list directly, and
 * callers add or change records through it.
 */
using System.Collections.Generic;

namespace Galmevo.SPCommon
{
    public class SPMarkoutRecord
    {
        public SPMarkoutRecord()
        {
            Depth = -1.0;
            Area = -1.0;
            FBurden = -1.0;
            BBurden = -1.0;
            LSpace = -1.0;
            RSpace = -1.0;
            AveSpace = -1.0;
            AreaBurden = -1.0;
            AreaSpacing = -1.0;
            NearestHoleDistance = -1.0;
            NearestHoleIndex = -1;
        }

        public double Depth { get; set; }
        public double Area { get; set; }
        public double FBurden { get; set; }
        public double BBurden { get; set; }
        public double LSpace { get; set; }
        public double RSpace { get; set; }
        public double AveSpace { get; set; }
        public double AreaBurden { get; set; }
        public double AreaSpacing { get; set; }
        public double NearestHoleDistance { get; set; }
        public int NearestHoleIndex { get; set; }
    }

    public class SPMarkoutCollection
    {
        private List<SPMarkoutRecord> _Data = new List<SPMarkoutRecord>();

        public List<SPMarkoutRecord> Data
        {
            get { return _Data; }
        }
    }
}

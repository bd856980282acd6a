using System.Linq;

namespace Galmevo.SPCommon.Vibration
{
    // Structure storing per-sample information for during the capture event
    // to better define the respone at any given point coming from a vibration impulse.
    public struct WaveDataRecord
    {
        private double Time;
        private double Radial;
        private double Transverse;
        private double Vertical;
        private double VectorSum;
        private double AvgEnvelop;
        private double MaxEnvelop;

        /// <summary>
        /// All seven values are taken as given; no check ties VectorSum to the three components.
        /// </summary>
        public WaveDataRecord(double time, double radial, double transverse, double vertical, double vectorSum, double avgEnvelop, double maxEnvelop)
        {
            Time = time;
            Radial = radial;
            Transverse = transverse;
            Vertical = vertical;
            VectorSum = vectorSum;
            AvgEnvelop = avgEnvelop;
            MaxEnvelop = maxEnvelop;

        }
    };
}

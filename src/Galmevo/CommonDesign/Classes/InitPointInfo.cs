/*
 * Holds the timing, detonator flags, depth, primer weight and charge position of one initiation
 * point, together with a reference to the InitiationPoint it describes; it has no behaviour beyond
 * storing these values.
 */
namespace Galmevo.CommonDesign.Classes
{
    public class InitPointInfo
    {
        public double NomTime { get; set; }
        public double MeanTime { get; set; }
        public double Variance { get; set; }
        public ulong IkonID { get; set; }
        public bool Safety { get; set; }
        public bool EBS { get; set; }
        public bool CordInit { get; set; }
        public double Depth { get; set; }
        public double PrimerWeight { get; set; }
        public int ChargeIndex { get; set; }
        public int DisplayChargeNum { get; set; }
        public int DetPosInCharge { get; set; }
        public int DetPosInHorizon { get; set; }
        public string DelayNum { get; set; }
        public bool AutoTime { get; set; }

        public InitiationPoint InitPt { get; set; }

        /// <summary>
        /// Leaves numbers at 0, flags false and DelayNum and InitPt null, for callers that set
        /// properties one by one.
        /// </summary>
        public InitPointInfo()
        { }

        /// <summary>
        /// Sets every property except DisplayChargeNum, DetPosInCharge and DetPosInHorizon, which
        /// stay 0 until assigned separately.
        /// </summary>
        public InitPointInfo(double nom, double mean, double variance, ulong id, bool safety, bool ebs, bool cordinit, double depth,
                             double primer, int index, string delayNum, bool autoTime, InitiationPoint initPt)
        {
            NomTime = nom;
            MeanTime = mean;
            Variance = variance;
            IkonID = id;
            Safety = safety;
            EBS = ebs;
            CordInit = cordinit;
            Depth = depth;
            PrimerWeight = primer;
            ChargeIndex = index;
            DelayNum = delayNum;
            AutoTime = autoTime;
            InitPt = initPt;
        }
    }

}

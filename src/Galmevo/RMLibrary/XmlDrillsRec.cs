namespace Galmevo.RMLibrary
{
    /// <summary>
    /// One drill at one diameter, as read from the cached XML resources.
    /// </summary>
    public class XmlDrillsRec : XmlResourceRec
    {
        public double MaxAngle;
        public double MaxDepth;
        public double Diameter;
        public double EffDiam;
        public double PenetrationRate;
        public double DrillCost;

        public void Assign(XmlDrillsRec rec)
        {
            base.Assign(rec);
            MaxAngle = rec.MaxAngle;
            MaxDepth = rec.MaxDepth;
            Diameter = rec.Diameter;
            EffDiam = rec.EffDiam;
            PenetrationRate = rec.PenetrationRate;
            DrillCost = rec.DrillCost;
        }
    }
}

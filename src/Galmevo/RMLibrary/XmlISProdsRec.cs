namespace Galmevo.RMLibrary
{
    /// <summary>
    /// One initiating product with one delay and one package, as read from the cached XML
    /// resources.
    /// </summary>
    public class XmlISProdsRec : XmlResourceRec
    {
        public bool SurfaceOnly;
        public double PropDel;
        public double PropCV;
        public double MinDonor;
        public double MinCord;
        public double MaxCord;
        public double Cordwt;
        public double ExpWt;
        public double Rfail;
        public int BlockSize;
        public int TieType;
        public EBSFamily EbsFamily;

        // Delay values
        public double nom1;
        public double mean1;
        public double std1;
        public double nom2;
        public double mean2;
        public double std2;
        public double ISCost;
        public int Color;
        public string DelayNum = "";

        // Package values
        public string PackName = "";
        public string ICICode = "";
        public double UnitLength;
        public double CompLength;
        public double ItemsPerCase;

        /// <summary>
        /// Copies the product-level fields.
        /// </summary>
        public void Assign(XmlISProdsRec rec)
        {
            base.Assign(rec);
            SurfaceOnly = rec.SurfaceOnly;
            PropDel = rec.PropDel;
            PropCV = rec.PropCV;
            MinDonor = rec.MinDonor;
            MinCord = rec.MinCord;
            MaxCord = rec.MaxCord;
            Cordwt = rec.Cordwt;
            ExpWt = rec.ExpWt;
            Rfail = rec.Rfail;
            BlockSize = rec.BlockSize;
            TieType = rec.TieType;
            EbsFamily = rec.EbsFamily;
        }

        /// <summary>
        /// Copies the values of one delay record.
        /// </summary>
        public void AssignDelays(XmlISProdsRec rec)
        {
            nom1 = rec.nom1;
            mean1 = rec.mean1;
            std1 = rec.std1;
            nom2 = rec.nom2;
            mean2 = rec.mean2;
            std2 = rec.std2;
            ISCost = rec.ISCost;
            Color = rec.Color;
            DelayNum = rec.DelayNum;
        }

        /// <summary>
        /// Copies the values of one package record.
        /// </summary>
        public void AssignPacks(XmlISProdsRec rec)
        {
            PackName = rec.PackName;
            ICICode = rec.ICICode;
            UnitLength = rec.UnitLength;
            CompLength = rec.CompLength;
            ItemsPerCase = rec.ItemsPerCase;
        }
    }
}

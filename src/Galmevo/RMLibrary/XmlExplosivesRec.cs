/*
 * Holds one explosive's product data, package data and extra data lists as public fields on top of
 * XmlResourceRec. Assign copies all of these fields from another record. Strings and lists start
 * non-null, so a new record has empty names and empty lists.
 */
using System.Collections.Generic;

namespace Galmevo.RMLibrary
{
    /// <summary>
    /// One explosive product in one package, as read from the cached XML resources.
    /// </summary>
    public class XmlExplosivesRec : XmlResourceRec
    {
        public bool WetProduct;
        public bool Packaged;
        public bool Primer;
        public bool Stemming;
        public bool Decoupled;
        public double Density;
        public double MinPrimeAbove;
        public double MinPrimeBelow;
        public double MinPrimDia;
        public double MaxDepth;
        public double MinDiameter;
        public double EffEnergy;
        public string NewGroup = "";
        public EBSFamily EbsFamily;
        /// <summary>
        /// These start empty, so a record that reads no such data still has lists to iterate.
        /// </summary>
        public List<CpexDataRec> CpexData = new List<CpexDataRec>();
        public List<CompressDataRec> CompressData = new List<CompressDataRec>();
        public List<Data4D> Data4D = new List<Data4D>();

        public string PackName = "";
        public string ICICode = "";
        public double PackDiam;
        public double PackLen;
        public double PackWght;
        public double ItemsPerCase;
        public double ExplCost;

        /// <summary>
        /// Copies the base record's fields first, then every field declared here.
        /// </summary>
        public void Assign(XmlExplosivesRec rec)
        {
            base.Assign(rec);
            WetProduct = rec.WetProduct;
            Packaged = rec.Packaged;
            Primer = rec.Primer;
            Stemming = rec.Stemming;
            Decoupled = rec.Decoupled;
            Density = rec.Density;
            MinPrimeAbove = rec.MinPrimeAbove;
            MinPrimeBelow = rec.MinPrimeBelow;
            MinPrimDia = rec.MinPrimDia;
            MaxDepth = rec.MaxDepth;
            MinDiameter = rec.MinDiameter;
            EffEnergy = rec.EffEnergy;
            NewGroup = rec.NewGroup;
            EbsFamily = rec.EbsFamily;
            // Each list becomes a new list holding the same entries, so adding or removing entries
            // on one record does not change the other record's list.
            CpexData = new List<CpexDataRec>(rec.CpexData);
            CompressData = new List<CompressDataRec>(rec.CompressData);
            Data4D = new List<Data4D>(rec.Data4D);
            PackName = rec.PackName;
            ICICode = rec.ICICode;
            PackDiam = rec.PackDiam;
            PackLen = rec.PackLen;
            PackWght = rec.PackWght;
            ItemsPerCase = rec.ItemsPerCase;
            ExplCost = rec.ExplCost;
        }
    }
}

/*
 * Implements IRMLibraryData from one RMResourceMgr's test products, so it always reports data and
 * a single region. Each Get...Data method packs the lookup values into a resource and lets the
 * manager fill it. On success it copies the result into the ref parameters. Pick-list methods
 * return the manager's test resources stamped with the requested source, while extras always come
 * back empty.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Galmevo.RMLibrary
{
    /// <summary>
    /// Resource data for debugging without the resource cache: answers from the resource
    /// manager's built-in test products (source "AUS").
    /// </summary>
    public class TestRMLibaryData : IRMLibraryData
    {
        /// <summary>
        /// One manager per instance serves all lookups and lists.
        /// </summary>
        private readonly RMResourceMgr _TestData = new RMResourceMgr();

        public bool ShowBetaData { get; set; }

        /// <summary>
        /// Always true, so callers treat the test data as available.
        /// </summary>
        public bool HasData()
        {
            return true;
        }

        public List<string> GetRegionCodes()
        {
            return new List<string> { "AUS" };
        }

        /// <summary>
        /// Looks the drill up by name and diameter. The ref values change only on success, so on
        /// false they keep what the caller passed in.
        /// </summary>
        public bool GetDrillData(string source, string name, double diameter,
            ref string Group, ref string abbrev, ref double maxDepth, ref double maxAngle,
            ref double penetrationRate, ref double effDiam, ref double cost, ref Guid id)
        {
            DrillResource res = new DrillResource { Name = name, Diameter = diameter };
            if (!_TestData.GetDrillData(res))
                return false;
            Group = res.Group;
            abbrev = res.Abbrev;
            maxDepth = res.MaxDepth;
            maxAngle = res.MaxAngle;
            penetrationRate = res.PenetrationRate;
            effDiam = res.EffDiam;
            cost = res.Cost;
            id = res.ID;
            return true;
        }

        /// <summary>
        /// Every returned drill has its Source set to the requested source; asking for AUS gives a
        /// list marked AUS throughout.
        /// </summary>
        public List<DrillResource> GetDrillPickListData(string source)
        {
            List<DrillResource> list = _TestData.GetDrillTestResources();
            list.ForEach(x => x.Source = source);
            return list;
        }

        /// <summary>
        /// packName is both input and output. It narrows the lookup together with name and delay
        /// number, and on success it is replaced by the pack the manager found. On false no ref
        /// value changes.
        /// </summary>
        public bool GetISData(string source, string name, ref string packName,
            string delayNum, ref string group, ref string abbrev, ref string iciCode,
            ref bool surfaceOnly, ref Color blockColor, ref int blockSize, ref int tieType,
            ref double propDel, ref double propCV, ref double minDonor, ref double minCord, ref double maxCord, ref double rFail, ref double expWt,
            ref double nom1, ref double mean1, ref double std1,
            ref double nom2, ref double mean2, ref double std2,
            ref double cordWt, ref double unitLength, ref double compLength, ref int itemsPerCase, ref double cost, ref Guid id, ref EBSFamily eBSFamily)
        {
            ISResource res = new ISResource { Name = name, PackName = packName, DelayNum = delayNum };
            if (!_TestData.GetISData(res))
                return false;
            packName = res.PackName;
            group = res.Group;
            abbrev = res.Abbrev;
            iciCode = res.ICICode;
            surfaceOnly = res.SurfaceOnly;
            blockColor = res.BlockColor;
            blockSize = res.BlockSize;
            tieType = res.TieType;
            propDel = res.PropDel;
            propCV = res.PropCV;
            minDonor = res.MinDonor;
            minCord = res.MinCord;
            maxCord = res.MaxCord;
            rFail = res.Rfail;
            expWt = res.ExpWt;
            nom1 = res.Nom1;
            mean1 = res.Mean1;
            std1 = res.Std1;
            nom2 = res.Nom2;
            mean2 = res.Mean2;
            std2 = res.Std2;
            cordWt = res.Cordwt;
            unitLength = res.UnitLength;
            compLength = res.CompLength;
            itemsPerCase = res.ItemsPerCase;
            cost = res.Cost;
            id = res.ID;
            eBSFamily = res.EbsFamily;
            return true;
        }

        /// <summary>
        /// Stamps the requested source on each result, as the drill pick list does.
        /// </summary>
        public List<ISResource> GetISPickListData(string source)
        {
            List<ISResource> list = _TestData.GetISTestResources();
            list.ForEach(x => x.Source = source);
            return list;
        }

        /// <summary>
        /// Keeps only the test products whose TieType is TTWIRELESS.
        /// </summary>
        public List<ISResource> GetDrxListData()
        {
            return _TestData.GetISTestResources().FindAll(x => x.TieType == ISResource.TTWIRELESS);
        }

        public List<ISResource> GetISLengthsListData(ISResource resource)
        {
            // Returns every test product with the same name and delay number as the given one,
            // whatever its pack.
            return _TestData.GetISTestResources().FindAll(x => x.Name == resource.Name && x.DelayNum == resource.DelayNum);
        }

        /// <summary>
        /// Looks the explosive up by name, pack name and density; on false nothing is assigned. The
        /// three lists are handed out as the found resource's own list objects, not as copies.
        /// </summary>
        public bool GetExplData(string Source, string Name, string PackName, double Density,
            ref string Group, ref string Abbrev, ref string ICICode, ref string NewGroup,
            ref bool WetProduct, ref bool Packaged, ref bool Primer, ref bool Stemming, ref bool Decoupled,
            ref double MinPrimeAbove, ref double MinPrimeBelow, ref double MinPrimDia, ref double MaxDepth, ref double MinDiameter, ref double EffEnergy,
            ref double PackDiam, ref double PackLen, ref double PackWght, ref int ItemsPerCase, ref List<CpexDataRec> CpexData,
            ref double Cost, ref List<CompressDataRec> CompressRecs, ref List<Data4D> data4D, ref Guid id, ref Guid? cosmosId, ref EBSFamily ebsFamily)
        {
            ExplResource res = new ExplResource { Name = Name, PackName = PackName, Density = Density };
            if (!_TestData.GetExplData(res))
                return false;
            Group = res.Group;
            Abbrev = res.Abbrev;
            ICICode = res.ICICode;
            NewGroup = res.NewGroup;
            WetProduct = res.WetProduct;
            Packaged = res.Packaged;
            Primer = res.Primer;
            Stemming = res.Stemming;
            Decoupled = res.Decoupled;
            MinPrimeAbove = res.MinPrimeAbove;
            MinPrimeBelow = res.MinPrimeBelow;
            MinPrimDia = res.MinPrimDia;
            MaxDepth = res.MaxDepth;
            MinDiameter = res.MinDiameter;
            EffEnergy = res.EffEnergy;
            PackDiam = res.PackDiam;
            PackLen = res.PackLen;
            PackWght = res.PackWght;
            ItemsPerCase = res.ItemsPerCase;
            CpexData = res.CpexDataRecs;
            Cost = res.Cost;
            CompressRecs = res.CompressData;
            data4D = res.Data4D;
            id = res.ID;
            cosmosId = res.CosmosID;
            ebsFamily = res.EbsFamily;
            return true;
        }

        /// <summary>
        /// Sets Source on each returned explosive to the requested one, as the drill and IS pick
        /// lists do.
        /// </summary>
        public List<ExplResource> GetExplPickListData(string source)
        {
            List<ExplResource> list = _TestData.GetExplTestResources();
            list.ForEach(x => x.Source = source);
            return list;
        }

        /// <summary>
        /// The test data holds no extras.
        /// </summary>
        public bool GetExtraData(string source, string name, ref string subType, ref string group, ref string abbrev,
            ref string ICICode, ref double cost, ref Guid id)
        {
            // Returns false without touching any ref value.
            return false;
        }

        public List<ExtraResource> GetExtraPickListData(string source)
        {
            // A new empty list on each call.
            return new List<ExtraResource>();
        }
    }
}

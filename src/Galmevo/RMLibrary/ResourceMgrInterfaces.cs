using System.Collections.Generic;
using System.Drawing;
using Galmevo.RMLibrary.Classes;

namespace Galmevo.RMLibrary
{
    /// <summary>
    /// Indicates if the data is Beta, Production or Deleted
    /// </summary>
    public enum ResourceStatus
    {
        Beta, Production, Deleted
    }

    /// <summary>
    /// Electronic blasting system family
    /// </summary>
    public enum EBSFamily
    {
        /// <summary>
        /// Numeric values are explicit and may be stored, so existing numbers must not change.
        /// </summary>
        None = 0,
        Ikon = 1,
        Unitronic = 2,
        eDev = 3,
        WebGen100 = 4,
        WebGen200 = 5,
        DragonDet = 6
    }

    /// <summary>
    /// Interface used to read resource data for RMLibrary
    /// </summary>
    public interface IRMLibraryData
    {
        /// <summary>
        /// Can the provider supply any data?
        /// </summary>
        bool HasData();

        /// <summary>
        /// Returns a list of region codes that the provider is supporting.
        /// If null is returned, then no region selection will be displayed.
        /// </summary>
        List<string> GetRegionCodes();

        /// <summary>
        /// Gets drill information
        /// </summary>
        bool GetDrillData(string source, string name, double diameter,
          ref string Group, ref string abbrev, ref double maxDepth, ref double maxAngle,
          ref double penetrationRate, ref double effDiam, ref double cost, ref System.Guid id);

        /// <summary>
        /// Gets a list of Drills
        /// </summary>
        List<DrillResource> GetDrillPickListData(string source);

        /// <summary>
        /// Gets the IS information
        /// </summary>
        bool GetISData(string source, string name, ref string packName,
          string delayNum, ref string group, ref string abbrev, ref string iciCode,
          ref bool surfaceOnly, ref Color blockColor, ref int blockSize, ref int tieType,
          ref double propDel, ref double propCV, ref double minDonor, ref double minCord, ref double maxCord, ref double rFail, ref double expWt,
          ref double nom1, ref double mean1, ref double std1,
          ref double nom2, ref double mean2, ref double std2,
          ref double cordWt, ref double unitLength, ref double compLength, ref int itemsPerCase, ref double cost, ref System.Guid id, ref EBSFamily eBSFamily);

        /// <summary>
        /// Gets a list of ISResource objects for use in a pick-list
        /// </summary>
        List<ISResource> GetISPickListData(string source);

        /// <summary>
        /// Get the drx list
        /// </summary>
        List<ISResource> GetDrxListData();

        /// <summary>
        /// Get a list of available ISResources for the resource length
        /// </summary>
        List<ISResource> GetISLengthsListData(ISResource resource);

        /// <summary>
        /// Gets the explosives information
        /// </summary>
        bool GetExplData(string Source, string Name, string PackName, double Density,
          ref string Group, ref string Abbrev, ref string ICICode, ref string NewGroup,
          ref bool WetProduct, ref bool Packaged, ref bool Primer, ref bool Stemming, ref bool Decoupled,
          ref double MinPrimeAbove, ref double MinPrimeBelow, ref double MinPrimDia, ref double MaxDepth, ref double MinDiameter, ref double EffEnergy,
          ref double PackDiam, ref double PackLen, ref double PackWght, ref int ItemsPerCase, ref List<CpexDataRec> CpexData,
          ref double Cost, ref List<CompressDataRec> CompressRecs, ref List<Data4D> data4D, ref System.Guid id, ref System.Guid? cosmosId, ref EBSFamily ebsFamily);


        List<ExplResource> GetExplPickListData(string source);

        /// <summary>
        /// Gets the extra resouce information
        /// </summary>
        bool GetExtraData(string source, string name, ref string subType, ref string group, ref string abbrev,
                                ref string ICICode, ref double cost, ref System.Guid id);


        /// <summary>
        /// Gets a list of Extras
        /// </summary>
        List<ExtraResource> GetExtraPickListData(string source);

        /// <summary>
        /// Should beta data be shown - property should store this
        /// </summary>
        bool ShowBetaData { get; set; }

    }
}

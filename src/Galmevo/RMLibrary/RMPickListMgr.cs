/*
 * Builds PickList collections of explosive, initiation-system, extra and TieType 15 resources from
 * the RMResourceMgr given at construction. GetCosmosPickList handles one RMSubstitutionResource
 * category and reads only the manager's site resources. GetPickList reads an integer mask built
 * from the Get* flags, scans the manager's own enumeration first and its site resources second,
 * and skips site entries whose key the first pass already listed. Both methods sort their list
 * before returning it. The instance registers itself with NotificationMgr in the constructor, and
 * stays registered until Dispose is called.
 */
namespace Galmevo.RMLibrary 
{
    using Calnoza.Utils;
    using System;
    using Calnoza.WinForms;
    using System.Xml.Serialization;
    using System.Collections.Generic;
    using System.Linq;
    using QuateLio;
    using Galmevo.RMLibrary.Classes;
    using System.Drawing.Design;

    /// <summary>
    /// No list is cached between calls, so each Get method rebuilds its PickList from the resource
    /// manager's current contents.
    /// </summary>
    public class RMPickListMgr : INotifyObserver, IDisposable
    {

        #region variables

        /// <summary>
        /// Each flag is a distinct power of two, so callers OR them into one int and Contains tests
        /// them with a bitwise AND.
        /// </summary>
        public static int GetExplosives = 1;
        public static int GetBackFill = 2;
        public static int GetPrimers = 4;
        /// <summary>
        /// Used only by ExplMatch, and only when the whole mask equals GetExplosives | GetCpexOnly
        /// (17); with any other bit added it has no effect.
        /// </summary>
        public static int GetCpexOnly = 16;
        public static int GetExtras = 32;
        public static int GetSigDets = 64;
        public static int GetElectrics = 128;
        public static int GetDetCords = 256;
        public static int GetWires = 512;
        public static int GetCordTies = 1024;
        public static int GetCordEnds = 2048;
        public static int GetEBS = 4096;
        public static int GetSpecialIS = 8192;
        public static int GetGoldets = 16384;
        /// <summary>
        /// Suppresses cord collection and the expansion of TieType 9 and 11 entries into cord-tie
        /// items in GetPickList.
        /// </summary>
        public static int GetNoCords = 32768;
        /// <summary>
        /// Primary selector for the TieType 15 list in GetPickList, which adds items only when
        /// isWireless is true.
        /// </summary>
        public static int GetOther = 16777216;
        //
        public static int GetAnyPyro = GetSigDets | GetWires | GetElectrics | GetDetCords | GetCordTies | GetCordEnds | GetSpecialIS | GetGoldets;
        /// <summary>
        /// Static initializers run in textual order, so these composites must stay below the flags
        /// they combine; moved above them, they would read 0. GetAnyIS adds up to
        /// 64+128+256+512+1024+2048+4096+8192+16384 = 32704, and GetAnyPyro is the same set without
        /// GetEBS, 28608.
        /// </summary>
        public static int GetAnyIS = GetSigDets | GetWires | GetElectrics | GetDetCords | GetCordTies | GetCordEnds | GetEBS | GetSpecialIS | GetGoldets;
        /// <summary>
        /// Works out to 1|2|4 = 7, so any of explosives, backfill or primers sends GetPickList to
        /// its explosive branch unless an initiation bit is also present.
        /// </summary>
        public static int GetAnyExpl = GetExplosives | GetBackFill | GetPrimers;
        public static int GetAnyExplNoPrimers = GetExplosives | GetBackFill;
        /// <summary>
        /// Works out to 4096|64|128|2048|16384 = 22720, which overlaps GetAnyIS, so it selects the
        /// initiation branch.
        /// </summary>
        public static int GetAnyMixed = GetEBS | GetSigDets | GetElectrics | GetCordEnds | GetGoldets;
        //
        public static int GetInhole = 65536;
        /// <summary>
        /// When set, items sold in lengths are keyed by id and delay rather than by full GRID, and
        /// names use Name instead of PackName.
        /// </summary>
        public static int GetNoPackages = 131072;
        /// <summary>
        /// Vetoes TTGOLDDET resources in ISMatch, even when GetGoldets or GetSigDets would accept
        /// them.
        /// </summary>
        public static int GetNoGoldDets = 262144;
        /// <summary>
        /// Drops TieType 9 and 11 resources entirely instead of pairing them with cords.
        /// </summary>
        public static int GetNoCordTies = 524288;
        /// <summary>
        /// Lets ExplMatch accept packaged products that are not stemming.
        /// </summary>
        public static int GetIncludePackaged = 1048576;
        /// <summary>
        /// Restricts the explosives clause of ExplMatch to wet products, though stemming still
        /// passes.
        /// </summary>
        public static int GetWetProduct = 2097152;
        /// <summary>
        /// Applied last in ExplMatch, so it rejects stemming products however they matched.
        /// </summary>
        public static int GetNoStemming = 4194304;
        /// <summary>
        /// Restricts the explosives clause of ExplMatch to non-wet products, though stemming still
        /// passes.
        /// </summary>
        public static int GetDryProduct = 8388608;
        /// <summary>
        /// Requires IsValidCosmos for explosive items in GetPickList.
        /// </summary>
        public static int GetCosmosOnly = 33554432;
        //
        private RMResourceMgr _ResMgr;

        #endregion

        #region Constructorts / Destructors

        /// <summary>
        /// A null resMgr is accepted, but both Get methods then return null instead of a list.
        /// </summary>
        public RMPickListMgr(RMResourceMgr resMgr)
        {
            _ResMgr = resMgr;
            // Registration is undone only in Dispose, so an instance that is never disposed stays
            // registered.
            NotificationMgr.RegisterObserver(this);
        }

        public RMResourceMgr ResourceMgr
        {
            get { return _ResMgr; }
        }

        #endregion

        /// <summary> Gets/Constructs the Cosmos Pick List for Packaged Products, Loose Products , Detcords, etc. </summary>
        public PickList GetCosmosPickList(RMSubstitutionResource resourceType)
        {
            // Without a manager there is nothing to read, and callers receive null rather than an
            // empty list.
            if (_ResMgr == null) return null;

            string disp = "";
            string grid;
            // Holds the dedupe keys already emitted by the current branch, so variants that share
            // a key produce only the first item after sorting.
            Dictionary<string, string> items = new Dictionary<string, string>();
            PickList list = new PickList();

            // A resourceType with no matching case skips every branch, and an empty sorted list is
            // returned.
            switch (resourceType)
            {
                case RMSubstitutionResource.Bulk:
                    foreach (ExplResource explRes in _ResMgr.SiteResources().OfType<ExplResource>())
                    {
                        grid = explRes.GetGRID();
                        // Bulk means loose product: not stemming, not packaged, not a primer, and
                        // valid for Cosmos.
                        if (!explRes.Stemming && !explRes.Packaged && !explRes.Primer && explRes.IsValidCosmos)
                        {
                            disp = explRes.Name;
                            // Deleted resources stay listed, but with a localized suffix so the
                            // user can tell them apart.
                            if (explRes.IsDeleted) disp += " (" + Properties.StrResources.stDeleted + ")";
                            list.AddItem(disp, grid, explRes.CosmosRID, "", true, false);
                        }
                    }
                    break;
                case RMSubstitutionResource.Packaged:
                    foreach (ExplResource explRes in _ResMgr.SiteResources().OfType<ExplResource>())
                    {
                        grid = explRes.GetGRID();
                        if (!explRes.Stemming && explRes.Packaged && !explRes.Primer && explRes.IsValidCosmos)
                        {
                            disp = explRes.PackName;
                            if (explRes.IsDeleted) disp += " (" + Properties.StrResources.stDeleted + ")";
                            // Packaged items carry the pack weight with two decimals, so 25
                            // becomes "25.00".
                            list.AddItem(disp, grid, explRes.CosmosRID, explRes.PackWght.ToString("F2"), true, false);
                        }
                    }
                    break;
                case RMSubstitutionResource.Air:
                    foreach (ExplResource explRes in _ResMgr.SiteResources().OfType<ExplResource>())
                    {
                        grid = explRes.GetGRID();
                        // Air is chosen by GRID alone, with no stemming, packaging, primer or
                        // Cosmos checks.
                        if (grid == ExplResource.GRID_AIR)
                        {
                            disp = explRes.Name;
                            if (explRes.IsDeleted) disp += " (" + Properties.StrResources.stDeleted + ")";
                            list.AddItem(disp, grid, explRes.CosmosRID, "", true, false);
                        }
                    }
                    break;
                case RMSubstitutionResource.Airbag:
                    foreach (ExplResource explRes in _ResMgr.SiteResources().OfType<ExplResource>())
                    {
                        grid = explRes.GetGRID();
                        // Airbag entries are packaged stemming products with zero density, which
                        // keeps them apart from the Stemming case below, where density must be
                        // non-zero and the product unpackaged.
                        if (explRes.Stemming && explRes.Packaged && !explRes.Primer && explRes.IsValidCosmos && explRes.Density == 0)
                        {
                            disp = explRes.Name;
                            if (explRes.IsDeleted) disp += " (" + Properties.StrResources.stDeleted + ")";
                            list.AddItem(disp, grid, explRes.CosmosRID, "", true, false);
                        }
                    }
                    break;
                case RMSubstitutionResource.Stemming:
                    foreach (ExplResource explRes in _ResMgr.SiteResources().OfType<ExplResource>())
                    {
                        grid = explRes.GetGRID();
                        if (explRes.Stemming && !explRes.Packaged && !explRes.Primer && explRes.IsValidCosmos && explRes.Density != 0)
                        {
                            disp = explRes.Name;
                            if (explRes.IsDeleted) disp += " (" + Properties.StrResources.stDeleted + ")";
                            list.AddItem(disp, grid, explRes.CosmosRID, "", true, false);
                        }
                    }
                    break;
                case RMSubstitutionResource.Primer:
                    foreach (ExplResource explRes in _ResMgr.SiteResources().OfType<ExplResource>())
                    {
                        grid = explRes.GetGRID();
                        // Primers carry PackName as the extra value, where the bulk cases pass an
                        // empty string.
                        if (!explRes.Stemming && !explRes.Packaged && explRes.Primer && explRes.IsValidCosmos && explRes.Density != 0)
                        {
                            disp = explRes.Name;
                            if (explRes.IsDeleted) disp += " (" + Properties.StrResources.stDeleted + ")";
                            list.AddItem(disp, grid, explRes.CosmosRID, explRes.PackName, true, false);
                        }
                    }
                    break;
                case RMSubstitutionResource.SurfaceSelector:
                    List<ISResource> SbeDelayList = new List<ISResource>();
                    foreach (BaseResource baseRes in _ResMgr.SiteResources())
                    {
                        ISResource delay = baseRes as ISResource;
                        if (delay != null
                            && delay.IsValidCosmos
                            && delay.TieType == 3 && delay.SurfaceOnly)
                        {
                            SbeDelayList.Add(delay);
                        }
                    }
                    // Sorting by Name, Nom1 and UnitLength first means that when several lengths
                    // collapse to one key, the shortest UnitLength is the one kept.
                    SbeDelayList.Sort(new DynamicComparer<ISResource>("Name ASC, Nom1 ASC, UnitLength ASC"));
                    foreach (ISResource delay in SbeDelayList)
                    {
                        // For products sold in lengths, the key is the id part of the GRID plus
                        // the delay, so with Nom1 = 25 every length of that delay maps to
                        // "<id>-25" and yields one item.
                        if (delay.SoldInLengths())
                            grid = ISResource.GetIdOnlyFromGRID(delay.GetGRID()) + "-" + delay.Nom1.ToString("F0");
                        else grid = delay.GetGRID();
                        if (!items.ContainsKey(grid))
                        {
                            string gridData = delay.GetResourceData();
                            disp = delay.Name;
                            if (delay.IsDeleted) disp += " (" + Properties.StrResources.stDeleted + ")";

                            // Nom1 is right-aligned in five characters with no decimals, so 25
                            // shows as "Name (   25ms)". The last flag is set only for TTEBS tie
                            // types.
                            list.AddItem(string.Format("{0} ({1,5:F0}ms)", disp, delay.Nom1, delay.DelayNum), delay.GetGRID(), delay.CosmosRID, delay.Nom1.ToString("F0"),
                                delay.IsValidCosmos, delay.TieType == (int)ISResource.TTEBS);
                            items.Add(grid, grid);
                        }
                    }
                    break;
                case RMSubstitutionResource.InholeSelector:
                    List<ISResource> InholeDelayList = new List<ISResource>();
                    foreach (BaseResource baseRes in _ResMgr.SiteResources())
                    {
                        ISResource delay = baseRes as ISResource;
                        if (delay != null
                            && delay.IsValidCosmos
                            && delay.TieType == 3 && !delay.SurfaceOnly)
                        {
                            InholeDelayList.Add(delay);
                        }
                    }
                    InholeDelayList.Sort(new DynamicComparer<ISResource>("Name ASC, Nom1 ASC, UnitLength ASC"));
                    foreach (ISResource delay in InholeDelayList)
                    {
                        if (delay.SoldInLengths())
                            grid = ISResource.GetIdOnlyFromGRID(delay.GetGRID()) + "-" + delay.Nom1.ToString("F0");
                        else grid = delay.GetGRID();
                        if (!items.ContainsKey(grid))
                        {
                            string gridData = delay.GetResourceData();
                            disp = delay.Name;
                            if (delay.IsDeleted) disp += " (" + Properties.StrResources.stDeleted + ")";

                            // Same as the surface case, but for resources that are not
                            // SurfaceOnly, and the last AddItem flag is always false here.
                            list.AddItem(string.Format("{0} ({1,5:F0}ms)", disp, delay.Nom1, delay.DelayNum), delay.GetGRID(), delay.CosmosRID, delay.Nom1.ToString("F0"), delay.IsValidCosmos,false);
                            items.Add(grid, grid);
                        }
                    }
                    break;
                case RMSubstitutionResource.CombinationDet:
                    List<ISResource> CominationDelayList = new List<ISResource>();
                    foreach (BaseResource baseRes in _ResMgr.SiteResources())
                    {
                        ISResource delay = baseRes as ISResource;
                        if (delay != null
                            && delay.IsValidCosmos
                            && delay.TieType == 2)
                        {
                            CominationDelayList.Add(delay);
                        }
                    }
                    CominationDelayList.Sort(new DynamicComparer<ISResource>("Name ASC, Nom1 ASC, UnitLength ASC"));
                    foreach (ISResource delay in CominationDelayList)
                    {
                        // Combination items are keyed by id and both delays, so Nom1 = 17 and Nom2
                        // = 500 give "<id>-17/500". Differing lengths of that pair collapse to one
                        // item.
                        grid = ISResource.GetIdOnlyFromGRID(delay.GetGRID()) + "-" + delay.Nom1.ToString("F0") + "/" + delay.Nom2.ToString("F0");
                        if (!items.ContainsKey(grid))
                        {
                            string gridData = delay.GetResourceData();
                            disp = delay.Name;
                            if (delay.IsDeleted) disp += " (" + Properties.StrResources.stDeleted + ")";

                            // Shows both delays without padding, as "Name (17/500ms)", and passes
                            // "17/500" as the extra value.
                            list.AddItem(string.Format("{0} ({1:F0}/{3:F0}ms)", disp, delay.Nom1, delay.DelayNum, delay.Nom2), delay.GetGRID(), delay.CosmosRID, delay.Nom1.ToString("F0") + "/" + delay.Nom2.ToString("F0"), delay.IsValidCosmos, false);
                            items.Add(grid, grid);
                        }
                    }
                    break;
                case RMSubstitutionResource.Cord:
                    List<ISResource> CordList = new List<ISResource>();
                    foreach (BaseResource baseRes in _ResMgr.SiteResources())
                    {
                        ISResource cord = baseRes as ISResource;
                        if (cord != null
                            && cord.IsValidCosmos
                            && cord.TieType == 8)
                        {
                            CordList.Add(cord);
                        }
                    }
                    // Cords are keyed by full GRID, so each GRID appears once, and the sort only
                    // sets display order.
                    CordList.Sort(new DynamicComparer<ISResource>("Name ASC, UnitLength ASC"));
                    foreach (ISResource cord in CordList)
                    {
                        grid = cord.GetGRID();
                        if (!items.ContainsKey(grid))
                        {
                            string gridData = cord.GetResourceData();
                            disp = cord.Name;
                            if (cord.IsDeleted) disp += " (" + Properties.StrResources.stDeleted + ")";

                            // The displayed length is converted by UnitsMgr to the current length
                            // unit with its unit string appended, while the extra value keeps the
                            // raw UnitLength.
                            list.AddItem(string.Format("{0} {3}{4}", disp, cord.Nom1, cord.DelayNum, UnitsMgr.Convert(cord.UnitLength, UnitType.Length).ToString("F0"), UnitsMgr.UnitStr(UnitType.Length)), cord.GetGRID(),
                                cord.CosmosRID,
                                cord.UnitLength.ToString("F0"), cord.IsValidCosmos, false);
                            items.Add(grid, grid);
                        }
                    }
                    break;
                case RMSubstitutionResource.Ebs:
                    List<ISResource> EbsList = new List<ISResource>();
                    foreach (BaseResource baseRes in _ResMgr.SiteResources())
                    {
                        ISResource ebs = baseRes as ISResource;
                        // Among valid TieType 13 resources, this branch and Webgen split the set:
                        // wireless resources and the two WebGen families go to Webgen, and all
                        // others come here.
                        if (ebs != null && ebs.IsValidCosmos
                            && ebs.TieType == 13
                            && !WirelessResources.ResourceIsWireless(baseRes)
                            && ebs.EbsFamily != EBSFamily.WebGen100
                            && ebs.EbsFamily != EBSFamily.WebGen200)
                        {
                            EbsList.Add(ebs);
                        }
                    }
                    EbsList.Sort(new DynamicComparer<ISResource>("Name ASC, UnitLength ASC"));
                    foreach (ISResource ebs in EbsList)
                    {
                        // Keyed by the id part of the GRID only, so entries differing in other
                        // GRID parts collapse to the first after the Name and UnitLength sort.
                        grid = ISResource.GetIdOnlyFromGRID(ebs.GetGRID());
                        if (!items.ContainsKey(grid))
                        {
                            string gridData = ebs.GetResourceData();
                            disp = string.Format("{0}", ebs.Name, ebs.Nom1, ebs.DelayNum);
                            if (ebs.IsDeleted) disp += " (" + Properties.StrResources.stDeleted + ")";
                            list.AddItem(disp, ebs.GetGRID(),
                                ebs.CosmosRID,
                                ebs.EbsFamily.ToString(), 
                                ebs.IsValidCosmos, true);
                            items.Add(grid, grid);
                        }
                    }
                    break;
                case RMSubstitutionResource.Harness:

                    List<ISResource> HarnessList = new List<ISResource>();
                    foreach (BaseResource baseRes in _ResMgr.SiteResources())
                    {
                        ISResource harness = baseRes as ISResource;
                        if (harness != null
                            && harness.IsValidCosmos
                            && harness.TieType == 5)
                        {
                            HarnessList.Add(harness);
                        }
                    }
                    HarnessList.Sort(new DynamicComparer<ISResource>("Name ASC, UnitLength ASC"));
                    foreach (ISResource harness in HarnessList)
                    {
                        grid = ISResource.GetIdOnlyFromGRID(harness.GetGRID());
                        if (!items.ContainsKey(grid))
                        {
                            string gridData = harness.GetResourceData();
                            disp = harness.Name;
                            if (harness.IsDeleted) disp += " (" + Properties.StrResources.stDeleted + ")";
                            list.AddItem(string.Format("{0} {3}{4}", disp, harness.Nom1, harness.DelayNum, UnitsMgr.Convert(harness.UnitLength, UnitType.Length).ToString("F0"), UnitsMgr.UnitStr(UnitType.Length)), harness.GetGRID(), 
                                harness.CosmosRID,
                                harness.UnitLength.ToString("F0"), 
                                harness.IsValidCosmos, false);
                            items.Add(grid, grid);
                        }
                    }
                    break;
                case RMSubstitutionResource.Webgen:

                    List<ISResource> WebgenList = new List<ISResource>();
                    foreach (BaseResource baseRes in _ResMgr.SiteResources())
                    {
                        ISResource ebs = baseRes as ISResource;
                        // This branch takes the TieType 13 resources that the Ebs branch excludes.
                        if (ebs != null
                            && ebs.IsValidCosmos
                            && ebs.TieType == 13
                            && (WirelessResources.ResourceIsWireless(baseRes)
                             || ebs.EbsFamily == EBSFamily.WebGen100
                             || ebs.EbsFamily == EBSFamily.WebGen200))
                        {
                            WebgenList.Add(ebs);
                        }
                    }
                    WebgenList.Sort(new DynamicComparer<ISResource>("Name ASC"));
                    foreach (ISResource ebs in WebgenList)
                    {
                        grid = ebs.GetGRID();
                        if (!items.ContainsKey(grid))
                        {
                            string gridData = ebs.GetResourceData();
                            disp = string.Format("{0}", ebs.Name, ebs.Nom1, ebs.DelayNum);
                            if (ebs.IsDeleted) disp += " (" + Properties.StrResources.stDeleted + ")";
                            list.AddItem(disp, ebs.GetGRID(), 
                                ebs.CosmosRID, 
                                ebs.EbsFamily.ToString(),
                                ebs.IsValidCosmos, 
                                true);
                            items.Add(grid, grid);
                        }
                    }
                    break;
                case RMSubstitutionResource.DRX:

                    List<ISResource> Dragonlist = new List<ISResource>();
                    foreach (BaseResource baseRes in _ResMgr.SiteResources())
                    {
                        ISResource drx = baseRes as ISResource;
                        // TieType 15 resources are listed once per GRID, sorted by name, with
                        // EbsFamily as the extra value.
                        if (drx != null
                            && drx.IsValidCosmos
                            && drx.TieType == 15)
                        {
                            Dragonlist.Add(drx);
                        }
                    }
                    Dragonlist.Sort(new DynamicComparer<ISResource>("Name ASC"));
                    foreach (ISResource drx in Dragonlist)
                    {
                        grid = drx.GetGRID();
                        if (!items.ContainsKey(grid))
                        {
                            string gridData = drx.GetResourceData();
                            disp = string.Format("{0}", drx.Name, drx.Nom1, drx.DelayNum);
                            if (drx.IsDeleted) disp += " (" + Properties.StrResources.stDeleted + ")";
                            list.AddItem(disp, drx.GetGRID(), drx.CosmosRID, drx.EbsFamily.ToString(), drx.IsValidCosmos, false);
                            items.Add(grid, grid);
                        }
                    }
                break;
                case RMSubstitutionResource.Msc:

                    List<ISResource> MSCList = new List<ISResource>();
                    // Valid TieType 8 cords keyed by GRID. The first resource with a given GRID is
                    // kept, and later ones with the same GRID are ignored.
                    Dictionary<string, ISResource> cordList = new Dictionary<string, ISResource>();

                    foreach (BaseResource baseRes in _ResMgr.SiteResources())
                    {
                        ISResource cord = baseRes as ISResource;
                        if (cord != null
                            && cord.TieType == 8
                            && cord.IsValidCosmos
                            && !cordList.ContainsKey(baseRes.GetGRID()))
                        {
                            cordList.Add(baseRes.GetGRID(), baseRes as ISResource);
                        }
                    }
                    // A second scan collects valid TieType 9 resources; they are paired with the
                    // cords gathered above.
                    foreach (BaseResource baseRes in _ResMgr.SiteResources())
                    {
                        ISResource ebs = baseRes as ISResource;
                        if (ebs != null && ebs.TieType == 9 && ebs.IsValidCosmos)
                        {
                            MSCList.Add(ebs);
                        }
                    }
                    MSCList.Sort(new DynamicComparer<ISResource>("Name ASC, Nom1 ASC"));
                    foreach (ISResource ebs in MSCList)
                    {
                        grid = ebs.GetGRID();
                        if (!items.ContainsKey(grid))
                        {
                            // Each resource yields one item per collected cord, so 2 resources and
                            // 3 cords give 6 items, and no cords gives none.
                            foreach (KeyValuePair<string, ISResource> field in cordList)
                            {
                                string gridData = ebs.GetResourceData();
                                string[] dataFields = gridData.Split('|');
                                dataFields[0] = ebs.Name + " " + field.Value.Name;
                                gridData = CalnozaUtils.MakeListStr(dataFields, "|");
                                // The pair is joined with the verbatim string @"\\", which is two
                                // backslash characters, in both the combined GRID and the combined
                                // Cosmos RID.
                                list.AddItem(FormatISCordTie(ebs, field.Value), ebs.GetGRID() + @"\\" + field.Value.GetGRID(), ebs.CosmosRID + @"\\" + field.Value.CosmosRID,
                                    ebs.Nom1.ToString("F0"), ebs.IsValidCosmos, false);
                            }
                        }
                    }
                    break;
            }
            // Sorting here, after all the branches, puts the final order under PickList's own sort
            // no matter how each branch ordered its inputs.
            list.Sort();

            return list;
        }

        /// <summary> Gets/Constructs the specific pick list. </summary>
        public PickList GetPickList(int qualifiers, bool isWireless = false, bool isDragon = false)
        {
            // Same contract as GetCosmosPickList: null when no manager was supplied.
            if (_ResMgr == null) return null;
            PickList result = new PickList();

            string grid;
            // Groups are tested in the order initiation, explosive, extras, other, so a mixed mask
            // uses the first group it overlaps. For example, GetSigDets|GetPrimers = 68 builds
            // only the initiation list. A mask that overlaps none of the four groups, such as
            // GetInhole alone (65536) or GetCpexOnly alone (16), throws ArgumentException.
            if (Contains(qualifiers, GetAnyIS))
            {
                // Initiation Systems
                string gridData = "";
                Dictionary<string, string> items = new Dictionary<string, string>();
                Dictionary<string, ISResource> cordList = new Dictionary<string, ISResource>();
                // Cords are collected only when cord ties or cord ends are requested and
                // GetNoCords is clear. The manager's own resources are read first, so their entry
                // wins when a site cord has the same GRID.
                foreach (BaseResource res in _ResMgr)
                {
                    if (!Contains(qualifiers, GetNoCords))
                    {
                        if (Contains(qualifiers, GetCordTies) ||
                            Contains(qualifiers, GetCordEnds))
                        {
                            if (res is ISResource && ((ISResource)res).TieType == 8
                                && !cordList.ContainsKey(res.GetGRID()))
                            {
                                cordList.Add(res.GetGRID(), res as ISResource);
                            }
                        }
                    }
                }
                // Site cords then fill in GRIDs the manager did not supply.
                foreach (BaseResource res in _ResMgr.SiteResources())
                {
                    if (!Contains(qualifiers, GetNoCords))
                    {
                        if (Contains(qualifiers, GetCordTies) ||
                            Contains(qualifiers, GetCordEnds))
                        {
                            if (res is ISResource && ((ISResource)res).TieType == 8
                                && !cordList.ContainsKey(res.GetGRID()))
                            {
                                cordList.Add(res.GetGRID(), res as ISResource);
                            }
                        }
                    }
                }
                // The first pass reads the manager's own resources, filtered by ISMatch and sorted
                // so that collapsed variants keep the lowest Nom1 and UnitLength.
                List<ISResource> initList = new List<ISResource>();
                foreach (BaseResource res in _ResMgr)
                {
                    ISResource isRes = res as ISResource;
                    if (isRes != null && ISMatch(isRes, qualifiers))
                        initList.Add(isRes);
                }
                initList.Sort(new DynamicComparer<ISResource>("Name ASC, Nom1 ASC, UnitLength ASC"));
                foreach (ISResource initSys in initList)
                {
                    // With GetNoPackages, length-sold items are keyed by id and Nom1, plus Nom2
                    // for golddets, using default number formatting. Different lengths then give
                    // one item. Otherwise the full GRID is the key.
                    if (Contains(qualifiers, GetNoPackages) && initSys.SoldInLengths())
                    {
                        if (initSys.TieType == (int)ISResource.TTGOLDDET)
                            grid = ISResource.GetIdOnlyFromGRID(initSys.GetGRID()) + "-" + initSys.Nom1.ToString() + "-" + initSys.Nom2.ToString();
                        else grid = ISResource.GetIdOnlyFromGRID(initSys.GetGRID()) + "-" + initSys.Nom1.ToString();
                    }
                    else grid = initSys.GetGRID();
                    if (!items.ContainsKey(grid))
                    {
                        // TieType 9 and 11 resources expand into cord-tie items unless cords are
                        // suppressed. When no cords were collected, they produce no items.
                        if (!Contains(qualifiers, GetNoCords) &&
                            (initSys.TieType == 9 ||
                            initSys.TieType == 11))
                        {
                            // With GetNoCordTies these resources add nothing, yet their key is
                            // still recorded below, which also keeps site copies out of the second
                            // pass.
                            if (!Contains(qualifiers, GetNoCordTies))
                            {
                                foreach (KeyValuePair<string, ISResource> field in cordList)
                                {
                                    gridData = initSys.GetResourceData();
                                    string[] dataFields = gridData.Split('|');
                                    dataFields[0] = initSys.Name + " " + field.Value.Name;
                                    gridData = CalnozaUtils.MakeListStr(dataFields, "|");
                                    // Each item's data is the resource data with its first
                                    // pipe-separated field replaced by the combined resource and
                                    // cord names.
                                    result.AddItem(FormatISCordTie(initSys, field.Value),
                                                   initSys.GetGRID() + @"\\" + field.Value.GetGRID(), gridData,
                                                   initSys.EbsFamily.ToString(),
                                                   initSys.IsValidCosmos,
                                                   initSys.TieType == (int)ISResource.TTEBS);
                                }
                            }
                        }
                        else
                        {
                            gridData = initSys.GetResourceData();
                            result.AddItem(FormatISName(initSys, qualifiers), initSys.GetGRID(), gridData, initSys.EbsFamily.ToString(), initSys.IsValidCosmos, initSys.TieType == (int)ISResource.TTEBS);
                        }
                        // Recording the key here, after either path, is what stops later variants
                        // and site duplicates from appearing.
                        items.Add(grid, grid);
                    }
                    else
                    {
                        // A duplicate that is not valid for Cosmos clears FromCosmos on the most
                        // recently added item.
                        if (!initSys.IsValidCosmos)
                            result.Items.Last().FromCosmos = false;
                    }
                }

                initList.Clear();
                // The second pass reads site resources, excludes Disabled ones, and adds only keys
                // the first pass did not produce.
                foreach (BaseResource res in _ResMgr.SiteResources())
                {
                    ISResource isRes = res as ISResource;
                    if (isRes != null && ISMatch(isRes, qualifiers)
                    && !res.Disabled)
                        initList.Add(isRes);
                }
                initList.Sort(new DynamicComparer<ISResource>("Name ASC, Nom1 ASC, UnitLength ASC"));
                foreach (ISResource initSys in initList)
                {
                    // This pass adds the key's Nom2 part for TieType 2 rather than TTGOLDDET, and
                    // its cord-tie items always pass false as the last flag.
                    if (Contains(qualifiers, GetNoPackages) && initSys.SoldInLengths())
                    {
                        if (initSys.TieType == 2)
                            grid = ISResource.GetIdOnlyFromGRID(initSys.GetGRID()) + "-" + initSys.Nom1.ToString() + "-" + initSys.Nom2.ToString();
                        else grid = ISResource.GetIdOnlyFromGRID(initSys.GetGRID()) + "-" + initSys.Nom1.ToString();
                    }
                    else grid = initSys.GetGRID();
                    if (!items.ContainsKey(grid))
                    {
                        if (!Contains(qualifiers, GetNoCords) &&
                            (initSys.TieType == 9 ||
                            initSys.TieType == 11))
                        {
                            if (!Contains(qualifiers, GetNoCordTies))
                            {
                                foreach (KeyValuePair<string, ISResource> field in cordList)
                                {
                                    gridData = initSys.GetResourceData();
                                    string[] dataFields = gridData.Split('|');
                                    dataFields[0] = initSys.Name + " " + field.Value.Name;
                                    gridData = CalnozaUtils.MakeListStr(dataFields, "|");
                                    result.AddItem(FormatISCordTie(initSys, field.Value), initSys.GetGRID() + @"\\" + field.Value.GetGRID(), gridData,
                                                    initSys.EbsFamily.ToString(),
                                                    initSys.IsValidCosmos, false);
                                }
                            }
                        }
                        else
                        {
                            gridData = initSys.GetResourceData();
                            result.AddItem(FormatISName(initSys, qualifiers), initSys.GetGRID(), gridData,
                                initSys.EbsFamily.ToString(), initSys.IsValidCosmos, initSys.TieType == (int)ISResource.TTEBS);
                        }
                        items.Add(grid, grid);
                    }
                }
                // The direct-initiation entry is added for in-hole lists unless a resource already
                // produced the GRID_CORDPRIMED key. Its data is a pipe-separated string built from
                // the cord-primed text and that GRID.
                if (Contains(qualifiers, GetInhole) && !items.ContainsKey(ISResource.GRID_CORDPRIMED))
                {
                    result.AddItem(Properties.StrResources.stDirectInit, 
                        ISResource.GRID_CORDPRIMED, Properties.StrResources.stCordPrimed + "|" +
                        ISResource.GRID_CORDPRIMED + "||9|0|false",
                        "", true, false);
                }
                // Filtering runs after every item is added, so it removes manager and site entries
                // alike. Because both parameters default to false, callers must opt in to wireless
                // and DragonDet items.
                if (!isWireless)
                    result.Items.RemoveAll(x => 
                        WirelessResources.IsWirelessInitiator(x.Name) ||
                        (x.SubType == EBSFamily.WebGen100.ToString()) ||
                        (x.SubType == EBSFamily.WebGen200.ToString()));
                if (!isDragon)
                    result.Items.RemoveAll(x => x.SubType == EBSFamily.DragonDet.ToString());
            }
            else if (Contains(qualifiers, GetAnyExpl))
            {
                // Explosive items come from the manager with no dedupe among themselves. ExplMatch
                // applies the product modifiers.
                foreach (BaseResource res in _ResMgr)
                {
                    grid = res.GetGRID();
                    if (res is ExplResource && ExplMatch(res as ExplResource, qualifiers))
                    {
                        // Without GetCosmosOnly every match is added; with it, only those whose
                        // IsValidCosmos is true.
                        if (!Contains(qualifiers, GetCosmosOnly) || res.IsValidCosmos)
                            result.AddItem(FormatExplName((ExplResource)res, qualifiers),
                                            grid, "",
                                            (res as ExplResource).EbsFamily.ToString(), 
                                            res.IsValidCosmos, 
                                            false);
                    }
                }
                foreach (ExplResource res in _ResMgr.SiteResources().OfType<ExplResource>())
                {
                    grid = res.GetGRID();
                    // Site explosives are skipped when the manager already contains their GRID, or
                    // when they are Disabled.
                    if (!_ResMgr.ContainsGRID(grid) &&
                        ExplMatch(res, qualifiers)
                        && !res.Disabled)
                    {
                        if (!Contains(qualifiers, GetCosmosOnly) || res.IsValidCosmos)
                            result.AddItem(FormatExplName(res, qualifiers), grid, "",
                                             res.EbsFamily.ToString(), 
                                             res.IsValidCosmos,
                                             false);
                    }
                }
                // Only the explosive branch removes wireless boosters; the initiation branch
                // removes wireless initiators instead.
                if (!isWireless)
                    result.Items.RemoveAll(x => WirelessResources.IsWirelessBooster(x.Name) ||
                        (x.SubType == EBSFamily.WebGen100.ToString()) ||
                        (x.SubType == EBSFamily.WebGen200.ToString()));
            }
            else if (Contains(qualifiers, GetExtras))
            {
                // Extras come only from the manager's own resources, and modifier bits do not
                // affect them.
                foreach (BaseResource res in _ResMgr)
                {
                    grid = res.GetGRID();
                    if (res is ExtraResource)
                    {
                        result.AddItem(
                            FormatExtraName((ExtraResource)res), grid, "", "", 
                            res.IsValidCosmos, false);
                    }
                }
            }
            else if (Contains(qualifiers, GetOther))
            {
                // When isWireless is false this branch adds nothing, and an empty sorted list is
                // returned.
                if (isWireless)
                {
                    foreach (BaseResource res in _ResMgr)
                    {
                        if (res is ISResource && ((ISResource)res).TieType == 15)// Dragon Response
                        {
                            grid = res.GetGRID();
                            string disp = res.Name;
                            if (res.IsDeleted) disp += " (" + Properties.StrResources.stDeleted + ")";
                            // ContainsRID is checked against the GRID, so repeats within the
                            // manager are skipped, and so are site entries below that the manager
                            // already listed.
                            if (!result.ContainsRID(grid))
                                result.AddItem(disp, grid, "", (res as ISResource).EbsFamily.ToString(), res.IsValidCosmos, false);
                        }
                    }
                    foreach (BaseResource res in _ResMgr.SiteResources())
                    {
                        if (res is ISResource 
                            && ((ISResource)res).TieType == 15
                            && !res.Disabled)// Dragon Response
                        {
                            grid = res.GetGRID();
                            string disp = res.Name;
                            if (res.IsDeleted) disp += " (" + Properties.StrResources.stDeleted + ")";
                            if (!result.ContainsRID(grid))
                                result.AddItem(disp, grid, "", (res as ISResource).EbsFamily.ToString(), res.IsValidCosmos, false);
                        }
                    }
                }
            }
            else throw new ArgumentException("Internal Error: Invalid pick list primary qualifier");
            // Sorting happens once for every non-throwing branch, after the wireless and DragonDet
            // filters.
            result.Sort();

            return result;
        }

        public void InvalidateLists()
        {
        }

        #region utility functions

        /// <summary>
        /// True when the two masks share any bit, so testing a composite asks for any of its
        /// members. For example, 64 against GetAnyIS gives 64 &amp; 32704 = 64, which is true.
        /// </summary>
        private bool Contains(int qualifiers, int test)
        {
            return (qualifiers & test) != 0;
        }
        /// <summary>
        /// Extras are shown by name only, without the deleted suffix that other resource types get.
        /// </summary>
        private string FormatExtraName(ExtraResource extra)
        {
            string disp;

            disp = string.Format("{0}", extra.Name);
            return disp;
        }

        /// <summary>
        /// Maps flag bits to tie types, then applies the in-hole and golddet vetoes.
        /// </summary>
        private bool ISMatch(ISResource res, int qual)
        {
            // GetSigDets accepts signal, gold and surface detonators together, so golddets also
            // match through it without GetGoldets.
            if ((Contains(qual, GetSigDets) && (res.TieType == (int)ISResource.TTSIGDET || res.TieType == (int)ISResource.TTGOLDDET || res.TieType == (int)ISResource.TTSURFDET)) ||
                (Contains(qual, GetElectrics) && res.TieType == (int)ISResource.TTELECT) ||
                (Contains(qual, GetDetCords) && res.TieType == 8) ||
                (Contains(qual, GetWires) && res.TieType == (int)ISResource.TTWIRE) ||
                (Contains(qual, GetCordTies) && res.TieType == (int)ISResource.TTCORDTIE) ||
                (Contains(qual, GetCordEnds) && res.TieType == (int)ISResource.TTCORDEND) ||
                (Contains(qual, GetEBS) && res.TieType == (int)ISResource.TTEBS) ||
                (Contains(qual, GetSpecialIS) && res.TieType == (int)ISResource.TTSPECIAL) ||
                (Contains(qual, GetGoldets) && res.TieType == (int)ISResource.TTGOLDDET)
                )
            {
                // The in-hole veto comes first and spares golddets, so a SurfaceOnly golddet is
                // rejected only by GetNoGoldDets. For example, GetSigDets|GetNoGoldDets still
                // rejects every TTGOLDDET resource.
                if (Contains(qual, GetInhole) && res.SurfaceOnly && res.TieType != (int)ISResource.TTGOLDDET)
                {
                    return false;
                }
                else if (Contains(qual, GetNoGoldDets) && res.TieType == (int)ISResource.TTGOLDDET)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Builds the display name from the tie type and flags, choosing Name under GetNoPackages
        /// and PackName otherwise.
        /// </summary>
        private string FormatISName(ISResource InitSys, int qual)
        {
            string disp;
            // TTEBS, TieType 8 and TTWIRE resources show a bare name, without delay text.
            if (InitSys.TieType == (int)ISResource.TTEBS || InitSys.TieType == 8 || InitSys.TieType == (int)ISResource.TTWIRE)
            {
                if (Contains(qual, GetNoPackages))
                    disp = string.Format("{0}", InitSys.Name);
                else
                    disp = string.Format("{0}", InitSys.PackName);
            }
            else
            {
                // This early return skips the deleted suffix added at the end.
                if (InitSys.PackName == ISResource.RID_CORDPRIMED)
                    return InitSys.Name;
                else if (Contains(qual, GetInhole) && InitSys.TieType == (int)ISResource.TTGOLDDET)
                {
                    // The format places Nom1 before Nom2, padded to 3 and 4 characters, so Nom1 =
                    // 25 and Nom2 = 500 show as "Name ( 25/ 500ms)".
                    if (Contains(qual, GetNoPackages))
                        disp = string.Format("{0} ({2,3:F0}/{1,4:F0}ms)", InitSys.Name, InitSys.Nom2, InitSys.Nom1);
                    else
                        disp = string.Format("{0} ({2,3:F0}/{1,4:F0}ms)", InitSys.PackName, InitSys.Nom2, InitSys.Nom1);
                }
                else
                {
                    // Nom1 is padded to five characters and DelayNum follows a '#', so Nom1 = 100
                    // and DelayNum = 3 give "Name (  100ms)#3".
                    if (Contains(qual, GetNoPackages))
                        disp = string.Format("{0} ({1,5:F0}ms)#{2}", InitSys.Name, InitSys.Nom1, InitSys.DelayNum);
                    else
                        disp = string.Format("{0} ({1,5:F0}ms)#{2}", InitSys.PackName, InitSys.Nom1, InitSys.DelayNum);
                }
            }

            // Cord-primed names have already returned above, so every other path gets the deleted
            // suffix here.
            if (InitSys.IsDeleted) disp += " (" + Properties.StrResources.stDeleted + ")";
            return disp;
        }

        /// <summary>
        /// Delay and cord parts get their deleted suffixes separately, before they are combined.
        /// </summary>
        private string FormatISCordTie(ISResource Delay, ISResource Cord)
        {
            string res1 = Delay.Name;
            if (Delay.IsDeleted) res1 += " (" + Properties.StrResources.stDeleted + ")";
            string res2 = Cord.PackName;
            if (Cord.IsDeleted) res2 += " (" + Properties.StrResources.stDeleted + ")";
            // The delay name comes first with Nom1 padded to three characters, then the cord's
            // PackName, so "D", 17 and "C" give "D( 17ms) C".
            string disp = string.Format("{1}({3,3:F0}ms) {0}", res2, res1, Delay.DelayNum, Delay.Nom1);

            return disp;
        }

        /// <summary>
        /// Decides whether an explosive belongs in the list for the given mask.
        /// </summary>
        private bool ExplMatch(ExplResource res, int qual)
        {
            // This special case applies only to the exact mask 17. It accepts any resource that
            // has Cpex or Idex records, or is stemming, without checking the primer and packaging
            // rules below.
            if (qual == (GetExplosives | GetCpexOnly))
            {
                return res.HasCpexRecords() || res.HasIdexRecords() || res.Stemming;
            }
            // The wet and dry conditions each let stemming through, so with both GetWetProduct and
            // GetDryProduct set, the explosives clause accepts only stemming products. Backfill
            // needs unpackaged stemming that is not Decoupled.
            if ((Contains(qual, GetPrimers) && res.Primer) ||
                (Contains(qual, GetIncludePackaged) && res.Packaged && !res.Stemming) ||
                (Contains(qual, GetExplosives) && !res.Primer &&
                   ((!Contains(qual, GetWetProduct) || res.WetProduct || res.Stemming)
                   && (!Contains(qual, GetDryProduct) || !res.WetProduct || res.Stemming))) ||
                (Contains(qual, GetBackFill) && res.Stemming && !res.Packaged
                && !res.Decoupled))
            {
                // GetNoStemming overrides every clause, so GetBackFill|GetNoStemming can match
                // nothing through the backfill clause.
                if (!Contains(qual, GetNoStemming) || !res.Stemming)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// The mask is not used; every explosive list shares one naming rule.
        /// </summary>
        private string FormatExplName(ExplResource ExplSys, int qual)
        {
            return FormatExplosiveName(ExplSys);
        }

        /// <summary>
        /// Public and static, so it can name an explosive without a manager instance.
        /// </summary>
        public static string FormatExplosiveName(ExplResource ExplSys)
        {
            string disp;
            // Density is formatted with two decimals and at most one trailing zero is removed, so
            // 1.20 becomes "1.2", 1.00 becomes "1.0", and 0.85 stays as it is.
            string dens = ExplSys.Density.ToString("F2");
            if (dens[dens.Length - 1] == '0') dens = dens.Substring(0, dens.Length - 1);

            string packName = ExplSys.PackName;
            // Only stemming products show density, as in "PackName(1.2)".
            if (ExplSys.Stemming)
                packName = string.Format("{0}({1})", ExplSys.PackName, dens);

            disp = packName;
            if (ExplSys.IsDeleted) disp += " (" + Properties.StrResources.stDeleted + ")";
            return disp;
        }

        #endregion

        #region notification handling and disposing

        /// <summary>
        /// Only RMLibraryUnitsChange messages are acted on; every other message is ignored.
        /// </summary>
        public void Notification(NotificationMessage anObject)
        {
            if (anObject is RMLibraryUnitsChange)
            {
                InvalidateLists();
            }
        }
        /// <summary>
        /// Undoes the constructor's registration with NotificationMgr.
        /// </summary>
        public void Dispose()
        {
            Calnoza.WinForms.NotificationMgr.UnRegisterObserver(this);
        }
        #endregion

    }
}

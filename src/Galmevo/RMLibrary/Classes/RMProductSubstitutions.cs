/*
 * Collects the resources of a design that need a replacement product, keys each by its old GRID
 * and sorts it into a substitution category, then fills in replacements from a pick list. The
 * three AddResource overloads skip null input, resources flagged IsValidCosmos and GRIDs already
 * present, then choose a category from explosive flags, TieType or selector type. AttemptToResolve
 * runs a subset chosen by the caller against a PickList. For each entry, ContainsRID looks for an
 * exact GRID match or a wildcard RID match plus a subtype string that depends on the category, and
 * a hit is written into NewProductGRID and NewProductName. An entry counts as resolved once
 * NewProductGRID is non-empty, the test used by GetCompletedSubstitutions, ContainsKey and
 * HasUnResolved.
 */
using System;
using System.Collections.Generic;

using Calnoza.WinForms;
using Calnoza.Utils;
using System.Linq;

namespace Galmevo.RMLibrary.Classes
{
    /// <summary>
    /// Product substitutions
    /// </summary>
    public class RMProductSubstitutions
    {
        /// <summary>
        /// Get completed substitutions
        /// </summary>
        /// <returns></returns>
        public List<RMProductSubstitution> GetCompletedSubstitutions()
        {
            // Completed means NewProductGRID is non-empty; entries still waiting for a replacement
            // are left out.
            var l = _Substitutions.Where(x => { return !string.IsNullOrEmpty(x.Value.NewProductGRID); }).Select(x => { return x.Value; }).ToList();
            return l;
        }

        /// <summary>
        /// Get all substitutions matching a certain resource type
        /// </summary>
        /// <param name="type">Resource type</param>
        /// <returns></returns>
        public List<RMProductSubstitution> GetSubstitutions(RMSubstitutionResource type)
        {
            // The filter keys on the stored ResourceType only, so an entry added with a different
            // category never appears here, even if its resource would match.
            List<RMProductSubstitution> l = _Substitutions.Where(x => { return x.Value.ResourceType == type; }).Select(x => { return x.Value; }).ToList();
            // Sorts the list with a comparer built from the spec string naming OldProductName
            // ascending, so callers get the entries in name order, not dictionary order.
            l.Sort(new DynamicComparer<RMProductSubstitution>(@"OldProductName ASC"));
            return l;
        }

        /// <summary>
        /// Get all substitutions which will reduce the cost to select from the substitutions list
        /// </summary>
        /// <returns></returns>
        public List<RMProductSubstitution> GetSubstitutionsByLength()
        {
            var l = _Substitutions.Where(x =>
                {
                    // Bulk and in-hole selector entries always qualify.
                    if (x.Value.ResourceType == RMSubstitutionResource.Bulk ||
                           x.Value.ResourceType == RMSubstitutionResource.InholeSelector)
                    {
                        return true;
                    }
                    else if (x.Value.ResourceType == RMSubstitutionResource.Ebs)
                    {
                        // An Ebs entry qualifies only if its OldResource is an ISResource; any
                        // other object falls through to false.
                        var res = x.Value.OldResource as ISResource;
                        if (res != null)
                        {
                            // Repeats the wireless and WebGen100/WebGen200 exclusion that
                            // AddResource(ISResource) uses to tell Ebs from Webgen.
                            return !WirelessResources.ResourceIsWireless(res) && res.EbsFamily != EBSFamily.WebGen100 && res.EbsFamily != EBSFamily.WebGen200;
                        }
                    }
                    return false;
                }).Select(x => { return x.Value; }).ToList();
            return l;
        }

        /// <summary>
        /// Get All Substitutions
        /// </summary>
        /// <returns></returns>
        public List<RMProductSubstitution> GetAllSubstitutions()
        {
            // Returns a new list, so callers can change the list without touching the dictionary;
            // the entries themselves are the stored objects.
            return _Substitutions.Values.ToList();
        }

        /// <summary>
        /// Add the resource to the substitutions list
        /// </summary>
        /// <param name="res"></param>
        public void AddResource(ExplResource res)
        {
            // Resources flagged IsValidCosmos never become entries.
            if (res == null || res.IsValidCosmos) return;
            // The first resource added for a GRID wins; later ones with the same GRID are ignored,
            // even if their names differ.
            if (_Substitutions.ContainsKey(res.GetGRID())) return;
            RMProductSubstitution aSubstitute = new RMProductSubstitution() { OldProductGRID = res.GetGRID(), OldProductName = res.PackName, OldResource = res };
            // Falls back to the resource Name when PackName is null or empty, so the sort and
            // display in GetSubstitutions have a label.
            if (string.IsNullOrEmpty(aSubstitute.OldProductName)) aSubstitute.OldProductName = res.Name;
            // Checks run in a fixed order and the first true flag decides. For example, a resource
            // that is both Primer and Packaged becomes Primer, and one with none of the flags
            // becomes Bulk.
            if (res.IsAir()) aSubstitute.ResourceType = RMSubstitutionResource.Air;
            else if (res.IsAirBag()) aSubstitute.ResourceType = RMSubstitutionResource.Airbag;
            else if (res.Stemming) aSubstitute.ResourceType = RMSubstitutionResource.Stemming;
            else if (res.Primer) aSubstitute.ResourceType = RMSubstitutionResource.Primer;
            else if(res.Packaged) aSubstitute.ResourceType = RMSubstitutionResource.Packaged;
            else aSubstitute.ResourceType = RMSubstitutionResource.Bulk;
            // Keyed by GRID, which is the key ContainsKey and the duplicate check above look up.
            _Substitutions.Add(res.GetGRID(), aSubstitute);
        }

        /// <summary>
        /// Add the resource to the substitutions list
        /// </summary>
        /// <param name="res"></param>
        public void AddResource(ISResource res)
        {
            // Besides null and IsValidCosmos, the GRID_CORDPRIMED product is excluded here.
            if (res == null || res.IsValidCosmos || res.GetGRID() == ISResource.GRID_CORDPRIMED) return;
            if (_Substitutions.ContainsKey(res.GetGRID())) return;
            RMProductSubstitution aSubstitute = new RMProductSubstitution() { OldProductGRID = res.GetGRID(), OldProductName = res.GetPickName(), OldResource = res };
            // TieType picks the category in order. For example, TieType 13 with a wireless
            // resource fails the Ebs test, passes the later Webgen test and becomes Webgen. A
            // TieType not listed, such as 3, ends as InholeSelector.
            if (res.TieType == 9) aSubstitute.ResourceType = RMSubstitutionResource.Msc;
            else if (res.TieType == 8) aSubstitute.ResourceType = RMSubstitutionResource.Cord;
            else if (res.TieType == 13 && !WirelessResources.ResourceIsWireless(res) && res.EbsFamily != EBSFamily.WebGen100 && res.EbsFamily != EBSFamily.WebGen200) aSubstitute.ResourceType = RMSubstitutionResource.Ebs;
            else if (res.TieType == 2) aSubstitute.ResourceType = RMSubstitutionResource.CombinationDet;
            else if (res.TieType == 5) aSubstitute.ResourceType = RMSubstitutionResource.Harness;
            else if (res.TieType == 1) aSubstitute.ResourceType = RMSubstitutionResource.SurfaceSelector;
            else if (res.TieType == 15) aSubstitute.ResourceType = RMSubstitutionResource.DRX;
            else if(res.TieType == 13 && (WirelessResources.ResourceIsWireless(res) || res.EbsFamily == EBSFamily.WebGen100 || res.EbsFamily == EBSFamily.WebGen200)) aSubstitute.ResourceType = RMSubstitutionResource.Webgen;
            else aSubstitute.ResourceType = RMSubstitutionResource.InholeSelector;
            // Stored under the resource GRID, like the other overloads.
            _Substitutions.Add(res.GetGRID(), aSubstitute);
        }

        /// <summary>
        /// Add the resource to the substitutions list
        /// </summary>
        /// <param name="sel"></param>
        public void AddResource(RMISSelector sel)
        {
            // The first resource of the selector stands for the whole selector in the
            // IsValidCosmos test and in every category check below.
            if (sel == null || sel.Resources.Count < 1 || sel.Resources[0].IsValidCosmos || sel.GetGRID() == ISResource.GRID_CORDPRIMED) return;
            if (_Substitutions.ContainsKey(sel.GetGRID())) return;
            if (sel.ItemType == SelectorType.ISPAL_USERDEF) return;
            if (sel.Resources.Count < 1) return;
            // OldResource is the first selector resource; ContainsRID later casts it to ISResource
            // for most categories.
            RMProductSubstitution aSubstitute = new RMProductSubstitution() { OldProductGRID = sel.GetGRID(), OldProductName = sel.GetPickName(), OldResource = sel.Resources[0] };
            // A cord delay selector is recorded as Msc and needs a second resource, kept as
            // OldMscResource for the two-part wildcard match in ContainsRID.
            if (sel.ItemType == SelectorType.ISPAL_CORDDEL)
            {
                aSubstitute.ResourceType = RMSubstitutionResource.Msc;
                // A cord delay selector with only one resource is dropped without being added.
                if (sel.Resources.Count < 2) return;
                aSubstitute.OldMscResource = sel.Resources[1];
            }
            else if (sel.ItemType == SelectorType.ISPAL_CORD) aSubstitute.ResourceType = RMSubstitutionResource.Cord;
            else if (sel.ItemType == SelectorType.ISPAL_EBS && !WirelessResources.ResourceIsWireless(sel.Resources[0]) && sel.Resources[0].EbsFamily != EBSFamily.WebGen100 && sel.Resources[0].EbsFamily != EBSFamily.WebGen200) aSubstitute.ResourceType = RMSubstitutionResource.Ebs;
            else if (sel.ItemType == SelectorType.ISPAL_GOLDDET) aSubstitute.ResourceType = RMSubstitutionResource.CombinationDet;
            else if (sel.ItemType == SelectorType.ISPAL_WIRE) aSubstitute.ResourceType = RMSubstitutionResource.Harness;
            else if (sel.ItemType == SelectorType.ISPAL_SIGTUBE && sel.IsSurface()) aSubstitute.ResourceType = RMSubstitutionResource.SurfaceSelector;
            else if (WirelessResources.IsWirelessInitiator(sel.Resources[0].PackName) ||
                (sel.ItemType == SelectorType.ISPAL_EBS && (sel.Resources[0].EbsFamily == EBSFamily.WebGen100 || sel.Resources[0].EbsFamily == EBSFamily.WebGen200))) aSubstitute.ResourceType = RMSubstitutionResource.Webgen;
            else if (sel.ItemType == SelectorType.ISPAL_WIRELESS) aSubstitute.ResourceType = RMSubstitutionResource.DRX;
            else if (sel.ItemType != SelectorType.ISPAL_USERDEF && sel.ItemType != SelectorType.ISPAL_CORDINIT) aSubstitute.ResourceType = RMSubstitutionResource.InholeSelector;
            // Stored under the selector GRID, not the GRID of its first resource.
            _Substitutions.Add(sel.GetGRID(), aSubstitute);
        }

        /// <summary>
        /// Count
        /// </summary>
        public int Count { get { return _Substitutions.Count; } }

        /// <summary>
        /// Returns true if it contains the key and is completed
        /// </summary>
        /// <param name="key">The product GRID</param>
        /// <param name="newProduct">The new product GRID or null if not there</param>
        /// <returns></returns>
        public bool ContainsKey(string key, out string newProduct)
        {
            // newProduct stays null both when the key is absent and when the entry exists but has
            // no replacement yet.
            newProduct = null;
            if (_Substitutions.ContainsKey(key))
            {
                RMProductSubstitution aSub = _Substitutions[key];
                if (!string.IsNullOrEmpty(aSub.NewProductGRID))
                {
                    newProduct = aSub.NewProductGRID;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Has unresolved substitutions
        /// </summary>
        /// <returns></returns>
        public bool HasUnResolved()
        {
            // Stops at the first entry with an empty NewProductGRID; an empty collection reports
            // false.
            foreach (var sub in GetAllSubstitutions())
            {
                if (string.IsNullOrEmpty(sub.NewProductGRID)) return true;
            }
            return false;
        }

        /// <summary>
        /// Debug Dump
        /// </summary>
        public void DebugDump()
        {
            // Logs one line per entry with old GRID, old name and the RID of OldResource.
            foreach (var sub in _Substitutions.Select(x => { return x.Value; }))
            {
                AppUtils.LogDebug(sub.OldProductGRID + " " + sub.OldProductName + " " + sub.OldResource.GetRID());
            }
        }

        //----------------- Private Implementation ---------------------------

        /// <summary>
        /// Substitutions keyed by the old product GRID
        /// </summary>
        private Dictionary<string, RMProductSubstitution> _Substitutions = new Dictionary<string, RMProductSubstitution>();

        /// <summary>
        /// To String
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return string.Format("RMProductSubstitutions Count {0}", _Substitutions.Count);
        }

        /// <summary>
        /// Attempt to resolve unresolved resources - which ones we can
        /// </summary>
        public void AttemptToResolve(List<RMProductSubstitution> substitutions, PickList picks, RMSubstitutionResource typeResource)
        {
            // The matching rule comes from typeResource, not from each entry's own ResourceType,
            // so the caller must pass entries of the category it names, for example the output of
            // GetSubstitutions(type).
            foreach (var sub in substitutions)
            {
                // Entries with no match keep their current NewProductGRID; a match overwrites any
                // earlier replacement.
                PickListItem item = ContainsRID(sub, picks, typeResource);

                if (item != null)
                {
                    // The new product GRID comes from the pick item's XRID, the same field the
                    // exact-match test compares with OldProductGRID.
                    sub.NewProductGRID = item.XRID;
                    sub.NewProductName = item.Name;
                }
            }
        }

        /// <summary>
        /// Sees if the rid exists, if it does return the newRid
        /// </summary>
        /// <param name="sub"></param>
        /// <param name="picks"></param>
        /// <param name="typeResource"></param>
        /// <returns></returns>
        private PickListItem ContainsRID(RMProductSubstitution sub, PickList picks, RMSubstitutionResource typeResource)
        {
            // Items are tested in pick-list order and the first hit is returned. An earlier item
            // that matches only by wildcard RID beats a later item whose XRID equals the old GRID
            // exactly.
            foreach (var item in picks.Items)
            {
                switch (typeResource)
                {
                    case RMSubstitutionResource.Msc:
                        if (sub.OldProductGRID == item.XRID)
                        {
                            return item;
                        }
                        else
                        {
                            // Throws if OldResource is not an ISResource; without an ISResource
                            // OldMscResource the entry matches only on the exact GRID.
                            if (sub.OldMscResource is ISResource && RMResourceMgr.WildRIDSource((sub.OldMscResource as ISResource).GetRIDNoPackNoDelay()) +
                                @"\\" + RMResourceMgr.WildRIDSource((sub.OldResource as ISResource).GetRIDNoPackNoDelay()) == item.Data)
                            {
                                // Nom1 is formatted with no decimals before it is compared, so
                                // 499.6 gives "500" and would match a SubType of "500".
                                if ((sub.OldMscResource as ISResource).Nom1.ToString("F0") == item.SubType)
                                {
                                    return item;
                                }
                            }
                        }
                        break;
                    case RMSubstitutionResource.Ebs:
                    case RMSubstitutionResource.DRX:
                    case RMSubstitutionResource.Webgen:
                        if (sub.OldProductGRID == item.XRID)
                        {
                            return item;
                        }
                        else
                        {
                            // Ebs, DRX and Webgen all match on the wildcard RID source plus the
                            // EbsFamily enum name, for example a SubType of "WebGen100".
                            if (RMResourceMgr.WildRIDSource((sub.OldResource as ISResource).GetRIDNoPackNoDelay()) == item.Data)
                            {
                                if ((sub.OldResource as ISResource).EbsFamily.ToString() == item.SubType)
                                {
                                    return item;
                                }
                            }
                        }
                        break;
                    case RMSubstitutionResource.Cord:
                    case RMSubstitutionResource.Harness:
                        if (sub.OldProductGRID == item.XRID)
                        {
                            return item;
                        }
                        else
                        {
                            // The RID used drops pack and delay, so resources that differ only in
                            // those can share one pick item.
                            if (RMResourceMgr.WildRIDSource((sub.OldResource as ISResource).GetRIDNoPackNoDelay()) == item.Data)
                            {
                                // Cord and harness entries also need the unit length to match as a
                                // whole number, for example a UnitLength of 12.4 gives "12".
                                if ((sub.OldResource as ISResource).UnitLength.ToString("F0") == item.SubType)
                                {
                                    return item;
                                }
                            }
                        }
                        break;
                    case RMSubstitutionResource.CombinationDet:
                        if (sub.OldProductGRID == item.XRID)
                        {
                            return item;
                        }
                        else
                        {
                            if (RMResourceMgr.WildRIDSource((sub.OldResource as ISResource).GetRIDNoPackNoDelay()) == item.Data)
                            {
                                // Combination detonators compare both nominal values joined by a
                                // slash, for example Nom1 25 and Nom2 500 give "25/500".
                                if ((sub.OldResource as ISResource).Nom1.ToString("F0") + @"/" + (sub.OldResource as ISResource).Nom2.ToString("F0") == item.SubType)
                                {
                                    return item;
                                }
                            }
                        }
                        break;
                    case RMSubstitutionResource.InholeSelector:
                        if (sub.OldProductGRID == item.XRID)
                        {
                            return item;
                        }
                        else
                        {
                            if (RMResourceMgr.WildRIDSource((sub.OldResource as ISResource).GetRIDNoPackNoDelay()) == item.Data)
                            {
                                // In-hole selectors match on the wildcard RID and Nom1 with no
                                // decimals, the same rule as surface selectors below.
                                if ((sub.OldResource as ISResource).Nom1.ToString("F0") == item.SubType)
                                {
                                    return item;
                                }
                            }
                        }
                        break;
                    case RMSubstitutionResource.SurfaceSelector:
                        if (sub.OldProductGRID == item.XRID)
                        {
                            return item;
                        }
                        else
                        {
                            if (RMResourceMgr.WildRIDSource((sub.OldResource as ISResource).GetRIDNoPackNoDelay()) == item.Data)
                            {
                                if ((sub.OldResource as ISResource).Nom1.ToString("F0") == item.SubType)
                                {
                                    return item;
                                }
                            }
                        }
                        break;
                    case RMSubstitutionResource.Primer:
                        if (sub.OldProductGRID == item.XRID)
                        {
                            return item;
                        }
                        else
                        {
                            // Primers compare the pack name with SubType ignoring case, so
                            // "BoosterX" matches "boosterx". OldResource is cast to ExplResource
                            // here, as AddResource(ExplResource) stores it.
                            if (RMResourceMgr.WildRIDSource(sub.OldResource.GetRIDNoPack()) == item.Data &&
                                (sub.OldResource as ExplResource).PackName.ToLower() == item.SubType.ToLower())
                            {
                                // This is handles a rare case (2013) where the product name changed for a primer
                                return item;
                            }
                        }
                        break;
                    case RMSubstitutionResource.Packaged:
                        if (sub.OldProductGRID == item.XRID)
                        {
                            return item;
                        }
                        else
                        {
                            if (RMResourceMgr.WildRIDSource(sub.OldResource.GetRIDNoPack()) == item.Data)
                            {
                                // Packaged products match on pack weight with two decimals, for
                                // example a PackWght of 2.5 gives "2.50".
                                if ((sub.OldResource as ExplResource).PackWght.ToString("F2") == item.SubType)
                                {
                                    return item;
                                }
                            }
                        }
                        break;
                    default:
                        if (sub.OldProductGRID == item.XRID)
                        {
                            return item;
                        }
                        else
                        {
                            // Other categories, such as Bulk, Air, Airbag and Stemming, use the
                            // full RID with no subtype check, so any item whose Data equals its
                            // wildcard source matches.
                            if (RMResourceMgr.WildRIDSource(sub.OldResource.GetRID()) == item.Data)
                            {
                                return item;
                            }
                        }
                        break;
                }
            }
            // Null tells AttemptToResolve to leave the entry unresolved.
            return null;
        }
    }
}

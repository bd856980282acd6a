/*
 * Keeps the ordered list of selectors that products are placed into, on top of the resource
 * dictionary inherited from RMResourceMgr. The first NUMBER_SURFITEMS entries are surface slots
 * that the constructor creates empty; entries after them are in-hole selectors appended as
 * products need them. Placement first looks for a selector already holding the product, then takes
 * an empty surface slot or appends an in-hole selector; ClearProduct, AddProduct and SelectAt on a
 * surface slot renumber through UpdateTieIndex and post Notify_SelectorChg. Swaps and
 * substitutions first drop resources sharing the new product's id, then reset or refresh each
 * selector. XML reading rebinds loaded selectors to this manager and renumbers them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

using System.Xml;
using Calnoza.Utils.IO;
using Galmevo.RMLibrary.Classes;
using Calnoza.WinForms;
using Galmevo.RMLibrary.Properties;

namespace Galmevo.RMLibrary
{
    [XSerializable]
    public partial class RMSelectorMgr : RMResourceMgr
    {
        /// <summary>
        /// Count of surface slots at the front of _Selectors: list indexes 0 to 11 are surface and
        /// any later entry is in-hole. It is public and writable, so changing it moves that
        /// boundary for every method here.
        /// </summary>
        public static int NUMBER_SURFITEMS = 12;

        public static string PREF_INHOLEWASTE = "InholeWastePC";
        public static string PREF_SURFACEWASTE = "SurfaceWastePC";
        public static string PREF_SURFACEMINTAIL = "MinTailLength";
        public static string PREF_MAXPRIMERSTANDOFF = "MaxPrimerOffset";
        public static string PREF_DECKTOLERANCE = "DefDeckTolerance";
        public static string PREF_DECKWGTTOLERANCE = "DefDeckWgtTolerance";
        public static string PREF_USEPILLOWDECKS = "UsePillowDecks";

        public static double DEF_MIN_TAIL = 2.0;
        public static double DEF_MIN_PRIMER_STANDOFF = 1.0;
        public static double DEF_INHOLE_WASTE = 5.0;
        public static double DEF_SURFACE_WASTE = 5.0;

        public static bool DEF_USE_PILLOWDECKS = true;
        public static bool DEF_USE_BACKFILLTOL = true;
        public static bool DEF_PACKAGEDPRIMERS = false;
        public static bool DEF_USEPRIMER_WEIGHT = false;

        #region fields

        private double _InholeTubeWastagePC;
        public double InholeTubeWastagePC { get { return _InholeTubeWastagePC; } set { _InholeTubeWastagePC = value; } }

        private double _SurfaceMinTail;
        public double SurfaceMinTailPC { get { return _SurfaceMinTail; } set { _SurfaceMinTail = value; } }

        private double _SurfaceTubeWastagePC;
        public double SurfaceTubeWastagePC { get { return _SurfaceTubeWastagePC; } set { _SurfaceTubeWastagePC = value; } }

        private List<RMISSelector> _Selectors;

        // list of products that are not available and should not be selected
        private Dictionary<string,bool> _NotAvailableProducts;

        #endregion


        #region collection properties

        public int SelectorCount { get { return _Selectors.Count; } }
        public List<RMISSelector> Selectors { get { return _Selectors; } }

        #endregion

        #region constructor

        public RMSelectorMgr()
        {
            // Starts with NUMBER_SURFITEMS empty surface selectors numbered 1 to 12, so list index
            // i holds number i + 1.
            _Selectors = new List<RMISSelector>();
            _NotAvailableProducts = new Dictionary<string, bool>();

            for (int i = 1; i <= NUMBER_SURFITEMS; i++)
            {
                _Selectors.Add(new RMISSelector(i, this, ""));
            }
        }


        #endregion

        public RMISSelector GetSelector(int i)
        {
            // i is a zero-based list index, unlike the one-based selector numbers; an index out of
            // range throws.
            return _Selectors[i];
        }

        public void ClearAvailList()
        {
            _NotAvailableProducts.Clear();
        }
        
        public void ClearProduct(int iselection)
        {
            // A surface slot is emptied in place so the surface count stays fixed; an in-hole
            // selector is removed, which moves every later selector down one index.
            if (iselection < NUMBER_SURFITEMS)
            {
                _Selectors[iselection].Clear();
            }
            else
            {
                _Selectors.RemoveAt(iselection);
            }
            // Indexes are recomputed from list order, so they must be renumbered after either
            // change.
            UpdateTieIndex();
            NotificationMgr.PostNotification(new Notify_SelectorChg());
        }

        public void ClearProductAvail(String xrid)
        {
            // Keys are gathered first because removing entries while enumerating a Dictionary
            // throws InvalidOperationException.
            List<string> deletelist = new List<string>();
            foreach (KeyValuePair<string, bool> kvp in _NotAvailableProducts)
            {
                deletelist.Add(kvp.Key);
            }
            foreach (String deletionxrid in deletelist)
            {
                _NotAvailableProducts.Remove(deletionxrid);
            }
        }

        public void ClearSurfaceSelectors()
        {
            // Keeps only the in-hole selectors, then inserts twelve empty surface selectors
            // numbered 1 to 12 at the front; ToList builds a new list, so a reference taken
            // earlier from Selectors still holds the old entries.
            _Selectors = _Selectors.Skip(NUMBER_SURFITEMS).ToList();
            for (int i = 1; i <= NUMBER_SURFITEMS; i++)
            {
                _Selectors.Insert(i - 1, new RMISSelector(i, this, ""));
            }
        }

        public void RemoveResource(string grid)
        {
            // _Resources is inherited; selectors that refer to grid are left as they are.
            _Resources.Remove(grid);
        }

        public int GetNumGoldets()
        {
            int result = 0;
            // Counts over every selector, surface and in-hole alike.
            foreach (RMISSelector sel in _Selectors)
            {
                if (sel.ItemType == SelectorType.ISPAL_GOLDDET)
                {
                    result++;
                }
            }
            return result;
        }

        public int GetNumFreeSurface()
        {
            int result = 0;

            // Only surface slots are counted; empty in-hole selectors are not.
            for (int i = 0; i < NUMBER_SURFITEMS; i++)
            {
                RMISSelector selector = _Selectors[i];
                if (selector.IsEmpty()) result++;
            }
            return result;
        }

        public RMISSelector GetSelector(BaseResource resource)
        {
            if (resource == null) return null;
            // Places by the resource's GRID with mustUseInhole false, so a surface slot may be
            // used.
            return GetSelector(resource.GetGRID(), false);
        }

        public RMISSelector GetSelectorFromRID(String xrid, bool mustUseInhole)
        {
            // The RID is turned into its GRID first, and the selector is then found or created as
            // in GetSelector(string, bool).
            String grid = FindGRIDFromRID(xrid);

            RMISSelector sel = GetSelector(grid, mustUseInhole);
            return sel;
        }


        public RMISSelector GetSelectorSafe(String xrid, bool mustUseInhole)
        {
            try
            {
                // NoSpareSurfaceSlots and any other exception become null, so callers cannot tell
                // a full surface from a failed lookup.
                RMISSelector sel = GetSelector(xrid, mustUseInhole);
                return sel;
            }
            catch
            {
                return null;
            }
        }
        // If necessary creates new selector of correct detonator or finds surface selector to put it in. If any tie on surface detonators
        // are found ( such as wireless), then they will be selected, otherwise a new inhole selector will be created.
        // If there is no spare surface selector, then an exception is thrown.
        public RMISSelector GetSelector(String xrid, bool mustUseInhole)
        {
            // The cast throws if the resource found is not an ISResource; no resource at all gives
            // null.
            ISResource det = (ISResource)GetResource(ISResource.GetDelayRID(xrid));
            if (det == null) return null;
            // A detonator with the surface tie type must go into a surface slot whatever
            // mustUseInhole asks for.
            bool forceOntoSurface = (det.TieType == (int)ISResource.TTSURFDET);
            // Check first for existing selector containing product.
            RMISSelector resultSelector = null;
            // i is the one-based position, so i > NUMBER_SURFITEMS marks an in-hole selector.
            int i = 1;
            foreach (RMISSelector sel in _Selectors)
            {
                if (!sel.IsEmpty())
                {
                    // A selector matches on its own XRID or, when it holds more than one product,
                    // on any product it contains.
                    if ((sel.XRID == xrid) ||
                         ((sel.Count > 1) && (sel.ContainsProduct(xrid))))
                    {
                        // A match is reused unless in-hole placement is required and the match is
                        // a surface slot; with mustUseInhole true, a match at position 3 is passed
                        // over while one at position 14 is taken.
                        if (forceOntoSurface || !mustUseInhole || i > NUMBER_SURFITEMS)
                        {
                            resultSelector = sel;
                            break;
                        }
                    }
                }
                i++;
            }
            if (resultSelector != null)
                return resultSelector;

            if (forceOntoSurface || !mustUseInhole)
            {
                // If we want to go onto surface, then use a fresh surface selector
                for (int j = 0; j < NUMBER_SURFITEMS; j++) // surface selector is available
                {
                    // The first empty surface slot, scanned from index 0, takes the product.
                    if (_Selectors[j].IsEmpty())
                    {
                        _Selectors[j].SetByXRID(this, xrid);
                        _Selectors[j].UpdateResources(this);
                        return _Selectors[j];
                    }
                }
                // With every surface slot full this throws; GetSelectorSafe turns that into null.
                throw new NoSpareSurfaceSlots(StrResources.stNoSpare);
            }
            else // We can have a new inhole selector added (but we must have at least one surface selector - for putting a lead on)
            {
                return AddProduct(xrid);
            }
        }

        public RMISSelector AddSurfaceSelector(string xrid)
        {
            for (int j = 0; j < NUMBER_SURFITEMS; j++) // surface selector is available
            {
                // Only surface slots are searched, so an in-hole selector holding this xrid is not
                // reused.
                if (_Selectors[j].XRID == xrid)
                {
                    return _Selectors[j];
                }
            }

            int index = 0;
            while ((index < NUMBER_SURFITEMS) && !_Selectors[index].IsEmpty())
            {
                index++;
            }
            if (index == NUMBER_SURFITEMS)
            {
                // A full surface gives null here rather than the exception GetSelector throws.
                return null;
            }

            // SelectAt with a surface index also renumbers and posts the change notification.
            SelectAt(xrid, index);

            return _Selectors[index];
        }

        public void UpdateResources()
        {
            foreach (RMISSelector sel in _Selectors)
            {
                sel.UpdateResources(this);
            }
        }

        public void MergeSelectorsAndResources(RMSelectorMgr mergeMgr)
        {
            // Resources from mergeMgr are merged in before any selector below is added or reset.
            MergeResources(mergeMgr);

            //Go through all non-surface selectors
            for (int i = NUMBER_SURFITEMS; i < mergeMgr.SelectorCount; i++)
            {
                // Only mergeMgr's in-hole selectors are merged; its surface slots are left out.
                RMISSelector mergeSelector = mergeMgr._Selectors[i];
                if (mergeSelector.IsEmpty()) continue;

                RMISSelector mySel = null;
                //Go through all the selectors present in this manager
                foreach (RMISSelector sel in _Selectors)
                {
                    if (sel.IsEmpty()) continue;
                    // Matching is by XRID across this manager's non-empty selectors, surface ones
                    // included.
                    if (sel.XRID == mergeSelector.XRID)
                    {
                        mySel = sel;
                        break;
                    }
                }
                if (mySel == null)
                {
                    // An unmatched product becomes a new in-hole selector, which also renumbers
                    // and notifies.
                    AddProduct(mergeSelector.XRID);
                }
                else
                {
                    // A matched selector is reset from its own XRID; nothing is taken from
                    // mergeSelector.
                    mySel.SetByXRID(this, mySel.XRID);
                }

            }

            ApplyAvailList();


        }

        public void SwapProducts(String fromRID, String toRID)
        {
            // Suppress exception by removing duplicate "toRID" before swapping.
            // Means the last swap (the one that succeeded) always wins
            List<String> deletelist = new List<string>();
            foreach (BaseResource br in _Resources.Values)
            {
                // only allow one product ID corresponding to a pyro selector's ToRID

                if ((ISResource.GetIdOnlyFromGRID(br.GetGRID()) == ISResource.GetIdOnlyFromGRID(toRID)))
                {
                    deletelist.Add(br.GetGRID());
                }
            }
            // Removal runs after the scan because the dictionary cannot change while its values
            // are enumerated.
            foreach (String delXRID in deletelist)
            {
                _Resources.Remove(delXRID);
            }

            foreach (RMISSelector sel in _Selectors)
            {
                if (sel.IsEmpty()) continue;

                // Only selectors whose GRID equals fromRID exactly are switched; the rest are
                // refreshed against the resources that remain after the removals above.
                if (sel.GetGRID() == fromRID)
                {
                    sel.SetByXRID(this, toRID);
                }
                else
                {
                    sel.UpdateResources(this);
                }
            }
        }

        public void ApplyProductSubstitutions(RMProductSubstitutions substitutionMgr)
        {
            // For any resources that are added from the substitution,
            // remove existing duplicate resources
            foreach (RMProductSubstitution substitution in substitutionMgr.GetSubstitutionsByLength())
            {
                if (!String.IsNullOrEmpty(substitution.NewProductGRID))
                {
                    List<string> deletelist = new List<string>();
                    foreach (BaseResource br in _Resources.Values)
                    {
                        // find any resource with the same ID as the
                        // new product added in the substitution
                        if ((ISResource.GetIdOnlyFromGRID(br.GetGRID()) == ISResource.GetIdOnlyFromGRID(substitution.NewProductGRID)))
                        {
                            deletelist.Add(br.GetGRID());
                        }
                    }
                    foreach (String delXRID in deletelist)
                    {
                        _Resources.Remove(delXRID);
                    }
                }
            }
            foreach (RMISSelector sel in _Selectors)
            {
                if (sel.IsEmpty()) continue;
                String xrid = null;
                // The substitution manager looks up the selector's GRID and returns the
                // replacement xrid through the out parameter.
                if (substitutionMgr.ContainsKey(sel.GetGRID(), out xrid))
                {
                    sel.SetByXRID(this, xrid);
                }
                else
                {
                    sel.UpdateResources(this);
                }
            }
        }

        public void FindProductSubstitutions(RMProductSubstitutions substitutionMgr)
        {
            foreach (RMISSelector sel in _Selectors)
            {
                if (!sel.IsEmpty())
                {
                    // Each non-empty selector whose IsValidCosmos returns false is passed to
                    // substitutionMgr, surface and in-hole alike.
                    if (!sel.IsValidCosmos())
                        substitutionMgr.AddResource(sel);
                }
            }
        }

        public void SelectAt(string xrid, int iselection)
        {
            // An index inside the list resets that selector; any index at or past the end appends
            // one selector numbered with the old count, so with 12 selectors both SelectAt(x, 12)
            // and SelectAt(x, 20) append at index 12 with number 12.
            if (iselection < _Selectors.Count)
            {
                _Selectors[iselection].SetByXRID(this, xrid);
                _Selectors[iselection].UpdateResources(this);
            }
            else
            {
                RMISSelector sel = new RMISSelector(_Selectors.Count, this, xrid);
                _Selectors.Add(sel);
                sel.UpdateResources(this);
            }

            // Only surface changes renumber and notify here; AddProduct does both for in-hole
            // additions.
            if (iselection < NUMBER_SURFITEMS)
            {
                UpdateTieIndex();
                NotificationMgr.PostNotification(new Notify_SelectorChg());
            }

            return;
        }



        #region Model changing methods

        public bool Verify(List<string> messages)
        {
            // The non-short-circuit &= runs every Verify call, so all resources and selectors add
            // their messages even after one has failed.
            bool sane = true;

            foreach (var kvp in _Resources)
            {
                sane &= kvp.Value.Verify(messages);
            }

            foreach (RMISSelector selector in _Selectors)
            {
                if (selector != null)
                {
                    sane &= selector.Verify(messages);
                }
            }

            return sane;
        }

        #endregion
        #region public overrides

        public override void Pack()
        {
            // Walks down from the end to the first in-hole index so that removals do not shift
            // entries still to be visited; surface slots are never packed, and each removal
            // renumbers and posts a notification.
            for (int i = _Selectors.Count - 1; i >= NUMBER_SURFITEMS ; i--)
            {
                if (_Selectors[i].Usage == 0)
                {
                    ClearProduct(i);
                }
            }

            base.Pack();
        }

        #endregion

        #region public methods

        public BaseResource GetResourceFromId(Guid id)
        {
            // Gives the first resource with a matching CosmosID in the dictionary's enumeration
            // order, or null when none matches.
            return _Resources.Values.Where(x => x.CosmosID.Equals(id)).FirstOrDefault();
        }

        public BaseResource GetResourceFromVariantId(Guid id)
        {
            return _Resources.Values.Where(x => x.CosmosVariantID.Equals(id)).FirstOrDefault();
        }

        public Guid? GetCosmosResourceFromRID(string rid)
        {
            var resource = GetResource(rid);
            // A missing resource gives null.
            return resource == null ? (Guid?)null : resource.CosmosID;
        }

        public Guid? GetCosmosVariantResourceFromRID(string rid)
        {
            var resource = GetResource(rid);
            return resource == null ? (Guid?)null : resource.CosmosVariantID;
        }
        #endregion

        #region Xml support
        public override void ReadXml(System.Xml.XmlReader reader)
        {
            // The as cast gives null for a plain XmlReader, and the next call would then throw, so
            // callers must pass an XmlExtendedReader.
            XmlExtendedReader xmlReader = reader as XmlExtendedReader;
            xmlReader.ReadWrapper();

            // Reads in the order WriteXml writes: base resource data inside a wrapper, then
            // Selectors, CosmosKeys and CosmosValues.
            base.ReadXml(reader);

            xmlReader.EndWrapper();

            xmlReader.ReadList("Selectors", _Selectors);

            List<Guid> _CosmosKeys = new List<Guid>();
            xmlReader.ReadList("CosmosKeys", _CosmosKeys);

            List<BaseResource> _CosmosValues = new List<BaseResource>();
            xmlReader.ReadList("CosmosValues", _CosmosValues);

            if (BaseBlastContext.Context != null)
            {
                // Whenever a blast context exists, ContainsSiteProductGRID becomes its check for
                // site resources.
                BaseBlastContext.Context.CheckForSiteResources = ContainsSiteProductGRID;
            }
            foreach (RMISSelector selector in _Selectors)
            {
                // Loaded selectors without a manager are attached to this one before their
                // resources are refreshed.
                if (selector.Manager == null)
                {
                    selector.SetNewManager(this);
                }
                if (selector.Active)
                {
                    // Active selectors get _XRID reset from their GRID and then refresh their
                    // resources from this manager.
                    selector._XRID = selector.GetGRID();
                    selector.UpdateResources(this);
                }
            }
            // Indexes are recomputed from the loaded list order.
            UpdateTieIndex();

            SetWirelessResources();
        }

        public override void WriteXml(XmlWriter writer)
        {
            // As in ReadXml, the writer must be an XmlExtendedWriter, or the next call throws.
            XmlExtendedWriter xmlWriter = writer as XmlExtendedWriter;
            xmlWriter.WriteWrapper("ResourceMgr");

            base.WriteXml(writer);

            xmlWriter.EndWrapper();

            xmlWriter.WriteList("Selectors", _Selectors);

            //This is left in for future cosmos management code in selectors
            List<string> _CosmosKeys = new List<string>();
            // Both lists are written empty so that the element order matches what ReadXml reads.
            xmlWriter.WriteList("CosmosKeys", _CosmosKeys);
            xmlWriter.WriteList("CosmosValues", _CosmosKeys);
        }
        #endregion

        #region private methods

        private RMISSelector AddProduct(string xrid)
        {
            // Using SelectorCount as the index appends a new selector at the end; SelectAt leaves
            // renumbering and notification to this method for indexes past the surface slots.
            SelectAt(xrid, SelectorCount);
            UpdateTieIndex();
            NotificationMgr.PostNotification(new Notify_SelectorChg());
            return _Selectors[SelectorCount - 1];
        }

        private void ApplyAvailList()
        {
        }

        private void SetWirelessResources()
        {
        }

        public void UpdateTieIndex()
        {
            // Each selector family keeps its own counter from 1: user-defined, signal tube with
            // gold and electric, wire with wireless, cord, and delayed cord; empty selectors and
            // other types take their one-based list position j. Electric, cord, electric in list
            // order get 1, 1, 2.
            int l4 = 1;
            int l5 = 1;
            int l6 = 1;
            int l7 = 1;
            int l8 = 1;
            int j = 1;
            foreach (RMISSelector sel in _Selectors)
            {
                if (sel.IsEmpty())
                {
                    sel.Index = j;
                }
                else
                {
                    switch (sel.ItemType)
                    {
                        case SelectorType.ISPAL_SIGTUBE:
                        case SelectorType.ISPAL_GOLDDET:
                        case SelectorType.ISPAL_ELECTRIC:
                            sel.Index = l5;
                            l5 += 1;
                            break;
                        case SelectorType.ISPAL_CORD:
                            sel.Index = l7;
                            l7 += 1;
                            break;
                        case SelectorType.ISPAL_CORDDEL:
                            sel.Index = l8;
                            l8 += 1;
                            break;
                        case SelectorType.ISPAL_WIRE:
                        case SelectorType.ISPAL_WIRELESS:
                            sel.Index = l6;
                            l6 += 1;
                            break;
                        case SelectorType.ISPAL_USERDEF:
                            sel.Index = l4;
                            l4 += 1;
                            break;
                        default:
                            sel.Index = j;
                            break;
                    }
                }
                j++;
            }
        }


        #endregion

        #region Constructor from old objects

        public static RMSelectorMgr CreateFrom(RMSelectorMgr old)
        {
            // The new manager's default surface selectors are cleared below and replaced by copies
            // of all of old's selectors.
            RMSelectorMgr newMgr = new RMSelectorMgr();

            Dictionary<String, Guid> cosmosadditions = new Dictionary<string, Guid>();
            // The first pass fills cosmosadditions from every resource, so the second pass sees
            // entries gathered from all resources, not only from those before it.
            foreach (BaseResource br in old)
            {
                RMResourceMgr.ScanForCosmosIds(br, cosmosadditions);
            }
            foreach (BaseResource br in old)
            {
                RMResourceMgr.EnsureCosmosIdsExist(br, cosmosadditions);
                newMgr.AddResource(br);
            }
            newMgr.Selectors.Clear();
            foreach (RMISSelector sel in old.Selectors)
            {
                // Each copy is built from sel with newMgr passed as its manager.
                newMgr.Selectors.Add(new RMISSelector(newMgr, sel));
            }
            return newMgr;
        }

        #endregion
    }
}

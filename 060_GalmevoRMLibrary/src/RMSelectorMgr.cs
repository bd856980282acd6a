using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Calnoza.WinForms;
using Calnoza.Utils.IO;
using Galmevo.RMLibrary.Classes;

namespace Galmevo.RMLibrary
{
    /// <summary>
    /// Posted whenever the selector list changes. Selector is null when the change is not tied to
    /// one selector.
    /// </summary>
    public class Notify_SelectorChg : NotificationMessage
    {
        public RMISSelector Selector { get; set; }
        public Notify_SelectorChg()
        {
            Selector = null;
        }
        public Notify_SelectorChg(RMISSelector selector)
        {
            Selector = selector;
        }
    }

    [XSerializable]
    public class RMSelectorMgr : RMResourceMgr
    {
        public RMSelectorMgr()
        {
            _Selectors = new List<RMISSelector>();
            _NotAvailableProducts = new Dictionary<string, bool>();
            CosmosLookup = new Dictionary<Guid, BaseResource>();

            // Surface slots are numbered from 1, while list positions start at 0.
            for (int i = 1; i <= NUMBER_SURFITEMS; i++)
            {
                _Selectors.Add(new RMISSelector(i, this, ""));
            }
        }

        public static int NUMBER_SURFITEMS = 12;
        public static string PREF_INHOLEWASTE = "InholeWastePC";
        public static string PREF_SURFACEWASTE = "SurfaceWastePC";
        public static string PREF_SURFACEMINTAIL = "MinTailLength";
        public static string PREF_MAXPRIMERSTANDOFF = "MaxPrimerOffset";
        public static string PREF_DECKTOLERANCE = "DefDeckTolerance";
        public static string PREF_DECKWGTTOLERANCE = "DefDeckWgtTolerance";
        public static string PREF_USEPILLOWDECKS = "UsePillowDecks";

        // defaults for preferences only
        public static double DEF_MIN_TAIL = 2.0f;                  // Minimum Bare Tail length [m]
        public static double DEF_MIN_PRIMER_STANDOFF = 1.0f;        // primer cannot be within this distance from top of material
        public static double DEF_INHOLE_WASTE = 5;               // percentage of tube waste for Sig, Detonators, Elec. Det
        public static double DEF_SURFACE_WASTE = 5;          // percentage of surface tube 15
        public static bool DEF_USE_PILLOWDECKS = true;
        public static bool DEF_USE_BACKFILLTOL = true;
        public static bool DEF_PACKAGEDPRIMERS = false;
        public static bool DEF_USEPRIMER_WEIGHT = false;

        //============================class variables========================================================
        private List<RMISSelector> _Selectors;
        private Dictionary<string, bool> _NotAvailableProducts;
        private double _InholeTubeWastagePC;
        private double _SurfaceMinTail;
        private double _SurfaceTubeWastagePC;

        /// <summary>
        /// Percentage GT added into a hole which when added to the minimum tail length results in the
        /// length of GT between the top of the hole and the start of the stemming
        /// </summary>
        public double InholeTubeWastagePC
        {
            get { return _InholeTubeWastagePC; }
            set { _InholeTubeWastagePC = value; }
        }

        public double SurfaceMinTailPC
        {
            get { return _SurfaceMinTail; }
            set { _SurfaceMinTail = value; }
        }

        public double SurfaceTubeWastagePC
        {
            get { return _SurfaceTubeWastagePC; }
            set { _SurfaceTubeWastagePC = value; }
        }

        /// <summary>
        /// Number of selectors in our selector array
        /// </summary>
        public int SelectorCount
        {
            get { return _Selectors.Count; }
        }

        /// <summary>
        /// All selectors in SabLib
        /// </summary>
        public List<RMISSelector> Selectors
        {
            get { return _Selectors; }
        }

        public Dictionary<Guid, BaseResource> CosmosLookup { get; set; }

        /// <summary>
        /// return the selector at the given index (index from base 0)
        /// </summary>
        public RMISSelector GetSelector(int i)
        {
            return _Selectors[i];
        }
        //======================non-persistent access functions=================================
        public void ClearAvailList()
        {
            _NotAvailableProducts.Clear();
        }

        //===============================Selector functions=====================================
        /// <summary>
        /// clear the product at the given selection index
        /// for the first NUMBER_SURFITEMS, the product is cleared
        /// above NUMBER_SURFITEMS the slot is removed and the indices updated
        /// </summary>
        /// <param name="iselection"></param>
        public void ClearProduct(int iselection)
        {
            // A surface slot below the limit is emptied in place, so the surface count stays
            // fixed. An in-hole slot is removed, which shifts every later slot down by one; that
            // is why indices are rebuilt afterwards.
            if (iselection < NUMBER_SURFITEMS)
            {
                _Selectors[iselection].Clear();
            }
            else
            {
                _Selectors.RemoveAt(iselection);
            }

            UpdateTieIndex();
            NotificationMgr.PostNotification(new Notify_SelectorChg());
        }

        /// <summary>
        /// clear the given product if it is on the availability list
        /// </summary>
        /// <param name="xrid"></param>
        public void ClearProductAvail(string xrid)
        {
            List<string> keys = new List<string>();
            foreach (KeyValuePair<string, bool> kvp in _NotAvailableProducts)
            {
                keys.Add(kvp.Key);
            }

            foreach (string key in keys)
            {
                // Matching ignores package info, so every packaged variant of the product is
                // removed. Keys are copied first because removing entries while enumerating the
                // dictionary would throw.
                if (ISResource.StripPackageInfo(key) == ISResource.StripPackageInfo(xrid))
                {
                    _NotAvailableProducts.Remove(key);
                }
            }
        }

        /// <summary>
        /// clear all the surface tie slots
        /// </summary>
        public void ClearSurfaceSelectors()
        {
            // Drops the surface block and rebuilds empty slots numbered 1 to NUMBER_SURFITEMS at
            // the front, keeping all in-hole slots behind them.
            _Selectors = _Selectors.Skip(NUMBER_SURFITEMS).ToList<RMISSelector>();
            for (int i = 1; i <= NUMBER_SURFITEMS; i++)
            {
                _Selectors.Insert(i - 1, new RMISSelector(i, this, ""));
            }
        }

        public void RemoveResource(string rid)
        {
            _Resources.Remove(rid);
        }

        public int GetNumGoldets()
        {
            int num = 0;
            foreach (RMISSelector selector in _Selectors)
            {
                if (selector.ItemType == SelectorType.ISPAL_GOLDDET)
                {
                    num++;
                }
            }
            return num;
        }

        /// <summary>
        /// finds and returns the number of free surface selectors
        /// </summary>
        /// <returns></returns>
        public int GetNumFreeSurface()
        {
            int count = 0;
            for (int i = 0; i < NUMBER_SURFITEMS; i++)
            {
                RMISSelector selector = _Selectors[i];
                if (selector.IsEmpty())
                {
                    count++;
                }
            }
            return count;
        }

        public RMISSelector GetSelector(BaseResource resource)
        {
            if (resource == null)
            {
                return null;
            }

            return GetSelector(resource.GetRIDNoPack(), false);
        }

        public RMISSelector GetSelector(string xrid, bool mustUseInhole)
        {
            /* Locate and return the ISSelector object associated with the given ISResource rid */
            /* ISSelector objects (the array elements) have to be associated with the correct ISResources.  */
            ISResource res = (ISResource)GetResource(ISResource.GetDelayRID(xrid));
            // The resource is looked up by its delay RID, while selectors are matched on the full
            // xrid.
            if (res == null)
            {
                return null;
            }
            bool isSurface = (res.TieType == SabThreading.TieType.TIE_SURFACE);

            RMISSelector foundSelector = null;
            int i = 1;
            foreach (RMISSelector selector in _Selectors)
            {
                if (!selector.IsEmpty())
                {
                    // A selector with Count above 1 also matches the xrid with its package info
                    // removed.
                    if (selector.XRID == xrid || (selector.Count > 1 && selector.XRID == ISResource.StripPackageInfo(xrid)))
                    {
                        // An in-hole resource that must go in-hole skips matches in the surface
                        // slots; i counts from 1, so i > NUMBER_SURFITEMS means an in-hole slot.
                        if (isSurface || !mustUseInhole || i > NUMBER_SURFITEMS)
                        {
                            foundSelector = selector;                            
                            break;
                        }
                    }
                }
                i++;
            }
            if (foundSelector != null)
            {
                return foundSelector;
            }

            // Locate non inhole RMISSelector for resource - OR missing selector for surface resource
            if (isSurface || !mustUseInhole)
            {
                // The first empty surface slot is filled. When all 12 are taken this throws rather
                // than falling back to an in-hole slot.
                for (int j = 0; j < NUMBER_SURFITEMS; j++)
                {
                    if (_Selectors[j].IsEmpty())
                    {
                        _Selectors[j].SetByXRID(this, xrid);
                        return _Selectors[j];
                    }
                }
                throw new NoSpareSurfaceSlots(Properties.StrResources.stNoSpare);
            }

            // Locate empty selector for non surface resource - if not found add a new RMISSelector
            return AddProduct(xrid);
        }

        public RMISSelector AddSurfaceSelector(string xrid)
        {
            int selectorIndex;
            for (int i = 0; i < NUMBER_SURFITEMS; i++)
            {
                if (_Selectors[i].XRID == xrid)
                {
                    return _Selectors[i];
                }
            }

            // Returns null, not an exception, when no surface slot is free; callers must check for
            // it.
            selectorIndex = 0;
            while (selectorIndex < NUMBER_SURFITEMS && !(_Selectors[selectorIndex].IsEmpty())) selectorIndex++;
            if (selectorIndex == NUMBER_SURFITEMS)
            {
                return null;
            }

            SelectAt(xrid, selectorIndex);

            return _Selectors[selectorIndex];
        }

        public void UpdateResources()
        {
            foreach (RMISSelector selector in _Selectors)
            {
                selector.UpdateResources(this);
            }
        }

        public void MergeSelectorsAndResources(RMSelectorMgr mergeMgr)
        {
            MergeResources(mergeMgr);

            // add any inholes
            for (int i = NUMBER_SURFITEMS; i < mergeMgr.SelectorCount; i++)
            {
                RMISSelector selector = mergeMgr._Selectors[i];
                if (!selector.IsEmpty())
                {
                    RMISSelector matchingSelector = null;
                    foreach (RMISSelector oSelector in _Selectors)
                    {
                        if (!oSelector.IsEmpty())
                        {
                            if (oSelector.XRID == selector.XRID)
                            {
                                matchingSelector = oSelector;
                                break;
                            }
                        }
                    }

                    if (matchingSelector == null)
                    {
                        AddProduct(selector.XRID); // WARNING....XRID might be the delayed variant!!!!
                    }
                    else
                    {
                        // An existing match is set again from its own XRID so that it picks up the
                        // resources just merged.
                        matchingSelector.SetByXRID(this, matchingSelector.XRID);
                    }
                }
            }

            // filter out all of the products we don't have...
            ApplyAvailList();
        }

        /// <summary>
        /// This method inserts or inserts an RMISSelector into the selector array
        /// item 'xrid' is inserted at position 'iselection'
        /// if 'iselection' is beyond the end of the array then the slot is created
        /// </summary>
        public void SelectAt(string xrid, int iselection)
        {
            // An index at or past the end appends a single slot at the end, whatever the index
            // given, so gaps are never created.
            if (iselection < _Selectors.Count)
            {
                _Selectors[iselection].SetByXRID(this, xrid);
            }
            else
            {
                // create a blank selector and set it
                RMISSelector newSelector = new RMISSelector(_Selectors.Count, this, xrid);
                _Selectors.Add(newSelector);
            }

            ApplyAvailList();

            // Indices are rebuilt and a change is posted here only for surface positions.
            // AddProduct does both for in-hole appends.
            if (iselection < NUMBER_SURFITEMS) // not really necessary as surface tiers can never change number...
            {
                UpdateTieIndex();
                NotificationMgr.PostNotification(new Notify_SelectorChg());
            }
        }

        /// <summary>
        /// Verify the selector array
        /// </summary>
        public bool Verify(List<string> messages)
        {
            // XSData validation
            bool good = true;

            // check resources first
            foreach (KeyValuePair<string, BaseResource> kvp in this._Resources)
            {
                good &= kvp.Value.Verify(messages);
            }

            // we verify that each selector has a valid resource...
            foreach (RMISSelector selector in this._Selectors)
            {
                if (selector != null)
                {
                    good &= selector.Verify(messages);
                }
            }

            return good;
        }

        public override void Pack()
        {
            // remove unused resources from both the resource manager and the inhole selectors
            for (int i = _Selectors.Count - 1; i >= NUMBER_SURFITEMS; i--)
            {
                if (_Selectors[i].Usage == 0)
                {
                    ClearProduct(i);
                }
            }

            // clear resources
            base.Pack();
        }

        new public BaseResource GetResourceFromId(Guid id)
        {
            return _Resources.Values.Where(x => x.CosmosID.Equals(id)).FirstOrDefault();
        }

        new public BaseResource GetResourceFromVariantId(Guid id)
        {
            return _Resources.Values.Where(x => x.CosmosVariantID.Equals(id)).FirstOrDefault();
        }

        public Guid? GetCosmosResourceFromRID(string rid)
        {
            BaseResource r = GetResource(rid);
            return r?.CosmosID;
        }

        public Guid? GetCosmosVariantResourceFromRID(string rid)
        {
            BaseResource r = GetResource(rid);
            return r?.CosmosVariantID;
        }

        #region IO

        public override void ReadXml(System.Xml.XmlReader reader)
        {
            XmlExtendedReader xmlReader = reader as XmlExtendedReader;

            xmlReader.ReadWrapper();
            base.ReadXml(reader);
            xmlReader.EndWrapper();

            // The stored selector list is read into _Selectors, which already holds the 12 slots
            // made by the constructor.
            xmlReader.ReadList("Selectors", _Selectors);

            var keys = new List<Guid>();
            xmlReader.ReadList("CosmosKeys", keys);
            var values = new List<BaseResource>();
            xmlReader.ReadList("CosmosValues", values);

            foreach (RMISSelector selector in this._Selectors)
            {
                // Selectors read from XML may have no owner; they are given this manager so that
                // resource lookups work.
                if (selector.Manager == null)
                {
                    selector.SetNewManager(this);
                }
            }

            // update index for v6.7 and earlier
            UpdateTieIndex();

            // update wireless resources for color coding in grids
            SetWirelessResources();

            // rebuild the Cosmos lookup from the stored keys and values
            CosmosLookup.Clear();
            for (int i = 0; i < keys.Count; i++)
            {
                // Keys and values are paired by position and must have equal counts. A duplicate
                // key makes Add throw.
                CosmosLookup.Add(keys[i], values[i]);
            }
        }

        public override void WriteXml(System.Xml.XmlWriter writer)
        {
            XmlExtendedWriter xmlWriter = writer as XmlExtendedWriter;

            xmlWriter.WriteWrapper("ResourceMgr");
            base.WriteXml(writer);
            xmlWriter.EndWrapper();

            xmlWriter.WriteList("Selectors", _Selectors);

            // for V6.14 and above
            // for CosmosLookup - wrtie keys and values seperately as dictionaries are not serializable
            xmlWriter.WriteList("CosmosKeys", CosmosLookup.Keys.ToList());
            xmlWriter.WriteList("CosmosValues", CosmosLookup.Values.ToList());
        }
        #endregion IO

        private RMISSelector AddProduct(string xrid)
        {
            SelectAt(xrid, SelectorCount);
            UpdateTieIndex();
            NotificationMgr.PostNotification(new Notify_SelectorChg());
            // SelectAt always appends when the index equals the count, so the new slot is the last
            // one.
            return _Selectors[SelectorCount - 1];
        }

        private void ApplyAvailList()
        {
            // availability list is not applied
        }

        private void SetWirelessResources()
        {
            foreach (ISResource res in _Resources.Values.OfType<ISResource>())
            {
                if (WirelessResources.IsWirelessInitiator(res.Name))
                    res.TieType = SabThreading.TieType.TIE_WIRELESS;
            }
            foreach (RMISSelector selector in _Selectors)
            {
                selector.CheckWirelessResources();
            }
        }

        /// <summary>
        /// Gives each non-empty selector a 1-based number within its own family. Sig tubes, gold
        /// dets and electric dets share one sequence; wire and wireless share another. For example,
        /// sig, electric, sig are numbered 1, 2, 3. Empty and unknown slots take their list
        /// position, counted from 1.
        /// </summary>
        public void UpdateTieIndex()
        {
            int surfaceIndex = 1;
            int inholeIndex = 1;
            int inholeWireless = 1;
            int cordIndex = 1;
            int delayCordIndex = 1;
            int i = 1;

            foreach (RMISSelector selector in _Selectors)
            {
                if (selector.IsEmpty()) { selector.Index = i; }
                else
                {
                    switch (selector.ItemType)
                    {
                        case SelectorType.ISPAL_SIGTUBE: selector.Index = inholeIndex; inholeIndex += 1; break;
                        case SelectorType.ISPAL_GOLDDET: selector.Index = inholeIndex; inholeIndex += 1; break;
                        case SelectorType.ISPAL_CORD: selector.Index = cordIndex; cordIndex += 1; break;
                        case SelectorType.ISPAL_CORDDEL: selector.Index = delayCordIndex; delayCordIndex += 1; break;
                        case SelectorType.ISPAL_WIRE:
                        case SelectorType.ISPAL_WIRELESS: selector.Index = inholeWireless; inholeWireless += 1; break;
                        case SelectorType.ISPAL_ELECTRIC: selector.Index = inholeIndex; inholeIndex += 1; break;
                        case SelectorType.ISPAL_USERDEF: selector.Index = surfaceIndex; surfaceIndex += 1; break;
                        default: selector.Index = i; break;
                    }
                }
                i++;
            }
        }

    }
}

using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Xml;
using System.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;
using Calnoza.Utils;
using Calnoza.Utils.IO;
using Calnoza.WinForms;
using Galmevo.RMLibrary.Classes;
using Galmevo.RMLibrary.Properties;
using QuateLio;

namespace Galmevo.RMLibrary
{
    //This class represents a selector available for assignment to a blast hole
    //It is distinct from the physical resource as the same resource may
    //be located as different selectors
    [XSerializable]
    public class RMISSelector : IXmlSerializable, IComparable, IUndoDataObject
    {
        private int _Index;
        internal string _XRID;       //entire description for resource list eg: "1,6\\\\0,0" (delay \\\\ cord)
        private SelectorType _SelType;
        private List<ISResource> _ResPtrs = new List<ISResource>();         //pointers to the actual resources (and length if appropriate)
        private int _Usage;           //number of references (so we don't leave resources lying around when old plans come viewed)
        private RMSelectorMgr _Manager;       //owning collection object
        private bool _Active;         //true if used in a plan

        #region properties
        public int Index
        {
            get { return _Index; }
            set { _Index = value; }
        }     //BLIS index in surface equip (or any selector)

        public SelectorType ItemType
        {
            get { return _SelType; }
        }    //type: sigtube, detonator etc.
        public string XRID
        {
            get { return _XRID; }
        }              //string representation in GRID format
        public int Usage
        {
            get { return _Usage; }
        }           //number of references (so we don't leave resources lying around when old plans come viewed)

        public ISResource this[int i]
        {
            // An index past the end is clamped to the last resource, so asking for a longer length
            // than stocked returns the longest; an empty list still throws.
            get { return _ResPtrs[Math.Min(i, _ResPtrs.Count - 1)]; }
        }
        public int Count
        {
            get { return _ResPtrs.Count; }
        }

        public RMSelectorMgr Manager  //owning collection object
        {
            get { return _Manager; }
        }

        public int BlisIndex { get; set; }  //BLIS hole index

        public bool Active  //true if used in a plan
        {
            get { return _Active; }
        }

        public ISResource DeviceResource     //computed property to return the delay part of a resource (even if it is the first member of an InitSys cord)
        {
            get { return GetDelayResource(); }
        }
        public ISResource CordResource     //computed property to return the cord part of a resource (if any)
        {
            get { return GetCordResource(); }
        }
        public ISResource CordDelayResource     //computed property to return the cord delay part of a resource (if any)
        {
            get { return GetCordDelayResource(); }
        }

        public List<ISResource> Resources
        {
            get { return _ResPtrs; }
        }    //list of resource pointers
        public double NomDelay    //passthru to the current delay's nominal delay (-1==delayless EBS)
        {
            get { return GetNomDelay(); }
        }
        public double MeanDelay      //passthru to the current delay's mean delay (-1==delayless EBS)
        {
            get { return GetMeanDelay(); }
        }
        public double Variance   //passthru to the current delay's variance
        {
            get { return GetVariance(); }
        }
        public double PropagationDelay    //passthru to the current delay's propagation velocity
        {
            get { return GetPropagationDelay(); }
        }
        public double PropagationCV    //passthru to the current delay's propagation velocity coeff of variation
        {
            get { return GetPropagationCV(); }
        }
        public double CompensationLength    //passthru to the current delay's compensation length
        {
            get { return GetCompensationLength(); }
        }
        public string DelayNumber  //passthru to the current delay's number
        {
            get { return GetDelayNum(); }
        }
        public String Abbreviation    //passthru to the current delay's short name
        {
            get { return GetAbbrev(); }
        }
        public Color DeviceColor     //passthru to the current delay's colour
        {
            get { return GetColor(); }
        }
        public double CordCost     //computed property to return the cost of current collored cord, if applicable
        {
            get { return GetCordCost(); }
        }

        #endregion

        public RMISSelector()
        {
            _ResPtrs = new List<ISResource>();
            _Index = 0;
            _XRID = "";
            _SelType = SelectorType.ISPAL_SIGTUBE;
            _Usage = 0;
            _Active = false;
        }

        public RMISSelector(int index) : this() { _Index = index; }
        public RMISSelector(int index, string xrid, SelectorType selType) : this()
        {
            _Index = index;
            _XRID = xrid;
            _SelType = selType;
        }

        public RMISSelector(int index, RMSelectorMgr mgr, string xrid)
            : this()
        {
            _Index = index;
            _Manager = mgr;
            SetByXRID(mgr, xrid);
        }

        /// <summary>
        /// Copy constructor for moving a selector to another manager: each resource is looked up
        /// again by GRID in the new manager, and usage restarts at zero.
        /// </summary>
        public RMISSelector(RMSelectorMgr mgr, RMISSelector old)
        {
            _Index = old.Index;
            _SelType = old.ItemType;
            _Usage = 0;
            _Active = old.Active;
            _ResPtrs = new List<ISResource>();
            foreach (var resource in old.Resources)
                _ResPtrs.Add((ISResource)mgr.GetResource(resource.GetGRID()));
            // With no resources the XRID stays null here, since this constructor does not chain to
            // the default one.
            if (_ResPtrs.Count > 0)
                _XRID = old.GetGRID();
        }

        //should be private when RMCORE is cleaned up
        public bool IsAvailable(int i)
        {
            return !_ResPtrs[i].Disabled;
        }

        private bool IsAvailable(ISResource resource) 
        {
            if (resource == null)
                throw new ArgumentNullException("resource");
            return !resource.Disabled;
        }

        //returns the cost of a given unit length
        public double DeviceCost(int ilength)
        {
            // Index -1 means the last (longest) entry; any other out-of-range index costs 0.
            if (ilength > -1 && ilength < _ResPtrs.Count)
                return _ResPtrs[ilength].Cost;
            if (ilength == -1)
                return _ResPtrs[_ResPtrs.Count - 1].Cost;
            return 0;
        }

        //returns the resource's product ID
        public string GetGRID()
        {
            // A cord-with-delay selector joins two "id,variant" pairs with a double backslash, the
            // delay (slot 1) first and the cord (slot 0) second, as SetByXRID reads them.
            if (_ResPtrs.Count > 1 && _SelType == SelectorType.ISPAL_CORDDEL)
                return _ResPtrs[1].CosmosID.Value.ToString() + "," + _ResPtrs[1].CosmosVariantID.Value.ToString() + "\\\\" +
						_ResPtrs[0].CosmosID.Value.ToString() + "," + _ResPtrs[0].CosmosVariantID.Value.ToString();

            // Wireless, cord-primed and programmable products are keyed by ID alone, with no
            // variant.
            if (_SelType == SelectorType.ISPAL_WIRELESS || _SelType == SelectorType.ISPAL_CORDINIT)
                return _ResPtrs[0].CosmosID.Value.ToString();
            if (_SelType == SelectorType.ISPAL_USERDEF)
                return _ResPtrs[0].CosmosID.Value.ToString();
            return _ResPtrs[0].CosmosID.Value.ToString() + "," + _ResPtrs[0].CosmosVariantID.Value.ToString();
        }

        public string GetPickName()  //used when a selection is shown in a list
        {
            if (_SelType == SelectorType.ISPAL_CORDDEL)
                return GetCordDelayResource().Name + " (" + GetCordDelayResource().Nom1 + "ms)/" + GetCordResource().Name;
            if (_SelType == SelectorType.ISPAL_CORDINIT)
                return StrResources.stDirectInit;
            if (_SelType == SelectorType.ISPAL_USERDEF || _SelType == SelectorType.ISPAL_INSTANT || _SelType == SelectorType.ISPAL_WIRELESS)
                return _ResPtrs[0].Name;
            if (_SelType == SelectorType.ISPAL_GOLDDET) 
            {
                string name = _ResPtrs[0].Name;
                if (_ResPtrs[0].DelayNum != "")
                    name += " " + _ResPtrs[0].Nom1 + "/" + _ResPtrs[0].Nom2 + "ms";
                return name;
            }
            if (_SelType == SelectorType.ISPAL_CORD || _SelType == SelectorType.ISPAL_EBS || _SelType == SelectorType.ISPAL_OTHER || _SelType == SelectorType.ISPAL_WIRE)
                return _ResPtrs[0].Name;
            
            String name2 = _ResPtrs[0].Name;
            if (_ResPtrs[0].DelayNum != "")
                name2 += " " + _ResPtrs[0].Nom1 + "ms";
            return name2;
        }

        //returns true if a surface selector (not a downhole selector)
        public bool IsSurface()
        {
            if (_Manager == null)
                return false;
            // The manager keeps surface selectors first, so a position below NUMBER_SURFITEMS
            // marks a surface selector; a selector not found gives -1 and also counts as surface.
            return _Manager.Selectors.IndexOf(this) < RMSelectorMgr.NUMBER_SURFITEMS;
        }

        //Is an empty selector
        public bool IsEmpty()
        {
            return !_Active; 
        }

		//Is a selector valid for EBS (Empty means true)
		public bool IsValidCosmos()
		{
			// An empty resource list passes, so inactive selectors count as valid.
			foreach (ISResource each in Resources)
				if (!each.IsValidCosmos)
					return false;
			return true;
		}

     public void Clear()  //zero resources
        {
			_ResPtrs.Clear();
            _Active = false;
            _SelType = SelectorType.ISPAL_SIGTUBE;
        }

        //string is an XRID or resource name - find the item and get the resource or set of resources
        //		and possibly initial seg length
        //needed if a plan is retrieved from SQL or loaded from file
        public void SetByXRID(RMSelectorMgr mgr, string xrid)
        {
            // A null or empty XRID leaves the selector unchanged, including its old resources and
            // Active flag.
            if (string.IsNullOrEmpty(xrid))
                return;
            _XRID = xrid;
            _ResPtrs.Clear();
            // Order of tests matters: the cord-primed and programmable markers are checked before
            // the double backslash, so an XRID holding both is never split as cord plus delay.
            if (xrid.IndexOf(ISResource.GRID_CORDPRIMED) > -1)
            {
                _SelType = SelectorType.ISPAL_CORDINIT;
                ISResource rd = (ISResource)mgr.GetResource(xrid);
                _ResPtrs.Add(rd);
            }
            else if (xrid.IndexOf(ISResource.GRID_PROGRAMMABLE) > -1)
            {
                _SelType = SelectorType.ISPAL_USERDEF;
                ISResource rd = (ISResource)mgr.GetResource(xrid);
                _ResPtrs.Add(rd);
            }
            else if (xrid.IndexOf("\\\\") > -1)
            {
                _SelType = SelectorType.ISPAL_CORDDEL;
                int p = xrid.IndexOf("\\\\");
                if (p == -1) 
                    return;
                string p1 = xrid.Substring(0, p);
                string p2 = xrid.Substring(p + 2);
                // The XRID holds delay then cord, and the list stores the cord in slot 0 and the
                // delay in slot 1; a missing part returns early with the list empty and Active
                // unchanged.
                ISResource rd2 = (ISResource)mgr.GetResource(p2);   //the cord comes second
                ISResource rc = (ISResource)mgr.GetResource(p1);    //the delay first
                if (rd2 == null || rc == null)
                    return;
                _ResPtrs.Add(rd2);
                _ResPtrs.Add(rc);
            }
            // if format string(no "\\\\"... or "/p") - find the delay, then compute possible nominal lengths from upper limit in database
            // and lengths used
            else
            {
                // A plain code names a single delay product; its TieType picks the selector type,
                // and for tube-like types the manager fills the list with that product's stocked
                // lengths.
                ISResource rd = (ISResource)mgr.GetResource(xrid);
                if (rd == null)
                    return;
                if (rd.TieType == 5)
                {
                    _SelType = SelectorType.ISPAL_WIRE;
                    _ResPtrs.Add(rd);
                }
                else if (rd.TieType == 8)
                {
                    _SelType = SelectorType.ISPAL_CORD;
                    _ResPtrs.Add(rd);
                }
                else
                {
                    _XRID = xrid;
                    if (rd.TieType == 3) _SelType = SelectorType.ISPAL_SIGTUBE;
                    else if (rd.TieType == 2) _SelType = SelectorType.ISPAL_GOLDDET;
                    else if (rd.TieType == 4) _SelType = SelectorType.ISPAL_ELECTRIC;
                    else if (rd.TieType == 13) _SelType = SelectorType.ISPAL_EBS;
                    else if (rd.TieType == 15) _SelType = SelectorType.ISPAL_WIRELESS;
                    else if (rd.TieType == 12) _SelType = SelectorType.ISPAL_OTHER;
                    else throw new UnknownDeviceType(StrResources.stUnkownTieType);
                    mgr.GetISLengthResources(rd, _ResPtrs);
                }
            }

            // Active is set only when parsing got this far; the early returns above leave it as it
            // was.
            _Active = true;
        }

        //given the selector's type and delay manager, update all resource pointers
        public void UpdateResources(RMSelectorMgr mgr)
        {
            if (_ResPtrs.Count == 0 || !_Active)
                return;
            // Only plain single-product XRIDs are rebuilt; cord, programmable, instantaneous and
            // cord-primed selectors keep their resources as they are.
            if (_XRID.IndexOf(ISResource.GRID_PROGRAMMABLE) <= -1 && _XRID.IndexOf(ISResource.GRID_INSTANTANEOUS) <= -1 && _XRID.IndexOf(ISResource.GRID_CORDPRIMED) <= -1 &&
				_XRID.IndexOf("\\\\") <= -1)
            {
                // The first resource is kept as the seed before clearing, so its TieType drives
                // the rebuild of the length list.
                ISResource rd = _ResPtrs[0];
                _ResPtrs.Clear();
                if (rd.TieType == 5)
                {
                    _SelType = SelectorType.ISPAL_WIRE;
                    _ResPtrs.Add(rd);
                    return;
                }
                if (rd.TieType == 8)
                {
                    _SelType = SelectorType.ISPAL_CORD;
                    _ResPtrs.Add(rd);
                    return;
                }
                if (rd.TieType == 3) _SelType = SelectorType.ISPAL_SIGTUBE;
                else if (rd.TieType == 2) _SelType = SelectorType.ISPAL_GOLDDET;
                else if (rd.TieType == 4) _SelType = SelectorType.ISPAL_ELECTRIC;
                else if (rd.TieType == 13) _SelType = SelectorType.ISPAL_EBS;
                else if (rd.TieType == 15) _SelType = SelectorType.ISPAL_WIRELESS;
                else if (rd.TieType == 12) _SelType = SelectorType.ISPAL_OTHER;
                else throw new UnknownDeviceType(StrResources.stUnkownTieType);
                mgr.GetISLengthResources(rd, _ResPtrs);
            }
        }

        //selection of a length on this tube
        public int GetBestLength(double required)
        {
            if (SoldInLengths())
            {
                int i;
                // Lengths are walked in list order, so the first available length that is at least
                // the required one is taken; -1 means none is long enough.
                for (i = 0; i < _ResPtrs.Count && (required > _ResPtrs[i].UnitLength || !IsAvailable(_ResPtrs[i])); i++)
                { /* empty */ }
                if (i < _ResPtrs.Count)
                    return i;
                return -1;
            }
            return 0;
        }

        //get the length of the resource used for the (preferred) length selector
        public double GetLengthUsed(int inx)
        {
            if (inx < 0)
            {
                int i;
                // Steps back from the longest to the first available one; it stops at slot 0 even
                // if that one is disabled.
                for (i = _ResPtrs.Count - 1; !IsAvailable(i) && i > 0; i--) { /*empty*/ }
                return _ResPtrs[i].UnitLength;
            }
            if (inx < _ResPtrs.Count)
                return _ResPtrs[inx].UnitLength;
            // An index past the end gives a fixed 100 rather than throwing.
            return 100.00;
        }

        //get the resource used for the (preferred) length selector
        public ISResource GetResourceUsed(int inx)
        {
            if (inx < 0)
            {
                int i;
                for (i = _ResPtrs.Count - 1; !IsAvailable(i) && i > 0; i--) { /*empty*/ }
                return _ResPtrs[i];
            }
            if (inx < _ResPtrs.Count)
                return _ResPtrs[inx];
            return _ResPtrs[0];
        }

        //get length to cut if a pre-cut selector with no selection specified
        public int LongestAvailable()
        {
            if (SoldInLengths())
            {
                int i;
                // Returns the index of the longest available length, or 0 when none is available
                // or lengths do not apply.
                for (i = _ResPtrs.Count - 1; i >= 0 && !IsAvailable(i); i--){ /*empty*/}
                if (i < 0)
                    return 0;
                return i;
            }
            return 0;
        }

        //wire or cord has configurable lengths not ribbon or loose product
        public bool HasLengths() 
        {
            bool result = SoldInLengths() && _ResPtrs.Where(x => x.UnitLength > 0).Where(x => IsAvailable(x)).Any();
            return result;
        }

        //return string of all supported lengths
        public string AvailableLengths()
        {
            string s = "";
            if (SoldInLengths())
            {
                bool first = true;
                for (int i = 0; i < _ResPtrs.Count; i++)
                    if (IsAvailable(i))
                    {
                        if (!first)
                            s += ", ";
                        s += UnitsMgr.DisplayStrWithUnits(_ResPtrs[i].UnitLength, UnitType.Length, "F1");
                        first = false;
                    }
            }
            return s;
        }

        //returns the kg/m of the selector
        public double ExplWieght()
        {
            // ExpWt is divided by 1000 to give kg/m, e.g. 10 becomes 0.01; for cord with delay the
            // cord sits in slot 1.
            if (SoldInLengths() && _ResPtrs.Count > 0)
                return _ResPtrs[0].ExpWt / 1000.0;
            if (_SelType == SelectorType.ISPAL_CORDDEL && _ResPtrs.Count > 1)
                return _ResPtrs[1].ExpWt / 1000.0;
            if (_SelType == SelectorType.ISPAL_USERDEF)
                return 0.001;
            return 0.0;
        }

        //configurable lengths - tubing and Toex
        public bool SoldInLengths()
        {
            // WebGen100 and WebGen200 EBS units are treated as not sold in lengths, so
            // SysComboLength is not set to the maximum length.
            if (_SelType == SelectorType.ISPAL_EBS && _ResPtrs.Count > 0)
                if (_ResPtrs[0].EbsFamily == EBSFamily.WebGen100 || _ResPtrs[0].EbsFamily == EBSFamily.WebGen200)  //for the WebGen100 delays return false so that SysComboLength doesn't get set to maxLength.
                    return false;

            return _SelType == SelectorType.ISPAL_SIGTUBE
                || _SelType == SelectorType.ISPAL_GOLDDET
                || _SelType == SelectorType.ISPAL_ELECTRIC
                || _SelType == SelectorType.ISPAL_EBS;
        }

        // selectors which are cut as they're loaded, but have pre-set lengths
        public bool SoldByLength() { return _SelType == SelectorType.ISPAL_WIRE || _SelType == SelectorType.ISPAL_CORD; }

        //is EBS or Wireless selectors?
        public bool IsEBS() { return _SelType == SelectorType.ISPAL_EBS || _SelType == SelectorType.ISPAL_WIRELESS; }

        public bool IsWireless() { return _SelType == SelectorType.ISPAL_WIRELESS; }

        public bool IsCordInit() { return _SelType == SelectorType.ISPAL_CORDINIT; }

        public bool IsAnyCord() { return _SelType == SelectorType.ISPAL_CORDINIT || _SelType == SelectorType.ISPAL_CORD || _SelType == SelectorType.ISPAL_CORDDEL; }

        public bool IsWire() { return _SelType == SelectorType.ISPAL_WIRE; }

        public bool IsProgramable() { return _SelType == SelectorType.ISPAL_EBS || _SelType == SelectorType.ISPAL_WIRELESS || _SelType == SelectorType.ISPAL_USERDEF; }

        //used for shockTube discharge calcs
        public bool IsGoldDet() { return _SelType == SelectorType.ISPAL_GOLDDET; }

        public bool IsPyrotechnic() { return _SelType == SelectorType.ISPAL_SIGTUBE || _SelType == SelectorType.ISPAL_GOLDDET; }

        //selector has a delay setting - Sigtube,GoldDet,Electric,EBS
        public bool HasDelay()
        {
            return _SelType == SelectorType.ISPAL_SIGTUBE || _SelType == SelectorType.ISPAL_GOLDDET || _SelType == SelectorType.ISPAL_ELECTRIC || 
                   _SelType == SelectorType.ISPAL_EBS    || _SelType == SelectorType.ISPAL_WIRELESS || _SelType == SelectorType.ISPAL_CORDDEL || 
                   _SelType == SelectorType.ISPAL_INSTANT|| _SelType == SelectorType.ISPAL_USERDEF;
        }
        public void SetNewManager(RMSelectorMgr manager)
        {
            _Manager = manager;
        }

        //add messages if not up to standards, but return false rather than throw an exception
        public bool Verify(List<string> messages)
        {
            bool result = true;
            if (_Active && string.IsNullOrEmpty(_XRID))
            {
                result = false;
                messages.Add(string.Format("Selector {0} has missing XRID", _Index));
            }
            if (_Active && _ResPtrs.Count == 0)
            {
                result = false;
                messages.Add(string.Format("Selector {0} {1} is active but has no resources", _Index, _XRID));
            }
            if (_Manager == null)
            {
                result = false;
                messages.Add(string.Format("Selector {0} {1} has null manager", _Index, _XRID));
            }
            return result;
        }

        //given a product GRID - see if we have it here
        public bool ContainsProduct(string GRID)
        {
            foreach (ISResource each in _ResPtrs)
                if (each.GetGRID() == GRID)
                    return true;
            return false;
        }

        #region IXmlSerializable Members

        public System.Xml.Schema.XmlSchema GetSchema() { return null; }

        /// <summary>
        /// Expects an XmlExtendedReader; any other reader gives a null and fails on first use.
        /// </summary>
        public void ReadXml(System.Xml.XmlReader reader)     //rebuilds object when reading XML files and other storage
        {
            var xmlExReader = reader as XmlExtendedReader;

            _Index = xmlExReader.ReadInt("Index");
            _XRID = xmlExReader.ReadString("XRID");   //GRIDS have changed - this might be an old cosmos name
            _SelType = (SelectorType)xmlExReader.ReadEnum("SelType", typeof(SelectorType));
            xmlExReader.ReadList("Resources", _ResPtrs);
            _Manager = (RMSelectorMgr)xmlExReader.ReadObjectValue("Manager");
            // Files without an Active value count as active when they list resources.
            _Active = xmlExReader.ReadBool("Active", _ResPtrs.Count > 0);  // On old format XML file, active defaults to having resources

            // Inactive selectors drop whatever resources were stored, so no reference is taken for
            // them.
            if (!_Active)
                _ResPtrs.Clear();
            for (int i = 0; i < _ResPtrs.Count; i++)
            {
                // Each read resource is swapped for the manager's own copy so selectors share
                // instances.
                _ResPtrs[i] = (ISResource)Manager.EnsureFromResources(_ResPtrs[i]);
            }
            _Usage = 0;

            // Usage is reset after the loop, and IncResourceRefs counts one reference to each
            // resource.
            IncResourceRefs();

            // A wireless selector whose first product is an initiator is reloaded as EBS; the
            // Active check guards the slot 0 access.
            if (_Active && WirelessResources.IsWirelessInitiator(_ResPtrs[0].PackName) && _SelType == SelectorType.ISPAL_WIRELESS)
                _SelType = SelectorType.ISPAL_EBS;
        }

        public void WriteXml(System.Xml.XmlWriter writer)   //creates XML for files and SQl
        {
            // Needs an XmlExtendedWriter; resources and manager are written as references, not
            // copies.
            var xmlExWriter = writer as XmlExtendedWriter;

            xmlExWriter.WriteValue("Index", _Index);
            xmlExWriter.WriteValue("XRID", _XRID);
            xmlExWriter.WriteValue("SelType", _SelType);
            xmlExWriter.WriteListRef("Resources", _ResPtrs);
            xmlExWriter.WriteObjectRef("Manager", _Manager);
            xmlExWriter.WriteValue("Active", _Active);
        }

        #endregion


        // nice to be able to see these on screen
        public override string ToString()
        {
            return string.Format("{0}[{3}] {1} count {2} active {4}", GetType().Name.ToString(), _XRID, _ResPtrs.Count, _Index, _Active);
        }
        #region IComparable Members

		//compare, ignoring quantities so similar products with different quantities
		//come out next to each other
        public int CompareTo(object obj)
        {
            // A non-selector or null compares as smaller than this one.
            var s = obj as RMISSelector;
            if (s == null)
                return 1;
            else
            {
                // Package info is removed before comparing so the same product in different pack
                // sizes sorts together.
                string s1 = ISResource.StripPackageInfo(_XRID);
                string s2 = ISResource.StripPackageInfo(s.XRID);
                return s1.CompareTo(s2);
            }
        }
        #endregion

        private void IncResourceRefs()
        {
            foreach (BaseResource each in _ResPtrs)
                each.AddRef();
        }

        public ISResource GetFirstResource()
        {
            return _ResPtrs[0];

        }
        
        public ISResource GetSecondResource()
        {
            if (_ResPtrs.Count > 1)
                return _ResPtrs[1];

            return null;
        }

        /// <summary>
        /// For cord with delay this is slot 0, which SetByXRID fills with the cord.
        /// </summary>
        private ISResource GetCordResource()
        {
            return _ResPtrs[0];

        }
        private ISResource GetDelayResource()
        {
                if (_SelType == SelectorType.ISPAL_SIGTUBE || _SelType == SelectorType.ISPAL_GOLDDET || 
					_SelType == SelectorType.ISPAL_ELECTRIC || _SelType == SelectorType.ISPAL_EBS || 
					_SelType == SelectorType.ISPAL_WIRELESS)
                    return _ResPtrs[0];
                // For cord with delay the delay part is slot 1, as SetByXRID builds it.
                if (_SelType == SelectorType.ISPAL_CORDDEL)
                    return _ResPtrs[1];

                return _ResPtrs[0];
        }

        private ISResource GetCordDelayResource()
        {
            return _ResPtrs[1];
        }

        private double GetNomDelay()
        {
            if (_SelType == SelectorType.ISPAL_INSTANT)
                return 0;
            // -1 marks a programmable delay with no fixed nominal time.
            if (_SelType == SelectorType.ISPAL_EBS || _SelType == SelectorType.ISPAL_WIRELESS)
                return -1;
            if (_SelType == SelectorType.ISPAL_CORDDEL)
                return GetCordDelayResource().Nom1;
            if (_ResPtrs.Count > 0)
                return _ResPtrs[0].Nom1;
            return 0;
        }

            private double GetMeanDelay()
        {
            if (_SelType == SelectorType.ISPAL_INSTANT)
                return 0;
            if (_SelType == SelectorType.ISPAL_EBS || _SelType == SelectorType.ISPAL_WIRELESS)
                return -1;
            // Cord with delay reports the nominal time as its mean, not Mean1.
            if (_SelType == SelectorType.ISPAL_CORDDEL)
                return GetCordDelayResource().Nom1;
            if (_ResPtrs.Count > 0)
                return _ResPtrs[0].Mean1;
            return 0;
        }

        private double GetVariance()
        {
            if (_SelType == SelectorType.ISPAL_INSTANT)
                return 0;
            if (_SelType == SelectorType.ISPAL_EBS || _SelType == SelectorType.ISPAL_WIRELESS)
                return -1;
            // Variance is the square of the standard deviation, e.g. Std1 of 2 gives 4.
            if (_SelType == SelectorType.ISPAL_CORDDEL)
                return GetCordDelayResource().Std1 * GetCordDelayResource().Std1;
            if (_ResPtrs.Count > 0)
                return _ResPtrs[0].Std1 * _ResPtrs[0].Std1;
            return 0;
        }

        private double GetPropagationDelay()
        {
            if (_SelType == SelectorType.ISPAL_INSTANT)
                return 0;
            if (_SelType == SelectorType.ISPAL_EBS || _SelType == SelectorType.ISPAL_WIRELESS)
                return 0;
            if (_SelType == SelectorType.ISPAL_CORDDEL)
                return GetCordDelayResource().PropDel;
            if (_ResPtrs.Count > 0)
                return _ResPtrs[0].PropDel;
            return 0;
        }

        private double GetPropagationCV()
        {
            if (_SelType == SelectorType.ISPAL_INSTANT)
                return 0;
            if (_SelType == SelectorType.ISPAL_EBS || _SelType == SelectorType.ISPAL_WIRELESS)
                return 0;
            if (_SelType == SelectorType.ISPAL_CORDDEL)
                return GetCordDelayResource().PropCV;
            if (_ResPtrs.Count > 0)
                return _ResPtrs[0].PropCV;
            return 0;
        }

        private double GetCompensationLength()
        {
            // Only pyrotechnic tube and detonators have a compensation length.
            if (_SelType != SelectorType.ISPAL_SIGTUBE && _SelType != SelectorType.ISPAL_GOLDDET)
                return 0;
            if (_ResPtrs.Count > 0)
                return _ResPtrs[0].CompLength;
            return 0;
        }

            private string GetDelayNum()
        {
            if (IsEmpty())
                return "";
            if (_SelType == SelectorType.ISPAL_CORDDEL)
                return GetCordDelayResource().DelayNum;
            return _ResPtrs[0].DelayNum;
        }

            private string GetAbbrev()
        {
            if (IsEmpty())
                return StrResources.stNotInUse;
            if (_SelType == SelectorType.ISPAL_CORDDEL)
            {
                string s = GetCordResource().Abbrev + "/" + GetCordDelayResource().Abbrev;
                if (GetCordDelayResource().DelayNum != "")
                    s += " #" + GetCordDelayResource().DelayNum;
                return s;
            }
            if (_SelType == SelectorType.ISPAL_CORDINIT)
                return StrResources.stDirectInit;
            if (_SelType == SelectorType.ISPAL_USERDEF || _SelType == SelectorType.ISPAL_INSTANT || _SelType == SelectorType.ISPAL_WIRELESS)
                return _ResPtrs[0].Abbrev;
            String s2 = _ResPtrs[0].Abbrev;
            if (_ResPtrs[0].DelayNum != "")
                s2 += " #" + _ResPtrs[0].DelayNum;
            return s2;
        }

        private Color GetColor()
        {
            if (IsEmpty())
                return Color.Black;
            // The Count check avoids reading slot 1 when a cord-with-delay selector holds only one
            // resource.
            if (_SelType == SelectorType.ISPAL_CORDDEL && _ResPtrs.Count > 1)
                return _ResPtrs[1].BlockColor;
            return _ResPtrs[0].BlockColor;
        }

        private double GetCordCost()
        {
            if (_SelType == SelectorType.ISPAL_CORD || _SelType == SelectorType.ISPAL_CORDDEL)
                return CordResource.Cost;
            return 0;
        }

        //if we got here with wireless resources, set selector type correctly
        public void CheckWirelessResources()
        {
            // A TieType of 15 marks a wireless product.
            if (_ResPtrs.Count > 0 && _ResPtrs[0].TieType == 15)
                _SelType = SelectorType.ISPAL_WIRELESS;
        }

        public static void AddRef(RMISSelector selector)
        {
            if (selector != null)
                selector._Usage++;
        }

        // has no collection of its own
        public IList Collection { get { return null; } }

        //Undo/ReDo clones	===============================================
        public void AssignData(object anObj, UndoManager.AssignDataType assignType)
        {
            var selector = anObj as RMISSelector;
            if (selector == null)
                throw new Exception("RMISSelector.AssignData anObj is not a RMISSelector");
            _Index = selector.Index;
            _XRID = selector._XRID;
            _SelType = selector._SelType;
            // Resource pointers are copied as a list; the resource objects themselves are shared
            // with the source.
            CalnozaUtils.CopyList(_ResPtrs, selector._ResPtrs);
            _Active = selector._Active;
        }

        /// <summary>
        /// The clone has no manager and zero usage, since AssignData copies neither.
        /// </summary>
        public object Clone()
        {
            var result = new RMISSelector();
            result.AssignData(this, UndoManager.AssignDataType.Clone);
            return result;

        }

        //Undo/ReDo Object Relationships	===============================================
        public void Link()
        {
        }   //correctly place object back into its "home"

        public void Unlink()
        {
        }   //temporarily (invisibly) remove object from collection

        
        //Undo/ReDo Logging	===============================================
        public void MarkEdit()
        {
        } 

        // call 'invalidate' on owner -- usually after this operation is complete
        public void Invalidate(UndoOperation.UndoOperationType utype)
        {
            // The notification carries no selector, so listeners must refresh all selectors.
            NotificationMgr.SendNotification(new Notify_SelectorChg());
        }

        public int UndoSize() { return 1; }
    }
}

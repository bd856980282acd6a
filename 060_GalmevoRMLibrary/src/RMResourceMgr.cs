using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using Calnoza.Utils;
using Calnoza.Utils.IO;
using Calnoza.WinForms;

namespace Galmevo.RMLibrary
{
    #region MultiResource Stuff

    /// <summary>
    /// Summary description for ResourceMgr.
    /// </summary>
    [
    XSerializable
    ]
    public class RMResourceMgr : IXmlSerializable, IEnumerable<BaseResource>, IEnumerable<KeyValuePair<string, BaseResource>>, INotifyObserver, IDisposable
    {
        protected Dictionary<string, BaseResource> _Resources; // ResourceID/Resource pairs
        private string _SourceRegion;
        protected RMExclusionList _Exclusions;
        #region private data
        private readonly string stNotFoundException = "Internal error: Resource {0} not found";
        private static string stInvalidRIDException = "Internal error: Invalid RID {0}";
        private string stLockName = "GetResourceLock"; 
        #endregion

        /// <summary>
        /// Gets and sets the source region from preferences.
        /// </summary>
        public string Source
        {
            get { return this._SourceRegion; }
            set { this._SourceRegion = value; }
        }

        /// <summary>
        /// Gets and sets a resource already in the list by its RID
        /// </summary>
        /// <param name="RID">The resource RID</param>
        /// <exception cref="ResourceNotFound">Thrown if resource not in the list</exception>
        public BaseResource this[string RID]
        {
            get { return GetResourceInternal(RID); }
            set { SetResource(RID, value); }
        }

        /// <summary>
        /// Gets the number of resources in the list
        /// </summary>
        public int Count
        {
            get { return this._Resources.Count; }
        }

        #region XML Serialisation Routines

        public RMResourceMgr()
        {
            this._Resources = new Dictionary<string, BaseResource>();
            NotificationMgr.RegisterObserver(this, typeof(RMLibrarySettingsChange));
            this._SourceRegion = PreferenceMgr.UserData.asString(RMLibraryMgr.PREF_NODENAME + "/" + RMLibraryMgr.PREF_REGION);
            _Exclusions = new RMExclusionList();
        }

        /// <summary>
        /// Add the given resource to the list.
        /// </summary>
        /// <param name="resource">Resource to be added</param>
        public void AddResource(BaseResource resource)
        {
            // A resource whose RID is already present is ignored and the cached instance is kept.
            // Use the two-argument overload to replace it.
            string rid = resource.GetRID();
            if (!this._Resources.ContainsKey(rid))
            {
                this._Resources.Add(rid, resource);
            }
        }

        /// <summary>
        /// Add the given resource to the list. Allow replace if allowReplace = true
        /// </summary>
        /// <param name="resource">Resource to be added</param>
        /// <param name="allowReplace"></param>
        public void AddResource(BaseResource resource, bool allowReplace)
        {
            // With allowReplace false this behaves like the one-argument overload.
            string rid = resource.GetRID();
            if (!this._Resources.ContainsKey(rid))
            {
                this._Resources.Add(rid, resource);
            }
            else if (allowReplace)
            {
                this._Resources[rid] = resource;
            }
        }

        /// <summary>
        /// Tests if there is a resource with the given RID in this resource list
        /// </summary>
        /// <param name="rid">The resource RID</param>
        /// <returns>True if the resource is in the list</returns>
        public bool ContainsRID(string rid)
        {
            return (this._Resources.ContainsKey(rid));
        }

        /// <summary>
        /// Tests if there is the given resource in this resource list
        /// </summary>
        /// <param name="res">The resource to test</param>
        /// <returns>True if the resource is in the list</returns>
        public bool ContainsResource(BaseResource res)
        {
            return (this._Resources.ContainsValue(res));
        }

        /// <summary>
        /// Tests if there is a resource in this resource list matching the wild RID
        /// </summary>
        /// <param name="rid">The RID to match</param>
        /// <returns>True if there is a resource with a wild match in the list</returns>
        public bool ContainsWildRID(string rid)
        {
            // Each cached RID is compared with rid as the wild side, so only "*" terms in a wild
            // rid widen the match.
            return _Resources.Values.Any(x => CheckWildMatch(rid, x.GetRID()));
        }

        public bool Contains(BaseResource res)
        {
            return this._Resources.ContainsValue(res);
        }

        /// <summary>
        /// Tests if there is an a physical resource for the given extended RID
        /// </summary>
        /// <param name="XRID">The extended RID</param>
        /// <returns>True if the physical resources are in the list</returns>
        public bool CheckXRIDAvailable(string XRID)
        {
            // An empty cord RID means the extended RID has no cord part, so only the delay
            // resource must then be cached. This checks the cache only and never reads the
            // database.
            string sCordRID = ISResource.GetCordRID(XRID);
            if (sCordRID != "")
            {
                if (!this.ContainsRID(sCordRID))
                    return false;
            }
            string sDelayRID = ISResource.GetDelayRID(XRID);
            if (!this.ContainsRID(sDelayRID))
                return false;
            return true;
        }

        /// <summary>
        /// Creates a resource of the appropriate type from the given RID
        /// </summary>
        /// <param name="RID">The resource RID</param>
        /// <returns>Returns a resource of the appropriate type</returns>
        public BaseResource CreateFromRID(string RID)
        {
            BaseResource res = null;
            // SplitRID throws ArgumentException for a RID with fewer than two comma-separated
            // terms, so a RID with no comma fails here rather than returning null. An unknown type
            // code in terms[0] falls through the switch and returns null.
            string[] terms = SplitRID(RID);
            string resType = terms[0];
            switch (resType)
            {
                case "DRLL":
                    {
                        // A drill RID needs type, source, name and diameter, for example
                        // "DRLL,WRLD,Name,102" gives Diameter 102. The diameter is parsed with
                        // XmlConvert, so it must use '.' as the decimal point whatever the user
                        // culture is.
                        if (terms.Length<4) return null;
                        DrillResource rock = new DrillResource();
                        rock.Source = terms[1];
                        rock.Name = terms[2];
                        rock.Diameter = XmlConvert.ToDouble(terms[3]);
                        return rock;
                    }
                case "ROCK":
                    {
                        if (terms.Length<3) return null;
                        RockResource rock = new RockResource();
                        rock.Source = terms[1];
                        rock.Name = terms[2];
                        return rock;
                    }
                case "IS":
                    {
                        if (terms.Length<2) return null;
                        // The IS branches that build a resource through the static factories leave
                        // it in res and break to the shared return. Only the normal shock tube
                        // branch returns directly.
                        if (terms[1]==ISResource.RID_INSTANTANEOUS)
                        {
                            // ISI
                            res = ISResource.CreateInstantaneous("AUS");
                        }
                        else if (terms[1]==ISResource.RID_CORDPRIMED)
                        {
                            // Cord Primed
                            res = ISResource.CreateCordPrimed("AUS");
                        }
                        else if (terms[1]==ISResource.RID_PROGRAMMABLE)
                        {
                            // User Defined
                            if (terms.Length<3) return null;
                            res = ISResource.CreateUserDefined("AUS");
                            if (terms.Length>3)
                            {
                                double delaymean;
                                if (CalnozaUtils.TryParseDoubleAU(terms[3], out delaymean))
                                    (res as ISResource).SetUserMean(delaymean);
                            }
                        }
                        else
                        {
                            // Normal shock tube
                            if (terms.Length<5) return null;
                            ISResource isRes = new ISResource();
                            isRes.Source = terms[1];
                            isRes.Name = terms[2];
                            isRes.DelayNum = terms[3];
                            isRes.PackName = terms[4];
                            return isRes;
                        }
                        break;
                    }
                case "EXPL":
                    {
                        // Air is recognised by comparing the whole RID with RID_AIR, not by its
                        // terms, so it is checked before the five-term rule for other explosives.
                        if (RID==ExplResource.RID_AIR)
                        {
                            return CreateAirResource();
                        }
                        else
                        {
                            if (terms.Length<5) return null;
                            ExplResource expl = new ExplResource();
                            expl.Source = terms[1];
                            expl.Name = terms[2];
                            // Density is parsed with XmlConvert and so uses invariant formatting,
                            // as the drill diameter does.
                            expl.Density = XmlConvert.ToDouble(terms[3]);
                            expl.PackName = terms[4];
                            return expl;
                        }
                    }
                case "XTRA":
                    {
                        // An XTRA RID needs type, source, name and sub-type. This method has no
                        // case for "CUST", so a custom RID yields null.
                        if (terms.Length<4) return null;
                        ExtraResource extra = new ExtraResource();
                        extra.Source = terms[1];
                        extra.Name = terms[2];
                        extra.SubType = terms[3];
                        return extra;
                    }
            }
            return res;
        }

        /// <summary>
        /// Merges in the resources in the given resource manager, adding them to this one
        /// </summary>
        /// <param name="mergeMgr">The manager to merge</param>
        public void MergeResources(RMResourceMgr mergeMgr)
        {
            // Resources whose RID already exists here are skipped. The added ones are the same
            // instances as in mergeMgr, not copies, so both managers share them.
            foreach (BaseResource res in mergeMgr)
            {
                this.AddResource(res);
            }
        }

        public static string[] SplitRID(string rid)
        {
            string[] terms = rid.Split(',');
            if (terms.Length < 2)
            {
                // Every RID must have at least a type and one further term. All the RID helpers
                // below inherit this rule and throw on shorter input.
                throw new ArgumentException(string.Format(stInvalidRIDException, rid));
            }
            terms[0] = terms[0];
            terms[1] = terms[1];
            return terms;
        }

        public static string BuildRID(string[] terms)
        {
            // Joins the terms with commas and is the inverse of SplitRID, for example
            // {"ROCK","WRLD","Granite"} gives "ROCK,WRLD,Granite". An empty array gives an empty
            // string.
            if (terms.Length == 0)
                return "";
            string rid = terms[0];
            for (int i = 1; i < terms.Length; i++)
            {
                rid += "," + terms[i];
            }
            return rid;
        }

        /// <summary>
        /// Creates the wild form of the given RID that matches the version number
        /// </summary>
        /// <param name="RID">The normal RID</param>
        /// <returns>The wild form RID</returns>
        public static string WildVersion(string RID)
        {
            string[] terms = SplitRID(RID);
            int termCount = terms.Length;
            // Only the last term is replaced, for example "ROCK,WRLD,Granite" gives "ROCK,WRLD,*".
            terms[termCount-1] = "*";
            return BuildRID(terms);
        }

        /// <summary>
        /// Creates the wild form of the given RID that matches the version number and source code
        /// </summary>
        /// <param name="RID">The normal RID</param>
        /// <returns>The wild form RID</returns>
        public static string WildVersionAndSource(string RID)
        {
            string[] terms = SplitRID(RID);
            int termCount = terms.Length;
            // The last term and the source term are both replaced. For a three-term RID these are
            // two of its three terms, for example "ROCK,WRLD,Granite" gives "ROCK,*,*".
            terms[termCount-1] = "*";
            terms[1]="*";
            return BuildRID(terms);
        }

        /// <summary>
        /// Tests if the given RID is wild.
        /// </summary>
        /// <param name="RID">The RID to test</param>
        /// <returns>true if it is and wild RID</returns>
        public static bool IsWild(string RID)
        {
            string[] terms = SplitRID(RID);
            int termCount = terms.Length;
            // Only a trailing "*" (spaces ignored) makes a RID wild. In a wild RID, a "*" in any
            // other position matches any term in CheckWildMatch.
            return (termCount > 0 && terms[termCount - 1].Trim() == "*");
        }

        /// <summary>
        /// Tests if the given RID match a wild RID
        /// </summary>
        /// <param name="RID1">First input RID (may be wild)</param>
        /// <param name="RID2">Other input RID</param>
        /// <returns>true if they match (ignoring the wild card terms in RID1)</returns>
        public static bool CheckWildMatch(string RID1, string RID2)
        {
            // Identical strings match even when neither is wild. Otherwise only RID1 may carry the
            // wildcard, so the argument order matters.
            if (RID1==RID2) return true;
            string[] terms1 = SplitRID(RID1);
            int termCount = terms1.Length;
            if (termCount > 0 && terms1[termCount - 1].Trim() == "*")
            {
                // we have a wild term
                // split in the second string
                string[] terms2 = SplitRID(RID2);
                // check lengths
                if (terms2.Length != termCount) return false;
                for (int j=0;j<(termCount-1);j++)
                {
                    if (terms1[j].Trim() != "*" && terms1[j]!=terms2[j]) return false;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Refresh all the resources in the list by re-reading the database.
        /// </summary>
        public void RefreshResources()
        {
            foreach (BaseResource res in this)
            {
                res.ReadDatabase();
            }
        }
        /// <summary>
        /// Packs the resource list, removing all resources that have no references. (called when database is packed)
        /// </summary>
        public virtual void Pack()
        {
            // Removal works on a copied list because removing entries from the dictionary while
            // enumerating it would throw.
            List<BaseResource> resList = this.GetResourceList();
            foreach (BaseResource res in resList)
            {
                // Resources with a usage count of zero or less are dropped. Because ReadXml resets
                // Usage to 0, a pack run before references are counted again removes every loaded
                // resource.
                if (res.Usage < 1)
                {
                    this._Resources.Remove(res.GetRID());
                }
            }
        }

        /// <summary>
        /// Gets a resource from the resource list, reading in the latest copy from the database if not already in this list
        /// </summary>
        /// <param name="ares">The resource to locate</param>
        /// <returns>The located resource</returns>
        public BaseResource GetResource(BaseResource ares)
        {
            // A null resource gives null rather than an exception, unlike an unknown RID.
            if (ares == null)
                return null;
            return GetResource(ares.GetRID());
        }

        /// <summary>
        /// Gets a resource from the resource list, reading in the latest copy from the database if not already in this list
        /// </summary>
        /// <param name="rid">The resource rid, wild card accepted</param>
        /// <returns>The located resource</returns>
        /// <exception cref="ResourceNotFound">Thrown if resource not found</exception>
        public BaseResource GetResource(string rid)
        {
            // Null or empty input returns null. Any other RID that is neither cached nor readable
            // throws ResourceNotFound.
            if (string.IsNullOrEmpty(rid)) return null;
            
            lock (this.stLockName)
            {
                // Return if already exists
                if (IsWild(rid))
                {
                    // search for a matching wild resource
                    foreach (KeyValuePair<string, BaseResource> kp in this._Resources)
                    {
                        if (CheckWildMatch(rid, kp.Key))
                        {
                            return kp.Value;
                        }
                    }
                }
                else
                {
                    if (this._Resources.ContainsKey(rid))
                    {
                        return this._Resources[rid];
                    }
                }

                // Create and attempt to read from db
                BaseResource newResource = CreateFromRID(rid);
                if (newResource != null && newResource.ReadDatabase())
                {
                    this.AddResource(newResource);
                    return newResource;
                }

                // We have an error. RID not found
                throw new ResourceNotFound(string.Format(stNotFoundException, rid));
            }
        }

        /// <summary>
        /// Tests for a resource in the resource list, reading in the latest copy from the database if not already in this list
        /// </summary>
        /// <param name="rid">The rid of the resource to check for</param>
        /// <returns>true if the resource is available</returns>
        public bool CheckResource(string rid)
        {
            // rid must not be null, since Trim is called on it. Blank or all-space input returns
            // false.
            if (rid.Trim() == "")
                return false;

            lock (this.stLockName)
            {
                // Return if already exists
                if (IsWild(rid))
                {
                    // search for a matching wild resource
                    foreach (KeyValuePair<string, BaseResource> kp in this._Resources)
                    {
                        if (CheckWildMatch(rid, kp.Key))
                        {
                            return true;
                        }
                    }
                }
                else
                {
                    if (this._Resources.ContainsKey(rid))
                    {
                        return true;
                    }
                }

                // Create and attempt to red from db
                BaseResource newResource = CreateFromRID(rid);
                if (newResource != null && newResource.ReadDatabase())
                {
                    return true;
                }
                
                // We have an error. RID not found
                return false;
            }
        }

        /// <summary>
        /// Clears the cosmos ID data from all the resources
        /// </summary>
        public void ClearCosmosID()
        {
            // The resources are edited in place. The dictionary itself is not changed, so
            // enumerating it while doing so is allowed.
            foreach (KeyValuePair<string, BaseResource> kp in this._Resources)
            {
                kp.Value.CosmosID = null;
                kp.Value.CosmosVariantID = null;
                if (kp.Value is ExplResource expl)
                {
                    expl.CosmosColor = null;
                }
                else if (kp.Value is ISResource isr)
                {
                    isr.CosmosColor = null;
                }
            }
        }

        /// <summary>
        /// Gets a list of resources that have cosmos ID values
        /// </summary>
        /// <returns>A list of RID</returns>
        public IEnumerable<string> GetResourcesWithCosmosID()
        {
            // This is evaluated lazily. The RIDs are gathered when the caller enumerates, so
            // changes made to the cache before then are seen.
            return this._Resources.Values.Where(x => x.CosmosID.HasValue || x.CosmosVariantID.HasValue).Select(x => x.GetRID());
        }

        #endregion

        // INotifyObserver
        public void Notification(NotificationMessage anObject)
        {
            // The source region is re-read from preferences on every settings notification, as it
            // was in the constructor.
            _SourceRegion = PreferenceMgr.UserData.asString(RMLibraryMgr.PREF_NODENAME + "/" + RMLibraryMgr.PREF_REGION);
        }
        #region Miscellaneous

        /// <summary>
        /// Creates, populates and returns a resource list containing all the resources managed by this instance. Used only for internal operations
        /// </summary>
        /// <returns>A resource list</returns>
        private List<BaseResource> GetResourceList()
        {
            List<BaseResource> resList = new List<BaseResource>();
            // This builds a snapshot, so callers may add to or remove from _Resources while
            // walking the returned list.
            foreach (BaseResource res in this)
                resList.Add(res);
            return resList;
        }

        /// <summary>
        /// Replaces a resource already in the list
        /// </summary>
        /// <param name="rid">The resource RID</param>
        /// <param name="resource">The new resource</param>
        /// <exception cref="ResourceNotFound">Thrown if resource not in the list</exception>
        private void SetResource(string rid, BaseResource resource)
        {
            // This replaces only an existing entry and never adds one. The key is taken as given
            // and is not checked against resource.GetRID().
            if (this._Resources.ContainsKey(rid))
            {
                this._Resources[rid] = resource;
                return;
            }
            throw new ResourceNotFound(string.Format(stNotFoundException, rid));
        }

        /// <summary>
        /// Gets a resource already in the list, without reading the database
        /// </summary>
        /// <param name="rid">The resource RID</param>
        /// <returns>The located resource</returns>
        /// <exception cref="ResourceNotFound">Thrown if resource not in the list</exception>
        private BaseResource GetResourceInternal(string rid)
        {
            if (this._Resources.ContainsKey(rid))
            {
                return this._Resources[rid];
            }
            throw new ResourceNotFound(string.Format(stNotFoundException, rid));
        }

        /// <summary>
        /// A new air instance is built on every call. GetAirResource goes through GetResource, so
        /// after the first lookup the cached instance is returned.
        /// </summary>
        private static ExplResource CreateAirResource()
        {
            lock ("GetAirResource")
            {
                ExplResource airResource = new AirResource();
                airResource.Name = "Air";
                airResource.Source = "WRLD";
                airResource.Group = "";
                airResource.Abbrev = Galmevo.RMLibrary.Properties.StrResources.stAir;
                airResource.Cost = 0.0;
                airResource.ICICode = "Air";
                airResource.PackName = Galmevo.RMLibrary.Properties.StrResources.stAir;
                airResource.WetProduct = true;
                airResource.Packaged = false;
                airResource.Primer = false;
                airResource.Stemming = true;
                airResource.Decoupled = false;
                airResource.Density = 0.0;
                // The minimum priming, depth and diameter values mean that air never needs a
                // primer and is never limited by depth or diameter. Density and energy are zero,
                // so air adds no charge mass or energy.
                airResource.MinPrimeAbove = 10000.0;
                airResource.MinPrimeBelow = 10000.0;
                airResource.MinPrimDia = 0.0;
                airResource.MaxDepth = 10000.0;
                airResource.MinDiameter = 0.0;
                airResource.EffEnergy = 0.0;
                airResource.PackDiam = 1.0;
                airResource.PackLen = 1.0;
                airResource.PackWght = 0.0;
                airResource.ItemsPerCase = 1;
                airResource.CpexDataRecs = new List<CpexDataRec>();
                airResource.ActualDensity = 0.0;
                return airResource;
            }
        }

        #endregion

        #region IXmlSerializable Members

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Read from xml and stores to the resource list
        /// </summary>
        /// <param name="reader">An xml data stream</param>
        public virtual void ReadXml(XmlReader reader)
        {
            // reader must be an XmlExtendedReader. Any other reader makes extReader null, and the
            // next call throws.
            XmlExtendedReader extReader = reader as XmlExtendedReader;
            List<BaseResource> resList = new List<BaseResource>();
            extReader.ReadList("Resources", resList);
            // Loaded resources go through AddResource, so an RID already in the cache keeps its
            // existing instance and the loaded one is dropped.
            foreach (BaseResource res in resList)
            {
                this.AddResource(res);
            }
            // The exclusion list is replaced, not merged. A file without exclusions leaves a new
            // empty list, never null.
            this._Exclusions = (RMExclusionList)extReader.ReadObjectValue("Exclusions");
            if(_Exclusions == null)
                _Exclusions = new RMExclusionList();
        }

        /// <summary>
        /// Writes the resource list to xml
        /// </summary>
        /// <param name="writer">An xml data stream</param>
        public virtual void WriteXml(XmlWriter writer)
        {
            // writer must be an XmlExtendedWriter for the same reason as in ReadXml.
            XmlExtendedWriter extWriter = writer as XmlExtendedWriter;
            List<BaseResource> resList = this.GetResourceList();
            extWriter.WriteList("Resources", resList);

            extWriter.WriteValue("Exclusions", _Exclusions);
        }

        /// <summary>
        /// Gets the standard air resource
        /// </summary>
        /// <returns>An explosive resource for air</returns>
        public ExplResource GetAirResource()
        {
            return (ExplResource)this.GetResource(ExplResource.RID_AIR);
        }
        #endregion

        #region Enumerator

        public IEnumerator<BaseResource> GetEnumerator()
        {
            // This yields the resources only. The non-generic enumerator below yields KeyValuePair
            // items, so an untyped foreach over this manager sees pairs, not resources.
            foreach (KeyValuePair<string, BaseResource> kp in this._Resources)
            {
                yield return kp.Value;
            }
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this._Resources.GetEnumerator();
        }

        IEnumerator<KeyValuePair<string, BaseResource>> IEnumerable<KeyValuePair<string, BaseResource>>.GetEnumerator()
        {
            return this._Resources.GetEnumerator();
        }

        #endregion

        #region IDispose

        /// <summary>
        /// Performs disposal actions
        /// </summary>
        public void Dispose()
        {
            // This unregisters from NotificationMgr, because the constructor registered this
            // instance and otherwise it would keep receiving notifications.
            NotificationMgr.UnRegisterObserver(this);
        }

        #endregion

        public RMExclusionList Exclusions
        {
            get { return _Exclusions; }
        }
    }

    /// <summary>
    /// Common information and functionality for resources
    /// </summary>
    [
    XSerializable
    ]
    public abstract class BaseResource : IXmlSerializable, IComparable, QuateLio.IUndoDataObject, ICloneable
    {
        public static double ANFO_MJperKG = 2.3; // Energy factor for 1 kg of ANFO. This may change.

        #region Data Members
        /// <summary>
        /// The resource ID
        /// </summary>
        protected Guid _ID;
        /// <summary>
        /// Cosmos ID
        /// </summary>
        protected Guid? _CosmosID;
        /// <summary>
        /// Cosmos Variant ID
        /// </summary>
        protected Guid? _CosmosVariantID;
        /// <summary>
        /// The resource name
        /// </summary>
        protected string _Name;
        /// <summary>
        /// The resource source (always 4 characters)
        /// </summary>
        protected string _Source;
        /// <summary>
        /// The resource type (4 characters). A 4 character code identifying type of resource
        /// </summary>
        protected string _ResType;
        protected string _Group;
        /// <summary>
        /// The resource abbreviation
        /// </summary>
        protected string _Abbrev;
        /// <summary>
        /// Count of instances in the resource manager
        /// </summary>
        private int _Usage;
        /// <summary>
        /// USD/kg
        /// </summary>
        protected double _Cost;
        #endregion

        #region Abstract members
        /// <summary>
        /// Reads this resource from the database
        /// </summary>
        /// <returns>True if the resource was read</returns>
        public abstract bool ReadDatabase();

        /// <summary>
        /// Gets the RID of this resource without pack
        /// </summary>
        /// <returns>Resource RID</returns>
        public abstract string GetRIDNoPack();

        /// <summary>
        /// Gets the resource data for display in a grid
        /// </summary>
        /// <returns>Tab separated display string</returns>
        public abstract string GetEditStr();
        #endregion

        #region public accessors
        /// <summary>
        /// The resource ID
        /// </summary>
        public Guid ID { get => _ID; set => _ID = value; }
        /// <summary>
        /// Cosmos ID for downrange resources
        /// </summary>
        public Guid? CosmosID { get => _CosmosID; set => _CosmosID = value; }
        /// <summary>
        /// Cosmos ID for variant rows
        /// </summary>
        public Guid? CosmosVariantID { get => _CosmosVariantID; set => _CosmosVariantID = value; }
        /// <summary>
        /// Gets and sets the name
        /// </summary>
        public string Name { get => _Name; set => _Name = value; }
        /// <summary>
        /// Gets and sets the source (always 4 char)
        /// </summary>
        public string Source { get => _Source; set => _Source = value; }

        /// <summary>
        /// Gets ans set the type
        /// </summary>
        public string ResType { get => _ResType; set => _ResType = value; }

        /// <summary>
        /// Gets and sets the abbreviation
        /// </summary>
        public string Abbrev { get => _Abbrev; set => _Abbrev = value; }

        public string Group { get => _Group; set => _Group = value; }
        /// <summary>
        /// Gets and set the usage reference count
        /// </summary>
        public int Usage { get => _Usage; set => _Usage = value; }
        /// <summary>
        /// Gets and sets the cost USD/kg
        /// </summary>
        public double Cost { get => _Cost; set => _Cost = value; }
        #endregion

        /// <summary>
        /// Default constructor
        /// </summary>
        public BaseResource()
        {
            _Source = RMLibraryMgr.DEFAULT_REGION;
            _Cost = 0.0;
            _Usage = 0;
        }

        #region IXmlSerializable Members

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Read from xml
        /// </summary>
        /// <param name="reader">An xml data stream</param>
        public virtual void ReadXml(XmlReader reader)
        {
            XmlExtendedReader extReader = reader as XmlExtendedReader;
            extReader.ReadWrapper();
            _Name = extReader.ReadString("Name");
            _Source = extReader.ReadString("Source");
            _ResType = extReader.ReadString("ResType");
            _Abbrev = extReader.ReadString("Abbrev");
            // The usage count is not stored in the file. It starts at 0 after loading and is
            // rebuilt through AddRef.
            _Usage = 0;
            _Cost = extReader.ReadDouble("Cost", 0.0);
            _Group = extReader.ReadString("Group");
            // The RID written by WriteXml is not read back. It is recomputed from the other fields
            // through GetRID.
            _ID = extReader.ReadGuid("ID");
            _CosmosID = extReader.ReadNullableGuid("CosmosID");
            _CosmosVariantID = extReader.ReadNullableGuid("CosmosVariantID");
            extReader.EndWrapper();
        }

        /// <summary>
        /// Write to xml
        /// </summary>
        /// <param name="writer">An xml data stream</param>
        public virtual void WriteXml(XmlWriter writer)
        {
            XmlExtendedWriter extWriter = writer as XmlExtendedWriter;
            extWriter.WriteWrapper("BaseResource");
            // The RID is written first. It comes from the subclass GetRID, and the base class
            // gives an empty string.
            extWriter.WriteValue("RID", GetRID());
            extWriter.WriteValue("Name", _Name);
            extWriter.WriteValue("Source", _Source);
            extWriter.WriteValue("ResType", _ResType);
            extWriter.WriteValue("Abbrev", _Abbrev);
            extWriter.WriteValue("Cost", _Cost);
            extWriter.WriteValue("Group", _Group);
            extWriter.WriteValue("ID", _ID);
            extWriter.WriteValue("CosmosID", _CosmosID);
            extWriter.WriteValue("CosmosVariantID", _CosmosVariantID);
            extWriter.EndWrapper();
        }
        #endregion

        #region IComparable Members

        /// <summary>
        /// Sorts by type, source and name
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public virtual int CompareTo(object obj)
        {
            // obj must be a non-null BaseResource, or this throws NullReferenceException. The
            // order is by type, then source, then name, using culture-sensitive string comparison.
            int ret = _ResType.CompareTo((obj as BaseResource)._ResType);
            if(ret != 0) return ret;
            ret = _Source.CompareTo((obj as BaseResource)._Source);
            if(ret != 0) return ret;
            ret = _Name.CompareTo((obj as BaseResource)._Name);
            return ret;
        }
        #endregion

        public override string ToString()
        {
            return _ResType + ":" + _Source + " " + _Name;
        }
        /// <summary>
        /// Adds one to the reference count
        /// </summary>
        public void AddRef()
        {
            // Usage counts references, and Pack drops resources whose count is below one.
            _Usage++;
        }

        /// <summary>
        /// Adds a ref by resource, but is null-safe
        /// </summary>
        /// <param name="resource"></param>
        public static void AddRef(BaseResource resource)
        {
            if (resource != null)
                resource.AddRef();
        }

        /// <summary>
        /// Assigns from the source object with the default assign type
        /// </summary>
        /// <param name="anObj">Source object to copy from</param>
        public void AssignData(object anObj)
        {
            AssignData(anObj, default(QuateLio.UndoManager.AssignDataType));
        }

        /// <summary>
        /// Checks the resource data, adding a message for each problem found
        /// </summary>
        /// <param name="messages">List receiving the problem messages</param>
        /// <returns>true if no problems were found</returns>
        public virtual bool Verify(List<string> messages)
        {
            bool valid = true;
            // Every check runs, so all problems are reported together rather than stopping at the
            // first one.
            if (string.IsNullOrEmpty(_Name))
            {
                messages.Add("Null or missing name in resource");
                valid = false;
            }
            if (string.IsNullOrEmpty(_Source))
            {
                messages.Add(string.Format("Null or missing source in resource {0}", GetEditStr()));
                valid = false;
            }
            if (string.IsNullOrEmpty(_Abbrev))
            {
                messages.Add(string.Format("Null or missing abbreviation in resource {0}", GetEditStr()));
                valid = false;
            }
            if (_Usage < 0)
            {
                messages.Add(string.Format("Invalid usage value {1} in resource {0}", GetEditStr(), _Usage));
                valid = false;
            }
            if (_Cost < 0.0)
            {
                messages.Add(string.Format("Invalid cost value {1} in resource {0}", GetEditStr(), _Cost));
                valid = false;
            }
            return valid;
        }

        /// <summary>
        /// Gets the resource data, override in sub-classes
        /// </summary>
        /// <returns>Empty string in this case</returns>
        public virtual string GetResourceData()
        {
            return "";
        }

        /// <summary>
        /// Gets the RID of this resource, override in sub-classes
        /// </summary>
        /// <returns>Empty string in this case</returns>
        public virtual string GetRID()
        {
            return "";
        }

        #region IUndoData Members

        /// <summary>
        /// Simple assignment copy, override for more complex cases
        /// </summary>
        /// <param name="anObj">Source object to copy from</param>
        /// <param name="assignType">Not used in this case</param>
        public virtual void AssignData(object anObj, QuateLio.UndoManager.AssignDataType assignType)
        {
            BaseResource res = anObj as BaseResource;
            // The type is checked before anything is copied, so a failed assign leaves this object
            // unchanged.
            if (res == null)
                throw new ArgumentException("Attempted AssignData from non BaseResource object");
            _Name = res._Name;
            _Source = res._Source;
            _ResType = res._ResType;
            _Abbrev = res._Abbrev;
            _Usage = res._Usage;
            _Cost = res._Cost;
            _Group = res._Group;
            // ID, usage and catalogue IDs are copied as well, so an assigned copy takes on the
            // identity of its source.
            _ID = res._ID;
            _CosmosID = res._CosmosID;
            _CosmosVariantID = res._CosmosVariantID;
        }

        /// <summary>
        /// Override this method in sub-classes to handle cloning
        /// </summary>
        /// <returns>null in this case</returns>
        public virtual object Clone()
        {
            // The base class returns null. Subclasses that support cloning must override this.
            return null;
        }

        public virtual void Link()
        {
        }

        public virtual void Unlink()
        {
        }

        public virtual void MarkEdit()
        {
        }
        
        public virtual void Invalidate(QuateLio.UndoOperation.UndoOperationType uType)
        {
        }

        /// <summary>
        /// Always 1 for resources
        /// </summary>
        /// <returns></returns>
        public int UndoSize()
        {
            return 1;
        }
        #endregion

        /// <summary>
        /// Gets and sets the collection (null in most cases)
        /// </summary>
        public System.Collections.IList Collection
        {
            // Resources never belong to a collection, so this always returns null and the setter
            // does nothing.
            get { return null; }
            set { }
        }
    }
    #endregion


    /// <summary>
    /// Class representing a customised resource
    /// </summary>
    [
    XSerializable
    ]
    public class CustomResource : BaseResource, System.Xml.Serialization.IXmlSerializable, System.IComparable
    {
        #region Data Members
        private string _SubType = "";
        private string _ICICode = "";
        #endregion
        #region public accessors
        /// <summary>
        /// Gets and sets the sub-type descriptor.
        /// </summary>
        public string SubType { get => _SubType; set => _SubType = value; }
        public string ICICode { get => _ICICode; set => _ICICode = value; }
        #endregion | public accessors

        #region Public methods
        /// <summary>
        /// Default constructor
        /// </summary>
        public CustomResource() : this("")
        {
        }

        /// <summary>
        /// Parameterised constructor
        /// </summary>
        /// <param name="subType">Sub-type descriptor</param>
        public CustomResource(string subType)
        {
            // Custom resources always use the "CUST" type code. SetType can change it afterwards.
            SetType("CUST", subType);
        }

        /// <summary>
        /// Sets the resource type
        /// </summary>
        /// <param name="resType">A 4 char resource type</param>
        /// <param name="subType">The sub-type</param>
        public void SetType(string resType, string subType)
        {
            _ResType = resType;
            _SubType = subType;
        }

        /// <summary>
        /// Displays the resource data in a grid
        /// </summary>
        /// <returns>Custom</returns>
        public override string GetEditStr()
        {
            return string.Format("{0}\t{1}\t{2}", Galmevo.RMLibrary.Properties.StrResources.stCustom, Source, Abbrev);
        }


        /// <summary>
        /// Required override: Gets the RID of this resource
        /// </summary>
        /// <returns>Resource RID</returns>
        public override string GetRID()
        {
            // The trailing comma makes a fourth, empty term, for example "CUST,WRLD,Name," splits
            // into "CUST", "WRLD", "Name" and "". The source and name must not contain commas, or
            // the RID gains extra terms.
            return "CUST," + _Source + "," + _Name + ",";
        }

        /// <summary>
        /// Required override: Gets the RID of this resource without pack
        /// </summary>
        /// <returns>Resource RID</returns>
        public override string GetRIDNoPack()
        {
            return GetRID();
        }

        /// <summary>
        /// Required override: Reads this resource from database
        /// </summary>
        /// <returns>True to always succeed</returns>
        public override bool ReadDatabase()
        {
            // There is no database row to read, so reading always succeeds.
            return true;      // always OK
        }
        #endregion | Public methods

        #region consumed from BaseResource

        #region IXmlSerializable Members
        /// <summary>
        /// Reads from the xml file
        /// </summary>
        /// <param name="reader">Xml data stream</param>
        public override void ReadXml(XmlReader reader)
        {
            base.ReadXml(reader);
            XmlExtendedReader extReader = reader as XmlExtendedReader;
            // Missing elements keep the current values, which default to empty strings.
            _ICICode = extReader.ReadString("ICICode", _ICICode);
            _SubType = extReader.ReadString("SubType", _SubType);
        }

        /// <summary>
        /// Writes to the xml file
        /// </summary>
        /// <param name="writer">Xml data stream</param>
        public override void WriteXml(XmlWriter writer)
        {
            base.WriteXml(writer);
            XmlExtendedWriter extWriter = writer as XmlExtendedWriter;
            extWriter.WriteValue("ICICode", _ICICode);
            extWriter.WriteValue("SubType", _SubType);
        }
        #endregion
        #endregion | consumed from BaseResource

        #region IUndoData Members
        /// <summary>
        /// Assigns from the source object
        /// </summary>
        /// <param name="anObj">Source object to assign from</param>
        /// <param name="assignType">Not used</param>
        public override void AssignData(object anObj, QuateLio.UndoManager.AssignDataType assignType)
        {
            CustomResource custRes = anObj as CustomResource;
            // The type is checked before base.AssignData runs, so a failed assign changes nothing.
            if (custRes == null)
                throw new ArgumentException("Attempted AssignData from non CustomResource object");
            base.AssignData(anObj, assignType);
            _ICICode = custRes._ICICode;
            _SubType = custRes._SubType;
        }

        /// <summary>
        /// Creates a clone of this instance.
        /// </summary>
        /// <returns>A cloned instance</returns>
        public override object Clone()
        {
            CustomResource newInst = new CustomResource();
            // The clone copies every field, including ID and usage, so it has the same RID as this
            // instance.
            newInst.AssignData(this);
            return newInst;
        }
        #endregion | IUndoData Members
    }

}

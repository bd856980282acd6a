/*
 * Holds the resources a project can use in two dictionaries keyed by GRID: a stock list, which
 * enumeration, Count and Pack work on, and a site product list, whose entries are copied into
 * stock when GetResource or TryGetValue finds them only there. Lookups under a shared lock also
 * build the cord-primed and programmable user-delay resources on demand, while air, stemming and
 * backfill are put into stock by the constructor. An exclusion set of GRIDs is copied onto the
 * Disabled flag of entries in both lists whenever ApplyExclusions runs. ReadXml and WriteXml carry
 * both lists, the exclusions and the country flag in one fixed element order, and ScanForCosmosIds
 * with EnsureCosmosIdsExist give id-less records cosmos and variant ids that stay consistent
 * within one load. The remaining members build fixed drill, connector and explosive test records,
 * some filled from an embedded XML table.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Calnoza.Utils;
using Calnoza.Utils.IO;
using QuateLio;
using Galmevo.RMLibrary.Classes;
using Galmevo.RMLibrary.Properties;

namespace Galmevo.RMLibrary
{
    // container for all resources used by RMBlkMgr
    // note - derived from IEnumerable so it can be put in Windows data bindings

    [XSerializable]
    public class RMResourceMgr : IXmlSerializable, IEnumerable<BaseResource>, IEnumerable<KeyValuePair<string, BaseResource>>, IDisposable
    {
        /// <summary>
        /// Stock list keyed by GRID. It is protected, so derived managers reach it directly;
        /// enumeration, Count, Pack, the indexer and the Resources element of WriteXml all read
        /// from this dictionary and never from the site list.
        /// </summary>
        protected Dictionary<string, BaseResource> _Resources;
        /// <summary>
        /// Site product list, also keyed by GRID. Entries arrive only through AddSiteResource,
        /// which flags them as cosmos products, and leave only through ClearSiteResources; lookups
        /// copy entries into stock rather than moving them, so a GRID can sit in both dictionaries
        /// at once.
        /// </summary>
        private readonly Dictionary<string, BaseResource> _SiteResources;
        /// <summary>
        /// GRIDs to disable. Being a set, duplicates collapse and order is not kept. Membership
        /// alone changes nothing on the resources; the flags follow only when ApplyExclusions runs.
        /// </summary>
        private readonly HashSet<string> _ExclusionList;
        /// <summary>
        /// Within this class the flag is only stored, exposed through the property and written or
        /// read with the XML; no method here branches on it.
        /// </summary>
        private bool _UseCountryResources;

        /// <summary>
        /// Unlike AddResource, the setter only replaces existing entries and throws for an unknown
        /// GRID. The getter does not consult the site list or build on demand, unlike GetResource.
        /// </summary>
        public BaseResource this[string GRID]
        {
            // Goes straight to the stock dictionary with no lock, so cord primed, programmable
            // GRIDs and products held only on the site list all throw here until GetResource has
            // put them into stock.
            get { return GetResourceInternal(GRID); }
            set { SetResource(GRID, value); }
        }

        /// <summary>
        /// Lazy iterator over the site dictionary. Adding to or clearing the site list while a
        /// caller is still enumerating makes the next step throw InvalidOperationException, as with
        /// any Dictionary enumeration.
        /// </summary>
        public IEnumerable<BaseResource> SiteResources()
        {
            foreach (var product in _SiteResources)
            {
                yield return product.Value;
            }
        }

        /// <summary>
        /// Yields the same stock values as GetEnumerator, in dictionary order. It is lazy too, so
        /// Pack, ClearResources or an AddResource of a new GRID during enumeration makes the next
        /// step throw; Pack avoids this by working on a copied list.
        /// </summary>
        public IEnumerable<BaseResource> Resources()
        {
            foreach (var product in _Resources)
            {
                yield return product.Value;
            }
        }

        /// <summary>
        /// Counts the stock list only. Site products appear only once they have been pulled into
        /// stock by a lookup.
        /// </summary>
        public int Count => _Resources.Count;

        public bool UseCountryResources
        {
            get => _UseCountryResources;
            set => _UseCountryResources = value;
        }

        /// <summary>
        /// Format for ResourceNotFound messages; the {0} slot receives the GRID that failed, so the
        /// exception text always names the lookup key.
        /// </summary>
        private readonly string stNotFoundException = "Internal error: Resource {0} not found";
        /// <summary>
        /// Lock key for GetResource, GetSiteResource and CheckResource. Because string literals are
        /// interned, every manager in the process locks the same object, so lookups in different
        /// managers also wait for one another.
        /// </summary>
        private readonly string stLockName = "GetResourceLock";


        /// <summary>
        /// Air, stemming and backfill go in before anything else, so a new manager always resolves
        /// them. Site products and exclusions start empty.
        /// </summary>
        public RMResourceMgr()
        {
            // The dictionaries are created before the AddResource calls below, since AddResource
            // reads _Resources straight away.
            _Resources = new Dictionary<string, BaseResource>();
            _SiteResources = new Dictionary<string, BaseResource>();
            _ExclusionList = new HashSet<string>();
            // Each built-in goes through the one-argument AddResource, so it is keyed by its own
            // GetGRID value; the accessors GetAirResource, GetStemmingResource and
            // GetBackfillResource later look these entries up by the ExplResource GRID constants.
            AddResource(CreateAirResource());
            AddResource(CreateStemmingResource());
            AddResource(CreateBackFillResource());
            // A new manager starts with the country flag on; ReadXml later replaces it with the
            // file's value or false.
            _UseCountryResources = true;
        }

        /// <summary>
        /// The source region of the pick lists, as set in the library preferences.
        /// </summary>
        public string Source => PreferenceMgr.UserData.asString(RMLibraryMgr.PREF_NODENAME + "/" + RMLibraryMgr.PREF_REGION);

        /// <summary>
        /// Clears the cloud catalogue ids and colours of all the resources.
        /// </summary>
        public void ClearCosmosID()
        {
            // Only the stock list is walked, so site products keep their ids and colours. The
            // dictionary keys are not rebuilt, so each entry stays under the key it was added
            // with.
            foreach (var res in _Resources.Values)
            {
                res.CosmosID = null;
                res.CosmosVariantID = null;
                // The colour field lives on the two subtypes, so it is cleared through pattern
                // matches; a resource of any other type loses only its two ids.
                if (res is ExplResource expl)
                    expl.CosmosColor = null;
                else if (res is ISResource isr)
                    isr.CosmosColor = null;
            }
        }

        #region Utilities ==========================================================================================

        // add a resource to the stock list
        public void AddResource(BaseResource resource)
        {
            // The GRID is read once, at the time of adding; if the resource's ids change later,
            // the dictionary entry stays under this key.
            var grid = resource.GetGRID();
            if (_Resources.ContainsKey(grid))
            {
                // An existing entry is kept, and the passed object is discarded. Only the site
                // ownership is copied across when it differs, so callers holding the new object do
                // not share it with the manager.
                if (_Resources[grid].SiteGuid != resource.SiteGuid)
                {
                    _Resources[grid].SiteGuid = resource.SiteGuid;
                    _Resources[grid].SiteName = resource.SiteName;
                }
            }
            else
            {
                // A new GRID stores the caller's own instance, not a copy, so later changes made
                // through the caller's reference show up in the manager.
                _Resources.Add(grid, resource);
            }
        }

        /// <summary>
        /// Overload for callers that want the passed object to win. With allowReplace the whole
        /// stored object is swapped, so any Usage or Disabled state held by the old object is lost
        /// along with it.
        /// </summary>
        public void AddResource(BaseResource resource, bool allowReplace)
        {
            var grid = resource.GetGRID();
            if (!_Resources.ContainsKey(grid))
            {
                _Resources.Add(grid, resource);
            }
            else
            {
                // Without allowReplace, a duplicate GRID is ignored silently, and unlike the
                // overload above not even the site fields are updated.
                if (allowReplace)
                {
                    // Replacing does not re-run ApplyExclusions, so an excluded GRID is enabled or
                    // disabled according to the new object's own Disabled flag until the next
                    // apply.
                    _Resources[grid] = resource;
                }
            }
        }

        // add a resource to site list
        public void AddSiteResource(BaseResource resource)
        {
            // The flag is set before the duplicate check, so a resource is marked even when an
            // entry with its GRID already exists and it is not stored.
            resource.IsCosmosProduct = true;
            var grid = resource.GetGRID();
            if (!_SiteResources.ContainsKey(grid))
            {
                _SiteResources.Add(grid, resource);
            }
        }

        // remove the current site product list
        public void ClearSiteResources()
        {
            // Only the site dictionary is emptied. Products already copied into stock stay there
            // and keep resolving through GetResource.
            _SiteResources.Clear();
        }

        public void ClearResources()
        {
            // Removes the built-in air, stemming and backfill as well. After this, the
            // Get*Resource accessors resolve only if the site list holds those GRIDs, since
            // GetResource then copies them back; otherwise they throw ResourceNotFound.
            _Resources.Clear();
        }

        public int SiteResourcesCount()
        {
            // The LINQ Count extension reads the dictionary's own Count, so this is not a scan.
            return _SiteResources.Count();
        }

        // checks for existance of a resource based on GRID
        public bool ContainsGRID(string grid)
        {
            // Stock only. A GRID held just on the site list returns false here even though
            // GetResource would still find it and copy it in.
            return _Resources.ContainsKey(grid);
        }

        // checks for existance of a resource in the site product list based on GRID
        public bool ContainsSiteProductGRID(string grid)
        {
            // Site list only; this does not look in stock, so the two GRID checks are independent
            // of each other.
            var ret = _SiteResources.ContainsKey(grid);
            return ret;
        }

        // checks for existance of a resource based on resource value
        public bool ContainsResource(BaseResource res)
        {
            // ContainsValue walks every stock entry and compares with the value's Equals, so the
            // cost grows with the stock size. Site products are not checked.
            return _Resources.ContainsValue(res);
        }

        // checks for existance of a resource based on resource value
        public bool Contains(BaseResource res)
        {
            // Same stock-only value scan as ContainsResource, giving the class a collection-style
            // Contains name.
            return _Resources.ContainsValue(res);
        }

        // check if there are non-Cosmos resources
        public bool ContainsBMSResources()
        {
            // Returns true on the first stock resource that is not a valid Cosmos product. Site
            // products are not considered.
            foreach (var res in _Resources.Values)
            {
                if (!res.IsValidCosmos)
                    return true;
            }

            // Reached when stock is empty or every stock entry is a valid cosmos product.
            return false;
        }


        // CheckXRIDAvailable
        // successively checks the cord, delay destination rids of 
        // the specified RID in the resource list
        public bool CheckXRIDAvailable(string XRID)
        {
            // An empty cord RID means the XRID has no cord part, so only the delay part must be
            // present. The delay part is always checked.
            var rid = ISResource.GetCordRID(XRID);
            if (rid != "")
            {
                if (!ContainsGRID(rid))
                    return false;
            }

            // Like the cord part, the delay part is checked against stock alone, so a delay
            // product that exists only on the site list makes this false until some lookup has
            // copied it into stock.
            rid = ISResource.GetDelayRID(XRID);
            if (!ContainsGRID(rid))
                return false;
            return true;
        }

        // TryGetvalue
        // attempt to return resource based on GRID
        public bool TryGetValue(Guid? value, Guid? value2, out BaseResource product)
        {
            // A missing cosmos id fails straight away without searching. The key is "cosmos" or
            // "cosmos,variant", matching BuildGrid, e.g. a, b give "a,b".
            product = null;
            if (!value.HasValue) return false;

            var grid = value.ToString();
            if (value2.HasValue) grid += "," + value2;

            // Unlike GetResource, this method takes no lock and builds nothing on demand; it only
            // finds what is already in one of the two lists.
            if (_Resources.ContainsKey(grid))
            {
                product = _Resources[grid];
                return true;
            }

            // As in GetResource, a site hit is copied into the stock list before it is returned.
            if (_SiteResources.ContainsKey(grid))
            {
                AddResource(_SiteResources[grid]);
                // This branch runs only when stock lacked the GRID, so the returned site instance
                // is the same object AddResource has just stored in stock.
                product = _SiteResources[grid];
                return true;
            }

            // Miss in both lists, so product stays null. Nothing is built here, unlike GetResource
            // with its cord-primed and programmable cases.
            return false;
        }


        /// <summary>
        /// Only the stock list of mergeMgr is merged; its site list is not. Entries whose GRID is
        /// already present keep their object, and only SiteGuid and SiteName are taken from the
        /// merged one.
        /// </summary>
        public void MergeResources(RMResourceMgr mergeMgr)
        {
            // Enumerating mergeMgr yields its stock values only. Each goes through the
            // one-argument AddResource, so a GRID new to this manager stores mergeMgr's own
            // object, and both managers then share that instance.
            foreach (var res in mergeMgr)
            {
                AddResource(res);
            }
        }

        /// <summary>
        /// Empty string when there is no cosmos id, "cosmos,variant" when both are set, otherwise
        /// the cosmos id alone. Guids use their default "D" text form.
        /// </summary>
        public static string BuildGrid(Guid? cosmosId, Guid? variantId)
        {
            if (cosmosId == null)
            {
                return "";
            }

            if (variantId != null)
            {
                return cosmosId + "," + variantId;
            }

            return cosmosId.ToString();
        }

        #endregion

        #region Retrieving Resources ==============================================================================

        /// <summary>
        /// Resolves by the GRID of ares, so the result is the stored instance, which may be a
        /// different object from ares itself; callers wanting the managed object should use the
        /// return value.
        /// </summary>
        public BaseResource GetResource(BaseResource ares)
        {
            if (ares == null)
                return null;
            return GetResource(ares.GetGRID());
        }

        /// <summary>
        /// FindGRIDFromRID gives null for an unknown simple RID, which GetResource turns into a
        /// null result rather than an exception. A composite RID with an unknown half still gives a
        /// non-empty GRID, which throws unless it matches one of GetResource's on-demand cases.
        /// </summary>
        public BaseResource GetResourceFromRID(string rid)
        {
            var grid = FindGRIDFromRID(rid);
            return GetResource(grid);
        }

        public BaseResource GetResource(string grid)
        {
            if (string.IsNullOrEmpty(grid))
                return null;

            // Every check and any add runs under the shared lock, so a lookup here never sees
            // another locked lookup half-way through adding the same GRID.
            lock (stLockName)
            {
                // Stock is checked first, so cord primed, a user delay or a site product already
                // copied in is returned directly without being rebuilt.
                if (_Resources.ContainsKey(grid))
                {
                    return _Resources[grid];
                }

                // Cord primed is built on demand rather than at construction. Once added, later
                // calls return it from the first lookup.
                if (grid == ISResource.GRID_CORDPRIMED)
                {
                    var res = CreateCordPrimed();
                    AddResource(res);
                    return res;
                }

                // Programmable GRIDs carry an optional delay after the first comma, e.g.
                // "<programmable grid>,250" gives a delay of 250. A missing or unparsable suffix
                // leaves the delay at 0. A new user-delay resource is built on every call that
                // reaches this branch.
                if (grid.StartsWith(ISResource.GRID_PROGRAMMABLE))
                {
                    var delay = 0.0;
                    var index = grid.IndexOf(",");
                    if (index > 0)
                    {
                        // double.TryParse here follows the current culture's number format, so the
                        // same suffix text can parse differently under regional settings with a
                        // different decimal separator.
                        double.TryParse(grid.Substring(index + 1), out delay);
                    }

                    var res = CreateUserDelay(delay);
                    AddResource(res);
                    return res;
                }

                // A site product is copied into the stock list the first time it is requested. The
                // object stored is the site instance itself, so both lists then share it, and Pack
                // can later drop it from stock without touching the site list.
                if (_SiteResources.ContainsKey(grid))
                {
                    AddResource(_SiteResources[grid]);
                    return _SiteResources[grid];
                }
            }

            // Non-empty GRIDs that match nothing throw. Only null or empty input returns null.
            throw new ResourceNotFound(string.Format(stNotFoundException, grid));
        }

        /// <summary>
        /// Looks only at the site list and, unlike GetResource, does not copy a hit into stock.
        /// Programmable GRIDs are not built here, so they throw like any other miss.
        /// </summary>
        public BaseResource GetSiteResource(string grid)
        {
            if (string.IsNullOrEmpty(grid))
                return null;

            lock (stLockName)
            {
                if (_SiteResources.ContainsKey(grid))
                {
                    return _SiteResources[grid];
                }

                // Cord primed is added to the stock list, not the site list. A repeat call
                // therefore misses the site lookup again and builds a fresh instance each time.
                if (grid == ISResource.GRID_CORDPRIMED)
                {
                    var res = CreateCordPrimed();
                    AddResource(res);
                    return res;
                }
            }

            throw new ResourceNotFound(string.Format(stNotFoundException, grid));
        }

        /// <summary>
        /// Linear scan of stock comparing GetRID with ordinal string equality; if two entries share
        /// a RID, the first in dictionary order wins. A miss returns null rather than throwing, and
        /// no lock is taken.
        /// </summary>
        public BaseResource GetResourceByRID(string rid)
        {
            foreach (var res in this)
            {
                if (res.GetRID() == rid)
                {
                    return res;
                }
            }

            return null;
        }

        /// <summary>
        /// A null rid fails the air comparison and then throws at the IndexOf call below, so
        /// callers must pass a string. Only stock resources can match a simple RID.
        /// </summary>
        public string FindGRIDFromRID(string rid)
        {
            // The composite air RID is checked before the composite split below. Splitting it
            // would resolve "EXPL," and "AIR" separately instead of mapping to the air GRID.
            if (rid == "EXPL,\\\\AIR")
            {
                return ExplResource.GRID_AIR;
            }

            // The verbatim-free literal "\\\\" is two backslash characters, used as the separator
            // of composite RIDs.
            if (rid.IndexOf("\\\\") > -1)
            {
                // composite resource
                int pos = rid.IndexOf("\\\\");
                // pos + 2 skips both separator characters. With more than one separator, the
                // remainder keeps the later ones, e.g. "A\\B\\C" splits into "A" and "B\\C", and
                // the recursive call splits the second part again.
                string one = rid.Substring(0, pos);
                string two = rid.Substring(pos + 2);
                // Each half is resolved recursively, so "A\\B" becomes "GRID(A)\\GRID(B)". An
                // unresolved half yields null, which concatenates as an empty string rather than
                // failing.
                return FindGRIDFromRID(one) + "\\\\" + FindGRIDFromRID(two);
            }

            foreach (var res in this)
            {
                if (res.GetRID() == rid)
                {
                    return res.GetGRID();
                }
            }

            // Null means no stock resource has this RID. Site products are not searched.
            return null;
        }

        // validate a grid reference.
        public bool CheckResource(string grid)
        {
            // Null grid throws here. Whitespace-only input is rejected, but the dictionary lookups
            // below use the untrimmed value.
            if (grid.Trim() == "")
            {
                return false;
            }

            // Unlike GetResource, nothing is built here, so cord primed and programmable GRIDs
            // report false until they sit in one of the two lists.
            lock (stLockName)
            {
                if (_Resources.ContainsKey(grid))
                {
                    return true;
                }

                if (_SiteResources.ContainsKey(grid))
                {
                    return true;
                }

                // invalid grid
                return false;
            }
        }

        #endregion


        #region Cached Resources =================================================================================

        /// <summary>
        /// The cast assumes the entry stored under the air GRID is an ExplResource; any other type
        /// throws InvalidCastException, and a GRID found in neither list throws ResourceNotFound
        /// from GetResource.
        /// </summary>
        public ExplResource GetAirResource()
        {
            return (ExplResource)GetResource(ExplResource.GRID_AIR);
        }

        /// <summary>
        /// Same rule as GetAirResource: ResourceNotFound when the stemming GRID is in neither list,
        /// InvalidCastException if its entry is not an ExplResource.
        /// </summary>
        public ExplResource GetStemmingResource()
        {
            return (ExplResource)GetResource(ExplResource.GRID_STEMMING);
        }

        /// <summary>
        /// Same rule for the backfill GRID; a site-only backfill is copied into stock by this call.
        /// </summary>
        public ExplResource GetBackfillResource()
        {
            return (ExplResource)GetResource(ExplResource.GRID_BACKFILL);
        }

        /// <summary>
        /// The first call builds cord primed and stores it in stock through GetResource; later
        /// calls return that stored instance until Pack drops it for having no usage.
        /// </summary>
        public ISResource GetCordPrimeResource()
        {
            return (ISResource)GetResource(ISResource.GRID_CORDPRIMED);
        }

        // clean out unused resources.
        public virtual void Pack()
        {
            // Iterates over a copied list so removing from the dictionary inside the loop does not
            // invalidate the enumeration.
            var lst = GetResourceList();
            foreach (var res in lst)
            {
                // Air, stemming and backfill are kept even when unused, so the Get*Resource
                // accessors keep resolving. Other zero-usage entries, including cord primed and
                // user delays, are removed.
                if (res.Usage < 1 &&
                    res.GetGRID() != ExplResource.GRID_AIR &&
                    res.GetGRID() != ExplResource.GRID_STEMMING &&
                    res.GetGRID() != ExplResource.GRID_BACKFILL)
                {
                    // A packed GRID is not gone for good: if the site list holds it, the next
                    // GetResource puts it back in stock, and cord primed is rebuilt on demand.
                    _Resources.Remove(res.GetGRID());
                }
            }
        }

        #endregion

        #region Exclusions methods

        /// <summary>
        /// Only the set is emptied. Disabled flags already set on resources stay set until
        /// ApplyExclusions runs again.
        /// </summary>
        public void ClearExclusions()
        {
            _ExclusionList.Clear();
        }

        public void SetExclusions(List<string> values)
        {
            _ExclusionList.Clear();
            // Null values throws after the list has already been cleared.
            values.ForEach(x => _ExclusionList.Add(x));
            // Applying straight away keeps the Disabled flags in step with the new set, unlike
            // ClearExclusions and ReadXml, which leave the flags as they are.
            ApplyExclusions();
        }

        public void ApplyExclusions()
        {
            // Every resource in both lists is re-enabled first, so a GRID dropped from the
            // exclusion list is cleared. Excluded GRIDs found in neither list are kept but change
            // nothing.
            foreach (var res in _SiteResources.Values)
            {
                res.Disabled = false;
            }

            foreach (var res in _Resources.Values)
            {
                res.Disabled = false;
            }

            foreach (var grid in _ExclusionList)
            {
                if (_SiteResources.ContainsKey(grid))
                {
                    _SiteResources[grid].Disabled = true;
                }
                if (_Resources.ContainsKey(grid))
                {
                    _Resources[grid].Disabled = true;
                }
            }
            
        }
        /// <summary>
        /// Tests the set, not any Disabled flag, so it answers for a GRID even when no resource
        /// with it is loaded. The set uses the default string comparer, which is ordinal and
        /// case-sensitive.
        /// </summary>
        public bool CheckForExclusion(string value)
        {
            return _ExclusionList.Contains(value);
        }

        public void SaveExclusions(string fileName)
        {
            // One GRID per line, in set order, which is not guaranteed to be insertion order. The
            // file is overwritten.
            File.WriteAllLines(fileName, _ExclusionList.ToArray());
        }

        public void LoadExclusions(string fileName)
        {
            // Each line becomes one exclusion entry, including blank lines. Duplicate lines
            // collapse because the list is a set.
            var values = File.ReadAllLines(fileName);
            // Clearing happens only after the file has been read, so a missing or unreadable file
            // throws from ReadAllLines and leaves the current exclusions untouched.
            _ExclusionList.Clear();
            foreach (var line in values)
            {
                _ExclusionList.Add(line);
            }
            ApplyExclusions();
        }

        #endregion

        #region Create builtin resources

        // Create the cord primed resource
        public static ISResource CreateCordPrimed()
        {
            // Static and stateless: every call returns a new instance that belongs to no manager
            // until GetResource or GetSiteResource adds it to stock.
            var res = new ISResource();
            res.Name = StrResources.stDirectInit;
            res.Source = "AUS";
            res.Abbrev = StrResources.stCordPrimed;
            res.TieType = (int)ISResource.TTSPECIAL;
            res.ICICode = StrResources.stSpecial;
            // not sure why ENGLISH/"Direct Initiation" is used for the Language Invariant class...maybe because PackName is set to Display name as well?
            // thus RIDs relying on PackName  with this resource become language specific but CosmosId will work irrespective of language
            res.PackName = ISResource.RID_CORDPRIMED;

            res.SurfaceOnly = false;
            res.DelayNum = "0";
            res.BlockSize = 1000;
            res.PropDel = 0.0;
            res.PropCV = 0.0;
            res.MinDonor = 0.0;
            res.MinCord = 0.0;
            res.MaxCord = 1000;
            res.Rfail = 0.0;
            res.ExpWt = 0.0;
            res.Nom1 = 0.0;
            res.Mean1 = 0.0;
            res.Std1 = 0.0;
            res.Nom2 = 0.0;
            res.Mean2 = 0.0;
            res.Std2 = 0.0;
            res.Cordwt = 0.0;
            res.UnitLength = 0.0;
            res.CompLength = 0.0;
            res.ItemsPerCase = 100;
            res.Cost = 0;
            // Flagged as not a cosmos product even though it carries a cosmos id, matching what
            // EnsureCosmosIdsExist assigns to a loaded record whose key is the cord-primed one.
            res.IsCosmosProduct = false;

            // The GRID constant must be a valid Guid string, or the constructor throws here.
            res.CosmosID = new Guid(ISResource.GRID_CORDPRIMED);

            return res;
        }


        // Create a user defined resource
        public static ISResource CreateUserDelay(double delay)
        {
            // Shares the cord-primed name, tie type and ICI code. It differs by abbreviation, pack
            // name, the programmable cosmos id and the delay held in Nom1 and Mean1.
            var res = new ISResource();
            res.Name = StrResources.stDirectInit;
            res.Source = "AUS";
            res.Abbrev = StrResources.stUser;
            res.TieType = (int)ISResource.TTSPECIAL;
            res.ICICode = StrResources.stSpecial;
            res.PackName = StrResources.stUserDefName;

            res.SurfaceOnly = false;
            res.DelayNum = "0";
            res.BlockSize = 1000;
            res.PropDel = 0.0;
            res.PropCV = 0.0;
            res.MinDonor = 0.0;
            res.MinCord = 0.0;
            res.MaxCord = 1000;
            res.Rfail = 0.0;
            res.ExpWt = 0.0;
            // The delay goes into both the nominal and the mean fields, e.g. CreateUserDelay(250)
            // gives Nom1 = Mean1 = 250, with Std1 left at 0.
            res.Nom1 = delay;
            res.Mean1 = delay;
            res.Std1 = 0.0;
            res.Nom2 = 0.0;
            res.Mean2 = 0.0;
            res.Std2 = 0.0;
            res.Cordwt = 0.0;
            res.UnitLength = 0.0;
            res.CompLength = 0.0;
            res.ItemsPerCase = 100;
            res.Cost = 0;
            res.IsCosmosProduct = false;

            res.CosmosID = new Guid(ISResource.GRID_PROGRAMMABLE);            
            // A fresh variant on every call gives each user delay its own GRID, even when two
            // delays are equal.
            res.CosmosVariantID = Guid.NewGuid();

            return res;
        }

        #endregion


        #region Testing ===========================================================================================

        // add a large number of test only resources.
        public void AddTestResources()
        {
            // Test products are filled in per type, then given ids in two passes so every package
            // of one product shares a cosmos id.
            var resList = new List<BaseResource>();

            var drList = GetDrillTestResources();
            // Each Get*Data call fills fields by name and gives the record a fresh ID; its boolean
            // result is ignored here, so a record with an unrecognised name is still added with
            // whatever fields it has.
            drList.ForEach(x => GetDrillData(x));
            resList.AddRange(drList);

            var exList = GetExplTestResources();
            exList.ForEach(x => GetExplData(x));
            resList.AddRange(exList);

            var isList = GetISTestResources();
            isList.ForEach(x => GetISData(x));
            resList.AddRange(isList);

            var newIds = new Dictionary<string, Guid>();

            foreach (var res in resList)
            {
                // The first pass only records ids already present, keyed by stripped RID; the
                // second loop then hands each record without an id the one recorded for its key,
                // minting a new id the first time a key is seen.
                ScanForCosmosIds(res, newIds);
            }

            foreach (var res in resList)
            {
                EnsureCosmosIdsExist(res, newIds);
                // AddResource keeps the first record for each GRID, so test records that end up
                // with the same GRID collapse into one stock entry; only the stored one is used.
                AddResource(res);
                // Set after EnsureCosmosIdsExist, which marks id-less records non-Cosmos, so every
                // test product ends up flagged as Cosmos.
                res.IsCosmosProduct = true;
            }
        }

        #endregion


        #region IXmlSerializable

        // not used for this object, reserved
        public XmlSchema GetSchema()
        {
            // No schema is produced for this type; returning null is the usual value for
            // IXmlSerializable implementations.
            return null;
        }

        public static string PREF_NODENAME = "RMLibrary";

        // read this object from an XML stream
        public virtual void ReadXml(XmlReader reader)
        {
            // The reader must be an XmlExtendedReader. Any other reader leaves r null, and the
            // ReadList call on the next line throws NullReferenceException before anything is
            // changed.
            var r = reader as XmlExtendedReader;
            var products = new List<BaseResource>();
            // Elements are read in the order WriteXml writes them: Resources, Exclusions,
            // SiteProducts, Excluded, UseCountryResources.
            r.ReadList("Resources", products);
            // With a shared lookup, ids minted during this read are kept for the other managers of
            // the open project; without one, the fresh dictionary limits them to this call.
            var newIds = SharedCosmosIDLookup ?? new Dictionary<string, Guid>();
            // All ids are collected before any are assigned, so a record lacking a cosmos id can
            // reuse the id of a same-key record that appears later in the file.
            foreach (var prod in products)
            {
                ScanForCosmosIds(prod, newIds);
            }

            // The stock list is emptied only after the file has been parsed. The built-in air,
            // stemming and backfill therefore survive only if the file contains them.
            ClearResources();
            foreach (var prod in products)
            {
                EnsureCosmosIdsExist(prod, newIds);
                // When the file holds two records with one GRID, the first is stored and the later
                // one only passes on its site fields, through the one-argument AddResource.
                AddResource(prod);
            }

            // The Exclusions element is always written empty and is skipped. Exclusions are stored
            // under Excluded.
            r.SkipValue("Exclusions");            

            // The same list is reused for site products, so it is emptied first; otherwise the
            // stock records would also be added to the site list.
            products.Clear();
            r.ReadList("SiteProducts", products);
            ClearSiteResources();
            foreach (var prod in products)
            {
                // AddSiteResource flags every loaded site product as a cosmos product, whatever
                // value the file held.
                AddSiteResource(prod);
            }

            // Site lists loaded from older files may lack the built-ins, so they are re-added
            // after loading.
            EnsureSiteStemmingExists();

            var exc = new List<string>();
            r.ReadList("Excluded", exc);
            // The exclusion set is restored, but Disabled flags are left as loaded. They are
            // recomputed only when ApplyExclusions runs.
            _ExclusionList.Clear();
            exc.ForEach(x => _ExclusionList.Add(x));

            // Files without this element load as false, even though a new manager starts as true.
            _UseCountryResources = r.ReadBool("UseCountryResources", false);
        }

        // write this object to an XML stream
        public virtual void WriteXml(XmlWriter writer)
        {
            // Requires an XmlExtendedWriter; any other writer leaves w null and the first
            // WriteList call throws NullReferenceException.
            var w = writer as XmlExtendedWriter;

            // Stock is written from a copied list in dictionary order, as full resource objects.
            var lst = GetResourceList();
            w.WriteList("Resources", lst);

            // A null placeholder keeps the element that ReadXml skips, so both sides stay in step.
            w.WriteValue("Exclusions", null);

            lst = GetSiteResourceList();
            w.WriteList("SiteProducts", lst);

            // The set is written in its own enumeration order; ReadXml puts the entries back into
            // a set, so the order carries no meaning.
            var exc = _ExclusionList.ToList();
            w.WriteList("Excluded", exc);

            w.WriteValue("UseCountryResources", _UseCountryResources);
        }
        
        // This ensures the site datastore always has the three resources - not ideal but required
        public void EnsureSiteStemmingExists()
        {
            // Each check is per GRID, so a site list holding only some of the built-ins gains just
            // the missing ones. Each new one is a fresh instance, separate from the stock
            // built-ins.
            if (!_SiteResources.ContainsKey(ExplResource.GRID_AIR))
                AddSiteResource(CreateAirResource());

            if (!_SiteResources.ContainsKey(ExplResource.GRID_STEMMING))
                AddSiteResource(CreateStemmingResource());
            
            if (!_SiteResources.ContainsKey(ExplResource.GRID_BACKFILL))
                AddSiteResource(CreateBackFillResource());
        }

        #endregion

        #region Enumerator

        // implement IEnumerable
        public IEnumerator<BaseResource> GetEnumerator()
        {
            // Backs foreach over the manager, MergeResources, GetResourceByRID, FindGRIDFromRID
            // and GetResourceList; only stock values are yielded, never site products.
            foreach (var res in _Resources)
            {
                yield return res.Value;
            }
        }

        // not used, reserved
        IEnumerator IEnumerable.GetEnumerator()
        {
            // The non-generic enumeration comes straight from the dictionary, so it yields
            // KeyValuePair<string, BaseResource> items rather than the BaseResource values of the
            // generic enumerator.
            return _Resources.GetEnumerator();
        }

        IEnumerator<KeyValuePair<string, BaseResource>> IEnumerable<KeyValuePair<string, BaseResource>>.GetEnumerator()
        {
            // Explicit implementation, reachable only through a cast to the pair interface; it
            // hands out the same dictionary enumerator as the non-generic one.
            return _Resources.GetEnumerator();
        }

        #endregion

        /// <summary>
        /// Nothing is released here; the manager holds only managed dictionaries and a set.
        /// </summary>
        public void Dispose()
        {
        }

        #region Private ===========================================================================================

        // Create the Air resource
        private static ExplResource CreateAirResource()
        {
            // Each call returns a new instance. The three built-in factories share this lock
            // object.
            lock ("GetAirResource")
            {
                // The method returns ExplResource, so AirResource must derive from it; that is why
                // the ExplResource cast in GetAirResource succeeds for the built-in air entry.
                var res = new AirResource();
                res.Name = "Air";
                res.Source = "AUS";
                res.Group = "";
                res.Abbrev = StrResources.stAir;
                res.Cost = 0.0;
                res.ICICode = @"Air";
                res.CosmosID = new Guid(ExplResource.GRID_AIR);
                res.PackName = StrResources.stAir;
                res.WetProduct = true;
                res.Packaged = false;
                res.Primer = false;
                // Air is flagged Stemming and is neither Packaged nor a Primer, so
                // EnsureCosmosIdsExist computes (false or false) and not stemming, giving no
                // variant.
                res.Stemming = true;
                res.Decoupled = false;

                res.Density = 0.0;
                res.MinPrimeAbove = 10000.0;
                res.MinPrimeBelow = 10000.0;
                res.MinPrimDia = 0.0;
                res.MaxDepth = 10000.0;
                res.MinDiameter = 0.0;
                res.EffEnergy = 0.0;
                res.PackDiam = 1;
                res.PackLen = 1;
                res.PackWght = 0.0;
                res.ItemsPerCase = 1;
                res.CpexDataRecs = new List<CpexDataRec>();
                res.ActualDensity = 0.0;
                res.IsCosmosProduct = true;
                // The built-ins are tagged with the default site. AddResource then copies this
                // site onto an existing same-GRID entry if it differs.
                res.SiteName = BaseResource.DEFAULT_SITE;
                return res;
            }
        }

        // Create the Stemming resource
        private static ExplResource CreateStemmingResource()
        {
            // Same lock and same flags as air; the differences are the type, names, ICI code,
            // cosmos id and the densities of 2.5 instead of 0.
            lock ("GetAirResource")
            {
                var res = new ExplResource();
                res.Name = "Stemming";
                res.Source = "AUS";
                res.Group = "";
                res.Abbrev = StrResources.stStemming;
                res.CosmosID = new Guid(ExplResource.GRID_STEMMING);
                res.Cost = 0.0;
                res.ICICode = @"Stem";
                res.PackName = StrResources.stStemming;
                res.WetProduct = true;
                res.Packaged = false;

                res.Primer = false;
                res.Stemming = true;
                res.Decoupled = false;
                res.Density = 2.5;
                res.MinPrimeAbove = 10000.0;
                res.MinPrimeBelow = 10000.0;
                res.MinPrimDia = 0.0;
                res.MaxDepth = 10000.0;
                res.MinDiameter = 0.0;
                res.EffEnergy = 0.0;
                res.PackDiam = 1;
                res.PackLen = 1;
                res.PackWght = 0.0;
                res.ItemsPerCase = 1;
                res.CpexDataRecs = new List<CpexDataRec>();
                res.ActualDensity = 2.5;
                res.IsCosmosProduct = true;
                res.SiteName = BaseResource.DEFAULT_SITE;
                return res;
            }
        }


        // Create the Stemming backfill resource
        private static ExplResource CreateBackFillResource()
        {
            // Differs from stemming only in name, abbreviation, pack name, ICI code and cosmos id,
            // so both carry density 2.5 and identical flags.
            lock ("GetAirResource")
            {
                var res = new ExplResource();
                res.Name = "Stemming backfill";
                res.Source = "AUS";
                res.Group = "";
                res.Abbrev = StrResources.stBackfill;
                res.CosmosID = new Guid(ExplResource.GRID_BACKFILL);
                res.Cost = 0.0;
                res.ICICode = @"StemmingBF";
                res.PackName = StrResources.stBackfill;
                res.WetProduct = true;
                res.Packaged = false;

                res.Primer = false;
                res.Stemming = true;
                res.Decoupled = false;
                res.Density = 2.5;
                res.MinPrimeAbove = 10000.0;
                res.MinPrimeBelow = 10000.0;
                res.MinPrimDia = 0.0;
                res.MaxDepth = 10000.0;
                res.MinDiameter = 0.0;
                res.EffEnergy = 0.0;
                res.PackDiam = 1;
                res.PackLen = 1;
                res.PackWght = 0.0;
                res.ItemsPerCase = 1;
                res.CpexDataRecs = new List<CpexDataRec>();
                res.ActualDensity = 2.5;
                res.IsCosmosProduct = true;
                res.SiteName = BaseResource.DEFAULT_SITE;
                return res;
            }
        }

        /// <summary>
        /// Replaces the stored object for an existing key without comparing the new object's GRID
        /// to that key, so an object whose own GRID differs ends up stored under the caller's key.
        /// </summary>
        private void SetResource(string grid, BaseResource resource)
        {
            if (_Resources.ContainsKey(grid))
            {
                _Resources[grid] = resource;
            }
            else
            {
                throw new ResourceNotFound(string.Format(stNotFoundException, grid));
            }
        }

        /// <summary>
        /// No lock and no fallbacks. A null grid makes ContainsKey throw ArgumentNullException
        /// rather than ResourceNotFound.
        /// </summary>
        private BaseResource GetResourceInternal(string grid)
        {
            if (_Resources.ContainsKey(grid))
            {
                return _Resources[grid];
            }

            throw new ResourceNotFound(string.Format(stNotFoundException, grid));
        }

        // return a list of the default resources for saving/merging to DB
        private List<BaseResource> GetResourceList()
        {
            // Copying gives a list that later stock changes cannot disturb; the resources inside
            // are shared with the dictionary, not copied.
            var lst = new List<BaseResource>();
            foreach (var res in this)
            {
                lst.Add(res);
            }

            return lst;
        }

        private List<BaseResource> GetSiteResourceList()
        {
            // Snapshot of the site list in dictionary order, used for the SiteProducts element of
            // WriteXml.
            var lst = new List<BaseResource>();
            foreach (var res in _SiteResources)
            {
                lst.Add(res.Value);
            }

            return lst;
        }

        /// <summary>
        /// Cosmos ids by RID (package part stripped) shared by every resource manager of the open
        /// project, so each blast read gives a product the same id; null when none is shared.
        /// </summary>
        public static Dictionary<string, Guid> SharedCosmosIDLookup { get; set; }

        /// <summary>
        /// Cosmos variant ids by RID shared in the same way; null when none is shared.
        /// </summary>
        public static Dictionary<string, Guid> SharedVariantIDLookup { get; set; }

        public static void ScanForCosmosIds(BaseResource res, Dictionary<string, Guid> lookup)
        {
            // The key is the RID with its package part stripped, so all packages of one product
            // share a single cosmos id.
            var key = ISResource.StripPackageInfo(res.GetRID());

            if (!string.IsNullOrEmpty(key))
            {

                // Don't fix ids here.  Records shouldn't have null, empty or duplicates.
                if (res.CosmosID != null && !lookup.ContainsKey(key))
                {
                    // The first id seen per key wins, e.g. if two packages of one product carry
                    // different ids, later id-less records of that product get the first one's id.
                    lookup.Add(key, res.CosmosID.Value);
                }
            }
        }

        public static void EnsureCosmosIdsExist(BaseResource res, Dictionary<string, Guid> lookup)
        {
            // Unlike ScanForCosmosIds, an empty key is not skipped, so records whose stripped RID
            // is empty all share one lookup entry.
            var key = ISResource.StripPackageInfo(res.GetRID());

            // add or update CosmosID
            if (!res.CosmosID.HasValue || res.CosmosID.Value.Equals(Guid.Empty))
            {
                // The key is a stripped RID with a wildcard source, "IS,*" followed by
                // RID_CORDPRIMED, so a loaded cord-primed record gets the fixed cord-primed id
                // rather than a new one.
                if (key == "IS,*" + ISResource.RID_CORDPRIMED)
                {
                    res.CosmosID = new Guid(ISResource.GRID_CORDPRIMED);
                    res.IsCosmosProduct =
                        false; // do we want to only provide this product from SHOTFirer via $ audited seed
                }
                else if (key.StartsWith("IS,*" + ISResource.RID_PROGRAMMABLE))
                {
                    res.CosmosID = new Guid(ISResource.GRID_PROGRAMMABLE);
                    // Programmable delays share one cosmos id, and their variant is cleared here.
                    // Variant checks below leave it empty because TT_CDPR products need no
                    // variant.
                    res.CosmosVariantID = Guid.Empty;
                    res.IsCosmosProduct = false;
                }
                else if (lookup.ContainsKey(key))
                {
                    // Another package of the same product already registered an id, so this record
                    // joins it; all packages of one product then share the cosmos id and differ
                    // only by variant.
                    res.CosmosID = lookup[key];
                    res.IsCosmosProduct = false;
                }
                else
                {
                    // First id-less record of its product: a new id is minted and recorded, so
                    // later packages of that product reuse it during the same load.
                    res.CosmosID = Guid.NewGuid();
                    lookup.Add(key, res.CosmosID.Value);
                    res.IsCosmosProduct = false;
                }
            }
            else if (!lookup.ContainsKey(key))
            {
                // A record that already has an id registers it when its key is new, so id-less
                // records handled later with the same lookup join it.
                lookup.Add(key, res.CosmosID.Value);
            }

            // add or update CosmosVariantID
            var requiresVariant = false;
            if (res is ExplResource)
            {
                // Explosives need a variant when packaged or a primer, but never when they are
                // stemming. For example, an air bag that is both packaged and stemming gets none.
                requiresVariant = (res as ExplResource).Packaged || (res as ExplResource).Primer;
                requiresVariant = requiresVariant && !(res as ExplResource).Stemming;
            }
            else if (res is ISResource)
            {
                // Connectors need a variant unless their tie type is TTWIRELESS or TTSPECIAL. Drills
                // always need one.
                requiresVariant = (res as ISResource).TieType != (int)ISResource.TTWIRELESS &&
                                  (res as ISResource).TieType != (int)ISResource.TTSPECIAL;
            }
            else if (res is DrillResource)
            {
                // Drills always need a variant, whatever their other fields hold.
                requiresVariant = true;
            }

            if (requiresVariant)
            {
                // An existing non-empty variant is kept. Only a null or empty one is generated.
                if (!res.CosmosVariantID.HasValue || res.CosmosVariantID.Value.Equals(Guid.Empty))
                {
                    // With a shared variant lookup, the full RID, package part kept, maps to one
                    // variant, so the same package read into several managers gets the same
                    // variant id.
                    if (SharedVariantIDLookup != null && SharedVariantIDLookup.TryGetValue(res.GetRID(), out Guid variant))
                        res.CosmosVariantID = variant;
                    else
                    {
                        res.CosmosVariantID = Guid.NewGuid();
                        // Without a shared lookup every call mints a new variant, so one record
                        // read twice gets two different variants. With one, Add cannot meet a
                        // duplicate, because TryGetValue has just missed that RID.
                        SharedVariantIDLookup?.Add(res.GetRID(), res.CosmosVariantID.Value);
                    }
                }
            }
        }

        // lookup a matching resource, otherwise create it
        public BaseResource EnsureFromResources(BaseResource resource)
        {
            if (resource == null)
                return null;

            // Ids are assigned only when the cosmos id is null. An empty Guid is left as it is,
            // unlike EnsureCosmosIdsExist.
            if (!resource.CosmosID.HasValue)
            {
                // The new cosmos id is minted without consulting any lookup, so two id-less
                // records of the same product get different ids here, unlike in
                // EnsureCosmosIdsExist.
                resource.CosmosID = Guid.NewGuid();
                var requiresVariant = false;
                if (resource is ExplResource)
                {
                    // Here only Packaged triggers a variant. Primers and stemming are not
                    // considered, unlike EnsureCosmosIdsExist.
                    requiresVariant = (resource as ExplResource).Packaged;
                }
                else if (resource is ISResource)
                {
                    requiresVariant = (resource as ISResource).TieType != (int)ISResource.TTWIRELESS &&
                                      (resource as ISResource).TieType != (int)ISResource.TTSPECIAL;

                    // Tie type 13 products that are wireless or WebGen100/WebGen200 get no
                    // variant, even though the tie type rule above would give them one.
                    requiresVariant = requiresVariant && !((resource as ISResource).TieType == 13 &&
                                                           (WirelessResources.ResourceIsWireless(resource as ISResource) ||
                                                            (resource as ISResource).EbsFamily == EBSFamily.WebGen100 ||
                                                            (resource as ISResource).EbsFamily == EBSFamily.WebGen200));
                }
                else if (resource is DrillResource)
                {
                    // Drills get no variant here, the opposite of EnsureCosmosIdsExist, where they
                    // always need one.
                    requiresVariant = false;
                }
                if (requiresVariant)
                {
                    // Reached only for a resource that had no cosmos id; an existing non-empty
                    // variant is kept and only a null or empty one replaced.
                    if (!resource.CosmosVariantID.HasValue || resource.CosmosVariantID.Value.Equals(Guid.Empty))
                        resource.CosmosVariantID = Guid.NewGuid();
                }
            }

            // When the GRID already exists, the stored instance is returned and the argument is
            // not added. Any ids just assigned to the argument stay only on the argument.
            if (_Resources.ContainsKey(resource.GetGRID()))
            {
                return GetResource(resource);
            }

            // New GRID: the argument itself is stored and returned, so the caller and the manager
            // share one object from here on.
            AddResource(resource);

            return resource;
        }

        public static string[] SplitRID(string rid)
        {
            // A plain comma split with no trimming; empty fields are kept, so "IS,,X" gives three
            // parts with an empty middle. A null rid throws.
            var lst = rid.Split(',');
            return lst;
        }

        // replaces the source field with * for resource searching
        public static string WildRIDSource(string rid)
        {
            if (rid == null)
                return null;

            // Composite RIDs are returned unchanged, since their source fields belong to the
            // separate parts.
            if (rid.Contains("\\\\"))
                return rid;

            var val = SplitRID(rid);
            // A RID with no comma has no source field and is returned unchanged.
            if (val.Length < 2)
                return rid;
            // The second field is the source, so "IS,AUS,Name,Pack" becomes "IS,*,Name,Pack".
            val[1] = "*";

            var ret = val[0];
            // The fields are rejoined one at a time with a comma each, so the result has exactly
            // as many commas as the input.
            for (int idx = 1; idx < val.Length; idx++)
            {
                ret += "," + val[idx];
            }

            // Only the ends are trimmed. Spaces inside fields are kept.
            return ret.Trim();
        }

        #endregion

        #region Test Data Methods ======================================================================================

        // used for testing
        public bool GetDrillData(DrillResource res)
        {
            res.Source = "AUS";
            res.ID = Guid.NewGuid();

            // Fields are filled only for the two known names. Any other name keeps its values but
            // still gets a new ID and source, and returns false.
            if (res.Name == @"Test drill")
            {
                res.Name = @"Test drill";
                res.Abbrev = @"Test";
                res.MaxDepth = 80;
                res.MaxAngle = 25;
                res.PenetrationRate = 5;
                // EffDiam copies the diameter set by GetDrillTestResources, e.g. 180 for the first
                // drill record.
                res.EffDiam = res.Diameter;
                res.Cost = 20;
                return true;
            }

            if (res.Name == @"Test drill2")
            {
                res.Name = @"Test drill2";
                res.Abbrev = @"Test2";
                res.MaxDepth = 40;
                res.MaxAngle = 15;
                res.PenetrationRate = 15;
                res.EffDiam = res.Diameter;
                res.Cost = 10;
                return true;
            }

            return false;
        }

        public List<DrillResource> GetDrillTestResources()
        {
            // Six drills: two names, each at diameters 180, 79 and 270. GetDrillData then gives
            // each name its own depth, angle, rate and cost.
            var resList = new List<DrillResource>();

            // creata a range of test drills
            var res = new DrillResource();
            res.Name = "Test drill";
            res.Diameter = 180;
            resList.Add(res);

            res = new DrillResource();
            res.Name = "Test drill";
            res.Diameter = 79;
            resList.Add(res);

            res = new DrillResource();
            res.Name = "Test drill";
            res.Diameter = 270;
            resList.Add(res);

            res = new DrillResource();
            res.Name = "Test drill2";
            res.Diameter = 180;
            resList.Add(res);

            res = new DrillResource();
            res.Name = "Test drill2";
            res.Diameter = 79;
            resList.Add(res);

            res = new DrillResource();
            res.Name = "Test drill2";
            res.Diameter = 270;
            resList.Add(res);

            return resList;
        }

        public List<ISResource> GetISTestResources()
        {
            // Builds nineteen connector records. Many fields set here are overwritten later by
            // GetISData, which keys on Name and, for the packaged ones, on PackName.
            var resList = new List<ISResource>();

            // creata a range of test resources - "Exel tty ", "Exel DS ", "Exel Super DS "

            // create inhole/surface ST dets
            var res = new ISResource();
            res.Name = "Surface ST det";
            res.PackName = "Surface ST det package";
            res.SurfaceOnly = true;
            res.TieType = (int)ISResource.TTSIGDET;
            res.DelayNum = "1";
            // This value does not last: GetISData sets Nom1 to 25 for this name.
            res.Nom1 = 400;
            resList.Add(res);

            res = new ISResource();
            res.Name = "Inhole ST det";
            res.PackName = "Inhole ST det package 5m";
            res.TieType = (int)ISResource.TTSIGDET;
            res.DelayNum = "1";
            // GetISData later sets Nom1 to 325 for every inhole package, replacing this 400.
            res.Nom1 = 400;
            resList.Add(res);

            res = new ISResource();
            res.Name = "Inhole ST det";
            res.PackName = "Inhole ST det package 10m";
            res.TieType = (int)ISResource.TTSIGDET;
            res.DelayNum = "1";
            res.Nom1 = 400;
            resList.Add(res);

            res = new ISResource();
            res.Name = "Inhole ST det";
            res.PackName = "Inhole ST det package 15m";
            res.TieType = (int)ISResource.TTSIGDET;
            res.DelayNum = "1";
            res.Nom1 = 400;
            resList.Add(res);

            res = new ISResource();
            res.Source = "AUS";
            res.Name = "Exel Enduradet";
            // The doubled space in this pack name is matched exactly by GetISData, which compares
            // the same text; changing one side alone would make that record return false.
            res.PackName = "Exel Enduradet  9m";
            res.TieType = (int)ISResource.TTSIGDET;
            res.DelayNum = "15.5";
            res.Nom1 = 650;
            res.UnitLength = 9;
            resList.Add(res);

            res = new ISResource();
            res.Source = "AUS";
            res.Name = "Exel Enduradet";
            res.PackName = "Exel Enduradet 12m";
            res.TieType = (int)ISResource.TTSIGDET;
            res.DelayNum = "15";
            res.Nom1 = 600;
            res.UnitLength = 12;
            resList.Add(res);

            res = new ISResource();
            res.Source = "AUS";
            res.Name = "Exel Enduradet";
            res.PackName = "Exel Enduradet 18m";
            res.TieType = (int)ISResource.TTSIGDET;
            res.DelayNum = "15";
            res.Nom1 = 600;
            res.UnitLength = 18;
            resList.Add(res);

            // create electric ds
            res = new ISResource();
            res.Name = "Electric";
            res.PackName = "Electric package";
            res.DelayNum = "1";
            res.Nom1 = 10;
            res.TieType = (int)ISResource.TTELECT;
            resList.Add(res);

            // create ebs
            res = new ISResource();
            res.Name = "EBS";
            res.PackName = "EBS package 5m";
            res.DelayNum = "1";
            res.TieType = (int)ISResource.TTEBS;
            // The EBS family set here is reset to None at the start of GetISData and then set back
            // by its EBS branch.
            res.EbsFamily = EBSFamily.Ikon;
            resList.Add(res);

            res = new ISResource();
            res.Name = "EBS";
            res.DelayNum = "1";
            res.PackName = "EBS package 8m";
            res.TieType = (int)ISResource.TTEBS;
            res.EbsFamily = EBSFamily.Ikon;
            resList.Add(res);

            res = new ISResource();
            res.Name = "EBS";
            res.DelayNum = "1";
            res.PackName = "EBS package 10m";
            res.TieType = (int)ISResource.TTEBS;
            res.EbsFamily = EBSFamily.Ikon;
            resList.Add(res);

            res = new ISResource();
            res.DelayNum = "1";
            res.Name = "EBS";
            res.PackName = "EBS package 20m";
            res.TieType = (int)ISResource.TTEBS;
            res.EbsFamily = EBSFamily.Ikon;
            resList.Add(res);

            // create wire package
            res = new ISResource();
            res.Name = "Wire";
            res.PackName= "Wire package";
            // No delay number here; GetISData gives this record "1".
            res.TieType = (int)ISResource.TTWIRE;
            resList.Add(res);

            // create cord packages
            res = new ISResource();
            res.Name = "Cord";
            res.PackName = "Cord package";
            res.TieType = (int)ISResource.TTCORD;
            resList.Add(res);

            res = new ISResource();
            res.Name = "Cord2";
            res.PackName = "Cord2 package";
            res.TieType = (int)ISResource.TTCORD;
            resList.Add(res);

            // create cord tail packages
            res = new ISResource();
            res.Name = "Cord end";
            res.PackName = "Cord end package";
            res.TieType = (int)ISResource.TTCORDEND;
            res.DelayNum = "1";
            res.Nom1 = 30;
            resList.Add(res);

            // create cord ties
            res = new ISResource();
            res.Name = "Cord tie";
            res.PackName = "Cord tie package";
            res.TieType = (int)ISResource.TTCORDTIE;
            res.DelayNum = "1";
            res.Nom1 = 30;
            res.SurfaceOnly = true;
            resList.Add(res);

            res = new ISResource();
            res.Name = "Cord tie";
            // Same name and pack name as the previous tie; the DelayNum of "2" is what GetISData
            // uses to tell the two records apart.
            res.PackName = "Cord tie package";
            res.TieType = (int)ISResource.TTCORDTIE;
            res.DelayNum = "2";
            res.Nom1 = 60;
            res.SurfaceOnly = true;
            resList.Add(res);

            // create goldidet
            res = new ISResource();
            res.Name = "Gold det";
            res.PackName = "Gold det package";
            res.TieType = (int)ISResource.TTGOLDDET;
            res.DelayNum = "1";
            res.Nom1 = 30;
            // This record carries a second delay set; GetISData replaces this Nom2 of 400 with
            // 300.
            res.Nom2 = 400;
            resList.Add(res);

            return resList;
        }

        // load the testing data
        public bool GetISData(ISResource res)
        {
            // Source, a new ID and an EBS family of None are set before any name test, so a record
            // with an unknown name is still changed even though the method returns false.
            res.Source = "AUS";
            res.ID = Guid.NewGuid();
            res.EbsFamily = EBSFamily.None;

            // Names are compared exactly, with ordinal case-sensitive equality; a name with extra
            // spaces or different case matches no branch.
            if (res.Name == @"Surface ST det")
            {
                res.PackName = "Surface ST det package";
                res.Abbrev = @"Surface MS ST";
                res.UnitLength = 5;

                res.DelayNum = "1";
                res.Nom1 = 25;
                res.Mean1 = 25;
                res.Std1 = 1;
                res.SurfaceOnly = true;
                res.TieType = (int)ISResource.TTSIGDET;
                return true;
            }

            if (res.Name == @"Inhole ST det")
            {
                res.DelayNum = "1";
                res.Nom1 = 325;
                res.Mean1 = 326;
                res.Std1 = 2;
                res.Abbrev = @"ST det";
                res.TieType = (int)ISResource.TTSIGDET;
                res.PropCV = 0.1;
                res.PropDel = 0.45;
                res.BlockColor = Color.Yellow;

                // A "*" package maps to the 5m package and is renamed to it.
                if (res.PackName == "Inhole ST det package 5m" || res.PackName == "*")
                {
                    res.Cost = 0.2;
                    res.PackName = "Inhole ST det package 5m";
                    res.UnitLength = 5;
                }
                else if (res.PackName == "Inhole ST det package 10m")
                {
                    res.Cost = 0.4;
                    res.UnitLength = 10;
                }
                else if (res.PackName == "Inhole ST det package 15m")
                {
                    res.Cost = .6;
                    res.UnitLength = 15;
                }
                else
                {
                    // An inhole record with an unknown package keeps the delay and tie fields set
                    // above but returns false.
                    return false;
                }

                return true;
            }

            if (res.Name == @"Electric")
            {
                res.PackName = "Electric package";
                res.Abbrev = @"Electric MS";
                res.UnitLength = 15;
                res.DelayNum = "1";
                res.Nom1 = 50;
                res.Mean1 = 50;
                res.Std1 = 1;
                res.TieType = (int)ISResource.TTELECT;
                return true;
            }

            if (res.Name == @"EBS")
            {
                // Set again after the reset at the top, so EBS records always leave this method
                // with this family.
                res.EbsFamily = EBSFamily.Ikon;

                res.TieType = (int)ISResource.TTEBS;
                res.DelayNum = "1";
                res.Abbrev = @"EBS det";
                res.PropCV = 0.1;
                res.PropDel = 0.45;
                res.BlockColor = Color.Yellow;
                res.ExpWt = 1.1;
                // The EBS branch returns true even for an unrecognised package, leaving cost and
                // length unset, unlike the ST det branch.
                if (res.PackName == "EBS package 5m" || res.PackName == "*")
                {
                    res.Cost = 10;
                    res.UnitLength = 5;
                    res.PackName = "EBS package 5m";
                }
                else if (res.PackName == "EBS package 8m")
                {
                    res.Cost = 15;
                    res.UnitLength = 8;
                }
                else if (res.PackName == "EBS package 10m")
                {
                    res.Cost = 20;
                    res.UnitLength = 10;
                }
                else if (res.PackName == "EBS package 20m")
                {
                    res.Cost = 40;
                    res.UnitLength = 20;
                }

                return true;
            }

            if (res.Name == @"Wire")
            {
                res.PackName = "Wire package";
                res.Abbrev = @"Wire";
                res.DelayNum = "1";
                res.TieType = (int)ISResource.TTWIRE;
                return true;
            }

            if (res.Name == @"Cord")
            {
                res.PackName = @"Cord package";
                res.Abbrev = @"Cord";
                res.DelayNum = "1";

                res.PropDel = 0.2;
                res.PropCV = 0.5;

                res.TieType = (int)ISResource.TTCORD;
                return true;
            }

            if (res.Name == @"Cord2")
            {
                res.PackName = @"Cord2 package";
                res.Abbrev = @"Cord2";
                res.DelayNum = "1";

                res.PropDel = 0.2;
                res.PropCV = 0.5;

                res.TieType = (int)ISResource.TTCORD;
                return true;
            }

            if (res.Name == @"Cord end")
            {
                res.PackName = "Cord end package";
                res.Abbrev = @"Tail";
                res.UnitLength = 1;
                res.DelayNum = "1";
                res.Nom1 = 30;
                res.Mean1 = 30;
                res.Std1 = 1;
                res.TieType = (int)ISResource.TTCORDEND;
                return true;
            }

            if (res.Name == @"Cord tie" && res.DelayNum == "1")
            {
                // Two tie records share a name, so DelayNum picks the branch; a tie with any other
                // delay number falls through to the final false.
                res.PackName = "Cord tie package";
                res.Abbrev = @"DRC";
                res.DelayNum = "1";
                res.Nom1 = 30;
                res.Mean1 = 30;
                res.Std1 = 1;
                res.SurfaceOnly = true;
                res.TieType = (int)ISResource.TTCORDTIE;
                return true;
            }

            if (res.Name == @"Cord tie" && res.DelayNum == "2")
            {
                res.PackName = "Cord tie package";
                res.Abbrev = @"DRC";
                res.DelayNum = "2";
                res.Nom1 = 60;
                res.Mean1 = 70;
                res.Std1 = 1;
                res.SurfaceOnly = true;
                res.TieType = (int)ISResource.TTCORDTIE;
                return true;
            }

            if (res.Name == @"Gold det")
            {
                res.PackName = "Gold det package";
                res.Abbrev = @"GoldDet";
                res.UnitLength = 15;
                res.DelayNum = "1";
                res.Nom1 = 30;
                res.Mean1 = 30;
                res.Std1 = 1;
                res.Nom2 = 300;
                res.Mean2 = 300;
                res.Std2 = 10;
                res.PropCV = 0.1;
                res.PropDel = 0.45;
                res.TieType = (int)ISResource.TTGOLDDET;
                return true;
            }

            if (res.Name == @"Exel Enduradet")
            {
                // An unmatched pack name keeps the abbreviation and the fields set here, then
                // falls out of this branch and returns false at the end.
                res.Abbrev = "ED";
                res.PropCV = .1;
                res.PropDel = .45;
                res.TieType = (int)ISResource.TTSIGDET;
                // "*" maps to the 18m Enduradet package, but the pack name is left as "*".
                if (res.PackName == @"Exel Enduradet 18m" || res.PackName == "*")
                {
                    res.UnitLength = 18;
                    res.DelayNum = "15";
                    res.Nom1 = 600;
                    res.Mean1 = 600;
                    res.Std1 = 1;
                    return true;
                }

                if (res.PackName == "Exel Enduradet 12m")
                {
                    res.UnitLength = 12;
                    res.DelayNum = "15";
                    res.Nom1 = 600;
                    res.Mean1 = 600;
                    res.Std1 = 1;
                    return true;
                }

                if (res.PackName == "Exel Enduradet  9m")
                {
                    res.UnitLength = 9;
                    res.DelayNum = "15.5";
                    res.Nom1 = 650;
                    res.Mean1 = 650;
                    res.Std1 = 1;
                    return true;
                }
            }

            return false;
        }

        // load the testing data
        public bool GetExplData(ExplResource res)
        {
            // Same pattern as GetISData: ID, source and EBS family are set before the name test,
            // so every record changes even when false is returned.
            res.ID = Guid.NewGuid();
            res.Source = "AUS";
            res.EbsFamily = EBSFamily.None;

            if (res.Name == @"Q Primer")
            {
                // The test list's 200g pack name is replaced here by the bare product name, so the
                // stored pack differs from the list's value.
                res.PackName = @"Q Primer";
                res.Abbrev = @"Q Primer";
                res.Density = 1.3;
                res.Packaged = true;
                res.Primer = true;
                res.Cost = 10.0;
                res.ItemsPerCase = 50;
                res.PackWght = 0.2;
                return true;
            }

            if (res.Name == "Pentex Booster")
            {
                // Only two pack names are recognised; any other leaves this branch, misses every
                // later name test and returns false.
                res.Abbrev = @"Pentex";
                res.Density = 1.7;
                res.Packaged = true;
                res.Primer = true;
                if (res.PackName == "Pentex H")
                {
                    res.PackWght = 0.15;
                    res.PackLen = 122;
                    res.PackDiam = 34;
                    return true;
                }

                if (res.PackName == "Pentex G L")
                {
                    res.PackWght = 0.436;
                    res.PackLen = 150;
                    res.PackDiam = 52.6;
                    return true;
                }
            }

            if (res.Name == @"Stemming")
            {
                res.Abbrev = @"Stemming";
                res.Density = 2.5;
                // Neither packaged nor a primer, so EnsureCosmosIdsExist gives this record no
                // variant.
                res.Stemming = true;
                return true;
            }

            if (res.Name == "Air bag")
            {
                res.Abbrev = @"Air bag";
                res.Stemming = true;
                // Packaged and stemming together: EnsureCosmosIdsExist gives it no variant, but
                // EnsureFromResources would, since there only Packaged counts.
                res.Packaged = true;
                res.Decoupled = true;
                return true;
            }

            if (res.Name == "ANFO")
            {
                res.PackName = "ANFO 0.8";
                res.Abbrev = @"ANFO";
                res.Cost = 500;
                // GetANFOCpexData appends to the list the record already holds, so a null list
                // throws and a second call adds the table again.
                GetANFOCpexData(res.CpexDataRecs);
                return true;
            }

            if (res.Name == "Magnum")
            {
                res.PackName = "Magnum 250x75";
                res.Density = 1.1;
                res.PackDiam = 75;
                res.PackLen = 250;
                res.PackWght = 15;
                res.Abbrev = @"Magnum 250x75";
                res.Packaged = true;
                // A packaged record, so EnsureCosmosIdsExist gives it a variant.
                res.ItemsPerCase = 20;
                res.Cost = 5.0;
                return true;
            }

            if (res.Name == "Centra Gold ES 1.1")
            {
                // The bulk records from here on share one pattern: pack name equal to the name, a
                // fixed density, zero package sizes, not packaged, no items per case, one cost and
                // the same embedded table.
                res.PackName = "Centra Gold ES 1.1";
                res.Density = 1.1;
                res.PackDiam = 0;
                res.PackLen = 0;
                res.PackWght = 0;
                res.Abbrev = @"CtGldES1.1";
                // Packaged is forced false here although GetExplTestResources set it true for this
                // record, so it ends up without a variant.
                res.Packaged = false;
                res.ItemsPerCase = 0;
                res.Cost = 5.0;
                GetANFOCpexData(res.CpexDataRecs);
                return true;
            }

            if (res.Name == "Fortis Coal 1.2")
            {
                res.PackName = "Fortis Coal 1.2";
                res.Density = 1.2;
                res.PackDiam = 0;
                res.PackLen = 0;
                res.PackWght = 0;
                res.Abbrev = @"FtCoal1.2";
                res.Packaged = false;
                res.ItemsPerCase = 0;
                res.Cost = 5.0;
                GetANFOCpexData(res.CpexDataRecs);
                return true;
            }

            if (res.Name == "Centra Gold 1.15")
            {
                res.PackName = "Centra Gold 1.15";
                res.Density = 1.15;
                res.PackDiam = 0;
                res.PackLen = 0;
                res.PackWght = 0;
                res.Abbrev = @"CtGld1.15";
                res.Packaged = false;
                res.ItemsPerCase = 0;
                res.Cost = 5.0;
                GetANFOCpexData(res.CpexDataRecs);
                return true;
            }

            if (res.Name == "Centra Gold 1.2")
            {
                res.PackName = "Centra Gold 1.2";
                res.Density = 1.2;
                res.PackDiam = 0;
                res.PackLen = 0;
                res.PackWght = 0;
                res.Abbrev = @"CtGld1.2";
                res.Packaged = false;
                res.ItemsPerCase = 0;
                res.Cost = 5.0;
                GetANFOCpexData(res.CpexDataRecs);
                return true;
            }

            if (res.Name == "Centra Gold 1.25")
            {
                res.PackName = "Centra Gold 1.25";
                res.Density = 1.25;
                res.PackDiam = 0;
                res.PackLen = 0;
                res.PackWght = 0;
                res.Abbrev = @"CtGld1.25";
                res.Packaged = false;
                res.ItemsPerCase = 0;
                res.Cost = 5.0;
                GetANFOCpexData(res.CpexDataRecs);
                return true;
            }

            if (res.Name == "Centra Gold GT 1.15")
            {
                res.PackName = "Centra Gold GT 1.15";
                // The density set here replaces the value from the test list, which holds a
                // different figure for this record.
                res.Density = 1.15;
                res.PackDiam = 0;
                res.PackLen = 0;
                res.PackWght = 0;
                res.Abbrev = @"CtGldGT1.15";
                res.Packaged = false;
                res.ItemsPerCase = 0;
                res.Cost = 5.0;
                GetANFOCpexData(res.CpexDataRecs);
                return true;
            }

            if (res.Name == "Centra Gold GT 1.2")
            {
                res.PackName = "Centra Gold GT 1.2";
                res.Density = 1.2;
                res.PackDiam = 0;
                res.PackLen = 0;
                res.PackWght = 0;
                res.Abbrev = @"CtGldGT1.2";
                res.Packaged = false;
                res.ItemsPerCase = 0;
                res.Cost = 5.0;
                GetANFOCpexData(res.CpexDataRecs);
                return true;
            }

            if (res.Name == "Centra Gold GT 1.25")
            {
                res.PackName = "Centra Gold GT 1.25";
                res.Density = 1.25;
                res.PackDiam = 0;
                res.PackLen = 0;
                res.PackWght = 0;
                res.Abbrev = @"CtGldGT1.25";
                res.Packaged = false;
                res.ItemsPerCase = 0;
                res.Cost = 5.0;
                GetANFOCpexData(res.CpexDataRecs);
                return true;
            }

            // Fortan Advantage
            if (res.Name == "Fortan Advantage 10")
            {
                res.PackName = "Fortan Advantage 10";
                res.Density = 1.0;
                res.PackDiam = 0;
                res.PackLen = 0;
                res.PackWght = 0;
                res.Abbrev = @"FnAdv10";
                res.Packaged = false;
                res.ItemsPerCase = 0;
                res.Cost = 5.0;
                GetANFOCpexData(res.CpexDataRecs);
                return true;
            }

            if (res.Name == "Fortan Advantage 11")
            {
                res.PackName = "Fortan Advantage 11";
                res.Density = 1.1;
                res.PackDiam = 0;
                res.PackLen = 0;
                res.PackWght = 0;
                res.Abbrev = @"FnAdv11";
                res.Packaged = false;
                res.ItemsPerCase = 0;
                res.Cost = 5.0;
                GetANFOCpexData(res.CpexDataRecs);
                return true;
            }

            if (res.Name == "Fortan Advantage 12")
            {
                res.PackName = "Fortan Advantage 12";
                res.Density = 1.2;
                res.PackDiam = 0;
                res.PackLen = 0;
                res.PackWght = 0;
                res.Abbrev = @"FnAdv12";
                res.Packaged = false;
                res.ItemsPerCase = 0;
                res.Cost = 5.0;
                GetANFOCpexData(res.CpexDataRecs);
                return true;
            }

            if (res.Name == "Fortan Advantage 13")
            {
                res.PackName = "Fortan Advantage 13";
                // Here too the density replaces the test list's figure for this record.
                res.Density = 1.28;
                res.PackDiam = 0;
                res.PackLen = 0;
                res.PackWght = 0;
                res.Abbrev = @"FnAdv13";
                res.Packaged = false;
                res.ItemsPerCase = 0;
                res.Cost = 5.0;
                GetANFOCpexData(res.CpexDataRecs);
                return true;
            }

            if (res.Name == "Fortis Advantage 1.2")
            {
                res.PackName = "Fortis Advantage 1.2";
                res.Density = 1.2;
                res.PackDiam = 0;
                res.PackLen = 0;
                res.PackWght = 0;
                res.Abbrev = @"FsA1.2";
                res.Packaged = false;
                res.ItemsPerCase = 0;
                res.Cost = 5.0;
                GetANFOCpexData(res.CpexDataRecs);
                return true;
            }

            if (res.Name == "Fortis Advantage 1.15")
            {
                res.PackName = "Fortis Advantage 1.15";
                res.Density = 1.15;
                res.PackDiam = 0;
                res.PackLen = 0;
                res.PackWght = 0;
                res.Abbrev = @"FsA1.15";
                res.Packaged = false;
                res.ItemsPerCase = 0;
                res.Cost = 5.0;
                GetANFOCpexData(res.CpexDataRecs);
                return true;
            }

            if (res.Name == "Fortis Advantage 1.25")
            {
                res.PackName = "Fortis Advantage 1.25";
                res.Density = 1.25;
                res.PackDiam = 0;
                res.PackLen = 0;
                res.PackWght = 0;
                res.Abbrev = @"FsA1.25";
                res.Packaged = false;
                res.ItemsPerCase = 0;
                res.Cost = 5.0;
                GetANFOCpexData(res.CpexDataRecs);
                return true;
            }

            if (res.Name == "Fortis Extra 1.1")
            {
                res.PackName = "Fortis Extra 1.1";
                res.Density = 1.1;
                res.PackDiam = 0;
                res.PackLen = 0;
                res.PackWght = 0;
                res.Abbrev = @"FsX1.1";
                res.Packaged = false;
                res.ItemsPerCase = 0;
                res.Cost = 5.0;
                GetANFOCpexData(res.CpexDataRecs);
                return true;
            }

            if (res.Name == "Fortis Extra 1.2")
            {
                res.PackName = "Fortis Extra 1.2";
                res.Density = 1.2;
                res.PackDiam = 0;
                res.PackLen = 0;
                res.PackWght = 0;
                res.Abbrev = @"FsX1.2";
                res.Packaged = false;
                res.ItemsPerCase = 0;
                res.Cost = 5.0;
                GetANFOCpexData(res.CpexDataRecs);
                return true;
            }

            if (res.Name == "Fortis Extra 1.15")
            {
                res.PackName = "Fortis Extra 1.15";
                res.Density = 1.15;
                res.PackDiam = 0;
                res.PackLen = 0;
                res.PackWght = 0;
                res.Abbrev = @"FsX1.15";
                res.Packaged = false;
                res.ItemsPerCase = 0;
                res.Cost = 5.0;
                GetANFOCpexData(res.CpexDataRecs);
                return true;
            }

            // Civec
            if (res.Name == "Civec Ctrl - String 1.1")
            {
                // Unlike the bulk records above, this one renames its pack, sets a nonzero pack
                // diameter, and turns Decoupled on and Stemming off.
                res.PackName = "Civec Control 0.3kg/m @1.1g/cc";
                res.Density = 1.1;
                res.PackDiam = 24.8;
                res.PackLen = 0;
                res.PackWght = 0;
                res.Abbrev = @"CvCtlStr0.9";
                res.Packaged = false;
                res.Stemming = false;
                res.Decoupled = true;
                res.ItemsPerCase = 0;
                res.Cost = 5.0;
                GetANFOCpexData(res.CpexDataRecs);
                return true;
            }

            return false;
        }

        public List<ExplResource> GetExplTestResources()
        {
            // Twenty-five explosive test records, whose names are the keys GetExplData tests.
            var resList = new List<ExplResource>();

            var res = new ExplResource();

            // This EBS family does not survive: GetExplData resets it to None.
            res.EbsFamily = EBSFamily.Ikon;
            res.Name = "Q Primer";
            res.PackName = "Q Primer 200g";
            res.Primer = true;
            res.Density = 1.3;
            resList.Add(res);

            res = new ExplResource();
            res.Name = "Stemming";
            res.PackName = "Stemming";
            res.Stemming = true;
            resList.Add(res);

            res = new ExplResource();
            res.Name = "Air bag";
            res.PackName = "Air bag 310mm";
            res.Stemming = true;
            res.Packaged = true;
            resList.Add(res);

            res = new ExplResource();
            res.Name = "ANFO";
            res.PackName = "ANFO 0.8";
            res.Density = 0.8;
            resList.Add(res);

            res = new ExplResource();
            res.Name = "Magnum";
            res.PackName = "Magnum 250x75";
            res.Density = 1.1;
            res.Packaged = true;
            resList.Add(res);

            res = new ExplResource();
            res.Name = "Centra Gold ES 1.1";
            res.PackName = "Centra Gold ES 1.1";
            res.Density = 1.1;
            res.Packaged = true;
            resList.Add(res);

            res = new ExplResource();
            res.Name = "Centra Gold 1.15";
            res.PackName = "Centra Gold 1.15";
            res.Density = 1.15;
            res.Packaged = false;
            resList.Add(res);

            res = new ExplResource();
            res.Name = "Centra Gold 1.2";
            res.PackName = "Centra Gold 1.2";
            res.Density = 1.2;
            res.Packaged = false;
            resList.Add(res);

            res = new ExplResource();
            res.Name = "Centra Gold 1.25";
            res.PackName = "Centra Gold 1.25";
            res.Density = 1.25;
            res.Packaged = false;
            resList.Add(res);

            res = new ExplResource();
            res.Name = "Centra Gold GT 1.15";
            res.PackName = "Centra Gold GT 1.15";
            res.Density = 1.1;
            res.Packaged = false;
            resList.Add(res);

            res = new ExplResource();
            res.Name = "Centra Gold GT 1.2";
            res.PackName = "Centra Gold GT 1.2";
            res.Density = 1.2;
            res.Packaged = false;
            resList.Add(res);

            res = new ExplResource();
            res.Name = "Centra Gold GT 1.25";
            res.PackName = "Centra Gold GT 1.25";
            res.Density = 1.25;
            res.Packaged = false;
            resList.Add(res);

            res = new ExplResource();
            res.Name = "Fortan Advantage 10";
            res.PackName = "Fortan Advantage 10";
            res.Density = 1.0;
            res.Packaged = false;
            resList.Add(res);

            res = new ExplResource();
            res.Name = "Fortan Advantage 11";
            res.PackName = "Fortan Advantage 11";
            res.Density = 1.1;
            res.Packaged = false;
            resList.Add(res);

            res = new ExplResource();
            res.Name = "Fortan Advantage 12";
            res.PackName = "Fortan Advantage 12";
            res.Density = 1.2;
            res.Packaged = false;
            resList.Add(res);

            res = new ExplResource();
            res.Name = "Fortan Advantage 13";
            res.PackName = "Fortan Advantage 13";
            res.Density = 1.3;
            res.Packaged = false;
            resList.Add(res);

            res = new ExplResource();
            res.Name = "Fortis Advantage 1.15";
            res.PackName = "Fortis Advantage 1.15";
            res.Density = 1.15;
            res.Packaged = false;
            resList.Add(res);

            res = new ExplResource();
            res.Name = "Fortis Advantage 1.2";
            res.PackName = "Fortis Advantage 1.2";
            res.Density = 1.2;
            res.Packaged = false;
            resList.Add(res);

            res = new ExplResource();
            res.Name = "Fortis Advantage 1.25";
            res.PackName = "Fortis Advantage 1.25";
            res.Density = 1.25;
            res.Packaged = false;
            resList.Add(res);

            res = new ExplResource();
            res.Name = "Fortis Coal 1.2";
            res.PackName = "Fortis Coal 1.2";
            res.Density = 1.2;
            res.Packaged = false;
            resList.Add(res);

            res = new ExplResource();
            res.Name = "Fortis Extra 1.1";
            res.PackName = "Fortis Extra 1.1";
            res.Density = 1.1;
            res.Packaged = false;
            resList.Add(res);

            res = new ExplResource();
            res.Name = "Fortis Extra 1.15";
            res.PackName = "Fortis Extra 1.15";
            res.Density = 1.15;
            res.Packaged = false;
            resList.Add(res);

            res = new ExplResource();
            res.Name = "Fortis Extra 1.2";
            res.PackName = "Fortis Extra 1.2";
            res.Density = 1.2;
            res.Packaged = false;
            resList.Add(res);

            res = new ExplResource();
            // Only the last two records set a source here; GetExplData sets the same source on
            // every record anyway.
            res.Source = "AUS";
            res.Name = "Pentex Booster";
            res.PackName = "Pentex H";
            res.Primer = true;
            res.PackWght = 0.15;
            res.PackLen = 122;
            res.PackDiam = 34;
            resList.Add(res);

            res = new ExplResource();
            res.Source = "AUS";
            res.Name = "Pentex Booster";
            res.PackName = "Pentex G L";
            res.Primer = true;
            res.PackWght = 0.436;
            res.PackLen = 150;
            res.PackDiam = 52.6;
            resList.Add(res);

            return resList;
        }

        private void GetANFOCpexData(List<CpexDataRec> data)
        {
            // The embedded table is parsed afresh on every call, so each record receives its own
            // new CpexDataRec objects.
            var doc = new XmlDocument();
            doc.LoadXml(ANFOXmlData);
            var rootNode = doc.DocumentElement;
            // Each record element becomes one CpexDataRec. Child elements not listed, such as the
            // primary key and DCRITICAL, are ignored.
            foreach (XmlNode node in rootNode.ChildNodes)
            {
                var rec = new CpexDataRec();
                foreach (XmlNode subNode in node.ChildNodes)
                {
                    // XmlConvert parses with invariant formatting, so the embedded decimals read
                    // the same under any regional settings.
                    if (subNode.Name == "YM") rec.YM = XmlConvert.ToDouble(subNode.InnerText);
                    if (subNode.Name == "DIAM") rec.Diam = XmlConvert.ToDouble(subNode.InnerText);
                    if (subNode.Name == "G0") rec.G0 = XmlConvert.ToDouble(subNode.InnerText);
                    if (subNode.Name == "G1") rec.G1 = XmlConvert.ToDouble(subNode.InnerText);
                    if (subNode.Name == "G2") rec.G2 = XmlConvert.ToDouble(subNode.InnerText);
                    if (subNode.Name == "G3") rec.G3 = XmlConvert.ToDouble(subNode.InnerText);
                    if (subNode.Name == "G4") rec.G4 = XmlConvert.ToDouble(subNode.InnerText);
                    if (subNode.Name == "ROCKDENSITY") rec.RDensity = XmlConvert.ToDouble(subNode.InnerText);
                    if (subNode.Name == "VOD") rec.VOD = XmlConvert.ToDouble(subNode.InnerText);
                    if (subNode.Name == "PCJ") rec.Pcj = XmlConvert.ToDouble(subNode.InnerText);
                    if (subNode.Name == "PEQ") rec.Peq = XmlConvert.ToDouble(subNode.InnerText);
                    if (subNode.Name == "ESH") rec.Esh = XmlConvert.ToDouble(subNode.InnerText);
                    if (subNode.Name == "EST") rec.Est = XmlConvert.ToDouble(subNode.InnerText);
                    if (subNode.Name == "EG") rec.Eg = XmlConvert.ToDouble(subNode.InnerText);
                    // Kept as raw text, including its leading space.
                    if (subNode.Name == "CALCVERSION") rec.CalcVer = subNode.InnerText;
                }

                // Records are appended in document order; a field whose element is absent keeps
                // the CpexDataRec default.
                data.Add(rec);
            }
        }

        #endregion
        /// <summary>
        /// Embedded table read by GetANFOCpexData: one root element holding 56 record elements with
        /// the same child elements each. XmlDocument drops insignificant whitespace by default, so
        /// the indentation here does not show up as child nodes in that loop.
        /// </summary>
        private const string ANFOXmlData = @"<?xml version=""1.0""?>
  <EXPLCPEX>
    <EXPLCPEXREC>
      <PK_EXPLCPEXID>1</PK_EXPLCPEXID>
      <YM>210</YM>
      <DIAM>342</DIAM>
      <G0>1.33000004291534</G0>
      <G1>0.474999994039536</G1>
      <G2>0.108999997377396</G2>
      <G3>0</G3>
      <G4>0</G4>
      <ROCKDENSITY>2.5</ROCKDENSITY>
      <VOD>4680</VOD>
      <PCJ>4.63399982452393</PCJ>
      <PEQ>3.25</PEQ>
      <ESH>0.23199999332428</ESH>
      <EST>0.071000002324581</EST>
      <EG>1.88100004196167</EG>
      <DCRITICAL>13.8610000610352</DCRITICAL>
      <CALCVERSION> 2.512</CALCVERSION>
    </EXPLCPEXREC>
    <EXPLCPEXREC>
      <PK_EXPLCPEXID>2</PK_EXPLCPEXID>
      <YM>5</YM>
      <DIAM>61</DIAM>
      <G0>1.33000004291534</G0>
      <G1>0.474999994039536</G1>
      <G2>0.108999997377396</G2>
      <G3>0</G3>
      <G4>0</G4>
      <ROCKDENSITY>2.5</ROCKDENSITY>
      <VOD>2104</VOD>
      <PCJ>0.750999987125397</PCJ>
      <PEQ>0.944000005722046</PEQ>
      <ESH>0.72000002861023</ESH>
      <EST>0.236000001430511</EST>
      <EG>0.912999987602234</EG>
      <DCRITICAL>60.0559997558594</DCRITICAL>
      <CALCVERSION> 2.512</CALCVERSION>
    </EXPLCPEXREC>
    <EXPLCPEXREC>
      <PK_EXPLCPEXID>3</PK_EXPLCPEXID>
      <YM>5</YM>
      <DIAM>101.142997741699</DIAM>
      <G0>1.33000004291534</G0>
      <G1>0.474999994039536</G1>
      <G2>0.108999997377396</G2>
      <G3>0</G3>
      <G4>0</G4>
      <ROCKDENSITY>2.5</ROCKDENSITY>
      <VOD>3217</VOD>
      <PCJ>2.06299996376038</PCJ>
      <PEQ>1.00199997425079</PEQ>
      <ESH>1.15600001811981</ESH>
      <EST>0.324000000953674</EST>
      <EG>1.04999995231628</EG>
      <DCRITICAL>60.0559997558594</DCRITICAL>
      <CALCVERSION> 2.512</CALCVERSION>
    </EXPLCPEXREC>
    <EXPLCPEXREC>
      <PK_EXPLCPEXID>4</PK_EXPLCPEXID>
      <YM>5</YM>
      <DIAM>141.285995483398</DIAM>
      <G0>1.33000004291534</G0>
      <G1>0.474999994039536</G1>
      <G2>0.108999997377396</G2>
      <G3>0</G3>
      <G4>0</G4>
      <ROCKDENSITY>2.5</ROCKDENSITY>
      <VOD>3622</VOD>
      <PCJ>2.68199992179871</PCJ>
      <PEQ>1.01199996471405</PEQ>
      <ESH>1.2039999961853</ESH>
      <EST>0.337000012397766</EST>
      <EG>1.06700003147125</EG>
      <DCRITICAL>60.0559997558594</DCRITICAL>
      <CALCVERSION> 2.512</CALCVERSION>
    </EXPLCPEXREC>
    <EXPLCPEXREC>
      <PK_EXPLCPEXID>5</PK_EXPLCPEXID>
      <YM>5</YM>
      <DIAM>181.429000854492</DIAM>
      <G0>1.33000004291534</G0>
      <G1>0.474999994039536</G1>
      <G2>0.108999997377396</G2>
      <G3>0</G3>
      <G4>0</G4>
      <ROCKDENSITY>2.5</ROCKDENSITY>
      <VOD>3851</VOD>
      <PCJ>3.06299996376038</PCJ>
      <PEQ>1.01499998569488</PEQ>
      <ESH>1.19599997997284</ESH>
      <EST>0.340999990701675</EST>
      <EG>1.09099996089935</EG>
      <DCRITICAL>60.0559997558594</DCRITICAL>
      <CALCVERSION> 2.512</CALCVERSION>
    </EXPLCPEXREC>
    <EXPLCPEXREC>
      <PK_EXPLCPEXID>6</PK_EXPLCPEXID>
      <YM>5</YM>
      <DIAM>221.570999145508</DIAM>
      <G0>1.33000004291534</G0>
      <G1>0.474999994039536</G1>
      <G2>0.108999997377396</G2>
      <G3>0</G3>
      <G4>0</G4>
      <ROCKDENSITY>2.5</ROCKDENSITY>
      <VOD>4008</VOD>
      <PCJ>3.33699989318848</PCJ>
      <PEQ>1.01800000667572</PEQ>
      <ESH>1.182000041008</ESH>
      <EST>0.34400001168251</EST>
      <EG>1.10699999332428</EG>
      <DCRITICAL>60.0559997558594</DCRITICAL>
      <CALCVERSION> 2.512</CALCVERSION>
    </EXPLCPEXREC>
    <EXPLCPEXREC>
      <PK_EXPLCPEXID>7</PK_EXPLCPEXID>
      <YM>5</YM>
      <DIAM>261.713989257813</DIAM>
      <G0>1.33000004291534</G0>
      <G1>0.474999994039536</G1>
      <G2>0.108999997377396</G2>
      <G3>0</G3>
      <G4>0</G4>
      <ROCKDENSITY>2.5</ROCKDENSITY>
      <VOD>4116</VOD>
      <PCJ>3.5329999923706</PCJ>
      <PEQ>1.02100002765655</PEQ>
      <ESH>1.16600000858307</ESH>
      <EST>0.345999985933304</EST>
      <EG>1.12399995326996</EG>
      <DCRITICAL>60.0559997558594</DCRITICAL>
      <CALCVERSION> 2.512</CALCVERSION>
    </EXPLCPEXREC>
    <EXPLCPEXREC>
      <PK_EXPLCPEXID>8</PK_EXPLCPEXID>
      <YM>5</YM>
      <DIAM>301.856994628906</DIAM>
      <G0>1.33000004291534</G0>
      <G1>0.474999994039536</G1>
      <G2>0.108999997377396</G2>
      <G3>0</G3>
      <G4>0</G4>
      <ROCKDENSITY>2.5</ROCKDENSITY>
      <VOD>4197</VOD>
      <PCJ>3.68199992179871</PCJ>
      <PEQ>1.02400004863739</PEQ>
      <ESH>1.14900004863739</ESH>
      <EST>0.349000006914139</EST>
      <EG>1.14100003242493</EG>
      <DCRITICAL>60.0559997558594</DCRITICAL>
      <CALCVERSION> 2.512</CALCVERSION>
    </EXPLCPEXREC>
    <EXPLCPEXREC>
      <PK_EXPLCPEXID>9</PK_EXPLCPEXID>
      <YM>5</YM>
      <DIAM>342</DIAM>
      <G0>1.33000004291534</G0>
      <G1>0.474999994039536</G1>
      <G2>0.108999997377396</G2>
      <G3>0</G3>
      <G4>0</G4>
      <ROCKDENSITY>2.5</ROCKDENSITY>
      <VOD>4261</VOD>
      <PCJ>3.80299997329712</PCJ>
      <PEQ>1.02699995040894</PEQ>
      <ESH>1.13999998569488</ESH>
      <EST>0.351000010967255</EST>
      <EG>1.14999997615814</EG>
      <DCRITICAL>60.0559997558594</DCRITICAL>
      <CALCVERSION> 2.512</CALCVERSION>
    </EXPLCPEXREC>
    <EXPLCPEXREC>
      <PK_EXPLCPEXID>10</PK_EXPLCPEXID>
      <YM>20</YM>
      <DIAM>61</DIAM>
      <G0>1.33000004291534</G0>
      <G1>0.474999994039536</G1>
      <G2>0.108999997377396</G2>
      <G3>0</G3>
      <G4>0</G4>
      <ROCKDENSITY>2.5</ROCKDENSITY>
      <VOD>3090</VOD>
      <PCJ>1.88499999046326</PCJ>
      <PEQ>1.88699996471405</PEQ>
      <ESH>0.813000023365021</ESH>
      <EST>0.219999998807907</EST>
      <EG>1.47000002861023</EG>
      <DCRITICAL>38.5660018920898</DCRITICAL>
      <CALCVERSION> 2.512</CALCVERSION>
    </EXPLCPEXREC>
    <EXPLCPEXREC>
      <PK_EXPLCPEXID>11</PK_EXPLCPEXID>
      <YM>20</YM>
      <DIAM>101.142997741699</DIAM>
      <G0>1.33000004291534</G0>
      <G1>0.474999994039536</G1>
      <G2>0.108999997377396</G2>
      <G3>0</G3>
      <G4>0</G4>
      <ROCKDENSITY>2.5</ROCKDENSITY>
      <VOD>3728</VOD>
      <PCJ>2.85500001907349</PCJ>
      <PEQ>1.8309999704361</PEQ>
      <ESH>0.864000022411346</ESH>
      <EST>0.225999996066093</EST>
      <EG>1.40400004386902</EG>
      <DCRITICAL>38.5660018920898</DCRITICAL>
      <CALCVERSION> 2.512</CALCVERSION>
    </EXPLCPEXREC>
    <EXPLCPEXREC>
      <PK_EXPLCPEXID>12</PK_EXPLCPEXID>
      <YM>20</YM>
      <DIAM>141.285995483398</DIAM>
      <G0>1.33000004291534</G0>
      <G1>0.474999994039536</G1>
      <G2>0.108999997377396</G2>
      <G3>0</G3>
      <G4>0</G4>
      <ROCKDENSITY>2.5</ROCKDENSITY>
      <VOD>4012</VOD>
      <PCJ>3.34500002861023</PCJ>
      <PEQ>1.79999995231628</PEQ>
      <ESH>0.833999991416931</ESH>
      <EST>0.223000004887581</EST>
      <EG>1.4539999961853</EG>
      <DCRITICAL>38.5660018920898</DCRITICAL>
      <CALCVERSION> 2.512</CALCVERSION>
    </EXPLCPEXREC>
    <EXPLCPEXREC>
      <PK_EXPLCPEXID>13</PK_EXPLCPEXID>
      <YM>20</YM>
      <DIAM>181.429000854492</DIAM>
      <G0>1.33000004291534</G0>
      <G1>0.474999994039536</G1>
      <G2>0.108999997377396</G2>
      <G3>0</G3>
      <G4>0</G4>
      <ROCKDENSITY>2.5</ROCKDENSITY>
      <VOD>4175</VOD>
      <PCJ>3.64100003242493</PCJ>
      <PEQ>1.78799998760223</PEQ>
      <ESH>0.801999986171722</ESH>
      <EST>0.222000002861023</EST>
      <EG>1.48699998855591</EG>
      <DCRITICAL>38.5660018920898</DCRITICAL>
      <CALCVERSION> 2.512</CALCVERSION>
    </EXPLCPEXREC>
    <EXPLCPEXREC>
      <PK_EXPLCPEXID>14</PK_EXPLCPEXID>
      <YM>20</YM>
      <DIAM>221.570999145508</DIAM>
      <G0>1.33000004291534</G0>
      <G1>0.474999994039536</G1>
      <G2>0.108999997377396</G2>
      <G3>0</G3>
      <G4>0</G4>
      <ROCKDENSITY>2.5</ROCKDENSITY>
      <VOD>4281</VOD>
      <PCJ>3.83999991416931</PCJ>
      <PEQ>1.78400003910065</PEQ>
      <ESH>0.778999984264374</ESH>
      <EST>0.222000002861023</EST>
      <EG>1.50300002098083</EG>
      <DCRITICAL>38.5660018920898</DCRITICAL>
      <CALCVERSION> 2.512</CALCVERSION>
    </EXPLCPEXREC>
    <EXPLCPEXREC>
      <PK_EXPLCPEXID>15</PK_EXPLCPEXID>
      <YM>20</YM>
      <DIAM>261.713989257813</DIAM>
      <G0>1.33000004291534</G0>
      <G1>0.474999994039536</G1>
      <G2>0.108999997377396</G2>
      <G3>0</G3>
      <G4>0</G4>
      <ROCKDENSITY>2.5</ROCKDENSITY>
      <VOD>4356</VOD>
      <PCJ>3.98399996757507</PCJ>
      <PEQ>1.78400003910065</PEQ>
      <ESH>0.759999990463257</ESH>
      <EST>0.222000002861023</EST>
      <EG>1.51499998569489</EG>
      <DCRITICAL>38.5660018920898</DCRITICAL>
      <CALCVERSION> 2.512</CALCVERSION>
    </EXPLCPEXREC>
    <EXPLCPEXREC>
      <PK_EXPLCPEXID>16</PK_EXPLCPEXID>
      <YM>20</YM>
      <DIAM>301.856994628906</DIAM>
      <G0>1.33000004291534</G0>
      <G1>0.474999994039536</G1>
      <G2>0.108999997377396</G2>
      <G3>0</G3>
      <G4>0</G4>
      <ROCKDENSITY>2.5</ROCKDENSITY>
      <VOD>4411</VOD>
      <PCJ>4.0920000076294</PCJ>
      <PEQ>1.7849999666214</PEQ>
      <ESH>0.744000017642975</ESH>
      <EST>0.223000004887581</EST>
      <EG>1.52400004863739</EG>
      <DCRITICAL>38.5660018920898</DCRITICAL>
      <CALCVERSION> 2.512</CALCVERSION>
    </EXPLCPEXREC>
    <EXPLCPEXREC>
      <PK_EXPLCPEXID>17</PK_EXPLCPEXID>
      <YM>20</YM>
      <DIAM>342</DIAM>
      <G0>1.33000004291534</G0>
      <G1>0.474999994039536</G1>
      <G2>0.108999997377396</G2>
      <G3>0</G3>
      <G4>0</G4>
      <ROCKDENSITY>2.5</ROCKDENSITY>
      <VOD>4454</VOD>
      <PCJ>4.17600011825562</PCJ>
      <PEQ>1.78600001335144</PEQ>
      <ESH>0.730000019073486</ESH>
      <EST>0.223000004887581</EST>
      <EG>1.53100001811981</EG>
      <DCRITICAL>38.5660018920898</DCRITICAL>
      <CALCVERSION> 2.512</CALCVERSION>
    </EXPLCPEXREC>
    <EXPLCPEXREC>
      <PK_EXPLCPEXID>18</PK_EXPLCPEXID>
      <YM>40</YM>
      <DIAM>61</DIAM>
      <G0>1.33000004291534</G0>
      <G1>0.474999994039536</G1>
      <G2>0.108999997377396</G2>
      <G3>0</G3>
      <G4>0</G4>
      <ROCKDENSITY>2.5</ROCKDENSITY>
      <VOD>3568</VOD>
      <PCJ>2.59500002861023</PCJ>
      <PEQ>2.25099992752075</PEQ>
      <ESH>0.758000016212463</ESH>
      <EST>0.194999992847443</EST>
      <EG>1.39300000667572</EG>
      <DCRITICAL>26.9389991760254</DCRITICAL>
      <CALCVERSION> 2.512</CALCVERSION>
    </EXPLCPEXREC>
    <EXPLCPEXREC>
      <PK_EXPLCPEXID>19</PK_EXPLCPEXID>
      <YM>40</YM>
      <DIAM>101.142997741699</DIAM>
      <G0>1.33000004291534</G0>
      <G1>0.474999994039536</G1>
      <G2>0.108999997377396</G2>
      <G3>0</G3>
      <G4>0</G4>
      <ROCKDENSITY>2.5</ROCKDENSITY>
      <VOD>4035</VOD>
      <PCJ>3.38599991798401</PCJ>
      <PEQ>2.15000009536743</PEQ>
      <ESH>0.722000002861023</ESH>
      <EST>0.187999993562698</EST>
      <EG>1.53999996185303</EG>
      <DCRITICAL>26.9389991760254</DCRITICAL>
      <CALCVERSION> 2.512</CALCVERSION>
    </EXPLCPEXREC>
    <EXPLCPEXREC>
      <PK_EXPLCPEXID>20</PK_EXPLCPEXID>
      <YM>40</YM>
      <DIAM>141.285995483398</DIAM>
      <G0>1.33000004291534</G0>
      <G1>0.474999994039536</G1>
      <G2>0.108999997377396</G2>
      <G3>0</G3>
      <G4>0</G4>
      <ROCKDENSITY>2.5</ROCKDENSITY>
      <VOD>4243</VOD>
      <PCJ>3.76900005340576</PCJ>
      <PEQ>2.11199998855591</PEQ>
      <ESH>0.679000020027161</ESH>
      <EST>0.184000000357628</EST>
      <EG>1.58000004291534</EG>
      <DCRITICAL>26.9389991760254</DCRITICAL>
      <CALCVERSION> 2.512</CALCVERSION>
    </EXPLCPEXREC>
    <EXPLCPEXREC>
      <PK_EXPLCPEXID>21</PK_EXPLCPEXID>
      <YM>40</YM>
      <DIAM>181.429000854492</DIAM>
      <G0>1.33000004291534</G0>
      <G1>0.474999994039536</G1>
      <G2>0.108999997377396</G2>
      <G3>0</G3>
      <G4>0</G4>
      <ROCKDENSITY>2.5</ROCKDENSITY>
      <VOD>4361</VOD>
      <PCJ>3.99399995803833</PCJ>
      <PEQ>2.09999990463257</PEQ>
      <ESH>0.648000001907349</ESH>
      <EST>0.18299999833107</EST>
      <EG>1.60199999809265</EG>
      <DCRITICAL>26.9389991760254</DCRITICAL>
      <CALCVERSION> 2.512</CALCVERSION>
    </EXPLCPEXREC>
    <EXPLCPEXREC>
      <PK_EXPLCPEXID>22</PK_EXPLCPEXID>
      <YM>40</YM>
      <DIAM>221.570999145508</DIAM>
      <G0>1.33000004291534</G0>
      <G1>0.474999994039536</G1>
      <G2>0.108999997377396</G2>
      <G3>0</G3>
      <G4>0</G4>
      <ROCKDENSITY>2.5</ROCKDENSITY>
      <VOD>4437</VOD>
      <PCJ>4.14200019836426</PCJ>
      <PEQ>2.09500002861023</PEQ>
      <ESH>0.621999979019165</ESH>
      <EST>0.18299999833107</EST>
      <EG>1.61600005626678</EG>
      <DCRITICAL>26.9389991760254</DCRITICAL>
      <CALCVERSION> 2.512</CALCVERSION>
    </EXPLCPEXREC>
    <EXPLCPEXREC>
      <PK_EXPLCPEXID>23</PK_EXPLCPEXID>
      <YM>40</YM>
      <DIAM>261.713989257813</DIAM>
      <G0>1.33000004291534</G0>
      <G1>0.474999994039536</G1>
      <G2>0.108999997377396</G2>
      <G3>0</G3>
      <G4>0</G4>
      <ROCKDENSITY>2.5</ROCKDENSITY>
      <VOD>4491</VOD>
      <PCJ>4.25</PCJ>
      <PEQ>2.09400010108948</PEQ>
      <ESH>0.611000001430511</ESH>
      <EST>0.18299999833107</EST>
      <EG>1.62600004673004</EG>
      <DCRITICAL>26.9389991760254</DCRITICAL>
      <CALCVERSION> 2.512</CALCVERSION>
    </EXPLCPEXREC>
    <EXPLCPEXREC>
      <PK_EXPLCPEXID>24</PK_EXPLCPEXID>
      <YM>40</YM>
      <DIAM>301.856994628906</DIAM>
      <G0>1.33000004291534</G0>
      <G1>0.474999994039536</G1>
      <G2>0.108999997377396</G2>
      <G3>0</G3>
      <G4>0</G4>
      <ROCKDENSITY>2.5</ROCKDENSITY>
      <VOD>4530</VOD>
      <PCJ>4.3289999961853</PCJ>
      <PEQ>2.09400010108948</PEQ>
      <ESH>0.597000002861023</ESH>
      <EST>0.184000000357628</EST>
      <EG>1.63399994373322</EG>
      <DCRITICAL>26.9389991760254</DCRITICAL>
      <CALCVERSION> 2.512</CALCVERSION>
    </EXPLCPEXREC>
    <EXPLCPEXREC>
      <PK_EXPLCPEXID>25</PK_EXPLCPEXID>
      <YM>40</YM>
      <DIAM>342</DIAM>
      <G0>1.33000004291534</G0>
      <G1>0.474999994039536</G1>
      <G2>0.108999997377396</G2>
      <G3>0</G3>
      <G4>0</G4>
      <ROCKDENSITY>2.5</ROCKDENSITY>
      <VOD>4561</VOD>
      <PCJ>4.38899993896484</PCJ>
      <PEQ>2.09299993515015</PEQ>
      <ESH>0.582000017166138</ESH>
      <EST>0.184000000357628</EST>
      <EG>1.63999998569489</EG>
      <DCRITICAL>26.9389991760254</DCRITICAL>
      <CALCVERSION> 2.512</CALCVERSION>
    </EXPLCPEXREC>
    <EXPLCPEXREC>
      <PK_EXPLCPEXID>26</PK_EXPLCPEXID>
      <YM>75</YM>
      <DIAM>61</DIAM>
      <G0>1.33000004291534</G0>
      <G1>0.474999994039536</G1>
      <G2>0.108999997377396</G2>
      <G3>0</G3>
      <G4>0</G4>
      <ROCKDENSITY>2.5</ROCKDENSITY>
      <VOD>3614</VOD>
      <PCJ>2.66799998283386</PCJ>
      <PEQ>3.10500001907349</PEQ>
      <ESH>0.592000007629395</ESH>
      <EST>0.150000005960464</EST>
      <EG>1.39400005340576</EG>
      <DCRITICAL>25.871000289917</DCRITICAL>
      <CALCVERSION> 2.512</CALCVERSION>
    </EXPLCPEXREC>
    <EXPLCPEXREC>
      <PK_EXPLCPEXID>27</PK_EXPLCPEXID>
      <YM>75</YM>
      <DIAM>101.142997741699</DIAM>
      <G0>1.33000004291534</G0>
      <G1>0.474999994039536</G1>
      <G2>0.108999997377396</G2>
      <G3>0</G3>
      <G4>0</G4>
      <ROCKDENSITY>2.5</ROCKDENSITY>
      <VOD>4065</VOD>
      <PCJ>3.43899989128113</PCJ>
      <PEQ>2.85899996757507</PEQ>
      <ESH>0.556999981403351</ESH>
      <EST>0.140000000596046</EST>
      <EG>1.62000000476837</EG>
      <DCRITICAL>25.871000289917</DCRITICAL>
      <CALCVERSION> 2.512</CALCVERSION>
    </EXPLCPEXREC>
    <EXPLCPEXREC>
      <PK_EXPLCPEXID>28</PK_EXPLCPEXID>
      <YM>75</YM>
      <DIAM>141.285995483398</DIAM>
      <G0>1.33000004291534</G0>
      <G1>0.474999994039536</G1>
      <G2>0.108999997377396</G2>
      <G3>0</G3>
      <G4>0</G4>
      <ROCKDENSITY>2.5</ROCKDENSITY>
      <VOD>4265</VOD>
      <PCJ>3.80999994277954</PCJ>
      <PEQ>2.74200010299683</PEQ>
      <ESH>0.514999985694885</ESH>
      <EST>0.133000001311302</EST>
      <EG>1.68900001049042</EG>
      <DCRITICAL>25.871000289917</DCRITICAL>
      <CALCVERSION> 2.512</CALCVERSION>
    </EXPLCPEXREC>
    <EXPLCPEXREC>
      <PK_EXPLCPEXID>29</PK_EXPLCPEXID>
      <YM>75</YM>
      <DIAM>181.429000854492</DIAM>
      <G0>1.33000004291534</G0>
      <G1>0.474999994039536</G1>
      <G2>0.108999997377396</G2>
      <G3>0</G3>
      <G4>0</G4>
      <ROCKDENSITY>2.5</ROCKDENSITY>
      <VOD>4379</VOD>
      <PCJ>4.02799987792969</PCJ>
      <PEQ>2.68799996376038</PEQ>
      <ESH>0.483999997377396</ESH>
      <EST>0.12899999320507</EST>
      <EG>1.71599996089935</EG>
      <DCRITICAL>25.871000289917</DCRITICAL>
      <CALCVERSION> 2.512</CALCVERSION>
    </EXPLCPEXREC>
    <EXPLCPEXREC>
      <PK_EXPLCPEXID>30</PK_EXPLCPEXID>
      <YM>75</YM>
      <DIAM>221.570999145508</DIAM>
      <G0>1.33000004291534</G0>
      <G1>0.474999994039536</G1>
      <G2>0.108999997377396</G2>
      <G3>0</G3>
      <G4>0</G4>
      <ROCKDENSITY>2.5</ROCKDENSITY>
      <VOD>4452</VOD>
      <PCJ>4.17199993133545</PCJ>
      <PEQ>2.66100001335144</PEQ>
      <ESH>0.458999991416931</ESH>
      <EST>0.127000004053116</EST>
      <EG>1.73300004005432</EG>
      <DCRITICAL>25.871000289917</DCRITICAL>
      <CALCVERSION> 2.512</CALCVERSION>
    </EXPLCPEXREC>
    <EXPLCPEXREC>
      <PK_EXPLCPEXID>31</PK_EXPLCPEXID>
      <YM>75</YM>
      <DIAM>261.713989257813</DIAM>
      <G0>1.33000004291534</G0>
      <G1>0.474999994039536</G1>
      <G2>0.108999997377396</G2>
      <G3>0</G3>
      <G4>0</G4>
      <ROCKDENSITY>2.5</ROCKDENSITY>
      <VOD>4503</VOD>
      <PCJ>4.27500009536743</PCJ>
      <PEQ>2.6470000743866</PEQ>
      <ESH>0.446000009775162</ESH>
      <EST>0.126000002026558</EST>
      <EG>1.74399995803833</EG>
      <DCRITICAL>25.871000289917</DCRITICAL>
      <CALCVERSION> 2.512</CALCVERSION>
    </EXPLCPEXREC>
    <EXPLCPEXREC>
      <PK_EXPLCPEXID>32</PK_EXPLCPEXID>
      <YM>75</YM>
      <DIAM>301.856994628906</DIAM>
      <G0>1.33000004291534</G0>
      <G1>0.474999994039536</G1>
      <G2>0.108999997377396</G2>
      <G3>0</G3>
      <G4>0</G4>
      <ROCKDENSITY>2.5</ROCKDENSITY>
      <VOD>4541</VOD>
      <PCJ>4.35099983215332</PCJ>
      <PEQ>2.63800001144409</PEQ>
      <ESH>0.430999994277954</ESH>
      <EST>0.126000002026558</EST>
      <EG>1.75300002098083</EG>
      <DCRITICAL>25.871000289917</DCRITICAL>
      <CALCVERSION> 2.512</CALCVERSION>
    </EXPLCPEXREC>
    <EXPLCPEXREC>
      <PK_EXPLCPEXID>33</PK_EXPLCPEXID>
      <YM>75</YM>
      <DIAM>342</DIAM>
      <G0>1.33000004291534</G0>
      <G1>0.474999994039536</G1>
      <G2>0.108999997377396</G2>
      <G3>0</G3>
      <G4>0</G4>
      <ROCKDENSITY>2.5</ROCKDENSITY>
      <VOD>4571</VOD>
      <PCJ>4.40999984741211</PCJ>
      <PEQ>2.63199996948242</PEQ>
      <ESH>0.419999986886978</ESH>
      <EST>0.125</EST>
      <EG>1.75899994373322</EG>
      <DCRITICAL>25.871000289917</DCRITICAL>
      <CALCVERSION> 2.512</CALCVERSION>
    </EXPLCPEXREC>
    <EXPLCPEXREC>
      <PK_EXPLCPEXID>34</PK_EXPLCPEXID>
      <YM>120</YM>
      <DIAM>61</DIAM>
      <G0>1.33000004291534</G0>
      <G1>0.474999994039536</G1>
      <G2>0.108999997377396</G2>
      <G3>0</G3>
      <G4>0</G4>
      <ROCKDENSITY>2.5</ROCKDENSITY>
      <VOD>3877</VOD>
      <PCJ>3.10700011253357</PCJ>
      <PEQ>3.49399995803833</PEQ>
      <ESH>0.504999995231628</ESH>
      <EST>0.126000002026558</EST>
      <EG>1.51199996471405</EG>
      <DCRITICAL>19.8430004119873</DCRITICAL>
      <CALCVERSION> 2.512</CALCVERSION>
    </EXPLCPEXREC>
    <EXPLCPEXREC>
      <PK_EXPLCPEXID>35</PK_EXPLCPEXID>
      <YM>120</YM>
      <DIAM>101.142997741699</DIAM>
      <G0>1.33000004291534</G0>
      <G1>0.474999994039536</G1>
      <G2>0.108999997377396</G2>
      <G3>0</G3>
      <G4>0</G4>
      <ROCKDENSITY>2.5</ROCKDENSITY>
      <VOD>4233</VOD>
      <PCJ>3.74900007247925</PCJ>
      <PEQ>3.17799997329712</PEQ>
      <ESH>0.45100000500679</ESH>
      <EST>0.112999998033047</EST>
      <EG>1.70700001716614</EG>
      <DCRITICAL>19.8430004119873</DCRITICAL>
      <CALCVERSION> 2.512</CALCVERSION>
    </EXPLCPEXREC>
    <EXPLCPEXREC>
      <PK_EXPLCPEXID>36</PK_EXPLCPEXID>
      <YM>120</YM>
      <DIAM>141.285995483398</DIAM>
      <G0>1.33000004291534</G0>
      <G1>0.474999994039536</G1>
      <G2>0.108999997377396</G2>
      <G3>0</G3>
      <G4>0</G4>
      <ROCKDENSITY>2.5</ROCKDENSITY>
      <VOD>4389</VOD>
      <PCJ>4.04899978637695</PCJ>
      <PEQ>3.04099988937378</PEQ>
      <ESH>0.409999996423721</ESH>
      <EST>0.105999998748302</EST>
      <EG>1.76199996471405</EG>
      <DCRITICAL>19.8430004119873</DCRITICAL>
      <CALCVERSION> 2.512</CALCVERSION>
    </EXPLCPEXREC>
    <EXPLCPEXREC>
      <PK_EXPLCPEXID>37</PK_EXPLCPEXID>
      <YM>120</YM>
      <DIAM>181.429000854492</DIAM>
      <G0>1.33000004291534</G0>
      <G1>0.474999994039536</G1>
      <G2>0.108999997377396</G2>
      <G3>0</G3>
      <G4>0</G4>
      <ROCKDENSITY>2.5</ROCKDENSITY>
      <VOD>4478</VOD>
      <PCJ>4.22300004959106</PCJ>
      <PEQ>2.97900009155273</PEQ>
      <ESH>0.382999986410141</ESH>
      <EST>0.103000000119209</EST>
      <EG>1.78400003910065</EG>
      <DCRITICAL>19.8430004119873</DCRITICAL>
      <CALCVERSION> 2.512</CALCVERSION>
    </EXPLCPEXREC>
    <EXPLCPEXREC>
      <PK_EXPLCPEXID>38</PK_EXPLCPEXID>
      <YM>120</YM>
      <DIAM>221.570999145508</DIAM>
      <G0>1.33000004291534</G0>
      <G1>0.474999994039536</G1>
      <G2>0.108999997377396</G2>
      <G3>0</G3>
      <G4>0</G4>
      <ROCKDENSITY>2.5</ROCKDENSITY>
      <VOD>4534</VOD>
      <PCJ>4.33699989318848</PCJ>
      <PEQ>2.94799995422363</PEQ>
      <ESH>0.363000005483627</ESH>
      <EST>0.101000003516674</EST>
      <EG>1.79799997806549</EG>
      <DCRITICAL>19.8430004119873</DCRITICAL>
      <CALCVERSION> 2.512</CALCVERSION>
    </EXPLCPEXREC>
    <EXPLCPEXREC>
      <PK_EXPLCPEXID>39</PK_EXPLCPEXID>
      <YM>120</YM>
      <DIAM>261.713989257813</DIAM>
      <G0>1.33000004291534</G0>
      <G1>0.474999994039536</G1>
      <G2>0.108999997377396</G2>
      <G3>0</G3>
      <G4>0</G4>
      <ROCKDENSITY>2.5</ROCKDENSITY>
      <VOD>4574</VOD>
      <PCJ>4.41699981689453</PCJ>
      <PEQ>2.9300000667572</PEQ>
      <ESH>0.349000006914139</ESH>
      <EST>0.100000001490116</EST>
      <EG>1.807000041008</EG>
      <DCRITICAL>19.8430004119873</DCRITICAL>
      <CALCVERSION> 2.512</CALCVERSION>
    </EXPLCPEXREC>
    <EXPLCPEXREC>
      <PK_EXPLCPEXID>40</PK_EXPLCPEXID>
      <YM>120</YM>
      <DIAM>301.856994628906</DIAM>
      <G0>1.33000004291534</G0>
      <G1>0.474999994039536</G1>
      <G2>0.108999997377396</G2>
      <G3>0</G3>
      <G4>0</G4>
      <ROCKDENSITY>2.5</ROCKDENSITY>
      <VOD>4603</VOD>
      <PCJ>4.47700023651123</PCJ>
      <PEQ>2.91899991035461</PEQ>
      <ESH>0.342999994754791</ESH>
      <EST>0.100000001490116</EST>
      <EG>1.81500005722046</EG>
      <DCRITICAL>19.8430004119873</DCRITICAL>
      <CALCVERSION> 2.512</CALCVERSION>
    </EXPLCPEXREC>
    <EXPLCPEXREC>
      <PK_EXPLCPEXID>41</PK_EXPLCPEXID>
      <YM>120</YM>
      <DIAM>342</DIAM>
      <G0>1.33000004291534</G0>
      <G1>0.474999994039536</G1>
      <G2>0.108999997377396</G2>
      <G3>0</G3>
      <G4>0</G4>
      <ROCKDENSITY>2.5</ROCKDENSITY>
      <VOD>4626</VOD>
      <PCJ>4.52400016784668</PCJ>
      <PEQ>2.91199994087219</PEQ>
      <ESH>0.335999995470047</ESH>
      <EST>0.098999999463558</EST>
      <EG>1.82000005245209</EG>
      <DCRITICAL>19.8430004119873</DCRITICAL>
      <CALCVERSION> 2.512</CALCVERSION>
    </EXPLCPEXREC>
    <EXPLCPEXREC>
      <PK_EXPLCPEXID>42</PK_EXPLCPEXID>
      <YM>150</YM>
      <DIAM>61</DIAM>
      <G0>1.33000004291534</G0>
      <G1>0.474999994039536</G1>
      <G2>0.108999997377396</G2>
      <G3>0</G3>
      <G4>0</G4>
      <ROCKDENSITY>2.5</ROCKDENSITY>
      <VOD>4137</VOD>
      <PCJ>3.57100009918213</PCJ>
      <PEQ>3.45499992370605</PEQ>
      <ESH>0.446999996900558</ESH>
      <EST>0.109999999403954</EST>
      <EG>1.65199995040894</EG>
      <DCRITICAL>14.1520004272461</DCRITICAL>
      <CALCVERSION> 2.512</CALCVERSION>
    </EXPLCPEXREC>
    <EXPLCPEXREC>
      <PK_EXPLCPEXID>43</PK_EXPLCPEXID>
      <YM>150</YM>
      <DIAM>101.142997741699</DIAM>
      <G0>1.33000004291534</G0>
      <G1>0.474999994039536</G1>
      <G2>0.108999997377396</G2>
      <G3>0</G3>
      <G4>0</G4>
      <ROCKDENSITY>2.5</ROCKDENSITY>
      <VOD>4395</VOD>
      <PCJ>4.05999994277954</PCJ>
      <PEQ>3.17600011825561</PEQ>
      <ESH>0.384999990463257</ESH>
      <EST>0.097999997437</EST>
      <EG>1.77499997615814</EG>
      <DCRITICAL>14.1520004272461</DCRITICAL>
      <CALCVERSION> 2.512</CALCVERSION>
    </EXPLCPEXREC>
    <EXPLCPEXREC>
      <PK_EXPLCPEXID>44</PK_EXPLCPEXID>
      <YM>150</YM>
      <DIAM>141.285995483398</DIAM>
      <G0>1.33000004291534</G0>
      <G1>0.474999994039536</G1>
      <G2>0.108999997377396</G2>
      <G3>0</G3>
      <G4>0</G4>
      <ROCKDENSITY>2.5</ROCKDENSITY>
      <VOD>4508</VOD>
      <PCJ>4.28399991989136</PCJ>
      <PEQ>3.08200001716614</PEQ>
      <ESH>0.349999994039536</ESH>
      <EST>0.093999996781349</EST>
      <EG>1.80599999427795</EG>
      <DCRITICAL>14.1520004272461</DCRITICAL>
      <CALCVERSION> 2.512</CALCVERSION>
    </EXPLCPEXREC>
    <EXPLCPEXREC>
      <PK_EXPLCPEXID>45</PK_EXPLCPEXID>
      <YM>150</YM>
      <DIAM>181.429000854492</DIAM>
      <G0>1.33000004291534</G0>
      <G1>0.474999994039536</G1>
      <G2>0.108999997377396</G2>
      <G3>0</G3>
      <G4>0</G4>
      <ROCKDENSITY>2.5</ROCKDENSITY>
      <VOD>4571</VOD>
      <PCJ>4.41099977493286</PCJ>
      <PEQ>3.04200005531311</PEQ>
      <ESH>0.32600000500679</ESH>
      <EST>0.092000000178814</EST>
      <EG>1.82099997997284</EG>
      <DCRITICAL>14.1520004272461</DCRITICAL>
      <CALCVERSION> 2.512</CALCVERSION>
    </EXPLCPEXREC>
    <EXPLCPEXREC>
      <PK_EXPLCPEXID>46</PK_EXPLCPEXID>
      <YM>150</YM>
      <DIAM>221.570999145508</DIAM>
      <G0>1.33000004291534</G0>
      <G1>0.474999994039536</G1>
      <G2>0.108999997377396</G2>
      <G3>0</G3>
      <G4>0</G4>
      <ROCKDENSITY>2.5</ROCKDENSITY>
      <VOD>4612</VOD>
      <PCJ>4.49499988555908</PCJ>
      <PEQ>3.02300000190735</PEQ>
      <ESH>0.317999988794327</ESH>
      <EST>0.092000000178814</EST>
      <EG>1.8309999704361</EG>
      <DCRITICAL>14.1520004272461</DCRITICAL>
      <CALCVERSION> 2.512</CALCVERSION>
    </EXPLCPEXREC>
    <EXPLCPEXREC>
      <PK_EXPLCPEXID>47</PK_EXPLCPEXID>
      <YM>150</YM>
      <DIAM>261.713989257813</DIAM>
      <G0>1.33000004291534</G0>
      <G1>0.474999994039536</G1>
      <G2>0.108999997377396</G2>
      <G3>0</G3>
      <G4>0</G4>
      <ROCKDENSITY>2.5</ROCKDENSITY>
      <VOD>4640</VOD>
      <PCJ>4.55299997329712</PCJ>
      <PEQ>3.01099991798401</PEQ>
      <ESH>0.305999994277954</ESH>
      <EST>0.090999998152256</EST>
      <EG>1.83899998664856</EG>
      <DCRITICAL>14.1520004272461</DCRITICAL>
      <CALCVERSION> 2.512</CALCVERSION>
    </EXPLCPEXREC>
    <EXPLCPEXREC>
      <PK_EXPLCPEXID>48</PK_EXPLCPEXID>
      <YM>150</YM>
      <DIAM>301.856994628906</DIAM>
      <G0>1.33000004291534</G0>
      <G1>0.474999994039536</G1>
      <G2>0.108999997377396</G2>
      <G3>0</G3>
      <G4>0</G4>
      <ROCKDENSITY>2.5</ROCKDENSITY>
      <VOD>4661</VOD>
      <PCJ>4.59600019454956</PCJ>
      <PEQ>3.00200009346008</PEQ>
      <ESH>0.296000003814697</ESH>
      <EST>0.090999998152256</EST>
      <EG>1.84399998188019</EG>
      <DCRITICAL>14.1520004272461</DCRITICAL>
      <CALCVERSION> 2.512</CALCVERSION>
    </EXPLCPEXREC>
    <EXPLCPEXREC>
      <PK_EXPLCPEXID>49</PK_EXPLCPEXID>
      <YM>150</YM>
      <DIAM>342</DIAM>
      <G0>1.33000004291534</G0>
      <G1>0.474999994039536</G1>
      <G2>0.108999997377396</G2>
      <G3>0</G3>
      <G4>0</G4>
      <ROCKDENSITY>2.5</ROCKDENSITY>
      <VOD>4677</VOD>
      <PCJ>4.62900018692017</PCJ>
      <PEQ>2.99600005149841</PEQ>
      <ESH>0.28600001335144</ESH>
      <EST>0.090000003576279</EST>
      <EG>1.84800004959106</EG>
      <DCRITICAL>14.1520004272461</DCRITICAL>
      <CALCVERSION> 2.512</CALCVERSION>
    </EXPLCPEXREC>
    <EXPLCPEXREC>
      <PK_EXPLCPEXID>50</PK_EXPLCPEXID>
      <YM>210</YM>
      <DIAM>61</DIAM>
      <G0>1.33000004291534</G0>
      <G1>0.474999994039536</G1>
      <G2>0.108999997377396</G2>
      <G3>0</G3>
      <G4>0</G4>
      <ROCKDENSITY>2.5</ROCKDENSITY>
      <VOD>4150</VOD>
      <PCJ>3.59599995613098</PCJ>
      <PEQ>3.95199990272522</PEQ>
      <ESH>0.386000007390976</ESH>
      <EST>0.093999996781349</EST>
      <EG>1.65299999713898</EG>
      <DCRITICAL>13.8610000610352</DCRITICAL>
      <CALCVERSION> 2.512</CALCVERSION>
    </EXPLCPEXREC>
    <EXPLCPEXREC>
      <PK_EXPLCPEXID>51</PK_EXPLCPEXID>
      <YM>210</YM>
      <DIAM>101.142997741699</DIAM>
      <G0>1.33000004291534</G0>
      <G1>0.474999994039536</G1>
      <G2>0.108999997377396</G2>
      <G3>0</G3>
      <G4>0</G4>
      <ROCKDENSITY>2.5</ROCKDENSITY>
      <VOD>4403</VOD>
      <PCJ>4.07600021362305</PCJ>
      <PEQ>3.55999994277954</PEQ>
      <ESH>0.328000009059906</ESH>
      <EST>0.082000002264976</EST>
      <EG>1.79900002479553</EG>
      <DCRITICAL>13.8610000610352</DCRITICAL>
      <CALCVERSION> 2.512</CALCVERSION>
    </EXPLCPEXREC>
    <EXPLCPEXREC>
      <PK_EXPLCPEXID>52</PK_EXPLCPEXID>
      <YM>210</YM>
      <DIAM>141.285995483398</DIAM>
      <G0>1.33000004291534</G0>
      <G1>0.474999994039536</G1>
      <G2>0.108999997377396</G2>
      <G3>0</G3>
      <G4>0</G4>
      <ROCKDENSITY>2.5</ROCKDENSITY>
      <VOD>4514</VOD>
      <PCJ>4.2960000038147</PCJ>
      <PEQ>3.40199995040894</PEQ>
      <ESH>0.294999986886978</ESH>
      <EST>0.07599999755621</EST>
      <EG>1.83800005912781</EG>
      <DCRITICAL>13.8610000610352</DCRITICAL>
      <CALCVERSION> 2.512</CALCVERSION>
    </EXPLCPEXREC>
    <EXPLCPEXREC>
      <PK_EXPLCPEXID>53</PK_EXPLCPEXID>
      <YM>210</YM>
      <DIAM>181.429000854492</DIAM>
      <G0>1.33000004291534</G0>
      <G1>0.474999994039536</G1>
      <G2>0.108999997377396</G2>
      <G3>0</G3>
      <G4>0</G4>
      <ROCKDENSITY>2.5</ROCKDENSITY>
      <VOD>4576</VOD>
      <PCJ>4.4210000038147</PCJ>
      <PEQ>3.33200001716614</PEQ>
      <ESH>0.273000001907349</ESH>
      <EST>0.074000000953674</EST>
      <EG>1.85399997234345</EG>
      <DCRITICAL>13.8610000610352</DCRITICAL>
      <CALCVERSION> 2.512</CALCVERSION>
    </EXPLCPEXREC>
    <EXPLCPEXREC>
      <PK_EXPLCPEXID>54</PK_EXPLCPEXID>
      <YM>210</YM>
      <DIAM>221.570999145508</DIAM>
      <G0>1.33000004291534</G0>
      <G1>0.474999994039536</G1>
      <G2>0.108999997377396</G2>
      <G3>0</G3>
      <G4>0</G4>
      <ROCKDENSITY>2.5</ROCKDENSITY>
      <VOD>4616</VOD>
      <PCJ>4.50299978256226</PCJ>
      <PEQ>3.29699993133545</PEQ>
      <ESH>0.263000011444092</ESH>
      <EST>0.072999998927116</EST>
      <EG>1.86500000953674</EG>
      <DCRITICAL>13.8610000610352</DCRITICAL>
      <CALCVERSION> 2.512</CALCVERSION>
    </EXPLCPEXREC>
    <EXPLCPEXREC>
      <PK_EXPLCPEXID>55</PK_EXPLCPEXID>
      <YM>210</YM>
      <DIAM>261.713989257813</DIAM>
      <G0>1.33000004291534</G0>
      <G1>0.474999994039536</G1>
      <G2>0.108999997377396</G2>
      <G3>0</G3>
      <G4>0</G4>
      <ROCKDENSITY>2.5</ROCKDENSITY>
      <VOD>4644</VOD>
      <PCJ>4.55999994277954</PCJ>
      <PEQ>3.27500009536743</PEQ>
      <ESH>0.252000004053116</ESH>
      <EST>0.071999996900558</EST>
      <EG>1.87199997901917</EG>
      <DCRITICAL>13.8610000610352</DCRITICAL>
      <CALCVERSION> 2.512</CALCVERSION>
    </EXPLCPEXREC>
    <EXPLCPEXREC>
      <PK_EXPLCPEXID>56</PK_EXPLCPEXID>
      <YM>210</YM>
      <DIAM>301.856994628906</DIAM>
      <G0>1.33000004291534</G0>
      <G1>0.474999994039536</G1>
      <G2>0.108999997377396</G2>
      <G3>0</G3>
      <G4>0</G4>
      <ROCKDENSITY>2.5</ROCKDENSITY>
      <VOD>4664</VOD>
      <PCJ>4.60200023651123</PCJ>
      <PEQ>3.26099991798401</PEQ>
      <ESH>0.24099999666214</ESH>
      <EST>0.071999996900558</EST>
      <EG>1.87699997425079</EG>
      <DCRITICAL>13.8610000610352</DCRITICAL>
      <CALCVERSION> 2.512</CALCVERSION>
    </EXPLCPEXREC>
  </EXPLCPEX>
";
    }
}

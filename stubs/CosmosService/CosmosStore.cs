// Stand-in for the cloud service: what the program has posted, kept in memory for the life of
// the process (sites' products, country products, plans with their holes, notes, hole
// and deck measurements and uploaded files, sites and their configurations, drill data, surface tie-ups
// and actual decks). Every read is answered from what was posted before.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace CosmosService
{
    public class CosmosStore
    {
        private readonly object _lock = new object();
        private readonly Dictionary<string, List<JObject>> _siteProducts = new Dictionary<string, List<JObject>>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, List<JObject>> _countryProducts = new Dictionary<string, List<JObject>>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<Guid, JObject> _plans = new Dictionary<Guid, JObject>();
        private readonly Dictionary<Guid, List<JObject>> _notes = new Dictionary<Guid, List<JObject>>();
        private readonly Dictionary<Guid, List<JObject>> _avmDomains = new Dictionary<Guid, List<JObject>>();
        private readonly Dictionary<Guid, List<JObject>> _avmJobs = new Dictionary<Guid, List<JObject>>();
        private readonly List<JObject> _measurements = new List<JObject>();
        private readonly List<JObject> _deckMeasurements = new List<JObject>();
        private readonly Dictionary<Guid, byte[]> _blobs = new Dictionary<Guid, byte[]>();
        private readonly List<JObject> _files = new List<JObject>();
        private readonly List<JObject> _sites = new List<JObject>();
        private readonly Dictionary<string, JObject> _siteConfigs = new Dictionary<string, JObject>(StringComparer.OrdinalIgnoreCase);

        public object Lock => _lock;

        // ---- products ----

        public void AddProducts(string siteId, string countryCode, JToken body)
        {
            var list = GetList(siteId != null ? _siteProducts : _countryProducts, siteId ?? countryCode ?? "");
            foreach (JObject product in ProductsOf(body))
            {
                if (Value(product, "id") == null)
                    product["id"] = Guid.NewGuid();
                if (Value(product, "dateModified") == null)
                    product["dateModified"] = DateTime.UtcNow;
                list.RemoveAll(p => string.Equals((string)Value(p, "id"), (string)Value(product, "id"), StringComparison.OrdinalIgnoreCase));
                list.Add(product);
            }
        }

        public JObject GetSiteProducts(string siteId, IList<string> productTypes, bool includeDeleted)
        {
            var products = GetList(_siteProducts, siteId)
                .Where(p => includeDeleted || !IsTrue(p, "isDeleted"))
                .Where(p => productTypes.Count == 0 || productTypes.Contains((string)Value(p, "type"), StringComparer.OrdinalIgnoreCase));
            return new JObject { ["products"] = new JArray(products) };
        }

        public JObject GetCountryProducts(string countryCode)
        {
            IEnumerable<JObject> products = countryCode == null
                ? _countryProducts.Values.SelectMany(l => l)
                : GetList(_countryProducts, countryCode);
            return new JObject { ["products"] = new JArray(products.Where(p => !IsTrue(p, "isDeleted"))) };
        }

        private static IEnumerable<JObject> ProductsOf(JToken body)
        {
            if (body is JArray array)
                return array.OfType<JObject>();
            if (body is JObject obj && Value(obj, "products") is JArray inner)
                return inner.OfType<JObject>();
            return body is JObject single ? new[] { single } : new JObject[0];
        }

        // ---- sites ----

        /// <summary>
        /// Adds or replaces sites: each with id, name, type and the products ("control",
        /// "blast_management", ...) its licence holds.
        /// </summary>
        public void AddSites(JToken body)
        {
            IEnumerable<JObject> sites = body is JArray array ? array.OfType<JObject>()
                : body is JObject obj && Value(obj, "sites") is JArray inner ? inner.OfType<JObject>()
                : body is JObject single ? new[] { single } : new JObject[0];
            foreach (JObject site in sites)
            {
                if (Value(site, "id") == null)
                    site["id"] = Guid.NewGuid();
                _sites.RemoveAll(x => (Guid)Value(x, "id") == (Guid)Value(site, "id"));
                _sites.Add(site);
            }
        }

        /// <summary>
        /// The sites of any of the given types that hold any of the given products (no filter
        /// where none are given).
        /// </summary>
        public JObject SiteList(IList<string> siteTypes, IList<string> products, bool includeDeleted)
        {
            var sites = _sites
                .Where(x => includeDeleted || !IsTrue(x, "isDeleted"))
                .Where(x => siteTypes.Count == 0 || siteTypes.Contains((string)Value(x, "type") ?? "", StringComparer.OrdinalIgnoreCase))
                .Where(x => products.Count == 0 || ((Value(x, "products") as JArray) ?? new JArray()).Any(p => products.Contains((string)p, StringComparer.OrdinalIgnoreCase)))
                .Select(x => new JObject { ["id"] = Value(x, "id"), ["name"] = Value(x, "name"), ["type"] = Value(x, "type") });
            return new JObject { ["sites"] = new JArray(sites) };
        }

        public JObject FindSite(Guid siteId)
        {
            return _sites.FirstOrDefault(x => (Guid)Value(x, "id") == siteId);
        }

        public void SetSiteConfig(Guid siteId, string kind, JObject config)
        {
            _siteConfigs[siteId + "/" + kind] = config;
        }

        public JObject SiteConfig(Guid siteId, string kind)
        {
            return _siteConfigs.TryGetValue(siteId + "/" + kind, out JObject config) ? config : null;
        }

        // ---- a plan's drill data, surface tie-up and actual decks ----

        /// <summary>
        /// Adds the posted records to the plan's list under the given name, a record of the same
        /// hole and type replacing the one before.
        /// </summary>
        public void AddPlanRecords(JObject plan, string listName, JObject post)
        {
            var list = Value(plan, listName) as JArray;
            if (list == null)
                plan[listName] = list = new JArray();
            foreach (JObject record in ((Value(post, listName) as JArray) ?? new JArray()).OfType<JObject>())
            {
                foreach (JObject old in list.OfType<JObject>().Where(o => string.Equals((string)Value(o, "holeId"), (string)Value(record, "holeId"), StringComparison.OrdinalIgnoreCase)
                    && string.Equals((string)Value(o, "type") ?? (string)Value(o, "$type"), (string)Value(record, "type") ?? (string)Value(record, "$type"), StringComparison.OrdinalIgnoreCase)).ToList())
                    old.Remove();
                list.Add(record);
            }
        }

        // ---- plans ----

        public JObject CreatePlan(Guid siteId, JObject post, string user)
        {
            var now = DateTime.UtcNow;
            var planId = Guid.NewGuid();
            var plan = new JObject
            {
                ["id"] = planId,
                ["siteId"] = siteId,
                ["dateCreated"] = now,
                ["createdBy"] = user,
                ["isFired"] = false,
                ["isDeleted"] = false,
                ["isUpdating"] = false,
                ["holes"] = new JArray()
            };
            return ApplyPlanPost(plan, post, user, now);
        }

        public JObject UpdatePlan(Guid planId, JObject post, string user)
        {
            JObject plan = FindPlan(planId);
            return plan == null ? null : ApplyPlanPost(plan, post, user, DateTime.UtcNow);
        }

        /// <summary>
        /// Takes the plan's fields from the post; holes are matched by ring and name, so a hole
        /// posted again keeps its id, and the plan's holes that the post leaves out are deleted.
        /// Answers what PlanCreated and PlanUpdated hold.
        /// </summary>
        private JObject ApplyPlanPost(JObject plan, JObject post, string user, DateTime now)
        {
            foreach (var name in new[] { "name", "isUnderground", "planGroup1", "keepOnFieldDeviceUntilPlanGroup1Complete", "rings", "settings", "tolerances", "rules", "strataIntervalDefinitions" })
            {
                JToken value = Value(post, name);
                if (value != null)
                    plan[name] = value.DeepClone();
            }
            Guid planId = (Guid)plan["id"];
            var holes = (JArray)plan["holes"];
            var kept = new HashSet<JObject>();
            var summaries = new JArray();
            var collars = new HashSet<string>();
            bool duplicateCollars = false;
            foreach (JObject holePost in (Value(post, "holes") as JArray ?? new JArray()).OfType<JObject>())
            {
                string holeName = (string)Value(holePost, "name");
                string ring = (string)Value(holePost, "ring");
                JObject hole = holes.OfType<JObject>().FirstOrDefault(h => !kept.Contains(h) && SameHole(h, holeName, ring));
                if (hole == null)
                {
                    hole = new JObject
                    {
                        ["id"] = Guid.NewGuid(),
                        ["siteId"] = plan["siteId"],
                        ["planId"] = planId,
                        ["originalPlanId"] = planId,
                        ["originalName"] = holeName,
                        ["originalRing"] = ring,
                        ["dateCreated"] = now,
                        ["tags"] = new JArray(),
                        ["commentCount"] = 0,
                        ["hasActuals"] = false
                    };
                    holes.Add(hole);
                }
                foreach (var property in holePost.Properties())
                    hole[ToCamel(property.Name)] = property.Value.DeepClone();
                if (hole["design"] is JObject design && (design["decks"] == null || design["decks"].Type == JTokenType.Null))
                    design["decks"] = new JArray(); // a design posted without decks is read back with none
                hole["isDeleted"] = false;
                hole["dateModified"] = now;
                hole["latestEventTime"] = now;
                kept.Add(hole);
                summaries.Add(new JObject { ["id"] = hole["id"], ["name"] = holeName, ["ring"] = ring });

                JToken collar = Value(Value(holePost, "design") as JObject, "collar");
                // Duplicate collars are detected only within this one post, by identical x|y|z
                // text, so 1 and 1.0 count as different collars.
                if (collar is JObject c && !collars.Add($"{Value(c, "x")}|{Value(c, "y")}|{Value(c, "z")}"))
                    duplicateCollars = true;
            }
            foreach (JObject hole in holes.OfType<JObject>().Where(h => !kept.Contains(h) && !IsTrue(h, "isDeleted")))
            {
                hole["isDeleted"] = true;
                hole["dateModified"] = now;
            }
            Guid designUpdateId = Guid.NewGuid();
            plan["lastDesignUpdateId"] = designUpdateId;
            plan["lastDesignUpdateBy"] = user;
            plan["dateModified"] = now;
            _plans[planId] = plan;
            // Both out-of-bounds flags are fixed at false, because this stub checks no collar
            // against any bounds. Only hasDuplicateCollars is computed.
            return new JObject
            {
                ["id"] = planId,
                ["designUpdateId"] = designUpdateId,
                ["hasDuplicateCollars"] = duplicateCollars,
                ["hasDesignCollarsOutOfBounds"] = false,
                ["hasBestAvailableCollarsOutOfBounds"] = false,
                ["holeSummaries"] = summaries
            };
        }

        public JObject FindPlan(Guid planId)
        {
            return _plans.TryGetValue(planId, out JObject plan) ? plan : null;
        }

        public JObject FindPlan(Guid siteId, Guid planId)
        {
            JObject plan = FindPlan(planId);
            return plan != null && (Guid)plan["siteId"] == siteId ? plan : null;
        }

        public JObject PlanWithHoles(JObject plan, bool includeHoles)
        {
            var copy = (JObject)plan.DeepClone();
            copy["holes"] = includeHoles ? new JArray(Holes(plan, false, null)) : null;
            return copy;
        }

        public IEnumerable<JObject> Holes(JObject plan, bool includeDeleted, DateTime? modifiedSince)
        {
            return ((JArray)plan["holes"]).OfType<JObject>()
                .Where(h => includeDeleted || !IsTrue(h, "isDeleted"))
                .Where(h => modifiedSince == null || (DateTime)h["dateModified"] > modifiedSince.Value);
        }

        public JObject PlanList(Guid siteId, DateTime? modifiedSince, string nameFilter, bool includeFired, bool includeDeleted, int? limit)
        {
            var items = _plans.Values
                .Where(p => (Guid)p["siteId"] == siteId)
                .Where(p => includeFired || !IsTrue(p, "isFired"))
                .Where(p => includeDeleted || !IsTrue(p, "isDeleted"))
                .Where(p => modifiedSince == null || (DateTime)p["dateModified"] > modifiedSince.Value)
                .Where(p => string.IsNullOrEmpty(nameFilter) || ((string)p["name"] ?? "").IndexOf(nameFilter, StringComparison.OrdinalIgnoreCase) >= 0)
                .OrderByDescending(p => (DateTime)p["dateModified"])
                .Select(p => new JObject
                {
                    ["id"] = p["id"], ["name"] = p["name"], ["isUpdating"] = p["isUpdating"],
                    ["lastDesignUpdateId"] = p["lastDesignUpdateId"], ["isFired"] = p["isFired"], ["isDeleted"] = p["isDeleted"],
                    ["dateCreated"] = p["dateCreated"], ["dateModified"] = p["dateModified"],
                    ["dateFired"] = p["dateFired"], ["dateDeleted"] = p["dateDeleted"]
                });
            if (limit != null)
                items = items.Take(limit.Value);
            // nextPageLink is always null. A limit only cuts the list, so plans beyond it cannot
            // be reached through paging.
            return new JObject { ["plans"] = new JArray(items), ["metadata"] = new JObject { ["nextPageLink"] = null } };
        }

        public JObject PlanIdByName(Guid siteId, string name)
        {
            JObject plan = _plans.Values.FirstOrDefault(p => (Guid)p["siteId"] == siteId && !IsTrue(p, "isDeleted")
                && string.Equals((string)p["name"], name, StringComparison.OrdinalIgnoreCase));
            return plan == null ? null : new JObject { ["id"] = plan["id"] };
        }

        public void SetDeleted(JObject plan, bool deleted, string user)
        {
            plan["isDeleted"] = deleted;
            plan["dateDeleted"] = deleted ? (JToken)DateTime.UtcNow : JValue.CreateNull();
            plan["deletedBy"] = deleted ? user : null;
            plan["dateModified"] = DateTime.UtcNow;
        }

        public void SetFired(JObject plan, JObject post, string user)
        {
            bool fired = post != null;
            plan["isFired"] = fired;
            plan["dateFired"] = fired ? (Value(post, "dateFired") ?? DateTime.UtcNow) : JValue.CreateNull();
            plan["firedEventTime"] = fired ? (JToken)DateTime.UtcNow : JValue.CreateNull();
            plan["firedBy"] = fired ? user : null;
            plan["dateModified"] = DateTime.UtcNow;
        }

        public void DeleteHoles(JObject plan, JObject post)
        {
            var ids = new HashSet<string>((Value(post, "holeIds") as JArray ?? new JArray()).Select(t => ((string)t).ToLowerInvariant()));
            foreach (JObject hole in Holes(plan, false, null).Where(h => ids.Contains(((string)h["id"]).ToLowerInvariant())).ToList())
            {
                hole["isDeleted"] = true;
                hole["dateModified"] = DateTime.UtcNow;
            }
            plan["dateModified"] = DateTime.UtcNow;
        }

        public void RenameHoles(JObject plan, JObject renames)
        {
            if (renames == null)
                return;
            foreach (var rename in renames.Properties())
            {
                JObject hole = Holes(plan, false, null).FirstOrDefault(h => string.Equals((string)h["name"], rename.Name, StringComparison.OrdinalIgnoreCase));
                if (hole == null)
                    continue;
                hole["name"] = (string)rename.Value;
                hole["dateModified"] = DateTime.UtcNow;
            }
            plan["dateModified"] = DateTime.UtcNow;
        }

        /// <summary>
        /// Moves the named holes (renamed on the way where the post says so) into the destination
        /// plan of the same site. Answers false when that plan is not there.
        /// </summary>
        public bool MoveHoles(JObject plan, JObject post)
        {
            Guid destinationId;
            if (!Guid.TryParse((string)Value(post, "destinationPlanId"), out destinationId))
                return false;
            JObject destination = FindPlan((Guid)plan["siteId"], destinationId);
            if (destination == null)
                return false;
            var names = new HashSet<string>((Value(post, "holeNames") as JArray ?? new JArray()).Select(t => (string)t), StringComparer.OrdinalIgnoreCase);
            var renames = Value(post, "holeRenames") as JObject;
            var source = (JArray)plan["holes"];
            foreach (JObject hole in Holes(plan, false, null).Where(h => names.Contains((string)h["name"])).ToList())
            {
                source.Remove(hole);
                JToken newName = renames == null ? null : Value(renames, (string)hole["name"]);
                if (newName != null)
                    hole["name"] = newName;
                hole["planId"] = destinationId;
                hole["dateModified"] = DateTime.UtcNow;
                ((JArray)destination["holes"]).Add(hole);
            }
            plan["dateModified"] = destination["dateModified"] = DateTime.UtcNow;
            return true;
        }

        // ---- notes ----

        public JObject AddNote(JObject plan, JObject post, string user)
        {
            var now = DateTime.UtcNow;
            // The note records an empty device id and the name of the machine this process runs
            // on, not the device that posted it.
            var note = new JObject
            {
                ["id"] = Guid.NewGuid(),
                ["siteId"] = plan["siteId"],
                ["planId"] = plan["id"],
                ["note"] = Value(post, "note"),
                ["isDeleted"] = false,
                ["userName"] = user,
                ["deviceId"] = Guid.Empty,
                ["deviceName"] = Environment.MachineName,
                ["equipmentName"] = null,
                ["timeOccurred"] = now,
                ["timeReceived"] = now
            };
            GetList(_notes, (Guid)plan["id"]).Add(note);
            return new JObject { ["id"] = note["id"] };
        }

        public JObject Notes(JObject plan, bool includeDeleted, DateTime? receivedSince)
        {
            var notes = GetList(_notes, (Guid)plan["id"])
                .Where(n => includeDeleted || !IsTrue(n, "isDeleted"))
                .Where(n => receivedSince == null || (DateTime)n["timeReceived"] > receivedSince.Value);
            return new JObject { ["notes"] = new JArray(notes) };
        }

        // ---- AVM domains and jobs ----

        public JObject AddAvmDomain(Guid siteId, JObject post)
        {
            var domain = new JObject { ["id"] = Guid.NewGuid(), ["siteId"] = siteId };
            foreach (var property in post.Properties())
                if (ToCamel(property.Name) != "id" && ToCamel(property.Name) != "siteId")
                    domain[ToCamel(property.Name)] = property.Value.DeepClone();
            GetList(_avmDomains, siteId).Add(domain);
            return new JObject { ["id"] = domain["id"] };
        }

        public JObject AvmDomains(Guid siteId)
        {
            return new JObject { ["domains"] = new JArray(GetList(_avmDomains, siteId)) };
        }

        /// <summary>
        /// A job is queued on a domain of the site; this stand-in runs no modelling, so a job
        /// stays submitted, its queue position its place among the site's jobs. Null when the
        /// domain is not the site's.
        /// </summary>
        public JObject AddAvmJob(Guid siteId, JObject post, string user)
        {
            var domainId = (Guid?)Value(post, "domainId");
            if (domainId == null || !GetList(_avmDomains, siteId).Any(d => (Guid)d["id"] == domainId.Value))
                return null;
            var jobs = GetList(_avmJobs, siteId);
            var job = new JObject
            {
                ["jobId"] = Guid.NewGuid(),
                ["siteId"] = siteId,
                ["domainId"] = domainId.Value,
                ["jobNumber"] = jobs.Count + 1,
                ["description"] = Value(post, "description"),
                ["status"] = "Submitted",
                ["submittedUTC"] = DateTime.UtcNow,
                ["submittedBy"] = user,
                ["queuePosition"] = jobs.Count + 1,
                ["blastFile"] = Value(post, "blastFile"),
                ["snapshot"] = Value(post, "snapshot"),
            };
            jobs.Add(job);
            return new JObject { ["id"] = job["jobId"] };
        }

        public JObject AvmJobs(Guid siteId)
        {
            var jobs = GetList(_avmJobs, siteId).Select(j => new JObject(j.Properties().Where(p => p.Name != "blastFile" && p.Name != "snapshot")));
            return new JObject { ["jobs"] = new JArray(jobs) };
        }

        // ---- hole measurements ----

        /// <summary>
        /// Measurements name their hole by ring and name; one that names no hole of the plan is
        /// refused, as nothing could hold it. Deck measurements are kept apart from the holes' own.
        /// </summary>
        public bool AddMeasurements(JObject plan, JObject post, string user, bool decks = false)
        {
            var added = new List<JObject>();
            foreach (JObject m in (Value(post, "measurements") as JArray ?? new JArray()).OfType<JObject>())
            {
                JObject hole = Holes(plan, false, null).FirstOrDefault(h => SameHole(h, (string)Value(m, "holeName"), (string)Value(m, "ringName")));
                if (hole == null)
                    return false;
                var measurement = new JObject();
                foreach (var property in m.Properties())
                    measurement[ToCamel(property.Name)] = property.Value.DeepClone();
                measurement["id"] = Guid.NewGuid().ToString();
                measurement["siteId"] = plan["siteId"];
                measurement["planId"] = plan["id"];
                measurement["holeId"] = hole["id"];
                measurement["timeReceived"] = DateTime.UtcNow;
                if (measurement["userName"] == null || measurement["userName"].Type == JTokenType.Null)
                    measurement["userName"] = user;
                added.Add(measurement);
            }
            (decks ? _deckMeasurements : _measurements).AddRange(added);
            return true;
        }

        public JObject Measurements(Func<JObject, bool> where, DateTime? receivedSince, string propertyFilter, bool decks = false)
        {
            var list = (decks ? _deckMeasurements : _measurements).Where(where)
                .Where(m => receivedSince == null || (DateTime)m["timeReceived"] > receivedSince.Value)
                .Where(m => string.IsNullOrEmpty(propertyFilter) || propertyFilter.Split(',').Contains((string)m["property"], StringComparer.OrdinalIgnoreCase));
            return new JObject { ["measurements"] = new JArray(list) };
        }

        // ---- files ----

        public JObject AddUploadSlot(JObject plan, string fileType, string blobBaseUrl, string user)
        {
            var requestId = Guid.NewGuid();
            // The uploader's full name is set to the user name, which CosmosServiceHost always
            // passes as "local".
            _files.Add(new JObject
            {
                ["requestId"] = requestId,
                ["planId"] = plan["id"],
                ["url"] = blobBaseUrl + requestId,
                ["helixFileType"] = fileType,
                ["uploadedByUsername"] = user,
                ["uploadedByFullName"] = user,
                ["deviceId"] = null,
                ["deviceName"] = Environment.MachineName,
                ["dateModified"] = DateTime.UtcNow,
                ["eTag"] = null
            });
            // alreadyExists is always false. A new request id, and so a new upload address, is
            // made on every call, even for a file type already uploaded to the plan.
            return new JObject
            {
                ["requestId"] = requestId,
                ["url"] = blobBaseUrl + requestId,
                ["httpHeaders"] = new JObject { ["x-ms-blob-type"] = "BlockBlob" },
                ["alreadyExists"] = false
            };
        }

        public bool PutBlob(Guid requestId, byte[] data)
        {
            JObject file = _files.FirstOrDefault(f => (Guid)f["requestId"] == requestId);
            if (file == null)
                return false;
            _blobs[requestId] = data;
            file["dateModified"] = DateTime.UtcNow;
            file["eTag"] = "\"" + Convert.ToBase64String(System.Security.Cryptography.MD5.Create().ComputeHash(data)) + "\"";
            return true;
        }

        public byte[] GetBlob(Guid requestId)
        {
            return _blobs.TryGetValue(requestId, out byte[] data) ? data : null;
        }

        /// <summary>Only files whose bytes have come are listed.</summary>
        public JObject Files(JObject plan, string fileType)
        {
            var files = _files.Where(f => (Guid)f["planId"] == (Guid)plan["id"] && _blobs.ContainsKey((Guid)f["requestId"]))
                .Where(f => string.IsNullOrEmpty(fileType) || string.Equals((string)f["helixFileType"], fileType, StringComparison.OrdinalIgnoreCase))
                .Select(f => { var copy = (JObject)f.DeepClone(); copy.Remove("requestId"); copy.Remove("planId"); return copy; });
            return new JObject { ["files"] = new JArray(files) };
        }

        // ---- helpers ----

        private static bool SameHole(JObject hole, string name, string ring)
        {
            return string.Equals((string)hole["name"], name, StringComparison.OrdinalIgnoreCase)
                && string.Equals((string)hole["ring"] ?? "", ring ?? "", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>A property of a posted object, whatever the case of its name.</summary>
        public static JToken Value(JObject obj, string name)
        {
            JToken value = obj?.GetValue(name, StringComparison.OrdinalIgnoreCase);
            return value == null || value.Type == JTokenType.Null ? null : value;
        }

        private static bool IsTrue(JObject obj, string name)
        {
            JToken value = Value(obj, name);
            return value != null && value.Type == JTokenType.Boolean && (bool)value;
        }

        private static string ToCamel(string name)
        {
            return string.IsNullOrEmpty(name) ? name : char.ToLowerInvariant(name[0]) + name.Substring(1);
        }

        private static List<JObject> GetList<TKey>(Dictionary<TKey, List<JObject>> lists, TKey key)
        {
            if (!lists.TryGetValue(key, out List<JObject> list))
                lists[key] = list = new List<JObject>();
            return list;
        }
    }
}

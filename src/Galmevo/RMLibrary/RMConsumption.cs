/*
 * Totals resource usage in a dictionary keyed by RID plus a Hole or Plan source. The first Add for
 * a key creates a ConsumptionItem; later Adds with an equal key increase its quantity and hole
 * count, and in the weight overload its pack weight too. The indexer, GetConsumption and
 * GetNumberHoles always look up the Hole source, so Plan entries are reachable only through the
 * Consumption dictionary. Drill lengths are keyed by a drill RID built from the region and
 * diameter, with no resource object.
 */
using System.Collections.Generic;
using System.Linq;

namespace Galmevo.RMLibrary
{
    public class RMConsumption
    {
        public enum ConsumptionSource
        {
            Hole,
            Plan
        }

        /// <summary>
        /// Value key: Equals and GetHashCode compare RID and Source. This lets the fresh instances
        /// made by GetKey find existing entries, which reference equality would never do.
        /// </summary>
        public class ConsumptionKey
        {
            public string RID;
            public ConsumptionSource Source;

            public ConsumptionKey(string rid, ConsumptionSource source = ConsumptionSource.Hole)
            {
                RID = rid;
                Source = source;
            }

            public override bool Equals(object obj)
            {
                var other = obj as ConsumptionKey;
                if (other == null)
                    return false;
                return RID.Equals(other.RID) && Source.Equals(other.Source);
            }

            public override int GetHashCode()
            {
                // Uses the 17/23 multiply-and-add pattern; in C#'s default unchecked context,
                // overflow wraps instead of throwing.
                var hash = 17;

                hash = hash * 23 + RID.GetHashCode();
                hash = hash * 23 + Source.GetHashCode();

                return hash;

            }
        }

        private Dictionary<ConsumptionKey, ConsumptionItem> _Consumption = new Dictionary<ConsumptionKey, ConsumptionItem>();

        public Dictionary<ConsumptionKey, ConsumptionItem> Consumption
        {
            get { return _Consumption; }
        }

        public void Clear()
        {
            _Consumption.Clear();
        }

        /// <summary>
        /// Returns null rather than throwing when the resource has no Hole entry.
        /// </summary>
        public ConsumptionItem this[BaseResource res]
        {
            get
            {
                if (!_Consumption.ContainsKey(GetKey(res.GetRID(),ConsumptionSource.Hole)))
                    return null;
                return _Consumption[GetKey(res.GetRID(), ConsumptionSource.Hole)];
            }
        }

        public static ConsumptionKey GetKey(string rid,ConsumptionSource source = ConsumptionSource.Hole)
        {
            return new ConsumptionKey(rid, source);
        }

        /// <summary>
        /// A null resource is ignored. In both branches numHoles is added after the item exists, so
        /// a new item's hole count starts from whatever its constructor set.
        /// </summary>
        public void Add(BaseResource resource, double quantity, RMConsumptionType atype, bool error, int numHoles, RMISSelector payload = null, ConsumptionSource source = ConsumptionSource.Hole)
        {
            if (resource == null)
                return;
            string rid = resource.GetRID();
            var key = GetKey(rid, source);
            
            if (_Consumption.ContainsKey(key))
            {
                _Consumption[key].Quantity += quantity;
                _Consumption[key].NumHoles += numHoles;
            }
            else
            {
                _Consumption.Add(key, new ConsumptionItem(resource, quantity, atype, error, payload));
                _Consumption[key].NumHoles += numHoles;
            }
        }

        /// <summary>
        /// Always keys on the Hole source, and pack weight accumulates the same way as quantity.
        /// </summary>
        public void Add(BaseResource resource, double quantity, RMConsumptionType atype, bool error, double packWeight, int numHoles, RMISSelector payload = null)
        {
            if (resource == null)
                return;
            string rid = resource.GetRID();
            var key = GetKey(rid);

            if (_Consumption.ContainsKey(key))
            {
                _Consumption[key].Quantity += quantity;
                _Consumption[key].PackWeight += packWeight;
                _Consumption[key].NumHoles += numHoles;
            }
            else
            {
                _Consumption.Add(key, new ConsumptionItem(resource, quantity, atype, error, packWeight, payload));
                _Consumption[key].NumHoles += numHoles;
            }
        }

        /// <summary>
        /// For a new key, the hole count is passed to the ConsumptionItem constructor instead of
        /// being added afterwards. Calls that produce the same drill RID merge into one entry.
        /// </summary>
        public void AddDrillLength(double diameter, double quantity, bool error, int numHoles)
        {
            string rid = Galmevo.RMLibrary.DrillResource.GetCustomDrillRid(RMLibraryMgr.Instance.ResourceRegion, diameter);
            var key = GetKey(rid);

            if (_Consumption.ContainsKey(key))
            {
                _Consumption[key].Quantity += quantity;
                _Consumption[key].NumHoles += numHoles;
            }
            else
            {
                _Consumption.Add(key, new ConsumptionItem(diameter, quantity, RMConsumptionType.DrillLength, error, numHoles));
            }
        }

        /// <summary>
        /// Returns 0 when there is no Hole entry; Plan entries are not counted.
        /// </summary>
        public double GetConsumption(BaseResource resource)
        {
            string rid = resource.GetRID();
            var key = GetKey(rid);

            if (_Consumption.ContainsKey(key))
                return _Consumption[key].Quantity;
            else
                return 0.0;
        }

        public double GetNumberHoles(BaseResource resource)
        {
            string rid = resource.GetRID();
            var key = GetKey(rid);

            if (_Consumption.ContainsKey(key))
                return _Consumption[key].NumHoles;
            else
                return 0.0;
        }

        /// <summary>
        /// Takes the entries whose Resource is null and rounds each DrillDiameter with
        /// round-half-to-even, so 89.5 gives 90 and 90.5 also gives 90. Duplicates are kept.
        /// </summary>
        public List<double> GetSortedHoleDiameters()
        {
            // Return all hole diameters sorted smallest to largest
            return _Consumption.Values.Where(x => x.Resource == null)
                .Select(x => (double)System.Math.Round(x.DrillDiameter, 0))
                .OrderBy(x => x).ToList();
        }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using Galmevo.CommonDesign;
using Galmevo.RMLibrary;

namespace Galmevo.SPCommon.Imports
{
    /// <summary>
    /// Resolves the product names of an imported file to the blast's explosive products: first
    /// through the user's mappings (import name to product), else by the product's own name.
    /// GetLookup gives the key the resource manager finds the product by, or null when the name
    /// matches no product.
    /// </summary>
    public class ExplosivesLookupMgr
    {
        private readonly Dictionary<string, ImportExplosiveLookup> _Mappings =
            new Dictionary<string, ImportExplosiveLookup>(StringComparer.OrdinalIgnoreCase);

        private readonly RMResourceMgr _Resources;

        public ExplosivesLookupMgr(RMResourceMgr resources)
        {
            _Resources = resources;
        }

        /// <summary>Maps an imported product name to a product (an empty RID clears the mapping).</summary>
        internal void SetMapping(string importName, string explosiveRID)
        {
            if (string.IsNullOrWhiteSpace(importName))
                return;
            if (string.IsNullOrEmpty(explosiveRID))
                _Mappings.Remove(importName.Trim());
            else
                _Mappings[importName.Trim()] = new ImportExplosiveLookup(importName.Trim(), explosiveRID);
        }

        internal IEnumerable<ImportExplosiveLookup> Mappings
        {
            get { return _Mappings.Values; }
        }

        public string GetLookup(string importName)
        {
            if (string.IsNullOrWhiteSpace(importName))
                return null;
            string name = importName.Trim();
            ImportExplosiveLookup map;
            if (_Mappings.TryGetValue(name, out map) && map.ExplosiveName != "")
                return map.ExplosiveRID;
            if (_Resources == null)
                return null;
            BaseResource res = _Resources.Resources().OfType<ExplResource>()
                .FirstOrDefault(x => string.Equals(x.Name?.Trim(), name, StringComparison.OrdinalIgnoreCase));
            return res?.GetGRID();
        }
    }
}

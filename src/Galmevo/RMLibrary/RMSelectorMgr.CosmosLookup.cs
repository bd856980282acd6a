using System;
using System.Collections.Generic;

namespace Galmevo.RMLibrary
{
    public partial class RMSelectorMgr
    {
        /// <summary>
        /// Local resources linked to cloud catalogue entries, keyed by product id or variant id.
        /// </summary>
        public Dictionary<Guid, BaseResource> CosmosLookup { get; set; } = new Dictionary<Guid, BaseResource>();
    }
}

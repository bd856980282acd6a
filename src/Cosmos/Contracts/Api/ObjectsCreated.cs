/*
 * Carries the identifiers of several created objects; the list starts empty, not null.
 */
using System;
using System.Collections.Generic;

namespace Cosmos.Contracts.Api
{
    [Serializable]
    public class ObjectsCreated
    {
        public List<Guid> Ids { get; set; } = new List<Guid>();
    }
}

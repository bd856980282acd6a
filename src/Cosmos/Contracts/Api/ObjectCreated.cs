/*
 * Carries the identifier of one newly created object as a serializable result.
 */
using System;

namespace Cosmos.Contracts.Api
{
    [Serializable]
    public class ObjectCreated
    {
        public Guid Id { get; set; }
    }
}

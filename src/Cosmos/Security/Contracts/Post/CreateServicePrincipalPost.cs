/*
 * Carries a client id and tenant id as Guids, plus owner, purpose and organization strings.
 */
using System;

namespace Cosmos.Security.Contracts.Post
{
    public class CreateServicePrincipalPost
    {
        public Guid ClientId { get; set; }
        public Guid TenantId { get; set; }
        public string Owner { get; set; }
        public string Purpose { get; set; }
        public string Organization { get; set; }
    }
}

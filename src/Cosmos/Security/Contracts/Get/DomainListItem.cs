/*
 * Reduces a Domain to its Guid and name.
 */
using System;

namespace Cosmos.Security.Contracts.Get
{
    public class DomainListItem
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
    }
}

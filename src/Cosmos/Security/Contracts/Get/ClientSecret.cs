/*
 * Identifies a client secret by Guid and creation time; the secret value itself is not a property
 * here.
 */
using System;

namespace Cosmos.Security.Contracts.Get
{
    public class ClientSecret
    {
        public Guid Id { get; set; }
        public DateTime DateCreated { get; set; }
    }
}

/*
 * Site entry with Id, Name and role; an unset Role defaults to read.
 */
namespace Cosmos.Security.Contracts.Get
{
    using System;

    public class UserSite
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public ResourceRole Role { get; set; }
    }
}

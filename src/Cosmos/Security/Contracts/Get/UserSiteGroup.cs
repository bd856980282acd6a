/*
 * Site-group entry; an unset Role is zero, which is ResourceRole.read, not unknown.
 */
namespace Cosmos.Security.Contracts.Get
{
    using System;

    public class UserSiteGroup
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public ResourceRole Role { get; set; }
    }
}

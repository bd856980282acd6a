/*
 * Pairs a group identifier with the role held in that group.
 */
using System;

namespace Cosmos.Security.Contracts.Events.Model
{
    public class UserSiteGroup
    {
        public Guid Id { get; set; }
        public ResourceRole Role { get; set; }
    }
}

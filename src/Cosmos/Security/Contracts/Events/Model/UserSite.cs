/*
 * Event-side site link with Id and ResourceRole; unlike Get.UserSite, it has no Name.
 */
using System;

namespace Cosmos.Security.Contracts.Events.Model
{
    public class UserSite
    {
        public Guid Id { get; set; }

        public ResourceRole Role { get; set; }
    }
}

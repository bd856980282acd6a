/*
 * Carries a list of hole ids, empty rather than null by default.
 */
using System;
using System.Collections.Generic;

namespace Cosmos.Holes.Contracts.Post
{
    public class DeleteHolesPost
    {
        public List<Guid> HoleIds { get; set; } = new List<Guid>();
    }
}

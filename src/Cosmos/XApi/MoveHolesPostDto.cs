/*
 * Packs a destination plan id, the names of the holes to move and a rename dictionary into a
 * MoveHolesPost request, unchanged.
 */
using Cosmos.Holes.Contracts.Post;
using Galmevo.SPCommon;
using System;
using System.Collections.Generic;

namespace Cosmos.XApi
{
    public static class MoveHolesPostDto
    {
        public static MoveHolesPost FromShotPlus(Guid planId, List<string> ids, Dictionary<string, string> renames)
        {
            var retObj = new MoveHolesPost()
            {
                DestinationPlanId = planId,
                HoleNames = ids,
                HoleRenames = renames
            };

            return retObj;
        }
    }
}

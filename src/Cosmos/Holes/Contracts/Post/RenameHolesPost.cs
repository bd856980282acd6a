/*
 * Request body holding a string-to-string map of hole renames; as a Dictionary, it allows each key
 * only once.
 */
namespace Cosmos.Holes.Contracts.Post
{
    using System.Collections.Generic;

    public class RenameHolesPost
    {
        public Dictionary<string, string> HoleRenames { get; set; }
    }
}

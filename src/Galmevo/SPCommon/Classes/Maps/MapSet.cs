using System.Collections.Generic;
using Galmevo.RMLibrary;
using Galmevo.RMLibrary.Classes;

namespace Galmevo.SPCommon.Classes.Maps
{
    /// <summary>
    /// The products of a blast that need a substitute (products that are no valid Cosmos product)
    /// and the valid products they can be mapped to.
    /// </summary>
    public class MapSet
    {
        public MapSet(RMProductSubstitutions substitutions, IEnumerable<BaseResource> candidates)
        {
            Substitutions = substitutions;
            Candidates = new List<BaseResource>(candidates);
        }

        /// <summary>One entry per product to substitute; the chosen product goes in NewProductGRID/NewProductName.</summary>
        public RMProductSubstitutions Substitutions { get; }

        /// <summary>The valid products a substitute can be chosen from.</summary>
        public List<BaseResource> Candidates { get; }
    }
}

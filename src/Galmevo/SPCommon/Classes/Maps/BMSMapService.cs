using System;
using System.Linq;
using System.Threading.Tasks;

namespace Galmevo.SPCommon.Classes.Maps
{
    /// <summary>
    /// Maps the products of a blast that are no valid Cosmos products to valid ones: builds the map
    /// set, lets the caller show it, and applies the substitutions the user accepted.
    /// </summary>
    public class BMSMapService
    {
        private readonly SPBlast _Blast;

        public BMSMapService(SPBlast blast)
        {
            _Blast = blast;
        }

        /// <summary>
        /// Does nothing when the blast has no product to substitute. Otherwise gives the map set to
        /// show; when it returns true, the substitutions chosen in it are applied to the blast.
        /// </summary>
        public Task CreateMap(Func<MapSet, bool> show)
        {
            var substitutions = _Blast.CheckForBMSProductSubstitution();
            if (substitutions == null || substitutions.Count <= 0)
                return Task.CompletedTask;
            var candidates = _Blast.Resources.Resources().Where(r => r.IsValidCosmos);
            var map = new MapSet(substitutions, candidates);
            if (show(map) && substitutions.GetCompletedSubstitutions().Count > 0)
                _Blast.ApplyProductSubstitutions(substitutions);
            return Task.CompletedTask;
        }
    }
}

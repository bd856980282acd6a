using System.Collections.Generic;

namespace Galmevo.SPCommon.Fragmentation
{
    /// <summary>
    /// The rock given to each hole material type for the fragmentation map; a hole's material type is
    /// its index in Map.
    /// </summary>
    public class MaterialTypeBaseCaseMgr
    {
        public List<MaterialTypeBaseCaseMap> Map { get; } = new List<MaterialTypeBaseCaseMap>();
    }
}

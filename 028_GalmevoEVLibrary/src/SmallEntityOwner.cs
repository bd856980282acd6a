using System.Collections.Generic;

namespace Galmevo.EVLibrary
{
    /// <summary>
    /// A plain entity owner with its own layers, used to gather entities for an import or an
    /// export apart from the project.
    /// </summary>
    public class SmallEntityOwner : BaseEntityOwner
    {
        /// <summary>Adds each entity in turn.</summary>
        public void AddEntities(IEnumerable<BaseEntity> entities)
        {
            foreach (BaseEntity entity in entities)
                AddEntity(entity);
        }
    }
}

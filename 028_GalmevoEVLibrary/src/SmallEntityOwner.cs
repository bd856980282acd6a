using System.Collections.Generic;

namespace Galmevo.EVLibrary
{
    /// <summary>A plain owner holding entities made for a moment (e.g. to write them out), with its own layers.</summary>
    public class SmallEntityOwner : BaseEntityOwner
    {
        public void AddEntities(IEnumerable<BaseEntity> entities)
        {
            foreach (BaseEntity entity in entities)
                AddEntity(entity, true);
        }
    }
}

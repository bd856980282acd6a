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

        /// <summary>Keeps the added entity in this owner's list, which Entities() enumerates.</summary>
        public override void AddEntity(BaseEntity entity, bool silent = false)
        {
            base.AddEntity(entity, silent);
            SurveyEntities.Add(entity);
        }

        public override void RemoveEntity(BaseEntity entity, bool massive)
        {
            base.RemoveEntity(entity, massive);
            SurveyEntities.Remove(entity);
        }
    }
}

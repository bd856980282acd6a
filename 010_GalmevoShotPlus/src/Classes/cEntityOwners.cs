using System.Collections.Generic;
using System.Linq;
using Galmevo.EVLibrary;
using Galmevo.SPCommon;

namespace Galmevo.ShotPlus.Class
{
    /// <summary>Blast-wide edits the main window runs on its project.</summary>
    public static class cEntityOwners
    {
        /// <summary>
        /// Deletes the holes that fire after the given time (ms, by each hole's first firing time),
        /// as one undo step, and returns how many were removed. asImproved is passed through by the
        /// caller and changes nothing here.
        /// </summary>
        public static void UpdateBlasting(SPBlast project, double fromTimeTag, out int removed, bool asImproved)
        {
            List<BaseEntity> later = project.Holes().Where(h => h.FirstFiringTime > fromTimeTag).Cast<BaseEntity>().ToList();
            removed = later.Count;
            if (removed == 0)
                return;
            project.SelectRange(later, true, false);
            project.Delete(true);
        }
    }
}

/*
 * Holds plan notes in a list that starts empty. This type does not filter out notes flagged as
 * deleted.
 */
using System.Collections.Generic;

namespace Cosmos.ReportingApi.Contracts
{
    public class PlanNoteList
    {
        public List<PlanNote> Notes { get; set; } = new List<PlanNote>();
    }
}

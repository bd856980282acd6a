/*
 * Wraps comments in a list that starts empty on construction.
 */
using System.Collections.Generic;

namespace Cosmos.ReportingApi.Contracts
{
    public class HoleCommentArray
    {
        public List<HoleComment> Comments { get; set; } = new List<HoleComment>();
    }
}

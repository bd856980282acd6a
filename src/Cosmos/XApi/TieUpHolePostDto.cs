using Cosmos.PlanLob.Contracts.Post;
using Galmevo.CommonDesign;

namespace Cosmos.XApi
{
    public static class TieUpHolePostDto
    {
        /// <summary>
        /// A tie-up hole is sent by name only.
        /// </summary>
        public static TieUpHolePost FromShotPlus(BaseHole hole)
        {
            return new TieUpHolePost { Name = hole.HoleID };
        }
    }
}

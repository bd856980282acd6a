using Cosmos.Holes.Contracts.Post;
using Galmevo.SPCommon;
using System.Collections.Generic;
using System.Linq;

namespace Cosmos.XApi
{
    public static class DrillDataPostArrayDto
    {
        /// <summary>
        /// The drill data of every hole that is valid to send and has complete drilled data,
        /// leaving out the records the platform already holds unchanged (existing).
        /// </summary>
        public static DrillDataPostArray FromBlast(SPBlast blast, Cosmos.Holes.Contracts.Get.DrillDataArray existing)
        {
            var records = blast.Holes().OfType<SPHole>()
                .Where(x => HolePostDto.IsValidToSend(x) && DrillDataPostDto.IsCompleteDrillData(x))
                .Select(DrillDataPostDto.FromSPHole)
                .Where(post => post != null && !(existing?.DrillData?.Any(d => DrillDataPostDto.AreEqual(d, post)) ?? false))
                .ToList();
            return FromRecords(records);
        }

        public static DrillDataPostArray FromRecords(List<DrillDataPost> records)
        {
            return new DrillDataPostArray { DrillData = records };
        }
    }
}

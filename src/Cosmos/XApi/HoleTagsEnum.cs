using System;

namespace Cosmos.XApi
{
    /// <summary>
    /// The tags the cloud service puts on a hole, by the names it sends them under; each is one
    /// bit, so HoleTags can sum a hole's tags into one flag value.
    /// </summary>
    [Flags]
    public enum HoleTagsEnum
    {
        drilling_designed = 1 << 0,
        not_drilled = 1 << 1,
        redrill = 1 << 2,
        abandoned = 1 << 3,
        wet = 1 << 4,
        dipped = 1 << 5,
        backfill = 1 << 6,
        backfill_loaded = 1 << 7,
        explosives_loading_partial = 1 << 8,
        explosives_loading_complete = 1 << 9,
        stemmed = 1 << 10,
        conflict_water_after_deck_no_deck = 1 << 11,
        conflict_water_after_deck_no_horizon = 1 << 12,
        conflict_water_after_deck_horizon_above_water = 1 << 13
    }
}

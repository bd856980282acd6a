/*
 * Hole state bits combined with bitwise OR, so one value can hold several states.
 */
using System;

namespace Galmevo.SPCommon.Classes {
	[Flags]
	public enum CosmosHoleStateFlags {
		None = 0,
		Designed = 0x0001,
		Drilled = 0x0002,
		NotDrilled = 0x0004,
		Dipped = 0x0008,
		PartiallyLoaded = 0x0010,
		FullyLoaded = 0x0020,
		Redrilled = 0x0040,
		RedrillRequired = 0x0080,
		Backfilled = 0x0100,
		BackfillRequired = 0x0200,
		Stemmed = 0x0400,
		Wet = 0x0800,
		Abandoned = 0x1000,
		ConflictWaterAfterDeck = 0x2000,
		/// <summary>
		/// 0x3fff sets bits 0 to 13, which are exactly the fourteen flags above.
		/// </summary>
		All = 0x3fff
	}
}

/*
 * Builds a HoleTypeTolerances from a HoleDesignData. Each tolerance is copied with a cast to
 * nullable decimal, and the hole type is taken from the design data's name.
 */
using Cosmos.HoleLogic.Abstractions.Rules;
using Galmevo.CommonDesign;
using System;

namespace Cosmos.XApi
{
    public static class HoleTypeTolerancesDto
    {
        public static HoleTypeTolerances FromSPBlast(HoleDesignData data, Guid? backfillId)
        {
            var retVal = new HoleTypeTolerances();
            // The backfill tolerance and product are set only when the design uses backfill.
            // Otherwise both stay null, and the passed backfillId is ignored.
            retVal.Backfill = (decimal?)(data.UseBackfill ? data.BackfillTolerance : null);
            retVal.BackfillProductId = data.UseBackfill ? backfillId : null;
            retVal.HoleType = data.Name;
            retVal.Redrill = (decimal?)data.RedrillTolerance;
            retVal.Wet = (decimal?)data.WetStateTolerance;
            retVal.Overdrill = (decimal?)data.OverdrillTolerance;
            retVal.Underdrill = (decimal?)data.UnderdrillTolerance;
            retVal.CollarXY = (decimal?)data.CollarXYTolerance;
            retVal.Underweight = (decimal?)data.UnderweightKgTolerance;
            retVal.Overweight = (decimal?)data.OverweightKgTolerance;
            retVal.UnderweightPercentage = (decimal?)data.UnderweightPCTolerance;
            retVal.OverweightPercentage = (decimal?)data.OverweightPCTolerance;
            retVal.Understemmed = (decimal?)data.UnderstemmedTolerance;
            retVal.Overstemmed = (decimal?)data.OverstemmedTolerance;
            return retVal;
        }
    }
}

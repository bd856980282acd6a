using Galmevo.CommonDesign;

namespace Galmevo.SPCommon.Imports
{
    public partial class SPTextImporter
    {
        /// <summary>
        /// Adds the row's entered actual backfill deck at the toe of the hole and moves the
        /// current horizon up by its length. False when the row's backfill is rejected.
        /// </summary>
        private bool AddEnteredBackfillToActuals(BaseHole hole, string[] row, int lineNum, ref double currentHorizon)
        {
            var context = new RowImportContext { importer = this, hole = hole, row = row, lineNum = lineNum };
            var state = new HorizonState { currentHorizon = currentHorizon };
            bool ok = context.AddActualBackfillDeck(ref state);
            currentHorizon = state.currentHorizon;
            return ok;
        }
    }
}

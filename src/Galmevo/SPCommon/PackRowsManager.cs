/*
 * Repacks the rows of each target baseline from a chosen starting row to the spacing set by a
 * selected burden from each row's design data. ProcessBaseline walks the rows in ascending order
 * and builds AverageBurdenValues for each one. When the deviation exceeds 0.001, it adds the
 * deviation to that row's burden and repositions the rows from there. Because burdens are read
 * fresh for each row, later rows see the corrections already made to earlier ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galmevo.CommonDesign;
using Context = Galmevo.CommonDesign.BlastContext;
using Galmevo.EVLibrary;
using Galmevo.SPCommon.Properties;

namespace Galmevo.SPCommon
{
    class PackRowsManager
    {
        IList<BaseBaseline> _Targets;
        int _StartRow;
        Burden _SelectedBurden;
        IPackRowsView _View;

        public PackRowsManager(IList<BaseBaseline> targets, int startRow, Burden selectedBurden, IPackRowsView view)
        {
            _Targets = targets;
            _StartRow = startRow;
            _SelectedBurden = selectedBurden;
            _View = view;
        }

        public void Execute()
        {
            foreach (var target in _Targets)
            {
                ProcessBaseline(target);
                target.InvalidateDisplay();
            }

        }

        /// <summary>
        /// Any option other than Minimum or Maximum falls back to the nominal burden.
        /// </summary>
        double SelectedBurden(HoleDesignData data)
        {
            switch (_SelectedBurden)
            {
                case Burden.Minimum:
                    return data.MinBurden;
                case Burden.Maximum:
                    return data.MaxBurden;
                default:
                    return data.Burden;

            }
        }

        void ProcessBaseline(BaseBaseline baseline)
        {
            // _StartRow is one-based, so a start row of 1 begins at index 0.
            for (var rowIdx = _StartRow - 1; rowIdx < baseline.Rows.Count; rowIdx++)
            {
                var designData = RepresentativeDesignDataForRow(baseline.Rows[rowIdx] as SPRow, _View);
                var averageBurdenValues = new AverageBurdenValues(baseline, rowIdx, SelectedBurden(designData));
                // Rows already within 0.001 of the target are left as they are, and AllowMoves is
                // not changed for them.
                if (Math.Abs(averageBurdenValues.DeltaBurden) > 0.001)
                {
                    // change allow move to false as position of rows is recalculated to follow centreline
                    baseline.AllowMoves = false;
                     
                    // add delta to correct burden of current row
                    (baseline.Rows[rowIdx] as SPRow).Burden += averageBurdenValues.DeltaBurden;
                    baseline.UpdateRowPositions(rowIdx, false, false);

                    _View.RefreshView();
                }
            }
        }

        public static HoleDesignData RepresentativeDesignDataForRow(SPRow row, IPackRowsView view)
        {
            // -1 marks a row whose holes do not share one hole type. In that case the first
            // SPHole's type is used and the mismatch is reported through the view. A row with no
            // such hole gets the primary design data.
            var holeType = row?.CommonHoleType() ?? -1;
            if (holeType == -1)
            {
                var hole = row.Holes.OfType<SPHole>().FirstOrDefault();
                if (hole != null)
                {
                    view.SetStatus(string.Format(
                        StrResources.stPackRowsDifferentHoleTypes, row.ID, Context.Context.SPDesignData.HoleDefaults[hole.HoleType].Name));
                    return Context.Context.SPDesignData.HoleDefaults[hole.HoleType];
                }

                return Context.Context.SPDesignData.HoleDefaults.PrimaryDesignData();
            }

            return Context.Context.SPDesignData.HoleDefaults[holeType];
        }
    }
}

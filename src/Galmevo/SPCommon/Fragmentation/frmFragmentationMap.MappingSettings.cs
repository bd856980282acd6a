using System;
using System.Drawing;

namespace Galmevo.SPCommon.Fragmentation
{
    /// <summary>Live edits in the mapping settings popup: the size range, indicator size, colours and display mode.</summary>
    public partial class frmFragmentationMap
    {
        // An empty spin leaves the end of the range to the results (see GetResultRange).
        private void spinFineSize_EditValueChanged(object sender, EventArgs e)
        {
            _FinestSize = spinFineSize.EditValue == null ? (double?)null : Convert.ToDouble(spinFineSize.EditValue);
            PopulateMapData();
            glControl.InvalidateView();
        }

        private void spinCoarseSize_EditValueChanged(object sender, EventArgs e)
        {
            _CoarsestSize = spinCoarseSize.EditValue == null ? (double?)null : Convert.ToDouble(spinCoarseSize.EditValue);
            PopulateMapData();
            glControl.InvalidateView();
        }

        private void clickableTrackBarControl1_EditValueChanged(object sender, EventArgs e)
        {
            _Blast.UserSettings.FragmentationIndicatorSize = GetIndicatorSize(clickableTrackBarControl1.Value);
            glControl.InvalidateView();
        }

        // Setting the colour editors runs their EditValueChanged handlers, which redraw the map.
        private void btnResetColorsToDefaults_Click(object sender, EventArgs e)
        {
            colorEditFinest.EditValue = Color.FromArgb(unchecked((int)FragmentationResultSet.DEFAULT_MAPPING_FINESTCOLOR));
            colorEditCoarsest.EditValue = Color.FromArgb(unchecked((int)FragmentationResultSet.DEFAULT_MAPPING_COARSESTCOLOR));
        }

        private void radZoneOfInfluenceDisplayMode_EditValueChanged(object sender, EventArgs e)
        {
            PopulateMapData();
            glControl.InvalidateView();
        }
    }
}

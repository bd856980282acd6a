using System;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

namespace Galmevo.SPCommon.Forms
{
    /// <summary>The flags tab: the flag type pages, the hole and material type lists, the indicator size and the angle labels.</summary>
    public partial class ucViewCustomData
    {
        /// <summary>The flag type whose page shows first: the first page (generic flags, hole types, material types, EBS exceptions, loading state) with anything ticked; 0 when none is.</summary>
        private int GetSelectedFlagType()
        {
            for (int i = 0; i < XtraTabControlFlags.TabPages.Count; i++)
                if (HasTicked(XtraTabControlFlags.TabPages[i]))
                    return i;
            return 0;
        }

        private static bool HasTicked(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                if (c is CheckEdit check && check.Checked) return true;
                if (c is CheckedListBoxControl list && list.CheckedItemsCount > 0) return true;
                if (HasTicked(c)) return true;
            }
            return false;
        }

        private void comboBoxFlagTypeSelector_SelectedIndexChanged(object sender, EventArgs e)
        {
            XtraTabControlFlags.SelectedTabPageIndex = comboBoxFlagTypeSelector.SelectedIndex;
            UpdateEnableState();
        }

        private void checkListHoleTypes_ItemCheck(object sender, DevExpress.XtraEditors.Controls.ItemCheckEventArgs e)
        {
            if (_Updating || _HoleOwner == null)
                return;
            var item = checkListHoleTypes.Items[e.Index].Value as ListBoxHoleType;
            if (item?.FlagsVisibilityType != null)
                _HoleOwner.HoleVisibilityMgr.SetVisible(item.FlagsVisibilityType.Value, e.State == CheckState.Checked);
            _Updating = true;
            try { SetHoleTypeCheckAll(); }
            finally { _Updating = false; }
        }

        private void checkListMaterialTypes_ItemCheck(object sender, DevExpress.XtraEditors.Controls.ItemCheckEventArgs e)
        {
            if (_Updating || _HoleOwner == null)
                return;
            var item = checkListMaterialTypes.Items[e.Index].Value as ListBoxMaterialType;
            if (item?.VisibilityType != null)
                _HoleOwner.HoleVisibilityMgr.SetVisible(item.VisibilityType.Value, e.State == CheckState.Checked);
            _Updating = true;
            try { SetMaterialTypeCheckAll(); }
            finally { _Updating = false; }
        }

        /// <summary>The track bar steps the flag indicator size by halves from 0.5 (the inverse of SetIndicatorSize).</summary>
        private void clickableTrackBarControl1_EditValueChanged(object sender, EventArgs e)
        {
            if (_Updating || Blast == null)
                return;
            Blast.UserSettings.HoleFlagsIndicatorSize = clickableTrackBarControl1.Value / 2.0 + 0.5;
            Blast.RefreshViews();
        }

        /// <summary>The angle is labelled on all holes or on the front row only: ticking one clears the other.</summary>
        private void checkAngle_CheckedChanged(object sender, EventArgs e)
        {
            if (checkAngle.Checked)
                checkFrontRowAngle.Checked = false;
        }

        private void checkFrontRowAngle_CheckedChanged(object sender, EventArgs e)
        {
            if (checkFrontRowAngle.Checked)
                checkAngle.Checked = false;
        }
    }
}

/*
 * Edits one DesignInitiationPt in a modal dialog. Execute passes in the rules type and the point,
 * then shows the form. On Load, the pick lists are built from BlastContext, filtered by rules type
 * and by the wireless blaster model, and loaded into the combos. SetControls then copies the point
 * into the controls while _Setup keeps the selector and DRX handlers from recording choices. On
 * OK, FormClosing checks that a selector is chosen, GetControls writes the controls back into
 * _Point, and the UI prefs are saved. The DrawItem handlers and SetComboBackground tint every item
 * that is not from Cosmos red.
 */
using Galmevo.RMLibrary;
using Galmevo.RMLibrary.Classes;
using Galmevo.WinForms;
using System;
using System.Drawing;
using System.Windows.Forms;
using Calnoza.WinForms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Drawing;
using Galmevo.CommonDesign.Properties;
using SHOTPlus.Services;

namespace Galmevo.CommonDesign.Initiation
{
	public partial class frmEditDesignInitPtDlg : XtraForm, IFormTranslationCheck
	{
        /// <summary>
        /// Returns true only when the dialog closes with OK. A Cancel close, including the one
        /// forced in the Shown handler, leaves _Point unwritten because FormClosing returns before
        /// GetControls.
        /// </summary>
        public static bool Execute(IWin32Window parent, int rulesType, DesignInitiationPt point)
        {
            using (var form = new frmEditDesignInitPtDlg())
            {
                // Both fields must be set before ShowDialog, because the Load handler reads
                // _RulesType and SetControls reads _Point.
                form._RulesType = rulesType;
                form._Point = point;
                if (form.ShowDialog(parent) == DialogResult.OK)
                    return true;

                return false;
            }
        }
        /// <summary>
        /// Last chosen selector and DRX XRIDs are registered with _UIPrefs in Load. _LastDRXXRID is
        /// used by SetControls to preselect the DRX when the list has more than one entry.
        /// </summary>
        string _LastISXRID = "";
        string _LastDRXXRID = "";
        private PickList _PrimerPickList;
        private PickList _ISPickList;
        private PickList _CordPickList;
        private PickList _DrxPickList;
        /// <summary>
        /// True only while Load fills the controls, so that the selector and DRX change handlers
        /// skip storing XRIDs for values that the user did not pick.
        /// </summary>
        bool _Setup;
        UserInterfacePrefsMgr _UIPrefs;
        DesignInitiationPt _Point;
        int _RulesType = 0;

        public const int EL_READ_ONLY = 1;
        public const int EL_INC_TIES = 16;
        public const int EL_EBS_ONLY = 2048;
        public const int EL_PYRO_ONLY = 4096;
        public const int EL_DRX_ONLY = 8192;

		public frmEditDesignInitPtDlg()
		{
			InitializeComponent();
			_UIPrefs = new UserInterfacePrefsMgr(this);
		}

        private void frmEditLoadingDecisionDlg_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Cancel (Cancel button or Esc) closes without validation or write-back.
            if (DialogResult == DialogResult.Cancel)
                return;

            // Blocks an OK close with no initiating selector, which also guarantees that
            // GetControls can dereference cbxSelector.SelectedItem.
            if (cbxSelector.SelectedIndex < 0)
            {
                XtraMessageBox.Show(StrResources.stInvalidNoInit);
                e.Cancel = true;
                return;
            }
            GetControls();
            _UIPrefs.Save();
        }

        private void frmEditLoadingDecisionDlg_Load(object sender, EventArgs e)
        {
            _Setup = true;
            _UIPrefs.RememberForm(UIPrefsFormResize.PositionAndSize);
            _UIPrefs.RememberProperty(this, "_LastISXRID");
            _UIPrefs.RememberProperty(this, "_LastDRXXRID");

            // With no SPDesignData, sub-millisecond timing counts as off. The tag is set before
            // UIEditControlsMgr.SetUIEditor is given the form.
            bool bSubMSTiming = BlastContext.Context.SPDesignData == null ? false : BlastContext.Context.SPDesignData.AllowSubMSTiming;
            editEBSOffset.Tag = bSubMSTiming ? "EBSDELAY_TIME_SUBMILLISECOND" : "EBSDELAY_TIME";
            UIEditControlsMgr.SetUIEditor(this);

            // Only the DRX rules type asks for wireless lists, so the WebGen filtering in
            // GetPickLists applies only to DRX points.
            GetPickLists(_RulesType == InitiationRules.RULE_TYPE_DRX, BlastContext.Context.SPDefaultValues.IsDragonDet());
            // Lists must be filled before SetControls, which searches these combo items for the
            // point's resources.
            _ISPickList.FillList(cbxSelector.Properties.Items);
            _PrimerPickList.FillList(cbxBooster.Properties.Items);
            _DrxPickList.FillList(cbxDrx.Properties.Items);
            SetControls();
            UpdateEnableState();
            _Setup = false;

        }

        /// <summary>
        /// DRX points need a WebGen 100 or 200 blaster. With any other model, the dialog reports
        /// this and closes as Cancel, so the point stays unchanged.
        /// </summary>
        private void frmEditLoadingDecisionDlg_Shown(object sender, EventArgs e)
		{
            AnalyticsService.Instance.TrackFormView(this);

            // Disable adding RADIO DRX's to MUX's that aren't webgen compatible
            if(_RulesType == InitiationRules.RULE_TYPE_DRX && 
                (BlastContext.Context.SPDefaultValues.EBSBlasterModel != CDDefinitions.EBSBlasterType.WEBGEN_100 &&
                BlastContext.Context.SPDefaultValues.EBSBlasterModel != CDDefinitions.EBSBlasterType.WEBGEN_200))
            {
                XtraMessageBox.Show(StrResources.stInvalidWebGenMode);
                DialogResult = DialogResult.Cancel;
                Close();
            }
		}

        /// <summary>
        /// Builds the four pick lists; the selector list depends on _RulesType. Each wireless
        /// filter keeps an item if either its name passes the model check or its SubType equals the
        /// WebGen family name. For example, with WEBGEN_200 an item is removed only if
        /// WirelessBoosterIs200 is false and SubType is not "WebGen200". Other blaster models are
        /// not filtered.
        /// </summary>
        void GetPickLists(bool isWireless, bool isDragon)
        {
            if (BlastContext.Context != null && BlastContext.Context.BaseDesignData.PackagedPrimers)
                _PrimerPickList = BlastContext.Context.PickLists.GetPickList(RMPickListMgr.GetPrimers | RMPickListMgr.GetIncludePackaged, false, false);
            else
                _PrimerPickList = BlastContext.Context.PickLists.GetPickList(RMPickListMgr.GetPrimers, isWireless, false);

            if (isWireless)
            {
                if (BlastContext.Context.SPDefaultValues.EBSBlasterModel == CDDefinitions.EBSBlasterType.WEBGEN_100)
                    _PrimerPickList.Items.RemoveAll(x => !WirelessResources.WirelessBoosterIs100(x.Name) && x.SubType != EBSFamily.WebGen100.ToString());
                else if (BlastContext.Context.SPDefaultValues.EBSBlasterModel == CDDefinitions.EBSBlasterType.WEBGEN_200)
                    _PrimerPickList.Items.RemoveAll(x => !WirelessResources.WirelessBoosterIs200(x.Name) && x.SubType != EBSFamily.WebGen200.ToString());
            }
            _CordPickList = BlastContext.Context.PickLists.GetPickList(RMPickListMgr.GetDetCords, false, false);
            _DrxPickList = BlastContext.Context.PickLists.GetPickList(RMPickListMgr.GetOther, true, false);
            if (isWireless)
            {
                if (BlastContext.Context.SPDefaultValues.EBSBlasterModel == CDDefinitions.EBSBlasterType.WEBGEN_100)
                    _DrxPickList.Items.RemoveAll(x => !WirelessResources.WirelessDrxIs100(x.Name) && x.SubType != EBSFamily.WebGen100.ToString());
                else if (BlastContext.Context.SPDefaultValues.EBSBlasterModel == CDDefinitions.EBSBlasterType.WEBGEN_200)
                    _DrxPickList.Items.RemoveAll(x => !WirelessResources.WirelessDrxIs200(x.Name) && x.SubType != EBSFamily.WebGen200.ToString());
            }

            // Only the EBS branch passes isDragon, and only the DRX branch passes true as the
            // wireless argument.
            if (_RulesType == InitiationRules.RULE_TYPE_PYRO)
                _ISPickList = BlastContext.Context.PickLists.GetPickList(RMPickListMgr.GetInhole | RMPickListMgr.GetAnyPyro | RMPickListMgr.GetNoPackages, false, false);
            else if (_RulesType == InitiationRules.RULE_TYPE_EBS)
                _ISPickList = BlastContext.Context.PickLists.GetPickList(RMPickListMgr.GetInhole | RMPickListMgr.GetEBS | RMPickListMgr.GetNoPackages, false, isDragon);
            else if (_RulesType == InitiationRules.RULE_TYPE_DRX)
                _ISPickList = BlastContext.Context.PickLists.GetPickList(RMPickListMgr.GetAnyIS | RMPickListMgr.GetInhole | RMPickListMgr.GetNoPackages, true, false);
            else if (_RulesType == InitiationRules.RULE_TYPE_MIXED)
                _ISPickList = BlastContext.Context.PickLists.GetPickList(RMPickListMgr.GetInhole | RMPickListMgr.GetAnyMixed | RMPickListMgr.GetNoPackages, false, false);
            else
                _ISPickList = BlastContext.Context.PickLists.GetPickList(RMPickListMgr.GetInhole | RMPickListMgr.GetAnyIS | RMPickListMgr.GetNoPackages, false, false);

            if (isWireless)
            {
                if (BlastContext.Context.SPDefaultValues.EBSBlasterModel == CDDefinitions.EBSBlasterType.WEBGEN_100)
                    _ISPickList.Items.RemoveAll(x => !WirelessResources.WirelessInitiatorIs100(x.Name) && x.SubType != EBSFamily.WebGen100.ToString());
                else if (BlastContext.Context.SPDefaultValues.EBSBlasterModel == CDDefinitions.EBSBlasterType.WEBGEN_200)
                    _ISPickList.Items.RemoveAll(x => !WirelessResources.WirelessInitiatorIs200(x.Name) && x.SubType != EBSFamily.WebGen200.ToString());
            }

            // Inserts a blank primer at index 0, which means "no booster". UpdateEnableState tests
            // index > 0, SetControls uses index 0 for a null Primer, and the booster handler
            // zeroes the count at index 0 or below.
            _PrimerPickList.AddItemAtStart("", "", "", "", true, false);
        }


		/// <summary>
		/// Derives control state from the current selections; it is called after Load and after
		/// each combo change.
		/// </summary>
		public void UpdateEnableState()
		{
            editNumBoosters.Enabled = cbxBooster.SelectedIndex > 0;
            // Index 4 is Custom in the cbxPosition item order, so a percentage depth is only
            // editable there.
            editPercentage.Enabled = cbxPosition.SelectedIndex == 4;
            // With no selector chosen, the EBS offset keeps whatever enabled state it had.
            if (cbxSelector.SelectedItem != null)
                editEBSOffset.Enabled = (cbxSelector.SelectedItem as PickListItem).IsEBS;
            labelControl14.Visible = _RulesType == InitiationRules.RULE_TYPE_DRX;
            cbxDrx.Visible = _RulesType == InitiationRules.RULE_TYPE_DRX;                   
            // For DRX rules, OK stays disabled until a DRX is picked, so GetControls can cast
            // cbxDrx.SelectedItem.
            btnOk.Enabled = !cbxDrx.Visible || cbxDrx.SelectedIndex > -1;
		}

		/// <summary>
		/// Copies _Point into the controls. The position indices must match both the five
		/// cbxPosition items and the mapping in GetControls.
		/// </summary>
		public void SetControls()
		{
            cbxSelector.SelectedIndex = _Point.Selector == null ? -1 : PickListItem.SearchPickList(cbxSelector.Properties.Items, _Point.Selector.XRID);
            // Setting the booster index fires the booster handler, which may change
            // editNumBoosters. The PrimerCount assignment below runs afterwards, so the point's
            // stored count wins.
            cbxBooster.SelectedIndex = _Point.Primer == null ? 0 : PickListItem.SearchPickList(cbxBooster.Properties.Items, _Point.Primer.GetGRID());
            // A single DRX entry is chosen automatically; otherwise the last remembered DRX is
            // reselected when one exists.
            if (cbxDrx.Properties.Items.Count == 1)
                cbxDrx.SelectedIndex = 0;
            else if (!String.IsNullOrEmpty(_LastDRXXRID))
                cbxDrx.SelectedIndex = PickList.FindRIDinList(cbxDrx.Properties.Items, _LastDRXXRID);
            editNumBoosters.Value = _Point.PrimerCount;
            switch (_Point.Position)
            {
                case InitPointPosition.Top:
                    cbxPosition.SelectedIndex = 0;
                    break;
                case InitPointPosition.Middle:
                    cbxPosition.SelectedIndex = 1;
                    break;
                case InitPointPosition.Bottom:
                    cbxPosition.SelectedIndex = 2;
                    break;
                case InitPointPosition.Grade:
                    cbxPosition.SelectedIndex = 3;
                    break;
                case InitPointPosition.Custom:
                    cbxPosition.SelectedIndex = 4;
                    break;
            }
            // The percentage is loaded whatever the position is; the designer caps the spin editor
            // at 100.
            editPercentage.Value = (decimal)_Point.PercentageDepth;
            editEBSOffset.Value = (decimal)_Point.DesignOffset;
        }

		/// <summary>
		/// Writes the controls back into _Point. The selector is never null here because
		/// FormClosing checked it.
		/// </summary>
		private void GetControls()
		{
            _Point.Selector = BlastContext.Context.Resources.GetSelector((cbxSelector.SelectedItem as PickListItem).XRID, true);
            // Primer is left as it was only when no booster item is selected at all.
            if (cbxBooster.SelectedItem != null)
                _Point.Primer = (ExplResource)BlastContext.Context.Resources.GetResource((cbxBooster.SelectedItem as PickListItem).XRID);
            _Point.PrimerCount = (int)editNumBoosters.Value;

            // Any index other than 0–3, including -1, becomes Custom. PercentageDepth is written
            // only for Custom and is kept for the other positions.
            if (cbxPosition.SelectedIndex == 0)
                _Point.Position = InitPointPosition.Top;
            else if (cbxPosition.SelectedIndex == 1)
                _Point.Position = InitPointPosition.Middle;
            else if (cbxPosition.SelectedIndex == 2)
                _Point.Position = InitPointPosition.Bottom;
            else if (cbxPosition.SelectedIndex == 3)
                _Point.Position = InitPointPosition.Grade;
            else
            {
                _Point.Position = InitPointPosition.Custom;
                _Point.PercentageDepth = (float)(float)editPercentage.Value;
            }
            // The EBS offset is stored only for EBS, DRX and mixed rules; pyro and other types
            // keep their existing DesignOffset.
            if (_RulesType == InitiationRules.RULE_TYPE_EBS || _RulesType == InitiationRules.RULE_TYPE_DRX || _RulesType == InitiationRules.RULE_TYPE_MIXED)
                _Point.DesignOffset = (float)(float)editEBSOffset.Value;

            if (_RulesType == InitiationRules.RULE_TYPE_DRX)
                _Point.Drx = (ISResource)BlastContext.Context.Resources.GetResource((cbxDrx.SelectedItem as PickListItem).XRID);
        }

		#region IFormTranslationCheck Members

		/// <summary>
		/// Reports one translation view; ShowTranslationView shows the form modelessly whatever
		/// view number it gets.
		/// </summary>
		public int GetNumTranslationViews()
		{
			return 1;
		}

		public void ShowTranslationView(int view)
		{
			Show();
		}

		#endregion

		private void comboPosition_SelectedIndexChanged(object sender, EventArgs e)
		{
			UpdateEnableState();
		}

		/// <summary>
		/// Not guarded by _Setup, so it also runs while SetControls loads the point. Moving from
		/// the blank item to a booster while the count is 0 raises the count to 1; choosing the
		/// blank item (or none) resets it to 0. editNumBoosters is integer-only with a maximum of
		/// 10.
		/// </summary>
		private void cbxBooster_SelectedIndexChanged(object sender, EventArgs e)
		{
            SetComboBackground(sender as ComboBoxEdit);
            if (cbxBooster.SelectedIndex > 0 && editNumBoosters.Value == 0)
                editNumBoosters.Value = 1;
            if (cbxBooster.SelectedIndex <= 0)
                editNumBoosters.Value = 0;
            UpdateEnableState();
		}

        /// <summary>
        /// The background is refreshed even during setup, but the XRID is remembered only for user
        /// changes.
        /// </summary>
        private void cbxDrx_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetComboBackground(sender as ComboBoxEdit);
            if (_Setup)
                return;
            _LastDRXXRID = (cbxDrx.SelectedItem as PickListItem).XRID;
            UpdateEnableState();
        }

        /// <summary>
        /// As with the DRX combo, only user changes update _LastISXRID. Setup changes recolor the
        /// combo but are not recorded.
        /// </summary>
        private void cbxSelector_SelectedIndexChanged(object sender, EventArgs e)
		{
            SetComboBackground(sender as ComboBoxEdit);
            if (_Setup)
              return;
            _LastISXRID = (cbxSelector.SelectedItem as PickListItem).XRID;
            UpdateEnableState();
        }

        /// <summary>
        /// Items from Cosmos and the CORD primed item keep default drawing. Every other item,
        /// including one that is not a PickListItem, gets a translucent red fill (alpha 31) and a
        /// bold red X placed one pixel after the measured text width.
        /// </summary>
        private void cbxSelector_DrawItem(object sender, ListBoxDrawItemEventArgs e)
        {
            // Shotfire items remain with default drawing since their grid cells are not colored
            if ((e.Item as PickListItem)?.FromCosmos ?? false)
                return;

            // TFS 149603: CORD primed is the only CFS item with an ID of "" and is not colourable in Resource manger
            // As such I've made an exception where it is not shown as red.
            if ((e.Item as PickListItem)?.XRID == ISResource.GRID_CORDPRIMED)
                return;

            // Take over drawing of the combobox items to color the background based on CFS status
            // (same red as grid cell background) and mark with an X at the end of the item
            using (Brush b = new SolidBrush(Color.FromArgb(31, 255, 0, 0)))
                e.Graphics.FillRectangle(b, e.Bounds);

            string s = e.Item.ToString();
            e.Graphics.DrawString(s, Font, Brushes.Black, new RectangleF(e.Bounds.X, e.Bounds.Y, e.Bounds.Width, e.Bounds.Height));
            e.Graphics.DrawString("X", new Font(Font, FontStyle.Bold), Brushes.Red, e.Bounds.X + e.Graphics.MeasureString(s, Font).Width + 1, e.Bounds.Y);
            e.Handled = true;
        }

        /// <summary>
        /// Unlike the selector and booster handlers, the check here is != false, so an item that is
        /// not a PickListItem also keeps default drawing. Only items explicitly not from Cosmos are
        /// tinted.
        /// </summary>
        private void cbxDrx_DrawItem(object sender, ListBoxDrawItemEventArgs e)
        {
            // Shotfire items remain with default drawing since their grid cells are not colored
            if ((e.Item as PickListItem)?.FromCosmos != false)
                return;

            // Take over drawing of the combobox items to color the background based on CFS status
            // (same red as grid cell background) and mark with an X at the end of the item
            using (Brush b = new SolidBrush(Color.FromArgb(31, 255, 0, 0)))
                e.Graphics.FillRectangle(b, e.Bounds);

            string s = e.Item.ToString();
            e.Graphics.DrawString(s, Font, Brushes.Black, new RectangleF(e.Bounds.X, e.Bounds.Y, e.Bounds.Width, e.Bounds.Height));
            e.Graphics.DrawString("X", new Font(Font, FontStyle.Bold), Brushes.Red, e.Bounds.X + e.Graphics.MeasureString(s, Font).Width + 1, e.Bounds.Y);
            e.Handled = true;
        }

        private void cbxBooster_DrawItem(object sender, ListBoxDrawItemEventArgs e)
        {
            // Shotfire items remain with default drawing since their grid cells are not colored
            if ((e.Item as PickListItem)?.FromCosmos ?? false)
                return;

            // Take over drawing of the combobox items to color the background based on CFS status
            // (same red as grid cell background) and mark with an X at the end of the item
            using (Brush b = new SolidBrush(Color.FromArgb(31, 255, 0, 0)))
                e.Graphics.FillRectangle(b, e.Bounds);

            string s = e.Item.ToString();
            e.Graphics.DrawString(s, Font, Brushes.Black, new RectangleF(e.Bounds.X, e.Bounds.Y, e.Bounds.Width, e.Bounds.Height));
            e.Graphics.DrawString("X", new Font(Font, FontStyle.Bold), Brushes.Red, e.Bounds.X + e.Graphics.MeasureString(s, Font).Width + 1, e.Bounds.Y);
            e.Handled = true;
        }

        /// <summary>
        /// Shows the edit box white when the selected item is from Cosmos or is the CORD primed
        /// selector, and pink (255,128,128) otherwise. This matches the red tint that the DrawItem
        /// handlers give the list entries.
        /// </summary>
        private void SetComboBackground(ComboBoxEdit combo)
        {
            AppearanceObject appearance = combo.Properties.Appearance;
            appearance.BackColor = ((combo?.SelectedItem as PickListItem)?.FromCosmos ?? false) || ((combo?.SelectedItem as PickListItem)?.XRID ?? "") == ISResource.GRID_CORDPRIMED
                                 ? Color.White
                                 : Color.FromArgb(255, 128, 128);
        }
	}
}

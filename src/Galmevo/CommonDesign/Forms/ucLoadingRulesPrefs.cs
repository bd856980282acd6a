/*
 * Edits the loading-rule settings in one of two stores, chosen by whether SetDataContainer was
 * given an OldHoleLoadingRules object. With none, values come from and go to user preferences.
 * With one, they come from and go to BlastContext.Context.BaseDesignData. SetDataContainer fills
 * the controls through SetControlValues, and AcceptChanges writes them back through
 * GetControlValues. Lengths are shown in display units via UnitsMgr.Convert and stored via
 * ConvertExternal, while the weight tolerance is shown as a percent and stored as a fraction.
 * Backfill items whose FromCosmos is false are drawn tinted red with a red X, and the chkNewGUI
 * and minimum deck length values decide which editors are enabled.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Calnoza.WinForms;
using Galmevo.CommonDesign.Properties;
using Galmevo.RMLibrary;
using Calnoza.Utils.IO;
using QuateLio;
using Galmevo.WinForms;

namespace Galmevo.CommonDesign.Forms
{
    public partial class ucLoadingRulesPrefs : DevExpress.XtraEditors.XtraUserControl, IModuleAppSettingsPage, IucTranslationCheck
    {
        /// <summary>
        /// Backfill pick list that fills both backfill combos. In preference mode it comes from a
        /// freshly built RMPickListMgr; otherwise it comes from the context's PickLists.
        /// </summary>
        private PickList _BackfillPickList;
        /// <summary>
        /// Only tested against null, never read. Null selects preference storage and non-null
        /// selects BaseDesignData, in both SetControlValues and GetControlValues.
        /// </summary>
        private OldHoleLoadingRules _Settings;
        /// <summary>
        /// Created only in the preference branch of SetControlValues, where it backs the
        /// RMPickListMgr built right after it.
        /// </summary>
        private RMSelectorMgr _RMSelectorMgr;
        private RMPickListMgr _PickListMgr;

        #region ctor

        /// <summary>
        /// Hides the advanced controls unless SPFeatures.AdvLoadingRules is set, then writes the
        /// current length unit string in parentheses into the four unit labels.
        /// </summary>
        public ucLoadingRulesPrefs()
        {
            InitializeComponent();

            // chkNewGUI, editMindeckLength and editWgtTol are not in this list, so they stay
            // visible whatever the feature flag says.
            labelControl2.Visible = SPFeatures.AdvLoadingRules;
            cbxCoalBackfill.Visible = SPFeatures.AdvLoadingRules;
            btnClearAlt.Visible = SPFeatures.AdvLoadingRules;
            chkCoalBackfill.Visible = SPFeatures.AdvLoadingRules;
            chkMergeDry.Visible = SPFeatures.AdvLoadingRules;
            labelControl4.Visible = SPFeatures.AdvLoadingRules;
            labelControl5.Visible = SPFeatures.AdvLoadingRules;
            labelControl6.Visible = SPFeatures.AdvLoadingRules;
            editTolerance.Visible = SPFeatures.AdvLoadingRules;
            editWaterBuffer.Visible = SPFeatures.AdvLoadingRules;
            editWSMindeckLength.Visible = SPFeatures.AdvLoadingRules;
            labUnits1.Visible = SPFeatures.AdvLoadingRules;
            labUnits2.Visible = SPFeatures.AdvLoadingRules;
            labUnits3.Visible = SPFeatures.AdvLoadingRules;
            labUnits4.Visible = SPFeatures.AdvLoadingRules;

            // The same texts are written again in the Load handler, so the labels pick up a unit
            // change made after construction.
            labUnits1.Text = "(" + UnitsMgr.UnitStr(UnitType.Length) + ")";
            labUnits2.Text = "(" + UnitsMgr.UnitStr(UnitType.Length) + ")";
            labUnits3.Text = "(" + UnitsMgr.UnitStr(UnitType.Length) + ")";
            labUnits4.Text = "(" + UnitsMgr.UnitStr(UnitType.Length) + ")";
        }

        /// <summary>
        /// Loads every editor from the store picked by _Settings and ends by refreshing the enabled
        /// states. Must run after _Settings is assigned, which SetDataContainer guarantees.
        /// </summary>
        private void SetControlValues()
        {
            // Forced visible because the enable rules in UpdateControlState and the check handlers
            // only take effect while chkNewGUI is visible.
            chkNewGUI.Visible = true;
            if (_Settings == null) 
            {
                _RMSelectorMgr = new RMSelectorMgr();
                _PickListMgr = new RMPickListMgr(_RMSelectorMgr);
                // Both combos are filled from this one list, so they offer the same items, and
                // each combo is cleared first so that repeated loads do not add duplicates.
                _BackfillPickList = _PickListMgr.GetPickList(RMPickListMgr.GetBackFill, false, false);

                cbxBackfill.Properties.Items.Clear();
                _BackfillPickList.FillList(cbxBackfill.Properties.Items);
                // Preference keys are built as node name + "/" + key. An empty or missing stored
                // ID falls back to ExplResource.GRID_BACKFILL before it is looked up in the combo
                // items.
                string XRID = Calnoza.Utils.IO.PreferenceMgr.UserData.asString(OldHoleLoadingRules.PREF_NODENAME + "/" + OldHoleLoadingRules.PREF_BACKFILLDB_RID, "");
                if (string.IsNullOrEmpty(XRID)) XRID = RMLibrary.ExplResource.GRID_BACKFILL;
                cbxBackfill.SelectedIndex = RMLibrary.PickListItem.SearchPickList(cbxBackfill.Properties.Items, XRID);

                cbxCoalBackfill.Properties.Items.Clear();
                _BackfillPickList.FillList(cbxCoalBackfill.Properties.Items);
                XRID = Calnoza.Utils.IO.PreferenceMgr.UserData.asString(OldHoleLoadingRules.PREF_NODENAME + "/" + OldHoleLoadingRules.PREF_ALTBACKFILLDB_RID, "");
                if (string.IsNullOrEmpty(XRID)) XRID = RMLibrary.ExplResource.GRID_BACKFILL;
                cbxCoalBackfill.SelectedIndex = RMLibrary.PickListItem.SearchPickList(cbxCoalBackfill.Properties.Items, XRID);

                // Defaults used when a key is absent: alternate backfill off, merge dry off, merge
                // like decks on, dry buffer 2.0, both minimum deck lengths 0.5, deck tolerance 0.1
                // and weight tolerance 0.05. Each length is converted to display units.
                chkCoalBackfill.Checked = Calnoza.Utils.IO.PreferenceMgr.UserData.asBool(OldHoleLoadingRules.PREF_NODENAME + "/" + OldHoleLoadingRules.PREF_USEALTBACKFILL, false);
                chkMergeDry.Checked = Calnoza.Utils.IO.PreferenceMgr.UserData.asBool(OldHoleLoadingRules.PREF_NODENAME + "/" + OldHoleLoadingRules.PREF_MERGELOADING, false);
                chkMergeLikeDecks.Checked = Calnoza.Utils.IO.PreferenceMgr.UserData.asBool(OldHoleLoadingRules.PREF_NODENAME + "/" + OldHoleLoadingRules.PREF_MERGELIKEDECKS, true);
                editWaterBuffer.Value = Convert.ToDecimal(UnitsMgr.Convert(Calnoza.Utils.IO.PreferenceMgr.UserData.asDouble(OldHoleLoadingRules.PREF_NODENAME + "/" + OldHoleLoadingRules.PREF_DRYBUFFER, 2.0), UnitType.Length));
                editWSMindeckLength.Value = Convert.ToDecimal(UnitsMgr.Convert(Calnoza.Utils.IO.PreferenceMgr.UserData.asDouble(OldHoleLoadingRules.PREF_NODENAME + "/" + OldHoleLoadingRules.PREF_MINWSDECKLENGTH, 0.5), UnitType.Length));
                editMindeckLength.Value = Convert.ToDecimal(UnitsMgr.Convert(Calnoza.Utils.IO.PreferenceMgr.UserData.asDouble(OldHoleLoadingRules.PREF_NODENAME + "/" + OldHoleLoadingRules.PREF_MINDECKLENGTH, 0.5), UnitType.Length));
                editTolerance.Value = Convert.ToDecimal(UnitsMgr.Convert(Calnoza.Utils.IO.PreferenceMgr.UserData.asDouble(RMResourceMgr.PREF_NODENAME + "/" + RMSelectorMgr.PREF_DECKTOLERANCE, 0.1), UnitType.Length));
                // The stored fraction becomes a percent for the spin editor, so 0.05 is shown as
                // 5. The designer limits this editor to the range 1 to 200.
                editWgtTol.Value = Convert.ToDecimal(Calnoza.Utils.IO.PreferenceMgr.UserData.asDouble(RMResourceMgr.PREF_NODENAME + "/" + RMSelectorMgr.PREF_DECKWGTTOLERANCE, 0.05) * 100);

                // Appends a suffix to the heading so it reads as setting the starting values
                // rather than a current design.
                labelHeading.Text += " ( " + StrResources.stStartingValuesPrefs + " )";
                // Assigned last. Setting Checked can raise chkNewGUI_CheckedChanged, which then
                // reads the minimum deck length that was already loaded above.
                chkNewGUI.Checked = Calnoza.Utils.IO.PreferenceMgr.UserData.asBool(OldHoleLoadingRules.PREF_NODENAME + "/" + OldHoleLoadingRules.PREF_USEGUIRULES, false);
            }
            else 
            {
                // When there is no context, nothing is loaded and the controls keep their designer
                // or earlier values.
                if (BlastContext.Context != null) 
                {
                    _BackfillPickList = BlastContext.Context.PickLists.GetPickList(RMPickListMgr.GetBackFill, false, false);

                    cbxBackfill.Properties.Items.Clear();
                    _BackfillPickList.FillList(cbxBackfill.Properties.Items);
                    // No fallback is used here: an empty or unknown RID is passed to
                    // SearchPickList as it is.
                    string XRID = BlastContext.Context.BaseDesignData.BackfillRID;
                    cbxBackfill.SelectedIndex = RMLibrary.PickListItem.SearchPickList(cbxBackfill.Properties.Items, XRID);

                    cbxCoalBackfill.Properties.Items.Clear();
                    _BackfillPickList.FillList(cbxCoalBackfill.Properties.Items);
                    XRID = BlastContext.Context.BaseDesignData.AltBackfillRID;
                    cbxCoalBackfill.SelectedIndex = RMLibrary.PickListItem.SearchPickList(cbxCoalBackfill.Properties.Items, XRID);

                    chkCoalBackfill.Checked = BlastContext.Context.BaseDesignData.UseAltBackfill;
                    chkMergeDry.Checked = BlastContext.Context.BaseDesignData.MergeDryLoading;
                    chkMergeLikeDecks.Checked = BlastContext.Context.BaseDesignData.MergeLikeDecks;
                    editWaterBuffer.Value = Convert.ToDecimal(UnitsMgr.Convert(BlastContext.Context.BaseDesignData.DryBufferDistance, UnitType.Length));
                    editWSMindeckLength.Value = Convert.ToDecimal(UnitsMgr.Convert(BlastContext.Context.BaseDesignData.MinWetSidesDeckLength, UnitType.Length));
                    editMindeckLength.Value = Convert.ToDecimal(UnitsMgr.Convert(BlastContext.Context.BaseDesignData.MinDeckLength, UnitType.Length));
                    editTolerance.Value = Convert.ToDecimal(UnitsMgr.Convert(BlastContext.Context.BaseDesignData.NewDeckTolerance, UnitType.Length));
                    editWgtTol.Value = Convert.ToDecimal(BlastContext.Context.BaseDesignData.NewDeckWgtTolerance *100);

                    chkNewGUI.Checked = BlastContext.Context.BaseDesignData.UseGUIRules;
                }
            }
             // Runs in both branches so that the enabled states match the values just loaded.
             UpdateControlState();
        }

        /// <summary>
        /// The alternate-backfill checkbox can be used only when an alternate backfill is selected.
        /// The water buffer and merge-dry controls are locked while chkNewGUI is both checked and
        /// visible.
        /// </summary>
        private void UpdateControlState()
        {
            chkCoalBackfill.Enabled = cbxCoalBackfill.SelectedIndex > -1;
            editWaterBuffer.Enabled = !(chkNewGUI.Checked && chkNewGUI.Visible);
            chkMergeDry.Enabled = !(chkNewGUI.Checked && chkNewGUI.Visible);
        }

        /// <summary>
        /// Recomputes the enabled states, since chkCoalBackfill depends on this combo's selection,
        /// and then recolours the combo for the new item.
        /// </summary>
        private void cbxCoalBackfill_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateControlState();
            SetComboBackground(sender as DevExpress.XtraEditors.ComboBoxEdit);
        }

        /// <summary>
        /// Mirrors SetControlValues. A combo with no selection is saved as an empty string, which
        /// SetControlValues in preference mode later reads back as GRID_BACKFILL.
        /// </summary>
        private void GetControlValues()
        {
            if (_Settings == null)
            {
                string XRID = "";
                if (cbxBackfill.SelectedIndex != -1) 
                    XRID = (cbxBackfill.SelectedItem as PickListItem).XRID;
                Calnoza.Utils.IO.PreferenceMgr.UserData.SetValue(OldHoleLoadingRules.PREF_NODENAME + "/" + OldHoleLoadingRules.PREF_BACKFILLDB_RID, XRID);

                XRID = "";
                if (cbxCoalBackfill.SelectedIndex != -1) 
                    XRID = (cbxCoalBackfill.SelectedItem as PickListItem).XRID;
                Calnoza.Utils.IO.PreferenceMgr.UserData.SetValue(OldHoleLoadingRules.PREF_NODENAME + "/" + OldHoleLoadingRules.PREF_ALTBACKFILLDB_RID, XRID);

                // Display values go back to storage units with ConvertExternal, the reverse of the
                // UnitsMgr.Convert used when loading.
                Calnoza.Utils.IO.PreferenceMgr.UserData.SetValue(OldHoleLoadingRules.PREF_NODENAME + "/" + OldHoleLoadingRules.PREF_DRYBUFFER, UnitsMgr.ConvertExternal(Convert.ToDouble(editWaterBuffer.Value), UnitType.Length));
                Calnoza.Utils.IO.PreferenceMgr.UserData.SetValue(OldHoleLoadingRules.PREF_NODENAME + "/" + OldHoleLoadingRules.PREF_MINWSDECKLENGTH, UnitsMgr.ConvertExternal(Convert.ToDouble(editWSMindeckLength.Value), UnitType.Length));
                Calnoza.Utils.IO.PreferenceMgr.UserData.SetValue(OldHoleLoadingRules.PREF_NODENAME + "/" + OldHoleLoadingRules.PREF_MINDECKLENGTH, UnitsMgr.ConvertExternal(Convert.ToDouble(editMindeckLength.Value), UnitType.Length));
                Calnoza.Utils.IO.PreferenceMgr.UserData.SetValue(OldHoleLoadingRules.PREF_NODENAME + "/" + OldHoleLoadingRules.PREF_USEALTBACKFILL, chkCoalBackfill.Checked);
                Calnoza.Utils.IO.PreferenceMgr.UserData.SetValue(OldHoleLoadingRules.PREF_NODENAME + "/" + OldHoleLoadingRules.PREF_MERGELOADING, chkMergeDry.Checked);
                Calnoza.Utils.IO.PreferenceMgr.UserData.SetValue(OldHoleLoadingRules.PREF_NODENAME + "/" + OldHoleLoadingRules.PREF_MERGELIKEDECKS, chkMergeLikeDecks.Checked);
                Calnoza.Utils.IO.PreferenceMgr.UserData.SetValue(RMResourceMgr.PREF_NODENAME + "/" + RMSelectorMgr.PREF_DECKTOLERANCE, UnitsMgr.ConvertExternal(Convert.ToDouble(editTolerance.Value), UnitType.Length));
                // Percent back to fraction, so 5 in the editor is stored as 0.05.
                Calnoza.Utils.IO.PreferenceMgr.UserData.SetValue(RMResourceMgr.PREF_NODENAME + "/" + RMSelectorMgr.PREF_DECKWGTTOLERANCE, Convert.ToDouble(editWgtTol.Value) / 100);
                Calnoza.Utils.IO.PreferenceMgr.UserData.SetValue(OldHoleLoadingRules.PREF_NODENAME + "/" + OldHoleLoadingRules.PREF_USEGUIRULES, chkNewGUI.Checked);
            }
            else
            {
                // With no context nothing is saved, even though AcceptChanges still reports
                // success.
                if (BlastContext.Context != null)
                {
                    string XRID = "";
                    if (cbxBackfill.SelectedIndex != -1) 
                        XRID = (cbxBackfill.SelectedItem as PickListItem).XRID;
                    BlastContext.Context.BaseDesignData.BackfillRID = XRID;

                    XRID = "";
                    if (cbxCoalBackfill.SelectedIndex != -1) 
                        XRID = (cbxCoalBackfill.SelectedItem as PickListItem).XRID;
                    BlastContext.Context.BaseDesignData.AltBackfillRID = XRID;
                   
                    BlastContext.Context.BaseDesignData.DryBufferDistance = UnitsMgr.ConvertExternal(Convert.ToDouble(editWaterBuffer.Value), UnitType.Length);
                    BlastContext.Context.BaseDesignData.MinWetSidesDeckLength = UnitsMgr.ConvertExternal(Convert.ToDouble(editWSMindeckLength.Value), UnitType.Length);
                    BlastContext.Context.BaseDesignData.MinDeckLength = UnitsMgr.ConvertExternal(Convert.ToDouble(editMindeckLength.Value), UnitType.Length);
                    BlastContext.Context.BaseDesignData.NewDeckTolerance = UnitsMgr.ConvertExternal(Convert.ToDouble(editTolerance.Value), UnitType.Length);
                    BlastContext.Context.BaseDesignData.NewDeckWgtTolerance = Convert.ToDouble(editWgtTol.Value) / 100;
                    BlastContext.Context.BaseDesignData.UseAltBackfill = chkCoalBackfill.Checked;
                    BlastContext.Context.BaseDesignData.MergeDryLoading = chkMergeDry.Checked;
                    BlastContext.Context.BaseDesignData.MergeLikeDecks = chkMergeLikeDecks.Checked;
                    BlastContext.Context.BaseDesignData.UseGUIRules = chkNewGUI.Checked;
                }
            }
        }

        #endregion


        #region Control events

        /// <summary>
        /// Refreshes the unit labels and hands the water buffer and deck tolerance editors to
        /// UIEditControlsMgr. The two minimum deck length editors are not passed to it.
        /// </summary>
        private void ucLoadingRulesPrefs_Load(object sender, EventArgs e)
        {
            labUnits1.Text = "(" + UnitsMgr.UnitStr(UnitType.Length) + ")";
            labUnits2.Text = "(" + UnitsMgr.UnitStr(UnitType.Length) + ")";
            labUnits3.Text = "(" + UnitsMgr.UnitStr(UnitType.Length) + ")";
            labUnits4.Text = "(" + UnitsMgr.UnitStr(UnitType.Length) + ")";
            UIEditControlsMgr.SetUIEditor(editWaterBuffer);
            UIEditControlsMgr.SetUIEditor(editTolerance);
        }

        #endregion


        #region IModuleAppSettingsPage implementation

        public string GetSettingsCaption()
        {
            return StrResources.stLoadingRules;
        }

        /// <summary>
        /// Saves through GetControlValues and always returns true. restartRequired is left
        /// unchanged.
        /// </summary>
        public bool AcceptChanges(ref bool restartRequired)
        {
            GetControlValues();
            return true;
        }

        /// <summary>
        /// Stores the container before loading, because SetControlValues picks its store from
        /// _Settings. Passing null or any other type selects preference mode.
        /// </summary>
        public void SetDataContainer(object dataContainer)
        {
            _Settings = dataContainer as OldHoleLoadingRules;
            SetControlValues();
        }

        public bool ProgramOnly() { return false; }
        /// <summary>
        /// Reads the PREF_BACKFILL_RID and PREF_ALTBACKFILL_RID keys, not the DB keys used
        /// elsewhere, with no GRID_BACKFILL fallback. It sets only seven controls, and the
        /// wet-sides minimum deck length default here is 0.2.
        /// </summary>
        public void CopyFromProgramSettings()
        {
            // Copy settings from the program, assume settings 
            // need to be copy have the same nodename in both settings.

            string XRID = Calnoza.Utils.IO.PreferenceMgr.UserData.asString(OldHoleLoadingRules.PREF_NODENAME + "/" +  OldHoleLoadingRules.PREF_BACKFILL_RID, "");
            cbxBackfill.SelectedIndex = RMLibrary.PickListItem.SearchPickList(cbxBackfill.Properties.Items, XRID);

            XRID = Calnoza.Utils.IO.PreferenceMgr.UserData.asString(OldHoleLoadingRules.PREF_NODENAME + "/" + OldHoleLoadingRules.PREF_ALTBACKFILL_RID, "");
            cbxCoalBackfill.SelectedIndex = RMLibrary.PickListItem.SearchPickList(cbxCoalBackfill.Properties.Items, XRID);

            chkCoalBackfill.Checked = Calnoza.Utils.IO.PreferenceMgr.UserData.asBool(OldHoleLoadingRules.PREF_NODENAME + "/" + OldHoleLoadingRules.PREF_USEALTBACKFILL, false);
            chkMergeDry.Checked = Calnoza.Utils.IO.PreferenceMgr.UserData.asBool(OldHoleLoadingRules.PREF_NODENAME + "/" + OldHoleLoadingRules.PREF_MERGELOADING, false);
            editWaterBuffer.Value = Convert.ToDecimal(UnitsMgr.Convert(Calnoza.Utils.IO.PreferenceMgr.UserData.asDouble(OldHoleLoadingRules.PREF_NODENAME + "/" + OldHoleLoadingRules.PREF_DRYBUFFER, 2.0), UnitType.Length));
            editTolerance.Value = Convert.ToDecimal(UnitsMgr.Convert(Calnoza.Utils.IO.PreferenceMgr.UserData.asDouble(RMResourceMgr.PREF_NODENAME + "/" + RMSelectorMgr.PREF_DECKTOLERANCE, 0.1), UnitType.Length));
            editWSMindeckLength.Value = Convert.ToDecimal(UnitsMgr.Convert(Calnoza.Utils.IO.PreferenceMgr.UserData.asDouble(OldHoleLoadingRules.PREF_NODENAME + "/" + OldHoleLoadingRules.PREF_MINWSDECKLENGTH, 0.2), UnitType.Length));
        }

        private void btnClearFill_Click(object sender, EventArgs e)
        {
            cbxBackfill.Text = "";
        }

        private void btnClearAlt_Click(object sender, EventArgs e)
        {
            cbxCoalBackfill.Text = "";
        }
        #endregion

        /// <summary>
        /// Reports a single translation view, and ShowTranslationView accepts any view number
        /// without doing anything.
        /// </summary>
        public int GetNumTranslationViews()
        {
            return 1;
        }

        public void ShowTranslationView(int view)
        {
            return;
        }
        #region  draw combos

        /// <summary>
        /// Besides the locks also applied in UpdateControlState, this enables the wet-sides minimum
        /// deck length label, editor and units only when the rules box is checked and visible and
        /// the minimum deck length is below 0.001. For example, 0 enables them and 0.5 disables
        /// them.
        /// </summary>
        private void chkNewGUI_CheckedChanged(object sender, EventArgs e)
        {
            editWaterBuffer.Enabled = !(chkNewGUI.Checked && chkNewGUI.Visible);
            chkMergeDry.Enabled = !(chkNewGUI.Checked && chkNewGUI.Visible);
            var minDeckLength = Convert.ToDouble(editMindeckLength.Value);
            labelControl7.Enabled = (chkNewGUI.Checked) && chkNewGUI.Visible && minDeckLength < 0.001;
            editWSMindeckLength.Enabled = (chkNewGUI.Checked && chkNewGUI.Visible && minDeckLength < 0.001);
            labUnits3.Enabled = (chkNewGUI.Checked && chkNewGUI.Visible && minDeckLength < 0.001);

        }
        /// <summary>
        /// Reapplies the wet-sides rule from chkNewGUI_CheckedChanged, so the controls follow the
        /// minimum deck length as it is edited.
        /// </summary>
        private void editMindeckLength_ValueChanged(object sender, EventArgs e)
        {
            var minDeckLength = Convert.ToDouble(editMindeckLength.Value);
            labelControl7.Enabled = (chkNewGUI.Checked) && chkNewGUI.Visible && minDeckLength < 0.001;
            editWSMindeckLength.Enabled = (chkNewGUI.Checked && chkNewGUI.Visible && minDeckLength < 0.001);
            labUnits3.Enabled = (chkNewGUI.Checked && chkNewGUI.Visible && minDeckLength < 0.001);

        }

        /// <summary>
        /// Custom-draws only PickListItems whose FromCosmos is exactly false. It paints a
        /// translucent red fill with alpha 31 and black text, then a bold red X placed 1 pixel past
        /// the measured text width. Handled stops the default painting; all other items are drawn
        /// normally.
        /// </summary>
        private void cbxBackfill_DrawItem(object sender, DevExpress.XtraEditors.ListBoxDrawItemEventArgs e)
        {
            if ((e.Item as PickListItem)?.FromCosmos == false)
            {
                using (Brush brush = new SolidBrush(Color.FromArgb(31, Color.Red)))
                {
                    e.Graphics.FillRectangle(brush, e.Bounds);
                }
                var text = e.Item.ToString();
                e.Graphics.DrawString(text, Font, Brushes.Black, new RectangleF(e.Bounds.X, e.Bounds.Y, e.Bounds.Width, e.Bounds.Height));
                e.Graphics.DrawString("X", new Font(Font, FontStyle.Bold), Brushes.Red, e.Bounds.X + e.Graphics.MeasureString(text, Font).Width + 1, e.Bounds.Y);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Same drawing rule as cbxBackfill_DrawItem, applied to the alternate backfill combo.
        /// </summary>
        private void cbxCoalBackfill_DrawItem(object sender, DevExpress.XtraEditors.ListBoxDrawItemEventArgs e)
        {
            if ((e.Item as PickListItem)?.FromCosmos == false)
            {
                using (Brush brush = new SolidBrush(Color.FromArgb(31, Color.Red)))
                {
                    e.Graphics.FillRectangle(brush, e.Bounds);
                }
                var text = e.Item.ToString();
                e.Graphics.DrawString(text, Font, Brushes.Black, new RectangleF(e.Bounds.X, e.Bounds.Y, e.Bounds.Width, e.Bounds.Height));
                e.Graphics.DrawString("X", new Font(Font, FontStyle.Bold), Brushes.Red, e.Bounds.X + e.Graphics.MeasureString(text, Font).Width + 1, e.Bounds.Y);
                e.Handled = true;
            }
        }

        private void cbxBackfill_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetComboBackground(sender as DevExpress.XtraEditors.ComboBoxEdit);
        }

        /// <summary>
        /// Shows an opaque light red background while the selected item is a PickListItem whose
        /// FromCosmos is false, and white otherwise, which includes having no selection.
        /// </summary>
        private void SetComboBackground(DevExpress.XtraEditors.ComboBoxEdit combo)
        {
            combo.Properties.Appearance.BackColor = (combo?.SelectedItem as PickListItem)?.FromCosmos == false ? Color.FromArgb(255, 128, 128) : Color.White;
        }

        #endregion
    }
}

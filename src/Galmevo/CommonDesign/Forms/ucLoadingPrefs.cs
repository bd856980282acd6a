/*
 * Shows loading preferences and saves them back to one of two stores, chosen by whether _Settings
 * is null. With null, values are read from and written to PreferenceMgr.UserData keys. Otherwise
 * they go to BlastContext.Context's BaseDesignData and SPDesignData. SetDataContainer stores the
 * container and fills the controls through SetControlValues; AcceptChanges saves them through
 * GetControlValues and then invalidates quantities. Lengths pass through UnitsMgr.Convert on
 * display and UnitsMgr.ConvertExternal on save, while the waste percentages are copied
 * unconverted.
 */
using System;
using System.Windows.Forms;

using DevExpress.XtraEditors;

using Calnoza;
using Calnoza.Utils.IO;
using Calnoza.WinForms;

using Galmevo;
using QuateLio;
using Galmevo.WinForms;
using Galmevo.EVLibrary;
using Galmevo.RMLibrary;
using Galmevo.CommonDesign.Properties;

namespace Galmevo.CommonDesign.Forms
{
    public partial class ucLoadingPrefs : DevExpress.XtraEditors.XtraUserControl
        , IModuleAppSettingsPage
        , IucTranslationCheck
    {
        /// <summary>
        /// Only whether this is null is ever tested; the object itself is never read. Null selects
        /// the user preference store, and non-null selects the current blast's design data.
        /// </summary>
        object _Settings;

        public ucLoadingPrefs()
        {
            InitializeComponent();

            // The four advanced loading-rule checkboxes are shown only when
            // SPFeatures.AdvLoadingRules is set, while the two primer checkboxes are always shown.
            chkUsePillowDecks.Visible = SPFeatures.AdvLoadingRules;
            chkReapplyRule.Visible = SPFeatures.AdvLoadingRules;
            chkUseBackfillTolerance.Visible = SPFeatures.AdvLoadingRules;
            chkLockedDesign.Visible = SPFeatures.AdvLoadingRules;
            chkPackagedPrimers.Visible = true;
            chkPrimerWeight.Visible = true;

            // Both labels show the current length unit string in parentheses, matching the unit
            // used by editTail and editPrimer.
            labelControl5.Text = "(" + UnitsMgr.UnitStr(UnitType.Length) + ")";
            labelControl6.Text = "(" + UnitsMgr.UnitStr(UnitType.Length) + ")";

            // Items are added in the order Truncate, RoundNearest, RoundToHalf.
            // comboItemCountRounding_SelectedIndexChanged relies on RoundToHalf being at index 2,
            // so reordering these lines changes which choice shows labelControl10.
            comboItemCountRounding.Properties.Items.Clear();
            comboItemCountRounding.Properties.Items.Add(new ListItemHelper<ItemCountRounding>(StrResources.stItemCountTruncate, ItemCountRounding.Truncate));
            comboItemCountRounding.Properties.Items.Add(new ListItemHelper<ItemCountRounding>(StrResources.stItemCountRound, ItemCountRounding.RoundNearest));
            comboItemCountRounding.Properties.Items.Add(new ListItemHelper<ItemCountRounding>(StrResources.stItemCountRoundHalf, ItemCountRounding.RoundToHalf));
        }

        /// <summary>
        /// Fills every control from either preference keys or the current blast, depending on
        /// _Settings.
        /// </summary>
        void SetControlValues()
        {
            if (_Settings == null)
            {
                // Spin-editor preference keys are built from RMResourceMgr.PREF_NODENAME, while
                // the checkbox keys sit under "SPDesignData/". Each key and default here must
                // match the keys written in GetControlValues and read in CopyFromProgramSettings.
                editTail.Value = Convert.ToDecimal(UnitsMgr.Convert(PreferenceMgr.UserData.asDouble(
                    RMResourceMgr.PREF_NODENAME + "/" + RMSelectorMgr.PREF_SURFACEMINTAIL, RMSelectorMgr.DEF_MIN_TAIL), UnitType.Length));
                editPrimer.Value = Convert.ToDecimal(UnitsMgr.Convert(PreferenceMgr.UserData.asDouble(
                    RMResourceMgr.PREF_NODENAME + "/" + RMSelectorMgr.PREF_MAXPRIMERSTANDOFF, RMSelectorMgr.DEF_MIN_PRIMER_STANDOFF), UnitType.Length));
                editInHole.Value = Convert.ToDecimal(PreferenceMgr.UserData.asDouble(
                    RMResourceMgr.PREF_NODENAME + "/" + RMSelectorMgr.PREF_INHOLEWASTE, RMSelectorMgr.DEF_INHOLE_WASTE));
                editSurface.Value = Convert.ToDecimal(PreferenceMgr.UserData.asDouble(
                    RMResourceMgr.PREF_NODENAME + "/" + RMSelectorMgr.PREF_SURFACEWASTE, RMSelectorMgr.DEF_SURFACE_WASTE));

                chkUsePillowDecks.Checked = PreferenceMgr.UserData.asBool("SPDesignData/" + RMSelectorMgr.PREF_USEPILLOWDECKS, RMSelectorMgr.DEF_USE_PILLOWDECKS);
                chkUseBackfillTolerance.Checked = PreferenceMgr.UserData.asBool("SPDesignData/UseBackfillTolerance", RMSelectorMgr.DEF_USE_BACKFILLTOL);
                // LockDesign and ReapplyRules have literal defaults of true when the key is
                // absent; the other checkboxes take their defaults from RMSelectorMgr.
                chkLockedDesign.Checked = PreferenceMgr.UserData.asBool("SPDesignData/LockDesign", true);
                chkPrimerWeight.Checked = PreferenceMgr.UserData.asBool("SPDesignData/UsePrimerWeight", RMSelectorMgr.DEF_USEPRIMER_WEIGHT);
                chkPackagedPrimers.Checked = PreferenceMgr.UserData.asBool("SPDesignData/PackagedPrimers", RMSelectorMgr.DEF_PACKAGEDPRIMERS);

                // asEnum returns an object, which is cast back to ItemCountRounding.
                // FindHelperInList then picks the combo item wrapping that value; RoundNearest is
                // the fallback.
                comboItemCountRounding.SelectedItem = ListItemHelper<ItemCountRounding>.FindHelperInList(comboItemCountRounding.Properties.Items, (ItemCountRounding)PreferenceMgr.UserData.asEnum("SPDesignData/ItemRounding", typeof(ItemCountRounding), ItemCountRounding.RoundNearest));
                chkReapplyRule.Checked = PreferenceMgr.UserData.asBool("SPDesignData/ReapplyRules", true);
            }
            else
            {
                // Blast values are held in internal length units and converted for display; the
                // waste percentages are shown as stored.
                editTail.Value = Convert.ToDecimal(UnitsMgr.Convert(BlastContext.Context.BaseDesignData.SurfaceTail, UnitType.Length));
                editPrimer.Value = Convert.ToDecimal(UnitsMgr.Convert(BlastContext.Context.BaseDesignData.MaxPrimerOffset, UnitType.Length));
                editInHole.Value = Convert.ToDecimal(BlastContext.Context.BaseDesignData.InholeWastePC);
                editSurface.Value = Convert.ToDecimal(BlastContext.Context.BaseDesignData.SurfaceWastePC);
                chkUseBackfillTolerance.Checked = BlastContext.Context.SPDesignData.UseBackfillTolerance;
                chkUsePillowDecks.Checked = BlastContext.Context.SPDesignData.UsePillowDecks;
                chkLockedDesign.Checked = BlastContext.Context.SPDesignData.LockDesign;
                chkReapplyRule.Checked = BlastContext.Context.SPDesignData.ReapplyRule;
                chkPrimerWeight.Checked = BlastContext.Context.BaseDesignData.InclPrimerWeight;
                chkPackagedPrimers.Checked = BlastContext.Context.BaseDesignData.PackagedPrimers;
                comboItemCountRounding.SelectedItem = ListItemHelper<ItemCountRounding>.FindHelperInList(comboItemCountRounding.Properties.Items, BlastContext.Context.BaseDesignData.ItemCountRounding);

            }
        }

        /// <summary>
        /// Reverses SetControlValues, writing the controls into the store chosen by _Settings.
        /// reapplyLineup becomes true only in the blast branch.
        /// </summary>
        void GetControlValues()
        {
            bool reapplyLineup = false;

            if (_Settings == null)
            {
                // ConvertExternal turns the displayed length back into stored units, which is the
                // inverse of the UnitsMgr.Convert call in SetControlValues.
                PreferenceMgr.UserData.SetValue(RMResourceMgr.PREF_NODENAME + "/" + RMSelectorMgr.PREF_SURFACEMINTAIL, UnitsMgr.ConvertExternal(Convert.ToDouble(editTail.Value), UnitType.Length));
                PreferenceMgr.UserData.SetValue(RMResourceMgr.PREF_NODENAME + "/" + RMSelectorMgr.PREF_SURFACEWASTE, Convert.ToDouble(editSurface.Value));
                PreferenceMgr.UserData.SetValue(RMResourceMgr.PREF_NODENAME + "/" + RMSelectorMgr.PREF_INHOLEWASTE, Convert.ToDouble(editInHole.Value));
                PreferenceMgr.UserData.SetValue(RMResourceMgr.PREF_NODENAME + "/" + RMSelectorMgr.PREF_MAXPRIMERSTANDOFF, UnitsMgr.ConvertExternal(Convert.ToDouble(editPrimer.Value), UnitType.Length));

                PreferenceMgr.UserData.SetValue("SPDesignData/" + RMSelectorMgr.PREF_USEPILLOWDECKS, chkUsePillowDecks.Checked);
                PreferenceMgr.UserData.SetValue("SPDesignData/UseBackfillTolerance", chkUseBackfillTolerance.Checked);
                PreferenceMgr.UserData.SetValue("SPDesignData/LockDesign", chkLockedDesign.Checked);
                PreferenceMgr.UserData.SetValue("SPDesignData/ReapplyRules", chkReapplyRule.Checked);
                PreferenceMgr.UserData.SetValue("SPDesignData/UsePrimerWeight", chkPrimerWeight.Checked);
                PreferenceMgr.UserData.SetValue("SPDesignData/PackagedPrimers", chkPackagedPrimers.Checked);
                // Payload is the ItemCountRounding value wrapped by the selected combo item.
                PreferenceMgr.UserData.SetValue("SPDesignData/ItemRounding", (comboItemCountRounding.SelectedItem as ListItemHelper<ItemCountRounding>).Payload);

            }
            else
            {
                // These comparisons read the old blast values, so they must run before the
                // assignments below overwrite them. With a tolerance of 0.1, editing InholeWastePC
                // from 5.0 to 5.05 (difference 0.05) does not flag a change, but 5.0 to 5.2
                // (difference 0.2) does. The tail is compared in stored units. MaxPrimerOffset is
                // not compared, so changing it alone posts no length update.
                if (Math.Abs(BlastContext.Context.BaseDesignData.InholeWastePC - Convert.ToDouble(editInHole.Value)) > 0.1)
                    reapplyLineup = true;
                if (Math.Abs(BlastContext.Context.BaseDesignData.SurfaceWastePC - Convert.ToDouble(editSurface.Value)) > 0.1)
                    reapplyLineup = true;
                if (Math.Abs(BlastContext.Context.BaseDesignData.SurfaceTail - UnitsMgr.ConvertExternal(Convert.ToDouble(editTail.Value), UnitType.Length)) > 0.1)
                    reapplyLineup = true;

                BlastContext.Context.BaseDesignData.InholeWastePC = Convert.ToDouble(editInHole.Value);
                BlastContext.Context.BaseDesignData.SurfaceWastePC = Convert.ToDouble(editSurface.Value);
                BlastContext.Context.BaseDesignData.SurfaceTail = UnitsMgr.ConvertExternal(Convert.ToDouble(editTail.Value), UnitType.Length);
                BlastContext.Context.BaseDesignData.MaxPrimerOffset = UnitsMgr.ConvertExternal(Convert.ToDouble(editPrimer.Value), UnitType.Length);

                BlastContext.Context.SPDesignData.UseBackfillTolerance = chkUseBackfillTolerance.Checked;
                BlastContext.Context.SPDesignData.UsePillowDecks = chkUsePillowDecks.Checked;
                BlastContext.Context.BaseDesignData.InclPrimerWeight = chkPrimerWeight.Checked;
                BlastContext.Context.BaseDesignData.PackagedPrimers = chkPackagedPrimers.Checked;

                // NotifyUnlockDesign is posted only on the change from locked to unlocked. This
                // test must precede the assignment of LockDesign two lines below.
                if (BlastContext.Context.SPDesignData.LockDesign && !chkLockedDesign.Checked)
                {
                    NotificationMgr.PostNotification(new NotifyUnlockDesign());
                }
                BlastContext.Context.SPDesignData.LockDesign = chkLockedDesign.Checked;
                BlastContext.Context.SPDesignData.ReapplyRule = chkReapplyRule.Checked;
                BlastContext.Context.BaseDesignData.ItemCountRounding = ((ListItemHelper<ItemCountRounding>)comboItemCountRounding.SelectedItem).Payload;

            }

            // A single notification is posted however many of the three values changed.
            if (reapplyLineup)
                NotificationMgr.PostNotification(new NotifyProductLengthsUpdate());
        }

        #region Event Handlers
        /// <summary>
        /// Registers the four spin editors with UIEditControlsMgr. The heading suffix reflects
        /// _Settings as it is when Load fires; setting a container afterwards does not remove it.
        /// </summary>
        private void ucLoadingRulesPrefs_Load(object sender, EventArgs e)
        {
            UIEditControlsMgr.SetUIEditor(editTail);
            UIEditControlsMgr.SetUIEditor(editPrimer);
            UIEditControlsMgr.SetUIEditor(editSurface);
            UIEditControlsMgr.SetUIEditor(editInHole);


            if (_Settings == null)
            {
                labelHeading.Text += " " + StrResources.stForNewBlasts;
            }
        }

        #endregion

        #region IModuleAppSettingsPage Members

        /// <summary>
        /// Caption for this settings page.
        /// </summary>
        public string GetSettingsCaption()
        {
            return StrResources.stLoadingOptions;
        }

        /// <summary>
        /// Saves the controls, then invalidates quantities whenever a blast context exists, even
        /// when the values went to user preferences. The method returns true and leaves
        /// restartRequired untouched.
        /// </summary>
        public bool AcceptChanges(ref bool restartRequired)
        {
            GetControlValues();
            if (BlastContext.Context != null)
            {
                BlastContext.Context.Invalidate(SPInvalidationSet.INVLD_QUANTITIES);
            }

            return true;
        }

        /// <summary>
        /// Stores the target and immediately refreshes the controls from it; passing null switches
        /// the page to user preferences.
        /// </summary>
        public void SetDataContainer(object dataContainer)
        {
            _Settings = dataContainer;
            SetControlValues();
        }

        /// <summary>
        /// Returning false means the page is not marked program-only.
        /// </summary>
        public bool ProgramOnly()
        {
            return false;
        }

        /// <summary>
        /// Loads the user preference values into the controls without writing anything. A later
        /// AcceptChanges with a non-null _Settings then applies them to the blast. Keys and
        /// defaults match the preference branch of SetControlValues; chkReapplyRule keeps its
        /// current state.
        /// </summary>
        public void CopyFromProgramSettings()
        {
            editTail.Value = Convert.ToDecimal(UnitsMgr.Convert(PreferenceMgr.UserData.asDouble(
                RMResourceMgr.PREF_NODENAME + "/" + RMSelectorMgr.PREF_SURFACEMINTAIL, RMSelectorMgr.DEF_MIN_TAIL), UnitType.Length));
            editPrimer.Value = Convert.ToDecimal(UnitsMgr.Convert(PreferenceMgr.UserData.asDouble(
                RMResourceMgr.PREF_NODENAME + "/" + RMSelectorMgr.PREF_MAXPRIMERSTANDOFF, RMSelectorMgr.DEF_MIN_PRIMER_STANDOFF), UnitType.Length));
            editInHole.Value = Convert.ToDecimal(PreferenceMgr.UserData.asDouble(
                RMResourceMgr.PREF_NODENAME + "/" + RMSelectorMgr.PREF_INHOLEWASTE, RMSelectorMgr.DEF_INHOLE_WASTE));
            editSurface.Value = Convert.ToDecimal(PreferenceMgr.UserData.asDouble(
                RMResourceMgr.PREF_NODENAME + "/" + RMSelectorMgr.PREF_SURFACEWASTE, RMSelectorMgr.DEF_SURFACE_WASTE));

            chkUsePillowDecks.Checked = PreferenceMgr.UserData.asBool("SPDesignData/" + RMSelectorMgr.PREF_USEPILLOWDECKS, RMSelectorMgr.DEF_USE_PILLOWDECKS);
            chkUseBackfillTolerance.Checked = PreferenceMgr.UserData.asBool("SPDesignData/UseBackfillTolerance", RMSelectorMgr.DEF_USE_BACKFILLTOL);

            chkLockedDesign.Checked = PreferenceMgr.UserData.asBool("SPDesignData/LockDesign", true);
            chkPrimerWeight.Checked = PreferenceMgr.UserData.asBool("SPDesignData/UsePrimerWeight", RMSelectorMgr.DEF_USEPRIMER_WEIGHT);
            chkPackagedPrimers.Checked = PreferenceMgr.UserData.asBool("SPDesignData/PackagedPrimers", RMSelectorMgr.DEF_PACKAGEDPRIMERS);

            comboItemCountRounding.SelectedItem = ListItemHelper<ItemCountRounding>.FindHelperInList(comboItemCountRounding.Properties.Items, (ItemCountRounding)PreferenceMgr.UserData.asEnum("SPDesignData/ItemRounding", typeof(ItemCountRounding), ItemCountRounding.RoundNearest));
        }


        #endregion

        #region IucTranslationCheck Members

        /// <summary>
        /// The page offers one translation view.
        /// </summary>
        public int GetNumTranslationViews()
        {
            return 1;
        }

        /// <summary>
        /// Showing a translation view requires no change to this page.
        /// </summary>
        public void ShowTranslationView(int view)
        {
        }

        /// <summary>
        /// labelControl10 is visible only when index 2, RoundToHalf in the order built by the
        /// constructor, is selected.
        /// </summary>
        private void comboItemCountRounding_SelectedIndexChanged(object sender, EventArgs e)
        {
            labelControl10.Visible = comboItemCountRounding.SelectedIndex == 2;
        }

        #endregion
    }
}

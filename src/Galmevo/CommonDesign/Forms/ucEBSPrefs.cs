/*
 * Edits the EBS settings in one of two modes chosen by SetDataContainer: with a null container the
 * controls read and write the user preference store, otherwise they read and write the current
 * BlastContext.Context, and the container itself is only used to pick the mode. SetDataContainer
 * fills the controls through SetControlValues, which builds a blaster list filtered by SPFeatures
 * flags, loads every value, then clears _Setup and runs the blaster handler once by hand so the
 * model-dependent visibility applies. AcceptChanges validates the chosen model, the maximum time
 * and the state of the open blast, and only then calls GetControlValues to write everything back.
 * Strata timing always forces offsets on, and the sub-millisecond option is compared with its
 * loaded value to detect turning it on or off.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using DevExpress.XtraEditors;
using Galmevo.CommonDesign.Properties;
using QuateLio;
using Galmevo.WinForms;
using Calnoza.WinForms;
using Calnoza.Utils.IO;
using AppUtils = Calnoza.WinForms.AppUtils;

namespace Galmevo.CommonDesign.Forms
{
    /// <summary>
    /// EBS preferences user control
    /// </summary>
    public partial class ucEBSPrefs : DevExpress.XtraEditors.XtraUserControl, Calnoza.WinForms.IModuleAppSettingsPage, Calnoza.WinForms.IucTranslationCheck
    {
        /// <summary>
        /// Set from SetDataContainer with an "as" cast, so null means preference mode, including
        /// when a non-DefaultValues object is passed; its contents are never read here.
        /// </summary>
        private DefaultValues _Settings;
        /// <summary>
        /// Set by GetControlValues in blast mode when strata timing was toggled; AcceptChanges
        /// reads it after that call to decide whether to post NotifyHorizonsUpdated. It stays false
        /// in preference mode.
        /// </summary>
        private bool _HorizonsChanged;
        /// <summary>
        /// True until SetControlValues has loaded everything; while true,
        /// cbxBlaster_SelectedIndexChanged does nothing, so selecting the stored model during the
        /// fill neither overwrites the max time nor changes visibility.
        /// </summary>
        private bool _Setup = true;
        /// <summary>
        /// The sub-millisecond flag as loaded, before any user change; AcceptChanges compares it
        /// with the checkbox to tell enabling (false to true) from disabling (true to false).
        /// </summary>
        private bool _allowSubMSTimingLoadedValue;

        /// <summary>
        /// Initializes a new instance of the <see cref="ucEBSPrefs" /> class.
        /// </summary>
        public ucEBSPrefs()
        {
            // Only builds the controls; they stay empty until SetDataContainer calls
            // SetControlValues.
            InitializeComponent();
        }

        /// <summary>
        /// Fills the controls from the user preferences or from the current blast.
        /// </summary>
        private void SetControlValues()
        {
            // Cleared first so that calling SetDataContainer again does not add every model a
            // second time.
            cbxBlaster.Properties.Items.Clear();

            // Walks the enum in declaration order, so the list order follows the enum and each
            // model appears at most once.
            foreach (CDDefinitions.EBSBlasterType blasterType in Enum.GetValues(typeof(CDDefinitions.EBSBlasterType)))
            {
                switch (blasterType)
                {
                    // Both 3000 variants are listed only when AllowLoggerII is on.
                    case CDDefinitions.EBSBlasterType.BLASTER_3000:
                    case CDDefinitions.EBSBlasterType.BLASTER_3000_RDI:
                        if (SPFeatures.AllowLoggerII)
                        {
                            cbxBlaster.Properties.Items.Add(new ListItemHelper<CDDefinitions.EBSBlasterType>(DefaultValues.EBSBlasterModelNames(blasterType), blasterType));
                        }
                        
                        break;

                    case CDDefinitions.EBSBlasterType.WEBGEN_100:
                        if (SPFeatures.AllowWebGen100)
                        {
                            cbxBlaster.Properties.Items.Add(new ListItemHelper<CDDefinitions.EBSBlasterType>(DefaultValues.EBSBlasterModelNames(blasterType), blasterType));
                        }
                     
                        break;

                    case CDDefinitions.EBSBlasterType.WEBGEN_200:
                        if (SPFeatures.AllowWebGen200)
                        {
                            cbxBlaster.Properties.Items.Add(new ListItemHelper<CDDefinitions.EBSBlasterType>(DefaultValues.EBSBlasterModelNames(blasterType), blasterType));
                        }

                        break;
                    // EB400 and EB400S share the AllowDragonDet gate.
                    case CDDefinitions.EBSBlasterType.BLASTER_EB400:
                        if (SPFeatures.AllowDragonDet)
                        {
                            cbxBlaster.Properties.Items.Add(new ListItemHelper<CDDefinitions.EBSBlasterType>(DefaultValues.EBSBlasterModelNames(blasterType), blasterType));
                        }
                        break;
                    case CDDefinitions.EBSBlasterType.BLASTER_EB400S:
                        if (SPFeatures.AllowDragonDet)
                        {
                            cbxBlaster.Properties.Items.Add(new ListItemHelper<CDDefinitions.EBSBlasterType>(DefaultValues.EBSBlasterModelNames(blasterType), blasterType));
                        }
                        break;
                    // Any enum value without its own case is always listed, so a new model shows
                    // up with no feature check unless a case is added.
                    default:
                        cbxBlaster.Properties.Items.Add(new ListItemHelper<CDDefinitions.EBSBlasterType>(DefaultValues.EBSBlasterModelNames(blasterType), blasterType));
                        break;
                }
            }

            // Preference mode: values come from PreferenceMgr.UserData, with the defaults below
            // used when a key is missing.
            if (_Settings == null)
            {
                // The model is stored as an integer, default 4, and cast back to the enum; a model
                // filtered out of the list above cannot be matched, which leaves the selection to
                // FindInList's result.
                var blaster = Calnoza.Utils.IO.PreferenceMgr.UserData.asInteger("DefaultValues/EBSModel", 4);
                cbxBlaster.SelectedIndex = ListItemHelperBase<string, CDDefinitions.EBSBlasterType>.FindInList(cbxBlaster.Properties.Items, (CDDefinitions.EBSBlasterType)blaster);

                // Defaults are 15000 for max time, 25 for both deck delays, 25/50/150 for the
                // increments and 0.1/0.2/0.5 for the sub-millisecond increments; Convert.ToDecimal
                // is needed because SpinEdit.Value is a decimal.
                editMaxTime.Value = Convert.ToDecimal(Calnoza.Utils.IO.PreferenceMgr.UserData.asDouble("SPDesignData/EBSMaxFiringTime", 15000d));
                editInterDeck.Value = Convert.ToDecimal(Calnoza.Utils.IO.PreferenceMgr.UserData.asDouble("SPDesignData/EBSInterDeckDelay", 25d));
                editIntraDeck.Value = Convert.ToDecimal(Calnoza.Utils.IO.PreferenceMgr.UserData.asDouble("SPDesignData/EBSIntraDeckDelay", 25d));
                editDelayInc1.Value = Convert.ToDecimal(Calnoza.Utils.IO.PreferenceMgr.UserData.asDouble("SPDesignData/EBSInc1", 25d));
                editDelayInc2.Value = Convert.ToDecimal(Calnoza.Utils.IO.PreferenceMgr.UserData.asDouble("SPDesignData/EBSInc2", 50d));
                editDelayInc3.Value = Convert.ToDecimal(Calnoza.Utils.IO.PreferenceMgr.UserData.asDouble("SPDesignData/EBSInc3", 150d));
                editSubMSDelayInc1.Value = Convert.ToDecimal(Calnoza.Utils.IO.PreferenceMgr.UserData.asDouble("SPDesignData/EBSSubMSInc1", 0.1));
                editSubMSDelayInc2.Value = Convert.ToDecimal(Calnoza.Utils.IO.PreferenceMgr.UserData.asDouble("SPDesignData/EBSSubMSInc2", 0.2));
                editSubMSDelayInc3.Value = Convert.ToDecimal(Calnoza.Utils.IO.PreferenceMgr.UserData.asDouble("SPDesignData/EBSSubMSInc3", 0.5));
                chkUseOffsets.Checked = Calnoza.Utils.IO.PreferenceMgr.UserData.asBool("SPDesignData/EBSUseOffsets", true);
                chkUseNotional.Checked = Calnoza.Utils.IO.PreferenceMgr.UserData.asBool("DefaultValues/EBSUseNotionalCoords", false);
                // Only visibility depends on AdvHoleLayout; the stored value is loaded and saved
                // either way.
                chkUseNotional.Visible = SPFeatures.AdvHoleLayout;
                // A stored true is ignored unless StrataBlasting is enabled, so the box is never
                // ticked while hidden.
                chkStrataBlast.Checked = Calnoza.Utils.IO.PreferenceMgr.UserData.asBool("SPDesignData/EBSStrataTiming", false) && SPFeatures.StrataBlasting;
                chkStrataBlast.Visible = SPFeatures.StrataBlasting;
                chkRetiming.Checked = Calnoza.Utils.IO.PreferenceMgr.UserData.asBool("SPDesignData/EBSApplyIDsAndDelaysFromUploads", true);
                // Strata timing forces offsets on and locks the box; chkStrataBlast_CheckedChanged
                // and the save code (offsets OR strata) keep the same rule.
                if ((SPFeatures.StrataBlasting && chkStrataBlast.Checked))
                {
                    chkUseOffsets.Checked = true;
                    chkUseOffsets.Enabled = false;
                }
                // The key "EBSEmableAllCharges" is used as it stands here, in GetControlValues and
                // in CopyFromProgramSettings; all three must match exactly or the value will not
                // round-trip.
                chkAllowAllCharges.Checked = Calnoza.Utils.IO.PreferenceMgr.UserData.asBool("SPDesignData/EBSEmableAllCharges", true);
                // Enabled only for WEBGEN_100 or WEBGEN_200; with no selection the
                // null-conditional gives null, the comparisons are false, and the box is disabled.
                chkAllowAllCharges.Enabled =
                    (cbxBlaster.SelectedItem as ListItemHelper<CDDefinitions.EBSBlasterType>)?.Payload ==
                    CDDefinitions.EBSBlasterType.WEBGEN_100 ||
                    (cbxBlaster.SelectedItem as ListItemHelper<CDDefinitions.EBSBlasterType>)?.Payload ==
                    CDDefinitions.EBSBlasterType.WEBGEN_200;
                // The COM port settings live in AppUtils.UserData rather than PreferenceMgr and
                // are read the same way in both modes.
                chkFixedList.Checked = AppUtils.UserData.asBool("General/ComPortFullList", false);
                chkUse522d.Checked = Calnoza.Utils.IO.PreferenceMgr.UserData.asBool("SPDesignData/EBSSupportReload", false);
                // The stored key records Ikon2 support, so the box shows its inverse; the default
                // true leaves it unticked, and GetControlValues inverts it again on save.
                chkUsingIkon1.Checked = !Calnoza.Utils.IO.PreferenceMgr.UserData.asBool("SPDesignData/EBSSupportIkon2Dets", true);
                chkMarkManualHoles.Checked = Calnoza.Utils.IO.PreferenceMgr.UserData.asBool("SPDesignData/EBSMarkManualTimes", false);
                // Visibility is decided before the stored flag is read; the two are combined after
                // the branch.
                chkAllowSubMSTiming.Visible = ShowAllowSubMSTiming();
                _allowSubMSTimingLoadedValue = Calnoza.Utils.IO.PreferenceMgr.UserData.asBool("SPDesignData/PREF_EBSSUBMSTIMES", false);

                // Called last because the list it builds depends on chkFixedList.Checked set just
                // above.
                SetComList();
            }
            else
            {
                // Blast mode: the model comes from BlastContext.Context.SPDefaultValues, not from
                // _Settings.
                cbxBlaster.SelectedIndex = ListItemHelperBase<string, CDDefinitions.EBSBlasterType>.FindInList(cbxBlaster.Properties.Items, BlastContext.Context.SPDefaultValues.EBSBlasterModel);

                // When the option is hidden, the blast's flag is cleared right away during
                // loading, so the value read back at the end of this branch is false.
                if (!ShowAllowSubMSTiming())
                {
                    var context = BlastContext.Context;
                    if (context != null) context.SPDesignData.AllowSubMSTiming = false;
                }

                editMaxTime.Value = Convert.ToDecimal(BlastContext.Context.SPDesignData.EBSMaxFiringTime);
                editInterDeck.Value = Convert.ToDecimal(BlastContext.Context.SPDesignData.EBSInterDeckDelay);
                editIntraDeck.Value = Convert.ToDecimal(BlastContext.Context.SPDesignData.EBSIntraDeckDelay);
                editDelayInc1.Value = Convert.ToDecimal(BlastContext.Context.SPDesignData.EBSDelayInc1);
                editDelayInc2.Value = Convert.ToDecimal(BlastContext.Context.SPDesignData.EBSDelayInc2);
                editDelayInc3.Value = Convert.ToDecimal(BlastContext.Context.SPDesignData.EBSDelayInc3);
                editSubMSDelayInc1.Value = Convert.ToDecimal(BlastContext.Context.SPDesignData.EBSSubMSDelayInc1);
                editSubMSDelayInc2.Value = Convert.ToDecimal(BlastContext.Context.SPDesignData.EBSSubMSDelayInc2);
                editSubMSDelayInc3.Value = Convert.ToDecimal(BlastContext.Context.SPDesignData.EBSSubMSDelayInc3);
                chkUseOffsets.Checked = BlastContext.Context.SPDesignData.EBSUseOffsets;
                chkUseNotional.Checked = BlastContext.Context.SPDefaultValues.EBSUseNotionalCoords;
                chkUseNotional.Visible = SPFeatures.AdvHoleLayout;
                chkRetiming.Checked = BlastContext.Context.SPDesignData.EBSApplyIDsAndDelaysFromUploads;
                // Same StrataBlasting gate as in preference mode.
                chkStrataBlast.Checked = BlastContext.Context.SPDesignData.EBSStrataTiming && SPFeatures.StrataBlasting;
                chkStrataBlast.Visible = SPFeatures.StrataBlasting;
                chkAllowAllCharges.Checked = BlastContext.Context.SPDesignData.EBSEnableAllCharges;

                if ((SPFeatures.StrataBlasting && chkStrataBlast.Checked))
                {
                    chkUseOffsets.Checked = true;
                    chkUseOffsets.Enabled = false;
                }
                chkFixedList.Checked = AppUtils.UserData.asBool("General/ComPortFullList", false);
                // Same inverted Ikon mapping as in preference mode, here against SupportIkon2dets
                // on the blast.
                chkUse522d.Checked = BlastContext.Context.SPDesignData.SupportIkonReload;
                chkUsingIkon1.Checked = !BlastContext.Context.SPDesignData.SupportIkon2dets;
                chkMarkManualHoles.Checked = BlastContext.Context.SPDesignData.MarkManualTimes;
                chkAllowAllCharges.Enabled =
                    (cbxBlaster.SelectedItem as ListItemHelper<CDDefinitions.EBSBlasterType>)?.Payload ==
                    CDDefinitions.EBSBlasterType.WEBGEN_100 ||
                    (cbxBlaster.SelectedItem as ListItemHelper<CDDefinitions.EBSBlasterType>)?.Payload ==
                    CDDefinitions.EBSBlasterType.WEBGEN_200;

                chkAllowSubMSTiming.Visible = ShowAllowSubMSTiming();
                // Read after the possible reset above; e.g. a blast with the flag on but the
                // option hidden loads as false.
                _allowSubMSTimingLoadedValue = BlastContext.Context.SPDesignData.AllowSubMSTiming;
                SetComList();
            }

            // Ticked only when the option is shown and was on when loaded; a loaded true with a
            // hidden option gives an unticked box.
            var isVisible = chkAllowSubMSTiming.Visible && _allowSubMSTimingLoadedValue;
            // Changing Checked raises chkSubMSTiming_CheckedChanged, which shows or hides the nine
            // sub-millisecond controls.
            chkAllowSubMSTiming.Checked = isVisible;

            // Must be cleared before the manual handler call below, or the handler would return
            // without doing anything.
            _Setup = false;
            // Applies the offsets rule to the deck delay edits for the loaded values.
            UpdateControlState();
            // The handler also overwrites editMaxTime with the selected model's hardware maximum,
            // so the max time just loaded from preferences or the blast is put back afterwards.
            var loadedMaxTime = editMaxTime.Value;
            // Runs with null arguments to apply the EB400 hiding, the all-charges enablement and
            // the sub-millisecond visibility for the loaded model, which the guarded handler
            // skipped during the fill.
            cbxBlaster_SelectedIndexChanged(this, null);
            editMaxTime.Value = loadedMaxTime;
        }

        /// <summary>
        /// Determines whether the sub millisecond timing option is shown.
        /// </summary>
        /// <returns>bool.</returns>
        private bool ShowAllowSubMSTiming()
        {
            var isLiiSubMsCapable = false;
            // The option needs both the local capability flag and a BLASTER_3000 or
            // BLASTER_3000_RDI selection.
            var isLiiSubMsVisible = isLiiSubMsCapable && IsBlasterTypeBlaster3000();
            return isLiiSubMsVisible;

        }

        private bool IsBlasterTypeBlaster3000()
        {
            // With no selection both null-conditional comparisons are false.
            return (cbxBlaster.SelectedItem as ListItemHelper<CDDefinitions.EBSBlasterType>)?.Payload == CDDefinitions.EBSBlasterType.BLASTER_3000 ||
                   (cbxBlaster.SelectedItem as ListItemHelper<CDDefinitions.EBSBlasterType>)?.Payload == CDDefinitions.EBSBlasterType.BLASTER_3000_RDI;
        }

        private void UpdateControlState()
        {
            // With offsets on, the manual inter- and intra-deck delays are disabled but still
            // saved with whatever values they hold.
            editInterDeck.Enabled = !chkUseOffsets.Checked;
            editIntraDeck.Enabled = !chkUseOffsets.Checked;
        }

        private void GetControlValues()
        {
            int comPortPayload;

            // Reset on each call so a previous accept cannot leave it set; only the blast-mode
            // branch can set it.
            _HorizonsChanged = false;

            if (_Settings == null)
            {
                // Preference mode. The cast assumes a selected model, which AcceptChanges ensures
                // before calling this.
                Calnoza.Utils.IO.PreferenceMgr.UserData.SetValue("DefaultValues/EBSModel", (int)(cbxBlaster.SelectedItem as ListItemHelper<CDDefinitions.EBSBlasterType>).Payload);

                Calnoza.Utils.IO.PreferenceMgr.UserData.SetValue("SPDesignData/EBSMaxFiringTime", Convert.ToDouble(editMaxTime.Value));
                Calnoza.Utils.IO.PreferenceMgr.UserData.SetValue("SPDesignData/EBSInterDeckDelay", Convert.ToDouble(editInterDeck.Value));
                Calnoza.Utils.IO.PreferenceMgr.UserData.SetValue("SPDesignData/EBSIntraDeckDelay", Convert.ToDouble(editIntraDeck.Value));
                Calnoza.Utils.IO.PreferenceMgr.UserData.SetValue("SPDesignData/EBSInc1", Convert.ToDouble(editDelayInc1.Value));
                Calnoza.Utils.IO.PreferenceMgr.UserData.SetValue("SPDesignData/EBSInc2", Convert.ToDouble(editDelayInc2.Value));
                Calnoza.Utils.IO.PreferenceMgr.UserData.SetValue("SPDesignData/EBSInc3", Convert.ToDouble(editDelayInc3.Value));
                Calnoza.Utils.IO.PreferenceMgr.UserData.SetValue("SPDesignData/EBSSubMSInc1", Convert.ToDouble(editSubMSDelayInc1.Value));
                Calnoza.Utils.IO.PreferenceMgr.UserData.SetValue("SPDesignData/EBSSubMSInc2", Convert.ToDouble(editSubMSDelayInc2.Value));
                Calnoza.Utils.IO.PreferenceMgr.UserData.SetValue("SPDesignData/EBSSubMSInc3", Convert.ToDouble(editSubMSDelayInc3.Value));
                // Saves offsets OR strata, so strata on always stores offsets on, matching the
                // lock applied in the UI.
                Calnoza.Utils.IO.PreferenceMgr.UserData.SetValue("SPDesignData/EBSUseOffsets", chkUseOffsets.Checked || chkStrataBlast.Checked);
                Calnoza.Utils.IO.PreferenceMgr.UserData.SetValue("DefaultValues/EBSUseNotionalCoords", chkUseNotional.Checked);
                Calnoza.Utils.IO.PreferenceMgr.UserData.SetValue("SPDesignData/EBSStrataTiming", chkStrataBlast.Checked);
                Calnoza.Utils.IO.PreferenceMgr.UserData.SetValue("SPDesignData/EBSApplyIDsAndDelaysFromUploads", chkRetiming.Checked);
                // Inverse of the checkbox, mirroring the load.
                Calnoza.Utils.IO.PreferenceMgr.UserData.SetValue("SPDesignData/EBSSupportIkon2Dets", !chkUsingIkon1.Checked);
                Calnoza.Utils.IO.PreferenceMgr.UserData.SetValue("SPDesignData/EBSSupportReload", chkUse522d.Checked);
                Calnoza.Utils.IO.PreferenceMgr.UserData.SetValue("SPDesignData/EBSMarkManualTimes", chkMarkManualHoles.Checked);
                Calnoza.Utils.IO.PreferenceMgr.UserData.SetValue("SPDesignData/PREF_EBSSUBMSTIMES", chkAllowSubMSTiming.Checked);
                Calnoza.Utils.IO.PreferenceMgr.UserData.SetValue("SPDesignData/EBSEmableAllCharges", chkAllowAllCharges.Checked);

                // Stays -1 with no selected port; the stored port is then left as it was because
                // SetValue is skipped.
                comPortPayload = -1;

                if (cbxComPort.SelectedIndex > -1)
                {
                    // Items come from SetComList, so each one is a CommPortItem.
                    comPortPayload = (cbxComPort.SelectedItem as CommPortItem).Payload;
                    AppUtils.UserData.SetValue("General/ComPort", comPortPayload);
                }
                
                AppUtils.UserData.SetValue("General/ComPortFullList", chkFixedList.Checked);

                // Preference mode ends here and posts no NotifyEBSPrefsChanged; the code below is
                // blast mode only.
                return;
            }

            var isWireless = BlastContext.Context.SPDefaultValues.IsWireless();
         
            // Blast mode writes directly into BlastContext.Context.SPDesignData and
            // SPDefaultValues, not into _Settings.
            BlastContext.Context.SPDesignData.EBSMaxFiringTime = Convert.ToDouble(editMaxTime.Value);
            BlastContext.Context.SPDesignData.EBSInterDeckDelay = Convert.ToDouble(editInterDeck.Value);
            BlastContext.Context.SPDesignData.EBSIntraDeckDelay = Convert.ToDouble(editIntraDeck.Value);
            BlastContext.Context.SPDesignData.EBSDelayInc1 = Convert.ToDouble(editDelayInc1.Value);
            BlastContext.Context.SPDesignData.EBSDelayInc2 = Convert.ToDouble(editDelayInc2.Value);
            BlastContext.Context.SPDesignData.EBSDelayInc3 = Convert.ToDouble(editDelayInc3.Value);

            // The model is updated only when one is selected; otherwise the blast keeps its
            // previous model.
            if (cbxBlaster.SelectedIndex > -1)
            {
                BlastContext.Context.SPDefaultValues.EBSBlasterModel = (cbxBlaster.SelectedItem as ListItemHelper<CDDefinitions.EBSBlasterType>).Payload;
            }
            
            // Same offsets OR strata rule as the preference branch.
            BlastContext.Context.SPDesignData.EBSUseOffsets = chkUseOffsets.Checked || chkStrataBlast.Checked;
            BlastContext.Context.SPDefaultValues.EBSUseNotionalCoords = chkUseNotional.Checked;

            // Must compare before the next line overwrites EBSStrataTiming; swapping the two lines
            // would always give false.
            _HorizonsChanged = ((BlastContext.Context.SPDesignData.EBSStrataTiming) != chkStrataBlast.Checked);
            BlastContext.Context.SPDesignData.EBSStrataTiming = chkStrataBlast.Checked;

            BlastContext.Context.SPDesignData.EBSApplyIDsAndDelaysFromUploads = chkRetiming.Checked;
            BlastContext.Context.SPDesignData.SupportIkonReload = chkUse522d.Checked;
            BlastContext.Context.SPDesignData.SupportIkon2dets = !chkUsingIkon1.Checked;
            BlastContext.Context.SPDesignData.MarkManualTimes = chkMarkManualHoles.Checked;
            // Written before the branch below, which reads this property back to decide the
            // increments.
            BlastContext.Context.SPDesignData.AllowSubMSTiming = chkAllowSubMSTiming.Checked;
            BlastContext.Context.SPDesignData.EBSEnableAllCharges = chkAllowAllCharges.Checked;

            // With sub-millisecond timing off, the increments reset to 0.1/0.2/0.5 whatever the
            // edits hold, and the deck delays lose their fraction; Math.Round uses banker's
            // rounding, so 25.4 gives 25, 25.6 gives 26, 24.5 gives 24 and 25.5 gives 26.
            if (!BlastContext.Context.SPDesignData.AllowSubMSTiming)
            {
                BlastContext.Context.SPDesignData.EBSSubMSDelayInc1 = Convert.ToDouble(0.1);
                BlastContext.Context.SPDesignData.EBSSubMSDelayInc2 = Convert.ToDouble(0.2);
                BlastContext.Context.SPDesignData.EBSSubMSDelayInc3 = Convert.ToDouble(0.5);

                // Round delay times to nearest 1 ms when sub millisecond timing is off.
                BlastContext.Context.SPDesignData.EBSInterDeckDelay = Math.Round(BlastContext.Context.SPDesignData.EBSInterDeckDelay, 0);
                BlastContext.Context.SPDesignData.EBSIntraDeckDelay = Math.Round(BlastContext.Context.SPDesignData.EBSIntraDeckDelay, 0);
            }
            else
            {
                // Only with the option on are the edited sub-millisecond increments kept.
                BlastContext.Context.SPDesignData.EBSSubMSDelayInc1 = Convert.ToDouble(editSubMSDelayInc1.Value);
                BlastContext.Context.SPDesignData.EBSSubMSDelayInc2 = Convert.ToDouble(editSubMSDelayInc2.Value);
                BlastContext.Context.SPDesignData.EBSSubMSDelayInc3 = Convert.ToDouble(editSubMSDelayInc3.Value);
            }

            // The COM port is an application-wide setting saved the same way in both modes.
            comPortPayload = -1;

            if (cbxComPort.SelectedIndex > -1)
            {
                comPortPayload = (cbxComPort.SelectedItem as CommPortItem).Payload;
                AppUtils.UserData.SetValue("General/ComPort", comPortPayload);
            }

            AppUtils.UserData.SetValue("General/ComPortFullList", chkFixedList.Checked);

            var isWirelessNow = BlastContext.Context.SPDefaultValues.IsWireless();

            // Posted only in blast mode and before AcceptChanges posts NotifyHorizonsUpdated, so
            // listeners see the prefs change first.
            NotificationMgr.PostNotification(new NotifyEBSPrefsChanged());
        }

        /// <summary>
        /// Toggling between the fixed and detected lists rebuilds the port list.
        /// </summary>
        private void chkFixedList_CheckedChanged(object sender, EventArgs e)
        {
            SetComList();
        }

        private void SetComList()
        {
            // Cleared first so each rebuild replaces the list rather than appending to it.
            cbxComPort.Properties.Items.Clear();
            List<CommPortItem> ports;
            if (chkFixedList.Checked)
            {
                // The fixed list is used when the box is ticked; otherwise the ports found by
                // CommPort.FindCommPorts are shown.
                ports = CommPort.FixedComPortList();
            }
            else
            {
                ports = CommPort.FindCommPorts();
            }

            foreach (CommPortItem item in ports)
            {
                cbxComPort.Properties.Items.Add(item);
            }

            // The stored port number (default 2) is matched against item payloads; if it is
            // missing, the first port is selected, and with an empty list nothing is selected so
            // the save skips the port.
            var storedPort = AppUtils.UserData.asInteger("General/ComPort", 2);
            var index = ListItemHelperBase<string, int>.FindInList(cbxComPort.Properties.Items, storedPort);

            if (index > -1)
            {
                cbxComPort.SelectedIndex = index;
            }
            else
            {
                if (cbxComPort.Properties.Items.Count > 0)
                {
                    cbxComPort.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// Gets the caption of the settings page. 
        /// </summary>
        /// <returns>The caption of the settings page.</returns>
        public string GetSettingsCaption()
        {
            // The caption is the localized EBS resource string.
            return StrResources.stEBS;
        }

        /// <summary>
        /// Validates the entered values and applies them. 
        /// </summary>
        /// <param name="restartRequired">Restart flag; left unchanged.</param>
        /// <returns>True when the changes were accepted.</returns>
        public bool AcceptChanges(ref bool restartRequired)
        {
            // No model selected rejects the page; this also protects the SelectedItem casts
            // further on and in GetControlValues.
            if (cbxBlaster.SelectedIndex == -1)
            {
                XtraMessageBox.Show(ParentForm, StrResources.stSelectEBSBlaster, StrResources.stInvalidData);
                return false;
            }

            var blasterType = (cbxBlaster.SelectedItem as ListItemHelper<CDDefinitions.EBSBlasterType>).Payload;

            // Local function over the captured model; WEBGEN_100 and WEBGEN_200 count as wireless.
            bool IsWirelessBlasterType() => blasterType == CDDefinitions.EBSBlasterType.WEBGEN_100 || blasterType == CDDefinitions.EBSBlasterType.WEBGEN_200;

            // The max time may equal but not exceed the model's hardware limit; e.g. a value above
            // DefaultValues.MaxEBSHardwareTime for the chosen model is refused.
            if (Convert.ToDouble(editMaxTime.Value) > DefaultValues.MaxEBSHardwareTime(blasterType))
            {
                XtraMessageBox.Show(ParentForm, StrResources.stBadMaxEBSTime, StrResources.stInvalidData);
                return false;
            }

            // These checks run whenever a blast is open, in either mode; only the logger count
            // check below also requires blast mode.
            if (BlastContext.Context != null)
            {
                // Switching to a wireless model while non-wireless items are in use needs
                // confirmation; Yes removes them at once, before the checks below run, and No
                // rejects the page.
                if (IsWirelessBlasterType() && BlastContext.Context.IsNonWirelessInUse())
                {
                    var result = XtraMessageBox.Show(ParentForm, StrResources.stConfirmRemovalOfNonWireless, StrResources.stConfirmation, MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                    if (result == DialogResult.Yes)
                    {
                        BlastContext.Context.RemoveNonWireless();
                    }
                    else
                    {
                        return false;
                    }
                }
                else if (!IsWirelessBlasterType() && BlastContext.Context.IsWirelessInUse())
                {
                    var result = XtraMessageBox.Show(ParentForm, StrResources.stConfirmRemovalOfWireless, StrResources.stConfirmation, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (result == DialogResult.Yes)
                    {
                        BlastContext.Context.RemoveWireless();
                    }
                    else
                    {
                        return false;
                    }
                }

                // Blast mode only: the model's logger capacity must be at least the highest
                // lead-in ID in use; e.g. a capacity of 2 with lead-in ID 3 rejects the page.
                if ((_Settings != null) && (DefaultValues.MaxEBSHardwareLoggers(blasterType) < BlastContext.Context.GetLastEBSLeadinID()))
                {
                    XtraMessageBox.Show(ParentForm, StrResources.stBlasterTooSmall, StrResources.stInvalidData);
                    return false;
                }
                
                // Turning sub-millisecond timing on (loaded false, now ticked) is refused while a
                // non-LII lead-in is in use.
                if (!_allowSubMSTimingLoadedValue && chkAllowSubMSTiming.Checked && BlastContext.Context.IsEBSNoneLIILeadinInUse())
                {
                    XtraMessageBox.Show(ParentForm, StrResources.stSubMSCannotBeEnabled, StrResources.stSubMSCannotBeEnabledTitle);
                    return false;
                }

                // Turning it off (loaded true, now unticked) with sub-millisecond LII loggers
                // present asks first, and Yes strips that mode from all of them.
                if (_allowSubMSTimingLoadedValue && !chkAllowSubMSTiming.Checked && BlastContext.Context.DoSubMSLIILoggersExist())
                {
                    var result = XtraMessageBox.Show(ParentForm, StrResources.stConfirmRemovalOfLIISubMode, StrResources.stConfirmRemovalOfLIISubModeTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                    if (result == DialogResult.Yes)
                    {
                        BlastContext.Context.RemoveSubMSModeForAllLIILoggers();
                    }
                    else
                    {
                        return false;
                    }
                }
            }

            // Values are written only after every check above has passed.
            GetControlValues();

            // Valid only after GetControlValues, which sets the flag.
            if (_HorizonsChanged)
            {
                NotificationMgr.PostNotification(new NotifyHorizonsUpdated());
            }

            // The restartRequired argument is never changed here.
            return true;
        }

        /// <summary>
        /// Sets a container to the object. 
        /// </summary>
        /// <param name="dataContainer">A container to the object.</param>
        public void SetDataContainer(object dataContainer)
        {
            // The "as" cast turns any object that is not a DefaultValues into null, selecting
            // preference mode.
            _Settings = (dataContainer as DefaultValues);
            // Refills every control on each call, including the blaster list.
            SetControlValues();
        }

        /// <summary>
        /// Determines whether Program Only.
        /// </summary>
        /// <returns>bool.</returns>
        public Boolean ProgramOnly()
        {
            // Always false.
            return false;
        }

        /// <summary>
        /// Copies From  Program Settings. 
        /// </summary>
        public void CopyFromProgramSettings()
        {
            // Loads the program preferences into the controls. The model is selected first
            // because, with _Setup already false, the change handler overwrites the max time with
            // the hardware limit; the next line then restores the stored max time.
            var blaster = Calnoza.Utils.IO.PreferenceMgr.UserData.asInteger("DefaultValues/EBSModel", 4);
            cbxBlaster.SelectedIndex = ListItemHelperBase<string, CDDefinitions.EBSBlasterType>.FindInList(cbxBlaster.Properties.Items, (CDDefinitions.EBSBlasterType)blaster);
            editMaxTime.Value = Convert.ToDecimal(Calnoza.Utils.IO.PreferenceMgr.UserData.asDouble("SPDesignData/EBSMaxFiringTime", 15000d));
            editInterDeck.Value = Convert.ToDecimal(Calnoza.Utils.IO.PreferenceMgr.UserData.asDouble("SPDesignData/EBSInterDeckDelay", 25d));
            editIntraDeck.Value = Convert.ToDecimal(Calnoza.Utils.IO.PreferenceMgr.UserData.asDouble("SPDesignData/EBSIntraDeckDelay", 25d));
            editDelayInc1.Value = Convert.ToDecimal(Calnoza.Utils.IO.PreferenceMgr.UserData.asDouble("SPDesignData/EBSInc1", 25d));
            editDelayInc2.Value = Convert.ToDecimal(Calnoza.Utils.IO.PreferenceMgr.UserData.asDouble("SPDesignData/EBSInc2", 50d));
            editDelayInc3.Value = Convert.ToDecimal(Calnoza.Utils.IO.PreferenceMgr.UserData.asDouble("SPDesignData/EBSInc3", 150d));
            chkUseOffsets.Checked = Calnoza.Utils.IO.PreferenceMgr.UserData.asBool("SPDesignData/EBSUseOffsets", true);
            chkUseNotional.Checked = Calnoza.Utils.IO.PreferenceMgr.UserData.asBool("DefaultValues/EBSUseNotionalCoords", false);
            chkStrataBlast.Checked = Calnoza.Utils.IO.PreferenceMgr.UserData.asBool("SPDesignData/EBSStrataTiming", false);
            chkRetiming.Checked = Calnoza.Utils.IO.PreferenceMgr.UserData.asBool("SPDesignData/EBSApplyIDsAndDelaysFromUploads", true);
            chkUse522d.Checked = Calnoza.Utils.IO.PreferenceMgr.UserData.asBool("SPDesignData/EBSSupportReload", false);
            chkAllowAllCharges.Checked = Calnoza.Utils.IO.PreferenceMgr.UserData.asBool("SPDesignData/EBSEmableAllCharges", true);


            // Same inverted Ikon mapping as in SetControlValues.
            chkUsingIkon1.Checked = !Calnoza.Utils.IO.PreferenceMgr.UserData.asBool("SPDesignData/EBSSupportIkon2Dets", true);
            // Forces offsets on when strata is ticked; the strata handler also locks the box when
            // the feature is enabled.
            if (chkStrataBlast.Checked)
            {
                chkUseOffsets.Checked = true;
            }
            // Setting Checked rebuilds the list only if the value changes, so SetComList is called
            // again to cover an unchanged value.
            chkFixedList.Checked = AppUtils.UserData.asBool("General/ComPortFullList", false);
            SetComList();
        }

        private void chkUseOffsets_CheckedChanged(object sender, EventArgs e)
        {
            UpdateControlState();
        }

        private void ucEBSPrefs_Load(object sender, EventArgs e)
        {
            // All nine spin edits are registered with UIEditControlsMgr when the control loads.
            UIEditControlsMgr.SetUIEditor(editDelayInc1);
            UIEditControlsMgr.SetUIEditor(editDelayInc2);
            UIEditControlsMgr.SetUIEditor(editDelayInc3);
            UIEditControlsMgr.SetUIEditor(editSubMSDelayInc1);
            UIEditControlsMgr.SetUIEditor(editSubMSDelayInc2);
            UIEditControlsMgr.SetUIEditor(editSubMSDelayInc3);
            UIEditControlsMgr.SetUIEditor(editInterDeck);
            UIEditControlsMgr.SetUIEditor(editIntraDeck);
            UIEditControlsMgr.SetUIEditor(editMaxTime);

            // In preference mode the heading is suffixed to show the values apply to new blasts.
            if (_Settings == null)
            {
                labelHeading.Text += " " + StrResources.stForNewBlasts;
            }
        }

        private void cbxBlaster_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Ignored while SetControlValues is filling the controls; SetControlValues calls it by
            // hand afterwards.
            if (!_Setup)
            {
                // Nothing changes when the selection is cleared.
                if (cbxBlaster.SelectedIndex > -1)
                {
                    var blasterType = (cbxBlaster.SelectedItem as ListItemHelper<CDDefinitions.EBSBlasterType>).Payload;
                    // Each model change resets the max time to that model's hardware limit,
                    // discarding any edited value.
                    editMaxTime.Value = Convert.ToDecimal(DefaultValues.MaxEBSHardwareTime(blasterType));

                    // The EB400 and EB400S models hide the COM port, strata, retiming, Ikon,
                    // reload, all-charges and sub-millisecond controls.
                    var isEb400 = blasterType == CDDefinitions.EBSBlasterType.BLASTER_EB400 || blasterType == CDDefinitions.EBSBlasterType.BLASTER_EB400S;

                    // A hidden option also clears the open blast's flag at once, not only on
                    // accept, and unticks the box.
                    if (!ShowAllowSubMSTiming())
                    {
                        chkAllowSubMSTiming.Visible = false;

                        var context = BlastContext.Context;
                        if (context != null) context.SPDesignData.AllowSubMSTiming = false;

                        chkAllowSubMSTiming.Checked = false;
                    }
                    else
                    {
                        chkAllowSubMSTiming.Visible = !isEb400;
                    }

                    // No null-conditional is needed here because a selection is guaranteed by the
                    // check above.
                    chkAllowAllCharges.Enabled = (cbxBlaster.SelectedItem as ListItemHelper<CDDefinitions.EBSBlasterType>).Payload ==
                                                 CDDefinitions.EBSBlasterType.WEBGEN_100 ||
                                                 (cbxBlaster.SelectedItem as ListItemHelper<CDDefinitions.EBSBlasterType>).Payload ==
                                                 CDDefinitions.EBSBlasterType.WEBGEN_200;

                    // Strata also stays hidden when StrataBlasting is off, as during loading.
                    chkStrataBlast.Visible = !isEb400 && SPFeatures.StrataBlasting;
                    labelControl15.Visible = !isEb400;
                    cbxComPort.Visible = !isEb400;
                    chkFixedList.Visible = !isEb400;
                    chkRetiming.Visible = !isEb400;
                    chkUsingIkon1.Visible = !isEb400;
                    chkUse522d.Visible = !isEb400;
                    chkAllowAllCharges.Visible = !isEb400;

                    // The nine sub-millisecond controls follow the checkbox only for non-EB400
                    // models; chkSubMSTiming_CheckedChanged applies the checkbox alone without
                    // this model test.
                    lblSubMSDelayInc1.Visible = !isEb400 && chkAllowSubMSTiming.Checked;
                    lblSubMSDelayInc2.Visible = !isEb400 && chkAllowSubMSTiming.Checked;
                    lblSubMSDelayInc3.Visible = !isEb400 && chkAllowSubMSTiming.Checked;
                    editSubMSDelayInc1.Visible = !isEb400 && chkAllowSubMSTiming.Checked;
                    editSubMSDelayInc2.Visible = !isEb400 && chkAllowSubMSTiming.Checked;
                    editSubMSDelayInc3.Visible = !isEb400 && chkAllowSubMSTiming.Checked;
                    lblSubMSDelayUnits1.Visible = !isEb400 && chkAllowSubMSTiming.Checked;
                    lblSubMSDelayUnits2.Visible = !isEb400 && chkAllowSubMSTiming.Checked;
                    lblSubMSDelayUnits3.Visible = !isEb400 && chkAllowSubMSTiming.Checked;
               }
            }
        }

        /// <summary>
        /// to tell translation module about my existance and the version of the translation control
        /// </summary>
        /// <returns>1 (support for text editing)</returns>
        public int GetNumTranslationViews()
        {
            // A single translation view is reported.
            return 1;
        }

        /// <summary>
        /// translation module moves a special translation control over the form, the custom
        /// control handles the translations in the form or calls in to this.
        /// </summary>
        /// <param name="view">zero based index of the view to show</param>
        public void ShowTranslationView(int view)
        {
        }

        /// <summary>
        /// Strata on with the feature enabled forces and locks offsets; otherwise offsets are only
        /// unlocked, so unticking strata leaves offsets ticked but editable.
        /// </summary>
        private void chkStrataBlast_CheckedChanged(object sender, EventArgs e)
        {
            if (chkStrataBlast.Checked && SPFeatures.StrataBlasting)
            {
                chkUseOffsets.Checked = true;
                chkUseOffsets.Enabled = false;
            }
            else
            {
                chkUseOffsets.Enabled = true;
            }
        }

        /// <summary>
        /// Mirrors the checkbox onto the nine sub-millisecond controls.
        /// </summary>
        private void chkSubMSTiming_CheckedChanged(object sender, EventArgs e)
        {
            ShowHideSubMSTimingControls(chkAllowSubMSTiming.Checked);
        }

        /// <summary>
        /// Sets all nine labels and edits together, so they are always shown or hidden as a group.
        /// </summary>
        private void ShowHideSubMSTimingControls(bool isVisible)
        {
            lblSubMSDelayInc1.Visible = isVisible;
            lblSubMSDelayInc2.Visible = isVisible;
            lblSubMSDelayInc3.Visible = isVisible;
            editSubMSDelayInc1.Visible = isVisible;
            editSubMSDelayInc2.Visible = isVisible;
            editSubMSDelayInc3.Visible = isVisible;
            lblSubMSDelayUnits1.Visible = isVisible;
            lblSubMSDelayUnits2.Visible = isVisible;
            lblSubMSDelayUnits3.Visible = isVisible;
        }
    }
}

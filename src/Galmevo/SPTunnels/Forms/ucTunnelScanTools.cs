/*
 * Gives the tunnel scan form a panel of section tools. Each button passes its click to the owning
 * frmTunnelScan, which builds or clears the section profiles. UpdateEnableState asks that form
 * which buttons may be used. The smoothness editor and SPTUserSettings.ScanSectionSmoothness are
 * kept in step in both directions, and _ManualSet tells a value pushed from the settings apart
 * from a user edit. TunnelScanForm must be assigned before any button is clicked or
 * UpdateEnableState is called.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Calnoza.WinForms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using Galmevo.SPTunnels.Classes;
using QuateLio;
using Galmevo.WinForms;

namespace Galmevo.SPTunnels.Forms
{   
    /// <summary>
    /// This control contains design tools, allowing the user to process scan data
    /// and define the blasted section profiles.
    /// </summary>
    public partial class ucTunnelScanTools : XtraUserControl, IucTranslationCheck
    {
        frmTunnelScan _TunnelScanForm = null;
        SPTUserSettings _UserSettings = null;
        /// <summary>
        /// True only while the UserSettings setter writes into the editor, so the change handler
        /// stores the value but does not regenerate sections.
        /// </summary>
        bool _ManualSet = false;
        /// <summary>
        /// The tunnel scan form that owns this control.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public frmTunnelScan TunnelScanForm { get => _TunnelScanForm; set => _TunnelScanForm = value; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public SPTUserSettings UserSettings
        {
            get { return _UserSettings; }
            set { _UserSettings = value; 
                _ManualSet = true;
                if (_UserSettings != null)
                {
                    // The setting is held in internal length units and converted to the display
                    // unit shown in labelUnitStr1; this write raises EditValueChanged.
                    editSectionSmoothness.EditValue = UnitsMgr.Convert(_UserSettings.ScanSectionSmoothness, UnitType.Length);
                }
                _ManualSet = false;
            }
        }

        public ucTunnelScanTools()
        {
            InitializeComponent();
        }

        private void ucTunnelScanTools_Load(object sender, EventArgs e)
        {
            // Skips the unit and editor setup when the control is hosted in the designer.
            if (DesignMode)
                return;
            UIEditControlsMgr.SetUIEditors(this);
            this.labelUnitStr1.Text = UnitsMgr.UnitStr(UnitType.Length);
        }

        public void UpdateEnableState()
        {
            // The owning form decides each button's state, so call this again whenever that state
            // can change.
            this.btnGetAsDrilledSections.Enabled = _TunnelScanForm.GetEnableState(frmTunnelScan.ScanButton.AsDrilledSection);
            this.btnGetDesignSections.Enabled = _TunnelScanForm.GetEnableState(frmTunnelScan.ScanButton.DesignSection);
            this.btnGetScanSections.Enabled = _TunnelScanForm.GetEnableState(frmTunnelScan.ScanButton.ProcessSection);
            this.btnGetShotcreteSections.Enabled = _TunnelScanForm.GetEnableState(frmTunnelScan.ScanButton.ShotcreteSection);
        }

        /// <summary>
        /// Implementation of the IucTranslationCheck.GetNumTranslationViews.
        /// </summary>
        public int GetNumTranslationViews()
        {
            return 1;
        }

        /// <summary>
        /// Implementation of the IucTranslationCheck.ShowTranslationView.
        /// </summary>
        public void ShowTranslationView(int view)
        {
        }

        private void btnGetScanProfiles_Click(object sender, EventArgs e)
        {
            _TunnelScanForm.GetBlastedSections();
        }

        private void btnGetShotcreteSections_Click(object sender, EventArgs e)
        {
            _TunnelScanForm.GetShotcreteSections();
        }

        private void btnGetDesignProfiles_Click(object sender, EventArgs e)
        {
            _TunnelScanForm.GetDesignSections();
        }

        private void btnGetAsDrilledProfiles_Click(object sender, EventArgs e)
        {
            _TunnelScanForm.GetAsDrilledSections();
        }

        private void btnClearProfiles_Click(object sender, EventArgs e)
        {
            _TunnelScanForm.ClearSections();
        }

        private void editSectionSmoothness_EditValueChanged(object sender, System.EventArgs e)
        {
            // The guard also ignores changes raised before any settings object has been assigned.
            if (_UserSettings != null)
            {
                // Converts the displayed value back to internal length units, the reverse of the
                // conversion in the UserSettings setter.
                _UserSettings.ScanSectionSmoothness = UnitsMgr.ConvertExternal(System.Convert.ToDouble(editSectionSmoothness.Value), UnitType.Length);
                if (!_ManualSet)
                {
                    // Only a user edit regenerates the as-drilled sections with the new
                    // smoothness.
                    _TunnelScanForm.GetAsDrilledSections();
                }
            }
        }
    }
}

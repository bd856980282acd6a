/*
 * Shows the volumes and deviation metrics of a tunnel scan in the user's display units, and lets
 * the user choose which pair of profile types the metrics compare. It depends on the owning
 * frmTunnelScan set through TunnelScanForm. That form supplies the blast used in every volume
 * calculation and the list of profile type pairs for the combo, and it recalculates and exports
 * metrics when asked. On load the unit labels and hints are filled, the combo is populated and its
 * first pair is selected, which raises the selection handler and asks the owner to recalculate.
 * The owner then pushes results back through RefreshVolumes and SetMetrics, and ClearVolumes
 * resets every value label to the not-available text.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using QuateLio;
using Galmevo.SPTunnels.Classes;
using System.ComponentModel;
using Calnoza.WinForms;

namespace Galmevo.SPTunnels.Forms
{
    public partial class ucTunnelScanResults : XtraUserControl, IucTranslationCheck
    {
        #region Private Fields

        /// <summary>
        /// Owning scan form. The click and selection handlers test it for null, but FillCombo and
        /// RefreshVolumes use it directly, so it must be assigned before the control loads or
        /// receives results.
        /// </summary>
        frmTunnelScan _TunnelScanForm;

        #endregion

        #region Public Properties

        /// <summary>
        /// Hidden from the property grid and never serialized by the designer, so the owner has to
        /// be assigned in code at run time.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public frmTunnelScan TunnelScanForm { get { return _TunnelScanForm; } set { _TunnelScanForm = value; } }
        #endregion 

        public ucTunnelScanResults()
        {
            InitializeComponent();
        }

        private void ucTunnelScanResults_Load(object sender, EventArgs e)
        {
            // In the designer the owner is unset and the unit manager is not needed, so none of
            // the run-time setup below runs there.
            if (DesignMode) return;

            // Unit labels 1 to 4 and 9, 11, 12 and 13 sit beside volume values, and 5 to 8 sit
            // beside the four length metrics, so they take the volume or length unit string
            // accordingly.
            labelUnitStr1.Text = UnitsMgr.UnitStr(QuateLio.UnitType.Volume);
            labelUnitStr2.Text = UnitsMgr.UnitStr(QuateLio.UnitType.Volume);
            labelUnitStr3.Text = UnitsMgr.UnitStr(QuateLio.UnitType.Volume);
            labelUnitStr4.Text = UnitsMgr.UnitStr(QuateLio.UnitType.Volume);
            labelUnitStr5.Text = UnitsMgr.UnitStr(QuateLio.UnitType.Length);
            labelUnitStr6.Text = UnitsMgr.UnitStr(QuateLio.UnitType.Length);
            labelUnitStr7.Text = UnitsMgr.UnitStr(QuateLio.UnitType.Length);
            labelUnitStr8.Text = UnitsMgr.UnitStr(QuateLio.UnitType.Length);

            labelUnitStr9.Text = UnitsMgr.UnitStr(QuateLio.UnitType.Volume); 
            labelUnitStr11.Text = UnitsMgr.UnitStr(QuateLio.UnitType.Volume); 
            labelUnitStr12.Text = UnitsMgr.UnitStr(QuateLio.UnitType.Volume); 
            labelUnitStr13.Text = UnitsMgr.UnitStr(QuateLio.UnitType.Volume);

            // The caption labels and the value labels get the same hint, so hovering over either
            // one shows it. The designer attaches toolTipController1, which keeps the hint up for
            // 8000 ms.
            labelControl14.ToolTip = Properties.strResources.stOverbreakMetricHint;
            labelControl13.ToolTip = Properties.strResources.stUnderbreakMetricHint;
            labelControl12.ToolTip = Properties.strResources.stSmoothnessMetricHint;
            labelControl11.ToolTip = Properties.strResources.stLongitudinalMetricHint;

            labelOverbreakMetric.ToolTip = Properties.strResources.stOverbreakMetricHint;
            labelUnderbreakMetric.ToolTip = Properties.strResources.stUnderbreakMetricHint;
            labelSmoothnessMetric.ToolTip = Properties.strResources.stSmoothnessMetricHint;
            labelLongitudinalMetric.ToolTip = Properties.strResources.stLongitudinalMetricHint;

            // FillCombo leaves the index at -1 on a first fill. Setting it to 0 changes the
            // selection, which raises comboMetrics_SelectedIndexChanged and recalculates the
            // metrics for the first pair.
            FillCombo();

            comboMetrics.SelectedIndex = 0;

            // Enables the export button now that a pair is selected.
            UpdateEnableState();
        }

        /// <summary>
        /// Resets every volume, metric and difference label to the not-available text. The unit
        /// labels and the combo selection are left as they are.
        /// </summary>
        public void ClearVolumes()
        {
            labelBlastedVolume.Text = Properties.strResources.stNotAvailable;
            labelBlastedVolumeWithFace.Text = Properties.strResources.stNotAvailable;            
            labelDesignedVolume.Text = Properties.strResources.stNotAvailable;
            labelAsDrilledVolume.Text = Properties.strResources.stNotAvailable;
            labelProfileVolume.Text = Properties.strResources.stNotAvailable;
            labelShotcreteVolume.Text = Properties.strResources.stNotAvailable;
            labelShotcreteVolumeWithFace.Text = Properties.strResources.stNotAvailable;

            labelOverbreakMetric.Text = Properties.strResources.stNotAvailable;
            labelUnderbreakMetric.Text = Properties.strResources.stNotAvailable;
            labelSmoothnessMetric.Text = Properties.strResources.stNotAvailable;
            labelLongitudinalMetric.Text = Properties.strResources.stNotAvailable;
            labelVolumeDifference.Text = Properties.strResources.stNotAvailable;
            labelVolumeDifferencePercent.Text = Properties.strResources.stNotAvailable;
        }

        /// <summary>
        /// Updates only the labels belonging to volumeType, so the caller invokes it once per
        /// profile type to refresh them all. A type without a case here, such as None, changes
        /// nothing. Values are converted to display units and shown with one decimal; for example,
        /// a converted volume of 12.345 is shown as "12.3".
        /// </summary>
        public void RefreshVolumes(SPTTunnelScan scan, SPTTunnelScanProfileType volumeType)
        {
            switch (volumeType)
                {
                case SPTTunnelScanProfileType.Extruded:
                    // For the extruded profile there is no section list to test, so a negative
                    // result is taken as "no volume".
                    double extrudedVolume = scan.CalculateVolume(SPTTunnelScanProfileType.Extruded, _TunnelScanForm.Blast);
                    if (extrudedVolume < 0)
                        {
                        labelProfileVolume.Text = Properties.strResources.stNotAvailable;
                        }
                    else 
                        {
                        labelProfileVolume.Text = UnitsMgr.Convert(extrudedVolume, QuateLio.UnitType.Volume).ToString("f1");
                        }
                    break;

                case SPTTunnelScanProfileType.Designed:
                    // The other profile types skip the calculation when they have no sections and
                    // show the not-available text instead.
                    if (scan.DesignedSections.Count == 0)
                        {
                        labelDesignedVolume.Text = Properties.strResources.stNotAvailable;                        
                        }
                    else
                        {
                        labelDesignedVolume.Text = UnitsMgr.Convert(scan.CalculateVolume(SPTTunnelScanProfileType.Designed, _TunnelScanForm.Blast), QuateLio.UnitType.Volume).ToString("f1");                         
                        }
                    break;

                case SPTTunnelScanProfileType.AsDrilled:
                    if (scan.AsDrilledSections.Count == 0)
                        {
                        labelAsDrilledVolume.Text = Properties.strResources.stNotAvailable;
                        }
                    else
                        {
                        labelAsDrilledVolume.Text = UnitsMgr.Convert(scan.CalculateVolume(SPTTunnelScanProfileType.AsDrilled, _TunnelScanForm.Blast), QuateLio.UnitType.Volume).ToString("f1");
                        }
                    break;

                case SPTTunnelScanProfileType.Blasted:
                    if (scan.BlastedSections.Count == 0)
                        {
                        labelBlastedVolume.Text = Properties.strResources.stNotAvailable;
                        labelBlastedVolumeWithFace.Text = Properties.strResources.stNotAvailable;
                        }
                    else
                        {
                        // Blasted and shotcrete each fill two labels: the plain volume and the
                        // matching ...Total volume, which is shown in the "with face" label.
                        labelBlastedVolume.Text = UnitsMgr.Convert(scan.CalculateVolume(SPTTunnelScanProfileType.Blasted, _TunnelScanForm.Blast), QuateLio.UnitType.Volume).ToString("f1");
                        labelBlastedVolumeWithFace.Text = UnitsMgr.Convert(scan.CalculateVolume(SPTTunnelScanProfileType.BlastedTotal, _TunnelScanForm.Blast), QuateLio.UnitType.Volume).ToString("f1");
                        }
                    break;
                case SPTTunnelScanProfileType.Shotcrete:
                    if (scan.ShotcreteSections.Count == 0)
                    {
                        labelShotcreteVolume.Text = Properties.strResources.stNotAvailable;
                        labelShotcreteVolumeWithFace.Text = Properties.strResources.stNotAvailable;
                    }
                    else
                    {
                        labelShotcreteVolume.Text = UnitsMgr.Convert(scan.CalculateVolume(SPTTunnelScanProfileType.Shotcrete, _TunnelScanForm.Blast), QuateLio.UnitType.Volume).ToString("f1");
                        labelShotcreteVolumeWithFace.Text = UnitsMgr.Convert(scan.CalculateVolume(SPTTunnelScanProfileType.ShotcreteTotal, _TunnelScanForm.Blast), QuateLio.UnitType.Volume).ToString("f1");
                    }
                    break;
                }
        }

        public void SetMetrics(SPTTunnelScan scan)
        {
            // Forwards the six values stored on the scan to the overload below.
            SetMetrics( scan.OverbreakMetric, scan.UnderbreakMetric, scan.SmoothnessMetric, scan.LongitudinalVariation, scan.DeltaVolume, scan.DeltaVolumePercent);    
        }

        /// <summary>
        /// The four metrics are lengths and are shown with two decimals. The volume difference is
        /// converted and shown with one decimal. The percentage is not unit-dependent, so it is
        /// formatted without conversion; for example, 4.26 becomes "4.3".
        /// </summary>
        public void SetMetrics(double overbreakMetric,
                               double underbreakMetric,
                               double smoothnessMetric,
                               double longitudinalMetric,
                               double deltaVolume,
                               double deltaVolumePercent)
        {
            labelOverbreakMetric.Text = UnitsMgr.Convert(overbreakMetric, QuateLio.UnitType.Length).ToString("f2");
            labelUnderbreakMetric.Text = UnitsMgr.Convert(underbreakMetric, QuateLio.UnitType.Length).ToString("f2");
            labelSmoothnessMetric.Text = UnitsMgr.Convert(smoothnessMetric, QuateLio.UnitType.Length).ToString("f2");
            labelLongitudinalMetric.Text = UnitsMgr.Convert(longitudinalMetric, QuateLio.UnitType.Length).ToString("f2");
            labelVolumeDifference.Text = UnitsMgr.Convert(deltaVolume, QuateLio.UnitType.Volume).ToString("f1");
            labelVolumeDifferencePercent.Text = deltaVolumePercent.ToString("f1");
        }

        #region IucTranslationCheck implementation

        /// <summary>
        /// Reports a single translation view; ShowTranslationView has nothing to switch between.
        /// </summary>
        public int GetNumTranslationViews()
        {
            return 1;
        }

        public void ShowTranslationView(int view)
        {
        }
        #endregion

        /// <summary>
        /// Returns None when nothing is selected or the selected item is not a ListItemHelper of
        /// ProfileTypePair; GetRightType follows the same rule for the right-hand type.
        /// </summary>
        public SPTTunnelScanProfileType GetLeftType()
        {
            ListItemHelper <ProfileTypePair> item = comboMetrics.SelectedItem as ListItemHelper<ProfileTypePair>;
            return item == null ? SPTTunnelScanProfileType.None : item.Payload._Left;
        }

        public SPTTunnelScanProfileType GetRightType()
        {
            ListItemHelper<ProfileTypePair> item = comboMetrics.SelectedItem as ListItemHelper<ProfileTypePair>;
            return item == null ? SPTTunnelScanProfileType.None : item.Payload._Right;
        }

        /// <summary>
        /// This also runs when FillCombo or the load handler sets SelectedIndex. Without an owner
        /// there is nothing to recalculate, but the button state is still refreshed.
        /// </summary>
        private void comboMetrics_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_TunnelScanForm != null)
                {
                _TunnelScanForm.RecalculateMetrics(GetLeftType(), GetRightType());
                }
            UpdateEnableState();
        }

        /// <summary>
        /// Rebuilds the items from the owner's current pairs, each labelled "Left v. Right". The
        /// previous selection is restored by matching its payload in the new list. Assigning
        /// SelectedIndex at the end can raise the selection handler and trigger a recalculation.
        /// </summary>
        public void FillCombo()
        {
            // Remember old selection. We need to refill the combo.
            ListItemHelper<ProfileTypePair> oldSelection = comboMetrics.SelectedIndex == -1 ? null : comboMetrics.SelectedItem as ListItemHelper<ProfileTypePair>;

            comboMetrics.Properties.Items.Clear();
            // The owner must already be set here; there is no null check before this call.
            foreach (ProfileTypePair pair in _TunnelScanForm.GetProfileTypePairs())
                {
                comboMetrics.Properties.Items.Add(new ListItemHelper<ProfileTypePair>(string.Format("{0} v. {1}",
                                                                                                   ProfileTypePair.SPTTunnelScanProfileTypeToString(pair._Left),
                                                                                                   ProfileTypePair.SPTTunnelScanProfileTypeToString(pair._Right)),
                                                                                                   pair));
                }
            
            // Reselect old selection, if there was one
            comboMetrics.SelectedIndex = oldSelection == null ? -1 : ListItemHelper<ProfileTypePair>.FindInList(comboMetrics.Properties.Items, oldSelection.Payload);
        }

        private void btnExportMetrics_Click(object sender, EventArgs e)
        {
            if (_TunnelScanForm == null)
                {
                return;
                }

            _TunnelScanForm.ExportMetrics();
            
            // A pair is selected whenever the button is enabled. After the export, the metrics are
            // recalculated for that same pair; if nothing is selected, the export still runs but
            // nothing is recalculated.
            if (comboMetrics.SelectedIndex > -1) 
                { 
                _TunnelScanForm.RecalculateMetrics(GetLeftType(), GetRightType());
                }
            }

        /// <summary>
        /// Exporting needs a selected pair, so the button follows the combo selection. It is
        /// refreshed after load and after every selection change.
        /// </summary>
        public void UpdateEnableState()
        {
            btnExportMetrics.Enabled = comboMetrics.SelectedIndex > -1;
        }
    }
}

using System;
using System.Windows.Forms;
using DevExpress.XtraCharts;
using Galmevo.SPCommon.Properties;

namespace Galmevo.SPCommon.Vibration
{
    public partial class frmLocalAirblastPrediction
    {
        /// <summary>
        /// Derives the seed waveform's time step (ms) from its sample times, as the vibration
        /// prediction does, and keeps it on the point's model data.
        /// </summary>
        private void btnCalculateStep_Click(object sender, EventArgs e)
        {
            _WaveformTimeStep = 0;
            if (_SelectedMonitorPoint == null || _SelectedMonitorPoint.ABSeedData._Data.Count == 0)
                return;

            double maxT = 0.0;
            foreach (AirBlastData data in _SelectedMonitorPoint.ABSeedData._Data)
                maxT = Math.Max(maxT, data._Time);
            double minT = _SelectedMonitorPoint.ABSeedData._Data[0]._Time;
            int numSteps = _SelectedMonitorPoint.ABSeedData._Data.Count;
            double step = numSteps == 1 ? 0.0 : (maxT - minT) / (numSteps - 1) * 1000.0;

            _SelectedMonitorPoint.VibModelData.AB_SeedStep = step;
            _WaveformTimeStep = step;
            labelWaveformTimeStep.Text = step.ToString(@"f3");
            chartSeedWaveform.Refresh();
        }

        /// <summary>
        /// Picks a new seed waveform file for the selected monitor point and loads it.
        /// </summary>
        private void btnSetWaveformFile_Click(object sender, EventArgs e)
        {
            if (_SelectedMonitorPoint == null)
            {
                labelSeedWaveFormFileName.Text = StrResources.stVibPredictionNoMonitor;
                return;
            }
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                dlg.DefaultExt = "TXT";
                dlg.Filter = QuateLio.Utilities.BuildFilterAllFiles(new[] { StrResources.stWaveformFiles }, new[] { @"*.TXT" });
                dlg.CheckFileExists = true;
                if (dlg.ShowDialog(this) != DialogResult.OK)
                    return;
                _SelectedMonitorPoint.ABSeedFileName = dlg.FileName;
                _SelectedMonitorPoint.ABSeedData._Data.Clear();
                _WaveformTimeStep = 0;
                SetNewSeedFile();
                labelSeedWaveFormFileName.Text = _SelectedMonitorPoint.ABSeedFileName;
                _CalculationsOK = false;
            }
            UpdateEnableState();
        }

        /// <summary>
        /// Wired to the first simulation box: series 0 holds the first simulation's pressure.
        /// </summary>
        private void checkBlastWaveformVectorSum_CheckedChanged(object sender, EventArgs e)
        {
            chartBlastWaveform.Series[0].Visible = checkBlastWaveformFirstSimulation.Checked;
        }

        private void TSResultsGraph_VisibleChanged(object sender, EventArgs e)
        {
            if (TSResultsGraph.Visible && _CalculationsOK)
            {
                SetChartResults();
                SetChartTitles();
            }
        }

        /// <summary>
        /// Switching between dB and Pa rebins the results in the new unit.
        /// </summary>
        private void radioGroupPressureDisplay_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!_CalculationsOK)
                return;
            SetMinBinResolution();
            MakeMonteDatHistogram();
            SetChartResults();
            SetChartTitles();
        }

        private void rgBinResolution_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateEnableState();
            if (!_CalculationsOK)
                return;
            MakeMonteDatHistogram();
            SetChartResults();
        }

        private void spinCustomBinResolution_EditValueChanged(object sender, EventArgs e)
        {
            if (!_CalculationsOK || rgBinResolution.SelectedIndex != 6)
                return;
            MakeMonteDatHistogram();
            SetChartResults();
        }

        private void frmLocalAirblastPrediction_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (_TransCheck)
                return;
            SaveScreenData();
            _UIPrefs.Save();
        }

        /// <summary>
        /// Each charge weight point is labelled with the hole it comes from (its Tag).
        /// </summary>
        private void chartChargeWeight_CustomDrawSeriesPoint(object sender, CustomDrawSeriesPointEventArgs e)
        {
            if (e.SeriesPoint?.Tag is string holeID)
                e.LabelText = holeID;
        }
    }
}

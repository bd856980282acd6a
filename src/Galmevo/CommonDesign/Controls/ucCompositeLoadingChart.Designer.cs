using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Galmevo.CommonDesign.Controls
{
    /// <summary>
    /// SimpleLoadingChart Design loading and actual loading boundaries
    /// </summary>
    public class ucCompositeLoadingChart : DevExpress.XtraEditors.XtraUserControl, Calnoza.WinForms.IucTranslationCheck
    {
        private Galmevo.CommonDesign.Interfaces.IHoleLoading _HoleLoading;

        [NonSerialized]
        public Galmevo.EVLibrary.AfterBrickPaint _AfterBrickPaint;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private SimpleLoadingChart UpdatedLoadingChart;
        private SimpleLoadingChart ActualLoadingChart;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private SimpleLoadingChart DesignLoadingChart;
        private DevExpress.XtraEditors.SimpleButton btnHoleHistory;

        /// <summary>
        /// Initializes a new instance of the <see cref="ucCompositeLoadingChart"/> class.
        /// </summary>
        public ucCompositeLoadingChart()
        {
            // Required for Windows.Forms Class Composition Designer support
            InitializeComponent();
        }

        private void ucCompositeLoadingChart_Resize(object sender, EventArgs e)
        {
            DesignLoadingChart.Width = Width / 3;
            ActualLoadingChart.Width = Width / 3;
        }

        private void ucCompositeLoadingChart_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
        }

        public void SetLoading(object holeLoading)
        {
            _HoleLoading = holeLoading as Galmevo.CommonDesign.Interfaces.IHoleLoading;
            if (_HoleLoading == null)
            {
                DesignLoadingChart.SetHoleData(null);
                UpdatedLoadingChart.SetHoleData(null);
                ActualLoadingChart.SetHoleData(null);
            }
            else
            {
                if (_HoleLoading.IsDesignMode)
                {
                    DesignLoadingChart.SetHoleData(_HoleLoading.Loading);
                    DesignLoadingChart.HoleStrata = _HoleLoading as Galmevo.CommonDesign.Interfaces.IBlastHoleData;
                }
                else
                {
                    Galmevo.CommonDesign.Interfaces.ISnapshot ss = _HoleLoading?.AvailableDesignLoadings().LastOrDefault();
                    DesignLoadingChart.SetHoleData(ss);
                    DesignLoadingChart.HoleStrata = _HoleLoading as Galmevo.CommonDesign.Interfaces.IBlastHoleData;
                    Galmevo.CommonDesign.Interfaces.IBlastHoleData bhd = holeLoading as Galmevo.CommonDesign.Interfaces.IBlastHoleData;
                    if (bhd != null)
                    {
                        DesignLoadingChart.ShowWater = bhd.AssumeWet;
                        UpdatedLoadingChart.ShowWater = true;
                        ActualLoadingChart.ShowWater = true;

                    }

                }
                UpdatedLoadingChart.SetHoleData(_HoleLoading.IsDesignMode ? null : _HoleLoading.Loading);
                if (!_HoleLoading.IsDesignMode && holeLoading is Galmevo.CommonDesign.Interfaces.IBlastHoleData)
                {
                    UpdatedLoadingChart.WaterAmt = (holeLoading as Galmevo.CommonDesign.Interfaces.IBlastHoleData).AmtWater.GetValueOrDefault();
                    UpdatedLoadingChart.WaterStart = (holeLoading as Galmevo.CommonDesign.Interfaces.IBlastHoleData).WaterStart;
                    UpdatedLoadingChart.WaterConflict = (holeLoading as Galmevo.CommonDesign.Interfaces.IBlastHoleData).WaterConflict;
                }
                if (!_HoleLoading.IsDesignMode)
                {
                    UpdatedLoadingChart.HoleStrata = _HoleLoading as Galmevo.CommonDesign.Interfaces.IBlastHoleData;
                }
                else
                    UpdatedLoadingChart.HoleStrata = null;

                if (_HoleLoading.HasActualChargingData(null))
                {
                    ActualLoadingChart.SetHoleData(holeLoading);
                }
                else
                    ActualLoadingChart.SetHoleData(null);


                DesignLoadingChart.StrataColors = BlastContext.Context.SPDefaultValues.HorizonDefinedColours.Colors;
                UpdatedLoadingChart.StrataColors = BlastContext.Context.SPDefaultValues.HorizonDefinedColours.Colors;
                ActualLoadingChart.StrataColors = BlastContext.Context.SPDefaultValues.HorizonDefinedColours.Colors;

                DesignLoadingChart.ShowInferred = BlastContext.Context.SPDefaultValues.LoadingChartPrefs.ShowInferredValues;
                UpdatedLoadingChart.ShowInferred = BlastContext.Context.SPDefaultValues.LoadingChartPrefs.ShowInferredValues;
                ActualLoadingChart.ShowInferred = BlastContext.Context.SPDefaultValues.LoadingChartPrefs.ShowInferredValues;
            }


            DesignLoadingChart.Invalidate();
            UpdatedLoadingChart.Invalidate();
            ActualLoadingChart.Invalidate();

            UpdateEnableState();
        }

        public void RefreshView()
        {
            DesignLoadingChart.Invalidate();
            UpdatedLoadingChart.Invalidate();
            ActualLoadingChart.Invalidate();
        }

        public void SetStrata(List<Color> strataColors, List<bool> strataStars)
        {
            DesignLoadingChart.StrataColors = strataColors;
            UpdatedLoadingChart.StrataColors = strataColors;
            ActualLoadingChart.StrataColors = strataColors;

            DesignLoadingChart.StrataStars = strataStars;
            UpdatedLoadingChart.StrataStars = strataStars;
            ActualLoadingChart.StrataStars = strataStars;
        }

        public void SetActualInitiators(IEnumerable<Galmevo.CommonDesign.Interfaces.IActualInitiatorClass> actualInitiators)
        {
            ActualLoadingChart.ActualInitiators = actualInitiators;
            ActualLoadingChart.Invalidate();
        }

        private void btnHoleHistory_Click(object sender, EventArgs e)
        {
            if (_HoleLoading != null)
            {
                _HoleLoading.ShowHistory();
            }
        }
        private void UpdateEnableState()
        {
        }

        /* IucTranslationCheck interface */
        public int GetNumTranslationViews()
        {
            return 1;
        }

        public void ShowTranslationView(int view)
        {
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ucCompositeLoadingChart));
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.btnHoleHistory = new DevExpress.XtraEditors.SimpleButton();
            this.UpdatedLoadingChart = new SimpleLoadingChart(this.components);
            this.DesignLoadingChart = new SimpleLoadingChart(this.components);
            this.ActualLoadingChart = new SimpleLoadingChart(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.btnHoleHistory);
            resources.ApplyResources(this.panelControl1, "panelControl1");
            this.panelControl1.Name = "panelControl1";
            // 
            // btnHoleHistory
            // 
            resources.ApplyResources(this.btnHoleHistory, "btnHoleHistory");
            this.btnHoleHistory.Name = "btnHoleHistory";
            this.btnHoleHistory.Click += new System.EventHandler(this.btnHoleHistory_Click);
            // 
            // UpdatedLoadingChart
            // 
            this.UpdatedLoadingChart.ActualInitiators = null;
            this.UpdatedLoadingChart.Caption = "Updated Design";
            resources.ApplyResources(this.UpdatedLoadingChart, "UpdatedLoadingChart");
            this.UpdatedLoadingChart.HoleID = null;
            this.UpdatedLoadingChart.Loading = null;
            this.UpdatedLoadingChart.Name = "UpdatedLoadingChart";
            this.UpdatedLoadingChart.Printing = false;
            this.UpdatedLoadingChart.Reporting = false;
            this.UpdatedLoadingChart.SelectedHorizon = 0;
            this.UpdatedLoadingChart.WaterAmt = 0D;
            // 
            // DesignLoadingChart
            // 
            this.DesignLoadingChart.ActualInitiators = null;
            this.DesignLoadingChart.Caption = "Design";
            resources.ApplyResources(this.DesignLoadingChart, "DesignLoadingChart");
            this.DesignLoadingChart.HoleID = null;
            this.DesignLoadingChart.Loading = null;
            this.DesignLoadingChart.Name = "DesignLoadingChart";
            this.DesignLoadingChart.Printing = false;
            this.DesignLoadingChart.Reporting = false;
            this.DesignLoadingChart.SelectedHorizon = 0;
            this.DesignLoadingChart.ShowWater = false;
            this.DesignLoadingChart.WaterAmt = 0D;
            // 
            // ActualLoadingChart
            // 
            this.ActualLoadingChart.ActualInitiators = null;
            this.ActualLoadingChart.Caption = "Actual";
            resources.ApplyResources(this.ActualLoadingChart, "ActualLoadingChart");
            this.ActualLoadingChart.HoleID = null;
            this.ActualLoadingChart.IsActual = true;
            this.ActualLoadingChart.Loading = null;
            this.ActualLoadingChart.Name = "ActualLoadingChart";
            this.ActualLoadingChart.Printing = false;
            this.ActualLoadingChart.Reporting = false;
            this.ActualLoadingChart.SelectedHorizon = 0;
            this.ActualLoadingChart.WaterAmt = 0D;
            // 
            // ucCompositeLoadingChart
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.UpdatedLoadingChart);
            this.Controls.Add(this.DesignLoadingChart);
            this.Controls.Add(this.ActualLoadingChart);
            this.Controls.Add(this.panelControl1);
            this.Name = "ucCompositeLoadingChart";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.ucCompositeLoadingChart_Paint);
            this.Resize += new System.EventHandler(this.ucCompositeLoadingChart_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}

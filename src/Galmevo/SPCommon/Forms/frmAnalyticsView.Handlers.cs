using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using DevExpress.XtraBars;
using DevExpress.XtraCharts;
using DevExpress.XtraEditors;
using Galmevo.CommonDesign;
using Galmevo.CommonDesign.Forms;
using Galmevo.EVLibrary;
using Galmevo.SPCommon.Classes;
using Galmevo.SPCommon.Properties;
using QuateLio;

namespace Galmevo.SPCommon.Forms
{
    public partial class frmAnalyticsView
    {
        /// <summary>
        /// Recomputes the exceptions of the shown type on the blast. Loading accuracy by mass
        /// works on the selected charge, horizon accuracy on the selected deck.
        /// </summary>
        private void SetHoleExceptions()
        {
            if (_DataOwner == null)
                return;
            int selected = _ExceptionType == SPHoleException.LoadingAccuracyMass ? _SelectedCharge : _SelectedDeck;
            _DataOwner.SetHoleExceptions(_ExceptionType, selected, GetSubMode());
        }

        public void RefreshView()
        {
            glControl.RefreshView();
        }

        /// <summary>
        /// The view objects drawn: every shown hole as an exception view object, and, unless
        /// only collars are shown, the other visible entities.
        /// </summary>
        private IEnumerable<EVBaseViewObject> GetViewObjects(IDataView view)
        {
            if (_DataOwner == null)
                yield break;
            string gammaName = listboxGammaTraceNames.SelectedItem as string;
            foreach (BaseEntity entity in _DataOwner.Entities())
            {
                if (entity is SPHole hole)
                {
                    if (hole.IsVisible() && (_ShowAbandoned || !hole.IsAbandoned) && (_ShowNotDrilled || !hole.NotDrilled))
                        yield return (EVBaseViewObject)hole.GetExceptionViewObject(view, (int)_ExceptionType, GetSubMode(), _ZoneOfInfluence,
                            _ShowAbandoned, _ShowNotDrilled, SPExceptionViewObj.DrawElements.Indicator | SPExceptionViewObj.DrawElements.Track | SPExceptionViewObj.DrawElements.Toe,
                            gammaName, false);
                }
                else if (!_ShowCollarsOnly && !(entity is BaseHole) && entity.Layer.Visible)
                    yield return (EVBaseViewObject)entity.GetViewObject(view);
            }
        }

        public void PrintRenderBeta(Graphics gr, Rectangle marginBounds, IScalePrintViewport viewport, IEntityOwner entityOwner, float pixelPerM)
        {
            PrintRender(gr, marginBounds, viewport, pixelPerM);
        }

        /// <summary>
        /// Prints the exception legend below the page top and, with labels shown, the hole legend
        /// under it.
        /// </summary>
        public void AfterPrintRenderBeta(Graphics gr, RectangleF rect, IScalePrintViewport viewport,
            float textSize, int logoHeight, bool screenPrint, int startY)
        {
            int y = startY;
            SPExceptionViewObj.PrintRenderLegend(gr, rect, ref y, _ExceptionType, GetSubMode(), _DataOwner.UserSettings,
                _ZoneOfInfluence, _ShowNotDrilled, _ShowAbandoned, viewport.BlackAndWhite, textSize, false);
            if (_ShowLabels)
                SPExceptionViewObj.PrintRenderHoleLegend(gr, rect, ref y, _ExceptionType, GetSubMode(), viewport.BlackAndWhite, textSize);
        }

        /// <summary>
        /// Lists the gamma traces the blast's holes hold, keeping the chosen one when it is
        /// still there.
        /// </summary>
        private void PopulateGammaData()
        {
            if (_DataOwner == null)
                return;
            string selected = listboxGammaTraceNames.SelectedItem as string;
            listboxGammaTraceNames.Items.Clear();
            foreach (string name in _DataOwner.GammaTraceNames)
                listboxGammaTraceNames.Items.Add(name);
            int index = selected == null ? -1 : listboxGammaTraceNames.Items.IndexOf(selected);
            if (index < 0 && listboxGammaTraceNames.Items.Count > 0)
                index = 0;
            listboxGammaTraceNames.SelectedIndex = index;
        }

        /// <summary>
        /// The absolute temperature applies when its box is ticked, the above-ambient one
        /// otherwise.
        /// </summary>
        private void UpdateTemperatureTrendEnableState()
        {
            spinTrendAbsoluteTemperature.Enabled = checkAbsoluteTemperature.Checked;
            spinTrendRelativeTemperature.Enabled = !checkAbsoluteTemperature.Checked;
        }

        private string GetHoleDepthVarianceToolTip(SPHole hole)
        {
            string GetNullableTooltip(double? val)
            {
                return val == null ? "-" : UnitsMgr.DisplayStrWithUnits(val.Value, UnitType.Length, "F1");
            }

            double designDepth = BlastContext.Context.SPDesignData.CalcTolerancesUsingAdjDesignLength && hole.AdjustedDesignLength != null
                ? (double)hole.AdjustedDesignLength
                : (double)hole.DesignLength;
            var ret = new StringBuilder();
            ret.AppendLine($"{StrResources.stDesignDepth} {UnitsMgr.DisplayStrWithUnits(designDepth, UnitType.Length, "F1")}");
            // Compare 0 and 3 use the drilled depth, the others the dipped depth (as ChartTitle).
            int compare = _DataOwner.UserSettings.ExceptionDrillDepthCompareIndex;
            double? depth = compare == 0 || compare == 3 ? hole.DrilledLength : hole.MeasuredLength;
            ret.AppendLine($"{(compare == 0 || compare == 3 ? StrResources.stDrilledDepth : StrResources.stDippedLength)} {GetNullableTooltip(depth)}");
            if (depth != null)
                ret.AppendLine($"{StrResources.stVariance} {UnitsMgr.DisplayStrWithUnits((double)depth - designDepth, UnitType.Length, "F1")}");
            return ret.ToString();
        }

        private void RefreshExceptions()
        {
            SetHoleExceptions();
            glControl.InvalidateView();
            UpdateEnableState();
        }

        private void radioGroupLoadingAccuracyType_SelectedIndexChanged(object sender, EventArgs e)
        {
            ucChargeSelector.DeckCount = _MaxDecks;
            _SelectedCharge = _MaxDecks - ucChargeSelector.SelectedDeck - 1;
            RefreshExceptions();
        }

        private void cbxHorizonLoadingMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            ucDeckSelector.DeckCount = _MaxDecks;
            _SelectedDeck = _MaxDecks - ucDeckSelector.SelectedDeck - 1;
            RefreshExceptions();
        }

        private void radioGroupHorizonAccuracyType_SelectedIndexChanged(object sender, EventArgs e)
        {
            cbxHorizonLoadingMode_SelectedIndexChanged(sender, e);
        }

        private void checkLoadingAccuracyUserDefinedTolerances_CheckedChanged(object sender, EventArgs e)
        {
            editor_EditValueChanged(sender, e);
        }

        private void comboLoadingAccuracyCompareTo_SelectedIndexChanged(object sender, EventArgs e)
        {
            editor_EditValueChanged(sender, e);
        }

        private void comboHorizonAccuracyCompareTo_SelectedIndexChanged(object sender, EventArgs e)
        {
            editor_EditValueChanged(sender, e);
        }

        private void ucToleranceRangeEditor1_OnUpdate(object sender, EventArgs e)
        {
            editor_EditValueChanged(sender, e);
        }

        private void checkAbsoluteTemperature_CheckedChanged(object sender, EventArgs e)
        {
            // The settings themselves are read by editor_EditValueChanged, wired to EditValueChanged.
            checkTemperatureAboveAmbient.Checked = !checkAbsoluteTemperature.Checked;
            UpdateTemperatureTrendEnableState();
        }

        private void TSTemperatureTrend_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            UpdateTemperatureTrendEnableState();
        }

        /// <summary>
        /// The tolerance buttons edit the hole type tolerances of the design, then recompute.
        /// </summary>
        private void EditTolerances()
        {
            if (frmEditDesignTolerances.Execute(this, _DataOwner.SPDesignData.HoleDefaults))
                RefreshExceptions();
        }

        private void btnLoadingAccuracySetTolerances_Click(object sender, EventArgs e)
        {
            EditTolerances();
        }

        private void btnDrillingVarianceSetTolerances_Click(object sender, EventArgs e)
        {
            EditTolerances();
        }

        private void btnDrillingAccuracySetTolerances_Click(object sender, EventArgs e)
        {
            EditTolerances();
        }

        private void btnHorizonAccuracySetTolerances_Click(object sender, EventArgs e)
        {
            EditTolerances();
        }

        private void btnStrataRules_Click(object sender, EventArgs e)
        {
            if (frmMwdStrataDefinitionDlg.Execute(this, BlastContext.Context.RockStrataDefinition))
                RefreshExceptions();
        }

        private void listboxGammaTraceNames_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_Loading)
                return;
            glControl.InvalidateView();
        }

        /// <summary>
        /// Puts the dip temperature bands and colours back to their defaults.
        /// </summary>
        private void btnTemperatureResetToDefault_Click(object sender, EventArgs e)
        {
            _DataOwner.UserSettings.DipTemperatureWarm = SPUserSettings.DEF_DipTemperatureWarm;
            _DataOwner.UserSettings.DipTemperatureHot = SPUserSettings.DEF_DipTemperatureHot;
            _DataOwner.UserSettings.DipTemperatureExtreme = SPUserSettings.DEF_DipTemperatureExtreme;
            _DataOwner.UserSettings.DipTemperatureColdColor = SPUserSettings.DEF_DipTemperatureColdColor;
            _DataOwner.UserSettings.DipTemperatureWarmColor = SPUserSettings.DEF_DipTemperatureWarmColor;
            _DataOwner.UserSettings.DipTemperatureHotColor = SPUserSettings.DEF_DipTemperatureHotColor;
            _DataOwner.UserSettings.DipTemperatureExtremeColor = SPUserSettings.DEF_DipTemperatureExtremeColor;
            SetControls();
            SetUnits();
            RefreshExceptions();
        }

        /// <summary>
        /// The history chart labels each point with its value in display units.
        /// </summary>
        private void chartControl1_CustomDrawSeriesPoint(object sender, CustomDrawSeriesPointEventArgs e)
        {
            if (e.SeriesPoint == null || e.SeriesPoint.Values == null || e.SeriesPoint.Values.Length == 0)
                return;
            UnitType unit = _ExceptionType == SPHoleException.TemperatureAll || _ExceptionType == SPHoleException.TemperatureTrend
                ? UnitType.Temperature : UnitType.Length;
            e.LabelText = UnitsMgr.DisplayStrWithUnits(e.SeriesPoint.Values[0], unit, "F1");
        }
    

        /// <summary>
        /// Takes the dip temperature bands and colours from the hot ground settings of the
        /// blast's site on the cloud service.
        /// </summary>
        private void mnuTemperatureResetFromBlastIq_ItemClick(object sender, ItemClickEventArgs e)
        {
            Guid? siteId = _DataOwner?.SiteCosmosId;
            var login = global::Cosmos.Authentication.CosmosAuthenticator.Instance.ActiveLogin;
            if (siteId == null || login == null)
                return;
            var api = new Galmevo.SPCosmos.Api.ReferenceDataApi(global::Cosmos.Authentication.CosmosConfiguration.ExternalApiUri().AbsoluteUri);
            api.Configuration.AccessToken = login.AccessToken;
            var config = System.Threading.Tasks.Task.Run(() => api.GetHotGroundConfigAsync(siteId.Value)).Result;
            if (config == null)
                return;
            _DataOwner.SetHotGroundConfig(config);
            SetControls();
            SetUnits();
            RefreshExceptions();
        }
    }
}

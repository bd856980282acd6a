using Calnoza.Utils;
using Calnoza.WinForms;
using Cosmos;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraCharts;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraTab;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using Galmevo.RMLibrary.Classes;
using Galmevo.SPCommon.Properties;
using QuateLio;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Galmevo.SPCommon.Fragmentation
{
  public partial class frmFragmentationMap : XtraForm, IEntityOwner, IFormTranslationCheck, INotifyObserver, IDelaunayLookup
  {
    #region Initialisation

    private void InitialiseView()
    {
      glControl.Perspective = false;

      var extents = _Blast.BlastExtents();

      if (extents.XExtent < 1 || extents.YExtent < 1)
      {
        extents.Inflate(5.0);
      }

      glControl.Viewport.WorldCentre = extents.Centre();

      glControl.Viewport.OrthoScale = (5.0 * Math.Max(extents.XExtent, extents.YExtent));

      glControl.SetupViewport();
      glControl.ProjectionChanged();
      glControl.InitialiseMouseReference();
    }

    private void SetAllTools()
    {
      _ToolManager.ContextMenu = popupMenuTools;

      _ToolManager.AddTool(new FragmentationMapSelectTool(mnuEVSelectTool));
      _ToolManager.AddTool(new EVPanTool(mnuPanTool));
      _ToolManager.AddTool(new EVZoomTool(mnuZoomTool));
      _ToolManager.AddTool(new EVZoomAllTool(mnuZoomAllTool));
      _ToolManager.AddTool(new EVNorthTool(mnuMainRotateNorth));
      _ToolManager.AddTool(new EVZoomInTool(mnuZoomInTool));
      _ToolManager.AddTool(new EVZoomOutTool(mnuZoomOutTool));
      _ToolManager.AddTool(new EVUndoZoomTool(mnuUndoZoomTool));

      _ToolManager.DefaultTool = _ToolManager.ToolFromButton(mnuEVSelectTool);
      _ToolManager.CurrentTool = _ToolManager.DefaultTool;
    }
    #endregion

    #region Event Handlers

    private void btnCalculate_Click(object sender, EventArgs e)
    {
      if (!AllMaterialTypesSpecified())
      {
        XtraMessageBox.Show(StrResources.stFragmentationMapError1);
        return;
      }

      if (BaseCaseInvalidExplosives())
      {
        XtraMessageBox.Show(StrResources.stFragmentationMapError2);
        return;
      }

      if (BlastInvalidExplosives())
      {
        XtraMessageBox.Show(StrResources.stFragmentationMapError3);
      }

      _Blast.IsDirty = true;
      NotificationMgr.PostNotification(new NotificationProjectChanged());

      using (var fragmentationCalculator = new FragmentationCalculator())
      {
        PreventInteractionWhilstCalculating(true);

        try
        {
          StartCalculating();

          if (Debugger.IsAttached)
          {
            fragmentationCalculator.GenerateParameters(_Blast, this);
          }

          _CalculationsOK = fragmentationCalculator.Execute(_Blast, this, _ConsoleOut);

          StopCalculating();

          if (_CalculationsOK)
          {
            _ModelData.CalculatedAt = DateTime.Now;
            UpdateModelCalculatedAt();

            lblCalculatedAt.Text = modelCalculatedAt;

            PopulateMapData();
            PopulateResultsGraph();

            TSResultsMap.PageVisible = TSResultsGraph.PageVisible = true;

            xtraTabControl1.SelectedTabPage = TSResultsMap;

            InitialiseView();
            glControl.InvalidateView();
            _Blast.RefreshViews();
            glControl.ZoomAll();
          }
          else
          {
            memoErrors.Lines = fragmentationCalculator.Errors.ToArray();
            ShowError();
          }
          SetExportResultsTooltip();
          UpdateEnableState();
        }
        catch (Exception ex)
        {
          StopCalculating();
          XtraMessageBox.Show(ex.Message);
          _CalculationsOK = false;
        }
        finally
        {
          PreventInteractionWhilstCalculating(false);
        }
      }
    }

    #endregion

    #region Private Methods

    private void StartCalculating()
    {
      memoCalculating.Text = @"";
      TSCalculating.PageVisible = true;
      xtraTabControl1.SelectedTabPage = TSCalculating;

      xtraTabControl1.ShowTabHeader = DefaultBoolean.False;
      Application.DoEvents();
    }

    private void StopCalculating()
    {
      TSCalculating.PageVisible = false;
      xtraTabControl1.ShowTabHeader = DefaultBoolean.True;
      xtraTabControl1.SelectedTabPage = TSSetup;
      xtraTabControl1.MakePageVisible(TSSetup);
      Application.DoEvents();
    }

    private void ApplyGraphingMode(ChartControl chart)
    {
      if (chart.Diagram is not XYDiagram diagram) return;

      if (_ShowTransposeGraph && chart == chartResultsGraph)
      {
        diagram.AxisY.Logarithmic = diagram.AxisY.GridLines.MinorVisible = chkGraphingModeLogLinear.Checked ||chkGraphingModeLogLog.Checked;
        diagram.AxisX.Logarithmic = diagram.AxisX.GridLines.MinorVisible = chkGraphingModeLogLog.Checked;
        diagram.AxisY.Label.TextPattern = diagram.AxisY.Logarithmic ? "{V:F1}" : "";
        diagram.AxisX.Label.TextPattern = diagram.AxisX.Logarithmic ? "{V:F1}" : "";
      }
      else
      {
        diagram.AxisX.Logarithmic = diagram.AxisX.GridLines.MinorVisible = chkGraphingModeLogLinear.Checked ||chkGraphingModeLogLog.Checked;
        diagram.AxisY.Logarithmic = diagram.AxisY.GridLines.MinorVisible = chkGraphingModeLogLog.Checked;
        diagram.AxisX.Label.TextPattern = diagram.AxisX.Logarithmic ? "{V:F1}" : "";
        diagram.AxisY.Label.TextPattern = diagram.AxisY.Logarithmic ? "{V:F1}" : "";
      }
    }

    /// <summary>
    /// Updates the tabulated data results and results graph.
    /// </summary>
    private void PopulateResultsGraph()
    {
      _ResultsData.Clear();

      chartResultsGraph.Series.BeginUpdate();
      chartResultsGraph.Series.Clear();

      PopulateSeries(_ModelData.Results?.SummaryResults.AsEnumerable(), AddSeries(StrResources.stFragmentationMapPredicted, chartResultsGraph));

      _ResultsData.Add(new ResultsDataClass()
      {
        Name = StrResources.stFragmentationMapPredicted,
        P10 = UnitsMgr.Convert(_ModelData.Results?.SizeAtPassing(10) ?? 0, UnitType.FragmentationMeasure),
        P20 = UnitsMgr.Convert(_ModelData.Results?.SizeAtPassing(20) ?? 0, UnitType.FragmentationMeasure),
        P30 = UnitsMgr.Convert(_ModelData.Results?.SizeAtPassing(30) ?? 0, UnitType.FragmentationMeasure),
        P40 = UnitsMgr.Convert(_ModelData.Results?.SizeAtPassing(40) ?? 0, UnitType.FragmentationMeasure),
        P50 = UnitsMgr.Convert(_ModelData.Results?.SizeAtPassing(50) ?? 0, UnitType.FragmentationMeasure),
        P60 = UnitsMgr.Convert(_ModelData.Results?.SizeAtPassing(60) ?? 0, UnitType.FragmentationMeasure),
        P70 = UnitsMgr.Convert(_ModelData.Results?.SizeAtPassing(70) ?? 0, UnitType.FragmentationMeasure),
        P80 = UnitsMgr.Convert(_ModelData.Results?.SizeAtPassing(80) ?? 0, UnitType.FragmentationMeasure),
        P90 = UnitsMgr.Convert(_ModelData.Results?.SizeAtPassing(90) ?? 0, UnitType.FragmentationMeasure)
      });

      // Results from post processed results set
      foreach (var resultSet in _FragmentationSeries)
      {
        PopulateSeries(resultSet.Results, AddSeries(resultSet.Description, chartResultsGraph));

        _ResultsData.Add(new ResultsDataClass()
        {
          Name = resultSet.Description,
          P10 = UnitsMgr.Convert(FragmentationResultItem.InterpolatePassing(resultSet.Results, 10), UnitType.FragmentationMeasure),
          P20 = UnitsMgr.Convert(FragmentationResultItem.InterpolatePassing(resultSet.Results, 20), UnitType.FragmentationMeasure),
          P30 = UnitsMgr.Convert(FragmentationResultItem.InterpolatePassing(resultSet.Results, 30), UnitType.FragmentationMeasure),
          P40 = UnitsMgr.Convert(FragmentationResultItem.InterpolatePassing(resultSet.Results, 40), UnitType.FragmentationMeasure),
          P50 = UnitsMgr.Convert(FragmentationResultItem.InterpolatePassing(resultSet.Results, 50), UnitType.FragmentationMeasure),
          P60 = UnitsMgr.Convert(FragmentationResultItem.InterpolatePassing(resultSet.Results, 60), UnitType.FragmentationMeasure),
          P70 = UnitsMgr.Convert(FragmentationResultItem.InterpolatePassing(resultSet.Results, 70), UnitType.FragmentationMeasure),
          P80 = UnitsMgr.Convert(FragmentationResultItem.InterpolatePassing(resultSet.Results, 80), UnitType.FragmentationMeasure),
          P90 = UnitsMgr.Convert(FragmentationResultItem.InterpolatePassing(resultSet.Results, 90), UnitType.FragmentationMeasure),
        });
      }

      var unitStr = UnitsMgr.UnitStr(UnitType.FragmentationMeasure);
      var numFormat = UnitsMgr.IsMetric ? "F0" : "F2";

      chartResultsGraph.Series.EndUpdate();

      // refresh the grid's data source
      gridResultsData.RefreshDataSource();

      // setup the diagram
      var diagram = (XYDiagram)chartResultsGraph.Diagram;

      if (_ShowTransposeGraph)
      {
        chartResultsGraph.CrosshairOptions.GroupHeaderPattern = $@"{StrResources.stPercentPassing}: {{A:{"F0"}}}%";
        if (diagram != null)
        {
          diagram.AxisY.Title.Text = string.Format(StrResources.stFragmentationMapMeshSizeAxisTitle, unitStr);
          diagram.AxisX.Title.Text = StrResources.stFragmentationMapPercentAxisTitle;
        }

        chartResultsGraph.Series[0].CrosshairLabelPattern = UnitsMgr.IsMetric ? $"{StrResources.stMeshSize}: {{V:f1}} " : $"{StrResources.stMeshSizeImp}: {{V:{numFormat}}} ";
      }
      else
      {
        chartResultsGraph.CrosshairOptions.GroupHeaderPattern = $@"{StrResources.stMeshSize}: {{A:{numFormat}}} {unitStr} ";
        if (diagram != null)
        {
          diagram.AxisX.Title.Text = string.Format(StrResources.stFragmentationMapMeshSizeAxisTitle, unitStr);
          diagram.AxisY.Title.Text = StrResources.stFragmentationMapPercentAxisTitle;
        }

        chartResultsGraph.Series[0].CrosshairLabelPattern = $"{StrResources.stPercentPassing}: {{V:f1}}% ";
      }

      // zero margins on axes to ensure that axes overlap at crossing point
      if (diagram != null)
      {
        diagram.AxisX.WholeRange.SideMarginsValue = 0;
        diagram.AxisY.WholeRange.SideMarginsValue = 0;
      }

      ApplyGraphingMode(chartResultsGraph);
    }

    private void PopulateSeries(IEnumerable<FragmentationPercentItem> results, Series series)
    {
      IEnumerable<SeriesPoint> points;
      if (results != null && results.Any())
      {
        var cutOff = results.OrderBy(r => r.Passing).ToList().FindIndex(r => Math.Round(r.Passing, 1) >= 99.9);
        if (cutOff >= 0)
        {
          results = results.Take(cutOff+1);
        }
      }

      if (_ShowTransposeGraph)
      {
        var series1 = new List<SeriesPoint>();
        if (results != null && results.Any())
        {
          var resultsList = results.ToList();

          var index = 0;
          var x = 0.0;
          var increment = 2.0; // by default, increment x-values by 2.0
          while (x < 100)
          {
            var y = FragmentationResultItem.InterpolatePassing(resultsList, x);
            series1.Add(new SeriesPoint(x, UnitsMgr.Convert(y, UnitType.FragmentationMeasure)) { Tag = index });
            index++;
            x += increment;

            // selectively adjust increment
            if (x >= 99)
            {
              increment = 0.1;
            }
            else if (x >= 97)
            {
              increment = 0.5;
            }
            else if (x >= 90)
            {
              increment = 1;
            }
          }
        }
        points = series1;
      }
      else
      {
        points = results?.Select(r => new SeriesPoint(UnitsMgr.Convert(r.MeshSize, UnitType.FragmentationMeasure), r.Passing) { Tag = r.Id });
      }

      series.Points.BeginUpdate();
      series.Points.Clear();

      if (points != null && points.Any())
      {
        series.Points.AddRange(points.ToArray());
      }
      
      series.Points.EndUpdate();
    }

    private Series AddSeries(string description, ChartControl chart)
    {
      var series = new Series(description, ViewType.ScatterLine)
      {
        ArgumentScaleType = ScaleType.Numerical,
        LabelsVisibility = DefaultBoolean.False,
        ShowInLegend = true,
        CrosshairLabelPattern = _ShowTransposeGraph
          ? UnitsMgr.IsMetric ?$"{StrResources.stMeshSize}: {{V:f1}} " 
          : $"{StrResources.stMeshSizeImp}: {{V:f1}} "
          : $"{StrResources.stPercentPassing}: {{V:f1}}% "
      };

      chart.Series.Add(series);
      return series;
    }

    private void PopulateGraph(IEnumerable<FragmentationPercentItem> results, Series series)
    {
      // cutoff results at 99.9%
      if (results != null && results.Any())
      {
        var cutOff = results.OrderBy(r => r.Passing).ToList().FindIndex(r => Math.Round(r.Passing, 1) >= 99.9);
        if (cutOff >= 0)
        {
          results = results.Take(cutOff + 1);
        }
      }

      var points = results?.Select(r => new SeriesPoint(UnitsMgr.Convert(r.MeshSize, UnitType.FragmentationMeasure), r.Passing) { Tag = r.Id }).ToArray();

      series.Points.BeginUpdate();
      series.Points.Clear();

      if (points != null && points.Any())
      {
        series.Points.AddRange(points);
      }

      series.Points.EndUpdate();
    }

    private void PopulateMapData()
    {
      var holes = _Blast.GetHoleList();
      
      mapResults = _ModelData.Results?.Results?.Select(r =>
      {
        var value = 0.0;

            switch (_ModelData.Results.MappingMode)
            {
              case FragmentationMappingMode.PercentagePassing:
                value = UnitsMgr.Convert(r.InterpolatePassing(_ModelData.Results.MappingPercentagePassing), UnitType.FragmentationMeasure);
                break;

              case FragmentationMappingMode.SizePassing:
                value = r.Interpolate(_ModelData.Results.MappingSizePassing);
                break;
            }

        return new MapResult()
        {
          Hole = holes.FirstOrDefault(h => h.Guid == r.HoleGuid),
          Value = value,
          Stippling = OpenGLPolygonStipple.StippleType.Form1
        };
      }).ToList() ?? [];

      GetResultRange(out var finestValue, out var coarsestValue);

      if (_FinestSize != null) finestValue = (double)_FinestSize;
      if (_CoarsestSize != null) coarsestValue = (double) _CoarsestSize;

      mapColors.Clear();

      // update map results with their colours
      foreach (var mr in mapResults)
        {
          mr.Color = GetColorInRange(mr.Value, finestValue, coarsestValue);
          this.mapColors.Add(mr.Hole, mr.Color);
        }
    }

    private void GetResultRange(out double finestValue, out double coarsestValue)
    {
      finestValue = 0;
      coarsestValue = 0;

      if (mapResults?.Any() == true)
      {
        switch (_ModelData.Results.MappingMode)
        {
          case FragmentationMappingMode.PercentagePassing:
            finestValue = mapResults.Where(r => !double.IsNaN(r.Value)).Select(r => r.Value).DefaultIfEmpty().Min();
            coarsestValue = mapResults.Where(r => !double.IsNaN(r.Value)).Select(r => r.Value).DefaultIfEmpty().Max();
            break;
          case FragmentationMappingMode.SizePassing:
            finestValue = mapResults.Where(r => !double.IsNaN(r.Value)).Select(r => r.Value).DefaultIfEmpty().Max();
            coarsestValue = mapResults.Where(r => !double.IsNaN(r.Value)).Select(r => r.Value).DefaultIfEmpty().Min();
            break;
        }
      }
    }

    private Color GetColorInRange(double value, double finestValue, double coarsestValue)
    {
      if (double.IsNaN(value) || double.IsNaN(finestValue) || double.IsNaN(coarsestValue))
      {
        return Color.Transparent;
      }

      var finestPoint = 0.0;
      var finestColor = Color.Transparent;
      var coarsestPoint = 0.0;
      var coarsestColor = Color.Transparent;

      switch (_ModelData.Results.MappingMode)
      {
      case FragmentationMappingMode.PercentagePassing:
        finestPoint = finestValue;
        finestColor = _FinestColor;
        coarsestPoint = coarsestValue;
        coarsestColor = _CoarsestColor;
        break;

      case FragmentationMappingMode.SizePassing:
        finestPoint = coarsestValue;
        finestColor = _CoarsestColor;
        coarsestPoint = finestValue;
        coarsestColor = _FinestColor;
        break;
      }

      return Color.FromArgb(128, Utilities.GetColorInRange(value, finestPoint, coarsestPoint, finestColor, coarsestColor));
    }

    private string GetUnitStr()
    {
      switch (_ModelData.Results.MappingMode)
      {
        case FragmentationMappingMode.PercentagePassing:
          return UnitsMgr.UnitStr(UnitType.FragmentationMeasure);
        case FragmentationMappingMode.SizePassing:
          return "%";
      }
      return string.Empty;
    }

    private int GetPrecision()
    {
      switch (_ModelData.Results.MappingMode)
      {
        case FragmentationMappingMode.PercentagePassing:
          return UnitsMgr.IsMetric ? 0 : 2;
        case FragmentationMappingMode.SizePassing:
          return 1;
      }
      return 0;
    }


    #endregion
  }
}

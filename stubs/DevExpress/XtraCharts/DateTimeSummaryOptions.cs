// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;

namespace DevExpress.XtraCharts
{
  /// <summary>The unit date-time points of a series are summed up by.</summary>
  [Serializable]
  public class DateTimeSummaryOptions : ChartElement
  {
    public DateTimeMeasureUnit MeasureUnit { get; set; } = DateTimeMeasureUnit.Day;

    public int MeasureUnitMultiplier { get; set; } = 1;
  }
}

// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;

namespace DevExpress.XtraCharts
{
  /// <summary>The unit of a date-time axis: its labels are written to that unit.</summary>
  [Serializable]
  public class DateTimeScaleOptions : ScaleGridOptionsBase
  {
    private DateTimeMeasureUnit _MeasureUnit = DateTimeMeasureUnit.Day;

    public DateTimeMeasureUnit MeasureUnit { get { return _MeasureUnit; } set { _MeasureUnit = value; Changed(); } }

    public int MeasureUnitMultiplier { get; set; } = 1;

    public DateTimeGridAlignment GridAlignment { get; set; } = DateTimeGridAlignment.Day;

    internal string LabelFormat
    {
      get
      {
        switch( MeasureUnit )
        {
          case DateTimeMeasureUnit.Millisecond:
          case DateTimeMeasureUnit.Second: return "T";
          case DateTimeMeasureUnit.Minute:
          case DateTimeMeasureUnit.Hour: return "g";
          case DateTimeMeasureUnit.Month:
          case DateTimeMeasureUnit.Quarter: return "Y";
          case DateTimeMeasureUnit.Year: return "yyyy";
          default: return "d";
        }
      }
    }
  }
}

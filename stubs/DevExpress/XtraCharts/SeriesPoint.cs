// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;

namespace DevExpress.XtraCharts
{
  /// <summary>One point of a series: its argument and its values.</summary>
  public class SeriesPoint
  {
    public SeriesPoint(object argument, params double[] values)
    {
      Argument = argument;
      Values = values ?? new double[0];
    }

    public object Argument { get; }

    public double[] Values { get; }

    public object Tag { get; set; }

    internal double NumericalArgument
    {
      get { return Convert.ToDouble(Argument, System.Globalization.CultureInfo.InvariantCulture); }
    }

    internal double Value
    {
      get { return Values.Length > 0 ? Values[0] : 0.0; }
    }
  }
}

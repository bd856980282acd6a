// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;
using System.Drawing;
using System.Globalization;

namespace DevExpress.XtraCharts
{
  /// <summary>One point of a series: an argument (number, date or text) and its values.</summary>
  [Serializable]
  public class SeriesPoint : ChartElement
  {
    private readonly object _Argument;

    public SeriesPoint() : this( null ) { }

    public SeriesPoint( object argument, params double[] values )
    {
      _Argument = argument;
      Values = values ?? new double[0];
    }

    public string Argument { get { return Convert.ToString( _Argument, CultureInfo.CurrentCulture ) ?? ""; } }

    internal object ArgumentValue { get { return _Argument; } }

    /// <summary>The argument as a number; a date counts as its OLE automation date.</summary>
    public double NumericalArgument
    {
      get
      {
        if( _Argument is DateTime d ) return d.ToOADate();
        if( _Argument is string s )
          return double.TryParse( s, NumberStyles.Float, CultureInfo.CurrentCulture, out double v ) ? v : double.NaN;
        return _Argument == null ? double.NaN : Convert.ToDouble( _Argument, CultureInfo.InvariantCulture );
      }
    }

    public DateTime DateTimeArgument
    {
      get { return _Argument is DateTime d ? d : DateTime.FromOADate( NumericalArgument ); }
    }

    internal bool IsQualitative { get { return _Argument is string; } }

    public double[] Values { get; set; }

    /// <summary>True when the point has no value to draw.</summary>
    public bool IsEmpty { get { return Values.Length == 0; } }

    public object Tag { get; set; }

    public Color Color { get; set; } = Color.Empty;
  }
}

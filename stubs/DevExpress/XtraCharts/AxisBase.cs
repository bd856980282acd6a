// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;
using System.Drawing;
using DevExpress.Utils;

namespace DevExpress.XtraCharts
{
  /// <summary>An axis of an XY diagram: its ranges, scale (linear or logarithmic, maybe reversed), labels and grid lines.</summary>
  [Serializable]
  public abstract class AxisBase : ChartElement
  {
    private bool _Logarithmic, _Reverse;
    private DefaultBoolean _Visibility = DefaultBoolean.Default;

    protected AxisBase( bool isValueAxis )
    {
      IsValueAxis = isValueAxis;
      WholeRange = Own( new WholeAxisRange() { AlwaysShowZeroLevel = isValueAxis } );
      VisualRange = Own( new VisualAxisRange() );
      Label = Own( new AxisLabel() );
      GridLines = Own( new GridLines( isValueAxis ) );
      DateTimeScaleOptions = Own( new DateTimeScaleOptions() );
    }

    internal bool IsValueAxis { get; }

    public WholeAxisRange WholeRange { get; }

    public VisualAxisRange VisualRange { get; }

    public AxisLabel Label { get; }

    public GridLines GridLines { get; }

    public DateTimeScaleOptions DateTimeScaleOptions { get; }

    public int MinorCount { get; set; } = 2;

    public bool Logarithmic { get { return _Logarithmic; } set { _Logarithmic = value; Changed(); } }

    public double LogarithmicBase { get; set; } = 10;

    public bool Reverse { get { return _Reverse; } set { _Reverse = value; Changed(); } }

    public DefaultBoolean Visibility { get { return _Visibility; } set { _Visibility = value; Changed(); } }

    public Color Color { get; set; } = Color.FromArgb( 160, 160, 160 );

    public string VisibleInPanesSerializable { get; set; } = "-1";

    internal bool Shown { get { return Visibility != DefaultBoolean.False; } }

    /// <summary>A value moved to the scale's own space (its logarithm on a logarithmic axis).</summary>
    internal double ToScale( double v )
    {
      if( !Logarithmic ) return v;
      return Math.Log( v > 0 ? v : double.Epsilon ) / Math.Log( LogarithmicBase );
    }

    internal double FromScale( double s )
    {
      return Logarithmic ? Math.Pow( LogarithmicBase, s ) : s;
    }
  }
}

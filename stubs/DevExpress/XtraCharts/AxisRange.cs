// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;
using System.Globalization;

namespace DevExpress.XtraCharts
{
  /// <summary>A range of an axis: Auto follows the data (the whole range) or the whole range (the visual range);
  /// setting a bound turns Auto off. The values in use are computed by the diagram on each layout.</summary>
  [Serializable]
  public abstract class AxisRange : ChartElement
  {
    private bool _Auto = true;
    private double _Min, _Max = 1;
    internal double ActualMin, ActualMax = 1;

    public bool Auto { get { return _Auto; } set { _Auto = value; Changed(); } }

    public object MinValue
    {
      get { OwnerChart?.EnsureRanges(); return ActualMin; }
      set { OwnerChart?.EnsureRanges(); SetMinMaxValues( value, _Auto ? ActualMax : _Max ); }
    }

    public object MaxValue
    {
      get { OwnerChart?.EnsureRanges(); return ActualMax; }
      set { OwnerChart?.EnsureRanges(); SetMinMaxValues( _Auto ? ActualMin : _Min, value ); }
    }

    public double MinValueInternal { get { OwnerChart?.EnsureRanges(); return ActualMin; } set { MinValue = value; } }

    public double MaxValueInternal { get { OwnerChart?.EnsureRanges(); return ActualMax; } set { MaxValue = value; } }

    public string MinValueSerializable
    {
      get { return ActualMin.ToString( "R", CultureInfo.InvariantCulture ); }
      set { MinValue = double.Parse( value, CultureInfo.InvariantCulture ); }
    }

    public string MaxValueSerializable
    {
      get { return ActualMax.ToString( "R", CultureInfo.InvariantCulture ); }
      set { MaxValue = double.Parse( value, CultureInfo.InvariantCulture ); }
    }

    public void SetMinMaxValues( object minValue, object maxValue )
    {
      _Min = ToDouble( minValue );
      _Max = ToDouble( maxValue );
      ActualMin = _Min;
      ActualMax = _Max;
      _Auto = false;
      Changed();
    }

    internal double SetMin { get { return _Min; } }

    internal double SetMax { get { return _Max; } }

    internal static double ToDouble( object value )
    {
      if( value is DateTime d ) return d.ToOADate();
      if( value is string s ) return double.Parse( s, CultureInfo.InvariantCulture );
      return Convert.ToDouble( value, CultureInfo.InvariantCulture );
    }
  }
}

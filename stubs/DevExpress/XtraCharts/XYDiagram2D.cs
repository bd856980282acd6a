// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraCharts
{
  /// <summary>A flat diagram with an argument and a value axis: fits the axis ranges to the series, maps diagram
  /// values to pixels and back, and draws grid lines, series, axes and their labels and titles.</summary>
  [Serializable]
  public abstract class XYDiagram2D : Diagram
  {
    [NonSerialized] private List<string> _Categories = new List<string>();
    [NonSerialized] private bool _DateTimeArguments;

    protected XYDiagram2D()
    {
      DefaultPane = Own( new XYDiagramDefaultPane() );
      ScrollingOptions = Own( new ScrollingOptions() );
      ZoomingOptions = Own( new ZoomingOptions() );
    }

    internal abstract Axis2D ArgumentAxis { get; }

    internal abstract Axis2D ValueAxis { get; }

    public XYDiagramDefaultPane DefaultPane { get; }

    public bool EnableAxisXScrolling { get; set; }

    public bool EnableAxisXZooming { get; set; }

    public bool EnableAxisYScrolling { get; set; }

    public bool EnableAxisYZooming { get; set; }

    public ScrollingOptions ScrollingOptions { get; }

    public ZoomingOptions ZoomingOptions { get; }

    internal Rectangle PlotBounds { get { return DefaultPane.MappingBounds ?? Rectangle.Empty; } }

    /// <summary>The pixel place of a diagram point (argument, value).</summary>
    public ControlCoordinates DiagramToPoint( double argument, double value )
    {
      OwnerChart?.EnsureLayout();
      Rectangle r = PlotBounds;
      Point p = new Point( (int)Math.Round( MapX( argument ) ), (int)Math.Round( MapY( value ) ) );
      return new ControlCoordinates( p, r.Contains( p ) );
    }

    /// <summary>The diagram point (argument, value) at a pixel place.</summary>
    public DiagramCoordinates PointToDiagram( Point p )
    {
      OwnerChart?.EnsureLayout();
      Rectangle r = PlotBounds;
      if( r.Width <= 0 || r.Height <= 0 ) return new DiagramCoordinates( double.NaN, double.NaN, true );
      double tx = ( p.X - r.Left ) / (double)r.Width;
      double ty = ( r.Bottom - p.Y ) / (double)r.Height;
      return new DiagramCoordinates( Unmap( ArgumentAxis, tx ), Unmap( ValueAxis, ty ), !r.Contains( p ) );
    }

    private static double Unmap( Axis2D axis, double t )
    {
      if( axis.Reverse ) t = 1 - t;
      double lo = axis.ToScale( axis.VisualRange.ActualMin ), hi = axis.ToScale( axis.VisualRange.ActualMax );
      return axis.FromScale( lo + t * ( hi - lo ) );
    }

    private static double Fraction( Axis2D axis, double v )
    {
      double lo = axis.ToScale( axis.VisualRange.ActualMin ), hi = axis.ToScale( axis.VisualRange.ActualMax );
      double t = hi == lo ? 0.5 : ( axis.ToScale( v ) - lo ) / ( hi - lo );
      return axis.Reverse ? 1 - t : t;
    }

    internal float MapX( double argument )
    {
      Rectangle r = PlotBounds;
      return (float)( r.Left + Fraction( ArgumentAxis, argument ) * r.Width );
    }

    internal float MapY( double value )
    {
      Rectangle r = PlotBounds;
      return (float)( r.Bottom - Fraction( ValueAxis, value ) * r.Height );
    }

    /// <summary>The argument of a point on the argument axis: its number, date, or the index of its text.</summary>
    internal double ArgumentOf( SeriesPoint p )
    {
      if( _Categories.Count > 0 && p.ArgumentValue is string s ) return _Categories.IndexOf( s );
      return p.NumericalArgument;
    }

    internal bool Qualitative { get { return _Categories.Count > 0; } }

    #region Ranges

    /// <summary>Fits each automatic range to the data of the shown series.</summary>
    internal void ComputeRanges( IList<Series> allSeries )
    {
      if( _Categories == null ) _Categories = new List<string>();
      _Categories.Clear();
      List<Series> shown = allSeries.Where( s => s.Visible ).ToList();
      bool qualitative = shown.Any( s => s.ArgumentScaleType == ScaleType.Qualitative
        || ( s.ArgumentScaleType == ScaleType.Auto && s.Points.Count > 0 && s.Points[ 0 ].IsQualitative ) );
      _DateTimeArguments = shown.Any( s => s.ArgumentScaleType == ScaleType.DateTime
        || ( s.ArgumentScaleType == ScaleType.Auto && s.Points.Count > 0 && s.Points[ 0 ].ArgumentValue is DateTime ) );
      if( qualitative )
        foreach( Series s in shown )
          foreach( SeriesPoint p in s.Points )
            if( !_Categories.Contains( p.Argument ) ) _Categories.Add( p.Argument );

      double xlo = double.MaxValue, xhi = double.MinValue, ylo = double.MaxValue, yhi = double.MinValue;
      bool bars = false, filled = false;
      var stacks = new Dictionary<double, double[]>();
      foreach( Series s in shown )
      {
        bool stacked = s.View is StackedBarSeriesView;
        bars |= s.View is BarSeriesView;
        filled |= s.View is BarSeriesView || s.View is AreaSeriesView;
        foreach( SeriesPoint p in s.Points )
        {
          if( p.IsEmpty ) continue;
          double x = ArgumentOf( p ), y = p.Values[ 0 ];
          if( double.IsNaN( x ) || double.IsNaN( y ) || double.IsInfinity( y ) ) continue;
          if( ArgumentAxis.Logarithmic && x <= 0 ) continue;
          xlo = Math.Min( xlo, x );
          xhi = Math.Max( xhi, x );
          if( stacked )
          {
            if( !stacks.TryGetValue( x, out double[] sum ) ) stacks[ x ] = sum = new double[ 2 ];
            sum[ y < 0 ? 0 : 1 ] += y;
            y = sum[ y < 0 ? 0 : 1 ];
          }
          if( ValueAxis.Logarithmic && y <= 0 ) continue;
          ylo = Math.Min( ylo, y );
          yhi = Math.Max( yhi, y );
        }
      }
      if( filled && !ValueAxis.Logarithmic )
      {
        ylo = Math.Min( ylo, 0 );
        yhi = Math.Max( yhi, 0 );
      }
      FitAxis( ArgumentAxis, xlo, xhi, bars || qualitative ? 0.5 : 0 );
      FitAxis( ValueAxis, ylo, yhi, -1 );
    }

    /// <summary>Sets the actual whole and visual range of an axis; margin is the argument side margin (-1: value axis).</summary>
    private static void FitAxis( Axis2D axis, double lo, double hi, double margin )
    {
      WholeAxisRange w = axis.WholeRange;
      if( w.Auto )
      {
        if( lo > hi ) { lo = axis.Logarithmic ? 1 : 0; hi = axis.Logarithmic ? 10 : 1; }
        if( w.AlwaysShowZeroLevel && !axis.Logarithmic ) { lo = Math.Min( lo, 0 ); hi = Math.Max( hi, 0 ); }
        double slo = axis.ToScale( lo ), shi = axis.ToScale( hi );
        if( shi - slo < 1e-12 ) { slo -= 0.5; shi += 0.5; }
        if( w.AutoSideMargins )
        {
          double m = margin < 0 ? ( shi - slo ) * 0.05 : margin;
          if( !( w.AlwaysShowZeroLevel && slo == 0 ) ) slo -= m;
          shi += m;
        }
        else
        {
          slo -= w.StartSideMargin;
          shi += w.EndSideMargin;
        }
        w.ActualMin = axis.FromScale( slo );
        w.ActualMax = axis.FromScale( shi );
      }
      else
      {
        w.ActualMin = w.SetMin;
        w.ActualMax = w.SetMax;
      }
      VisualAxisRange v = axis.VisualRange;
      v.ActualMin = v.Auto ? w.ActualMin : v.SetMin;
      v.ActualMax = v.Auto ? w.ActualMax : v.SetMax;
    }

    #endregion

    #region Ticks

    /// <summary>Major tick values (in real units) of an axis for about the given number of ticks; minor ticks too.</summary>
    private List<double> Ticks( Axis2D axis, int wanted, List<double> minor, out double step )
    {
      var ticks = new List<double>();
      double lo = axis.ToScale( axis.VisualRange.ActualMin ), hi = axis.ToScale( axis.VisualRange.ActualMax );
      if( hi < lo ) { double t = lo; lo = hi; hi = t; }
      if( axis == ArgumentAxis && Qualitative )
      {
        step = 1;
        for( int i = (int)Math.Ceiling( lo ); i <= hi && i < _Categories.Count; i++ ) if( i >= 0 ) ticks.Add( i );
        return ticks;
      }
      if( axis.Logarithmic )
      {
        step = 1;
        for( double e = Math.Floor( lo ); e <= hi; e++ )
        {
          if( e >= lo ) ticks.Add( axis.FromScale( e ) );
          if( axis.GridLines.MinorVisible )
            for( int k = 2; k < axis.LogarithmicBase; k++ )
            {
              double m = axis.FromScale( e ) * k;
              double sm = axis.ToScale( m );
              if( sm > lo && sm < hi ) minor.Add( m );
            }
        }
        if( ticks.Count >= 2 ) return ticks;
        ticks.Clear();
        minor.Clear();
      }
      step = NiceStep( ( hi - lo ) / Math.Max( 1, wanted ) );
      for( double v = Math.Ceiling( lo / step ) * step; v <= hi + step * 1e-9; v += step )
      {
        double tick = Math.Abs( v ) < step * 1e-9 ? 0 : v;
        ticks.Add( axis.Logarithmic ? axis.FromScale( tick ) : tick );
      }
      if( axis.GridLines.MinorVisible && axis.MinorCount > 0 && !axis.Logarithmic )
      {
        double ms = step / ( axis.MinorCount + 1 );
        for( double v = Math.Floor( lo / step ) * step; v <= hi; v += step )
          for( int k = 1; k <= axis.MinorCount; k++ )
            if( v + k * ms > lo && v + k * ms < hi ) minor.Add( v + k * ms );
      }
      return ticks;
    }

    private static double NiceStep( double raw )
    {
      if( raw <= 0 || double.IsNaN( raw ) || double.IsInfinity( raw ) ) return 1;
      double mag = Math.Pow( 10, Math.Floor( Math.Log10( raw ) ) );
      double f = raw / mag;
      return ( f <= 1 ? 1 : f <= 2 ? 2 : f <= 5 ? 5 : 10 ) * mag;
    }

    private string TickText( Axis2D axis, double v, double step )
    {
      if( axis == ArgumentAxis && Qualitative )
      {
        int i = (int)Math.Round( v );
        return i >= 0 && i < _Categories.Count ? _Categories[ i ] : "";
      }
      if( axis == ArgumentAxis && _DateTimeArguments )
        return AxisLabel.Format( axis.Label.TextPattern, DateTime.FromOADate( v ), axis.DateTimeScaleOptions.LabelFormat );
      string format = axis.Logarithmic ? "G" : "F" + Math.Max( 0, Math.Min( 10, -(int)Math.Floor( Math.Log10( step ) + 1e-9 ) ) );
      return AxisLabel.Format( axis.Label.TextPattern, v, format );
    }

    #endregion

    #region Drawing

    /// <summary>Lays the plot area out in bounds (room for labels and titles) and, when g draws, draws the diagram.</summary>
    internal override void Draw( Graphics g, Rectangle bounds, ChartControl chart )
    {
      Layout( g, bounds, chart, true );
    }

    internal void Layout( Graphics g, Rectangle bounds, ChartControl chart, bool paint )
    {
      Axis2D ax = ArgumentAxis, ay = ValueAxis;
      Font xf = ax.Label.Font, yf = ay.Label.Font;
      var yMinor = new List<double>();
      var xMinor = new List<double>();
      List<double> yTicks = Ticks( ay, Math.Max( 2, bounds.Height / 40 ), yMinor, out double yStep );
      int left = 4, bottom = 4;
      if( ay.Shown && ay.Label.Visible )
        left += (int)Math.Ceiling( yTicks.Select( v => g.MeasureString( TickText( ay, v, yStep ), yf ).Width ).DefaultIfEmpty( 0 ).Max() ) + 6;
      if( ay.Title.Shown ) left += ay.Title.Font.Height + 6;
      if( ax.Shown && ax.Label.Visible ) bottom += xf.Height + 6;
      if( ax.Title.Shown ) bottom += ax.Title.Font.Height + 6;
      Rectangle r = Rectangle.FromLTRB( bounds.Left + left, bounds.Top + 8, bounds.Right - 12, bounds.Bottom - bottom );
      if( r.Width < 10 ) r.Width = 10;
      if( r.Height < 10 ) r.Height = 10;
      DefaultPane.MappingBounds = r;
      if( !paint ) return;

      List<double> xTicks = Ticks( ax, Math.Max( 2, r.Width / 90 ), xMinor, out double xStep );
      yMinor.Clear();
      yTicks = Ticks( ay, Math.Max( 2, r.Height / 40 ), yMinor, out yStep );
      g.FillRectangle( Brushes.White, r );
      using( var major = new Pen( ay.GridLines.Color ) )
      using( var minorPen = new Pen( Color.FromArgb( 240, 240, 240 ) ) )
      {
        if( ax.GridLines.MinorVisible ) foreach( double v in xMinor ) { float x = MapX( v ); g.DrawLine( minorPen, x, r.Top, x, r.Bottom ); }
        if( ay.GridLines.MinorVisible ) foreach( double v in yMinor ) { float y = MapY( v ); g.DrawLine( minorPen, r.Left, y, r.Right, y ); }
        if( ax.GridLines.Visible ) foreach( double v in xTicks ) { float x = MapX( v ); g.DrawLine( major, x, r.Top, x, r.Bottom ); }
        if( ay.GridLines.Visible ) foreach( double v in yTicks ) { float y = MapY( v ); g.DrawLine( major, r.Left, y, r.Right, y ); }
      }

      GraphicsState state = g.Save();
      g.SetClip( r );
      g.SmoothingMode = SmoothingMode.AntiAlias;
      DrawSeries( g, chart );
      g.Restore( state );

      using( var axisPen = new Pen( ax.Color ) )
      using( var textBrush = new SolidBrush( Color.FromArgb( 80, 80, 80 ) ) )
      {
        if( ax.Shown )
        {
          g.DrawLine( axisPen, r.Left, r.Bottom, r.Right, r.Bottom );
          if( ax.Label.Visible )
            foreach( double v in xTicks )
            {
              string s = TickText( ax, v, xStep );
              float w = g.MeasureString( s, xf ).Width;
              g.DrawString( s, xf, textBrush, MapX( v ) - w / 2, r.Bottom + 3 );
            }
        }
        if( ay.Shown )
        {
          g.DrawLine( axisPen, r.Left, r.Top, r.Left, r.Bottom );
          if( ay.Label.Visible )
            foreach( double v in yTicks )
            {
              string s = TickText( ay, v, yStep );
              SizeF sz = g.MeasureString( s, yf );
              g.DrawString( s, yf, textBrush, r.Left - 3 - sz.Width, MapY( v ) - sz.Height / 2 );
            }
        }
        if( ax.Title.Shown )
        {
          SizeF sz = g.MeasureString( ax.Title.Text, ax.Title.Font );
          using( var b = new SolidBrush( ax.Title.TextColor.IsEmpty ? Color.Black : ax.Title.TextColor ) )
            g.DrawString( ax.Title.Text, ax.Title.Font, b, r.Left + ( r.Width - sz.Width ) / 2, bounds.Bottom - sz.Height - 2 );
        }
        if( ay.Title.Shown )
        {
          SizeF sz = g.MeasureString( ay.Title.Text, ay.Title.Font );
          GraphicsState s = g.Save();
          g.TranslateTransform( bounds.Left + 2, r.Top + ( r.Height + sz.Width ) / 2 );
          g.RotateTransform( -90 );
          using( var b = new SolidBrush( ay.Title.TextColor.IsEmpty ? Color.Black : ay.Title.TextColor ) )
            g.DrawString( ay.Title.Text, ay.Title.Font, b, 0, 0 );
          g.Restore( s );
        }
      }
    }

    private void DrawSeries( Graphics g, ChartControl chart )
    {
      IList<Series> all = chart.Series;
      List<Series> shown = all.Where( s => s.Visible ).ToList();
      List<Series> sideBySide = shown.Where( s => s.View is SideBySideBarSeriesView ).ToList();
      double unit = ArgumentUnit( shown );
      var stacks = new Dictionary<double, double[]>();
      for( int i = 0; i < all.Count; i++ )
      {
        Series s = all[ i ];
        if( !s.Visible ) continue;
        Color color = chart.SeriesColor( s, i );
        string legend = s.LegendCaption;
        chart.RaiseCustomDrawSeries( s, ref legend, ref color );
        List<SeriesPoint> pts = s.Points.Where( p => !p.IsEmpty && !double.IsNaN( p.Values[ 0 ] ) && !double.IsNaN( ArgumentOf( p ) ) ).ToList();
        SeriesViewBase view = s.View;
        if( view is BarSeriesView bar )
          DrawBars( g, s, bar, pts, color, unit, sideBySide, stacks );
        else if( view is AreaSeriesView area )
        {
          pts.Sort( ( a, b ) => ArgumentOf( a ).CompareTo( ArgumentOf( b ) ) );
          if( pts.Count > 1 )
          {
            float zero = MapY( Math.Max( ValueAxis.VisualRange.ActualMin, Math.Min( 0, ValueAxis.VisualRange.ActualMax ) ) );
            var poly = new List<PointF> { new PointF( MapX( ArgumentOf( pts[ 0 ] ) ), zero ) };
            poly.AddRange( pts.Select( p => new PointF( MapX( ArgumentOf( p ) ), MapY( p.Values[ 0 ] ) ) ) );
            poly.Add( new PointF( MapX( ArgumentOf( pts[ pts.Count - 1 ] ) ), zero ) );
            using( var b = new SolidBrush( Color.FromArgb( 255 - area.Transparency, color ) ) ) g.FillPolygon( b, poly.ToArray() );
            using( var pen = new Pen( color ) ) g.DrawLines( pen, poly.Skip( 1 ).Take( pts.Count ).ToArray() );
          }
          if( area.MarkerVisibility == DefaultBoolean.True ) DrawMarkers( g, pts, color, area.PointMarkerOptions );
        }
        else if( view is LineSeriesView line )
        {
          if( line.SortsByArgument ) pts.Sort( ( a, b ) => ArgumentOf( a ).CompareTo( ArgumentOf( b ) ) );
          DrawLine( g, pts, color, line.LineStyle );
          if( line.MarkerVisibility == DefaultBoolean.True ) DrawMarkers( g, pts, color, line.PointMarkerOptions );
        }
        else if( view is SwiftPlotSeriesView swift )
        {
          pts.Sort( ( a, b ) => ArgumentOf( a ).CompareTo( ArgumentOf( b ) ) );
          DrawLine( g, pts, color, swift.LineStyle );
        }
        else if( view is PointSeriesView point )
          DrawMarkers( g, pts, color, point.PointMarkerOptions );
        DrawLabels( g, chart, s, pts );
      }
    }

    /// <summary>The width of one argument step in axis units: 1 for text arguments, else the least gap between arguments.</summary>
    private double ArgumentUnit( List<Series> shown )
    {
      if( Qualitative ) return 1;
      var xs = shown.Where( s => s.View is BarSeriesView ).SelectMany( s => s.Points ).Where( p => !p.IsEmpty )
        .Select( p => ArgumentOf( p ) ).Distinct().OrderBy( x => x ).ToList();
      double unit = double.MaxValue;
      for( int i = 1; i < xs.Count; i++ ) unit = Math.Min( unit, xs[ i ] - xs[ i - 1 ] );
      if( unit == double.MaxValue ) unit = Math.Max( 1e-9, ( ArgumentAxis.VisualRange.ActualMax - ArgumentAxis.VisualRange.ActualMin ) / 10 );
      return unit;
    }

    private void DrawBars( Graphics g, Series s, BarSeriesView bar, List<SeriesPoint> pts, Color color, double unit,
      List<Series> sideBySide, Dictionary<double, double[]> stacks )
    {
      double width = bar.BarWidth * unit;
      double offset = 0;
      if( bar is SideBySideBarSeriesView && sideBySide.Count > 1 )
      {
        width /= sideBySide.Count;
        offset = ( sideBySide.IndexOf( s ) - ( sideBySide.Count - 1 ) / 2.0 ) * width;
      }
      Brush brush;
      if( bar.FillStyle.FillMode == FillMode.Hatch && bar.FillStyle.Options is HatchFillOptions hatch )
        brush = new HatchBrush( hatch.HatchStyle, color, hatch.Color2.IsEmpty ? Color.White : hatch.Color2 );
      else
        brush = new SolidBrush( color );
      using( brush )
      using( var border = new Pen( bar.Border.Color.IsEmpty ? ControlPaint.Dark( color ) : bar.Border.Color, bar.Border.Thickness ) )
        foreach( SeriesPoint p in pts )
        {
          double x = ArgumentOf( p ) + offset, y = p.Values[ 0 ], from = 0;
          if( bar is StackedBarSeriesView )
          {
            if( !stacks.TryGetValue( ArgumentOf( p ), out double[] sum ) ) stacks[ ArgumentOf( p ) ] = sum = new double[ 2 ];
            int side = y < 0 ? 0 : 1;
            from = sum[ side ];
            sum[ side ] += y;
            y = sum[ side ];
          }
          float x1 = MapX( x - width / 2 ), x2 = MapX( x + width / 2 );
          float y1 = MapY( from ), y2 = MapY( y );
          RectangleF rect = RectangleF.FromLTRB( Math.Min( x1, x2 ), Math.Min( y1, y2 ), Math.Max( x1, x2 ), Math.Max( y1, y2 ) );
          g.FillRectangle( brush, rect );
          if( bar.Border.Visibility != DefaultBoolean.False ) g.DrawRectangle( border, rect.X, rect.Y, rect.Width, rect.Height );
        }
    }

    private void DrawLine( Graphics g, List<SeriesPoint> pts, Color color, LineStyle style )
    {
      if( pts.Count < 2 ) return;
      using( var pen = new Pen( color, style.Thickness ) { DashStyle = style.DashStyle } )
        g.DrawLines( pen, pts.Select( p => new PointF( MapX( ArgumentOf( p ) ), MapY( p.Values[ 0 ] ) ) ).ToArray() );
    }

    private void DrawMarkers( Graphics g, List<SeriesPoint> pts, Color color, Marker marker )
    {
      float h = marker.Size / 2f;
      using( var b = new SolidBrush( marker.Color.IsEmpty ? color : marker.Color ) )
        foreach( SeriesPoint p in pts )
        {
          float x = MapX( ArgumentOf( p ) ), y = MapY( p.Values[ 0 ] );
          switch( marker.Kind )
          {
            case MarkerKind.Square: g.FillRectangle( b, x - h, y - h, 2 * h, 2 * h ); break;
            case MarkerKind.Diamond: g.FillPolygon( b, new[] { new PointF( x, y - h ), new PointF( x + h, y ), new PointF( x, y + h ), new PointF( x - h, y ) } ); break;
            case MarkerKind.Triangle: g.FillPolygon( b, new[] { new PointF( x, y - h ), new PointF( x + h, y + h ), new PointF( x - h, y + h ) } ); break;
            case MarkerKind.InvertedTriangle: g.FillPolygon( b, new[] { new PointF( x - h, y - h ), new PointF( x + h, y - h ), new PointF( x, y + h ) } ); break;
            // In this stub Plus, Cross and Star all come out as the same upright plus of two
            // 2-pixel lines, unlike DevExpress, which draws a star shape for Star.
            case MarkerKind.Plus:
            case MarkerKind.Cross:
            case MarkerKind.Star:
              using( var pen = new Pen( b.Color, 2 ) )
              {
                g.DrawLine( pen, x - h, y, x + h, y );
                g.DrawLine( pen, x, y - h, x, y + h );
              }
              break;
            default: g.FillEllipse( b, x - h, y - h, 2 * h, 2 * h ); break;
          }
        }
    }

    /// <summary>Writes each point's label above it when the series shows labels (the chart's handlers may change the text).</summary>
    private void DrawLabels( Graphics g, ChartControl chart, Series s, List<SeriesPoint> pts )
    {
      bool show = s.LabelsVisibility == DefaultBoolean.True;
      if( !show && !chart.HasCustomDrawSeriesPoint ) return;
      SeriesLabelBase label = s.Label ?? new PointSeriesLabel();
      using( var b = new SolidBrush( label.TextColor.IsEmpty ? Color.Black : label.TextColor ) )
      using( var pen = new Pen( Color.Gray ) )
        foreach( SeriesPoint p in pts )
        {
          string text = AxisLabel.Format( label.TextPattern, p.Values[ 0 ], "G4" );
          text = chart.RaiseCustomDrawSeriesPoint( s, p, text );
          if( !show || string.IsNullOrEmpty( text ) ) continue;
          float x = MapX( ArgumentOf( p ) ), y = MapY( p.Values[ 0 ] );
          float lift = label.LineVisibility == DefaultBoolean.True ? label.LineLength : 2;
          if( label.LineVisibility == DefaultBoolean.True ) g.DrawLine( pen, x, y, x, y - lift );
          SizeF sz = g.MeasureString( text, label.Font );
          RectangleF rect = new RectangleF( x - sz.Width / 2, y - lift - sz.Height, sz.Width, sz.Height );
          if( label.Border.Visibility != DefaultBoolean.False )
          {
            g.FillRectangle( Brushes.White, rect );
            g.DrawRectangle( pen, rect.X, rect.Y, rect.Width, rect.Height );
          }
          g.DrawString( text, label.Font, b, rect.Location );
        }
    }

    /// <summary>The shown point nearest to a pixel place, within a few pixels.</summary>
    internal SeriesPoint NearestPoint( IList<Series> all, Point at, out Series series )
    {
      series = null;
      SeriesPoint best = null;
      double bestD = 36;
      foreach( Series s in all.Where( x => x.Visible ) )
        foreach( SeriesPoint p in s.Points.Where( x => !x.IsEmpty ) )
        {
          double dx = MapX( ArgumentOf( p ) ) - at.X, dy = MapY( p.Values[ 0 ] ) - at.Y;
          if( dx * dx + dy * dy < bestD ) { bestD = dx * dx + dy * dy; best = p; series = s; }
        }
      return best;
    }

    #endregion
  }
}

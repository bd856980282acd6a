// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;
using System.Collections;
using System.Globalization;
using System.Reflection;
using DevExpress.Utils;

namespace DevExpress.XtraCharts
{
  /// <summary>A named list of points drawn on the diagram by its View.</summary>
  [Serializable]
  public class Series : ChartElementNamed
  {
    private SeriesViewBase _View;
    private SeriesLabelBase _Label;
    private DefaultBoolean _LabelsVisibility = DefaultBoolean.Default;
    private bool _Visible = true;
    [NonSerialized] private object _DataSource;
    private string _ArgumentDataMember = "";

    public Series()
    {
      Points = new SeriesPointCollection( this );
      ValueDataMembers = new ValueDataMemberCollection( this );
      DateTimeSummaryOptions = Own( new DateTimeSummaryOptions() );
      _View = Own( new LineSeriesView() );
      _Label = Own( new PointSeriesLabel() );
    }

    public Series( string name, ViewType viewType ) : this()
    {
      Name = name;
      View = SeriesViewBase.Create( viewType );
    }

    public SeriesPointCollection Points { get; }

    public SeriesViewBase View { get { return _View; } set { _View = Own( value ); } }

    public SeriesLabelBase Label { get { return _Label; } set { _Label = Own( value ); } }

    public DefaultBoolean LabelsVisibility { get { return _LabelsVisibility; } set { _LabelsVisibility = value; Changed(); } }

    public bool Visible { get { return _Visible; } set { _Visible = value; Changed(); } }

    public ScaleType ArgumentScaleType { get; set; } = ScaleType.Auto;

    public ScaleType ValueScaleType { get; set; } = ScaleType.Numerical;

    public string CrosshairLabelPattern { get; set; } = "";

    public bool ShowInLegend { get; set; } = true;

    public string LegendText { get; set; } = "";

    public int SeriesID { get; set; }

    public object Tag { get; set; }

    public DateTimeSummaryOptions DateTimeSummaryOptions { get; }

    /// <summary>A list whose items become the points: ArgumentDataMember gives each argument, ValueDataMembers its values.</summary>
    public object DataSource { get { return _DataSource; } set { _DataSource = value; BindData(); } }

    public string ArgumentDataMember { get { return _ArgumentDataMember; } set { _ArgumentDataMember = value ?? ""; BindData(); } }

    public ValueDataMemberCollection ValueDataMembers { get; }

    /// <summary>Rebuilds the points from the data source (a property or field of each item by member name).</summary>
    internal void BindData()
    {
      // A DataTable is not IEnumerable, so it gives no points in this stub, unlike DevExpress,
      // which binds a table's columns.
      if( !( _DataSource is IEnumerable items ) || _ArgumentDataMember.Length == 0 || ValueDataMembers == null || ValueDataMembers.Count == 0 ) return;
      Points.BeginUpdate();
      Points.Clear();
      foreach( object item in items )
      {
        var values = new double[ ValueDataMembers.Count ];
        for( int i = 0; i < values.Length; i++ ) values[ i ] = Convert.ToDouble( MemberValue( item, ValueDataMembers[ i ] ), CultureInfo.InvariantCulture );
        Points.Add( new SeriesPoint( MemberValue( item, _ArgumentDataMember ), values ) );
      }
      Points.EndUpdate();
    }

    private static object MemberValue( object item, string member )
    {
      const BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
      Type t = item.GetType();
      // A DataView's rows come as DataRowView items, which have no property named by a column, so
      // this throws in this stub, unlike DevExpress, which binds a view's columns.
      PropertyInfo p = t.GetProperty( member, flags );
      if( p != null ) return p.GetValue( item, null );
      FieldInfo f = t.GetField( member, flags );
      if( f != null ) return f.GetValue( item );
      throw new ArgumentException( "No data member " + member + " in " + t.Name );
    }

    internal string LegendCaption { get { return string.IsNullOrEmpty( LegendText ) ? Name : LegendText; } }
  }
}

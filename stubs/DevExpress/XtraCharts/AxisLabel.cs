// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;
using System.Drawing;
using System.Globalization;
using System.Text.RegularExpressions;

namespace DevExpress.XtraCharts
{
  /// <summary>The tick labels of an axis; TextPattern such as "{V:F1}" formats each value.</summary>
  [Serializable]
  public class AxisLabel : ChartElement
  {
    private string _TextPattern = "";

    public string TextPattern { get { return _TextPattern; } set { _TextPattern = value ?? ""; Changed(); } }

    public bool Visible { get; set; } = true;

    public ResolveOverlappingOptions ResolveOverlappingOptions { get; } = new ResolveOverlappingOptions();

    public Font Font { get; set; } = new Font( "Tahoma", 8f );

    public Color TextColor { get; set; } = Color.Empty;

    /// <summary>Writes a value by a pattern whose {V[:format]} stands for the value (and {A[:format]} for an argument).</summary>
    internal static string Format( string pattern, object value, string defaultFormat )
    {
      if( string.IsNullOrEmpty( pattern ) ) return ToText( value, defaultFormat );
      return Regex.Replace( pattern, @"\{[VA](:([^}]*))?\}", m => ToText( value, m.Groups[ 2 ].Success ? m.Groups[ 2 ].Value : defaultFormat ) );
    }

    private static string ToText( object value, string format )
    {
      return value is IFormattable f ? f.ToString( format, CultureInfo.CurrentCulture ) : Convert.ToString( value, CultureInfo.CurrentCulture );
    }
  }
}

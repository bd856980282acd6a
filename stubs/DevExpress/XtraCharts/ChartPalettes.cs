// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Collections.Generic;
using System.Drawing;

namespace DevExpress.XtraCharts
{
  /// <summary>The colours given in turn to series that have no colour of their own, by palette name.</summary>
  internal static class ChartPalettes
  {
    private static readonly Dictionary<string, Color[]> _Palettes = new Dictionary<string, Color[]>
    {
      { "Office", Hex( 0x4F81BD, 0xC0504D, 0x9BBB59, 0x8064A2, 0x4BACC6, 0xF79646 ) },
      { "Aspect", Hex( 0xF07F09, 0x9F2936, 0x1B587C, 0x4E8542, 0x604878, 0xC19859 ) },
      { "Northern Lights", Hex( 0x6BC3D6, 0x3E9BAB, 0x92D050, 0x2F7D6A, 0xB5E061, 0x5B8FB7 ) },
      { "Nature Colors", Hex( 0x76A641, 0x3F7D3B, 0xC9A14A, 0x8C5B2E, 0x5E93A6, 0xB8C36A ) },
    };

    private static Color[] Hex( params int[] rgb )
    {
      var c = new Color[ rgb.Length ];
      for( int i = 0; i < rgb.Length; i++ ) c[ i ] = Color.FromArgb( 255, Color.FromArgb( rgb[ i ] ) );
      return c;
    }

    /// <summary>The colour of the index-th series; baseColorNumber (1-based, 0 = first) is where the palette starts.</summary>
    public static Color ColorOf( string name, int baseColorNumber, int index )
    {
      if( name == null || !_Palettes.TryGetValue( name, out Color[] colors ) ) colors = _Palettes[ "Office" ];
      int start = baseColorNumber > 0 ? baseColorNumber - 1 : 0;
      return colors[ ( start + index ) % colors.Length ];
    }
  }
}

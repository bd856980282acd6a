// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Drawing;
using DevExpress.Drawing;

namespace DevExpress.XtraPrinting
{
  /// <summary>Converts lengths between graphics units (pixels at 96 dpi, document units at 300 dpi).</summary>
  public static class GraphicsUnitConverter
  {
    /// <summary>Units per inch.</summary>
    public static float Dpi( GraphicsUnit unit )
    {
      switch( unit )
      {
        case GraphicsUnit.Inch: return 1f;
        case GraphicsUnit.Document: return 300f;
        case GraphicsUnit.Millimeter: return 25.4f;
        case GraphicsUnit.Point: return 72f;
        case GraphicsUnit.Display: return 100f;
        default: return 96f;
      }
    }

    public static float Convert( float value, GraphicsUnit fromUnit, GraphicsUnit toUnit )
    {
      return value * Dpi( toUnit ) / Dpi( fromUnit );
    }

    public static float Convert( float value, DXGraphicsUnit fromUnit, DXGraphicsUnit toUnit )
    {
      return Convert( value, (GraphicsUnit)fromUnit, (GraphicsUnit)toUnit );
    }
  }
}

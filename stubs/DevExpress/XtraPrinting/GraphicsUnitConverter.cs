// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;
using System.Drawing;

namespace DevExpress.XtraPrinting
{
  /// <summary>Converts lengths between GDI+ units (pixels at 96 dpi).</summary>
  public static class GraphicsUnitConverter
  {
    private const float Dpi = 96f;

    /// <summary>How many of the unit make one inch.</summary>
    private static float PerInch( GraphicsUnit unit )
    {
      switch( unit )
      {
        case GraphicsUnit.Inch: return 1f;
        case GraphicsUnit.Millimeter: return 25.4f;
        case GraphicsUnit.Point: return 72f;
        case GraphicsUnit.Document: return 300f;
        case GraphicsUnit.Display: return 100f;
        case GraphicsUnit.Pixel:
        case GraphicsUnit.World:
        default: return Dpi;
      }
    }

    public static float Convert( float value, GraphicsUnit fromUnit, GraphicsUnit toUnit )
    {
      return value * PerInch( toUnit ) / PerInch( fromUnit );
    }

    public static double Convert( double value, GraphicsUnit fromUnit, GraphicsUnit toUnit )
    {
      return value * PerInch( toUnit ) / PerInch( fromUnit );
    }
  }
}

// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Drawing;

namespace DevExpress.XtraCharts
{
  /// <summary>A place on the chart control, in pixels.</summary>
  public class ControlCoordinates
  {
    internal ControlCoordinates( Point point, bool inside )
    {
      Point = point;
      Visibility = inside ? ControlCoordinatesVisibility.Visible : ControlCoordinatesVisibility.Hidden;
    }

    public Point Point { get; }

    public ControlCoordinatesVisibility Visibility { get; }
  }
}

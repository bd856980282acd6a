// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;
using System.Drawing;

namespace DevExpress.XtraCharts
{
  /// <summary>Raised after the chart is drawn, to draw over it.</summary>
  public class CustomPaintEventArgs : EventArgs
  {
    internal CustomPaintEventArgs( Graphics graphics, Rectangle bounds )
    {
      Graphics = graphics;
      Bounds = bounds;
    }

    public Graphics Graphics { get; }

    public Rectangle Bounds { get; }
  }
}

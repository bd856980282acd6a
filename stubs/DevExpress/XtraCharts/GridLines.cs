// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;
using System.Drawing;

namespace DevExpress.XtraCharts
{
  /// <summary>The grid lines of an axis across the diagram: at each tick, and MinorCount between ticks when MinorVisible.</summary>
  [Serializable]
  public class GridLines : ChartElement
  {
    private bool _Visible, _MinorVisible;

    internal GridLines( bool visible ) { _Visible = visible; }

    public bool Visible { get { return _Visible; } set { _Visible = value; Changed(); } }

    public bool MinorVisible { get { return _MinorVisible; } set { _MinorVisible = value; Changed(); } }

    public Color Color { get; set; } = Color.FromArgb( 221, 221, 221 );
  }
}

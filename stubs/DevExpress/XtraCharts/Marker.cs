// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;
using System.Drawing;

namespace DevExpress.XtraCharts
{
  /// <summary>The shape and size of the marker drawn at each point.</summary>
  [Serializable]
  public class Marker : ChartElement
  {
    private MarkerKind _Kind = MarkerKind.Circle;
    private int _Size = 8;

    public MarkerKind Kind { get { return _Kind; } set { _Kind = value; Changed(); } }

    public int Size { get { return _Size; } set { _Size = value; Changed(); } }

    public Color Color { get; set; } = Color.Empty;
  }
}

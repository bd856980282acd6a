// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraCharts
{
  /// <summary>The shape of a point marker.</summary>
  public enum MarkerKind
  {
    Square,
    Diamond,
    Triangle,
    InvertedTriangle,
    Circle,
    Plus,
    Cross,
    Star
  }
}

// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.Drawing
{
  /// <summary>The dash pattern of a line (as System.Drawing.Drawing2D.DashStyle).</summary>
  public enum DXDashStyle
  {
    Solid,
    Dash,
    Dot,
    DashDot,
    DashDotDot
  }
}

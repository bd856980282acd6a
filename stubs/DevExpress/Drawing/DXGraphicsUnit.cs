// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.Drawing
{
  /// <summary>The unit of brick graphics coordinates (as System.Drawing.GraphicsUnit).</summary>
  public enum DXGraphicsUnit
  {
    World,
    Display,
    Pixel,
    Point,
    Inch,
    Document,
    Millimeter
  }
}

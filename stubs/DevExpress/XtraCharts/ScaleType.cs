// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraCharts
{
  /// <summary>How point arguments are placed along the X axis.</summary>
  public enum ScaleType
  {
    Qualitative,
    Numerical,
    DateTime,
    Auto
  }
}

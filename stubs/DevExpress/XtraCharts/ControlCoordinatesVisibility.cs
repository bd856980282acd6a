// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraCharts
{
  /// <summary>Whether a place lies inside the diagram.</summary>
  public enum ControlCoordinatesVisibility
  {
    Visible,
    Hidden,
    Undefined
  }
}

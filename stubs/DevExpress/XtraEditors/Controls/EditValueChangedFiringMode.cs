// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraEditors.Controls
{
  /// <summary>Whether EditValueChanged is raised at each change or after a pause (Buffered).</summary>
  public enum EditValueChangedFiringMode
  {
    Default,
    Buffered
  }
}

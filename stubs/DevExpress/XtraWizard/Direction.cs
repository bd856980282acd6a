// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraWizard
{
  /// <summary>Which way the wizard moved.</summary>
  public enum Direction
  {
    Forward,
    Backward
  }
}

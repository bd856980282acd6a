// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraEditors.Controls
{
  /// <summary>What an editor does with a value its Validating handler refused.</summary>
  public enum ExceptionMode
  {
    DisplayError,
    ThrowException,
    NoAction,
    Ignore
  }
}

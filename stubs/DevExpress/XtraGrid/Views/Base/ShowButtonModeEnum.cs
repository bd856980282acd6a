// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraGrid.Views.Base
{
  /// <summary>When the buttons of a cell's editor show: always, in the focused row or cell, or only while editing.</summary>
  public enum ShowButtonModeEnum
  {
    Default,
    ShowAlways,
    ShowForFocusedRow,
    ShowForFocusedCell,
    ShowOnlyInEditor
  }
}

// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;

namespace DevExpress.XtraEditors.Controls
{
  /// <summary>Raised for a value entered in a cell before it is stored: Valid false refuses it with ErrorText.</summary>
  public class BaseContainerValidateEditorEventArgs : EventArgs
  {
    public BaseContainerValidateEditorEventArgs( object value ) { Value = value; }

    public object Value { get; set; }

    public bool Valid { get; set; } = true;

    public string ErrorText { get; set; } = "";
  }
}

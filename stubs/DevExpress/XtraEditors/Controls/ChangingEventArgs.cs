// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.ComponentModel;

namespace DevExpress.XtraEditors.Controls
{
  /// <summary>An editor's value is about to change from OldValue to NewValue; Cancel keeps the old one.</summary>
  public class ChangingEventArgs : CancelEventArgs
  {
    public ChangingEventArgs( object oldValue, object newValue )
    {
      OldValue = oldValue;
      NewValue = newValue;
    }

    public object OldValue { get; }

    public object NewValue { get; set; }
  }
}

// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;

namespace DevExpress.XtraEditors.Controls
{
  /// <summary>The editor button pressed.</summary>
  public class ButtonPressedEventArgs : EventArgs
  {
    public ButtonPressedEventArgs( EditorButton button )
    {
      Button = button;
    }

    public EditorButton Button { get; }
  }
}

// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;

namespace DevExpress.Utils.Drawing
{
  /// <summary>The state a painted element is drawn in.</summary>
  [Flags]
  public enum ObjectState
  {
    Normal = 0,
    Hot = 1,
    Pressed = 2,
    Disabled = 4,
    Selected = 8
  }
}

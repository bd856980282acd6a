// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;

namespace DevExpress.XtraBars
{
  /// <summary>Which settings a link takes from its LinkPersistInfo rather than from its item.</summary>
  [Flags]
  public enum BarLinkUserDefines
  {
    None = 0,
    Caption = 1,
    Glyph = 2,
    PaintStyle = 4,
    Width = 8,
    KeyTip = 16,
    DropDownKeyTip = 32
  }
}

// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;

namespace DevExpress.XtraPrinting
{
  /// <summary>The sides of a brick that get a border.</summary>
  [Flags]
  public enum BorderSide
  {
    None = 0,
    Left = 1,
    Top = 2,
    Right = 4,
    Bottom = 8,
    All = 15
  }
}

// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;

namespace DevExpress.XtraBars
{
  /// <summary>Where the user may dock a bar; only stored (the stand-in's bars stay where they are put).</summary>
  [Flags]
  public enum BarCanDockStyle
  {
    None = 0,
    Floating = 1,
    Left = 2,
    Top = 4,
    Right = 8,
    Bottom = 16,
    Standalone = 32,
    All = 63
  }
}

// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Drawing.Printing;

namespace DevExpress.Drawing.Printing
{
  /// <summary>Paper sizes, as System.Drawing.Printing.PaperKind values.</summary>
  public static class DXPaperKind
  {
    public const PaperKind A4 = PaperKind.A4;
  }
}

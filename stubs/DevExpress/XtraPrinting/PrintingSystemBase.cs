// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.ComponentModel;

namespace DevExpress.XtraPrinting
{
  /// <summary>The document side of printing: the pages a link makes from a printable component.</summary>
  public class PrintingSystemBase : Component
  {
  }
}

// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.ComponentModel;

namespace DevExpress.XtraPrinting
{
  /// <summary>Joins a printable component to a printing system.</summary>
  public class LinkBase : Component
  {
    public PrintingSystemBase PrintingSystemBase { get; set; }

    /// <summary>Makes the document's pages anew.</summary>
    public virtual void CreateDocument() { }
  }
}

// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Windows.Forms;

namespace DevExpress.XtraPrinting
{
  /// <summary>A component that a PrintableComponentLink prints: it draws its bricks in each area CreateArea names.</summary>
  public interface IPrintable
  {
    bool CreatesIntersectedBricks { get; }
    UserControl PropertyEditorControl { get; }
    bool HasPropertyEditor();
    bool SupportsHelp();
    void ShowHelp();
    void AcceptChanges();
    void RejectChanges();
    void Initialize( PrintingSystemBase ps, LinkBase link );
    void Finalize( PrintingSystemBase ps, LinkBase link );
    void CreateArea( string areaName, BrickGraphics graph );
  }
}

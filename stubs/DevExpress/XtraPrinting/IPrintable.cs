// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Windows.Forms;

namespace DevExpress.XtraPrinting
{
  /// <summary>A component that draws itself into the areas of a printed page.</summary>
  public interface IPrintable
  {
    void CreateArea( string areaName, BrickGraphics graph );
    void AcceptChanges();
    void RejectChanges();
    bool CreatesIntersectedBricks { get; }
    void Initialize( PrintingSystemBase ps, LinkBase link );
    void Finalize( PrintingSystemBase ps, LinkBase link );
    bool HasPropertyEditor();
    UserControl PropertyEditorControl { get; }
    void ShowHelp();
    bool SupportsHelp();
  }
}

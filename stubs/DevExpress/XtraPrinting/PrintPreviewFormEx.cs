// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System.Windows.Forms;

namespace DevExpress.XtraPrinting
{
  /// <summary>The preview window of a printing system; ShowDialog shows its pages, Visible is true meanwhile.</summary>
  public class PrintPreviewFormEx
  {
    private readonly PrintingSystemBase _System;

    public PrintPreviewFormEx() { }

    internal PrintPreviewFormEx( PrintingSystemBase system ) { _System = system; }

    public PrintControl PrintControl { get; } = new PrintControl();

    public bool Visible { get; private set; }

    public DialogResult ShowDialog( IWin32Window owner )
    {
      if( _System == null ) return DialogResult.Cancel;
      Visible = true;
      try { _System.PreviewDialog( owner ); }
      finally { Visible = false; }
      return DialogResult.OK;
    }
  }
}

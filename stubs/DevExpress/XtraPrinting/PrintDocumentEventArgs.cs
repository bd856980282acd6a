// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;
using System.Drawing.Printing;

namespace DevExpress.XtraPrinting
{
  /// <summary>The print document about to be printed.</summary>
  public class PrintDocumentEventArgs : EventArgs
  {
    public PrintDocumentEventArgs( PrintDocument printDocument )
    {
      PrintDocument = printDocument;
    }

    public PrintDocument PrintDocument { get; }
  }
}

// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;

namespace DevExpress.XtraPrinting
{
  /// <summary>A page margin that changed and its new value.</summary>
  public class MarginsChangeEventArgs : EventArgs
  {
    public MarginsChangeEventArgs( System.Drawing.Printing.Margins margins )
    {
      Margins = margins;
    }

    public System.Drawing.Printing.Margins Margins { get; }
  }
}

// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
  /// <summary>Where an editor's error icon stands.</summary>
  public class ErrorImageOptions
  {
    private readonly Action<ErrorIconAlignment> _Apply;
    private ErrorIconAlignment _Alignment = ErrorIconAlignment.MiddleRight;

    internal ErrorImageOptions( Action<ErrorIconAlignment> apply ) { _Apply = apply; }

    public ErrorIconAlignment Alignment
    {
      get { return _Alignment; }
      set { _Alignment = value; _Apply( value ); }
    }
  }
}

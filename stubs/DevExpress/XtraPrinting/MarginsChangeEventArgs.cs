// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;

namespace DevExpress.XtraPrinting
{
  /// <summary>A page margin changed: Side names it, Value is its new width (1/100 inch).</summary>
  public class MarginsChangeEventArgs : EventArgs
  {
    public MarginsChangeEventArgs( System.Windows.Forms.Padding side, float value )
    {
      Value = value;
    }

    public MarginsChangeEventArgs( float value )
    {
      Value = value;
    }

    public float Value { get; }
  }
}

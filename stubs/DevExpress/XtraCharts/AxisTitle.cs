// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;
using System.Drawing;
using DevExpress.Utils;

namespace DevExpress.XtraCharts
{
  /// <summary>The title beside an axis; drawn only when its Visibility is True.</summary>
  [Serializable]
  public class AxisTitle : Title
  {
    public AxisTitle() : base( new Font( "Tahoma", 10f ) ) { }

    internal override bool Shown { get { return Visibility == DefaultBoolean.True && Text.Length > 0; } }
  }
}

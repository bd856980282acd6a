// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;
using System.Drawing;

namespace DevExpress.XtraCharts
{
  /// <summary>A title drawn across the top of the chart.</summary>
  [Serializable]
  public class ChartTitle : Title
  {
    public ChartTitle() : base( new Font( "Tahoma", 14f ) ) { }

    public int TitleID { get; set; }
  }
}

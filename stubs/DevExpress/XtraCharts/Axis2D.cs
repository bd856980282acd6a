// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;

namespace DevExpress.XtraCharts
{
  /// <summary>An axis of a flat diagram, with a title.</summary>
  [Serializable]
  public abstract class Axis2D : AxisBase
  {
    protected Axis2D( bool isValueAxis ) : base( isValueAxis )
    {
      Title = Own( new AxisTitle() );
    }

    public AxisTitle Title { get; }
  }
}

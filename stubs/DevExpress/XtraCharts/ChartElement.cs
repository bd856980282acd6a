// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
using System;
using System.ComponentModel;

namespace DevExpress.XtraCharts
{
  /// <summary>A part of a chart; a change repaints the chart it belongs to.</summary>
  [Serializable]
  public abstract class ChartElement : ISupportInitialize
  {
    internal ChartElement Parent;
    [NonSerialized] internal ChartControl Chart;

    internal ChartControl OwnerChart { get { return Chart ?? Parent?.OwnerChart; } }

    protected internal void Changed()
    {
      OwnerChart?.ElementChanged();
    }

    internal T Own<T>( T child ) where T : ChartElement
    {
      if( child != null ) child.Parent = this;
      Changed();
      return child;
    }

    public virtual void BeginInit() { }

    public virtual void EndInit() { Changed(); }
  }
}
